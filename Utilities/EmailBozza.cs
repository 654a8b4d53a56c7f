/*
 * Loads, creates, updates and deletes e-mail drafts kept in the EmailBozze table of the agenda
 * database, along with attachment files copied into a separate folder for each draft under the
 * base path. Drafts are read through a joined query that adds the creator's name and the case
 * reference, and the DataRow constructor turns each row into one EmailBozza. Attachments are
 * loaded separately by LeggiAllegatiDaDb, or appended to the list as SalvaAllegati copies each
 * file and records it in EmailBozzeAllegati. After sending, static methods link recipients to sent
 * messages and add their states in EmailInviateStati. Several methods catch errors, log them, show
 * a message box and return false or null instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data;
using System.IO;
using static Utilities.VarUtilities;
using System.Windows.Forms;
using System.Data.OleDb;

namespace Utilities
{
    public class EmailBozza
    {
        /// <summary>
        /// Marker added to the subject when sending from a PEC account; ComponiOggettoMail replaces
        /// "IdMail" in it with the draft ID followed by the installation ID.
        /// </summary>
        public const string StringaRiconoscimentoALE = "[ALE-IdMail]";
        /// <summary>
        /// Opening part of the marker, "[ALE-", obtained by cutting "IdMail]" off the full marker.
        /// </summary>
        public static readonly string StringaRiconoscimentoALE_Inizio = StringaRiconoscimentoALE.Replace("IdMail]", "");

        public Int64 ID;
        public Int64 CodUtenteCreatore;
        /// <summary>
        /// Set only by the constructor, from the NominativoCreatore column that the joined query
        /// builds as surname, space, name.
        /// </summary>
        public readonly string NominativoCreatore;
        public string TestoHtml;
        public string OggettoMail;
        public Int64? CodPratica;
        public string RifInternoPratica;
        public string CodiceFiscFirmatario;
        public Int64? CodUtenteMittente;
        public string EmailMittente;
        public List<AllegatoEmailBozza> Allegati;
        public List<DestinatarioEmail> Destinatari;
        /// <summary>
        /// Recipient addresses as stored in the row, separated by comma and space;
        /// AggiornaElencoDestinatari rewrites the stored value from Destinatari.
        /// </summary>
        public string ElencoDestinatari;
        public DateTime DataCreazione;
        public DateTime DataUltimaModifica;
        public Int64? IdProcessoTelematico;
        public bool AllegaFileInChiaro;
        /// <summary>
        /// Absolute folder holding this draft's attachment copies, derived from ID by
        /// GetPathFolderAllegati.
        /// </summary>
        public string CartellaAllegati;
        /// <summary>
        /// True when the row still held text in the old RTF column TestoMail, so TestoHtml was
        /// converted from it instead of read from TestoMailHtml.
        /// </summary>
        public bool HasOldTextRtf;
        public bool ChiediConfermaLettura;

        /// <summary>
        /// Expects a row from the GetElencoBozze or GetBozze query, because NominativoCreatore and
        /// RifInternoPratica exist only there; the DataRow indexer throws for a missing column. ID,
        /// CodUtenteCreatore and CodPratica are unboxed with (int), so these columns must hold
        /// 32-bit integers, otherwise an InvalidCastException is thrown.
        /// </summary>
        public EmailBozza(DataRow RigaDb)
        {
            this.ID = (int)RigaDb["ID"];
            this.OggettoMail = RigaDb["OggettoMail"].ToString();

            var oldTextRtf_DaConvertire = RigaDb["TestoMail"].ToString();
            // Old RTF text takes precedence: if it holds any non-blank text it is converted, and
            // the TestoMailHtml column is ignored.
            if (!string.IsNullOrWhiteSpace(oldTextRtf_DaConvertire))
            {
                this.HasOldTextRtf = true;
                this.TestoHtml = Utilita.ConvertRtfToHtml(oldTextRtf_DaConvertire);
            }
            else
            {
                this.HasOldTextRtf = false;
                this.TestoHtml = RigaDb["TestoMailHtml"].ToString();
            }

            this.ElencoDestinatari = RigaDb["ElencoDestinatari"].ToString();
            this.CodUtenteCreatore = (int)RigaDb["CodUtenteCreatore"];
            this.NominativoCreatore = RigaDb["NominativoCreatore"].ToString();
            this.CodiceFiscFirmatario = RigaDb["CodFiscaleFirmatario"].ToString();

            // DBNull.ToString() gives an empty string, so the explicit check keeps a missing
            // sender as null here, while CodiceFiscFirmatario above becomes "" when null.
            this.CodUtenteMittente = RigaDb["CodUtenteMittente"].Equals(DBNull.Value) ? null : (long?)Convert.ToInt64(
                RigaDb["CodUtenteMittente"]);
            this.EmailMittente = RigaDb["EmailMittente"].Equals(DBNull.Value) ? null :
                RigaDb["EmailMittente"].ToString();

            this.DataCreazione = Convert.ToDateTime(RigaDb["DataCreazione"]);
            this.DataUltimaModifica = Convert.ToDateTime(RigaDb["DataUltimaMod"]);
            // Recipients and attachments start empty and are not read here; LeggiAllegatiDaDb
            // fills Allegati.
            this.Destinatari = new List<DestinatarioEmail>();
            this.Allegati = new List<AllegatoEmailBozza>();
            this.CartellaAllegati = EmailBozza.GetPathFolderAllegati(ID);

            this.AllegaFileInChiaro = Convert.ToBoolean(RigaDb["AllegaFileInChiaro"]);
            this.IdProcessoTelematico = RigaDb["IdProcessoTelematico"].Equals(DBNull.Value) ? null : (long?)Convert.ToInt64(RigaDb["IdProcessoTelematico"]);
            this.CodPratica = RigaDb["CodPratica"] == DBNull.Value ? (long?)null : (Int64?)(int)RigaDb["CodPratica"];
            this.RifInternoPratica = RigaDb["RifInternoPratica"].ToString();
            this.ChiediConfermaLettura = Convert.ToBoolean(RigaDb["ChiediConfermaLettura"]);
        }

        /// <summary>Inizializza gli allegati della mail rileggendoli da Database</summary>
        public bool LeggiAllegatiDaDb(List<DataRow> RigheDbAllegati = null)
        {
            try
            {
                // The list is replaced, not appended to, so calling this twice does not duplicate
                // attachments. Passing rows already read lets a caller skip the per-draft query.
                Allegati = new List<AllegatoEmailBozza>();
                if (RigheDbAllegati == null)
                {
                    string sql = "SELECT * FROM EmailBozzeAllegati WHERE IdEmailBozza = " + ID.ToString();
                    DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda,
                        sql, null, false);
                    RigheDbAllegati = dt.Rows.Cast<DataRow>().ToList();
                }

                foreach (DataRow rigaDb in RigheDbAllegati)
                {
                    Allegati.Add(new AllegatoEmailBozza(rigaDb, this));
                }

                return true;
            }
            catch (Exception ex)
            {
                // If an attachment row fails to build, Allegati keeps the attachments built before
                // it, and the method returns false after the message and the log.
                MessageBox.Show("Errore durante l'inizializzazione degli allegati di una mail. Dettaglio:\n" + ex.Message,
                    "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                GestioneErrori.WriteLogError(LogType.Notificazione_Generic, ex, false);
                return false;
            }
        }

        /// <summary>
        /// SalvaAllegati calls this before copying; Directory.CreateDirectory also creates any
        /// missing parent folders.
        /// </summary>
        public void CreaCartellaAllegatiSeNonEsiste()
        {
            if (!Directory.Exists(CartellaAllegati))
                Directory.CreateDirectory(CartellaAllegati);
        }

        /// <summary>
        /// Inserts a row with default values for the logged-in user, reads it back by ID and, for
        /// visible drafts, prepares an empty attachment folder and copies FileDaAllegare into it.
        /// Returns null on failure.
        /// </summary>
        public static EmailBozza CreaBozza(Int64? CodPratica = null, string TestoMailHtml = "", string OggettoMail = "",
            List<FileInfo> FileDaAllegare = null, Int64? IdProcessoTelematico = null, bool Invisibile = false)
        {
            try
            {
                // One timestamp, truncated to whole seconds, is used for creation time, last
                // modification time and the insert date of any attachments passed, so all three
                // match.
                DateTime now = DbUtils.GetDateWithoutMilliseconds(DateTime.Now);
                string sql = "INSERT INTO EmailBozze " +
                    "(CodUtenteCreatore, CodPratica, TestoMail, TestoMailHtml, ElencoDestinatari, OggettoMail, " +
                    "CodFiscaleFirmatario, CodUtenteMittente, EmailMittente, " +
                    "DataCreazione, DataUltimaMod, " +
                    "AllegaFileInChiaro, ChiediConfermaLettura, IdProcessoTelematico, Invisibile) VALUES " +
                    "(@CodUtenteCreatore, @CodPratica, @OldTestoMailRTF, @TestoMailHtml, @ElencoDestinatari, @OggettoMail, " +
                    "@CodFiscaleFirmatario, @CodUtenteMittente, @EmailMittente, " +
                    "@DataCreazione, @DataUltimaMod, " +
                    "@AllegaFileInChiaro, @ChiediConfermaLettura, @IdProcessoTelematico, @Invisibile)";


                // OleDb binds parameters by position, not by name, so the order of this list must
                // follow the placeholders in VALUES.
                List<OleDbParameter> parameters = new List<OleDbParameter>();
                // Creator and sender are both the logged-in user. Signer, sender address and
                // recipient list start empty, and the RTF column is empty so the constructor reads
                // the HTML column.
                parameters.Add(new OleDbParameter("CodUtenteCreatore", VariabiliGlobali.CodUtenteLoggato));
                parameters.Add(new OleDbParameter("CodPratica",
                    CodPratica.HasValue ? (object)CodPratica.Value : DBNull.Value));
                parameters.Add(new OleDbParameter("OldTestoMailRTF", ""));
                parameters.Add(new OleDbParameter("TestoMailHtml", TestoMailHtml));
                parameters.Add(new OleDbParameter("ElencoDestinatari", ""));
                parameters.Add(new OleDbParameter("OggettoMail", OggettoMail));
                parameters.Add(new OleDbParameter("CodFiscaleFirmatario", ""));
                parameters.Add(new OleDbParameter("CodUtenteMittente", VariabiliGlobali.CodUtenteLoggato));
                parameters.Add(new OleDbParameter("EmailMittente", ""));
                parameters.Add(new OleDbParameter("DataCreazione", now));
                parameters.Add(new OleDbParameter("DataUltimaMod", now));
                parameters.Add(new OleDbParameter("AllegaFileInChiaro", false));
                parameters.Add(new OleDbParameter("ChiediConfermaLettura", false));
                parameters.Add(new OleDbParameter("IdProcessoTelematico", IdProcessoTelematico.HasValue ?
                    (object)IdProcessoTelematico.Value : DBNull.Value));
                parameters.Add(new OleDbParameter("Invisibile", Invisibile));


                // The returned ID is the new row's key; a value of zero or less is treated as
                // failure and leads to null without any message.
                Int64 idBozza = DbUtils.EseguiQueryReturnId(VariabiliGlobali.strPathDatabaseAgenda, sql, parameters, true);

                if (idBozza > 0)
                {
                    // Passing true is needed so that an invisible draft is returned, because
                    // GetBozze otherwise filters out rows with Invisibile set.
                    EmailBozza NewBozza = EmailBozza.GetBozza(idBozza, true);

                    // Invisible drafts get no folder, and FileDaAllegare is ignored for them.
                    if (Invisibile == false)
                    {
                        // Any folder left over for the same ID is deleted with its contents before
                        // it is recreated, so the new draft starts with an empty folder.
                        DirectoryInfo di = new DirectoryInfo(NewBozza.CartellaAllegati);
                        if (di.Exists)
                            Utilita.DeleteDirectory(di, true, true, LogType.Generico);
                        di.Create();

                        //salvo allegati passati se ci sono
                        if (FileDaAllegare != null && FileDaAllegare.Count > 0)
                            EmailBozza.SalvaAllegati(FileDaAllegare, now, NewBozza);
                    }

                    return NewBozza;
                }
            }
            catch (Exception ex)
            {
                // After logging and showing the error, execution falls through to return null.
                GestioneErrori.WriteLogError(VarUtilities.LogType.Database_Generico, ex, false);
                MessageBox.Show("Si è verificato un errore durante la creazione di una mail. " +
                    "Riprovare, se l'errore persiste contattare l'assistenza." +  "\nDettaglio errore: " + ex.Message,
                    "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return null;
        }

        /// <summary>
        /// Example: ID 42 gives strBasePath combined with "Email/In preparazione" and "42".
        /// </summary>
        public static string GetPathFolderAllegati(long IdEmailBozza)
        {
            return Path.Combine(VariabiliGlobali.strBasePath, "Email/In preparazione", IdEmailBozza.ToString());
        }

        /// <summary>
        /// Returns a path relative to the base path. Example: CodPratica 15 gives "Email/Pratiche",
        /// "15", "Email inviate" combined; a draft with no case gives "Email/Inviate".
        /// </summary>
        public string GetPathRelativoFolderEmlDaCreare()
        {
            string emailRelativePath;
            if (!CodPratica.HasValue)
            {
                emailRelativePath = @"Email/Inviate";
            }
            else
            {
                emailRelativePath = Path.Combine(@"Email/Pratiche", 
                    CodPratica.ToString(), "Email inviate");
            }

            return emailRelativePath;
        }

        /// <summary>
        /// Returns visible drafts only. Without a creator, it returns the drafts of every user
        /// whose messages the logged-in user may see. With a creator, it returns only that user's
        /// drafts. CodPratica narrows the result further, and attachments and recipients are not
        /// loaded.
        /// </summary>
        public static List<EmailBozza> GetElencoBozze(Int64? CodUtenteCreatore = null, Int64? CodPratica = null)
        {
            // LEFT JOINs keep drafts that have no case or no matching user; the missing joined
            // values reach the constructor as DBNull, and its ToString turns them into "".
            string sql = "SELECT EmailBozze.*, (AnagraficaUtente.Cognome + ' ' + AnagraficaUtente.Nome) As NominativoCreatore, " +
                "Pratica.RifInterno AS RifInternoPratica " +
                "FROM (EmailBozze LEFT JOIN Pratica ON (EmailBozze.CodPratica = Pratica.CodPratica)) " +
                "LEFT JOIN AnagraficaUtente ON(EmailBozze.CodUtenteCreatore = AnagraficaUtente.CodUtente) ";

            sql += " WHERE EmailBozze.Invisibile = FALSE ";

            if (!CodUtenteCreatore.HasValue) //non ho preimpostato nessun utente da visualizzare => sono un utente
            {
                //prendo l'elenco degli utenti di cui posso vedere degli invii
                string id_impersonabiliVisibili = string.Join(",",
                    DbUtils.GetCodUtentiEmailVisibiliDa(VariabiliGlobali.CodUtenteLoggato));
                sql += " AND EmailBozze.CodUtenteCreatore IN (" + id_impersonabiliVisibili + ")";
            }
            else
            {
                sql += " AND EmailBozze.CodUtenteCreatore = " + CodUtenteCreatore.Value.ToString();
            }

            if (CodPratica.HasValue)
            {
                sql += " AND EmailBozze.CodPratica = " + CodPratica.Value.ToString();
            }

            DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sql,
                null, false);

            List<EmailBozza> elenco = new List<EmailBozza>(dt.Rows.Count);
            foreach (DataRow riga in dt.Rows)
            {
                elenco.Add(new EmailBozza(riga));
            }

            return elenco;
        }

        public static EmailBozza GetBozza(Int64 IdBozza, bool MostraEmailInvisibili = false)
        {
            // Returns null when the ID does not exist, or when the draft is invisible and
            // MostraEmailInvisibili is false.
            return GetBozze(new List<Int64>() { IdBozza }, MostraEmailInvisibili).FirstOrDefault();
        }

        public static List<EmailBozza> GetBozze(List<Int64> IdBozze, bool MostraEmailInvisibili = false)
        {
            List<EmailBozza> elenco = new List<EmailBozza>();

            // An empty ID list returns an empty list without querying, which also avoids sending
            // an empty "IN ( )" clause.
            if (IdBozze.Count > 0)
            {
                string sql = "SELECT EmailBozze.*, (AnagraficaUtente.Cognome + ' ' + AnagraficaUtente.Nome) As NominativoCreatore, " +
                    "Pratica.RifInterno AS RifInternoPratica " +
                    "FROM (EmailBozze LEFT JOIN Pratica ON (EmailBozze.CodPratica = Pratica.CodPratica)) " +
                    "LEFT JOIN AnagraficaUtente ON(EmailBozze.CodUtenteCreatore = AnagraficaUtente.CodUtente) " +
                    "WHERE " + (MostraEmailInvisibili ? "" : " EmailBozze.Invisibile = FALSE AND ") + 
                    " EmailBozze.ID IN ( " + string.Join(",", IdBozze) + " ) ";

                DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sql,
                    null, false);

                foreach (DataRow riga in dt.Rows)
                {
                    elenco.Add(new EmailBozza(riga));
                }
            }

            return elenco;
        }

        /// <summary>
        /// Works in two steps: it first reads the IDs of visible drafts linked to the process, then
        /// loads the full rows through GetBozze.
        /// </summary>
        public static List<EmailBozza> GetBozzePt(Int64 IdProcessoTelematico, bool MostraEmailInvisibili = false)
        {
            string sql = "SELECT ID FROM EmailBozze WHERE Invisibile = FALSE AND IdProcessoTelematico = " + 
                IdProcessoTelematico.ToString();
            DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sql,
                    null, false);

            List<Int64> idBozze = new List<long>(dt.Rows.Count);
            foreach (DataRow riga in dt.Rows)
            {
                idBozze.Add(Convert.ToInt64(riga["ID"]));
            }

            return GetBozze(idBozze, MostraEmailInvisibili);
        }

        public bool AggiornaElencoDestinatari()
        {
            StringBuilder sb = new StringBuilder();
            foreach (DestinatarioEmail dest in Destinatari)
            {
                sb.Append(dest.Email + ", ");
            }

            // The length check removes the trailing separator only when at least one address was
            // appended; with no recipients an empty string is stored.
            if (sb.Length > 1)
                sb.Remove(sb.Length - 2, 2);

            string sql = "UPDATE EmailBozze SET ElencoDestinatari = @ElencoDestinatari WHERE ID = @IdBozza";

            List<OleDbParameter> parameters = new List<OleDbParameter>();
            parameters.Add(new OleDbParameter("ElencoDestinatari", sb.ToString()));
            parameters.Add(new OleDbParameter("IdBozza", ID));

            // True when at least one row was updated; false when no row has this ID.
            return DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, sql, parameters, null, false) > 0;
        }

        /// <summary>
        /// Only the database is updated; the DataUltimaModifica field in memory keeps its old
        /// value.
        /// </summary>
        public bool AggiornaDataUltimaModifica()
        {
            string sql = "UPDATE EmailBozze SET DataUltimaMod = @DataUltimaMod WHERE ID = @IdBozza";

            List<OleDbParameter> parameters = new List<OleDbParameter>();
            parameters.Add(new OleDbParameter("DataUltimaMod", DbUtils.GetDateWithoutMilliseconds(DateTime.Now)));
            parameters.Add(new OleDbParameter("IdBozza", ID));

            return DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, sql, parameters, null, false) > 0;
        }

        /// <summary>
        /// Sums attachment sizes, counting an attachment twice when it is to be signed and the
        /// plain file is also attached. Example: 100 and 200 bytes, the second to be signed with
        /// AllegaFileInChiaro on, gives 500. The total then goes to GetDimensioneRealeBustaPEC;
        /// with Allegati null, 0 is passed.
        /// </summary>
        public long GetDimensioneBusta()
        {
            long dimensioneFileAllegati = 0;
            if (Allegati != null)
            {
                foreach (AllegatoEmailBozza allegato in Allegati)
                {
                    dimensioneFileAllegati += allegato.Dimensione;
                    if (allegato.DaFirmare && AllegaFileInChiaro)
                        dimensioneFileAllegati += allegato.Dimensione;
                }
            }
            dimensioneFileAllegati = Utilita.GetDimensioneRealeBustaPEC(dimensioneFileAllegati);
            return dimensioneFileAllegati;
        }

        public string ComponiOggettoMail(Int64 CodUtenteMittente, bool IsAccountPec)
        {
            // Example: subject "Ricorso", PEC account, ID 42 gives "Ricorso [ALE-42" plus the
            // installation ID plus "]". An empty subject gives no leading space, and a non-PEC
            // account gets the subject unchanged.
            string oggetto = (OggettoMail.Length > 0 ? OggettoMail + " " : "");

            if (IsAccountPec) //aggiungo stringa di riconoscimento per Mail Downloader
            {
                oggetto += StringaRiconoscimentoALE.Replace("IdMail", ID.ToString() +
                    IdInstallazione_MailDownloader.GetIdInstallazione(CodUtenteMittente));
            }

            return oggetto;
        }

        /// <summary>
        /// Pairs lists by position: EmailDestinatari[k] is the recipient of sent message
        /// IdEmailInviate[k]. The loop runs over IdEmailInviate, so EmailDestinatari needs at least
        /// as many items. Each sent message adds two statements, a link update and an Inviata state
        /// insert, so two IDs give four statements with parametersAll aligned index by index.
        /// </summary>
        public static bool SegnaBozzaComeInviata(Int64 IdBozzaEmail, DateTime DataInvio,
            List<string> EmailDestinatari, List<int> IdEmailInviate)
        {
            DataInvio = DbUtils.GetDateWithoutMilliseconds(DataInvio);

            //segno anche a quale mail inviata DI BaseUtility questa mail è associata
            List<string> elencoQueryMod = new List<string>(EmailDestinatari.Count * 2); //genero un vettore di esecuzione delle query overallocato
            //creo un lista che conterrà i parametri da passare ad ogni query
            List<List<OleDbParameter>> parametersAll = new List<List<OleDbParameter>>(elencoQueryMod.Count);
            for (int k = 0; k < IdEmailInviate.Count; k++)
            {
                // Links the recipient row of this draft to its sent message, matching on address
                // and draft ID.
                elencoQueryMod.Add("UPDATE EmailDestinatari SET IdEmailInviata = @IdEmailInviata " + 
                    "WHERE Email = @Email AND IdEmailBozza = @IdEmailBozza");
                //Creo lista di parametri per utilizzare conta la query precedente alla query successiva
                List<OleDbParameter> parameters = new List<OleDbParameter>(3);
                parameters.Add(new OleDbParameter("IdEmailInviata", (long)IdEmailInviate[k]));
                parameters.Add(new OleDbParameter("Email", EmailDestinatari[k]));
                parameters.Add(new OleDbParameter("IdEmailBozza", IdBozzaEmail));
                //Aggiungo la lista di parametri appena creata alla lista dei parametri di tutte
                //le query
                parametersAll.Add(parameters);

                elencoQueryMod.Add("INSERT INTO EmailInviateStati (IdEmailInviata, Stato, DataStato) " +
                    "VALUES (@IdEmailInviata, @Stato, @DataStato)");
                parameters = new List<OleDbParameter>(3);
                parameters.Add(new OleDbParameter("IdEmailInviata", IdEmailInviate[k]));
                parameters.Add(new OleDbParameter("Stato", (short)StatoEmailInviata.Inviata));
                parameters.Add(new OleDbParameter("DataStato", DataInvio));
                parametersAll.Add(parameters);
            }

            return DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, elencoQueryMod,
                parametersAll, false, null, false, false);
        }

        /// <summary>
        /// Gli utenti invieranno qualsiasi tipologia di messaggio con l'opzione ricevuta d'accettazione attiva, quindi è sufficiente
        /// cercare l'invio tramite IdBozza e l'unico stato possibile è l'accettazione
        /// </summary>
        public static bool AggiungiStatoAccettazione(Int64 IdBozzaEmail, DateTime DataStato)
        {
            // Adds one acceptance state to every message sent from the draft; the summary above
            // explains why the draft ID alone is enough.
            DataStato = DbUtils.GetDateWithoutMilliseconds(DataStato);
            //Per ogni email inviata (messaggio di posta certificata) aggiungo uno stato di accettazione
            string sql = "SELECT ID FROM EmailInviate WHERE IdEmailBozza = " + IdBozzaEmail.ToString();
            DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sql,
                null, false);

            // Returns false without inserting anything when the draft has no sent message.
            if (dt.Rows.Count == 0)
                return false;

            List<string> idEmailInviate = new List<string>(dt.Rows.Count);
            foreach (DataRow dr in dt.Rows)
            {
                idEmailInviate.Add(dr["ID"].ToString());
            }

            List<string> elencoQueryMod = new List<string>(idEmailInviate.Count);
            List<List<OleDbParameter>> parametersAll = new List<List<OleDbParameter>>(elencoQueryMod.Count);
            // One AccettazioneRicevuta row per sent message, all with the same date truncated to
            // seconds.
            foreach (string IdEmailInviata in idEmailInviate)
            {
                elencoQueryMod.Add("INSERT INTO EmailInviateStati (IdEmailInviata, Stato, DataStato) " +
                    "VALUES (@IdEmailInviata, @Stato, @DataStato)");
                var parameters = new List<OleDbParameter>(5);
                parameters.Add(new OleDbParameter("IdEmailInviata", IdEmailInviata));
                parameters.Add(new OleDbParameter("Stato", (short)StatoEmailInviata.AccettazioneRicevuta));
                parameters.Add(new OleDbParameter("DataStato", DataStato));
                parametersAll.Add(parameters);
            }

            return DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, elencoQueryMod,
                    parametersAll, false, null, false, false);
        }

        /// <summary>
        /// Records a single state for one sent message, optionally tied to one recipient; a null
        /// IdDestinatarioEmail is stored as DBNull.
        /// </summary>
        public static bool AggiungiStato(long IdEmailInviata, StatoEmailInviata Stato, DateTime DataStato,
            long? IdDestinatarioEmail)
        {
            string sql = "INSERT INTO EmailInviateStati (IdEmailInviata, Stato, DataStato, IdDestinatarioEmail) " +
                   "VALUES (@IdEmailInviata, @Stato, @DataStato, @IdDestinatarioEmail)";
            var parameters = new List<OleDbParameter>(5);
            parameters.Add(new OleDbParameter("IdEmailInviata", IdEmailInviata));
            parameters.Add(new OleDbParameter("Stato", (short)Stato));
            parameters.Add(new OleDbParameter("DataStato", DbUtils.GetDateWithoutMilliseconds(DataStato)));
            parameters.Add(new OleDbParameter("IdDestinatarioEmail", 
                !IdDestinatarioEmail.HasValue ? DBNull.Value : (object)IdDestinatarioEmail.Value));

            return DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, sql, parameters, null, false) > 0;
        }

        public static string GetEmailDestinatariConcatenate(long IdEmailBozza)
        {
            string mailConcatenate = "";
            DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda,
                "SELECT Email FROM EmailDestinatari WHERE IdEmailBozza = " + IdEmailBozza.ToString(),
                 null, false);

            foreach (DataRow dr in dt.Rows)
            {
                mailConcatenate += "_" + dr["Email"].ToString();
            }
            return mailConcatenate;
        }

        public static bool EliminaBozza(EmailBozza BozzaDaEliminare)
        {
            //elimino i vincoli tra destinatari e mail inviata collegata
            //elimino gli allegati di questa mail
            //Prima non eliminavo la bozza ma riportavo tutti i campi a valore nullo ed eliminavo ogni riferimento in EmailDestinatari
            //e allegati.
            List<string> elencoQueryMod = new List<string>();
            // Recipient rows are kept but unlinked by setting IdEmailBozza to NULL. Then the
            // attachment rows and the draft row are deleted, in this order, in one
            // EseguiQueryMultiple call.
            elencoQueryMod.Add("UPDATE EmailDestinatari SET IdEmailBozza = NULL WHERE IdEmailBozza = " +
                BozzaDaEliminare.ID);

            elencoQueryMod.Add("DELETE FROM EmailBozzeAllegati WHERE IdEmailBozza = " + BozzaDaEliminare.ID);
            elencoQueryMod.Add("DELETE FROM EmailBozze WHERE ID = " + BozzaDaEliminare.ID);
            

            if (DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, elencoQueryMod, null,
                false, null, false, false))
            {
                // The folder is removed only after the database statements succeed. The result is
                // true only if the folder deletion also reports success, and the object itself is
                // left unchanged.
                if (Utilita.DeleteDirectory(new DirectoryInfo(BozzaDaEliminare.CartellaAllegati),
                    true, true, LogType.Generico))
                    return true;
            }

            return false;
        }

        /// <summary>
        /// Stops at the first failure; drafts deleted before it stay deleted. Every item must be an
        /// EmailBozza, or the foreach cast throws. An empty list returns true.
        /// </summary>
        public static bool EliminaBozze(System.Collections.IList ElencoBozze)
        {
            bool ok = true;
            foreach (EmailBozza item in ElencoBozze)
            {
                if (!EliminaBozza(item))
                {
                    ok = false;
                    break;
                }
            }
            return ok;
        }

        public static bool ScollegaDaPratica(System.Collections.IList ElencoBozze)
        {
            // An empty list returns true without running any query.
            if (ElencoBozze.Count == 0)
                return true;

            string idConcatenati = GetIdConcatenati(ElencoBozze);

            //Lancio la query di variazione
            try
            {
                if (DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda,
                   "UPDATE EmailBozze SET CodPratica = NULL WHERE ID IN (" + idConcatenati + ")",
                   null, null, false) > 0)
                {
                    // In-memory CodPratica is cleared only when at least one row was updated;
                    // otherwise the objects keep their value and false is returned.
                    foreach (EmailBozza ItemBozza in ElencoBozze)
                        ItemBozza.CodPratica = null;
                    return true;
                }
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(LogType.Database_Generico, ex, false);
                MessageBox.Show("Si è verificato un errore durante la procedura che scollega delle email in " +
                    "preparazione da una pratica. \n\nDettaglio errore: " + ex.Message, "ERRORE",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return false;
        }

        public static bool CollegaAllaPratica(System.Collections.IList ElencoBozze, Int64 CodPratica)
        {
            // Same flow as ScollegaDaPratica. The case code is written into the SQL as a number,
            // and the objects are updated only after a successful update.
            if (ElencoBozze.Count == 0)
                return true;

            string idConcatenati = GetIdConcatenati(ElencoBozze);

            //Lancio la query di variazione
            try
            {
                if (DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda,
                    "UPDATE EmailBozze SET CodPratica = " + CodPratica.ToString() + " WHERE ID IN (" +
                    idConcatenati + ")", null, null, false) > 0)
                {
                    foreach (EmailBozza ItemBozza in ElencoBozze)
                        ItemBozza.CodPratica = CodPratica;
                    return true;
                }
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(LogType.Database_Generico, ex, false);
                MessageBox.Show("Si è verificato un errore durante la procedura che collega delle email in preparazione" +
                    " da una pratica. \n\nDettaglio errore: " + ex.Message,
                    "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return false;
        }

        /// <summary>
        /// Example: drafts with IDs 12, 15 and 20 give "12,15,20"; an empty list gives "".
        /// </summary>
        private static string GetIdConcatenati(System.Collections.IList ElencoBozze)
        {
            if (ElencoBozze.Count == 0)
                return "";
            List<string> ids = new List<string>(ElencoBozze.Count);
            foreach (EmailBozza item in ElencoBozze)
            {
                ids.Add(item.ID.ToString());
            }

            return string.Join(",", ids);
        }

        /// <summary>
        /// Converts the FileInfo list to full paths and delegates to the string overload.
        /// </summary>
        public static int SalvaAllegati(List<FileInfo> FileDaAllegare, DateTime DataInserimento, EmailBozza Bozza)
        {
            string[] filesFullNames = new string[FileDaAllegare.Count];
            for (int i = 0; i < FileDaAllegare.Count; i++)
            {
                filesFullNames[i] = FileDaAllegare[i].FullName;
            }

            return SalvaAllegati(filesFullNames, DataInserimento, Bozza);
        }

        /// <summary>
        /// Each file is handled on its own, so one failure does not stop the rest. The count of
        /// files saved is returned: three files with one failing give 2.
        /// </summary>
        public static int SalvaAllegati(string[] FullFileNames, DateTime DataInserimento, EmailBozza Bozza)
        {
            int numeroAllegatiAttaccati = 0;
            Bozza.CreaCartellaAllegatiSeNonEsiste();

            foreach (var fullFileName in FullFileNames)
            {
                if (SalvaAllegato(fullFileName, DataInserimento, Bozza))
                    numeroAllegatiAttaccati++;
            }

            return numeroAllegatiAttaccati;
        }

        /// <summary>
        /// Checks only against the names in Bozza.Allegati in memory, not against the files present
        /// in the folder.
        /// </summary>
        private static string GetUniqueFileName(string FileName, EmailBozza Bozza)
        {
            var nomiGiaPresenti = new List<string>(Bozza.Allegati.Count);
            foreach (var allegato in Bozza.Allegati)
            {
                nomiGiaPresenti.Add(allegato.file.Name);
            }

            return Utilita.GetNomeFileNonEsistente(nomiGiaPresenti, FileName);
        }

        private static bool SalvaAllegato(string FullFileName, DateTime DataInserimento, EmailBozza Bozza)
        {
            // The target name is derived from the source name, shortened to fit the folder path,
            // and made unique among attachments already in memory.
            string nomeFileInput = Path.GetFileName(FullFileName);
            string nomeFile = Utilita.GetValidFileNameWindows(nomeFileInput);
            nomeFile = Utilita.CutFileNameIfTooLong(Bozza.CartellaAllegati, nomeFileInput);
            nomeFile = GetUniqueFileName(nomeFile, Bozza);
            string nuovoPathFile = Path.Combine(Bozza.CartellaAllegati, nomeFile);

            //copio il file allegato nella cartella di BaseUtility                        
            try
            {
                // Overwrite is enabled, so if Allegati was not loaded, a file with the same name
                // already in the folder is replaced. A copy failure only shows a message, and the
                // existence check below decides the result.
                File.Copy(FullFileName, nuovoPathFile, true);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore durante la copia del seguente file:\n" + nomeFileInput +
                    "\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            FileInfo Copiato = new FileInfo(nuovoPathFile);
            // Returns false when no file is at the target path, so a database row is written only
            // for a file present on disk.
            if (!Copiato.Exists)
                return false;

            return SalvaAllegatoSuDb(nomeFile, DataInserimento, Copiato, Bozza);
        }

        private static bool SalvaAllegatoSuDb(string CleanedFileNameWithExt, DateTime DataInserimento, FileInfo Copiato,
            EmailBozza Bozza)
        {
            try
            {
                // The new row always has DaFirmare false, and its size comes from the copied file,
                // not from the source file.
                string sql = "INSERT INTO EmailBozzeAllegati " +
                    "(IdEmailBozza, NomeFile, Dimensione, DaFirmare, DataInserimento) " +
                    "VALUES " +
                    "(@IdEmailBozza, @NomeFile, @Dimensione, @DaFirmare, @DataInserimento)";

                List<OleDbParameter> parameters = new List<OleDbParameter>(10);
                parameters.Add(new OleDbParameter("IdEmailBozza", Bozza.ID));
                parameters.Add(new OleDbParameter("NomeFile", CleanedFileNameWithExt));
                parameters.Add(new OleDbParameter("Dimensione", Copiato.Length));
                parameters.Add(new OleDbParameter("DaFirmare", false));
                parameters.Add(new OleDbParameter("DataInserimento",
                    DbUtils.GetDateWithoutMilliseconds(DataInserimento)));

                Int64 id = DbUtils.EseguiQueryReturnId(VariabiliGlobali.strPathDatabaseAgenda, sql, parameters, true);

                if (id > 0)
                {
                    // Reading the row back and appending it to Bozza.Allegati lets the next
                    // GetUniqueFileName and GetDimensioneBusta calls see this attachment.
                    AllegatoEmailBozza attach = AllegatoEmailBozza.GetAllegatoFromDb(Bozza, id);
                    Bozza.Allegati.Add(attach); //aggiunge il riferimento all'oggetto Allegato

                    return true;
                }

                return false;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore durante l'inserimento nel database del seguente allegato:\n" +
                    CleanedFileNameWithExt +
                    "\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                Utilita.DeleteFile(Copiato, false, false, LogType.Generico); //cancello il file se non è stato possibile mettere il riferimento in DB
                return false;
            }
        }

        /// <summary>
        /// Runs once per database, guarded by the QueryCorreggiEmailBozze setting. It finds the
        /// highest draft ID referenced by EmailDestinatari, EmailInviate or EmailBozze, then
        /// creates invisible drafts until a new ID reaches that value, so later drafts receive IDs
        /// above it.
        /// </summary>
        public static bool EseguiQueryCorrettivaEmailBozze()
        {
            bool ok = false;

            //Verifico se la query correttiva è già stata eseguita. Se non lo è ancora vado ad eseguirla
            SettingsDB.GetParamConfig_Boolean(ref ok, ParametriDB.QueryCorreggiEmailBozze, 0);
            if (!ok)
            {
                // A MAX over a table with no matching rows returns DBNull, so each check skips
                // that table and maxId stays 0 unless another table sets it.
                long maxId = 0;
                var dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda,
                 "SELECT MAX(IdEmailBozza) as BiggestID FROM EmailDestinatari WHERE IdEmailBozza  IS  NOT NULL");
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["BiggestID"] != DBNull.Value && maxId < Convert.ToInt64(dt.Rows[0]["BiggestID"]))
                        maxId = Convert.ToInt64(dt.Rows[0]["BiggestID"]);
                }

                dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda,
                 "SELECT MAX(IdEmailBozza) as BiggestID FROM EmailInviate WHERE IdEmailBozza  IS  NOT NULL");
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["BiggestID"] != DBNull.Value && maxId < Convert.ToInt64(dt.Rows[0]["BiggestID"]))
                        maxId = Convert.ToInt64(dt.Rows[0]["BiggestID"]);
                }

                dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda,
                 "SELECT MAX(ID) as BiggestID FROM EmailBozze ");
                if (dt.Rows.Count > 0)
                {
                    if (dt.Rows[0]["BiggestID"] != DBNull.Value && maxId < Convert.ToInt64(dt.Rows[0]["BiggestID"]))
                        maxId = Convert.ToInt64(dt.Rows[0]["BiggestID"]);
                }

                // With maxId 0 the loop does not run. Example: a highest reference of 10 and new
                // IDs coming out as 5, 6 and onward creates drafts up to ID 10 and then stops.
                var bozze = new List<EmailBozza>();
                long count = 0;
                while (count < maxId)
                {
                    EmailBozza ok_notInDB = EmailBozza.CreaBozza(null, "", "EMAIL DA NON CANCELLARE", null,
                        null, true);
                    // If a creation fails, the method returns false without setting the flag, so
                    // the next call runs again; invisible drafts already created stay in the
                    // table.
                    if (ok_notInDB == null)
                        return false;

                    count = ok_notInDB.ID;
                    bozze.Add(ok_notInDB);
                }

                // The last draft created stays in the table so its highest ID is at least maxId;
                // all earlier placeholders are deleted through EliminaBozze.
                if (bozze.Count > 0)
                    bozze.RemoveAt(bozze.Count - 1);
                EmailBozza.EliminaBozze(bozze);

                // The flag is set whatever EliminaBozze returned, so later calls skip straight to
                // returning true.
                SettingsDB.SetParamConfig(ParametriDB.QueryCorreggiEmailBozze, true.ToString(), 0);
            }

            return true;
        }
    }
}
