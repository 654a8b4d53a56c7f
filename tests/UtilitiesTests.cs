/*
 * Tests helpers of Utilita, CodiceFiscale, SettingsDB and StoricoPw, plus a few utility forms,
 * each test instance working in its own temporary folder that Dispose deletes. File_ writes input
 * files. NuoviDatabase creates databases from the schema when a test needs them. Controllo finds
 * form controls by name, and some private form methods are driven by reflection.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using Utilities;
using Xunit;

namespace Agenda.Tests
{
    // Part 004: Utilita's rules, SettingsDB on a database made from the schema, checksum and PDF merge (A23, A24).
    public class UtilitiesTests : IDisposable
    {
        private readonly string _cartella = Path.Combine(Path.GetTempPath(), "util" + Guid.NewGuid().ToString("N"));
        /// <summary>
        /// The schema is the _Database folder next to the Utilities assembly.
        /// </summary>
        private static readonly string Schema = Path.Combine(Path.GetDirectoryName(typeof(Utilita).Assembly.Location), "_Database");

        public UtilitiesTests()
        {
            Directory.CreateDirectory(_cartella);
            // Error logs are written into the test folder.
            VariabiliGlobali.strPathErrorLogs = Path.Combine(_cartella, "ErrorLogs");
        }

        public void Dispose()
        {
            Directory.Delete(_cartella, true);
        }

        private string File_(string nome, string testo)
        {
            string p = Path.Combine(_cartella, nome);
            // UTF-8 without a BOM keeps the file bytes equal to the text, so "abc" hashes to the
            // digests of exactly those three bytes.
            File.WriteAllText(p, testo, new UTF8Encoding(false));
            return p;
        }

        [Fact]
        public void Utilita_ImpronteVersioniNomiFile()
        {
            string abc = File_("abc.txt", "abc");
            // Digests come back as uppercase hex.
            Assert.Equal("900150983CD24FB0D6963F7D28E17F72", Utilita.GetHashFile_MD5(abc));
            Assert.Equal("BA7816BF8F01CFEA414140DE5DAE2223B00361A396177A9CB410FF61F20015AD", Utilita.GetHashFile_Sha256(abc));

            Assert.Equal(VarUtilities.RisultatoConfronto.Uguale, Utilita.ConfrontaVersioni("3.2.13", "3.2.13.0"));
            Assert.Equal(VarUtilities.RisultatoConfronto.Maggiore, Utilita.ConfrontaVersioni("3.10", "3.9"));
            Assert.Equal(VarUtilities.RisultatoConfronto.Minore, Utilita.ConfrontaVersioni("1.2.8.9", "1.2.9.0"));
            Assert.Equal(VarUtilities.RisultatoConfronto.Errore, Utilita.ConfrontaVersioni("3..2", "3.2"));

            // Spaces become underscores, and è becomes e.
            Assert.Equal("Atto_di_citazione_e_nota.pdf", Utilita.GetValidFileNameXministero("Atto di citazione è nota.pdf"));
            // The characters : and ?, which Windows names do not allow, become underscores.
            Assert.Equal("a_b_.pdf", Utilita.GetValidFileNameWindows("a:b?.pdf"));
            // Every trailing .p7m is removed, whatever its case.
            Assert.Equal("atto.pdf", Utilita.RemoveP7mExtension("atto.pdf.p7m.P7M"));
            // Names compare case-insensitively: ATTO.pdf occupies atto.pdf and (1) is taken, so
            // (2) is returned.
            Assert.Equal("atto (2).pdf", Utilita.GetNomeFileNonEsistente(new List<string> { "ATTO.pdf", "atto (1).pdf" }, "atto.pdf"));
            // A 304-character name is shortened so that folder plus name is exactly
            // LunghezzaMassimaPercorso characters long, keeping .pdf.
            string corto = Utilita.CutFileNameIfTooLong(_cartella, new string('x', 300) + ".pdf");
            Assert.Equal(Utilita.LunghezzaMassimaPercorso, Path.Combine(_cartella, corto).Length);
            Assert.EndsWith(".pdf", corto);

            // The arguments year, number and third part join as number-third/year.
            // EstraiNumeroRuolo takes the text before the dash.
            Assert.Equal("123-1/2015", Utilita.GetNumeroRuoloAccorpato("2015", "123", "1"));
            Assert.Equal("123", Utilita.EstraiNumeroRuolo("123-1/2015"));
            // The year is found inside a string with other text around it.
            Assert.Equal(2013, Utilita.EstraiAnnoRuolo("In attesa di ud.__1__2013/null"));
            Assert.True(Utilita.VerificaIndirizzoMail("studio.rossi@pec.example.it"));
            Assert.False(Utilita.VerificaIndirizzoMail("studio rossi@pec"));

            // The flag picks the 16-character code (true) or the 11-digit number (false). In each
            // pair the values differ only in the last character, and the check rejects the wrong
            // one.
            Assert.True(CodiceFiscale.VerificaCFPIva("RSSMRA80A01H501U", true));
            Assert.False(CodiceFiscale.VerificaCFPIva("RSSMRA80A01H501A", true));
            Assert.True(CodiceFiscale.VerificaCFPIva("12345678903", false));
            Assert.False(CodiceFiscale.VerificaCFPIva("12345678901", false));
        }

        private void NuoviDatabase()
        {
            // Creates the missing databases from the schema in the test folder and points the
            // agenda path at the new file.
            System.Data.OleDb.JetDatabase.CreaDatabaseMancanti(Schema, _cartella);
            VariabiliGlobali.strPathDatabaseAgenda = Path.Combine(_cartella, "Agenda.mdb");
        }

        [Fact]
        public void SettingsDB_SalvaRileggePerUtente()
        {
            NuoviDatabase();

            // Settings are stored per user: user 7 starts empty, a second save replaces the first,
            // and user 0 still reads empty.
            Assert.Equal("", SettingsDB.GetParamConfig(VarUtilities.ParametriDB.SezioneDocumentiDefault, 7));
            Assert.True(SettingsDB.SetParamConfig(VarUtilities.ParametriDB.SezioneDocumentiDefault, "2", 7));
            Assert.True(SettingsDB.SetParamConfig(VarUtilities.ParametriDB.SezioneDocumentiDefault, "3", 7));
            Assert.Equal("3", SettingsDB.GetParamConfig(VarUtilities.ParametriDB.SezioneDocumentiDefault, 7));
            Assert.Equal("", SettingsDB.GetParamConfig(VarUtilities.ParametriDB.SezioneDocumentiDefault, 0));

            bool valore = true;
            // A missing setting returns false and leaves the ref value as it was. Once saved as
            // False, the call returns true and sets the value to false.
            Assert.False(SettingsDB.GetParamConfig_Boolean(ref valore, VarUtilities.ParametriDB.QueryCorreggiEmailBozze));
            Assert.True(valore);
            SettingsDB.SetParamConfig(VarUtilities.ParametriDB.QueryCorreggiEmailBozze, false.ToString());
            Assert.True(SettingsDB.GetParamConfig_Boolean(ref valore, VarUtilities.ParametriDB.QueryCorreggiEmailBozze));
            Assert.False(valore);
        }

        [Fact]
        public void StoricoPw_FascicoloSalvatoERiletto()
        {
            NuoviDatabase();
            // The sector and register lists are loaded before the history is saved and read.
            SettorePolisweb.InizializzaListaSettoriPolisweb();
            RegistroPolisweb.InizializzaListaRegistriPolisweb();
            // The interrogation row ties the changes to synchronisation 5, and its returned id
            // links the changes saved below.
            int id = DbUtils.EseguiQueryReturnId(VariabiliGlobali.strPathDatabaseAgenda, "INSERT INTO StoricoPwInterrogazioni (DataInizio, Stato, DurataMillisecondi, CodUtente, " +
                "IdSincronizzazione, CodUtenteLoggato, Settore, Ente, Registro, Ruolo) VALUES ('2024-05-06 10:00:00', 1, 10, 1, 5, 1, 'JPW_SICID', '', 'CC', '123/2015')", null, true);
            var mf = new Utilities.StoricoPw.ModificheFascicolo(id, 7, "123", 2015, "1") { OperazioneEffettuata = Utilities.StoricoPw.Commons.OperazioneFascicolo.Update };
            mf.EventiInseriti.Add(new Utilities.StoricoPw.EventoPratica(id, Utilities.StoricoPw.Commons.Operazione.Insert, 7, 99, "UDIENZA", "Prima comparizione", new DateTime(2024, 5, 6), null, "", "Rossi", "Bianchi"));
            mf.DocumentiInseriti.Add(new Utilities.StoricoPw.Documento(id, Utilities.StoricoPw.Commons.Operazione.Insert, 7, 12, "Verbale", new DateTime(2024, 5, 6), "verbale.pdf",
                Utilities.StoricoPw.Documento.Tipologia.Allegato, "D1", "A1", "Giudice", true, true));
            // Saves an update to case file 123/2015 with one inserted event and one inserted
            // document.
            Assert.True(mf.SalvaNelDb());

            // Reading back through synchronisation 5 must find exactly one interrogation and,
            // after CaricaListaModifiche, exactly one file carrying both changes.
            var interrogazione = Utilities.StoricoPw.Sincronizzazione.GetSincronizzazione(5).Interrogazioni.Single();
            bool popup = false;
            interrogazione.CaricaListaModifiche(ref popup);
            var letto = interrogazione.FascicoliInteressati.Single();
            Assert.Equal("123-1/2015", letto.GetNumeroAnnoSubAccorpato());
            Assert.Equal(Utilities.StoricoPw.Commons.OperazioneFascicolo.Update, letto.OperazioneEffettuata);
            Assert.True(letto.ContieneModifiche);
            Assert.Equal("Prima comparizione", letto.EventiInseriti.Single().Descrizione);
            Assert.Equal(Utilities.StoricoPw.Documento.Tipologia.Allegato, letto.DocumentiInseriti.Single().FlagPolisweb);
            Assert.Equal("A1", letto.DocumentiInseriti.Single().IdAllegatoPolisweb);
        }

        private static T Controllo<T>(Control padre, string nome) where T : Control
        {
            // Searches all nested controls, and Single throws unless exactly one control matches.
            return (T)padre.Controls.Find(nome, true).Single();
        }

        [Fact]
        public void FormCalcolaChecksum_CalcolaEConfronta()
        {
            string file = File_("atto.txt", "abc");
            using (var form = new FormCalcolaChecksum(new FileInfo(file)))
            {
                form.Show();
                var checksum = Controllo<TextBox>(form, "TxtChecksum");
                // MD5 is shown first.
                Assert.Equal("900150983CD24FB0D6963F7D28E17F72", checksum.Text);

                // Switching to SHA-256 recomputes the checksum shown.
                Controllo<RadioButton>(form, "RbSha256").Checked = true;
                Assert.Equal(Utilita.GetHashFile_Sha256(file), checksum.Text);

                var confronto = Controllo<TextBox>(form, "TxtChecksumConfronto");
                // The comparison accepts lowercase hex and turns light green on a match,
                // orange-red on a mismatch.
                confronto.Text = Utilita.GetHashFile_Sha256(file).ToLower();
                Assert.Equal(Color.LightGreen, confronto.BackColor);
                confronto.Text = "00";
                Assert.Equal(Color.OrangeRed, confronto.BackColor);
            }
        }

        // A PDF of one page as wide as its number of points, so the merged file's pages show their order.
        private FileInfo Pdf(int larghezza)
        {
            string p = Path.Combine(_cartella, larghezza + ".pdf");
            using (var doc = new PdfDocument())
            {
                // The page width in points is the number passed in, and the file is named after
                // it.
                doc.AddPage().Width = PdfSharp.Drawing.XUnit.FromPoint(larghezza);
                doc.Save(p);
            }
            return new FileInfo(p);
        }

        [Fact]
        public void FormMergePDF_OrdinaEUnisce()
        {
            using (var form = new FormMergePDF())
            {
                form.Show();
                // The private method that fills the grid is called by reflection with three PDFs,
                // 300, 400 and 500 points wide.
                typeof(FormMergePDF).GetMethod("AggiungiFilesInGriglia", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance)
                    .Invoke(form, new object[] { new List<FileInfo> { Pdf(300), Pdf(400), Pdf(500) } });
                var olv = Controllo<BrightIdeasSoftware.ObjectListView>(form, "OlvPdf");
                // Selecting the third row (500) and moving it up gives the order 300, 500, 400,
                // which the merged pages' widths confirm.
                olv.SelectedIndex = 2;
                Application.DoEvents();
                Controllo<Button>(form, "BtnSpostaSu").PerformClick();
                // The merge order is read from each row's OrdinePdf.
                var ordine = olv.Objects.Cast<FormMergePDF.PdfDaUnire>().OrderBy(p => p.OrdinePdf).Select(p => p.FilePdf).ToList();

                string unito = Path.Combine(_cartella, "unito.pdf");
                Assert.True(Utilita.MergePDFs(unito, ordine));
                var pagine = PdfReader.Open(unito, PdfDocumentOpenMode.Import).Pages.Cast<PdfPage>().Select(p => (int)p.Width.Point);
                Assert.Equal(new[] { 300, 500, 400 }, pagine);

                // Once a row is removed, the rows left still swap places.
                olv.SelectedIndex = 1;
                Application.DoEvents();
                // Removing the second row (500) leaves 300 and 400. Selecting the second row again
                // and moving it up gives 400 then 300.
                Controllo<Button>(form, "BtnRimuoviFile").PerformClick();
                olv.SelectedIndex = 1;
                Application.DoEvents();
                Controllo<Button>(form, "BtnSpostaSu").PerformClick();
                Assert.Equal(new[] { "400.pdf", "300.pdf" }, olv.Objects.Cast<FormMergePDF.PdfDaUnire>().OrderBy(p => p.OrdinePdf).Select(p => p.FilePdf.Name));
            }
            // A file that is not a PDF makes MergePDFs return false.
            Assert.False(Utilita.MergePDFs(Path.Combine(_cartella, "no.pdf"), new List<FileInfo> { new FileInfo(File_("finto.pdf", "non un pdf")) }));
        }

        [Fact]
        public void RichTextControl_CreaPDFSuPiuPagine()
        {
            var rtc = new RichTextEditor.RichTextControl { OutputFolderPath = _cartella, OutputFileNameWithoutExt = "relata" };
            // 150 lines of text are enough to overflow a single page.
            rtc.rtbDoc.Text = string.Join("\n", Enumerable.Range(0, 150).Select(i => "Riga " + i));
            rtc.CreaPDF();
            // The PDF is written as relata.pdf in the output folder and must have more than one
            // page.
            Assert.True(PdfReader.Open(Path.Combine(_cartella, "relata.pdf"), PdfDocumentOpenMode.Import).PageCount > 1);
        }
    }
}
