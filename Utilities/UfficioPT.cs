/*
 * Keeps a fixed set of offices, each with a Nome and a Pec address, in the shared static list
 * ElencoUffici. InizializzaListaUfficiPT must run before ElencoUffici is read, because the field
 * stays null until then, and each call replaces the whole list. Entries are trimmed when built and
 * then sorted by name. In debug mode a test entry is then placed first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using System.Data;
using System.Data.OleDb;
using System.Windows.Forms;
using System.Data.Odbc;

namespace Utilities
{
    public class UfficioPT
    {
        #region STATIC
        /// <summary>
        /// Null until InizializzaListaUfficiPT assigns it. After that it is ordered by Nome, except
        /// that in debug mode index 0 holds the test entry instead.
        /// </summary>
        public static List<UfficioPT> ElencoUffici;
        #endregion


        #region FORMUS
        #region DATI
        public string Nome { get; set; }

        public string Pec { get; set; }
        #endregion


        #region COSTRUTTORE
        public UfficioPT(string Nome, string Pec)
        {
            // Trim strips the space padding from the literal names, so sorting and display use the
            // bare text. A null Nome or Pec throws here, because Trim is called on it directly.
            this.Nome = Nome.Trim();
            this.Pec = Pec.Trim();
        }
        #endregion
        #endregion
        #region METODI

        #region PUBLIC
        public static void InizializzaListaUfficiPT()
        {
            // OrderBy runs only after every constructor has trimmed its name, so the order is by
            // trimmed Nome using the default string comparison. ToList then builds a new list that
            // replaces any list assigned by an earlier call.
            ElencoUffici = new List<UfficioPT>
              {
                  new UfficioPT("Consiglio di Stato Roma                ", "cds_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("CGARS Palermo                          ", "cgars_pat_deposito@pec.ga-cert.it"),
                  
                  new UfficioPT("TAR Abruzzo L'Aquila                   ", "aq_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Abruzzo Pescara                    ", "pe_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Basilicata Potenza                 ", "pz_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Calabria Catanzaro                 ", "cz_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Calabria Reggio Calabria           ", "rc_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Campania Napoli                    ", "na_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Campania Salerno                   ", "sa_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Emilia-Romagna Bologna             ", "bo_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Emilia-Romagna Parma               ", "pr_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Friuli- Venezia Giulia Trieste     ", "ts_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Lazio Latina                       ", "lt_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Lazio Roma                         ", "rm_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Liguria Genova                     ", "ge_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Lombardia Brescia                  ", "bs_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Lombardia Milano                   ", "mi_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Marche Ancona                      ", "an_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Molise Campobasso                  ", "cb_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Piemonte Torino                    ", "to_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Puglia Bari                        ", "ba_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Puglia Lecce                       ", "le_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Sardegna Cagliari                  ", "ca_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Sicilia Catania                    ", "ct_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Sicilia Palermo                    ", "pa_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Toscana Firenze                    ", "fi_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Trentino - Alto Adige Bolzano      ", "bz_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Trentino - Alto Adige Trento       ", "tn_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Umbria Perugia                     ", "pg_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Valle d'Aosta Aosta                ", "ao_pat_deposito@pec.ga-cert.it"),
                  new UfficioPT("TAR Veneto Venezia                     ", "ve_pat_deposito@pec.ga-cert.it"),
              }.OrderBy(uff => uff.Nome).ToList();
            // The Insert at index 0 comes after the sort, so the test entry stays first rather
            // than being placed alphabetically. Outside debug mode it is not added at all, and the
            // list holds only the fixed offices.
            if (Utilita.IsDebugMode())
                ElencoUffici.Insert(0, new UfficioPT("PEC PROVA                              ", "info@pec.example"));
        }        
        #endregion
        #endregion
    }
}
