namespace PCTAlbero
{
	using System;
	using System.Collections.Generic;
	using System.Drawing;
	using System.Windows.Forms;

	using PCTLib;
	using Utilities;




	/// <summary>
	/// Descrizione di riepilogo per SequenceToplevel.
	/// </summary>
	public class SequenceToplevel : Controllo
	{
		/// <summary>
		/// Creazione di un controllo
		/// </summary>
		public SequenceToplevel()
		{
			//
			// Necessario per il supporto di Progettazione di Windows Form
			//
			InitializeComponent();
		}

		/// <param name="nPos">posizione a cui aggiungersi</param>
		internal SequenceToplevel(Elemento elemento,
			// alberatura di compilazione
			TreeNodeCollection nodi, int nPos,
			// gestione Xschema
			SequenceToplevel parent,
			SequencePlaceholder sph, 
			// classe principale alberatura
			GuidaAdAlbero guida)
			: base(elemento, nodi, true, parent, guida)
		{
			//
			// Necessario per il supporto di Progettazione di Windows Form
			//
			InitializeComponent();

			_spholder = sph;

			// carica/imposta controlli aggiuntivi
			if (!String.IsNullOrWhiteSpace(elemento.sDescrizione))
			{
				_lbDescrizione.Text = elemento.sDescrizione;
			}
			else
			{
				_lbDescrizione.Visible = false;
				int decremento = _lbDescrizione.Height + 1;
				this._attributi.Top -= decremento; 
				this._elementi.Top -= decremento;  
				this._pnDisabilitabile.Height -= decremento; 
				this.Height -= decremento;   
			}
			_attributi.Width = _elementi.Width;
			this._pnDisabilitabile.Height += _attributi.Height;
			this._elementi.Top += _attributi.Height;
			if (elemento.nStato == Elemento.Stato.USATO)
				this.Height += _attributi.Height;

			// imposta abilitazioni
			_mnAggiungi.Enabled = elemento.aggiungibile();
			_mnElimina.Enabled = elemento.eliminabile();

			// controllo univocità
			TreeNode[] nodes = nodi.Find(_elemento.sNome, true);
			if (nodes.Length != 0 && !_elemento.aggiungibile())
				return;

			// nodo di albero
			_nodo = new Nodo(this);
			if (_bAbilitato)
			{
				if (nPos == -1)
					nodi.Add(_nodo);
				else
					nodi.Insert(nPos, _nodo);
			}
			nodi = _nodo.Nodes;

			for (int i = 0; i < elemento.lista.Count; i++)
			{
				// controllo contenuto
				if (!(elemento.lista[i] is Elemento))
				{
					if(Utilita.sonoInDebug())
						MessageBox.Show("Messaggio per programmatori:   questo documento ha una struttura anomala!!!");
				}
				else
				{
					// COSTRUISCI FIGLI
					Controllo c = null;
					if (guida != null)
						c = crea(elemento.lista[i] as Elemento, nodi, -1, this, guida, false);
					else if (parent != null)
						c = crea(elemento.lista[i] as Elemento, nodi, -1, this, parent.guida, false);
					c.Dock = System.Windows.Forms.DockStyle.Bottom;
					_elementi.Controls.Add(c);
					_elementi.Height += c.Height;
					this._pnDisabilitabile.Height += c.Height;
					if (elemento.nStato == Elemento.Stato.USATO)
						this.Height += c.Height;
					
					//ANCORA 299: inserito un'eccezione per lo schema cassazione in modo da mettere la materia nel posto giusto.
					// Soluzione Tampone in quanto la gestione del pct è eccessivamente rigida.
					if ((guida ?? parent.guida).documento.categoria.IsCassazione() && c._elemento.sNome == "Materia" &&
						c._elemento.sDerivaDa == "MaterieRicorso")
					{
						Controllo oggetto = this.getControllo("Oggetto", false);
						if (oggetto != null && oggetto is Oggetto)
						{
							int newIndex = this._elementi.Controls.IndexOf(oggetto);
							this._elementi.Controls.SetChildIndex(c, newIndex);
							short valoreMat = String.IsNullOrWhiteSpace(c._elemento.sValore) ? (short)-1 : Convert.ToInt16(c._elemento.sValore);
							((Oggetto)oggetto).CaricaOggettiCassazione(valoreMat, ListEnumeration.OrdinamentoLista.ValoreAscendente);
						}
					}
                    if (c is ContributoUnificatoPlaceholder && ((ContributoUnificatoPlaceholder)c)._devoEliminarlo)
                    {
                        c.elimina(true);
                        ((ContributoUnificatoPlaceholder)c)._devoEliminarlo = false;
                    }
                }
			}

			// per reset mostra
			_bContenutoValido = true;
			validitaFiglioCambiata();
			aggiornaValidita();

			// Visibilità/Abilitazione in modalità  sola lettura
			ImpostaModalitaVisualizzazione();
		}

