/*
 * Holds an invoice's ID, number, date and type, and builds a short text of invoice numbers grouped
 * by year. GetNumeriAnniFatture keeps only invoices of one type and passes them to
 * FormattaNumeriAnniFatture for the text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;

namespace Agenda
{
    public class IdentificativoFattura
    {
        public long ID;
        public string Numero;
        public DateTime Data;
        public Fattura.Tipologia Tipo;

        public IdentificativoFattura(long ID, string Numero, DateTime Data, Fattura.Tipologia Tipo)
        {
            this.ID = ID;
            this.Numero = Numero;
            this.Data = Data;
            this.Tipo = Tipo;
        }

        public static string FormattaNumeriAnniFatture(List<IdentificativoFattura> IdentificativiFatture)
        {
            // An empty list gives an empty string. This includes the case where the type filter in
            // GetNumeriAnniFatture matches nothing.
            if(IdentificativiFatture.Count == 0)
                return "";

            List<string> Stringhe = new List<string>();

            // Years appear in the order they first occur in the input, and numbers within a year
            // keep their input order. For example, numbers 3 and 5 dated 2023 plus 1 dated 2024
            // give "3,5/2023 - 1/2024".
            foreach (var x in IdentificativiFatture.GroupBy(fatt => fatt.Data.Year).Select(grp => grp.ToList()).ToList())
            {
                List<string> Numeri = x.Select(Fatt => Fatt.Numero).ToList();
                // First() cannot fail here, because GroupBy never produces an empty group.
                Stringhe.Add(String.Join(",", Numeri) + "/" + x.First().Data.Year.ToString());
            }

            return String.Join(" - ", Stringhe);
        }


        public static string GetNumeriAnniFatture(List<IdentificativoFattura> Documenti, Fattura.Tipologia FiltroTipologia)
        {
            return FormattaNumeriAnniFatture(Documenti.Where(fatt => fatt.Tipo == FiltroTipologia).ToList());
        }
    }
}
