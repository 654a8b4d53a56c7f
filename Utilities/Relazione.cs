/*
 * Builds the notification report. An RTF template is loaded into the rich-text editor, and every
 * [?Name?] placeholder is replaced with text built from the notification, the lawyer, the defended
 * party and the court data. importaRtf loads the file and then calls importaDatiRelazione, which
 * finds the placeholders one at a time and hands each replacement to SostituisciTesto; AccodaTesto
 * adds the styled file-hash section. Importa writes a PDF into the local temp folder and returns
 * OK with PathRelata set, while Annulla returns Cancel.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

namespace Utilities
{
    public partial class Relazione : Form
    {
        NotificazionePEC Notificazione;
        Avvocato Avvocato;
        /// <summary>
        /// Inserted verbatim for the PartiDifese placeholder.
        /// </summary>
        string ParteDifesa;
        /// <summary>
        /// Can be overwritten with filler text when it is empty, and that filler is then reused by
        /// TipoIpotesi.
        /// </summary>
        string ForoSezioneRuolo;
        /// <summary>
        /// Used only to choose between the singular and plural wording.
        /// </summary>
        int NumeroPartiDifese;
        /// <summary>
        /// Stays null until Importa is clicked; after that it points to Relata.pdf in the local
        /// temp folder.
        /// </summary>
        public string PathRelata { get; set; }

        /// <summary>
        /// Filler used wherever data is missing or a placeholder name is not recognised; the
        /// warning shown on Shown quotes it.
        /// </summary>
        const string puntini = "...";

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="ParteDifesa">Mittente in caso di attore o convenuto principale</param>
        /// <param name="ForoSezioneRuolo">Foro/Sezione/Ruolo del giudizio in cui si è costituito come difensore l'avvocato</param>
        public Relazione(NotificazionePEC Notificazione, Avvocato avvocato, string ParteDifesa, string ForoSezioneRuolo, int NumeroPartiDifese)
        {
            InitializeComponent();

            // The wait cursor covers loading the template and replacing the placeholders, both of
            // which run synchronously inside the constructor.
            this.Cursor = Cursors.WaitCursor;

            this.Notificazione = Notificazione;
            this.Avvocato = avvocato;
            this.ParteDifesa = ParteDifesa;
            this.NumeroPartiDifese = NumeroPartiDifese;
            this.ForoSezioneRuolo = ForoSezioneRuolo;
            importaRtf();
            //Metto il cursore all'inizio del documento
            rtbRelazione.rtbDoc.Select(0, 0);
            // The replacement loop scrolls to each placeholder in turn, so the caret is moved back
            // to position 0 and the view is brought back to the top.
            rtbRelazione.rtbDoc.ScrollToCaret();
            this.Cursor = Cursors.Default;
        }

        private void importaRtf()
        {
            // The template is read from the Modelli folder under the application's startup folder,
            // and it has to be loaded before its placeholders can be filled.
            rtbRelazione.rtbDoc.LoadFile(Path.Combine(Application.StartupPath, @"Modelli\Relazione Notificazione.rtf"));
            rtbRelazione.AbilitaPDF(true);
            // This folder and the base name set below are the same ones _btnImporta_Click combines
            // into PathRelata.
            rtbRelazione.OutputFolderPath = VariabiliGlobali.strPathTempLocale;
            rtbRelazione.OutputFileNameWithoutExt = "Relata";
            importaDatiRelazione();
        }

        /// <summary>
        /// Funzione che inizializza il control che visualizza il documento in RTF della relazione da notificazione
        /// </summary>
        private void importaDatiRelazione()
        {
            string parolaSenzaDelimitatori;
            // Each pass handles the first "[?" left in the text; every replacement returns the
            // next one searched from the start, and -1 means no placeholders remain.
            int indexStartChar = rtbRelazione.rtbDoc.Text.IndexOf("[?");
            while (indexStartChar != -1)
            {
                // The search starts at the opening marker, so the first "?]" after it closes this
                // placeholder.
                int indexEndChar = rtbRelazione.rtbDoc.Text.IndexOf("?]", indexStartChar);

                // Example: in "Avv. [?FirmaAvvocato?]" the start is 5 and "?]" is at 20, so
                // Select(7, 13) picks out exactly "FirmaAvvocato" without its delimiters.
                rtbRelazione.rtbDoc.Select(indexStartChar + 2, indexEndChar - indexStartChar - 2);
                rtbRelazione.rtbDoc.ScrollToCaret();
                parolaSenzaDelimitatori = rtbRelazione.rtbDoc.SelectedText;

                switch (parolaSenzaDelimitatori)
                {
                    case "AnagraficaAvvocato":
                        // Yields "Nome Cognome - C.F. X " and puts "..." in place of X when the
                        // fiscal code is empty.
                        string rigaAnagraficaAvvocato = this.Avvocato.Nome + " " + this.Avvocato.Cognome + " - C.F. " + (this.Avvocato.CodiceFiscale == "" ? puntini : this.Avvocato.CodiceFiscale) + " ";
                        {

                            indexStartChar = SostituisciTesto(indexStartChar, indexEndChar, rigaAnagraficaAvvocato);
                            break;
                        }
                    case "OrdineAvvocato":
                        // A lawyer without an Ordine gets "..." instead of a description.
                        string rigaOrdineAvvocato = this.Avvocato.Ordine != null ? this.Avvocato.Ordine.Descrizione : "...";
                        {

                            indexStartChar = SostituisciTesto(indexStartChar, indexEndChar, rigaOrdineAvvocato);
                            break;
                        }
                    case "DelleParti":
                        {
                            // More than one defended party gives "delle parti"; one or zero gives
                            // "della parte".
                            indexStartChar = SostituisciTesto(indexStartChar, indexEndChar, NumeroPartiDifese > 1 ? "delle parti" : "della parte");
                            break;
                        }
                    case "PartiDifese":
                        {
                            indexStartChar = SostituisciTesto(indexStartChar, indexEndChar, ParteDifesa);
                            break;
                        }
                    case "DataConferimentoProcura":
                        string rigaDataConferimentoProcura = "";
                        // If EscludiProcura is set, the empty text removes the placeholder;
                        // otherwise DataConferimentoProcura must hold a value for .Value to work.
                        if (!Notificazione.EscludiProcura)
                        {
                            rigaDataConferimentoProcura = "giusta procura rilasciata in data " + Notificazione.DataConferimentoProcura.Value.ToString("dd/MM/yyyy");
                            // The attachment file name is mentioned only when a Procura object is
                            // present.
                            if (Notificazione.Procura != null)
                                rigaDataConferimentoProcura += " allegata in formato digitale nel file " + Notificazione.Procura.NomeFile
                                    + " al presente atto";
                        }

                        {
                            indexStartChar = SostituisciTesto(indexStartChar, indexEndChar, rigaDataConferimentoProcura);
                            break;
                        }
                    case "Tipo-DescrizioneAllegato":
                        string riga = "";
                        for (int i = 0; i < Notificazione.Allegati.Count; i++)
                        {

                            AllegatoNotificazione materiale = Notificazione.Allegati[i];
                            // Builds a numbered list starting at 1, for example "1) Tipo - a.pdf
                            // - Descrizione: x", with one attachment per line; the description
                            // part is left out when it is blank.
                            riga += (i + 1) + ") " + AllegatoNotificazione.GetNomeTipoAllegato(materiale.TipoFile) + " - " + materiale.NomeFile + (string.IsNullOrWhiteSpace(materiale.Descrizione) ? "" : ("   - Descrizione: " + materiale.Descrizione)) + Environment.NewLine;
                        }

                        {
                            indexStartChar = SostituisciTesto(indexStartChar, indexEndChar, riga);
                            break;
                        }
                    case "AnagraficaDestinatari":
                        string righeAnagDestinatari = "";
                        for (int i = 0; i < Notificazione.Destinatari.Count; i++)
                        {
                            DestinatarioNotificazione destinatario = Notificazione.Destinatari[i];

                            string codFiscPIVA;
                            string infoDomicilio = ""; //Info di eventuale domiciliazione (nominativo del domiciliatario)

                            // No C.F. but a VAT number gives "(P.Iva Y)"; only a C.F. gives "(C.F.
                            // X)"; both give "(C.F. X/P.Iva Y)"; neither gives "(C.F. ...)".
                            if (destinatario.CodiceFiscale == "" && destinatario.PIva != "")
                                codFiscPIVA = "(P.Iva " + destinatario.PIva + ")";
                            else if (destinatario.PIva == "" && destinatario.CodiceFiscale != "")
                                codFiscPIVA = "(C.F. " + (destinatario.CodiceFiscale == "" ? puntini : destinatario.CodiceFiscale) + ")";
                            else if (destinatario.CodiceFiscale != "" && destinatario.PIva != "")
                                codFiscPIVA = "(C.F. " + destinatario.CodiceFiscale + "/P.Iva " + destinatario.PIva + ")";
                            else
                                codFiscPIVA = "(C.F. ...)";

                            // The elective-domicile clause is added only when a domiciliary lawyer
                            // code is set.
                            if (destinatario.CodUtenteAvvDomiciliatario != null)
                                infoDomicilio = " elettivamente domiciliato presso l'avv. " + destinatario.NominativoAvvDomiciliatario;

                            // Every recipient line ends with a newline, and each one except the
                            // last also gets ", " before it.
                            righeAnagDestinatari += "- " + destinatario.Cognome + " " + destinatario.Nome + " " + codFiscPIVA + infoDomicilio + " all'indirizzo di posta elettronica '"
                                + destinatario.Email + "' estratto dal seguente pubblico elenco: "
                                + destinatario.RegistroPec.Sigla + " (" + destinatario.RegistroPec.Nome + ")"
                                + (i == Notificazione.Destinatari.Count - 1 ? "" : ", ") + Environment.NewLine;
                        }
                        {
                            indexStartChar = SostituisciTesto(indexStartChar, indexEndChar, righeAnagDestinatari);
                            break;
                        }
                    case "ForoSezioneRuolo":
                        // This overwrites the field itself, so TipoIpotesi sees the filler text if
                        // it comes later in the template.
                        if (ForoSezioneRuolo == "")
                            ForoSezioneRuolo = "Foro ..., Sezione ..., Ruolo ... ";
                        {
                            indexStartChar = SostituisciTesto(indexStartChar, indexEndChar, ForoSezioneRuolo);
                            break;
                        }
                    case "Attesto":
                        string rigaAttesto = "";
                        // "ATTESTO" appears only when at least one Immagine or Documento
                        // attachment exists; otherwise the placeholder is removed.
                        if (Notificazione.GetNumAllegati(AllegatoNotificazione.TipoFileAllegato.Immagine) > 0
                            || Notificazione.GetNumAllegati(AllegatoNotificazione.TipoFileAllegato.Documento) > 0)
                        {
                            rigaAttesto = "ATTESTO";
                        }

                        {
                            indexStartChar = SostituisciTesto(indexStartChar, indexEndChar, rigaAttesto);
                            break;
                        }
                    case "TipoIpotesi":
                        // The image block is written first and the document block second, and each
                        // is written only when its list is non-empty.
                        List<AllegatoNotificazione> immagini = Notificazione.GetAllegati(AllegatoNotificazione.TipoFileAllegato.Immagine);
                        List<AllegatoNotificazione> documenti = Notificazione.GetAllegati(AllegatoNotificazione.TipoFileAllegato.Documento);
                        rtbRelazione.rtbDoc.Select(indexStartChar, indexEndChar - indexStartChar + 2);
                        string rigaNotifica = "";
                        if (immagini.Count > 0)
                        {
                            // Example: a single image "a.pdf" gives "che l’atto notificato ", then
                            // "a.pdf" on its own line, then "è copia informatica per immagine
                            // conforme ... è stata estratta" followed by three newlines.
                            string rigaNotificaImmagine = (immagini.Count == 1 ? "che l’atto notificato " : "che gli atti notificati ") + Environment.NewLine;
                            string rigaNotificaImmagine2 = (immagini.Count == 1 ? " è copia informatica per immagine conforme " : " sono copie informatiche per immagine conformi ") + "all’originale (o alla copia autentica rilasciata da ...) in mio possesso da cui " + (immagini.Count == 1 ? "è stata estratta" : "sono estratti") + Environment.NewLine + Environment.NewLine + Environment.NewLine;

                            rigaNotifica += rigaNotificaImmagine;
                            for (int count = 0; count < immagini.Count; count++)
                                rigaNotifica += GetRigaFile(immagini[count], count == immagini.Count - 1);
                            rigaNotifica += rigaNotificaImmagine2;
                        }
                        if (documenti.Count > 0)
                        {
                            string rigaNotificaDocumenti = (documenti.Count == 1 ? "che l’atto notificato " : "che gli atti notificati ") + Environment.NewLine;
                            string rigaNotificaDocumenti2 = (documenti.Count == 1 ? " è copia informatica conforme " : " sono copie informatiche conformi ")
                                + "all’atto presente nel fascicolo informatico del procedimento pendente innanzi a ";
                            string rigaNotificaDocumenti3 = (documenti.Count == 1 ? " dal quale è estratta" : " da cui sono estratti") +
                                Environment.NewLine + Environment.NewLine;

                            rigaNotifica += rigaNotificaDocumenti;
                            for (int count = 0; count < documenti.Count; count++)
                                rigaNotifica += GetRigaFile(documenti[count], count == documenti.Count - 1);
                            // The documents' clause ends with the court text, which may already
                            // have been replaced by filler in the ForoSezioneRuolo case.
                            rigaNotifica += rigaNotificaDocumenti2 + ForoSezioneRuolo + rigaNotificaDocumenti3;
                        }

                        {
                            indexStartChar = SostituisciTesto(indexStartChar, indexEndChar, rigaNotifica);
                            break;
                        }
                    case "ImprontaFiles":
                        {
                            // Without AggiungiHash the placeholder is simply removed; with it, a
                            // header replaces the placeholder and one styled block is appended for
                            // each attachment.
                            if (!Notificazione.AggiungiHash)
                            {
                                indexStartChar = SostituisciTesto(indexStartChar, indexEndChar, "");
                            }
                            else
                            {
                                string stringaDespritoreFileConImpronte = "Dettaglio impronte dei file allegati: " + Environment.NewLine + Environment.NewLine;
                                // After SelectedText is set, the caret sits just past the inserted
                                // header, so each AccodaTesto call continues from there in order.
                                indexStartChar = SostituisciTesto(indexStartChar, indexEndChar, stringaDespritoreFileConImpronte);

                                foreach (var allegatoCorrente in Notificazione.Allegati)
                                {
                                    // Attachments that have to be signed are described by their
                                    // signed file; the others by the original file.
                                    FileInfo fileDaConsiderare = allegatoCorrente.DaFirmare ? allegatoCorrente.fileFirmato : allegatoCorrente.file;
                                    // Attachments whose file is not on disk are skipped without
                                    // writing any line.
                                    if (File.Exists(fileDaConsiderare.FullName))
                                    {
                                        AccodaTesto("Nome file: ", FontStyle.Bold);
                                        AccodaTesto(fileDaConsiderare.Name);
                                        if (!String.IsNullOrWhiteSpace(allegatoCorrente.Descrizione))
                                        {
                                            AccodaTesto("    Descrizione: ", FontStyle.Bold);
                                            AccodaTesto(allegatoCorrente.Descrizione);
                                        }
                                        AccodaTesto(Environment.NewLine);

                                        AccodaTesto("Dimensione: ", FontStyle.Bold);
                                        AccodaTesto(fileDaConsiderare.Length.ToString() + " bytes");

                                        AccodaTesto("    Riferimento temporale UTC: ", FontStyle.Bold);
                                        AccodaTesto(File.GetLastWriteTimeUtc(fileDaConsiderare.FullName).ToString());

                                        // Must run before ImprontaMD5 and ImprontaSha256 are read,
                                        // because those two values are printed straight after.
                                        allegatoCorrente.CalcolaImpronte();
                                        AccodaTesto("    Impronta MD5: ", FontStyle.Bold);
                                        AccodaTesto(allegatoCorrente.ImprontaMD5 + Environment.NewLine);

                                        AccodaTesto("Impronta SHA256: ", FontStyle.Bold);
                                        AccodaTesto(allegatoCorrente.ImprontaSha256 + Environment.NewLine + Environment.NewLine);
                                    }
                                }
                                // The appended text moved every later position, so the value
                                // SostituisciTesto returned earlier no longer applies; the next
                                // placeholder is searched again from position 0.
                                indexStartChar = rtbRelazione.rtbDoc.Text.IndexOf("[?", 0);
                            }
                            break;
                        }
                    case "DataLuogo":
                        // The date and place text comes from AttestazioneConformità and is keyed
                        // by the lawyer's CodUtente.
                        indexStartChar = SostituisciTesto(indexStartChar, indexEndChar, AttestazioneConformità.GetDataLuogo(this.Avvocato.CodUtente, false));
                        break;
                    case "LuogoData":
                        indexStartChar = SostituisciTesto(indexStartChar, indexEndChar, AttestazioneConformità.GetLuogoData(this.Avvocato.CodUtente));
                        break;
                    case "FirmaAvvocato":
                        indexStartChar = SostituisciTesto(indexStartChar, indexEndChar, "Avv. " + this.Avvocato.Nome + " " + this.Avvocato.Cognome);
                        break;
                    default:
                        // Any placeholder name that is not recognised is replaced with "...", so
                        // the loop still moves forward.
                        indexStartChar = SostituisciTesto(indexStartChar, indexEndChar, puntini);
                        break;
                }
            }
        }

        /// <summary>
        /// Collapses the selection at the caret, sets a font with the same family and size but the
        /// requested style, and then inserts the text there; the caret ends up after it, ready for
        /// the next call.
        /// </summary>
        private void AccodaTesto(string StringaDaAccodare, FontStyle StileDaImpostare = FontStyle.Regular)
        {
            this.rtbRelazione.rtbDoc.Select(this.rtbRelazione.rtbDoc.SelectionStart, 0);
            this.rtbRelazione.rtbDoc.SelectionFont = new Font(this.rtbRelazione.rtbDoc.SelectionFont.FontFamily, rtbRelazione.rtbDoc.SelectionFont.SizeInPoints, StileDaImpostare); ;
            this.rtbRelazione.rtbDoc.SelectedText = StringaDaAccodare;
        }

        /// <summary>
        /// The selection starts at the "[?" and its length adds 2 so it covers the closing "?]"; in
        /// "[?FirmaAvvocato?]", start 5 and end 20 give Select(5, 17). The return value is the
        /// first remaining "[?" searched from the start of the document.
        /// </summary>
        private int SostituisciTesto(int PositionStart, int PositionEnd, string StringaDaAccodare)
        {
            rtbRelazione.rtbDoc.Select(PositionStart, PositionEnd - PositionStart + 2);
            rtbRelazione.rtbDoc.SelectedText = StringaDaAccodare;
            return rtbRelazione.rtbDoc.Text.IndexOf("[?", 0);
        }

        /// <summary>
        /// Gives the file name, then " - Descrizione" when the description is not "", then a
        /// newline.
        /// </summary>
        private string GetRigaFile(AllegatoNotificazione Allegato, bool IsLastFileOfCiclo)
        {
            return Allegato.NomeFile + (Allegato.Descrizione == "" ? "" : " - " + Allegato.Descrizione) + Environment.NewLine;
        }

        private void _btnImporta_Click(object sender, EventArgs e)
        {
            //Evidenzio lo sfondo dell'intero documento
            this.rtbRelazione.rtbDoc.SelectAll();
            // Every character's background is set to white before the PDF is created, so the
            // output carries no highlight colour.
            this.rtbRelazione.rtbDoc.SelectionBackColor = Color.White;
            this.rtbRelazione.rtbDoc.DeselectAll();
            // The output uses the folder and base name set in importaRtf, and PathRelata below is
            // built from those same values.
            rtbRelazione.CreaPDF();

            PathRelata = Path.Combine(VariabiliGlobali.strPathTempLocale, "Relata.pdf");
            // Setting DialogResult closes the modal form and returns OK to the caller.
            DialogResult = DialogResult.OK;
        }

        private void _btnAbort_Click(object sender, EventArgs e)
        {
            // Closes the modal form with Cancel, and PathRelata stays unset.
            DialogResult = DialogResult.Cancel;
        }

        private void Relazione_Shown(object sender, EventArgs e)
        {
            // The warning tells the user that missing data was filled with "..." and asks them to
            // review the document before importing it.
            MessageBox.Show("Verificare attentamente l'intero documento generato.\r\n" +
                "I campi sono stati automaticamente compilati con le relative informazioni, se presenti.\n" +
                "Viceversa sono stati apposti i '" + puntini + "'. ",
                "ATTENZIONE!", MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }
    }
}
