/*
 * Defines a fixed set of five deadline types as static instances and copies them into two shared
 * lists. TipiScadenza holds the four visible types; TipiScadenzaAll also holds PRESCRIZIONE, whose
 * Visibile is false. The lookup methods search only TipiScadenzaAll, so
 * InizializzaListaTipoScadenza must run before them. Each call builds new lists, so calling it
 * again does not duplicate entries.
 */
namespace Utilities {
    using System;
    using System.Collections.Generic;
    using System.Linq;



    public class TipoScadenza {

        public String Descrizione { get; private set; }
        public Int16 CodTipoScadenza { get; private set; }
        public Boolean Visibile { get; private set; } 

        public TipoScadenza( Int16 CodTipoScadenza, String Descrizione, Boolean Visibile ) {
            this.Descrizione = Descrizione;
            this.CodTipoScadenza = CodTipoScadenza;
            this.Visibile = Visibile;
        }

        public static void InizializzaListaTipoScadenza() {
            VarUtilities.TipiScadenza = new List<TipoScadenza>();
            VarUtilities.TipiScadenzaAll = new List<TipoScadenza>();

                // The static readonly fields are initialized before this method can run, so the
                // instances added here are never null.
                VarUtilities.TipiScadenza.Add( APPUNTO );
                VarUtilities.TipiScadenzaAll.Add( APPUNTO );

                VarUtilities.TipiScadenza.Add( APPUNTAMENTO );
                VarUtilities.TipiScadenzaAll.Add( APPUNTAMENTO );

                VarUtilities.TipiScadenza.Add( UDIENZA );
                VarUtilities.TipiScadenzaAll.Add( UDIENZA );

                VarUtilities.TipiScadenza.Add( ATTIVITÁ );
                VarUtilities.TipiScadenzaAll.Add( ATTIVITÁ );
                
                VarUtilities.TipiScadenzaAll.Add( PRESCRIZIONE );
        }

        public static TipoScadenza GetByCodTipoScadenza(Int16 CodTipo) {
            // Returns null when no type has the code, for example 6.
            return VarUtilities.TipiScadenzaAll.FirstOrDefault(Scad => Scad.CodTipoScadenza == CodTipo);
        }

        public static TipoScadenza GetByDescrizione(String Descrizione) {
            // The comparison is exact and case-sensitive, so "Udienza" finds UDIENZA while
            // "udienza" returns null.
            return VarUtilities.TipiScadenzaAll.FirstOrDefault( Scad => Scad.Descrizione.Equals(Descrizione) );
        }


        #region dati personalizzati



        public static readonly TipoScadenza APPUNTO = new TipoScadenza( 1 , "Appunto", true );
        public static readonly TipoScadenza APPUNTAMENTO = new TipoScadenza( 2, "Appuntamento", true );
        public static readonly TipoScadenza UDIENZA = new TipoScadenza( 3, "Udienza", true );
        public static readonly TipoScadenza ATTIVITÁ = new TipoScadenza( 4, "Attività", true );
        public static readonly TipoScadenza PRESCRIZIONE = new TipoScadenza( 5, "Prescrizione", false );

        #endregion


    }
}
