/*
 * Loads every row of the Istat municipality table, joined to its province name and abbreviation,
 * into the shared list VarUtilities.ComuniIstat, and stores the shortest and longest code length
 * it saw. GetComune looks up a municipality by exact code and uses those stored lengths to reject
 * impossible codes before it scans the list. CaricaComuniIstat has to run first: while the shared
 * list is null or empty, GetComune returns null.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Utilities
{

    public class ComuneIstat
    {

        public long ID;
        public string Nome;
        public string CodiceIstat;
        public string ProvinciaNome;
        public string ProvinciaSigla;
        public int ProvinciaCodice;
        public int RegioneCodice;

        /// <summary>
        /// Reads one joined row. A DBNull in ID, CodProvincia or CodRegione makes Convert.ToInt32
        /// throw InvalidCastException.
        /// </summary>
        public ComuneIstat(DataRow Riga)
        {
            ID = Convert.ToInt32(Riga["ID"]);
            Nome = Riga["NomeComune"].ToString();
            CodiceIstat = Riga["CodiceIstat"].ToString();
            // Provincia and Sigla come from a LEFT JOIN, so they can be DBNull. DBNull.ToString()
            // gives an empty string, not an exception.
            ProvinciaNome = Riga["Provincia"].ToString();
            ProvinciaSigla = Riga["Sigla"].ToString();
            ProvinciaCodice = Convert.ToInt32(Riga["CodProvincia"]);
            RegioneCodice = Convert.ToInt32(Riga["CodRegione"]);
        }

        public static void CaricaComuniIstat()
        {
            // carico tutti i comuni validi dal codice istat dal database
            VarUtilities.ComuniIstat = new List<ComuneIstat>();

            // The bounds start at sentinels, and the loop narrows them. For example, codes "1001"
            // and "001001" leave the minimum at 4 and the maximum at 6.
            int LunghezzaMinimaCodiceIstat = 99;
            int LunghezzaMaxCodiceIstat = 0;

            string strQuery = "SELECT CodiciIstat.*, Province.Provincia, Province.Sigla " +
               "FROM CodiciIstat LEFT JOIN Province ON (CodiciIstat.CodProvincia = Province.CodProvincia)";
            var dtComuni = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseComuni, strQuery, null, false);
            foreach (DataRow dr in dtComuni.Rows)
            {
                ComuneIstat comune = new ComuneIstat(dr);
                VarUtilities.ComuniIstat.Add(comune);

                if (comune.CodiceIstat.Length < LunghezzaMinimaCodiceIstat)
                    LunghezzaMinimaCodiceIstat = comune.CodiceIstat.Length;

                if (comune.CodiceIstat.Length > LunghezzaMaxCodiceIstat)
                    LunghezzaMaxCodiceIstat = comune.CodiceIstat.Length;
            }

            // An empty table leaves both sentinels untouched, so this throws. The shared list has
            // already been replaced by an empty one at that point.
            if (LunghezzaMinimaCodiceIstat == 99 || LunghezzaMaxCodiceIstat == 0)
                throw new Exception("Errore durante il caricamento dei comuni istat validi");

            VarUtilities.LunghezzaMinimaCodiceIstat = LunghezzaMinimaCodiceIstat;
            VarUtilities.LunghezzaMaxCodiceIstat = LunghezzaMaxCodiceIstat;
        }

        public static ComuneIstat GetComune(string CodiceIstat)
        {
            if (string.IsNullOrEmpty(CodiceIstat) || VarUtilities.ComuniIstat == null || VarUtilities.ComuniIstat.Count < 1)
                return null;

            // A code whose length is outside the loaded range cannot match, so the linear scan is
            // skipped.
            if (CodiceIstat.Length < VarUtilities.LunghezzaMinimaCodiceIstat || CodiceIstat.Length > VarUtilities.LunghezzaMaxCodiceIstat)
                return null;

            foreach (ComuneIstat comune in VarUtilities.ComuniIstat)
            {
                // The comparison is exact and case-sensitive. If codes are duplicated, the first
                // loaded row wins.
                if (comune.CodiceIstat == CodiceIstat)
                    return comune;
            }

            return null;
        }

    }

}
