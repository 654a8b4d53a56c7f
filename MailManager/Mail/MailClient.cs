/*
 * Downloads mail from a list of IMAP accounts and saves each new message as an .eml file, and
 * keeps a local OLE DB table of which UIDs each mailbox has already fetched. saveMessages and
 * redownloadMessages run as BackgroundWorker DoWork handlers and report their outcome through
 * RisultatoDownload and e.Result. The work on the message database is passed in as delegates,
 * which differ by constructor. The first constructor sets up full downloads and the second
 * re-fetches chosen messages. Shared state matters: SetEmailAttiva switches the mailbox, server
 * and credentials fields, and storeDownloaded, removeMissing, the file names and the delegate
 * calls all read MAILBOX_NAME.
 */
using Limilabs.Client.IMAP;
using Limilabs.Mail;
using Limilabs.Mail.Headers;
using MailManager.Filtering;
using MailManager.Messages;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text;
using System.Security;
using System.Security.Authentication;
using System.Security.Permissions;
using System.Text.RegularExpressions;
using Limilabs.Client;
using Utilities;

namespace MailManager.Mail
{
    public class MailClient
    {
        /// <summary>
        /// Outcome of the last worker run. It starts as Sconosciuto, the handlers set Successo at
        /// their start, and they overwrite it on mailbox mismatch, cancellation or exception.
        /// </summary>
        public enum RisultatoDownloadEmail
        {
            ErroreGenerico,
            ErroreTriedToReadAline,
            ErroreMailBoxNonCorrispondente,
            Sconosciuto,
            Successo,
            InterrottoDaUtente
        }
        /// <summary>
        /// Result of testCredentials. The negative values separate a refused login from any other
        /// server failure.
        /// </summary>
        public enum ConnectionTest
        {
            OK = 0,
            LOGIN = -1,
            SERVER = -2
        }
        public struct ErroreMailManager
        {
            public string MessaggioErrore;
            public string TitoloFinestra;
        }
        public const string FILENAME_SEPARATOR = "-";//º°€ Separatore usato per i nomi delle mail tra l'id e la mailbox, per poter estrarre la mailbox se questa è contenuta nel nome
        public const string RdA = "RdA";
        public const string RdAC = "RdAC";
        public const string RdMC = "RdNonConsegna";
        /// <summary>
        /// Accounts in download order: every PEC account first, then the others, each group in the
        /// order it was passed in.
        /// </summary>
        private List<EmailAccount> AccountsEmail;
        private string SERVER;
        public string MAILBOX_NAME;
        readonly private long CODUTENTE;
        private string USERNAME;
        private string PASSWORD;
        private short PORT;
        readonly private short TIMEOUT;
        /// <summary>
        /// The Jet OLE DB connection string, built once in the constructor. storeDownloaded and
        /// removeMissing open a new connection with it on each call.
        /// </summary>
        readonly private string CONN_STRING;
        public const string ACCETTAZIONE = "ACCETTAZIONE: ";
        public const string CONSEGNA = "CONSEGNA: ";
        public const string MANCATA_CONSEGNA = "AVVISO DI MANCATA CONSEGNA: ";
        /// <summary>
        /// Callers read this after the worker completes. It is public and mutable so that the
        /// handlers can write it from the worker thread.
        /// </summary>
        public RisultatoDownloadEmail RisultatoDownload = RisultatoDownloadEmail.Sconosciuto;

        /// <summary>
        /// Search filters that are combined with OR for the default PEC account. Only the first
        /// constructor sets them.
        /// </summary>
        ICollection<Filter> filters;
        /// <summary>
        /// Messages to fetch again. Only the second constructor sets them, and redownloadMessages
        /// reads them.
        /// </summary>
        List<EmailRicevuta> DaRiscaricare;
        private SmistaMessaggioDelegate smistaMessaggio;
        public delegate void SmistaMessaggioDelegate(   EmailRicevuta msg, string mittenteVero, string EmailPEC, long CodUtenteEmail, bool IsPecRegInde, bool IsPec);
        private SovrascriviEmlDelegate sovrascriviEml;
        public delegate void SovrascriviEmlDelegate(EmailRicevuta NuovaMail, EmailRicevuta VecchiaMail);

