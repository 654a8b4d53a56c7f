/*
 * Runs a full or an incremental zip backup of a list of folders inside a modal progress dialog,
 * with the work done on the UI thread and each step logged in a read-only text box. The
 * constructor stores its inputs and calls ShowDialog, so the caller waits until the dialog closes.
 * The Shown handler picks the full backup when no previous backup file is given, and the
 * incremental one otherwise. The incremental path walks folders recursively against a dictionary
 * of known paths and adds only new or included files. It drops the archive when the added size
 * reaches 70% of the full backup's size, and reports that through a global flag. Both paths end in
 * AbilitaControlli, which enables closing and starts a countdown unless an error was flagged.
 */
#region

using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Ionic.Zip;
using Ionic.Zlib;
using Utilities;
using VarUtilities = Utilities.VarUtilities;

#endregion

namespace AgendaSharp {
    public partial class FormWaitBackup : Form {
        /// <summary>
        /// ATTENZIONE: aggiungere il path completo di tutte le cartelle di Agenda.
        /// </summary>
        public System.Collections.Generic.List<string> sFolderToAdd;

        /// <summary>
        /// Compression setting passed to ChiudiFileZip, which maps it through
        /// ConvertCompressionLevel.
        /// </summary>
        public Agenda.DotNetZip.LivelloDiCompressione sLivelloCompressione;
        /// <summary>
        /// Previous backup file; null selects a full backup in FormWaitBackup_Shown, otherwise it
        /// names the incremental zip and its FileZip name becomes the first line of the removal
        /// list.
        /// </summary>
        public Agenda.Backup.Filebackup sFileBackup;

        /// <summary>
        /// FilePath, IsIncluded. Se una cartella non è inclusa, allora lo sono anche tutti i file/sottocartelle.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, bool> sFileAndFoldersGiàPresentiNelloZip;

        /// <summary>
        /// Keys are full paths of folders and files to list for removal; the value is true for a
        /// folder and false for a file. The constructor replaces this initial empty dictionary.
        /// </summary>
        private System.Collections.Generic.Dictionary<string, bool> sCartelleAndFilesNonPiùEsistenti = new System.Collections.Generic.Dictionary<string, bool>();

        private System.ComponentModel.BackgroundWorker MyWorker = new System.ComponentModel.BackgroundWorker();

        private System.ComponentModel.BackgroundWorker bworkLabel = new System.ComponentModel.BackgroundWorker();

        /// <summary>
        /// Dimensione totale dei file nello zip completo. Il 70% di questo valore serve per sapere se è più conveniente fare backup completo o incrementale.
        /// </summary>
        public long sDimensioneTotaleFileNelloZipCompleto;

        /// <summary>
        /// Seconds shown on the close button countdown; it is set only here, so the countdown
        /// starts at 10 and is never reset.
        /// </summary>
        private int _secondiChiusuraAutomatica = 10;

        /// <summary>
        /// Set by AccendiErrore; when true, AbilitaControlli leaves the dialog open without the
        /// auto-close timer or the success label.
        /// </summary>
        private bool _isErrore;

        public FormWaitBackup(System.Collections.Generic.List<string> FoldersToAdd,
            Agenda.DotNetZip.LivelloDiCompressione LivelloCompressione, Agenda.Backup.Filebackup filebackup,
            System.Collections.Generic.Dictionary<string, bool> FileAndFoldersGiàPresentiNelloZip,
            System.Collections.Generic.Dictionary<string, bool> CartelleAndFilesNonPiùEsistenti,
            long DimensioneTotaleFileNelloZipCompleto) {
            this.InitializeComponent();
            this.lblErrore.Visible = false;
            this.lblTerminato.Visible = false;
            this.lblInCorso.Visible = true;
            this.sFolderToAdd = FoldersToAdd;
            this.sLivelloCompressione = LivelloCompressione;
            this.sFileBackup = filebackup;
            this.sFileAndFoldersGiàPresentiNelloZip = FileAndFoldersGiàPresentiNelloZip;
            this.sCartelleAndFilesNonPiùEsistenti = CartelleAndFilesNonPiùEsistenti;
            this.sDimensioneTotaleFileNelloZipCompleto = DimensioneTotaleFileNelloZipCompleto;
            // ShowDialog blocks here until the dialog closes, so constructing the form runs the
            // whole backup; the fields above must be set before this call because the Shown
            // handler reads them.
            this.ShowDialog();
        }

