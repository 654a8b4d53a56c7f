/*
 * Manages the backup zip files in the backup folder: it names them, lists them, chooses between a
 * full and an incremental backup, runs the backup and restores incremental ones. A file name
 * carries the backup's data: the prefix, a year-first timestamp in DateFormatBackup and, for an
 * incremental, "_Incrementale_Necessario_" followed by the name of the full zip it depends on.
 * GetDataBackup and Filebackup read those parts back out of the name. GetListaBackup drops
 * incrementals whose full zip is missing. Restoring an incremental backup extracts it and then
 * deletes the paths listed in a text file that came out of the zip.
 */
using System.IO;

using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;

using Utilities;
using AgendaSharp;
using Ionic.Zip;
using Ionic.Zlib;
using Ionic.Crc;

using System.ComponentModel;


namespace Agenda
{
    public static class Backup
    {
        public enum TipoBackup
        {
            [Description("Completo")]
            Completo,
            [Description("Incrementale")]
            Incrementale
        }

        public static string GetNomeBackupCompletoCorrispondente(string NomeFileZipIncrementale)
        {
            // With RemoveEmptyEntries, "backupT_Incrementale_Necessario_backupF.zip" splits into
            // "backupT_Incrementale" and "backupF.zip". A name without the interfix gives a single
            // piece, so the method returns "".
            var pezziNomeInc = NomeFileZipIncrementale.Split(new string[] { IncrementaleInterfixNecessario }, StringSplitOptions.RemoveEmptyEntries);

            return pezziNomeInc.Length > 1 ? pezziNomeInc[1] : ""; // il nome del file bak che ha originato questo file incrementale
        }
        public static Filebackup GetBackupCompletoCorrispondente(FileInfo FileZipIncrementale)
        {
            Filebackup fileBkCompletoCorrispondente = null;

            // An empty name means the file is not an incremental backup, so the method returns
            // null without scanning the directory.
            string nomeFilebakCompletoCorrispondente = GetNomeBackupCompletoCorrispondente(FileZipIncrementale.Name);
            if (!string.IsNullOrWhiteSpace(nomeFilebakCompletoCorrispondente))
            {
                // The full zip is searched for only in the incremental's own directory, with a
                // case-insensitive name match. If nothing matches, the method returns null.
                foreach (var file in FileZipIncrementale.Directory.EnumerateFiles()) // contiene anche quello corrispondente
                {
                    if (file.Name.EqualsIgnoreCase(nomeFilebakCompletoCorrispondente))
                    {
                        fileBkCompletoCorrispondente = new Filebackup(file);
                        break;
                    }
                }
            }

            return fileBkCompletoCorrispondente;
        }


        #region File zip


        public static List<Filebackup> GetListaBackup()
        {
            // Names start with the prefix and a year-first timestamp, so sorting by name in
            // descending order puts the newest first.
            var enuLista = new DirectoryInfo(VariabiliGlobali.strPathBackup)
                                .GetFiles("*.zip", SearchOption.TopDirectoryOnly)
                                .ToList().OrderByDescending(@file => @file.Name)
                                ;

            return Filebackup.ParseListaBackup(enuLista.ToList());
        }
        /// <summary>
        /// Restituisce il backup completo per fare un backup incrementale basato sull'ultimo backup completo corrispondente
        /// </summary>
        public static Filebackup GetUltimoBackupCompleto_PerBackupIncrementale()
        {
            // Only full backups whose name held a parseable timestamp are kept. The newest of them
            // is returned, or null if there are none.
            return GetListaBackup().Where(bak => bak.Tipologia == TipoBackup.Completo && bak.DataBackup != null).ToList().OrderByDescending(bak => bak.DataBackup.Value).FirstOrDefault();
        }

        #endregion


        #region Backup

