namespace PCTAlbero
{
	using System;
	using System.Drawing;

	using System.Windows.Forms;

	using PCTLib;

	using Utilities;
	


	/// <summary>
	/// Descrizione di riepilogo per SequenceLeaf.
	/// </summary>
	public class SequenceLeaf : Controllo
	{
		/// <summary>
		/// Creazione di un controllo
		/// </summary>
		public SequenceLeaf()
		{
			//
			// Necessario per il supporto di Progettazione di Windows Form
			//
			InitializeComponent();
		}

		/// <summary>
		/// Crea un'istanza del controllo
		/// </summary>
		/// <param name="elemento">elemento a cui far riferimento</param>
		/// <param name="nodi">collezione dei nodi a cui aggiungersi</param>
		/// <param name="nPos">posizione a cui aggiungersi</param>
		/// <param name="parent">sequenza di appartenenza</param>
		/// <param name="guida">alberatura di riferimento</param>
		internal SequenceLeaf(Elemento elemento,TreeNodeCollection nodi,int nPos,
			SequenceToplevel parent, GuidaAdAlbero guida)
			: base(elemento, nodi, true, parent, guida)
		{
			//
			// Necessario per il supporto di Progettazione di Windows Form
			//
			InitializeComponent();

			if (elemento.sDescrizione != null)
			{
				_lbDescrizione.Text = elemento.sDescrizione;
			}
			else
			{
				_lbDescrizione.Visible = false;
				_lbNome.Width = _pnDisabilitabile.Width;
			}
			_attributi.Width = _elementi.Width;
			if(_attributi.Top == _elementi.Top )
			{
							_elementi.Top += _attributi.Height;
			}
			foreach (Elemento e in elemento.lista)
			{
				bool bAbilitato = false;
				if (e._nMassimo == 0 ||
					e._isFiglioSequenzaSpeciale )
				{
					bAbilitato = true;
				}
				Controllo c = crea(e, nodi, -1, parent, guida, bAbilitato);
				c.indentaLabel();
				c.Dock = System.Windows.Forms.DockStyle.Bottom;
				_elementi.Controls.Add(c);
				_elementi.Height += c.Height;
				this._pnDisabilitabile.Height += c.Height;
				if (_bAbilitato)
					this.Height += c.Height;
			}

			// per reset mostra
			_bContenutoValido = true;
			validitaFiglioCambiata();
			aggiornaValidita();
		}

		/// <summary>
		/// Ricerca figlio con tipo e nome assegnato
		/// </summary>
		/// <param name="sNome">nome dell'elemento da cercare</param>
		/// <param name="IgnoreCase">ignora maiuscole/minuscole nei confronti dei nomi degli elementi</param>
		/// <returns>oggetto trovato o null se non presente</returns>
		public Controllo getControllo(string sNome, bool IgnoreCase = false)
		{
			Controllo retVal = null;
			if (_elementi != null)
			{
				foreach (Controllo e in _elementi.Controls)
				{
					if ((!IgnoreCase && e._elemento.sNome == sNome) ||
						 (IgnoreCase && e._elemento.sNome.EqualsIgnoreCase(sNome)))
					{
						retVal = e;
						break;
					}
				}
			}

			return retVal;
		}

		/// <summary>
		/// Abilitazione controllo
		/// </summary>
		/// <param name="bAbilitato">abilitazione o disabilitazione</param>
		protected internal override void setAbilitato(bool bAbilitato)
		{
			if (_elementi != null && bAbilitato != _bAbilitato)
			{
				base.setAbilitato(bAbilitato);
				// abilitazione controlli figli
				foreach (Controllo e in _elementi.Controls)
					e.aggiornaAbilitazioni();
			}
		}

