/*
 * Extracts a zip archive into a folder on a BackgroundWorker while a modal waiting dialog is
 * shown, and closes the dialog when the worker completes. Extraction errors on single entries are
 * shown and logged without stopping the rest. An error that ends the worker is reported on
 * completion and sets the dialog result to Abort.
 */
#region

using System;
using System.ComponentModel;
using System.IO;
using System.Windows.Forms;
using Ionic.Zip;
using Utilities;
using VarUtilities = Utilities.VarUtilities;

#endregion

namespace AgendaSharp {
    public partial class FormWaitRestore : Form {
        public string sZipFullPath;
        public string sTmpPath;
        private System.ComponentModel.BackgroundWorker MyWorker = new System.ComponentModel.BackgroundWorker();

        /// <summary>
        /// The worker starts before ShowDialog, which blocks the caller until completion closes the
        /// form.
        /// </summary>
        public FormWaitRestore(string zipFullPath, string tmpPath) {
            this.InitializeComponent();

            this.sZipFullPath = zipFullPath;
            this.sTmpPath = tmpPath;

            this.MyWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(this.EstraiZip);
            // Completion reuses the close handler, which tells its two callers apart by the type
            // of the event args.
            this.MyWorker.RunWorkerCompleted +=
                new System.ComponentModel.RunWorkerCompletedEventHandler(this.B_Chiudi_Click);
            this.MyWorker.RunWorkerAsync();
            this.ShowDialog();
        }

        public void EstraiZip(object sender, System.ComponentModel.DoWorkEventArgs e) {
            using (ZipFile zip = ZipFile.Read(this.sZipFullPath)) {
                // definisco la cartella temp e la creo se non è gia esistente
                if (!Directory.Exists(this.sTmpPath)) {
                    Directory.CreateDirectory(this.sTmpPath);
                }
                // estraggo sovrascrivendo i file esistenti
                foreach (ZipEntry zipEntry in zip) {
                    try {
                        // Existing files are overwritten without prompting; a failing entry is
                        // reported and the loop moves on.
                        zipEntry.Extract(this.sTmpPath, ExtractExistingFileAction.OverwriteSilently);
                    } catch (Exception exception) {
                        // Zip entry names use forward slashes and are shown with backslashes.
                        GestisciEccezioneFileGenerica(exception, zipEntry.FileName.Replace("/", "\\"));
                    }
                }
            }
        }

        private static void GestisciEccezioneFileGenerica(Exception ex, string FullPathName) {
            MessageBox.Show(
                "Errore durante il ripristino del seguente file: '" + FullPathName + "'" + System.Environment.NewLine +
                "Dettaglio errore: " + ex.Message + System.Environment.NewLine +
                "Si consiglia di contattare l'assistenza", "ERRORE",
                MessageBoxButtons.OK, MessageBoxIcon.Error);
            GestioneErrori.WriteLogError(VarUtilities.LogType.Generico, ex, false);
        }

        private void B_Chiudi_Click(object sender, System.EventArgs e) {
            RunWorkerCompletedEventArgs completed = e as RunWorkerCompletedEventArgs;
            // A button click passes plain EventArgs, so completed is null there. Only a worker
            // that ended with an exception, such as an unreadable zip, reports it against the zip
            // path and returns Abort.
            if (completed != null && completed.Error != null) {
                GestisciEccezioneFileGenerica(completed.Error, this.sZipFullPath);
                this.DialogResult = DialogResult.Abort;
            }
            this.Close();
        }
    }
}
