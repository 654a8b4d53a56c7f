/*
 * Edits a tax code field in the tree, choosing its validation patterns, label and layout from the
 * rule set, the document category and the name of the parent element. aggiornaContenuto rebuilds
 * the _pattern list from scratch on every call and then hands over to the base Edit logic. A
 * picture button opens CalcolaCodiceFiscale, prefilled from sibling elements (surname, name) and
 * from the first ParteToplevel or AvvocatoToplevel among the controls four parents up (birth date,
 * place, province). When that dialog is accepted, it writes the computed code into the edit box.
 */
using System;
using System.Windows.Forms;
using PCTLib;

namespace PCTAlbero
{
    public class CodiceFiscale : Edit
    {
        private System.ComponentModel.IContainer components;
        internal System.Windows.Forms.PictureBox _btnCF;

        public CodiceFiscale() { InitializeComponent();}    	// per VS designer

        internal CodiceFiscale(PCTLib.Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent,
					         GuidaAdAlbero guida)
		    : base(elemento, nodi, nPos, parent, guida)
        {
		    InitializeComponent();

            // aggiornaContenuto runs first, so _pattern, the label and MaxLength are already set
            // when the two validity calls run.
            aggiornaContenuto();
            controllaValidita();
            aggiornaValidita();
        }

        /// <summary>
        /// Sets both the visible text and the element value directly.
        /// </summary>
        public void setCodiceFiscale(string CodFiscale)
        {
            _edit.Text = CodFiscale;
            _elemento.sValore = CodFiscale;
        }

        protected override internal void aggiornaContenuto()
        {
            if (_edit == null || _btnCF == null || _elemento == null) return;

             // Clearing first keeps repeated calls from piling up patterns; each branch below adds
             // one or two.
             _pattern.Clear();
            //Effettuo i controlli sul codice fiscale o partita IVA
            if (guida.Dati.ValiditàRegole.FinoAlla333esclusa && guida.documento.categoria.sNome == "Cur-siecic-concorsuali" && _elemento.sNome == "CodiceFiscale")
            {
                //E' il controllo del codice fiscale del Creditore Istituzionale relativo alla SIECIC
                _lbNome.Text = "Codice Fiscale";

                //E' il Codice Fiscale della persona fisica
                if (_elemento.padre.sNome == "CreditorePersonaFisica" || _elemento.padre.sNome.ToLower() == "anagrafica")
                {
                    // Person's code: 14 to 16 letters or digits. The edit sits at x=227, beside
                    // the visible calculator button.
                    _pattern.Add("^(\\p{Nd}|\\p{L}){14,16}$");
                    _edit.MaxLength = 16;
                    _edit.Left = 227;
                    _btnCF.Visible = true; _btnCF.Enabled = true;
                }
                else
                {
                    //Si tratta del codice fiscale della società
                    //E' un codice fiscale
                    _pattern.Add("^[0-9]{11,11}$");
                    _edit.MaxLength = 11;
                    // Company code: exactly 11 digits. The edit moves onto the button's slot
                    // (x=196 from the designer), and the button is hidden and disabled.
                    _edit.Left = _btnCF.Left;
                    _btnCF.Visible = false; _btnCF.Enabled = false;
                }
            }
            else
            {
                // Any other case accepts either form, a 14–16 character code or an 11-digit
                // number, with room for 16 characters.
                _lbNome.Text = "Codice Fiscale o Partita IVA";
                _edit.MaxLength = 16;
                _pattern.Add("^(\\p{Nd}|\\p{L}){14,16}$");
                _pattern.Add("^[0-9]{11,11}$");
            }

            // The base calls run only after _pattern has been rebuilt for this element.
            base.aggiornaContenuto();
            base.aggiornaValidita();

            //nasconde la descrizione nel gruppo SequenceParte atto di citazione
            if (_elemento.nStato == Elemento.Stato.USATO)
            {
                // The description label is hidden after the base refresh, and only for elements in
                // the USATO state.
                _lbDescrizione.Visible = false;
            }
        }

