using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utilities;

namespace Agenda
{
    /// <summary>
    /// Backup e ripristino dal menu della finestra principale: sceglie il tipo, salva le cartelle dei dati
    /// e registra la data letta da DbUtils.GetDataUltimoBackup/GetDataUltimoBackupCompleto.
    /// </summary>
    public static class BackupDaMenu
    {
        /// <summary>
        /// Le cartelle dei dati di Agenda (sotto strBasePath) che esistono
        /// </summary>
        public static List<string> CartelleDati()
        {
            // Paths are made absolute and stripped of trailing separators before Distinct, so
            // "C:\Dati\" and "C:\Dati" count as one folder. Null, empty or missing folders are
            // skipped.
            return new[] { VariabiliGlobali.strPathDatabases, VariabiliGlobali.strPathDocuments, VariabiliGlobali.strPathEmail, VariabiliGlobali.strPathPctData, VariabiliGlobali.strPathFatture }
                .Where(c => !string.IsNullOrEmpty(c) && Directory.Exists(c)).Select(c => Path.GetFullPath(c).TrimEnd('/', '\\')).Distinct().ToList();
        }

        public static void EseguiBackup()
        {
            // Annullato leaves everything untouched, including the recorded backup dates.
            FormTipoBackup.TipologiaBackupScelta scelta = Backup.DecidiTipologiaBackup();
            if (scelta == FormTipoBackup.TipologiaBackupScelta.Annullato)
                return;

            // CreateDirectory does nothing if the backup folder already exists.
            Directory.CreateDirectory(VariabiliGlobali.strPathBackup);
            Backup.TipoBackup eseguito = Backup.EseguiBackup(scelta == FormTipoBackup.TipologiaBackupScelta.Incrementale ? Backup.TipoBackup.Incrementale : Backup.TipoBackup.Completo,
                                                             CartelleDati(), VariabiliGlobali.strBasePath);

            string oggi = DateTime.Today.ToString();
            SettingsDB.SetParamConfig(VarUtilities.ParametriDB.DataUltimoBackup, oggi);
            // The check uses the type Backup.EseguiBackup reports as performed, not the user's
            // choice. Only a complete backup updates ultimobackup.
            if (eseguito == Backup.TipoBackup.Completo)
            {
                List<OleDbParameter> parametri = new List<OleDbParameter> { new OleDbParameter("value", oggi) };
                // UPDATE runs first, and INSERT runs only when no row matched the key. The INSERT
                // gets a new parameter list because an OleDbParameter already in one collection
                // cannot be added to another.
                if (DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "UPDATE Configurazione SET [value] = @value WHERE [key] = 'ultimobackup'", parametri) <= 0)
                    DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "INSERT INTO Configurazione ([key], [value]) VALUES ('ultimobackup', @value)", new List<OleDbParameter> { new OleDbParameter("value", oggi) });
            }
        }

        /// <summary>
        /// Ripristina nella cartella base un backup scelto dall'elenco; un incrementale dopo il suo backup completo
        /// </summary>
        public static void EseguiRipristino()
        {
            List<Backup.Filebackup> elenco = Directory.Exists(VariabiliGlobali.strPathBackup) ? Backup.GetListaBackup() : new List<Backup.Filebackup>();
            if (elenco.Count == 0)
            {
                MessageBox.Show("Non ci sono backup da ripristinare in " + VariabiliGlobali.strPathBackup, "Ripristino", MessageBoxButtons.OK, MessageBoxIcon.Information);
                return;
            }

            Backup.Filebackup scelto;
            using (Form frm = new Form { Text = "Ripristina un backup", Size = new Size(520, 320), StartPosition = FormStartPosition.CenterParent, MinimizeBox = false, MaximizeBox = false })
            {
                ListBox lista = new ListBox { Dock = DockStyle.Fill, Name = "lstBackup" };
                // Items are added in elenco order, so SelectedIndex indexes elenco directly. Index
                // 0 exists because the empty case returned earlier.
                lista.Items.AddRange(elenco.Select(b => (object)b.FileZip.Name).ToArray());
                lista.SelectedIndex = 0;
                Button btnRipristina = new Button { Text = "Ripristina", Dock = DockStyle.Bottom, DialogResult = DialogResult.OK };
                frm.Controls.Add(lista);
                frm.Controls.Add(btnRipristina);
                frm.AcceptButton = btnRipristina;
                if (frm.ShowDialog() != DialogResult.OK || lista.SelectedIndex < 0)
                    return;
                scelto = elenco[lista.SelectedIndex];
            }

            if (scelto.Tipologia == Backup.TipoBackup.Incrementale)
            {
                // An incremental backup is applied only on top of its complete backup, and only if
                // extracting that complete backup reported success.
                if (Restore.EstraiZip(Backup.GetBackupCompletoCorrispondente(scelto.FileZip).FileZip.FullName, VariabiliGlobali.strBasePath))
                    Backup.RipristinaBackupIncrementale(scelto.FileZip.FullName, VariabiliGlobali.strBasePath);
            }
            else
                Restore.EstraiZip(scelto.FileZip.FullName, VariabiliGlobali.strBasePath);
        }
    }
}
