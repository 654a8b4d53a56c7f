/*
 * Shows an enumerated value as a stack of radio buttons, one for each entry of the element's
 * lista, where each entry is a string array holding the value and an optional note shown in
 * parentheses. The designer builds the first button; the constructor copies its layout for each
 * further entry, grows the panels, and selects the default value if nothing is checked. Each
 * button's Tag holds its lista index, so a check change writes the matching value into sValore,
 * recomputes validity and notifies the parent. aggiornaContenuto does the reverse, checking the
 * button whose index matches indiceEnumeration.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using PCTLib;

namespace PCTAlbero
{
	public class RadioEnumeration : Controllo
	{
        public System.Windows.Forms.Panel _pnRadio;
        private System.Windows.Forms.RadioButton _radio1;

		/// <summary>
		/// Builds only the designer layout; with no element, aggiornaContenuto and aggiornaValidita
		/// return at once.
		/// </summary>
		public RadioEnumeration()
		{
            InitializeComponent();
		}

        internal RadioEnumeration(Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero guida) : base(elemento, nodi, true, parent, guida)
        {
            InitializeComponent();

            aggiornaValidita();

            // The designer button serves entry 0, so the loop below starts at index 1.
            if (elemento.lista.Count > 0)
            {
                string[] valore = (string[])elemento.lista[0];
                string testo = Comuni.beautify(valore[0]);
                if (valore[1] != null)
                    testo += " (" + valore[1] + ")";
                this._radio1.Text = testo;

                for (int i = 1; i < elemento.lista.Count; i++)
                {
                    valore = (string[])elemento.lista[i];

                    RadioButton radio = new RadioButton();
                    radio.Anchor = _radio1.Anchor;
                    radio.Size = this._radio1.Size;
                    radio.Left = this._radio1.Left;
                    // Buttons stack by height: with a height of 20, entry 2 sits at Top 0 + 20 * 2
                    // = 40.
                    radio.Top = this._radio1.Top + (this._radio1.Height * i);
                    radio.FlatStyle = this._radio1.FlatStyle;
                    radio.Name = "_radio" + (i + 1).ToString();
                    // An int Tag here and the designer's string "0" both read back through
                    // int.Parse(Tag.ToString()).
                    radio.Tag = i;
                    radio.BackColor = _radio1.BackColor;
                    radio.CheckedChanged += new System.EventHandler(this.radioCheckedChanged);

                    testo = Comuni.beautify(valore[0]);
                    if (valore[1] != null)
                        testo += " (" + valore[1] + ")";
                    radio.Text = testo;

                    this._pnRadio.Controls.Add(radio);
                }
            }

            // Three entries of height 20 give 40 extra pixels; an empty lista gives -20, so the
            // panels shrink by one row.
            int nIncremento = this._radio1.Height * (elemento.lista.Count - 1);

            this._pnRadio.Height += nIncremento;
            _pnDisabilitabile.Height += nIncremento;

            // The control's own height grows only when _bAbilitato is set.
            if (_bAbilitato)
                this.Height += nIncremento;

            aggiornaValidita();

            // se non ho alcuna possibilità selezionata e ho un valore di default, assegno quello
            bool bTrovato = false;
            foreach (RadioButton radio in this._pnRadio.Controls)
            {
                if (radio.Checked)
                {
                    bTrovato = true;
                    break;
                }
            }
            // The default is matched as a prefix of each button's displayed text, so it must match
            // the start of that text.
            if (!bTrovato && _elemento.sValoreDefault != null && _elemento.sValoreDefault != "")
            {
                foreach (RadioButton radio in this._pnRadio.Controls)
                    radio.Checked = radio.Text.StartsWith(Comuni.beautify(_elemento.sValoreDefault));
            }

            if (_elemento.sNome.ToLower() == "sesso")
            {
                this.Visible = false;
            }

            if (_elemento.sNome == "unitamisura")
            {
                _lbNome.Text = "Unità di misura";
            }

            aggiornaValidita();

        }

        protected internal override void aggiornaContenuto()
        {
            if (_pnRadio == null || _elemento == null)
                return;

            _bContenutoValido = false;
            bool bTrovato = false;
            // The element's current index is compared with each button's Tag to pick the button to
            // check.
            int nValore = _elemento.indiceEnumeration();
            foreach (RadioButton radio in this._pnRadio.Controls)
            {
                if (int.Parse(radio.Tag.ToString()) == nValore)
                {
                    bool v;
                    // The chained assignment checks the button and marks the content as found and
                    // valid in one step.
                    _bContenutoValido = v = radio.Checked = bTrovato = true;
                    break;
                }
            }

            // se non ho alcuna possibilità selezionata e ho un valore di default, assegno quello
            if (!bTrovato && _elemento.sValoreDefault != null && _elemento.sValoreDefault != "")
            {
                bool v;
                foreach (RadioButton radio in this._pnRadio.Controls)
                {
                    radio.Checked = radio.Text.StartsWith(Comuni.beautify(_elemento.sValoreDefault));
                    if (radio.Checked)
                        _bContenutoValido = v = bTrovato = true;
                }
            }

            aggiornaValidita();
        }

        protected internal override void aggiornaValidita()
        {
            if (_elemento == null)
                return;

            // For these three names an empty sValore marks the content invalid before the base
            // check runs.
            if (_elemento._sNome.ToLower() == "catasto" || _elemento._sNome.ToLower() == "tipologia" || _elemento._sNome == "tipoRichiesta")
                if (String.IsNullOrEmpty(_elemento.sValore))
                    _bContenutoValido = false;

            base.aggiornaValidita();

            if (_pnRadio != null)
            {
                // The invalid background shows only when the element is in the USATO state, so
                // unused invalid fields keep the normal color.
                if (!valido && _elemento.nStato == Elemento.Stato.USATO)
                    _pnRadio.BackColor = Comuni._sfondoInvalido;
                else
                    _pnRadio.BackColor = Comuni._sfondoValido;

                _pnRadio.Refresh();
            }
        }

        private void radioCheckedChanged(object sender, System.EventArgs e)
        {
            RadioButton radio = (RadioButton)sender;
            if (radio.Checked)
            {
                int nValoreIndex = int.Parse(radio.Tag.ToString());
                // An index outside lista clears the value but leaves the validity flag as it was.
                if (nValoreIndex >= 0 && nValoreIndex < _elemento.lista.Count)
                {
                    string[] sVal = (string[])_elemento.lista[nValoreIndex];
                    _elemento.sValore = sVal[0];
                    _bContenutoValido = true;
                }
                else
                {
                    _elemento.sValore = null;
                }
            }
            else
            {
                // Unchecking a button clears the flag; the newly checked button in the same panel
                // sets it again when its own event fires.
                _bContenutoValido = false;
            }

            aggiornaValidita();
            // The parent is told after the local validity and background are updated.
            NotificaAlPadreValiditaFiglioCambiata();
        }

        protected internal override void ImpostaModalitaVisualizzazione()
        {
            if (guida.Dati.ModalitàSolaLettura)
            {
                // Every button is disabled, including those added in the constructor.
                foreach (Control radio in this._pnRadio.Controls)
                    radio.Enabled = false;
                // The toolbar is disabled too, so no edits are possible in read-only mode.
                _toolbar.Enabled = false;
            }
        }


		#region Component Designer generated code
		/// <summary> 
		/// Required method for Designer support - do not modify 
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			this._pnRadio = new System.Windows.Forms.Panel();
			this._radio1 = new System.Windows.Forms.RadioButton();
			this._pnDisabilitabile.SuspendLayout();
			this._pnRadio.SuspendLayout();
			this.SuspendLayout();
			// 
			// _lbNome
			// 
			this._lbNome.Name = "_lbNome";
			// 
			// _pnDisabilitabile
			// 
			this._pnDisabilitabile.Controls.Add(this._pnRadio);
			this._pnDisabilitabile.Name = "_pnDisabilitabile";
			// 
			// _toolbar
			// 
			this._toolbar.Name = "_toolbar";
			// 
			// _attributi
			// 
			this._attributi.Name = "_attributi";
			// 
			// _pnRadio
			// 
			this._pnRadio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._pnRadio.Controls.Add(this._radio1);
			this._pnRadio.Location = new System.Drawing.Point(198, 0);
			this._pnRadio.Name = "_pnRadio";
			this._pnRadio.Size = new System.Drawing.Size(402, 20);
			this._pnRadio.TabIndex = 7;
			// 
			// _radio1
			// 
			this._radio1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right));
			this._radio1.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._radio1.Location = new System.Drawing.Point(0, 0);
			this._radio1.Name = "_radio1";
			this._radio1.Size = new System.Drawing.Size(402, 20);
			this._radio1.TabIndex = 6;
			this._radio1.Tag = "0";
			this._radio1.CheckedChanged += new System.EventHandler(this.radioCheckedChanged);
			// 
			// RadioEnumeration
			// 
			this.Name = "RadioEnumeration";
			this._pnDisabilitabile.ResumeLayout(false);
			this._pnRadio.ResumeLayout(false);
			this.ResumeLayout(false);
		}
		#endregion
	}
}
