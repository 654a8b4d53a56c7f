/*
 * Imports deadline records from three web-service record types into the local database, then links
 * hearings of the same case in date order. RegistraScadenzaSulDB resolves the case code, searches
 * for an existing row, and either inserts a new Scadenza (plus an Udienza row for hearings, plus a
 * calendar-sync entry) or updates the notes of the row it found. Records with no known case are
 * built with case code 0 and added to the caller's ignored list. After a sync,
 * RinvioAutomaticoUdienze reloads each touched case's non-cancelled hearings and writes each
 * hearing's previous and next dates. All SQL runs on the one shared
 * formPolisWeb.DBManager.Command, whose text and parameters are reset before every statement, so
 * these calls must not interleave.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Data;
using PolisWeb.Interrogazioni;
using WebServicesTypes;
using static PolisWeb.VarPolisWeb;

namespace PolisWeb
{
    /// <summary>
    /// Inherits the lookup and update helpers it calls without a prefix (GetCodPratica,
    /// GetIdScadenza, InsertScadenza) from DBUtils. Errors in every method here go to ErrorManager
    /// when it is active, otherwise to a message box, and are never rethrown.
    /// </summary>
    class DBScadenzeUtils : DBUtils
    {

        /// <summary>
        /// Written as the note of every Scadenza inserted by InsertServScadenza, and copied from
        /// there onto the Udienza row created for a hearing.
        /// </summary>
        public const string NoteScadenza_ImportataDalPolisweb = "Importata dal Polisweb";
        public const string NoteScadenza_ConfermataDalPolisweb = "Confermata dal Polisweb";

        public DBScadenzeUtils() { }

        /// <summary>
        /// Controlla se una scadenza è « NonPresenteDb » quindi effettua l'inserimento,
        /// oppure se è « GiàPresenteDb » quindi effettua l'aggiornamento
        /// </summary>
        /// <param name="scadenzaPolisweb">Scadenza da controllare</param>
        /// <param name="Adesso">Ora attuale</param>
        /// <param name="polisquery">Variabile di supporto</param>
        /// <returns>Record della scadenza; oppure null se NON deve essere registrata</returns>
        public DBUtils.RecordScadenzaDB RegistraScadenzaSulDB(Parametri scadenzaPolisweb, List<ScadenzaDB> scadenzeIgnorate, DateTime Adesso, Polisquery polisquery) 
        {
            // Stays null when the case code is empty or when an exception is thrown before the
            // search returns, so callers get null both for ignored records and for failures.
            DBUtils.RecordScadenzaDB RecordDB = null;

            try
            {
                // An empty string means the case is not known to the program; any other value is
                // expected to be numeric, because it is converted with Convert.ToInt32 below.
                string CodPratica = GetCodPratica(scadenzaPolisweb, polisquery);

                //Se Il CodPratica è valido gestisco la scadenza, altrimenti la ignoro. Dopo una prima implementazione è stato deciso di
                //NON effettuare redirect di scadenze le cui pratiche (assenti sul DB) non sono note al programma.
                if (CodPratica != "")
                {
                    //Cerco il record di scadenze sul DB
                    RecordDB = CercaScadenzaSulDb(scadenzaPolisweb, Adesso, polisquery, CodPratica);

                    //Se non è presente sul database effettuo l'inserimento
                    if (RecordDB.StatoRecordDB == StatoRecord.NonPresenteDb)
                    {
                        // A non-numeric case code would throw FormatException here; the catch
                        // below reports it as error 25 and RecordDB keeps the state returned by
                        // the search.
                        ScadenzaDB Scadenza = CreaScadenza(scadenzaPolisweb, Convert.ToInt32(CodPratica), Adesso, polisquery);
                        // The calendar entry and the AppenaCopiato state are set only when the
                        // insert produced a positive id; on failure the record stays
                        // NonPresenteDb.
                        if (InsertServScadenza(Scadenza, CodPratica, polisquery))
                        {
                            // The calendar sync is keyed by the id that GetIdScadenza derives from
                            // the incoming record and its case code.
                            RegistraAzioneSuGoogleSyncScadenze(scadenzaPolisweb, CodPratica);
                            RecordDB.StatoRecordDB = StatoRecord.AppenaCopiato;
                        }
                    }
                    //Se invece è già presente sul database aggiornalo
                    else
                    {
                        // An existing row is not rewritten; only its notes are updated through the
                        // base helper.
                        DBUtils.UpdateNoteScadenza(RecordDB);
                    }
                }
                else
                {
                    // Ignored records are still fully built, with case code 0, so the caller can
                    // show them; RecordDB is left null for this branch.
                    scadenzeIgnorate.Add(CreaScadenza(scadenzaPolisweb, 0, Adesso, polisquery));
                }
            }
            catch (Exception ex)
            {
                // Both paths label the problem with code 25; the error is swallowed and whatever
                // RecordDB holds is returned.
                if (formPolisWeb.ErrorManager.IsAttivo())
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'inserimento di una scadenza nel database (Codice errore: 25)", ex);
                else
                    MessageBox.Show("Si é verificato un errore durante l'inserimento di una scadenza nel database.\nCodice errore: 25" + "\n\n" + "Eccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return RecordDB;
        }

        /// <summary>
        /// Creates a new CalendarSync on the server database path for each inserted deadline.
        /// </summary>
        private void RegistraAzioneSuGoogleSyncScadenze(Parametri infoObj, string CodPratica)
        {
            GoogleCalendar.CalendarSync calendarSync = new GoogleCalendar.CalendarSync(VarPolisWeb.PathDatabaseServer);
            calendarSync.RegistraSuGoogleSyncScadenze(GetIdScadenza(infoObj, CodPratica));
        }

        /// <summary>
        /// Read-only counterpart of RegistraScadenzaSulDB: it performs the same case lookup and
        /// search but writes nothing. An empty case code is passed to the search unchanged.
        /// </summary>
        public static VarPolisWeb.StatoRecord GetStatoRecordScadenza(Parametri infoObj, DateTime Adesso, Polisquery polisquery)
        {
            //Recupero il il codice pratica per il record di scadenza sul db
            string CodPratica = GetCodPratica(infoObj, polisquery);

            //Estraggo il record della scadenza dal db
            VarPolisWeb.StatoRecord statoRecord = CercaScadenzaSulDb(infoObj, Adesso, polisquery, CodPratica).StatoRecordDB;

            return statoRecord;
        }


        /// <summary>
        /// Recupera il record della scadenza dal db
        /// </summary>
        /// <param name="infoObj">Scadenza Polisweb</param>
        /// <param name="Adesso">Ora attuale</param>
        /// <param name="polisquery">Variabile di supporto</param>
        /// <returns>Record della scadenza</returns>
        public static DBUtils.RecordScadenzaDB CercaScadenzaSulDb(Parametri infoObj, DateTime Adesso, Polisquery polisquery, string CodPratica)
        {
            // The three record types share field names but not a usable common type here, so each
            // branch casts and forwards the same fields; any other Parametri subtype throws.
            if (infoObj is WebServicesTypes.InfoScadenze)
            {
                WebServicesTypes.InfoScadenze scadenzaPolisweb = infoObj as WebServicesTypes.InfoScadenze;
                return CercaScadenzaSulDb(CodPratica, scadenzaPolisweb.descScadenza, scadenzaPolisweb.dataScadenza, scadenzaPolisweb.giudice, Adesso, scadenzaPolisweb.tipoScadenza);
            }
            else if (infoObj is WebServicesTypes.InfoScadenzeEsecuzioniCivili)
            {
                WebServicesTypes.InfoScadenzeEsecuzioniCivili scadenzaPolisweb = infoObj as WebServicesTypes.InfoScadenzeEsecuzioniCivili;
                return CercaScadenzaSulDb(CodPratica, scadenzaPolisweb.descScadenza, scadenzaPolisweb.dataScadenza, scadenzaPolisweb.giudice, Adesso, scadenzaPolisweb.tipoScadenza);
            }
            else if (infoObj is SigpTypes.InfoScadenze)
            {
                SigpTypes.InfoScadenze scadenzaPolisweb = infoObj as SigpTypes.InfoScadenze;
                return CercaScadenzaSulDb(CodPratica, scadenzaPolisweb.descScadenza, scadenzaPolisweb.dataScadenza, scadenzaPolisweb.giudice, Adesso, scadenzaPolisweb.tipoScadenza);
            }
            else
                throw new Exception("ERRORE INTERNO DbScadenzeUtils.GetStatoRecord: CASO NON GESTITO!!!");
        }

        /// <summary>
        /// Converts the web-service type string into TipoScadenza before the database search, whose
        /// parameter order differs from this overload (type comes before Adesso).
        /// </summary>
        private static DBUtils.RecordScadenzaDB CercaScadenzaSulDb(string CodPratica, string DescrizioneScadenzaPW, DateTime DataScadenzaPW, string GiudicePW, DateTime Adesso, string TipoScadenza)
        {
            Utilities.TipoScadenza TipologiaScadenzaPW = WebServicesUtils.ParseTipoScadenza(TipoScadenza);
            RecordScadenzaDB RecordDB = DBUtils.CercaScadenzaSulDb(CodPratica, DescrizioneScadenzaPW, DataScadenzaPW, GiudicePW, TipologiaScadenzaPW, Adesso);

            return RecordDB;
        }

        /// <summary>
        /// Fills only the type-specific fields inside the branches; if infoObj matches none of the
        /// three types, only the fields common to all sources below are set. CodPratica is 0 for
        /// records built for the ignored list.
        /// </summary>
        public static ScadenzaDB CreaScadenza(Parametri infoObj, long CodPratica, DateTime MomentoInsertDB, Polisquery polisQuery)
        {
            ScadenzaDB resultmain = new ScadenzaDB();
            //Creo la scadenza
            if (infoObj is WebServicesTypes.InfoScadenze)
            {
                WebServicesTypes.InfoScadenze Scadenza = infoObj as WebServicesTypes.InfoScadenze;
                // CodTipo stores the numeric type code, which InsertServScadenza later compares
                // with UDIENZA to decide whether an Udienza row is also needed.
                resultmain.CodTipo = WebServicesUtils.ParseTipoScadenza(Scadenza.tipoScadenza).CodTipoScadenza;
                resultmain.DataOra = Scadenza.dataScadenza;
                resultmain.UfficioCompetente = WebServicesUtils.GetUfficioFromCertificato(Scadenza.idUfficio).Nome;
                resultmain.Descrizione = Scadenza.descScadenza;
                resultmain.Giudice = Scadenza.giudice;
                // This source and the SIGP one include the sub-procedure in the merged roll
                // number; civil executions below use the variant without it.
                resultmain.NumeroRuoloAccorpato = Utilita.GetNumeroRuoloAccorpato(Convert.ToString(Scadenza.annoRuolo), Scadenza.numeroRuolo, Scadenza.subProcedimento);
            }
            else if (infoObj is WebServicesTypes.InfoScadenzeEsecuzioniCivili)
            {
                WebServicesTypes.InfoScadenzeEsecuzioniCivili Scadenza = infoObj as WebServicesTypes.InfoScadenzeEsecuzioniCivili;
                resultmain.CodTipo = WebServicesUtils.ParseTipoScadenza(Scadenza.tipoScadenza).CodTipoScadenza;
                resultmain.DataOra = Scadenza.dataScadenza;
                resultmain.UfficioCompetente = WebServicesUtils.GetUfficioFromCertificato(Scadenza.idUfficio).Nome;
                resultmain.Descrizione = Scadenza.descScadenza;
                resultmain.Giudice = Scadenza.giudice;
                resultmain.NumeroRuoloAccorpato = WebServicesUtils.GetNumeroRuoloAccorpatoSenzaSubProcedimento(Convert.ToString(Scadenza.annoRuolo), Scadenza.numeroRuolo);
            }
            else if (infoObj is SigpTypes.InfoScadenze)
            {
                SigpTypes.InfoScadenze Scadenza = infoObj as SigpTypes.InfoScadenze;
                resultmain.CodTipo = WebServicesUtils.ParseTipoScadenza(Scadenza.tipoScadenza).CodTipoScadenza;
                resultmain.DataOra = Scadenza.dataScadenza;
                resultmain.UfficioCompetente = WebServicesUtils.GetUfficioFromCertificato(Scadenza.idUfficio).Nome;
                resultmain.Descrizione = Scadenza.descScadenza;
                resultmain.Giudice = Scadenza.giudice;
                resultmain.NumeroRuoloAccorpato = Utilita.GetNumeroRuoloAccorpato(Convert.ToString(Scadenza.annoRuolo), Scadenza.numeroRuolo, Scadenza.subProcedimento);
            }


            //Dichiaro i valori che sono uguali per tutti e tre i webservice
            resultmain.CodPratica = CodPratica;
            // The same Adesso value used for the search is stored as the import moment, so every
            // record in one sync shares the same timestamp.
            resultmain.DataOraInsertDbPW = MomentoInsertDB;
            // Sector, register and office codes come from the query that fetched the record, not
            // from the record itself.
            resultmain.settoreImportPW = polisQuery.settore.CodiceImport;
            resultmain.RegistroImportPW = polisQuery.registro.CodiceImport;
            resultmain.RegistroNome = polisQuery.registro.Descrizione;
            resultmain.EnteImportPW = polisQuery.ufficio.Certificato;
            resultmain.EnteNome = polisQuery.ufficio.Nome;

            return resultmain;
        }

        private bool InsertServScadenza(ScadenzaDB Scadenza, string CodPratica, Polisquery polisquery)
        {
            // The note is set before the insert so that both the Scadenza row and the Udienza row
            // created from it carry it.
            Scadenza.NoteScadenza = NoteScadenza_ImportataDalPolisweb;
            Scadenza.IdScadenza = InsertScadenza(Scadenza, polisquery); //Inserisco la scadenza
            // The Udienza row is attempted only for hearings with a valid new id; its own result
            // is ignored, so the method reports success even when the Udienza insert fails.
            if (Scadenza.IdScadenza > 0 && Scadenza.CodTipo == Utilities.TipoScadenza.UDIENZA.CodTipoScadenza)
            {
                CreaNuovaUdienza(CodPratica, Scadenza);  //Inserisco l'udienza
            }
            return Scadenza.IdScadenza > 0;
        }

        #region Udienza

        /// <summary>
        /// Returns true only when the Udienza row is inserted. With no active court for the case,
        /// GetIdForoPratica returns -1 and nothing is written.
        /// </summary>
        private bool CreaNuovaUdienza(string CodPratica, VarPolisWeb.ScadenzaDB Scadenza)
        {
            bool result = false;
            int idForoPratica = GetIdForoPratica(CodPratica);
            string autorita = WebServicesUtils.GetAutoritaDescrizione(CodPratica);
            object dataProvenienza = DBNull.Value;
            object dataSuccessiva = DBNull.Value;
            // Empty means no date-time was found in the description; both dates then stay DBNull.
            string dataPresaDallaDescrizioneScadenza = "";

            if (Scadenza.IdScadenza >= 0 && idForoPratica >= 0)
            {
                // When the description contains a date-time, that text becomes DataProvenienza
                // (the earlier hearing) and the deadline's own date becomes DataSuccessiva.
                dataPresaDallaDescrizioneScadenza = WebServicesUtils.GetDateHourFromString(Scadenza.Descrizione);
                if (dataPresaDallaDescrizioneScadenza != "")
                {
                    // Parsed with the Italian culture so that day/month order in the text is read
                    // correctly.
                    dataProvenienza = Convert.ToDateTime(dataPresaDallaDescrizioneScadenza, Utilita.GetCultureITA());
                    dataSuccessiva = Scadenza.DataOra;
                }

                // OleDb binds parameters by position, not by name, so the AddWithValue calls below
                // must stay in the same order as the placeholders in this statement.
                formPolisWeb.DBManager.Command.CommandText = "INSERT INTO Udienza(DataProvenienza, DataSuccessiva, ID_Scadenza, adempimento, [note], provvedimento, ID_ForoPratica, Autorita) VALUES (@DataProvenienza, @DataSuccessiva, @idScadenza, @adempimento, @note, @provvedimento, @idForoPratica, @autorita)";
                formPolisWeb.DBManager.Command.Parameters.Clear();
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DataProvenienza", dataProvenienza);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@DataSuccessiva", dataSuccessiva);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@idScadenza", Scadenza.IdScadenza);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@adempimento", "");
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@note", Scadenza.NoteScadenza);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@provvedimento", "");
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@idForoPratica", idForoPratica);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@autorita", autorita);
                try
                {
                    // Success requires exactly one affected row.
                    result = formPolisWeb.DBManager.Command.ExecuteNonQuery() == 1;
                }
                catch (Exception ex)
                {
                    if (formPolisWeb.ErrorManager.IsAttivo())
                        formPolisWeb.ErrorManager.AggiungiMexErrore("Errore nella registrazione di una nuova udienza.", ex);
                    else
                        MessageBox.Show("Errore nella registrazione di una nuova udienza." + "\n\n" + "Eccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
            return result;
        }

        /// <summary>
        /// Returns -1 when no active court row exists or the query fails, which CreaNuovaUdienza
        /// treats as "do not insert".
        /// </summary>
        private int GetIdForoPratica(string CodPratica)
        {
            int idForopratica = -1;
            try
            {
                // TOP 1 picks a single row if a case has more than one active court.
                formPolisWeb.DBManager.Command.CommandText = "SELECT TOP 1 ID_Foro FROM ForoPratica WHERE CodPratica = @CodPratica AND ATTIVO = 1"; //Prendo l'id del foro attivo della pratica
                formPolisWeb.DBManager.Command.Parameters.Clear();
                // The parameter name lacks the @ prefix, which is harmless because OleDb binds by
                // position.
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("CodPratica", CodPratica);

                DataTable programm = formPolisWeb.DBManager.RiempiDataTable(true);
                if (programm.Rows.Count > 0)
                {
                    idForopratica = Convert.ToInt32(programm.Rows[0]["ID_Foro"]);
                }
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore nella ricerca del foro di una pratica.", ex);
                else
                    MessageBox.Show("Errore nella ricerca del foro di una pratica." + "\n\n" + "Eccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return idForopratica;
        }

        #region Rinvio

        /// <summary>
        /// Entry point after a sync: only hearings trigger relinking, and each case is relinked
        /// once however many of its hearings were synchronized. Returns immediately on an empty
        /// list.
        /// </summary>
        public static void RinvioAutomaticoUdienze(List<DBUtils.RecordScadenzaDB> RecordScadenzeSincronizzateDB)
        {
            if (RecordScadenzeSincronizzateDB.Count == 0)
                return;

            List<long> listaCodPratiche = new List<long>();
            foreach (DBUtils.RecordScadenzaDB ScadenzaSincronizzata in RecordScadenzeSincronizzateDB)
            {
                if (ScadenzaSincronizzata.Tipologia.CodTipoScadenza == Utilities.TipoScadenza.UDIENZA.CodTipoScadenza)
                    listaCodPratiche.Add(ScadenzaSincronizzata.CodPratica);
            }

            // Distinct avoids repeating the reload and update for a case that had several hearings
            // in the batch.
            listaCodPratiche = listaCodPratiche.Distinct().ToList();

            foreach (long CodPratica in listaCodPratiche)
            {
                RinvioAutomaticoUdienze(CodPratica);
            }
        }

        private static void RinvioAutomaticoUdienze(long CodPratica)
        {
            // The list arrives sorted by date and time, which CalcolaDateRinvio relies on to link
            // neighbours.
            List<DataScadenza> listaScadenze = GetUdienzeNonAnnullate(CodPratica); //Seleziono tutte le udienze con una pratica in input   

            // A single hearing has no neighbour to link, so nothing is updated.
            if (listaScadenze.Count > 1)  //Se è stata trovato più di un'udienza
            {
                // Only dates strictly after today count, comparing the date part alone; a hearing
                // later today is not future. For example, with one past, one today and one future
                // hearing the count is 1 and relinking proceeds; with two future hearings it
                // stops.
                int CountAltreScadenzeFuture = listaScadenze.Count(Sc => Sc.data.Date > DateTime.Today);
                if (CountAltreScadenzeFuture < 2)   //Se ce n'è al più una futura, calcolo le date di provenienza e successiva delle udienze
                {
                    DataScadenza[] dateRinvio = CalcolaDateRinvio(listaScadenze);
                    AggiornaDataSuccessivaProvenienzaUdienza(dateRinvio); //E aggiorno le date di provenienza e di successiva
                }
            }
        }

        /// <summary>
        /// Returns the case's hearings whose state is not Annullata, ordered chronologically; on a
        /// query error it returns whatever rows were read before the failure, possibly none.
        /// </summary>
        private static List<DataScadenza> GetUdienzeNonAnnullate(long codPratica)
        {
            List<DataScadenza> result = new List<DataScadenza>();

            try
            {
                formPolisWeb.DBManager.Command.CommandText = "SELECT ID_Scadenza, DataScadenza, OraScadenza FROM Scadenza " +
                                                             "WHERE CodPratica = @codPratica AND CodTipoScadenza = @CodTipoScadenza AND Stato <> @Stato ORDER BY DataScadenza, OraScadenza";
                formPolisWeb.DBManager.Command.Parameters.Clear();
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@codPratica", codPratica);
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@CodTipoScadenza", Utilities.TipoScadenza.UDIENZA.CodTipoScadenza);
                // The state is passed as short, matching the numeric column it is compared with.
                formPolisWeb.DBManager.Command.Parameters.AddWithValue("@Stato", (short)Utilities.VarUtilities.StatoScadenza.Annullata);
                DataTable precCommandtable = formPolisWeb.DBManager.RiempiDataTable(true);
                foreach (DataRow riga in precCommandtable.Rows)
                {
                    DateTime data = Convert.ToDateTime(riga["DataScadenza"]);
                    DateTime ora = Convert.ToDateTime(riga["OraScadenza"]);
                    DataScadenza DataScadenza = new DataScadenza();
                    DataScadenza.idScadenza = Convert.ToInt32(riga["ID_Scadenza"]);
                    // Date and time live in separate columns; the date parts of the first and the
                    // time parts of the second are combined into one DateTime.
                    DataScadenza.data = new DateTime(data.Year, data.Month, data.Day, ora.Hour, ora.Minute, ora.Second);
                    result.Add(DataScadenza);
                }
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca di alcune udienze nel database.(Codice errore: 26)", ex);
                else
                    MessageBox.Show("Si é verificato un errore durante la ricerca di alcune udienze nel database.\nCodice errore: 26" + "\n\n" + "Eccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return result;
        }

        /// <summary>
        /// Links each hearing to its neighbours in list order. For hearings d1 &lt; d2 &lt; d3 the
        /// result is (previous null, next d2), (d1, d3), (d2, null).
        /// </summary>
        private static DataScadenza[] CalcolaDateRinvio(List<DataScadenza> listaScadenze)
        {
            DataScadenza[] array = new DataScadenza[listaScadenze.Count];
            try
            {
                if (listaScadenze.Count > 0)
                {
                    // The first has no previous and the last has no next; these nulls are set
                    // explicitly because the loop never writes those two slots.
                    array[0].dataProvenienza = null;
                    array[array.Length - 1].dataSuccessiva = null;
                    for (int i = 0; i < array.Length; i++)
                    {
                        array[i].idScadenza = listaScadenze[i].idScadenza;
                        array[i].data = listaScadenze[i].data;
                        if (i != 0)
                        {
                            // Once the current hearing's date is known, it becomes the next date
                            // of the one before it.
                            array[i - 1].dataSuccessiva = array[i].data;
                        }
                        if (i != (array.Length - 1))
                        {
                            // Writes ahead into the following slot; its id and date are filled on
                            // the next iteration, which leaves this previous date untouched.
                            array[i + 1].dataProvenienza = array[i].data;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la ricerca di alcune date di udienze (Codice errore: 28)", ex);
                else
                    MessageBox.Show("Si é verificato un errore durante la ricerca di alcune date di udienze.\nCodice errore: 28" + "\n\n" + "Eccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
            return array;
        }

        /// <summary>
        /// Issues one UPDATE per hearing keyed by ID_Scadenza. An exception stops the loop, so rows
        /// already updated keep their new dates while the rest keep their old ones.
        /// </summary>
        private static void AggiornaDataSuccessivaProvenienzaUdienza(DataScadenza[] array)
        {
            if (array.Length != 0)
            {
                try
                {
                    for (int i = 0; i < array.Length; i++)
                    {
                        formPolisWeb.DBManager.Command.CommandText = "UPDATE Udienza " +
                                                                     "SET DataSuccessiva = @DataSuccessiva, DataProvenienza = @DataProvenienza " +
                                                                     "WHERE ID_Scadenza = @ID_Scadenza";
                        formPolisWeb.DBManager.Command.Parameters.Clear();
                        // Null ends of the chain are stored as DBNull; the parameters are added in
                        // SET then WHERE order because OleDb binds them by position.
                        formPolisWeb.DBManager.Command.Parameters.Add(new OleDbParameter("DataSuccessiva", (array[i].dataSuccessiva == null) ? DBNull.Value : (object)array[i].dataSuccessiva.Value));
                        formPolisWeb.DBManager.Command.Parameters.Add(new OleDbParameter("DataProvenienza", (array[i].dataProvenienza == null) ? DBNull.Value : (object)array[i].dataProvenienza.Value));
                        formPolisWeb.DBManager.Command.Parameters.Add(new OleDbParameter("ID_Scadenza", array[i].idScadenza));
                        formPolisWeb.DBManager.Command.ExecuteNonQuery();
                    }
                }
                catch (Exception ex)
                {
                    if (formPolisWeb.ErrorManager.IsAttivo())
                        formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante l'aggiornamento di un Udienza nel database (Codice errore: 27)", ex);
                    else
                        MessageBox.Show("Si é verificato un errore durante l'aggiornamento di un Udienza nel database.\nCodice errore: 27" + "\n\n" + "Eccezione: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                }
            }
        }
        #endregion
        #endregion
    }
}