		/// <summary>
		/// Ricerca elementi non validi
		/// </summary>
		protected internal override void ricalcolaValiditaElementi()
		{
			if (_elementi == null) return;
			_bElementiValidi = true;
			// ricerca controlli non validi semplici
			// e validi Choice nel caso nessun ramo sia stato scelto
			foreach (Controllo e in _elementi.Controls)
				if (e._elemento.nStato == Elemento.Stato.USATO &&
						!e.valido )
				{
					_bElementiValidi = false;
					break;
				}

			// conta i figli disabilitati ma obbligatori
			int nBuoni = 0;
			foreach (Controllo e in _elementi.Controls)
			{
				if (e._elemento.nStato == Elemento.Stato.SEGNAPOSTO	&&
					e._elemento._nMinimo > 0)
				{
					nBuoni++;
				}
			}
			// tutti choice disabilitati: this non valida
			if (nBuoni == _elementi.Controls.Count)
				_bElementiValidi = false;
		}

		/// <summary>
		/// Aggiornamento del contenuto dei campi
		/// </summary>
		protected internal override void aggiornaContenuto()
		{
			if (_elementi == null) return;
			foreach (Controllo c in _elementi.Controls)
			{
				c.aggiornaContenuto();
			}
		}

		protected internal override void ImpostaModalitaVisualizzazione()
		{
			if(guida.Dati.ModalitàSolaLettura)
			{
				_toolbar.Enabled = false;
			}
		}

		#region Controlli di funzionamento

		/// <summary>
		/// Pannelo contenente gli elementi figli
		/// </summary>
		public System.Windows.Forms.Panel _elementi;
		/// <summary>
		/// Nodo di albero
		/// </summary>
		internal Nodo _nodo;
		#endregion

		#region Controlli grafici
		private System.Windows.Forms.Label _lbDescrizione;
		private MenuItem _mnAggiungi;
		private MenuItem _mnElimina;
		#endregion


		#region Codice generato da Progettazione Windows Form
		/// <summary>
		/// Metodo necessario per il supporto della finestra di progettazione. Non modificare
		/// il contenuto di questo metodo nell'editor di codice.
		/// </summary>
		private void InitializeComponent()
		{
			this._lbDescrizione = new System.Windows.Forms.Label();
			this._mnAggiungi = new MenuItem();
			this._mnElimina = new MenuItem();
			this._elementi = new System.Windows.Forms.Panel();
			this._pnDisabilitabile.SuspendLayout();
			this.SuspendLayout();
			// 
			// _lbNome
			// 
			this._lbNome.Font = new System.Drawing.Font("Microsoft Sans Serif",
				8.25F, System.Drawing.FontStyle.Italic,
				System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lbNome.Name = "_lbNome";
			// 
			// _pnDisabilitabile
			// 
			this._pnDisabilitabile.Controls.Add( this._elementi) ;
			this._pnDisabilitabile.Name = "_pnDisabilitabile";
			this._pnDisabilitabile.TabIndex = 0;
			this._pnDisabilitabile.Controls.SetChildIndex( this._attributi, 0 ) ;
			this._pnDisabilitabile.Controls.SetChildIndex( this._elementi, 0 ) ;
			//
			// _toolbar
			//
			this._toolbar.Name = "_toolbar";
			// 
			// _attributi
			// 
			this._attributi.Name = "_attributi";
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
			this._lbDescrizione.TabIndex = 6;
			// 
			// _mnAggiungi
			// 
			this._mnAggiungi.Index = -1;
			this._mnAggiungi.Text = "";
			// 
			// _mnElimina
			// 
			this._mnElimina.Index = -1;
			this._mnElimina.Text = "";
			// 
			// _elementi
			// 
			this._elementi.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._elementi.Location = new System.Drawing.Point(0, 21);
			this._elementi.Name = "_elementi";
			this._elementi.Size = new System.Drawing.Size(600, 0);
			this._elementi.TabIndex = 7;
			// 
			// SequenceLeaf
			// 
			this.Controls.Add(this._lbDescrizione);
			this.Name = "SequenceLeaf";
			this.Controls.SetChildIndex( this._pnDisabilitabile, 0 ) ;
			this.Controls.SetChildIndex( this._lbDescrizione, 0 ) ;
			this.Controls.SetChildIndex( this._lbNome, 0 ) ;
			this.Controls.SetChildIndex( this._toolbar, 0 ) ;
			this._pnDisabilitabile.ResumeLayout( false ) ;
			this.ResumeLayout(false);

		}
		#endregion
	}
}
