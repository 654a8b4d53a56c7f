/*
 * Records a usage snapshot (license serial, software release, product, monitor size, time) in the
 * local user-data Access database and uploads pending snapshots to a web endpoint.
 * SalvaStatistiche is the entry point. It inserts a new snapshot when none exists for the current
 * release or the newest one is more than 10 days old. Outside debug it then sends every snapshot
 * that is flagged to send and has no send date, and stamps DataInvio on each one the server
 * accepts. All database access goes through two private helpers. Each opens its own OleDb
 * connection and shows a message box on error instead of throwing.
 */
using System;
using System.Data;
using System.Data.OleDb;
using System.Collections.Generic;
using System.Net;
using System.Globalization;

namespace Utilities
{
    public class Statistica
    {

        private int ID;
        private string Seriale;
        private VersioneAgenda.Release VersioneSoftware;
        private Licenza.Prodotto Prodotto;
        private System.Drawing.Size MonitorSize;
        private DateTime DataRilevamento;
        /// <summary>
        /// Only the first snapshot for a release gets true here, because RilevaStatistica receives
        /// UltimoRil == null.
        /// </summary>
        private bool DaInviare;
        /// <summary>
        /// Derived from DataInvio being non-null when loaded. It is never written: SalvaNelDB
        /// always stores DBNull.
        /// </summary>
        private bool Inviata;

        
        public static Statistica RilevaStatistica(bool DaInviare)
        {
            // ID is 0 because the INSERT leaves the ID column out. The time is cut to whole
            // seconds.
            return new Statistica(0, VariabiliGlobali.SerialeLicenza, VersioneAgenda.GetVersioneAttuale(),
                                  Licenza.GetTipoProdotto(), VariabiliGlobali.MonitorCorrente.Size, DbUtils.GetDateWithoutMilliseconds(DateTime.Now), DaInviare, false);
        }

        public Statistica(int ID, string Seriale, VersioneAgenda.Release VersioneSoftware, Licenza.Prodotto Prodotto, System.Drawing.Size MonitorSize, DateTime DataRilevamento, bool DaInviare, bool Inviata)
        {
            this.ID = ID;
            this.Seriale = Seriale;
            this.VersioneSoftware = VersioneSoftware;
            this.Prodotto = Prodotto;
            this.MonitorSize = MonitorSize;
            this.DataRilevamento = DataRilevamento;
            this.DaInviare = DaInviare;
            this.Inviata = Inviata;
        }

        /// <summary>
        /// VersioneAgenda is stored as an int and mapped back through ReleasePubblicata, and
        /// Prodotto as a short. Any DBNull in the converted columns throws.
        /// </summary>
        public Statistica(DataRow RigaDb)
            : this(Convert.ToInt32(RigaDb["ID"]), RigaDb["Seriale"].ToString(), 
                    VersioneAgenda.GetVersione((VersioneAgenda.ReleasePubblicata)Convert.ToInt32(RigaDb["VersioneAgenda"])),
                    (Licenza.Prodotto)Convert.ToInt16(RigaDb["Prodotto"]),
                    new System.Drawing.Size(Convert.ToInt32(RigaDb["MonitorWidth"]), Convert.ToInt32(RigaDb["MonitorHeight"])),
                    Convert.ToDateTime(RigaDb["DataRilevamento"]), Convert.ToBoolean(RigaDb["DaInviare"]), (RigaDb["DataInvio"] != DBNull.Value))
        {
        }

        public bool SalvaNelDB()
        {
            // Without a serial nothing is written, and the call reports false.
            if (string.IsNullOrEmpty(Seriale))
                return false;

            var strQuery = "INSERT INTO Statistiche (Seriale, VersioneAgenda, Prodotto, MonitorWidth, MonitorHeight, DataRilevamento, DaInviare, DataInvio) VALUES (@Seriale, @VersioneAgenda, @Prodotto, @MonitorWidth, @MonitorHeight, @DataRilevamento, @DaInviare, @DataInvio)";
            var ListaParam = new List<OleDbParameter>();
            // OleDb binds parameters by position, not by name, so this Add order must follow the
            // placeholder order in the INSERT.
            ListaParam.Add(new OleDbParameter("Seriale", Seriale));
            ListaParam.Add(new OleDbParameter("VersioneAgenda", (int)VersioneSoftware.Versione));
            ListaParam.Add(new OleDbParameter("Prodotto", (short)Prodotto));
            ListaParam.Add(new OleDbParameter("MonitorWidth", MonitorSize.Width));
            ListaParam.Add(new OleDbParameter("MonitorHeight", MonitorSize.Height));
            ListaParam.Add(new OleDbParameter("DataRilevamento", DbUtils.GetDateWithoutMilliseconds(DataRilevamento)));
            ListaParam.Add(new OleDbParameter("DaInviare", DaInviare));
            ListaParam.Add(new OleDbParameter("DataInvio", DBNull.Value));
            // True only when exactly one row was inserted. EseguiQuery returns 0 after an error.
            return (EseguiQuery(strQuery, ListaParam) == 1);
        }

