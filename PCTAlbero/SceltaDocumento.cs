/*
 * Lets the user pick the type of document to file. A list of categories from the CartellaXSD feeds
 * a list of the documents in the chosen category. Choosing a document loads its XSD structure,
 * fills the GuidaAdAlbero tree, and writes the chosen type to the PCT database row. Choosing a
 * different document after one is already set asks for confirmation, then empties the PCT folder,
 * removes the attachments and resets the PCT state. _nCategoria and _nDocumento are -1 until the
 * first choice, and the handlers branch on that. scegliDocumento runs the same path in code when
 * an existing pct is loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data.OleDb;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PCTLib;
using Utilities;

namespace PCTAlbero
{
    /// <summary>
    /// Codice utilizzato per permettere all'utente di scegliere la tipologia del documento informatico da depositare.
    /// </summary>
    public class SceltaDocumento : UserControl
    {
        /// <summary>
        /// Albero sul quale si costruisce l'interfaccia grafica.
        /// </summary>
        private GuidaAdAlbero _albero;
        /// <summary>
        /// Indice della categoria corrente.
        /// </summary>
        private int _nCategoria = -1;
        /// <summary>
        /// Indice del documento scelto.
        /// </summary>
        private int _nDocumento = -1;
        /// <summary>
        /// Riferimento alla cartella XSD per accedere alle categorie.
        /// </summary>
        private CartellaXSD _cartella;
        /// <summary>
        /// Riferimento alla categoria corrente.
        /// </summary>
        private Categoria _categoria;
        /// <summary>
        /// Riferimento al documento corrente.
        /// </summary>
        private Documento _documento;
        /// <summary>
        /// Componente privato per inizializzare il documento.
        /// </summary>
        private IContainer components;
        /// <summary>
        /// Vista delle categorie.
        /// </summary>
        private ListView _listCategoria;
        /// <summary>
        /// Pannello delle categorie.
        /// </summary>
        private Panel _pnCategoria;
        /// <summary>
        /// Vista dei documenti.
        /// </summary>
        private Panel _pnDocumento;
        /// <summary>
        /// Etichetta per la visualizzazione dei documenti. 
        /// </summary>
        private Label _lbDocumento;
        /// <summary>
        /// Tabella utilizzata per rappresentare i documenti.
        /// </summary>
        private ListView _listDocumento;
        /// <summary>
        /// Listario delle immagini dei documenti (dimensione media) .
        /// </summary>
        private ImageList _imglstDocumentoLarge;
        /// <summary>
        /// Listario delle immagini dei documenti (dimensione piccola) .
        /// </summary>
        private ImageList _imglstDocumentoSmall;
        /// <summary>
        /// Colonna per lo stampaggio a video del nome del documento.
        /// </summary>
        private ColumnHeader ColDocNome;
        /// <summary>
        /// Colonna per lo stampaggio a video della descrizione del documento.
        /// </summary>
        private ColumnHeader ColDocDescrizione;
        /// <summary>
        /// Listario delle viste (visualizzazioni disponibili).
        /// </summary>
        private ImageList _imglstVista;
        /// <summary>
        /// Toolbar per i bottoni di visualizzazione.
        /// </summary>
        private ToolBar _tbDocumentoVista;
        /// <summary>
        /// Pulsante per scegliere la visualizzazione a immagini dei documenti.
        /// </summary>
        private ToolBarButton _btVistaIcone;
        /// <summary>
        /// Pulsante per scegliere la visualizzazione a dettagli dei documenti.
        /// </summary>
        private ToolBarButton _btVistaDettagli;
        /// <summary>
        /// Listario immagini categorie (visualizzazione larga).
        /// </summary>
        private ImageList _imglstCategoriaLarge;
        /// <summary>
        /// Etichetta per la visualizzazione delle categorie.
        /// </summary> 
        private Label _lbCategoria;
        private Button _btnCateg;
        private Button _btnDoc;
        private Splitter _splitter;

        /// <summary>
        /// Default constructor.
        /// </summary>
        public SceltaDocumento()
        {
            // Builds only the designer controls: _albero and _cartella stay null, so the category
            // list stays empty.
            this.InitializeComponent();
        }

        /// <summary>
        /// Dispose.
        /// </summary>
        /// <param name="bDisposing">Dispose del controllo.</param>
        protected override void Dispose(bool bDisposing)
        {
            // Components in the container (the image lists) are released only on an explicit
            // dispose, not from a finalizer.
            if (bDisposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(bDisposing);
        }

        /// <summary>
        /// Costruisce l'interfaccia del controllo per la scelta del documento (categorie e documento).
        /// </summary>
        /// <param name="albero">Albero sul quale si costruisce il controllo.</param>
        /// <param name="cartella">Oggetto in cui è disponibile la struttura delle categorie.</param>
        internal SceltaDocumento(GuidaAdAlbero albero, CartellaXSD cartella)
        {
            this.InitializeComponent();

            this.Dock = DockStyle.Fill;
            this.Name = "Tipo di documento";

            // Both lists start with the Comuni._sfondoInvalido background until their first
            // choice, when the handlers switch them to SystemColors.Window.
            this._listCategoria.BackColor = Comuni._sfondoInvalido;
            this._listDocumento.BackColor = Comuni._sfondoInvalido;

            this._albero = albero;
            this._cartella = cartella;
            // One tile per category, in cartella.categoria order, with image 0 (not chosen); both
            // CategoriaItemActivate overloads rely on the list index matching the index into
            // cartella.categoria.
            foreach (Categoria cat in cartella.categoria)
            {
                ListViewItem item = new ListViewItem(cat.NomeVisibile, 0) { ToolTipText = cat.ToolTip };
                this._listCategoria.Items.Add(item);
            }

            // Needs _albero already assigned, because it reads _albero.Dati.ModalitàSolaLettura.
            this.ImpostaModalitaVisualizzazione();
        }

        /// <summary>
        /// Imposta quale documento è visualizzato. Utilizzato al caricamento di un pct.
        /// </summary>
        /// <param name="documento">Riferimento al documento oggetto dell'operazione.</param>
        internal void scegliDocumento(Documento documento)
        {
            // The casts to object make these reference comparisons, so any == overload on
            // Documento or Categoria is bypassed; if this exact document is already shown, nothing
            // happens.
            if ((object)documento != (object)this._documento)
            {
                if ((object)documento.categoria != (object)this._categoria)
                {
                    // The document's category must be in _cartella.categoria, since the returned
                    // index is used directly on the list items.
                    int nCategoria = this._cartella.categoria.IndexOf(documento.categoria);
                    this._listCategoria.Items[nCategoria].Focused = true;
                    this._listCategoria.Items[nCategoria].Selected = true;
                    this._listCategoria.Refresh();
                    // The int overload fills the document list and sets _categoria, which the next
                    // lookup uses; unlike the event handler it neither loads each document's XSD
                    // nor applies the debug colours.
                    this.CategoriaItemActivate(nCategoria);
                }

                // At this point _categoria is the document's category, and the list was filled in
                // documenti order, so this index is also the list position.
                int nDocumento = this._categoria.documenti.IndexOf(documento);
                this._listDocumento.Items[nDocumento].Selected = true;
                // Image 1 marks the chosen item; the handlers put image 0 back on the previous
                // one.
                this._listDocumento.Items[nDocumento].ImageIndex = 1;

                // A null sender makes DocumentoItemActivate treat this as loading an existing pct:
                // _isNewPct becomes false, so the document's data is not emptied. If a document
                // was already chosen, the confirmation dialog still appears.
                this.DocumentoItemActivate(null, null);
            }
        }

        /// <summary>
        /// Metodo creato dall'editor nella inizializzazione del controllo.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SceltaDocumento));
            this._listCategoria = new System.Windows.Forms.ListView();
            this._imglstCategoriaLarge = new System.Windows.Forms.ImageList(this.components);
            this._pnCategoria = new System.Windows.Forms.Panel();
            this._btnCateg = new Button();
            this._pnDocumento = new System.Windows.Forms.Panel();
            this._btnDoc = new Button();
            this._tbDocumentoVista = new System.Windows.Forms.ToolBar();
            this._btVistaIcone = new System.Windows.Forms.ToolBarButton();
            this._btVistaDettagli = new System.Windows.Forms.ToolBarButton();
            this._imglstVista = new System.Windows.Forms.ImageList(this.components);
            this._lbDocumento = new System.Windows.Forms.Label();
            this._listDocumento = new System.Windows.Forms.ListView();
            this.ColDocNome = new System.Windows.Forms.ColumnHeader();
            this.ColDocDescrizione = new System.Windows.Forms.ColumnHeader();
            this._imglstDocumentoLarge = new System.Windows.Forms.ImageList(this.components);
            this._imglstDocumentoSmall = new System.Windows.Forms.ImageList(this.components);
            this._lbCategoria = new Label();
            this._splitter = new Splitter();
            this._pnCategoria.SuspendLayout();
            this._pnDocumento.SuspendLayout();
            this.SuspendLayout();
            // 
            // _listCategoria
            // 
            this._listCategoria.Anchor = ((AnchorStyles)
                 (((AnchorStyles.Top | AnchorStyles.Bottom)
                  | AnchorStyles.Left)
                  | AnchorStyles.Right));
            this._listCategoria.HideSelection = false;
            this._listCategoria.LargeImageList = this._imglstCategoriaLarge;
            this._listCategoria.Location = new System.Drawing.Point(0, 26);
            this._listCategoria.MultiSelect = false;
            this._listCategoria.Name = "_listCategoria";
            this._listCategoria.ShowItemToolTips = true;
            this._listCategoria.Size = new System.Drawing.Size(224, 583);
            this._listCategoria.TabIndex = 0;
            this._listCategoria.UseCompatibleStateImageBehavior = false;
            this._listCategoria.View = System.Windows.Forms.View.Tile;
            this._listCategoria.ItemActivate += new System.EventHandler(this.CategoriaItemActivate);
            this._listCategoria.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this._listCategoria_ItemSelectionChanged);
            // 
            // _imglstCategoriaLarge
            // 
            this._imglstCategoriaLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imglstCategoriaLarge.ImageStream")));
            this._imglstCategoriaLarge.TransparentColor = System.Drawing.Color.Transparent;
            this._imglstCategoriaLarge.Images.SetKeyName(0, "");
            this._imglstCategoriaLarge.Images.SetKeyName(1, "");
            // 
            // _lbCategoria
            // 
            this._lbCategoria.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lbCategoria.Location = new Point(4, 7);
            this._lbCategoria.Name = "_lbCategoria";
            this._lbCategoria.Size = new Size(79, 13);
            this._lbCategoria.TabIndex = 4;
            this._lbCategoria.Text = "Categorie";
            // 
            // _pnCategoria
            // 
            this._pnCategoria.Controls.Add(this._btnCateg);
            this._pnCategoria.Controls.Add(this._lbCategoria);
            this._pnCategoria.Controls.Add(this._listCategoria);
            this._pnCategoria.Dock = System.Windows.Forms.DockStyle.Left;
            this._pnCategoria.Location = new System.Drawing.Point(0, 0);
            this._pnCategoria.Name = "_pnCategoria";
            this._pnCategoria.Size = new System.Drawing.Size(225, 610);
            this._pnCategoria.TabIndex = 6;
            // 
            // _btnCateg
            // 
            this._btnCateg.Enabled = false;
            this._btnCateg.Location = new Point(104, 2);
            this._btnCateg.Name = "_btnCateg";
            this._btnCateg.Size = new Size(69, 23);
            this._btnCateg.TabIndex = 5;
            this._btnCateg.Text = "Scegli";
            this._btnCateg.UseVisualStyleBackColor = true;
            this._btnCateg.Click += new EventHandler(this.CategoriaItemActivate);
            // 
            // _pnDocumento
            // 
            this._pnDocumento.Controls.Add(this._btnDoc);
            this._pnDocumento.Controls.Add(this._tbDocumentoVista);
            this._pnDocumento.Controls.Add(this._lbDocumento);
            this._pnDocumento.Controls.Add(this._listDocumento);
            this._pnDocumento.Dock = System.Windows.Forms.DockStyle.Fill;
            this._pnDocumento.Location = new System.Drawing.Point(225, 0);
            this._pnDocumento.Name = "_pnDocumento";
            this._pnDocumento.Size = new System.Drawing.Size(482, 610);
            this._pnDocumento.TabIndex = 7;
            // 
            // _btnDoc
            // 
            this._btnDoc.Enabled = false;
            this._btnDoc.Location = new Point(114, 2);
            this._btnDoc.Name = "_btnDoc";
            this._btnDoc.Size = new Size(69, 23);
            this._btnDoc.TabIndex = 6;
            this._btnDoc.Text = "Scegli";
            this._btnDoc.UseVisualStyleBackColor = true;
            this._btnDoc.Click += new EventHandler(this.DocumentoItemActivate);
            // 
            // _tbDocumentoVista
            // 
            this._tbDocumentoVista.Anchor = ((AnchorStyles)((AnchorStyles.Top | AnchorStyles.Right)));
            this._tbDocumentoVista.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this._tbDocumentoVista.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this._btVistaIcone,
            this._btVistaDettagli});
            this._tbDocumentoVista.ButtonSize = new System.Drawing.Size(16, 16);
            this._tbDocumentoVista.Divider = false;
            this._tbDocumentoVista.Dock = System.Windows.Forms.DockStyle.None;
            this._tbDocumentoVista.DropDownArrows = true;
            this._tbDocumentoVista.ImageList = this._imglstVista;
            this._tbDocumentoVista.Location = new System.Drawing.Point(434, 0);
            this._tbDocumentoVista.Name = "_tbDocumentoVista";
            this._tbDocumentoVista.ShowToolTips = true;
            this._tbDocumentoVista.Size = new System.Drawing.Size(48, 26);
            this._tbDocumentoVista.TabIndex = 5;
            this._tbDocumentoVista.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this.ToolbuttonDocumentoClick);
            // 
            // _btVistaIcone
            // 
            this._btVistaIcone.ImageIndex = 0;
            this._btVistaIcone.Name = "_btVistaIcone";
            this._btVistaIcone.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this._btVistaIcone.Tag = "";
            // 
            // _btVistaDettagli
            // 
            this._btVistaDettagli.ImageIndex = 1;
            this._btVistaDettagli.Name = "_btVistaDettagli";
            this._btVistaDettagli.Pushed = true;
            this._btVistaDettagli.Style = System.Windows.Forms.ToolBarButtonStyle.ToggleButton;
            this._btVistaDettagli.Tag = "";
            // 
            // _imglstVista
            // 
            this._imglstVista.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imglstVista.ImageStream")));
            this._imglstVista.TransparentColor = System.Drawing.Color.Transparent;
            this._imglstVista.Images.SetKeyName(0, "");
            this._imglstVista.Images.SetKeyName(1, "");
            // 
            // _lbDocumento
            // 
            this._lbDocumento.Font = new Font("Microsoft Sans Serif", 8.25F, FontStyle.Bold, GraphicsUnit.Point, ((byte)(0)));
            this._lbDocumento.Location = new Point(3, 7);
            this._lbDocumento.Name = "_lbDocumento";
            this._lbDocumento.Size = new Size(87, 13);
            this._lbDocumento.TabIndex = 4;
            this._lbDocumento.Text = "Documenti";
            // 
            // _listDocumento
            // 
            this._listDocumento.Anchor = ((AnchorStyles)(((AnchorStyles.Top | AnchorStyles.Bottom)
                                        | AnchorStyles.Left)
                                        | AnchorStyles.Right));
            this._listDocumento.Columns.AddRange(new ColumnHeader[]
                                                     {
                                                         this.ColDocNome,
                                                         this.ColDocDescrizione
                                                     });
            this._listDocumento.FullRowSelect = true;
            this._listDocumento.HideSelection = false;
            this._listDocumento.LargeImageList = this._imglstDocumentoLarge;
            this._listDocumento.Location = new Point(3, 26);
            this._listDocumento.MultiSelect = false;
            this._listDocumento.Name = "_listDocumento";
            this._listDocumento.ShowItemToolTips = true;
            this._listDocumento.Size = new Size(478, 583);
            this._listDocumento.SmallImageList = this._imglstDocumentoSmall;
            this._listDocumento.TabIndex = 0;
            this._listDocumento.UseCompatibleStateImageBehavior = false;
            this._listDocumento.View = System.Windows.Forms.View.Details;
            this._listDocumento.ItemActivate += new EventHandler(this.DocumentoItemActivate);
            this._listDocumento.ItemSelectionChanged += new ListViewItemSelectionChangedEventHandler(this._listDocumento_ItemSelectionChanged);
            // 
            // ColDocNome
            // 
            this.ColDocNome.Text = "Documento";
            this.ColDocNome.Width = 100;
            // 
            // ColDocDescrizione
            // 
            this.ColDocDescrizione.Text = "Descrizione";
            this.ColDocDescrizione.Width = 290;
            // 
            // _imglstDocumentoLarge
            // 
            this._imglstDocumentoLarge.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imglstDocumentoLarge.ImageStream")));
            this._imglstDocumentoLarge.TransparentColor = System.Drawing.Color.Transparent;
            this._imglstDocumentoLarge.Images.SetKeyName(0, "");
            this._imglstDocumentoLarge.Images.SetKeyName(1, "");
            // 
            // _imglstDocumentoSmall
            // 
            this._imglstDocumentoSmall.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imglstDocumentoSmall.ImageStream")));
            this._imglstDocumentoSmall.TransparentColor = System.Drawing.Color.Transparent;
            this._imglstDocumentoSmall.Images.SetKeyName(0, "");
            this._imglstDocumentoSmall.Images.SetKeyName(1, "");
            // 
            // _splitter
            // 
            this._splitter.Location = new Point(225, 0);
            this._splitter.Name = "_splitter";
            this._splitter.Size = new Size(3, 610);
            this._splitter.TabIndex = 8;
            this._splitter.TabStop = false;
            // 
            // SceltaDocumento
            // 
            this.Controls.Add(_splitter);
            this.Controls.Add(this._pnDocumento);
            this.Controls.Add(this._pnCategoria);
            this.Name = "SceltaDocumento";
            this.Size = new System.Drawing.Size(707, 610);
            this._pnCategoria.ResumeLayout(false);
            this._pnDocumento.ResumeLayout(false);
            this._pnDocumento.PerformLayout();
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Seleziona una categoria premendo enter o facendo doppio clic.
        /// </summary>
        /// <param name="sender">Categoria alla quale si fà riferimento.</param>
        /// <param name="e">Event argument.</param>
        private void CategoriaItemActivate(object sender, EventArgs e)
        {
            // With no selected item, the second category (index 1) is used; the Scegli button is
            // enabled only when something is selected.
            int nCategoria = 1;
            if (this._listCategoria.SelectedIndices.Count > 0)
            {
                nCategoria = this._listCategoria.SelectedIndices[0];
            }

            // -1 means no category chosen yet: the list gets its normal background. Otherwise the
            // previously chosen tile goes back to image 0.
            if (this._nCategoria == -1)
            {
                this._listCategoria.BackColor = System.Drawing.SystemColors.Window;
                this._pnCategoria.Refresh();
            }
            else
            {
                this._listCategoria.Items[this._nCategoria].ImageIndex = 0;
            }

            this._listCategoria.Items[nCategoria].ImageIndex = 1;
            this._nCategoria = nCategoria;
            // The same index used for the list item selects the Categoria, because the list was
            // filled in cartella.categoria order.
            this._categoria = (Categoria)this._cartella.categoria[nCategoria];

            // _nDocumento keeps its value here. Once any document has been chosen, picking one in
            // another category goes through the confirmation branch of DocumentoItemActivate.
            this._listDocumento.Items.Clear();

            // In debug mode, documents whose daMostrareAgliUtenti is false are shown with a yellow
            // background, so hidden types stand out.
            bool debug = Utilita.IsDebugMode();
            foreach (Documento doc in this._categoria.documenti)
            {
                ListViewItem item = new ListViewItem(new[] { Comuni.beautify(doc.name), doc.sDescrizione }, 0);
                if(debug) { item.BackColor = doc.daMostrareAgliUtenti ? System.Drawing.SystemColors.Window : System.Drawing.Color.Yellow; }

                // The tooltip is cleared before loading the structure, so the check below only
                // sees text left by this load and not by an earlier one.
                doc._tooltip = "";
                doc.caricaStrutturaXSD();

                // Blank or whitespace tooltips leave the item without one.
                if (!string.IsNullOrWhiteSpace(doc._tooltip))
                {
                    item.ToolTipText = "";
                    item.ToolTipText = doc._tooltip;
                }

                this._listDocumento.Items.Add(item);
            }

            // In WinForms, width -1 sizes the first column to its longest item, and -2 sizes the
            // last column to its header and stretches it over the remaining width.
            this._listDocumento.Columns[0].Width = -1;
            this._listDocumento.Columns[1].Width = -2;
        }

        /// <summary>
        /// Scrive su disco la lista degli atti della categoria corrente.
        /// </summary>
        /// <param name="CategoriaCorrente"></param>
        [SuppressMessage("Microsoft.Performance", "CA1806:DoNotIgnoreMethodResults", MessageId = "System.IO.Directory.CreateDirectory(System.String)",
            Justification = "Il metodo aggiunge solo una cartella, non occorre restituire nessun parametro.")]
        private void ScriviSuFileListaAtti(Categoria CategoriaCorrente)
        {
            // Writes one entry per document of the current category. The entry is "[SI] " or "[NO]
            // " by daMostrareAgliUtenti, then the beautified name, then a "Sotto-documenti:" block
            // when the tooltip is not blank. For example, a visible document with no tooltip gives
            // a single line "[SI] " plus its name.
            List<string> elencoAtti = new List<string>(this._categoria.documenti.Count);
            foreach (Documento doc in this._categoria.documenti)
            {
                string voce = doc.daMostrareAgliUtenti ? "[SI] " : "[NO] ";

                voce += Comuni.beautify(doc.name);

                // _tooltip is whatever the last caricaStrutturaXSD left, as filled while the
                // category was listed by the event handler.
                if (!string.IsNullOrWhiteSpace(doc._tooltip))
                {
                    voce += Environment.NewLine + "Sotto-documenti:" + Environment.NewLine + doc._tooltip +
                            Environment.NewLine;
                }

                elencoAtti.Add(voce);
            }

            // Files go in a "Categorie Atti" folder on the current user's desktop, one .txt per
            // category named after NomeVisibile.
            string desktop = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory), "Categorie Atti");

            if (!Directory.Exists(desktop)) { Directory.CreateDirectory(desktop); }

            string path = Path.Combine(desktop, this._categoria.NomeVisibile + ".txt");

            // Any existing file is removed first, then WriteAllLines writes the entries; entries
            // with a sub-document block span several lines.
            Utilita.DeleteFile(path);

            File.WriteAllLines(path, elencoAtti);
        }

        /// <summary>
        /// Used by scegliDocumento when a saved pct is loaded: it shows tooltips already stored on
        /// each document, without resetting them or reloading the XSD.
        /// </summary>
        private void CategoriaItemActivate(int nCat)
        {
            int nCategoria = nCat;

            if (this._nCategoria == -1)
            {
                this._listCategoria.BackColor = System.Drawing.SystemColors.Window;
                this._pnCategoria.Refresh();
            }
            else
            {
                this._listCategoria.Items[this._nCategoria].ImageIndex = 0;
            }

            this._listCategoria.Items[nCategoria].ImageIndex = 1;
            this._nCategoria = nCategoria;
            this._categoria = (Categoria)this._cartella.categoria[nCategoria];

            this._listDocumento.Items.Clear();

            foreach (Documento doc in this._categoria.documenti)
            {
                ListViewItem item = new ListViewItem(new string[] { Comuni.beautify(doc.name), doc.sDescrizione }, 0);
                if (doc._tooltip != "")
                {
                    item.ToolTipText = doc._tooltip;
                }

                this._listDocumento.Items.Add(item);
            }

            this._listDocumento.Columns[0].Width = -1;
            this._listDocumento.Columns[1].Width = -2;
        }

        /// <summary>
        /// Scelta della vista delle icone.
        /// </summary>
        /// <param name="sender">Bottone sul quale si fà riferimento.</param>
        /// <param name="e">Event argument.</param>
        private void ToolbuttonDocumentoClick(object sender, ToolBarButtonClickEventArgs e)
        {
            // The two toggle buttons are kept mutually exclusive by hand: pressing one releases
            // the other, and the list view follows. Details starts pushed, matching the initial
            // View.Details.
            if (e.Button == this._btVistaIcone)
            {
                this._btVistaIcone.Pushed = true;
                this._btVistaDettagli.Pushed = false;
                this._listDocumento.View = System.Windows.Forms.View.LargeIcon;
            }
            else if (e.Button == this._btVistaDettagli)
            {
                this._btVistaIcone.Pushed = false;
                this._btVistaDettagli.Pushed = true;
                this._listDocumento.View = System.Windows.Forms.View.Details;
            }
        }

        /// <summary>
        /// Evento scatenato scegliendo un documento tra tutti quelli disponibili.
        /// </summary>
        /// <param name="sender">Documento scelto.</param>
        /// <param name="e">Event argument.</param>
        /// <remarks>
        /// ATTENZIONE: cambiando il documento bisogna svuotare tutte le variabili e le liste.
        /// </remarks>
        private void DocumentoItemActivate(object sender, EventArgs e)
        {
            Cursor.Current = Cursors.WaitCursor;
            // Any UI event passes a non-null sender, which marks a new pct; only the call from
            // scegliDocumento passes null.
            this._albero._isNewPct = sender != null;
            int nDocumento = 0;

            // A real selection records that the type was chosen in this session (Sì). Otherwise
            // the state is No, the items are scanned for one flagged Selected, and the first
            // document (0) is used if none is found.
            if (this._listDocumento.SelectedIndices.Count > 0)
            {
                this._albero.Dati.TipoAttoSceltoInQuestaSessione = GuidaAdAlbero.TriStateBool.Sì;
                nDocumento = this._listDocumento.SelectedIndices[0];
            }
            else
            {
                this._albero.Dati.TipoAttoSceltoInQuestaSessione = GuidaAdAlbero.TriStateBool.No;
                for (int i = 0; i < this._listDocumento.Items.Count; i++)
                {
                    if (this._listDocumento.Items[i].Selected)
                    {
                        nDocumento = i;
                        break;
                    }
                }
            }
            
            //Resetto la variabile di invio dell'avviso
            this._albero.Dati.AvvisoAllegatiPignoramentoLanciato = false;
            // First choice: no confirmation is asked. The XSD is loaded only if the structure is
            // not yet built, and the document is emptied only for a new pct, so a loaded pct keeps
            // its data before the tree is filled.
            if (this._nDocumento == -1)
            {
                this._listDocumento.BackColor = System.Drawing.SystemColors.Window;
                this._pnDocumento.Refresh();
                this._nDocumento = nDocumento;
                this._documento = (Documento)this._categoria.documenti[nDocumento];
                if (this._documento.radice == null)
                {
                    this._documento.caricaStrutturaXSD();
                }

                if (this._albero._isNewPct) { this._documento.svuota(); }
                this._albero.Popola(this._documento);
                this._albero._editorAtto.AggiornaValiditàDataNotifica();
            }
            else
            {
                // The normal cursor is restored before the modal dialog, so the wait cursor does
                // not show over it.
                Cursor.Current = Cursors.Default;
                if (MessageBox.Show("Sei sicuro di voler cambiare il tipo di documento?", "ATTENZIONE!", MessageBoxButtons.YesNo, MessageBoxIcon.Warning)
                    == DialogResult.Yes)
                {
                    Cursor.Current = Cursors.WaitCursor;
                    // Everything below runs only if the PCT folder was emptied. On failure a
                    // message is shown and the previous document stays chosen.
                    if (Comuni.SvuotaCartella(this._albero._pathCartellaPCT))
                    {
                        // The attachments are copied to a separate list and removed from that
                        // loop, so the removal does not run while Dati.Allegati itself is being
                        // enumerated.
                        List<AllegatoBusta> allegati = new List<AllegatoBusta>();
                        foreach (AllegatoBusta allegatoBusta in this._albero.Dati.Allegati)
                        {
                            allegati.Add(allegatoBusta);
                        }
                        foreach (var allegatoBusta in allegati) { this._albero._imbustamento.EliminaAllegato(allegatoBusta); }
                        this._albero._imbustamento.AggiornaListaAllegati(false);

                        // The PCT goes back to the Creato state, and a new history entry is
                        // recorded with the logged-in user's code and the current time.
                        DBUtils.AggiornaStatoPCT(this._albero.Dati.IdPct, StatoPCT.Creato, DateTime.Now, null, false);
                        DBUtils.AggiungiStatoPCT(this._albero.Dati.IdPct, StatoPCT.Creato, DateTime.Now, this._albero.Dati.UtenteLoggato.CodUtente);
                        // The Cassazione subject is cleared with an empty string, and its object
                        // filter is turned off.
                        DatabaseConnector.SetMateriaCassazione("", this._albero.Dati.IdPct);
                        this._albero.Dati.FiltroOggettiCassazioneAttivo = false;

                        this._albero.Dati.TipologiaPignoramento = GuidaAdAlbero.TipoPignoramento.NonPignoramento;

                        // The attachments folder is recreated after the PCT folder was emptied;
                        // CreateDirectory does nothing if it already exists.
                        Directory.CreateDirectory(this._albero._pathCartellaAllegatiPCT);
                        this._albero._imbustamento._chkEscludiNIR.Checked = false;
                        this._albero._imbustamento._chkEscludiProcuraLiti.Checked = false;

                        // The old index may be past the end when the list now shows a different
                        // category, so it is reset only when it is in range.
                        if (this._listDocumento.Items.Count > this._nDocumento)
                        {
                            this._listDocumento.Items[this._nDocumento].ImageIndex = 0;
                        }

                        // A failure to mark the new item is rethrown as an ArgumentException that
                        // carries the category, the document type and the index.
                        try
                        {
                            this._listDocumento.Items[nDocumento].ImageIndex = 1;
                        }
                        catch (Exception ex)
                        {
                            throw new ArgumentException("Errore durante la selezione della tipologia di atto. Categoria: '" + this._albero.documento.categoria.sNome +
                                                        "'\n Tipo atto: '" + this._albero.documento.name + "'\nValore di IndiceDocScelto: " + nDocumento + "\n\nDettaglio errore: " + ex.Message);
                        }

                        this._nDocumento = nDocumento;
                        this._documento = (Documento)this._categoria.documenti[nDocumento];

                        // Unlike the first-choice branch, the XSD structure is always reloaded
                        // here.
                        this._documento.caricaStrutturaXSD();
                        //Sembra un inutile doppione, ma altrimenti sudo le richieste embedded.
                        if (sender != null) { this._documento.svuota(); }

                        // The tree is emptied before being filled with the new document, so no
                        // nodes of the previous type remain.
                        this._albero.svuotaDaFuori();
                        this._albero.Popola(this._documento);

                        // The notification date is cleared and the envelope is marked not valid,
                        // so it has to be built again for the new type.
                        this._albero._editorAtto.SvuotaDataNotifica();
                        this._albero._editorAtto.AggiornaValiditàGestioneAttoPrincipale();
                        this._albero._imbustamento.GestisciAbilitazioneNIR();

                        this._albero.setImbustamentoValido(false);
                    }
                    else
                    {
                        Cursor.Current = Cursors.Default;
                        MessageBox.Show("Si é verificato un errore imprevisto durante lo svuotamento della directory: \n" + Path.GetFullPath(this._albero._pathCartellaPCT), "ATTENZIONE!", MessageBoxButtons.OK);
                    }
                }
            }
            // This runs on every call, including when the user answered No or the folder could not
            // be emptied; it then rewrites the current type.
            this.AggiornaTipologiaDocumentoDB();
        }

        private void AggiornaTipologiaDocumentoDB()
        {
            // Reads the tree's _documento, not this control's _documento.
            Documento doc = this._albero._documento;

            string query = string.Empty;

            List<OleDbParameter> param = new List<OleDbParameter>();

            // For a DepositoComplementare root, TipologiaDocumento is left unchanged; only Tipo
            // and DescrizioneAtto are written.
            if (doc.radice.sNome == "DepositoComplementare")
            {
                // OleDb matches parameters by position, not by name, so the Add calls must follow
                // the order of the placeholders in the query.
                query = "UPDATE PCT SET Tipo = @Tipo, DescrizioneAtto = @DescrizioneAtto WHERE IdPct = @IdPct";

                param.Add(new OleDbParameter("Tipo", Comuni.GetCategoriaAtto(doc.categoria.sNome)));
                param.Add(new OleDbParameter("DescrizioneAtto", doc.sDescrizione));
                param.Add(new OleDbParameter("IdPct", this._albero.Dati.IdPct));

            }
            else
            {
                query = "UPDATE PCT SET Tipo = @Tipo, TipologiaDocumento = @TipologiaDocumento, DescrizioneAtto = @DescrizioneAtto WHERE IdPct = @IdPct";

                param.Add(new OleDbParameter("Tipo", Comuni.GetCategoriaAtto(doc.categoria.sNome)));
                // TipologiaDocumento stores the beautified name of the XSD root element, not the
                // name shown in the list.
                param.Add(new OleDbParameter("TipologiaDocumento", Comuni.beautify(doc.radice.sNome)));
                param.Add(new OleDbParameter("DescrizioneAtto", doc.sDescrizione));
                param.Add(new OleDbParameter("IdPct", this._albero.Dati.IdPct));

            }

            // Runs against the agenda database path held in VariabiliGlobali.
            DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, query, param, null, false);
        }

        //METODI PER EVENTI NON DOCUMENTATI PERCHÉ MOLTO SEMPLICI
        private void _listDocumento_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // The Scegli button is enabled only outside read-only mode and only while a document
            // is selected.
            this._btnDoc.Enabled = !this._albero.Dati.ModalitàSolaLettura && this._listDocumento.SelectedItems.Count > 0;
        }

        private void _listCategoria_ItemSelectionChanged(object sender, ListViewItemSelectionChangedEventArgs e)
        {
            // The same rule for the category Scegli button.
            this._btnCateg.Enabled = !this._albero.Dati.ModalitàSolaLettura && this._listCategoria.SelectedItems.Count > 0;
        }

        private void ImpostaModalitaVisualizzazione()
        {
            // In read-only mode both lists are disabled outright, so no item can be activated by
            // double-click or Enter either.
            this._listCategoria.Enabled = !this._albero.Dati.ModalitàSolaLettura;
            this._listDocumento.Enabled = !this._albero.Dati.ModalitàSolaLettura;
        }
    }
}
