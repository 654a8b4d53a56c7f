/*
 * A tree placeholder for a party that shows a read-only one-line summary of the party in a text
 * box. The summary is built from its "denominazione" or "cognome", its "nome" and its
 * "naturaGiuridica" attribute. Its creaToplevel factory returns a ParteToplevel for the same
 * element.
 */
using System.Windows.Forms;
using PCTLib;
using Utilities;

namespace PCTAlbero
{
    public class PartePlaceholder : SequencePlaceholder
    {
        private TextBox _edDati;

        public PartePlaceholder()
        {
            InitializeComponent();
        }

        internal PartePlaceholder(PCTLib.Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent,
                                  GuidaAdAlbero albero)
            : base(elemento, nodi, nPos, parent, albero)
        {
            InitializeComponent();
            // Each call moves a control to index 0, so the final order is _toolbar, _lbNome,
            // _pnDisabilitabile, _lbDescrizione.
            this.Controls.SetChildIndex(this._lbDescrizione, 0);
            this.Controls.SetChildIndex(this._pnDisabilitabile, 0);
            this.Controls.SetChildIndex(this._lbNome, 0);
            this.Controls.SetChildIndex(this._toolbar, 0);
            aggiornaValidita();
            _toolbarVisualizza.Buttons[0].ToolTipText = "Seleziona i dati relativi a parti e controparti";
        }

        protected internal override SequenceToplevel creaToplevel(TreeNodeCollection nodi, int nPos, GuidaAdAlbero guida)
        { return new ParteToplevel(_elemento, nodi, nPos, _parent, this, guida); }

        /// <summary>
        /// Returns without change until both the text box and the element exist.
        /// </summary>
        protected internal override void aggiornaContenuto()
        {
            if (_edDati == null || _elemento == null)
                return;
            string sEtichetta = "";
            // "cognome" is read only when "denominazione" is absent.
            PCTLib.Elemento denominazione = _elemento.getElemento("denominazione", true);
            if (denominazione == null)
                denominazione = _elemento.getElemento("cognome", true);
            if (denominazione != null && !string.IsNullOrWhiteSpace(denominazione.sValore))
                sEtichetta = denominazione.sValore;
            PCTLib.Elemento nome = _elemento.getElemento("nome", true);
            // The first name is appended only if it is in use and not blank, even when no surname
            // was found, which gives ", name".
            if (nome != null && nome.nStato == PCTLib.Elemento.Stato.USATO && !string.IsNullOrWhiteSpace(nome.sValore))
                sEtichetta += ", " + nome.sValore;
            PCTLib.Elemento attrNatura = _elemento.getAttributo("naturaGiuridica", true);
            if (attrNatura != null)
                if (attrNatura.nStato == PCTLib.Elemento.Stato.USATO)
                {
                    // A negative index means no enumeration entry matches, so no nature is shown;
                    // otherwise the entry's second column is added. E.g. "Alfa" + "Beta" + an
                    // entry whose [1] is "gamma" gives "Alfa, Beta (gamma)".
                    int ni = attrNatura.indiceEnumeration();
                    if (ni >= 0)
                        sEtichetta = sEtichetta + " (" + ((string[]) attrNatura.lista[ni])[1] + ")";
                }

            // An empty label is replaced by a warning text, so the box is never blank.
            if (sEtichetta.Length == 0)
                sEtichetta = "! Denominazione non ancora immessa !";
            _edDati.Text = sEtichetta;
        }

        /// <summary>
        /// Read-only mode disables only the toolbar.
        /// </summary>
        protected internal override void ImpostaModalitaVisualizzazione()
        {
            if (guida.Dati.ModalitàSolaLettura)
            {
                _toolbar.Enabled = false;
            }
        }

        /// <summary>
        /// The summary box is read-only and anchored left and right, so it stretches with the
        /// panel's width.
        /// </summary>
        private void InitializeComponent()
        {
            this._edDati = new System.Windows.Forms.TextBox();
            this._pnDisabilitabile.SuspendLayout();
            this.SuspendLayout();
            // 
            // _pnDisabilitabile
            // 
            this._pnDisabilitabile.Controls.Add(this._edDati);
            this._pnDisabilitabile.Controls.SetChildIndex(this._toolbarVisualizza, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._edDati, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
            // 
            // _edDati
            // 
            this._edDati.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                                                                        | System.Windows.Forms.AnchorStyles.Right)));
            this._edDati.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this._edDati.Location = new System.Drawing.Point(198, 0);
            this._edDati.Name = "_edDati";
            this._edDati.ReadOnly = true;
            this._edDati.Size = new System.Drawing.Size(402, 20);
            this._edDati.TabIndex = 8;
            // 
            // PartePlaceholder
            // 
            this.Name = "PartePlaceholder";
            this._pnDisabilitabile.ResumeLayout(false);
            this._pnDisabilitabile.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
