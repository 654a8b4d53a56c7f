/*
 * Builds EventoPolisweb objects from the rows of a DataTable, one object per row, kept in row
 * order. ParseEventiFromDb walks the rows and hands each to the constructor, which reads columns
 * by name. The table must therefore contain every column the constructor reads.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;

namespace Agenda
{
    public class EventoPolisweb
    {
        public string Tipo;
        public string Descrizione;
        public Nullable<DateTime> Data;
        public Nullable<DateTime> DataRegistrazione;
        public string Attore;
        public string Convenuto;
        public string IdDocumento;
        public string Note;

        public EventoPolisweb(DataRow Record)
        {
            // A DBNull cell becomes an empty string through ToString, so the text fields hold ""
            // rather than null for database nulls.
            Tipo = Record["Tipo"].ToString();
            Descrizione = Record["Descrizione"].ToString();
            // The DBNull check maps a database null to a null date instead of passing DBNull to
            // Convert.ToDateTime, which would throw.
            Data = (Record["Data"] is DBNull) ? (Nullable<DateTime>)null : Convert.ToDateTime(Record["Data"]);
            DataRegistrazione = (Record["DataRegistrazione"] is DBNull) ? (Nullable<DateTime>)null : Convert.ToDateTime(Record["DataRegistrazione"]);
            Attore = Record["AttorePrincipale"].ToString();
            Convenuto = Record["ConvenutoPrincipale"].ToString();
            IdDocumento = Record["IDDocumento"].ToString();
            Note = Record["note"].ToString();
        }

        public static List<EventoPolisweb> ParseEventiFromDb(DataTable TabellaEventi)
        {
            // Capacity is preset to the row count, since exactly one event is added per row.
            List<EventoPolisweb> Eventi = new List<EventoPolisweb>(TabellaEventi.Rows.Count);

            foreach (DataRow Riga in TabellaEventi.Rows)
            {
                Eventi.Add(new EventoPolisweb(Riga));
            }

            return Eventi;
        }
    }
}
