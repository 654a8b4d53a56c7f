using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace PCTAlbero
{
	/// <summary>
	/// Controllo per scelte non popolate da dropdown (tipologiche) 
	/// </summary>
	public class UnnamedChoiceSpeciale : Controllo
	{
		public ComboBox _comboChoice;
		public Panel _elementi;
		private string oldSelection = null;
		private bool isSpecialChoice = false;
		// The child each combo entry stands for, by combo index.
		private List<PCTLib.Elemento> _elementiCombo = new List<PCTLib.Elemento>();
		private System.Windows.Forms.Label _lbDescrizione;
		private System.Windows.Forms.ToolTip _tooltipChoice;
		private System.ComponentModel.IContainer components;

		// METODI ---------------------------
		public UnnamedChoiceSpeciale() : base()
		{
			InitializeComponent();
		}

		protected override void Dispose(bool bDisposing)
		{
			if (bDisposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(bDisposing);
		}

		/// <summary>
		/// Crea il controllo UnnamedChoice, che seleziona uno dei figli unnamed (senza nome) secondo la scelta dell'utente. Il figlio padre viene 
		/// aggiunto al nodo di albero parent passato come parametro, assieme alla toolbar del controllo.
		/// </summary>
		/// <param name="elemento">Elemento rappresentato dal controllo</param>
		/// <param name="nodi">Nodi in albero del parent</param>
		/// <param name="nPos">Posizione nella lista dei nodi</param>
		/// <param name="parent">SequenceToplevel cui l'elemento appartiene</param>
		/// <param name="guida">Classe globale di riferimento</param>
		internal UnnamedChoiceSpeciale(PCTLib.Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero guida)
			: base(elemento, nodi, true, parent, guida)
		{
			InitializeComponent();

			// Push the fields panel below the attributes panel, so the two do not overlap.
			if (_attributi.Height != 0)
				_elementi.Top += _attributi.Height;

			if (elemento.lista.Count == 0)
				return;

			String oldComboValue = "";
			// Adjacent children with the same name share one combo entry. A repeated name marks
			// this as a special choice, where one selection builds a control for every child with
			// that name.
			foreach (PCTLib.Elemento elemSpeciale in elemento.lista)
			{
				if (elemSpeciale.sNome == "RelazioneQuotate")
					continue;
				if (oldComboValue != elemSpeciale.sNome)
				{
					string nomeElementoLungoDaComboBox = PCTLib.Comuni.beautify(elemSpeciale.sNome);
					_comboChoice.Items.Add(nomeElementoLungoDaComboBox);
					_elementiCombo.Add(elemSpeciale);
					oldComboValue = elemSpeciale.sNome;
				}
				else
				{
					isSpecialChoice = true;
				}
			}

			string sNome = "";
			// Only these elements restore an earlier choice. A child counts as chosen when it, one
			// of its children or one of its attributes has a value.
			if (elemento.sNome == "Scelta" || elemento.sNome == "SceltaAttoDelega" || elemento.sNome == "Accatastamenti")
			{
				foreach (PCTLib.Elemento elemSpeciale in elemento.lista)
				{
					if (elemSpeciale.sValore != null)
					{
						sNome = elemSpeciale.sNome;
						break;
					}
					foreach (PCTLib.Elemento elemSpecialeAssociato in elemSpeciale.lista)
					{
						if (elemSpecialeAssociato.sValore != null)
						{
							sNome = elemSpeciale.sNome;
							break;
						}
					}
					foreach (PCTLib.Elemento elemSpecialeAttributo in elemSpeciale.attributi)
					{
						if (elemSpecialeAttributo.sValore != null)
						{
							sNome = elemSpeciale.sNome;
							break;
						}
					}
				}
			}

			if (sNome != "")
			{
				// Beautified the same way as the combo items, so the lookup below can match the
				// stored value against the item text.
				elemento.sValore = PCTLib.Comuni.beautify(sNome);
			}
			else if (elemento._nMinimo == 0)
			{
				// An optional element with no earlier choice starts out EMPTY.
				elemento.nStato = PCTLib.Elemento.Stato.SEGNAPOSTO;
			}


			// Setting SelectedIndex fires SelectedIndexChanged, which builds the fields of the
			// chosen sub-section. The stored value is the item text or, as saved data and the
			// combo handler leave it, the chosen child's index in the element's list. If no item
			// matches it, nothing is selected and no fields are built.
			if (_elemento.sValore != null)
			{
				for (int pos = 0; pos < _comboChoice.Items.Count; pos++)
					if (elemento.sValore == _comboChoice.Items[pos].ToString() || elemento.sValore == elemento.lista.IndexOf(_elementiCombo[pos]).ToString())
					{
						_comboChoice.SelectedIndex = pos;
						break;
					}
			}
			else
				_comboChoice.SelectedIndex = 0;
				
			if (!String.IsNullOrEmpty(elemento.sDescrizione))
			{
				_lbDescrizione.Text = elemento.sDescrizione;
			}
			else
			{
				_lbDescrizione.Visible = false;
			}
			_bContenutoValido = true;
			aggiornaValidita();
		}

		internal List<Controllo> getControlliTutti(string sNome)
		{
			List<Controllo> list = new List<Controllo>();
			foreach (Controllo figlio in _elementi.Controls)
			{
				if (figlio._elemento.sNome.Replace(" ", "").ToLower() == sNome.Replace(" ", "").ToLower())
					list.Add(figlio);
			}
			return list;
			
		}

		/// <summary>
        /// Abilita/disabilita il controllo
        /// </summary>
        /// <param name="bAbilitato">nuovo stato</param>
		protected internal override void setAbilitato(Boolean bAbilitato)
		{
			base.setAbilitato(bAbilitato);
			if (_lbDescrizione != null)
				_lbDescrizione.Enabled = _bAbilitato;
		}
		/// <summary>
		/// Aggiorna il flag di validità dei controlli contenuti, a seguito 
		/// della variazione dello stato di validità richiesta dall'utente.
		/// </summary>
		protected internal override void ricalcolaValiditaElementi()
		{
			if (_elementi == null)
				return;
			// Only the first child decides validity. A child that is not ENABLED always counts as
			// valid.
			Controllo figlio = (Controllo)_elementi.Controls[0];
		  _bElementiValidi = figlio._elemento.nStato != PCTLib.Elemento.Stato.USATO || figlio.valido;
		}


		/// <summary>
		///  Elimina il controllo e i controlli contenuti in esso
		/// </summary>
		protected internal override void elimina(bool forzaSalvataggioDatiPCT, bool isXSChoiceComplessoComboChange, bool ForzaRimozioneCompletaControllo = true)
		{
			if (_elemento == null)
				return;

			// If the index actually changes, this rebuilds the fields through the combo handler
			// before they are removed below.
			_comboChoice.SelectedIndex = 0;
            foreach (Controllo figlio in _elementi.Controls)
            {
                // In this document the titoloEsecutivo child is kept.
                if (guida.documento.name == "IscrizioneRuoloPignoramento" && figlio._elemento.sNome == "titoloEsecutivo")
                        continue;
                figlio.elimina(true, false,true);
            }
			setValido(false);
			base.elimina(forzaSalvataggioDatiPCT, isXSChoiceComplessoComboChange, ForzaRimozioneCompletaControllo);
		}

		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			this._comboChoice = new System.Windows.Forms.ComboBox();
			this._elementi = new System.Windows.Forms.Panel();
			this._lbDescrizione = new System.Windows.Forms.Label();
			this._tooltipChoice = new System.Windows.Forms.ToolTip(this.components);
			this._pnDisabilitabile.SuspendLayout();
			this.SuspendLayout();
			// 
			// _pnDisabilitabile
			// 
			this._pnDisabilitabile.Controls.Add(this._elementi);
			this._pnDisabilitabile.Controls.Add(this._comboChoice);
			this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
			this._pnDisabilitabile.Controls.SetChildIndex(this._comboChoice, 0);
			this._pnDisabilitabile.Controls.SetChildIndex(this._elementi, 0);
			// 
			// _comboChoice
			// 
			this._comboChoice.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this._comboChoice.Location = new System.Drawing.Point(44, 0);
			this._comboChoice.Name = "_comboChoice";
			this._comboChoice.Size = new System.Drawing.Size(150, 21);
			this._comboChoice.TabIndex = 6;
			this._comboChoice.SelectedIndexChanged += new System.EventHandler(this.comboChoiceSelectedIndexChanged);
			// 
			// _elementi
			// 
			this._elementi.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this._elementi.Location = new System.Drawing.Point(0, 22);
			this._elementi.Name = "_elementi";
			this._elementi.Size = new System.Drawing.Size(600, 0);
			this._elementi.TabIndex = 9;
			// 
			// _lbDescrizione
			// 
			this._lbDescrizione.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
			this._lbDescrizione.BackColor = System.Drawing.Color.LightGoldenrodYellow;
			this._lbDescrizione.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this._lbDescrizione.FlatStyle = System.Windows.Forms.FlatStyle.System;
			this._lbDescrizione.Location = new System.Drawing.Point(198, 1);
			this._lbDescrizione.Name = "_lbDescrizione";
			this._lbDescrizione.Size = new System.Drawing.Size(402, 20);
			this._lbDescrizione.TabIndex = 9;
			// 
			// UnnamedChoiceSpeciale2
			// 
			this.Controls.Add(this._lbDescrizione);
			this.Name = "UnnamedChoiceSpeciale2";
			this.Size = new System.Drawing.Size(600, 22);
			this.Controls.SetChildIndex(this._lbNome, 0);
			this.Controls.SetChildIndex(this._lbDescrizione, 0);
			this.Controls.SetChildIndex(this._pnDisabilitabile, 0);
			this.Controls.SetChildIndex(this._toolbar, 0);
			this._pnDisabilitabile.ResumeLayout(false);
			this.ResumeLayout(false);

		}

		/// <summary>
		/// Gestisce il cambio combo di selezione, aggiornando la visualizzazione.
		/// </summary>
		private void EventoComboChange()
		{
			// Taken before the old fields are removed. For example, a 22-high control whose panel
			// ends at 122 makes the parent and _parent each grow by 100.
			int oldheight = this.Height;
			if (this.Parent != null)
				this.Parent.SuspendLayout(); //  non renderizza la form durante le modifiche
			if (oldSelection != null && oldSelection != "")
			{
				// The match ignores spaces and case, so the beautified combo text finds the
				// element by its name.
				List<Controllo> figli = this.getControlliTutti(oldSelection.Replace(" ", ""));
				foreach (Controllo figlio in figli)
				{
					figlio.elimina(false, true,true);
				}
			}

			// se un elemento viene selezionato, ad ogni elemento padre va assegnato il valore del figlio
			if (_comboChoice.SelectedIndex >= 0 && _comboChoice.SelectedIndex < _elemento.lista.Count)
				_elemento.sValore = _elemento.lista.IndexOf(_elementiCombo[_comboChoice.SelectedIndex]).ToString();
			else
				_elemento.sValore = null;

			// aggiungo il nuovo elemento relativo alla selezione fatta dalla combo
			PCTLib.Elemento figlioChoice = _elementiCombo[_comboChoice.SelectedIndex];
			// A superficie child does not receive the selected index as its value.
			if (!figlioChoice.sNome.Equals("superficie", StringComparison.InvariantCultureIgnoreCase))
			{
				figlioChoice.sValore = _elemento.sValore;
			}

			if (figlioChoice.sDescrizione != null)
			{
				_tooltipChoice.SetToolTip(_comboChoice, figlioChoice.sDescrizione);
			}

			// The new tree nodes go after each earlier sibling that is an enabled sequence without
			// a fixed count.
			int nPos = NamedChoice.GetPosizioneIniziale(guida);
			foreach (PCTLib.Elemento elemento in _parent._elemento.lista)
			{
				if (elemento == _elemento)
					break;
				else if (elemento.nTipo == PCTLib.Elemento.Tipo.SEQUENCE 
					&& elemento.nStato == PCTLib.Elemento.Stato.USATO
					&& !elemento.haSoloOnelinersInNumeroFisso() && !elemento.haSoloSottosequenzeInNumeroFisso())
					++nPos;
			}


			if (isSpecialChoice)
			{
				if (figlioChoice.padre != null && figlioChoice.padre.lista.Count > 0)
				{
					foreach (PCTLib.Elemento combo in figlioChoice.padre.lista)
					{
						if (combo != null)
						{
							if (combo.sNome == figlioChoice.sNome)
							{
								// Each element sharing the chosen name gets its own control at the
								// next tree position.
								Controllo controllo2 = Controllo.crea(combo, _parent._nodo.Nodes, nPos, _parent, guida, true);
								++nPos;
								_pnDisabilitabile.Height += controllo2.Height;
								_elementi.Height += controllo2.Height;
								// A disabled control keeps its current height.
								if (_bAbilitato)
									this.Height = _pnDisabilitabile.Height;
								_elementi.Controls.Add(controllo2);

								if (this.Parent != null)
								{
									int diff = _pnDisabilitabile.Height - oldheight;
									this.Parent.Height += diff;
									_parent._pnDisabilitabile.Height += diff;
									_parent.Height += diff;
									this.Parent.ResumeLayout();
								}

							}
						}
					}
				}
			}
			else
			{
				Controllo controllo = Controllo.crea(figlioChoice, _parent._nodo.Nodes, nPos, _parent, guida, true);
				_pnDisabilitabile.Height += controllo.Height;
				_elementi.Height += controllo.Height;
				if (_bAbilitato)
					this.Height = _pnDisabilitabile.Height;
				_elementi.Controls.Add(controllo);
				if (this.Parent != null)
				{
					int diff = _pnDisabilitabile.Height - oldheight;
					this.Parent.Height += diff;
					_parent._pnDisabilitabile.Height += diff;
					_parent.Height += diff;
					this.Parent.ResumeLayout();
				}
			}

			validitaFiglioCambiata();
			// Remembered so that the next change removes the fields built now.
			oldSelection = (string)_comboChoice.SelectedItem;

			salvaDatiPct();

		}

		/// <summary>
		/// Gestisce il cambio combo di selezione, aggiornando la visualizzazione.
		/// </summary>
		void comboChoiceSelectedIndexChanged(object sender, EventArgs e)
		{
			EventoComboChange();
		}


		internal void SelezionaPrimoElemento()
		{
			if (_comboChoice.Items.Count > 0)
			{
				// Setting the index to its current value raises no event, so in that case the
				// handler is called directly.
				if (_comboChoice.SelectedIndex != 0)
					_comboChoice.SelectedIndex = 0;
				else
					EventoComboChange();
			}
		}

		protected internal override void ImpostaModalitaVisualizzazione()
		{
			// Only the toolbar and the combo are locked here.
			if (guida.Dati.ModalitàSolaLettura)
			{
				_toolbar.Enabled = false;
				_comboChoice.Enabled = false;
			}

		}
	}
}