		/// <summary>
		/// Querry nodo di root
		/// </summary>
		/// <returns></returns>
		internal SequenceToplevel getRoot()
		{
			SequenceToplevel ctrl = this;
			while (ctrl._parent != null)
				ctrl = ctrl._parent;
			return ctrl;
		}

		/// <summary>
		/// Ricerca figlio con nome assegnato
		/// </summary>
		/// <param name="sNome">nome dell'elemento da cercare</param>
		/// <param name="IgnoreCase">ignora maiuscole/minuscole nei confronti dei nomi degli elementi</param>
		/// <returns>oggetto trovato o null se non presente</returns>
		public Controllo getControllo(string sNome, bool IgnoreCase = false)
		{
			Controllo trovato = null;
			if (_elementi != null)
			{
				foreach (Controllo figlio in _elementi.Controls)
				{
					bool bUguale = IgnoreCase
						? figlio._elemento.sNome.EqualsIgnoreCase(sNome)
						: figlio._elemento.sNome == sNome;
					if (bUguale)
					{
						trovato = figlio;
						break;
					}
				}
			}
			return trovato;
		}

		internal virtual string getContenutoBreve()
		{
			if(this._elemento != null)
			{
				if(_elemento.sNome == "EstensioneAnagrafica")
				{
					Controllo c_dati = getControllo("DatiDebitore", false);
					if(c_dati != null)
					{
						return "";
					}
				}
				else if(_elemento.sNome == "DatiDebitore" && _elemento.padre.sNome == "EstensioneAnagrafica")
				{
					Controllo c_dati = this;
					if(c_dati != null )
					{
						return getDenominazioneParteFromCF(_elemento, TipoPersonaggio.Controparte);
					}
				}
				else if (_elemento.sNome == "pressoDebitore" && _elemento.padre.sNome == "EstensioneDatiRito")
				{
					Elemento datiCustode = _elemento.getElemento("Custode");
					return Comuni.getNomeCognome(datiCustode.getElemento("nome"),
												 datiCustode.getElemento("cognome"));
				}
				else if (_elemento.sNome == "pressoTerzo" && _elemento.padre.sNome == "EstensioneDatiRito")
				{
					Elemento datiCustode = _elemento.getElemento("DatiTerzo");
					if(datiCustode != null)
					return getDenominazioneParteFromCF(datiCustode, TipoPersonaggio.Altro);
				
				}
			}
			return "";
		}

		/// <summary>
		/// Restituisce il nome + cognome (o ragione sociale) della parte con il codice fiscale dell'elemento.
		/// Se non trova la parte con quel determinato codice fiscale, restituisce una stringa vuota.
		/// </summary>
		/// <param name="_elemento">Elemento di cui usare il codice fiscale.</param>
		/// <param name="tipoPersonaggio">Tipo delle parti fra cui cercare.</param>
		/// <returns>Il nome + cognome o il nome + ragione sociale della parte.</returns>
		private string getDenominazioneParteFromCF(Elemento _elemento, TipoPersonaggio tipoPersonaggio)
		{
			Elemento partecipanti = null;
			Elemento codiceFiscale = _elemento.getAttributo("codiceFiscale");
			if (codiceFiscale != null && codiceFiscale.sValore != null)
			{
				partecipanti = _elemento.getRadice().getElemento("AnagraficaProcedimento");
				if (partecipanti != null)
				{
					Elemento debitori = partecipanti.getElemento("Partecipanti");
					if (debitori != null)
					{
						List<Elemento> listaDebitori = debitori.getElementi(tipoPersonaggio.ToString(), true);
						foreach (Elemento elemento in listaDebitori)
						{
							if (elemento != null && codiceFiscale.sValore == elemento.getElemento("codiceFiscale").sValore)
							{
								return Comuni.getNomeCognome(elemento.getElemento("nome"), elemento.getElemento("denominazione")); 
							}
						}
					}
				}
			}
			return "";
		}
		#region Funzionalità di visualizzazione

		/// <summary>
		/// Aggiunge un nodo figlio al controllo al nodo di albero logico
		/// </summary>
		protected internal override void aggiungi()
		{
			_spholder.aggiungi();
		}

		/// <summary>
		/// Rimuove un nodo figlio al controllo dal nodo di albero logico
		/// </summary>
		protected internal override void elimina(bool forzaSalvataggioDatiPCT, bool isXSChoiceComplessoComboChange = false, bool ForzaRimozioneCompletaControllo = true)
		{
			if(_elementi != null && _elementi.Controls != null && _elementi.Controls.Count > 0 && _elementi.Controls[0] != null)
			{
				foreach (Controllo c in this._elementi.Controls)
				{
					if (c._elemento.sNome.ToLower() == "dirittireali")
						c.elimina(forzaSalvataggioDatiPCT, false, true);
				}
				if (_elementi.Controls.Count > 1)
				{
					for (int i = _elementi.Controls.Count; i > 1; i--)
					{
						if (((Controllo)this._elementi.Controls[i - 1])._elemento.sNome.ToLower() == "dirittireali")
							this._elementi.Controls.RemoveAt(i - 1);
						else
							break;
					}
				}
			}
			if(_spholder != null)
				_spholder.elimina(forzaSalvataggioDatiPCT, false, true);
		}