        internal static string CreaNomeFileBackup_Completo(bool AggiungiPathDirectorybackup = true)
        {
            return CreaNomeFileBackup(TipoBackup.Completo, AggiungiPathDirectorybackup);
        }
        internal static string CreaNomeFileBackup_Incrementale(Filebackup BackupCompleto, bool AggiungiPathDirectorybackup = true)
        {
            return CreaNomeFileBackup(TipoBackup.Incrementale, AggiungiPathDirectorybackup, BackupCompleto);
        }
        private static string CreaNomeFileBackup(TipoBackup TipologiaBackup, bool AggiungiPathDirectorybackup = true, Filebackup BackupCompleto = null)
        {
            // The folder path is joined without adding a separator, so the result depends on
            // strPathBackup already ending with one.
            string strNomeBackup = AggiungiPathDirectorybackup ? VariabiliGlobali.strPathBackup : "";

            strNomeBackup += BackupPrefix + DateTime.Now.ToString(DateFormatBackup);

            // BackupCompleto must not be null here. Its name already ends in ".zip", so an
            // incremental name such as "backupT_Incrementale_Necessario_backupF.zip" skips the
            // extension check below.
            if (TipologiaBackup == TipoBackup.Incrementale)
                strNomeBackup += "_Incrementale" + IncrementaleInterfixNecessario + BackupCompleto.FileZip.Name;

            if (!strNomeBackup.EndsWith(".zip"))
                strNomeBackup += ".zip";

            return strNomeBackup;
        }

        public static DateTime? GetDataBackup(string NomeFileZip)
        {
            // Replace removes every "backup", including the one in the embedded full name. For
            // example, "backupT_Incrementale_Necessario_backupF" becomes
            // "T_Incrementale_Necessario_F", and cutting at "_Incrementale" leaves "T".
            NomeFileZip = Path.GetFileNameWithoutExtension(NomeFileZip).Replace(BackupPrefix, "");

            int i = NomeFileZip.IndexOfIgnoreCase(BackupSuffix_Incrementale);

            if (i >= 0)
                NomeFileZip = NomeFileZip.Remove(i);
            
            DateTime dataBkp;
            // The parse is exact and uses the invariant culture, so a name that does not follow
            // the pattern yields null instead of a guessed date.
            if (DateTime.TryParseExact(NomeFileZip, DateFormatBackup, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out dataBkp))
                return dataBkp;
            
            return null;
        }


        public static FormTipoBackup.TipologiaBackupScelta DecidiTipologiaBackup()
        {
            FormTipoBackup.TipologiaBackupScelta tipoBackup = FormTipoBackup.TipologiaBackupScelta.Completo;

            OpzioniBackup opzBakCorrenti = OpzioniBackup.GetFromDb();

            DateTime? dataUltBackCompleto = DbUtils.GetDataUltimoBackupCompleto();
            // A full backup is forced when no full backup date is recorded, or when that date plus
            // the configured days has been reached. For example, with 31 days and a last full
            // backup 31 days ago, 31 <= 31 forces a full one.
            if (
                    dataUltBackCompleto == null || dataUltBackCompleto.Value.Date.AddDays(opzBakCorrenti.ForzaBackupCompletoOgniTotGiorni) <= DateTime.Today.Date
               )
            {
                tipoBackup = FormTipoBackup.TipologiaBackupScelta.Completo;
            }
            else if (opzBakCorrenti.ProponiBackupIncrementaleSePossibile)
            {
                // The user is asked only if a usable full zip exists on disk. The date checked
                // above comes from the database, not from the zip files.
                if (Backup.GetUltimoBackupCompleto_PerBackupIncrementale() != null)
                {
                    tipoBackup = FormTipoBackup.ChiediTipoBackup();
                }
            }

            return tipoBackup;
        }