        /// <summary>
        /// Turns the whole log red, since ForeColor applies to all the text, appends a warning
        /// block and marks the run as failed. Each call appends the block again, so several failing
        /// folders repeat it.
        /// </summary>
        private void AccendiErrore() {
            this.txtLog.ForeColor = System.Drawing.Color.Red;
            this.AggiungiLog("");
            this.AggiungiLog("ATTENZIONE: si sono verificati uno o più problemi durante l'operazione di backup.");
            this.AggiungiLog("Contattare l'assistenza per risolvere il problema.");
            this.AggiungiLog("");
            this._isErrore = true;
            this.lblErrore.Visible = true;
        }

        public void CreaZipCompleto(object sender, System.ComponentModel.DoWorkEventArgs e) {
            try {
                // ChiudiFileZip saves the archive; the using block disposes it on success and on
                // failure alike.
                using (var zip = new ZipFile(Agenda.Backup.CreaNomeFileBackup_Completo(true))) {
                    // One step per folder replaces the designer's maximum of 6.
                    this.pbarBackup.Maximum = this.sFolderToAdd.Count;
                    this.pbarBackup.Update();
                    foreach (string folder in this.sFolderToAdd) {
                        this.pbarBackup.PerformStep();
                        this.AggiungiLog("Backup cartella: " + new System.IO.DirectoryInfo(folder).Name);
                        // Each folder goes into the archive under its own last name component,
                        // e.g. a folder ending in \Pratiche is stored as Pratiche.
                        zip.AddDirectory(folder, new System.IO.DirectoryInfo(folder).Name);
                        System.Threading.Thread.Sleep(500);
                    }
                    this.AggiungiLog("Inizio creazione del file archivio. Attenzione, l'operazione potrebbe richiedere alcuni minuti.");
                    ChiudiFileZip(zip, this.sLivelloCompressione);
                    this.AggiungiLog("Fine creazione del file archivio.");
                    this.pbarBackup.PerformStep();
                }
            } catch (Exception ex) {
                // An inner exception whose text contains the Italian message for a too-long file
                // name triggers a scan of every source folder for long paths, and any other inner
                // exception is logged in full. Without an inner exception only a generic message
                // is logged. Every case flags the error.
                if (ex.InnerException != null) {
                    // Inner exception is not null when "'File specified' is too long!"
                    if (ex.InnerException.ToString().Contains("file specificato troppo lungo")) {
                        // search for files that exceed the lenght limit
                        foreach (string Folder in this.sFolderToAdd) {
                            this.CercaFilesConNomeLungo(Folder);
                        }
                    } else {
                        this.AggiungiLog(ex.InnerException.ToString());
                    }
                } else {
                    this.AggiungiLog("Si è verificato un errore in Agenda. Consultare Log di errore.");
                }
                this.AccendiErrore();
            }
            // Runs after both success and failure, so the close button is enabled once the work
            // ends.
            this.AbilitaControlli();
        }

        /// <summary>
        /// Searches every file under the folder recursively and logs each one whose full path is
        /// 260 characters or more (length over 259). It only reports; nothing is added or removed.
        /// </summary>
        private void CercaFilesConNomeLungo(string cartella) {
            foreach (
                string file in
                    System.Linq.Enumerable.ToList<string>(
                        System.IO.Directory.GetFiles(cartella, "*.*", System.IO.SearchOption.AllDirectories)).Where(
                            file => file.Length > 259)) {
                this.AggiungiLog("Il file " + file +
                                 " supera la lunghezza massima di 260 caratteri consentita dal sistema operativo. Il file non è stato salvato.");
            }
        }

