/*
 * Models a stored mail message backed by an .eml file, a database row, or both, and builds reply
 * and forward drafts from it. A message is built either from an .eml path, parsed through
 * MailClient.GetIMailFromEml for subject, date and sender, or from a DataRow whose columns fill
 * the fields and locate the file. The file and iMail fields are shared state: the body properties
 * parse the file on demand and cache the result in iMail, and Move relocates the file and clears
 * that cache. Rispondi and Inoltra add an HTML header block to the original body and create an
 * EmailBozza. Allegato wraps one attachment of a parsed message by its index.
 */
using System;
using System.IO;
using Utilities;
using System.Data;
using System.Text;
using System.Collections.Generic;
using Limilabs.Mail;
using MailManager.Mail;
using System.Linq;

namespace MailManager.Messages
{
    public abstract class Email
    {
        public const string POSTACERT_EML = "postacert.eml";
        public readonly long ID;
        public readonly long CodUtente;
        public readonly string Proprietario; 
        public readonly string Oggetto;
        public readonly DateTime? DataInviato;
        public readonly string Mittente;
        /// <summary>
        /// The .eml backing this message. It can be null when the database row gave no usable path
        /// or the path could not be resolved.
        /// </summary>
        protected internal FileInfo file;
        /// <summary>
        /// Cache of the parsed file, filled lazily by HtmlOTesto, Testo, Rispondi and Inoltra and
        /// cleared by Move.
        /// </summary>
        protected internal IMail iMail;
        public string RifInternoPratica;
        public Int64? CodPratica;
        public string DescrizionePct;
        public Int64? IdPct;
        public Int64? IdNotificazione;
        public string DescrizioneNotificazione;
        public string MittentiMail;
        
        public Allegato[] Allegati
        {
            get
            {
                // Null when there is no file. When a file is recorded but missing on disk, this
                // throws.
                if (this.file == null) return null;
                if (!this.file.Exists)
                    throw new FileNotFoundException("Impossibile ottenere gli allegati da una mail senza"
                        + "un file esistente associato");

                // The file is parsed again on each access, independently of the iMail cache. Each
                // Allegato therefore holds its own parsed copy.
                IMail email = MailClient.GetIMailFromEml(this.file.FullName);
                Allegato[] res = new Allegato[email.Attachments.Count];
                int i = 0;
                // The captured counter i advances once per attachment as ToArray enumerates, so
                // the Allegato objects get indices 0, 1, 2 and so on, in attachment order.
                return email.Attachments.Select(a => new Allegato(email, i++)).ToArray();
            }
        }
        public FileInfo EmlFile
        {
            get
            {
                if (this.file == null) return null;
                // A new FileInfo is returned so the caller sees the file's current state rather
                // than cached attributes.
                return new FileInfo(this.file.FullName);
            }
        }

        public string HtmlOTesto
        {
            get
            {
                if (this.file == null || !this.file.Exists)
                    return null;
                // Parses once and caches, so later calls, and Testo, reuse the same IMail until
                // Move clears it.
                if (this.iMail == null)
                    this.iMail = MailClient.GetIMailFromEml(this.file.FullName);
                // HTML is preferred, and plain text is returned only when the message is not HTML.
                if (this.iMail.IsHtml)
                    return this.iMail.Html;
                else
                    return this.iMail.Text;
            }
        }
        /// <summary>
        /// Same result as HtmlOTesto, but it parses into a local variable and leaves the iMail
        /// cache untouched.
        /// </summary>
        public string GetHtmlOTestoOnTheFly
        {
            get
            {
                if (this.file == null || !this.file.Exists)
                    return null;

                    IMail iMail = MailClient.GetIMailFromEml(this.file.FullName);
                string htmlOrText = (iMail.IsHtml) ? iMail.Html : iMail.Text;
                iMail = null;
                return htmlOrText;
            }
        }
        public string Testo
        {
            get
            {
                if (this.file == null || !this.file.Exists)
                    return null;
                if (this.iMail == null)
                    this.iMail = MailClient.GetIMailFromEml(this.file.FullName);
                // The body is returned as plain text even for HTML messages, using the cached
                // parse.
                return this.iMail.GetBodyAsText();
            }
        }

        #region Static helper methods To Use when creating new File from _db

