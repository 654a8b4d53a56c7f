/*
 * Restores a backup zip into an extraction folder. EstraiZip only builds the wait form and reports
 * success unless its DialogResult is Abort. EstraiBackup_NonFunzionante walks the archive itself.
 * It skips entries that resolve outside the target folder and extracts the rest with overwrite.
 * When an extraction fails, it classifies the file by its original folder under strBasePath and
 * retries under a new name. It returns the list of renamed files so callers can relate old and new
 * names.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Windows.Forms;
using AgendaSharp;
using Ionic.Zip;
using Utilities;

using VarUtils = Utilities.VarUtilities;

namespace Agenda
{
    public static class Restore
    {
        public static bool EstraiZip(string zipFullPath, string outputDirectory)
        {
            // The result is read right after construction; any DialogResult other than Abort,
            // including None, counts as success.
            return new FormWaitRestore(zipFullPath, outputDirectory).DialogResult != DialogResult.Abort;
        }

        public static List<NomeFileModificato> EstraiBackup_NonFunzionante(string pathZip, string strPathExtraction)
        {
            List<NomeFileModificato> FileRinominati = new List<NomeFileModificato>();

            using (ZipFile Archivio = ZipFile.Read(pathZip))
            {
                foreach (ZipEntry Voce in Archivio)
                {
                    // Zip entries use forward slashes. Converting them lets Path helpers split
                    // folder and name, for example "Doc/a.txt" gives folder "Doc" and name
                    // "a.txt".
                    string NomeRelativo = Voce.FileName.Replace("/", "\\");
                    string CartellaDestinazione = Path.Combine(strPathExtraction, Path.GetDirectoryName(NomeRelativo));

                    // Entries whose folder resolves outside strPathExtraction, or whose name is
                    // "." or "..", are skipped before any folder is created.
                    if (!VoceDentroCartella(CartellaDestinazione, Path.GetFileName(NomeRelativo), strPathExtraction))
                    {
                        continue;
                    }

                    if (!Directory.Exists(CartellaDestinazione))
                    {
                        Directory.CreateDirectory(CartellaDestinazione);
                    }

                    // The directory check comes after folder creation, so empty directory entries
                    // still produce their folder.
                    if (Voce.IsDirectory)
                    {
                        continue;
                    }

                    try
                    {
                        Voce.Extract(strPathExtraction, ExtractExistingFileAction.OverwriteSilently);
                    }
                    catch (Exception ex)
                    {
                        string NomeFile = Path.GetFileName(NomeRelativo);
                        string CartellaOriginale = Path.Combine(VariabiliGlobali.strBasePath, Path.GetDirectoryName(NomeRelativo));
                        // The type is taken from the folder the file had under strBasePath, not
                        // from the extraction folder.
                        TipoFileRestore TipoDiFile = CercaNomeFileLungo(NomeFile, CartellaOriginale + "\\");

                        // An unrecognised file shows the error and then rethrows. That ends the
                        // loop and leaves the archive through the using block, so no list is
                        // returned.
                        if (TipoDiFile == TipoFileRestore.Sconosciuto)
                        {
                            GestisciEccezioneFileGenerica(ex, NomeRelativo);
                            throw;
                        }

                        // The second extraction writes through a stream to a name chosen here, so
                        // the entry's own path is not used again.
                        string NuovoNome = Utilita.PulisciAndAccorciaNomeFile(CartellaDestinazione, NomeFile, null);

                        try
                        {
                            using (FileStream Flusso = new FileStream(Path.Combine(CartellaDestinazione, NuovoNome), FileMode.Create))
                            {
                                Voce.Extract(Flusso);
                            }
                            // The entry is recorded only when the renamed extraction succeeds. A
                            // failure here is reported and the loop goes on with the next entry.
                            FileRinominati.Add(new NomeFileModificato(NomeFile, NuovoNome, CartellaOriginale, TipoDiFile));
                        }
                        catch (Exception exRinomina)
                        {
                            GestisciEccezioneFileGenerica(exRinomina, NomeRelativo);
                        }
                    }
                }
            }

            return FileRinominati;
        }

        /// <summary>
        /// Both paths are made absolute and end in a separator before the prefix test. With base
        /// "C:\R", folder "C:\R\Doc" becomes "C:\R\Doc\", which starts with "C:\R\", so the result
        /// is true. "C:\R2" fails because "C:\R2\" does not start with "C:\R\". An entry "..\x"
        /// gives folder "C:\" and is rejected. An empty argument stands for the current directory.
        /// </summary>
        private static bool VoceDentroCartella(string cartella, string nomeFile, string cartellaBase)
        {
            if (nomeFile == "." || nomeFile == "..")
            {
                return false;
            }
            string separatore = Path.DirectorySeparatorChar.ToString();
            string baseCompleta = Path.GetFullPath(string.IsNullOrEmpty(cartellaBase) ? Directory.GetCurrentDirectory() : cartellaBase);
            if (!baseCompleta.EndsWith(separatore)) { baseCompleta += separatore; }
            string cartellaCompleta = Path.GetFullPath(string.IsNullOrEmpty(cartella) ? Directory.GetCurrentDirectory() : cartella);
            if (!cartellaCompleta.EndsWith(separatore)) { cartellaCompleta += separatore; }
            return cartellaCompleta.StartsWith(baseCompleta, StringComparison.OrdinalIgnoreCase);
        }

        private static TipoFileRestore CercaNomeFileLungo(string nomeFileWithExt, string FullFolderName)
        {
            string CartellaNotificazioni = "Notificazioni\\";
            string CartellaDocumenti = "_Documents\\";
            string CartellaEmail = "Email\\";
            string CartellaPCT = "PCT_DATA\\";

            try
            {
                // This test must come before the _Documents test alone, or notification
                // attachments would be classed as DocumentoPratica. For example,
                // "...\Notificazioni\12\_Documents\" gives AllegatoNotificazione.
                if (FullFolderName.Contains(CartellaNotificazioni) && FullFolderName.Contains(CartellaDocumenti))
                {
                    return TipoFileRestore.AllegatoNotificazione;
                }
                // Contains is case-sensitive, so "_documents\" would not match and the file would
                // fall through to Sconosciuto.
                if (FullFolderName.Contains(CartellaDocumenti))
                {
                    return TipoFileRestore.DocumentoPratica;
                }
                if (FullFolderName.Contains(CartellaEmail))
                {
                    return TipoFileRestore.Email;
                }
                if (FullFolderName.Contains(CartellaPCT))
                {
                    return TipoFileRestore.AllegatoPCT;
                }
            }
            catch (Exception ex)
            {
                // A null folder name throws inside the try; it is logged and the method returns
                // Sconosciuto.
                GestioneErrori.WriteLogError(VarUtils.LogType.BackupRestore, ex, false);
            }

            return TipoFileRestore.Sconosciuto;
        }

        private static void GestisciEccezioneFileGenerica(Exception ex, string FullPathName)
        {
            // The message box is modal, so the restore pauses until the user presses OK; logging
            // happens afterwards.
            MessageBox.Show("Errore durante il ripristino del seguente file: '" + FullPathName + "'" + Environment.NewLine +
                            "Dettaglio errore: " + ex.Message + Environment.NewLine +
                            "Si consiglia di contattare l'assistenza", "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            GestioneErrori.WriteLogError(VarUtils.LogType.Generico, ex, false);
        }

        public class NomeFileModificato
        {
            public string NomeFileOriginale;
            public string NuovoNome;
            /// <summary>
            /// The original folder under strBasePath, not the folder the renamed file was written
            /// to.
            /// </summary>
            public string FolderName;
            public TipoFileRestore TipoDiFile;

            /// <summary>
            /// Classe che contiene l'informazione di tipo e nome del file ripristinato
            /// </summary>
            /// <param name="NomeFileOriginale">Filename originale nel backup</param>
            /// <param name="NuovoNome"> Nome del nuovo file rinominato</param>
            public NomeFileModificato(string NomeFileOriginale, string NuovoNome, string FolderName, TipoFileRestore TipoDiFile)
            {
                this.NomeFileOriginale = NomeFileOriginale;
                this.NuovoNome = NuovoNome;
                this.FolderName = FolderName;
                this.TipoDiFile = TipoDiFile;
            }




        }

        public enum TipoFileRestore
        {
            /// <summary>
            /// Zero is the default value and the one that makes the extraction loop rethrow.
            /// </summary>
            Sconosciuto = 0,
            DocumentoPratica=1,
            AllegatoNotificazione=2,
            AllegatoPCT=3,
            Email=4

        }


   }

}