        public void CreaZipIncrementale(object sender, System.ComponentModel.DoWorkEventArgs e) {
            string pathRedundantCartelleAndFile = "";
            // Sum of the sizes of files added one by one by AggiungiCartelleAndFile; folders added
            // whole through AddDirectoryDiAgendaToZip add nothing to it.
            long currTotalFilesSize = 0;
            using (var zipIncrementale = new ZipFile(Agenda.Backup.CreaNomeFileBackup_Incrementale(this.sFileBackup, true))) {
                // creo il nuovo file zip. sovrascrivo se necessario (non dovrebbe mai accadere)
                this.pbarBackup.Maximum = this.sFolderToAdd.Count;
                this.pbarBackup.Update();
                foreach (string folderPath in this.sFolderToAdd) {
                    this.pbarBackup.PerformStep();
                    this.AggiungiLog("Backup cartella: " + new System.IO.DirectoryInfo(folderPath).Name);
                    // Each top-level folder is walked recursively, new or included entries are
                    // queued in the archive, and their sizes are accumulated.
                    currTotalFilesSize += this.AggiungiCartelleAndFile(zipIncrementale,
                        new System.IO.DirectoryInfo(folderPath), this.sFileAndFoldersGiàPresentiNelloZip);
                    System.Threading.Thread.Sleep(500);
                }
                // Multiplies before dividing so integer math keeps precision: a full zip total of
                // 1,000,000 bytes gives 700,000. Changed files of 700,000 bytes or more clear the
                // global flag, and this branch never calls ChiudiFileZip, so no archive is saved.
                if (currTotalFilesSize >= (this.sDimensioneTotaleFileNelloZipCompleto*7L/10L)) {
                    VariabiliGlobali.procedereConBackupIncrementale = false;
                } else {
                    VariabiliGlobali.procedereConBackupIncrementale = true;
                    try {
                        // creo il file testo con tutti i file e le cartelle da rimuovere e lo aggiungo allo zip incrementale.
                        // la prima riga del file txt è il nome dello zip completo, mi serve per i ripristini
                        pathRedundantCartelleAndFile = CreaFileRobaDaEliminare(this.sCartelleAndFilesNonPiùEsistenti,
                            this.sFileBackup);
                        // An empty directory name puts the list at the zip root. The file must stay on
                        // disk until Save reads it, and it is deleted only afterwards. An empty path
                        // (the old list could not be deleted) throws here and is reported below.
                        zipIncrementale.AddFile(pathRedundantCartelleAndFile, "");
                        this.pbarBackup.PerformStep();
                        this.AggiungiLog("Inizio creazione del file archivio. Attenzione, l'operazione potrebbe richiedere alcuni minuti.");
                        ChiudiFileZip(zipIncrementale, this.sLivelloCompressione);
                        this.AggiungiLog("Fine creazione del file archivio.");
                        this.pbarBackup.PerformStep();
                    } catch (Exception ex) {
                        // Same handling as the full backup but without the long-name scan: an
                        // inner exception is logged in full, otherwise a generic message is
                        // logged.
                        if (ex.InnerException != null) {
                            this.AggiungiLog(ex.InnerException.ToString());
                        } else {
                            this.AggiungiLog("Si è verificato un errore in Agenda. Consultare Log di errore.");
                        }
                        this.AccendiErrore();
                    }
                }
                // This runs on both branches, after the zip has been saved, dropped or has failed.
                Utilita.DeleteFile(pathRedundantCartelleAndFile, false, true, VarUtilities.LogType.BackupRestore);
            }

            // Reached on both branches; when the archive was dropped no error is flagged, so the
            // dialog still counts down and shows the success label.
            this.AbilitaControlli();
        }

        /// <summary>
        /// Ends the run for both backup kinds: it enables Chiudi, logs the end time and fills the
        /// bar. Only an error-free run starts the auto-close timer and shows lblTerminato; after an
        /// error, lblErrore stays visible instead.
        /// </summary>
        private void AbilitaControlli() {
            this.B_Chiudi.Enabled = true;
            this.AggiungiLog("Fine del backup alle " + System.DateTime.Now.ToString("HH:mm:ss"));
            this.lblInCorso.Visible = false;
            this.pbarBackup.Value = this.pbarBackup.Maximum;
            this.pbarBackup.Update();
            if (this._isErrore) {
                return;
            }
            this.tmrChiusuraAutomatica.Enabled = true;
            this.lblTerminato.Visible = true;
        }

