/*
 * Loads every row of the Distretti table in the tribunal database into a shared static list of
 * code and name pairs; the list stays empty until InizializzaListaDistrettiGiudiziari runs.
 */
using System.Collections.Generic;
using System.Data;

namespace Utilities.Codifica
{
    public class DistrettoGiudiziario
    {
        public static readonly List<DistrettoGiudiziario> DistrettiGiudiziari = new List<DistrettoGiudiziario>(35);
        public string Sigla;
        public string Nome;

        public DistrettoGiudiziario(string Sigla, string Nome)
        {
            this.Sigla = Sigla;
            this.Nome = Nome;
        }

        public static void InizializzaListaDistrettiGiudiziari()
        {
            // Appends to the existing list without clearing it, so a second call adds each
            // district again.
            DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseTribunali, "SELECT * FROM Distretti", null, false);
            foreach (DataRow dr in dt.Rows)
            {
                DistrettiGiudiziari.Add(new DistrettoGiudiziario(dr["Codice"].ToString(), dr["Nome"].ToString()));
            }
        }
    }
}
