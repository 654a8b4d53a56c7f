/*
 * Shows a modal dialog for one case that lets the user pick files either by browsing the computer
 * or from a tree of the case's certified-email notifications, and returns the choice as a
 * SelezioneEffettuata. ConsentiSceltaFile builds the form. The constructor sets up the labels, the
 * radio buttons and the file dialog, then calls AggiornaAlbero to fill the tree. Each notification
 * becomes a group node holding its attachment files and, when receipts are offered, a receipt
 * sub-group. Confirm and Sfoglia set SceltaEffettuata and close the form. Annulla and "Cerca nei
 * documenti" close it without a result, and the latter raises the shared
 * VariabiliGlobali.CercaInDocumenti flag. Group nodes carry a TipologiaSelezione in DataKey and
 * file nodes carry a FileInfo, and the selection and confirm handlers depend on that split.
 */
using DevComponents.AdvTree;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Utilities
{
    /// <summary>
    /// Modal picker for a case's certified-email files. The result is either files browsed from the
    /// computer or one file picked from the tree, tagged as a generic file or as an
    /// acceptance/delivery receipt.
    /// </summary>
    public class FormSelezioneNotificazioni : Form
    {
        /// <summary>
        /// Kind of file carried by the result. Nessuna is the zero value, so it is what new
        /// TipologiaSelezione() yields. The form itself only ever produces the other two values.
        /// </summary>
        public enum TipologiaSelezione
        {
            Nessuna,
            FileGenerico,
            RicevutaDiAccettazioneOrConsegna
        }

        /// <summary>
        /// The result of the dialog. The type applies to every file in the list.
        /// </summary>
        public class SelezioneEffettuata
        {
            /// <summary>
            /// Both constructors replace this list and the type below, so these initializers only
            /// matter for an instance that skips them.
            /// </summary>
            public List<FileInfo> FileSelezionati = new List<FileInfo>();
            public TipologiaSelezione TipologiaDiSelezione = new TipologiaSelezione();

            public SelezioneEffettuata(List<FileInfo> FileSelezionati, TipologiaSelezione TipologiaDiSelezione)
            {
                this.FileSelezionati = FileSelezionati;
                this.TipologiaDiSelezione = TipologiaDiSelezione;
            }

            /// <summary>
            /// Wraps one file in a one-element list, so callers always read FileSelezionati whether
            /// the choice came from the tree or from browsing.
            /// </summary>
            public SelezioneEffettuata(FileInfo FileSelezionato, TipologiaSelezione TipologiaDiSelezione) :
                this(new List<FileInfo>() { FileSelezionato }, TipologiaDiSelezione)
            { }
        }

        #region Variabili...

        /// <summary>
        /// Only the confirm and Sfoglia handlers assign it. It stays null in every other case and
        /// is what ConsentiSceltaFile returns.
        /// </summary>
        public FormSelezioneNotificazioni.SelezioneEffettuata SceltaEffettuata;
        /// <summary>
        /// Combined with the radio choice in BtnSfoglia_Click to set Ofd.Multiselect. The tree path
        /// never allows more than one file.
        /// </summary>
        bool SelezioneMultiplaConsentita;
        /// <summary>
        /// Built once in the constructor and reused on every Sfoglia click. Multiselect is
        /// recomputed before each showing.
        /// </summary>
        OpenFileDialog Ofd = null;
        /// <summary>
        /// Drives the text of the extension label and decides which files CreaNodoFile lets into
        /// the tree.
        /// </summary>
        List<OpenFileDialogFast.TipoFile> TipiDiFileConsentiti;
        /// <summary>
        /// When false, the radio panel is hidden with RbAltro forced on, and AggiornaAlbero skips
        /// both the receipt folder and the receipt groups.
        /// </summary>
        bool MostraOpzioneRdaOrRdac;

        /// <summary>
        /// Passed to the Utilita path helpers around the file dialog. ConsentiSceltaFile sets it
        /// after construction, so it still holds its default while the constructor runs.
        /// </summary>
        Utilita.SezioneAgenda AreaAgenda;
        long pCodPratica;
        #endregion

        #region Controlli...

        private IContainer components = null;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel PnlDocumenti;
        private Button BtnSfoglia;
        private Panel PnlBottom;
        private Button BtnConfermaSelezione;
        private Label LblDocumentiPratica;
        private Label LblDocumentiComputer;
        private Panel PnlTreeView;
        private Button BtnAnnulla;
        private Label LblFiltroEstensioni;
        /// <summary>
        /// Holds two kinds of nodes. Group nodes carry a TipologiaSelezione in DataKey and file
        /// nodes carry a FileInfo.
        /// </summary>
        private AdvTree Albero;
        private NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private RadioButton RbAltro;
        private RadioButton RbAccettazioneOrRicevuta;
        private Panel panel2;
        private Panel PnlRadioButtons;
        private Button btnCercaInDocumenti;
        #endregion

        /// <summary>
        /// AreaAgenda is assigned after the constructor but before ShowDialog, so it is in place
        /// before Sfoglia can be clicked.
        /// </summary>
        public static SelezioneEffettuata ConsentiSceltaFile(
            long CodPratica, List<OpenFileDialogFast.TipoFile> TipiDiFileConsentiti,
            bool SelezioneMultiplaConsentita, bool MostraOpzioneRdaOrRdac, string TestoTitoloFormSelezione, Utilita.SezioneAgenda AreaAgenda = Utilita.SezioneAgenda.Nessuna)
        {
            FormSelezioneNotificazioni f = new FormSelezioneNotificazioni(CodPratica, TipiDiFileConsentiti, SelezioneMultiplaConsentita, MostraOpzioneRdaOrRdac, TestoTitoloFormSelezione);
            f.AreaAgenda = AreaAgenda;
            // The "Cerca nei documenti" button is hidden only when the title contains that exact
            // phrase. Any other title shows it.
            f.btnCercaInDocumenti.Visible = !TestoTitoloFormSelezione.Contains("Seleziona l'Atto Principale");
            // Blocks until one of the button handlers or the window's own close ends the dialog.
            f.ShowDialog();
            // Stays null when the user cancels, closes the window, cancels the file dialog or
            // presses "Cerca nei documenti". In the last case, callers tell it apart through
            // VariabiliGlobali.CercaInDocumenti.
            return f.SceltaEffettuata;
        }

        /// <summary>
        /// The order here matters. InitializeComponent must run first because every later step
        /// touches designer controls. TipiDiFileConsentiti and MostraOpzioneRdaOrRdac must be
        /// stored before AggiornaAlbero, which reads the first through CreaNodoFile and the second
        /// directly.
        /// </summary>
        private FormSelezioneNotificazioni(long CodPratica, List<OpenFileDialogFast.TipoFile> TipiDiFileConsentiti, bool SelezioneMultiplaConsentita, bool MostraOpzioneRdaOrRdac, string TestoTitoloFormSelezione)
        {
            InitializeComponent();
            // The flag is shared, so it is reset on every opening. Otherwise a previous dialog's
            // "Cerca nei documenti" would still read as true.
            VariabiliGlobali.CercaInDocumenti = false;
            this.pCodPratica = CodPratica;
            this.MostraOpzioneRdaOrRdac = MostraOpzioneRdaOrRdac;
            // Without the receipt option, RbAltro is forced on so Sfoglia always yields
            // FileGenerico.
            if (!this.MostraOpzioneRdaOrRdac)
            {
                // The label is narrowed by 150 px, so the buttons panel, docked left after it,
                // moves left to close the gap left by the hidden radio panel.
                LblDocumentiComputer.Text = "Premere 'Sfoglia' per cercare il file nel computer:";
                // At the designer size this takes the label from 639 to 489 px.
                LblDocumentiComputer.Width = LblDocumentiComputer.Width - 150;
                this.RbAltro.Checked = true;
                this.PnlRadioButtons.Enabled = false;
                this.PnlRadioButtons.Visible = false;
            }
            // The same title string is reused as the file dialog's title below.
            this.Text = TestoTitoloFormSelezione;
            this.SelezioneMultiplaConsentita = SelezioneMultiplaConsentita;
            this.TipiDiFileConsentiti = TipiDiFileConsentiti;
            // TuttiIfile means no extension filter, so the filter label has nothing to list.
            if (this.TipiDiFileConsentiti.Contains(OpenFileDialogFast.TipoFile.TuttiIfile))
            {
                this.LblFiltroEstensioni.Visible = false;
            }
            else
            {
                // Fills the @Estensioni placeholder with the allowed extensions, separated by ",
                // ".
                this.LblFiltroEstensioni.Text = this.LblFiltroEstensioni.Text.Replace("@Estensioni", string.Join(", ", OpenFileDialogFast.GetEstensioniComprese(TipiDiFileConsentiti, true)));
            }

            // The same extension list filters both the file dialog and the tree, so the two paths
            // offer the same file types.
            this.Ofd = OpenFileDialogFast.Create(TipiDiFileConsentiti, false, TestoTitoloFormSelezione, OpenFileDialogFast.GetInitialDirectory_RisorseDelComputer());
            // Confirm reads only SelectedNodes[0], so the tree must not allow more than one
            // selection.
            this.Albero.MultiSelect = false;
            this.Albero.AllowDrop = false; // per problemi con il drag & drop da datagridview e da treeview
            AggiornaAlbero(CodPratica);
        }

        /// <summary>
        /// Rebuilds the tree from scratch. A file node sits either directly under a notification
        /// node, which is tagged FileGenerico, or under a receipt group, which is tagged with the
        /// receipt type. Either way its Parent carries the TipologiaSelezione that Confirm casts.
        /// </summary>
        private void AggiornaAlbero(long CodPratica)
        {
            Albero.Nodes.Clear();
            List<NotificazionePEC> NotifichePEC = NotificazionePEC.GetNotificazioni(CodPratica);
            List<FileInfo> AllFileEmlPEC = new List<FileInfo>();
            // The receipt folder is read only when receipts are offered. Otherwise the list stays
            // empty and the matching loop below does nothing.
            if (MostraOpzioneRdaOrRdac)
            {
                // A missing folder leaves the list empty, so no receipt groups are added for any
                // notification.
                DirectoryInfo Di = new DirectoryInfo(NotificazionePEC.GetPathFolderRicevuteNotificazioni(CodPratica));
                if (Di.Exists)
                {
                    // Every file in the folder is read here. Matching to a notification happens
                    // through the lookup below, and extension filtering happens in CreaNodoFile.
                    AllFileEmlPEC = Di.EnumerateFiles().ToList();
                }
            }

            foreach (NotificazionePEC NotificaPEC in NotifichePEC)
            {
                List<FileInfo> FileEmlNotificazioni = new List<FileInfo>();
                // This is the group node's display text: the creation date in dd/MM/yyyy format,
                // the description and the formatted state.
                string TooltipNotificazioneEmail = NotificaPEC.DataCreazione.ToString("dd/MM/yyyy") + " - Descrizione: " + NotificaPEC.Descrizione + "    (Stato: " + NotificazionePEC.FormattaStato(NotificaPEC) + ")";

                Node NodoNotificazioneEmail = TreeAdv.CreaNodo(TooltipNotificazioneEmail, Utilities.Properties.Resources.Folder_32);
                // A group node's DataKey holds the selection type for its direct file children.
                // Confirm reads it through Parent.
                NodoNotificazioneEmail.DataKey = TipologiaSelezione.FileGenerico;
                // Attachments hang directly under the notification node, so selecting one yields
                // FileGenerico.
                AggiungiNodiFileDentroLaCartella(NodoNotificazioneEmail, NotificaPEC.CartellaAllegati);

                foreach (FileInfo file in AllFileEmlPEC)
                {
                    // This runs one lookup per receipt file per notification. With 5 notifications
                    // and 20 files, that is 100 lookups.
                    DataTable dtFile = Utilita.GetNotificazioniEmail(NotificaPEC.ID, file.ToString());
                    // A receipt belongs to this notification when the lookup by notification ID
                    // and the file's string form returns any row. A file that matches two
                    // notifications appears under both.
                    if (dtFile.Rows.Count > 0)
                    {
                        FileEmlNotificazioni.Add(file);
                    }
                }

                if (MostraOpzioneRdaOrRdac)
                {
                    Node NodoRdaRdAEmailNotificazione = TreeAdv.CreaNodo("Ricevute di accettazione/consegna", Utilities.Properties.Resources.Email_24);
                    NodoRdaRdAEmailNotificazione.DataKey = TipologiaSelezione.RicevutaDiAccettazioneOrConsegna;
                    // These files still pass through CreaNodoFile, so receipts with a disallowed
                    // extension drop out and the group can end up empty.
                    AggiungiNodiEmlNotificazioni(NodoRdaRdAEmailNotificazione, FileEmlNotificazioni, NotificaPEC.ID);
                    // The receipt group is shown only when it has at least one file.
                    if (NodoRdaRdAEmailNotificazione.Nodes.Count > 0)
                    {
                        NodoNotificazioneEmail.Nodes.Add(NodoRdaRdAEmailNotificazione);
                    }
                }

                // A notification with no eligible attachments or receipts is left out of the tree
                // entirely.
                if (NodoNotificazioneEmail.Nodes.Count > 0)
                {
                    // Only a notification that ends up with children is added, and it is expanded
                    // so its files show without a click.
                    Albero.Nodes.Add(NodoNotificazioneEmail);
                    NodoNotificazioneEmail.Expanded = true;
                }
            }
        }

        /// <summary>
        /// Adds one child for each top-level file in Folder that passes CreaNodoFile. Subfolders
        /// are not searched, and a missing folder adds nothing.
        /// </summary>
        private void AggiungiNodiFileDentroLaCartella(Node NodoPadre, string Folder)
        {
            DirectoryInfo Di = new DirectoryInfo(Folder);
            if (Di.Exists)
            {
                foreach (FileInfo file in Di.EnumerateFiles())
                {
                    Node NodoFile = CreaNodoFile(file);
                    if (NodoFile != null)
                    {
                        NodoPadre.Nodes.Add(NodoFile);
                    }
                }
            }
        }

        /// <summary>
        /// Adds each listed file that passes CreaNodoFile, in list order.
        /// </summary>
        private void AggiungiNodiEmlNotificazioni(Node NodoPadre, List<FileInfo> FileEml, long IdNotificazione)
        {
            foreach (FileInfo file in FileEml)
            {
                Node NodoFile = CreaNodoFile(file);
                if (NodoFile != null)
                {
                    NodoPadre.Nodes.Add(NodoFile);
                }
            }
        }

        /// <summary>
        /// Returns null when the file no longer exists on disk or its extension is not allowed.
        /// Callers skip null nodes.
        /// </summary>
        private Node CreaNodoFile(FileInfo fileee)
        {
            // A file can disappear between enumeration and this check. FileInfo.Extension includes
            // the leading dot, for example ".pdf".
            if (File.Exists(fileee.FullName) && OpenFileDialogFast.IsEstensioneConsentita(TipiDiFileConsentiti, fileee.Extension))
            {
                Image ImgFile = Utilita.GetIconaSmallByExtension(fileee.Extension);
                Node NodoFile = TreeAdv.CreaNodo(fileee.Name, ImgFile);
                // Holding a FileInfo in DataKey is what makes the node selectable, confirmable and
                // openable by double-click.
                NodoFile.DataKey = fileee;
                NodoFile.TooltipSet(fileee.Name);
                return NodoFile;
            }
            else
            {
                return null;
            }
        }

        private void BtnConfermaSelezione_Click(object sender, EventArgs e)
        {
            // The count is zero whenever no file node is selected, because group nodes are refused
            // in BeforeNodeSelect.
            if (Albero.SelectedNodes.Count == 0)
            {
                MessageBox.Show("Nessun file selezionato", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            Node NodoSelezionato = Albero.SelectedNodes[0];
            // BeforeNodeSelect lets only file nodes be selected, so this node holds a FileInfo.
            // Its parent is a group node whose DataKey is a TipologiaSelezione. The tree path
            // always yields exactly one file.
            SceltaEffettuata = new SelezioneEffettuata(NodoSelezionato.DataKey as FileInfo, (TipologiaSelezione)NodoSelezionato.Parent.DataKey);

            this.Close();
        }

        private void BtnSfoglia_Click(object sender, EventArgs e)
        {
            // The starting path is set for AreaAgenda before showing. UpdatePercorsoSfoglia runs
            // only after OK.
            Utilita.SetPercorsoSfoglia(Ofd, AreaAgenda);

            // When neither radio is checked, the condition is false and the type falls back to
            // FileGenerico.
            TipologiaSelezione TipoSelezione = (this.RbAccettazioneOrRicevuta.Checked ? TipologiaSelezione.RicevutaDiAccettazioneOrConsegna : TipologiaSelezione.FileGenerico);
            // Receipts are always chosen one at a time. Multiple selection is offered only for
            // generic files when the caller allows it.
            Ofd.Multiselect = (SelezioneMultiplaConsentita && TipoSelezione == TipologiaSelezione.FileGenerico);

            if (Ofd.ShowDialog() == DialogResult.OK)
            {
                Utilita.UpdatePercorsoSfoglia(Ofd, AreaAgenda);
                // The result type comes from the radio read before the dialog opened.
                SceltaEffettuata = new SelezioneEffettuata(Utilita.GetFileInfos(Ofd), TipoSelezione);
            }
            // The form closes even when the file dialog is cancelled. In that case no result is
            // set.
            this.Close();
        }

        private void btnCercaInDocumenti_Click(object sender, EventArgs e)
        {
            // The flag is set before Close so it is readable as soon as ShowDialog returns in
            // ConsentiSceltaFile.
            VariabiliGlobali.CercaInDocumenti = true;
            this.Close();
        }

        private void BtnAnnulla_Click(object sender, EventArgs e)
        {
            // Closing without setting SceltaEffettuata makes ConsentiSceltaFile return null.
            this.Close();
        }

        /// <summary>
        /// Both radios have AutoCheck off, so WinForms does not uncheck the other one. It has to be
        /// cleared here by hand.
        /// </summary>
        private void RbOpzioniFile_CheckedChanged(object sender, EventArgs e)
        {
            // Unchecking the other radio raises this event again with Checked false. This test
            // ignores that event, so the handler does not recurse.
            if ((sender as RadioButton).Checked)
            {
                BtnSfoglia.Enabled = true;
                RadioButton radio = sender as RadioButton;
                // Radios are matched by Name because this one handler is attached to both.
                if (radio.Name == this.RbAccettazioneOrRicevuta.Name)
                {
                    this.RbAltro.Checked = false;
                }
                else if (radio.Name == this.RbAltro.Name)
                {
                    this.RbAccettazioneOrRicevuta.Checked = false;
                }
            }
        }

        /// <summary>
        /// Group and notification nodes carry a TipologiaSelezione rather than a FileInfo, so they
        /// cannot be selected.
        /// </summary>
        private void Albero_BeforeNodeSelect(object sender, AdvTreeNodeCancelEventArgs e)
        {
            if (!(e.Node.DataKey is FileInfo))
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// With AutoCheck off, a click does not check the radio by itself. Clicking an already
        /// checked radio leaves it checked, so the choice can be changed but never cleared.
        /// </summary>
        private void RbAccettazioneOrRicevuta_MouseClick(object sender, MouseEventArgs e)
        {
            // Despite its name, this handler is attached to the MouseClick of both radios.
            RadioButton radio = sender as RadioButton;
            if (!radio.Checked)
            {
                radio.Checked = true;
            }
        }

        /// <summary>
        /// Double-click only opens the file for viewing. It does not confirm the selection.
        /// </summary>
        private void Albero_NodeDoubleClick(object sender, TreeNodeMouseEventArgs e)
        {
            if (e.Node != null && e.Node.DataKey != null && e.Node.DataKey is FileInfo)
            {
                var FileDaAprire = e.Node.DataKey as FileInfo;
                // The file is checked again because it may have been removed after the tree was
                // built.
                if (File.Exists(FileDaAprire.FullName))
                {
                    Utilita.ApriFile(FileDaAprire.FullName, true, false, VarUtilities.LogType.Generico);
                }
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Builds a three-row table: an 87 px header, the tree filling the middle, and a 54 px
        /// button bar. In the header's top strip, the last control added docks first, so the label
        /// sits at x=0, the radios at 639 and the buttons at 1016. The tree's AllowDrop set here is
        /// turned off by the constructor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Panel PnlComputer;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSelezioneNotificazioni));
            this.panel2 = new System.Windows.Forms.Panel();
            this.btnCercaInDocumenti = new System.Windows.Forms.Button();
            this.BtnSfoglia = new System.Windows.Forms.Button();
            this.PnlRadioButtons = new System.Windows.Forms.Panel();
            this.RbAccettazioneOrRicevuta = new System.Windows.Forms.RadioButton();
            this.RbAltro = new System.Windows.Forms.RadioButton();
            this.LblDocumentiComputer = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.PnlDocumenti = new System.Windows.Forms.Panel();
            this.LblFiltroEstensioni = new System.Windows.Forms.Label();
            this.LblDocumentiPratica = new System.Windows.Forms.Label();
            this.PnlBottom = new System.Windows.Forms.Panel();
            this.BtnAnnulla = new System.Windows.Forms.Button();
            this.BtnConfermaSelezione = new System.Windows.Forms.Button();
            this.PnlTreeView = new System.Windows.Forms.Panel();
            this.Albero = new DevComponents.AdvTree.AdvTree();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            PnlComputer = new System.Windows.Forms.Panel();
            PnlComputer.SuspendLayout();
            this.panel2.SuspendLayout();
            this.PnlRadioButtons.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.PnlDocumenti.SuspendLayout();
            this.PnlBottom.SuspendLayout();
            this.PnlTreeView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Albero)).BeginInit();
            this.SuspendLayout();
            // 
            // PnlComputer
            // 
            PnlComputer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            PnlComputer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            PnlComputer.Controls.Add(this.panel2);
            PnlComputer.Controls.Add(this.PnlRadioButtons);
            PnlComputer.Controls.Add(this.LblDocumentiComputer);
            PnlComputer.Dock = System.Windows.Forms.DockStyle.Top;
            PnlComputer.Location = new System.Drawing.Point(0, 0);
            PnlComputer.Margin = new System.Windows.Forms.Padding(0);
            PnlComputer.Name = "PnlComputer";
            PnlComputer.Size = new System.Drawing.Size(1312, 41);
            PnlComputer.TabIndex = 265;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.btnCercaInDocumenti);
            this.panel2.Controls.Add(this.BtnSfoglia);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Left;
            this.panel2.Location = new System.Drawing.Point(1016, 0);
            this.panel2.Margin = new System.Windows.Forms.Padding(4);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(282, 39);
            this.panel2.TabIndex = 252;
            // 
            // btnCercaInDocumenti
            // 
            this.btnCercaInDocumenti.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnCercaInDocumenti.Font = new System.Drawing.Font("Microsoft Sans Serif", 7.9F);
            this.btnCercaInDocumenti.Image = ((System.Drawing.Image)(resources.GetObject("btnCercaInDocumenti.Image")));
            this.btnCercaInDocumenti.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCercaInDocumenti.Location = new System.Drawing.Point(107, 3);
            this.btnCercaInDocumenti.Margin = new System.Windows.Forms.Padding(4);
            this.btnCercaInDocumenti.Name = "btnCercaInDocumenti";
            this.btnCercaInDocumenti.Size = new System.Drawing.Size(175, 34);
            this.btnCercaInDocumenti.TabIndex = 247;
            this.btnCercaInDocumenti.Text = "Cerca nei documenti";
            this.btnCercaInDocumenti.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCercaInDocumenti.UseVisualStyleBackColor = true;
            this.btnCercaInDocumenti.Click += new System.EventHandler(this.btnCercaInDocumenti_Click);
            // 
            // BtnSfoglia
            // 
            this.BtnSfoglia.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnSfoglia.Image = ((System.Drawing.Image)(resources.GetObject("BtnSfoglia.Image")));
            this.BtnSfoglia.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnSfoglia.Location = new System.Drawing.Point(4, 3);
            this.BtnSfoglia.Margin = new System.Windows.Forms.Padding(4);
            this.BtnSfoglia.Name = "BtnSfoglia";
            this.BtnSfoglia.Size = new System.Drawing.Size(100, 34);
            this.BtnSfoglia.TabIndex = 246;
            this.BtnSfoglia.Text = "Sfoglia";
            this.BtnSfoglia.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnSfoglia.UseVisualStyleBackColor = true;
            this.BtnSfoglia.Click += new System.EventHandler(this.BtnSfoglia_Click);
            // 
            // PnlRadioButtons
            // 
            this.PnlRadioButtons.Controls.Add(this.RbAccettazioneOrRicevuta);
            this.PnlRadioButtons.Controls.Add(this.RbAltro);
            this.PnlRadioButtons.Dock = System.Windows.Forms.DockStyle.Left;
            this.PnlRadioButtons.Enabled = true;
            this.PnlRadioButtons.Location = new System.Drawing.Point(639, 0);
            this.PnlRadioButtons.Margin = new System.Windows.Forms.Padding(4);
            this.PnlRadioButtons.Name = "PnlRadioButtons";
            this.PnlRadioButtons.Size = new System.Drawing.Size(377, 39);
            this.PnlRadioButtons.TabIndex = 251;
            this.PnlRadioButtons.Visible = true;
            // 
            // RbAccettazioneOrRicevuta
            // 
            this.RbAccettazioneOrRicevuta.AutoCheck = false;
            this.RbAccettazioneOrRicevuta.AutoSize = true;
            this.RbAccettazioneOrRicevuta.Location = new System.Drawing.Point(11, 10);
            this.RbAccettazioneOrRicevuta.Margin = new System.Windows.Forms.Padding(4);
            this.RbAccettazioneOrRicevuta.Name = "RbAccettazioneOrRicevuta";
            this.RbAccettazioneOrRicevuta.Size = new System.Drawing.Size(249, 21);
            this.RbAccettazioneOrRicevuta.TabIndex = 249;
            this.RbAccettazioneOrRicevuta.TabStop = true;
            this.RbAccettazioneOrRicevuta.Text = "Ricevuta di accettazione/consegna";
            this.RbAccettazioneOrRicevuta.UseVisualStyleBackColor = true;
            this.RbAccettazioneOrRicevuta.CheckedChanged += new System.EventHandler(this.RbOpzioniFile_CheckedChanged);
            this.RbAccettazioneOrRicevuta.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RbAccettazioneOrRicevuta_MouseClick);
            // 
            // RbAltro
            // 
            this.RbAltro.AutoCheck = false;
            this.RbAltro.AutoSize = true;
            this.RbAltro.Location = new System.Drawing.Point(291, 10);
            this.RbAltro.Margin = new System.Windows.Forms.Padding(4);
            this.RbAltro.Name = "RbAltro";
            this.RbAltro.Size = new System.Drawing.Size(58, 21);
            this.RbAltro.TabIndex = 250;
            this.RbAltro.TabStop = true;
            this.RbAltro.Text = "Altro";
            this.RbAltro.UseVisualStyleBackColor = true;
            this.RbAltro.CheckedChanged += new System.EventHandler(this.RbOpzioniFile_CheckedChanged);
            this.RbAltro.MouseClick += new System.Windows.Forms.MouseEventHandler(this.RbAccettazioneOrRicevuta_MouseClick);
            // 
            // LblDocumentiComputer
            // 
            this.LblDocumentiComputer.BackColor = System.Drawing.Color.Transparent;
            this.LblDocumentiComputer.Dock = System.Windows.Forms.DockStyle.Left;
            this.LblDocumentiComputer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblDocumentiComputer.ForeColor = System.Drawing.Color.Red;
            this.LblDocumentiComputer.Location = new System.Drawing.Point(0, 0);
            this.LblDocumentiComputer.Margin = new System.Windows.Forms.Padding(0);
            this.LblDocumentiComputer.Name = "LblDocumentiComputer";
            this.LblDocumentiComputer.Size = new System.Drawing.Size(639, 39);
            this.LblDocumentiComputer.TabIndex = 248;
            this.LblDocumentiComputer.Text = "Premere 'Sfoglia' per cercare il file nel computer:";
            this.LblDocumentiComputer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.PnlDocumenti, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.PnlBottom, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.PnlTreeView, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Margin = new System.Windows.Forms.Padding(4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 87F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 54F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(1312, 446);
            this.tableLayoutPanel1.TabIndex = 247;
            // 
            // PnlDocumenti
            // 
            this.PnlDocumenti.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.PnlDocumenti.Controls.Add(this.LblFiltroEstensioni);
            this.PnlDocumenti.Controls.Add(this.LblDocumentiPratica);
            this.PnlDocumenti.Controls.Add(PnlComputer);
            this.PnlDocumenti.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlDocumenti.Location = new System.Drawing.Point(0, 0);
            this.PnlDocumenti.Margin = new System.Windows.Forms.Padding(0);
            this.PnlDocumenti.Name = "PnlDocumenti";
            this.PnlDocumenti.Size = new System.Drawing.Size(1312, 87);
            this.PnlDocumenti.TabIndex = 0;
            // 
            // LblFiltroEstensioni
            // 
            this.LblFiltroEstensioni.Dock = System.Windows.Forms.DockStyle.Right;
            this.LblFiltroEstensioni.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblFiltroEstensioni.ForeColor = System.Drawing.Color.Red;
            this.LblFiltroEstensioni.Location = new System.Drawing.Point(839, 41);
            this.LblFiltroEstensioni.Margin = new System.Windows.Forms.Padding(4);
            this.LblFiltroEstensioni.Name = "LblFiltroEstensioni";
            this.LblFiltroEstensioni.Padding = new System.Windows.Forms.Padding(4);
            this.LblFiltroEstensioni.Size = new System.Drawing.Size(473, 46);
            this.LblFiltroEstensioni.TabIndex = 268;
            this.LblFiltroEstensioni.Text = "*N.B.: sono mostrati solo i file con le seguenti estensioni: \r\n@Estensioni";
            this.LblFiltroEstensioni.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // LblDocumentiPratica
            // 
            this.LblDocumentiPratica.BackColor = System.Drawing.Color.Transparent;
            this.LblDocumentiPratica.Dock = System.Windows.Forms.DockStyle.Left;
            this.LblDocumentiPratica.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblDocumentiPratica.ForeColor = System.Drawing.Color.Red;
            this.LblDocumentiPratica.Location = new System.Drawing.Point(0, 41);
            this.LblDocumentiPratica.Margin = new System.Windows.Forms.Padding(0);
            this.LblDocumentiPratica.Name = "LblDocumentiPratica";
            this.LblDocumentiPratica.Size = new System.Drawing.Size(727, 46);
            this.LblDocumentiPratica.TabIndex = 266;
            this.LblDocumentiPratica.Text = "Oppure selezionare un file dall'elenco notificazioni della pratica:";
            this.LblDocumentiPratica.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PnlBottom
            // 
            this.PnlBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.PnlBottom.Controls.Add(this.BtnAnnulla);
            this.PnlBottom.Controls.Add(this.BtnConfermaSelezione);
            this.PnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBottom.Location = new System.Drawing.Point(0, 392);
            this.PnlBottom.Margin = new System.Windows.Forms.Padding(0);
            this.PnlBottom.Name = "PnlBottom";
            this.PnlBottom.Size = new System.Drawing.Size(1312, 54);
            this.PnlBottom.TabIndex = 246;
            // 
            // BtnAnnulla
            // 
            this.BtnAnnulla.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.BtnAnnulla.Image = ((System.Drawing.Image)(resources.GetObject("BtnAnnulla.Image")));
            this.BtnAnnulla.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnAnnulla.Location = new System.Drawing.Point(431, 12);
            this.BtnAnnulla.Margin = new System.Windows.Forms.Padding(4);
            this.BtnAnnulla.Name = "BtnAnnulla";
            this.BtnAnnulla.Size = new System.Drawing.Size(115, 30);
            this.BtnAnnulla.TabIndex = 12;
            this.BtnAnnulla.Text = "Annulla";
            this.BtnAnnulla.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnAnnulla.UseVisualStyleBackColor = true;
            this.BtnAnnulla.Click += new System.EventHandler(this.BtnAnnulla_Click);
            // 
            // BtnConfermaSelezione
            // 
            this.BtnConfermaSelezione.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.BtnConfermaSelezione.Image = ((System.Drawing.Image)(resources.GetObject("BtnConfermaSelezione.Image")));
            this.BtnConfermaSelezione.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnConfermaSelezione.Location = new System.Drawing.Point(552, 5);
            this.BtnConfermaSelezione.Margin = new System.Windows.Forms.Padding(4);
            this.BtnConfermaSelezione.Name = "BtnConfermaSelezione";
            this.BtnConfermaSelezione.Size = new System.Drawing.Size(215, 44);
            this.BtnConfermaSelezione.TabIndex = 11;
            this.BtnConfermaSelezione.Text = "Conferma selezione";
            this.BtnConfermaSelezione.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnConfermaSelezione.UseVisualStyleBackColor = true;
            this.BtnConfermaSelezione.Click += new System.EventHandler(this.BtnConfermaSelezione_Click);
            // 
            // PnlTreeView
            // 
            this.PnlTreeView.Controls.Add(this.Albero);
            this.PnlTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlTreeView.Location = new System.Drawing.Point(0, 87);
            this.PnlTreeView.Margin = new System.Windows.Forms.Padding(0);
            this.PnlTreeView.Name = "PnlTreeView";
            this.PnlTreeView.Size = new System.Drawing.Size(1312, 305);
            this.PnlTreeView.TabIndex = 247;
            // 
            // Albero
            // 
            this.Albero.AllowDrop = true;
            this.Albero.BackColor = System.Drawing.SystemColors.Window;
            this.Albero.BackgroundStyle.Class = "TreeBorderKey";
            this.Albero.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.Albero.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Albero.ExpandButtonType = DevComponents.AdvTree.eExpandButtonType.Ellipse;
            this.Albero.ExpandWidth = 14;
            this.Albero.GridColumnLines = false;
            this.Albero.HotTracking = true;
            this.Albero.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.Albero.Location = new System.Drawing.Point(0, 0);
            this.Albero.Margin = new System.Windows.Forms.Padding(4);
            this.Albero.Name = "Albero";
            this.Albero.NodesConnector = this.nodeConnector1;
            this.Albero.NodeStyle = this.elementStyle1;
            this.Albero.PathSeparator = ";";
            this.Albero.Size = new System.Drawing.Size(1312, 305);
            this.Albero.Styles.Add(this.elementStyle1);
            this.Albero.TabIndex = 1;
            this.Albero.BeforeNodeSelect += new DevComponents.AdvTree.AdvTreeNodeCancelEventHandler(this.Albero_BeforeNodeSelect);
            this.Albero.NodeDoubleClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.Albero_NodeDoubleClick);
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            // 
            // elementStyle1
            // 
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // FormSelezioneNotificazioni
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 16F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1312, 446);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(1327, 481);
            this.Name = "FormSelezioneNotificazioni";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Seleziona i file";
            PnlComputer.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            this.PnlRadioButtons.ResumeLayout(false);
            this.PnlRadioButtons.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.PnlDocumenti.ResumeLayout(false);
            this.PnlBottom.ResumeLayout(false);
            this.PnlTreeView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Albero)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
