/*
 * Lets the user choose a file through the constructor, the browse dialog or drag and drop, shows
 * its MD5 or SHA-256 hash, and checks it against a pasted checksum. Every route sets
 * TxtFileInput.Text, whose TextChanged handler recomputes the hash. The hash box's TextChanged
 * handler, which is also wired to the comparison box, then updates the match icons and the
 * background colour.
 */
using System;
using System.Collections.Generic;

using System.Windows.Forms;
using System.IO;

namespace Utilities
{
    public partial class FormCalcolaChecksum : Form
    {
        /// <summary>
        /// Setting Text after InitializeComponent raises TextChanged, so the hash is shown as soon
        /// as the form opens. A missing file is ignored, and the box is left empty.
        /// </summary>
        public FormCalcolaChecksum(FileInfo FileInput = null)
        {
            InitializeComponent();
            if (FileInput != null && File.Exists(FileInput.FullName))
                TxtFileInput.Text = FileInput.FullName;
        }

        private void CalcolaCheckSum()
        {
            if (File.Exists(TxtFileInput.Text))
            {
                // The colour is reset here because the error branch turns the text red.
                TxtChecksum.ForeColor = System.Drawing.Color.Black;
                // Only RbMd5 has a CheckedChanged handler. Both radios sit in the same container,
                // so checking SHA-256 unchecks MD5 and raises that event, and one handler
                // recomputes for both choices.
                if (RbMd5.Checked)
                    TxtChecksum.Text = Utilita.GetHashFile_MD5(TxtFileInput.Text);
                
                else if (RbSha256.Checked)
                    TxtChecksum.Text = Utilita.GetHashFile_Sha256(TxtFileInput.Text);
            }
            else
            {
                TxtChecksum.ForeColor = System.Drawing.Color.Red;
                // This message goes into TxtChecksum, so a non-empty pasted value is compared
                // against it and shows the mismatch icon.
                TxtChecksum.Text = "Il file indicato non esiste!";
            }
        }

        #region Eventi

        #region Cambiamento del testo nella txt File input
        private void TxtFileInput_TextChanged(object sender, EventArgs e)
        {
            CalcolaCheckSum();
        }
        #endregion
        #region Pulsante di Browse
        private void BtnBrowse_Click(object sender, EventArgs e)
        {
            List<OpenFileDialogFast.TipoFile> ListTipoFile = new List<OpenFileDialogFast.TipoFile> { OpenFileDialogFast.TipoFile.TuttiIfile };
            OpenFileDialog FileDialog = OpenFileDialogFast.Create(ListTipoFile, false, "Selezionare il file");

            // If the user cancels, the current path and hash stay as they are.
            if (FileDialog.ShowDialog() == DialogResult.OK)
                TxtFileInput.Text = FileDialog.FileName;
        }
        #endregion
        #region Cambio il checksum da calcolare
        private void RbMd5_CheckedChanged(object sender, EventArgs e)
        {
            CalcolaCheckSum();
        }
        #endregion


        private void TxtChecksum_TextChanged(object sender, EventArgs e)
        {
            // Equals below is case-sensitive, so the pasted value is put in upper case first. If
            // this changes the text, the handler runs once more and finds it already upper case.
            TxtChecksumConfronto.Text = TxtChecksumConfronto.Text.ToUpper();

            // If either box is empty, both icons are hidden and the background returns to white.
            if (!string.IsNullOrEmpty(TxtChecksum.Text) && !string.IsNullOrEmpty(TxtChecksumConfronto.Text)) {
                // The match must be exact, so stray spaces in a pasted value show as a mismatch.
                if (TxtChecksum.Text.Equals(TxtChecksumConfronto.Text))
                {
                    Pb_Corretto.Visible = true;
                    Pb_Sbagliato.Visible = false;

                    TxtChecksumConfronto.BackColor = System.Drawing.Color.LightGreen;
                }
                else
                {
                    Pb_Corretto.Visible = false;
                    Pb_Sbagliato.Visible = true;

                    TxtChecksumConfronto.BackColor = System.Drawing.Color.OrangeRed;
                }
            }
            else
            {
                Pb_Corretto.Visible = false;
                Pb_Sbagliato.Visible = false;

                TxtChecksumConfronto.BackColor = System.Drawing.Color.White;
            }
        }

        #region Drag And Drop
        private void TxtFileInput_DragEnter(object sender, DragEventArgs e)
        {
            // When no file list is being dragged, Effect stays None, so the drop is refused and
            // DragDrop does not fire.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
        }

        private void TxtFileInput_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
            {
                // A dropped folder path fails File.Exists in CalcolaCheckSum, so it shows the red
                // message.
                string[] files = (string[])e.Data.GetData(DataFormats.FileDrop);

                // mostro un messaggio se trascino più di un file dentro la casella di testo
                if (files.Length > 1)
                    MessageBox.Show("Trascinare solo un file per volta!", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                else if (files.Length == 1)
                    TxtFileInput.Text = files[0];
            }
        }
        #endregion

        #endregion        
    }
}
