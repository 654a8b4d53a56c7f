/*
 * Reads and writes PCT data in the Agenda database through the Utilities.DbUtils helpers, always
 * against VariabiliGlobali.strPathDatabaseAgenda. A PCT's state is kept in two places: the Stato
 * column of the Pct table, written by AggiornaStatoPCT, and the PctStati history table, appended
 * to by AggiungiStatoPCT. GetStatoPCT reads the newest history row first and falls back to the Pct
 * table. Attachment reads join each attachment to its notified subjects and fold the joined rows
 * back into one AllegatoBusta per attachment ID. The complementary-deposit functions filter on the
 * shared global RefId_Complemetare, so it must be set before they are called.
 */
using System;
using System.Collections.Generic;
using System.Data;
using Utilities;
using System.Data.OleDb;
using System.IO;
using System.Windows.Forms;
using System.Linq;

namespace PCTLib
{
    public static class DBUtils
    {
        #region Documenti Attivati


        /// <summary>
        /// Returns true only when a row exists and its Valore, lowercased and trimmed, equals
        /// "true". For example, " True " gives true, while a missing parameter or "1" gives false.
        /// Only the first returned row is looked at.
        /// </summary>
        public static bool isFiltroDocumentiAttivo()
        {
            string sql = "SELECT Valore FROM ParametriConfigurazione WHERE NomeParametro = 'FiltroDocumentiUtenteAttivo'";

            DataTable dt = Utilities.DbUtils.RiempiDataTable(Utilities.VariabiliGlobali.strPathDatabaseAgenda, sql);

            return dt.Rows.Count > 0 && dt.Rows[0]["Valore"].ToString().ToLower().Trim() == "true";
        }

        /// <summary>
        /// Each list entry is a two-element array holding Categoria at index 0 and TipoDocumento at
        /// index 1, one per row whose Attivato equals the string '1'. The list is empty when no row
        /// matches.
        /// </summary>
        public static List<string[]> getDocumentiAttivi()
        {
            List<string[]> allowedDocuments = new List<string[]>();

            DataTable records = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT * FROM DocumentiAttivati WHERE Attivato = '1'");

            foreach (DataRow dr in records.Rows)
            {
                allowedDocuments.Add(new string[2] { dr["Categoria"].ToString(), dr["TipoDocumento"].ToString() });
            }

            return allowedDocuments;
        }
        #endregion


        #region Gestione Stati PCT

        /// <summary>
        /// Recupera lo stato attuale del PCT dal database (classe PCT)
        /// </summary>
        /// <param name="IdPct">Id del PCT</param>
        /// <returns>Lo stato del PCT</returns>
        public static StatoPCT GetStatoPCT(long IdPct)
        {
            // Creato is the result when neither PctStati nor Pct has a row for this id.
            StatoPCT Stato = StatoPCT.Creato;

            //Recupero prima dalla tabella degli stati sperando di ottenere il valore corretto...
            DataTable TabellaStatiPct = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT TOP 1 Stato FROM PctStati WHERE IdPct = " + IdPct.ToString() + " ORDER BY ID DESC");
            if (TabellaStatiPct.Rows.Count > 0)
            {
                // The stored integer is cast straight to StatoPCT.
                Stato = (StatoPCT)Convert.ToInt32(TabellaStatiPct.Rows[0]["Stato"]);
            }
            else
            {
                // Used only when PctStati has no rows for this PCT, so the Pct table's Stato
                // column acts as the fallback.
                DataTable TabellaPct = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT TOP 1 Stato FROM Pct WHERE IdPct = " + IdPct.ToString());
                if (TabellaPct.Rows.Count > 0)
                {
                    Stato = (StatoPCT)Convert.ToInt32(TabellaPct.Rows[0]["Stato"]);
                }
            }

            return Stato;
        }

