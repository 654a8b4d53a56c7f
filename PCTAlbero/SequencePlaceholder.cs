namespace PCTAlbero
{
	using System;
	using System.Drawing;
	using System.Windows.Forms;

	using PCTLib;
	using Utilities;




	/// <summary>
	/// Descrizione di riepilogo per SequencePlaceholder.
	/// </summary>
	public class SequencePlaceholder : Controllo
	{
		/// <summary>
		/// Creazione di un controllo
		/// </summary>
		public SequencePlaceholder()
		{
			//
			// Necessario per il supporto di Progettazione di Windows Form
			//
			InitializeComponent();
		}

		/// <summary>
		/// The base constructor receives parent.guida rather than guida, so parent must not be
		/// null. The guida argument is only passed on to creaToplevel.
		/// </summary>
		internal SequencePlaceholder(Elemento elemento,
			TreeNodeCollection nodi,int nPos, SequenceToplevel parent, GuidaAdAlbero guida)
			: base(elemento, nodi, false, parent, parent.guida)
		{
			//
			// Necessario per il supporto di Progettazione di Windows Form
			//
			InitializeComponent();
			this._toolbarVisualizza.ImageList = Comuni.ListeDiImmagini.SequencePlaceHolder_Toolbar;

			// carica/imposta controlli aggiuntivi
			if (elemento.sDescrizione != null)
				_lbDescrizione.Text = elemento.sDescrizione;
			else
				_lbDescrizione.Visible = false;
			// The toplevel is given this placeholder as its _spholder, so its aggiungi and elimina
			// route back here. Its constructor can return before creating a node when the
			// uniqueness check finds the name already present, leaving _nodo null.
			_sequence = creaToplevel(nodi, nPos, guida);
			_nodo = _sequence._nodo;

			// aggiorna validità
			aggiornaValidita();
		}

		/// <summary>
		/// Being virtual, a subclass may return a different toplevel built from the same arguments.
		/// </summary>
		protected internal virtual SequenceToplevel creaToplevel(TreeNodeCollection nodi, int nPos, GuidaAdAlbero guida)
		{
			return new SequenceToplevel(_elemento, nodi, nPos, _parent, this, guida);
		}

		#region Funzionalità di visualizzazione

		/// <summary>
		/// Aggiunge un nodo figlio al controllo al nodo di albero logico
		/// </summary>
		protected internal override void aggiungi()
		{
			base.aggiungi();
			_nodo.aggiunto();

			// The name is compared in lower case. For this element, adding it also acts as a click
			// on the view button, so the new node is selected straight away.
			if (_elemento.sNome.ToLower() == "contributounificato")
			{
				toolbarVisualizzaButtonClick(this, new System.Windows.Forms.ToolBarButtonClickEventArgs(this._btVisualizza));
			}
		}


		/// <summary>
		/// Rimuove un nodo figlio al controllo dal nodo di albero logico
		/// </summary>
		protected internal override void elimina(bool forzaSalvataggioDatiPCT, bool isXSChoiceComplessoComboChange = false, bool ForzaRimozioneCompletaControllo = true)
		{
			base.elimina(forzaSalvataggioDatiPCT, isXSChoiceComplessoComboChange, ForzaRimozioneCompletaControllo);
			if (_nodo != null)
			{
				_nodo.eliminato();
			}
			// After the base removal, a contributo placeholder also empties its element's data,
			// and an avvocato placeholder keeps its panel visible.
			if (this is ContributoUnificatoPlaceholder && _elemento != null)
				((ContributoUnificatoPlaceholder)this)._elemento.svuota();

			if (this is AvvocatoPlaceholder)
			{
				this._pnDisabilitabile.Visible = true;
			}

            

        }
		#endregion

		protected internal override void setAbilitato(bool bAbilitato)
		{
			// The old state is read before the base changes it. The node is added or removed only
			// on a real transition, so repeating the same value never adds it twice.
			bool bCambiaNodo = _bAbilitato;
			base.setAbilitato(bAbilitato);
			// aggiunta/rimozione nodo
			if (bCambiaNodo != _bAbilitato && _nodo != null)
			{
				if (_bAbilitato)
					_nodo.aggiunto();
				else
					_nodo.eliminato();
			}
		}

		#region Controlli di funzionamento
		public Nodo _nodo;
		public SequenceToplevel _sequence;
		#endregion

		#region Controlli grafici
		protected internal System.Windows.Forms.Label _lbDescrizione;
        private ToolBarButton _btVisualizza;
		protected ToolBar _toolbarVisualizza;
		#endregion


		#region Codice generato da Progettazione Windows Form
		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// il contenuto di questo metodo nell'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
			this._lbDescrizione = new System.Windows.Forms.Label();
			this._toolbarVisualizza = new System.Windows.Forms.ToolBar();
			this._btVisualizza = new System.Windows.Forms.ToolBarButton();
			this._pnDisabilitabile.SuspendLayout();
			this.SuspendLayout();
			// 
			// _lbNome
			// 
			this._lbNome.ForeColor = System.Drawing.Color.Crimson;
			this._lbNome.Size = new System.Drawing.Size(132, 17);
			// 
			// _pnDisabilitabile
			// 
			this._pnDisabilitabile.Controls.Add(this._toolbarVisualizza);
			this._pnDisabilitabile.Controls.SetChildIndex( this._attributi, 0 ) ;
			this._pnDisabilitabile.Controls.SetChildIndex( this._toolbarVisualizza, 0 ) ;
			// 
			// _lbDescrizione
			// 
			this._lbDescrizione.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._lbDescrizione.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this._lbDescrizione.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._lbDescrizione.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbDescrizione.Location = new System.Drawing.Point(198, 0);
			this._lbDescrizione.Name = "_lbDescrizione";
			this._lbDescrizione.Size = new System.Drawing.Size(402, 20);
			this._lbDescrizione.TabIndex = 9;
			// 
			// _toolbarVisualizza
			// 
			this._toolbarVisualizza.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
			this._toolbarVisualizza.AutoSize = false;
			this._toolbarVisualizza.Buttons.AddRange(new ToolBarButton[] {
																			 this._btVisualizza
																		 });
			this._toolbarVisualizza.ButtonSize = new System.Drawing.Size(14, 14);
			this._toolbarVisualizza.Cursor = System.Windows.Forms.Cursors.Hand;
			this._toolbarVisualizza.Divider = false;
			this._toolbarVisualizza.Dock = System.Windows.Forms.DockStyle.None;
			this._toolbarVisualizza.DropDownArrows = true;
			this._toolbarVisualizza.Location = new System.Drawing.Point(176, 0);
			this._toolbarVisualizza.Name = "_toolbarVisualizza";
			this._toolbarVisualizza.ShowToolTips = true;
			this._toolbarVisualizza.Size = new System.Drawing.Size(22, 20);
			this._toolbarVisualizza.TabIndex = 7;
			this._toolbarVisualizza.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.toolbarVisualizzaButtonClick);
			// 
			// _btVisualizza
			// 
			this._btVisualizza.ImageIndex = 0;
			this._btVisualizza.Name = "_btVisualizza";
			// 
			// SequencePlaceholder
			// 
			this.Controls.Add(this._lbDescrizione);
			this.Name = "SequencePlaceholder";
			this.Controls.SetChildIndex( this._pnDisabilitabile, 0 ) ;
			this.Controls.SetChildIndex( this._lbNome, 0 ) ;
			this.Controls.SetChildIndex( this._toolbar, 0 ) ;
			this.Controls.SetChildIndex( this._lbDescrizione, 0 ) ;
			this._pnDisabilitabile.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion

		// rende visibile il sottoalbero
		private void toolbarVisualizzaButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
		{
			if (e.Button == _btVisualizza && _nodo != null)
			{
				// An avvocato placeholder whose node is not yet in a tree is added first, so that
				// TreeView is set before the node is selected.
				if (this is AvvocatoPlaceholder && _nodo.TreeView == null)
					this.aggiungi();
				_nodo.TreeView.SelectedNode = _nodo;
			}
		}

		/// <summary>
		/// Only the base toolbar is disabled, so in read-only mode the view button still works.
		/// </summary>
		protected internal override void ImpostaModalitaVisualizzazione()
		{
			if(guida.Dati.ModalitàSolaLettura)
			{
				_toolbar.Enabled = false;
			}
		}
	}
}
