/*
 * Downloads the auto-update executable asynchronously into a given folder under a .tmp name. Only
 * after a successful download does it replace any previous copy by renaming. It reports the final
 * path, or null on error, through CompleteEvent, and changes in percentage through ProgressEvent.
 */
using System;
using System.Net;
using System.ComponentModel;
using static Utilities.VarUtilities;


namespace Utilities.SoftwareUpdate {
    public class UpdateDownloader {
        public const string NomeFileAutoUpdateAgenda = "AutoUpdateAgenda.exe";

        public const string TEMP_FILENAME_SUFFIX = ".tmp";

        private readonly System.Net.WebClient downloader;
        private readonly String saveTo; //Path + NomeFileAutoUpdateAgenda Es: C:/Windows/temp/AutoUpdateAgenda.exe

        private int progress;

        public delegate void Complete(String file);
        public event Complete CompleteEvent;

        public delegate void Progress(int pct);
        public event Progress ProgressEvent;

        /// <summary>
        /// Throws on a null folder and adds a trailing backslash when missing, so both "D:\dir" and
        /// "D:\dir\" give "D:\dir\AutoUpdateAgenda.exe".
        /// </summary>
        public UpdateDownloader(String saveToFolder) {
            if (saveToFolder == null) {
                throw new System.ArgumentNullException("Parametro 'saveToFolder'");
            }

            this.downloader = new System.Net.WebClient();
            this.downloader.DownloadFileCompleted += downloadComplete;
            this.downloader.DownloadProgressChanged += downloadProgress;

            this.saveTo = saveToFolder;
            if (!saveTo.EndsWith("\\")) {
                saveTo += "\\";
            }
            this.saveTo += NomeFileAutoUpdateAgenda;
        }

        public void start() {
            // cancel any current download
            if (downloader.IsBusy) {
                downloader.CancelAsync();
            }

            var url = new Uri(LinkWeb.LinkAutoUpdateAgendaExe);
            // Writing to the .tmp name means a partial download never takes the place of the
            // existing executable.
            this.downloader.DownloadFileAsync(url, this.saveTo + TEMP_FILENAME_SUFFIX);
        }

        /// <summary>
        /// The WebClient is disposed after this first completion, so each instance serves a single
        /// download.
        /// </summary>
        private void downloadComplete(object sender, AsyncCompletedEventArgs e) {
            if (e.Error == null) {
                // delete old file if it exists
                Utilita.DeleteFile(this.saveTo, false, false, LogType.Generico);

                System.IO.File.Move(saveTo + TEMP_FILENAME_SUFFIX, saveTo);
                CompleteEvent.Invoke(saveTo);
            }
            else {
                // delete temp file
                Utilita.DeleteFile(this.saveTo + TEMP_FILENAME_SUFFIX, false, false, LogType.Generico);

                CompleteEvent.Invoke(null);
            }

            // clean up
            this.downloader.Dispose();
        }

        private void downloadProgress(object sender, DownloadProgressChangedEventArgs e) {
            // Raises ProgressEvent only when the percentage differs from the last one reported, so
            // several consecutive 42% notifications produce one event.
            if (e.ProgressPercentage != this.progress) {
                this.ProgressEvent.Invoke(e.ProgressPercentage);
                this.progress = e.ProgressPercentage;
            }
        }
    }
}
