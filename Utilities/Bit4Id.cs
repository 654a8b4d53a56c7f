/*
 * Finds signing-middleware installs listed under the Windows uninstall registry key, sorts each
 * into one of three types by its display name, and looks in the system folder for that type's DLL
 * to read its file version. GetPathDllBit4idDaUtilizzare builds this list on every call. It then
 * tries the preferred type and, failing that, the other types in a fixed order, and returns the
 * path of the DLL belonging to the entry with the highest DLL version. Sorting and the DLL lookup
 * both happen in the VersioneBit4id constructor, so each registry entry found causes a file-system
 * check. Registry errors are logged and swallowed, and whatever was gathered so far is returned.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Microsoft.Win32;

namespace Utilities
{
    /// <summary>
    /// Incapsula delle operazioni generiche per bit4id.
    /// </summary>
    public static class Bit4Id
    {
        /// <summary>
        /// Variabile di versione di default
        /// </summary>
        public const Bit4Id.Bit4id_Type VersioneBit4idDefault = Bit4Id.Bit4id_Type.Universale;
        /// <summary>
        /// Sistema di firma di default
        /// </summary>
        public const VariabiliGlobali.OpzioniFirmaDigitale.SistemaDiFirma SistemaDiFirmaDiDefault = VariabiliGlobali.OpzioniFirmaDigitale.SistemaDiFirma.Vecchio_Crypto;

        /// <summary>
        /// Backed by short values 1 to 3; GetPercorsoDll throws for any other value, such as a
        /// short cast to this enum that matches no member.
        /// </summary>
        public enum Bit4id_Type : short
        {
            Universale = 1,
            InCard = 2,
            Oberthur = 3
        }

        /// <summary>
        /// Effettua un'interrogazione del registry per capire se esistono installazioni di versioni di Bit4id installate sul PC.
        /// </summary>
        public static List<VersioneBit4id> GetVersioniInstallate()
        {
            List<VersioneBit4id> risultato = new List<VersioneBit4id>();
            string PathSoftware = @"SOFTWARE\Wow6432Node\Microsoft\Windows\CurrentVersion\Uninstall\";
            string PathSoftware32Bits = @"SOFTWARE\Microsoft\Windows\CurrentVersion\Uninstall\";

            try
            {
                // On a 64-bit OS the Wow6432Node view of the uninstall key is read, where 32-bit
                // programs register; otherwise the plain path is used. A null key (path absent)
                // leaves the list empty.
                using (RegistryKey reg = Registry.LocalMachine.OpenSubKey((Environment.Is64BitOperatingSystem ? PathSoftware : PathSoftware32Bits)))
                {
                    if (reg != null)
                    {
                        // Only subkeys whose names start with the prefix, compared
                        // case-insensitively, are examined.
                        List<string> namesubKeysInteressanti = reg.GetSubKeyNames().Where(subkey => subkey.StartsWith("Bit4id - ", StringComparison.InvariantCultureIgnoreCase)).ToList();

                        // verifico quali sono installati
                        foreach (string subKey in namesubKeysInteressanti)
                        {
                            using (RegistryKey subKeyReg = reg.OpenSubKey(subKey))
                            {
                                if (subKeyReg != null)
                                {
                                    // A missing value becomes an empty string, so the check below
                                    // skips any entry that lacks either the display name or the
                                    // version.
                                    string DisplayName = subKeyReg.GetValue("DisplayName") != null ? subKeyReg.GetValue("DisplayName").ToString() : "";
                                    string DisplayVersion = subKeyReg.GetValue("DisplayVersion") != null ? subKeyReg.GetValue("DisplayVersion").ToString() : "";
                                    if (!string.IsNullOrWhiteSpace(DisplayName) && !string.IsNullOrWhiteSpace(DisplayVersion))
                                    {
                                        // Constructing the entry also sets its type and probes the
                                        // disk for its DLL.
                                        risultato.Add(new VersioneBit4id(DisplayName, DisplayVersion));
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // Entries added before the failure stay in the list that is returned.
                GestioneErrori.WriteLogError(VarUtilities.LogType.Generico, ex, false);
            }

            return risultato;
        }

        public static string GetVersioniInstallateToString(List<VersioneBit4id> VersioniInstallate)
        {
            // The caller must pass a non-null list; an empty one yields the fixed "not installed"
            // text.
            if (VersioniInstallate.Count == 0)
            {
                return "Non installato";
            }
            else
            {
                List<string> Som = new List<string>(3);
                foreach (VersioneBit4id Ver in VersioniInstallate)
                {
                    Som.Add(Ver.ToString());
                }
                // string.Join calls each entry's ToString, e.g. two entries give "Versioni
                // Universale 1.3.0 - InCard 2.0 (dll: 2.0.1)".
                return (VersioniInstallate.Count > 1 ? "Versioni " : "Versione ") + string.Join(" - ", VersioniInstallate);
            }
        }

        /// <summary>
        /// Restituisce il percorso della DLL di bit4id che dovrebbe essere utilizzata.
        /// </summary>
        public static string GetPathDllBit4idDaUtilizzare(Bit4Id.Bit4id_Type TipologiaPreferita)
        {
            List<VersioneBit4id> Installazioni = GetVersioniInstallate();

            // scelta tipologia preferita
            VersioneBit4id ChosenVersioneTipologiaPreferita = ScegliQuellaConDllPiùRecente(Installazioni, TipologiaPreferita);
            // An entry whose DLL was not found counts as no choice, and the next type in the order
            // Universale, InCard, Oberthur is tried.
            if (ChosenVersioneTipologiaPreferita != null && ChosenVersioneTipologiaPreferita.FileDll != null)
            {
                return ChosenVersioneTipologiaPreferita.FileDll.PercorsoDll;
            }

            // scelta tipologia universale
            VersioneBit4id ChosenVersioneUniversale = ScegliQuellaConDllPiùRecente(Installazioni, Bit4id_Type.Universale);
            if (ChosenVersioneUniversale != null && ChosenVersioneUniversale.FileDll != null)
            {
                return ChosenVersioneUniversale.FileDll.PercorsoDll;
            }

            // scelta tipologia cass
            VersioneBit4id ChosenVersioneCass = ScegliQuellaConDllPiùRecente(Installazioni, Bit4id_Type.InCard);
            if (ChosenVersioneCass != null && ChosenVersioneCass.FileDll != null)
            {
                return ChosenVersioneCass.FileDll.PercorsoDll;
            }

            // scelta tipologia oberthur
            VersioneBit4id ChosenVersioneOberthur = ScegliQuellaConDllPiùRecente(Installazioni, Bit4id_Type.Oberthur);
            if (ChosenVersioneOberthur != null && ChosenVersioneOberthur.FileDll != null)
            {
                return ChosenVersioneOberthur.FileDll.PercorsoDll;
            }

            // nessuna scelta
            return "";
        }

        /// <summary>
        /// Restituisce la versione migliore in termini di versione della DLL.
        /// </summary>
        private static VersioneBit4id ScegliQuellaConDllPiùRecente(List<VersioneBit4id> VersioniDaFiltrare, Bit4Id.Bit4id_Type Tipologia)
        {
            List<VersioneBit4id> tempVers = VersioniDaFiltrare.Where(Vers => Vers.Tipologia == Tipologia).ToList();

            if (tempVers.Count == 0)
            {
                return null;
            }
            else if (tempVers.Count == 1)
            {
                // A single match is returned even when its FileDll is null; callers check FileDll
                // themselves.
                return tempVers.First();
            }
            else
            {
                // Linear scan keeping the best pick so far. Because GetPercorsoDll depends only on
                // the type, entries of one type share the same DLL path and version, so the scan
                // mostly settles which registry entry represents that DLL.
                VersioneBit4id ScelaAttuale = tempVers.First();
                foreach (VersioneBit4id item in tempVers.Skip(1))
                {
                    // A current pick with no DLL is replaced by the next entry, whatever that
                    // entry's DLL state.
                    if (ScelaAttuale.FileDll == null)
                    {
                        ScelaAttuale = item;
                    }
                    else if (item.FileDll != null && !string.IsNullOrWhiteSpace(ScelaAttuale.FileDll.VersioneDLL) && !string.IsNullOrWhiteSpace(item.FileDll.VersioneDLL))
                    {
                        // Reached only when both entries have a non-blank DLL version; if either
                        // is blank, the current pick is kept.
                        VarUtilities.RisultatoConfronto Res = Utilita.ConfrontaVersioni(ScelaAttuale.FileDll.VersioneDLL, item.FileDll.VersioneDLL);

                        // The item replaces the current pick only on Minore; any other result
                        // keeps the earlier entry.
                        if (Res == VarUtilities.RisultatoConfronto.Minore)
                        {
                            ScelaAttuale = item;
                        }
                    }
                }

                return ScelaAttuale;
            }
        }

        /// <summary>
        /// Racchiude alcune informazioni sulla dll di bit4id.
        /// </summary>
        public class DllBit4
        {
            /// <summary>
            /// File version read from the DLL; it may be blank, and callers test for that.
            /// </summary>
            public string VersioneDLL;
            public string PercorsoDll;

            public static Bit4Id.DllBit4 GetDllBit4(Bit4Id.Bit4id_Type Tipologia)
            {
                // The path depends only on the type, and an empty string means the DLL file is
                // absent.
                string PercorsoDLLVerificato = VersioneBit4id.GetPercorsoDll(Tipologia);
                if (string.IsNullOrWhiteSpace(PercorsoDLLVerificato))
                {
                    // Null here is what later makes an entry count as having no usable DLL.
                    return null;
                }
                else
                {
                    Bit4Id.DllBit4 Risultato = new Bit4Id.DllBit4();
                    Risultato.PercorsoDll = PercorsoDLLVerificato;
                    Risultato.VersioneDLL = Utilita.GetVersioneDll(PercorsoDLLVerificato);
                    return Risultato;
                }
            }
        }

        public class VersioneBit4id
        {
            public Bit4Id.Bit4id_Type Tipologia;
            public string Version;
            public Bit4Id.DllBit4 FileDll;

            public VersioneBit4id(string RegistryDisplayName, string RegistryDisplayVersion)
            {
                Version = RegistryDisplayVersion;

                // InCard is tested before Oberthur, so a name containing both becomes InCard; any
                // other name falls back to Universale.
                if (RegistryDisplayName.ContainsIgnoreCase("InCard"))
                {
                    Tipologia = Bit4Id.Bit4id_Type.InCard;
                }
                else if (RegistryDisplayName.ContainsIgnoreCase("Oberthur"))
                {
                    Tipologia = Bit4Id.Bit4id_Type.Oberthur;
                }
                else
                {
                    Tipologia = Bit4Id.Bit4id_Type.Universale;
                }

                // Null when the type's DLL is not on disk.
                FileDll = Bit4Id.DllBit4.GetDllBit4(Tipologia);
            }

            /// <summary>
            /// Restituisce il percorso della DLL a seconda della tipologia
            /// </summary>
            public static string GetPercorsoDll(Bit4Id.Bit4id_Type Tipologia)
            {
                string nomeDll = "";
                switch (Tipologia)
                {
                    case Bit4id_Type.InCard:
                        nomeDll = "bit4ipki.dll";
                        break;
                    case Bit4id_Type.Oberthur:
                        nomeDll = "bit4opki.dll";
                        break;
                    case Bit4id_Type.Universale:
                        nomeDll = "bit4xpki.dll";
                        break;
                    default:
                        // An unlisted enum value throws before any file access, and the message
                        // names GetVersioneDll.
                        throw new Exception("bit4id - GetVersioneDll: tipologia '" + Tipologia.ToString() + "' non gestita!'");
                }

                try
                {
                    // SysWOW64 is preferred when it exists, since it holds 32-bit system DLLs on
                    // 64-bit Windows; the drive letter is fixed.
                    string systemfolder = Directory.Exists(@"C:\Windows\SysWOW64") ? @"C:\Windows\SysWOW64" : @"C:\Windows\System32";

                    // composizione fullpath
                    string FullPath = Path.Combine(systemfolder, nomeDll);

                    // An empty string signals that the file is missing; any exception from the
                    // checks gives the same result.
                    return File.Exists(FullPath) ? FullPath : "";
                }
                catch
                {
                    return "";
                }

            }

            public bool IsCompatibileWinXp()
            {
                // Without a DLL the entry is never reported as compatible.
                if (FileDll == null)
                {
                    return false;
                }

                // The DLL version is used when it is non-blank and differs from the registry
                // version; e.g. registry "1.3.0" with DLL "1.2.5" compares "1.2.5".
                string VersDaCons = !string.IsNullOrWhiteSpace(FileDll.VersioneDLL) && Version != FileDll.VersioneDLL ? FileDll.VersioneDLL : Version;

                VarUtilities.RisultatoConfronto Risultato = Utilita.ConfrontaVersioni(VersDaCons, "1.2.9.0");

                return Risultato == VarUtilities.RisultatoConfronto.Uguale || Risultato == VarUtilities.RisultatoConfronto.Minore;
            }

            public override string ToString()
            {
                // A type outside the three cases leaves the description empty.
                string DescrizioneTipo = "";
                switch (Tipologia)
                {
                    case Bit4Id.Bit4id_Type.InCard:
                        DescrizioneTipo = "InCard";
                        break;
                    case Bit4Id.Bit4id_Type.Oberthur:
                        DescrizioneTipo = "Oberthur";
                        break;
                    case Bit4Id.Bit4id_Type.Universale:
                        DescrizioneTipo = "Universale";
                        break;
                }
                string VersioneDescrizione = Version;
                if (FileDll != null && !string.IsNullOrWhiteSpace(FileDll.VersioneDLL) && Version != FileDll.VersioneDLL)
                {
                    VersioneDescrizione += " (dll: " + FileDll.VersioneDLL + ")";
                }
                return DescrizioneTipo + " " + VersioneDescrizione;
            }
        }
    }
}
