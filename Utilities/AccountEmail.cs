/*
 * Models one mail account row of the AccountEmailUtenti table and saves it. Rows are read through
 * the DataRow constructor, which maps DBNull ports to 0 and missing name columns to empty text.
 * They are written through CreaQuery, which turns an object without IdDatabase into an INSERT and
 * one with it into an UPDATE. SalvaNelDatabase wraps that statement in a batch that first clears
 * the flags of the same user's other accounts and then normalises download dates and registry
 * data. ImportaPecPredefinita_Pre349 uses the same constructor and CreaQuery to copy the PEC
 * columns of AnagraficaUtente into new accounts once, guarded by a configuration flag.
 */
using System.Data.OleDb;
using System.Collections.Generic;
using System.Data;
using System;

namespace Utilities
{
    public class AccountEmail
    {
        /// <summary>
        /// Null means the account has no row yet, so CreaQuery emits an INSERT carrying CodUtente
        /// instead of an UPDATE by ID.
        /// </summary>
        public long? IdDatabase;
        public long? CodUtente;
        public string Nome;
        public string Cognome;
        public string Email;
        public string Username;
        public string Password;
        public string SmtpServer;
        /// <summary>
        /// Zero means no port, as for ImapPort: CreaQuery stores it as DBNull and the DataRow
        /// constructor reads DBNull back as 0.
        /// </summary>
        public int SmtpPort;
        public string ImapServer;
        public int ImapPort;
        public bool IsPecPredefinita;
        public bool IsPecFatturazione;
        public TipologiaAccount Tipologia;
        public Funzionalità Modalita;
        /// <summary>
        /// Resolved in the constructor from the registry id by RegistroPEC.GetRegistro; when null,
        /// CreaQuery writes DBNull to IdRegistroPec.
        /// </summary>
        public RegistroPEC RegistroProvenienza;
        /// <summary>
        /// La data in cui e' stata effettuata l'ultima verifica di questo indirizzo nel registro delle P.E.C.
        /// </summary>
        public DateTime? DataVerificaPEC;
        /// <summary>
        /// La data da cui scaricare le mail affini a questo account pec. Se abbiamo già recuperato le mail
        /// per questo account ma non abbiamo ancora impostato il suo ScaricaMailDal, allora questivi varrà ancora null
        /// </summary>
        public DateTime? ScaricaMailDal;
        /// <summary>
        /// Display label built once in the constructor; later changes to names, email or flags do
        /// not update it.
        /// </summary>
        public string NominativoAndMail;

        /// <summary>Da una riga di AccountEmailUtenti (con Cognome e Nome dell'utente, se c'è).</summary>
        public AccountEmail(DataRow dr)
            : this((TipologiaAccount)Convert.ToInt16(dr["TipologiaAccount"]), dr["IsPecPredefinita"] != DBNull.Value && Convert.ToBoolean(dr["IsPecPredefinita"]),
                   dr["IsPecFatturazione"] != DBNull.Value && Convert.ToBoolean(dr["IsPecFatturazione"]), (Funzionalità)Convert.ToInt16(dr["Modalita"]),
                   dr["IndirizzoEmail"].ToString(), dr["Username"].ToString(), dr["Password"].ToString(), dr["SmtpServer"].ToString(),
                   dr["SmtpPort"] == DBNull.Value ? 0 : Convert.ToInt32(dr["SmtpPort"]), dr["ImapServer"].ToString(),
                   dr["ImapPort"] == DBNull.Value ? 0 : Convert.ToInt32(dr["ImapPort"]),
                   dr["IdRegistroPec"] == DBNull.Value ? (long?)null : Convert.ToInt64(dr["IdRegistroPec"]), DbUtils.GetDateOrNull(dr["DataVerificaPEC"]),
                   dr["CodUtente"] == DBNull.Value ? (long?)null : Convert.ToInt64(dr["CodUtente"]), Convert.ToInt64(dr["ID"]),
                   dr.Table.Columns.Contains("Nome") ? dr["Nome"].ToString() : "", dr.Table.Columns.Contains("Cognome") ? dr["Cognome"].ToString() : "",
                   DbUtils.GetDateOrNull(dr["ScaricaMailDal"]))
        {
        }

