/*
 * Drives entries of the main window's menu from start to end. DalMenu builds FormMain and clicks
 * an entry by its text. While the entry's code runs, a 100 ms WinForms timer answers message
 * boxes, loads the given file into the file dialog and passes every other new form once to the
 * test's handler. The tests check the conformity attestation for a scanned document, the telematic
 * filing with its signed attachment and attestation, and the e-invoice that is signed with a test
 * certificate and sent by PEC to the local mailbox. The rows each flow needs are inserted directly
 * through Sql.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using Utilities;
using Xunit;

namespace Agenda.Tests
{
    /// <summary>The free and the telematic filing's conformity attestation (A19, A20) and the e-invoice to SDI (A22) from their main-menu entries.</summary>
    public class MenuConformitaFatturaTests
    {
        /// <summary>
        /// Reflection flags for the private instance fields and methods of the WinForms dialogs,
        /// through which the message text is read and the file dialog's button is reached.
        /// </summary>
        const BindingFlags Privato = BindingFlags.NonPublic | BindingFlags.Instance;

        /// <summary>
        /// Clicks the entry of the main window and plays the user until it returns: message boxes get Yes/OK (their text
        /// kept), Mono's file dialog gets the file, every other form goes to the handler once.
        /// </summary>
        static List<string> DalMenu(string voce, string file, Action<Form> gestisci)
        {
            var messaggi = new List<string>();
            var visti = new HashSet<Form>();
            // A WinForms Timer ticks on the UI thread, so the message loops of the modal forms
            // opened by PerformClick below keep dispatching its ticks.
            var timer = new Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Only visible forms are looked at. The main window is filtered out below and
                // never reaches the handler.
                List<Form> aperti = Application.OpenForms.Cast<Form>().Where(f => f.Visible).ToList();
                Form box = aperti.FirstOrDefault(f => f.GetType().Name == "MessageBoxForm");
                // A message box is handled alone, and the rest waits for a later tick, so nothing
                // behind the modal box is touched while it is open.
                if (box != null)
                {
                    // Each message is stored as "title: text", taking the text from the box's
                    // private msgbox_text field. The tests search the returned list in that form.
                    messaggi.Add(box.Text + ": " + box.GetType().GetField("msgbox_text", Privato).GetValue(box));
                    // Setting DialogResult on a modal form closes it. Yes is chosen when the box
                    // has a Yes button, so confirmations go ahead; otherwise the answer is OK.
                    box.DialogResult = box.Controls.OfType<Button>().Any(b => b.Text == "Yes") ? DialogResult.Yes : DialogResult.OK;
                    return;
                }
                // visti.Add returns false for a form already seen, so each form reaches the file
                // code or the handler at most once, even while it stays open across ticks.
                foreach (Form f in aperti.Where(f => !(f is AgendaSharp.FormMain) && visti.Add(f)))
                    if (f.GetType().Name == "DialogForm")
                    {
                        // The file dialog's form keeps the FileDialog it belongs to in its private
                        // owner field.
                        var dialogo = (FileDialog)f.GetType().GetField("owner", Privato).GetValue(f);
                        // Into the file's folder first: the folder the dialog remembers from an earlier run may be gone.
                        typeof(FileDialog).GetMethod("SetFileAndDirectory", Privato).Invoke(dialogo, new object[] { file });
                        Button apri = (Button)typeof(FileDialog).GetField("openSaveButton", Privato).GetValue(dialogo);
                        // The click is queued with BeginInvoke instead of being run inside the
                        // tick, so the dialog handles it after the tick returns.
                        apri.BeginInvoke(new Action(apri.PerformClick));
                    }
                    else
                        gestisci(f);
            };
            timer.Start();
            try
            {
                // PerformClick blocks while the flow's modal forms are open. Only after it returns
                // is the timer disposed and the list of messages handed back.
                using (var main = new AgendaSharp.FormMain())
                    main.MainMenuStrip.Items.OfType<ToolStripMenuItem>().SelectMany(m => m.DropDownItems.OfType<ToolStripItem>()).First(v => v.Text == voce).PerformClick();
            }
            finally { timer.Dispose(); }
            return messaggi;
        }

        static void Sql(string query)
        {
            // Runs a statement on the database that VariabiliGlobali points to, which is the one
            // the menu flows read.
            DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, query, null, null, true);
        }

        [Fact]
        public void AttestazioneDiConformita_DalMenu_PerImmagineConImprontePdf()
        {
            using (var amb = new AmbienteAgenda())
            {
                // Inserts a client, a case held by user 1, the link that makes the client a party,
                // and an active roll number. The attestation text must show the client's name and
                // the roll number.
                Sql("INSERT INTO AnagraficaUtente (CodUtente, Cognome, Nome, CodTipoUtente, CodiceFiscale) VALUES (2, 'Bianchi', 'Luigi', 1, 'BNCLGU70A01F205X')");
                Sql("INSERT INTO Pratica (CodPratica, CodTitolare, RifInterno, Oggetto) VALUES (5, 1, 'P/5', 'Bianchi c. Verdi')");
                Sql("INSERT INTO LinkParti (CodPratica, CodUtente, CodTipoUtente, IntestatarioPratica) VALUES (5, 2, 1, 1)");
                Sql("INSERT INTO ForoPratica (CodPratica, NumeroRuolo, Attivo) VALUES (5, '1234/2026', 1)");
                string atto = amb.File("Scansione.pdf", "%PDF-1.4 scansione");
                string testo = null;

                List<string> messaggi = DalMenu("Attestazione di conformità", atto, f =>
                {
                    if (f is Giurisprudenza.FormElencoPratiche)
                        Utente.Clicca(f, "BtnSelezionaPratica");
                    else if (f is FormTipoFileAttestazione)
                    {
                        var tipi = (ComboBox)Utente.Controllo(f, "CmbTipoFile");
                        // Each combo item is a ComboBoxItem whose Key holds the enum value, so the
                        // image item is found by key and not by its displayed text.
                        tipi.SelectedItem = tipi.Items.Cast<BrightIdeasSoftware.ComboBoxItem>().Single(i => (FileAttestazione.TipoFileAllegato)i.Key == FileAttestazione.TipoFileAllegato.Immagine);
                        Utente.Clicca(f, "BtnConferma");
                    }
                    else if (f is GeneratoreConformitàLibera)
                    {
                        testo = ((RichTextEditor.RichTextControl)Utente.Controllo(f, "rtb")).rtbDoc.Text;
                        // The text is read before the import click, as generated. After
                        // _btnImporta the PDF is expected in the local temp folder.
                        Utente.Clicca(f, "_btnImporta");
                    }
                });

                Assert.Contains("COPIA INFORMATICA PER IMMAGINE", testo);
                Assert.Contains("Bianchi Luigi", testo);
                Assert.Contains("1234/2026", testo);
                // The fingerprints, and every placeholder after them filled.
                Assert.Contains("Impronta SHA256: " + Utilita.GetHashFile_Sha256(atto), testo);
                Assert.DoesNotContain("...", testo);
                Assert.Contains(messaggi, m => m.Contains("Verificare attentamente"));
                Assert.StartsWith("%PDF", File.ReadAllText(Path.Combine(VariabiliGlobali.strPathTempLocale, "Attestazione di conformità.pdf")));
            }
        }

        [Fact]
        public void ProcessoTelematico_DalMenu_AllegatoEAttestazionePt()
        {
            using (var amb = new AmbienteAgenda())
            {
                Sql("INSERT INTO Pratica (CodPratica, CodTitolare, RifInterno, Oggetto) VALUES (5, 1, 'P/5', 'Bianchi c. Verdi')");
                string atto = amb.File("Ricorso.pdf", "%PDF-1.4 ricorso");
                string testo = null;

                DalMenu("Processo telematico amministrativo/tributario", atto, f =>
                {
                    // scegli picks a combo item by Key.Equals, which compares the boxed enum
                    // values of whatever type each combo holds.
                    Action<string, object> scegli = (nome, chiave) => { var c = (ComboBox)Utente.Controllo(f, nome); c.SelectedItem = c.Items.Cast<BrightIdeasSoftware.ComboBoxItem>().Single(i => i.Key.Equals(chiave)); };
                    if (f is Giurisprudenza.FormElencoPratiche)
                        Utente.Clicca(f, "BtnSelezionaPratica");
                    else if (f is FormNuovoPT)
                    {
                        Utente.Controllo(f, "TxtDescrizione").Text = "Ricorso CTP";
                        ((RadioButton)Utente.Controllo(f, "RbTributario")).Checked = true;
                        Utente.Clicca(f, "BtnConferma");
                    }
                    else if (f is FormTipoFirma)
                    {
                        scegli("CmbTipoFirma", FirmaDigitale.TipoFirma.CADES);
                        scegli("CmbTipoFile", ProcessoTelematico.Allegato.TipoFileAllegato.OriginaleInformatico);
                        Utente.Clicca(f, "BtnConferma");
                    }
                    else if (f is GeneratoreConformitàPT)
                    {
                        testo = ((RichTextEditor.RichTextControl)Utente.Controllo(f, "rtb")).rtbDoc.Text;
                        Utente.Clicca(f, "_btnImporta");
                    }
                });

                // The filing created for case 5 is read back with its attachments. The attachment
                // named after the file must carry the CADES signature type chosen in
                // FormTipoFirma.
                ProcessoTelematico pt = ProcessoTelematico.GetProcessoTelematico(5, true, false).Single();
                pt.CaricaAllegatiFromDb();
                Assert.Equal(FirmaDigitale.TipoFirma.CADES, pt.GetAllegato("Ricorso.pdf").TipologiaFirma);
                Assert.Contains("1) Originale informatico - Ricorso.pdf", testo);
                Assert.Contains("Impronta SHA256: " + Utilita.GetHashFile_Sha256(atto), testo);
                // The attestation is the filing's own attachment, kept in its folder.
                Assert.StartsWith("%PDF", File.ReadAllText(pt.AttestazioneConformità.GetPathFilePerArchiviazione()));
                Assert.True(pt.AttestazioneGenerataByAgenda);
            }
        }

        [Fact]
        public void FatturaElettronica_DalMenu_FirmataEInviataAllaPecSdi()
        {
            X509Store precedente = VariabiliGlobali.CertificateStore;
            // A user-level store with its own name is emptied and given only the test certificate,
            // then set as the program's store. The finally block restores the store that was there
            // before.
            var store = new X509Store("AgendaTestFattura", StoreLocation.CurrentUser);
            using (var amb = new AmbienteAgenda())
            try
            {
                SettingsDB.SetParamConfig(VarUtilities.ParametriDB.FirmaDigitale_SistemaDiFirma, ((short)VariabiliGlobali.OpzioniFirmaDigitale.SistemaDiFirma.Vecchio_Crypto).ToString());
                store.Open(OpenFlags.ReadWrite);
                store.RemoveRange(new X509Certificate2Collection(store.Certificates));
                store.Add(SigningTests.CertificatoDiProva());
                VariabiliGlobali.CertificateStore = store;
                // A random part in the file name makes the subject unique, and the received mail
                // is then looked up by that name.
                string xml = amb.File("IT01234567890_" + Guid.NewGuid().ToString("N").Substring(0, 5) + ".xml", "<FatturaElettronica versione=\"FPR12\"/>");

                // Without a PEC for invoicing nothing is asked or sent.
                Assert.Contains("Fattura elettronica: Nessuna PEC per la fatturazione configurata.", DalMenu("Fattura elettronica allo SDI", xml, f => { }));

                // With an account flagged as the invoicing PEC and an SDI address in the billing
                // settings, the same menu entry now sends the invoice.
                Sql("INSERT INTO AccountEmailUtenti (CodUtente, TipologiaAccount, IndirizzoEmail, Username, [Password], SmtpServer, SmtpPort, IsPecPredefinita, Modalita, IsPecFatturazione) VALUES (1, 1, 'agenda@localhost', 'agenda', 'agenda', '127.0.0.1', 25, 1, 1, 1)");
                // The SDI's address of the user's billing settings, here this machine's mailbox.
                Sql("INSERT INTO SettingsFatturazione (CodUtente, SettingsGenerici, Attivo, DataAttivazione, TipoRegimeAgevolato, fattelIndirizzoPecSdi) VALUES (1, 0, 1, '2026-01-01 00:00:00', 0, 'agenda@localhost')");
                Assert.Contains("Fattura elettronica: Fattura elettronica inviata allo SDI.", DalMenu("Fattura elettronica allo SDI", xml, f => { }));

                Limilabs.Mail.IMail ricevuta = AmbienteAgenda.MailRicevuta("Invio Fattura Elettronica: " + Path.GetFileName(xml) + ".p7m");
                // The single attachment is the .p7m envelope. VerificaP7m returns its content,
                // which must equal the original XML bytes.
                Assert.Equal(File.ReadAllBytes(xml), SigningTests.VerificaP7m(ricevuta.Attachments.Single().GetMemoryStream().ToArray()));
                // The sent message is also kept as an .eml under Email/Fatture in the environment
                // folder.
                Assert.True(File.Exists(Path.Combine(amb.Cartella, "Email", "Fatture", Path.GetFileNameWithoutExtension(xml) + ".eml")));
            }
            finally
            {
                // Restoring the global store in finally means later tests do not sign with this
                // test's store, even when an assertion has failed.
                VariabiliGlobali.CertificateStore = precedente;
                store.Close();
            }
        }
    }
}
