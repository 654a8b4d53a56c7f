using System;
using System.Windows.Forms;

namespace AgendaSharp
{
    /// <summary>
    /// The main window: a menu with one entry per screen of the program.
    /// </summary>
    public class FormMain : Form
    {
        private readonly MenuStrip menu = new MenuStrip();

        public FormMain()
        {
            Text = "Agenda";
            Width = 900;
            Height = 600;
            MainMenuStrip = menu;
            Controls.Add(menu);
            menu.LayoutStyle = ToolStripLayoutStyle.Flow;
            menu.Items.Add(new ToolStripMenuItem("Calcola impronta (checksum)", null, (s, e) => new Utilities.FormCalcolaChecksum().ShowDialog(this)));
            menu.Items.Add(new ToolStripMenuItem("Unisci PDF", null, (s, e) => new Utilities.FormMergePDF().ShowDialog(this)));
            menu.Items.Add(new ToolStripMenuItem("Scarica posta", null, (s, e) => MailManager.Mail.ScaricaPosta.Avvia(Utilities.VariabiliGlobali.CodUtenteLoggato, (o, r) => MessageBox.Show(this, "Email nuove: " + ((System.Collections.ICollection)r.Result).Count))));
            menu.Items.Add(new ToolStripMenuItem("Backup", null, (s, e) => Agenda.BackupDaMenu.EseguiBackup()));
            menu.Items.Add(new ToolStripMenuItem("Ripristino", null, (s, e) => Agenda.BackupDaMenu.EseguiRipristino()));
            menu.Items.Add(new ToolStripMenuItem("Pagamenti", null, (s, e) => new Agenda.FormReportPagamentiFatture().ShowDialog(this)));
            menu.Items.Add(new ToolStripMenuItem("Interruzioni", null, (s, e) => new Agenda.FormSegnalazioneInterruzioni().Show(this)));
            menu.Items.Add(new ToolStripMenuItem("Giurisprudenza", null, (s, e) => Giurisprudenza.FinestraGiurisprudenza.Apri(this, Utilities.VariabiliGlobali.CodUtenteLoggato)));
            menu.Items.Add(new ToolStripMenuItem("Deposito telematico (PCT)", null, (s, e) => { int cod; if (int.TryParse(Microsoft.VisualBasic.Interaction.InputBox("Codice della pratica", "Deposito telematico"), out cod)) new PCTAlbero.FormDepositoTelematico(cod, 0, Utilities.VariabiliGlobali.StatoLicenza == Utilities.VariabiliGlobali.StatoRegistrazione.Registrata).Show(this); }));
        }
    }
}