        public static void SalvaStatistiche()
        {
            try
            {
                var UltimoRil = GetUltimoRilevamento();
                // Example: if the newest snapshot for this release is 12 days old, a new one is
                // saved with DaInviare false; if it is 8 days old, nothing is saved.
                if (UltimoRil == null || UltimoRil.DataRilevamento < DateTime.Now.AddDays(-10))
                {
                    // rilevo una nuova statistica
                    var stat = RilevaStatistica(UltimoRil == null);
                    stat.SalvaNelDB();
                }

                if (!Utilita.sonoInDebug())
                {
                    // uplodo le eventuali statistiche non ancora inviate
                    var Rilevamenti = GetRilevamentiDaUploadare();
                    foreach (var Rilevamento in Rilevamenti)
                        Rilevamento.EseguiUpload();
                }
            }
            catch (Exception ex)
            {
                // Errors are swallowed and written to the log only when IsDebugMode is true.
                if (Utilita.IsDebugMode())
                    GestioneErrori.WriteLogError(VarUtilities.LogType.Generico, ex, false);
            }
        }

        private static Statistica GetUltimoRilevamento()
        {
            // Filters on the current release and takes the row with the highest ID, so older
            // releases never suppress a new snapshot.
            var strQuery = "SELECT TOP 1 * FROM Statistiche WHERE VersioneAgenda = @VersioneAgenda ORDER BY ID DESC";
            var ListaParam = new List<OleDbParameter>();
            ListaParam.Add(new OleDbParameter("VersioneAgenda", (int)VersioneAgenda.GetVersioneAttuale().Versione));
            var DtRilevamenti = RiempiDataTable(strQuery, ListaParam);

            if (DtRilevamenti.Rows.Count > 0)
                return new Statistica(DtRilevamenti.Rows[0]);
            
            return null;
        }

        private static List<Statistica> GetRilevamentiDaUploadare()
        {
            var Rilevamenti = new List<Statistica>();
            // Ascending release order sends snapshots from older releases first. Each one carries
            // the real ID read from the table, which the later UPDATE needs.
            var DtRilevamenti = RiempiDataTable("SELECT * FROM Statistiche WHERE DaInviare = true AND DataInvio is NULL ORDER BY VersioneAgenda ASC");

            foreach (DataRow RigaDt in DtRilevamenti.Rows)
                Rilevamenti.Add(new Statistica(RigaDt));
            
            return Rilevamenti;
        }

        /// <summary>
        /// Ritorna True se l'upload va a buon fine, altrimenti False.
        /// </summary>
        /// <returns></returns>
        public bool EseguiUpload()
        {
            bool Ok = false;
            try
            {
                using (var client = new WebClient())
                {
                    // WebClient appends QueryString to the address, so the data travels as a GET
                    // request.
                    client.QueryString.Add("seriale", this.Seriale);
                    client.QueryString.Add("versione", ((int)this.VersioneSoftware.Versione).ToString());
                    client.QueryString.Add("prodotto", Licenza.ToStringCustom(this.Prodotto));
                    // The "s" format with the invariant culture gives a culture-independent
                    // yyyy-MM-ddTHH:mm:ss string.
                    client.QueryString.Add("dataRilevamento", this.DataRilevamento.ToString("s", CultureInfo.InvariantCulture));

                    var response = client.DownloadString(LinkWeb.UploadStatistiche);

                    // Any reply that does not begin with "SUCCESSO" counts as a failure, and the
                    // row stays pending.
                    if (response.StartsWith("SUCCESSO"))
                        Ok = true;
                }

                if (Ok)
                {
                    // aggiorno il db
                    var strQuery = "UPDATE Statistiche SET DataInvio = @DataInvio WHERE ID = @ID";
                    var ListaParam = new List<OleDbParameter>();
                    ListaParam.Add(new OleDbParameter("DataInvio", DbUtils.GetDateWithoutMilliseconds(DateTime.Now)));
                    ListaParam.Add(new OleDbParameter("ID", this.ID));
                    // The affected-row count is not checked, so Ok reflects only the server's
                    // reply.
                    EseguiQuery(strQuery, ListaParam);
                }

            }
            catch (Exception ex)
            {
                if (Utilita.IsDebugMode())
                    GestioneErrori.WriteLogError(VarUtilities.LogType.Generico, ex, false);
            }
            // A network or database exception leaves Ok false.
            return Ok;
        }

