/*
 * Loads every practice state from the StatoPratica table into the shared list
 * VarUtilities.StatiPratica, sorted by description, and looks states up by code there.
 * InizializzaListaStatiPratica must run before GetStatoByCod. Each call replaces the list.
 */
using System;
using System.Data;
using System.Linq;


using Utilities;


namespace Utilities {
public class StatoPratica {
    public const String FieldComboValue = "CodStatoPratica";
    public const String FieldComboDisplay = "Descrizione";
    public Int16 CodStatoPratica { get; set; }
    public String Descrizione { get; set; }
    public Boolean Rinvio { get; set; }

    private StatoPratica(DataRow RigaDb) {
        CodStatoPratica = Convert.ToInt16(RigaDb[FieldComboValue]);
        // The description comes from the StatoPratica column, not from FieldComboDisplay.
        Descrizione = RigaDb["StatoPratica"].ToString();
        Rinvio = Convert.ToBoolean(RigaDb["Rinvio"]);
    }

    public static void InizializzaListaStatiPratica() {
        VarUtilities.StatiPratica = new System.Collections.Generic.List<StatoPratica>();

        DataTable d = DbUtils.RiempiDataTable(
            VariabiliGlobali.strPathDatabaseAgenda,
            "SELECT * FROM StatoPratica ORDER BY StatoPratica ASC", null, false);
        foreach (DataRow riga in d.Rows) {
            VarUtilities.StatiPratica.Add(new StatoPratica(riga));
        }
    }

    public static StatoPratica GetStatoByCod(Int16 CodStatoPratica) {
        // First throws when no state has the given code.
        return VarUtilities.StatiPratica.First(St => St.CodStatoPratica == CodStatoPratica);
    }
}
}
