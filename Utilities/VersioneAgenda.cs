/*
 * Keeps a hand-built catalogue of released Agenda versions, each paired with its dotted version
 * string and the XSD schema set it uses, and looks entries up by enum value, numeric code or
 * string. VersioneXSD.VersioniXSD must be filled before InizializzaVersioniDistribuite runs,
 * because each Release resolves its schema from that list when it is built. Every lookup scans
 * VersioniDistribuite linearly and throws System.Exception when nothing matches, so callers get a
 * Release or an exception, never null. GetVersioneAttuale and GetVersioneXSDAttuale tie the
 * catalogue to the running program through VariabiliGlobali.VersioneAgenda.
 */
using System.Collections.Generic;
using System.Linq;

namespace Utilities
{
    public static class VersioneAgenda
    {
        /// <summary>
        /// Each member's numeric value is its version with the dots removed, so V_387 is 387 and
        /// pairs with the string "3.8.7"; the short underlying type lets GetVersione(short) match
        /// by cast, and comparing two members numerically compares their version numbers.
        /// </summary>
        public enum ReleasePubblicata : short
        {
            V_322 = 322, V_323 = 323, V_324 = 324, V_325 = 325, V_326 = 326, V_327 = 327, V_328 = 328, V_329 = 329, V_330 = 330,
            V_331 = 331, V_332 = 332, V_333 = 333, V_334 = 334, V_335 = 335, V_336 = 336, V_337 = 337, V_338 = 338, V_339 = 339,
            V_340 = 340, V_341 = 341, V_342 = 342, V_343 = 343, V_344 = 344, V_345 = 345, V_346 = 346, V_347 = 347, V_348 = 348,
            V_349 = 349, V_350 = 350, V_351 = 351, V_352 = 352, V_353 = 353, V_354 = 354, V_355 = 355, V_356 = 356, V_357 = 357,
            V_358 = 358, V_359 = 359, V_360 = 360, V_361 = 361, V_362 = 362, V_363 = 363, V_364 = 364, V_365 = 365, V_366 = 366,
            V_367 = 367, V_368 = 368, V_369 = 369, V_370 = 370, V_371 = 371, V_372 = 372, V_373 = 373, V_374 = 374, V_375 = 375,
            V_376 = 376, V_377 = 377, V_378 = 378, V_379 = 379, V_380 = 380, V_381 = 381, V_382 = 382, V_383 = 383, V_384 = 384,
            V_385 = 385, V_386 = 386, V_387 = 387, V_388 = 388, V_389 = 389, V_390 = 390
        }

        /// <summary>
        /// One catalogue entry: the enum identity, the display string matched by GetVersioneAttuale
        /// and GetVersione(string), and the schema set resolved when the entry is built.
        /// </summary>
        public class Release
        {
            public ReleasePubblicata Versione;
            public string Stringa;
            public VersioneXSD VersioneFileXsd;

            /// <summary>
            /// VersioneStringa is stored as given, without checking that it agrees with Versione;
            /// the pairing holds only through the literals in InizializzaVersioniDistribuite.
            /// </summary>
            public Release(ReleasePubblicata Versione, string VersioneStringa, VersioneXSD.VersionePubblicata VersioneFileXsd)
            {
                this.Versione = Versione;
                Stringa = VersioneStringa;
                // FirstOrDefault over VersioneXSD.VersioniXSD: if that list is still null this
                // throws ArgumentNullException, and if no entry carries the requested identifier
                // the field stays null and later readers of VersioneFileXsd receive null.
                this.VersioneFileXsd = VersioneXSD.VersioniXSD.FirstOrDefault(delegate(VersioneXSD Vers) { return Vers.Identificativo == VersioneFileXsd; });
            }
        }

        /// <summary>
        /// Null until InizializzaVersioniDistribuite runs; every GetVersione overload and
        /// GetVersioneAttuale enumerate it, so calling them earlier throws NullReferenceException.
        /// </summary>
        public static List<Release> VersioniDistribuite;