        private void _btnCF_Click(object sender, EventArgs e)
        {
            //Accesso solo se non faccio parte di una persona giuridica
            if (_elemento.padre == null || _elemento.padre.PossoCalcolareCodFisc())
            {
                // Opens when there is no parent element or the parent allows the calculation,
                // passing surname, name, birth data and Comuni.SessoPersona. Only DialogResult.OK
                // copies the code into the edit box; otherwise the field is left as it was.
                CalcolaCodiceFiscale calcolaCodFiscale = new CalcolaCodiceFiscale(getCognome(), getNome(), getData(),
                                                                                  getLuogo(), getProv(), Comuni.SessoPersona);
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
        /// Returns the value of the first sibling named "denominazione" or "cognome" (exact case),
        /// which may itself be null. With no parent or no match it returns an empty string.
        /// </summary>
        private string getCognome()
        {
            //metto come oggetto valido della lista quello che ha denominazione o cognome
            Elemento parent = _elemento.padre;
            if (parent == null) return "";
            foreach (Elemento el in parent.lista)
            {
                if (el.sNome == "denominazione" || el.sNome == "cognome")
                {
                    return el.sValore;
                }
            }
            return "";
        }

        //SOLO PER PERSONE FISICHE
        private string getNome()
        {
            // Same lookup as getCognome, for a sibling named "nome".
            Elemento parent = _elemento.padre;
            if (parent == null) return "";
            foreach (Elemento el in parent.lista)
            {
                if (el.sNome == "nome")
                {
                    return el.sValore;
                }
            }
            return "";
        }

        //SOLO PER PERSONE FISICHE
        private DateTime? getData()
        {
            // Searches the controls of the fourth ancestor and stops at the first ParteToplevel or
            // AvvocatoToplevel, whichever comes first. With neither it returns null, so the dialog
            // gets no birth date.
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
                return null;
            }
            return parteToplevel == null ? (DateTime?)avvocatoToplevel._sDataNascita : parteToplevel._dataNascita;
        }

        //SOLO PER PERSONE FISICHE
        private string getProv()
        {
            // Same search as getData, returning the province of birth, or an empty string when
            // neither control is found.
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
                return "";
            }
            return parteToplevel == null ? avvocatoToplevel._sProvNascita : parteToplevel._provNascita;
        }

        //SOLO PER PERSONE FISICHE
        private string getLuogo()
        {
            // Same search again, for the place of birth.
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
                return "";
            }
            return parteToplevel == null ? avvocatoToplevel._sLuogoNascita : parteToplevel._luogoNascita;
        }

        protected internal override void ImpostaModalitaVisualizzazione()
        {
            // Read-only mode disables the toolbar and calculator button and locks the text without
            // disabling it.
            if (guida.Dati.ModalitàSolaLettura)
            {
                _toolbar.Enabled = false;
                _btnCF.Enabled = false;
                _edit.ReadOnly = true;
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

        /// <summary>
        /// Designer layout: upper-case input, calculator button at x=196 and edit at x=221.
        /// aggiornaContenuto later shifts the edit to x=227 or onto the button's position.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CodiceFiscale));
            this._btnCF = new System.Windows.Forms.PictureBox();
            this._pnDisabilitabile.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this._btnCF)).BeginInit();
            this.SuspendLayout();
            // 
            // _edit
            // 
            this._edit.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this._edit.Location = new System.Drawing.Point(221, 0);
            this._edit.Size = new System.Drawing.Size(371, 20);
            // 
            // _pnDisabilitabile
            // 
            this._pnDisabilitabile.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left;
            this._pnDisabilitabile.Controls.Add(this._btnCF);
            this._pnDisabilitabile.Controls.SetChildIndex(this._edit, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._btnCF, 0);
            // 
            // _toolbar
            // 
            this._toolbar.Size = new System.Drawing.Size(43, 20);
            // 
            // _btnCF
            // 
            this._btnCF.Cursor = System.Windows.Forms.Cursors.Hand;
            this._btnCF.Image = ((System.Drawing.Image)(resources.GetObject("_btnCF.Image")));
            this._btnCF.Location = new System.Drawing.Point(196, -1);
            this._btnCF.Name = "_btnCF";
            this._btnCF.Size = new System.Drawing.Size(21, 21);
            this._btnCF.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this._btnCF.TabIndex = 13;
            this._btnCF.TabStop = false;
            this._tooltip.SetToolTip(this._btnCF, "Calcola codice fiscale");
            this._btnCF.Click += new System.EventHandler(this._btnCF_Click);
            // 
            // CodiceFiscale
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "CodiceFiscale";
            this._pnDisabilitabile.ResumeLayout(false);
            this._pnDisabilitabile.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this._btnCF)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
    }
}
