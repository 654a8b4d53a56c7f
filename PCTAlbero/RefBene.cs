/*
 * Fills a list view with the assets found in the open document and lets the user pick one, storing
 * the chosen asset id as the element value. aggiornaContenuto picks the asset source and the kind
 * filter from the document name, adds one row per asset that has both a description and an id, and
 * marks the row whose id equals the stored value. Activating a row writes its id to the element,
 * moves the mark, sets the control valid and saves at once. _isItemSelected and _IDSelezionato
 * carry the choice between reload, activation and aggiornaValidita, which is why the constructor
 * loads content before checking validity. Each listed description is also recorded in
 * Comuni.listaBeni under its id.
 */
using System;
using System.Collections;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

using PCTLib;

namespace PCTAlbero
{
	/// <summary>
	/// Lists the property assets described in the document so the user can pick one; the chosen
	/// asset id is stored as the element value.
	/// </summary>
	public class RefBene : Controllo
	{
		/// <summary>
		/// The three image lists are created with this container in InitializeComponent.
		/// </summary>
		private System.ComponentModel.IContainer components;
        private System.Windows.Forms.ListView _listview;
        private System.Windows.Forms.ToolBar _toolbarVista;
        private System.Windows.Forms.ImageList _imglstVista;
        private System.Windows.Forms.ToolBarButton _btLista;
        private System.Windows.Forms.ColumnHeader _chNome;
        private System.Windows.Forms.ImageList _imglstBeni;
        private System.Windows.Forms.ImageList _imglstLista;
        private System.Windows.Forms.ToolBarButton _btDettagli;
        /// <summary>
        /// Set when a reload matches the stored id or when the user activates a row;
        /// aggiornaValidita reads it to decide validity and colour.
        /// </summary>
        private bool _isItemSelected = false;
        /// <summary>
        /// Id of the current choice, or empty when none is known. A reload sets it only on a match
        /// and never clears it, so an id from an earlier load can remain.
        /// </summary>
        private string _IDSelezionato = "";

        /// <summary>
        /// Selects which asset kinds are listed; NonDefinito lists nothing.
        /// </summary>
        private enum FiltroBeni
        {
            NonDefinito,
            Tutti,
            SoloImmobili,
            SoloMobili
        }

		public RefBene()
		{
            InitializeComponent();
		}

        internal RefBene(Elemento elemento, TreeNodeCollection nodi, int nPos, SequenceToplevel parent, GuidaAdAlbero guida) : base(elemento, nodi, false, parent, guida)
        {
            InitializeComponent();
            // Content is loaded before validity so _isItemSelected reflects the stored id.
            aggiornaContenuto();
            aggiornaValidita();
        }

        internal override bool wantsSplitter()
        {
            return true;
        }

        /// <summary>
        /// The result of the base check is replaced afterwards by setValido, which depends only on
        /// the selection and on the element state.
        /// </summary>
        protected internal override void aggiornaValidita()
        {
            base.aggiornaValidita();

            // Nothing is coloured or set while the list view does not exist.
            if (_listview != null)
            {
                // Without a selection the control turns invalid only after the element is
                // compiled.
                if ((!_isItemSelected) && (_elemento.nStato == Elemento.Stato.USATO))
                {
                    _listview.BackColor = Comuni._sfondoInvalido;
                    // Example: a compiled element with no matching row gets the invalid background
                    // and is marked invalid. An untouched element with no match stays valid with
                    // the normal window colour.
                    setValido(false);
                }
                else
                {
                    _listview.BackColor = System.Drawing.SystemColors.Window;
                    setValido(true);
                }
            }
        }

