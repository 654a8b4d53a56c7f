/*
 * Shows an element's enumerated choices in a three-column ListView (display value, hidden key,
 * description) and writes the user's pick back to the element's sValore. The constructor sorts and
 * loads _elemento.lista; Oggetto controls in the cassation category are filled instead from the
 * shared Comuni.OggettiCassazione, filtered by the subject chosen in a sibling control. Selection
 * goes through AggiornaSelezione, which moves the chosen marker image, updates validity, pushes
 * the value to related controls and saves. _nScelto, the index of the marked item, is shared by
 * every loader and must be reset whenever Items is rebuilt. The toolbar switches between list and
 * detail views and reloads the list in code or description order.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Drawing;
using System.Xml;
using PCTLib;

namespace PCTAlbero
{
    /// <summary>
    /// Choice-list control; the element's lista holds string pairs of code and description, and the
    /// chosen code is stored in _elemento.sValore.
    /// </summary>
    public class ListEnumeration : Controllo
    {
        /// <summary>
        /// Sort orders applied by the detail-view toolbar buttons and by CaricaOggettiCassazione:
        /// by code or by description.
        /// </summary>
        public enum OrdinamentoLista
        {
            ValoreAscendente,
            DescrizioneAscendente
        }

        /// <summary>
        /// Maps each column header to its position (value 0, key 1, description 2); filled by
        /// InizializzaListViewLayout.
        /// </summary>
        Dictionary<ColumnHeader, Int16> IdColListView;
        /// <summary>
        /// Last filter loaded by caricaListEnumeration; a repeat call with the same filter returns
        /// early unless force is true. It starts null, so the first load with "" is not skipped.
        /// </summary>
        string _sFilter;
        string _sFilterForSearch;
        /// <summary>
        /// Subject code the cassation objects were last loaded for; -1 means no subject, so all
        /// objects are shown with duplicates merged.
        /// </summary>
        private Int16 _CodiceMateriaScelta = -1;
		/// <summary>
		/// Description of the last chosen object row; when set, CaricaOggettiCassazione finds the
		/// current object by code and description rather than by code and subject.
		/// </summary>
		private string _DescrizioneOggettoScelto = "";
        /// <summary>
        /// Column 0 is the displayed value, column 1 the key that AggiornaSelezione copies into
        /// sValore, column 2 the description.
        /// </summary>
        protected internal ListView _listview;
        private ColumnHeader ColValore;
        private ColumnHeader ColDescrizione;
        private ToolBar _toolbarVista;
        internal ToolBarButton _btLista;
        /// <summary>
        /// Key column; the designer gives it width 0 so it stays hidden.
        /// </summary>
        private ColumnHeader ColChiave;
        private ImageList _imgLstViste;
        private IContainer components;
        /// <summary>
        /// Image 0 is the empty marker and image 1 the chosen marker; an item's ImageIndex shows
        /// whether it is the current value.
        /// </summary>
        private ImageList _imgLstScelte;
        private ToolBarButton _btDettagliOBC;
        private ToolBarButton _btDettagli;
        /// <summary>
        /// Index in _listview.Items of the item marked as chosen, or -1. Every loader resets it
        /// after clearing Items, because aggiornaContenuto and AggiornaSelezione index Items with
        /// it.
        /// </summary>
        protected internal int _nScelto = -1;

        /// <summary>
        /// Builds the designer layout only; no element is loaded.
        /// </summary>
        public ListEnumeration() { InitializeComponent(); }

        internal ListEnumeration(Elemento elemento, TreeNodeCollection nodi, SequenceToplevel parent, GuidaAdAlbero guida, Boolean CaricaTipologiaBeneMobile = false) :  base(elemento, nodi, true, parent, guida)
        {
            // Must run first so the list view, columns and toolbar exist before any items are
            // loaded.
            InitializeComponent();

            //NORMATIVA CASSAZIONE CIVILE
            if ((this is Oggetto) && this.guida.documento.categoria.IsCassazione())
            {
                // The cassation filter is enabled only when the parent also holds a "Materia"
                // element.
                Elemento elementoFigliMateria = elemento.padre.getElemento("Materia");

                if (elementoFigliMateria != null)
                {
                    this.guida.Dati.FiltroOggettiCassazioneAttivo = true;

                    elemento.IsOggettoCassazione = true;
                    elementoFigliMateria.IsMateriaCassazione = true;

					// Builds the shared cassation object collection from this element's list;
					// CaricaOggettiCassazione later filters it by subject.
					Comuni.OggettiCassazione = UtilsOggettiCassazione.ParseXml(_elemento.lista);
                }
            }
            aggiornaValidita();

            // Destinazione controls and cassation objects skip the generic load; cassation objects
            // are filled by CaricaOggettiCassazione instead.
            if (!(this is Destinazione) && !elemento.IsOggettoCassazione)
            {
                if (CaricaTipologiaBeneMobile)
                    caricaTipologiaBeneMobile();
                else
                {
                    // Sorting by code first matches the detail-by-code button, which the designer
                    // shows as pushed.
                    IComparer comparer = new PCTLib.Comuni.CodeComparer();
                    _elemento.lista.Sort(comparer);
                    // With _sFilter still null, the empty filter is treated as new and the full
                    // list loads.
                    caricaListEnumeration("", false);
                }

                // In this category the formasocietaria control is hidden by collapsing it to
                // height 0.
                if ((elemento.padre != null) && (guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni") && (elemento.sNome.ToLower() == "formasocietaria"))
                {
                    this.Visible = false;
                    this.Height = 0;
                }

                //Se il controllo è un elemento attributo(come tipoProcuraConAutentica) aggiungo un margine al bottom con altezza uguale all'attributo
                if ((_elemento.sNome == "naturaPrivilegio") &&
                    (_elemento.nStato == Elemento.Stato.USATO) &&
                    (_elemento.getAttributo("prededotto") != null))
                    IncrementaAltezzaAttributi(true, true);

                // Recomputed after loading, because a load can clear sValore and call
                // setValido(false).
                aggiornaValidita();
            }
        }

        /// <summary>
        /// Matches the 199-pixel height the designer gives the control.
        /// </summary>
        protected internal override int getAltezzaMinima()
        {
            return 199;
        }

        /// <summary>
        /// Pairs each column header with its position so columns can be looked up by header.
        /// </summary>
        private void InizializzaListViewLayout()
        {
            IdColListView = new Dictionary<ColumnHeader,Int16>
            { { ColValore, 0 }, { ColChiave, 1 }, { ColDescrizione, 2 } };
        }

        /// <summary>
        /// Tipologia bene mobile
        /// </summary>
        void caricaTipologiaBeneMobile()
        {
            // Image index for each new item: 1 when its value is the element's current value, else
            // 0.
            int nScelto = 0;
            ListViewItem li;
            XmlDocument myXml = new XmlDocument();
            // The choices come from an XML file under the application's startup folder rather than
            // from the element's own list.
            myXml.Load(Application.StartupPath + "\\File Ausiliari\\TipologiaBeneMobile.xml");
            
            // Traggo una lista di nodi
            XmlNodeList nl = myXml.DocumentElement.GetElementsByTagName("enumeration");

            //Filtro delle tipologie visibili
            foreach (XmlNode xNode in nl)
            { 
                // The first attribute holds the value; the description is the inner text of the
                // node's first grandchild.
                string sValue = xNode.Attributes[0].Value;
                string sDesc = xNode.FirstChild.FirstChild.InnerText;

                // Only an element named "tipologia" receives items; for any other name the list
                // stays empty.
                if (_elemento.sNome == "tipologia")
                {
                    // For dotted values only the integer part before the dot is compared: "102.3"
                    // gives 102, kept when the act category contains "concorsuali"; "5" has no dot
                    // and, at 5 ≤ 26, is kept when it contains "esecuzioni".
                    if (sValue.Contains("."))
                    {
                        if ((Convert.ToInt32(sValue.Substring(0, sValue.IndexOf("."))) >= 101) &&
                             (_elemento.CategoriaAtto.ToLower().Contains("concorsuali")))
                        {
                            // Each accepted entry is also appended to _elemento.lista, whose count
                            // AggiornaSelezione checks the selected index against.
                            _elemento.lista.Add(new string[] { sValue, sDesc });
                            nScelto = _elemento.sValore == sValue ? 1 : 0;
                            // Read before the Add, the item count equals the index the new item
                            // will get.
                            if (nScelto == 1) _nScelto = _listview.Items.Count;
                            // The value fills both the display and key columns.
                            li = new ListViewItem(new string[] { sValue, sValue, sDesc }, nScelto);
                            _listview.Items.Add(li);
                        }
                        else if ((Convert.ToInt32(sValue.Substring(0, sValue.IndexOf("."))) <= 26) &&
                                 (_elemento.CategoriaAtto.ToLower().Contains("esecuzioni")))
                        {
                            _elemento.lista.Add(new string[] { sValue, sDesc });
                            nScelto = _elemento.sValore == sValue ? 1 : 0;
                            if (nScelto == 1) _nScelto = _listview.Items.Count;
                            li = new ListViewItem(new string[] { sValue, sValue, sDesc }, nScelto);
                            _listview.Items.Add(li);
                        }
                    }
                    else
                    {
                        if ((Convert.ToInt32(sValue) >= 101) &&
                             (_elemento.CategoriaAtto.ToLower().Contains("concorsuali")))
                        {
                            _elemento.lista.Add(new string[] { sValue, sDesc });
                            nScelto = _elemento.sValore == sValue ? 1 : 0;
                            if (nScelto == 1) _nScelto = _listview.Items.Count;
                            li = new ListViewItem(new string[] { sValue, sValue, sDesc }, nScelto);
                            _listview.Items.Add(li);
                        }
                        else if ((Convert.ToInt32(sValue) <= 26) &&
                                 (_elemento.CategoriaAtto.ToLower().Contains("esecuzioni")))
                        {
                            _elemento.lista.Add(new string[] { sValue, sDesc });
                            nScelto = _elemento.sValore == sValue ? 1 : 0;
                            if (nScelto == 1) _nScelto = _listview.Items.Count;
                            li = new ListViewItem(new string[] { sValue, sValue, sDesc }, nScelto);
                            _listview.Items.Add(li);
                        }
                    }
                }

                // Scrolls to the chosen item once one has been found; it runs again for every
                // later node.
                if (_nScelto != -1) _listview.EnsureVisible(_nScelto);
            }
            // The view toolbar is not offered for this list.
            _toolbarVista.Visible = false;
        }

        internal override Boolean wantsSplitter()
        {
            return true;
        }

        /// <summary>
        /// Inserisce nel controllo listview tutti le scelte che iniziano per un certo filtro.
        /// </summary>
        /// <param name="sFilter">Stringa filtro.</param>
        protected internal void filtraListEnumeration(string sFilter)
        {
            // Unlike caricaListEnumeration, an entry matches when its code or description contains
            // the filter, ignoring case.
            if (_listview == null) return;
            _sFilterForSearch = sFilter;
            _listview.Items.Clear();
            _nScelto = -1;

            Boolean existsDescrizione = false;
            // The current value is kept only if its first characters equal the filter,
            // case-sensitively: value "ABC" survives filter "AB" but not "X"; with filter "ABC"
            // and value "AB" the whole value "AB" is compared and dropped. A null value on a
            // non-removable element is also invalid.
            if ((!string.IsNullOrWhiteSpace(_elemento.sValore) && _elemento.sValore.Substring(0, sFilter.Length <= _elemento.sValore.Length ? sFilter.Length : _elemento.sValore.Length) != sFilter) ||
                (_elemento.sValore == null && !_elemento.eliminabile()))
            {
                _elemento.sValore = null;
                setValido(false);
            }

            foreach (string[] sC in _elemento.lista)
            {
                if (sC[0].ToLower().Contains(sFilter.ToLower()) || (sC[1] != null && sC[1].ToLower().Contains(sFilter.ToLower())))
                {
                    Int32 nScelto = _elemento.sValore == sC[0] ? 1 : 0;
                    if (nScelto == 1) _nScelto = _listview.Items.Count;
                    // The display column shows the code passed through Comuni.beautify, while the
                    // key column keeps the raw code.
                    ListViewItem li = new ListViewItem(new string[] { Comuni.beautify(sC[0]), sC[0], sC[1] }, nScelto);
                    _listview.Items.Add(li);
                    if (sC[1] != null) existsDescrizione = true;
                }
            }

            // When nothing shown has a description, the view switches to a plain list, the toolbar
            // is hidden and the label takes its width.
            if (!existsDescrizione && _listview.Items.Count != 0)
            {
                _toolbarVista.Visible = false;
                this._lbNome.Width += _toolbarVista.Width;
                _listview.View = View.List;
            }
            else
            {
                _toolbarVista.Visible = true;
                // In WinForms, width -1 sizes a column to its longest item and -2 to its header,
                // with the last column filling the remaining space.
                ColValore.Width = -1;
                ColDescrizione.Width = -2; 
            }

			if (_nScelto != -1)
				_listview.EnsureVisible(_nScelto);
        }

        protected internal void caricaListEnumeration(string sFilter, bool force = false)
        {
            //Se il filtro è uguale a quello precedente non faccio nulla(force)
			if (_listview == null || _elemento.IsOggettoCassazione || (sFilter == _sFilter && !force)) return; // Se il filtro è uguale, non faccio nulla

            _sFilter = sFilter;
            _listview.Items.Clear();
            _nScelto = -1;

            Boolean existsDescrizione = false;
            // A current value is dropped when it does not begin with the filter.
            if ((!string.IsNullOrEmpty(_elemento.sValore) && !_elemento.sValore.StartsWith(sFilter, StringComparison.Ordinal)) ||
                (_elemento.sValore == null && !_elemento.eliminabile()))
            {
                _elemento.sValore = null;
                setValido(false);
            }

            // Object codes allowed by the filter configuration; empty means no restriction.
            List<string> ListaOggetti = new List<string>();

            //Lettura file Oggetti.Config
            if ((this is Oggetto) && (guida != null))
            {
                string Ruolo = "";
                string GruppoDiAlberatura = "";

                // The role is read from the sibling "destinazione", or failing that from
                // "procedimento"; its value and its _materiaSelezionata pick the configuration
                // rows.
                Elemento Destinazione = _elemento.padre.getElemento("destinazione");

                if ((Destinazione != null) && (Destinazione.getAttributo("ruolo", false) != null) &&
                    (Destinazione.getAttributo("ruolo", false).sValore != null))
                {
                    Elemento RuoloGenitore = Destinazione.getAttributo("ruolo", false);
                    Ruolo = RuoloGenitore.sValore.ToString();
                    GruppoDiAlberatura = RuoloGenitore._materiaSelezionata;

                }
                else
                {
                    Elemento Procedimento = _elemento.padre.getElemento("procedimento");
                    if ((Procedimento != null) && (Procedimento.getAttributo("ruolo", false) != null) &&
                        (Procedimento.getAttributo("ruolo", false).sValore != null))
                    {
                        Elemento RuoloGenitore = Procedimento.getAttributo("ruolo", false);
                        Ruolo = RuoloGenitore.sValore.ToString();
                        GruppoDiAlberatura = RuoloGenitore._materiaSelezionata;
                    }

                }

                if (!string.IsNullOrEmpty(GruppoDiAlberatura) && !string.IsNullOrEmpty(Ruolo))
                {
                    ListaOggetti = getOggettiByFilter(Ruolo, GruppoDiAlberatura);

                    // A current value missing from a non-empty allowed list is dropped and the
                    // control marked invalid.
                    if (ListaOggetti.Count != 0 && (!string.IsNullOrEmpty(_elemento.sValore)) && (!ListaOggetti.Contains(_elemento.sValore)))
                    {
                        _elemento.sValore = null;
                        setValido(false);
                    }
                }
            }
            //Fine lettura file Oggetti.Config

            foreach (string[] sC in this._elemento.lista)
            {
                bool filtroDaOggetti = false;
                // Allowed codes are stored lower case without spaces, so the code is normalized
                // the same way before lookup: "AB 12" becomes "ab12".
                if (ListaOggetti.Contains(sC[0].ToLower().Replace(" ", "")))
                    filtroDaOggetti = true;

                // Entries without a description are not shown by this loader.
                if (sC[1] != null)
                {
                    // With no restriction, the code must start with the filter (ordinal,
                    // case-sensitive). With a restriction, listed codes are shown whatever the
                    // filter: allowed ["4110"] and filter "9" still show "4110", while unlisted
                    // "4120" is hidden.
                    if (((ListaOggetti.Count <= 0 || filtroDaOggetti) && sC[0].StartsWith(sFilter, StringComparison.Ordinal)) ||
                            (ListaOggetti.Count > 0 & filtroDaOggetti))
                    {
                        // The change is written into the stored pair, so it persists in
                        // _elemento.lista across reloads.
                        sC[1] = sC[1].Replace("\n", " - ");
                        Int32 nScelto = _elemento.sValore == sC[0] ? 1 : 0;
                        if (nScelto == 1) _nScelto = _listview.Items.Count;

                        // After the first append the text no longer equals either string, so a
                        // later reload does not add the suffix twice.
                        if (sC[1] == "Divorzio congiunto" || sC[1] == "Divorzio contenzioso")
                        {
                            sC[1]+= " - Cessazione effetti civili";
                        }

                        // In both "concorsuali" and "esecuzioni" categories an entry is kept only
                        // when its code is "N/A" or its description has no lowercase letter: "SRL"
                        // stays, "Società" is skipped. Other categories keep every entry.
                        if (_elemento.sNome.ToLower() == "formasocietaria")
                        {
                            if (_elemento.CategoriaAtto.ToLower().Contains("concorsuali"))
                            {
                                if (sC[0].Equals("N/A") || !sC[1].Any(c => Char.IsLower(c)))
                                { }
                                else 
                                continue;
                            }
                            else if (_elemento.CategoriaAtto.ToLower().Contains("esecuzioni"))
                            {
                               if (!sC[0].Equals("N/A"))
                               {
                                   if (!sC[1].Any(c => Char.IsLower(c)))
                                       continue;
                               }
                            }
                        }

                        // Here the raw code fills both the display and key columns.
                        ListViewItem li = new ListViewItem(new string[] { sC[0], sC[0], sC[1] }, nScelto);
                        _listview.Items.Add(li);
                        if (sC[1] != null) existsDescrizione = true;
                    }
                }
            }

            // Unlike filtraListEnumeration, this also switches to a plain list when no items were
            // loaded at all.
            if (!existsDescrizione)
            {
                _toolbarVista.Visible = false;
                this._lbNome.Width += _toolbarVista.Width;
                _listview.View = View.List;
            }
            else
            {
                _toolbarVista.Visible = true;
                ColValore.Width = -1;
                ColDescrizione.Width = -2;
                
                if (_elemento.IsOggettoCassazione && ColValore.Width < 60)
                    ColValore.Width = 60;

                if (_elemento.IsOggettoCassazione && ColDescrizione.Width < 480)
                    ColDescrizione.Width = 480;
            }
            
			if (_nScelto != -1)
				_listview.EnsureVisible(_nScelto);
        }

        // Funzione chiamata dai controlli figli ogni volta che l'utente sceglie un'opzione
        protected internal override void setValido(Boolean bContenutoValido)
        {
            // Content counts as valid only when the caller says so and the element is a
            // placeholder or has a non-empty value: setValido(true) on a USATO element with null
            // value still yields invalid.
            Boolean bInternalContentValido = bContenutoValido && (_elemento.nStato == Elemento.Stato.SEGNAPOSTO || !string.IsNullOrEmpty(_elemento.sValore));
            // Only a change of state is stored and reported, which keeps repeated calls from
            // renotifying the parent.
            if (bInternalContentValido != this._bContenutoValido)
            {
                _bContenutoValido = bContenutoValido && bInternalContentValido;
                aggiornaValidita();
                NotificaAlPadreValiditaFiglioCambiata();
            }
        }

        // Dopo che il controllo ha operato delle modifiche
        // aggiorno la propria validita.
        protected internal override void aggiornaValidita()
        {
            // A control without an element has no validity to show.
            if (_elemento == null) return;

            base.aggiornaValidita();

			if (_listview != null)
			{
                //Se il controllo non è valido si colora lo sfondo della lista
                if (!valido && _elemento.nStato == Elemento.Stato.USATO)
					_listview.BackColor = PCTLib.Comuni._sfondoInvalido;
				else
					_listview.BackColor = System.Drawing.SystemColors.Window;
			}

            // The parent is notified on every call, not only when validity changes.
            NotificaAlPadreValiditaFiglioCambiata();
		}

        protected internal override void aggiornaContenuto()
        {
            if (_listview == null || _elemento == null) return;

            // Reapplies the chosen marker to the item recorded in _nScelto.
            if (_nScelto != -1)
            {
                _listview.Items[_nScelto].ImageIndex = 1;
            }
        }

        #region Component Designer generated code

        /// <summary>
        /// Designer layout: the list view sits at x 198 beside the label, the three-button toolbar
        /// at x 174; ItemActivate, Leave, ButtonClick and Load handlers are wired here.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ListEnumeration));
            this._listview = new System.Windows.Forms.ListView();
            this.ColValore = new System.Windows.Forms.ColumnHeader();
            this.ColChiave = new System.Windows.Forms.ColumnHeader();
            this.ColDescrizione = new System.Windows.Forms.ColumnHeader();
            this._imgLstScelte = new System.Windows.Forms.ImageList(this.components);
            this._toolbarVista = new System.Windows.Forms.ToolBar();
            this._btLista = new System.Windows.Forms.ToolBarButton();
            this._btDettagliOBC = new System.Windows.Forms.ToolBarButton();
            this._btDettagli = new System.Windows.Forms.ToolBarButton();
            this._imgLstViste = new System.Windows.Forms.ImageList(this.components);
            this._pnDisabilitabile.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lbNome
            // 
            this._lbNome.Size = new System.Drawing.Size(120, 18);
            // 
            // _pnDisabilitabile
            // 
            this._pnDisabilitabile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
						| System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
            this._pnDisabilitabile.Controls.Add(this._toolbarVista);
            this._pnDisabilitabile.Controls.Add(this._listview);
            this._pnDisabilitabile.Size = new System.Drawing.Size(600, 199);
            this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._listview, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._toolbarVista, 0);
            // 
            // _attributi
            // 
            this._attributi.Location = new System.Drawing.Point(0, 199);
            this._attributi.Size = new System.Drawing.Size(644, 0);
            // 
            // _listview
            // 
            this._listview.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
						| System.Windows.Forms.AnchorStyles.Right)));
            this._listview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColValore,
            this.ColChiave,
            this.ColDescrizione});
            this._listview.FullRowSelect = true;
            this._listview.HideSelection = false;
            this._listview.LabelWrap = false;
            this._listview.Location = new System.Drawing.Point(198, 0);
            this._listview.MultiSelect = false;
            this._listview.Name = "_listview";
            this._listview.Size = new System.Drawing.Size(402, 198);
            this._listview.SmallImageList = this._imgLstScelte;
            this._listview.TabIndex = 5;
            this._listview.UseCompatibleStateImageBehavior = false;
            this._listview.View = System.Windows.Forms.View.Details;
            this._listview.ItemActivate += new System.EventHandler(this.listviewItemActivated);
            this._listview.Leave += new System.EventHandler(this.listviewLeave);
            // 
            // ColValore
            // 
            this.ColValore.Text = "Valore";
            // 
            // ColChiave
            // 
            this.ColChiave.Text = "Chiave";
            this.ColChiave.Width = 0;
            // 
            // ColDescrizione
            // 
            this.ColDescrizione.Text = "Descrizione";
            this.ColDescrizione.Width = 480;
            // 
            // _imgLstScelte
            // 
            this._imgLstScelte.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgLstScelte.ImageStream")));
            this._imgLstScelte.TransparentColor = System.Drawing.Color.Transparent;
            this._imgLstScelte.Images.SetKeyName(0, "16 Vuoto.png");
            this._imgLstScelte.Images.SetKeyName(1, "16 Scelto.png");
            // 
            // _toolbarVista
            // 
            this._toolbarVista.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this._toolbarVista.AutoSize = false;
            this._toolbarVista.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this._btLista,
            this._btDettagliOBC,
            this._btDettagli});
            this._toolbarVista.ButtonSize = new System.Drawing.Size(14, 14);
            this._toolbarVista.Divider = false;
            this._toolbarVista.Dock = System.Windows.Forms.DockStyle.None;
            this._toolbarVista.DropDownArrows = true;
            this._toolbarVista.ImageList = this._imgLstViste;
            this._toolbarVista.Location = new System.Drawing.Point(174, 25);
            this._toolbarVista.Name = "_toolbarVista";
            this._toolbarVista.ShowToolTips = true;
            this._toolbarVista.Size = new System.Drawing.Size(22, 69);
            this._toolbarVista.TabIndex = 6;
            this._toolbarVista.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolbarVistaButtonClick);
            // 
            // _btLista
            // 
            this._btLista.ImageIndex = 0;
            this._btLista.Name = "_btLista";
            this._btLista.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this._btLista.ToolTipText = "Visualizza le scelte in colonne.";
            // 
            // _btDettagliOBC
            // 
            this._btDettagliOBC.ImageIndex = 1;
            this._btDettagliOBC.Name = "_btDettagliOBC";
            this._btDettagliOBC.Pushed = true;
            this._btDettagliOBC.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this._btDettagliOBC.ToolTipText = "Visualizza le scelte in righe ordinate in base al codice.";
            // 
            // _btDettagli
            // 
            this._btDettagli.ImageIndex = 1;
            this._btDettagli.Name = "_btDettagli";
            this._btDettagli.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this._btDettagli.ToolTipText = "Visualizza le scelte in righe ordinate in base alla descrizione.";
            // 
            // _imgLstViste
            // 
            this._imgLstViste.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgLstViste.ImageStream")));
            this._imgLstViste.TransparentColor = System.Drawing.Color.Transparent;
            this._imgLstViste.Images.SetKeyName(0, "13 Lista Colonne.png");
            this._imgLstViste.Images.SetKeyName(1, "13 Lista Righe.png");
            // 
            // ListEnumeration
            // 
            this.Name = "ListEnumeration";
            this.Size = new System.Drawing.Size(600, 199);
            this.Load += new System.EventHandler(this.ListEnumeration_Load);
            this._pnDisabilitabile.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        /// <summary>
        /// The three toggle buttons act as a radio group: each click pushes one and releases the
        /// other two.
        /// </summary>
        private void ToolbarVistaButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            if (e.Button == _btLista)
            {
                _btLista.Pushed = true;
                _btDettagli.Pushed = false;
                _btDettagliOBC.Pushed = false;
                // The plain list view changes only the layout; the order is left as it is.
                _listview.View = View.List;
            }
            else if (e.Button == _btDettagli)
            {
                _btLista.Pushed = false;
                _btDettagli.Pushed = true;
                _btDettagliOBC.Pushed = false;
                _listview.View = View.Details;
                OrdinaLista(OrdinamentoLista.DescrizioneAscendente);
            }
            else if (e.Button == _btDettagliOBC)
            {
                _btLista.Pushed = false;
                _btDettagli.Pushed = false;
                _btDettagliOBC.Pushed = true;
                _listview.View = View.Details;

                OrdinaLista(OrdinamentoLista.ValoreAscendente);
            }
        }

        /// <summary>
        /// Cassation objects are rebuilt from the shared collection in the requested order; other
        /// lists sort _elemento.lista itself and reload with the current filter.
        /// </summary>
        private void OrdinaLista(OrdinamentoLista TipoOrdinamento)
        {
            if(_elemento.IsOggettoCassazione)
            {
                switch (TipoOrdinamento)
                {
                    case OrdinamentoLista.ValoreAscendente:
                        CaricaOggettiCassazione(_CodiceMateriaScelta, OrdinamentoLista.ValoreAscendente);
                        break;
                    case OrdinamentoLista.DescrizioneAscendente:
                        CaricaOggettiCassazione(_CodiceMateriaScelta, OrdinamentoLista.DescrizioneAscendente);
                        break;
                }
            }
            else
            {
                switch (TipoOrdinamento)
                {
                    case OrdinamentoLista.ValoreAscendente:
                        _elemento.lista.Sort(new Comuni.CodeComparer());
                        break;
                    case OrdinamentoLista.DescrizioneAscendente:
                        _elemento.lista.Sort(new Comuni.DescriptionComparer());
                        break;
                }
                
                // force is needed because the filter is unchanged; without it the early return
                // would skip showing the new order.
                caricaListEnumeration(_sFilter, true);
            }

            aggiornaValidita();
        }

        /// <summary>
        /// When focus leaves the list it scrolls back to the chosen item.
        /// </summary>
        private void listviewLeave(object sender, EventArgs e)
        {
            if (_nScelto != -1)
                this._listview.EnsureVisible(_nScelto);
        }

        internal void AggiornaSelezione(Boolean EnsureVisibile)
        {
            // Ensures the list view's handle exists before its items and selection are read.
            if (!_listview.Created)
            {
                _listview.CreateControl();
            }

            // For "ufficio", an empty selection leaves the current value and marker untouched.
            if (_elemento.sNome == "ufficio" && _listview.SelectedItems.Count==0) return;
                        
            // If nothing was chosen before, the control is first marked valid; otherwise the old
            // item's marker is cleared.
            if (_nScelto == -1)
            {
                setValido(true);
                _pnDisabilitabile.Refresh();
            }
            else
                _listview.Items[_nScelto].ImageIndex = 0;

            _nScelto = -1;
            // MultiSelect is off, so the first selected index is the only one.
            if (_listview.SelectedIndices.Count > 0)
            {
                _nScelto = _listview.SelectedIndices[0];
            }

            // The index must also fall within _elemento.lista; the hidden key column becomes the
            // new value, otherwise the value is cleared.
            if (_nScelto >= 0 && _nScelto < _elemento.lista.Count)
            {
                _elemento.sValore = _listview.Items[_nScelto].SubItems[1].Text; // L'utente ha scelto la casella _nScelto

                if (_elemento.IsMateriaCassazione)
                    DatabaseConnector.SetMateriaCassazione(_elemento.sValore, guida.Dati.IdPct);
            }
            else
                _elemento.sValore = null;


            if (_nScelto >= 0)
            {
                _listview.Items[_nScelto].ImageIndex = 1;
                setValido(true);
                _pnDisabilitabile.Refresh();
            }

            if (EnsureVisibile && _nScelto > -1)
                _listview.EnsureVisible(_nScelto);

            // For the destination office, the display column supplies the office code and the
            // description column its name.
            if (_elemento.sNome == "ufficio" &&
                this is Destinazione &&
                ((Destinazione)this).IsUfficioDestinazione &&
                    _listview.SelectedItems.Count > 0) 
            {
                guida.Dati.Ufficio.Codice = _listview.SelectedItems[0].SubItems[0].Text;
                guida.Dati.Ufficio.Nome = _listview.SelectedItems[0].SubItems[2].Text;   
            }
            else if (_elemento.sNome == "classe") 
            {
                PCTLib.Elemento classato = _elemento.getAttributo("classato", false);
                if (classato != null && _nScelto >= 0) 
                {
                    // The classato attribute becomes "true" when the chosen key contains any
                    // digit: "A1" gives "true", "AB" gives "false".
                    bool isClassato = _listview.Items[_nScelto].SubItems[1].Text.Any(c => Char.IsDigit(c));
                    classato.sValore = (isClassato) ? "true" : "false";
                }
            }
            else if (_elemento.IsMateriaCassazione && _nScelto >= 0 && _listview.SelectedItems.Count > 0)
            {
                // The subject code is taken from the display column, and the sibling Oggetto
                // control is reloaded with that subject's objects in code order.
                Int16 CodiceMateria = Convert.ToInt16(_listview.SelectedItems[0].SubItems[0].Text);
                Oggetto Oggetto = (Oggetto)_parent.getControllo("Oggetto");
                if (Oggetto != null)
                {
                    Oggetto.CaricaOggettiCassazione(CodiceMateria, OrdinamentoLista.ValoreAscendente);
                }
            }
			else if (_elemento.sNome == "Oggetto" && _listview.SelectedItems.Count > 0)
			{
				// Kept so a later CaricaOggettiCassazione can find this object by code and
				// description.
				_DescrizioneOggettoScelto = _listview.SelectedItems[0].SubItems[2].Text;

                if (guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni")
                {
                    Controllo estensioneDatiRito = _parent.getControllo("EstensioneDatiRito");
                    if ((estensioneDatiRito != null) && (estensioneDatiRito is NamedChoice))
                    {
                        // Each of the three listed object codes selects a fixed rite extension on
                        // the sibling NamedChoice control; other codes change nothing.
                        switch(_listview.SelectedItems[0].SubItems[0].Text)
                        {
                            case "510001":
                                ((NamedChoice)estensioneDatiRito).ScegliEstensioneDatiRito("Espropriazione mobiliare presso il debitore");
                                break;
                            case "510002":
                                ((NamedChoice)estensioneDatiRito).ScegliEstensioneDatiRito("Espropriazione mobiliare presso terzi");
                                break;
                            case "610001":
                                ((NamedChoice)estensioneDatiRito).ScegliEstensioneDatiRito("Espropriazione immobiliare");
                                break;
                        }
                    }
                }

                if (guida.documento.categoria.sNome == "Introduttivi")
                {
                    ContributoUnificatoPlaceholder contributo = (ContributoUnificatoPlaceholder)_parent.getControllo("ContributoUnificato");
                    
                    // Code "411670" removes the sibling ContributoUnificato control; any other
                    // code marks it in use and refreshes its enabled state.
                    switch (_listview.SelectedItems[0].SubItems[0].Text)
                    {
                        case "411670":
                            if (contributo != null)
                                contributo.elimina(false, false, true);
                            break;
                        default:
                            if (contributo != null && contributo._elemento != null)
                            {
                                contributo._elemento.nStato = Elemento.Stato.USATO;
                                contributo.aggiornaAbilitazioni();
                            }
                            break;
                    }
                }
			}

			// Reached by every path except the early return for "ufficio", so each selection is
			// saved.
			salvaDatiPct();
		}

        /// <summary>
        /// Delimita le scelte dell'enumeration ai soli oggetti contabilizzati per la materia indicata.
        /// La chiamata in sola lettura ha il potere di resettare le scelte mantenendo il valore se valido,
        /// così come filtrare le materie.
        /// </summary>
        /// <param name="CodiceMateriaScelta">Parametri filtro su materia </param>
        /// <param name="TipoOrdinamento"></param>
        public void CaricaOggettiCassazione(Int16 CodiceMateriaScelta = -1, OrdinamentoLista TipoOrdinamento = OrdinamentoLista.ValoreAscendente)
        {
            if (_listview == null || !(this is Oggetto))
                return;

            // Switching from one subject to another clears the value: 3 to 5 clears it, while -1
            // to 5 keeps it.
            if (_CodiceMateriaScelta != -1 && _CodiceMateriaScelta != CodiceMateriaScelta)
            {
                _elemento.sValore = null;
            }

			PCTLib.OggettoCassazione OggettoCorrente = null;
			// The current object is looked up before _CodiceMateriaScelta changes, using the
			// incoming subject code.
			if (!string.IsNullOrWhiteSpace(_elemento.sValore))
			{
				if (string.IsNullOrWhiteSpace(_DescrizioneOggettoScelto))
					OggettoCorrente = PCTLib.UtilsOggettiCassazione.GetOggettoCassazione(_elemento.sValore, CodiceMateriaScelta);
				else
					OggettoCorrente = PCTLib.UtilsOggettiCassazione.GetOggettoCassazione(_elemento.sValore, _DescrizioneOggettoScelto);
			}

            _CodiceMateriaScelta = CodiceMateriaScelta;

            IEnumerable<PCTLib.OggettoCassazione> ListaOggetti;
            if (_CodiceMateriaScelta >= 0)
                ListaOggetti = Comuni.OggettiCassazione.Where(Ogg => Ogg.Materia.Codice == _CodiceMateriaScelta);
            else
                ListaOggetti = Comuni.OggettiCassazione;

            // Without a subject, objects listed under several subjects are merged by code and
            // description, keeping the first.
            if (_CodiceMateriaScelta < 0)
                ListaOggetti = ListaOggetti.GroupBy(x => new { x.Codice, x.Descrizione }).Select(g => g.First());

            switch (TipoOrdinamento)
            {
                case OrdinamentoLista.ValoreAscendente:
                    ListaOggetti = ListaOggetti.OrderBy(Ogg => Ogg.Codice);
                    break;
                case OrdinamentoLista.DescrizioneAscendente:
                    ListaOggetti = ListaOggetti.OrderBy(Ogg => Ogg.Descrizione);
                    break;
            }

            // Items are rebuilt from scratch, so the old chosen index no longer applies.
            _listview.Items.Clear();
            _nScelto = -1;

            Boolean sceltaTrovata = false;
            foreach (PCTLib.OggettoCassazione Ogg in ListaOggetti)
            {
                // A "NULL" code is shown empty, while the key column keeps "NULL".
                string ProposedValue = Ogg.Codice == "NULL" ? "" : Ogg.Codice;
                Int32 ProposedImageIndex = 0;
                // Only the first row matching the current object's code and description gets the
                // chosen marker.
                if (OggettoCorrente != null && !sceltaTrovata && 
                    OggettoCorrente.Codice == Ogg.Codice && OggettoCorrente.Descrizione == Ogg.Descrizione)
                {
                    ProposedImageIndex = 1;
                    sceltaTrovata = true;
                }

                ListViewItem li = new ListViewItem(new string[] { ProposedValue, Ogg.Codice, Ogg.Descrizione }, ProposedImageIndex);
                _listview.Items.Add(li);
            }

            // The value survives only if the current object is still in the new list; otherwise it
            // is cleared.
            if (sceltaTrovata)
                _elemento.sValore = OggettoCorrente.Codice;
            else
                _elemento.sValore = null;
            
            // Validity follows whether a value remains, then the list background is refreshed.
            setValido(!string.IsNullOrWhiteSpace(_elemento.sValore));
            aggiornaValidita();
        }

        internal void listviewItemActivated(Object sender, EventArgs e)
        {
            // Item activation commits the selection without scrolling.
            AggiornaSelezione(false);
        }

        /// <summary>
        /// Filtri per visualizzare solo gli Oggetti dell'atto associati alla tipologia e alla destinazione scelta
        /// </summary>
        private List<string> getOggettiByFilter(string ruoloSelezionato, string materiaSelezionata)
        {
            // Each row is lower-cased with spaces removed; rows of up to 2 characters or starting
            // with "//" are skipped. Fields split on "|" are category, root name, role, subject
            // and a comma list of codes, with "*" matching any category, root or subject, but not
            // role. For role "R 1", row "*|*|r1|*|x1,x2" adds "x1" and "x2".
            List<string> countryList = new List<string>();

            string rigaLettura = "";
            try
            {
                List<string> Righe = DatabaseConnector.getRigheFiltroAtti("Oggetto");
                foreach (string rigaLetta in Righe)
                {
                    rigaLettura = rigaLetta.ToLower().Replace(" ", "");
                    if (rigaLettura.Length > 2 && rigaLettura.Substring(0, 2) != "//")
                    {
                        string[] splittedRow = rigaLettura.Split('|');
                        if (splittedRow[0] == "*" || splittedRow[0] == guida.documento.categoria.sNome.ToLower().Replace(" ", ""))
                        {
                            if (splittedRow[1] == "*" || splittedRow[1] == guida.documento.radice.sNome.ToLower().Replace(" ", ""))
                            {
                                if (splittedRow[2] == ruoloSelezionato.ToLower().Replace(" ", ""))
                                {
                                    if (splittedRow[3] == "*" || splittedRow[3] == materiaSelezionata.ToLower().Replace(" ", ""))
                                    {
                                        string[] ValoriOggetto = splittedRow[4].Split(',');
                                        foreach (string splittedValue in ValoriOggetto)
                                        {
                                            countryList.Add(splittedValue);
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // On an error the failing row is shown and the codes collected before it are still
                // returned.
                MessageBox.Show("Errore durante la lettura del file atti-filter.config. Testo della riga con errori: " + rigaLettura + "  Eccezione generata: " + e.Message);
            }

            return countryList;
        }

        #region "disabilita"

        /// <summary>
        /// In read-only mode the toolbar and list are disabled; the current choice stays visible
        /// but cannot be changed.
        /// </summary>
        protected internal override void ImpostaModalitaVisualizzazione()
        {
            //ListViewEnabled fa si che le scelte non siano selezionabili, tuttavia la selezione corrente è possibile vederla
            if (guida.Dati.ModalitàSolaLettura)
            {
                _toolbar.Enabled = false;
                _listview.Enabled = false;
            }
        }

		#endregion

        private void ListEnumeration_Load(object sender, EventArgs e)
        {
            // Once the control loads, the chosen item is scrolled into view.
            if (_nScelto >= 0)
            {
                _listview.EnsureVisible(_nScelto);
            }
        }
    }
}
