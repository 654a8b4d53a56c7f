/*
 * Shows a modal dialog that returns file paths chosen either from the computer, through a reusable
 * file dialog, or from the documents stored for one case, listed in a tree. The constructor sets
 * up the extension notice, the file dialog and the first tree load. The static helpers then
 * activate a section, show the form and hand back its result fields. A section change re-reads the
 * case documents from the DB into DocumentiPratica. Radio-button and checkbox changes only
 * re-filter that cached list and rebuild the tree. Both confirm paths fill FileSelezionati and
 * DescrizioniAllegatiSelezionati together, index by index.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using DevComponents.AdvTree;

namespace Utilities
{
    public class FormSelezioneDocumenti : Form
    {
        #region "Dichiarazione delle variabili"

        /// <summary>
        /// Built once in the constructor and reused by every Sfoglia click, so its filter,
        /// selection mode and title stay as the constructor set them.
        /// </summary>
        private OpenFileDialog Ofd;

        /// <summary>Contiene i documenti presi dal DB</summary>
        private List<DocumentoPratica> DocumentiPratica = null;

        /// <summary>Contiene i tipi di file consentiti. Settato dal Constructor.</summary>
        private List<OpenFileDialogFast.TipoFile> TipiDiFileConsentiti = null;

        /// <summary>Contiene l'elenco di tutte le estensioni accettabili, prese dalla proprietà .TipiDiFileConsentiti. Settato dal Constructor.</summary>
        private List<string> EstensioniAccettate = null;

        /// <summary>
        /// The static helpers always overwrite this with their own parameter, which defaults to
        /// Nessuna, so this initial value only matters when the form is built directly with the
        /// constructor.
        /// </summary>
        private Utilita.SezioneAgenda AreaAgenda = Utilita.SezioneAgenda.Pratiche;

        /// <summary>
        /// AttivaSezioneDocumenti paints the chosen section's button with this colour and the other
        /// button with the disabled one.
        /// </summary>
        private readonly Color ColoreSezioneDocumentiAttiva = Color.Yellow;
        private readonly Color ColoreSezioneDocumentiDisattivata = Color.White;
        /// <summary>
        /// Starts as an empty array, not null, so callers get zero files when the user cancels.
        /// </summary>
        public string[] FileSelezionati = new string[0];
        /// <summary>
        /// Holds one description per path in FileSelezionati. From the tree it is the document's
        /// Descrizione, and from the file dialog it is derived from the file path.
        /// </summary>
        public List<string> DescrizioniAllegatiSelezionati = new List<string>();

        /// <summary>
        /// Every DB read in AggiornaAlberoDocumenti uses this value, so it must be set before the
        /// first load, as the constructor does.
        /// </summary>
        private long CodPratica = -1;
        /// <summary>
        /// Stays false until a section button is clicked, and is never reset afterwards.
        /// </summary>
        private bool DocumentiPraticaGiàCaricatiAlmenoUnaVolta = false;

        /// <summary>
        /// Tells GetElencoFiltrato which part of the cached documents to return: ordinary
        /// documents, or only portal attachments.
        /// </summary>
        private enum TipoFiltroDocumentiPw
        {
            NonAllegatiPw,
            SoloAllegatiPw
        }

        #endregion

        /// <summary>
        /// Returns only the paths. Callers that also need the descriptions use
        /// ShowDialogSceltaDocumenti and read DescrizioniAllegatiSelezionati from the returned
        /// form.
        /// </summary>
        public static string[] ConsentiSceltaDocumenti(long CodPratica, List<OpenFileDialogFast.TipoFile> TipiDiFileConsentiti, bool SelezioneMultipla, string TestoTitoloFormSelezione, string CartellaDiPartenzaOfd, Utilita.SezioneAgenda AreaAgenda = Utilita.SezioneAgenda.Nessuna)
        {
            FormSelezioneDocumenti f = FormSelezioneDocumenti.ShowDialogSceltaDocumenti(CodPratica, TipiDiFileConsentiti, SelezioneMultipla, TestoTitoloFormSelezione, CartellaDiPartenzaOfd, AreaAgenda);
            // Returns zero files if the dialog closed without a choice.
            return f.FileSelezionati;
        }

        /// <summary>
        /// Returns the form after it has closed, so both result fields can still be read from it.
        /// </summary>
        public static FormSelezioneDocumenti ShowDialogSceltaDocumenti(long CodPratica, List<OpenFileDialogFast.TipoFile> TipiDiFileConsentiti, bool SelezioneMultipla, string TestoTitoloFormSelezione, string CartellaDiPartenzaOfd, Utilita.SezioneAgenda AreaAgenda = Utilita.SezioneAgenda.Nessuna)
        {
            FormSelezioneDocumenti f = new FormSelezioneDocumenti(CodPratica, TipiDiFileConsentiti, SelezioneMultipla, TestoTitoloFormSelezione, CartellaDiPartenzaOfd);
            // AreaAgenda must be set before ShowDialog, because the Sfoglia button reads it to
            // choose the folder.
            f.AreaAgenda = AreaAgenda;
            // The flag is still false here, so this reload repeats the empty-section fallback
            // instead of forcing the default section, and the DB is queried again.
            f.AttivaSezioneDocumenti(DocumentoPratica.GetSezioneDocumentiDefault());
            // Blocks until one of the buttons calls Close.
            f.ShowDialog();
            return f;
        }

        public FormSelezioneDocumenti(long CodPratica, List<OpenFileDialogFast.TipoFile> TipiDiFileConsentiti, bool SelezioneMultipla, string TestoTitoloFormSelezione, string CartellaDiPartenza)
        {
            // Must run first, because the lines below edit labels and the tree that it creates.
            InitializeComponent();
            Text = TestoTitoloFormSelezione;
            this.CodPratica = CodPratica;
            this.DescrizioniAllegatiSelezionati = new List<string>();

            this.TipiDiFileConsentiti = TipiDiFileConsentiti;
            // In the code shown, this list is used only to build the notice text. The tree
            // filtering in GetElencoFiltrato relies on TipiDiFileConsentiti instead.
            this.EstensioniAccettate = OpenFileDialogFast.GetEstensioniComprese(TipiDiFileConsentiti, true);
            // With all extensions accepted the notice is hidden. Otherwise the placeholder becomes
            // a comma-separated list, e.g. extensions A and B give "A, B".
            if (OpenFileDialogFast.TutteLeEstensioniAccettate(this.TipiDiFileConsentiti))
                LblFiltroEstensioni.Visible = false;
            else
                LblFiltroEstensioni.Text = LblFiltroEstensioni.Text.Replace("@Estensioni", String.Join(", ", this.EstensioniAccettate));

            // The file dialog gets the same allowed types, selection mode and title as the form,
            // so both ways of choosing accept the same files.
            this.Ofd = OpenFileDialogFast.Create(this.TipiDiFileConsentiti, SelezioneMultipla, TestoTitoloFormSelezione, CartellaDiPartenza);
            // Matches the file dialog, so tree selection also allows several nodes only when
            // multiple selection was requested.
            this.AlberoDocumenti.MultiSelect = SelezioneMultipla;
            // These placeholders pick the singular or plural wording, e.g. "@i/il" becomes "i" for
            // multiple selection and "il" otherwise.
            this.LblDocumentiComputer.Text = this.LblDocumentiComputer.Text.Replace("@i/il", SelezioneMultipla ? "i" : "il");
            this.LblDocumentiPratica.Text = this.LblDocumentiPratica.Text.Replace("@un/i", SelezioneMultipla ? "i" : "un");

            //La seguente riga serve perché sennò l'albero documenti riceve il focus quando viene aperto il form e seleziona di conseguenza il primo documento.
            this.AlberoDocumenti.AllowDrop = false;
            // First load from the DB, with the section flag still false, so the default section is
            // tried first and the other one is the fallback.
            this.AggiornaAlberoDocumenti(true);
        }

        /// <summary>
        /// With true, re-reads DocumentiPratica for CodPratica from the DB before rebuilding. With
        /// false, it only re-filters the list already in memory. For example, toggling
        /// ChkMostraAllegati redraws the tree without a new query.
        /// </summary>
        private void AggiornaAlberoDocumenti(bool RileggiDocumentiFromDB)
        {
            if (RileggiDocumentiFromDB)
            {
                if (DocumentiPraticaGiàCaricatiAlmenoUnaVolta)
                {
                    // The active section is read back from the button colour, since nothing else
                    // records it. Changing either colour constant, or giving both buttons the same
                    // one, would silently change which section is reloaded.
                    DocumentoAgenda.Sezione SezioneAttiva = this.BtnDocumentiPersonali.BackColor == this.ColoreSezioneDocumentiAttiva ? DocumentoAgenda.Sezione.Personali : DocumentoAgenda.Sezione.ProvenientiDalPolisweb;
                    // Newest documents first.
                    this.DocumentiPratica = DocumentoPratica.GetDocumentiPratica(this.CodPratica, SezioneAttiva).OrderByDescending(doc => doc.Data).ToList();
                }
                else //Controlliamo nelle sezioni
                {
                    // Until the user picks a section, every reload starts from the default section
                    // and falls back to the other one when the default holds no documents.
                    DocumentoAgenda.Sezione SezioneDaAttivare = DocumentoPratica.GetSezioneDocumentiDefault();
                    // Example: if the default is Personali and it has no documents, the next lines
                    // load ProvenientiDalPolisweb and highlight that button. If both sections are
                    // empty, the list stays empty and the Polisweb button is the one shown active.
                    this.DocumentiPratica = DocumentoPratica.GetDocumentiPratica(this.CodPratica, SezioneDaAttivare).OrderByDescending(doc => doc.Data).ToList();
                    if (this.DocumentiPratica.Count == 0) //Se la sezione attiva e vuota, attiviamo l'altra sezione.
                    {
                        if (SezioneDaAttivare == DocumentoAgenda.Sezione.Personali)
                            SezioneDaAttivare = DocumentoAgenda.Sezione.ProvenientiDalPolisweb;
                        else
                            SezioneDaAttivare = DocumentoAgenda.Sezione.Personali;
                        this.DocumentiPratica = DocumentoPratica.GetDocumentiPratica(this.CodPratica, SezioneDaAttivare).OrderByDescending(doc => doc.Data).ToList();
                    }

                    // Passing false matters: with true this would call back into a reload from the
                    // DB while the flag is still false, and so recurse without end.
                    AttivaSezioneDocumenti(SezioneDaAttivare, false);
                }
            }

            DocumentoAgenda.FiltroDocumenti FiltroDocumenti = GetFiltroDocumenti();

            // Clearing first keeps a filter change from appending nodes to the previous ones.
            this.AlberoDocumenti.Nodes.Clear();

            // Ordinary documents and portal attachments are passed as separate lists, so the tree
            // can show or hide the attachments according to ChkMostraAllegati.
            List<DocumentoAgenda> ElencoDocumenti = DocumentoAgenda.Converti(GetElencoFiltrato(TipoFiltroDocumentiPw.NonAllegatiPw));
            // Attachments stay as DocumentoPratica and are not converted, unlike the ordinary
            // documents on the line above.
            List<DocumentoPratica> ElencoAllegati = GetElencoFiltrato(TipoFiltroDocumentiPw.SoloAllegatiPw);
            // The order matches the designer columns: Data, Descrizione, NomeFile,
            // DuplicatoInformatico.
            List<DocumentoAgenda.AlberoDocumenti_TipoColonna> ElencoColonne = new List<DocumentoAgenda.AlberoDocumenti_TipoColonna>(4) { 
                        DocumentoAgenda.AlberoDocumenti_TipoColonna.Data, 
                        DocumentoAgenda.AlberoDocumenti_TipoColonna.Descrizione, 
                        DocumentoAgenda.AlberoDocumenti_TipoColonna.NomeFile, 
                        DocumentoAgenda.AlberoDocumenti_TipoColonna.DuplicatoInformatico 
                    };
            // BtnConfermaSelezione_Click reads each selected node's DataKey back as a
            // DocumentoPratica, so the nodes built here must carry that object.
            DocumentoAgenda.CaricaAlberoDocumenti(this.AlberoDocumenti, ElencoDocumenti, ElencoAllegati, this.ChkMostraAllegati.Checked, ElencoColonne, false);
        }

        /// <summary>
        /// Passes the cached list, the current radio filter, the attachment flag and the allowed
        /// file types to DocumentoPratica.FiltraElencoDocumenti. The result is a new list, so
        /// DocumentiPratica itself is not narrowed.
        /// </summary>
        private List<DocumentoPratica> GetElencoFiltrato(TipoFiltroDocumentiPw CosaMostrare)
        {
            List<DocumentoPratica> ElencoFiltrato = DocumentoPratica.FiltraElencoDocumenti(this.DocumentiPratica, GetFiltroDocumenti(), CosaMostrare == TipoFiltroDocumentiPw.SoloAllegatiPw, this.TipiDiFileConsentiti);
            // For the attachment list, this also keeps only entries whose Tipo is AllegatoPw,
            // whatever the shared filter returned.
            if (CosaMostrare == TipoFiltroDocumentiPw.SoloAllegatiPw)
                ElencoFiltrato = ElencoFiltrato.Where(doc => doc.Tipo == DocumentoAgenda.TipoDocumento.AllegatoPw).ToList();
            return ElencoFiltrato;
        }

        /// <summary>
        /// RbMostraDocDuplicati is checked before RbMostraDocCopie, so it decides the result if
        /// both ever report Checked.
        /// </summary>
        private DocumentoAgenda.FiltroDocumenti GetFiltroDocumenti()
        {
            if (this.RbMostraDocDuplicati.Checked)
                return DocumentoAgenda.FiltroDocumenti.SoloDuplicati;
            else if (this.RbMostraDocCopie.Checked)
                return DocumentoAgenda.FiltroDocumenti.SoloOriginali;

            // "Tutto" is the fallback whenever neither of the other two radio buttons is checked.
            return DocumentoAgenda.FiltroDocumenti.Tutti;
        }

        private void RbFiltroTipoDocumento_CheckedChanged(object sender, EventArgs e)
        {
            // Switching radio buttons raises CheckedChanged on both of them, so rebuilding only
            // for the checked one gives a single rebuild per switch.
            if ((sender as RadioButton).Checked)
                AggiornaAlberoDocumenti(false); //Se premono il bottone solo perché è già selezionato, non facciamo niente.
        }

        /// <summary>
        /// Showing or hiding attachments only re-filters the cached documents. The section and the
        /// DB data stay as they are.
        /// </summary>
        private void ChkMostraAllegati_CheckedChanged(object sender, EventArgs e)
        {
            AggiornaAlberoDocumenti(false);
        }

        private void BtnConfermaSelezione_Click(object sender, EventArgs e)
        {
            // With nothing selected the dialog stays open and the previous result is left as it
            // was.
            if (this.AlberoDocumenti.SelectedNodes.Count == 0)
            {
                System.Windows.Forms.MessageBox.Show("Nessun file selezionato", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            // Both lists are filled in the same loop, so descriptions line up index by index with
            // FileSelezionati.
            this.DescrizioniAllegatiSelezionati = new List<string>(this.AlberoDocumenti.SelectedNodes.Count);
            var SelezioniAllegati = new List<string>(this.AlberoDocumenti.SelectedNodes.Count);
            // The paths follow the order of SelectedNodes, not the order of the rows in the tree.
            foreach (Node nodo in this.AlberoDocumenti.SelectedNodes)
            {
                var doc = (nodo.DataKey as DocumentoPratica);
                SelezioniAllegati.Add(doc.FilePath);
                this.DescrizioniAllegatiSelezionati.Add(doc.Descrizione);
            }

            // The result fields are replaced only after every selected node has been read.
            this.FileSelezionati = SelezioniAllegati.ToArray();

            // Closing ends ShowDialog in ShowDialogSceltaDocumenti, which then returns this form
            // with the new result.
            Close();
        }

        private void BtnSfoglia_Click(object sender, EventArgs e)
        {
            // The starting folder for AreaAgenda is applied before showing, and it is stored again
            // only after OK.
            Utilita.SetPercorsoSfoglia(Ofd, AreaAgenda);

            // The dialog closes whatever the outcome; if the user cancels the file dialog,
            // FileSelezionati keeps its previous value (empty unless set earlier).
            if (Ofd.ShowDialog() == DialogResult.OK)
            {
                Utilita.UpdatePercorsoSfoglia(Ofd, AreaAgenda);
                // With single selection, FileNames holds just one path, so the same loop below
                // works for both modes.
                FileSelezionati = Ofd.FileNames;
                DescrizioniAllegatiSelezionati = new List<string>(FileSelezionati.Length);
                // Each description is built from its path, keeping the two lists the same length
                // and in the same order.
                foreach (string Percorso in FileSelezionati)
                    DescrizioniAllegatiSelezionati.Add(Utilita.GetFileNamePerDescrizioneAllegato(Percorso));
            }

            Close();
        }

        /// <summary>
        /// Leaves both result fields as they were, so callers of ConsentiSceltaDocumenti get an
        /// empty array unless a selection was made earlier.
        /// </summary>
        private void BtnAnnulla_Click(object sender, EventArgs e)
        {
            VariabiliGlobali.CercaInDocumenti = false;

            Close();
        }

        /// <summary>
        /// Double-clicking is handled by the shared DocumentoAgenda handler and does not change the
        /// selection result here.
        /// </summary>
        private void AlberoDocumenti_NodeDoubleClick(object sender, DevComponents.AdvTree.TreeNodeMouseEventArgs e)
        {
            DocumentoAgenda.AlberoDocumenti_NodeDoubleClick(sender, e);
        }

        private void BtnDocumentiPersonali_Click(object sender, EventArgs e)
        {
            // The flag must be set before the reload so that it honours the clicked section rather
            // than the default-with-fallback rule.
            this.DocumentiPraticaGiàCaricatiAlmenoUnaVolta = true;
            AttivaSezioneDocumenti(DocumentoAgenda.Sezione.Personali);
        }

        /// <summary>
        /// Same order as for the Personali button: set the flag first, then activate and reload the
        /// section.
        /// </summary>
        private void BtnDocumentiPolisweb_Click(object sender, EventArgs e)
        {
            this.DocumentiPraticaGiàCaricatiAlmenoUnaVolta = true;
            AttivaSezioneDocumenti(DocumentoAgenda.Sezione.ProvenientiDalPolisweb);
        }

        /// <summary>
        /// Recolours the two section buttons, and by default then reloads from the DB.
        /// AggiornaAlberoDocumenti passes false because it has just loaded the list itself.
        /// </summary>
        private void AttivaSezioneDocumenti(DocumentoAgenda.Sezione SezioneDaAttivare, bool bAggiornareAlberoDocumenti = true)
        {
            // An unknown section value leaves both colours untouched, and the next reload keeps
            // reading the old state.
            if (SezioneDaAttivare == DocumentoAgenda.Sezione.Personali)
            {
                BtnDocumentiPersonali.BackColor = this.ColoreSezioneDocumentiAttiva;
                BtnDocumentiPolisweb.BackColor = this.ColoreSezioneDocumentiDisattivata;
            }
            else if (SezioneDaAttivare == DocumentoAgenda.Sezione.ProvenientiDalPolisweb)
            {
                BtnDocumentiPersonali.BackColor = this.ColoreSezioneDocumentiDisattivata;
                BtnDocumentiPolisweb.BackColor = this.ColoreSezioneDocumentiAttiva;
            }

            // Reloading with true re-reads the section from the colours painted just above, so the
            // recolouring must come first.
            if (bAggiornareAlberoDocumenti)
                AggiornaAlberoDocumenti(true);
        }

        #region "Codice generato dal designer"

        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// All three filter radio buttons are wired to RbFiltroTipoDocumento_CheckedChanged, and
        /// RbMostraDocTutti starts checked, so the first load uses the Tutti filter.
        /// </summary>
        internal System.Windows.Forms.RadioButton RbMostraDocDuplicati;
        internal System.Windows.Forms.RadioButton RbMostraDocCopie;
        internal System.Windows.Forms.RadioButton RbMostraDocTutti;
        private System.Windows.Forms.Label Label73;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel PnlDocumenti;
        private System.Windows.Forms.Button BtnSfoglia;
        private System.Windows.Forms.Panel PnlBottom;
        private System.Windows.Forms.CheckBox ChkMostraAllegati;
        private System.Windows.Forms.Button BtnConfermaSelezione;
        private System.Windows.Forms.Label LblDocumentiPratica;
        private System.Windows.Forms.Label LblDocumentiComputer;
        private System.Windows.Forms.Panel PnlTreeView;
        /// <summary>
        /// The designer sets AllowDrop to true, and the constructor then sets it to false. The
        /// columns are added in the same order as ElencoColonne in AggiornaAlberoDocumenti.
        /// </summary>
        private DevComponents.AdvTree.AdvTree AlberoDocumenti;
        private DevComponents.AdvTree.ColumnHeader ColData;
        private DevComponents.AdvTree.ColumnHeader ColDescrizione;
        private DevComponents.AdvTree.ColumnHeader ColNomeFile;
        private DevComponents.DotNetBar.ElementStyle unreadEmailStyle;
        private DevComponents.DotNetBar.ElementStyle elementStyle2;
        private DevComponents.AdvTree.ColumnHeader ColDuplicatoInformatico;
        private System.Windows.Forms.Button BtnAnnulla;
        private System.Windows.Forms.Label LblFiltroEstensioni;
        private Crownwood.Magic.Controls.TabPage TP_DocumentiPersonali;
        private Crownwood.Magic.Controls.TabPage TP_DocumentiPolisweb;
        private System.Windows.Forms.Panel PnlPulsantiDocumenti;
        private System.Windows.Forms.Button BtnDocumentiPolisweb;
        private System.Windows.Forms.Button BtnDocumentiPersonali;

        protected override void Dispose(bool disposing)
        {
            // Disposes the designer container only on an explicit dispose, not when called from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a three-row table: the choice panel at a fixed 110 px, the section buttons and
        /// tree filling the middle, and a 44 px row for the confirm and cancel buttons. It also
        /// wires every event handler used above.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Panel PnlComputer;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSelezioneDocumenti));
            this.BtnSfoglia = new System.Windows.Forms.Button();
            this.LblDocumentiComputer = new System.Windows.Forms.Label();
            this.RbMostraDocDuplicati = new System.Windows.Forms.RadioButton();
            this.RbMostraDocCopie = new System.Windows.Forms.RadioButton();
            this.RbMostraDocTutti = new System.Windows.Forms.RadioButton();
            this.Label73 = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.PnlDocumenti = new System.Windows.Forms.Panel();
            this.LblFiltroEstensioni = new System.Windows.Forms.Label();
            this.ChkMostraAllegati = new System.Windows.Forms.CheckBox();
            this.LblDocumentiPratica = new System.Windows.Forms.Label();
            this.PnlBottom = new System.Windows.Forms.Panel();
            this.BtnAnnulla = new System.Windows.Forms.Button();
            this.BtnConfermaSelezione = new System.Windows.Forms.Button();
            this.PnlTreeView = new System.Windows.Forms.Panel();
            this.AlberoDocumenti = new DevComponents.AdvTree.AdvTree();
            this.ColData = new DevComponents.AdvTree.ColumnHeader();
            this.ColDescrizione = new DevComponents.AdvTree.ColumnHeader();
            this.ColNomeFile = new DevComponents.AdvTree.ColumnHeader();
            this.ColDuplicatoInformatico = new DevComponents.AdvTree.ColumnHeader();
            this.elementStyle2 = new DevComponents.DotNetBar.ElementStyle();
            this.unreadEmailStyle = new DevComponents.DotNetBar.ElementStyle();
            this.TP_DocumentiPersonali = new Crownwood.Magic.Controls.TabPage();
            this.TP_DocumentiPolisweb = new Crownwood.Magic.Controls.TabPage();
            this.BtnDocumentiPolisweb = new System.Windows.Forms.Button();
            this.BtnDocumentiPersonali = new System.Windows.Forms.Button();
            this.PnlPulsantiDocumenti = new System.Windows.Forms.Panel();
            PnlComputer = new System.Windows.Forms.Panel();
            DevComponents.AdvTree.NodeConnector nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            PnlComputer.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.PnlDocumenti.SuspendLayout();
            this.PnlBottom.SuspendLayout();
            this.PnlTreeView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.AlberoDocumenti)).BeginInit();
            this.PnlPulsantiDocumenti.SuspendLayout();
            this.SuspendLayout();
            // 
            // PnlComputer
            // 
            PnlComputer.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            PnlComputer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            PnlComputer.Controls.Add(this.BtnSfoglia);
            PnlComputer.Controls.Add(this.LblDocumentiComputer);
            PnlComputer.Dock = System.Windows.Forms.DockStyle.Top;
            PnlComputer.Location = new System.Drawing.Point(0, 0);
            PnlComputer.Margin = new System.Windows.Forms.Padding(0);
            PnlComputer.Name = "PnlComputer";
            PnlComputer.Size = new System.Drawing.Size(984, 34);
            PnlComputer.TabIndex = 265;
            // 
            // BtnSfoglia
            // 
            this.BtnSfoglia.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnSfoglia.Image = ((System.Drawing.Image)(resources.GetObject("BtnSfoglia.Image")));
            this.BtnSfoglia.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnSfoglia.Location = new System.Drawing.Point(331, 2);
            this.BtnSfoglia.Name = "BtnSfoglia";
            this.BtnSfoglia.Size = new System.Drawing.Size(75, 28);
            this.BtnSfoglia.TabIndex = 246;
            this.BtnSfoglia.Text = "Sfoglia";
            this.BtnSfoglia.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnSfoglia.UseVisualStyleBackColor = true;
            this.BtnSfoglia.Click += new System.EventHandler(this.BtnSfoglia_Click);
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
            this.LblDocumentiComputer.Size = new System.Drawing.Size(371, 32);
            this.LblDocumentiComputer.TabIndex = 248;
            this.LblDocumentiComputer.Text = "Premere qui per cercare @i/il file nel computer:";
            this.LblDocumentiComputer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // nodeConnector1
            // 
            nodeConnector1.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            // 
            // RbMostraDocDuplicati
            // 
            this.RbMostraDocDuplicati.AutoSize = true;
            this.RbMostraDocDuplicati.Location = new System.Drawing.Point(385, 86);
            this.RbMostraDocDuplicati.Name = "RbMostraDocDuplicati";
            this.RbMostraDocDuplicati.Size = new System.Drawing.Size(143, 17);
            this.RbMostraDocDuplicati.TabIndex = 244;
            this.RbMostraDocDuplicati.Text = "Solo i duplicati informatici";
            this.RbMostraDocDuplicati.UseVisualStyleBackColor = true;
            this.RbMostraDocDuplicati.CheckedChanged += new System.EventHandler(this.RbFiltroTipoDocumento_CheckedChanged);
            // 
            // RbMostraDocCopie
            // 
            this.RbMostraDocCopie.AutoSize = true;
            this.RbMostraDocCopie.Location = new System.Drawing.Point(221, 86);
            this.RbMostraDocCopie.Name = "RbMostraDocCopie";
            this.RbMostraDocCopie.Size = new System.Drawing.Size(146, 17);
            this.RbMostraDocCopie.TabIndex = 243;
            this.RbMostraDocCopie.Text = "Solo le copie informatiche";
            this.RbMostraDocCopie.UseVisualStyleBackColor = true;
            this.RbMostraDocCopie.CheckedChanged += new System.EventHandler(this.RbFiltroTipoDocumento_CheckedChanged);
            // 
            // RbMostraDocTutti
            // 
            this.RbMostraDocTutti.AutoSize = true;
            this.RbMostraDocTutti.Checked = true;
            this.RbMostraDocTutti.Location = new System.Drawing.Point(164, 86);
            this.RbMostraDocTutti.Name = "RbMostraDocTutti";
            this.RbMostraDocTutti.Size = new System.Drawing.Size(50, 17);
            this.RbMostraDocTutti.TabIndex = 242;
            this.RbMostraDocTutti.TabStop = true;
            this.RbMostraDocTutti.Text = "Tutto";
            this.RbMostraDocTutti.UseVisualStyleBackColor = true;
            this.RbMostraDocTutti.CheckedChanged += new System.EventHandler(this.RbFiltroTipoDocumento_CheckedChanged);
            // 
            // Label73
            // 
            this.Label73.AutoSize = true;
            this.Label73.ForeColor = System.Drawing.Color.Black;
            this.Label73.Location = new System.Drawing.Point(3, 88);
            this.Label73.Name = "Label73";
            this.Label73.Size = new System.Drawing.Size(134, 13);
            this.Label73.TabIndex = 241;
            this.Label73.Text = "Selezionare cosa mostrare:";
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
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 110F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(984, 362);
            this.tableLayoutPanel1.TabIndex = 247;
            // 
            // PnlDocumenti
            // 
            this.PnlDocumenti.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.PnlDocumenti.Controls.Add(this.LblFiltroEstensioni);
            this.PnlDocumenti.Controls.Add(this.ChkMostraAllegati);
            this.PnlDocumenti.Controls.Add(this.LblDocumentiPratica);
            this.PnlDocumenti.Controls.Add(PnlComputer);
            this.PnlDocumenti.Controls.Add(this.Label73);
            this.PnlDocumenti.Controls.Add(this.RbMostraDocTutti);
            this.PnlDocumenti.Controls.Add(this.RbMostraDocCopie);
            this.PnlDocumenti.Controls.Add(this.RbMostraDocDuplicati);
            this.PnlDocumenti.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlDocumenti.Location = new System.Drawing.Point(0, 0);
            this.PnlDocumenti.Margin = new System.Windows.Forms.Padding(0);
            this.PnlDocumenti.Name = "PnlDocumenti";
            this.PnlDocumenti.Size = new System.Drawing.Size(984, 110);
            this.PnlDocumenti.TabIndex = 0;
            // 
            // LblFiltroEstensioni
            // 
            this.LblFiltroEstensioni.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.LblFiltroEstensioni.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblFiltroEstensioni.ForeColor = System.Drawing.Color.Red;
            this.LblFiltroEstensioni.Location = new System.Drawing.Point(627, 36);
            this.LblFiltroEstensioni.Margin = new System.Windows.Forms.Padding(3);
            this.LblFiltroEstensioni.Name = "LblFiltroEstensioni";
            this.LblFiltroEstensioni.Padding = new System.Windows.Forms.Padding(3);
            this.LblFiltroEstensioni.Size = new System.Drawing.Size(355, 44);
            this.LblFiltroEstensioni.TabIndex = 268;
            this.LblFiltroEstensioni.Text = "*N.B.: sono mostrati solo i file con le seguenti estensioni: \r\n@Estensioni";
            this.LblFiltroEstensioni.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // ChkMostraAllegati
            // 
            this.ChkMostraAllegati.AutoSize = true;
            this.ChkMostraAllegati.Checked = true;
            this.ChkMostraAllegati.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChkMostraAllegati.Location = new System.Drawing.Point(630, 86);
            this.ChkMostraAllegati.Name = "ChkMostraAllegati";
            this.ChkMostraAllegati.Size = new System.Drawing.Size(311, 17);
            this.ChkMostraAllegati.TabIndex = 267;
            this.ChkMostraAllegati.Text = "Mostra allegati (Solo per documenti provenienti dal Polisweb)";
            this.ChkMostraAllegati.UseVisualStyleBackColor = true;
            this.ChkMostraAllegati.CheckedChanged += new System.EventHandler(this.ChkMostraAllegati_CheckedChanged);
            // 
            // LblDocumentiPratica
            // 
            this.LblDocumentiPratica.BackColor = System.Drawing.Color.Transparent;
            this.LblDocumentiPratica.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblDocumentiPratica.ForeColor = System.Drawing.Color.Red;
            this.LblDocumentiPratica.Location = new System.Drawing.Point(0, 34);
            this.LblDocumentiPratica.Margin = new System.Windows.Forms.Padding(0);
            this.LblDocumentiPratica.Name = "LblDocumentiPratica";
            this.LblDocumentiPratica.Size = new System.Drawing.Size(545, 32);
            this.LblDocumentiPratica.TabIndex = 266;
            this.LblDocumentiPratica.Text = "Oppure selezionare @un/i file dall'elenco documenti della pratica:";
            this.LblDocumentiPratica.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PnlBottom
            // 
            this.PnlBottom.BackColor = System.Drawing.Color.FromArgb(192, 255, 192);
            this.PnlBottom.Controls.Add(this.BtnAnnulla);
            this.PnlBottom.Controls.Add(this.BtnConfermaSelezione);
            this.PnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBottom.Location = new System.Drawing.Point(0, 318);
            this.PnlBottom.Margin = new System.Windows.Forms.Padding(0);
            this.PnlBottom.Name = "PnlBottom";
            this.PnlBottom.Size = new System.Drawing.Size(984, 44);
            this.PnlBottom.TabIndex = 246;
            // 
            // BtnAnnulla
            // 
            this.BtnAnnulla.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.BtnAnnulla.Image = ((System.Drawing.Image)(resources.GetObject("BtnAnnulla.Image")));
            this.BtnAnnulla.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnAnnulla.Location = new System.Drawing.Point(323, 9);
            this.BtnAnnulla.Name = "BtnAnnulla";
            this.BtnAnnulla.Size = new System.Drawing.Size(86, 24);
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
            this.BtnConfermaSelezione.Location = new System.Drawing.Point(414, 3);
            this.BtnConfermaSelezione.Name = "BtnConfermaSelezione";
            this.BtnConfermaSelezione.Size = new System.Drawing.Size(161, 36);
            this.BtnConfermaSelezione.TabIndex = 11;
            this.BtnConfermaSelezione.Text = "Conferma selezione";
            this.BtnConfermaSelezione.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnConfermaSelezione.UseVisualStyleBackColor = true;
            this.BtnConfermaSelezione.Click += new System.EventHandler(this.BtnConfermaSelezione_Click);
            // 
            // PnlTreeView
            // 
            this.PnlTreeView.Controls.Add(this.AlberoDocumenti);
            this.PnlTreeView.Controls.Add(this.PnlPulsantiDocumenti);
            this.PnlTreeView.Controls.Add(this.TP_DocumentiPersonali);
            this.PnlTreeView.Controls.Add(this.TP_DocumentiPolisweb);
            this.PnlTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlTreeView.Location = new System.Drawing.Point(0, 110);
            this.PnlTreeView.Margin = new System.Windows.Forms.Padding(0);
            this.PnlTreeView.Name = "PnlTreeView";
            this.PnlTreeView.Size = new System.Drawing.Size(984, 208);
            this.PnlTreeView.TabIndex = 247;
            // 
            // AlberoDocumenti
            // 
            this.AlberoDocumenti.AllowDrop = true;
            this.AlberoDocumenti.BackColor = System.Drawing.SystemColors.Window;
            this.AlberoDocumenti.BackgroundStyle.Class = "TreeBorderKey";
            this.AlberoDocumenti.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.AlberoDocumenti.Columns.Add(this.ColData);
            this.AlberoDocumenti.Columns.Add(this.ColDescrizione);
            this.AlberoDocumenti.Columns.Add(this.ColNomeFile);
            this.AlberoDocumenti.Columns.Add(this.ColDuplicatoInformatico);
            this.AlberoDocumenti.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AlberoDocumenti.ExpandButtonType = DevComponents.AdvTree.eExpandButtonType.Triangle;
            this.AlberoDocumenti.ExpandWidth = 14;
            this.AlberoDocumenti.LicenseKey = "YOUR-LICENSE-KEY";
            this.AlberoDocumenti.Location = new System.Drawing.Point(0, 31);
            this.AlberoDocumenti.MultiSelectRule = DevComponents.AdvTree.eMultiSelectRule.AnyNode;
            this.AlberoDocumenti.Name = "AlberoDocumenti";
            this.AlberoDocumenti.NodesConnector = nodeConnector1;
            this.AlberoDocumenti.NodeStyle = this.elementStyle2;
            this.AlberoDocumenti.PathSeparator = ";";
            this.AlberoDocumenti.SelectionBoxStyle = DevComponents.AdvTree.eSelectionStyle.HighlightCells;
            this.AlberoDocumenti.Size = new System.Drawing.Size(984, 177);
            this.AlberoDocumenti.Styles.Add(this.elementStyle2);
            this.AlberoDocumenti.Styles.Add(this.unreadEmailStyle);
            this.AlberoDocumenti.TabIndex = 248;
            this.AlberoDocumenti.Text = "advTree2";
            this.AlberoDocumenti.NodeDoubleClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.AlberoDocumenti_NodeDoubleClick);
            // 
            // ColData
            // 
            this.ColData.Editable = false;
            this.ColData.ImageAlignment = DevComponents.AdvTree.eColumnImageAlignment.Right;
            this.ColData.Name = "ColData";
            this.ColData.Text = "Data";
            this.ColData.Width.Absolute = 110;
            // 
            // ColDescrizione
            // 
            this.ColDescrizione.Editable = false;
            this.ColDescrizione.Name = "ColDescrizione";
            this.ColDescrizione.Text = "Descrizione";
            this.ColDescrizione.Width.Absolute = 300;
            // 
            // ColNomeFile
            // 
            this.ColNomeFile.Editable = false;
            this.ColNomeFile.Name = "ColNomeFile";
            this.ColNomeFile.Text = "Nome file";
            this.ColNomeFile.Width.Absolute = 400;
            // 
            // ColDuplicatoInformatico
            // 
            this.ColDuplicatoInformatico.Editable = false;
            this.ColDuplicatoInformatico.Name = "ColDuplicatoInformatico";
            this.ColDuplicatoInformatico.Text = "Duplicato informatico";
            this.ColDuplicatoInformatico.Width.Absolute = 120;
            // 
            // elementStyle2
            // 
            this.elementStyle2.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle2.Name = "elementStyle2";
            this.elementStyle2.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // unreadEmailStyle
            // 
            this.unreadEmailStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.unreadEmailStyle.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.unreadEmailStyle.Name = "unreadEmailStyle";
            // 
            // TP_DocumentiPersonali
            // 
            this.TP_DocumentiPersonali.Location = new System.Drawing.Point(0, 0);
            this.TP_DocumentiPersonali.Name = "TP_DocumentiPersonali";
            this.TP_DocumentiPersonali.Selected = false;
            this.TP_DocumentiPersonali.Size = new System.Drawing.Size(984, 0);
            this.TP_DocumentiPersonali.TabIndex = 308;
            this.TP_DocumentiPersonali.Title = "Documenti Personali";
            // 
            // TP_DocumentiPolisweb
            // 
            this.TP_DocumentiPolisweb.Location = new System.Drawing.Point(0, 0);
            this.TP_DocumentiPolisweb.Name = "TP_DocumentiPolisweb";
            this.TP_DocumentiPolisweb.Size = new System.Drawing.Size(984, 0);
            this.TP_DocumentiPolisweb.TabIndex = 309;
            this.TP_DocumentiPolisweb.Title = "Documenti Polisweb";
            // 
            // BtnDocumentiPolisweb
            // 
            this.BtnDocumentiPolisweb.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnDocumentiPolisweb.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnDocumentiPolisweb.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.BtnDocumentiPolisweb.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnDocumentiPolisweb.Location = new System.Drawing.Point(135, 3);
            this.BtnDocumentiPolisweb.Margin = new System.Windows.Forms.Padding(0);
            this.BtnDocumentiPolisweb.Name = "BtnDocumentiPolisweb";
            this.BtnDocumentiPolisweb.Size = new System.Drawing.Size(129, 25);
            this.BtnDocumentiPolisweb.TabIndex = 316;
            this.BtnDocumentiPolisweb.Text = "Documenti Polisweb";
            this.BtnDocumentiPolisweb.UseVisualStyleBackColor = true;
            this.BtnDocumentiPolisweb.Click += new System.EventHandler(this.BtnDocumentiPolisweb_Click);
            // 
            // BtnDocumentiPersonali
            // 
            this.BtnDocumentiPersonali.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
            this.BtnDocumentiPersonali.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnDocumentiPersonali.ForeColor = System.Drawing.Color.FromArgb(192, 0, 0);
            this.BtnDocumentiPersonali.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnDocumentiPersonali.Location = new System.Drawing.Point(4, 3);
            this.BtnDocumentiPersonali.Margin = new System.Windows.Forms.Padding(0);
            this.BtnDocumentiPersonali.Name = "BtnDocumentiPersonali";
            this.BtnDocumentiPersonali.Size = new System.Drawing.Size(129, 25);
            this.BtnDocumentiPersonali.TabIndex = 315;
            this.BtnDocumentiPersonali.Text = "Documenti Personali";
            this.BtnDocumentiPersonali.UseVisualStyleBackColor = true;
            this.BtnDocumentiPersonali.Click += new System.EventHandler(this.BtnDocumentiPersonali_Click);
            // 
            // PnlPulsantiDocumenti
            // 
            this.PnlPulsantiDocumenti.Controls.Add(this.BtnDocumentiPolisweb);
            this.PnlPulsantiDocumenti.Controls.Add(this.BtnDocumentiPersonali);
            this.PnlPulsantiDocumenti.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlPulsantiDocumenti.Location = new System.Drawing.Point(0, 0);
            this.PnlPulsantiDocumenti.Name = "PnlPulsantiDocumenti";
            this.PnlPulsantiDocumenti.Size = new System.Drawing.Size(984, 31);
            this.PnlPulsantiDocumenti.TabIndex = 317;
            // 
            // FormSelezioneDocumenti
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(984, 362);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1000, 400);
            this.Name = "FormSelezioneDocumenti";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Seleziona i file";
            PnlComputer.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.PnlDocumenti.ResumeLayout(false);
            this.PnlDocumenti.PerformLayout();
            this.PnlBottom.ResumeLayout(false);
            this.PnlTreeView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.AlberoDocumenti)).EndInit();
            this.PnlPulsantiDocumenti.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