        /// <summary>
        /// DBNull becomes null. Any other value goes through Convert.ToInt32.
        /// </summary>
        protected static int? ConvertToInt32Nullable(object DbValue)
        {
            if (DbValue == DBNull.Value)
                return null;
            else
                return Convert.ToInt32(DbValue);
        }
        protected static DateTime? ConvertToDateTimeNullable(object DbValue)
        {
            if (DbValue == DBNull.Value)
                return null;
            else
                return Convert.ToDateTime(DbValue);
        }
        #endregion


        public void Move(string newPath, string newFileName = null)
        {
            // Creating the directory does nothing if it already exists, so the move target folder
            // is always present.
            new DirectoryInfo(newPath).Create();

            if (this.file != null && File.Exists(file.FullName))
            {
                string newFilePath = Path.Combine(newPath, newFileName ?? file.Name);
                // An exact-match path means nothing to do. A path that differs only in letter case
                // falls through and performs a rename.
                if (!(newFilePath.Equals(this.file.FullName)))
                {
                    // An existing target file is deleted so the move overwrites it. It is kept
                    // when it is the same file under different casing, because deleting it would
                    // remove the source.
                    if (File.Exists(newFilePath) && !newFilePath.Equals(this.file.FullName, StringComparison.OrdinalIgnoreCase)) File.Delete(newFilePath);
                    this.file.MoveTo(newFilePath);
                    // FileInfo.MoveTo points this.file at the new location. The cached parse is
                    // dropped so the next read reparses from there.
                    this.iMail = null;
                }
            }
        }
        internal Email(string emlFullPath, string mittente) : this(emlFullPath)
        {
            // The path constructor runs first. A non-null mittente passed here then replaces the
            // sender taken from the first From address.
            this.Mittente = mittente ?? (iMail.From.Count > 0 ? iMail.From[0].Address : "");
        }
        public Email(string emlFullPath) 
        {
            // A missing file throws. When construction succeeds, file and iMail are always set,
            // while ID and CodUtente stay 0.
            if (!File.Exists(emlFullPath))
                throw new FileNotFoundException("Il file specificato non esiste");
            this.file = new FileInfo(emlFullPath);
            iMail = MailClient.GetIMailFromEml(this.file.FullName);
            this.Oggetto = iMail.Subject;
            this.DataInviato = iMail.Date;
            this.Mittente = iMail.From.Count > 0 ? iMail.From[0].Address : "";
        }

        public Email(DataRow RigaDb)
        {
            this.ID = Convert.ToInt32(RigaDb["ID"]);
            this.CodUtente = Convert.ToInt32(RigaDb["CodUtente"]);
            this.Proprietario = RigaDb["Proprietario"].ToString();
            this.Oggetto = RigaDb["Oggetto"].ToString();
            this.DataInviato = ConvertToDateTimeNullable(RigaDb["DataInviato"]);
            this.Mittente = RigaDb["Mittente"].ToString();
            this.RifInternoPratica = RigaDb["RifInternoPratica"].ToString();
            this.CodPratica = ConvertToInt32Nullable(RigaDb["CodPratica"]);
            this.DescrizionePct = RigaDb["DescrizionePct"].ToString();
            this.IdPct = ConvertToInt32Nullable(RigaDb["IdPct"]);
            this.DescrizioneNotificazione = RigaDb["DescrizioneNotificazione"].ToString();
            this.IdNotificazione = ConvertToInt32Nullable(RigaDb["IdNotificazione"]);

            // The file is attached only when both the folder and the file name are non-empty.
            // Otherwise file stays null.
            if (RigaDb["FileName"].ToString().Length > 0 && RigaDb["FullFolderName"].ToString().Length > 0)
            {
                string path = Path.Combine(RigaDb["FullFolderName"].ToString(), RigaDb["FileName"].ToString());
                try
                {
                    this.file = new FileInfo(path);
                }
                catch (PathTooLongException)
                {
                    try
                    {
                        // When the combined path is too long, the folder is searched through
                        // Utilita.CercaFile using the first 100 characters of the stored name.
                        FileInfo fi = Utilita.CercaFile(RigaDb["FullFolderName"].ToString(),
                            RigaDb["FileName"].ToString().Substring(0, 100));
                        if (fi != null)
                        {
                            this.file = fi;
                            // A file found this way has its actual name written back to
                            // EmailScaricate for this ID, so later loads use that name.
                            List<System.Data.OleDb.OleDbParameter> par =
                                new List<System.Data.OleDb.OleDbParameter>(10);
                            par.Add(new System.Data.OleDb.OleDbParameter("nomeFile", this.file.Name));
                            par.Add(new System.Data.OleDb.OleDbParameter("ID", Convert.ToInt32(RigaDb["ID"])));
                            DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda
                                , "UPDATE EmailScaricate SET FileName = @nomeFile WHERE ID = @ID", par);
                        }
                    }
                    catch (Exception ex)
                    {
                        // Failures of the fallback are logged and swallowed, leaving file null, so
                        // the file-based properties then return null.
                        GestioneErrori.WriteLogError(VarUtilities.LogType.Database_Generico, ex);
                    }
                }
                catch (Exception ex)
                {
                    GestioneErrori.WriteLogError(VarUtilities.LogType.Database_Generico, ex);
                }
            }
        }




