using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace Utilities
{
    public partial class FormSelezioneEmail : Form
    {

        private OpenFileDialog Ofd;
        private List<OpenFileDialogFast.TipoFile> TipiDiFileConsentiti;
        private List<string> EstensioniAccettate;
        private long CodPratica;
        public string[] FileSelezionati = new string[] { };
        private Utilita.SezioneAgenda AreaAgenda;


        public static string[] ConsentiSceltaFile(long CodPratica, List<OpenFileDialogFast.TipoFile> TipiDiFileConsentiti, bool SelezioneMultipla, string TestoTitoloFormSelezione, string CartellaDiPartenzaOfd, Utilita.SezioneAgenda AreaAgenda)
        {
            FormSelezioneEmail FsfF = new FormSelezioneEmail(CodPratica, TipiDiFileConsentiti, SelezioneMultipla, TestoTitoloFormSelezione, CartellaDiPartenzaOfd);
            // AreaAgenda must be set before ShowDialog, because the Browse button reads it to
            // choose and store the starting folder.
            FsfF.AreaAgenda = AreaAgenda;
            FsfF.ShowDialog();
            // If the form is closed without a choice, this is the empty array from the field
            // initializer, never null.
            return FsfF.FileSelezionati;
        }


        /// <summary>
        /// Apre il form per la scelta dei file
        /// </summary>
        /// <param name="CodPratica">codice pratica a cui appartengono le email</param>
        /// <param name="TipiDiFileConsentiti">lista dei tipi di file consentiti (Immagini, PDF, Word, Excel...)</param>
        /// <param name="SelezioneMultipla">true: permette di selezionare piu' file contemporaneamente</param>
        /// <param name="TestoTitoloFormSelezione">Testo del titolo del form: chiedere sempre un TestoTitolo specifico per il tipo di file richiesto: es: "Seleziona l'allegato" oppure "Seleziona i documenti nel format richiesto"</param>
        /// <param name="CartellaDiPartenza">Cartella di partenza della finestra di dialogo</param>
        private FormSelezioneEmail(long CodPratica, List<OpenFileDialogFast.TipoFile> TipiDiFileConsentiti, bool SelezioneMultipla, string TestoTitoloFormSelezione, string CartellaDiPartenza)
        {

            // This must run first: the label texts replaced below come from the designer. The
            // designer sets the default radio buttons before attaching their handlers, so nothing
            // refreshes here.
            InitializeComponent();

            //Impostiamo il titolo del form di selezione
            this.Text = TestoTitoloFormSelezione;
            this.CodPratica = CodPratica;
            //Impostiamo il tipo di file consentito per il form delle email
            this.TipiDiFileConsentiti = TipiDiFileConsentiti;
            this.EstensioniAccettate = OpenFileDialogFast.GetEstensioniComprese(TipiDiFileConsentiti, true);

            //Se non abbiamo limiti sulle estensioni, nascondiamo la label per il messaggio per ricordarlo all'utente
            if (TutteLeEstensioniAccettate())
            {
                LblFiltroEstensioni.Visible = false;
            }
            else
            {
                // The @Estensioni placeholder is replaced only here, with the extensions joined by
                // commas, e.g. "pdf, doc".
                LblFiltroEstensioni.Text = LblFiltroEstensioni.Text.Replace("@Estensioni", string.Join(", ", this.EstensioniAccettate));
            }

            //Inizializziamo l'ofd secondo le nostre impostazioni
            Ofd = OpenFileDialogFast.Create(TipiDiFileConsentiti, SelezioneMultipla, TestoTitoloFormSelezione, CartellaDiPartenza);

            //Aggiorniamo i nostri controlli con i parametri richiesti
            Albero.MultiSelect = SelezioneMultipla;
            LblFileComputer.Text = LblFileComputer.Text.Replace("@i/il", SelezioneMultipla ? "i" : "il");
            LblFilePratica.Text = LblFilePratica.Text.Replace("@un/i", SelezioneMultipla ? "i" : "un");

            //Impostazioni del TreeView
            Albero.DeepSort = true;
            // This overrides the designer value (true), so nothing can be dropped onto the list.
            Albero.AllowDrop = false;
            // This must stay last: the list needs CodPratica and TipiDiFileConsentiti, which are
            // set above.
            AggiornaAlbero();
        }

        private void AggiornaAlbero()
        {
            // The date column header follows the type of the first mail. Every mail comes from one
            // getter, so the type is the same throughout. With an empty list there is no date
            // column and no nodes.
            Albero.Nodes.Clear();
            List<MailManager.Messages.Email> ElencoEmailNelAlbero = GetElencoFiltrato();
            Albero.Columns.Clear();

            //Aggiungiamo le colonne delle mail ricevute
            if (ElencoEmailNelAlbero.Count > 0 && ElencoEmailNelAlbero[0] is MailManager.Messages.EmailRicevuta)
            {
                Albero.Columns.Add(TreeAdv.CreaColonna("Ricevuto il", 100));
            }
            else if (ElencoEmailNelAlbero.Count > 0 && ElencoEmailNelAlbero[0] is MailManager.Messages.EmailInviata)
            {
                //inviato il [data]
                Albero.Columns.Add(TreeAdv.CreaColonna("Inviato il", 100));
            }

            Albero.Columns.Add(TreeAdv.CreaColonna("Oggetto", 250));
            Albero.Columns.Add(TreeAdv.CreaColonna("Nome file", 250));
            Albero.Columns.Add(TreeAdv.CreaColonna("PCT - Descrizione", 150));


            //Aggiungiamo i nodi
            foreach (MailManager.Messages.Email mail in ElencoEmailNelAlbero)
            {
                DevComponents.AdvTree.Node NodoEmail = CreaNodoEmail(mail);
                if (NodoEmail != null)
                {
                    Albero.Nodes.Add(NodoEmail);
                }
            }
        }

        /// <summary>
        /// Stabilisce se ci sono estensioni specifiche consentite
        /// </summary>
        /// <returns>true se sono accettati tutti i tipi di file</returns>
        private bool TutteLeEstensioniAccettate()
        {
            // When Tutti is in the list, every extension is accepted, whatever other types it
            // holds.
            return this.TipiDiFileConsentiti.Contains(OpenFileDialogFast.TipoFile.TuttiIfile);
        }

        /// <summary>
        /// Restituisce per ogni email, la lista delle email secondo i filtri esistenti (estensioni, ricevute - inviate...
        /// </summary>
        /// <returns>lista delle email filtrate</returns>
        private List<MailManager.Messages.Email> GetElencoFiltrato()
        {
            //Selezioniamo il tipo di email
            IEnumerable<MailManager.Messages.Email> ElencoEmail = null;

            if (RbMailRicevute.Checked)
            {
                // Newest first. Mails with no date sort last, because null compares lower than any
                // DateTime.
                ElencoEmail = MailManager.DbGetters.GetEmailRicevute(CodPratica).OrderByDescending(email => email.DataRicevuto);
            }
            else
            {
                ElencoEmail = MailManager.DbGetters.GetEmailInviate("", CodPratica).OrderByDescending(email => email.DataInviato);
            }

            //2015/01/30 - Carichiamo solo le mail non ricevute da PostaCert: quelle con IdNotificazione vuoto
            ElencoEmail = ElencoEmail.Where(mail => mail.IdNotificazione == null);

            //Aggiungiamo eventuali filtri alla selezione
            if (RbTipoMail_PCT.Checked)
            {
                //Solo mail collegate a PCT
                ElencoEmail = ElencoEmail.Where(mail => mail.IdPct != null);
            }
            else if (RbTipoMail_NonPCT.Checked)
            {
                //Solo mail NON collegate a PCT
                ElencoEmail = ElencoEmail.Where(mail => mail.IdPct == null);
            }

            //Prendiamo solo le email il cui file .eml esista
            ElencoEmail = ElencoEmail.Where(mail => mail.EmlFile != null && System.IO.File.Exists(mail.EmlFile.FullName));

            // This filter reads EmlFile.Extension, so it must come after the filter that drops
            // mails with no EmlFile.
            if (!TutteLeEstensioniAccettate())
            {
                //Teniamo solo le email il cui file ha un'estensione consentita
                ElencoEmail = ElencoEmail.Where(mail => OpenFileDialogFast.IsEstensioneConsentita(TipiDiFileConsentiti, mail.EmlFile.Extension));
            }

            // The query is lazy until here, so the File.Exists checks run once for each refresh.
            return ElencoEmail.ToList();
        }

        /// <summary>
        /// Crea il nodo da aggiungere all'albero delle email
        /// </summary>
        /// <param name="mail"></param>
        /// <returns>sempre il nodo</returns>
        private DevComponents.AdvTree.Node CreaNodoEmail(MailManager.Messages.Email mail)
        {

            Image ImmagineEmail = PCTAlbero.Properties.Resources.Email_24;

            List<string> TestoNodo = new List<string>(3);

            // A date cell is added only for received or sent mails. This keeps the cells in step
            // with the columns built in AggiornaAlbero.
            if (mail is  MailManager.Messages.EmailRicevuta)
            {
                var Evnj = mail as MailManager.Messages.EmailRicevuta;
                TestoNodo.Add(Evnj.DataRicevuto.HasValue ? Evnj.DataRicevuto.Value.ToString("dd/MM/yyyy") : "");
            }
            else if(mail is MailManager.Messages.EmailInviata)
            {
                var Evnj = mail as MailManager.Messages.EmailInviata;
                TestoNodo.Add(Evnj.DataInviato.HasValue ? Evnj.DataInviato.Value.ToString("dd/MM/yyyy") : "");
            }

            TestoNodo.Add(mail.Oggetto);
            TestoNodo.Add(mail.EmlFile.Name);
            TestoNodo.Add(mail.DescrizionePct);

            var NodoEmail = TreeAdv.CreaNodo(TestoNodo, true, ImmagineEmail, 2);

            //Il tag del nodo mi servira' per recuperare i dati dell'email
            NodoEmail.DataKey = mail;
            //Aggiungiamo alla tooltip il nome (intero) del file
            NodoEmail.TooltipSet(mail.EmlFile.Name);
            return NodoEmail;
        }

        #region EVENTI CONTROLLI GRAFICI
        private void BtnConfermaSelezione_Click(object sender, EventArgs e)
        {

            // With nothing selected, the form stays open and FileSelezionati is not changed.
            if (Albero.SelectedNodes.Count == 0)
            {
                MessageBox.Show("Nessun file selezionato", "", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            List<string> PercorsiFile = new List<string>(Albero.SelectedNodes.Count);

            foreach (DevComponents.AdvTree.Node NodoSelezionato in Albero.SelectedNodes)
            {
                // DataKey holds the Email set in CreaNodoEmail.
                PercorsiFile.Add((NodoSelezionato.DataKey as MailManager.Messages.Email).EmlFile.FullName);
            }

            FileSelezionati = PercorsiFile.ToArray();
            Close();
        }

        private void BtnSfoglia_Click(object sender, EventArgs e)
        {

            // The starting folder comes from the agenda area. It is stored back only when the user
            // confirms with OK.
            Utilita.SetPercorsoSfoglia(Ofd, AreaAgenda);

            DialogResult Result = Ofd.ShowDialog();



            if (Result == DialogResult.OK)
            {
                Utilita.UpdatePercorsoSfoglia(Ofd, AreaAgenda);

                //Notifichiamo i file scelti
                FileSelezionati = Ofd.FileNames;
                
            }
            // The whole form closes even when browsing is cancelled. In that case the caller gets
            // the empty array.
            Close();
        }

        private void BtnAnnulla_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void RbMail_CheckedChanged(object sender, EventArgs e)
        {
            // CheckedChanged fires for both the button being cleared and the one being checked.
            // Testing Checked refreshes the list only once for each switch.
            if ((sender as RadioButton).Checked)
            {
                AggiornaAlbero();
            }
        }

        private void Albero_NodeDoubleClick(object sender, DevComponents.AdvTree.TreeNodeMouseEventArgs e)
        {
            if (e.Node != null && e.Node.DataKey != null)
            {
                var email = e.Node.DataKey as MailManager.Messages.Email;
                // The file is checked again because it may have been removed after the list was
                // built.
                if (email.EmlFile != null && System.IO.File.Exists(email.EmlFile.FullName))
                {
                    Utilita.ApriFile(email.EmlFile,true,false,VarUtilities.LogType.PCT_Generici,false);
                }
            }
        }
        #endregion
    }
}
