/*
 * Models a procedural position (code, description, user-created flag, CodPolisweb).
 * InizializzaListaPosizioniProcessuali loads every row of the PosizioneProcessuale table into the
 * shared list VarUtilities.PosizioniProcessuali and replaces any list built earlier.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Utilities
{
    public class PosizioneProcessuale
    {
        /// <summary>
        /// These are the names of the table's code and description columns.
        /// </summary>
        public const string FieldComboValue = "CodPosizProcessuale";
        public const string FieldComboDisplay = "Descrizione";

        /// <summary>
        /// Fixed position codes that are compared against CodPosizioneProcessuale.
        /// </summary>
        public const short COD_ATTORE_PRINCIPALE = 1;

        public const short COD_CHIAMATO_IN_CAUSA = 5;

        public const short COD_CONVENUTO_PRINCIPALE = 4;

        public const short COD_DEBITORE = 11;

        public short CodPosizioneProcessuale { get; set; }
        public string Descrizione { get; set; }
        public bool CreatoDaUtente { get; set; }
        public string CodPolisweb { get; set; }

        /// <summary>
        /// CreatoDaUtente is the negation of the Default column, so a row flagged Default counts as
        /// not user-created. Convert.ToInt16 throws if the stored code does not fit in a short.
        /// </summary>
        private PosizioneProcessuale(DataRow RigaDb)
            : this(Convert.ToInt16(RigaDb["CodPosizProcessuale"]), RigaDb["Descrizione"].ToString(),
            !Convert.ToBoolean(RigaDb["Default"]), RigaDb["CodPolisweb"].ToString())
        {
        }

        public PosizioneProcessuale(short CodPosizioneProcessuale, string Descrizione, bool CreatoDaUtente, string CodPolisweb)
        {
            this.CodPosizioneProcessuale = CodPosizioneProcessuale;
            this.Descrizione = Descrizione;
            this.CreatoDaUtente = CreatoDaUtente;
            this.CodPolisweb = CodPolisweb;
        }

        public static void InizializzaListaPosizioniProcessuali()
        {
            VarUtilities.PosizioniProcessuali = new List<PosizioneProcessuale>();
            // The query has no ORDER BY, so the list keeps whatever order the database returns the
            // rows in.
            DataTable Tbl = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT * FROM PosizioneProcessuale");
            foreach (DataRow Riga in Tbl.Rows)
            {
                VarUtilities.PosizioniProcessuali.Add(new PosizioneProcessuale(Riga));
            }
        }
    }
}