        public bool EsisteFileEml()
        {
            return this.EmlFile != null && File.Exists(this.EmlFile.FullName);
        }
        public static EmailBozza Rispondi(Email MailDaRispondere)
        {
            if (MailDaRispondere == null) return null;
            // Loads the parsed message when it is not cached yet. A message without a file skips
            // this and ends up with a null body.
            if (MailDaRispondere.iMail == null && MailDaRispondere.file != null)
                MailDaRispondere.iMail = MailClient.GetIMailFromEml(MailDaRispondere.file.FullName);

            // The reply body is the From/To/date/subject block followed by the original HTML or
            // text.
            string mailHtml = MailDaRispondere.CreaIntestazioneHtmlPerInoltroOrRisposta() + MailDaRispondere.HtmlOTesto;
            EmailBozza bozza = null;
            string oggetto = "R: " + MailDaRispondere.Oggetto;

            bozza = EmailBozza.CreaBozza(MailDaRispondere.CodPratica, mailHtml, oggetto);

            // The original sender is stored as the draft's only recipient, and only when CreaBozza
            // returned a draft.
            if (bozza != null)
                DestinatarioEmail.SalvaNelDb(new List<DestinatarioEmail>() { new DestinatarioEmail(bozza.ID, MailDaRispondere.Mittente) });

            return bozza;
        }
        public static EmailBozza Inoltra(List<Email> MailDaInoltrare, Int64? CodPratica = null)
        {
            // An empty list produces no draft and returns null.
            if (MailDaInoltrare.Count == 0) return null;

            bool allegaFilesEml = false;
            string bodyMsg = "";
            string Oggetto = "";

            List<FileInfo> AllegatiMailDaEml = new List<FileInfo>();
            EmailBozza bozza;

            //Chiaramente se una deve essere inoltrata, non lo faccio come se fossero 10 ...
            if (MailDaInoltrare.Count == 1)
            {
                Email mail = MailDaInoltrare[0];
                if (mail.iMail == null && mail.file != null)
                    mail.iMail = MailClient.GetIMailFromEml(mail.file.FullName);
                // With a single message, its content is quoted inline under the header block and
                // its attachments are extracted so the draft can carry them.
                bodyMsg = mail.CreaIntestazioneHtmlPerInoltroOrRisposta() + mail.HtmlOTesto;
                Oggetto = "I: " + mail.Oggetto;
                allegaFilesEml = true;
                // When a file with the same name, ignoring case, is already in the list, the
                // attachment is saved in a new GUID-named folder under the temp directory. For
                // example, a second "doc.pdf" goes to temp\<guid>\doc.pdf instead of overwriting
                // the first.
                foreach (Allegato alle in mail.Allegati ?? new Allegato[0])
                    AllegatiMailDaEml.Add(alle.SalvaSuDisco(AllegatiMailDaEml.Any(x => string.Equals(x.Name, alle.NomeFile, StringComparison.OrdinalIgnoreCase))
                        ? Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N")) : ""));
            }
            else
            {
                // With several messages, the body and subject stay empty and each message's .eml
                // file is attached whole.
                foreach (Email mail in MailDaInoltrare)
                    AllegatiMailDaEml.Add(mail.EmlFile);
            }

            //Creo bozza
            bozza = EmailBozza.CreaBozza(CodPratica, bodyMsg, Oggetto, AllegatiMailDaEml);

            // Only the temporary copies extracted for a single message are deleted after the draft
            // exists. The original .eml files attached for multiple messages are kept.
            if (allegaFilesEml)
            {
                foreach (FileInfo f in AllegatiMailDaEml)
                    Utilita.DeleteFile(f);
            }
            return bozza;
        }

        /// <summary>
        /// Each value is HTML-encoded so characters such as &lt; or &amp; in addresses or the
        /// subject cannot break the quoted header table.
        /// </summary>
        private string CreaIntestazioneHtmlPerInoltroOrRisposta()
        {
            StringBuilder html = new StringBuilder();
            html.Append("<hr>");
            html.Append("<br/>");

            html.Append("<table  width=\"80%\">");
            html.Append("<tr><td width=\"80px\"><b>Da: </b></td><td>" + System.Net.WebUtility.HtmlEncode(this.Mittente) + "</td></tr>");
            html.Append("<tr><td width=\"80px\"><b>A: </b></td><td>" + System.Net.WebUtility.HtmlEncode(this.GetDestinatariMail()) + "</td></tr>");
            html.Append("<tr><td width=\"80px\"><b>Data invio: </b></td><td>" + System.Net.WebUtility.HtmlEncode(this.DataInviato.ToString()) + "</td></tr>");
            html.Append("<tr><td width=\"80px\"><b>Oggetto: </b></td><td>" + System.Net.WebUtility.HtmlEncode(this.Oggetto) + "</td></tr>");
            html.Append("</table>");

            html.Append("<br/>");

            return html.ToString();
        }
        public string GetDestinatariMail()
        {
            if(this is EmailRicevuta)
            {
                // Recipients of a received message are joined with "; ". A message without
                // recipients gives an empty string.
                return String.Join<string>("; ", (this as EmailRicevuta).Destinatari ?? new string[0]);
            }

            if (this is EmailInviata)
                return (this as EmailInviata).Destinatario;

            return "[sconosciuto]";
        }
    }

    public class Allegato
    {
        internal readonly IMail iMail;
        private readonly int indice;
        public readonly long Dimensione;
        public readonly string NomeFile;
        internal Allegato(IMail iMail, int indice)
        {
            // A negative index returns early and leaves every field at its default, including a
            // null iMail.
            if (indice < 0) return;
            this.iMail = iMail;
            this.indice = indice;
            this.Dimensione = iMail.Attachments[indice].Size;
            // SafeFileName is the attachment's name in a form usable as a file name, and
            // SalvaSuDisco uses it as the default name.
            this.NomeFile = iMail.Attachments[indice].SafeFileName;
        }
        /// <summary>
        /// Salva l'allegato della email su disco con il nome voluto
        /// </summary>
        public FileInfo SalvaSuDisco(string OutputDirectory = "", string OutputFileName = "")
        {
            // Without a directory the temp folder is used, and without a name the attachment's
            // NomeFile is used.
            if (string.IsNullOrWhiteSpace(OutputDirectory))
                OutputDirectory = Path.GetTempPath();
            if (!Directory.Exists(OutputDirectory))
                Directory.CreateDirectory(OutputDirectory);
            if (string.IsNullOrWhiteSpace(OutputFileName))
                OutputFileName = this.NomeFile;

            string filePath = Path.Combine(OutputDirectory, OutputFileName);
            // Any file already at the target path is removed through Utilita.DeleteFile before the
            // attachment is saved.
            Utilita.DeleteFile(filePath, false, true);
            iMail.Attachments[indice].Save(filePath);
            return new FileInfo(filePath);
        }
        /// <summary>
        /// Salva l'allegato all'interno di uno stream aperto
        /// </summary>
        public void Salva(FileStream fs)
        {
            // The attachment content is written at the stream's current position. The stream stays
            // open and owned by the caller.
            this.iMail.Attachments[indice].GetMemoryStream().WriteTo(fs);
        }
        /// <summary>
        /// Reads a certification XML and returns the text of the first "consegna" element after
        /// "dati". It returns "" when the file is missing, the element is absent, or reading fails.
        /// </summary>
        public string ParseDatiCertXml(FileInfo fileDatiCert)
        {
            string dataOraInvio = "";
            if (System.IO.File.Exists(fileDatiCert.FullName))
            {
                try
                {
                    using (System.Xml.XmlTextReader textReader = new System.Xml.XmlTextReader(fileDatiCert.FullName))
                    {
                        // With no resolver, external DTDs and entities referenced by the XML are
                        // not fetched.
                        textReader.XmlResolver = null;

                        textReader.ReadToFollowing("dati");
                        textReader.ReadToFollowing("consegna");
                        // ReadToFollowing stops at end of file when the element is missing, so the
                        // EOF check leaves the result as "".
                        if (!textReader.EOF)
                            dataOraInvio = textReader.ReadElementContentAsString();

                    }
                }
                catch { }
            }
            return dataOraInvio;
        }
    }
}
