/*
 * Shows an element's predefined values in a drop-down list inside the tree and writes the chosen
 * value back to the element. The constructor fills the combo from the element's list. For
 * "naturaGiuridica" it sorts the list and drops duplicates first. For a Ruolo with a guide it
 * keeps only the roles that pass the filter rows and stores their display text in _listaFiltrata.
 * A selection change sets the element value, refreshes the parent and adjusts the "nome" field. A
 * committed user choice compares the new selection with the previous index and name, which
 * aggiornaContenuto and the commit handler store, to decide whether to clear the party fields.
 */
using System.Windows.Forms;
using Utilities;
using System;
using System.Collections;
using DevComponents.DotNetBar;
using System.Xml.Schema;
using System.Collections.Generic;
using System.Linq;

namespace PCTAlbero
{
    /// <summary>
    /// Classe che rappresenta una combo box di enumerazione (di possibili valori predefiniti) all'interno dell'albero.
    /// </summary>
    public class ComboEnumeration : Controllo
    {
        /// <summary>
        /// Index recorded at the last content refresh or naturaGiuridica commit; -1 means nothing
        /// has been recorded yet.
        /// </summary>
        public int previousSelectedIndex {
			get
			{
				return _previousSelectedIndex;
			}

			set
			{
				_previousSelectedIndex = value;
			}
		}

        /// <summary>
        /// Combo text recorded together with previousSelectedIndex; the commit handler uses it to
        /// tell whether the legal form changed category.
        /// </summary>
        public string previousSelectedname {
			get
			{
				return _previousSelectedName;
			}

			set
			{
				_previousSelectedName = value;
			}
		}

        /// <summary>
        /// Costruttore pubblico (necessario per il Designer di Visual Studio), non utilizzabile direttamente
        /// </summary>
        public ComboEnumeration()
        {
            // non utilizzare mai senza altro campo!
            InitializeComponent();
        }

        #region Costruttori
		/// <summary>
		/// -1 makes the commit handler treat the next pick as the first one.
		/// </summary>
		private int _previousSelectedIndex = -1;
		private string _previousSelectedName = "";

        /// <summary>
        /// Removes rows whose first column repeats an earlier row, keeping the first occurrence.
        /// Each row is a string array.
        /// </summary>
        private void EliminaDuplicati(ArrayList l)
        {
            ArrayList rimuovi = new ArrayList();

            for (int i = 0; i <= l.Count-1; i++)
            {
                string[] temp = (string[]) l[i];
                string val = temp[0];
                int j = 0;

                foreach (string[] el in l)
                {
                    bool trovato = false;

                    // Skips row i as a reference if it is already marked for removal, so a later
                    // duplicate never marks the earlier one.
                    for (int k = 0; k <= rimuovi.Count - 1; k++)
                    {
                        if (i == (int)rimuovi[k])
                        {
                            trovato = true;
                            break;
                        }
                    }

                    if (val == el[0].ToString() && i != j && !trovato)
                    {
                        rimuovi.Add(j);
                    }

                    j++;
                }
            }

            // Indices can be gathered out of order: first values X,Y,Y,X give [3,2]. Sorting and
            // removing from the highest index down keeps the remaining indices valid.
            rimuovi.Sort();
            for (int k = rimuovi.Count - 1; k >= 0; k--)
            {
                l.RemoveAt((int)rimuovi[k]);
            }
        }

