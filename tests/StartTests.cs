/*
 * Tests the program's start, AgendaSharp.Program.Inizializza, in a fresh folder per test instance
 * that Dispose deletes. It also tests two menu entries of the main window opened on top of that
 * start. Each test calls Inizializza first. DalMenu clicks an entry by its text, while Utente and
 * a timer answer the forms those entries open.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utilities;
using Utilities.Codifica;
using Xunit;

namespace Agenda.Tests
{
    // The start (A1): paths, databases made from the schema, loaders, the logged-in user.
    public class StartTests : IDisposable
    {
        /// <summary>
        /// Each test instance gets its own base folder.
        /// </summary>
        private readonly string _base = Path.Combine(Path.GetTempPath(), "start" + Guid.NewGuid().ToString("N"));

        public void Dispose()
        {
            Directory.Delete(_base, true);
        }

        [Fact]
        public void Inizializza_MakesTheDatabasesRunsTheLoadersAndLogsTheFirstLawyerIn()
        {
            // Inizializza builds the databases under _base and loads user types, judicial offices,
            // tutorials and the logged-in user.
            AgendaSharp.Program.Inizializza(_base);

            Assert.True(File.Exists(Path.Combine(_base, "_Database", "Agenda.mdb")));
            // The backup path ends with a directory separator.
            Assert.Equal(Path.Combine(_base, "_Backup") + Path.DirectorySeparatorChar, VariabiliGlobali.strPathBackup);
            Assert.Contains(VarUtilities.TipologieUtente, t => t.Descrizione == "Cliente");
            Assert.Contains(UfficioGiudiziario.Tutti, u => u.Certificato == "0580910098" && u.Distretto == "RM");
            Assert.Contains(VarUtilities.ListaTutorial, t => t.ID == "Tutorial" && !t.Guardato);
            int avvocato = VariabiliGlobali.CodUtenteLoggato;
            // A positive code means a user was logged in.
            Assert.True(avvocato > 0);

            // A second start reuses the databases: what the first one stored is still there.
            Assert.True(VarUtilities.ListaTutorial.First(t => t.ID == "Tutorial").ImpostaFlagGuardato(true));
            AgendaSharp.Program.Inizializza(_base);
            Assert.Contains(VarUtilities.ListaTutorial, t => t.ID == "Tutorial" && t.Guardato);
        }

        private static void DalMenu(AgendaSharp.FormMain main, string voce)
        {
            // Searches one menu level deep, among each top-level menu's drop-down items. The first
            // item with exactly this text is clicked, and a missing entry throws.
            main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripItem>()).First(v => v.Text == voce).PerformClick();
        }

        [Fact]
        public void CorrezioneForoDalMenu_IlForoScrittoAManoDiventaUnUfficioCensito()
        {
            AgendaSharp.Program.Inizializza(_base);
            // Nothing to correct yet: the entry says so instead of opening an empty window.
            using (var utente = new Utente(f => { if (f is FormCorrezioneForoCustom) f.Close(); return true; }))
            using (var main = new AgendaSharp.FormMain())
            {
                DalMenu(main, "Correzione fori personalizzati");
                // With no free-text court in the database, the entry shows this single message
                // instead of opening the window.
                Assert.Equal(new[] { "Correzione fori personalizzati: Nessun foro personalizzato da correggere." }, utente.Messaggi);
            }
            // A case with its data and one active court written as free text gives the correction
            // window something to list.
            var db = new AgendaDatabase.Database();
            db.Open(VariabiliGlobali.strPathDatabaseAgenda);
            var pratica = new AgendaDatabase.Pratica(db);
            pratica.RifInterno.Value = "F/1";
            pratica.Insert();
            var dati = new AgendaDatabase.PraticaDati(db);
            dati.CodPratica.Value = pratica.CodPratica.Value;
            dati.Insert();
            var foro = new AgendaDatabase.ForoPratica(db);
            foro.CodPratica.Value = pratica.CodPratica.Value;
            foro.Foro.Value = "Trib. di Roma";
            foro.Attivo.Value = true;
            foro.Insert();
            // The target office is looked up by the same certificate code the start test checks.
            UfficioGiudiziario tribunale = UfficioGiudiziario.Tutti.First(u => u.Certificato == "0580910098");

            // The form opens modal: a timer picks the Rome court in it and saves.
            var timer = new Timer { Interval = 300 };
            // The form opens modally, so the click in DalMenu blocks. The timer fires inside that
            // modal loop every 300 ms until the form exists, then stops itself.
            timer.Tick += (s, e) =>
            {
                Form frm = Application.OpenForms.OfType<FormCorrezioneForoCustom>().FirstOrDefault();
                if (frm == null) return;
                timer.Stop();
                var cbo = (ComboBox)frm.Controls.Find("cboFori", true)[0];
                cbo.SelectedItem = tribunale;
                // Setting SelectedItem from code does not raise SelectionChangeCommitted, so the
                // private handler is invoked by reflection, the way a user's choice would trigger
                // it.
                typeof(FormCorrezioneForoCustom).GetMethod("cboFori_SelectionChangeCommitted", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(frm, new object[] { cbo, EventArgs.Empty });
                ((Button)frm.Controls.Find("btnSalva", true)[0]).PerformClick();
                frm.Close();
            };
            timer.Start();
            using (var main = new AgendaSharp.FormMain())
                DalMenu(main, "Correzione fori personalizzati");

            // The court row is read back by its id: it must now point to the office's ID and be
            // flagged Trovato.
            var letto = new AgendaDatabase.ForoPratica(db);
            letto.Select("", foro.IdForo.Value);
            Assert.Equal(tribunale.ID, letto.CodForo.Value);
            Assert.True(letto.Trovato.Value);
            db.Close();
        }

        [Fact]
        public void TutorialDalMenu_SiChiudeELaFinestraPrincipaleResta()
        {
            AgendaSharp.Program.Inizializza(_base);
            // Utente closes the tutorial window and returns true only for that form.
            using (var utente = new Utente(f => { if (f is Tutorial.FormTutorial) f.Close(); return f is Tutorial.FormTutorial; }))
            using (var main = new AgendaSharp.FormMain())
            {
                DalMenu(main, "Tutorial");
                Form tutorial = VariabiliGlobali.frmTutorial;
                // Waits up to 50 × 100 ms for the tutorial window to hide, pumping messages
                // meanwhile.
                for (int i = 0; i < 50 && tutorial.Visible; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(100); }
                Assert.False(tutorial.Visible);
                Assert.True(main.Enabled);
            }
        }
    }
}