        /// <summary>
        /// Appends a line and moves the caret to the end so ScrollToCaret shows it. Update repaints
        /// the box at once, because the backup runs on the UI thread and would otherwise hold back
        /// painting until it finishes.
        /// </summary>
        private void AggiungiLog(string messaggio) {
            this.txtLog.Text += messaggio + System.Environment.NewLine;
            this.txtLog.SelectionStart = this.txtLog.Text.Length;
            this.txtLog.ScrollToCaret();
            this.txtLog.Update();
        }

        /// <summary>
        /// Founzione ricorsiva che controlla anche i file presenti all'interno della cartella selezionata ed aggiunge soltanto i file mancanti/modificati.
        /// Restituisce la size totale dei file aggiunti.
        /// </summary>
        /// <param name="zipIncrementale"></param>
        /// <param name="Cartella"></param>
        /// <param name="FileAndFoldersGiàPresentiNelloZip"></param>
        /// <returns></returns>
        private long AggiungiCartelleAndFile(ZipFile zipIncrementale, System.IO.DirectoryInfo Cartella,
            System.Collections.Generic.Dictionary<string, bool> FileAndFoldersGiàPresentiNelloZip) {
            // Counts only files added individually below; the whole-folder branch returns 0.
            long currFilesSize = 0;
            // tolgo i backslash dalla fine perchè nel dictionary c'è senza i backslash
            string key = Cartella.FullName;
            // E.g. a FullName ending in \Dati\ gives a key ending in \Dati; file keys further down
            // are looked up by FullName unchanged.
            while (key.EndsWith("\\")) {
                key = key.Substring(0, key.Length - 1);
            }
            // A folder absent from the dictionary is added whole with all its contents, and the
            // method does not descend into it.
            if (!FileAndFoldersGiàPresentiNelloZip.ContainsKey(key)) {
                // Aggiungi la Cartella ed i file contenuti
                try {
                    AddDirectoryDiAgendaToZip(zipIncrementale, Cartella.FullName);
                } catch (Exception exception) {
                    if (exception.InnerException != null) {
                        // Inner exception is not null when "'File specified' is too long!"
                        if (exception.InnerException.ToString().Contains("file specificato troppo lungo")) {
                            this.CercaFilesConNomeLungo(Cartella.FullName);
                        } else {
                            this.AggiungiLog(exception.InnerException.ToString());
                        }
                    } else {
                        // Without an inner exception the message and stack trace are logged; the
                        // error is flagged, 0 is returned, and the caller goes on with the next
                        // folder.
                        var msg = "Si è verificato un errore bloccante." + System.Environment.NewLine;
                        msg += exception.Message + System.Environment.NewLine + exception.StackTrace;
                        this.AggiungiLog(msg);
                    }
                    this.AccendiErrore();
                }
            } else {
                // Aggiungi ogni file contenuto?
                foreach (System.IO.FileInfo FileDaEsaminare in Cartella.EnumerateFiles()) {
                    bool procedi = false;
                    // Paths of 260 characters or more are logged, flagged as errors and skipped,
                    // and the rest of the folder is still processed.
                    if (FileDaEsaminare.FullName.Length > 259) {
                        this.AggiungiLog("Il file " + FileDaEsaminare.FullName +
                                         " supera la lunghezza massima di 260 caratteri consentita dal sistema operativo.");
                        this.AccendiErrore();
                        continue;
                    }
                    // A file absent from the dictionary is added; a file that is present is added
                    // only when its value is true and skipped when it is false.
                    if (FileAndFoldersGiàPresentiNelloZip.ContainsKey(FileDaEsaminare.FullName)) {
                        /// Se il file è incluso nel backup, allora procedi.
                        /// Se il file non è incluso nel backup, allora EXIT.
                        if (FileAndFoldersGiàPresentiNelloZip[FileDaEsaminare.FullName]) // check if is included
                        {
                            procedi = true;
                        }
                    } else {
                        procedi = true;
                    }
                    if (procedi) {
                        // FileInfo.Length is the current size in bytes, counted before the file is
                        // queued.
                        currFilesSize += FileDaEsaminare.Length;
                        AddFileDiAgendaToZip(zipIncrementale, FileDaEsaminare.FullName);
                    }
                }
                // Subfolders are recursed only in this branch, so a known folder is checked entry
                // by entry at every depth.
                foreach (System.IO.DirectoryInfo Cart in Cartella.EnumerateDirectories()) {
                    currFilesSize += this.AggiungiCartelleAndFile(zipIncrementale, Cart,
                        FileAndFoldersGiàPresentiNelloZip);
                }
            }
            return currFilesSize;
        }

