/*
 * Lists the XSD schema sets the program ships, each with the absolute folder its files sit in
 * under the application's startup directory, and decides whether a rule bounded by creation and
 * elimination releases applies to a document built against a given schema. VersioneAgenda maps
 * each release to one of these entries, so IsRegolaValida compares schemas rather than release
 * numbers. InizializzaVersioniXSD has to run before VersioneAgenda builds its releases.
 */
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;

namespace Utilities
{
    public class VersioneXSD
    {
        /// <summary>
        /// Each value equals the lowest release number that uses it in VersioneAgenda, e.g. XSD_381
        /// serves 3.8.1 to 3.8.6; IsRegolaValida relies on these numbers rising with newer schemas.
        /// </summary>
        public enum VersionePubblicata : short
        {
            XSD_387 = 387,
            XSD_381 = 381,
            XSD_380 = 380,
            XSD_378 = 378,
            XSD_373 = 373,
            XSD_369 = 369,
            XSD_368 = 368,
            XSD_366 = 366,
            XSD_364 = 364,
            XSD_363 = 363,
            XSD_362 = 362,
            XSD_361 = 361,
            XSD_360 = 360,
            XSD_357 = 357,
            XSD_354 = 354,
            XSD_351 = 351,
            XSD_347 = 347,
            XSD_343 = 343,
            XSD_337 = 337,
            XSD_333 = 333,
            XSD_332 = 332,
            XSD_330 = 330,
            XSD_322 = 322
        }

        public static List<VersioneXSD> VersioniXSD;

        public static void InizializzaVersioniXSD()
        {
            // Replaces the list on each call; each folder path is fixed here from
            // Application.StartupPath when the entry is built.
            VersioniXSD = new List<VersioneXSD>();
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_387, @"XSD\XSD_387"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_381, @"XSD\XSD_381"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_380, @"XSD\XSD_380"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_378, @"XSD\XSD_378"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_373, @"XSD\XSD_373"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_369, @"XSD\XSD_369"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_368, @"XSD\XSD_368"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_366, @"XSD\XSD_366"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_364, @"XSD\XSD_364"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_363, @"XSD\XSD_363"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_362, @"XSD\XSD_362"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_361, @"XSD\XSD_361"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_360, @"XSD\XSD_360"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_357, @"XSD\XSD_357"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_354, @"XSD\XSD_354"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_351, @"XSD\XSD_351"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_347, @"XSD\XSD_347"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_343, @"XSD\XSD_343"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_337, @"XSD\XSD_337"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_333, @"XSD\XSD_333"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_332, @"XSD\XSD_332"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_330, @"XSD\XSD_330"));
            VersioniXSD.Add(new VersioneXSD(VersioneXSD.VersionePubblicata.XSD_322, @"XSD\XSD_322"));
        }

        public VersionePubblicata Identificativo;
        public string AbsoluteFolderPath;

        /// <summary>
        /// RelativeFolderFiles is joined to the executable's folder, so "XSD\XSD_387" becomes that
        /// folder plus XSD\XSD_387; whether the folder exists is not checked here.
        /// </summary>
        public VersioneXSD(VersionePubblicata Identificativo, string RelativeFolderFiles)
        {
            this.Identificativo = Identificativo;
            AbsoluteFolderPath = Path.Combine(Application.StartupPath, RelativeFolderFiles);
        }

        /// <summary>
        /// Goes through VersioneAgenda, so it needs VersioniDistribuite initialised and throws for
        /// a release missing from it.
        /// </summary>
        public static VersioneXSD GetVersioneXSD(VersioneAgenda.ReleasePubblicata ReleaseAgenda)
        {
            return VersioneAgenda.GetVersione(ReleaseAgenda).VersioneFileXsd;
        }

        /// <summary>
        /// Both bounds are inclusive and compared at schema level: a rule holds when its creation
        /// release's schema is at or below the document's schema and its elimination release's
        /// schema is at or above it; a null bound is left open.
        /// </summary>
        public static bool IsRegolaValida(VersioneAgenda.ReleasePubblicata? VersioneCreazioneRegola, VersioneAgenda.ReleasePubblicata? VersioneEliminazioneRegola, VersioneXSD XsdVersionAtto)
        {
            if (VersioneCreazioneRegola != null)
            {
                VersioneXSD XsdVersionCreazioneRegola = GetVersioneXSD((VersioneAgenda.ReleasePubblicata)VersioneCreazioneRegola);
                // Example: creation V_379 maps to XSD_378; for a document on XSD_373, 378 > 373,
                // so the rule is not yet in force and false is returned.
                if (XsdVersionCreazioneRegola.Identificativo > XsdVersionAtto.Identificativo)
                {
                    return false;
                }
            }
            if (VersioneEliminazioneRegola != null)
            {
                VersioneXSD XsdVersionEliminazioneRegola = GetVersioneXSD((VersioneAgenda.ReleasePubblicata)VersioneEliminazioneRegola);
                // Example: elimination V_350 maps to XSD_347; a document on XSD_351 has 347 < 351
                // and fails, while one on XSD_347 itself still passes because equality is allowed.
                if (XsdVersionEliminazioneRegola.Identificativo < XsdVersionAtto.Identificativo)
                {
                    return false;
                }
            }
            return true;
        }
    }
}