        #region Database
        
        /// <summary>
        /// Metodo valido solo per la DLL MyUtilities, non tiene conto che il database può essere in un path differente da quello dove risiede l'applicazione
        /// </summary>
        /// <returns></returns>
        private static string GetConnectionStringDbUserData()
        {
            // Builds a Jet 4.0 connection string pointing at
            // VariabiliGlobali.strPathDatabaseUserData.
            return "Provider=Microsoft.Jet.OLEDB.4.0;" + 
                   "Jet OLEDB:Database Password=DB_PASSWORD_PLACEHOLDER;" + 
                   "Data Source=" + VariabiliGlobali.strPathDatabaseUserData;
        }

        /// <summary>
        /// Effettua la query e ritorna un datatable con i risultati.
        /// </summary>
        /// <param name="Query">Stringa della query da eseguire</param>
        /// <param name="Parametri">Parametri della query</param>
        /// <returns></returns>
        private static DataTable RiempiDataTable(string Query, List<OleDbParameter> Parametri = null)
        {
            // On error the table comes back empty or partly filled, so callers see zero rows
            // rather than an exception.
            DataTable DtDati = new DataTable();

            using (OleDbConnection DbConn = new OleDbConnection(GetConnectionStringDbUserData()))
            {
                using (OleDbDataAdapter DataAdapt = new OleDbDataAdapter(Query, DbConn))
                {
                    // aggiungo i parametri, in ordine rispetto a come si trovano nella query
                    if (Parametri != null)
                        DataAdapt.SelectCommand.Parameters.AddRange(Parametri.ToArray());

                    try
                    {
                        DbConn.Open();
                        DataAdapt.Fill(DtDati);
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Si è verificato un errore durante la lettura di alcuni dati dal database 'UserData.mdb'\n\n" +
                            "Eccezione: " + ex.Message, "ERRORE DATABASE: RiempiDataTable", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }

            return DtDati;
        }

        /// <summary>
        /// Esegue la query (DELETE, INSERT, UPDATE)
        /// </summary>
        /// <param name="Query">Query da eseguire</param>
        /// <param name="Parametri">Parametri della query</param>
        /// <returns>Numero di tuple coinvolte nell'esecuzione della query</returns>
        private static int EseguiQuery(string Query, List<OleDbParameter> Parametri = null)
        {
            int TupleInteressate = 0;

            using (OleDbConnection Conn = new OleDbConnection(GetConnectionStringDbUserData()))
            {
                using (OleDbCommand Command = Conn.CreateCommand())
                {
                    Command.CommandText = Query;

                    if (Parametri != null)
                        Command.Parameters.AddRange(Parametri.ToArray());

                    try
                    {
                        Conn.Open();
                        // Holds the affected-row count. It stays 0 if opening or executing fails.
                        TupleInteressate = Command.ExecuteNonQuery();
                    }
                    catch (Exception ex)
                    {
                        System.Windows.Forms.MessageBox.Show("Si è verificato un errore durante l'esecuzione di una query ('UserData.mdb').\n\n" +
                            "Dettaglio errore: " + ex.Message, "ERRORE DATABASE: EseguiQuery", System.Windows.Forms.MessageBoxButtons.OK,
                            System.Windows.Forms.MessageBoxIcon.Error);
                    }
                }
            }

            return TupleInteressate;
        }

        #endregion

    }    

}