        private EsistegiàDelegate EsisteGià;
        /// <summary>
        /// Looks up a message in the application database. saveMessages treats a result greater
        /// than zero as the id of an existing row, and any other value as a new message.
        /// </summary>
        public delegate long EsistegiàDelegate(string MailBox, long Uid, string MessageId, string Oggetto, DateTime? DataInvio, DateTime? DataRicezione);
        private UpdateMailOnDbDelegate UpdateMailOnDb;
        public delegate void UpdateMailOnDbDelegate(long Id, long Uid, string MessageId);

        /// <summary>
        /// Constructor for saveMessages. It throws if the filter collection is empty, because
        /// saveMessages calls filters.First() for the default PEC account.
        /// </summary>
        public MailClient(string dbPath, string dbPassword, SmistaMessaggioDelegate smd, EsistegiàDelegate esisteGiàSulDb, UpdateMailOnDbDelegate AggiornaMailOnDb, long CodUtenteAgenda, List<EmailAccount> AccountsEmail, ICollection<Filter> filters, short timeout)
            :this(dbPath, dbPassword, CodUtenteAgenda, AccountsEmail, timeout)
        {
           
            if (filters.Count == 0) throw new ArgumentException("Deve essere specificato almeno un filtro");
            this.smistaMessaggio = smd;
            this.EsisteGià = esisteGiàSulDb;
            this.UpdateMailOnDb = AggiornaMailOnDb;
            this.filters = filters;
           
        }

        /// <summary>
        /// Constructor for redownloadMessages. It leaves smistaMessaggio, EsisteGià, UpdateMailOnDb
        /// and filters null, so saveMessages needs an instance built by the other constructor.
        /// </summary>
        public MailClient(string dbPath, string dbPassword,  SovrascriviEmlDelegate overWriteEml, long CodUtenteAgenda, List<EmailAccount> AccountsEmail, List<EmailRicevuta> DaRiscaricare, short timeout) 
            :this(dbPath, dbPassword, CodUtenteAgenda, AccountsEmail, timeout)
        {
         
            this.sovrascriviEml = overWriteEml;
            this.DaRiscaricare = DaRiscaricare;
        }

        /// <summary>
        /// Shared setup for both public constructors. It reorders the accounts with PEC first and
        /// makes the first one active. An empty account list makes First() throw
        /// InvalidOperationException.
        /// </summary>
        MailClient(string dbPath, string dbPassword, long CodUtenteAgenda, List<EmailAccount> AccountsEmailDaUtilizzare, short timeout)
        {
            this.CODUTENTE = CodUtenteAgenda;
            this.TIMEOUT = timeout;
            this.CONN_STRING = "Provider=Microsoft.Jet.OLEDB.4.0;Data Source=" + dbPath + ";Jet OLEDB:Database Password=" + dbPassword;
            RisultatoDownload = RisultatoDownloadEmail.Sconosciuto;
            this.AccountsEmail = new List<EmailAccount>(AccountsEmailDaUtilizzare.Count);
            this.AccountsEmail.AddRange(AccountsEmailDaUtilizzare.Where(acc => acc.IsPec).ToList());
            this.AccountsEmail.AddRange(AccountsEmailDaUtilizzare.Where(acc=>!acc.IsPec).ToList());
            // Until saveMessages switches accounts, the active mailbox is the first PEC account,
            // or the first account if none is PEC. This is the mailbox redownloadMessages checks
            // against.
            SetEmailAttiva(this.AccountsEmail.First());
        }

        /// <summary>
        /// Copies one account's connection data into the instance fields, which are used afterwards
        /// by the IMAP calls, the file names and the UID table.
        /// </summary>
        private void SetEmailAttiva(EmailAccount MailAccount)
        {
            this.MAILBOX_NAME = MailAccount.MailBoxAddress;
            this.USERNAME = MailAccount.Username;
            this.PASSWORD = MailAccount.Password;
            this.SERVER = MailAccount.ImapServer;
            this.PORT = MailAccount.ImapPort;
        }
       