        public AccountEmail(TipologiaAccount Tipologia, bool IsPecPredefinita, bool IsPecFatturazione, Funzionalità Modalità,
            string Email, string Username, string Password, string SmtpServer, int SmtpPort, string ImapServer, int ImapPort, long? IdRegistroPEC = null,
            DateTime? DataVerificaPEC = null, long? CodUtente = null, long? IdDatabase = null, string Nome = "", string Cognome = "", DateTime? ScaricaMailDal = null)
        {
            this.IdDatabase = IdDatabase;
            this.Tipologia = Tipologia;
            this.IsPecPredefinita = IsPecPredefinita;
            this.Modalita = Modalità;

            this.Email = Email;
            this.Username = Username;
            this.Password = Password;
            this.SmtpServer = SmtpServer;
            this.SmtpPort = SmtpPort;
            this.ImapServer = ImapServer;
            this.ImapPort = ImapPort;

            this.CodUtente = CodUtente;
            this.Nome = Nome;
            this.Cognome = Cognome;
            this.ScaricaMailDal = ((IsPecPredefinita) ? null : ScaricaMailDal);
            this.DataVerificaPEC = DataVerificaPEC;
            this.RegistroProvenienza = RegistroPEC.GetRegistro(IdRegistroPEC);

            this.NominativoAndMail = this.Cognome + " " + this.Nome + " - " + this.Email;
            if (this.IsPecPredefinita) { this.NominativoAndMail += "   [P.E.C. ReGIndE]"; }
            else if (this.Tipologia == TipologiaAccount.Pec) { this.NominativoAndMail += "   [P.E.C.]"; }
            this.IsPecFatturazione = IsPecFatturazione;
        }

        /// <summary>
        /// Elimina il record dal database (non serve fare l'FormMail.GestisceResidualiEIsPecPredefinita() perchè sono avvisi che compaiono solo al salvataggio dei record)
        /// </summary>
        public static bool DeleteFromDatabase(long IdRecord)
        {
            return DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, "DELETE FROM AccountEmailUtenti WHERE ID = " + IdRecord, null, false, false);
        }

        /// <summary>
        /// Appends exactly one statement to ElencoQuery and its parameter list to ElencoParametri,
        /// keeping the two lists aligned by index for EseguiQueryMultiple. OleDb binds parameters
        /// by position, not by name, so the order of Parametri must match the order of the @
        /// placeholders in the chosen statement.
        /// </summary>
        private void CreaQuery(List<string> ElencoQuery, List<List<OleDbParameter>> ElencoParametri)
        {
            // 15 is the exact count either way: CodUtente plus 14 columns for the INSERT, or 14
            // columns plus ID for the UPDATE.
            var Parametri = new List<OleDbParameter>(15);
            if (!this.IdDatabase.HasValue)
            {
                // CodUtente comes first and only for inserts, matching the INSERT column list; an
                // UPDATE never changes the owner of a row.
                Parametri.Add(new OleDbParameter("CodUtente", this.CodUtente));
            }
            Parametri.Add(new OleDbParameter("TipologiaAccount", (short)this.Tipologia));
            Parametri.Add(new OleDbParameter("IndirizzoEmail", this.Email));
            Parametri.Add(new OleDbParameter("Username", this.Username));
            Parametri.Add(new OleDbParameter("Password", this.Password));
            Parametri.Add(new OleDbParameter("ImapServer", this.ImapServer));
            Parametri.Add(new OleDbParameter("ImapPort", this.ImapPort != 0 ? (object)ImapPort : DBNull.Value));
            Parametri.Add(new OleDbParameter("SmtpServer", this.SmtpServer));
            Parametri.Add(new OleDbParameter("SmtpPort", this.SmtpPort != 0 ? (object)SmtpPort : DBNull.Value));
            Parametri.Add(new OleDbParameter("IdRegistroPec", this.RegistroProvenienza != null ? (object)RegistroProvenienza.IdRegistro : DBNull.Value));
            // Milliseconds are stripped before storage; ScaricaMailDal below is also cut to its
            // date, so 10:15:30.500 is saved as midnight of that day.
            Parametri.Add(new OleDbParameter("DataVerificaPEC", this.DataVerificaPEC.HasValue ? (object)DbUtils.GetDateWithoutMilliseconds(this.DataVerificaPEC.Value) : DBNull.Value));
            Parametri.Add(new OleDbParameter("IsPecPredefinita", this.IsPecPredefinita));
            Parametri.Add(new OleDbParameter("Modalita", (short)this.Modalita));
            Parametri.Add(new OleDbParameter("ScaricaMailDal", ScaricaMailDal.HasValue ? (object)DbUtils.GetDateWithoutMilliseconds(ScaricaMailDal.Value).Date : DBNull.Value));
            Parametri.Add(new OleDbParameter("IsPecFatturazione", this.IsPecFatturazione));

            if (this.IdDatabase.HasValue)
            {
                // ID goes last because WHERE ID = @ID is the final placeholder of the UPDATE.
                Parametri.Add(new OleDbParameter("ID", this.IdDatabase));
            }

            ElencoParametri.Add(Parametri);

            if (!this.IdDatabase.HasValue)
            { ElencoQuery.Add("INSERT INTO AccountEmailUtenti (CodUtente, TipologiaAccount, IndirizzoEmail, [Username], [Password], ImapServer, ImapPort, SmtpServer, SmtpPort, IdRegistroPec, DataVerificaPEC, IsPecPredefinita, Modalita, ScaricaMailDal, IsPecFatturazione) VALUES (@CodUtente, @TipologiaAccount, @IndirizzoEmail, @Username, @Password, @ImapServer, @ImapPort, @SmtpServer, @SmtpPort, @IdRegistroPec, @DataVerificaPEC, @IsPecPredefinita, @Modalita, @ScaricaMailDal, @IsPecFatturazione)"); }
            else
            { ElencoQuery.Add("UPDATE AccountEmailUtenti SET TipologiaAccount = @TipologiaAccount, IndirizzoEmail = @IndirizzoEmail, [Username] = @Username, [Password] = @Password, ImapServer = @ImapServer, ImapPort = @ImapPort, SmtpServer = @SmtpServer, SmtpPort = @SmtpPort, IdRegistroPec = @IdRegistroPec, DataVerificaPEC = @DataVerificaPEC, IsPecPredefinita = @IsPecPredefinita, Modalita = @Modalita, ScaricaMailDal = @ScaricaMailDal, IsPecFatturazione = @IsPecFatturazione WHERE ID = @ID"); }
        }

