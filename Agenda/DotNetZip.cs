using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

using Utilities;
using AgendaSharp;
using Ionic.Zip;
using Ionic.Zlib;
using Ionic.Crc;
using sysIO = System.IO;

namespace Agenda
{
    public static class DotNetZip
    {
        private static CRC32 Crc32Calculator = new CRC32();

        /// <summary>
        /// These numbers are what OpzioniBackup stores in the database.
        /// </summary>
        public enum LivelloDiCompressione : Int16
        {
            MassimaVelocita = 1,
            MassimaCompressione = 2
        }

        private static CompressionLevel ConvertCompressionLevel(DotNetZip.LivelloDiCompressione Livello)
        {
            if (Livello == DotNetZip.LivelloDiCompressione.MassimaVelocita)
                return CompressionLevel.BestSpeed;
            else if (Livello == DotNetZip.LivelloDiCompressione.MassimaCompressione)
                return CompressionLevel.BestCompression;
            else
                return CompressionLevel.Default;
        }

        internal static void ChiudiFileZip(ZipFile zip, DotNetZip.LivelloDiCompressione LivelloCompressione)
        {
            // AsNecessary switches to Zip64 only when size or entry count exceeds the classic zip
            // limits.
            zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
            zip.CompressionLevel = ConvertCompressionLevel(LivelloCompressione); // 1 max velocità, 2 compressione migliore
            zip.Comment = GetCommentoZip();
            zip.Save();
        }
        /// <summary>
        /// Rimuove il percorso base del backup. Il percorso risultante viene utilizzato per ripristinare le entries dello zip.
        /// Se il path passato non contiene il percorso di backup ritorna così com è
        /// </summary>
        private static string RimuoviBasePath(string FullPath)
        {
            // The base path is matched anywhere but cut from the start, so it must be a prefix.
            // With strBasePath "C:\Agenda\", the path "C:\Agenda\Dati\a.doc" becomes "Dati\a.doc".
            // The match is case-sensitive.
            if (FullPath.Contains(VariabiliGlobali.strBasePath))
                return FullPath.Substring(VariabiliGlobali.strBasePath.Length);
            else
                return FullPath;
        }
        private static void AddDirectoryDiAgendaToZip(ZipFile zip, string FullPathDirectory)
        {
            zip.AddDirectory(FullPathDirectory, RimuoviBasePath(FullPathDirectory));
        }
        private static void AddFileDiAgendaToZip(ZipFile zip, string FullPathFile)
        {
            // The file goes under its relative folder, so extraction rebuilds the tree.
            zip.AddFile(FullPathFile, Path.GetDirectoryName(RimuoviBasePath(FullPathFile)));
        }