        /// <summary>
        /// Esegue il backup e ritorna a che backup si è arrivati alla fine
        /// </summary>
        public static TipoBackup EseguiBackup(TipoBackup TipoBackupDaLanciare, List<string> FoldersToAdd, string BasePath)
        {
            OpzioniBackup opzioniBackup = OpzioniBackup.GetFromDb();

            // The return value tells the caller which kind of backup actually ran.
            if (TipoBackupDaLanciare == TipoBackup.Incrementale)
            {
                if (DotNetZip.CreaZipIncrementale(FoldersToAdd, BasePath, opzioniBackup.LivelloCompressione))
                    return TipoBackup.Incrementale;
                else
                {
                    // When the incremental is not feasible, the method calls itself once with
                    // Completo. That branch does not recurse again.
                    return EseguiBackup(TipoBackup.Completo, FoldersToAdd, BasePath);
                }
            }
            else
            {
                DotNetZip.CreaZipCompleto(FoldersToAdd, opzioniBackup.LivelloCompressione);

                return TipoBackup.Completo;
            }
        }
        #endregion


        #region Restore

        public static void RipristinaBackupIncrementale(string zipFullPath, string OutputDirectory)
        {
            Restore.EstraiZip(zipFullPath, OutputDirectory);
            // Deletion must follow extraction, because the list of paths to delete comes out of
            // the zip.
            EliminaFileNonPiùPresenti(OutputDirectory);
        }
        private static void EliminaFileNonPiùPresenti(string OutputDirectory)
        {
            string fileDaEliminare = Path.Combine(OutputDirectory, Backup.NomeFileRobaDaEliminareNelRestore);
            if (File.Exists(fileDaEliminare))
            {
                // Each remaining line holds a kind ("Cartella" or "File"), the separator and a
                // path relative to the output folder.
                List<string> lstRisorseDaEliminare = File.ReadAllLines(fileDaEliminare).Skip(1).ToList(); // il primo è quello del bak completo originario

                foreach (var riga in lstRisorseDaEliminare.Where(riga => !string.IsNullOrWhiteSpace(riga)))
                {
                    var pezzi = riga.Split(new string[] { Backup.SeparatoreFileRobaDaEliminareNelRestore }, StringSplitOptions.None);

                    string entryDaEliminare;
                    // Paths that are empty or that resolve outside OutputDirectory are skipped.
                    if (!TryGetPathInterno(OutputDirectory, pezzi[1], out entryDaEliminare))
                        continue;

                    // Any kind other than "Cartella" is deleted as a file.
                    if (pezzi[0].EqualsIgnoreCase(FileRobaDaEliminare_Cartella))
                        Utilita.DeleteDirectory(entryDaEliminare, true, true);
                    else
                        Utilita.DeleteFile(entryDaEliminare);
                }

                // Elimino file richieste
                Utilita.DeleteFile(fileDaEliminare, false, false, VarUtilities.LogType.BackupRestore);
            }
        }
        /// <summary>
        /// Risolve il percorso relativo rispetto alla cartella base; ritorna false se il risultato esce dalla cartella base
        /// </summary>
        private static bool TryGetPathInterno(string CartellaBase, string PercorsoRelativo, out string PercorsoCompleto)
        {
            PercorsoCompleto = null;
            if (string.IsNullOrWhiteSpace(PercorsoRelativo))
                return false;

            // An empty base falls back to the current directory. The trailing separator added next
            // stops a sibling such as "C:\Data2" from passing the prefix check for "C:\Data".
            string baseCompleta = string.IsNullOrEmpty(CartellaBase) ? Directory.GetCurrentDirectory() : Path.GetFullPath(CartellaBase);
            if (!baseCompleta.EndsWith(Path.DirectorySeparatorChar.ToString()))
                baseCompleta += Path.DirectorySeparatorChar;

            // Leading slashes are trimmed so that Path.Combine does not treat the relative part as
            // rooted and drop the base. GetFullPath then collapses "..", so "..\x" ends up outside
            // the base and the method returns false.
            string percorso = Path.GetFullPath(Path.Combine(baseCompleta, PercorsoRelativo.TrimStart('\\', '/')));
            if (!percorso.StartsWith(baseCompleta, StringComparison.OrdinalIgnoreCase))
                return false;

            PercorsoCompleto = percorso;
            return true;
        }

