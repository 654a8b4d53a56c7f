/*
 * Models one query of a synchronisation run as a row of StoricoPwInterrogazioni, together with the
 * history it produced. While a query runs, SegnaInizio clears Errori, records the start, persists
 * it and starts a stopwatch. SegnaFine then derives the final state from the error count, stores
 * the elapsed time and persists again; AggiornaSulDatabase performs both writes. For the report,
 * CaricaListaModifiche rebuilds the affected cases from StoricoPwFascicoliInteressati, then
 * attaches the rows of several history tables to them by CodPratica, then loads the errors.
 * Problems while attaching rows are reported through a by-ref flag shared with the caller, so the
 * warning can be shown once. SalvaNelDbStoricoScadenze writes the deadlines gathered in
 * FascicoliInteressati.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Windows.Forms;

namespace Utilities.StoricoPw
{
    public class Interrogazione
    {
        /// <summary>
        /// Stored as Int16 in the Stato column, and written back with that cast in
        /// AggiornaSulDatabase.
        /// </summary>
        public enum StatoPolisquery : short
        {
            NonIniziata = 0,
            Iniziata = 1,
            ConclusaConSuccesso = 2,
            ConclusaConErrori = 3
        };

        public long ID;
        public long IdSincronizzazione;
        public long CodUtente;
        public string CognomeNomeUtente;
        public DateTime? DataInizio;
        /// <summary>
        /// Remains as read from the row until SegnaFine measures it.
        /// </summary>
        public long DurataMillisecondi;
        public StatoPolisquery Stato;
        public SettorePolisweb Settore;
        public RegistroPolisweb Registro;
        public Codifica.UfficioGiudiziario Ufficio;
        public string Ruolo;

        /// <summary>
        /// Both lists are null after the row constructor. SegnaInizio or CaricaListaModifiche must
        /// create them before IsVuota, SegnaFine or SalvaNelDbStoricoScadenze run.
        /// </summary>
        public List<Errore> Errori;
        public List<ModificheFascicolo> FascicoliInteressati;
        /// <summary>
        /// Created only by SegnaInizio and read by SegnaFine.
        /// </summary>
        private Stopwatch Cronometro;

        public Interrogazione(DataRow RigaDB)
        {
            ID = Convert.ToInt32(RigaDB["id"]);
            IdSincronizzazione = Convert.ToInt32(RigaDB["IdSincronizzazione"]);
            CodUtente = Convert.ToInt32(RigaDB["CodUtente"]);
            // Cognome and Nome come from a LEFT JOIN in Sincronizzazione.GetSincronizzazioni. A
            // missing user gives two empty strings, which the Trim reduces to "".
            CognomeNomeUtente = (RigaDB["Cognome"].ToString() + " " + RigaDB["Nome"].ToString()).Trim();
            DataInizio = RigaDB["DataInizio"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(RigaDB["DataInizio"]);
            DurataMillisecondi = Convert.ToInt64(RigaDB["DurataMillisecondi"]);
            Stato = (StatoPolisquery)Convert.ToInt16(RigaDB["Stato"]);
            Settore = SettorePolisweb.GetFromJpwUrn(RigaDB["Settore"].ToString());
            Registro = RegistroPolisweb.GetFromCodiceImport(RigaDB["Registro"].ToString());
            Ufficio = Codifica.UfficioGiudiziario.getFromCertificato(RigaDB["Ente"].ToString());
            Ruolo = RigaDB["Ruolo"].ToString();
            Errori = null;
            FascicoliInteressati = null;
            Cronometro = null;
        }

        /// <summary>
        /// Shows the warning and logs the exception only when the flag is still false, then sets
        /// it. Because the flag is passed by ref, a caller that reuses one variable across many
        /// calls gets at most one popup and one log entry.
        /// </summary>
        private void Lancia(ref bool PopupAvvisoPraticheDoppieLanciato, Exception ex)
        {
            if (!PopupAvvisoPraticheDoppieLanciato)
            {
                MessageBox.Show("Attenzione: il report della sincronizzazione non è completo in quanto è stato rilevato un problema sul database:\n" +
                                "Sono presenti una o più pratiche duplicate, con stesso numero/anno di ruolo.\n\n" +
                                "Contattare l'assistenza per la risoluzione del problema.", "ERRORE POLISWEB", MessageBoxButtons.OK, MessageBoxIcon.Error);
                PopupAvvisoPraticheDoppieLanciato = true;
                GestioneErrori.WriteLogError(VarUtilities.LogType.Polisweb_Database, ex, true);
            }
        }
        /// <summary>
        /// The order of the steps matters. The case list is built first, since every later loop
        /// finds its case in it by CodPratica. Errors are loaded after the deadlines, because the
        /// deadline step can add cases and Errore looks cases up in the finished list. The flags
        /// are refreshed last, once all child rows are attached.
        /// </summary>
        public void CaricaListaModifiche(ref bool PopupAvvisoPraticheDoppieLanciato)
        {
            FascicoliInteressati = new List<ModificheFascicolo>();
            // The LEFT JOIN keeps history rows whose Pratica no longer exists; for those,
            // RifInternoAttuale is DBNull.
            string sql = "SELECT StoricoPwFascicoliInteressati.*, Pratica.RifInterno As RifInternoAttuale FROM StoricoPwFascicoliInteressati " +
                         "LEFT JOIN Pratica ON (StoricoPwFascicoliInteressati.CodPratica = Pratica.CodPratica) " +
                         "WHERE IdInterrogazione = " + ID.ToString() + " " +
                         "ORDER BY StoricoPwFascicoliInteressati.CodPratica ";
            DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sql);
            foreach (DataRow Riga in dt.Rows)
            {
                FascicoliInteressati.Add(new ModificheFascicolo(Riga));
            }

            //Fascicoli: PRATICHE
            sql = "SELECT * FROM StoricoPwPratiche WHERE IdInterrogazione = " + ID.ToString() + " ORDER BY CodPratica ";
            dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sql);
            ModificheFascicolo FascicoloCorrente = null;
            foreach (DataRow Riga in dt.Rows)
            {
                Pratica PraticaCorrente = new Pratica(Riga);
                if (FascicoloCorrente == null || FascicoloCorrente.CodPratica != PraticaCorrente.CodPratica)
                {
                    FascicoloCorrente = FascicoliInteressati.FirstOrDefault(Mod => Mod.CodPratica == PraticaCorrente.CodPratica);
                }
                // Any exception here, including the one raised when no case matched and
                // FascicoloCorrente is null, goes to Lancia, and that row is skipped.
                try
                {
                    FascicoloCorrente.InsertPratica(PraticaCorrente);
                }
                catch (Exception ex)
                {
                    Lancia(ref PopupAvvisoPraticheDoppieLanciato, ex);
                }
            }

            //Fascicoli: FORI
            sql = "SELECT * FROM StoricoPwForo WHERE IdInterrogazione = " + ID.ToString() + " ORDER BY CodPratica ";
            dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sql);
            FascicoloCorrente = null;
            foreach (DataRow Riga in dt.Rows)
            {
                ForoPratica ForoCorrente = new ForoPratica(Riga);
                if (FascicoloCorrente == null || FascicoloCorrente.CodPratica != ForoCorrente.CodPratica)
                {
                    FascicoloCorrente = FascicoliInteressati.FirstOrDefault(Mod => Mod.CodPratica == ForoCorrente.CodPratica);
                }
                try
                {
                    FascicoloCorrente.InsertForo(ForoCorrente);
                }
                catch (Exception ex)
                {
                    Lancia(ref PopupAvvisoPraticheDoppieLanciato, ex);
                }
            }

            //Fascicoli: PARTI
            sql = "SELECT * FROM StoricoPwParti WHERE IdInterrogazione = " + ID.ToString() + " ORDER BY CodPratica, CodUtente ";
            dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sql);
            FascicoloCorrente = null;
            PartePratica ParteCorrente = null;
            foreach (DataRow Riga in dt.Rows)
            {
                PartePratica.ModificheParte ModificaParteCorrente = new PartePratica.ModificheParte(Riga);
                // A non-Delete row for the same party and the same case as the current one is
                // appended to that party's changes; every other row starts a new PartePratica.
                if (ModificaParteCorrente.OperazioneEffettuata != Commons.OperazioneParti.Delete &&
                    ParteCorrente != null && ParteCorrente.CodUtente == ModificaParteCorrente.CodUtente &&
                    FascicoloCorrente != null && FascicoloCorrente.CodPratica == ModificaParteCorrente.CodPratica)
                {
                    //E' una modifica successiva di una parte, inserisco la modifica successiva a quella della parte corrente
                    ParteCorrente.InsertModifica(ModificaParteCorrente);
                }
                else
                {
                    //E' una nuova parte, inserisco l'oggetto parte nella lista
                    if (FascicoloCorrente == null || FascicoloCorrente.CodPratica != ModificaParteCorrente.CodPratica)
                    {
                        FascicoloCorrente = FascicoliInteressati.FirstOrDefault(Mod => Mod.CodPratica == ModificaParteCorrente.CodPratica);
                        // ParteCorrente is cleared when the case changes, so a party with the same
                        // CodUtente in another case is never merged into it.
                        ParteCorrente = null;
                    }
                    try
                    {
                        PartePratica PPratica = new PartePratica(ModificaParteCorrente);
                        FascicoloCorrente.ModificheParti.Add(PPratica);
                        // A Delete row is added as its own PartePratica but never becomes
                        // ParteCorrente. With rows Insert, Update, Delete and Update for party 9
                        // in case 5, the first Update joins the Insert entry, the Delete gets a
                        // separate entry, and the last Update again joins the Insert entry.
                        if (ModificaParteCorrente.OperazioneEffettuata != Commons.OperazioneParti.Delete)
                        {
                            ParteCorrente = PPratica;
                        }
                    }
                    catch (Exception ex)
                    {
                        Lancia(ref PopupAvvisoPraticheDoppieLanciato, ex);
                    }
                }
            }

            //Fascicoli: EVENTI
            sql = "SELECT * FROM StoricoPwEventi WHERE IdInterrogazione = " + ID.ToString() + " ORDER BY CodPratica ";
            dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sql);
            FascicoloCorrente = null;
            foreach (DataRow Riga in dt.Rows)
            {
                EventoPratica EventoCorrente = new EventoPratica(Riga);
                if (FascicoloCorrente == null || FascicoloCorrente.CodPratica != EventoCorrente.CodPratica)
                {
                    FascicoloCorrente = FascicoliInteressati.FirstOrDefault(Mod => Mod.CodPratica == EventoCorrente.CodPratica);
                }
                try
                {
                    FascicoloCorrente.EventiInseriti.Add(EventoCorrente);
                }
                catch (Exception ex)
                {
                    Lancia(ref PopupAvvisoPraticheDoppieLanciato, ex);
                }
            }

            //Fascicoli: DOCUMENTI
            sql = "SELECT * FROM StoricoPwDocumenti WHERE IdInterrogazione = " + ID.ToString() + " ORDER BY CodPratica ";
            dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sql);
            FascicoloCorrente = null;
            foreach (DataRow Riga in dt.Rows)
            {
                Documento DocumentoCorrente = new Documento(Riga);
                if (FascicoloCorrente == null || FascicoloCorrente.CodPratica != DocumentoCorrente.CodPratica)
                {
                    FascicoloCorrente = FascicoliInteressati.FirstOrDefault(Mod => Mod.CodPratica == DocumentoCorrente.CodPratica);
                }
                try
                {
                    FascicoloCorrente.DocumentiInseriti.Add(DocumentoCorrente);
                }
                catch (Exception ex)
                {
                    Lancia(ref PopupAvvisoPraticheDoppieLanciato, ex);
                }
            }

            //Fascicoli: SCADENZE (Ricerca scadenze)
            sql = "SELECT * FROM StoricoPwScadenze WHERE IdInterrogazione = " + ID.ToString() + " ORDER BY CodPratica ";
            dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sql);
            FascicoloCorrente = null;
            foreach(DataRow Riga in dt.Rows)
            {
                ScadenzaPratica ScadenzaCorrente = new ScadenzaPratica(Riga);
                if(FascicoloCorrente == null || FascicoloCorrente.CodPratica != ScadenzaCorrente.CodPratica)
                {
                    FascicoloCorrente = FascicoliInteressati.FirstOrDefault(Mod => Mod.CodPratica == ScadenzaCorrente.CodPratica);
                }
                // A deadline can belong to a case that is absent from
                // StoricoPwFascicoliInteressati. That case is then built from the Pratica table
                // and added to the list, so later deadlines and errors find it.
                if(FascicoloCorrente == null)
                {
                    //Creo l'oggetto della pratica senza le informazioni 
                    FascicoloCorrente = GetFascicoloFromStoricoScadenza(ScadenzaCorrente);
                    if (FascicoloCorrente != null)
                    {
                        FascicoliInteressati.Add(FascicoloCorrente);
                    }
                }

                try
                {
                    FascicoloCorrente.Scadenze.Add(ScadenzaCorrente);
                }
                catch (Exception ex)
                {
                    Lancia(ref PopupAvvisoPraticheDoppieLanciato, ex);
                }
            }

            // Errori is rebuilt here, after the deadline step, so an error whose CodPratica
            // belongs to a case added only through deadlines still gets its DatiFascicolo.
            Errori = new List<Errore>();
            sql = "SELECT * FROM StoricoPwErrori WHERE IdInterrogazione = " + ID.ToString() + " ORDER BY ServizioInteressato, DataOra ASC, CodPratica ";
            dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sql);
            foreach (DataRow Riga in dt.Rows)
            {
                Errori.Add(new Errore(Riga, FascicoliInteressati));
            }

            foreach(ModificheFascicolo Mod in FascicoliInteressati)
            {
                Mod.AggiornaFlagContieneModifiche();
            }
        }

        /// <summary>
        /// Builds a ModificheFascicolo for a case known only from a deadline, using the current
        /// Pratica data. When no Pratica row exists, it falls back to empty strings and the year
        /// 2015 set below.
        /// </summary>
        private ModificheFascicolo GetFascicoloFromStoricoScadenza(ScadenzaPratica Scadenza)
        {
            string NumeroRuolo = "", SubProcedimento = "", RiferimentoInterno = "";
            string Ruolo = "";
            int Anno = 2015;
            string sql = "SELECT NumeroRuolo, SubProcedimento, Rifinterno " +
                         "FROM Pratica " +
                         "LEFT JOIN ForoPratica ON (Pratica.CodPratica = ForoPratica.CodPratica AND ForoPratica.Attivo = 1) " +
                         "WHERE Pratica.CodPratica = " + Scadenza.CodPratica.ToString();
            DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sql);
            if(dt.Rows.Count > 0)
            {
                Ruolo = dt.Rows[0]["NumeroRuolo"].ToString();
                // The combined role string is split into its number and year by the Utilita
                // helpers.
                NumeroRuolo = Utilita.EstraiNumeroRuolo(Ruolo);
                Anno = Utilita.EstraiAnnoRuolo(Ruolo);
                SubProcedimento = dt.Rows[0]["SubProcedimento"].ToString();
                RiferimentoInterno = dt.Rows[0]["RifInterno"].ToString();
            }
            ModificheFascicolo mf = new ModificheFascicolo(Scadenza.IdInterrogazione, Scadenza.CodPratica, NumeroRuolo, Anno, SubProcedimento);
            mf.RiferimentoInterno = RiferimentoInterno;
            return mf;
        }

        /// <summary>
        /// Errori is reset and the Iniziata state is saved before the stopwatch starts, so the time
        /// of this database write is not counted in DurataMillisecondi.
        /// </summary>
        public void SegnaInizio()
        {
            Errori = new List<Errore>();
            DataInizio = DateTime.Now;
            Stato = StatoPolisquery.Iniziata;
            AggiornaSulDatabase();
            Cronometro = new Stopwatch();
            Cronometro.Start();
        }
        
        /// <summary>
        /// Must follow SegnaInizio, which creates both Errori and Cronometro. For example, two
        /// errors logged during the run give ConclusaConErrori, and none give ConclusaConSuccesso.
        /// </summary>
        public void SegnaFine()
        {
            Stato = Errori.Count == 0 ? StatoPolisquery.ConclusaConSuccesso : StatoPolisquery.ConclusaConErrori;
            Cronometro.Stop();
            DurataMillisecondi = Cronometro == null ? 0 : Cronometro.ElapsedMilliseconds;
            AggiornaSulDatabase();
        }

        /// <summary>
        /// Only DataInizio, Stato and DurataMillisecondi are written; every other field of the row
        /// is left unchanged.
        /// </summary>
        public void AggiornaSulDatabase()
        {
            List<OleDbParameter> Parametri = new List<OleDbParameter>();
            // A null DataInizio is stored as a database null through DbUtils.GetDateOrDbNull.
            Parametri.Add(new OleDbParameter("DataInizio", DbUtils.GetDateOrDbNull(DataInizio)));
            Parametri.Add(new OleDbParameter("Stato", (Int16)Stato));
            Parametri.Add(new OleDbParameter("DurataMillisecondi", DurataMillisecondi));
            Parametri.Add(new OleDbParameter("ID", ID));
            DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "UPDATE StoricoPwInterrogazioni SET DataInizio = @DataInizio, Stato = @Stato, DurataMillisecondi = @DurataMillisecondi WHERE ID = @ID", Parametri);
        }

        public bool IsVuota()
        {
            return FascicoliInteressati.Count == 0 && Errori.Count == 0;
        }

        /// <summary>
        /// Each ScadenzaPratica appends its own statement and parameter list to the two parallel
        /// lists, and all of them are then run in one call. The result is whatever
        /// DbUtils.EseguiQueryMultiple returns.
        /// </summary>
        public bool SalvaNelDbStoricoScadenze()
        {
            List<string> ElencoQuery = new List<string>();
            List<List<OleDbParameter>> ElencoParam = new List<List<OleDbParameter>>();
            foreach(ModificheFascicolo Fasc in FascicoliInteressati)
            {
                foreach(ScadenzaPratica Scad in Fasc.Scadenze)
                {
                    Scad.InserisciQuery(ElencoQuery, ElencoParam);
                }
            }

            return DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, ElencoQuery, ElencoParam, false, null, false, false);
        }
    }
}
