/*
 * Shows a lawyer element in the tree as a one-line read-only summary made of the surname and, when
 * used, the first name. creaToplevel builds the AvvocatoToplevel editor for the same element.
 * aggiornaContenuto rebuilds the summary and then refreshes validity.
 */
namespace PCTAlbero
{
    using PCTLib;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;

    public class AvvocatoPlaceholder : SequencePlaceholder
    {
        private TextBox _edDati;

        public AvvocatoPlaceholder()
        {
            this.InitializeComponent();
        }

        internal AvvocatoPlaceholder(Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent,
                                     GuidaAdAlbero albero)
            : base(elemento, nodi, nPos, parent, albero)
        {
            InitializeComponent();
            // Each call moves a control to index 0, the front of the z-order, so after these four
            // calls _toolbar is frontmost.
            Controls.SetChildIndex(_lbDescrizione, 0);
            Controls.SetChildIndex(_pnDisabilitabile, 0);
            Controls.SetChildIndex(_lbNome, 0);
            Controls.SetChildIndex(_toolbar, 0);
            _toolbarVisualizza.Buttons[0].ToolTipText = "Seleziona i dati relativi all'avvocato";
            _pnDisabilitabile.Visible = true;
        }

        protected internal override SequenceToplevel creaToplevel(TreeNodeCollection nodi, int nPos, GuidaAdAlbero guida)
        {
            return
                new AvvocatoToplevel(_elemento, nodi, nPos, _parent, this, guida);
        }

        protected internal override void aggiornaContenuto()
        {
            // _edDati is null until InitializeComponent has run, and nothing can be shown without
            // an element.
            if (_edDati == null || _elemento == null)
                return;
            string sTesto = "";
            Elemento el = _elemento.getElemento("cognome", false);
            if (el != null)
                sTesto = el.sValore;
            el = _elemento.getElemento("nome", false);
            if (el != null && el.nStato == Elemento.Stato.USATO && el.sValore != null)
                sTesto += ", " + el.sValore;
            // The warning appears only when the surname value is null and no first name was added;
            // a missing surname element leaves an empty string.
            if (sTesto == null)
                sTesto = "! Cognome non ancora valorizzato !";
            _edDati.Text = sTesto;
            aggiornaValidita();
        }

        protected internal override void ImpostaModalitaVisualizzazione()
        {
            if (guida.Dati.ModalitàSolaLettura)
            {
                _toolbar.Enabled = false;
            }
        }

        #region Windows Form Designer generated code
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
            // AvvocatoPlaceholder
            // 
            this.Name = "AvvocatoPlaceholder";
            this._pnDisabilitabile.ResumeLayout(false);
            this._pnDisabilitabile.PerformLayout();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