        #endregion
        public class Filebackup
        {
            /// <summary>
            /// Ricavato a partire dal nome del file
            /// </summary>
            public DateTime? DataBackup;
            public FileInfo FileZip;
            public TipoBackup Tipologia;
            public long DimensioneFile;

            public Filebackup(FileInfo FileZip)
            {
                // DataBackup is null when the name does not parse.
                DataBackup = GetDataBackup(FileZip.Name);
                this.FileZip = FileZip;
                // An incremental is recognised only by "_Incrementale" appearing in its name,
                // matched without regard to case.
                Tipologia = FileZip.Name.ContainsIgnoreCase(BackupSuffix_Incrementale) ? TipoBackup.Incrementale : TipoBackup.Completo;
                this.DimensioneFile = FileZip == null ? 0 : FileZip.Length;
            }

            /// <summary>
            /// Rimuove dalla lista i backup incrementali senza il backup completo corrispondente
            /// </summary>
            public static List<Filebackup> ParseListaBackup(List<FileInfo> ElencoFileZip)
            {
                List<Filebackup> lstRitorno = new List<Filebackup>(ElencoFileZip.Count);
                foreach (FileInfo fileInfo in ElencoFileZip)
                    lstRitorno.Add(new Filebackup(fileInfo));

                // Controllo che, a partire dai backup incrementali, ci sia il backup base
                List<Filebackup> lstBackupDaEliminare = new List<Filebackup>();
                // Each incremental is checked against the files on disk in its own directory, not
                // against this list.
                foreach (var bck in lstRitorno)
                {
                    if (bck.Tipologia == TipoBackup.Incrementale && GetBackupCompletoCorrispondente(bck.FileZip) == null)
                        lstBackupDaEliminare.Add(bck);
                }
                // Removal is done in a second loop because removing items inside the first foreach
                // would throw.
                foreach (var bck in lstBackupDaEliminare)
                    lstRitorno.Remove(bck);

                return lstRitorno;
            }
        }


        public class OpzioniBackup
        {
            public DotNetZip.LivelloDiCompressione LivelloCompressione;
            public bool ProponiBackupIncrementaleSePossibile;
            /// <summary>
            /// Il backup è forzato a completo quando passano più di tot giorni dall'ultimo bak completo
            /// </summary>
            public Int16 ForzaBackupCompletoOgniTotGiorni;
            /// <summary>
            /// Ogni quanti giorni consigliare di eseguire il backup
            /// </summary>
            public Int16 EseguiBackupOgniTotGiorni;


            public OpzioniBackup(DotNetZip.LivelloDiCompressione LivelloCompressione, bool ProponiBackupIncrementaleSePossibile, Int16 ForzaBackupCompletoOgniTotGiorni, Int16 EseguiBackupOgniTotGiorni)
            {
                this.LivelloCompressione = LivelloCompressione;
                this.ProponiBackupIncrementaleSePossibile = ProponiBackupIncrementaleSePossibile;
                this.ForzaBackupCompletoOgniTotGiorni = ForzaBackupCompletoOgniTotGiorni;
                this.EseguiBackupOgniTotGiorni = EseguiBackupOgniTotGiorni;
            }