        /// <summary>
        /// Aggiorna la data di modifica e lo stato del PCT nel database (Tabella Pct)
        /// </summary>
        /// <param name="IdPct">IdPct</param>
        /// <param name="Stato">Stato</param>
        /// <param name="DataDiModifica">Data di Modifica</param>
        /// <param name="DataDeposito">Data di Deposito (Opzionale)</param>
        /// <param name="AggiornaSoloSeProgredito">Se a True l'aggiornamento viene eseguito solo se lo stato impostato è superiore allo stato presente attualmente nel db</param>
        /// <returns>True (successo), False (errore)</returns>
        /// 
        public static bool AggiornaStatoPCT(long IdPct, StatoPCT Stato, DateTime DataDiModifica, DateTime? DataDeposito = null,
                                            bool AggiornaSoloSeProgredito = false)
        {
            // The DataDeposito assignment is spliced into the SET clause only when a value is
            // given, so the parameter list below must follow the same condition.
            string query = "UPDATE PCT SET Stato = @Stato, DataModifica = @DataModifica " + ((DataDeposito.HasValue) ? ", DataDeposito = @DataDeposito " : "") + " WHERE IDPCT = @IdPct ";
            // With this flag the row matches only when the new state is numerically greater than
            // the stored one. For example, stored 3 and new 2 changes nothing.
            if (AggiornaSoloSeProgredito)
                query += " AND @Stato > stato ";

            List<OleDbParameter> parameters = new List<OleDbParameter>(5);

            parameters.Add(new OleDbParameter("@Stato", Convert.ToInt32(Stato)));
            parameters.Add(new OleDbParameter("@DataModifica", DbUtils.GetDateWithoutMilliseconds(DataDiModifica)));
            // Added between DataModifica and IdPct, matching its place in the query text, because
            // OleDb binds parameters by position rather than by name.
            if (DataDeposito.HasValue)
                parameters.Add(new OleDbParameter("@DataDeposito", DbUtils.GetDateWithoutMilliseconds(DataDeposito.Value)));

            parameters.Add(new OleDbParameter("@IdPct", IdPct));
            // Exceptions are logged under the PCT_Database log type and turned into false, so
            // callers see the same result as a failed update.
            try
            {
                return DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, query, parameters, false, true);
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.PCT_Database, ex);
                return false;
            }
        }

        /// <summary>
        /// Aggiunta stato del pct nel database
        /// </summary>
        /// <param name="IdPct">Id del pct</param>
        /// <param name="Stato">Stato da inserire</param>
        /// <param name="DataStato">Data dello stato</param>
        /// <param name="CodUtenteLoggato">CodUtente che ha eseguito l'operazione da dove eseguo l'aggiornamento</param>
        /// <param name="VersioneAgenda">Versione di Agenda con il quale è stato aggiornato</param>
        /// <param name="DescrizioneEsito">Descrizione dell'esito (opzionale)</param>
        /// <param name="MessageId">Id del messaggio se applicabile</param>
        /// <returns>True (successo), False (errore)</returns>
        private static bool AggiungiStatoPCT(long IdPct, StatoPCT Stato, DateTime DataStato, long CodUtenteLoggato, 
                                             VersioneAgenda.ReleasePubblicata VersioneAgenda, string DescrizioneEsito, 
                                             string MessageId)
        {
            // Queries and parameter lists are paired by index: the parameter list at position i is
            // used for the query at position i. For that reason the DELETE below gets its own
            // empty list.
            List<string> LstQuery = new List<string>(2);
            List<List<OleDbParameter>> LstParameters = new List<List<OleDbParameter>>(2);
            // Stays true for every state other than Creato, so those states are always inserted.
            bool InserisciPrima = true;

            
            if (Stato == StatoPCT.Creato)
            {
                DataTable TabellaStatiPct = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT Stato FROM PctStati WHERE IdPct = " + IdPct + " ORDER By Stato ASC");
                if (TabellaStatiPct.Rows.Count > 0)
                {
                    // Both flags are computed over the same result set. SonoPresenti0 decides
                    // whether to skip the insert, and SonoPresenti1 decides whether to clear the
                    // later states.
                    bool SonoPresenti0 = TabellaStatiPct.Rows.Cast<DataRow>().Any(Record => Convert.ToInt32(Record["Stato"]) == (int)StatoPCT.Creato);
                    bool SonoPresenti1 = TabellaStatiPct.Rows.Cast<DataRow>().Any(Record => Convert.ToInt32(Record["Stato"]) > 0);

                    if (SonoPresenti1)
                    {
                        // Removes every state except Creato, resetting this PCT's history back to
                        // creation.
                        LstQuery.Add("DELETE FROM PctStati WHERE IdPct = " + IdPct + " AND Stato <> " + Convert.ToInt32(StatoPCT.Creato));
                        LstParameters.Add(new List<OleDbParameter>());
                    }

                    if (SonoPresenti0)
                    {
                        InserisciPrima = false;
                    }

                }
            }

            if (InserisciPrima)
            {
                // The parameters below are added in the same order as the placeholders in VALUES,
                // since binding is positional.
                LstQuery.Add("INSERT INTO PctStati (IdPct, Stato, DataStato, CodUtenteLoggato, VersioneAgenda, DescrizioneEsito, MessageId) VALUES (@IdPct, @Stato, @DataStato, @CodUtenteLoggato, @VersioneAgenda, @DescrizioneEsito, @MessageId)");
                List<OleDbParameter> Parameters = new List<OleDbParameter>(10);
                Parameters.Add(new OleDbParameter("IdPct", IdPct));
                Parameters.Add(new OleDbParameter("Stato", (int)Stato));
                Parameters.Add(new OleDbParameter("DataStato", DbUtils.GetDateWithoutMilliseconds(DataStato)));
                Parameters.Add(new OleDbParameter("CodUtenteLoggato", CodUtenteLoggato));
                Parameters.Add(new OleDbParameter("VersioneAgenda", (int)VersioneAgenda));
                Parameters.Add(new OleDbParameter("DescrizioneEsito", DescrizioneEsito));
                Parameters.Add(new OleDbParameter("MessageId", MessageId));
                LstParameters.Add(Parameters);
            }

            // Reached when Creato already exists and nothing needs deleting, so true is returned
            // without touching the database.
            if (LstQuery.Count == 0)
                return true;

            else return DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, LstQuery, LstParameters, false);
        }

        /// <summary>
        /// Aggiunta stato del pct nel database
        /// </summary>
        /// <param name="IdPct">Id del pct</param>
        /// <param name="Stato">Stato da inserire</param>
        /// <param name="DataStato">Data dello stato</param>
        /// <param name="CodUtenteLoggato">CodUtente che ha eseguito l'operazione da dove eseguo l'aggiornamento</param>
        /// <param name="DescrizioneEsito">Descrizione dell'esito (opzionale)</param>
        /// <param name="MessageId">Id del messaggio se applicabile</param>
        /// <returns>True (successo), False (errore)</returns>
        public static bool AggiungiStatoPCT(long IdPct, StatoPCT Stato, DateTime DataStato, long CodUtenteLoggato, 
                                            string DescrizioneEsito = "", string MessageId = "")
        {
            // Fills in the running Agenda version from VersioneAgenda.GetVersioneAttuale(), so
            // public callers never pass it. DescrizioneEsito and MessageId default to empty
            // strings.
            return AggiungiStatoPCT(IdPct, Stato, DataStato, CodUtenteLoggato, VersioneAgenda.GetVersioneAttuale().Versione, DescrizioneEsito, MessageId);
        }


        /// <summary>
        /// Returns the Agenda version stored with the newest (highest Id) history row of the given
        /// state. It returns null when there is no such row or its VersioneAgenda is DBNull.
        /// GetInformazioniPct relies on that null to set its flag.
        /// </summary>
        public static VersioneAgenda.Release GetLastStatoPct(long IdPct, StatoPCT Stato)
        {
            string Query = "SELECT TOP 1 VersioneAgenda FROM PctStati WHERE IdPct = @IdPct AND Stato = @Stato ORDER BY Id Desc ";
            List<OleDbParameter> Parameters = new List<OleDbParameter>(2);
            Parameters.Add(new OleDbParameter("IdPct", IdPct));
            Parameters.Add(new OleDbParameter("Stato", Convert.ToInt32(Stato)));

            DataTable TabellaStatiPct = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, Query, Parameters);
            if (TabellaStatiPct.Rows.Count > 0 && TabellaStatiPct.Rows[0]["VersioneAgenda"] != DBNull.Value)
                return VersioneAgenda.GetVersione(Convert.ToInt16(TabellaStatiPct.Rows[0]["VersioneAgenda"]));
            return null;
        }

        /// <summary>
        /// Reads dati-atto.xml under strPathPctData\CodPratica\IdPct and takes the text that
        /// follows the marker in Searchline up to the next space. It strips the dots and looks the
        /// result up as an Int16 version number. Example: "... 12.5 x" yields "12.5", then "125",
        /// then GetVersione(125). A missing file gives null.
        /// </summary>
        public static VersioneAgenda.Release TryGetVersionePct(long IdPct, long CodPratica)
        {
            VersioneAgenda.Release Versione = null;

            string PathDatiAttoFile = Path.Combine(VariabiliGlobali.strPathPctData, CodPratica.ToString(), IdPct.ToString(), "dati-atto.xml");
            try
            {
                if (File.Exists(PathDatiAttoFile))
                {

                    string Searchline = "Inviato tramite Agenda Legale Elettronica ";
                    //Restituisco tutto quello che viene dopo la riga contenente la ricerca
                    var result = File.ReadLines(PathDatiAttoFile).SkipWhile(line => !line.Contains(Searchline))
                                                                 .TakeWhile(line => line.Contains(Searchline))
                                                                 .ToList();
                    if (result.Count >= 1)
                    {
                        string line = result[0];
                        line = line.Substring(line.IndexOf(Searchline) + Searchline.Length);
                        // If no space follows the version, IndexOf returns -1 and Substring
                        // throws. That exception, like any I/O or number-conversion failure, is
                        // swallowed by the empty catch, leaving Versione null.
                        line = line.Substring(0, line.IndexOf(" "));

                        Versione = VersioneAgenda.GetVersione(Convert.ToInt16(line.Replace(".", "")));
                    }
                }
            }
            catch
            {

            }
            return Versione;
        }


        #endregion Gestione Stati PCT




        #region Funzioni di Lettura Informazioni PCT

        /// <summary>
        /// Ottieni informazioni aggiuntive su un Pct
        /// </summary>
        /// <param name="IdPct">IdPct</param>
        /// <param name="CodPratica">Codice Pratica</param>
        /// <returns>Oggetto Informazioni</returns>
        public static InformazioniPct GetInformazioniPct(long IdPct, long CodPratica)
        {
            // Combines the current state with the version recorded on the PCT's Creato history
            // row. A null version sets the third constructor argument to true.
            StatoPCT stato = GetStatoPCT(IdPct);
            VersioneAgenda.Release versionePct = GetLastStatoPct(IdPct, StatoPCT.Creato);
            bool pctPrecedenteAllArchivioDepositi = versionePct == null;
            
            InformazioniPct infoPctInDb = new InformazioniPct(stato, versionePct, pctPrecedenteAllArchivioDepositi);

            return infoPctInDb;
        }


        /// <summary>
        /// Restituisce l'allegato passato come parametro
        /// </summary>
        /// <param name="IdAllegato">ID dell'allegato</param>
        /// <param name="PathCartellaAllegatiPCT">Cartella principale del pct con al suo interno gli allegati</param>
        /// <returns>L'allegato. Null se non trovato</returns>
        public static AllegatoBusta GetAllegato(long IdAllegato, string PathCartellaAllegatiPCT)
        {
            // Filters by attachment ID. The result is the first grouped attachment, or null when
            // nothing matches.
            List<AllegatoBusta> DatiAllegati = GetAllegatiPctFromDb(IdAllegato: IdAllegato, PathCartellaAllegatiPCT: PathCartellaAllegatiPCT);

            if (DatiAllegati.Count == 0)
                return null;

            return DatiAllegati[0];
        }

        /// <summary>
        /// Ottieni tutti gli allegati presenti nel database di un Pct specificato
        /// </summary>
        /// <param name="IdPCT">Id del Pct</param>
        /// <param name="PathCartellaAllegatiPCT">Path della cartella principale del Pct dove vi sono memorizzati gli allegati</param>
        /// <returns></returns>
        public static List<AllegatoBusta> GetAllegatiPctFromDb(long IdPCT, string PathCartellaAllegatiPCT)
        {
            // The named argument IdPct (lowercase "ct") matches only the private overload's
            // parameter name, so this call goes to the private method rather than back into
            // itself. OnlyIfIsIdRefPCT stays false.
            return GetAllegatiPctFromDb(IdPct: IdPCT, PathCartellaAllegatiPCT: PathCartellaAllegatiPCT);
        }

        /// <summary>
        /// The LEFT JOIN yields one row per notified subject, so one attachment may span several
        /// rows, or a single row with null subject columns. When both IdPct and IdAllegato are
        /// given, IdPct wins. When neither is given, there is no WHERE clause and every attachment
        /// is read. OnlyIfIsIdRefPCT applies only together with IdPct.
        /// </summary>
        private static List<AllegatoBusta> GetAllegatiPctFromDb(long? IdPct = null, long? IdAllegato = null, string PathCartellaAllegatiPCT = null, bool OnlyIfIsIdRefPCT = false)
        {

                string query = "SELECT PctAllegati.*, PctSoggettoNotificato.ID As IdSoggettoNotificato, PctSoggettoNotificato.CodiceFiscale, PctSoggettoNotificato.IndirizzoPEC, PctSoggettoNotificato.RegistroPEC FROM PctAllegati " +
                               " LEFT JOIN PctSoggettoNotificato ON (PctAllegati.ID = PctSoggettoNotificato.IdAllegatoPct) ";

                if (IdPct != null)
                {
                    query += " WHERE PctAllegati.idPct = " + IdPct;
                    if (OnlyIfIsIdRefPCT)
                    {
                        query += " AND IsIdRefPCT = TRUE ";
                    }
                }
                else if (IdAllegato != null)
                    query += " WHERE PctAllegati.ID = " + IdAllegato;

                // Sorting by attachment ID keeps all joined rows of one attachment adjacent, which
                // the grouping loop below depends on.
                query += " ORDER BY PctAllegati.ID ASC ";

                try
                {
                    DataTable TabellaAllegatiPct = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, query);
                    List<AllegatoBusta> Allegati = new List<AllegatoBusta>(TabellaAllegatiPct.Rows.Count);

                    // Seeding with the first row's ID stops the loop from flushing an empty group
                    // on its first pass. The -1 value is used only when the table is empty, and
                    // then the loop never runs.
                    long prevIdAllegato = (TabellaAllegatiPct.Rows.Count > 0) ? Convert.ToInt64(TabellaAllegatiPct.Rows[0]["ID"]) : -1;
                    List<DataRow> LstInformazioniAllegatiPct = new List<DataRow>();
                    foreach (DataRow Risultato in TabellaAllegatiPct.Rows)
                    {

                        long id = Convert.ToInt64(Risultato["ID"]);
                        // A change of ID closes the current group and turns its rows into one
                        // AllegatoBusta. Example: IDs 5, 5, 7 produce groups [5, 5] and [7], the
                        // last one added after the loop.
                        if (LstInformazioniAllegatiPct.Count > 0 && prevIdAllegato != id)
                        {
                            Allegati.Add(new AllegatoBusta(LstInformazioniAllegatiPct, PathCartellaAllegatiPCT));
                            LstInformazioniAllegatiPct = new List<DataRow>();
                        }

                        prevIdAllegato = id;
                        LstInformazioniAllegatiPct.Add(Risultato);
                    }

                    // Flushes the final group, which the loop itself never closes.
                    if (LstInformazioniAllegatiPct.Count > 0)
                    {
                        Allegati.Add(new AllegatoBusta(LstInformazioniAllegatiPct, PathCartellaAllegatiPCT));
                    }
                    return Allegati;
                }
                catch (Exception ex)
                {
                    // The error is shown to the user and logged, and an empty list is returned,
                    // the same result as when nothing matches.
                    MessageBox.Show("Errore durante la lettura da database degli allegati di un PCT. Dettaglio:\n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                    GestioneErrori.WriteLogError(VarUtilities.LogType.PCT_Database, ex);
                    return new List<AllegatoBusta>();
                }
        }

        #endregion Funzioni di Lettura PCT



        #region Funzioni complementari

        /// <summary>
        /// Inserts one DepositiComplementari row. The SN_ arguments fill the SoggettoNotificato_
        /// columns. The parameters are added in the same order as the column list because OleDb
        /// binds by position.
        /// </summary>
        public static bool InserisciAllegatoDepositoComplemetare(string IdAllegato, long NumBusta,string TipoBusta, long NumBustaPrincipale , string RefId
                                                                    , string Ambiente ,string Ufficio ,string Ruolo ,string Tipologia ,string SN_codiceFiscale ,string SN_indirizzoPec ,string SN_pubblicoElenco)
        {

            string sqlIns = "INSERT INTO DepositiComplementari " +
                                "(IdAllegato, NumeroBusta, TipoBusta, NumeroBustaPrincipale, RefId, Ambiente, Ufficio, Ruolo, Tipologia, SoggettoNotificato_codiceFiscale, SoggettoNotificato_indirizzoPec, SoggettoNotificato_pubblicoElenco) " +
                                "VALUES (@IdAllegato, @NumeroBusta, @TipoBusta, @NumeroBustaPrincipale, @RefId, @Ambiente, @Ufficio, @Ruolo, @Tipologia, @SoggettoNotificato_codiceFiscale, @SoggettoNotificato_indirizzoPec, @SoggettoNotificato_pubblicoElenco)";

            // Parameters
            List<OleDbParameter> parameters = new List<OleDbParameter>();

            parameters.Add(new OleDbParameter("IdAllegato", IdAllegato));
            parameters.Add(new OleDbParameter("NumeroBusta", NumBusta));
            parameters.Add(new OleDbParameter("TipoBusta", TipoBusta));
            parameters.Add(new OleDbParameter("NumeroBustaPrincipale", NumBustaPrincipale));
            parameters.Add(new OleDbParameter("RefId", RefId));
            parameters.Add(new OleDbParameter("Ambiente", Ambiente));
            parameters.Add(new OleDbParameter("Ufficio", Ufficio));
            parameters.Add(new OleDbParameter("Ruolo", Ruolo));
            parameters.Add(new OleDbParameter("Tipologia", Tipologia));
            parameters.Add(new OleDbParameter("SoggettoNotificato_codiceFiscale", SN_codiceFiscale));
            parameters.Add(new OleDbParameter("SoggettoNotificato_indirizzoPec", SN_indirizzoPec));
            parameters.Add(new OleDbParameter("SoggettoNotificato_pubblicoElenco", SN_pubblicoElenco));

            return DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, sqlIns, parameters);
        }

        /// <summary>
        /// Filters on the global RefId_Complemetare. A NumBusta of 0 or less returns every envelope
        /// row for that RefId, while a positive value narrows the result to one envelope.
        /// Convert.ToString turns a null RefId into an empty string.
        /// </summary>
        public static DataTable GetDepositoComplementare(long NumBusta = 0)
        {
            
            string sqlQuery = "SELECT * FROM DepositiComplementari WHERE RefId = @RefId";
            if (NumBusta > 0) sqlQuery += " AND NumeroBusta = " + NumBusta;

            List<OleDbParameter> parameters = new List<OleDbParameter>();
            parameters.Add(new OleDbParameter("@RefId", Convert.ToString((object)VariabiliGlobali.RefId_Complemetare)));

            return DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sqlQuery, parameters);
        }

        /// <summary>
        /// Looks up by envelope number only, without the RefId filter, and takes the first row's
        /// TipoBusta. It returns an empty string when no row exists.
        /// </summary>
        public static string GetTipoBusta(long NumBusta)
        {
            string TipoBusta = "";
            string sqlQuery = "SELECT TipoBusta FROM DepositiComplementari WHERE NumeroBusta = " + NumBusta;

            DataTable dtBuste = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sqlQuery);

            if (dtBuste.Rows.Count > 0)
            {
                TipoBusta = dtBuste.Rows[0]["TipoBusta"].ToString();
            }
            return TipoBusta;
        }

        /// <summary>
        /// Returns one row per distinct envelope number recorded for the current
        /// RefId_Complemetare.
        /// </summary>
        public static DataTable GetBusteDepositoComplementare()
        {
            string sqlQuery = "SELECT DISTINCT NumeroBusta FROM DepositiComplementari WHERE RefId = @RefId";

            List<OleDbParameter> parameters = new List<OleDbParameter>();
            parameters.Add(new OleDbParameter("@RefId", Convert.ToString((object)VariabiliGlobali.RefId_Complemetare)));

            return DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sqlQuery, parameters);
        }
       
        
        /// <summary>
        /// Creates a new Pct row for a complementary deposit in state Imbustato with fixed
        /// descriptive values, then stores its folder path. The folder depends on the new id, so
        /// the insert has to come first. The id of the new row is returned.
        /// </summary>
        public static int InsertDepositoComplementareInPCT(long vCodPratica, string tipo, long IdPct )
        {
            
            // One timestamp is shared by Data and DataModifica, so both columns hold the same
            // value.
            DateTime DataOra = DbUtils.GetDateWithoutMilliseconds(DateTime.Now);
            

            #region Insert in PCT
            string queryInsert = "INSERT INTO PCT (CodPratica, Data, DataModifica, Descrizione, Stato, Tipo, " +
                                 "TipologiaDocumento, NomeFileAttoPrincipale, CodUtenteMittente, CodFiscaleFirmatario, FirmatariAttoPrinc, FirmaAttoPrincipale, DescrizioneAtto, FirmaProcuraLiti, ProcuraLitiEsclusa) " +
                                 "VALUES (@CodPratica, @Data, @DataModifica, @Descrizione, @Stato, @Tipo, @TipologiaDocumento, @NomeFileAttoPrincipale, @CodUtenteMittente, @CodFiscaleFirmatario, @FirmatariAttoPrinc, @FirmaAttoPrincipale, @DescrizioneAtto, @FirmaProcuraLiti, @ProcuraLitiEsclusa)";

            // Parameters
            List<OleDbParameter> parameters = new List<OleDbParameter>();

            parameters.Add(new OleDbParameter("@CodPratica", vCodPratica));
            parameters.Add(new OleDbParameter("@Data", DataOra));
            parameters.Add(new OleDbParameter("@DataModifica", DataOra));
            parameters.Add(new OleDbParameter("@Descrizione", "Deposito Complementare"));
            parameters.Add(new OleDbParameter("@Stato", Convert.ToInt32(StatoPCT.Imbustato)));
            // tipo must be numeric text, or Convert.ToInt32 throws before anything is written.
            parameters.Add(new OleDbParameter("@Tipo", Convert.ToInt32(tipo)));
            // Embeds the Data of the principal PCT IdPct as text. It becomes an empty suffix when
            // that PCT is not found.
            parameters.Add(new OleDbParameter("@TipologiaDocumento", "Deposito Complementare di " + GetDataDepositoPrincipale(IdPct)));
            parameters.Add(new OleDbParameter("@NomeFileAttoPrincipale", "AttoPrincipaleDepositoComplementare.pdf"));
            parameters.Add(new OleDbParameter("@CodUtenteMittente", System.DBNull.Value));
            parameters.Add(new OleDbParameter("@CodFiscaleFirmatario", ""));
            parameters.Add(new OleDbParameter("@FirmatariAttoPrinc", ""));
            parameters.Add(new OleDbParameter("@FirmaAttoPrincipale", 1));
            parameters.Add(new OleDbParameter("@DescrizioneAtto", "Atto per il deposito di allegati complementari."));
            parameters.Add(new OleDbParameter("@FirmaProcuraLiti", 1));
            parameters.Add(new OleDbParameter("@ProcuraLitiEsclusa", true));

            // The returned id is the key of the new row and is needed to build the folder path
            // below.
            int newIdPCT = DbUtils.EseguiQueryReturnId(VariabiliGlobali.strPathDatabaseAgenda, queryInsert, parameters ); //Insert ID = INT

            #endregion

            #region Update in PCT

            string path = Utilities.Utilita.GetFolderPCT(vCodPratica, newIdPCT, true);

            queryInsert = "UPDATE Pct SET path = @Path WHERE IdPct = " + newIdPCT;
            List<OleDbParameter> parametersUpdate = new List<OleDbParameter>();
            // A null folder path is stored as an empty string.
            parametersUpdate.Add(new OleDbParameter("@Path", path ?? ""));
            DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, queryInsert, parametersUpdate);

            #endregion

            return newIdPCT;

        }

        /// <summary>
        /// Inserts a PctAllegati row and computes the MD5 and SHA-256 digests of FileFullName at
        /// insert time. Any exception here, including one from hashing the file, is shown in a
        /// message box and returns false. The Tipologia and TipoFile enums are stored as short, and
        /// a null description becomes an empty string.
        /// </summary>
        public static bool SalvaAllegatoComplementareSuDb(long IdPct, string NomeFile, long LunghezzaFile, string FileFullName,
                                                         TipologiaAllegato Tipologia, TipoFileAllegato TipoFile, bool DaFirmare,
                                                         string IdRefXml, string DescrizioneAllegato)
        {
            try
            {
                string query = "INSERT INTO PctAllegati (IdPct, Tipologia, NomeFile, Dimensione, DaFirmare, DataInserimento, TipoFile, ImprontaMD5, ImprontaSha256, IdRefXml, Descrizione) " +
                    "VALUES (@IdPct, @Tipologia, @NomeFile, @Dimensione, @DaFirmare, @DataInserimento, @TipoFile, @ImprontaMD5, @ImprontaSha256, @IdRefXml, @Descrizione)";

                List<OleDbParameter> parameters = new List<OleDbParameter>(10);
                parameters.Add(new OleDbParameter("IdPct", IdPct));
                parameters.Add(new OleDbParameter("Tipologia", (short)Tipologia));
                parameters.Add(new OleDbParameter("NomeFile", NomeFile));
                parameters.Add(new OleDbParameter("Dimensione", LunghezzaFile));
                parameters.Add(new OleDbParameter("DaFirmare", DaFirmare));
                parameters.Add(new OleDbParameter("DataInserimento", DbUtils.GetDateWithoutMilliseconds(DateTime.Now)));
                parameters.Add(new OleDbParameter("TipoFile", (short)TipoFile));
                parameters.Add(new OleDbParameter("ImprontaMD5", Utilita.GetHashFile_MD5(FileFullName)));
                parameters.Add(new OleDbParameter("ImprontaSha256", Utilita.GetHashFile_Sha256(FileFullName)));
                parameters.Add(new OleDbParameter("IdRefXml", IdRefXml));
                parameters.Add(new OleDbParameter("Descrizione", DescrizioneAllegato == null ? "" : DescrizioneAllegato));
       
                return DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, query, parameters);
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore durante l'inserimento nel database del seguente allegato:\n" + NomeFile + "\nDettaglio errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }

        }

        /// <summary>
        /// Returns the Data column of the given PCT as text, formatted by DataRow value ToString
        /// with the current culture. It returns an empty string when the PCT has no row.
        /// </summary>
        public static string GetDataDepositoPrincipale(long IdPct)
        {
            string Data = "";
            string sqlQuery = "SELECT Data FROM PCT WHERE IDPCT = " + IdPct;

            DataTable dtBuste = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sqlQuery, null);
            if (dtBuste.Rows.Count > 0)
            {
                Data = dtBuste.Rows[0]["Data"].ToString();
            }
            return Data;
        }

        #endregion


    }
}