		protected internal override int getAltezzaMinima()
		{	// altezza templata per SequenceToplevel
			return 60;
		}
		#endregion

		/// <summary>
		/// Ricerca elementi non validi
		/// </summary>
		protected internal override void ricalcolaValiditaElementi()
		{
			if (_elementi == null) return;
			_bElementiValidi = true;
			// ricerca controlli non validi e abilitati
			foreach (Controllo c in _elementi.Controls)
				if (c._elemento != null)
					if( c._elemento.nStato == Elemento.Stato.USATO &&
							!c.valido )
				{
					_bElementiValidi = false;
					break;
				}

			if( _nodo.Text == "Soggetti" && _elementi.Controls.Count == 1 && ((Controllo)this._elementi.Controls[0])._elemento.nStato == Elemento.Stato.SEGNAPOSTO)
				_bElementiValidi = false;
		}

		/// <summary>
		/// Aggiornamento di _bValido
		/// </summary>
		protected internal override void aggiornaValidita()
		{
			base.aggiornaValidita();
			// aggiorna icona su nodo di albero
			if (_nodo != null)
				_nodo.impostaTestoAndIcona();
			// aggiorna icona su placeholder
			if (_spholder != null)
				_spholder.setValido(valido);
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

		#region Controlli di funzionamento
		internal Nodo _nodo;
		internal ContextMenu _menu;
		public System.Windows.Forms.Panel _elementi;
		
		public SequencePlaceholder _spholder;
		#endregion

		#region Controlli grafici
		protected internal System.Windows.Forms.Label _lbDescrizione;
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
			this._menu = new ContextMenu();
			this._mnAggiungi = new MenuItem();
			this._mnElimina = new MenuItem();
			this._elementi = new System.Windows.Forms.Panel();
			this._pnDisabilitabile.SuspendLayout();
			this.SuspendLayout();
			// 
			// _lbNome
			// 
			this._lbNome.Anchor = ((System.Windows.Forms.AnchorStyles.Top | 
				System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._lbNome.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, 
				System.Drawing.FontStyle.Bold,
				System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this._lbNome.Name = "_lbNome";
			this._lbNome.Size = new System.Drawing.Size(556, 17);
			// 
			// _pnDisabilitabile
			// 
			this._pnDisabilitabile.Controls.Add(this._elementi);
			this._pnDisabilitabile.Controls.Add(this._lbDescrizione);
			this._pnDisabilitabile.Name = "_pnDisabilitabile";
			this._pnDisabilitabile.Size = new System.Drawing.Size(600, 60);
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
			this._attributi.Location = new System.Drawing.Point(0, 60);
			this._attributi.Name = "_attributi";
			// 
			// _lbDescrizione
			// 
			this._lbDescrizione.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._lbDescrizione.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this._lbDescrizione.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._lbDescrizione.ContextMenu = this._menu;
			this._lbDescrizione.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbDescrizione.Location = new System.Drawing.Point(44, 22);
			this._lbDescrizione.Name = "_lbDescrizione";
			this._lbDescrizione.Size = new System.Drawing.Size(556, 37);
			this._lbDescrizione.TabIndex = 6;
			// 
			// _menu
			// 
			this._menu.MenuItems.AddRange(new MenuItem[] {
															 this._mnAggiungi,
															 this._mnElimina});
			// 
			// _mnAggiungi
			// 
			this._mnAggiungi.Index = 0;
			this._mnAggiungi.Text = "&Aggiungi";
			this._mnAggiungi.Click += new System.EventHandler(this.mnAggiungiClick);
			// 
			// _mnElimina
			// 
			this._mnElimina.Index = 1;
			this._mnElimina.Text = "&Elimina";
			this._mnElimina.Click += new System.EventHandler(this.mnEliminaClick);
			// 
			// _elementi
			// 
			this._elementi.Anchor = ((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
				| System.Windows.Forms.AnchorStyles.Right);
			this._elementi.Location = new System.Drawing.Point(0, 60);
			this._elementi.Name = "_elementi";
			this._elementi.Size = new System.Drawing.Size(600, 0);
			this._elementi.TabIndex = 7;
			// 
			// SequenceToplevel
			// 
			this.Name = "SequenceToplevel";
			this.Size = new System.Drawing.Size(600, 60);
			this._pnDisabilitabile.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion


		private void mnAggiungiClick(object sender, System.EventArgs e)
		{
			this.aggiungi();
		}

		private void mnEliminaClick(object sender, System.EventArgs e)
		{
			this.elimina(true);
		}
		public void incrementaAltezza(int altezza)
		{
			this._pnDisabilitabile.Height += altezza;
			this._elementi.Height += altezza;
		}
		

		protected internal override void ImpostaModalitaVisualizzazione()
		{
			if(guida.Dati.ModalitàSolaLettura)
			{
				_toolbar.Enabled = false;
			}
		}
	}
}
