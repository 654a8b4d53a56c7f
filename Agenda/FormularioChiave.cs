/*
 * Reads every row of the FormularioChiave table from the agenda database and builds one object per
 * row. Each object keeps the key as written in the template, the same key with its dollar signs
 * removed, a description and a sub-query kind. Rows whose SottoQuery is null map to Nessuna.
 */
using System.Collections.Generic;
using System.Data;

using DbUtils = Utilities.DbUtils;
using VariabiliGlobali = Utilities.VariabiliGlobali;


namespace Agenda
{
    public class FormularioChiave
    {
        public string ChiaveNelFormulario;
        public string ChiaveSenzaDollaro;
        public string Descrizione;
        public SottoQuery SottoQueryDB;

        public enum SottoQuery : short
        {
            Nessuna = 0,
            AttorePrincipale = 1,
            ConvenutoPrincipale = 2,
            ChiamatoInCausa = 3,
            Avvocato_AttorePrincipale=4,
            Avvocato_ConvenutoPrincipale = 5
        }

        /// <summary>
        /// Expects the columns Chiave, SottoQuery and Descrizione. A key " $NOME$ " is trimmed to
        /// "$NOME$" and then becomes "NOME", since every "$" is removed. A numeric value outside
        /// 0–5 is still cast without a check.
        /// </summary>
        public FormularioChiave(DataRow Record) 
        {
            ChiaveNelFormulario = Record["Chiave"].ToString().Trim();
            ChiaveSenzaDollaro = ChiaveNelFormulario.Replace("$", "");
            SottoQueryDB = (SottoQuery)(Record["SottoQuery"] != System.DBNull.Value ? System.Convert.ToInt16(Record["SottoQuery"]) : (short)0);
            Descrizione = Record["Descrizione"].ToString();
        }

        public static List<FormularioChiave> GetChiaviFormularioFromDb()
        {

            // Loads the whole table on each call; the list capacity is set to the row count, so
            // one row gives one entry in row order.
            DataTable Chiavi = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT * FROM FormularioChiave");
            List<FormularioChiave> ChiaviFormularioFromDB= new List<FormularioChiave>(Chiavi.Rows.Count);
            

            foreach (DataRow Chiave in Chiavi.Rows)
            {
                ChiaviFormularioFromDB.Add(new FormularioChiave(Chiave));
            }

            return ChiaviFormularioFromDB;
        }
    }
}