        /// <summary>
        /// Opens and immediately disposes a connection to check an account. A NO response means the
        /// server refused the credentials and gives LOGIN. Any other IMAP response error, or a
        /// ServerException, gives SERVER. Other exceptions, such as socket or TLS failures,
        /// propagate to the caller.
        /// </summary>
        public static ConnectionTest testCredentials(EmailAccount Account, short TimeoutInSeconds)
        {
            try
            {
                using (MailClient.LoginIntoMailAccount(Account, TimeoutInSeconds))
                {
                    return ConnectionTest.OK;
                }
            }
            catch (ImapResponseException e)
            {
                if(e.Response.Status==ImapResponseStatus.No)
                    return ConnectionTest.LOGIN;
                return ConnectionTest.SERVER;
            }
            catch (ServerException)
            {
                return ConnectionTest.SERVER;
            }
        }

        /// <summary>
        /// Removes each of the nine characters in invlidChars wherever they occur. For example,
        /// "a:b?c.eml" becomes "abc.eml".
        /// </summary>
        private static string CleanFileNameString(string fileName)
        {
            StringBuilder result = new StringBuilder(fileName);
            string invlidChars = @":?*/\<>|""";
            for (int i = 0; i < invlidChars.Length; i++)
            {
                result = result.Replace(invlidChars[i].ToString(), "");
            }
            return result.ToString();
        }

        /// <summary>
        /// Returns a connected, logged-in Imap that the caller owns and must dispose. The send
        /// timeout copies the receive timeout, and only TLS 1.2 is enabled. UseBestLogin picks the
        /// authentication method. A refused login throws ImapResponseException, which
        /// testCredentials relies on.
        /// </summary>
        private static Imap LoginIntoMailAccount(EmailAccount Account, short TimeoutInSeconds)
        {
            var imap = new Imap { ReceiveTimeout = TimeSpan.FromSeconds(TimeoutInSeconds) };
            imap.SendTimeout = imap.ReceiveTimeout;
            imap.SSLConfiguration.EnabledSslProtocols = SslProtocols.Tls12;
            imap.ConnectSSL(Account.ImapServer, Account.ImapPort);
            imap.UseBestLogin(Account.Username, Account.Password);
            return imap;
        }