        /// <summary>
        /// Costruttore per una combo generica per enumerazione di lista
        /// </summary>
        /// <param name="elemento"></param>
        /// <param name="nodi"></param>
        /// <param name="nPos"></param>
        /// <param name="parent"></param>
        /// <param name="guida"></param>
		internal ComboEnumeration(PCTLib.Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero guida)
						: base(elemento, nodi, true, parent, guida)
		{
			this.InitializeComponent();
			this.aggiornaValidita();

			// Sorting in place keeps the combo items in the same order as elemento.lista, which
			// the selection handler indexes directly.
			if (_elemento.sNome == "naturaGiuridica")
			{
				IComparer mysorter = new myReverserClass();
				_elemento.lista.Sort(mysorter);

				EliminaDuplicati(_elemento.lista);
			}
			


            // An empty list means no filtering: the check below needs at least one role.
            List<string> ruoli = new List<string>();

            if (this is Ruolo && guida != null)
               ruoli = this.getRuoliByFilter();

			elemento._listaFiltrata.Clear();
			foreach (string[] stemp in elemento.lista)
			{

                if (this is Ruolo && guida != null && ruoli.Count > 0)
                {
                    bool enable = false;
                    foreach (string ruolo in ruoli)
                    {
                        // Matching ignores case and spaces, so "Ab C" matches "abc".
                        if (stemp[0].ToLower().Replace(" ", "") == ruolo.ToLower().Replace(" ", ""))
                        {
                            enable = true;
                            break;
                        }
                    }
                    if (!enable)
                        continue;
                }

				// Display text is the beautified first column plus the second in parentheses, with
				// newlines as " - ". For {"x","a\nb"} that is beautify("x") + " (a - b)".
				string sElementoLista = PCTLib.Comuni.beautify(stemp[0]);
				if (!string.IsNullOrWhiteSpace(stemp[1]))
				{
					sElementoLista = sElementoLista + string.Concat(" (", stemp[1].Replace("\n", " - "), ")");
				}

				this._comboEnumeration.Items.Add(sElementoLista);

                // When roles are filtered, combo positions no longer match list positions, so a
                // Ruolo reads its value from this text instead.
                if (this is Ruolo && guida != null)
                    elemento._listaFiltrata.Add(sElementoLista);
			}

            if (elemento.sNome == "rito")
            {
                if (guida.documento.categoria.sNome == "Parte-siecic-concorsuali" || guida.documento.categoria.sNome == "Cur-siecic-concorsuali")
                    SelezionaRito("Nuovo Fallimentare");
            }

			// Runs after the items exist so the stored index can be selected; validity is then
			// repainted for that selection.
			this.aggiornaContenuto();
			this.aggiornaValidita();
		}

        /// <summary>
        /// An empty name selects the first item. Otherwise the item whose text equals the name is
        /// selected.
        /// </summary>
        private void SelezionaRito(string Rito = "")
        {
            if (_comboEnumeration == null || _comboEnumeration.Items.Count < 1)
                return;

            if (string.IsNullOrEmpty(Rito))
            {
                _comboEnumeration.SelectedIndex = 0;
                return;
            }

            _comboEnumeration.SelectedItem = Rito;
        }
        #endregion