        protected internal override void aggiornaContenuto()
        {
            if (_listview == null || _elemento == null)
                return;

            // The list is rebuilt from nothing on each reload, so rows for assets removed from the
            // document disappear.
            _listview.Items.Clear();
            
            // Stays empty when no source element is found, which ends the reload early with the
            // cleared list.
            ArrayList arrBeni = new ArrayList();

            FiltroBeni iFiltroBeni = FiltroBeni.NonDefinito;

            // Where assets come from depends on the document type: cadastral data under each
            // Immobile, under each property's current certification, or the children of Beni.
            if (guida.documento.name == "PeriziaImmobiliare")
            {
                System.Collections.Generic.List<Elemento> arr = guida.documento.radice.getElementi("Immobile", true);
                Elemento elemTemp;
                foreach (Elemento immobile in arr)
                {
                    elemTemp = immobile.getElemento("DatiCatastali", false);
                    if (elemTemp != null)
                        arrBeni.Add(elemTemp);
                }
                iFiltroBeni = FiltroBeni.Tutti;
            }
            else if (guida.documento.name == "DepositoRelazioneNotarile")
            {
                Elemento relazioneNotarile = guida.documento.radice.getElemento("relazioneNotarile", false);
                if (relazioneNotarile != null)
                {
                    System.Collections.Generic.List<Elemento> arr = relazioneNotarile.getElementi("Immobile", true);
                    Elemento elemTemp;
                    foreach (Elemento immobile in arr)
                    {
                        Elemento certAttuale = immobile.getElemento("CertificazioneAttuale", false);
                        if (certAttuale != null)
                        {
                            elemTemp = certAttuale.getElemento("DatiCatastali", false);
                            if (elemTemp != null)
                                arrBeni.Add(elemTemp);
                        }
                    }
                }
                iFiltroBeni = FiltroBeni.Tutti;
            }
            else
            {
                Elemento elemBeni = guida.documento.radice.getElemento("Beni", false);
                if (elemBeni != null)
                {
                    // This is the Beni element's own list, not a copy. It is only read below.
                    arrBeni = elemBeni.lista;
                    // For a Beni list, sValore "0" restricts to immovable assets and any other
                    // value to movable ones, except in this inventory category, which shows all.
                    if (guida.documento.name == "Inventario" && guida.documento.categoria.sNome == "Cur-siecic-concorsuali")
                        iFiltroBeni = FiltroBeni.Tutti;
                    else
                        if (elemBeni.sValore == "0")
                        iFiltroBeni = FiltroBeni.SoloImmobili;
                    else
                        iFiltroBeni = FiltroBeni.SoloMobili;
                }
            }

            // With no assets the previous selection flags are left as they were.
            if (arrBeni.Count == 0)
                return;

            // Reset before the loop, so the flag ends true only if some row's id matches the
            // stored value during this reload.
            _isItemSelected = false;            
            foreach (Elemento elem in arrBeni)
            {
                // Names are compared in lower case. For example, with SoloImmobili an element
                // named BeneImmobileTavolare passes, while BeneMobile passes only with SoloMobili.
                // With NonDefinito nothing passes.
                if ((iFiltroBeni == FiltroBeni.Tutti) ||
                    ((iFiltroBeni == FiltroBeni.SoloMobili) && (elem.sNome.ToLower() == "benemobile")) ||
                    ((iFiltroBeni == FiltroBeni.SoloImmobili) && ((elem.sNome.ToLower() == "beneimmobile") || (elem.sNome.ToLower() == "beneimmobiletavolare"))))
                {
                    Elemento elemDesc = elem.getElemento("descrizione", false);
                    if (elemDesc != null && !string.IsNullOrWhiteSpace(elemDesc.sValore))
                    {
                        // Assets without a description or an id are skipped, since the id is what
                        // gets stored and the description is what gets shown.
                        Elemento elemId = elem.getAttributo("id", true);
                        // The id comes from the asset's "id" attribute, and a blank or whitespace
                        // id counts as missing.
                        if (elemId != null && !string.IsNullOrWhiteSpace(elemId.sValore))
                        {
                            string sId = elemId.sValore;
                            string sValore = elemDesc.sValore;

                            // With PeriziaImmobiliare the icon follows the parent element, since
                            // every listed item there is a DatiCatastali element. Otherwise it
                            // follows the asset's own name.
                            int immagine = 0;

                            // Image 0 is the house icon and 1 the car icon in _imglstBeni.
                            if (guida.documento.name == "PeriziaImmobiliare")
                                immagine = elem.padre != null && elem.padre.sNome == "Immobile" ? 0 : 1;
                            else
                                immagine = (elem._sNome.ToLower() == "beneimmobile" || elem._sNome.ToLower() == "beneimmobiletavolare") ? 0 : 1;

                            // The first column shows the description and the second holds the id,
                            // which the scroll loop and listviewItemActivate read back through
                            // SubItems[1].
                            ListViewItem item = new ListViewItem(new string[] { sValore, sId }, immagine);
                            _listview.Items.Add(item);
                            
                            // State image 1 marks the stored choice; it is the only place
                            // _IDSelezionato is set during a reload.
                            if (_elemento.sValore != null && sId == _elemento.sValore)
                            {
                                // The mark, the selection and both flags are set together, so the
                                // visible choice and the validity agree after a reload.
                                item.StateImageIndex = 1;
                                item.Selected = true;
                                _bContenutoValido = true;
                                _isItemSelected = true;
                                _IDSelezionato = sId;
                            }
                            else
                            {
                                // Rows that do not match get the unmarked state image, so a mark
                                // left over from an earlier choice disappears.
                                item.StateImageIndex = 0;
                                item.Selected = false;
                                // Validity stays true once the stored choice has been matched.
                                _bContenutoValido = _isItemSelected;
                            }

                            // Aggiungiamo o se esiste sostituiamo la descrizione associata all'id
                            if (!Comuni.listaBeni.ContainsKey(sId))
                                Comuni.listaBeni.Add(sId, sValore);
                            else
                                Comuni.listaBeni[sId] = sValore;

                            // The tree label is refreshed once per listed asset, not once per
                            // reload.
                            AggiornaLabelAlbero(this);
                        }
                    }
                }
            }
            // Scrolls the stored choice into view after the whole list is built.
            if (!String.IsNullOrEmpty(_IDSelezionato))
            {
                // Finds the first row carrying the remembered id. With several rows sharing an id,
                // the earliest one is scrolled to.
                foreach (ListViewItem lvi in _listview.Items)
                {
                    if (lvi.SubItems[1].Text == _IDSelezionato)
                    {
                        // Brings the row into view without changing the selection set above.
                        _listview.EnsureVisible(lvi.Index);
                        break;
                    }
                }
            }
        }