        /// <summary>
        /// Writes the removal list to a fixed file name in the local temp folder and returns its
        /// path, or an empty string when an existing copy cannot be deleted.
        /// </summary>
        private static string CreaFileRobaDaEliminare(
            System.Collections.Generic.Dictionary<string, bool> CartelleAndFilesNonPiùEsistenti,
            Agenda.Backup.Filebackup BackupCompleto) {
            // assicurarsi che la cartella temp esista, sennò la creo
            if (!Directory.Exists(VariabiliGlobali.strPathTempLocale)) {
                Directory.CreateDirectory(VariabiliGlobali.strPathTempLocale);
            }
            var outputPath = System.IO.Path.Combine(VariabiliGlobali.strPathTempLocale,
                "Cartelle_File_DaEliminare.txt");
            if (
                !Utilita.DeleteFile(outputPath, true, true,
                    VarUtilities.LogType.BackupRestore)) {
                return "";
            }
            /// ESEMPIO DEL TXT FORMATTATO
            /// backup-completo.zip
            /// Cartella;    \Backup Agenda Legale\B14_22-11-20__15-19
            /// File;        \Notes 22-11-20.txt
            /// File;        \Backup Agenda Legale\B14_22-11-20__15-19\backup-completo.zip
            var sStringaData = new System.Collections.Generic.List<string>(
                CartelleAndFilesNonPiùEsistenti.Count + 1);
            /// La prima riga contiene sempre il nome del file da ripristinare.
            /// In questo modo posso ripristinare l'ultimo backup completo per sovrascrittura.
            sStringaData.Add(BackupCompleto.FileZip.Name);
            // Each key must start with strBasePath, since Remove drops that many leading
            // characters, and a shorter key makes Remove throw. Trailing backslashes are stripped,
            // and the line is prefixed with Cartella or File according to the boolean value.
            foreach (System.Collections.Generic.KeyValuePair<string, bool> CarAndFil in CartelleAndFilesNonPiùEsistenti) {
                bool isFolder = CarAndFil.Value;
                string filePath = CarAndFil.Key.Remove(0, VariabiliGlobali.strBasePath.Length);
                while (filePath.EndsWith("\\")) {
                    filePath = filePath.Substring(0, filePath.Length - 1);
                }
                sStringaData.Add((isFolder ? "Cartella" : "File") + ";    " + filePath);
            }
            // The first line is always the full backup's zip name, even when the dictionary is
            // empty.
            System.IO.File.WriteAllLines(outputPath, sStringaData);

            return outputPath;
        }

        /// <summary>
        /// Strips the first strBasePath.Length characters whenever the base path occurs anywhere in
        /// the path, so the result is right only when the base path is a prefix: base C:\A and path
        /// C:\A\B\f.txt give \B\f.txt. Paths without the base path are returned unchanged.
        /// </summary>
        private static string RimuoviBasePath(string FullPath) {
            // tolgo il basePath
            if (FullPath.Contains(VariabiliGlobali.strBasePath)) {
                return FullPath.Substring(VariabiliGlobali.strBasePath.Length);
            }
            return FullPath;
        }

        private static void AddDirectoryDiAgendaToZip(ZipFile zip, string FullPathDirectory) {
            // Stores the folder and its contents under its path relative to the base path.
            zip.AddDirectory(FullPathDirectory, RimuoviBasePath(FullPathDirectory));
        }