        /// <summary>
        /// DoWork handler that fetches the messages in DaRiscaricare again and replaces their
        /// stored copies through sovrascriviEml. e.Argument must be the target folder path.
        /// e.Result stays false unless the loop finishes. Each message is reported through
        /// ReportProgress as a KeyValuePair of the message and whether it was found.
        /// </summary>
        public void redownloadMessages(object sender, DoWorkEventArgs e)
        {
            e.Result = false ;
            try
            {
                //----------------------------------Controllo che le mail siano della mailbox attuale----------------------------------
                foreach (EmailRicevuta m in DaRiscaricare)
                {
                    // The whole batch is rejected before anything is downloaded if any message
                    // belongs to a mailbox other than the active one. The comparison ignores case.
                    if(!m.EmailUtente.Equals(this.MAILBOX_NAME, StringComparison.OrdinalIgnoreCase))
                    {
                        this.RisultatoDownload = RisultatoDownloadEmail.ErroreMailBoxNonCorrispondente ;
                        GestioneErrori.WriteMessageToLog(VarUtilities.LogType.Email , "Una o più mail che l'utente ha provato a riscaricare sono legate a una mailbox diversa da quella attuale", false);
                        return;
                    }
                }
                this.RisultatoDownload = RisultatoDownloadEmail.Successo; 
                BackgroundWorker worker = (BackgroundWorker)sender;
                string percorso = e.Argument as string;
                if (percorso == null) throw new ArgumentNullException("Non è stato passato il percorso della cartella Email/temp");
                //Creazione della cartella Email/temp (tranquilli..non da errore se esiste già)
                if(!Directory.Exists(percorso))
                {
                    Directory.CreateDirectory(percorso);
                }
                if (worker.CancellationPending)
                {
                    this.RisultatoDownload= RisultatoDownloadEmail.InterrottoDaUtente;
                    return;
                }
                // Connects with its own Imap setup rather than LoginIntoMailAccount. Here it uses
                // plain Login and leaves the library's default SSL protocol settings.
                using (Imap imap = new Imap())
                {
                    imap.ReceiveTimeout = TimeSpan.FromSeconds(TIMEOUT);
                    imap.SendTimeout = TimeSpan.FromSeconds(TIMEOUT);
                    imap.ConnectSSL(this.SERVER, this.PORT);
                    imap.Login(this.USERNAME, this.PASSWORD);
                    imap.SelectInbox();
                    foreach (EmailRicevuta eric in DaRiscaricare)
                    {
                        if (worker.CancellationPending)
                        {
                            this.RisultatoDownload = RisultatoDownloadEmail.InterrottoDaUtente;
                            return;
                        }
                        string messageId = eric.MessageId;
                        long uid = eric.Uid;
                        // The first lookup uses the stored UID. The empty-result checks below
                        // treat null and zero bytes the same way.
                        byte[] emlFile = imap.PeekMessageByUID(eric.Uid);
                        if (emlFile == null || emlFile.Length==0)//Se il messaggio era stato eliminato, l'Uid sul server cambia, e bisogna ricercarlo
                        {
                            if (!string.IsNullOrEmpty(eric.MessageId))//Probabilmente vecchio, comunque lo salvava solo nella mailbox in questione
                            {
                                // The second lookup searches the inbox by Message-ID. If there are
                                // several matches, the first UID returned is used.
                                LinkedList<long> trovate = new LinkedList<long>(imap.Search(Expression.MessageId(eric.MessageId)));
                                if (trovate.Count > 0)
                                {
                                    uid = trovate.First();
                                    emlFile = imap.PeekMessageByUID(uid);
                                }
                            }
                        }
                        // The last lookup matches by subject and by the sent date as both the
                        // lower and upper bound. If DataInviato is null, .Value throws, and the
                        // catch below ends the whole run with ErroreGenerico.
                        if (emlFile == null || emlFile.Length == 0) 
                        {
                                //Primo tentativo fallito, ora cerco un MessageId:
                                //Come soggetto, la data simile
                                ICriterion criterio = new FilterAnd(
                                    new FilterSubject(eric.Oggetto),
                                    new FilterSince(eric.DataInviato.Value),
                                    new FilterUntil(eric.DataInviato.Value)
                                    ).getExpression();
                                LinkedList<long> trovate = new LinkedList<long>(imap.Search(criterio));
                                if (trovate.Count > 0)
                                {
                                    uid = trovate.First();
                                    emlFile = imap.PeekMessageByUID(uid);
                                    // A message found this way may have a different Message-ID, so
                                    // it is read from the downloaded bytes. That value goes into
                                    // the new record.
                                    messageId = new MailBuilder().CreateFromEml(emlFile).MessageID;
                                }
                        }
                        if (emlFile == null || emlFile.Length == 0)
                        {
                            worker.ReportProgress(0, new KeyValuePair<EmailRicevuta, bool>(eric, false));
                            continue;
                        }
                        // The file name comes from the database id, so a message with ID 42 is
                        // written to "42_RedownloadedMail.eml". Fetching it again overwrites that
                        // file.
                        string percorsoCompleto = Path.Combine(percorso, eric.ID.ToString()+"_RedownloadedMail.eml");
                        File.WriteAllBytes(percorsoCompleto, emlFile);
                        //Creo l'oggetto emailricevuta, identico al precedente ma con nuova path, uid, e downloaddate
                        EmailRicevuta nuovaEmail = new EmailRicevuta(percorsoCompleto, eric.Mittente, uid, messageId, eric.DataRicevuto, DateTime.Now);
                        sovrascriviEml(nuovaEmail, eric);
                        // Records the UID under the active mailbox, which may be a new UID found
                        // by search, so the next saveMessages skips it.
                        storeDownloaded(uid);
                        worker.ReportProgress(0, new KeyValuePair<EmailRicevuta, bool>(eric, true));
                    }
                }
                e.Result = true;
            }
            catch (Exception exc)
            {
                // A connection dropped mid-read is reported separately so the caller can tell it
                // apart from other failures. This handler matches the full library message.
                // saveMessages matches only its prefix.
                if(exc is ServerException && exc.Message.Contains("Tried to read a line. Only '' received"))
                {
                    RisultatoDownload = RisultatoDownloadEmail.ErroreTriedToReadAline;
                }
                else
                {
                    RisultatoDownload = RisultatoDownloadEmail.ErroreGenerico;
                }
                GestioneErrori.WriteLogError(VarUtilities.LogType.Email, exc,false);
            }
        }

