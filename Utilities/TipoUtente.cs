/*
 * Loads user types from the TipoUtente table into the shared list VarUtilities.TipologieUtente,
 * ordered by Descrizione, and looks them up by code. InizializzaListaTipologieUtente must run
 * before GetByCod. Each call replaces the list with a fresh one.
 */
namespace Utilities {
    using System;
    using System.Data;
    using System.Linq;



    public class TipoUtente {
        public const String FieldComboValue = "CodTipoUtente";
        public const String FieldComboDisplay = "Descrizione";

        public Int16 CodTipoUtente { get; set; }
        public String Descrizione { get; set; }
        public Boolean PosizioneParte { get; set; }
        public Int16 CodTipoUtenteLink { get; set; }


        /// <summary>
        /// Each column is converted and passed to the public constructor. A DBNull in
        /// CodTipoUtente, PosizioneParte or CodTipoUtenteLink makes the Convert call throw.
        /// </summary>
        private TipoUtente(DataRow RigaDb)
            : this(Convert.ToInt16(RigaDb["CodTipoUtente"]), RigaDb["Descrizione"].ToString(), Convert.ToBoolean(RigaDb["PosizioneParte"]), Convert.ToInt16(RigaDb["CodTipoUtenteLink"])) {
        }

        public TipoUtente(Int16 CodTipoUtente, String Descrizione, Boolean PosizioneParte, Int16 CodTipoUtenteLink) {
            this.CodTipoUtente = CodTipoUtente;
            this.Descrizione = Descrizione;
            this.PosizioneParte = PosizioneParte;
            this.CodTipoUtenteLink = CodTipoUtenteLink;
        }

        public static void InizializzaListaTipologieUtente() {
            VarUtilities.TipologieUtente = new System.Collections.Generic.List<TipoUtente>();

            DataTable d = DbUtils.RiempiDataTable(
                VariabiliGlobali.strPathDatabaseAgenda,
                "SELECT * FROM TipoUtente ORDER BY Descrizione ASC", null, false);
            foreach (DataRow riga in d.Rows) {
                VarUtilities.TipologieUtente.Add(new TipoUtente(riga));
            }
        }

        public static TipoUtente GetByCod(Int16 CodTipoUtente) {
            // Single throws both when no type has the code and when more than one does.
            return VarUtilities.TipologieUtente.Single(St => St.CodTipoUtente == CodTipoUtente);
        }
    }
}
