using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Windows.Forms;
using Utilities;

namespace PCTAlbero
{
    /// <summary>
    /// Rinomina un allegato del PCT: il file (e la sua copia firmata .p7m, se c'è) e il nome nella tabella
    /// PctAllegati. Il nuovo nome segue le regole del Ministero e mantiene l'estensione.
    /// </summary>
    public class frmRinominaAllegati : Form
    {
        private readonly FileInfo FileAllegato;
        private readonly string IdPct;
        private readonly TextBox TxtNome = new TextBox { Location = new Point(12, 32), Width = 360 };

        public frmRinominaAllegati(FileInfo FileAllegato, string IdPct)
        {
            this.FileAllegato = FileAllegato;
            this.IdPct = IdPct;
            Text = "Rinomina allegato";
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = MinimizeBox = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(384, 100);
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
            if (TxtNome.Text.Trim().Length == 0)
            {
                MessageBox.Show("Indicare il nuovo nome.", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            string NuovoNome = Utilita.GetValidFileNameXministero(TxtNome.Text.Trim()) + FileAllegato.Extension;
            if (NuovoNome.Equals(FileAllegato.Name, StringComparison.OrdinalIgnoreCase)) { Close(); return; }
            string NuovoPercorso = Path.Combine(FileAllegato.DirectoryName, NuovoNome);
            if (File.Exists(NuovoPercorso))
            {
                MessageBox.Show("Esiste già un allegato con il nome " + NuovoNome + ".", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            try
            {
                string VecchioNome = FileAllegato.Name;
                string Firmato = FileAllegato.FullName + ".p7m";
                File.Move(FileAllegato.FullName, NuovoPercorso);
                if (File.Exists(Firmato)) File.Move(Firmato, NuovoPercorso + ".p7m");
                List<OleDbParameter> Parametri = new List<OleDbParameter> {
                    new OleDbParameter("NomeFile", NuovoNome), new OleDbParameter("IdPct", Convert.ToInt32(IdPct)), new OleDbParameter("VecchioNome", VecchioNome) };
                DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda,
                    "UPDATE PctAllegati SET NomeFile = @NomeFile WHERE IdPct = @IdPct AND NomeFile = @VecchioNome", Parametri, null, true);
                DialogResult = DialogResult.OK;
                Close();
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.PCT_Database, ex);
                MessageBox.Show("Impossibile rinominare l'allegato.\n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }
        }
    }
}