        #region Aggiornamento contenuto / validità
		protected internal override void aggiornaContenuto()
		{
			if (_comboEnumeration == null) { return; }
			if (_elemento == null) { return; }
		
			// Applies the stored index only when it is within range. With 3 items, index 3 is
			// skipped. Changing SelectedIndex raises SelectedIndexChanged, which writes the value
			// and refreshes the parent.
			if (_comboEnumeration.Items.Count > _elemento.indiceEnumeration())
			{
				this._comboEnumeration.SelectedIndex = _elemento.indiceEnumeration();
			}

            if (_elemento.sNome.ToLower() == "beni" && guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni")
                _comboEnumeration.Enabled = false;

			// Sets the baseline, so the first user commit is compared with the loaded value and
			// not with -1.
			this._previousSelectedIndex = this._comboEnumeration.SelectedIndex;
			this._previousSelectedName = this._comboEnumeration.Text;
			
			// Valid only when some item is selected.
			setValido(this._comboEnumeration.SelectedIndex >= 0);
		}

		protected internal override void aggiornaValidita()
		{
			base.aggiornaValidita();

			if (_comboEnumeration != null)
			{
				// valido comes from the base refresh just above.
				if (valido)
				{
					this._comboEnumeration.BackColor = System.Drawing.SystemColors.Window;
				}
				else
				{
					this._comboEnumeration.BackColor = PCTLib.Comuni._sfondoInvalido;
				}

			}
		}
        #endregion

        #region Codice generato da Designer

        /// <summary>
        /// DropDownList style keeps Text equal to one item or empty, which is what the commit
        /// handler compares.
        /// </summary>
        private void InitializeComponent()
        {
        	this._comboEnumeration = new System.Windows.Forms.ComboBox();
        	this._pnDisabilitabile.SuspendLayout();
        	this.SuspendLayout();
        	// 
        	// pnDisabilitabile
        	// 
        	this._pnDisabilitabile.Controls.Add(this._comboEnumeration);
        	this._pnDisabilitabile.Size = new System.Drawing.Size(600, 22);
        	this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
        	this._pnDisabilitabile.Controls.SetChildIndex(this._comboEnumeration, 0);
        	// 
        	// _attributi
        	// 
        	this._attributi.Size = new System.Drawing.Size(644, 0);
        	// 
        	// comboEnumeration
        	// 
        	this._comboEnumeration.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
									| System.Windows.Forms.AnchorStyles.Right)));
        	this._comboEnumeration.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
        	this._comboEnumeration.Location = new System.Drawing.Point(198, 0);
        	this._comboEnumeration.Name = "_comboEnumeration";
        	this._comboEnumeration.Size = new System.Drawing.Size(402, 21);
        	this._comboEnumeration.TabIndex = 5;
        	this._comboEnumeration.SelectedIndexChanged += new System.EventHandler(this.comboEnumerationSelectedIndexChanged);
        	this._comboEnumeration.SelectionChangeCommitted += new System.EventHandler(this.comboEnumerationSelectedIndexCommitted);
        	// 
        	// ComboEnumeration
        	// 
        	this.Name = "ComboEnumeration";
        	this.Size = new System.Drawing.Size(600, 22);
        	this._pnDisabilitabile.ResumeLayout(false);
        	this.ResumeLayout(false);
        }
        #endregion

        protected internal System.Windows.Forms.ComboBox _comboEnumeration;

        /// <summary>
        /// Sorts rows in ascending order by their second column, ignoring case. Each row must be a
        /// string array with at least two entries.
        /// </summary>
        public class myReverserClass : IComparer
        {
          int IComparer.Compare( Object x, Object y )  {
              return new CaseInsensitiveComparer().Compare( ((string[])x)[1], ((string[])y)[1] );
          }
        }

        /// <summary>
        /// SelectionChangeCommitted is raised by user choices, not by code that sets SelectedIndex,
        /// so the loaded value never clears fields.
        /// </summary>
        private void comboEnumerationSelectedIndexCommitted(object sender, EventArgs e)
        {
			if (_elemento.sNome == "naturaGiuridica")
			{
                // Party fields are cleared only when a form was already chosen, or on a first pick
                // whose text contains the PFI code. Every pick then records the baseline, below.
                if ((_previousSelectedIndex != -1) || ((_previousSelectedIndex == -1) && _comboEnumeration.Text.ToUpper().Contains(NaturaGiuridica.NatGiur_PFI.Codice)))
                {
                    // Attiva stays true unless the old and new forms are both "ente"/"enti" or
                    // both "societa"; for example "Enti X" to "Ente Y" clears nothing.
                    bool Attiva = true;

                    // Il passaggio da Società EnteGiuridico a Società EnteGiuridico, o viceversa non fa pulire i campi
                    if (_comboEnumeration.Text.ToLower().Contains("ente") || _comboEnumeration.Text.ToLower().Contains("enti"))
                    {
                        if (_previousSelectedName.ToLower().Contains("ente") || _previousSelectedName.ToLower().Contains("enti"))
                        {
                            Attiva = false;
                        }
                    }
                    if (_comboEnumeration.Text.ToLower().Contains("societa") && _previousSelectedName.ToLower().Contains("societa"))
                    {
                        Attiva = false;
                    }

                    if (Attiva)
                    {
                        try
                        {
                            // If the parent is not a ParteToplevel the cast throws; the catch only
                            // logs it, so no fields are cleared.
                            ParteToplevel parte = (ParteToplevel)_parent;

                            if (parte != null)
                            {
                                // solo se i campi sono vuoti..
                                parte.pulisciParte(false);

                                // After clearing, the tax code control's validity is refreshed
                                // while its element is still marked USATO.
                                CodiceFiscalePIva objCF = (CodiceFiscalePIva)parte.getControllo("codiceFiscale", false);
                                if (objCF != null && objCF._elemento.nStato == PCTLib.Elemento.Stato.USATO)
                                {
                                    objCF._elemento.nStato = PCTLib.Elemento.Stato.USATO;
                                    objCF.aggiornaValidita();
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            GestioneErrori.WriteLogError(VarUtilities.LogType.PCT_Generici, ex, false);
                        }
                    }
                }
                // Runs on every naturaGiuridica commit, including ones that cleared nothing, so
                // the next comparison uses this choice.
                _previousSelectedIndex = _comboEnumeration.SelectedIndex;
                _previousSelectedName = _comboEnumeration.Text;
			}
        }

		/// <summary>
		/// Gestisce l'elemento di enumerazione selezionato (tramite il metodo ereditato dalla classe Elemento)
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>

		private void comboEnumerationSelectedIndexChanged(object sender, EventArgs e)
		{
			// The index is checked against the list's length because the non-Ruolo branch reads
			// that list at the same position.
			if (_comboEnumeration.SelectedIndex >= 0 && _comboEnumeration.SelectedIndex < _elemento.lista.Count)
			{
				// The combo text with spaces removed becomes the value, since filtering can shift
				// positions relative to elemento.lista.
				if (this is Ruolo && _comboEnumeration.Items.Count > 0)
                    _elemento.sValore = _comboEnumeration.Items[_comboEnumeration.SelectedIndex].ToString().Replace(" ", "");
                else
                    _elemento.sValore = ((string[])(_elemento.lista[_comboEnumeration.SelectedIndex]))[0];
				setValido(true);
			}
			else
			{
				// No selection leaves the element without a value and marks it invalid.
				_elemento.sValore = null;
				setValido(false);
			}

			// aggiornamento del controllo padre
			if (_parent != null)
			{
				// The previous values are left to the committed handler, which runs after this
				// event, compares them with the new selection and then records it.
				_parent.aggiornaContenuto();
			}

			// INTEGRAZIONE PERSONE GIURIDICHE

			if (!string.IsNullOrEmpty(_elemento.sNome) && _elemento.sNome == "naturaGiuridica")
            {
                if(_parent != null)
                {
                    Edit nome = (Edit)_parent.getControllo("nome", false);
                    if (nome != null)
                    {

                        // For an entity or company, "nome" becomes optional (minimum 0) and a
                        // placeholder. For anything else it is required (minimum 1) and used. The
                        // checkbox state follows the matching type, and aggiornaAbilitazioni
                        // applies the change.
                        if(NaturaGiuridica.IsEnte(_elemento.sValore))
                        {
                            nome._elemento._nMinimo = 0;
                            nome._elemento.nStato = PCTLib.Elemento.Stato.SEGNAPOSTO;
                            nome._elemento.SetStatoCheckBox(NaturaGiuridica.Tipo.PG_Ente);
                        }
                        else if(NaturaGiuridica.IsSocieta(_elemento.sValore))
                        {
                            nome._elemento._nMinimo = 0;
                            nome._elemento.nStato = PCTLib.Elemento.Stato.SEGNAPOSTO;
                            nome._elemento.SetStatoCheckBox(NaturaGiuridica.Tipo.PG_Societa);
                        }
                        else
                        {
                            nome._elemento._nMinimo = 1;
                            nome._elemento.nStato = PCTLib.Elemento.Stato.USATO;
                            nome._elemento.SetStatoCheckBox(NaturaGiuridica.Tipo.PersonaFisica);
                        }

                        nome.aggiornaAbilitazioni();
                    }
                }
            }
		}
        /// <summary>
        /// Collects the role names allowed by the "Ruolo" filter rows. A Ruolo under a concorsuale
        /// category gets an empty list, which disables filtering.
        /// </summary>
        public List<string> getRuoliByFilter()
        {
            List<string> ruoli = new List<string>();

            List<string> righeFiltri = new List<string>();
            string stemp = "";
            if (!(this is Ruolo) || !this.guida.documento.categoria.IsConcorsuale())
            {
                try
                {
                    righeFiltri = DatabaseConnector.getRigheFiltroAtti("Ruolo");
                    foreach (string temp in righeFiltri)
                    {
                        // Rows are lower-cased and stripped of spaces, so the comparisons below
                        // ignore case and spaces. Rows of two characters or fewer, or starting
                        // with "//", are skipped.
                        stemp = temp.ToLower().Replace(" ", "");
                        if (stemp.Length > 2 && stemp.Substring(0, 2) != "//")
                        {
                            // Format is category|root|role,role with "*" as wildcard. For example,
                            // "*|x|a,b" adds "a" and "b" whenever the document root is x.
                            string[] parametri = stemp.Split('|');

                            if (parametri[0] == "*" || parametri[0] == this.guida.documento.categoria.sNome.ToLower().Replace(" ", ""))
                            {
                                if (parametri[1] == "*" || parametri[1] == this.guida.documento.radice.sNome.ToLower().Replace(" ", ""))
                                {

                                    string[] ruoliFiltrati = parametri[2].Split(',');

                                    foreach (string r in ruoliFiltrati)
                                    {
                                        ruoli.Add(r);
                                    }
                                }
                            }
                        }
                    }
                }
                catch (Exception ex)
                {
                    // A malformed row, such as one with fewer than three fields, shows its text
                    // here. Roles gathered before it are still returned.
                    System.Windows.Forms.MessageBox.Show("Errore durante la lettura del file atti-filter.config. Testo della riga con errori: " + stemp + "  Eccezione generata: " + ex.Message);
                }
            }


            return ruoli;
        }

        protected internal override void ImpostaModalitaVisualizzazione()
        {
            // Read-only mode disables both the toolbar and the combo.
            if (guida.Dati.ModalitàSolaLettura)
            {
                _toolbar.Enabled = false;
                _comboEnumeration.Enabled = false;
            }
        }

    }
}
