/*
 * Polls a remote directory of per-district outage XML files and mirrors changed districts into the
 * DisserviziDistretti table. A timer and a single BackgroundWorker both lead to
 * AvviaControlloSegnalazioneInterruzioni. That method downloads the directory page and parses file
 * names with their last-modified times, then downloads each file into notices. It then compares
 * the result with the archived rows and runs a DELETE-then-INSERT batch. Static flags share state
 * with the rest of the program: whether a run is active or forced, whether news arrived, and when
 * the next run is due.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.ComponentModel;
using System.Data.OleDb;

namespace Utilities
{
    public class SegnalazioneInterruzioni
    {
        /// <summary>
        /// Used both as the timer period and as the minimum gap since the last stored check before
        /// a download happens.
        /// </summary>
        public static TimeSpan FrequenzaDownload = new TimeSpan(1, 00, 00); //1 ora
        /// <summary>
        /// Set while a check runs, so an overlapping call does nothing; cleared in the finally
        /// block.
        /// </summary>
        public static bool ControlloInEsecuzione = false;
        /// <summary>
        /// Makes the next check download even if the hour has not passed; reset after every call to
        /// the check, whether it ran or not.
        /// </summary>
        public static bool ForzaEsecuzioneDownload = false;
        /// <summary>
        /// Set to true when an update queued at least one query; nothing here sets it back to
        /// false.
        /// </summary>
        public static bool NovitàPresenti = false;
        /// <summary>
        /// Null while a check is running, then set to when the restarted timer should fire next.
        /// </summary>
        public static DateTime? ProssimoControllo = null;
        public static BackgroundWorker AsyncBackgroundWorker = new BackgroundWorker();

        /// <summary>
        /// Set only when an already archived district changed, not when a district appears for the
        /// first time.
        /// </summary>
        public static bool NovitàDaSegnalareNelFormBase = false; //Quando arrivano nuove segnalazioni, questa variabile viene settata a true, e permette di mostrare la toast a console a ogni refresh della form base. 
                                                                //Altrimenti non mi salvavo lo stato in cui dovevo segnalare o meno le nuove segnalazioni arrivate.

        
        private static Dictionary<string, string> MesiEng = new Dictionary<string, string>() { { "jan", "01" }, { "feb", "02" }, { "mar", "03" }, { "apr", "04" }, { "may", "05" }, { "jun", "06" }, { "jul", "07" }, { "aug", "08" }, { "sep", "09" }, { "oct", "10" }, { "nov", "11" }, { "dec", "12" } };
        /// <summary>
        /// Dots become colons first so a time saved with dot separators still parses; an empty or
        /// unparsable value gives null, which IsTimeToExecuteControllo treats as never checked.
        /// </summary>
        public static DateTime? GetDataUltimoControlloEffettuato()
        {
            string DataLetta = SettingsDB.GetParamConfig(VarUtilities.ParametriDB.UltimoControlloSegnalazioneInterruzioni, 0);
            DataLetta = DataLetta.Replace('.', ':');
            DateTime Data;

            if (!string.IsNullOrWhiteSpace(DataLetta) && DateTime.TryParse(DataLetta, out Data))
                return Data;
            else
                return null;
        }
        

        /// <summary>
        /// With a check stored at 10:00 and a one-hour frequency, a call at 10:59 returns false and
        /// one at 11:01 returns true.
        /// </summary>
        private static bool IsTimeToExecuteControllo()
        {
            DateTime? UltimaVoltaControllato = GetDataUltimoControlloEffettuato();

            return (UltimaVoltaControllato == null || DateTime.Now - UltimaVoltaControllato.Value > FrequenzaDownload);
        }

        /// <summary>
        /// Each call adds the handlers again; after wiring, a first check starts at once instead of
        /// waiting a full interval.
        /// </summary>
        public static void InizializzaControlloSegnalazioniInterruzioni()
        {   
            VariabiliGlobali.Timer_ControlloSegnalazioneInterruzioni.Elapsed += new System.Timers.ElapsedEventHandler(Timer_ControlloSegnalazioneInterruzioni_Elapsed);
            // Whole minutes converted to milliseconds: 60 minutes gives 60 * 1000 * 60 =
            // 3,600,000; any seconds in FrequenzaDownload are lost in the int cast.
            VariabiliGlobali.Timer_ControlloSegnalazioneInterruzioni.Interval = (int)FrequenzaDownload.TotalMinutes * 1000 * 60; 

                AsyncBackgroundWorker.DoWork += new DoWorkEventHandler(bgWorkerControlloSegnalazioneInterruzioni_DoWork);

            AvviaBackGroundWorkerControlloInterruzioni();
        }

        static void Timer_ControlloSegnalazioneInterruzioni_Elapsed(object sender, System.Timers.ElapsedEventArgs e)
        {
            AvviaBackGroundWorkerControlloInterruzioni();
        }

        public static void AvviaBackGroundWorkerControlloInterruzioni()
        {
            // RunWorkerAsync throws if the worker is already running, so a tick during a long
            // check is skipped, not queued.
            if (!AsyncBackgroundWorker.IsBusy)
                AsyncBackgroundWorker.RunWorkerAsync(); 
        }

        /// <summary>
        /// Runs on the worker's background thread, so the downloads and database work never block
        /// the caller.
        /// </summary>
        static void bgWorkerControlloSegnalazioneInterruzioni_DoWork(object sender, DoWorkEventArgs e)
        {
            AvviaControlloSegnalazioneInterruzioni();
        }

        private static void AvviaControlloSegnalazioneInterruzioni()
        {
            // When a check is already active nothing runs, but the forced flag is still cleared at
            // the end.
            if (ControlloInEsecuzione == false)
            {
                ControlloInEsecuzione = true;
                ProssimoControllo = null;
                // The timer is stopped so no tick arrives during a slow download; the finally
                // block restarts it, so the next tick comes one full interval after this run ends.
                VariabiliGlobali.Timer_ControlloSegnalazioneInterruzioni.Stop();

                try
                {
                    bool TempoDiDownload = ForzaEsecuzioneDownload || IsTimeToExecuteControllo();

                    if (TempoDiDownload)
                    {
                        string ElencoDistrettiPagina = ScaricaElencoDistretti();
                        // A failed directory download returns an empty page, which yields an empty
                        // list, so the later steps queue nothing.
                        List<DisservizioDistretto> ElencoDisservizi = ParseDirectoryDisservizi(ElencoDistrettiPagina);

                        // Leaves Avvisi null for each district whose file could not be downloaded,
                        // was empty, or failed to parse.
                        ScaricaAvvisiAggiornati(ElencoDisservizi);

                        // Dropping them before the database step keeps a failed download from
                        // deleting or replacing that district's archived rows.
                        ElencoDisservizi.RemoveAll(disservizio => disservizio.Avvisi == null); //Remove all i disservizi che non hanno avvisi (perchè non sono più attivi)

                        // The check time is saved only when the batch succeeds, so after a failed
                        // write the next tick tries again without waiting for the hour.
                        if (AggiornaDisserviziSulDatabase(ElencoDisservizi))
                        {
                            string esultimodownload = Utilita.GetDateTime_ddMMyyyy_HHmmss(DbUtils.GetDateWithoutMilliseconds(DateTime.Now));
                            SettingsDB.SetParamConfig(VarUtilities.ParametriDB.UltimoControlloSegnalazioneInterruzioni, esultimodownload, 0);
                        }
                    }
                }
                catch (Exception ex)
                {
                    GestioneErrori.WriteLogError(VarUtilities.LogType.SegnalazioneInterruzioni_Download, ex, false);
                }
                finally
                {
                    // The next due time follows the timer interval even when the check failed.
                    ProssimoControllo = DateTime.Now.AddMilliseconds(VariabiliGlobali.Timer_ControlloSegnalazioneInterruzioni.Interval);
                    ControlloInEsecuzione = false;
                    VariabiliGlobali.Timer_ControlloSegnalazioneInterruzioni.Start();
                }
            }

            ForzaEsecuzioneDownload = false;
        }

        /// <summary>
        /// Returns an empty string on any failure; the error is logged and shown only in debug
        /// mode.
        /// </summary>
        public static string ScaricaElencoDistretti()
        {
            try
            {
                return UtilitaInternet.DownloadWebPageAsString(LinkWeb.SegnalazioneInterruzioniMinistero, true, Utilita.IsDebugMode());
            }
            catch (Exception es)
            {
                if (Utilita.sonoInDebug())
                {
                    GestioneErrori.WriteLogError(VarUtilities.LogType.SegnalazioneInterruzioni_Download, es, false);
                    MessageBox.Show("Errore nel metodo ScaricaElencoDistretti:\n" + es.Message, "ERRORE PER PROGRAMMATORI",
                    MessageBoxButtons.OK, MessageBoxIcon.Hand);
                }

                return "";
            }
        }

        /// <summary>
        /// Pairs the i-th file name with the i-th date found in the page. If the two match counts
        /// differ, nothing is paired and the list comes back empty.
        /// </summary>
        private static List<DisservizioDistretto> ParseDirectoryDisservizi(string Html)
        {
            List<DisservizioDistretto> ElencoDisservizi = new List<DisservizioDistretto>(30);

            try
            {
                // Since . does not match a line break, each name or date match stays within one
                // line of the page.
                MatchCollection mcNomi = new Regex("<a href=\".*\"><tt>(?<name>.*)</tt></a>").Matches(Html);
                MatchCollection mcDate = new Regex("td align=\"right\"><tt>(?<name>.*) GMT</tt></td>").Matches(Html);

                if (mcNomi.Count == mcDate.Count) //Sicurezza, così confronto nomi e date
                {
                    for (int i = 0; i < mcNomi.Count; i++)
                    {
                        if (mcNomi[i].Success && mcDate[i].Success)
                        {
                            string NomeFileXml = mcNomi[i].Groups["name"].Value;
                            string Data = mcDate[i].Groups["name"].Value;
                            Data = PulisciData(Data);
                            DateTime UltimaModificaFile;

                            // TryParse reads the slash-separated string built by PulisciData in
                            // the current culture's date order.
                            if (DateTime.TryParse(Data, out UltimaModificaFile))
                            {
                                string SiglaDistretto = DisservizioDistretto.GetSiglaDistretto(NomeFileXml);

                                // A name that is just ".xml" gives an empty code and is skipped.
                                if (!string.IsNullOrWhiteSpace(SiglaDistretto))
                                    ElencoDisservizi.Add(new DisservizioDistretto(SiglaDistretto, UltimaModificaFile));
                            }
                            else
                            {
                                // An unreadable date only skips this entry; later pairs are still
                                // added.
                                string MessaggioErrore = "Errore nel metodo SegnalazioneInterruzioni:ParseDirectoryDisservizi - La parsificazione della data non è riuscita!"
                                + Environment.NewLine
                                + "Data originale: " + mcDate[i].Groups["name"].Value;

                                if (Utilita.sonoInDebug())
                                    MessageBox.Show(MessaggioErrore, "ERRORE PER PROGRAMMATORI", MessageBoxButtons.OK, MessageBoxIcon.Hand);

                                GestioneErrori.WriteMessageToLog(VarUtilities.LogType.SegnalazioneInterruzioni_Parser, MessaggioErrore, false);
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.SegnalazioneInterruzioni_Parser, ex, false);

                if (Utilita.sonoInDebug())
                    MessageBox.Show("Errore nel metodo ParseDirectoryDisservizi:\n" + ex.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
            }

            return ElencoDisservizi;
        }

        /// <summary>
        /// The input keeps the weekday but not " GMT", which the regex left out. For "Fri, 1 Nov
        /// yyyy 18:16:21", the part after the comma is "1 Nov yyyy 18:16:21" and Substring(2, 4)
        /// takes "Nov "; with a two-digit day, "12 Nov" gives " Nov". Both trim to "nov", which
        /// becomes "11", and the first two spaces then turn into slashes: "1/11/yyyy 18:16:21". A
        /// date with no comma makes Split(',')[1] throw, which ends the caller's loop in its catch
        /// and keeps the districts added so far.
        /// </summary>
        private static string PulisciData(string DataSporca)
        {
            /*La data viene scaricata dal suddetto indirizzo con formato stranissimo: Fri, 1 Nov 2013 18:16:21 GMT
            Quindi va parsificato a mano. Si aggiusta solo il mese mettendo il valore numerico e le barre leccate come separatore
            dei 3 valori(giorno, mese e anno)*/

            string PartePulita = DataSporca.Split(',')[1].ToString().Trim();

            //Rimpiazzo il mese ritoccando così: 
            //Tolgo tutto lo spazio dopo il mese+anno, che è sempre di 4 caratteri, e tolgo spazi finali e iniziali, e normalizzo in lower.
            //Come ultimo rimpiazzo il mese nella stringa primaria con la data convertita numericamente.
            string ValoreMese = PartePulita.Substring(2, 4).Trim().ToLower();

            // An unknown month leaves the text as it is, and TryParse in the caller decides
            // whether it still parses.
            foreach (KeyValuePair<string, string> kvp in MesiEng)
            {
                if (kvp.Key.Equals(ValoreMese))
                {
                    PartePulita = PartePulita.ReplaceIgnoreCase(ValoreMese, kvp.Value);
                    break;
                }
            }

            //Sostituisco sue volte il primo carattere di spazio in slash
            for (int i = 0; i < 2; i++)
            {
                char[] Array = PartePulita.ToCharArray(); //gli argomenti non si possono modificare, quindi mi creo un array che gli ritorno
                // IndexOf finds the first space still left, so the two passes replace the space
                // after the day and then the one after the month.
                Array[PartePulita.IndexOf(' ')] = '/';
                PartePulita = new string(Array);
            }

            return PartePulita;
        }

        /// <summary>
        /// Avvisi is cleared to null before each download, so it stays null unless
        /// ParseAvvisiDistretto finishes; a file with no notices ends up with an empty list
        /// instead.
        /// </summary>
        private static void ScaricaAvvisiAggiornati(List<DisservizioDistretto> ElencoDisservizi)
        {
            foreach (DisservizioDistretto SegnalazioneDistretto in ElencoDisservizi)
            {
                SegnalazioneDistretto.Avvisi = null;

                try
                {
                    // The file address is the directory address followed by the district code and
                    // ".xml".
                    string XmlSegnalazioni = UtilitaInternet.DownloadFileAsString(LinkWeb.SegnalazioneInterruzioniMinistero +
                      SegnalazioneDistretto.GetNomeFileXml(), false);

                    if (!string.IsNullOrWhiteSpace(XmlSegnalazioni))
                    {
                        AvvisoDisservizio.ParseAvvisiDistretto(XmlSegnalazioni, SegnalazioneDistretto);
                    }
                }
                catch (Exception es)
                {
                    // Errors are logged and shown only in debug mode; in every case the loop moves
                    // on to the next district.
                    if (Utilita.sonoInDebug())
                    {
                        GestioneErrori.WriteLogError(VarUtilities.LogType.SegnalazioneInterruzioni_Download, es, false);

                        MessageBox.Show("Errore nel metodo ScaricaAvvisiAggiornati:\n" + es.Message, "", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                    }
                }
            }
        }


        /// <summary>
        /// Rows come sorted by district code, so consecutive rows with the same code are joined
        /// into one district. That district takes UltimaModifica from its first row, and each row
        /// becomes one notice.
        /// </summary>
        public static List<DisservizioDistretto> GetDisserviziArchiviati()
        {
            List<DisservizioDistretto> ElencoDisservizi = new List<DisservizioDistretto>(30);
            DataTable Tabella = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT * FROM DisserviziDistretti ORDER BY SiglaDistretto", null, false);

            DisservizioDistretto SegnalazioneDistretto = null; 

            foreach (DataRow Record in Tabella.Rows)
            {
                string SiglaDistretto = Record["SiglaDistretto"].ToString();
                DateTime UltimaModifica = Convert.ToDateTime(Record["UltimaModifica"]);

                // A new district starts whenever the code differs from the previous row's code,
                // compared case-sensitively.
                if (SegnalazioneDistretto == null || !SegnalazioneDistretto.SiglaDistretto.Equals(SiglaDistretto))
                {
                    SegnalazioneDistretto = new DisservizioDistretto(SiglaDistretto, UltimaModifica);
                    ElencoDisservizi.Add(SegnalazioneDistretto);
                }

                string Sistema = Record["Sistema"].ToString();
                DateTime DataInizio = Convert.ToDateTime(Record["DataInizio"]);
                // A DBNull end date becomes null, which marks a notice as not yet ended.
                DateTime? DataFine = Record["DataFineDisservizio"] != DBNull.Value ? (DateTime?)Convert.ToDateTime(Record["DataFineDisservizio"]) : null;
                string Note = Record["Note"].ToString();

                SegnalazioneDistretto.Avvisi.Add(new AvvisoDisservizio(Sistema, DataInizio, DataFine, Note));
            }

            return ElencoDisservizi;
        }

        /// <summary>
        /// For each downloaded district there are three cases. If the archive lacks it, its notices
        /// are inserted. If the archive has it with a different UltimaModifica, its old rows are
        /// deleted and the new ones inserted. If the times match, nothing is queued. Archived
        /// districts missing from the download keep their rows.
        /// </summary>
        private static bool AggiornaDisserviziSulDatabase(List<DisservizioDistretto> ElencoDisserviziAppenaScaricati)
        {
            List<string> ElencoDistrettiDaEliminare = new List<string>(30);
            List<string> ElencoQuery = new List<string>();
            // ElencoParametri[i] holds the parameters for ElencoQuery[i], so both lists must stay
            // aligned.
            List<List<OleDbParameter>> ElencoParametri = new List<List<OleDbParameter>>();

            List<DisservizioDistretto> ElencoDisserviziArchiviati = GetDisserviziArchiviati();

            bool SegnalazioniModificate = false;
            foreach (DisservizioDistretto SegnalazioneDistretto in ElencoDisserviziAppenaScaricati)
            {
                DisservizioDistretto SegnalazioneArchiviata =
                    ElencoDisserviziArchiviati.FirstOrDefault(distretto => distretto.SiglaDistretto.EqualsIgnoreCase(SegnalazioneDistretto.SiglaDistretto));

                // Any difference in the time counts as a change, whether it is earlier or later.
                bool DatabaseAggiornatoMinistero = SegnalazioneArchiviata != null && SegnalazioneDistretto.UltimaModifica != SegnalazioneArchiviata.UltimaModifica;

                if (DatabaseAggiornatoMinistero)
                {
                    ElencoDistrettiDaEliminare.Add(SegnalazioneArchiviata.SiglaDistretto);
                    SegnalazioniModificate = true;
                }
                if ((SegnalazioneArchiviata == null || DatabaseAggiornatoMinistero)) //Il fatto che abbia la segnalazione nulla sta a significare che nell'archivio ancora non c'era, quindi la creo come nuova.
                {
                    CreaQueryInsert(SegnalazioneDistretto, ElencoQuery, ElencoParametri);
                }
            }

            if (SegnalazioniModificate)
                NovitàDaSegnalareNelFormBase = true;

            if (ElencoDistrettiDaEliminare.Count > 0)
            {
                List<string> Segnaposti = new List<string>(ElencoDistrettiDaEliminare.Count);
                List<OleDbParameter> ParametriDelete = new List<OleDbParameter>(ElencoDistrettiDaEliminare.Count);
                // For two codes this builds "IN (@SiglaDistretto0, @SiglaDistretto1)" with the
                // parameters in the same order, since OleDb matches parameters by position.
                for (int i = 0; i < ElencoDistrettiDaEliminare.Count; i++)
                {
                    Segnaposti.Add("@SiglaDistretto" + i);
                    ParametriDelete.Add(new OleDbParameter("SiglaDistretto" + i, ElencoDistrettiDaEliminare[i]));
                }

                // Placing the delete at index 0 makes it run before the inserts; otherwise it
                // would remove the rows just added for those districts.
                ElencoQuery.Insert(0, "DELETE FROM DisserviziDistretti WHERE SiglaDistretto IN (" + string.Join(", ", Segnaposti) + ")");
                ElencoParametri.Insert(0, ParametriDelete);
            }


            bool Debug = Utilita.sonoInDebug();

            // Also set when only new districts are inserted.
            if (ElencoQuery.Count > 0)
                NovitàPresenti = true;

            // The result tells the caller whether to save the check time.
            return DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, ElencoQuery, ElencoParametri, !Debug, null, Debug, false);
        }

        /// <summary>
        /// Adds one INSERT per notice, each carrying the district's UltimaModifica, which the next
        /// run compares with the directory listing. A null or empty notice list adds nothing.
        /// </summary>
        private static void CreaQueryInsert(DisservizioDistretto SegnalazioneDistretto, List<string> ElencoQuery, List<List<OleDbParameter>> ElencoParametri)
        {
            if (SegnalazioneDistretto != null && SegnalazioneDistretto.Avvisi != null && SegnalazioneDistretto.Avvisi.Count > 0)
            {
                foreach (AvvisoDisservizio Avviso in SegnalazioneDistretto.Avvisi)
                {
                    // The parameters below are added in the order of the VALUES list, since OleDb
                    // binds them by position.
                    ElencoQuery.Add("INSERT INTO DisserviziDistretti (SiglaDistretto, UltimaModifica, Sistema, [Note], DataInizio, DataFineDisservizio) VALUES  (@SiglaDistretto, @UltimaModifica, @Sistema, @Note, @DataInizio, @DataFineDisservizio)");

                    List<OleDbParameter> Parametri = new List<OleDbParameter>(6);

                    Parametri.Add(new OleDbParameter("SiglaDistretto", SegnalazioneDistretto.SiglaDistretto));
                    Parametri.Add(new OleDbParameter("UltimaModifica", SegnalazioneDistretto.UltimaModifica));
                    Parametri.Add(new OleDbParameter("Sistema", Avviso.Sistema));
                    Parametri.Add(new OleDbParameter("Note", Avviso.Note));
                    // Dates are stored without milliseconds.
                    Parametri.Add(new OleDbParameter("DataInizio", DbUtils.GetDateWithoutMilliseconds(Avviso.DataInizio)));
                    // A notice with no end date is written as DBNull.
                    Parametri.Add(new OleDbParameter("DataFineDisservizio", !Avviso.DataFineDisservizio.HasValue ? DBNull.Value : (object)DbUtils.GetDateWithoutMilliseconds(Avviso.DataFineDisservizio.Value)));

                    ElencoParametri.Add(Parametri); 
                }
            }
        }
    }
}
