/*
 * Lets the user enter either a personal tax code or a VAT number in one edit box, switching
 * between the two with radio buttons. The two values are kept apart in _CodFiscale and _PartIva.
 * _edit_textChanged stores typed text into the field that matches the checked radio, and
 * RefreshEditText shows the stored value again whenever the radio changes. aggiornaContenuto picks
 * the radio from the stored values, the element value and the parent's naturaGiuridica attribute.
 * For some parents the constructor makes the element mandatory, and the calculator button fills
 * the code from siblings, ancestor controls or a QueryAnagrafica.
 */
using System;
using System.Windows.Forms;
using PCTLib;

namespace PCTAlbero
{
    public class CodiceFiscalePIva : Edit
    {
        #region Properties
        /// <summary>
        /// Last non-empty text typed or set in each mode. _CodFiscale stays null until the
        /// constructor sets both fields to "", and aggiornaContenuto checks this to skip earlier
        /// calls.
        /// </summary>
        internal string _CodFiscale;
        internal string _PartIva;

        /// <summary>
        /// Flags derived from the parent element's name, set once in the constructor and used only
        /// to decide whether the field is mandatory.
        /// </summary>
        private readonly bool isParte;
        private readonly bool isControParte;
        private readonly bool isAltro;
        private readonly bool isAvvocato;

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.RadioButton _radioPIva;
        private System.Windows.Forms.RadioButton _radioCF;
        private System.Windows.Forms.PictureBox _btnCF;
        #endregion
        #region Constructors and dtor

        public CodiceFiscalePIva() { InitializeComponent(); }

