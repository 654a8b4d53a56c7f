/*
 * Holds one logged error from a query of a synchronisation run, read from or written to the
 * StoricoPwErrori table, and optionally tied to the case it concerns. The constructor turns a
 * DataRow into an Errore and, when the row has a CodPratica, looks that case up in the list of
 * ModificheFascicolo passed in (Interrogazione.CaricaListaModifiche passes its
 * FascicoliInteressati) and copies its identifying fields into a DatiPratica. InsertErroreNelDb
 * goes the other way: it writes a new error row and, while cases are being synchronised,
 * attributes it to the last case in the query's list. GetStringaServizioCorrente maps each service
 * value to an Italian label used when the errors are shown.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data.OleDb;
using System.Data;

namespace Utilities.StoricoPw
{
    public class Errore
    {
        /// <summary>
        /// Links the error to the ID of its row in StoricoPwInterrogazioni.
        /// </summary>
        public long IdInterrogazione;
        public Commons.Servizio ServizioInteressato;
        public string TestoErrore;
        public string ExceptionMessage;
        public string ExceptionStackTrace;
        public string ExceptionInnerMessage;
        public DateTime DataOra;
        /// <summary>
        /// Null when the column is DBNull, which is what InsertErroreNelDb writes when no case was
        /// being synchronised.
        /// </summary>
        public long? CodPratica;

        /// <summary>
        /// Stays null unless CodPratica is set and matches a case in the list given to the
        /// constructor.
        /// </summary>
        public DatiPratica DatiFascicolo;
        
        public Errore(DataRow RigaDb, List<ModificheFascicolo> FascicoliInteressati)
        {
            IdInterrogazione = Convert.ToInt64(RigaDb["IdInterrogazione"]);
            // The column holds the enum as Int16, matching the cast InsertErroreNelDb uses when
            // writing it.
            ServizioInteressato = (Commons.Servizio)Convert.ToInt16(RigaDb["ServizioInteressato"]);
            // ToString on a DBNull value yields an empty string, so these text fields are never
            // null even when the columns are empty.
            TestoErrore = RigaDb["TestoErrore"].ToString();
            ExceptionMessage = RigaDb["ExceptionMessage"].ToString();
            ExceptionStackTrace = RigaDb["ExceptionStackTrace"].ToString();
            ExceptionInnerMessage = RigaDb["ExceptionInnerMessage"].ToString();
            DataOra = Convert.ToDateTime(RigaDb["DataOra"]);
            // The explicit DBNull test is needed because Convert.ToInt64 throws on DBNull.Value.
            CodPratica = RigaDb["CodPratica"] == DBNull.Value ? (long?)null : Convert.ToInt64(RigaDb["CodPratica"]);

            DatiFascicolo = null;
            // A null or empty list skips the lookup, and DatiFascicolo stays null.
            if(CodPratica.HasValue && FascicoliInteressati != null && FascicoliInteressati.Count > 0)
            {
                // If several cases share the same CodPratica, only the first one in the list is
                // used.
                ModificheFascicolo FascicoloInteressato = FascicoliInteressati.FirstOrDefault(Prat => Prat.CodPratica == CodPratica.Value);
                if(FascicoloInteressato != null)
                {
                    DatiFascicolo = new DatiPratica(FascicoloInteressato);
                }
            }
        }        

        /// <summary>
        /// Returns true when the insert affects at least one row. When ex is null, the three
        /// exception columns get empty strings. CodPratica is taken from the last entry of
        /// InterrogazioneStorico.FascicoliInteressati only while SincronizzazionePraticheInCorso is
        /// true; otherwise it is stored as DBNull.
        /// </summary>
        public static bool InsertErroreNelDb(Interrogazione InterrogazioneStorico, Commons.Servizio ServizioInteressato, string TestoErrore, Exception ex, DateTime DataOra, bool SincronizzazionePraticheInCorso)
        {
            // OleDb binds parameters by position, so the Add calls below must follow the column
            // order of this statement.
            string sql = "INSERT INTO StoricoPwErrori (IdInterrogazione, ServizioInteressato, TestoErrore, ExceptionMessage, ExceptionStackTrace, ExceptionInnerMessage, DataOra, CodPratica) VALUES (@IdInterrogazione, @ServizioInteressato, @TestoErrore, @ExceptionMessage, @ExceptionStackTrace, @ExceptionInnerMessage, @DataOra, @CodPratica)";
            List<OleDbParameter> Parametri = new List<OleDbParameter>();
            Parametri.Add(new OleDbParameter("IdInterrogazione", InterrogazioneStorico.ID));
            Parametri.Add(new OleDbParameter("ServizioInteressato", (Int16)ServizioInteressato));
            Parametri.Add(new OleDbParameter("TestoErrore", TestoErrore));
            Parametri.Add(new OleDbParameter("ExceptionMessage", (ex == null ? "" : ex.Message)));
            Parametri.Add(new OleDbParameter("ExceptionStackTrace", (ex == null ? "" : ex.StackTrace)));
            // Only the first level of InnerException is recorded; deeper nested exceptions are not
            // stored.
            Parametri.Add(new OleDbParameter("ExceptionInnerMessage", (ex != null && ex.InnerException != null ? ex.InnerException.Message : "")));
            // The timestamp goes through DbUtils.GetDateWithoutMilliseconds before it is stored.
            Parametri.Add(new OleDbParameter("DataOra", DbUtils.GetDateWithoutMilliseconds(DataOra)));
            if(SincronizzazionePraticheInCorso && InterrogazioneStorico.FascicoliInteressati != null && InterrogazioneStorico.FascicoliInteressati.Count > 0)
            {
                // Depends on the list's last entry being the case in progress. With entries for
                // cases 10 and 12 added in that order, the error is stored with CodPratica 12.
                ModificheFascicolo UltimaPratica = InterrogazioneStorico.FascicoliInteressati.Last();
                Parametri.Add(new OleDbParameter("CodPratica", UltimaPratica.CodPratica));
            }
            else
            {
                Parametri.Add(new OleDbParameter("CodPratica", DBNull.Value));
            }
            return DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, sql, Parametri) > 0;
        }

        /// <summary>
        /// Returns the Italian label for the service. AggiungiDuePunti appends a colon and two
        /// spaces, so RicercaFascicolo with true gives "Ricerca di un fascicolo:  ". A value with
        /// no case returns an empty string, or just the colon and spaces when AggiungiDuePunti is
        /// true.
        /// </summary>
        public static string GetStringaServizioCorrente(Commons.Servizio ServizioCorrente, bool AggiungiDuePunti)
        {
            string StringaRestituita = "";
            switch (ServizioCorrente)
            {
                case Commons.Servizio.Agenda:
                    StringaRestituita = "Servizio agenda";
                    break;
                case Commons.Servizio.RicercaScadenze:
                    StringaRestituita = "Ricerca delle scadenze";
                    break;
                case Commons.Servizio.DocumentiFascicolo:
                    StringaRestituita = "Ricerca dei documenti legati a un fascicolo";
                    break;
                case Commons.Servizio.DownloadDocumenti:
                    StringaRestituita = "Download dei documenti legati a un fascicolo";
                    break;
                case Commons.Servizio.DownloadAllegati:
                    StringaRestituita = "Download degli allegati legati a un fascicolo";
                    break;
                case Commons.Servizio.StoricoFascicolo:
                    StringaRestituita = "Download dello storico di un fascicolo";
                    break;
                case Commons.Servizio.ProfiloFascicolo:
                    StringaRestituita = "Download del profilo di un fascicolo";
                    break;
                case Commons.Servizio.RicercaFascicolo:
                    StringaRestituita = "Ricerca di un fascicolo";
                    break;
                case Commons.Servizio.AbbinamentoPartiPratica:
                    StringaRestituita = "Abbinamento Parti-Pratica";
                    break;
                case Commons.Servizio.ProfiloParte:
                    StringaRestituita = "Ricerca di una parte";
                    break;
                case Commons.Servizio.RicercaFascicoloPerNumero:
                    StringaRestituita = "Ricerca di un fascicolo per numero registro";
                    break;
                // Each pair of list and profile services shares one label.
                case Commons.Servizio.ElencoIncarichi:
                case Commons.Servizio.ProfiloIncarico:
                    StringaRestituita = "Ricerca degli incarichi legati a un fascicolo";
                    break;
                case Commons.Servizio.ElencoPendenze:
                case Commons.Servizio.ProfiloPendenza:
                    StringaRestituita = "Ricerca delle pendenze legate a un fascicolo";
                    break;
                case Commons.Servizio.ElencoLibretti:
                case Commons.Servizio.ProfiloLibretto:
                    StringaRestituita = "Ricerca dei libretti legati a un fascicolo";
                    break;
                case Commons.Servizio.ElencoLotti:
                case Commons.Servizio.ProfiloLotto:
                    StringaRestituita = "Ricerca dei lotti legati a un fascicolo";
                    break;
                case Commons.Servizio.ElencoBeniImmobili:
                    StringaRestituita = "Ricerca dei beni immobili legati a un fascicolo";
                    break;
                case Commons.Servizio.ElencoBeniMobili:
                    StringaRestituita = "Ricerca dei beni mobili legati a un fascicolo";
                    break;
                case Commons.Servizio.ElencoSpese:
                    StringaRestituita = "Ricerca delle spese legate a un fascicolo";
                    break;
                case Commons.Servizio.ElencoStatoPassivo:
                    StringaRestituita = "Ricerca dello stato passivo di un fascicolo";
                    break;
                case Commons.Servizio.ElencoInsinuazioni:
                    StringaRestituita = "Ricerca delle insinuazioni legate a un fascicolo";
                    break;
                case Commons.Servizio.EstraiProfiloDocumento:
                    StringaRestituita = "Ricerca del profilo di un documento";
                    break;
                case Commons.Servizio.EstraiMasterDetailAtto:
                case Commons.Servizio.RicercaAtti:
                    StringaRestituita = "Ricerca di un documento";
                    break;
                case Commons.Servizio.ElencoParti:
                    StringaRestituita = "Ricerca dell'elenco delle parti";
                    break;
                default:
                    // The warning dialog appears only in debug; in any other run an unhandled
                    // value silently falls through with an empty label.
                    if (Utilita.sonoInDebug())
                        System.Windows.Forms.MessageBox.Show("MESSAGGIO PER IL PROGRAMMATORE: GetStringaServizioCorrente e' andato in default.\nCio' significa che e' stato aggiunto un enum di tipo Servizio e non e' stato specificato come comportarsi", "ATTENZIONE PROGRAMMATORE!!!", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Hand);
                    break;
            }
            if (!AggiungiDuePunti)
                return StringaRestituita;
            return StringaRestituita + ":  ";
        }
        
        /// <summary>
        /// Copies the four identifying fields of a case when the Errore is built. It keeps no
        /// reference to the ModificheFascicolo, so later changes to that object are not reflected
        /// here.
        /// </summary>
        public class DatiPratica
        {
            public string NumeroRuolo;
            public int AnnoRuolo;
            public string SubProcedimento;
            public string RiferimentoInterno;

            public DatiPratica(ModificheFascicolo FascicoloInteressato)
            {
                NumeroRuolo = FascicoloInteressato.NumeroRuolo;
                AnnoRuolo = FascicoloInteressato.AnnoRuolo;
                SubProcedimento = FascicoloInteressato.SubProcedimento;
                RiferimentoInterno = FascicoloInteressato.RiferimentoInterno;
            }

            /// <summary>
            /// Formatting of number, year and sub-procedure is left entirely to
            /// Commons.GetNumeroAnnoSubAccorpato.
            /// </summary>
            public string GetNumeroAnnoSubAccorpato()
            {
                return Commons.GetNumeroAnnoSubAccorpato(NumeroRuolo, AnnoRuolo, SubProcedimento);
            }
        }
    }
}
