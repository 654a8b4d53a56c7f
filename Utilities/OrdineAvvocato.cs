/*
 * Keeps the bar-association entries (ID and description) in the shared list
 * VarUtilities.OrdiniAvvocati. CaricaListaOrdiniAvvocati rebuilds that list from the agenda
 * database, and getDescrizioneByID searches it, so loading has to happen before any lookup.
 */
using System;
using System.Collections.Generic;
using System.Data;

namespace Utilities
{
    public class OrdineAvvocato
    {
        /// <summary>
        /// Placeholder entry with ID 0, shown as "[Non specificato]".
        /// </summary>
        public static OrdineAvvocato OrdineVuoto = new OrdineAvvocato(0, "[Non specificato]");
        public long ID { get; private set; }
        public string Descrizione { get; private set; }

        public OrdineAvvocato(long ID, string Descrizione)
        {
            this.ID = ID;
            this.Descrizione = Descrizione;
        }

        public OrdineAvvocato(DataRow Riga)
        {
            this.ID = Convert.ToInt32(Riga["ID"]);
            this.Descrizione = Riga["Descrizione"].ToString();
        }

        public static void CaricaListaOrdiniAvvocati()
        {
            VarUtilities.OrdiniAvvocati = new List<OrdineAvvocato>();
            // The placeholder goes in first, so it stays ahead of the database rows, which arrive
            // sorted by Descrizione.
            VarUtilities.OrdiniAvvocati.Add(OrdineVuoto);
            const string query = "SELECT ID, Descrizione FROM OrdiniAvvocati ORDER BY Descrizione ASC";
            DataTable Tbl = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, query);
            foreach (DataRow Riga in Tbl.Rows)
            {
                OrdineAvvocato o = new OrdineAvvocato(Riga);
                VarUtilities.OrdiniAvvocati.Add(o);
            }
        }

        /// <summary>
        /// A linear scan with no early exit, so if several entries share an ID the last one wins,
        /// and an unknown ID returns "".
        /// </summary>
        public static string getDescrizioneByID(long ID)
        {
            string descrizione = "";
            foreach (OrdineAvvocato o in VarUtilities.OrdiniAvvocati)
                if (o.ID == ID)
                    descrizione = o.Descrizione;
            return descrizione;
        }

    }
}
