/*
 * Shows a tree element's boolean value as a Windows Forms check box, keeping the element's sValore
 * as the text "true", "false" or null. The constructor hides the box for elements already in use
 * or removable, and gives a visible box with no value the default "false". aggiornaContenuto
 * pushes sValore into the box, and the CheckedChanged handler pushes the box state back into
 * sValore and saves. aggiornaValidita shows an invalid state as an indeterminate, highlighted box,
 * and adding an element named "debito" also clears payment data held by sibling controls.
 */
using System.Windows.Forms;
using PCTLib;

namespace PCTAlbero
{
    public class CheckBox : Controllo
    {
        private System.Windows.Forms.CheckBox _checkBox;

        public CheckBox() { InitializeComponent(); }

        internal CheckBox(PCTLib.Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero guida)
            : base(elemento, nodi, true, parent, guida)
        {
            InitializeComponent();
            // Once hidden, the box gets no default below, and aggiornaContenuto later forces its
            // value to "true".
            if (_elemento.nStato == Elemento.Stato.USATO || _elemento.eliminabile())
            {
                _checkBox.Visible = false;
            }

            //se non vi è una valore impostato e il checkBox è visibile imposta il valore del checkbox a false
            if (_checkBox.Visible)
            {
                _bContenutoValido = true;
                if (_elemento.sValore == null)
                {
                    _elemento.sValore = "false";
                }
            }
            aggiornaValidita();
        }

        // evento che viene ricevuto quando la guida viene ricaricata
        protected override internal void aggiornaContenuto()
        {
            if (_checkBox == null || _elemento == null) return;

            // A hidden box always stands for "true", so whatever the element held is overwritten.
            if (!_checkBox.Visible)
            {
                _elemento.sValore = "true";
            }
            if (_elemento.sValore != null)
            {
                _checkBox.Checked = (_elemento.sValore == "true");
                _bContenutoValido = false;	// viene forzato un controllo
                setValido(true);			// per generare gli eventuali tooltip
            }
        }

        protected override internal void aggiungi()
        {
            // For "debito", the element is added only if the Importo sibling agrees. When
            // eliminaRicevutaTelematica returns false, nothing is added, yet the Importo control
            // has already had isEstremiPagamento set to false.
            if (_elemento.sNome == "debito")
            {
                SequenceToplevel parent = _parent;
                ImportoContributoUnificato importoContr = (ImportoContributoUnificato)parent.getControllo("Importo", false);
                if (importoContr != null)
                {
                    importoContr.isEstremiPagamento = false;
                }
                if (eliminaRicevutaTelematica())
                {
                    base.aggiungi();
                    eliminaEstremiDiPagamento();
                }
            }
            else
            {
                base.aggiungi();
            }
        }

        /// <summary>
        /// Returns the disabilitaEliminaRicTel answer of the first sibling whose element is named
        /// "Importo", cast to ImportoContributoUnificato. With no parent, no controls or no such
        /// sibling it returns true, so aggiungi goes ahead.
        /// </summary>
        protected internal bool eliminaRicevutaTelematica()
        {
            if (_parent != null && _parent != null)
            {
                SequenceToplevel parent = this._parent;
                if (parent._elementi != null && parent._elementi.Controls != null)
                {
                    foreach (Controllo ctr in parent._elementi.Controls)
                    {
                        if (ctr._elemento.sNome == "Importo")
                        {
                            return ((ImportoContributoUnificato)ctr).disabilitaEliminaRicTel();
                        }
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Walks every sibling control, deletes those whose EstremiPagamento element is in the
        /// USATO state through elimina, and asks each ImportoContributoUnificato to remove its
        /// extra tree node.
        /// </summary>
        protected internal void eliminaEstremiDiPagamento() {

            if (_parent != null && _parent != null) {
                SequenceToplevel parent = this._parent;
                if (parent._elementi != null && parent._elementi.Controls != null) {
                    foreach (Controllo ctr in parent._elementi.Controls) {
                        if (ctr._elemento.sNome == "EstremiPagamento" && ctr._elemento.nStato == Elemento.Stato.USATO)
                        {
                            ctr.elimina(true, false, true);
                        }
                        if (ctr is ImportoContributoUnificato)
                        {
                            ImportoContributoUnificato importoContr = (ImportoContributoUnificato)ctr;
                            importoContr.RimuoviNodoLottomatica();
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the base has computed valido. An invalid result switches the box to three
        /// states, shows it indeterminate and paints the invalid background.
        /// </summary>
        protected internal override void aggiornaValidita()
        {
            base.aggiornaValidita();
            if (_checkBox != null)
            {
                if (valido)
                {
                    _checkBox.ThreeState = false;
                    _checkBox.BackColor = System.Drawing.SystemColors.Control;
                }
                else
                {
                    _checkBox.ThreeState = true;
                    // Going from Unchecked to Indeterminate sets Checked to true, which raises
                    // CheckedChanged, so checkBoxCheckedChanged clears sValore and saves.
                    _checkBox.CheckState = System.Windows.Forms.CheckState.Indeterminate;
                    _checkBox.BackColor = Comuni._sfondoInvalido;
                }
            }
        }

        /// <summary>
        /// Maps the box state to the stored string: Checked gives "true" and valid content, while
        /// Indeterminate gives null and invalid content. It then refreshes validity and saves
        /// through salvaDatiPct.
        /// </summary>
        void checkBoxCheckedChanged(object sender, System.EventArgs e)
        {
            switch (_checkBox.CheckState)
            {
                case System.Windows.Forms.CheckState.Checked:
                    _bContenutoValido = true;
                    _elemento.sValore = "true";
                    break;
                case System.Windows.Forms.CheckState.Unchecked:
                    _bContenutoValido = true;
                    _elemento.sValore = "false";
                    break;
                case System.Windows.Forms.CheckState.Indeterminate:
                default:
                    _bContenutoValido = false;
                    _elemento.sValore = null;
                    break;
            }
            aggiornaValidita();
            salvaDatiPct();
        }

        protected internal override void ImpostaModalitaVisualizzazione()
        {
            // In read-only mode both the toolbar and the box are disabled, and nothing here
            // re-enables them.
            if (guida.Dati.ModalitàSolaLettura)
            {
                _toolbar.Enabled = false;
                _checkBox.Enabled = false;
            }
        }

        /// <summary>
        /// Puts the box at the front of _pnDisabilitabile's z-order and wires CheckedChanged to
        /// checkBoxCheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this._checkBox = new System.Windows.Forms.CheckBox();
            this._pnDisabilitabile.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lbNome
            // 
            this._lbNome.Name = "_lbNome";
            // 
            // _pnDisabilitabile
            // 
            this._pnDisabilitabile.Controls.Add(this._checkBox);
            this._pnDisabilitabile.Name = "_pnDisabilitabile";
            this._pnDisabilitabile.Controls.SetChildIndex(this._checkBox, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
            // 
            // _toolbar
            // 
            this._toolbar.Name = "_toolbar";
            // 
            // _attributi
            // 
            this._attributi.Name = "_attributi";
            // 
            // _checkBox
            // 
            this._checkBox.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this._checkBox.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this._checkBox.Location = new System.Drawing.Point(198, 0);
            this._checkBox.Name = "_checkBox";
            this._checkBox.Size = new System.Drawing.Size(402, 24);
            this._checkBox.TabIndex = 6;
            this._checkBox.CheckedChanged += new System.EventHandler(this.checkBoxCheckedChanged);
            // 
            // CheckBox
            // 
            this.Name = "CheckBox";
            this._pnDisabilitabile.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
