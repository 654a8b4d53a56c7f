/*
 * A fixed dialog that renames one notification attachment. It moves the file, moves any signed
 * copy (the same full name plus .p7m) next to it, and then updates the row in
 * NotificazioniAllegati. The typed name is trimmed, passed through
 * Utilita.GetValidFileNameXministero and given the file's original extension. The constructor only
 * builds the controls. BtnOk_Click checks the name and does the work, setting DialogResult to OK
 * only after the moves and the update have all returned. Subclasses can replace the update and the
 * log category.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;

namespace Utilities
{
    /// <summary>
    /// Rinomina un allegato della notificazione: il file (e la sua copia firmata .p7m, se c'è) e il nome nella tabella
    /// NotificazioniAllegati. Il nuovo nome segue le regole del Ministero e mantiene l'estensione.
    /// </summary>
    public class frmRinominaAllegatiNotificazione : Form
    {
        private readonly FileInfo FileAllegato;
        private readonly string IdNotificazione;
        private readonly TextBox TxtNome = new TextBox { Location = new Point(12, 32), Width = 360 };

        public frmRinominaAllegatiNotificazione(FileInfo FileAllegato, string IdNotificazione)
        {
            this.FileAllegato = FileAllegato;
            this.IdNotificazione = IdNotificazione;
            Text = "Rinomina allegato";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(384, 100);
            // The box shows the name without its extension, because BtnOk_Click always appends the
            // original extension again.
            TxtNome.Text = Path.GetFileNameWithoutExtension(FileAllegato.Name);
            Label LblNome = new Label { Text = "Nuovo nome di " + FileAllegato.Name + ":", Location = new Point(12, 12), AutoSize = true };
            Button BtnOk = new Button { Text = "Rinomina", Location = new Point(216, 64) };
            Button BtnAnnulla = new Button { Text = "Annulla", DialogResult = DialogResult.Cancel, Location = new Point(297, 64) };
            BtnOk.Click += BtnOk_Click;
            Controls.AddRange(new Control[] { LblNome, TxtNome, BtnOk, BtnAnnulla });
            AcceptButton = BtnOk;
            CancelButton = BtnAnnulla;
        }

        private void BtnOk_Click(object sender, EventArgs e)
        {
            // A blank or whitespace-only name is refused and the dialog stays open.
            if (TxtNome.Text.Trim().Length == 0)
            {
                MessageBox.Show("Indicare il nuovo nome.", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            // Extension includes the dot. For "verbale.pdf", the typed text is trimmed and
            // filtered, and then ".pdf" is added, so the user cannot change the file type.
            string NuovoNome = Utilita.GetValidFileNameXministero(TxtNome.Text.Trim()) + FileAllegato.Extension;
            // The comparison ignores case, so a name that differs only in letter case closes the
            // dialog with nothing moved and no update, and without setting OK.
            if (NuovoNome.Equals(FileAllegato.Name, StringComparison.OrdinalIgnoreCase)) { Close(); return; }
            string NuovoPercorso = Path.Combine(FileAllegato.DirectoryName, NuovoNome);
            // An existing file with the new name stops the rename. Only the main file is checked,
            // not the target of the .p7m copy.
            if (File.Exists(NuovoPercorso))
            {
                MessageBox.Show("Esiste già un allegato con il nome " + NuovoNome + ".", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                string VecchioNome = FileAllegato.Name;
                // For example, "a.pdf.p7m" follows "a.pdf" and becomes "b.pdf.p7m".
                string Firmato = FileAllegato.FullName + ".p7m";
                File.Move(FileAllegato.FullName, NuovoPercorso);
                if (File.Exists(Firmato)) File.Move(Firmato, NuovoPercorso + ".p7m");
                // The row is changed only after both moves. An exception from a move or from the
                // update jumps to the catch, and steps that already ran stay done.
                AggiornaNomeSulDb(VecchioNome, NuovoNome);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                // The error goes to the log chosen by TipoLog, so a subclass decides where it is
                // recorded.
                GestioneErrori.WriteLogError(TipoLog, ex);
                MessageBox.Show("Impossibile rinominare l'allegato.\n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }

        /// <summary>
        /// Il nome nuovo nella tabella degli allegati; TipoLog è il log degli errori della rinomina.
        /// </summary>
        protected virtual void AggiornaNomeSulDb(string VecchioNome, string NuovoNome)
        {
            // OleDb binds parameters by position, so this list must keep the order of the
            // placeholders in the query. Convert.ToInt32 throws on a non-numeric IdNotificazione;
            // that exception reaches the caller's catch after the files have already been moved.
            List<OleDbParameter> Parametri = new List<OleDbParameter> {
                new OleDbParameter("NomeFile", NuovoNome), new OleDbParameter("NomeFileFirmato", NuovoNome + ".p7m"),
                new OleDbParameter("IdNotificazione", Convert.ToInt32(IdNotificazione)), new OleDbParameter("VecchioNome", VecchioNome) };
            // The WHERE clause matches both the notification and the old name, so only this
            // attachment's row changes. NomeFileFirmato is set to the new name plus .p7m even when
            // no signed copy exists.
            DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda,
                "UPDATE NotificazioniAllegati SET NomeFile = @NomeFile, NomeFileFirmato = @NomeFileFirmato WHERE IdNotificazione = @IdNotificazione AND NomeFile = @VecchioNome",
                Parametri, null, true);
        }

        /// <summary>
        /// This is the default log category; subclasses override it for other kinds of
        /// notification.
        /// </summary>
        protected virtual VarUtilities.LogType TipoLog { get { return VarUtilities.LogType.Notificazione_Generic; } }
    }
}