        /// <summary>
        /// DoWork handler that downloads new messages from every account into the folder given in
        /// e.Argument. It sets e.Result to the list of EmailRicevuta saved in this run. Messages
        /// already known to the database are updated through UpdateMailOnDb and are not written to
        /// disk.
        /// </summary>
        public void saveMessages(object sender, DoWorkEventArgs e)//Download di più messaggi
        {
            try
            {
                this.RisultatoDownload = RisultatoDownloadEmail.Successo; 
                BackgroundWorker worker = (BackgroundWorker)sender;//Serve per dire quando abbiamo cliccato cancel
                //Il risultato del thread è una lista di EmailRicevute, con path,mittente e destinatario contenuti nelle proprietà
                string percorso = e.Argument as string;
                if (percorso == null) throw new ArgumentNullException("Non è stato passato il percorso in cui salvare la mail");
                if (percorso[percorso.Length - 1].Equals(@"\"))
                    percorso = percorso.Remove(percorso.Length - 1);
                DirectoryInfo destinazione;
                try { destinazione = new DirectoryInfo(percorso); }
                catch (Exception exc) { throw new ArgumentException("Percorso non corretto:  \"" + percorso + "\"", exc);  }
                if (!destinazione.Exists || !destinazione.Attributes.HasFlag(FileAttributes.Directory))
                    throw new ArgumentException("Il percorso non esiste o non è una directory");

                // Checks that the current AppDomain grants write access to the target directory,
                // and throws if that permission is not within its granted set.
                PermissionSet permSet = new PermissionSet(PermissionState.None);
                FileIOPermission unrestricted = new FileIOPermission(FileIOPermissionAccess.Write, destinazione.FullName);
                permSet.AddPermission(unrestricted);
                if (!permSet.IsSubsetOf(AppDomain.CurrentDomain.PermissionSet))
                    throw new Exception("La directory non è scrivibile.");

                // Used to pull an address out of a From display name. For example, the name
                // "Sender: abc_1" matches ": abc_1", and Substring(2) yields "abc_1".
                Regex regex = new Regex(": [A-Za-z0-9\\._\\-@]+", RegexOptions.IgnoreCase);
                List<EmailRicevuta> NuoveMail = new List<EmailRicevuta>(100);
                // The list is assigned to e.Result before the loop, so a cancellation or exception
                // still returns the messages saved up to that point. An exception thrown earlier
                // leaves e.Result unset.
                e.Result = NuoveMail;
                Limilabs.Mail.Log.Enabled = false;
                //------------------------------------Può fermarsi se è stato richiesto di fermarsi----------------------
                if (worker.CancellationPending)
                    return;
                foreach (EmailAccount singoloAccount in AccountsEmail)
                {
                    // Switching accounts here changes MAILBOX_NAME, which storeDownloaded,
                    // removeMissing, the file name and the delegate calls below all read for this
                    // account.
                    SetEmailAttiva(singoloAccount);
                    using (Imap imap = LoginIntoMailAccount(singoloAccount, TIMEOUT))
                    {
                        imap.SelectInbox();
                        LinkedList<long> ListaUid = new LinkedList<long>();
                        ICriterion criterio = null;
                        // The default PEC account searches with the OR of all filters, built left
                        // to right: with F1, F2 and F3 it is Or(Or(F1, F2), F3). Other accounts
                        // search from ScaricaMailDal, or from seven days before today when that is
                        // empty.
                        if (singoloAccount.IsPecPredefinita)
                        {
                            criterio = filters.First().getExpression();
                            foreach (Filter filtro in filters.Skip(1))
                            {
                                criterio = Expression.Or(criterio, filtro.getExpression());
                            }
                        }
                        else
                        {
                            if(singoloAccount.ScaricaMailDal.HasValue) criterio= new FilterSince(singoloAccount.ScaricaMailDal.Value).getExpression();
                            else criterio = new FilterSince(DateTime.Today.AddDays(-7)).getExpression();
                        }
                        ListaUid = new LinkedList<long>(imap.Search(criterio));
                        // Drops the UIDs already recorded for this mailbox, so only UIDs never
                        // fetched before are downloaded.
                        removeMissing(ListaUid);
                        int contaBase=0;
                        foreach (long uid in ListaUid)
                        {
                            if (worker.CancellationPending)
                                return;
                            byte[] emlFile = imap.PeekMessageByUID(uid);
                            IMail mail = new MailBuilder().CreateFromEml(emlFile);
                            // A missing Message-ID becomes an empty string, so the lookup, the
                            // update and the new EmailRicevuta never receive null.
                            if(mail.MessageID==null)
                            {
                                mail.MessageID = "";
                            }
                            // A message without recipients is still recorded, so it is not fetched
                            // again on later runs.
                            if (mail.To.Count == 0)
                            {
                                //Non considerare mail senza destinatario
                                storeDownloaded(uid);
                                continue;
                            }

                            // Builds the path from the directory, the UID, FILENAME_SEPARATOR and
                            // the mailbox. For example, UID 57 gives "<dir>/57-<mailbox>.eml". The
                            // path is unique for each mailbox and UID.
                            FileInfo fileSalvato = new FileInfo(string.Concat(new object[]
                            {
                                destinazione, "/", uid, FILENAME_SEPARATOR, MAILBOX_NAME, ".eml"
                            }));
                            //Estrazione mittente pulito
                            string mittente = "";
                            // The sender is the regex capture from the display name when there is
                            // one, and otherwise the bare address. It stays empty if the message
                            // has no From.
                            if (mail.From.Count > 0)
                            {
                                if (!string.IsNullOrWhiteSpace(mail.From[0].Name))
                                {
                                    Match match = regex.Match(mail.From[0].Name);
                                    if (match.Value != "")
                                        mittente = match.Value.Substring(2);
                                    else mittente = mail.From[0].Address;
                                }
                                else mittente = mail.From[0].Address;
                            }
                            
                            // The receive date is taken from the last Received header the library
                            // parsed. It is null if there are none.
                            DateTime? dataRicezione = (mail.Received.Count>0? mail.Received.Last().Date : (DateTime?) null);
                            long idDb = this.EsisteGià(this.MAILBOX_NAME, uid, mail.MessageID, mail.Subject, mail.Date, dataRicezione);
                            if (idDb > 0)
                            {
                                //Se era|è su db, aggiorno i dati legati al file;
                                UpdateMailOnDb(idDb, uid, mail.MessageID);
                            }
                            else
                            {
                                // Only new messages are written to disk and collected. The
                                // delegate receives the account's PEC flags so it can route the
                                // message.
                                File.WriteAllBytes(fileSalvato.FullName, emlFile);
                               //Inserisco la mail appena salvata nella lista delle mail che il thread di amministrazione dovrà smistare (INSERT db) 
                                EmailRicevuta x = new EmailRicevuta(fileSalvato.FullName, mittente, uid, mail.MessageID, dataRicezione, DateTime.Now);
                                NuoveMail.Add(x);
                                //-------------------------------------ELABORAZIONE PEC--------------------------------------------
                                this.smistaMessaggio(x, mittente, MAILBOX_NAME, this.CODUTENTE, singoloAccount.IsPecPredefinita, singoloAccount.IsPec);
                            }
                            // Reached on both branches, so a message found in the database is also
                            // marked as fetched for this mailbox.
                            storeDownloaded(uid);
                            //Ogni 5 mail scaricate, per non accumulare roba inutile in RAM
                            if(contaBase>=5)
                            {
                                // The counter is checked before it is incremented, so the first
                                // collection runs on the sixth message of an account and then on
                                // every fifth message after that.
                                GC.Collect();
                                contaBase = 0;
                            }
                            contaBase++;
                        }
                    }
                }
                e.Result = NuoveMail;
                if (worker.CancellationPending)
                    return;
            }
            catch (Exception exc)
            {
                // Matches only the start of the library's message, so any "Tried to read a line."
                // variant counts as a dropped connection.
                if(exc is ServerException && exc.Message.Contains("Tried to read a line."))
                {
                    RisultatoDownload = RisultatoDownloadEmail.ErroreTriedToReadAline;
                }
                else
                {
                    RisultatoDownload = RisultatoDownloadEmail.ErroreGenerico;
                }
                GestioneErrori.WriteLogError(VarUtilities.LogType.Email, exc,false);
            }
        }
     
        /// <summary>
        /// Records that the active mailbox has fetched this UID. It inserts only if no row exists,
        /// so repeated calls keep one row per mailbox and UID. OLE DB parameters are bound by
        /// position, so the two AddWithValue calls must stay in the same order as the placeholders
        /// in both the SELECT and the INSERT.
        /// </summary>
        private void storeDownloaded(long uid)
        {
            using (OleDbConnection connection = new OleDbConnection(CONN_STRING))
            {
                if (connection.State != ConnectionState.Open) connection.Open();
                OleDbCommand scrivi = new OleDbCommand(" SELECT TOP 1 * FROM MessaggiScaricati WHERE destinatario = @destinatario AND uid = @uid ", connection);
                scrivi.Parameters.AddWithValue("@destinatario", this.MAILBOX_NAME);
                // The UID is stored as a 32-bit integer, so values are cast from long.
                scrivi.Parameters.AddWithValue("@uid", (int)uid);
                DataTable dt = new DataTable();
                dt.Load(scrivi.ExecuteReader());
                if (dt.Rows.Count==0)
                {
                    scrivi.CommandText = "INSERT INTO MessaggiScaricati (destinatario, uid) VALUES (@destinatario, @uid) ;";
                    scrivi.ExecuteNonQuery();
                }
            }
        }

        /// <summary>
        /// Syncs the table with the server for the active mailbox and trims the given list to
        /// unseen UIDs. With server UIDs {10, 11, 12} and stored rows {9, 10}, row 9 is deleted and
        /// the list becomes {11, 12}.
        /// </summary>
        private void removeMissing(ICollection<long> uids)
        {
            using (OleDbConnection connection = new OleDbConnection(CONN_STRING))
            {
                //> Rimuovi mail con uid non presenti tra quelli letti dalla cassetta, per verificare che me le salvi nuovamente
                if (connection.State != ConnectionState.Open) connection.Open();
                //Rimozione delle mail non più presenti sul server
                string removeUndownloaded = @"DELETE FROM MessaggiScaricati WHERE uid NOT IN (" + uids.Aggregate("-1 ", (current, next) => current + ", " + next) + @") AND destinatario = @pDest ";
                OleDbCommand rimuovi = new OleDbCommand(removeUndownloaded, connection);
                rimuovi.Parameters.AddWithValue("@pDest", this.MAILBOX_NAME);
                rimuovi.ExecuteNonQuery();
                //<Fine rimozione: lascia aperta
                //Recupero i restanti uid messaggi (in cui prima vi erano anche quelli rimossi) e li tolgo dalla lista
                rimuovi.CommandText = "SELECT uid FROM MessaggiScaricati  WHERE destinatario = @pDest ";
                DataTable result = new DataTable();
                result.Load(rimuovi.ExecuteReader());
                foreach (DataRow r in result.Rows)
                {
                    // Converted to long so that Remove finds the value among the LinkedList's long
                    // elements. Values not in the list are ignored.
                    uids.Remove(Convert.ToInt64(r["uid"]));
                }
            }
        }

        /// <summary>
        /// Parses an .eml file from disk into an IMail. saveAttachment wraps any failure from this
        /// call in an IOException.
        /// </summary>
        static internal IMail GetIMailFromEml(string FullPathEml)
        {
            return new MailBuilder().CreateFromEmlFile(FullPathEml);
        }

        /// <summary>
        /// va a leggere l'EML presente nel path indicato e salva, se esiste, l'allegato indicato
        /// </summary>
        /// <param name="fileEmlWithPath">Path del file eml da cui estrarre l'allegato</param>
        /// <param name="attachmentName">File, contenuto nel path passato, da estrarre dall'EML</param>
        /// <param name="pathToWriteTo">Percorso in cui salvare l'allegato</param>
        /// <returns></returns>
        public static bool saveAttachment(string fileEmlWithPath, string attachmentName, string pathToWriteTo)
        {
            // Before anything is read, the destination is checked: it must exist, be a directory
            // and be writable under the AppDomain's permission set.
            if (pathToWriteTo[pathToWriteTo.Length - 1].Equals(@"\"))
                pathToWriteTo = pathToWriteTo.Remove(pathToWriteTo.Length - 1);
            DirectoryInfo destinazione;
            try { destinazione = new DirectoryInfo(pathToWriteTo); }
            catch (Exception exc) { throw new ArgumentException("Path malformato:  \"" + pathToWriteTo + "\"", exc); }
            if (!destinazione.Exists || !destinazione.Attributes.HasFlag(FileAttributes.Directory))
                throw new ArgumentException("Il percorso non esiste o non è una directory");

            PermissionSet permSet = new PermissionSet(PermissionState.None);
            FileIOPermission unrestricted = new FileIOPermission(FileIOPermissionAccess.Write, destinazione.FullName);
            permSet.AddPermission(unrestricted);
            if (!permSet.IsSubsetOf(AppDomain.CurrentDomain.PermissionSet))
                throw new Exception("La directory non è scrivibile.");

            IMail Email=null;
            try
            {
                Email = GetIMailFromEml(fileEmlWithPath);
            }
            catch (Exception exc)
            {
                throw new IOException("Il file non esiste o è illeggibile. \nPercorso file:  \"" + fileEmlWithPath + "\"", exc);
            }

            // Only the first attachment whose file name matches is saved, ignoring case. If none
            // matches, the method returns false.
            foreach (Limilabs.Mail.MIME.MimeData a in Email.Attachments)
            {
                if (a.FileName.Equals(attachmentName, StringComparison.InvariantCultureIgnoreCase))
                {
                    //---------------------------SALVA FILE ALLEGATO NELLA DIRECTORY INDICATA--------------
                    string nomeFile = Path.GetFileName(attachmentName);
                    // The trailing separator on cartella makes the StartsWith test below match
                    // whole folder names only, so a sibling folder whose name starts the same way
                    // does not pass.
                    string cartella = destinazione.FullName.TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                    if (string.IsNullOrEmpty(nomeFile))
                        return false;
                    string percorsoAllegato = Path.GetFullPath(Path.Combine(cartella, nomeFile));
                    if (percorsoAllegato.Length <= cartella.Length || !percorsoAllegato.StartsWith(cartella, StringComparison.OrdinalIgnoreCase))
                        return false;
                    // Writes the attachment to the file inside the destination folder.
                    a.Save(percorsoAllegato);
                    return true;
                }
            }
            return false;
        }
    }
}