            public static OpzioniBackup GetFromDb()
            {
                string strTmpLivelloComp = SettingsDB.GetParamConfig(VarUtilities.ParametriDB.OpzioniBackup_LivelloCompressione);
                // A missing setting defaults to MassimaVelocita. A stored value is read back as
                // the enum's Int16 number.
                Int16 shrLivelloComp = string.IsNullOrWhiteSpace(strTmpLivelloComp) ? (Int16)DotNetZip.LivelloDiCompressione.MassimaVelocita : Convert.ToInt16(strTmpLivelloComp);

                // The value starts at true and is passed by reference, so the stored setting can
                // overwrite it.
                bool bolProponiBackupIntelligente = true;
                SettingsDB.GetParamConfig_Boolean(ref bolProponiBackupIntelligente, VarUtilities.ParametriDB.OpzioniBackup_ProponiIncrementale);

                string strTmpOgniQuantoGiorniBackup = SettingsDB.GetParamConfig(VarUtilities.ParametriDB.OpzioniBackup_OgniTotGiorniEseguiBak);
                // A missing setting defaults to 15 days, and one for full backups defaults to 31.
                Int16 shrOgniQuantoGiorniBackup = !string.IsNullOrWhiteSpace(strTmpOgniQuantoGiorniBackup) ? Convert.ToInt16(strTmpOgniQuantoGiorniBackup) : (Int16)MaxGiorniBackupAllaChiusura;

                string strTmpOgniQuantoFareBackupCompleto = SettingsDB.GetParamConfig(VarUtilities.ParametriDB.OpzioniBackup_OgniTotGiorniBakCompleto);
                Int16 shrOgniQuantoFareBackupCompleto = !string.IsNullOrWhiteSpace(strTmpOgniQuantoFareBackupCompleto) ? Convert.ToInt16(strTmpOgniQuantoFareBackupCompleto) : (Int16)MaxGiorniBackupCompleto;

                // The constructor takes the full-backup interval before the backup reminder
                // interval, and the arguments are passed in that order.
                return new OpzioniBackup((DotNetZip.LivelloDiCompressione)shrLivelloComp, bolProponiBackupIntelligente, shrOgniQuantoFareBackupCompleto, shrOgniQuantoGiorniBackup);
            }

            public static void AggiornaNelDb(DotNetZip.LivelloDiCompressione LivelloCompressione, bool ProponiBackupIncrementaleSePossibile, Int16 ForzaBackupCompletoOgniTotGiorni, Int16 EseguiBackupOgniTotGiorni)
            {
                // The enum is stored as its short number, which GetFromDb reads back with
                // Convert.ToInt16.
                SettingsDB.SetParamConfig(VarUtilities.ParametriDB.OpzioniBackup_LivelloCompressione, ((short)LivelloCompressione).ToString());
                SettingsDB.SetParamConfig(VarUtilities.ParametriDB.OpzioniBackup_ProponiIncrementale, ProponiBackupIncrementaleSePossibile.ToString());
                SettingsDB.SetParamConfig(VarUtilities.ParametriDB.OpzioniBackup_OgniTotGiorniBakCompleto, ForzaBackupCompletoOgniTotGiorni.ToString());
                SettingsDB.SetParamConfig(VarUtilities.ParametriDB.OpzioniBackup_OgniTotGiorniEseguiBak, EseguiBackupOgniTotGiorni.ToString());
            }
        }

        public const Int16 MaxGiorniBackupAllaChiusura = 15;
        public const Int16 MaxGiorniBackupCompleto = 31;

        public const string NomeFileRobaDaEliminareNelRestore = "Cartelle_File_DaEliminare.txt";
        /// <summary>
        /// This separator, a semicolon followed by four spaces, splits each line of the deletion
        /// list into kind and path. The code that writes the list must use the same value.
        /// </summary>
        public const string SeparatoreFileRobaDaEliminareNelRestore = ";    ";
        public const string FileRobaDaEliminare_Cartella = "Cartella";
        public const string FileRobaDaEliminare_File = "File";
        /// <summary>
        /// The same interfix both builds incremental names and splits them to find the full zip.
        /// </summary>
        const string IncrementaleInterfixNecessario = "_Necessario_";
        const string BackupPrefix = "backup";
        const string BackupSuffix_Incrementale = "_Incrementale";
        /// <summary>
        /// The timestamp format is year first, which keeps file names in date order when sorted as
        /// text.
        /// </summary>
        private const string DateFormatBackup = "yyyy.MM.dd_HH.mm.ss";
    }
}
