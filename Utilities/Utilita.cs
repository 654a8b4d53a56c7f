/*
 * Shared static helpers for the whole program. They delete, copy, open and search files and
 * folders; build file names that are valid, short enough and unique; hash files; merge PDFs;
 * format sizes, money, dates and yes/no values; split role numbers; shorten court names; and
 * remember browse folders per section. The delete, open and merge helpers catch exceptions and
 * report failure through a false result, an optional log entry or an optional message box. The
 * name helpers are meant to be chained: clean the characters, cut the name to the path limit, then
 * pick a free name, as PulisciAndAccorciaNomeFile does. Paths, settings and the agenda database
 * come from VariabiliGlobali, VarUtilities, SettingsDB and DbUtils.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;

namespace Utilities
{
    /// <summary>
    /// Helper comuni a tutte le parti: file e cartelle, impronte, nomi file, combo, formati, numeri di ruolo.
    /// </summary>
    public static partial class Utilita
    {
        /// <summary>
        /// Each section keeps its own last browse folder; Nessuna and Pratiche both fall to the
        /// shared PercorsoSfoglia_Altro in the switches below.
        /// </summary>
        public enum SezioneAgenda { Nessuna, PCT, Notificazioni, EmailGeneriche, Pratiche }

        /// <summary>Valore di IndiceDocumenti.TipoLink.</summary>
        public enum TipoLink { Nessuno = 0, Attivita = 1 }

        #region Debug

        /// <summary>True quando il programma gira sotto un debugger.</summary>
        public static bool sonoInDebug()
        {
            // Debugger.IsAttached is read live, so attaching a debugger later changes the result.
            return Debugger.IsAttached;
        }

        /// <summary>
        /// True quando nella cartella del programma c'è il file "DebugMode.txt": attiva i log e le scelte di
        /// diagnostica anche fuori dal debugger.
        /// </summary>
        public static bool IsDebugMode()
        {
            // The file is looked up on every call, so creating or deleting it takes effect without
            // restarting the program.
            return File.Exists(Path.Combine(Application.StartupPath, "DebugMode.txt"));
        }

        #endregion

        #region File e cartelle

        public static bool DeleteFile(FileInfo File, bool ThrowsPopupExceptions = false, bool WriteLogExceptions = false, VarUtilities.LogType TipoLog = VarUtilities.LogType.Generico)
        {
            // A null FileInfo counts as already deleted and returns true without touching the
            // disk.
            return File == null || DeleteFile(File.FullName, ThrowsPopupExceptions, WriteLogExceptions, TipoLog);
        }

        /// <summary>Cancella il file (anche se in sola lettura). True se alla fine il file non c'è.</summary>
        public static bool DeleteFile(string PathFile, bool ThrowsPopupExceptions = false, bool WriteLogExceptions = false, VarUtilities.LogType TipoLog = VarUtilities.LogType.Generico)
        {
            try
            {
                // A missing file is not an error: control falls through to true.
                if (File.Exists(PathFile))
                {
                    // Clearing the attributes removes read-only, which would otherwise make
                    // File.Delete fail with an access error.
                    File.SetAttributes(PathFile, FileAttributes.Normal);
                    File.Delete(PathFile);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Logging and the popup are separate options; with both off, the false result is
                // the only sign of failure.
                if (WriteLogExceptions) GestioneErrori.WriteLogError(TipoLog, ex);
                if (ThrowsPopupExceptions)
                    MessageBox.Show("Impossibile eliminare il file " + PathFile + ".\n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return false;
            }
        }

        public static bool DeleteDirectory(DirectoryInfo Cartella, bool Ricorsivo = true, bool WriteLogExceptions = false, VarUtilities.LogType TipoLog = VarUtilities.LogType.Generico)
        {
            // As with files, a null DirectoryInfo returns true.
            return Cartella == null || DeleteDirectory(Cartella.FullName, Ricorsivo, WriteLogExceptions, TipoLog);
        }

        /// <summary>Cancella la cartella, togliendo la sola lettura ai file. True se alla fine la cartella non c'è.</summary>
        public static bool DeleteDirectory(string PathCartella, bool Ricorsivo = true, bool WriteLogExceptions = false, VarUtilities.LogType TipoLog = VarUtilities.LogType.Generico)
        {
            try
            {
                if (Directory.Exists(PathCartella))
                {
                    // Only files get their attributes reset. Without Ricorsivo nothing is reset,
                    // and Directory.Delete fails on a folder that is not empty, which ends in
                    // false.
                    if (Ricorsivo)
                        foreach (string f in Directory.GetFiles(PathCartella, "*", SearchOption.AllDirectories))
                            File.SetAttributes(f, FileAttributes.Normal);
                    Directory.Delete(PathCartella, Ricorsivo);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Unlike DeleteFile, this method never shows a message box; it only writes the
                // optional log entry.
                if (WriteLogExceptions) GestioneErrori.WriteLogError(TipoLog, ex);
                return false;
            }
        }

        /// <summary>Copia la cartella e, se richiesto, le sottocartelle; i file già presenti sono sovrascritti.</summary>
        public static void CopiaDirectory(string Origine, string Destinazione, bool CopiaSottocartelle)
        {
            DirectoryInfo dir = new DirectoryInfo(Origine);
            // A missing source is skipped silently, and nothing is created at the destination.
            if (!dir.Exists) return;
            // CreateDirectory does nothing if the folder already exists, so copying into an
            // existing folder merges into it.
            Directory.CreateDirectory(Destinazione);
            foreach (FileInfo file in dir.GetFiles())
                file.CopyTo(Path.Combine(Destinazione, file.Name), true);
            if (CopiaSottocartelle)
                foreach (DirectoryInfo sotto in dir.GetDirectories())
                    CopiaDirectory(sotto.FullName, Path.Combine(Destinazione, sotto.Name), true);
        }

        public static void ApriFile(FileInfo File, bool ThrowsPopupExceptions = true, bool WriteLogExceptions = false, VarUtilities.LogType TipoLog = VarUtilities.LogType.Generico, bool AttendiChiusura = false)
        {
            ApriFile(File.FullName, ThrowsPopupExceptions, WriteLogExceptions, TipoLog, AttendiChiusura);
        }

        /// <summary>Apre il file con il programma associato.</summary>
        public static void ApriFile(string PathFile, bool ThrowsPopupExceptions = true, bool WriteLogExceptions = false, VarUtilities.LogType TipoLog = VarUtilities.LogType.Generico, bool AttendiChiusura = false)
        {
            try
            {
                // UseShellExecute lets the shell pick the program associated with the extension.
                Process p = Process.Start(new ProcessStartInfo(PathFile) { UseShellExecute = true });
                // Process.Start returns null when no new process is started, for example when the
                // file goes to a program already running; no wait happens in that case.
                if (AttendiChiusura && p != null) p.WaitForExit();
            }
            catch (Exception ex)
            {
                // With the default arguments, a failure shows a message box but is not logged.
                if (WriteLogExceptions) GestioneErrori.WriteLogError(TipoLog, ex);
                if (ThrowsPopupExceptions)
                    MessageBox.Show("Impossibile aprire il file " + PathFile + ".\n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>Apre la cartella del file; su Windows il file vi resta selezionato.</summary>
        public static void OpenFolderAndSelectFile(string PathFile)
        {
            try
            {
                // On Windows, explorer's /select switch opens the parent folder with the file
                // highlighted, and the quotes keep paths with spaces intact. On other platforms
                // only the folder is opened.
                if (Environment.OSVersion.Platform == PlatformID.Win32NT)
                    Process.Start("explorer.exe", "/select,\"" + PathFile + "\"");
                else
                    Process.Start(new ProcessStartInfo(Path.GetDirectoryName(PathFile)) { UseShellExecute = true });
            }
            catch (Exception ex)
            {
                // Failures are only logged and never shown to the user.
                GestioneErrori.WriteLogError(VarUtilities.LogType.Generico, ex);
            }
        }

        /// <summary>Il primo file della cartella (o delle sottocartelle) il cui nome comincia con InizioNomeFile.</summary>
        public static FileInfo CercaFile(string Cartella, string InizioNomeFile)
        {
            if (!Directory.Exists(Cartella)) return null;
            // The pattern matches names that start with InizioNomeFile. FirstOrDefault stops the
            // lazy enumeration at the first hit, so which file is returned depends on the order in
            // which the file system lists them.
            string trovato = Directory.EnumerateFiles(Cartella, InizioNomeFile + "*", SearchOption.AllDirectories).FirstOrDefault();
            return trovato == null ? null : new FileInfo(trovato);
        }

        public static List<string> GetNomiFileInCartella(string Cartella)
        {
            if (!Directory.Exists(Cartella)) return new List<string>();
            // Returns bare names without paths, taken from the top level only; a missing folder
            // gives an empty list.
            return Directory.GetFiles(Cartella).Select(f => Path.GetFileName(f)).ToList();
        }

        public static List<FileInfo> GetFileInfos(FileDialog Dialog)
        {
            return GetFileInfos(Dialog.FileNames);
        }

        public static List<FileInfo> GetFileInfos(string[] Percorsi)
        {
            // A null array gives an empty list, and null or empty entries are skipped.
            return (Percorsi ?? new string[0]).Where(p => !string.IsNullOrEmpty(p)).Select(p => new FileInfo(p)).ToList();
        }

        public static bool IsFilePdf(FileInfo File)
        {
            return File != null && IsFilePdf(File.Name);
        }

        public static bool IsFilePdf(string NomeFile)
        {
            // Only the last extension counts and case is ignored: "Atto.PDF" is a PDF,
            // "Atto.pdf.p7m" is not.
            return string.Equals(Path.GetExtension(NomeFile), ".pdf", StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>Toglie dal nome tutte le estensioni .p7m finali (file.pdf.p7m.p7m → file.pdf).</summary>
        public static string RemoveP7mExtension(string NomeFile)
        {
            while (NomeFile != null && NomeFile.EndsWith(".p7m", StringComparison.OrdinalIgnoreCase))
                NomeFile = NomeFile.Substring(0, NomeFile.Length - 4);
            return NomeFile;
        }

        /// <summary>La descrizione proposta per un allegato: il nome del file senza estensioni.</summary>
        public static string GetFileNamePerDescrizioneAllegato(string PathFile)
        {
            // Example: "C:\Atti\Ricorso.pdf.p7m" becomes "Ricorso.pdf" once .p7m is removed, then
            // "Ricorso" once the last extension is removed.
            return Path.GetFileNameWithoutExtension(RemoveP7mExtension(Path.GetFileName(PathFile)));
        }

        public static string GetPathDocumentiPratica(long CodPratica, bool CreaCartellaSeNonEsiste)
        {
            // Each case gets a folder named by its code under strPathDocuments, created on demand
            // only when asked.
            string Percorso = Path.Combine(VariabiliGlobali.strPathDocuments, CodPratica.ToString());
            if (CreaCartellaSeNonEsiste && !Directory.Exists(Percorso)) Directory.CreateDirectory(Percorso);
            return Percorso;
        }

        /// <summary>La cartella dei dati di un deposito telematico: strPathPctData\CodPratica\IdPct.</summary>
        public static string GetFolderPCT(long CodPratica, long IdPct, bool CreaCartellaSeNonEsiste)
        {
            string Percorso = Path.Combine(VariabiliGlobali.strPathPctData, CodPratica.ToString(), IdPct.ToString());
            if (CreaCartellaSeNonEsiste && !Directory.Exists(Percorso)) Directory.CreateDirectory(Percorso);
            return Percorso;
        }

        /// <summary>Riscrive il file XML togliendo i caratteri non ammessi da XML 1.0.</summary>
        public static void EliminaInvalidXmlChars(string PathFile)
        {
            // ReadAllText detects the encoding from a byte order mark, and the text is written
            // back as UTF-8 without one.
            string Testo = File.ReadAllText(PathFile);
            StringBuilder sb = new StringBuilder(Testo.Length);
            // Kept characters are tab, line feed, carriage return, the ranges 0x20–0xD7FF and
            // 0xE000–0xFFFD, and surrogate halves, so characters above 0xFFFF survive. Every other
            // control character is dropped.
            foreach (char c in Testo)
                if (c == 0x9 || c == 0xA || c == 0xD || (c >= 0x20 && c <= 0xD7FF) || (c >= 0xE000 && c <= 0xFFFD) || char.IsSurrogate(c))
                    sb.Append(c);
            File.WriteAllText(PathFile, sb.ToString(), new UTF8Encoding(false));
        }

        #endregion

        #region Nomi dei file

        /// <summary>
        /// Reserved punctuation plus control characters 0 to 31, a fixed list so the result does
        /// not depend only on what the runtime reports.
        /// </summary>
        private static readonly char[] CaratteriNonValidiWindows = "<>:\"/\\|?*".ToCharArray().Concat(Enumerable.Range(0, 32).Select(i => (char)i)).ToArray();

        /// <summary>I caratteri che Windows non ammette nei nomi dei file.</summary>
        public static char[] GetInvalidFileNameChars()
        {
            // Union adds the runtime's own list and removes duplicates.
            return CaratteriNonValidiWindows.Union(Path.GetInvalidFileNameChars()).ToArray();
        }

        /// <summary>Sostituisce con "_" i caratteri non ammessi da Windows.</summary>
        public static string GetValidFileNameWindows(string NomeFile)
        {
            char[] NonValidi = GetInvalidFileNameChars();
            // Each invalid character becomes a single "_", so the length changes only through the
            // final Trim: "a:b?.txt" gives "a_b_.txt".
            return new string(NomeFile.Select(c => NonValidi.Contains(c) ? '_' : c).ToArray()).Trim();
        }

        /// <summary>
        /// Nome file come lo vogliono le specifiche del Ministero: solo lettere non accentate, cifre, "_", "-" e ".";
        /// le lettere accentate perdono l'accento, gli altri caratteri diventano "_".
        /// </summary>
        public static string GetValidFileNameXministero(string NomeFile)
        {
            // FormD splits an accented letter into its base letter and a combining mark. Dropping
            // the marks and recomposing turns "è" into "e".
            string SenzaAccenti = new string(NomeFile.Normalize(NormalizationForm.FormD)
                .Where(c => CharUnicodeInfo.GetUnicodeCategory(c) != UnicodeCategory.NonSpacingMark).ToArray()).Normalize(NormalizationForm.FormC);
            // Anything left outside letters, digits, "_", "." and "-" becomes "_", spaces
            // included: "Atto è.pdf" gives "Atto_e.pdf". A letter that does not decompose, such as
            // "ß", also becomes "_".
            return Regex.Replace(SenzaAccenti, "[^A-Za-z0-9_.-]", "_");
        }

        /// <summary>
        /// One less than the classic Windows MAX_PATH of 260, which includes the terminating null.
        /// </summary>
        public const int LunghezzaMassimaPercorso = 259;

        /// <summary>Accorcia il nome (non l'estensione) perché Cartella\NomeFile non superi 259 caratteri.</summary>
        public static string CutFileNameIfTooLong(string Cartella, string NomeFile)
        {
            // Path.Combine inserts the separator when needed, so it is counted. Example: a
            // combined length of 265 gives Eccesso 6, and a 40-character name keeps its first 34
            // characters plus the extension.
            int Eccesso = Path.Combine(Cartella ?? "", NomeFile).Length - LunghezzaMassimaPercorso;
            if (Eccesso <= 0) return NomeFile;
            string Estensione = Path.GetExtension(NomeFile);
            string Nome = Path.GetFileNameWithoutExtension(NomeFile);
            // When the folder path alone leaves no room for even one character of the name, the
            // method throws instead of returning an empty name.
            if (Eccesso >= Nome.Length) throw new PathTooLongException("Il percorso della cartella " + Cartella + " è troppo lungo.");
            return Nome.Substring(0, Nome.Length - Eccesso) + Estensione;
        }

        public static string GetValidFileNameXministero_AndCutIfTooLong(string NomeFile, string Cartella)
        {
            return CutFileNameIfTooLong(Cartella, GetValidFileNameXministero(NomeFile));
        }

        /// <summary>Nome valido per Windows, accorciato e non già presente nella cartella.</summary>
        public static string PulisciAndAccorciaNomeFile(string Cartella, string NomeFile, List<string> NomiGiaPresenti)
        {
            // The order matters: characters are cleaned first, then the name is cut, then it is
            // made unique.
            string Nome = CutFileNameIfTooLong(Cartella, GetValidFileNameWindows(NomeFile));
            // With a null list the folder is read from disk. Passing a list lets the caller also
            // count names that are planned but not yet written.
            return NomiGiaPresenti == null ? GetNomeFileNonEsistente(Cartella, Nome) : GetNomeFileNonEsistente(NomiGiaPresenti, Nome);
        }

        public static string GetNomeFileNonEsistente(string Cartella, string NomeFile)
        {
            return GetNomeFileNonEsistente(GetNomiFileInCartella(Cartella), NomeFile);
        }

        /// <summary>NomeFile se libero, altrimenti "Nome (1).ext", "Nome (2).ext", … (confronto senza maiuscole).</summary>
        public static string GetNomeFileNonEsistente(List<string> NomiGiaPresenti, string NomeFile)
        {
            // The set ignores case, as Windows file names do, so an existing "ATTO.pdf" also
            // blocks "atto.pdf".
            HashSet<string> Presenti = new HashSet<string>(NomiGiaPresenti, StringComparer.OrdinalIgnoreCase);
            string Nome = Path.GetFileNameWithoutExtension(NomeFile), Estensione = Path.GetExtension(NomeFile);
            string Candidato = NomeFile;
            // The original name is tried first, then numbers from 1: with "atto.pdf" and "atto
            // (1).pdf" present, the result is "atto (2).pdf".
            for (int i = 1; Presenti.Contains(Candidato); i++)
                Candidato = Nome + " (" + i + ")" + Estensione;
            return Candidato;
        }

        #endregion

        #region Impronte

        public static string GetHashFile_MD5(string PathFile)
        {
            using (MD5 md5 = MD5.Create()) return GetHashFile(md5, PathFile);
        }

        public static string GetHashFile_Sha256(string PathFile)
        {
            using (SHA256 sha = SHA256.Create()) return GetHashFile(sha, PathFile);
        }

        /// <summary>L'impronta del file in esadecimale maiuscolo.</summary>
        private static string GetHashFile(HashAlgorithm Algoritmo, string PathFile)
        {
            // BitConverter produces "AB-CD-..."; removing the dashes leaves uppercase hex, 32
            // characters for MD5 and 64 for SHA-256.
            using (FileStream fs = File.OpenRead(PathFile))
                return BitConverter.ToString(Algoritmo.ComputeHash(fs)).Replace("-", "");
        }

        #endregion

        #region PDF

        /// <summary>Unisce i PDF nell'ordine dato in FileOutput. False (e log) se uno non si può leggere o scrivere.</summary>
        public static bool MergePDFs(string FileOutput, List<FileInfo> FilePdf)
        {
            try
            {
                // PdfSharp requires Import mode on a source document before its pages can be added
                // to another document. Pages keep the order of the list.
                using (PdfDocument Output = new PdfDocument())
                {
                    foreach (FileInfo Pdf in FilePdf)
                        using (PdfDocument Input = PdfReader.Open(Pdf.FullName, PdfDocumentOpenMode.Import))
                            foreach (PdfPage Pagina in Input.Pages)
                                Output.AddPage(Pagina);
                    // Saving happens only after every input has been read, so a failure on any
                    // input writes no output file.
                    Output.Save(FileOutput);
                }
                return true;
            }
            catch (Exception ex)
            {
                // Always logs under Generico and never shows a message box.
                GestioneErrori.WriteLogError(VarUtilities.LogType.Generico, ex);
                return false;
            }
        }

        #endregion

        #region Formati

        /// <summary>Byte in B, KB, MB o GB (multipli di 1024), con al più due decimali.</summary>
        public static string FormattaDimensioneFile(double Byte)
        {
            string[] Unita = { "B", "KB", "MB", "GB", "TB" };
            int i = 0;
            // Divides by 1024 until the value is below 1024 or the unit reaches TB: 1536 becomes
            // 1.5, shown as "1,5 KB" in Italian format. Sizes beyond 1024 TB stay in TB.
            while (Byte >= 1024 && i < Unita.Length - 1) { Byte /= 1024; i++; }
            // "0.##" drops trailing zeros, so 2048 gives "2 KB".
            return Byte.ToString("0.##", GetCultureITA()) + " " + Unita[i];
        }

        public static string FormattaBooleanToSiNo(bool Valore)
        {
            return Valore ? "Sì" : "No";
        }

        public static string FormattaBooleanToSiNo(object Valore)
        {
            // Null or any value that is not a bool gives "No".
            return Valore is bool && (bool)Valore ? "Sì" : "No";
        }

        public static string FormattaStringaEuro(double? Importo)
        {
            // N2 in it-IT uses dots for thousands and a comma for decimals: 1234.5 gives "€
            // 1.234,50", and null gives an empty string.
            return Importo.HasValue ? "€ " + Importo.Value.ToString("N2", GetCultureITA()) : "";
        }

        public static double ArrotondaDoubleDueCifre(double Valore)
        {
            // AwayFromZero sends halves up in magnitude: 0.125 gives 0.13, where the default
            // banker's rounding would give 0.12.
            return Math.Round(Valore, 2, MidpointRounding.AwayFromZero);
        }

        public static double CalcolaImportoPercentuale(double Importo, double Percentuale)
        {
            // Example: an amount of 200 at 22 percent gives 44.
            return ArrotondaDoubleDueCifre(Importo * Percentuale / 100);
        }

        public static CultureInfo GetCultureITA()
        {
            // GetCultureInfo returns a cached read-only culture, so callers cannot change the
            // shared formatting.
            return CultureInfo.GetCultureInfo("it-IT");
        }

        public static string GetDateTime_ddMMyyyy_HHmmss(DateTime Data)
        {
            // The invariant culture keeps "/" and ":" as written; with the current culture the
            // date separator could change.
            return Data.ToString("dd/MM/yyyy HH:mm:ss", CultureInfo.InvariantCulture);
        }

        // Data e numeri letti da testo come in Giurisprudenza.Libreria: data non valida → 01/01/1900, numero non valido → 0,
        // numerico = intero che sta in un long.
        public static DateTime GetDate(string Data)
        {
            DateTime Risultato;
            // TryParse uses the current culture, so "03/04/2020" is read day-first under Italian
            // settings. Any text that does not parse gives 1900-01-01 instead of an exception.
            return DateTime.TryParse(Data, out Risultato) ? Risultato : new DateTime(1900, 1, 1);
        }

        public static int GetInt(string Valore)
        {
            // Built on GetLong, so any text GetLong rejects gives 0.
            return (int)GetLong(Valore);
        }

        public static long GetLong(string Valore)
        {
            long Risultato;
            // Accepts an optional sign and surrounding white space, but not decimals or thousands
            // separators: "12.5", "" and null all give 0, as does a number too large for a long.
            return long.TryParse(Valore, out Risultato) ? Risultato : 0;
        }

        public static bool IsNumeric(string Valore)
        {
            long Risultato;
            // Same rule as GetLong: "12.5" and numbers beyond the long range are not numeric.
            return long.TryParse(Valore, out Risultato);
        }

        public static bool isNumeric(string Valore)
        {
            // Lower-case alias with the same result.
            return IsNumeric(Valore);
        }

        /// <summary>Il testo dell'attributo Description del valore, o il suo nome se non ne ha.</summary>
        public static string GetDescription(Enum Valore)
        {
            if (Valore == null) return "";
            // ToString gives the field name. For a number cast to the enum without a declared
            // name, or a combination of flags, no field is found and the plain ToString text is
            // returned.
            System.Reflection.FieldInfo Campo = Valore.GetType().GetField(Valore.ToString());
            DescriptionAttribute Attributo = Campo == null ? null : (DescriptionAttribute)Attribute.GetCustomAttribute(Campo, typeof(DescriptionAttribute));
            return Attributo != null ? Attributo.Description : Valore.ToString();
        }

        public static string GetDescription<T>(T Valore) where T : struct
        {
            // The cast goes through object; a struct that is not an enum throws
            // InvalidCastException.
            return GetDescription((Enum)(object)Valore);
        }

        /// <summary>Indirizzo e-mail nella forma nome@dominio.tld.</summary>
        public static bool VerificaIndirizzoMail(string Indirizzo)
        {
            return !string.IsNullOrWhiteSpace(Indirizzo)
                && Regex.IsMatch(Indirizzo.Trim(), @"^[A-Za-z0-9._%+'-]+@[A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?(\.[A-Za-z0-9]([A-Za-z0-9-]*[A-Za-z0-9])?)*\.[A-Za-z]{2,}$");
        }

        /// <summary>Maggiore se Versione1 è più recente di Versione2, Minore se più vecchia.</summary>
        public static VarUtilities.RisultatoConfronto ConfrontaVersioni(string Versione1, string Versione2)
        {
            // The other method's result is cast through int, so both enums must keep the same
            // numeric values for Maggiore, Minore and equal.
            return (VarUtilities.RisultatoConfronto)(int)UpdatesWithXml.CheckVersion.confrontaVersioni(Versione1, Versione2);
        }

        public static string GetVersioneDll(string PathDll)
        {
            return FileVersionInfo.GetVersionInfo(PathDll).FileVersion;
        }

        public static string GetVersioneAgendaStringata()
        {
            return Licenza.NOME_PRODOTTO + " " + VariabiliGlobali.VersioneAgenda + " (DB " + VariabiliGlobali.VersioneDB + ")";
        }

        /// <summary>La dimensione della busta PEC: gli allegati in base64 (4/3) con un a capo ogni 76 caratteri.</summary>
        public static long GetDimensioneRealeBustaPEC(long DimensioneAllegati)
        {
            // Base64 turns each group of 3 bytes into 4 characters, rounding up, and each full
            // 76-character line adds 2 line-break bytes. Example: 100 bytes give 136 characters,
            // one full line, so 138.
            long Base64 = (DimensioneAllegati + 2) / 3 * 4;
            return Base64 + Base64 / 76 * 2;
        }

        #endregion

        #region Numero di ruolo

        // Forme trattate: "numero/anno", "numero-sub/anno" e quella degli elenchi "descrizione__numero__anno/sub".
        private static void ScomponiRuolo(string Ruolo, out string Numero, out string Anno, out string Sub)
        {
            // Splitting on "__" recognises the list form; three or more pieces mean the last two
            // hold the number and "anno/sub".
            string[] Parti = Ruolo.Split(new[] { "__" }, StringSplitOptions.None);
            if (Parti.Length >= 3)
            {
                // Example: "Ricorso__1234__2020/1" gives number 1234, year 2020 and sub 1; without
                // "/1" the sub is empty.
                Numero = Parti[Parti.Length - 2].Trim();
                string[] AnnoSub = Parti[Parti.Length - 1].Split('/');
                Anno = AnnoSub[0].Trim();
                Sub = AnnoSub.Length > 1 ? AnnoSub[1].Trim() : "";
                return;
            }
            // Otherwise the last slash separates the year: "1234-2/2020" gives number 1234, sub 2
            // and year 2020, while "1234/2020" gives an empty sub.
            int Barra = Ruolo.LastIndexOf('/');
            // Text with no slash and fewer than three "__" pieces cannot be split, so every Estrai
            // method throws FormatException for it.
            if (Barra < 0) throw new FormatException("Numero di ruolo non valido: " + Ruolo);
            string NumeroSub = Ruolo.Substring(0, Barra).Trim();
            Anno = Ruolo.Substring(Barra + 1).Trim();
            // Only the first hyphen splits number from sub, so any later hyphen stays inside the
            // sub.
            int Trattino = NumeroSub.IndexOf('-');
            Numero = Trattino < 0 ? NumeroSub : NumeroSub.Substring(0, Trattino);
            Sub = Trattino < 0 ? "" : NumeroSub.Substring(Trattino + 1);
        }

        public static string EstraiNumeroRuolo(string Ruolo)
        {
            string Numero, Anno, Sub; ScomponiRuolo(Ruolo, out Numero, out Anno, out Sub);
            return Numero;
        }

        public static int EstraiAnnoRuolo(string Ruolo)
        {
            string Numero, Anno, Sub; ScomponiRuolo(Ruolo, out Numero, out Anno, out Sub);
            // Convert.ToInt32 throws FormatException when the year part is not numeric.
            return Convert.ToInt32(Anno);
        }

        public static string EstraiSubProcedimento(string Ruolo)
        {
            string Numero, Anno, Sub; ScomponiRuolo(Ruolo, out Numero, out Anno, out Sub);
            return Sub;
        }

        /// <summary>"numero/anno", o "numero-sub/anno" con un subprocedimento.</summary>
        public static string GetNumeroRuoloAccorpato(string Anno, string Numero, string SubProcedimento)
        {
            // Anno comes first among the parameters but last in the output: ("2020", "1234", " 2
            // ") gives "1234-2/2020".
            return Numero + (string.IsNullOrWhiteSpace(SubProcedimento) ? "" : "-" + SubProcedimento.Trim()) + "/" + Anno;
        }

        /// <summary>Il numero di ruolo su 8 cifre, con zeri a sinistra.</summary>
        public static string GetNumeroRuolo8Cifre(string Numero)
        {
            // Zeros are added only up to eight digits; longer numbers are unchanged, and null
            // gives "00000000".
            return (Numero ?? "").Trim().PadLeft(8, '0');
        }

        /// <summary>Il nome dell'ufficio giudiziario in forma breve (Trib., C.App., GdP …).</summary>
        public static string AbbreviaForo(string NomeForo)
        {
            if (string.IsNullOrEmpty(NomeForo)) return NomeForo;
            // Order matters because the first matching prefix wins. The longer "TRIBUNALE ..."
            // prefixes come before "TRIBUNALE DI " and "TRIBUNALE "; otherwise "TRIBUNALE PER I
            // MINORENNI DI X" would become "Trib. PER I MINORENNI DI X".
            string[,] Abbreviazioni = {
                { "TRIBUNALE ORDINARIO DI ", "Trib. " }, { "TRIBUNALE PER I MINORENNI DI ", "Trib.Min. " }, { "TRIBUNALE DI SORVEGLIANZA DI ", "Trib.Sorv. " },
                { "TRIBUNALE DI ", "Trib. " }, { "TRIBUNALE ", "Trib. " }, { "CORTE D'APPELLO DI ", "C.App. " }, { "CORTE DI APPELLO DI ", "C.App. " },
                { "GIUDICE DI PACE DI ", "GdP " }, { "CORTE SUPREMA DI CASSAZIONE", "Cassazione" } };
            for (int i = 0; i < Abbreviazioni.GetLength(0); i++)
                if (NomeForo.StartsWith(Abbreviazioni[i, 0], StringComparison.OrdinalIgnoreCase))
                    return Abbreviazioni[i, 1] + NomeForo.Substring(Abbreviazioni[i, 0].Length);
            return NomeForo;
        }

        #endregion

        #region Percorsi di Sfoglia

        public static void SetPercorsoSfoglia(FileDialog Dialog, SezioneAgenda Sezione = SezioneAgenda.Nessuna)
        {
            string Percorso = GetPercorsoSfoglia(Sezione);
            // The saved folder is used only while it still exists; otherwise the dialog keeps its
            // own default.
            if (!string.IsNullOrEmpty(Percorso) && Directory.Exists(Percorso))
                Dialog.InitialDirectory = Percorso;
        }

        /// <summary>Ricorda la cartella dell'ultimo file scelto, per la sezione.</summary>
        public static void UpdatePercorsoSfoglia(FileDialog Dialog, SezioneAgenda Sezione = SezioneAgenda.Nessuna)
        {
            // An empty FileName leaves the stored folder unchanged.
            if (string.IsNullOrEmpty(Dialog.FileName)) return;
            string Cartella = Path.GetDirectoryName(Dialog.FileName);
            switch (Sezione)
            {
                case SezioneAgenda.PCT: VariabiliGlobali.PercorsoSfoglia_PCT = Cartella; break;
                case SezioneAgenda.Notificazioni: VariabiliGlobali.PercorsoSfoglia_Notificazioni = Cartella; break;
                case SezioneAgenda.EmailGeneriche: VariabiliGlobali.PercorsoSfoglia_EmailGeneriche = Cartella; break;
                // Nessuna and Pratiche both land here and share one folder.
                default: PercorsoSfoglia_Altro = Cartella; break;
            }
        }

        /// <summary>
        /// Static and held only in memory: it starts empty, so the first dialog for these sections
        /// opens in the dialog's default folder.
        /// </summary>
        private static string PercorsoSfoglia_Altro = "";

        private static string GetPercorsoSfoglia(SezioneAgenda Sezione)
        {
            switch (Sezione)
            {
                case SezioneAgenda.PCT: return VariabiliGlobali.PercorsoSfoglia_PCT;
                case SezioneAgenda.Notificazioni: return VariabiliGlobali.PercorsoSfoglia_Notificazioni;
                case SezioneAgenda.EmailGeneriche: return VariabiliGlobali.PercorsoSfoglia_EmailGeneriche;
                default: return PercorsoSfoglia_Altro;
            }
        }

        #endregion

        #region Database

        /// <summary>Le e-mail scaricate che appartengono alla notificazione e hanno quel nome di file.</summary>
        public static DataTable GetNotificazioniEmail(long IdNotificazione, string FileEml)
        {
            // OleDb binds parameters by position, so the list order must match the placeholders.
            // Only the file name part of FileEml is compared, so its folder does not matter.
            List<OleDbParameter> Parametri = new List<OleDbParameter> {
                new OleDbParameter("IdNotificazione", IdNotificazione), new OleDbParameter("FileName", Path.GetFileName(FileEml)) };
            return DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda,
                "SELECT * FROM EmailScaricate WHERE IdNotificazione = @IdNotificazione AND FileName = @FileName", Parametri);
        }

        /// <summary>I codici dei tipi utente avvocato: avvocato dello studio e codifensore, più collaboratori e ausiliari se richiesti.</summary>
        public static List<int> GetTipologieAvvocatoInt(bool IncludiCollaboratori, bool IncludiAusiliari)
        {
            // The two lawyer types are always included; the flags add the other two.
            List<int> Tipi = new List<int> { (int)VariabiliGlobali.TipoUtente.AvvocatoStudio, (int)VariabiliGlobali.TipoUtente.Codifensore };
            if (IncludiCollaboratori) Tipi.Add((int)VariabiliGlobali.TipoUtente.Collaboratore);
            if (IncludiAusiliari) Tipi.Add((int)VariabiliGlobali.TipoUtente.Ausiliario);
            return Tipi;
        }

        /// <summary>Le opzioni di firma salvate (PAdES per i pdf, firma visibile, sistema di firma, driver bit4id).</summary>
        public static VariabiliGlobali.OpzioniFirmaDigitale GetSettingsFirmaDigitaleFromDb()
        {
            // Both values start false before they are passed to the settings reader.
            bool UsaPades = false, PadesVisibile = false;
            SettingsDB.GetParamConfig_Boolean(ref UsaPades, VarUtilities.ParametriDB.UsaFirmaPadesPerFirmarePDF);
            SettingsDB.GetParamConfig_Boolean(ref PadesVisibile, VarUtilities.ParametriDB.IsFirmaPadesVisibile);
            short Sistema, Bit4id;
            // A missing or non-numeric setting falls back to the defaults declared on Bit4Id; the
            // same applies to the next value.
            if (!short.TryParse(SettingsDB.GetParamConfig(VarUtilities.ParametriDB.FirmaDigitale_SistemaDiFirma), out Sistema))
                Sistema = (short)Utilities.Bit4Id.SistemaDiFirmaDiDefault;
            if (!short.TryParse(SettingsDB.GetParamConfig(VarUtilities.ParametriDB.FirmaDigitale_VersioneBit4id), out Bit4id))
                Bit4id = (short)Utilities.Bit4Id.VersioneBit4idDefault;
            return new VariabiliGlobali.OpzioniFirmaDigitale(UsaPades, PadesVisibile, (VariabiliGlobali.OpzioniFirmaDigitale.SistemaDiFirma)Sistema, (Utilities.Bit4Id.Bit4id_Type)Bit4id);
        }

        #endregion
    }
}
