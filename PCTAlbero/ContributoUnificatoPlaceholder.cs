using System.Windows.Forms;
using PCTLib;
using Utilities;
using DevComponents.DotNetBar;

namespace PCTAlbero
{
    public class ContributoUnificatoPlaceholder : SequencePlaceholder
    {
        internal bool _devoEliminarlo;

        #region Costruttori

        /// <summary>
        /// Costruttore pubblico (necessario per il Designer di Visual Studio), non utilizzabile direttamente
        /// </summary>
        public ContributoUnificatoPlaceholder()
        {
            // non utilizzare mai senza altro campo!
            InitializeComponent();
        }
        /// <summary>
        /// Costruttore per il placeholder del contributo unificato
        /// </summary>
        /// <param name="elemento"></param>
        /// <param name="nodi"></param>
        /// <param name="nPos"></param>
        /// <param name="parent"></param>
        /// <param name="guida"></param>
        internal ContributoUnificatoPlaceholder(PCTLib.Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero guida)
            : base(elemento, nodi, nPos, parent, guida)
        {
            this.InitializeComponent();

            // Each call moves the control to the front of the z-order, so the last one, the
            // toolbar, ends up in front. Keep this order.
            this.Controls.SetChildIndex(this._lbDescrizione, 0);
            this.Controls.SetChildIndex(this._pnDisabilitabile, 0);
            this.Controls.SetChildIndex(this._lbNome, 0);
            this.Controls.SetChildIndex(this._toolbar, 0);

            this.aggiornaValidita();

            // The amount box is narrowed to the integer-field width after the designer's 402-pixel
            // size is applied.
            _edDati.Width = Comuni._nLargInteri;
            _toolbarVisualizza.Buttons[0].ToolTipText = "Calcola importo contributo ed inserisci gli estremi di pagamento";
        }

        /// <summary>
        /// Creazione del top level (es. richiesta) da contenere nel placeholder corrente (override del metodo ereditato dalla classe Children)
        /// </summary>
        /// <param name="nodi"></param>
        /// <param name="nPos"></param>
        /// <returns></returns>
        protected internal override SequenceToplevel creaToplevel(TreeNodeCollection nodi, int nPos, GuidaAdAlbero guida)
        {
            return new SequenceToplevel(this._elemento, nodi, nPos, this._parent, this, guida);
        }
        #endregion

		#region Aggiornamento del contenuto
		/// <summary>
		/// Aggiornamento del contenuto del campo normale (note sotto), che consiste nel valore inserito dall'utente ed
		/// eventualmente quello originale se modificato
		/// </summary>
		protected internal override void aggiornaContenuto()
		{
			if (_edDati == null) { return; }
			if (_elemento == null) { return; }
			// Shows the "Importo" child value, or "0.00" when that child is missing. Example: a
			// child value of 43.00 gives "Importo € 43.00". An existing child with a null value
			// shows just the prefix.
			string stemp = "Importo € ";
			Elemento sli = _elemento.getElemento("Importo", false);
			if (sli != null){
             	stemp += sli.sValore;   
            }else {
             	stemp += "0.00";   
            }
			_edDati.Text = stemp;
		}
		#endregion

		#region Codice generato da Designer

		private void InitializeComponent()
        {
        	this._edDati = new System.Windows.Forms.TextBox();
        	this._pnDisabilitabile.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// pnDisabilitabile
        	// 
        	this._pnDisabilitabile.Controls.Add(this._edDati);
        	this._pnDisabilitabile.Controls.SetChildIndex(this._toolbarVisualizza, 0);
        	this._pnDisabilitabile.Controls.SetChildIndex(this._edDati, 0);
        	this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
        	// 
        	// _edDati
        	// 
        	this._edDati.Anchor = System.Windows.Forms.AnchorStyles.Left;
        	this._edDati.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
        	this._edDati.Location = new System.Drawing.Point(198, 0);
        	this._edDati.MaxLength = 100;
        	this._edDati.Name = "_edDati";
        	this._edDati.ReadOnly = true;
        	this._edDati.Size = new System.Drawing.Size(402, 20);
        	this._edDati.TabIndex = 8;
        	// 
        	// ContributoUnificatoPlaceholder
        	// 
        	this.Name = "ContributoUnificatoPlaceholder";
        	this._pnDisabilitabile.ResumeLayout(false);
        	this._pnDisabilitabile.PerformLayout();
        	this.ResumeLayout(false);
        }
        protected internal override void ImpostaModalitaVisualizzazione()
        {
            // Read-only mode disables only the toolbar. The amount box is read-only from the
            // designer anyway.
            if (guida.Dati.ModalitàSolaLettura)
            {
                _toolbar.Enabled = false;
            }
        }

        #endregion

        protected internal System.Windows.Forms.TextBox _edDati;
	}
}
