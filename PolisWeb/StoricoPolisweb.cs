/*
 * Records the history of synchronisations with the remote service in the agenda database. It
 * computes a new synchronisation id, inserts one interrogation row per query, and builds history
 * objects for cases, courts, parties and deadlines. Most factory methods read the id of the
 * current interrogation from formPolisWeb.InterrogazioneCorrente.StoricoInterrogazione, so
 * InsertSincronizzazioneNelDb must already have linked that history object. Only the DataRow
 * overload of CreaStoricoParte falls back to 0 when AggiornaTuttoRunning is false. Database writes
 * go through the shared formPolisWeb.DBManager command, whose text and parameters each method
 * overwrites before running it.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Utilities;
using Utilities.StoricoPw;
using PolisWeb.Interrogazioni;
using System.Windows.Forms;
using static Utilities.StoricoPw.PartePratica;
using System.Data;
using System.Data.OleDb;

namespace PolisWeb
{
    public static class StoricoPolisweb
    {
        /// <summary>
        /// Returns one more than the highest IdSincronizzazione in StoricoPwInterrogazioni, or 1
        /// when the table is empty; e.g. a top value of 41 gives 42. Nothing is written here, so
        /// the value is only a candidate until rows are inserted with it.
        /// </summary>
        public static long GetPrimoIdSincronizzazioneLibero()
        {
            long Id = 1;
            string query = "SELECT TOP 1 IdSincronizzazione FROM StoricoPwInterrogazioni ORDER BY IdSincronizzazione DESC";

            DataTable Table = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, query, null, false);

            if (Table.Rows.Count > 0)
            {
                Id = Convert.ToInt32(Table.Rows[0]["IdSincronizzazione"]) + 1;
            }

            return Id;
        }

        /// <summary>
        /// Inserts one StoricoPwInterrogazioni row per query, all sharing IdSincronizzazione, with
        /// no start date, zero duration and state NonIniziata. It then reloads the synchronisation
        /// and gives each query the interrogation whose ID matches its insert. On any exception it
        /// shows an error box, logs the error and returns null, so callers must check the result.
        /// </summary>
        public static Sincronizzazione InsertSincronizzazioneNelDb(long IdSincronizzazione, List<Polisquery> PolisQueries)
        {
            try
            {
                //Chiave: Polisquery - Valore: ID inserito
                Dictionary<Polisquery, int> Dizionario = new Dictionary<Polisquery, int>();

                //Inserisco gli oggetti Interrogazione per ogni settore migrato.
                foreach (Polisquery p in PolisQueries)
                {
                    formPolisWeb.DBManager.Command.CommandText = "INSERT INTO StoricoPwInterrogazioni " +
                        "(IdSincronizzazione, CodUtente, CodUtenteLoggato, DataInizio, DurataMillisecondi, Stato, " +
                        "Settore,  Ente, Registro, Ruolo) " +
                        "VALUES (@IdSincronizzazione, @CodUtente, @CodUtenteLoggato, @DataInizio, @DurataMillisecondi, @Stato, " +
                        "@Settore, @Ente, @Registro, @Ruolo)";

                    // The command object is shared, so parameters left by a previous iteration or
                    // caller must be removed first.
                    formPolisWeb.DBManager.Command.Parameters.Clear();
                    // Parameters are added in the same order as the placeholders, which matters
                    // for providers such as OLE DB that bind by position rather than by name.
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("IdSincronizzazione", IdSincronizzazione);
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("CodUtente", formPolisWeb.SettingsUtente.CodUtenteImpersonato);
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("CodUtenteLoggato", formPolisWeb.CodUtenteLoggato);
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("DataInizio", System.DBNull.Value);
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("DurataMillisecondi", Convert.ToInt64(0));
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("Stato", Interrogazione.StatoPolisquery.NonIniziata);
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("Settore", p.settore.Jpw);
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("Ente", p.ufficio.Certificato);
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("Registro", p.registro.CodiceImport);
                    formPolisWeb.DBManager.Command.Parameters.AddWithValue("Ruolo", p.ruolo);

                    // The returned int is the id of the inserted row, used below to find the
                    // matching interrogation in the reloaded synchronisation.
                    int IdInserito = formPolisWeb.DBManager.EseguiQueryReturnId(true);

                    Dizionario.Add(p, IdInserito);
                }

                // The reload happens after all inserts, so Sincro.Interrogazioni holds the rows
                // just written.
                Sincronizzazione Sincro = Sincronizzazione.GetSincronizzazione(IdSincronizzazione);

                //Assegno ad ogni polisquery che sto migrando il suo Storico Interrogazione corretto
                foreach (Polisquery Interrog in PolisQueries)
                {
                    // First throws when no interrogation has that ID, which sends control to the
                    // catch and makes the method return null.
                    Interrog.StoricoInterrogazione = Sincro.Interrogazioni.First(QueryPw => QueryPw.ID == Dizionario[Interrog]);
                }

                return Sincro;
            }
            catch (Exception Ex)
            {
                MessageBox.Show("Errore durante l'inserimento di una sincronizzazione nel database", "Errore imprevisto", MessageBoxButtons.OK, MessageBoxIcon.Error);
                GestioneErrori.WriteLogError(Utilities.VarUtilities.LogType.Polisweb_Database, Ex);
            }

            return null;
        }

        /// <summary>
        /// Copies the case fields into a history object tagged with the current interrogation's ID;
        /// Tipologia is narrowed to short for the constructor.
        /// </summary>
        public static Utilities.StoricoPw.Pratica CreaStoricoPratica(VarPolisWeb.PraticaDb Fascicolo, bool PostSincronizzazione, Commons.Operazione OperazioneEffettuata)
        {
            return new Utilities.StoricoPw.Pratica(formPolisWeb.InterrogazioneCorrente.StoricoInterrogazione.ID,
                PostSincronizzazione, OperazioneEffettuata,
                Fascicolo.CodPratica, Fascicolo.RiferimentoInterno, Fascicolo.DataInizio, Fascicolo.DataUltimaUdienzaPW,
                Fascicolo.StatoPolisweb, Fascicolo.CodTitolare, Fascicolo.CodStatoPratica, Fascicolo.Oggetto,
                Fascicolo.NumeroSentenza, Fascicolo.DepositoSentenza, Fascicolo.TipoSentenza, Fascicolo.ProvvedimentoSentenza, Fascicolo.EsitoSentenza, Fascicolo.ImportoSentenza,
                Fascicolo.Registro, (short)Fascicolo.Tipologia, Fascicolo.CodSettore, Fascicolo.CodAutorita, Fascicolo.CodProcedimento, Fascicolo.Valore, Fascicolo.ContributoUnificato);
        }

        public static ForoPratica CreaStoricoForo(VarPolisWeb.ForoPraticaDb DatiForo, bool PostSincronizzazione, Commons.Operazione OperazioneEffettuata)
        {
            // Same pattern for the court data, keyed by the case code and the court record's own
            // ID.
            return new ForoPratica(formPolisWeb.InterrogazioneCorrente.StoricoInterrogazione.ID, PostSincronizzazione, OperazioneEffettuata, DatiForo.CodPratica, DatiForo.ID, DatiForo.NomeForo, DatiForo.Giudice, DatiForo.Sezione, DatiForo.NumeroAnnoRuolo, DatiForo.SubProcedimento, DatiForo.DescRuolo, DatiForo.DescMateria, DatiForo.DescOggetto, DatiForo.Grado, DatiForo.Rito, DatiForo.CodForo);
        }

        /// <summary>
        /// Builds a party record from explicit values, always with operation InsertAndAbbinamento;
        /// the optional strings default to empty, and the user type is stored only as its
        /// CodTipoUtente.
        /// </summary>
        public static ModificheParte CreaStoricoParte(long CodUtente, long CodPratica, bool PostSincronizzazione,
            string Cognome, string Nome, DateTime DataImportPW,
            bool FlagEnte, bool FlagSocietà, TipoUtente TipologiaUtente, NaturaGiuridica NaturaGiur, DateTime? DataNascita,
            string RuoloSocietario = "", string Insinuato = "", string LuogoNascita = "", string CodiceFiscale = "", string PartitaIva = "",
            string Indirizzo = "", string Citta = "", string Provincia = "", string Cap = "",
            string IndirizzoUfficio = "", string CittaUfficio = "", string ProvinciaUfficio = "", string CapUfficio = "")
        {
            return new ModificheParte(formPolisWeb.InterrogazioneCorrente.StoricoInterrogazione.ID, PostSincronizzazione, Commons.OperazioneParti.InsertAndAbbinamento, CodPratica, CodUtente, Nome, Cognome, CodiceFiscale, PartitaIva,
                FlagEnte, FlagSocietà, TipologiaUtente.CodTipoUtente, NaturaGiur, DataNascita,
                RuoloSocietario, Insinuato,
                Indirizzo, Citta, Provincia, Cap,
                LuogoNascita,
                IndirizzoUfficio, CittaUfficio, ProvinciaUfficio, CapUfficio);
        }

        /// <summary>
        /// Loads the party from AnagraficaUtente and delegates to the DataRow overload. It returns
        /// null when no row matches or the query fails. Errors go to ErrorManager when it is
        /// active, otherwise to a warning box, and are logged in both cases.
        /// </summary>
        public static ModificheParte CreaStoricoParte(long CodUtente, long CodPratica, bool PostSincronizzazione)
        {
            ModificheParte Storico = null;

            try
            {
                //Riempio la classe di storico con le informazioni di anagrafica utente
                formPolisWeb.DBManager.Command.CommandText = "SELECT CodUtente, Nome, Cognome, CodiceFiscale, Piva, FlagEnte, FlagSocieta, CodTipoUtente, NaturaGiuridica, DataNascita, RuoloSocietario, Insinuato, Indirizzo, Citta, Provincia, Cap, LuogoNascita, Indirizzo_Ufficio, Citta_Ufficio, Provincia_Ufficio, Cap_Ufficio " +
                    "FROM AnagraficaUtente WHERE CodUtente = " + CodUtente;

                // Clears any parameters left on the shared command by earlier calls before the
                // query runs.
                formPolisWeb.DBManager.Command.Parameters.Clear();

                DataTable Dati = formPolisWeb.DBManager.RiempiDataTable(true);

                if (Dati.Rows.Count > 0)
                {
                    // Only the first matching row is used, and the operation is fixed to
                    // InsertAndAbbinamento.
                    Storico = CreaStoricoParte(Dati.Rows[0], CodPratica, PostSincronizzazione, Commons.OperazioneParti.InsertAndAbbinamento);
                }
            }
            catch (Exception Ex)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore durante la creazione dello storico di una singola parte.", Ex);
                }
                else
                {
                    MessageBox.Show("Errore durante la creazione dello storico di una singola parte.\n\nDettaglio errore: " + Ex.Message, "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                }
                GestioneErrori.WriteLogError(VarUtilities.LogType.Polisweb_Database, Ex);
            }

            return Storico;
        }

        public static ModificheParte CreaStoricoParte(DataRow RigaDb, long CodPratica, bool PostSincronizzazione, Commons.OperazioneParti OperazioneEffettuata)
        {
            // When AggiornaTuttoRunning is false, the current interrogation is not read at all and
            // 0 is stored as its id.
            long IdInterrogazione = formPolisWeb.AggiornaTuttoRunning ? formPolisWeb.InterrogazioneCorrente.StoricoInterrogazione.ID : 0;

            // Text columns go through ToString, so a DBNull value becomes an empty string.
            // DataNascita alone stays nullable through GetDateOrNull, and NaturaGiuridica is
            // looked up by its stored sigla.
            return new ModificheParte(IdInterrogazione, PostSincronizzazione, OperazioneEffettuata,
                CodPratica,
                Convert.ToInt64(RigaDb["CodUtente"]), RigaDb["Nome"].ToString(), RigaDb["Cognome"].ToString(), RigaDb["CodiceFiscale"].ToString(), RigaDb["Piva"].ToString(),
                    Convert.ToBoolean(RigaDb["FlagEnte"]), Convert.ToBoolean(RigaDb["FlagSocieta"]), Convert.ToInt16(RigaDb["CodTipoUtente"]), NaturaGiuridica.GetBySigla(RigaDb["NaturaGiuridica"].ToString()), DbUtils.GetDateOrNull(RigaDb["DataNascita"]),
                    RigaDb["RuoloSocietario"].ToString(), RigaDb["Insinuato"].ToString(), RigaDb["Indirizzo"].ToString(), RigaDb["Citta"].ToString(), RigaDb["Provincia"].ToString(), RigaDb["Cap"].ToString(),
                    RigaDb["LuogoNascita"].ToString(), RigaDb["Indirizzo_Ufficio"].ToString(), RigaDb["Citta_Ufficio"].ToString(), RigaDb["Provincia_Ufficio"].ToString(), RigaDb["Cap_Ufficio"].ToString());
        }

        /// <summary>
        /// Combines the stored deadline with values the caller supplies (owner, alarm, priority,
        /// state, notes), and resolves the deadline type from CodTipo.
        /// </summary>
        public static ScadenzaPratica CreaStoricoScadenza(VarPolisWeb.ScadenzaDB DatiScadenza, long CodTitolare, bool Allarme, Int16 GiorniPrimaAllarme, VarUtilities.PrioritàScadenza Priorità, VarUtilities.StatoScadenza Stato, bool AnnullataDalPw, string NoteScadenza, bool PostSincronizzazione, Commons.OperazioneScadenza OperazioneEffettuata)
        {
            return new ScadenzaPratica(formPolisWeb.InterrogazioneCorrente.StoricoInterrogazione.ID, PostSincronizzazione, OperazioneEffettuata,
                DatiScadenza.CodPratica, CodTitolare, DatiScadenza.IdScadenza,
                Allarme, GiorniPrimaAllarme, DatiScadenza.Descrizione, DatiScadenza.DataOra,
                Priorità, TipoScadenza.GetByCodTipoScadenza(DatiScadenza.CodTipo),
                Stato, DatiScadenza.UfficioCompetente, DatiScadenza.DataOraInsertDbPW, DatiScadenza.Giudice,
                AnnullataDalPw, NoteScadenza);
        }
    }
}