        /// <summary>
        /// Builds a fresh list on each call and replaces the previous one, so repeated calls do not
        /// duplicate entries; entries go newest first, from 3.9.0 down to 3.2.2, 69 releases in
        /// all, one per ReleasePubblicata member.
        /// </summary>
        public static void InizializzaVersioniDistribuite()
        {
            VersioniDistribuite = new List<Release>();
            // In every entry the schema chosen is the highest XSD identifier not above the release
            // number: 3.9.0 down to 3.8.7 all use XSD_387, while 3.8.6 falls back to XSD_381
            // because no schema exists between 381 and 387.
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_390, "3.9.0", VersioneXSD.VersionePubblicata.XSD_387));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_389, "3.8.9", VersioneXSD.VersionePubblicata.XSD_387));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_388, "3.8.8", VersioneXSD.VersionePubblicata.XSD_387));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_387, "3.8.7", VersioneXSD.VersionePubblicata.XSD_387));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_386, "3.8.6", VersioneXSD.VersionePubblicata.XSD_381));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_385, "3.8.5", VersioneXSD.VersionePubblicata.XSD_381));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_384, "3.8.4", VersioneXSD.VersionePubblicata.XSD_381));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_383, "3.8.3", VersioneXSD.VersionePubblicata.XSD_381));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_382, "3.8.2", VersioneXSD.VersionePubblicata.XSD_381));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_381, "3.8.1", VersioneXSD.VersionePubblicata.XSD_381));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_380, "3.8.0", VersioneXSD.VersionePubblicata.XSD_380));
            // Example of the fallback: release 379 has no schema of its own, so it takes XSD_378,
            // the nearest lower one, the same as 3.7.8.
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_379, "3.7.9", VersioneXSD.VersionePubblicata.XSD_378));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_378, "3.7.8", VersioneXSD.VersionePubblicata.XSD_378));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_377, "3.7.7", VersioneXSD.VersionePubblicata.XSD_373));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_376, "3.7.6", VersioneXSD.VersionePubblicata.XSD_373));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_375, "3.7.5", VersioneXSD.VersionePubblicata.XSD_373));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_374, "3.7.4", VersioneXSD.VersionePubblicata.XSD_373));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_373, "3.7.3", VersioneXSD.VersionePubblicata.XSD_373));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_372, "3.7.2", VersioneXSD.VersionePubblicata.XSD_369));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_371, "3.7.1", VersioneXSD.VersionePubblicata.XSD_369));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_370, "3.7.0", VersioneXSD.VersionePubblicata.XSD_369));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_369, "3.6.9", VersioneXSD.VersionePubblicata.XSD_369));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_368, "3.6.8", VersioneXSD.VersionePubblicata.XSD_368));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_367, "3.6.7", VersioneXSD.VersionePubblicata.XSD_366));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_366, "3.6.6", VersioneXSD.VersionePubblicata.XSD_366));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_365, "3.6.5", VersioneXSD.VersionePubblicata.XSD_364));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_364, "3.6.4", VersioneXSD.VersionePubblicata.XSD_364));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_363, "3.6.3", VersioneXSD.VersionePubblicata.XSD_363));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_362, "3.6.2", VersioneXSD.VersionePubblicata.XSD_362));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_361, "3.6.1", VersioneXSD.VersionePubblicata.XSD_361));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_360, "3.6.0", VersioneXSD.VersionePubblicata.XSD_360));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_359, "3.5.9", VersioneXSD.VersionePubblicata.XSD_357));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_358, "3.5.8", VersioneXSD.VersionePubblicata.XSD_357));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_357, "3.5.7", VersioneXSD.VersionePubblicata.XSD_357));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_356, "3.5.6", VersioneXSD.VersionePubblicata.XSD_354));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_355, "3.5.5", VersioneXSD.VersionePubblicata.XSD_354));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_354, "3.5.4", VersioneXSD.VersionePubblicata.XSD_354));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_353, "3.5.3", VersioneXSD.VersionePubblicata.XSD_351));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_352, "3.5.2", VersioneXSD.VersionePubblicata.XSD_351));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_351, "3.5.1", VersioneXSD.VersionePubblicata.XSD_351));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_350, "3.5.0", VersioneXSD.VersionePubblicata.XSD_347));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_349, "3.4.9", VersioneXSD.VersionePubblicata.XSD_347));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_348, "3.4.8", VersioneXSD.VersionePubblicata.XSD_347));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_347, "3.4.7", VersioneXSD.VersionePubblicata.XSD_347));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_346, "3.4.6", VersioneXSD.VersionePubblicata.XSD_343));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_345, "3.4.5", VersioneXSD.VersionePubblicata.XSD_343));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_344, "3.4.4", VersioneXSD.VersionePubblicata.XSD_343));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_343, "3.4.3", VersioneXSD.VersionePubblicata.XSD_343));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_342, "3.4.2", VersioneXSD.VersionePubblicata.XSD_337));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_341, "3.4.1", VersioneXSD.VersionePubblicata.XSD_337));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_340, "3.4.0", VersioneXSD.VersionePubblicata.XSD_337));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_339, "3.3.9", VersioneXSD.VersionePubblicata.XSD_337));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_338, "3.3.8", VersioneXSD.VersionePubblicata.XSD_337));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_337, "3.3.7", VersioneXSD.VersionePubblicata.XSD_337));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_336, "3.3.6", VersioneXSD.VersionePubblicata.XSD_333));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_335, "3.3.5", VersioneXSD.VersionePubblicata.XSD_333));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_334, "3.3.4", VersioneXSD.VersionePubblicata.XSD_333));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_333, "3.3.3", VersioneXSD.VersionePubblicata.XSD_333));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_332, "3.3.2", VersioneXSD.VersionePubblicata.XSD_332));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_331, "3.3.1", VersioneXSD.VersionePubblicata.XSD_330));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_330, "3.3.0", VersioneXSD.VersionePubblicata.XSD_330));
            // The oldest group: every release from 3.2.2 to 3.2.9 shares XSD_322, the lowest
            // schema listed in VersioneXSD.
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_329, "3.2.9", VersioneXSD.VersionePubblicata.XSD_322));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_328, "3.2.8", VersioneXSD.VersionePubblicata.XSD_322));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_327, "3.2.7", VersioneXSD.VersionePubblicata.XSD_322));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_326, "3.2.6", VersioneXSD.VersionePubblicata.XSD_322));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_325, "3.2.5", VersioneXSD.VersionePubblicata.XSD_322));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_324, "3.2.4", VersioneXSD.VersionePubblicata.XSD_322));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_323, "3.2.3", VersioneXSD.VersionePubblicata.XSD_322));
            VersioniDistribuite.Add(new Release(VersioneAgenda.ReleasePubblicata.V_322, "3.2.2", VersioneXSD.VersionePubblicata.XSD_322));
        }

        /// <summary>
        /// Resolves the running program's release by exact string match against
        /// VariabiliGlobali.VersioneAgenda; for example "3.8.7" returns the V_387 entry.
        /// </summary>
        public static Release GetVersioneAttuale()
        {
            foreach (Release Vers in VersioniDistribuite)
            {
                // String == compares ordinally and case-sensitively, so a value such as "3.8.7 "
                // with a trailing space or "3.08.7" finds nothing and reaches the throw below.
                if (Vers.Stringa == VariabiliGlobali.VersioneAgenda)
                {
                    return Vers;
                }
            }
            // Thrown instead of returning null, so an unrecognised version stops callers such as
            // GetVersioneXSDAttuale rather than handing them an empty release.
            throw new System.Exception("Versione di Agenda non riconosciuta: " + VariabiliGlobali.VersioneAgenda);
        }

        /// <summary>
        /// Matches by enum value; every defined member of ReleasePubblicata finds an entry because
        /// the initialiser adds one for each, from V_322 to V_390, while a number cast into the
        /// enum outside that range reaches the throw.
        /// </summary>
        public static Release GetVersione(ReleasePubblicata VersionePubblicata)
        {
            foreach (Release Vers in VersioniDistribuite)
            {
                if (Vers.Versione == VersionePubblicata)
                {
                    return Vers;
                }
            }
            // The cast to short puts the numeric code in the message, so the failing value shows
            // as a plain number.
            throw new System.Exception("Versione di Agenda non riconosciuta da GetVersione: " + (short)VersionePubblicata);
        }

        /// <summary>
        /// Same search keyed on the raw number, for callers holding the code as a short; for
        /// example 350 returns the 3.5.0 entry, and any number outside 322 to 390 throws.
        /// </summary>
        public static Release GetVersione(short VersionePubblicata)
        {
            foreach (Release Vers in VersioniDistribuite)
            {
                if ((short)Vers.Versione == VersionePubblicata)
                {
                    return Vers;
                }
            }
            throw new System.Exception("Versione di Agenda non riconosciuta da GetVersione: " + VersionePubblicata);
        }

        /// <summary>
        /// Same search keyed on the dotted string, independent of VariabiliGlobali; unlike
        /// GetVersioneAttuale it calls Equals on the argument, so a null argument throws
        /// NullReferenceException at the first entry rather than the "not recognised" exception.
        /// </summary>
        public static Release GetVersione(string VersionePubblicata)
        {
            foreach (Release Vers in VersioniDistribuite)
            {
                if ((VersionePubblicata.Equals(Vers.Stringa)))
                {
                    return Vers;
                }
            }
            throw new System.Exception("Versione di Agenda non riconosciuta da GetVersione: " + VersionePubblicata);
        }

        /// <summary>
        /// Shortcut to the running release's schema; it inherits the throw of GetVersioneAttuale,
        /// and returns null if that Release found no matching schema when it was built.
        /// </summary>
        public static VersioneXSD GetVersioneXSDAttuale()
        {
            return VersioneAgenda.GetVersioneAttuale().VersioneFileXsd;
        }
    }
}