        internal CodiceFiscalePIva(PCTLib.Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent,
					         GuidaAdAlbero guida)
            : base(elemento, nodi, nPos, parent, guida)
        {
            InitializeComponent();
            // Sotto Mono l'icona dell'ErrorProvider è un controllo figlio: al cambio di validità in editTextChanged
            // rifà il layout, che chiama aggiornaContenuto; il testo digitato deve essere già nel campo della modalità scelta.
            _edit.TextChanged -= editTextChanged; _edit.TextChanged += editTextChanged;

            controllaValidita();
            aggiornaValidita();

            _CodFiscale = _PartIva = "";

            isParte = isControParte = isAltro = isAvvocato = false;
            // isParte and isControParte compare against names from the document category; isAltro
            // ignores case, isAvvocato does not.
            if (_elemento != null && _elemento.padre != null && !string.IsNullOrEmpty(_elemento.padre.sNome))
            {
                var nomeElemento = _elemento.padre.sNome;
                isParte = nomeElemento == guida.documento.categoria.ParteAttore;
                isControParte = nomeElemento == guida.documento.categoria.ControParteConvenuto;
                isAltro = nomeElemento.ToLower() == "altro";
                isAvvocato = nomeElemento == "Avvocato";
            }

            //Per alcune parti l'inserimento del codice fiscale o partita iva è obbligatorio
            if (isParte || isAvvocato || ((isControParte || isAltro) && (_elemento != null && _elemento.padre != null && guida.documento.name == "IscrizioneRuoloPignoramento")))
            {
                // Mandatory for the main party or a lawyer in any document, and for the opposing
                // party or "altro" only in IscrizioneRuoloPignoramento. The element gets a minimum
                // of one, is marked USATO, and then aggiornaAbilitazioni is called.
                _elemento._nMinimo = 1;
                _elemento.nStato = Elemento.Stato.USATO;
                aggiornaAbilitazioni();
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #endregion
        #region Metodi

        protected override internal void aggiornaContenuto()
        {
            if (_elemento == null || _edit == null || _btnCF == null || _CodFiscale == null) return;
        
            // The first matching rule picks the radio. A stored VAT number with no code gives VAT
            // mode. A physical person, an empty element value, a value starting with a non-digit,
            // or an 11-character stored code gives tax-code mode. Anything else gives VAT mode;
            // for example, sValore "12345678901" for a non-PFI parent with nothing stored selects
            // VAT.
            if (_CodFiscale.Length == 0 && _PartIva.Length > 0)
            {
                _radioPIva.Checked = true;
                RefreshEditText();
            }
            else if (isPersonaFisica() || string.IsNullOrEmpty(_elemento.sValore) || !char.IsDigit(_elemento.sValore[0]) || _CodFiscale.Length == 11)
            {
                _radioCF.Checked = true;
                RefreshEditText();
            }
            else
            {
                _radioPIva.Checked = true;
                RefreshEditText();
            }
            base.aggiornaContenuto();
        }

        public string getCF() { return this._CodFiscale; }

        public string getPIva() { return this._PartIva; }

        public void setCF(string _cf) { _CodFiscale = string.IsNullOrWhiteSpace(_cf) ? "" : _cf; RefreshEditText();}

        public void setPIva(string _piva) { _PartIva = string.IsNullOrWhiteSpace(_piva) ? "" : _piva; RefreshEditText();}

        /// <summary>
        /// Setting Text raises TextChanged, so _edit_textChanged writes the value back to the same
        /// field and resets MaxLength and the patterns. The button's visibility is copied from the
        /// CF radio's visibility.
        /// </summary>
        public void RefreshEditText()
        {
            _btnCF.Visible = _radioCF.Visible;
            _edit.Text = (_radioPIva.Checked) ? _PartIva : _CodFiscale;
        }

        /// <summary>
        /// Only _radioCF has a handler. Both radios sit in _pnDisabilitabile, so checking either
        /// one flips _radioCF and lands here.
        /// </summary>
        private void radioCF_CheckedChanged(object sender, EventArgs e) { RefreshEditText(); }

        private void _btnCF_Click(object sender, EventArgs e)
        {
            // Same flow as the single tax code control, but the personal data can also come from a
            // QueryAnagrafica. The accepted code reaches _CodFiscale through _edit_textChanged
            // when the CF radio is checked.
            if (_elemento.padre == null || _elemento.padre.PossoCalcolareCodFisc())
            {
                CalcolaCodiceFiscale calcolaCodFiscale = new CalcolaCodiceFiscale(getCognome(), getNome(), getDataNascita(),
                                                                                  getLuogoNascita(), getProvNascita(), Comuni.SessoPersona);
                calcolaCodFiscale.ShowDialog();

                if (calcolaCodFiscale.DialogResult == DialogResult.OK)
                {
                    _edit.Text = calcolaCodFiscale.txtCodiceFiscale.Text;
                }
            }
            else
            {
                MessageBox.Show("Il codice fiscale è calcolabile solo per le persone FISICHE (PFI)", "AVVISO", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        /// <summary>
        /// In CF mode MaxLength is 16, dropping to 11 once the text is exactly 11 digits, and the
        /// matching pattern is appended. In VAT mode the 11-digit pattern is appended and MaxLength
        /// is 11. Empty text never overwrites a stored value, so after clearing the box, switching
        /// modes brings the old value back.
        /// </summary>
        private void _edit_textChanged(object sender, EventArgs e)
        {
            if (_radioCF.Checked)
            {
                _edit.MaxLength = 16;

                if (System.Text.RegularExpressions.Regex.IsMatch(_edit.Text, "^(\\p{Nd}|\\p{L}){14,16}$"))
                    _pattern.Add("^(\\p{Nd}|\\p{L}){14,16}$");
                else if (System.Text.RegularExpressions.Regex.IsMatch(_edit.Text, "^[0-9]{11,11}$"))
                {
                    _pattern.Add("^[0-9]{11,11}$");
                    _edit.MaxLength = 11;
                }

                if (_edit.Text != "")
                    _CodFiscale = _edit.Text;
            }
            else
            {
                if (_edit.Text != "")
                    _PartIva = _edit.Text;

                _pattern.Add("^[0-9]{11,11}$");
                _edit.MaxLength = 11;
            }
        }

        /// <summary>
        /// Compares the parent's naturaGiuridica attribute, upper-cased, with the PFI code; a
        /// missing or empty attribute counts as a physical person.
        /// </summary>
        private bool isPersonaFisica()
        {
            if (_elemento != null)
            {
                foreach (Elemento el in _elemento.padre.attributi)
                {
                    if (el.sNome == "naturaGiuridica" && !string.IsNullOrEmpty(el.sValore))
                    {
                        return el.sValore.ToUpper() == Utilities.NaturaGiuridica.NatGiur_PFI.Codice;
                    }
                }
            }
            return true;
        }

        /// <summary>
        /// Looks three levels up for a NamedChoiceParte whose first panel control is a
        /// QueryAnagrafica and returns the requested datum of its selection. Any exception, or any
        /// other layout, yields an empty string.
        /// </summary>
        private string TrovaDatoInQueryAnagrafica(QueryAnagrafica.DatoAnagrafico DatoDaTrovare)
        {
            try
            {
                //Almenoun controllo precedente alla modifica della query anagrafica
                if (Parent.Parent.Parent is NamedChoiceParte && ((NamedChoiceParte)Parent.Parent.Parent)._pnDisabilitabile.Controls[0] is QueryAnagrafica)
                {
                    QueryAnagrafica Query = (QueryAnagrafica)((NamedChoiceParte)Parent.Parent.Parent)._pnDisabilitabile.Controls[0];
                    return Query.GetValoreSelezionato(DatoDaTrovare);
                }
            }
            catch
            {

            }

            return "";
        }

        /// <summary>
        /// Prefers the first sibling named "denominazione", "cognome" or "Cognome". A null parent
        /// or no match falls back to the QueryAnagrafica surname.
        /// </summary>
        private string getCognome()
        {
            //metto come oggetto valido della lista quello che ha denominazione o cognome o Cognome
            if (_elemento.padre != null)
            foreach (Elemento el in _elemento.padre.lista)
            {
                if (el.sNome == "denominazione" || el.sNome == "cognome" || el.sNome == "Cognome")
                {
                    return el.sValore;
                }
            }
            return TrovaDatoInQueryAnagrafica(QueryAnagrafica.DatoAnagrafico.Cognome);
        }

        //SOLO PERSONE FISICHE
        private string getNome()
        {
            // Same order for "nome" or "Nome", falling back to the QueryAnagrafica first name.
            if (_elemento.padre != null)
            foreach (Elemento el in _elemento.padre.lista)
            {
                if (el.sNome == "nome" || el.sNome == "Nome")
                {
                    return el.sValore;
                }
            }
            return TrovaDatoInQueryAnagrafica(QueryAnagrafica.DatoAnagrafico.Nome);
        }

        //SOLO PERSONE FISICHE
        private DateTime? getDataNascita()
        {
            // Stops at the first ParteToplevel or AvvocatoToplevel among the fourth ancestor's
            // controls. With neither, the QueryAnagrafica birth date text is parsed by
            // DateTime.Parse under the current culture, and an empty text gives null.
            ParteToplevel parteToplevel = null;
            AvvocatoToplevel avvocatoToplevel = null;
            foreach (Control c in Parent.Parent.Parent.Parent.Controls)
            {
                if (c is ParteToplevel)
                {
                    parteToplevel = (ParteToplevel)c;
                    break;
                }
                else
                {
                    if (c is AvvocatoToplevel)
                    {
                        avvocatoToplevel = (AvvocatoToplevel)c;
                        break;
                    }
                }
            }
            if (parteToplevel == null && avvocatoToplevel == null)
            {
                string DataNascita = TrovaDatoInQueryAnagrafica(QueryAnagrafica.DatoAnagrafico.DataNascita);

                if (!string.IsNullOrEmpty(DataNascita))
                {
                    return DateTime.Parse(DataNascita);
                }

                return null;
            }
            return parteToplevel == null ? (DateTime?)avvocatoToplevel._sDataNascita : parteToplevel._dataNascita;
        }

        //SOLO PERSONE FISICHE
        private string getProvNascita()
        {
            // Same search as getDataNascita, with the QueryAnagrafica province as fallback.
            ParteToplevel parteToplevel = null;
            AvvocatoToplevel avvocatoToplevel = null;
            foreach (Control c in Parent.Parent.Parent.Parent.Controls)
            {
                if (c is ParteToplevel)
                {
                    parteToplevel = (ParteToplevel)c;
                    break;
                }
                else
                {
                    if (c is AvvocatoToplevel)
                    {
                        avvocatoToplevel = (AvvocatoToplevel)c;
                        break;
                    }
                }
            }
            if (parteToplevel == null && avvocatoToplevel == null)
            {
                return TrovaDatoInQueryAnagrafica(QueryAnagrafica.DatoAnagrafico.ProvNascita);
            }
            return parteToplevel == null ? avvocatoToplevel._sProvNascita : parteToplevel._provNascita;
        }

        //SOLO PERSONE FISICHE
        private string getLuogoNascita()
        {
            // Same search, with the QueryAnagrafica place of birth as fallback.
            ParteToplevel parteToplevel = null;
            AvvocatoToplevel avvocatoToplevel = null;
            foreach (Control c in Parent.Parent.Parent.Parent.Controls)
            {
                if (c is ParteToplevel)
                {
                    parteToplevel = (ParteToplevel)c;
                    break;
                }
                else
                {
                    if (c is AvvocatoToplevel)
                    {
                        avvocatoToplevel = (AvvocatoToplevel)c;
                        break;
                    }
                }
            }
            if (parteToplevel == null && avvocatoToplevel == null)
            {
                return TrovaDatoInQueryAnagrafica(QueryAnagrafica.DatoAnagrafico.LuogoNascita);
            }
            return parteToplevel == null ? avvocatoToplevel._sLuogoNascita : parteToplevel._luogoNascita;
        }

        protected internal override void ImpostaModalitaVisualizzazione()
        {
            // Read-only mode also disables both radios, so the mode shown can no longer change.
            if (guida.Dati.ModalitàSolaLettura)
            {
                _toolbar.Enabled = false;
                _btnCF.Enabled = false;
                _radioCF.Enabled = false;
                _radioPIva.Enabled = false;
                _edit.ReadOnly = true;
            }
        }

        #endregion

        /// <summary>
        /// Designer layout: radios at x=200 and x=300, calculator button at x=392, and the
        /// upper-case edit at x=430. _edit_textChanged is subscribed here, before the constructor
        /// re-adds editTextChanged.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CodiceFiscalePIva));
            this._radioCF = new System.Windows.Forms.RadioButton();
            this._radioPIva = new System.Windows.Forms.RadioButton();
            this._btnCF = new System.Windows.Forms.PictureBox();
            this._pnDisabilitabile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._btnCF)).BeginInit();
            this.SuspendLayout();
            // 
            // _edit
            // 
            this._edit.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this._edit.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._edit.Location = new System.Drawing.Point(430, 0);
            this._edit.MaxLength = 16;
            this._edit.Size = new System.Drawing.Size(167, 20);
            this._edit.TextChanged += new System.EventHandler(this._edit_textChanged);
            // 
            // _lbNome
            // 
            this._lbNome.Size = new System.Drawing.Size(102, 13);
            this._lbNome.Text = "Seleziona CF/P.Iva:";
            // 
            // _pnDisabilitabile
            // 
            this._pnDisabilitabile.Controls.Add(this._btnCF);
            this._pnDisabilitabile.Controls.Add(this._radioPIva);
            this._pnDisabilitabile.Controls.Add(this._radioCF);
            this._pnDisabilitabile.Controls.SetChildIndex(this._edit, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._radioCF, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._radioPIva, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._btnCF, 0);
            // 
            // _toolbar
            // 
            this._toolbar.Size = new System.Drawing.Size(43, 20);
            // 
            // _radioCF
            // 
            this._radioCF.AutoSize = true;
            this._radioCF.Location = new System.Drawing.Point(200, 1);
            this._radioCF.Name = "_radioCF";
            this._radioCF.Size = new System.Drawing.Size(94, 17);
            this._radioCF.TabIndex = 6;
            this._radioCF.TabStop = true;
            this._radioCF.Text = "Codice Fiscale";
            this._tooltip.SetToolTip(this._radioCF, "Da 14 a 16 caratteri alfanumerici");
            this._radioCF.UseVisualStyleBackColor = true;
            this._radioCF.CheckedChanged += new System.EventHandler(this.radioCF_CheckedChanged);
            // 
            // _radioPIva
            // 
            this._radioPIva.Location = new System.Drawing.Point(300, 1);
            this._radioPIva.Name = "_radioPIva";
            this._radioPIva.Size = new System.Drawing.Size(90, 17);
            this._radioPIva.TabIndex = 7;
            this._radioPIva.TabStop = true;
            this._radioPIva.Text = "Partita IVA";
            this._tooltip.SetToolTip(this._radioPIva, "11 Cifre - Nessuna lettera");
            this._radioPIva.UseVisualStyleBackColor = true;
            // 
            // _btnCF
            // 
            this._btnCF.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnCF.Image = ((System.Drawing.Image)(resources.GetObject("_btnCF.Image")));
            this._btnCF.Location = new System.Drawing.Point(392, -1);
            this._btnCF.Name = "_btnCF";
            this._btnCF.Size = new System.Drawing.Size(21, 21);
            this._btnCF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._btnCF.TabIndex = 12;
            this._btnCF.TabStop = false;
            this._tooltip.SetToolTip(this._btnCF, "Calcola codice fiscale");
            this._btnCF.Click += new System.EventHandler(this._btnCF_Click);
            // 
            // CodiceFiscalePIva
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CodiceFiscalePIva";
            this._pnDisabilitabile.ResumeLayout(false);
            this._pnDisabilitabile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._btnCF)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