        #region Component Designer generated code
        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(RefBene));
            this._listview = new System.Windows.Forms.ListView();
            this._chNome = new System.Windows.Forms.ColumnHeader();
            this._imglstBeni = new System.Windows.Forms.ImageList(this.components);
            this._imglstLista = new System.Windows.Forms.ImageList(this.components);
            this._toolbarVista = new System.Windows.Forms.ToolBar();
            this._btLista = new System.Windows.Forms.ToolBarButton();
            this._btDettagli = new System.Windows.Forms.ToolBarButton();
            this._imglstVista = new System.Windows.Forms.ImageList(this.components);
            this._pnDisabilitabile.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lbNome
            // 
            this._lbNome.Size = new System.Drawing.Size(128, 17);
            // 
            // _pnDisabilitabile
            // 
            this._pnDisabilitabile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._pnDisabilitabile.Controls.Add(this._toolbarVista);
            this._pnDisabilitabile.Controls.Add(this._listview);
            this._pnDisabilitabile.Size = new System.Drawing.Size(600, 150);
            this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._listview, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._toolbarVista, 0);
            // 
            // _attributi
            // 
            this._attributi.Size = new System.Drawing.Size(644, 0);
            // 
            // _listview
            // 
            this._listview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._listview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._chNome});
            this._listview.FullRowSelect = true;
            this._listview.HideSelection = false;
            this._listview.LabelWrap = false;
            this._listview.Location = new System.Drawing.Point(198, 0);
            this._listview.MultiSelect = false;
            this._listview.Name = "_listview";
            this._listview.Size = new System.Drawing.Size(402, 149);
            this._listview.SmallImageList = this._imglstBeni;
            this._listview.StateImageList = this._imglstLista;
            this._listview.TabIndex = 5;
            this._listview.UseCompatibleStateImageBehavior = false;
            this._listview.View = System.Windows.Forms.View.Details;
            this._listview.ItemActivate += new System.EventHandler(this.listviewItemActivate);
            // 
            // _chNome
            // 
            this._chNome.Text = "Denominazione";
            this._chNome.Width = 390;
            // 
            // _imglstBeni
            // 
            this._imglstBeni.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imglstBeni.ImageStream")));
            this._imglstBeni.TransparentColor = System.Drawing.Color.Transparent;
            this._imglstBeni.Images.SetKeyName(0, "House_32.png");
            this._imglstBeni.Images.SetKeyName(1, "Car-32x32.png");
            // 
            // _imglstLista
            // 
            this._imglstLista.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imglstLista.ImageStream")));
            this._imglstLista.TransparentColor = System.Drawing.Color.Transparent;
            this._imglstLista.Images.SetKeyName(0, "");
            this._imglstLista.Images.SetKeyName(1, "");
            // 
            // _toolbarVista
            // 
            this._toolbarVista.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this._toolbarVista.AutoSize = false;
            this._toolbarVista.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this._btLista,
            this._btDettagli});
            this._toolbarVista.ButtonSize = new System.Drawing.Size(14, 16);
            this._toolbarVista.Divider = false;
            this._toolbarVista.Dock = System.Windows.Forms.DockStyle.None;
            this._toolbarVista.DropDownArrows = true;
            this._toolbarVista.ImageList = this._imglstVista;
            this._toolbarVista.Location = new System.Drawing.Point(176, 0);
            this._toolbarVista.Name = "_toolbarVista";
            this._toolbarVista.ShowToolTips = true;
            this._toolbarVista.Size = new System.Drawing.Size(22, 38);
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
            // _btDettagli
            // 
            this._btDettagli.ImageIndex = 1;
            this._btDettagli.Name = "_btDettagli";
            this._btDettagli.Pushed = true;
            this._btDettagli.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this._btDettagli.ToolTipText = "Visualizza le scelte in righe con la descrizione.";
            // 
            // _imglstVista
            // 
            this._imglstVista.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imglstVista.ImageStream")));
            this._imglstVista.TransparentColor = System.Drawing.Color.Transparent;
            this._imglstVista.Images.SetKeyName(0, "");
            this._imglstVista.Images.SetKeyName(1, "");
            // 
            // RefBene
            // 
            this.Name = "RefBene";
            this.Size = new System.Drawing.Size(600, 150);
            this._pnDisabilitabile.ResumeLayout(false);
            this.ResumeLayout(false);

		}
        #endregion

        private void ToolbarVistaButtonClick(object sender, System.Windows.Forms.ToolBarButtonClickEventArgs e)
        {
            // The two buttons act as a pair: pushing one releases the other, so exactly one view
            // mode shows as active.
            if (e.Button == _btLista)
            {
                _btLista.Pushed = true;
                _btDettagli.Pushed = false;
                // List view shows only the description column, without the header.
                _listview.View = System.Windows.Forms.View.List;
            }
            else if (e.Button == _btDettagli)
            {
                _btLista.Pushed = false;
                _btDettagli.Pushed = true;
                // Details view shows the single Denominazione column, which is the designer
                // default, with _btDettagli pushed.
                _listview.View = System.Windows.Forms.View.Details;
            }
        }

        private void listviewItemActivate(object sender, System.EventArgs e)
        {
            // Column 1 holds the asset id; with no selection the id becomes empty yet the element
            // is still marked selected below.
            _IDSelezionato = (_listview.SelectedItems.Count > 0 && _listview.SelectedItems[0].SubItems.Count > 1) ? _listview.SelectedItems[0].SubItems[1].Text : "";
            // Becomes true after the first row whose id matches, so later rows with the same id
            // are unmarked.
            bool IdTrovato = false;
            foreach (ListViewItem lvi in _listview.Items)
            {
                // Only the first item with the matching id gets the mark, so duplicate ids never
                // show two choices.
                if (!IdTrovato && lvi.SubItems[1].Text == _IDSelezionato)
                {
                    lvi.StateImageIndex = 1;
                    IdTrovato = true;
                }
                else
                {
                    lvi.StateImageIndex = 0;
                }
            }

            // The element takes the id as it is, including an empty string when no row was
            // selected.
            _elemento.sValore = _IDSelezionato;
            _isItemSelected = true;
            // Validity is set directly here without going through aggiornaValidita, so the
            // background colour is not updated by this call.
            setValido(true);

            AggiornaLabelAlbero(this);

            _pnDisabilitabile.Refresh();
            // The choice is saved right away, after the label and panel are refreshed.
            salvaDatiPct();
        }

        /// <summary>
        /// In read-only mode the list view and the toolbar are disabled, so no row can be activated
        /// and nothing is saved from this control.
        /// </summary>
        protected internal override void ImpostaModalitaVisualizzazione()
        {
            if (guida.Dati.ModalitàSolaLettura)
            {
                _listview.Enabled = false;
                _toolbar.Enabled = false;
            }
        }
    }
}
