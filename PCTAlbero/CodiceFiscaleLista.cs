/*
 * Extends the tax-code field with an embedded registry search panel (QueryAnagrafica) that lists
 * people to pick from, filtered to lawyers or clients by the constructor's Filtro argument. The
 * constructor places the search panel above the inherited edit box and button, then loads the
 * list. When the element is an execution list for the current document, the list is built from the
 * tree's "Soggetti" or "Partecipanti" element; otherwise the panel loads its own list view. The
 * same loading runs again on Load, and aggiornaContenuto rebuilds only the execution list.
 * Validity comes from the pattern check on the trimmed edit text and is pushed to the parent
 * through setValido.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Text.RegularExpressions;
using System;
using Utilities;

namespace PCTAlbero
{
    public class CodiceFiscaleLista : CodiceFiscale
    {
        /// <summary>
        /// Chooses which user type setUser passes to the search panel; a value outside the two
        /// cases leaves setUser uncalled.
        /// </summary>
        public enum Filtro { AVVOCATI, CLIENTE};

        public Panel _elementi;
        private ToolTip _tooltipChoice;
        private QueryAnagrafica queryAnagrafica;
        private System.ComponentModel.IContainer components;

        public CodiceFiscaleLista()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool bDisposing)
        {
            if (bDisposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(bDisposing);
        }


        /// <summary>
        /// Order matters here: InitializeComponent must create queryAnagrafica before its Height is
        /// read to place the edit box, button and name label below it.
        /// </summary>
        internal CodiceFiscaleLista(PCTLib.Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero guida, Filtro filtroQueryAnagrafica)
             : base(elemento, nodi, nPos, parent, guida)
        {
            InitializeComponent();
            this.queryAnagrafica._guida = guida;

            // Pushes the child panel below the attribute area when the base control shows
            // attributes.
            if (_attributi.Height != 0)
                _elementi.Top += _attributi.Height;

            queryAnagrafica.setSalvaBtnVisible(false);

            switch (filtroQueryAnagrafica)
            {
                case Filtro.AVVOCATI: queryAnagrafica.setUser(TipoUtente.AVVOCATO);
                    break;
                case Filtro.CLIENTE: queryAnagrafica.setUser(TipoUtente.CLIENTE);
                    break;
            }

            this.CaricaLista(elemento);


            // With the designer height of 171, the button and edit box land at 174 and the name
            // label at 180, just under the search panel.
            _btnCF.Top = this.queryAnagrafica.Height + 3;
            _edit.Top = this.queryAnagrafica.Height + 3;

            _lbNome.Top = queryAnagrafica.Height + 9;
            queryAnagrafica.Top = queryAnagrafica.Parent.Top;
            
            if (!string.IsNullOrWhiteSpace(elemento.sDescrizione))
                _lbDescrizione.Text = elemento.sDescrizione;
            else
                _lbDescrizione.Visible = false;

            // Runs the pattern check once, so the initial text is colored and reported before the
            // user edits it.
            controllaValidita();
            aggiornaValidita();
        }

        /// <summary>
        /// CARICA DAL DATABASE IN BASE ALL'ELEMENTO GUIDA
        /// </summary>
        /// <param name="elemento">ELEMENTO DI GUIDA</param>
        private void CaricaLista(PCTLib.Elemento elemento)
        {

            // Returns without loading when the search panel or the bound element is missing.
            if (queryAnagrafica == null || this._elemento == null)
                return;

            if (elemento.IsListaEsecuzioni(guida.documento))
            {
                caricaListeEsecuzioni();
                // The execution-list path replaces the generic list view, so caricaListView is not
                // reached.
                return; //RETURN DI NECESSITA'
            }

            this.queryAnagrafica.caricaListView();
        }

        private void caricaListeEsecuzioni()
        {
            PCTLib.Elemento soggettiOPartecipanti = null;

            // A parent named riferimentoavvocato, in any letter case because it is lowercased
            // first, takes its candidates from the Soggetti element found from the tree root;
            // every other parent uses Partecipanti.
            if (_elemento.padre.sNome.ToLower() == "riferimentoavvocato")
                soggettiOPartecipanti = _elemento.getRadice().getElementoRec("Soggetti", false, false);
            else
                soggettiOPartecipanti = _elemento.getRadice().getElementoRec("Partecipanti", false, false);

            if (soggettiOPartecipanti != null)
            {
                // The current edit text is passed along. When loading reports failure, the text is
                // cleared and the field is marked invalid. When neither source element exists,
                // nothing is loaded or changed.
                if (!queryAnagrafica.CaricaListeEstensioneAnagrafica(soggettiOPartecipanti, _elemento, guida.documento, _edit != null ? _edit.Text : ""))
                {
                    _edit.Text = "";
                    setValido(false);
                }
            }

        }

        protected internal override void setAbilitato(bool bAbilitato)
        {
            base.setAbilitato(bAbilitato);
        }

        /// <summary>
        /// CONTROLLA LE VALIDITA' IN BASE AI CONTRAINTI
        /// </summary>
        protected override void controllaValidita()
        {
            if (this._edit == null)
                return;

            // Trimming writes back into the box, so the box itself loses surrounding spaces, not
            // only the tested string.
            this._edit.Text = this._edit.Text.Trim();

            bool bValido = false;
            // The field is valid when there are no patterns or the element is a placeholder.
            // Otherwise one regex match anywhere in the text is enough, since IsMatch is not
            // anchored unless the pattern itself is.
            if (this._pattern == null || this._pattern.Count == 0 || this._elemento.nStato == PCTLib.Elemento.Stato.SEGNAPOSTO)
                bValido = true;
            else
            {
                foreach (string sPattern in this._pattern)
                {
                    if (System.Text.RegularExpressions.Regex.IsMatch(this._edit.Text, sPattern))
                    {
                        bValido = true;
                        break;
                    }
                }
            }

            SetErrorProvider(bValido, _lbNome);
            this._edit.BackColor = bValido ? SystemColors.Window : PCTLib.Comuni._sfondoInvalido;
            this._lbNome.ForeColor = bValido ? SystemColors.ControlText : PCTLib.Comuni._coloreInvalido;
            this.setValido(bValido);
        }

        /// <summary>
        /// Imposta la validità del campo e aggiorna l'interfaccia grafica
        /// </summary>
        /// <param name="bContenutoValido"></param>
        protected internal override void setValido(bool bContenutoValido)
        {
            // Change detection compares bAbilitato, which also accepts a placeholder element, with
            // the stored flag, while the stored flag takes bContenutoValido. The refresh and the
            // parent notification run only when those two differ.
            bool bAbilitato = bContenutoValido || this._elemento.nStato == PCTLib.Elemento.Stato.SEGNAPOSTO;
            if (bAbilitato != this._bContenutoValido)
            {
                this._bContenutoValido = bContenutoValido && bAbilitato;

                aggiornaValidita();

                NotificaAlPadreValiditaFiglioCambiata();
            }
        }

        protected internal override void aggiornaValidita()
        {
            if (this._edit == null || this._elemento == null)
                return;

            // Only a used element that is invalid gets the invalid background; placeholder or
            // unused fields stay white even when invalid.
            if ((!this.valido) && this._elemento.nStato == PCTLib.Elemento.Stato.USATO)
                this._edit.BackColor = PCTLib.Comuni._sfondoInvalido;
            else
                this._edit.BackColor = SystemColors.Window;
        }

        /// <summary>
        /// Matches the designer height of 200 for this control.
        /// </summary>
        protected internal override int getAltezzaMinima()
        {
            return 200;
        }


        #region Component Designer generated code

        /// <summary>
        /// Adds the search panel and the empty child panel to the inherited _pnDisabilitabile; the
        /// search panel starts at y 21 with height 171, which the constructor uses for layout.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            this._elementi = new Panel();
            this._tooltipChoice = new ToolTip(this.components);
            this.queryAnagrafica = new PCTAlbero.QueryAnagrafica();
            _pnDisabilitabile.SuspendLayout();
            SuspendLayout();
            // 
            // edit
            // 
            _edit.Anchor = (AnchorStyles.Top | AnchorStyles.Left);
            _edit.Size = new System.Drawing.Size(186, 20);
            // 
            // _pnDisabilitabile
            // 
            this._pnDisabilitabile.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right;
            this._pnDisabilitabile.BackColor = System.Drawing.Color.Transparent;
            this._pnDisabilitabile.Controls.Add(this.queryAnagrafica);
            this._pnDisabilitabile.Controls.Add(this._elementi);
            this._pnDisabilitabile.Location = new System.Drawing.Point(0, 0);
            this._pnDisabilitabile.Size = new System.Drawing.Size(748, 200);
            this._pnDisabilitabile.Controls.SetChildIndex(this._btnCF, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._edit, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._elementi, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this.queryAnagrafica, 0);
            //
            // _toolbar
            //
            this._toolbar.Location = new System.Drawing.Point(0, 3);
            // 
            // _attributi
            // 
            this._attributi.Location = new System.Drawing.Point(0, 198);
            // 
            // _elementi
            // 
            this._elementi.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right;
            this._elementi.Location = new System.Drawing.Point(0, 198);
            this._elementi.Name = "_elementi";
            this._elementi.Size = new System.Drawing.Size(748, 0);
            this._elementi.TabIndex = 9;
            // 
            // queryAnagrafica
            // 
            this.queryAnagrafica.Anchor = (System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right;
            this.queryAnagrafica.Location = new System.Drawing.Point(0, 21);
            this.queryAnagrafica.Name = "queryAnagrafica";
            this.queryAnagrafica.Size = new System.Drawing.Size(745, 171);
            this.queryAnagrafica.TabIndex = 10;
            // 
            // CodiceFiscaleLista
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.Name = "CodiceFiscaleLista";
            this.Size = new System.Drawing.Size(748, 200);
            this.Load += new System.EventHandler(this.CodiceFiscaleLista_Load);
            this.Controls.SetChildIndex(this._lbNome, 0);
            this.Controls.SetChildIndex(this._toolbar, 0);
            this._pnDisabilitabile.ResumeLayout(false);
            this._pnDisabilitabile.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }


        #endregion

        /// <summary>
        /// After the base refresh, only the execution-list case is reloaded; the generic list view
        /// keeps its content.
        /// </summary>
        protected internal override void aggiornaContenuto()
        {
            base.aggiornaContenuto();
            caricaEstensioneAnagrafica(_elemento); //CARICA IL CONTROLLO AL RETURN     
        }

        private void caricaEstensioneAnagrafica(PCTLib.Elemento elemento)
        {

            if (queryAnagrafica == null || this._elemento == null)
                return;

            if (elemento.IsListaEsecuzioni(guida.documento))
                caricaListeEsecuzioni();
        }

        private void CodiceFiscaleLista_Load(object sender, EventArgs e)
        {
            // Loads the list a second time once the control is shown, after the constructor's
            // load.
            this.CaricaLista(this._elemento);
        }

        protected internal override void ImpostaModalitaVisualizzazione()
        {

            // Read-only mode locks the toolbar, the code button and the edit box, while the search
            // panel applies its own read-only handling in every mode.
            if (guida.Dati.ModalitàSolaLettura)
            {
                _toolbar.Enabled = false;
                _btnCF.Enabled = false;
                _edit.ReadOnly = true;
            }

            if (this.queryAnagrafica != null)
            {
                queryAnagrafica.ImpostaModalitaVisualizzazione();
            }

        }

    }


}
