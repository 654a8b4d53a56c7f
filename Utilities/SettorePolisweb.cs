/*
 * Defines the four court-portal sectors as constant triples of import code, display name and JPW
 * identifier, and builds them into the shared VarUtilities.SettoriPolisweb list.
 * InizializzaListaSettoriPolisweb fills that list, and GetFromJpwUrn then looks a sector up by its
 * JPW identifier.
 */
namespace Utilities {
    using System;
    using System.Collections.Generic;
    using System.Linq;


    /// <summary>
    /// A court-portal sector, with its JPW identifier, its import code and its display name.
    /// </summary>
    public class SettorePolisweb {
        /// <summary>
        /// InizializzaListaSettoriPolisweb pairs each import code with one name and one JPW
        /// identifier: for example, code 1 goes with Civile distrettuale and JPW_SICID.
        /// </summary>
        public const String CodImportSettorePwSICID = "1";
        public const String CodImportSettorePwSIECIC = "2";
        public const String CodImportSettorePwSIGP = "3";
        public const String CodImportSettorePwCASS = "4";
        public const String CivileDistrettuale = "Civile distrettuale";
        public const String EsecuzioniCivili = "Esecuzioni civili individuali e concorsuali";
        public const String GiudicePace = "Giudice di pace";
        public const String Cassazione = "Cassazione";
        public const String JpwSICID = "JPW_SICID";
        public const String JpwSIECIC = "JPW_SIECIC";
        public const String JpwSIGP = "JPW_SIGP";
        public const String JpwCASS = "JPW_CASS";

        /// <summary>
        /// The setters are private, so only this class can change a sector's values after
        /// construction.
        /// </summary>
        public String Jpw { get; private set; }
        public String CodiceImport { get; private set; }
        public String Nome { get; private set; }

        /// <summary>
        /// The Urn argument is stored in Jpw.
        /// </summary>
        public SettorePolisweb(String Urn, String CodiceImport, String Nome) {
            this.Jpw = Urn;
            this.CodiceImport = CodiceImport;
            this.Nome = Nome;
        }

        /// <summary>
        /// Each call discards the previous list and adds four new instances in a fixed order, so
        /// sectors taken from an earlier list are no longer in it.
        /// </summary>
        public static void InizializzaListaSettoriPolisweb() {
            VarUtilities.SettoriPolisweb = new List<SettorePolisweb>();
            VarUtilities.SettoriPolisweb.Add(new SettorePolisweb(JpwSICID, CodImportSettorePwSICID, CivileDistrettuale));
            VarUtilities.SettoriPolisweb.Add(new SettorePolisweb(JpwSIECIC, CodImportSettorePwSIECIC, EsecuzioniCivili));
            VarUtilities.SettoriPolisweb.Add(new SettorePolisweb(JpwSIGP, CodImportSettorePwSIGP, GiudicePace));
            VarUtilities.SettoriPolisweb.Add(new SettorePolisweb(JpwCASS, CodImportSettorePwCASS, Cassazione));
        }

        /// <summary>
        /// GetFromJpwUrn looks in the list that InizializzaListaSettoriPolisweb fills, so that
        /// method must run first.
        /// </summary>
        public static SettorePolisweb GetFromJpwUrn(String JpwUrn) {
            // The match ignores case; an unknown identifier returns null.
            return VarUtilities.SettoriPolisweb.FirstOrDefault(Sett => Sett.Jpw.EqualsIgnoreCase(JpwUrn));
        }
    }
}
