/*
 * Runs SQL against password-protected .mdb files over OLE DB and builds typed lookups on top of
 * that. Three single-statement runners handle failures the same way: RiempiDataTable returns a
 * table, EseguiQuery an affected-row count and EseguiQueryReturnId a new identity. Each logs the
 * error through GestioneErrori, then either rethrows or shows a message box and returns a default
 * (empty table, 0 or -1). EseguiQueryMultiple runs a batch inside one transaction and reports
 * commit or rollback as a bool. The remaining methods build SQL, mostly against
 * VariabiliGlobali.strPathDatabaseAgenda, and map rows into AccountEmail, Avvocato, UtenteAgenda
 * and similar objects. The date helpers convert between DateTime?, DBNull and a year-1 "no date"
 * value.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using static Utilities.VarUtilities;

namespace Utilities
{
    public static class DbUtils
    {
        /// <summary>
        /// Accepts either a file path or a folder. A path ending in ".mdb" (compared
        /// case-insensitively) is used as given; anything else is treated as a folder and gets
        /// "Agenda.mdb" appended. For example, "D:\Dati" becomes "D:\Dati\Agenda.mdb", while
        /// "D:\Dati\Archivio.MDB" is left unchanged.
        /// </summary>
        public static string GetConnectionString(string PathDatabases)
        {
            string FilePath = PathDatabases;
            if (!PathDatabases.EndsWith(".mdb", StringComparison.OrdinalIgnoreCase))
            {
                FilePath = Path.Combine(PathDatabases, "Agenda.mdb");
            }

            return "Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:Database Password=PLACEHOLDER_DB_PASSWORD;Data Source=" + FilePath;
        }

        /// <summary>
        /// Skips the .mdb check that GetConnectionString does, so
        /// VariabiliGlobali.strPathDatabaseTribunali must already name the database file itself.
        /// </summary>
        public static string GetConnectionString_Tribunali()
        {
            return "Provider=Microsoft.Jet.OLEDB.4.0;Jet OLEDB:Database Password=PLACEHOLDER_DB_PASSWORD;Data Source=" + VariabiliGlobali.strPathDatabaseTribunali;
        }

        /// <summary>
        /// Opens a fresh connection for each call and fills a new DataTable. On failure without
        /// ThrowExceptions, the method returns that table empty and with no columns, so callers
        /// that only loop over Rows see zero rows. OLE DB binds parameters by position, so
        /// Parametri must follow the order in which placeholders appear in Query.
        /// </summary>
        public static DataTable RiempiDataTable(string PathDatabases, string Query, List<OleDbParameter> Parametri = null, bool ThrowExceptions = false)
        {
            DataTable ret = new DataTable();
            using (OleDbConnection conn = new OleDbConnection(GetConnectionString(PathDatabases)))
            {
                using (OleDbDataAdapter adapter = new OleDbDataAdapter(Query, conn))
                {
                    if (Parametri != null)
                    {
                        adapter.SelectCommand.Parameters.AddRange(Parametri.ToArray());
                    }

                    try
                    {
                        conn.Open();
                        adapter.Fill(ret);
                    }
                    catch (Exception ex)
                    {
                        // The numeric third argument is the same value that EseguiQueryMultiple
                        // raises by one when EseguiQueryOrGiveFalse wraps it, which adds one extra
                        // call frame.
                        GestioneErrori.WriteLogError(LogType.Database_Generico, ex, 3);
                        GestioneErrori.WriteMessageToLog(LogType.Database_Generico, "Query fallita:\n'" + Query, false);
                        // With ThrowExceptions the caller gets the exception after logging but
                        // before any message box, so the caller decides how to report it.
                        if (ThrowExceptions)
                        {
                            throw ex;
                        }
                        // The dialog is modal and blocks the calling thread; after it closes, the
                        // method still returns the empty table.
                        MessageBox.Show("Si è verificato un errore durante la lettura di alcuni dati dal database. Query:\n'" + Query + "'\n\nDettaglio errore: " + ex.Message, "ERRORE DATABASE: RiempiDataTable", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns -1 both when the statement fails and when it affects no rows. Callers therefore
        /// cannot tell an error from a no-op insert.
        /// </summary>
        public static int EseguiQueryReturnId(string PathDatabases, string Query, List<OleDbParameter> Parametri = null, bool ThrowExceptions = false)
        {
            int ret = -1;
            using (OleDbConnection conn = new OleDbConnection(GetConnectionString(PathDatabases)))
            {
                using (OleDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = Query;
                    if (Parametri != null)
                    {
                        cmd.Parameters.AddRange(Parametri.ToArray());
                    }
                    
                    try
                    {
                        conn.Open();
                        // The identity is read only after a successful write. The same command and
                        // still-open connection are reused, because @@Identity reports the last
                        // autonumber generated on that connection.
                        if (cmd.ExecuteNonQuery() > 0)
                        {
                            cmd.CommandText = "Select @@Identity";
                            ret = (int)cmd.ExecuteScalar();
                        }
                    }
                    catch (Exception ex)
                    {
                        GestioneErrori.WriteLogError(LogType.Database_Generico, ex, 3);
                        GestioneErrori.WriteMessageToLog(LogType.Database_Generico, "Query fallita:\n'" + Query, false);
                        if (ThrowExceptions)
                        {
                            throw ex;
                        }
                        MessageBox.Show("Si è verificato un errore durante l'esecuzione di una query con restituzione di id. Query:\n'" + Query + "'\n\nDettaglio errore: " + ex.Message, "ERRORE DATABASE: EseguiQueryReturnId", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns the number of affected rows, or 0 on failure, which looks the same as "no rows
        /// matched". When conn is supplied, the caller owns it: it must already be open, it is not
        /// disposed here, and the command gets no Transaction assigned.
        /// </summary>
        public static int EseguiQuery(string PathDatabases, string Query, List<OleDbParameter> Parametri = null, OleDbConnection conn = null, bool ThrowExceptions = false)
        {
            int ret = 0;

            // Without a caller connection, a temporary one is opened and disposed around this
            // single statement.
            if (conn == null)
            {
                using (OleDbConnection connTemp = new OleDbConnection(GetConnectionString(PathDatabases)))
                {
                    using (OleDbCommand cmd = connTemp.CreateCommand())
                    {
                        cmd.CommandText = Query;
                        if (Parametri != null)
                        {
                            cmd.Parameters.AddRange(Parametri.ToArray());
                        }

                        try
                        {
                            connTemp.Open();
                            ret = cmd.ExecuteNonQuery();
                        }
                        catch (Exception ex)
                        {
                            GestioneErrori.WriteLogError(LogType.Database_Generico, ex, 3);
                            GestioneErrori.WriteMessageToLog(LogType.Database_Generico, "Query fallita:\n'" + Query, false);
                            if (ThrowExceptions)
                            {
                                throw ex;
                            }
                            MessageBox.Show("Si è verificato un errore durante l'esecuzione di una query. Query:\n'" + Query + "'\n\nDettaglio errore: " + ex.Message, "ERRORE DATABASE: EseguiQuery", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                    }
                }
            }
            else
            {
                // This path reuses the caller's connection and does not call Open, so a closed
                // conn makes ExecuteNonQuery throw into the catch below.
                using (OleDbCommand cmd = conn.CreateCommand())
                {
                    cmd.CommandText = Query;
                    if (Parametri != null)
                    {
                        cmd.Parameters.AddRange(Parametri.ToArray());
                    }

                    try
                    {
                        ret = cmd.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        GestioneErrori.WriteLogError(LogType.Database_Generico, ex, 3);
                        GestioneErrori.WriteMessageToLog(LogType.Database_Generico, "Query fallita:\n'" + Query, false);
                        if (ThrowExceptions)
                        {
                            throw ex;
                        }
                        MessageBox.Show("Si è verificato un errore durante l'esecuzione di una query. Query:\n'" + Query + "'\n\nDettaglio errore: " + ex.Message, "ERRORE DATABASE: EseguiQuery", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Turns a single statement into a one-element batch, so it gets EseguiQueryMultiple's
        /// transaction and true/false result. A null Parametri becomes a null matrix, which skips
        /// the count check. Passing Add1ToStackTraceIndex=true accounts for this extra call frame
        /// in the log.
        /// </summary>
        public static bool EseguiQueryOrGiveFalse(string PathDatabases, string Query, List<OleDbParameter> Parametri = null, bool SilenziaEccezioni = false, bool ThrowExceptions = false)
        {
            return EseguiQueryMultiple(PathDatabases, new List<string> { Query }, Parametri != null ? new List<List<OleDbParameter>> { Parametri } : null, SilenziaEccezioni, null, ThrowExceptions, true);
        }
        
        /// <summary>
        /// Runs every query in one transaction on one connection. Any failure rolls back all
        /// earlier statements and returns false; otherwise it commits and returns true. When
        /// IdRigheInserite is given, it receives one id per statement that affected rows, so its
        /// indexes need not match the query indexes. For example, with three inserts where the
        /// second affects nothing, the list gets two ids.
        /// </summary>
        public static bool EseguiQueryMultiple(string PathDatabases, List<string> MolteQuery, List<List<OleDbParameter>> MatriceDiParametri = null, bool SilenziaEccezioni = false, List<int> IdRigheInserite = null, bool ThrowExceptions = false, bool Add1ToStackTraceIndex = false)
        {
            // A count mismatch always shows a box and throws, ignoring both SilenziaEccezioni and
            // ThrowExceptions, because the loop below indexes MatriceDiParametri with the query
            // index.
            if (MolteQuery != null && MatriceDiParametri != null && MolteQuery.Count != MatriceDiParametri.Count)
            {
                MessageBox.Show("Numero di query e di liste di parametri non corrispondenti", "ERRORE DATABASE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                throw new Exception("Numero di query e di liste di parametri non corrispondenti. EseguiQueryMultiple");
            }
            // An empty or null batch counts as success without opening a connection.
            if (MolteQuery == null || MolteQuery.Count == 0)
            {
                return true;
            }

            bool ret;
            using (OleDbConnection conn = new OleDbConnection(GetConnectionString(PathDatabases)))
            {
                using (OleDbCommand cmd = conn.CreateCommand())
                {
                    try
                    {
                        conn.Open();
                    }
                    catch (Exception ex)
                    {
                        // Connection failures are logged with the false overload instead of a
                        // stack index, and nothing is written about the query, since none has run
                        // yet.
                        GestioneErrori.WriteLogError(LogType.Database_Generico, ex, false);
                        if (!SilenziaEccezioni)
                        {
                            MessageBox.Show("Si è verificato un errore durante l'apertura della connessione.\n\nDettaglio errore: " + ex.Message, "ERRORE DATABASE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        }
                        if (ThrowExceptions)
                        {
                            // A bare throw keeps the original stack trace for the caller.
                            throw;
                        }

                        return false;
                    }

                    // The transaction is stored both in cmd.Transaction and in the using variable.
                    // OLE DB requires commands on a connection with a pending transaction to carry
                    // that transaction, and the using block disposes it at the end.
                    using (OleDbTransaction transazione = cmd.Transaction = conn.BeginTransaction())
                    {
                        bool messaggioAlreadyShown = false;
                        try
                        {
                            for (int a = 0; a < MolteQuery.Count; a++)
                            {
                                cmd.CommandText = MolteQuery[a];

                                // The single command is reused for every query, so earlier
                                // parameters must be cleared; otherwise they would still be bound
                                // by position to the next statement.
                                cmd.Parameters.Clear();
                                // A null entry inside the matrix means that query runs without
                                // parameters.
                                if (MatriceDiParametri != null && MatriceDiParametri[a] != null)
                                {
                                    cmd.Parameters.AddRange(MatriceDiParametri[a].ToArray());
                                }

                                try
                                {
                                    // When rows were affected and ids are wanted, CommandText is
                                    // switched to the identity query. The next iteration
                                    // overwrites it with the next statement.
                                    if (cmd.ExecuteNonQuery() > 0 && IdRigheInserite != null)
                                    {
                                        cmd.CommandText = "Select @@Identity";
                                        IdRigheInserite.Add((int)cmd.ExecuteScalar());
                                    }
                                }
                                catch (Exception ex)
                                {
                                    // The inner catch shows the failing CommandText and sets
                                    // messaggioAlreadyShown, so the outer catch does not show a
                                    // second box for the same error.
                                    if (!SilenziaEccezioni)
                                    {
                                        MessageBox.Show("Si è verificato un errore durante l'esecuzione di un elenco di query. Query non riuscita:\n'" + cmd.CommandText + "'\n\nDettaglio errore: " + ex.Message, "ERRORE DATABASE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                                    }
                                    messaggioAlreadyShown = true;
                                    // Rethrowing hands control to the outer catch, which performs
                                    // the rollback.
                                    throw;
                                }
                            }

                            // Committing marks every statement in the batch as persisted together.
                            if (cmd.Transaction != null)
                            {
                                cmd.Transaction.Commit();
                                ret = true;
                            }
                            else
                            {
                                ret = false;
                            }
                        }
                        catch (Exception ex)
                        {
                            // The stack index grows by one when EseguiQueryOrGiveFalse is the
                            // caller, matching its extra frame.
                            GestioneErrori.WriteLogError(LogType.Database_Generico, ex, 3 + (Add1ToStackTraceIndex ? 1 : 0));
                            GestioneErrori.WriteMessageToLog(LogType.Database_Generico, "Query fallita:\n'" + cmd.CommandText, false);
                            if (!SilenziaEccezioni && !messaggioAlreadyShown)
                            {
                                MessageBox.Show("Si è verificato un errore durante l'esecuzione di un elenco di query.\n\nDettaglio errore: " + ex.Message, "ERRORE DATABASE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            }
                            // Rollback runs before any rethrow, so nothing from a failed batch
                            // remains even when ThrowExceptions propagates the error.
                            if (cmd.Transaction != null)
                            {
                                cmd.Transaction.Rollback();
                            }
                            if (ThrowExceptions)
                            {
                                throw;
                            }

                            ret = false;
                        }
                    }
                }
            }

            return ret;
        }

        /// <summary>
        /// Returns "" when no other owner uses the address; otherwise it returns "Cognome Nome" of
        /// the first matching account. With CodUtenteCorrente, accounts of that user are dropped,
        /// but accounts with a null CodUtente are kept and still count as another owner. For
        /// example, an address held only by user 5 gives "" when CodUtenteCorrente is 5.
        /// </summary>
        public static string IsMailUnivoca(string IndirizzoEmail, long? CodUtenteCorrente = null)
        {
            List<AccountEmail> lstAccountEmail = DbUtils.GetAccountsEmail(IndirizzoEmail);
            if (CodUtenteCorrente.HasValue)
            {
                lstAccountEmail = lstAccountEmail.Where(acc => (acc.CodUtente.HasValue ? acc.CodUtente.Value != CodUtenteCorrente.Value : true)).ToList();
            }

            if (lstAccountEmail.Count == 0)
            {
                return "";
            }
            else
            {
                AccountEmail acc = lstAccountEmail.First();
                return acc.Cognome + " " + acc.Nome;
            }
        }

        /// <summary>
        /// Picks the user's first account that is both Pec and IsPecPredefinita, or null if there
        /// is none. RiempiDataTable already handles database errors itself, so this catch sees only
        /// exceptions raised outside it; it then warns and returns null.
        /// </summary>
        public static AccountEmail GetDatiPECpredefinita(long CodUtente)
        {
            try
            {
                List<AccountEmail> lstAccount = GetAccountsEmail(CodUtente);
                return lstAccount.FirstOrDefault(acc => acc.Tipologia == TipologiaAccount.Pec && acc.IsPecPredefinita);
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(LogType.Database_Generico, ex, false);
                MessageBox.Show("Si è verificato un errore durante la lettura delle impostazioni della PEC predefinita.\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
        }

        /// <summary>
        /// Same lookup as GetDatiPECpredefinita, but it selects the Pec account flagged
        /// IsPecFatturazione.
        /// </summary>
        public static AccountEmail GetDatiPEC_PerFatturazione(long CodUtente)
        {
            try
            {
                List<AccountEmail> lstAccount = GetAccountsEmail(CodUtente);
                return lstAccount.FirstOrDefault(acc => acc.Tipologia == TipologiaAccount.Pec && acc.IsPecFatturazione);
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(LogType.Database_Generico, ex, false);
                MessageBox.Show("Si è verificato un errore durante la lettura delle impostazioni della PEC per Fatturazione.\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return null;
            }
        }

        /// <summary>
        /// Prefers the send-capable Pec account marked IsPecPredefinita. Otherwise it falls back to
        /// the head of the list, which GetAccountsEmail_PerInvio has already ordered. That order
        /// puts any predefined account first, then Pec accounts, then others by Email. The explicit
        /// check matters because a non-Pec account with IsPecPredefinita set would also sort first.
        /// Returns null when the list is empty.
        /// </summary>
        public static AccountEmail GetEmailPredefinita_PerInvio(long CodUtente, bool SoloIndirizziPEC)
        {
            List<AccountEmail> lstAccount = GetAccountsEmail_PerInvio(SoloIndirizziPEC, CodUtente);
            
            AccountEmail retPEC = lstAccount.FirstOrDefault(acc => acc.Tipologia == TipologiaAccount.Pec && acc.IsPecPredefinita);
            if(retPEC != null)
            {
                return retPEC;
            }

            return lstAccount.FirstOrDefault();
        }

        private static List<AccountEmail> GetAccountsEmail_Base(long? CodUtente = null, string IndirizzoEmail = "")
        {
            List<AccountEmail> ret = new List<AccountEmail>();

            List<OleDbParameter> Parametri = new List<OleDbParameter>(3);
            string Query = "SELECT AccountEmailUtenti.*, AnagraficaUtente.Cognome, AnagraficaUtente.Nome FROM AccountEmailUtenti LEFT JOIN AnagraficaUtente ON (AccountEmailUtenti.CodUtente = AnagraficaUtente.CodUtente)";

            string Where = "";
            if(CodUtente.HasValue)
            {
                Where += " WHERE AccountEmailUtenti.CodUtente = " + CodUtente.Value.ToString();
            }

            if (!string.IsNullOrWhiteSpace(IndirizzoEmail))
            {
                // The address filter opens the WHERE clause itself when no CodUtente filter came
                // first, and otherwise joins it with AND.
                Where += string.IsNullOrWhiteSpace(Where) ? " WHERE " : " AND ";

                Where += " AccountEmailUtenti.IndirizzoEmail = @IndirizzoEmail";
                Parametri.Add(new OleDbParameter("IndirizzoEmail", IndirizzoEmail));
            }

            // This always reads the Agenda database path, whatever path other callers use.
            DataTable dt = RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query + Where, Parametri);

            foreach(DataRow dr in dt.Rows)
            {
                ret.Add(new AccountEmail(dr));
            }

            return ret;
        }

        /// <summary>
        /// A blank address disables the address filter, so this returns every account of the user.
        /// </summary>
        public static List<AccountEmail> GetAccountsEmail(long CodUtente)
        {
            return GetAccountsEmail_Base(CodUtente, "");
        }

        /// <summary>
        /// A blank or whitespace address leaves no filter at all and returns every account of every
        /// user.
        /// </summary>
        public static List<AccountEmail> GetAccountsEmail(string IndirizzoEmail)
        {
            return GetAccountsEmail_Base(null, IndirizzoEmail);
        }

        /// <summary>
        /// Matches on both user and address and returns the first hit, or null if there is none.
        /// </summary>
        public static AccountEmail GetAccountEmail(string IndirizzoEmail, long CodUtente)
        {
            return GetAccountsEmail_Base(CodUtente, IndirizzoEmail).FirstOrDefault();
        }

        /// <summary>
        /// Keeps accounts that can send, optionally only Pec ones, then sorts them. Because false
        /// sorts before true, the IsPecPredefinita accounts come first, then other Pec accounts,
        /// then the rest alphabetically by Email. A null CodUtente returns the accounts of all
        /// users.
        /// </summary>
        public static List<AccountEmail> GetAccountsEmail_PerInvio(bool SoloIndirizziPEC, long? CodUtente = null)
        {
            List<AccountEmail> lstAccount = FiltraAccount_PerInvio(GetAccountsEmail_Base(CodUtente));
            
            if (SoloIndirizziPEC)
            {
                lstAccount = lstAccount.Where(email => email.Tipologia == TipologiaAccount.Pec).ToList();
            }

            return lstAccount.OrderBy(acc => !acc.IsPecPredefinita).ThenBy(acc => !(acc.Tipologia == TipologiaAccount.Pec)).ThenBy(acc => acc.Email).ToList();
        }

        /// <summary>
        /// Keeps the user's accounts whose Modalita allows receiving.
        /// </summary>
        public static List<AccountEmail> GetAccountsEmail_PerRicezione(long CodUtente)
        {
            return FiltraAccount_PerRicezione(GetAccountsEmail(CodUtente));
        }

        /// <summary>
        /// RicezioneAndInvio and SoloInvio both count as able to send.
        /// </summary>
        private static List<AccountEmail> FiltraAccount_PerInvio(List<AccountEmail> DaFiltrare)
        {
            return DaFiltrare.Where(email => email.Modalita == Funzionalità.RicezioneAndInvio || email.Modalita == Funzionalità.SoloInvio).ToList();
        }

        /// <summary>
        /// RicezioneAndInvio and SoloRicezione both count as able to receive.
        /// </summary>
        private static List<AccountEmail> FiltraAccount_PerRicezione(List<AccountEmail> DaFiltrare)
        {
            return DaFiltrare.Where(email => email.Modalita == Funzionalità.RicezioneAndInvio || email.Modalita == Funzionalità.SoloRicezione).ToList();
        }

        /// <summary>
        /// Lists the case's linked parties whose LinkParti.CodTipoUtente is 1, and sets NumeroParti
        /// to the row count (0 when there are none). Each party becomes "Nome Cognome" plus the tax
        /// identifiers, and entries are joined with ", ". For example, Nome "A", Cognome "B", an
        /// empty CodiceFiscale and PIva "123" give "A B - P.IVA 123".
        /// </summary>
        public static string GetPartiDifese(string PathDatabase, long CodPratica, ref int NumeroParti)
        {
            string Query = "SELECT Nome, Cognome, CodiceFiscale, PIva FROM LinkParti, AnagraficaUtente WHERE LinkParti.CodUtente = AnagraficaUtente.CodUtente AND LinkParti.CodTipoUtente = 1 AND LinkParti.CodPratica = " + CodPratica.ToString();
            DataTable tabella = RiempiDataTable(PathDatabase, Query);

            NumeroParti = tabella.Rows.Count;
            List<string> PartiPsc = new List<string>(NumeroParti);

            foreach (DataRow dr in tabella.Rows)
            {
                string TempPzc = "";
                string Cognome = dr["Cognome"] != DBNull.Value ? dr["Cognome"].ToString() : "";
                string Nome = dr["Nome"] != DBNull.Value ? dr["Nome"].ToString() : "";
                // "..." marks a missing value. DBNull maps to it, and the checks below treat "..."
                // and an empty string the same way.
                string CodFiscale = dr["CodiceFiscale"] != DBNull.Value ? dr["CodiceFiscale"].ToString() : "...";
                string PartitaIva = dr["PIva"] != DBNull.Value ? dr["PIva"].ToString() : "...";

                TempPzc += Nome + " " + Cognome;

                // When there is no fiscal code, the VAT number is shown instead if present;
                // otherwise the combined "C.F/P.IVA ..." placeholder is used. When a fiscal code
                // exists, the VAT number is appended after it only if it is also present.
                if (CodFiscale == "..." || CodFiscale == "")
                {
                    if (PartitaIva == "..." || PartitaIva == "")
                    {
                        TempPzc += " - C.F/P.IVA ... ";
                    }
                    else
                    {
                        TempPzc += " - P.IVA " + PartitaIva;
                    }
                }
                else
                {
                    TempPzc += " - C.F. " + CodFiscale;
                    if (PartitaIva != "..." && PartitaIva != "")
                    {
                        TempPzc += " - P.IVA " + PartitaIva;
                    }
                }

                // Trim removes the leading space left when Nome is empty.
                PartiPsc.Add(TempPzc.Trim());
            }

            return new StringBuilder(string.Join(", ", PartiPsc)).ToString();
        }

        /// <summary>
        /// Formats only the first active ForoPratica row of the case, or returns "" when there is
        /// none. DBNull converts to "" through ToString, so null and empty fields both show as
        /// "...". For example, Foro "X", an empty Sezione and NumeroRuolo "12" give "X, sezione
        /// ..., ruolo 12".
        /// </summary>
        public static string GetForoSezioneRuolo(string PathDatabase, long CodPratica)
        {
            string ForoSezioneRuolo = "";
            string Query = "SELECT Foro, Sezione, NumeroRuolo FROM ForoPratica WHERE CodPratica =" + CodPratica.ToString() + " AND Attivo = 1";

            DataTable tabella = RiempiDataTable(PathDatabase, Query);

            if (tabella.Rows.Count > 0)
            {
                DataRow tabellaRows = tabella.Rows[0];

                string Foro = tabellaRows["Foro"].ToString() != "" ? tabellaRows["Foro"].ToString() : "...";
                string Sezione = tabellaRows["Sezione"].ToString() != "" ? tabellaRows["Sezione"].ToString() : "...";
                string Ruolo = tabellaRows["NumeroRuolo"].ToString() != "" ? tabellaRows["NumeroRuolo"].ToString() : "...";
                ForoSezioneRuolo = Foro + ", sezione " + Sezione + ", ruolo " + Ruolo;
            }

            return ForoSezioneRuolo;
        }

        public static double? GetDoubleOrNullFromDb(object RecordSulDb)
        {
            return RecordSulDb == DBNull.Value ? null : (double?)Convert.ToDouble(RecordSulDb);
        }

        /// <summary>
        /// The object return type lets the same value feed an OleDbParameter whether it is a double
        /// or DBNull.
        /// </summary>
        public static object GetDoubleOrDbNull(double? MaybeDouble)
        {
            return MaybeDouble.HasValue ? MaybeDouble.Value : (object)DBNull.Value;
        }

        /// <summary>
        /// Year 1 is the year of default(DateTime), so an unset date is also written as DBNull.
        /// Real dates are trimmed to whole seconds before storage.
        /// </summary>
        public static object GetDateOrDbNull(DateTime? DateOrNull)
        {
            return (!DateOrNull.HasValue || DateOrNull.Value.Year == 1) ? DBNull.Value : (object)GetDateWithoutMilliseconds(DateOrNull.Value);
        }

        /// <summary>
        /// Treats DBNull, null and any year-1 value as "no date". Strings are parsed by
        /// Convert.ToDateTime using the current culture, so a text that cannot be parsed throws
        /// instead of returning null.
        /// </summary>
        public static DateTime? GetDateOrNull(object DateOrDbNull)
        {
            return (DateOrDbNull == DBNull.Value || DateOrDbNull == null || Convert.ToDateTime(DateOrDbNull).Year == 1) ? null : (DateTime?)Convert.ToDateTime(DateOrDbNull);
        }

        /// <summary>
        /// Maps a year-1 date to null and returns the value unchanged otherwise.
        /// </summary>
        public static DateTime? GetDateOrNull(DateTime? MaybeValidDate)
        {
            return (!MaybeValidDate.HasValue || MaybeValidDate.Value.Year == 1) ? null : MaybeValidDate;
        }

        /// <summary>
        /// Rebuilds the value from its fields, dropping milliseconds and smaller ticks, so
        /// 10:15:30.750 becomes 10:15:30. The result has DateTimeKind.Unspecified whatever the
        /// input Kind was.
        /// </summary>
        public static DateTime GetDateWithoutMilliseconds(DateTime Data)
        {
            return new DateTime(Data.Year, Data.Month, Data.Day, Data.Hour, Data.Minute, Data.Second);
        }

        /// <summary>
        /// CodUtentiEmailVisibili holds comma-separated codes. Wrapping both sides in commas makes
        /// INSTR match whole entries only: for user 5, ",5," is found in ",3,5,8," but not in
        /// ",15,". The caller's own code is always added, and Distinct removes it if the query
        /// already returned it, so the list is never empty.
        /// </summary>
        public static List<int> GetCodUtentiEmailVisibiliDa(int CodUtente)
        {
            List<int> ret = new List<int>(10);
            string Query = "SELECT CodUtente FROM AnagraficaUtente WHERE INSTR(',' + CodUtentiEmailVisibili + ','   ,   '," + CodUtente.ToString() + ",') > 0 ";

            DataTable dt = RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query);
            foreach (DataRow dr in dt.Rows)
            {
                ret.Add(Convert.ToInt32(dr["CodUtente"]));
            }

            ret.Add(CodUtente);
            return ret.Distinct().ToList();
        }

        /// <summary>
        /// Same whole-entry comma matching as GetCodUtentiEmailVisibiliDa, applied to the
        /// CodUtentiFattureVisibili column.
        /// </summary>
        public static List<int> GetCodUtentiFattureVisibiliDa(int CodUtente)
        {
            List<int> ret = new List<int>(10);
            string Query = "SELECT CodUtente FROM AnagraficaUtente WHERE INSTR(',' + CodUtentiFattureVisibili + ','   ,   '," + CodUtente.ToString() + ",') > 0 ";

            DataTable dt = RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query);
            foreach (DataRow dr in dt.Rows)
            {
                ret.Add(Convert.ToInt32(dr["CodUtente"]));
            }

            ret.Add(CodUtente);
            return ret.Distinct().ToList();
        }

        public static bool EsistePratica(long CodPratica)
        {
            // TOP 1 stops the lookup at the first match, since only existence matters.
            DataTable dt = RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT TOP 1 CodPratica FROM Pratica WHERE CodPratica = " + CodPratica.ToString());
            return dt.Rows.Count > 0;
        }

        /***
         * RITORNA L'ID del nuovo record inserito, oppure -1 se l'operazione è fallita.
        */
        public static long CreaNewAnagraficaUtente(string Nome, string Cognome, string CodFiscale, string PIva, TipoUtente TipoUtente, NaturaGiuridica NaturaGiuridica, string EmailPEC, long? IdRegistroPEC = null, DateTime? DataVerificaPEC = null)
        {
            // OLE DB binds these by position, so the parameter list below must follow the column
            // order of VALUES.
            string Query = "INSERT INTO AnagraficaUtente (Nome, Cognome, CodiceFiscale, PIva, CodTipoutente, NaturaGiuridica, EmailPEC, IdRegistroPEC, DataVerificaPEC) " +
                              " VALUES (@Nome, @Cognome, @CodiceFiscale, @PIva, @CodTipoutente, @NaturaGiuridica, @EmailPEC, @IdRegistroPEC, @DataVerificaPEC) ";

            List<OleDbParameter> Parametri = new List<OleDbParameter>(10);
            Parametri.Add(new OleDbParameter("Nome", Nome));
            Parametri.Add(new OleDbParameter("Cognome", Cognome));
            Parametri.Add(new OleDbParameter("CodiceFiscale", CodFiscale));
            Parametri.Add(new OleDbParameter("PIva", PIva));
            Parametri.Add(new OleDbParameter("CodTipoutente", TipoUtente.CodTipoUtente));
            Parametri.Add(new OleDbParameter("NaturaGiuridica", NaturaGiuridica.Codice));
            Parametri.Add(new OleDbParameter("EmailPEC", EmailPEC));
            // Optional values are sent as DBNull when absent. The verification date is trimmed to
            // whole seconds, matching the other stored dates.
            Parametri.Add(new OleDbParameter("IdRegistroPEC", IdRegistroPEC.HasValue ? IdRegistroPEC.Value : (object)DBNull.Value));
            Parametri.Add(new OleDbParameter("DataVerificaPEC", DataVerificaPEC.HasValue ? GetDateWithoutMilliseconds(DataVerificaPEC.Value) : (object)DBNull.Value));

            try
            {
                // EseguiQueryReturnId runs without ThrowExceptions and already reports database
                // errors and returns -1 itself, so this catch only covers exceptions raised
                // outside that handling. The int id widens to long.
                return EseguiQueryReturnId(VariabiliGlobali.strPathDatabaseAgenda, Query, Parametri);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore durante l'inserimento di un nuovo contatto in rubrica. Dettaglio errore:\n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return -1;
            }
        }

        /// <summary>
        /// Finds imported document rows that are not marked OriginalePW and whose File ends in
        /// .p7m. For each one it renames the file on disk without that extension and records the
        /// old name in VeroNomeFileOriginalePW. An updated row no longer matches the LIKE filter,
        /// so a later run skips it.
        /// </summary>
        public static void CorreggiNomiDocumentiPolisweb()
        {
            string SqlSelect = "SELECT * FROM IndiceDocumenti WHERE DataImportPW IS NOT NULL AND OriginalePW = False AND File LIKE '%.p7m'";

            DataTable dtDocs = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, SqlSelect);

            foreach (DataRow dr in dtDocs.Rows)
            {
                string strCodPratica = dr["CodPratica"].ToString();
                string strNomeFileOld = dr["File"].ToString();
                string strNomeFileNew = Utilita.RemoveP7mExtension(strNomeFileOld);

                string FullPathFileOld = Path.Combine(VariabiliGlobali.strPathDocuments, strCodPratica, strNomeFileOld);
                string FullPathFileNew = Path.Combine(VariabiliGlobali.strPathDocuments, strCodPratica, strNomeFileNew);

                // Rows are skipped when the old file is missing or the new name is already taken,
                // so an existing file is never overwritten.
                if (File.Exists(FullPathFileOld) && !File.Exists(FullPathFileNew))
                {
                    try
                    {
                        (new FileInfo(FullPathFileOld)).IsReadOnly = false;
                        // The read-only flag is cleared first so the file can be moved.
                        File.Move(FullPathFileOld, FullPathFileNew);

                        // The row is updated only after the move succeeds, and the move is undone
                        // when the update fails, so the stored name always matches an existing file.
                        string SqlUpdate = "UPDATE IndiceDocumenti SET File = @File, VeroNomeFileOriginalePW = @VeroNomeFileOriginalePW WHERE ID_Documento = @ID_Documento ";
                        List <OleDbParameter> lstParam = new List<OleDbParameter>();
                        lstParam.Add(new OleDbParameter("File", strNomeFileNew));
                        lstParam.Add(new OleDbParameter("VeroNomeFileOriginalePW", strNomeFileOld));
                        lstParam.Add(new OleDbParameter("ID_Documento", Convert.ToInt64(dr["ID_Documento"])));

                        // EseguiQuery also returns 0 after a handled database error, so the rename
                        // is undone both when no row matched and when the update failed.
                        if (DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, SqlUpdate, lstParam) == 0)
                        {
                            File.Move(FullPathFileNew, FullPathFileOld);
                        }
                    }
                    catch(Exception ex)
                    {
                        // Failures are logged per document and the loop continues with the next
                        // row.
                        GestioneErrori.WriteLogError(LogType.CorreggiNomiDocumentiPolisweb, ex, false);
                    }
                }
            }
        }

        /// <summary>
        /// A blank setting for the logged-in user defaults to V_335; otherwise the stored string is
        /// parsed back through VersioneAgenda.GetVersione.
        /// </summary>
        public static VersioneAgenda.ReleasePubblicata GetLastVersioneTutorialAvviata()
        {
            string LastVersione = SettingsDB.GetParamConfig(ParametriDB.LastVersioneTutorialAvviata, VariabiliGlobali.CodUtenteLoggato);
            return string.IsNullOrWhiteSpace(LastVersione) ? VersioneAgenda.ReleasePubblicata.V_335 : VersioneAgenda.GetVersione(LastVersione).Versione;
        }

        public static void SetLastVersioneTutorialAvviata(VersioneAgenda.Release Release)
        {
            // Stores Release.Stringa, the string form that GetLastVersioneTutorialAvviata reads
            // back.
            SettingsDB.SetParamConfig(ParametriDB.LastVersioneTutorialAvviata, Release.Stringa, VariabiliGlobali.CodUtenteLoggato);
        }

        private static string GetTipiUtenti_Avvocato()
        {
            // Produces a comma list of three TipoUtente codes for use inside SQL IN clauses.
            return ((int)VariabiliGlobali.TipoUtente.AvvocatoStudio).ToString() + "," + ((int)VariabiliGlobali.TipoUtente.Collaboratore).ToString() + "," + ((int)VariabiliGlobali.TipoUtente.Codifensore).ToString();
        }

        /// <summary>
        /// Maps rows carrying CodUtente, Nome, Cognome, CodiceFiscale, IndirizzoEmail and
        /// IdOrdineAvvocato. Rows with CodUtente ≤ 0 or an empty Nome or Cognome are dropped, so
        /// the result can be shorter than the table.
        /// </summary>
        private static List<Avvocato> ParseListAvvocato(DataTable Tabella)
        {
            List<Avvocato> lstRetAvvocati = new List<Avvocato>();

            foreach (DataRow dr in Tabella.Rows)
            {
                int CodUtente = Convert.ToInt32(dr["CodUtente"]);
                string Cognome = dr["Cognome"] != DBNull.Value ? dr["Cognome"].ToString() : "";
                string Nome = dr["Nome"] != DBNull.Value ? dr["Nome"].ToString() : "";
                string CodiceFiscale = dr["CodiceFiscale"].ToString();
				string IndirizzoEmail = dr["IndirizzoEmail"] != DBNull.Value ? dr["IndirizzoEmail"].ToString() : "";
                // -1 marks a null IdOrdineAvvocato, and that case leaves the Avvocato without an
                // OrdineAvvocato.
                long IdOrdineAvvocato = dr["IdOrdineAvvocato"] != DBNull.Value ? Convert.ToInt32(dr["IdOrdineAvvocato"]) : -1;
                OrdineAvvocato ord = null;
                if (IdOrdineAvvocato != -1)
                {
                    string Descrizione = OrdineAvvocato.getDescrizioneByID(IdOrdineAvvocato);
                    ord = new OrdineAvvocato(IdOrdineAvvocato, Descrizione);
                }
                else
                {
                    ord = null;
                }

                if (CodUtente > 0 && !string.IsNullOrEmpty(Cognome) && !string.IsNullOrEmpty(Nome))
                {

                    lstRetAvvocati.Add(new Avvocato(CodUtente, Nome, Cognome, CodiceFiscale, IndirizzoEmail, ord));
                }
            }

            return lstRetAvvocati;
        }

        /// <summary>
        /// Starts from all three modes and removes the ones that cannot serve the request. Asking
        /// to send leaves RicezioneAndInvio and SoloInvio; asking to receive leaves
        /// RicezioneAndInvio and SoloRicezione. Asking for both leaves only RicezioneAndInvio, and
        /// asking for neither keeps all three.
        /// </summary>
        public static List<Avvocato> GetAvvocatiConPecConfigurata(bool PossibilitàDiInviare, bool PossibilitàDiRicevere, bool SoloPecRegInde)
        {
            List<short> lstModalita = new List<short>(3) { (short)Funzionalità.RicezioneAndInvio, (short)Funzionalità.SoloInvio, (short)Funzionalità.SoloRicezione };
            if (PossibilitàDiInviare)
            {
                lstModalita.Remove((short)Funzionalità.SoloRicezione);
            }
            if (PossibilitàDiRicevere)
            {
                lstModalita.Remove((short)Funzionalità.SoloInvio);
            }

            string sqlTipiUtenti = DbUtils.GetTipiUtenti_Avvocato();

            // Conditions on AnagraficaUtente.CodTipoUtente drop accounts with no matching user
            // row, because a NULL type never falls inside the IN list. Only Pec accounts with a
            // non-empty Password qualify.
            string Query = "SELECT AccountEmailUtenti.CodUtente, Nome, Cognome, CodiceFiscale, AccountEmailUtenti.IndirizzoEmail, IdOrdineAvvocato FROM AccountEmailUtenti" +
                            " LEFT JOIN AnagraficaUtente ON (AccountEmailUtenti.CodUtente = AnagraficaUtente.CodUtente)" +
                            " WHERE AccountEmailUtenti.TipologiaAccount = " + ((short)TipologiaAccount.Pec).ToString() +
                            " AND Modalita IN (" + String.Join(", ", lstModalita) + ")" +
                            " AND AnagraficaUtente.CodTipoUtente IN (" + sqlTipiUtenti + ")" +
                            " AND LEN(AccountEmailUtenti.Password) > 0 ";

            if(SoloPecRegInde)
            {
                // With SoloPecRegInde, only the user's IsPecPredefinita account can qualify.
                Query += " AND AccountEmailUtenti.IsPecPredefinita = TRUE ";
            }

            return ParseListAvvocato(DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query));
        }

        public static List<Avvocato> GetAvvocatiConCodiceFiscale()
        {
            // Putting the IsPecPredefinita condition in the ON clause keeps lawyers without such
            // an account, with a null IndirizzoEmail. A user with several predefined accounts
            // appears once per account.
            string Query = "SELECT AnagraficaUtente.CodUtente, Nome, Cognome, CodiceFiscale, AccountEmailUtenti.IndirizzoEmail, IdOrdineAvvocato FROM AnagraficaUtente" +
                           " LEFT JOIN AccountEmailUtenti " +
                           "  ON (AnagraficaUtente.CodUtente = AccountEmailUtenti.CodUtente AND AccountEmailUtenti.IsPecPredefinita = TRUE)" +
                           " WHERE CodTipoUtente IN (" + DbUtils.GetTipiUtenti_Avvocato() + ")" +
                           " AND LEN(CodiceFiscale) > 0 ";

            return ParseListAvvocato(DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query));
        }

        /// <summary>
        /// Builds the IN list from AvvocatoStudio plus the optional collaborator and auxiliary
        /// types. Outside daPolisweb, it also restricts the result to users whose invoices the
        /// logged-in user may see, which always includes that user. Rows come back sorted by
        /// Cognome and then Nome.
        /// </summary>
        public static List<UtenteAgenda> GetAvvocatiStudio(bool RestituisciSoloUtentiConCodiceFiscale, bool IncludiCollaboratori, bool IncludiAusiliari, bool daPolisweb)
        {
            List<string> tipiUtenteLogico = new List<string>(4);
            tipiUtenteLogico.Add(((int)VariabiliGlobali.TipoUtente.AvvocatoStudio).ToString());
            if (IncludiCollaboratori)
            {
                tipiUtenteLogico.Add(((int)VariabiliGlobali.TipoUtente.Collaboratore).ToString());
            }

            if (IncludiAusiliari)
            {
                tipiUtenteLogico.Add(((int)VariabiliGlobali.TipoUtente.Ausiliario).ToString());
            }

            List<UtenteAgenda> ret = new List<UtenteAgenda>();

            DataTable dtAvvocati;
            if (!daPolisweb)
            {
                string sqlCodUtentiVisibili = string.Join(",", GetCodUtentiFattureVisibiliDa(VariabiliGlobali.CodUtenteLoggato));
                string Query = "SELECT CodUtente, Nome, Cognome, CodiceFiscale, PIva FROM AnagraficaUtente WHERE CodTipoUtente IN (" + string.Join(",", tipiUtenteLogico) + ") " +
                    ((RestituisciSoloUtentiConCodiceFiscale) ? " AND LEN(CodiceFiscale) > 0 " : "") + " AND CodUtente IN (" + sqlCodUtentiVisibili + ") ORDER BY Cognome ASC, Nome ASC";

                dtAvvocati = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query);
            }
            else
            {
                string Query = "SELECT CodUtente, Nome, Cognome, CodiceFiscale, PIva FROM AnagraficaUtente WHERE CodTipoUtente IN (" + string.Join(",", tipiUtenteLogico) + ") " +
                    ((RestituisciSoloUtentiConCodiceFiscale) ? " AND LEN(CodiceFiscale) > 0 " : "") + "ORDER BY Cognome ASC, Nome ASC";

                dtAvvocati = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query);
            }

            foreach (DataRow drAvvocato in dtAvvocati.Rows)
            {
                // The (int) cast requires CodUtente to arrive as Int32. Null name or tax fields
                // become "" through ToString.
                UtenteAgenda avv = new UtenteAgenda((int)drAvvocato["CodUtente"], drAvvocato["Nome"].ToString(), drAvvocato["Cognome"].ToString(), drAvvocato["CodiceFiscale"].ToString(), drAvvocato["PIva"].ToString());
                ret.Add(avv);
            }

            return ret;
        }

        /// <summary>
        /// Requires an existing case with a non-null codTitolare. When there is no row, Rows[0]
        /// throws, and a DBNull value makes Convert.ToInt64 throw.
        /// </summary>
        public static long GetTitolarePratica(long CodPratica)
        {
            DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT codTitolare FROM Pratica WHERE codPratica = " + CodPratica.ToString());
            return Convert.ToInt64(dt.Rows[0]["codTitolare"]);
        }

        /// <summary>
        /// Returns "Cognome Nome", or "" when the user does not exist.
        /// </summary>
        public static string GetNominativoUtente(long CodUtente)
        {
            DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT Cognome, Nome FROM AnagraficaUtente WHERE CodUtente = " + CodUtente.ToString());
            if(dt.Rows.Count > 0)
            {
                return dt.Rows[0]["Cognome"].ToString() + " " + dt.Rows[0]["Nome"].ToString();
            }

            return "";
        }

        public static string GetCodiceFiscaleUtente(long CodUtente)
        {
            DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT CodiceFiscale FROM AnagraficaUtente WHERE CodUtente = " + CodUtente.ToString());
            // A null CodiceFiscale is treated the same as a missing user and returns "".
            if (dt.Rows.Count > 0 && dt.Rows[0]["CodiceFiscale"] != DBNull.Value)
            {
                return dt.Rows[0]["CodiceFiscale"].ToString();
            }

            return "";
        }

        /// <summary>
        /// Returns null when the PCT row is missing or has no sender.
        /// </summary>
        public static long? GetCodUtenteMittente(long IdPct)
        {
            string Query = "SELECT CodUtenteMittente FROM PCT WHERE IdPct = " + IdPct.ToString();
            DataTable dt = RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query);
            if (dt.Rows.Count == 0 || dt.Rows[0]["CodUtenteMittente"] == DBNull.Value)
            {
                return null;
            }

            return Convert.ToInt64(dt.Rows[0]["CodUtenteMittente"]);
        }

        /// <summary>
        /// Reads the 'ultimobackup' entry and keeps only its date part. Parsing uses the current
        /// culture, and an unparseable value throws.
        /// </summary>
        public static DateTime? GetDataUltimoBackupCompleto()
        {
            string Query = "SELECT [value] FROM Configurazione WHERE [key] = 'ultimobackup'";
            DataTable dt = RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query);
            if (dt.Rows.Count > 0)
            {
                string d1 = dt.Rows[0]["value"].ToString();
                if (!string.IsNullOrWhiteSpace(d1))
                {
                    return Convert.ToDateTime(d1).Date;
                }
            }
            return null;
        }

        /// <summary>
        /// Prefers the DataUltimoBackup setting stored under user code 0, and falls back to the
        /// Configurazione entry when that setting is blank.
        /// </summary>
        public static DateTime? GetDataUltimoBackup()
        {
            string LastBackup = SettingsDB.GetParamConfig(ParametriDB.DataUltimoBackup, 0);
            if(string.IsNullOrWhiteSpace(LastBackup))
            {
                return GetDataUltimoBackupCompleto();
            }
            else
            {
                return Convert.ToDateTime(LastBackup).Date;
            }
        }

        /// <summary>
        /// Restricting the schema query to "TABLE" leaves out views and system tables. Column 2 of
        /// the OLE DB Tables schema is TABLE_NAME, compared with EqualsIgnoreCase. Open sits
        /// outside any try, so connection failures reach the caller.
        /// </summary>
        public static bool EsisteTabella(string PathDatabase, string NomeTabella)
        {
            string[] restrictions = { null, null, null, "TABLE" };

            using (OleDbConnection conn = new OleDbConnection(GetConnectionString(PathDatabase)))
            {
                conn.Open();

                DataTable schema = conn.GetSchema("Tables", restrictions);
                foreach (DataRow dr in schema.Rows)
                {
                    string TableName = dr.ItemArray[2].ToString();
                    if (NomeTabella.EqualsIgnoreCase(TableName))
                    {
                        return true;
                    }
                }
            }

            return false;
        }

        public static List<PartePratica> GetPartiPratica(long CodPratica)
        {
            // The filter on LinkParti.CodPratica drops users without a link, so the join behaves
            // like an inner join. The link's CodTipoUtente is aliased CodTipoParte so it does not
            // collide with AnagraficaUtente.CodTipoUtente brought in by the *.
            string Query = "SELECT AnagraficaUtente.*, LinkParti.CodPosizProcessuale, LinkParti.IntestatarioPratica, LinkParti.CodTipoUtente as CodTipoParte" +
                            " FROM AnagraficaUtente LEFT JOIN LinkParti ON (LinkParti.CodUtente = AnagraficaUtente.CodUtente)" +
                            " WHERE LinkParti.CodPratica = " + CodPratica.ToString();

            DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query);
            List<PartePratica> ret = new List<PartePratica>(dt.Rows.Count);

            foreach(DataRow dr in dt.Rows)
            {
                ret.Add(new PartePratica(dr));
            }

            return ret;
        }


        /// <summary>
        /// A null CodUtente returns the signatures of every user. The parameter list stays empty
        /// because the code is written directly into the query text.
        /// </summary>
        public static List<FirmaEmail> GetFirmeEmail(long? CodUtente = null)
        {
            List<FirmaEmail> ret = new List<FirmaEmail>();

            List<OleDbParameter> Parametri = new List<OleDbParameter>(3);
            string Query = "SELECT * FROM FirmaInCalce ";

            string Where = "";
            if (CodUtente.HasValue)
            {
                Where += " WHERE FirmaInCalce.CodUtente = " + CodUtente.Value.ToString();
            }

            DataTable dt = RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query + Where, Parametri);

            foreach (DataRow dr in dt.Rows)
            {
                ret.Add(new FirmaEmail(dr));
            }

            return ret;
        }

        public static List<TipologiaAtto> GetTipologiaAtto()
        {
            List<TipologiaAtto> ret = new List<TipologiaAtto>();

            string Query = "SELECT * FROM TipologiaAtto ";

            DataTable dt = RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query);

            foreach (DataRow dr in dt.Rows)
            {
                ret.Add(new TipologiaAtto(dr));
            }

            return ret;
        }

        public static List<PraticheSuccessive> GetPraticheSuccessive(long CodPratica)
        {
            List<PraticheSuccessive> ret = new List<PraticheSuccessive>();

            // CodPratica is turned into text by the string concatenation, and the query returns
            // the cases that name this one as their predecessor.
            string Query = "SELECT * FROM Pratica WHERE CodPraticaPrecedente = " + CodPratica;

            DataTable dt = RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query);

            foreach (DataRow dr in dt.Rows)
            {
                ret.Add(new PraticheSuccessive(dr));
            }

            return ret;
        }

        /// <summary>
        /// On entry, inserts a row with the user and the current time. On exit, stamps DataUscita
        /// on the row with the highest id in the whole table, without filtering by user, so the
        /// stamp lands on whichever access was inserted last.
        /// </summary>
        public static void StoricizzaUtenteLoggato(string sUtente, bool bEntrata)
        {
            string sql;
            List<OleDbParameter> Parametri = new List<OleDbParameter>(10);
            if (bEntrata)
            {
                sql = "INSERT INTO StoricoAccessi (Utente, DataAccesso) VALUES (@Utente, @DataAccesso) ";
                Parametri.Add(new OleDbParameter("Utente", sUtente));
                Parametri.Add(new OleDbParameter("DataAccesso", DbUtils.GetDateWithoutMilliseconds(DateTime.Now)));
            }
            else
            {
                sql = "UPDATE StoricoAccessi set DataUscita = @DataUscita where id = (select max(id) from storicoaccessi)";
                Parametri.Add(new OleDbParameter("DataUscita", DbUtils.GetDateWithoutMilliseconds(DateTime.Now)));
            }

            try
            {
                // EseguiQuery handles database errors itself, so this catch only sees exceptions
                // raised outside that handling.
                EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, sql, Parametri);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore durante l'inserimento dello storico accessi. Dettaglio errore:\n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

        }

        /// <summary>
        /// Returns the user's Privacy rows whose next review falls before a point ten days from
        /// now, including reviews already overdue. For example, called on day D at 09:00, the
        /// cutoff is day D+10 at 09:00, with milliseconds dropped. The parameters follow the
        /// placeholder order because OLE DB binds by position.
        /// </summary>
        public static DataTable CercaRevisioneInScadenza(long CodUtente)
        {

            List<OleDbParameter> Parametri = new List<OleDbParameter>(2);
            Parametri.Add(new OleDbParameter("CodUtente", CodUtente));
            Parametri.Add(new OleDbParameter("DataPosticipata", DbUtils.GetDateWithoutMilliseconds(DateTime.Now.AddDays(10.0))));

            string sql = "SELECT * FROM Privacy WHERE CodUtente = @CodUtente AND DataProssimaRevisione < @DataPosticipata";

            return RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sql, Parametri);
        }
    }
}
