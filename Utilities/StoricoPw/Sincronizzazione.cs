/*
 * Groups the stored queries into synchronisation runs that share one IdSincronizzazione, taking
 * the user and start date from the first query of each run. The three public getters all go
 * through one private query, filtering by user, by run or not at all. Grouping relies on the rows
 * of a run arriving next to each other. EliminaSeVuota removes a run's errors and queries when it
 * is forced to, or when the run produced no changes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Windows.Forms;

namespace Utilities.StoricoPw
{
    public class Sincronizzazione
    {
        public long CodUtente { get; set; }
        public string CognomeNomeUtente { get; set; }
        public DateTime? DataInizio { get; set; }
        public long IdSincronizzazione { get; set; }
        public List<Interrogazione> Interrogazioni;

        /// <summary>
        /// Header fields are copied from the first query only; later queries of the run are simply
        /// appended.
        /// </summary>
        public Sincronizzazione(Interrogazione PrimaInterrogazione)
        {
            CodUtente = PrimaInterrogazione.CodUtente;
            CognomeNomeUtente = PrimaInterrogazione.CognomeNomeUtente;
            DataInizio = PrimaInterrogazione.DataInizio;
            IdSincronizzazione = PrimaInterrogazione.IdSincronizzazione;
            Interrogazioni = new List<Interrogazione>();
            Interrogazioni.Add(PrimaInterrogazione);
        }

        public static List<Sincronizzazione> GetSincronizzazioni(int FiltroCodUtente)
        {
            return GetSincronizzazioni(-1, FiltroCodUtente);
        }

        public static Sincronizzazione GetSincronizzazione(long IdSincronizzazione)
        {
            // Indexing [0] throws when no query has this IdSincronizzazione.
            return GetSincronizzazioni(IdSincronizzazione, -1)[0];
        }

        public static List<Sincronizzazione> GetSincronizzazioni()
        {
            return GetSincronizzazioni(-1, -1);
        }

        /// <summary>
        /// A value of zero or less disables a filter, and passing both filters above zero is
        /// rejected. If both were set, only the user filter would reach the WHERE clause.
        /// </summary>
        private static List<Sincronizzazione> GetSincronizzazioni(long IdSincronizzazione = -1, int FiltroCodUtente = -1)
        {
            if(IdSincronizzazione > 0 && FiltroCodUtente > 0)
            {
                throw new Exception("ERRORE per programmatori in GetSincronizzazioni");
            }
            List<Sincronizzazione> Ris = new List<Sincronizzazione>();
            string sql = "SELECT StoricoPwInterrogazioni.*, AnagraficaUtente.Nome, AnagraficaUtente.Cognome " +
                         "FROM StoricoPwInterrogazioni LEFT JOIN AnagraficaUtente ON (StoricoPwInterrogazioni.CodUtente = AnagraficaUtente.CodUtente) " +
                         " ";
            if(FiltroCodUtente > 0)
            {
                sql += " WHERE StoricoPwInterrogazioni.CodUtente = " + FiltroCodUtente.ToString();
            }
            else if(IdSincronizzazione > 0)
            {
                sql += " WHERE IdSincronizzazione = " + IdSincronizzazione.ToString();
            }
            // Ordering by IdSincronizzazione keeps each run's rows adjacent, which the grouping
            // loop needs. Within a run, queries with and without a DataInizio are kept apart, and
            // the rest are ordered by DataInizio and then ID.
            sql += " ORDER BY IdSincronizzazione DESC, NOT(DataInizio IS NULL), DataInizio ASC, ID ASC";
            DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, sql);
            foreach (DataRow Riga in dt.Rows)
            {
                Interrogazione Inter = new Interrogazione(Riga);
                // Only the last group is checked, which is correct only because of the ordering
                // above.
                if (Ris.Count > 0 && Ris[Ris.Count-1].IdSincronizzazione == Inter.IdSincronizzazione)
                {
                    Ris[Ris.Count-1].Interrogazioni.Add(Inter);
                }
                else
                {
                    Ris.Add(new Sincronizzazione(Inter));
                }
            }
            // The final ascending sort means the descending order in the SQL serves only to group
            // the rows.
            return Ris.OrderBy(x => x.IdSincronizzazione).ToList();
        }

        /// <summary>
        /// Returns true only when the delete statements were run and the helper reported success.
        /// It returns false when nothing was deleted or an exception occurred. A run counts as
        /// empty when it has no queries, when no query has loaded FascicoliInteressati, or when
        /// every loaded list is empty.
        /// </summary>
        public bool EliminaSeVuota(bool ForzaEliminazione = false)
        {
            try
            {
                bool EliminaSincronizzazione = ForzaEliminazione || Interrogazioni.Count == 0;
                if(!EliminaSincronizzazione)
                {
                    EliminaSincronizzazione = Interrogazioni.All(Int => Int.FascicoliInteressati == null) ||
                                              Interrogazioni.All(Int => Int.FascicoliInteressati.Count == 0);
                }
                if (EliminaSincronizzazione)
                {
                    List<string> Query = new List<string>();
                    // Errors are deleted first, because their subquery needs the
                    // StoricoPwInterrogazioni rows still to exist.
                    Query.Add("DELETE FROM StoricoPwErrori WHERE IdInterrogazione IN (SELECT ID FROM StoricoPwInterrogazioni WHERE IdSincronizzazione = " + IdSincronizzazione.ToString() + ")");
                    Query.Add("DELETE FROM StoricoPwInterrogazioni WHERE IdSincronizzazione = " + IdSincronizzazione.ToString());
                    return DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, Query, null, false, null, false, false);
                }
            }
            catch (Exception ex)
            {
                // The exception is logged and shown to the user instead of being rethrown, so the
                // caller only sees false.
                GestioneErrori.WriteLogError(VarUtilities.LogType.Database_Generico, ex);
                MessageBox.Show("Errore durante l'eliminazione di una sincronizzazione senza modifiche. Dettaglio errore:\n\n" + ex.Message, "Errore database", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            return false;
        }
    }
}