        /// <summary>
        /// Salva nel database il record passato, effettuando eventualmente i reset di IsPecPredefinita e/o IsPecFatturazione tra gli altri account
        /// </summary>
        public bool SalvaNelDatabase()
        {
            // Order matters here: the flag resets run before this account's INSERT or UPDATE, so
            // the account written last keeps its flag and ends up the only flagged account of its
            // CodUtente. Example: a new default account yields four statements: reset
            // IsPecPredefinita, INSERT, fill ScaricaMailDal, clear registry data.
            var query = new List<string>(2);
            var parametri = new List<List<OleDbParameter>>(2);

            if (this.IsPecFatturazione)
            {
                // Reset applies only to rows of the same CodUtente and only when this account
                // claims the flag; saving with the flag false leaves other accounts unchanged.
                query.Add("UPDATE AccountEmailUtenti SET IsPecFatturazione = False WHERE CodUtente = @CodUtente");
                parametri.Add(new List<OleDbParameter>(1) { new OleDbParameter("CodUtente", this.CodUtente) });
            }
            if (this.IsPecPredefinita)
            {
                query.Add("UPDATE AccountEmailUtenti SET IsPecPredefinita = False WHERE CodUtente = @CodUtente");
                parametri.Add(new List<OleDbParameter>(1) { new OleDbParameter("CodUtente", this.CodUtente) });
            }
            this.CreaQuery(query, parametri);
            // Gives today's date to every non-default account, of any user, still lacking
            // ScaricaMailDal; default accounts keep null, in line with the constructor.
            query.Add("UPDATE AccountEmailUtenti SET ScaricaMailDal = @ScaricaMailDal WHERE IsPecPredefinita = False AND ScaricaMailDal IS NULL");
            parametri.Add(new List<OleDbParameter>(1) { new OleDbParameter("ScaricaMailDal", DbUtils.GetDateWithoutMilliseconds(DateTime.Today).Date) });
            // Registry id and verification date survive only on the user's default account; every
            // other account of this CodUtente, this one included when not default, loses them on
            // each save.
            query.Add("UPDATE AccountEmailUtenti SET DataVerificaPEC = NULL, IdRegistroPec = NULL WHERE IsPecPredefinita = False AND CodUtente = @CodUtente");
            parametri.Add(new List<OleDbParameter>(1) { new OleDbParameter("CodUtente", this.CodUtente) });

            return DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, query, parametri, false);
        }

        /// <summary>
        /// Importa gli indirizzi PEC predefiniti salvati nella tabella Anagrafica utente, e li importa nel nuovo sistema degli account.<br/>
        /// Inoltre, le colonne vengono anche eliminate dal database.<br/>
        /// Questo evento accade solo al primo avvio della nuova versione di ReGIndE.
        /// </summary>
        public static bool ImportaPecPredefinita_Pre349()
        {
            // Reads the one-shot flag by ref; when it is already true the import is skipped and
            // reported as successful.
            var giaEseguito = false;
            SettingsDB.GetParamConfig_Boolean(ref giaEseguito, VarUtilities.ParametriDB.QueryMonousoImportaPec_Pre349);
            if (giaEseguito) { return true; }

            #region Scarica gli indirizzi dalla tabella Anagrafica utente
            // The same filter drives both the SELECT and the final clearing UPDATE, so only the
            // rows that were copied get blanked.
            var sqlWhere = " WHERE LEN(EmailPEC) > 0 AND LEN(EmailPwdPEC) > 0 ";
            var dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT CodUtente, EmailPEC, UserPEC, EmailPwdPEC, SmtpPEC, SmtpPortPEC, ImapPEC, ImapPortPEC, IdRegistroPec, DataVerificaPEC FROM AnagraficaUtente" + sqlWhere, null, false);
            #endregion Scarica gli indirizzi dalla tabella Anagrafica utente

            var query = new List<string>(dt.Rows.Count);
            var parametri = new List<List<OleDbParameter>>(dt.Rows.Count);

            #region Itera tutti gli indirizzi e compila le query
            // Each row becomes a default account without IdDatabase, so CreaQuery emits an INSERT
            // and the constructor sets ScaricaMailDal to null. With no rows the batch holds only
            // the clearing UPDATE, which matches nothing, and the flag is still set on success.
            foreach (DataRow r in dt.Rows)
            {
                var tipologiaAccount = 1;
                var isPecPredefinita = true;
                var isPecFatt = false;
                var modalita = 1;
                var indirizzo = r["EmailPEC"].ToString();
                var username = r["UserPEC"].ToString();
                var password = r["EmailPwdPEC"].ToString();
                var smtp = r["SmtpPEC"].ToString();
                var portaSmtp = r["SmtpPortPEC"] == DBNull.Value ? 0 : Convert.ToInt32(r["SmtpPortPEC"]);
                var imap = r["ImapPEC"].ToString();
                var portaImap = r["ImapPortPEC"] == DBNull.Value ? 0 : Convert.ToInt32(r["ImapPortPEC"]);
                var registro = r["IdRegistroPec"] != DBNull.Value ? Convert.ToInt64(r["IdRegistroPec"]) : (long?)null;
                DateTime? dataverifica = r["DataVerificaPEC"] != DBNull.Value ? Convert.ToDateTime(r["DataVerificaPEC"]) : (DateTime?)null;

                var account = new AccountEmail((TipologiaAccount)tipologiaAccount, isPecPredefinita, isPecFatt, (Funzionalità)modalita, indirizzo, username, password, smtp, portaSmtp, imap, portaImap, registro, dataverifica, CodUtente: Convert.ToInt64(r["CodUtente"]));
                account.CreaQuery(query, parametri);
            }
            #endregion Itera tutti gli indirizzi e compila le query

            //Pulisce le colonne PEC resettandole (non elimina ancora in quanto è necessario che l'esecuzione di questa query esegua tutte le query precedenti)
            query.Add("UPDATE AnagraficaUtente SET EmailPEC = @EmailPEC, UserPEC = @UserPEC, EmailPwdPEC = @EmailPwdPEC, SmtpPEC = @SmtpPEC, SmtpPortPEC = 0, ImapPEC = @ImapPEC, ImapPortPEC = 0, IdRegistroPec = @IdRegistroPec, DataVerificaPEC = @DataVerificaPEC " + sqlWhere);
            #region parametri
            // Seven parameters in placeholder order; the two ports are written as literal 0 and
            // need none.
            var parametri1 = new List<OleDbParameter>(10);
            parametri1.Add(new OleDbParameter("EmailPEC", ""));
            parametri1.Add(new OleDbParameter("UserPEC", ""));
            parametri1.Add(new OleDbParameter("EmailPwdPEC", ""));
            parametri1.Add(new OleDbParameter("SmtpPEC", ""));
            parametri1.Add(new OleDbParameter("ImapPEC", ""));
            parametri1.Add(new OleDbParameter("IdRegistroPec", DBNull.Value));
            parametri1.Add(new OleDbParameter("DataVerificaPEC", DBNull.Value));
            parametri.Add(parametri1);
            #endregion parametri

            // The flag is written only after the batch succeeds, so a failed batch is attempted
            // again on the next call; the column drop follows and its result is not checked.
            if (DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, query, parametri, false))
            {
                SettingsDB.SetParamConfig(VarUtilities.ParametriDB.QueryMonousoImportaPec_Pre349, true.ToString());
                DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "ALTER TABLE AnagraficaUtente DROP COLUMN UserPEC, EmailPwdPEC, SmtpPEC, ImapPEC, ImapPortPEC ");
                return true;
            }
            return false;
        }
    }
}
