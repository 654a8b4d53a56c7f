/*
 * Reads and writes the agenda database over OleDb for the Polisweb import: it looks up and inserts
 * deadlines (Scadenza) and events (Eventi), and reads practice owners, contacts, documents and
 * related lawyers. Most methods share the single connection, command and reader reached through
 * formPolisWeb.DBManager, and each one replaces CommandText before running, so calls must run one
 * after another and a reader is closed before the next query. ConnectToDatabase opens the
 * connection and DisconnectFromDatabase closes it; of the methods using DBManager, only
 * GetCodUtente opens it by itself, while GetDocumentiPratica and IsPraticaDefinita go through
 * Utilities.DbUtils with the database path. While a full update is running, inserts are also
 * recorded in the history of the current query. Existing rows are matched on the Polisweb columns
 * using dates without milliseconds, and a row inserted in the last ten minutes counts as just
 * copied rather than already present.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.SqlClient;
using static PolisWeb.VarPolisWeb;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using WebServicesTypes;
using SigpTypes;
using Utilities;
using Utilities.Codifica;
using Utilities.StoricoPw;
using static Utilities.StoricoPw.Commons;

namespace PolisWeb
{
    /// <summary>
    /// Holds one OleDb connection, one command and the current reader. The static helpers and the
    /// instance methods below reach these through formPolisWeb.DBManager rather than through this,
    /// so they all share that one instance whichever object they are called on.
    /// </summary>
    public class DBUtils
    {
        /// <summary>
        /// Reader from the last ExecuteReader stored through Dr; the methods that open one close it
        /// in a finally block before the command is used again.
        /// </summary>
        private OleDbDataReader dr;
        /// <summary>
        /// Created once and reused; ConnectToDatabase sets its connection string only when it is
        /// not already open.
        /// </summary>
        private OleDbConnection conn = new OleDbConnection();
        /// <summary>
        /// Command reused by the queries: ConnectToDatabase binds it to the connection, and callers
        /// replace CommandText and usually clear Parameters before each use.
        /// </summary>
        private OleDbCommand command = new OleDbCommand();


        /// <summary>
        /// Exposed so the helpers can set CommandText and Parameters directly on the shared
        /// command.
        /// </summary>
        public OleDbCommand Command
        {
            get { return command; }
            set { command = value; }
        }
        /// <summary>
        /// Exposed so callers can read the state of the shared connection or replace it.
        /// </summary>
        public OleDbConnection Connection
        {
            get { return conn; }
            set { conn = value; }      
        }
        /// <summary>
        /// DataReader corrente. Accetta null per settare l'oggetto a null.
        /// </summary>    
        public OleDbDataReader Dr
        {
            get { return dr; }
            set { dr = value; }
        }

        public DBUtils()
        { }

        /// <summary>
        /// Returns true at once when the connection is already open, so it can be called
        /// repeatedly. Otherwise it binds the command, sets the agenda connection string and opens
        /// the connection. On failure it shows a message box and returns false instead of throwing,
        /// so callers must test the result before running queries.
        /// </summary>
        public bool ConnectToDatabase()
        {
            if (conn.State == ConnectionState.Open)
                return true;

            // The command is bound before the connection opens, so every later Execute call on it
            // goes through this connection.
            command.Connection = conn;
            conn.ConnectionString = VarPolisWeb.connectionStringDBAgenda;

            try
            {
                conn.Open();
                return true;
            }
            catch (Exception e)
            {
                MessageBox.Show("Errore nella connessione al database" + "\n\nEccezione: " + e.Message,
                    "ERRORE CONNESSIONE - POLISWEB", MessageBoxButtons.OK, MessageBoxIcon.Error);

                return false;
            }
        }
        /// <summary>
        /// Disconnette dal database (controlla se la connessione è attiva).
        /// Bisogna disconnettere dal database dopo essersi connessi !
        /// </summary>
        public void DisconnectFromDatabase()
        {
            // Closes the connection in any state other than Closed, so a second call, or a call
            // after a failed open, does nothing.
            if (conn.State != ConnectionState.Closed )
            {
                conn.Close();
            }
        }
        /// <summary>
        /// Esegue una query di tipo <see cref="INSERT"/>, restituendo l'ultimo id inserito.
        /// </summary>
        /// <returns>L'ultimo id inserito, -1 se l'operazione fallisce.</returns>
        public int EseguiQueryReturnId(bool ThrowExceptions = true)
        {
            // Stays -1 when the insert affects no row or any step fails while ThrowExceptions is
            // false.
            int ID = -1;

            try
            {
                // Runs the INSERT that the caller has already placed in CommandText, together with
                // its parameters.
                int numba = command.ExecuteNonQuery();

                if (numba > 0)
                {
                    // CommandText is overwritten here, so after this call the command no longer
                    // holds the insert. The old parameters stay attached, but the identity query
                    // has no placeholders. @@Identity is read on the same connection, straight
                    // after the insert.
                    command.CommandText = "Select @@Identity";
                    // The cast expects the scalar as a boxed Int32; any other type throws
                    // InvalidCastException and goes to the catch.
                    ID = (int)command.ExecuteScalar();
                }
                else
                {
                    // Zero affected rows counts as a failure and goes through the same catch as a
                    // real exception.
                    throw new Exception("Errore durante l'esecuzione di una query con restituzione dell'id." +
                        " Query: \n\n" + command.CommandText);
                }
            }
            catch (Exception ex)
            {
                // With ThrowExceptions true (the default) the error goes to the caller; with false
                // it is shown in a message box and -1 is returned.
                if (ThrowExceptions)
                    throw ex;
                else
                    MessageBox.Show("Si è verificato un errore durante l'esecuzione di una query con restituzione di id." +
                        "\n\nDettaglio errore: " + ex.Message, "ERRORE DATABASE: EseguiQueryReturnId", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return ID;
        }

        /// <summary>
        /// Runs the current CommandText and its parameters as a reader and loads the result into a
        /// new DataTable. On failure it either rethrows (the default) or shows a message box and
        /// returns the table as it stands.
        /// </summary>
        public DataTable RiempiDataTable(bool ThrowExceptions = true)
        {
            DataTable Tabella = new DataTable();

            try
            {
                Tabella.Load(command.ExecuteReader());
            }
            catch (Exception ex)
            {
                if (ThrowExceptions)
                    throw ex;
                else
                    MessageBox.Show("Si è verificato un errore durante l'esecuzione di una query con restituzione di una DataTable." +
                       "\n\nDettaglio errore: " + ex.Message, "ERRORE DATABASE: RiempiDataTable", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return Tabella;
        }

        /// <summary>
        /// Turns an optional date into a parameter value. Null and default(DateTime), which has
        /// year 1, become DBNull. Any other date loses its milliseconds, so it compares equal to
        /// what the database stores.
        /// </summary>
        public static object GetDbDate(DateTime? Data)
        {
            if (Data.HasValue && Data.Value.Year != 1)
                return Utilities.DbUtils.GetDateWithoutMilliseconds(Data.Value);

            return DBNull.Value;
        }

        /// <summary>
        /// Finds the ID of a deadline for a practice in two steps. The first query needs an exact
        /// match on the Polisweb judge, date-time and description. If that finds nothing, the
        /// second looks for a row with the same calendar date and description in the agenda columns
        /// whose Polisweb columns differ, meaning its Polisweb data has changed. Returns -1 when
        /// both queries find nothing or an error is reported.
        /// </summary>
        protected int GetIdScadenza(Parametri infoObj, string CodPratica)
        {
            int ID = -1;
            // When infoObj is none of the three types tested below, these defaults go into the
            // queries: DateTime.MinValue and empty strings.
            DateTime DateTimeScadenza = new DateTime();
            string DescrizioneScadenza = "";
            string Giudice = "";

            // Each of the three deadline types is tested and cast on its own to read the same
            // three fields: date, description and judge.
            if (infoObj is WebServicesTypes.InfoScadenze)
            {
                DateTimeScadenza = ((WebServicesTypes.InfoScadenze)infoObj).dataScadenza;
                DescrizioneScadenza = ((WebServicesTypes.InfoScadenze)infoObj).descScadenza;
                Giudice = ((WebServicesTypes.InfoScadenze)infoObj).giudice;
            }
            else if (infoObj is InfoScadenzeEsecuzioniCivili)
            {
                DateTimeScadenza = ((InfoScadenzeEsecuzioniCivili)infoObj).dataScadenza;
                DescrizioneScadenza = ((InfoScadenzeEsecuzioniCivili)infoObj).descScadenza;
                Giudice = ((InfoScadenzeEsecuzioniCivili)infoObj).giudice;
            }
            else if (infoObj is SigpTypes.InfoScadenze)
            {
                DateTimeScadenza = ((SigpTypes.InfoScadenze)infoObj).dataScadenza;
                DescrizioneScadenza = ((SigpTypes.InfoScadenze)infoObj).descScadenza;
                Giudice = ((SigpTypes.InfoScadenze)infoObj).giudice;
            }


            try
            {
                // Runs on the shared command of formPolisWeb.DBManager, so its connection has to
                // be open before this call.
                formPolisWeb.DBManager.Command.CommandText =
                    "SELECT ID_Scadenza from Scadenza " +
                    "WHERE CodPratica=@CodPratica " +
                    "AND GiudicePW=@GiudicePW " +
                    "AND DataOraScadenzaPW=@DataOraScadenzaPW " +
                    "AND DescScadenzaPW=@DescScadenzaPW";

                // OleDb binds parameters by position, not by name, so they are added in the order
                // their placeholders appear in the SQL.
                formPolisWeb.DBManager.Command.Parameters.Clear();
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPratica", CodPratica);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@GiudicePW", Giudice);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DataOraScadenzaPW", DateTimeScadenza);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DescScadenzaPW", DescrizioneScadenza);

                formPolisWeb.DBManager.Dr = formPolisWeb.DBManager.Command.ExecuteReader();

                if (formPolisWeb.DBManager.Dr.Read())
                {
                    // Only the first matching row is read; any further matches are ignored.
                    ID = Convert.ToInt32(formPolisWeb.DBManager.Dr["ID_Scadenza"].ToString());
                }
                else
                {
                    // The first reader is closed before the command runs again with a different
                    // query.
                    formPolisWeb.DBManager.Dr.Close();
                    formPolisWeb.DBManager.Command.CommandText =
                        "SELECT ID_Scadenza from Scadenza " +
                        "WHERE CodPratica=@CodPratica " +
                        "AND DataScadenza=@DataScadenza " +
                        "AND DescrizioneScadenza=@DescrizioneScadenza " +
                        " AND (GiudicePW<>@GiudicePW OR DataOraScadenzaPW<>@DataOraScadenzaPW " +
                        "OR DescScadenzaPW<>@DescScadenzaPW)";

                    formPolisWeb.DBManager.Command.Parameters.Clear();
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPratica", CodPratica);
                    // The agenda date column is compared with the date part only. A deadline at
                    // 09:30 is searched as midnight of that day, while @DataOraScadenzaPW keeps
                    // 09:30 for the inequality test.
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DataScadenza", DateTimeScadenza.Date);
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DescrizioneScadenza", DescrizioneScadenza);
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@GiudicePW", Giudice);
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DataOraScadenzaPW", DateTimeScadenza);
                    // The description is added a second time because it fills two placeholders:
                    // one for the agenda column and one for the Polisweb column.
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DescScadenzaPW", DescrizioneScadenza);
                   
                    formPolisWeb.DBManager.Dr = formPolisWeb.DBManager.Command.ExecuteReader();

                    if (formPolisWeb.DBManager.Dr.Read())
                        ID = Convert.ToInt32(formPolisWeb.DBManager.Dr["ID_Scadenza"].ToString());
                }
            }
            catch (Exception e)
            {
                // An error goes to ErrorManager when it is active and is shown in a message box
                // otherwise. Either way the method returns the ID found so far, which is -1 unless
                // a row was already read.
                if (formPolisWeb.ErrorManager.IsAttivo())
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca di una scadenza nel database (Codice errore: 23)", e);
                else
                    MessageBox.Show("Si é verificato un errore durante la ricerca di una scadenza nel database." +
                                              "\nCodice errore: 23\n\nEccezione: " + e.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { formPolisWeb.DBManager.Dr.Close(); }

            // The ID of the row found by either query, or -1.
            return ID;
        }
        //-----------------------------------------------
        public static string GetCodPratica(Parametri infoObj, PolisWeb.Interrogazioni.Polisquery polisquery)
        {
            // Resolves the agenda practice code. For EventoFascicoloRicercaAgenda and
            // InfoScadenzeEsecuzioniCivili it first tries the IdDfa of the case file. If that
            // gives null or an empty string, it falls back to the role-number lookup, which all
            // other types use directly.
            VarPolisWeb.Pratica DatiFascicolo = infoObj.GetDatiFascicolo();

            if (infoObj is EventoFascicoloRicercaAgenda || infoObj is InfoScadenzeEsecuzioniCivili)
            {
                string CodPraticaTmp = WebServicesUtils.GetCodPraticaDaIdDFA(DatiFascicolo.IdDfa);
                if (!string.IsNullOrEmpty(CodPraticaTmp))
                    return CodPraticaTmp;
            }

            return WebServicesUtils.GetCodPraticaDaNumeroRuolo(DatiFascicolo, polisquery);
        }

        /// <summary>
        /// Inserts one event row and returns true when it was written. During a full update
        /// (AggiornaTuttoRunning) it also reads the new ID and adds an EventoPratica to the history
        /// of the case file added last to the current query.
        /// </summary>
        public bool InsertEvento(EventoDB Evento)
        {
            //creo la query di insert
            formPolisWeb.DBManager.Command.CommandText =
                "INSERT INTO Eventi " +
                "(CodPratica,SubProcedimento,Tipo,Descrizione,Data,DataRegistrazione,IDDocumento,AttorePrincipale,ConvenutoPrincipale,DataOraInsertDbPW) " +
                "VALUES(@CodPratica,@SubProcedimento,@Tipo,@Descrizione,@Data,@DataRegistrazione,@IDDocumento,@AttorePrincipale,@ConvenutoPrincipale,@DataOraInsertDbPW)";
            // Null text fields become empty strings, both in the row and in the history record
            // built below.
            string Tipo = Evento.Tipo ?? "";
            string Descrizione = Evento.Descrizione ?? "";
            string IDDocumento = Evento.IDDocumento ?? "";
            string AttorePrincipale = Evento.AttorePrincipale ?? "";
            string ConvenutoPrincipale = Evento.ConvenutoPrincipale ?? "";
          
            // The ten parameters follow the order of the VALUES list, because OleDb binds them by
            // position.
            formPolisWeb.DBManager.Command.Parameters.Clear();
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPratica", Evento.CodPratica);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@SubProcedimento", Evento.SubProcedimento ?? "");
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Tipo", Tipo);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Descrizione", Descrizione);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Data", Evento.Data);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DataRegistrazione", Evento.DataRegistrazione);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@IDDocumento", IDDocumento);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@AttorePrincipale", AttorePrincipale);
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@ConvenutoPrincipale", ConvenutoPrincipale);
            // The insert time is stored without milliseconds, like the other Polisweb dates this
            // class writes.
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DataOraInsertDbPW", DbUtils.GetDateWithoutMilliseconds(Evento.DataOraInsertDbPW));

            try
            {
                // During a full update the new ID is needed for the history. Otherwise a plain
                // ExecuteNonQuery must report exactly one affected row.
                if (formPolisWeb.AggiornaTuttoRunning)
                {
                    // EseguiQueryReturnId throws on failure by default, so the catch below reports
                    // it.
                    long ID = formPolisWeb.DBManager.EseguiQueryReturnId();
                    if (ID > 0)
                    {
                        // Last() throws when FascicoliInteressati is empty; that exception is
                        // handled by the catch below.
                        ModificheFascicolo StoricoFascicolo = formPolisWeb.InterrogazioneCorrente.StoricoInterrogazione.FascicoliInteressati.Last();
                        // The history entry carries the ID of the current query's history, the
                        // Insert operation, the new row ID and the same cleaned text values
                        // written to the table.
                        StoricoFascicolo.EventiInseriti.Add(new EventoPratica(formPolisWeb.InterrogazioneCorrente.StoricoInterrogazione.ID, Operazione.Insert, Convert.ToInt64(Evento.CodPratica), ID, Tipo, Descrizione, Evento.Data, Evento.DataRegistrazione, IDDocumento, AttorePrincipale, ConvenutoPrincipale));
                    }
                    // A zero or negative ID never reaches this point, because EseguiQueryReturnId
                    // throws first. The test still keeps the history and the result in step.
                    return ID > 0;
                }
                else
                    return formPolisWeb.DBManager.Command.ExecuteNonQuery() == 1;
            }
            catch (Exception e)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'inserimento di un evento nel database (Codice errore: 21)", e);
                else
                    MessageBox.Show("Si é verificato un errore durante l'inserimento di un evento nel database." +
                                        "\nCodice errore: 21\n\nEccezione: " + e.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            // Reached only after an error has been reported.
            return false;
        }
        //------------------------------------------------------
        private DateTime? GetDataInsertEvento(string CodPratica, string Descrizione, string IdDocumento, DateTime DataRegistrazione)
        {
            // Returns the insert time of the first event row with the same practice, description,
            // registration date and document ID. It returns null when CodPratica is empty, no row
            // matches or the lookup fails. A matching row with an empty insert time gives new
            // DateTime(2, 2, 2), which is earlier than any Adesso minus ten minutes and so counts
            // as PresenteDb.
            DateTime? DataInsert = null;

            if (!string.IsNullOrEmpty(CodPratica))
            {
                try
                {
                    // An empty IdDocumento matches rows whose IdDocumento is NULL or ''. In that
                    // case no @IdDocumento parameter is added, so the parameter positions still
                    // match the placeholders.
                    formPolisWeb.DBManager.Command.CommandText =
                        "SELECT DataOraInsertDbPW FROM EVENTI " +
                        " WHERE CodPratica = @CodPratica " +
                        " AND Descrizione = @Descrizione " +
                        " AND DataRegistrazione = @DataRegistrazione " +
                        " AND " + (string.IsNullOrEmpty(IdDocumento) ? " (IdDocumento Is null OR IdDocumento = '') " : "IdDocumento = @IdDocumento");

                    formPolisWeb.DBManager.Command.Parameters.Clear();
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPratica", CodPratica);
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Descrizione", Descrizione);
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DataRegistrazione", DataRegistrazione);
                    if (!string.IsNullOrEmpty(IdDocumento))
                        formPolisWeb.DBManager.Command.Parameters.AddWithValue("@IdDocumento", IdDocumento);

                    formPolisWeb.DBManager.Dr = formPolisWeb.DBManager.Command.ExecuteReader();

                    if (formPolisWeb.DBManager.Dr.Read())
                    {
                        // A NULL insert time must be tested before conversion, because
                        // Convert.ToDateTime throws on DBNull.
                        if (formPolisWeb.DBManager.Dr["DataOraInsertDbPW"] != DBNull.Value)
                            DataInsert = Convert.ToDateTime(formPolisWeb.DBManager.Dr["DataOraInsertDbPW"]);
                        else
                            DataInsert = new DateTime(2, 2, 2);
                    }
                }
                catch (Exception ex)
                {
                    if (formPolisWeb.ErrorManager.IsAttivo())
                        formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca di un evento nel database (Codice errore: 20)", ex);
                    else
                        MessageBox.Show("Si é verificato un errore durante la ricerca di un evento nel database." +
                                                  "\nCodice errore: 20\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
                finally { formPolisWeb.DBManager.Dr.Close(); }
            }

            return DataInsert;
        }
        protected StatoRecord GetStatoRecordEvento(string CodPratica, string DescrizioneEvento, string IdDocumento, DateTime DataRegistrazione, DateTime Adesso)
        {
            // Classifies an event by its insert time. No row gives NonPresenteDb. A row inserted
            // after Adesso minus 10 minutes gives AppenaCopiato, and any older row gives
            // PresenteDb. For Adesso 10:00, an insert at 09:55 is AppenaCopiato, while inserts at
            // 09:50 and 09:45 are PresenteDb.
            StatoRecord Stato = StatoRecord.NonPresenteDb;

            DateTime? DataInsert = GetDataInsertEvento(CodPratica, DescrizioneEvento, IdDocumento, DataRegistrazione);
            // The nested if has no braces, so the else belongs to the inner time test; a missing
            // insert time keeps NonPresenteDb.
            if (DataInsert.HasValue)
                if (DataInsert > Adesso.AddMinutes(-10))
                    Stato = StatoRecord.AppenaCopiato;
                else
                    Stato = StatoRecord.PresenteDb;

            return Stato;
        }
        private int GetTitolare(long CodPratica)
        {
            // Reads CodTitolare of the practice. A result of 0 means there is no practice row or
            // an error occurred. A NULL CodTitolare makes the conversion throw, which is reported
            // and also gives 0. InsertScadenza skips the insert whenever this returns 0.
            int IdTitolare = 0;

            formPolisWeb.DBManager.Command.CommandText = "SELECT CodTitolare FROM Pratica WHERE CodPratica = @CodPratica";
            formPolisWeb.DBManager.Command.Parameters.Clear();
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPratica", CodPratica);

            try
            {
                formPolisWeb.DBManager.Dr = formPolisWeb.DBManager.Command.ExecuteReader();

                if (formPolisWeb.DBManager.Dr.Read())
                    IdTitolare = Convert.ToInt32(formPolisWeb.DBManager.Dr["CodTitolare"]);
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore nella ricerca del responsabile di una pratica.", ex);
                else
                    MessageBox.Show("Errore nella ricerca del responsabile di una pratica." +
                        "\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally { formPolisWeb.DBManager.Dr.Close(); }

            // The owner code, or 0 when none was read.
            return IdTitolare;
        }

        public static void UpdateNoteScadenza(RecordScadenzaDB Record)
        {
            // Appends the confirmation text to a deadline's note. It does nothing when the note is
            // exactly the import text or already contains the confirmation, so repeated calls add
            // the text only once.
            if (!Record.Note.EqualsIgnoreCase("Importata dal Polisweb") &&
                    !Record.Note.ContainsIgnoreCase("Confermata dal Polisweb"))
            {
                // Example: the note 'Rinviata' becomes 'Rinviata', a newline and 'Confermata dal
                // Polisweb', while an empty or blank note becomes the confirmation text alone.
                // Record.Note is changed in memory before the update runs, so it stays changed
                // even if the update fails.
                Record.Note = ( string.IsNullOrWhiteSpace(Record.Note) ? "" : Record.Note + Environment.NewLine) + "Confermata dal Polisweb";
                try
                {
                    formPolisWeb.DBManager.Command.CommandText = "UPDATE Scadenza SET NoteScadenza = @NoteScadenza, UltimaAzionePW = @UltimaAzionePW WHERE ID_Scadenza = @ID_Scadenza";
                    formPolisWeb.DBManager.Command.Parameters.Clear();
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@NoteScadenza", Record.Note);
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@UltimaAzionePW", OperazioneScadenza.NulleEranoCoincidenzaParziale);
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@ID_Scadenza", Record.ID);
                    formPolisWeb.DBManager.Command.ExecuteNonQuery();

                    // A hearing also keeps its note in the Udienza table, which is where
                    // CercaScadenzaSulDb reads it from, so the same text is written there too.
                    if (Record.Tipologia.CodTipoScadenza == TipoScadenza.UDIENZA.CodTipoScadenza)
                    {
                        formPolisWeb.DBManager.Command.CommandText = "UPDATE Udienza SET [Note] = @NoteScadenza WHERE ID_Scadenza = @ID_Scadenza";
                        formPolisWeb.DBManager.Command.Parameters.Clear();
                        formPolisWeb.DBManager.Command.Parameters.AddWithValue("@NoteScadenza", Record.Note);
                        formPolisWeb.DBManager.Command.Parameters.AddWithValue("@ID_Scadenza", Record.ID);
                        formPolisWeb.DBManager.Command.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    // Failures are only logged; the caller is not told.
                    GestioneErrori.WriteLogError(VarUtilities.LogType.Polisweb_Database, ex);
                }
            }
        }
        public long InsertScadenza(ScadenzaDB Scadenza, PolisWeb.Interrogazioni.Polisquery polisQuery)
        {
            // Returns the new ID and also stores it in IdScadenza. It returns -1 when the practice
            // has no owner or the insert fails.
            Scadenza.IdScadenza = -1;
            Scadenza.DataOraInsertDbPW = Utilities.DbUtils.GetDateWithoutMilliseconds(Scadenza.DataOraInsertDbPW);//abbiamo tolto i millisecondi perchè in access non ci sono millisecondi ed i confronti saltano
            Scadenza.DataOra = Utilities.DbUtils.GetDateWithoutMilliseconds(Scadenza.DataOra);//uguale
            // The trimmed description is both stored and passed to the history. CercaScadenzaSulDb
            // also trims the text it searches with, so the two compare equal.
            Scadenza.Descrizione = Scadenza.Descrizione.Trim();

            // A new deadline gets fixed defaults: medium priority, state DaEvadere, alarm on, not
            // cancelled, and the user's configured number of warning days.
            VarUtilities.PrioritàScadenza PrioritaScadenza = VarUtilities.PrioritàScadenza.Media;
            VarUtilities.StatoScadenza StatoScadenza = VarUtilities.StatoScadenza.DaEvadere;
            bool AnnullataDalPW = false;
            short GiorniAllarme = formPolisWeb.SettingsUtente.GiorniPreavvisoScadenze;
            // This lookup also uses the shared command, so the insert SQL and its parameters are
            // set only after it returns.
            int CodUtente = GetTitolare(Scadenza.CodPratica);

            if (CodUtente != 0)//può eseguire la query solo se esiste un titolare della pratica  
            {
                //inserisco nel database e ricavo l'id della scadenza
                formPolisWeb.DBManager.Command.CommandText =
                    "INSERT INTO Scadenza " +
                    "(Allarme, GiorniPrimaAllarme, CodPratica, CodUtente, DataScadenza, OraScadenza, DescrizioneScadenza, Priorita, CodTipoScadenza, Stato, UfficioCompetente, " +
                    "DataOraInsertDbPW, DataOraScadenzaPW, GiudicePW, DescScadenzaPW, UltimaAzionePW, AnnullataDalPW, SettoreImportPW, RegistroImportPW, EnteImportPW, NoteScadenza) " +
                    "VALUES " +
                    "(@Allarme, @GiorniPrimaAllarme, @CodPratica, @CodUtente, @DataScadenza, @OraScadenza, @DescrizioneScadenza, @PrioritaScadenza, @CodTipoScadenza, @StatoScadenza, @NomeUfficioCompetente, " +
                    "@DataOraInsertDbPW, @DataOraScadenzaPW, @GiudicePW, @DescScadenzaPW, @UltimaAzionePW, @AnnullataDalPW, @SettoreImportPW, @RegistroImportPW, @EnteImportPW, @NoteScadenza)";

                formPolisWeb.DBManager.Command.Parameters.Clear();
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Allarme", 1);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@GiorniPrimaAllarme", GiorniAllarme);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPratica", Scadenza.CodPratica);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodUtente", CodUtente);
                // The Polisweb date-time is split into the agenda's date column and time column.
                // It is also stored whole in DataOraScadenzaPW, which the lookups later match on.
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DataScadenza", Scadenza.DataOra.Date);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@OraScadenza", Scadenza.DataOra.TimeOfDay);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DescrizioneScadenza", Scadenza.Descrizione);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@PrioritaScadenza", Convert.ToInt16(PrioritaScadenza));
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodTipoScadenza", Scadenza.CodTipo);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@StatoScadenza", Convert.ToInt16(StatoScadenza));
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@NomeUfficioCompetente", Scadenza.UfficioCompetente);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DataOraInsertDbPW", Scadenza.DataOraInsertDbPW);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DataOraScadenzaPW", Scadenza.DataOra);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@GiudicePW", Scadenza.Giudice);
                // The same trimmed text fills both the agenda description and the Polisweb
                // description, so the two columns start equal.
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DescScadenzaPW", Scadenza.Descrizione);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@UltimaAzionePW", OperazioneScadenza.ConInserimento);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@AnnullataDalPW", AnnullataDalPW);
                // The settore, registro and ufficio of the running query are stored with the row.
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@SettoreImportPW", polisQuery.settore.CodiceImport);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@RegistroImportPW", polisQuery.registro.CodiceImport);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@EnteImportPW", polisQuery.ufficio.Certificato);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@NoteScadenza", Scadenza.NoteScadenza);

                try
                {
                    // EseguiQueryReturnId throws on failure by default, so an error reaches the
                    // catch below with IdScadenza still -1.
                    Scadenza.IdScadenza = formPolisWeb.DBManager.EseguiQueryReturnId();
                    if (formPolisWeb.AggiornaTuttoRunning && Scadenza.IdScadenza > 0)
                    {
                        // First() throws when the history has no case file with this practice
                        // code. That exception is handled by the catch below, after the row has
                        // already been inserted.
                        ModificheFascicolo StoricoFascicolo = formPolisWeb.InterrogazioneCorrente.StoricoInterrogazione.FascicoliInteressati
                            .Where(Prat => Prat.CodPratica == Scadenza.CodPratica).First();
                        // The flag is read before the deadline is added, so
                        // SegnaOperazioneEffettuata runs only when this deadline is the first
                        // change for the case file.
                        bool ErainPraticaCheContienemodifiche = StoricoFascicolo.ContieneModifiche;
                        StoricoFascicolo.Scadenze.Add(
                                          StoricoPolisweb.CreaStoricoScadenza(Scadenza, CodUtente, true, GiorniAllarme, PrioritaScadenza, StatoScadenza,
                                                        AnnullataDalPW, Scadenza.NoteScadenza, true, OperazioneScadenza.ConInserimento));
                        if (!ErainPraticaCheContienemodifiche)
                            SegnaOperazioneEffettuata(StoricoFascicolo);
                    }
                }
                catch (Exception e)
                {
                    if (formPolisWeb.ErrorManager.IsAttivo())
                        formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'inserimento di una scadenza nel database (Codice errore: 25)", e);
                    else
                        MessageBox.Show("Si é verificato un errore durante l'inserimento di una scadenza nel database." +
                                                   "\nCodice errore: 25\n\nEccezione: " + e.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }

            return Scadenza.IdScadenza;
        }

        

        

        protected static RecordScadenzaDB CercaScadenzaSulDb(string CodPratica, string DescScadenzaPW, DateTime DataOraScadenzaPW, string GiudicePW, TipoScadenza TipologiaScadenza, DateTime Adesso)
        {
            // Looks for an existing deadline of the given type for the practice and returns it as
            // a RecordScadenzaDB. An empty CodPratica or no match gives a record in state
            // NonPresenteDb. Hearings are matched on their time; all other types are matched on
            // the day together with judge or description.
            if (!string.IsNullOrEmpty(CodPratica))
            {
            
                DateTime DataOraScadenzaPWSenzaMillesecondi = Utilities.DbUtils.GetDateWithoutMilliseconds(DataOraScadenzaPW);//abbiamo tolto i millisecondi perchè in access non ci sono millisecondi ed i confronti saltano


                // This is a reference comparison, so only the UDIENZA instance itself takes the
                // hearing branch.
                if ((object)TipologiaScadenza == (object)TipoScadenza.UDIENZA)
                {
                    // A hearing matches a Polisweb row on the exact date-time, or a row without
                    // Polisweb data (DataOraScadenzaPW NULL) on its date and time columns. Judge
                    // and description play no part, so a hearing whose judge or text has changed
                    // is still found. The note comes from Udienza through a LEFT JOIN, so a
                    // missing Udienza row gives an empty note.
                    formPolisWeb.DBManager.Command.CommandText =
                        "SELECT TOP 1 Scadenza.ID_Scadenza, Scadenza.CodPratica, Scadenza.DataOraInsertDbPw, " +
                        "Udienza.Note AS NoteScad " +
                        " FROM Scadenza LEFT JOIN Udienza ON (Scadenza.ID_Scadenza = Udienza.ID_Scadenza) " +
                        "WHERE Scadenza.CodPratica=@CodPratica " +
                        "AND Scadenza.CodTipoScadenza=@CodTipoScadenza " +
                        "AND ( (DataOraScadenzaPW IS NOT NULL AND DataOraScadenzaPW = @DataOraScadenzaPW) " +
                        "OR (DataOraScadenzaPW IS NULL AND " +
                        "(DateValue(DataScadenza)=DateValue(@DataOraScadenzaPW) " +
                        "AND TimeValue(OraScadenza)=TimeValue(@DataOraScadenzaPW)))";
                    formPolisWeb.DBManager.Command.Parameters.Clear();
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPratica", CodPratica);
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodTipoScadenza", TipologiaScadenza.CodTipoScadenza);                   
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DataOraScadenzaPW", DataOraScadenzaPWSenzaMillesecondi);
                }
                else
                {
                    // Other types match on the calendar day only. A Polisweb row also needs the
                    // same judge and Polisweb description, and a row without Polisweb data needs
                    // the same agenda description. This keeps two deadlines on the same day with
                    // different texts apart.
                    formPolisWeb.DBManager.Command.CommandText =
                        "SELECT TOP 1 ID_Scadenza, Scadenza.CodPratica, DataOraInsertDbPw, NoteScadenza AS NoteScad " +
                        " FROM Scadenza " +
                        "WHERE CodPratica=@CodPratica " +
                        "AND CodTipoScadenza=@CodTipoScadenza " +
                        "AND ( (DataOraScadenzaPW IS NOT NULL " +
                        "AND GiudicePW=@GiudicePW " +
                        "AND DateValue(DataOraScadenzaPW)=DateValue(@DataOraScadenzaPW) " +
                        "AND DescScadenzaPW=@DescScadenzaPW" +
                        ") OR (DataOraScadenzaPW IS NULL " +
                        "AND DateValue(DataScadenza)=DateValue(@DataOraScadenzaPW) " +
                        "AND DescrizioneScadenza=@DescScadenzaPW))";

                    formPolisWeb.DBManager.Command.Parameters.Clear();
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodPratica", CodPratica);
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodTipoScadenza", TipologiaScadenza.CodTipoScadenza);
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@GiudicePW", GiudicePW);
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DataOraScadenzaPW", DataOraScadenzaPWSenzaMillesecondi);
                    // The description is trimmed in the same way as the one InsertScadenza stores.
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DescScadenzaPW", DescScadenzaPW.Trim());
                }

                // RiempiDataTable throws on failure by default, and there is no catch here, so
                // errors reach the caller.
                DataTable DatiScadenza = formPolisWeb.DBManager.RiempiDataTable();
                // TOP 1 returns at most one row. The constructor then uses its insert time to
                // choose between AppenaCopiato and PresenteDb.
                if (DatiScadenza.Rows.Count > 0)
                    return new RecordScadenzaDB(Convert.ToInt64(DatiScadenza.Rows[0]["ID_Scadenza"]), Convert.ToInt64(DatiScadenza.Rows[0]["CodPratica"]), TipologiaScadenza,
                                                    DatiScadenza.Rows[0]["NoteScad"].ToString(), 
                                                    DatiScadenza.Rows[0]["DataOraInsertDbPw"] == DBNull.Value ? null : (DateTime?)Convert.ToDateTime(DatiScadenza.Rows[0]["DataOraInsertDbPw"]), 
                                                    Adesso);
            }

            // Not found, or no practice code: a record with no ID, in state NonPresenteDb.
            return new RecordScadenzaDB(TipologiaScadenza);
        }


        private bool HasUtenteModificatoDataScadenza(OleDbDataReader dataReader)
        {
            // Tells whether the agenda date or time in the reader's current row differs from its
            // Polisweb date-time, comparing day, hour and minute and ignoring seconds. Example:
            // Polisweb 10:30 with DataScadenza on the same day and OraScadenza 11:00 gives true.
            // When OraScadenza is NULL, only the day is compared. The reader must already be on a
            // row that has all three columns.
            bool UtenteHaModificatoOSpostatoScadenza = false;
            try
            {
                DateTime? Timeofday = null;
                if (dataReader["OraScadenza"] != DBNull.Value)
                    Timeofday = Convert.ToDateTime(dataReader["OraScadenza"]);

                // A NULL in DataScadenza or DataOraScadenzaPW makes Convert.ToDateTime throw; the
                // error is logged below and the method returns false.
                DateTime datascadenza = Convert.ToDateTime(dataReader["DataScadenza"]);
                DateTime DataOraScadenzaPW = Convert.ToDateTime(dataReader["DataOraScadenzaPW"]);
                UtenteHaModificatoOSpostatoScadenza = DataOraScadenzaPW.Date != datascadenza.Date ||
                                                      (Timeofday.HasValue && (DataOraScadenzaPW.Hour != Timeofday.Value.Hour || DataOraScadenzaPW.Minute != Timeofday.Value.Minute));
            }
            catch(Exception e)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.Polisweb_Database, e);
            }

            return UtenteHaModificatoOSpostatoScadenza;
        }
       
        public static void SegnaOperazioneEffettuata(ModificheFascicolo StoricoFascicolo)
        {
            // Marks a changed case file as updated and not yet seen. Case files skipped as new or
            // inserted are left alone, and so are files that AggiornaFlagContieneModifiche finds
            // without changes.
            if (StoricoFascicolo.OperazioneEffettuata == OperazioneFascicolo.SaltataPerchèNuova || StoricoFascicolo.OperazioneEffettuata == OperazioneFascicolo.Insert)
                return;
            StoricoFascicolo.AggiornaFlagContieneModifiche();
            if (!StoricoFascicolo.ContieneModifiche)
                return;
            // Any operation other than the two update kinds throws here, outside the try, so the
            // exception goes to the caller instead of being reported.
            if (StoricoFascicolo.OperazioneEffettuata != OperazioneFascicolo.Update && StoricoFascicolo.OperazioneEffettuata != OperazioneFascicolo.UpdateParzialePerchèDefinita)
                throw new Exception("SegnaOperazioneEffettuata ha rilevato una casistica inaspettata: " + StoricoFascicolo.OperazioneEffettuata.ToString() + ". CONTATTARE L'ASSISTENZA");
            
            try
            {
                // Both allowed operations are written as Update, and VisionePresa is set back to
                // false.
                formPolisWeb.DBManager.Command.CommandText = "UPDATE Pratica SET UltimaOperazionePW = @OperazioneEffettuata, VisionePresa = False WHERE CodPratica = @CodPratica";
                formPolisWeb.DBManager.Command.Parameters.Clear();
                // The names carry no @, but OleDb binds by position, so only the order matters.
                formPolisWeb.DBManager.Command.Parameters.Add(new OleDbParameter("OperazioneEffettuata", (short)OperazioneFascicolo.Update));
                formPolisWeb.DBManager.Command.Parameters.Add(new OleDbParameter("CodPratica", StoricoFascicolo.CodPratica));
                formPolisWeb.DBManager.Command.ExecuteNonQuery(); 
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'impostazione del flag VisionePresa", ex);
                else
                    MessageBox.Show("Errore durante l'impostazione del flag VisionePresa" +
                                     "\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Ritorna il codice di un utente tramite il codiceFiscale.
        /// </summary>
        /// <param name="codiceFiscale">codiceFiscale del contatto.</param>
        /// <param name="IsConnectionOpen">true se la connessione è aperta, false se va chiusa</param>
        /// <returns>Ritorna il codice utente del contatto, se non c'è ritorna 0.</returns>
        public static int GetCodUtente(string codiceFiscale, bool IsConnectionOpen)
        {
            int codUtente = 0;

            try
            {
                if (!string.IsNullOrEmpty(codiceFiscale))
                {
                    // With IsConnectionOpen true the caller's open connection is used and left
                    // open. With false the connection is opened here and closed in finally. If
                    // that open fails, the query is skipped and the method returns 0.
                    if (IsConnectionOpen || formPolisWeb.DBManager.ConnectToDatabase())
                    {
                        formPolisWeb.DBManager.Command.CommandText = "SELECT CodUtente From AnagraficaUtente WHERE CodiceFiscale = @CodiceFiscale";
                        formPolisWeb.DBManager.Command.Parameters.Clear();
                        formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodiceFiscale", codiceFiscale);

                        formPolisWeb.DBManager.Dr = formPolisWeb.DBManager.Command.ExecuteReader();
                        if (formPolisWeb.DBManager.Dr.Read())
                        {
                            codUtente = Convert.ToInt32(formPolisWeb.DBManager.Dr["CodUtente"]);
                        }
                    }
                }
            }
            catch (Exception e)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca del codice fiscale nell'anagrafica.", e);
                else
                    MessageBox.Show("Non è stato possibile trovare nella rubrica il codice fiscale inserito." +
                        "\n\nEccezione: " + e.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            finally
            {
                // Dr is null only when no reader has ever been stored through DBManager.
                if (formPolisWeb.DBManager.Dr != null)
                    formPolisWeb.DBManager.Dr.Close();
                // Also runs when the code was empty or the open failed; DisconnectFromDatabase
                // does nothing on a closed connection.
                if (!IsConnectionOpen)
                    formPolisWeb.DBManager.DisconnectFromDatabase();
            }
            return codUtente;
        }


        

        
        /// <summary>
        /// Null becomes DBNull for a parameter value; any other value is returned boxed as a
        /// double.
        /// </summary>
        public static object ParseDoubleXdatabase(double? nullableDouble)
        {
            if (nullableDouble == null)
                return DBNull.Value;
            else
                return nullableDouble;
        }
        /// <summary>
        /// Same mapping for dates. Unlike GetDbDate, milliseconds and year-1 dates are kept
        /// unchanged.
        /// </summary>
        public static object ParseDatetimeXdatabase(DateTime? nullableDatetime)
        {
            if (nullableDatetime == null)
                return DBNull.Value;
            else
                return nullableDatetime.Value;
        }
        /// <summary>
        /// Null or empty becomes a single space; whitespace-only and all other strings are returned
        /// unchanged.
        /// </summary>
        public static string AddWhiteSpaceIfEmpty(string MaybeEmpty)
        {
            if (string.IsNullOrEmpty(MaybeEmpty))
                return " ";
            else
                return MaybeEmpty;
        }
      
        /// <summary>
        /// Lists the practice's documents that have a Polisweb document ID, one DocumentoDb per
        /// row. An empty CodPratica gives an empty list. The query runs through Utilities.DbUtils
        /// with the agenda path rather than through the shared command.
        /// </summary>
        public static List<DocumentoDb> GetDocumentiPratica(string CodPratica)
        {
            List<DocumentoDb> DocumentiDB = new List<DocumentoDb>();
            if (!string.IsNullOrEmpty(CodPratica))
            {
                string queryDocumenti = "SELECT ID_Documento, DataImportPW, OraImportPW, IdDocumentoPolisweb, IdDAllegatoPolisweb, OriginalePW " +
                                        "FROM IndiceDocumenti WHERE CodPratica = @CodPratica AND (IdDocumentoPolisweb is not NULL AND IdDocumentoPolisweb <> '') ";
                List<OleDbParameter> parametri = new List<OleDbParameter>();
                parametri.Add(new OleDbParameter("@CodPratica", CodPratica));
                DataTable tabellaDocumenti = Utilities.DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, queryDocumenti, parametri, false);

                foreach (DataRow row in tabellaDocumenti.Rows)//carico i documenti nella lista
                {
                    DocumentiDB.Add(new DocumentoDb(row));
                }
            }
            return DocumentiDB;
        }
        public static bool IsPraticaDefinita(int CodPratica)
        {
            // True only when exactly one practice row exists and its state code is 8. No row, or
            // any other state, gives false.
            DataTable TabellaPratica = Utilities.DbUtils.RiempiDataTable(Utilities.VariabiliGlobali.strPathDatabaseAgenda, "SELECT CodStatoPratica FROM Pratica WHERE CodPratica = " + CodPratica.ToString(), null, false);
            return TabellaPratica.Rows.Count == 1 && (Convert.ToInt32(TabellaPratica.Rows[0]["CodStatoPratica"]) == 8);//codice stato prativa definita
        }
        /// <summary>
        /// Builds the list of lawyers for the impersonated user. It starts with the domiciliary
        /// lawyers, then adds the joint-delegation partners not already present (using
        /// UtenteAgenda's own equality), then the aliases of everyone collected. The domiciliary
        /// list is extended in place and returned.
        /// </summary>
        public static List<VarUtilities.UtenteAgenda> GetAvvocatiDomiciliatariAndCongiunti()
        {
            List<VarUtilities.UtenteAgenda> UtentiAgenda = GetAvvocatiCongiunti(formPolisWeb.SettingsUtente.CodUtenteImpersonato);
            List<VarUtilities.UtenteAgenda> UtentiAvvocatiDomiciliatari = GetAvvocatiDomiciliatari();

            //unisco la lista dei congiunti in quella dei domiciliatari togliendo i congiunti già presenti nella lista degli avvocati domiciliatari
            foreach (VarUtilities.UtenteAgenda congiunto in UtentiAgenda)
                if (!UtentiAvvocatiDomiciliatari.Contains(congiunto))
                    UtentiAvvocatiDomiciliatari.Add(congiunto);
            // Aliases are added last, so partners' aliases are found as well.
            AggiungiAlias(UtentiAvvocatiDomiciliatari);

            return UtentiAvvocatiDomiciliatari;
        }
        private static List<VarUtilities.UtenteAgenda> GetAvvocatiCongiunti(int CodUtente)
        {
            // Collects joint-delegation partners in both directions: the codes listed in this
            // user's DelegaCongiuntaCon, and the users whose own DelegaCongiuntaCon lists this
            // user. It then loads their personal data and cleans their names with
            // PulisciStringaNominativo. An error is reported and the list built so far is
            // returned.
            List<VarUtilities.UtenteAgenda> UtentiAgenda = new List<VarUtilities.UtenteAgenda>();
            List<string> ListaCodUtenteCongiunti = new List<string>();

            try
            {
                formPolisWeb.DBManager.Command.CommandText = "SELECT DelegaCongiuntaCon FROM AnagraficaUtente WHERE Codutente = " + CodUtente.ToString();
                DataTable risultatoCongiunto = formPolisWeb.DBManager.RiempiDataTable();
                if (risultatoCongiunto.Rows.Count > 0)//lo cerco nel caso sia un congiunto
                {
                    // DelegaCongiuntaCon is a comma-separated list, and blank or non-numeric
                    // entries are dropped. Example: '12, 7,,x' gives 12 and 7.
                    string[] CodUtenteCongiunti = risultatoCongiunto.Rows[0]["DelegaCongiuntaCon"].ToString().Split(',');
                    for (int i = 0; i < CodUtenteCongiunti.Length; i++)
                    {
                        int CodUtenteCongiunto;
                        if (!string.IsNullOrEmpty(CodUtenteCongiunti[i]) && int.TryParse(CodUtenteCongiunti[i].Trim(), out CodUtenteCongiunto))
                            ListaCodUtenteCongiunti.Add(CodUtenteCongiunto.ToString());
                    }
                }

                // LIKE matches substrings, so code 12 also matches lists that contain 112 or 120:
                // only the rows whose list holds the code itself are kept.
                formPolisWeb.DBManager.Command.CommandText = "SELECT CodUtente, DelegaCongiuntaCon FROM AnagraficaUtente WHERE DelegaCongiuntaCon LIKE '%" + CodUtente.ToString() + "%'";
                DataTable risultatoTitolare = formPolisWeb.DBManager.RiempiDataTable();//lo cerco nel caso sia un titolare
                foreach (DataRow row in risultatoTitolare.Rows)
                {
                    string CodUtenteTmp = row["CodUtente"].ToString();
                    // Example for user 12: a row with '3,112' passes the LIKE filter but is
                    // rejected here, while a row with '3, 12' is added unless its code is already
                    // listed.
                    if (row["DelegaCongiuntaCon"].ToString().Split(',').Any(c => c.Trim() == CodUtente.ToString()) && !ListaCodUtenteCongiunti.Contains(CodUtenteTmp))
                        ListaCodUtenteCongiunti.Add(CodUtenteTmp);
                }

                if (ListaCodUtenteCongiunti.Count > 0)
                {
                    // creazione di una stringa della forma 'x, y, z' per la clausola IN
                    string codUtenteCongiunti = string.Join(",", ListaCodUtenteCongiunti);
                    // Runs only when at least one code was found, so the IN list is never empty.
                    formPolisWeb.DBManager.Command.CommandText = "SELECT Nome, Cognome, CodUtente, CodiceFiscale, PIva FROM AnagraficaUtente WHERE CodUtente IN (" + codUtenteCongiunti + ")";
                    DataTable avvocatiCongiunti = formPolisWeb.DBManager.RiempiDataTable();

                    // The CodUtente cast expects an Int32 column.
                    foreach (DataRow row in avvocatiCongiunti.Rows)
                        UtentiAgenda.Add(new VarUtilities.UtenteAgenda(
                                (int)row["CodUtente"],
                                WebServicesUtils.PulisciStringaNominativo(row["Nome"].ToString(), false, true),
                                WebServicesUtils.PulisciStringaNominativo(row["Cognome"].ToString(), false, true),
                                row["CodiceFiscale"].ToString(),
                                row["PIva"].ToString()));
                } 
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca degli avvocati congiunti.", ex);
                else
                    MessageBox.Show("Errore durante la ricerca degli avvocati congiunti" +
                        "\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return UtentiAgenda;
        }
        private static List<VarUtilities.UtenteAgenda> GetAvvocatiDomiciliatari()
        {
            List<VarUtilities.UtenteAgenda> UtentiAgenda = new List<VarUtilities.UtenteAgenda>();
            // Selects every user whose type is AvvocatoDomiciliatario. Unlike the partners, their
            // names are taken as stored.
            formPolisWeb.DBManager.Command.CommandText = "SELECT Nome, Cognome, CodUtente, CodiceFiscale, PIva FROM AnagraficaUtente WHERE CodTipoUtente = " + (int)VariabiliGlobali.TipoUtente.AvvocatoDomiciliatario;
            try
            {
                DataTable DatiAnagraficaAvvocati = formPolisWeb.DBManager.RiempiDataTable();
                foreach (DataRow row in DatiAnagraficaAvvocati.Rows)
                    UtentiAgenda.Add(new VarUtilities.UtenteAgenda((int)row["CodUtente"], row["Nome"].ToString(), row["Cognome"].ToString(), row["CodiceFiscale"].ToString(), row["PIva"].ToString()));
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca degli avvocati domiciliatari.", ex);
                else
                    MessageBox.Show("Errore durante la ricerca degli avvocati domiciliatari" +
                        "\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return UtentiAgenda;
        }
        private static void AggiungiAlias(List<VarUtilities.UtenteAgenda> Avvocati)
        {
            // Adds every user registered in AliasUtenti as an alias of a listed lawyer, skipping
            // codes already in the list. Only one level is followed: the IN list is built before
            // the query, so aliases of aliases are not added. With an empty list nothing is
            // queried.
            if (Avvocati.Count > 0)
            {
                //CREAZIONE DI UNA STRINGA NEL FORMATO 'x, y, z' PER UNO CLAUSOLA IN     
                string codUtenti = "";
                foreach (VarUtilities.UtenteAgenda utenti in Avvocati)
                    codUtenti += utenti.CodUtente + ",";
                // Drops the trailing comma, so codes 3, 5 and 9 give '3,5,9'. The Count check
                // above means there is always a comma to remove.
                codUtenti = codUtenti.Substring(0, codUtenti.Length - 1);

                try
                {
                    // ORDER BY CodUtente makes aliases join the list in ascending code order.
                    formPolisWeb.DBManager.Command.CommandText = "SELECT Nome, Cognome, CodUtente, CodiceFiscale, PIva FROM AnagraficaUtente WHERE CodUtente IN (SELECT IdAlias FROM AliasUtenti WHERE IdUtente IN (" + codUtenti + ")) ORDER BY CodUtente";
                    DataTable datiAlias = formPolisWeb.DBManager.RiempiDataTable();
                    foreach (DataRow row in datiAlias.Rows)
                    {
                        int CodUtenteRiga = (int)row["CodUtente"];
                        // The check runs against the growing list, so an alias shared by two
                        // lawyers is added only once.
                        if (!Avvocati.Exists(a => a.CodUtente == CodUtenteRiga))
                        {
                            VarUtilities.UtenteAgenda Alias = new VarUtilities.UtenteAgenda(CodUtenteRiga, row["Nome"].ToString(), row["Cognome"].ToString(), row["CodiceFiscale"].ToString(), row["PIva"].ToString());
                            Avvocati.Add(Alias);
                        }
                        
                    }
                }
                catch (Exception ex)
                {
                    if (formPolisWeb.ErrorManager.IsAttivo())
                        formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca degli alias degli avvocati.", ex);
                    else
                        MessageBox.Show("Errore durante la ricerca degli alias degli avvocati" +
                            "\n\nEccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }            
        }
        public static string GetRiferimentoInterno(long codicePratica)
        {
            // Returns the practice's RifInterno as text. It returns an empty string when no row
            // exists or the query fails.
            string riferimentoInterno = "";
            string Query = "SELECT RifInterno FROM Pratica WHERE CodPratica = " + codicePratica.ToString();

            try
            {
                formPolisWeb.DBManager.Command.CommandText = Query;
                formPolisWeb.DBManager.Command.Parameters.Clear();

                DataTable dati = formPolisWeb.DBManager.RiempiDataTable();

                if (dati.Rows.Count > 0)
                    riferimentoInterno = dati.Rows[0]["RifInterno"].ToString();
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca del riferimento interno della pratica con codPratica = " + codicePratica, ex);
                else
                    MessageBox.Show("Errore durante la ricerca del riferimento interno della pratica con codPratica = " + codicePratica + "\n\nEccezione: " + ex.Message, "ERRORE", 
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return riferimentoInterno;
        }
        public static List<PartePratica.ModificheParte> GetPartiByCodiceFiscaleOrPiva(string CodiceFiscalePartIva, long CodPratica)
        {
            // Finds contacts whose CodiceFiscale or Piva equals the given code and turns each into
            // a ModificheParte for the practice, with operation Nessuna. The columns searched
            // depend on which checks pass. When no check passes, an empty list is returned without
            // running a query.
            List<PartePratica.ModificheParte> ContattiUguali = new List<PartePratica.ModificheParte>();

            bool CodiceFiscale = CodiceFiscalePartIva.Length == 16;
            bool CodiceFiscalePartIvaNonVuota = !string.IsNullOrWhiteSpace(CodiceFiscalePartIva);

            // Only a 16-character value is checked as a codice fiscale. For any other non-blank
            // value, both flags come from the same VerificaCFPIva(false) call, so they are equal
            // and the query searches both columns.
            bool CodiceFiscaleValido = CodiceFiscalePartIvaNonVuota && CodiceFiscalePartIva.VerificaCFPIva(CodiceFiscale);
            bool PartitaIvaValida = CodiceFiscalePartIva.VerificaCFPIva(false);

            string WhereQuery = "";
            if (!CodiceFiscaleValido && !PartitaIvaValida)
                return ContattiUguali;
            else if (CodiceFiscaleValido && PartitaIvaValida)
                WhereQuery = "WHERE CodiceFiscale = @CodiceFiscale OR Piva = @Piva ";
            else if (CodiceFiscaleValido && !PartitaIvaValida)
                WhereQuery = "WHERE CodiceFiscale = @CodiceFiscale ";
            else if (!CodiceFiscaleValido && PartitaIvaValida)
                WhereQuery = "WHERE Piva = @Piva ";

            try
            {
                formPolisWeb.DBManager.Command.CommandText = "SELECT CodUtente, Nome, Cognome, CodiceFiscale, Piva, FlagEnte, FlagSocieta, CodTipoUtente, NaturaGiuridica, " +
                                                             "DataNascita, RuoloSocietario, Insinuato, Indirizzo, Citta, Provincia, Cap, LuogoNascita," +
                                                             "Indirizzo_Ufficio, Citta_Ufficio, Provincia_Ufficio, Cap_Ufficio FROM AnagraficaUtente " + WhereQuery;

                formPolisWeb.DBManager.Command.Parameters.Clear();

                // Parameters follow the order of the WHERE clause, CodiceFiscale before Piva, and
                // both carry the same value.
                if (CodiceFiscaleValido)
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("CodiceFiscale", CodiceFiscalePartIva);
                if (PartitaIvaValida)
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("Piva", CodiceFiscalePartIva);

                // RiempiDataTable throws on failure by default; the catch below reports the error
                // and returns an empty list.
                DataTable ContattiTrovati = formPolisWeb.DBManager.RiempiDataTable();

                foreach (DataRow Contatto in ContattiTrovati.Rows)
                {
                    ContattiUguali.Add(StoricoPolisweb.CreaStoricoParte(Contatto, CodPratica, false, Utilities.StoricoPw.Commons.OperazioneParti.Nessuna));
                }
            }
            catch (Exception e)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca di contatti in rubrica per Codice fiscale / partita IVA.", e);
                else
                    MessageBox.Show("Errore durante la ricerca di contatti in rubrica per Codice fiscale / partita IVA." +
                        "\n\nDettaglio errore: " + e.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return ContattiUguali;
        }

        /// <summary>
        /// Result of CercaScadenzaSulDb: the stored deadline's ID, practice, type, note and insert
        /// time. Its state is decided by the same ten-minute rule used for events.
        /// </summary>
        public class RecordScadenzaDB
        {
            public TipoScadenza Tipologia;
            public long ID;
            public long CodPratica;
            public DateTime? DataOraInsertDbPw;
            public string Note;
            public StatoRecord StatoRecordDB;

            /// <summary>
            /// Costruttore per scadenze acora non presenti
            /// </summary>
            public RecordScadenzaDB(TipoScadenza Tipologia)
            {
                // For a deadline that was not found, ID and CodPratica stay 0, Note stays null and
                // DataOraInsertDbPw stays null.
                this.Tipologia = Tipologia;
                this.StatoRecordDB = StatoRecord.NonPresenteDb;
            }
            /// <summary>
            /// Costruttore per scadenze già presenti
            /// </summary>
            public RecordScadenzaDB(long ID, long CodPratica, TipoScadenza Tipologia, string Note, DateTime? DataOraInsertDbPw, DateTime Adesso)
            {
                this.ID = ID;
                this.CodPratica = CodPratica;
                this.Tipologia = Tipologia;
                this.DataOraInsertDbPw = DataOraInsertDbPw;
                // Note must not be null, because Trim is called on it. CercaScadenzaSulDb passes
                // ToString of the column, which gives an empty string for NULL.
                this.Note = Note.Trim();
                // An insert after Adesso minus 10 minutes gives AppenaCopiato; an older or missing
                // insert time gives PresenteDb.
                if (DataOraInsertDbPw.HasValue && DataOraInsertDbPw > Adesso.AddMinutes(-10))
                    this.StatoRecordDB = StatoRecord.AppenaCopiato;
                else
                    this.StatoRecordDB = StatoRecord.PresenteDb;
            }
        }
    }
}