        public static void CreaZipCompleto(List<string> FoldersToAdd, LivelloDiCompressione LivelloCompressione)
        {
            // The null and zero arguments mark a complete backup. The work runs inside the form.
            new FormWaitBackup(FoldersToAdd, LivelloCompressione, null, null, null, 0L);
        }
        /// <returns> True se il backup incrementale e' fattibile, se torna false il programma dovra' rilanciare un backup completo </returns>
        public static bool CreaZipIncrementale(List<string> FoldersToAdd, string BasePath, LivelloDiCompressione LivelloCompressione)
        {
            Int32 conta = 0;
            Backup.Filebackup backupCompletoDaCuiPartire = Backup.GetUltimoBackupCompleto_PerBackupIncrementale();
            if (backupCompletoDaCuiPartire == null)
            {
                throw new Exception("Backup incrementale non possibile: non è stato trovato nessun backup completo con nome del file compatibile");
            }
            Dictionary<string, bool> dicFileAndFoldersAlreadyPresents = null;
            Dictionary<string, bool> dicFilesNonPiùEsistenti = new Dictionary<string, bool>(); // Name dir or path file
            long dimensioneTotaleFileDaCopiare = 0;
            
            try
            {
                // A failure opening or reading the archive leaves the dictionary null, which
                // forces a complete backup below. A failure on a single entry only drops that
                // entry, and this includes a duplicate key after trimming.
                using (ZipFile zip = ZipFile.Read(backupCompletoDaCuiPartire.FileZip.FullName))
                {
                    dicFileAndFoldersAlreadyPresents = new Dictionary<string, bool>(zip.Entries.Count);

                    foreach (var entry in zip.EntriesSorted)
                    {
                        try
                        {
                            bool esiste = false;
                            // Zip names use "/". Keys are later compared case-sensitively with
                            // DirectoryInfo.FullName, so BasePath must be absolute and spelled the
                            // same way.
                            string fullPathEntry = Path.Combine(BasePath, entry.FileName.Replace("/", @"/"));
                            if (entry.IsDirectory)
                                esiste = Directory.Exists(fullPathEntry);
                            else
                                esiste = File.Exists(fullPathEntry);

                            // Every file entry of the complete archive is counted, whether or not
                            // it still exists.
                            if (!entry.IsDirectory)
                                dimensioneTotaleFileDaCopiare += entry.UncompressedSize;
                            if (esiste)
                            {
                                // Non potendo verificare le date delle Directory le lascio cmq nel dizionario
                                while (fullPathEntry.EndsWith(@"/"))
                                    fullPathEntry = fullPathEntry.Substring(0, fullPathEntry.Length - 1);

                                // Folders are always false: only their presence matters.
                                bool isFileModificato = !entry.IsDirectory && !FileUguali(fullPathEntry, entry);
                                dicFileAndFoldersAlreadyPresents.Add(fullPathEntry, isFileModificato);
                            }
                            else
                                dicFilesNonPiùEsistenti.Add(fullPathEntry, entry.IsDirectory);
                        }
                        catch (Exception)
                        {
                        }
                    }
                    conta = zip.Entries.Count;
                }
            }
            catch (Exception)
            {
            }

            // Se meno del 70 percento dei file è ancora presente oppure più del 70% dei file presenti è modificato allora backup completo
            if (
                dicFileAndFoldersAlreadyPresents == null
                ||
                dicFileAndFoldersAlreadyPresents.Count < (conta * 7 / 10)
                ||
                dicFileAndFoldersAlreadyPresents.Count(coppia => coppia.Value) >= (dicFileAndFoldersAlreadyPresents.Count * 7 / 10)
                )
                return false;

            // The thresholds use integer division. With 10 entries, 6 present forces a complete
            // backup, and so do 7 of 10 present being modified. An empty archive always forces
            // one, since 0 >= 0.
            new FormWaitBackup(FoldersToAdd, LivelloCompressione, backupCompletoDaCuiPartire, dicFileAndFoldersAlreadyPresents, dicFilesNonPiùEsistenti, dimensioneTotaleFileDaCopiare);

            // The outcome is read from this global after the form's constructor returns.
            return VariabiliGlobali.procedereConBackupIncrementale;
        }
        /// <summary>
        /// Per i file rimasti navigo in tutte le sottocartelle e aggiungo solo i file modificati
        /// </summary>
        private static long AggiungiCartelleAndFile(ZipFile zipIncrementale, DirectoryInfo Cartella, Dictionary<string, bool> FileAndFoldersGiàPresentiNelloZip)
        {
            // A folder missing from the complete archive is added whole, and its size is not
            // counted. Only files added one by one contribute to the total.
            long retDimensioneIncrementalData = 0;

            string fullPathCartella = Cartella.FullName;
            while (fullPathCartella.EndsWith(@"\"))
                fullPathCartella = fullPathCartella.Substring(0, fullPathCartella.Length - 1);

            if (!FileAndFoldersGiàPresentiNelloZip.ContainsKey(fullPathCartella))
                AddDirectoryDiAgendaToZip(zipIncrementale, Cartella.FullName);
            else
            {
                // Prima aggiungo tutti i file che non sono già presenti oppure sono modificati
                foreach (var subFile in Cartella.EnumerateFiles())
                {
                    bool aggiungere = false;
                    // A file is added if the archive lacks it or it is flagged modified. Unchanged
                    // files are skipped.
                    if (FileAndFoldersGiàPresentiNelloZip.ContainsKey(subFile.FullName))
                    {
                        if (FileAndFoldersGiàPresentiNelloZip[subFile.FullName])
                            aggiungere = true;
                    }
                    else
                        aggiungere = true;

                    if (aggiungere)
                    {
                        retDimensioneIncrementalData += subFile.Length;
                        AddFileDiAgendaToZip(zipIncrementale, subFile.FullName);
                    }
                }
                // Poi aggiungo le cartelle (o se ci sono file nuovi da aggiungere che non c'erano prima oppure se sono cartelle non presenti)
                foreach (var subCart in Cartella.EnumerateDirectories())
                    retDimensioneIncrementalData += AggiungiCartelleAndFile(zipIncrementale, subCart, FileAndFoldersGiàPresentiNelloZip);

            }

            return retDimensioneIncrementalData;
        }
        /// <summary>
        /// A parte l'equals del LastModified funzionano più o meno tutti gli altri controlli. Infatti assumiamo che aggiungendo i file con il metodo
        /// AddFile quello aggiunto abbia lo stesso LastModified del file già esistente.
        /// </summary>
        private static bool FileUguali(string FullPathFIle, ZipEntry FileNelloZip)
        {
            // A different size counts as changed without checking the time. Otherwise the
            // timestamps must be exactly equal.
            FileInfo fileVecchio = new FileInfo(FullPathFIle);
            if (fileVecchio.Length != FileNelloZip.UncompressedSize)
                return false;
            else
                return fileVecchio.LastWriteTimeUtc.Equals(FileNelloZip.ModifiedTime);
        }
        private static string GetCommentoZip()
        {
            DateTime dt = DateTime.Now;
            return "Backup creato con Agenda Legale v." + VersioneAgenda.GetVersioneAttuale().Stringa + Environment.NewLine +
                " il " + dt.ToString(VariabiliGlobali.ddMMyyyy_HHmmss);
        }
        
        /// <summary>
        /// Crea una stringa con la/le cartelle e file da eliminare dopo un backup incrementale.
        /// Intanto crea il txt da metterequi e dopo aggiungere il file.
        /// </summary>
        /// <returns> Il nome del file txt giusto creato </returns>
        private static string CreaFileRobaDaEliminare(Dictionary<string, bool> CartelleAndFilesNonPiùEsistenti, Backup.Filebackup BackupCompleto)
        {
            if (!Directory.Exists(VariabiliGlobali.strPathTempLocale))
                Directory.CreateDirectory(VariabiliGlobali.strPathTempLocale);
            string fileOut = Path.Combine(VariabiliGlobali.strPathTempLocale, Backup.NomeFileRobaDaEliminareNelRestore);
            // If a previous list cannot be deleted, "" is returned and nothing is written.
            if (!Utilita.DeleteFile(fileOut))
                return "";

            List<string> listPathToExport = new List<string>(CartelleAndFilesNonPiùEsistenti.Count + 1);

            // Inserisco su righe successive nome del backup complety di riferimento
            listPathToExport.Add(BackupCompleto.FileZip.Name);

            foreach (var kvp in CartelleAndFilesNonPiùEsistenti)
            {
                bool currEntryIsDirectory = kvp.Value;
                // Keys must start with strBasePath. Any leading separator left here is trimmed
                // again on restore.
                string currpath = kvp.Key.Remove(0, VariabiliGlobali.strBasePath.Length);
                while (currpath.EndsWith(@"\"))
                    currpath = currpath.Substring(0, currpath.Length - 1);

                string fullRowPath = (currEntryIsDirectory ? Backup.FileRobaDaEliminare_Cartella : Backup.FileRobaDaEliminare_File)
                                        + Backup.SeparatoreFileRobaDaEliminareNelRestore + currpath;
                listPathToExport.Add(fullRowPath);
            }

            File.WriteAllLines(fileOut, listPathToExport);

            return fileOut;
        }
    }
}