        private static void AddFileDiAgendaToZip(ZipFile zip, string FullPathFile) {
            // The archive directory is the parent of the relative path, e.g. \B\f.txt is stored in
            // \B.
            zip.AddFile(FullPathFile, System.IO.Path.GetDirectoryName(RimuoviBasePath(FullPathFile)));
        }

        /// <summary>
        /// Applies the save options just before Save, which writes the archive; Zip64 is used only
        /// when the size or entry count needs it.
        /// </summary>
        internal static void ChiudiFileZip(ZipFile zip, Agenda.DotNetZip.LivelloDiCompressione LivelloCompressione) {
            zip.UseZip64WhenSaving = Zip64Option.AsNecessary;
            zip.CompressionLevel = ConvertCompressionLevel(LivelloCompressione);
            zip.Comment = GetCommentoZip();
            zip.Save();
        }

        /// <summary>
        /// Maps the two named levels to best speed and best compression; every other value gets the
        /// default level.
        /// </summary>
        private static CompressionLevel ConvertCompressionLevel(Agenda.DotNetZip.LivelloDiCompressione Livello) {
            if (Livello == Agenda.DotNetZip.LivelloDiCompressione.MassimaVelocita) {
                return CompressionLevel.BestSpeed;
                /// MASSIMA_VELOCITA
            }
            if (Livello == Agenda.DotNetZip.LivelloDiCompressione.MassimaCompressione) {
                return CompressionLevel.BestCompression;
                /// MASSIMA_COMPRESSIONE
            }
            return CompressionLevel.Default;
        }

        /// <summary>
        /// Builds the archive comment: the version string, a line break, then il and the current
        /// time in the global date format.
        /// </summary>
        private static string GetCommentoZip() {
            System.DateTime MyTime = System.DateTime.Now;
            var stringa = new StringBuilder();
            stringa.Append("Backup creato con Agenda Legale v.").Append(VersioneAgenda.GetVersioneAttuale().Stringa);
            stringa.Append(System.Environment.NewLine).Append(" il ");
            stringa.Append(MyTime.ToString(VariabiliGlobali.ddMMyyyy_HHmmss));
            return stringa.ToString();
        }

        private void B_Chiudi_Click(object sender, System.EventArgs e) {
            this.Close();
        }

        /// <summary>
        /// Ticks every 1000 ms. The button shows the value before it is decremented, from 10 down
        /// to 0; on the eleventh tick the counter reaches -1 and the click closes the form, about
        /// 11 seconds after AbilitaControlli enables the timer.
        /// </summary>
        private void TmrChiusuraAutomatica_Tick(object sender, System.EventArgs e) {
            this.B_Chiudi.Text = "Chiudi (" + this._secondiChiusuraAutomatica + ")";
            this._secondiChiusuraAutomatica--;
            if (this._secondiChiusuraAutomatica < 0) {
                this.B_Chiudi.PerformClick();
            }
        }

        /// <summary>
        /// DoEvents lets the dialog paint before the blocking backup starts on the UI thread. The
        /// backup handlers are called directly with null DoWorkEventArgs, which they do not read.
        /// </summary>
        private void FormWaitBackup_Shown(object sender, System.EventArgs e) {
            this._isErrore = false;
            System.Windows.Forms.Application.DoEvents();
            this.AggiungiLog("Inizio del backup alle " + System.DateTime.Now.ToString("HH:mm:ss"));

            if (this.sFileBackup == null) {
                this.CreaZipCompleto(this, null);
            } else {
                this.CreaZipIncrementale(this, null);
            }
        }

        #region Windows Form Designer generated code

        internal System.Windows.Forms.PictureBox PB_ImageWaiting;
        private System.Windows.Forms.Button B_Chiudi;
        private System.Windows.Forms.TextBox txtLog;
        private System.Windows.Forms.Label lblInCorso;
        private System.Windows.Forms.Timer tmrChiusuraAutomatica;
        private System.Windows.Forms.ProgressBar pbarBackup;
        private System.Windows.Forms.Label lblErrore;
        private System.Windows.Forms.Label lblTerminato;
        private System.Windows.Forms.Label label1;

        #endregion
    }
}
