/*
 * Exercises backup and restore, invoice numbering and pro-forma conversion, per-user billing
 * settings, billable fee lookups, the payments report and the outage notice parser, each against
 * databases freshly built from the schema. The constructor points the static VariabiliGlobali
 * paths at a unique temp folder, and Dispose deletes that folder, so every test starts from empty
 * databases. FaiBackup drives the backup window by closing it from a timer once its close button
 * is enabled, and returns the kind of backup the code actually made. Dialogs that would block are
 * answered by the Utente helper, and the tests assert on the messages it collects.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using AgendaDatabase;
using Utilities;
using Xunit;

namespace Agenda.Tests
{
    // Part 002 on a database made from the schema: backup and restore (the 70 % rules of the incremental backup),
    // invoice numbering and pro-forma to invoice, payments report totals.
    public class AgendaTests : IDisposable
    {
        /// <summary>
        /// The trailing slash lets the class build paths by plain concatenation, such as _base +
        /// "Dati". The GUID gives each test instance its own folder, since xUnit builds a new
        /// instance for every test.
        /// </summary>
        private readonly string _base = Path.Combine(Path.GetTempPath(), "agenda" + Guid.NewGuid().ToString("N")) + "/";

        public AgendaTests()
        {
            // The schema's SQL files sit in a _Database folder beside the assembly that holds
            // Fattura. CreaDatabaseMancanti builds the databases from them inside the temp folder.
            string sql = Path.Combine(Path.GetDirectoryName(typeof(Fattura).Assembly.Location), "_Database");
            System.Data.OleDb.JetDatabase.CreaDatabaseMancanti(sql, _base + "_Database");
            // The program's code reads these statics in place of parameters, so they must be set
            // before any call below. CodUtenteLoggato 1 is the user whose billing settings the
            // tests read and change.
            VariabiliGlobali.strBasePath = _base;
            VariabiliGlobali.strPathDatabaseAgenda = _base + "_Database/Agenda.mdb";
            VariabiliGlobali.strPathBackup = _base + "Backup/";
            VariabiliGlobali.strPathTempLocale = _base + "Temp";
            VariabiliGlobali.CodUtenteLoggato = 1;
            // The version lists are loaded before the current version is taken from them.
            // VersioniDistribuite must hold at least one entry, or indexing [0] throws.
            VersioneXSD.InizializzaVersioniXSD();
            VersioneAgenda.InizializzaVersioniDistribuite();
            VariabiliGlobali.VersioneAgenda = VersioneAgenda.VersioniDistribuite[0].Stringa;
            // The backup code writes its archives into this folder, which is created here so the
            // first backup finds it.
            Directory.CreateDirectory(VariabiliGlobali.strPathBackup);
        }

        public void Dispose()
        {
            // The recursive delete removes the databases, backups and test data in one step.
            Directory.Delete(_base, true);
        }

        // Runs the backup; its window closes as soon as its "Chiudi" button is enabled.
        private static Backup.TipoBackup FaiBackup(Backup.TipoBackup tipo, string cartella)
        {
            Thread.Sleep(1100); // the archive's name has the second of its creation
            // A Windows Forms timer ticks on this thread's message loop, so it fires only while
            // EseguiBackup pumps messages for its window. Each tick closes every open form that
            // holds an enabled B_Chiudi, searching at any depth.
            var timer = new System.Windows.Forms.Timer { Interval = 200 };
            timer.Tick += (s, e) =>
            {
                // ToList copies OpenForms first, because closing a form removes it from that
                // collection while the loop runs.
                foreach (Form f in Application.OpenForms.Cast<Form>().ToList())
                    if (f.Controls.Find("B_Chiudi", true).Any(b => b.Enabled)) f.Close();
            };
            timer.Start();
            // The finally disposes the timer even when the backup throws, so no later tick closes
            // another test's windows. The returned type can differ from the requested one: an
            // incremental request may come back as Completo.
            try { return Backup.EseguiBackup(tipo, new List<string> { cartella }, VariabiliGlobali.strBasePath); }
            finally { timer.Dispose(); }
        }

        [Fact]
        public void BackupIncrementale_RegoleDel70PerCento_ERipristinoConIlCompleto()
        {
            string dati = _base + "Dati";
            Directory.CreateDirectory(dati);
            // Ten files of 1000 characters each give the first complete archive ten entries, which
            // is the base for the percentages checked below.
            for (int i = 0; i < 10; i++)
                File.WriteAllText(dati + "/f" + i + ".txt", new string('a', 1000));
            Assert.Equal(Backup.TipoBackup.Completo, FaiBackup(Backup.TipoBackup.Completo, dati));

            // One file is added and one removed since the complete backup. That is few enough
            // changes for an incremental archive, which must also record that f0 is gone.
            File.WriteAllText(dati + "/nuovo.txt", "nuovo");
            File.Delete(dati + "/f0.txt");
            Assert.Equal(Backup.TipoBackup.Incrementale, FaiBackup(Backup.TipoBackup.Incrementale, dati));
            // Single also asserts that exactly one incremental archive exists at this point.
            Backup.Filebackup incrementale = Backup.GetListaBackup().Single(b => b.Tipologia == Backup.TipoBackup.Incrementale);

            // The data folder is deleted so the restore has to rebuild it entirely. It first
            // extracts the complete archive that the incremental one is based on, then applies the
            // incremental one on top.
            Directory.Delete(dati, true);
            Restore.EstraiZip(Backup.GetBackupCompletoCorrispondente(incrementale.FileZip).FileZip.FullName, _base);
            Backup.RipristinaBackupIncrementale(incrementale.FileZip.FullName, _base);
            // The restored state is the one at the incremental backup. The new file is back, the
            // untouched files come from the complete archive, and f0 is removed again although the
            // complete archive holds it. The removal-list file must not be left in the base
            // folder.
            Assert.Equal("nuovo", File.ReadAllText(dati + "/nuovo.txt"));
            Assert.True(File.Exists(dati + "/f9.txt"));
            Assert.False(File.Exists(dati + "/f0.txt"));
            Assert.False(File.Exists(_base + Backup.NomeFileRobaDaEliminareNelRestore));
            // An archive that can't be read is reported, and the restore says it failed
            File.WriteAllText(_base + "rotto.zip", "non un archivio");
            // The error log path is set before the failing extraction. Its report appears as a
            // message box, which the Utente answers and records.
            VariabiliGlobali.strPathErrorLogs = _base + "ErrorLogs";
            using (var utente = new Utente(f => false))
            {
                Assert.False(Restore.EstraiZip(_base + "rotto.zip", _base));
                Assert.Single(utente.Messaggi);
            }

            // Under 70 % of the complete archive's entries still there: a complete backup instead
            for (int i = 1; i < 6; i++)
                File.Delete(dati + "/f" + i + ".txt");
            // Worked example: after the restore the folder holds f1 to f9 and nuovo.txt. Deleting
            // f1 to f5 leaves f6 to f9 of the complete archive's ten entries, which is 4 of 10, or
            // 40 %, so the incremental request yields a complete backup.
            Assert.Equal(Backup.TipoBackup.Completo, FaiBackup(Backup.TipoBackup.Incrementale, dati));
            // 70 % or more of the remaining ones changed
            foreach (string f in Directory.GetFiles(dati).Take(4))
                File.WriteAllText(f, "cambiato");
            // The newest complete archive now holds the five remaining files, and overwriting four
            // of them changes 4 of 5, or 80 %. Directory.GetFiles has no set order, but any four
            // of the five reach the threshold.
            Assert.Equal(Backup.TipoBackup.Completo, FaiBackup(Backup.TipoBackup.Incrementale, dati));
            // The new data reach 70 % of the complete archive's size
            File.WriteAllText(dati + "/grande.txt", new string('b', 20000));
            // The 20000-character file alone outweighs the five small files of the latest complete
            // archive, so the new data reach 70 % of its size.
            Assert.Equal(Backup.TipoBackup.Completo, FaiBackup(Backup.TipoBackup.Incrementale, dati));
            // This is still the single incremental archive made earlier, so none of the three runs
            // above added one.
            Assert.Single(Backup.GetListaBackup(), b => b.Tipologia == Backup.TipoBackup.Incrementale);
            // The list of removed items can't be written (a folder has its name): the window reports it and can be closed
            Directory.CreateDirectory(Path.Combine(VariabiliGlobali.strPathTempLocale, "Cartelle_File_DaEliminare.txt"));
            // The result isn't checked here: the run only has to end with its window closable, and
            // the check below shows it left no new incremental archive.
            FaiBackup(Backup.TipoBackup.Incrementale, dati);
            Assert.Single(Backup.GetListaBackup(), b => b.Tipologia == Backup.TipoBackup.Incrementale);
        }

        [Fact]
        public void Numerazione_EProformaTrasformataInFattura()
        {
            // This is the logged user's billing settings id, which every invoice inserted in this
            // test refers to.
            long idSettings = SettingsTariffazione.GetSettingsFatturazione_Utente(1).ID;
            int anno = DateTime.Today.Year;
            // With no invoices stored, the year's next number is "1".
            Assert.Equal("1", Fattura.GetNuovoNumeroFattura(null, anno, Fattura.Tipologia.Fattura, null));
            Fattura.InsertIntoDatabase(0, Fattura.Tipologia.Fattura, "1", DateTime.Today, null, 5, idSettings, false);
            Fattura.InsertIntoDatabase(0, Fattura.Tipologia.Fattura, "7/B", DateTime.Today, null, 5, idSettings, false);
            // Worked example: the stored numbers are "1" and "7/B", and the numeric part of "7/B"
            // counts, so the highest is 7 and the next is "8". Numbering is per year, so the
            // previous year, which has no invoices, starts again at "1".
            Assert.Equal("8", Fattura.GetNuovoNumeroFattura(null, anno, Fattura.Tipologia.Fattura, null));
            Assert.Equal("1", Fattura.GetNuovoNumeroFattura(null, anno - 1, Fattura.Tipologia.Fattura, null));
            // EsisteFattura matches on year, type and the full number text, suffix included.
            Assert.True(Fattura.EsisteFattura(anno, Fattura.Tipologia.Fattura, "7/B", null));
            Assert.False(Fattura.EsisteFattura(anno - 1, Fattura.Tipologia.Fattura, "7/B", null));

            // The pro-forma's own number "1" does not affect invoice numbering, as the "8"
            // expected below shows.
            long idProforma = Fattura.InsertIntoDatabase(0, Fattura.Tipologia.FatturaProforma, "1", DateTime.Today, null, 5, idSettings, false).Value;
            // A single item of 250 is saved on the pro-forma, so the generated invoice can be
            // checked for carrying it over.
            Fattura.SalvaVoci(new List<VoceFattura> { new VoceFattura(-1, idProforma, null, 1, 0, "Studio della controversia", 1, 250, 0, DateTime.Today, false, false, (short)anno, null, false) }, idProforma);
            // The conversion takes the pro-forma as read back from the database and archives it in
            // the same call.
            Fattura fattura = Fattura.GeneraFatturaCorrispondenteAndArchivia(Fattura.GetById(idProforma, true), true);

            Assert.Equal(Fattura.Tipologia.Fattura, fattura.Tipo);
            // The new invoice takes the year's next number, 8, which follows 1 and 7/B.
            Assert.Equal("8", fattura.Numero);
            Assert.Equal(250, fattura.GetVociFattura().Single().Importo);
            // The pro-forma is read again so the archiving and state are checked as stored, not on
            // the object passed in.
            Fattura proforma = Fattura.GetById(idProforma, true);
            Assert.True(proforma.Archiviata);
            Assert.Equal(FattureParcelle.StatiFattura.ProformaTrasformataInFattura, proforma.Stato);
            Assert.Equal(idProforma, Fattura.GetIdProformaOriginaria(fattura.ID));
        }

        [Fact]
        public void ImpostazioniPersonali_SalvateEDisattivate()
        {
            SettingsTariffazione g = SettingsTariffazione.GetSettingsFatturazione_Generici();
            // The lambda resaves user 1's settings, copying every value from the generic ones
            // except VAT, fiscal regime code, regulation article and fund type. Each call
            // therefore varies only those four.
            Func<double, string, string, string, bool> salva = (iva, regime, articolo, cassa) => SettingsTariffazione.AggiornaSettingsAttuali_Utente(1, g.CassaAvvocati, g.RitenutaAcconto, iva,
                g.RegimeAgevolato, g.TipoRegimeAgevolato, g.BolloRegimeAgevolato, g.SogliaApplicazioneBollo, g.AutorizzazioneMarcaDaBollo, regime, articolo, cassa, g.TipoCassa, g.ProgressivoInvio,
                g.ModalitaProgressivoInvio, g.FatturaElettronica, g.IndirizzoPecSdi);
            using (var utente = new Utente(f => false))
            {
                // The first save, with VAT at 10, returns true, and the value is then read back
                // through the user's settings.
                Assert.True(salva(10, "", "", ""));
                Assert.Equal(10, SettingsTariffazione.GetSettingsFatturazione_Utente(1).IVA);
                // Only the fiscal regime, then the regulation article, then the fund type changes; then nothing
                Assert.Equal(new[] { true, true, true, false }, new[] { salva(10, "RF19", "", ""), salva(10, "RF19", "Art. 1", ""), salva(10, "RF19", "Art. 1", "TC22"), salva(10, "RF19", "Art. 1", "TC22") });
                Assert.Equal("RF19", SettingsTariffazione.GetSettingsFatturazione_Utente(1).CodiceRegimeFiscale);
                // Once deactivated, the user's settings fall back to the generic ones, as the VAT
                // check shows.
                Assert.True(SettingsTariffazione.DisattivaSettingsAttuali_Utente(1));
                Assert.Equal(g.IVA, SettingsTariffazione.GetSettingsFatturazione_Utente(1).IVA);
                // No message box appeared during any of these saves.
                Assert.Empty(utente.Messaggi);
            }
        }

        [Fact]
        public void VociInseribiliInFattura_ComprendonoQuelleDelDocumentoInModifica()
        {
            long idSettings = SettingsTariffazione.GetSettingsFatturazione_Utente(1).ID;
            short anno = (short)DateTime.Today.Year;
            // A fee is inserted and then billed by an invoice item that carries its id, so the fee
            // counts as already invoiced.
            long idCompenso = VoceCompenso.InsertIntoDatabase(7, "Studio", 1, 250, 1, 1, DateTime.Today, 0, 0, 0, null, anno, false, false, false, false, null, false, null, false, 0);
            long idFattura = Fattura.InsertIntoDatabase(7, Fattura.Tipologia.Fattura, "1", DateTime.Today, null, 5, idSettings, false).Value;
            Fattura.SalvaVoci(new List<VoceFattura> { new VoceFattura(-1, idFattura, idCompenso, 1, 7, "Studio", 1, 250, 0, DateTime.Today, false, false, anno, null, false) }, idFattura);
            // The client fee table gets the same setup, billed by a second invoice.
            long idCompensoCliente = VoceCompensoCliente.InsertIntoDatabase(5, "Parere", 1, 100, 1, 1, DateTime.Today, 0, 0, null, anno, false, false, false, false, false, null, false, null, false, 0);
            long idFatturaCliente = Fattura.InsertIntoDatabase(0, Fattura.Tipologia.Fattura, "2", DateTime.Today, null, 5, idSettings, false).Value;
            Fattura.SalvaVociCliente(new List<VoceFatturaCliente> { new VoceFatturaCliente(-1, idFatturaCliente, idCompensoCliente, 1, 5, "Parere", 1, 100, 0, DateTime.Today, false, false, anno, null, false) }, idFatturaCliente);

            using (new Utente(f => false))
            {
                // An already billed fee is still offered when the invoice passed is the one that
                // bills it, so editing that invoice keeps its own items selectable. The keys 7 and
                // 5 match the ones the fees were stored under.
                Assert.Equal(idCompenso, VoceCompenso.GetVociTariffarioInseribiliInFattura(7, idFattura).Single().IDCompensoPratica);
                Assert.Equal(idCompensoCliente, VoceCompensoCliente.GetVociTariffarioInseribiliInFattura(5, idFatturaCliente).Single().IDCompensoCliente);
            }
            // The fee records billed by an invoice, looked up by its id
            var db = new AgendaDatabase.Database();
            // The table classes are queried directly on a connection opened here, after the Utente
            // is disposed. db.Close at the end releases the file before Dispose deletes the
            // folder.
            db.Open(VariabiliGlobali.strPathDatabaseAgenda);
            var compensiCliente = new CompensoCliente(db);
            compensiCliente.SelectByIdFatturaParcella("", idFatturaCliente);
            Assert.Equal(idCompensoCliente, compensiCliente.IDCompensoCliente.Value);
            // A fee that no invoice bills is added under the same key, so the lookup by invoice id
            // must leave it out.
            VoceCompenso.InsertIntoDatabase(7, "Udienza", 1, 100, 1, 1, DateTime.Today, 0, 0, 0, null, anno, false, false, false, false, null, false, null, false, 0);
            var compensi = new CompensoPratica(db);
            compensi.SelectByIdFatturaParcella("", idFattura);
            // Worked example: the lookup returns one row, the fee billed by idFattura, and the new
            // unbilled fee is not counted.
            Assert.Equal(new[] { 1L, idCompenso }, new[] { compensi.RowCount, compensi.IDCompensoPratica.Value });
            compensi.SelectByIdFatturaParcella("", idFatturaCliente);
            // The practice fee table has no row for the client invoice's id, so the two fee tables
            // are kept apart.
            Assert.Equal(0, compensi.RowCount);
            db.Close();
        }

        [Fact]
        public void ReportPagamenti_PerCassaEPerCompetenza()
        {
            long idSettings = SettingsTariffazione.GetSettingsFatturazione_Utente(1).ID;
            // The period is one month with two invoices: one issued inside it and paid half
            // inside, half after; the other issued before it and paid inside.
            DateTime dal = new DateTime(2026, 3, 1), al = new DateTime(2026, 3, 31);
            // Issued in the period, paid half in the period and half after it
            long nelPeriodo = Fattura.InsertIntoDatabase(0, Fattura.Tipologia.Fattura, "1", new DateTime(2026, 3, 10), null, 5, idSettings, false).Value;
            // The update stores total 1220, fund 40, VAT 220, taxable 1000 and withholding 200, in
            // the order the report assertions read them. Each payment below carries its share of
            // those same parts.
            Fattura.UpdateIntoDatabase(nelPeriodo, 1220, 40, 220, 1000, 0, 200);
            Pagamento.InsertIntoDatabase(nelPeriodo, 610, new DateTime(2026, 3, 20), "", 20, 110, 500, 0, 100);
            Pagamento.InsertIntoDatabase(nelPeriodo, 610, new DateTime(2026, 4, 5), "", 20, 110, 500, 0, 100);
            // Issued before the period, paid in it
            long prima = Fattura.InsertIntoDatabase(0, Fattura.Tipologia.Fattura, "9", new DateTime(2026, 2, 1), null, 5, idSettings, false).Value;
            Fattura.UpdateIntoDatabase(prima, 300, 10, 50, 240, 0, 0);
            // The null last argument leaves this payment without withholding, and the report
            // assertion counts that as zero.
            Pagamento.InsertIntoDatabase(prima, 300, new DateTime(2026, 3, 2), "", 10, 50, 240, 0, null);

            List<Fattura> fatture = Fattura.GetFattureParcelle(true, null);
            var competenza = Pagamento.CreaReport(Pagamento.ReportPagamenti.TipologiaReport.PerCompetenza, dal, al, null, fatture);
            var cassa = Pagamento.CreaReport(Pagamento.ReportPagamenti.TipologiaReport.PerCassa, dal, al, null, fatture);

            // Per competence, only the invoice issued in the period counts, and it counts whole:
            // 1000, 40, 220 and 200.
            Assert.Equal(new[] { 1000.0, 40, 220, 200 }, new[] { competenza.ImportoImponibile, competenza.ImportoCassaAvvocati, competenza.ImportoIVA, competenza.ImportoRitenutaAcconto });
            // Worked example, per cash: the payments dated in the period are the first half of the
            // first invoice (500, 20, 110, 100) and all of the second (240, 10, 50, none).
            // Together they give 740, 30, 160 and 100; the half paid after the period is left out.
            Assert.Equal(new[] { 740.0, 30, 160, 100 }, new[] { cassa.ImportoImponibile, cassa.ImportoCassaAvvocati, cassa.ImportoIVA, cassa.ImportoRitenutaAcconto });
            // A period with no invoices yields null rather than an empty report.
            Assert.Null(Pagamento.CreaReport(Pagamento.ReportPagamenti.TipologiaReport.PerCompetenza, new DateTime(2025, 1, 1), new DateTime(2025, 1, 31), null, fatture));

            // Printed from its window: the preview draws the report's pages.
            int pagine = 0;
            // The inner Utente closes only the print preview dialog, found by its type name, and
            // returns false for every other form. The pages counter counts PrintPage events raised
            // while the preview renders.
            using (var finestra = new Agenda.FormReportPagamentiFatture())
            using (new Utente(f => { if (f.GetType().Name != "CoolPrintPreviewDialog") return false; f.Close(); return true; }))
            {
                finestra.Show();
                ((RichTextEditor.RichTextControl)Utente.Controllo(finestra, "_rtc")).PrintDocument1.PrintPage += (s, e) => pagine++;
                ((Button)Utente.Controllo(finestra, "BtnStampa")).PerformClick();
            }
            // At least one page was drawn before the preview closed.
            Assert.True(pagine > 0);
        }

        [Fact]
        public void AvvisoDisservizioSenzaFine_RestaInCorso()
        {
            var distretto = new DisservizioDistretto("MI", DateTime.Today);
            // The notice has a start attribute but no end attribute, so its end date is expected
            // to stay null.
            AvvisoDisservizio.ParseAvvisiDistretto("<Fermi><Fermo sistema=\"SIGP\" dataora_dal=\"2026-12-12 08:00:00\" note=\"In corso\"/></Fermi>", distretto);
            Assert.Null(distretto.Avvisi.Single().DataFineDisservizio);
        }
    }
}
