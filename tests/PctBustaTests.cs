/*
 * Three UI tests drive the case-filing wizard end to end. Each one calls Inizializza on a fresh
 * temporary folder and seeds rows straight into the SQLite database. It then works the forms by
 * calling their non-public handlers through the Chiama and Campo reflection helpers and selects
 * steps with Vai. A Utente instance, built from a callback, answers the dialogs that pop up and
 * collects the messages shown. The first test signs, envelopes and sends a filing, with and
 * without a licence. The second attaches a delivery receipt with its notified party, and the third
 * generates a NIR and its attachments.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using PCTLib;
using Utilities;
using Xunit;

namespace Agenda.Tests
{
    // The filing's main act and attachment (A13), its envelope and PEC sending behind the licence check (A14).
    public class PctBustaTests
    {
        /// <summary>
        /// Looks up only non-public instance methods, by name, on the object's runtime type. If the
        /// name is missing, GetMethod returns null and Invoke throws NullReferenceException. If the
        /// name is overloaded, GetMethod throws AmbiguousMatchException.
        /// </summary>
        static object Chiama(object oggetto, string metodo, params object[] argomenti)
        {
            return oggetto.GetType().GetMethod(metodo, BindingFlags.NonPublic | BindingFlags.Instance).Invoke(oggetto, argomenti);
        }

        /// <summary>
        /// Reads public or non-public instance fields only. A property of that name is not found,
        /// and the null from GetField then throws.
        /// </summary>
        static object Campo(object oggetto, string campo)
        {
            return oggetto.GetType().GetField(campo, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).GetValue(oggetto);
        }

        /// <summary>The user clicks the wizard's step and lets it show.</summary>
        static void Vai(PCTAlbero.GuidaAdAlbero g, int passo)
        {
            // Indexes the top-level nodes by position, so passo must be a top-level index such as
            // the POS_ constants, not a nested step.
            g._albero.SelectedNode = g._albero.Nodes[passo];
            // Pumps the message loop ten times with 20 ms sleeps, about 200 ms in all. This lets
            // the selection's handlers and the step's controls run before the test goes on.
            for (int i = 0; i < 10; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(20); }
        }

        [Fact]
        public void Deposito_AttoEAllegato_ImbustatoEInviatoAlTribunale_SenzaLicenzaRifiutato()
        {
            string cartella = Path.Combine(Path.GetTempPath(), "pctbusta" + Guid.NewGuid().ToString("N"));
            // A unique folder per run gives each test its own database and files.
            AgendaSharp.Program.Inizializza(cartella);
            // Sets the signing system before any step signs, so the signature later in this test
            // goes through the Vecchio_Crypto option.
            SettingsDB.SetParamConfig(VarUtilities.ParametriDB.FirmaDigitale_SistemaDiFirma, ((short)VariabiliGlobali.OpzioniFirmaDigitale.SistemaDiFirma.Vecchio_Crypto).ToString());
            // The sender's PEC account on the local mail server, and a case.
            long pratica;
            using (var c = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + VariabiliGlobali.strPathDatabaseAgenda))
            {
                c.Open();
                var cmd = c.CreateCommand();
                cmd.CommandText = "INSERT INTO AccountEmailUtenti (CodUtente, TipologiaAccount, IndirizzoEmail, Username, Password, SmtpServer, SmtpPort, IsPecPredefinita, Modalita) VALUES (@u, @t, 'agenda@localhost', 'agenda', 'agenda', '127.0.0.1', 25, 1, @m);"
                    + " INSERT INTO Pratica (CodTitolare, Oggetto) VALUES (@u, 'Rossi c. Bianchi'); SELECT last_insert_rowid();";
                cmd.Parameters.AddWithValue("@u", VariabiliGlobali.CodUtenteLoggato);
                cmd.Parameters.AddWithValue("@t", (short)TipologiaAccount.Pec);
                cmd.Parameters.AddWithValue("@m", (short)Funzionalità.RicezioneAndInvio);
                // SQLite hands last_insert_rowid back as a 64-bit integer, so the direct cast to
                // long holds.
                pratica = (long)cmd.ExecuteScalar();
            }
            // The court's certificate (the test keeps its key) and the signer's, in a store of the test's own.
            X509Certificate2 tribunale = SigningTests.CertificatoDiProva("80000000000");
            Directory.CreateDirectory(Path.Combine(Application.StartupPath, "Certificati"));
            // The file is named with the same office code that is written into the Destinazione
            // ufficio attribute below.
            File.WriteAllBytes(Path.Combine(Application.StartupPath, "Certificati", "0580910098.cer"), tribunale.RawData);
            // The signer's certificate carries the tax code of the first lawyer returned by
            // GetAvvocatiConCodiceFiscale.
            X509Certificate2 firma = SigningTests.CertificatoDiProva(DbUtils.GetAvvocatiConCodiceFiscale()[0].CodiceFiscale);
            var store = new X509Store("AgendaTestPct", StoreLocation.CurrentUser);
            store.Open(OpenFlags.ReadWrite);
            // Empties the store before adding, so leftovers from an earlier run cannot sit beside
            // the signer's certificate.
            store.RemoveRange(new X509Certificate2Collection(store.Certificates));
            store.Add(firma);
            // Published globally here and reset to null in finally, so later tests do not inherit
            // this store.
            VariabiliGlobali.CertificateStore = store;
            string atto = Path.Combine(cartella, "atto.pdf"), documento = Path.Combine(cartella, "documento.pdf");
            // Both files are plain text that only starts with a PDF header.
            File.WriteAllText(atto, "%PDF-1.4 atto di citazione");
            File.WriteAllText(documento, "%PDF-1.4 documento");

            // The callback clicks the confirm button of each of the two known dialogs and returns
            // true. For any other form it returns false.
            var utente = new Utente(f =>
            {
                if (f is PCTAlbero.FormTipoAllegatoBusta) Utente.Clicca(f, "BtnConferma");
                else if (f is PCTAlbero.InvioEmail) Utente.Clicca(f, "_btnInvia");
                else return false;
                return true;
            });
            try
            {
                // As the main menu opens it with no licence: the act, the attachment, then Avanti at the envelope step.
                var guida = new PCTAlbero.FormDepositoTelematico((int)pratica, 0, VariabiliGlobali.StatoLicenza == VariabiliGlobali.StatoRegistrazione.Registrata);
                guida.Show();
                PCTAlbero.GuidaAdAlbero g = guida.Guida;
                // Single throws unless the first category holds exactly one document named
                // AttoCitazione.
                g.scegliDocumento(((Categoria)g._cartella.categoria[0]).documenti.Cast<Documento>().Single(d => d.name == "AttoCitazione"));
                // The values are set straight on the document tree, not through its controls.
                // AggiornaDatiAttoXml then writes them out, so the reopened wizard reads them back
                // from the saved data.
                g.documento.radice.getElementoRec("Destinazione").getAttributo("ufficio").sValore = "0580910098";
                g.documento.radice.getElementoRec("cognome").sValore = "Rossi";
                g.documento.radice.getElementoRec("nome").sValore = "Mario";
                g.documento.radice.getElementoRec("codiceFiscale").sValore = "RSSMRA80A01H501U";
                g.documento.radice.getElementoRec("ValoreCausa").sValore = "1000";
                g.documento.radice.getElementoRec("Importo").sValore = "43";
                g.AggiornaDatiAttoXml();
                guida.Close();
                // Reopens on the IdPct assigned by the save. The third argument is true only when
                // the licence state is Registrata. The test expects it to be false here, hence the
                // licence message below.
                guida = new PCTAlbero.FormDepositoTelematico((int)pratica, g.Dati.IdPct, VariabiliGlobali.StatoLicenza == VariabiliGlobali.StatoRegistrazione.Registrata);
                guida.Show();
                g = guida.Guida;
                Vai(g, PCTAlbero.GuidaAdAlbero.POS_GestioneAtto);
                // The main act as its pickers hand it over, to be signed; an attachment as the attach button does.
                Chiama(g._editorAtto, "SalvaInLocaleAttoPrincipale", new FileInfo(atto));
                // Asks for the main act to be signed. This is set again after each reopening.
                g._editorAtto.RbFirmaSi.Checked = true;
                Vai(g, PCTAlbero.GuidaAdAlbero.POS_Imbustamento);
                var imb = (PCTAlbero.Imbustamento)Campo(g, "_imbustamento");
                // A single file added as a non-signed attachment. The checks that follow show it
                // defaults to Semplice and already has one PctAllegati row.
                AllegatoBusta allegato = imb.AggiungiAllegato(false, "", null, null, new List<FileInfo> { new FileInfo(documento) });
                Assert.Equal(TipologiaAllegato.Semplice, allegato.Tipologia);
                Assert.Single(DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT * FROM PctAllegati WHERE IdPct = " + g.Dati.IdPct).Rows);
                // The user makes it an "Altro" file in its row's editor: it may then not be ticked into the conformity attestation.
                var allegati = (BrightIdeasSoftware.ObjectListView)Utente.Controllo(imb, "_FlvAllegati");
                // Mimics the row editor: select row 0, open the cell editor on the TipoFile
                // column, pick the Altro item in the ComboBox the list places among its controls,
                // then commit.
                allegati.SelectedIndex = 0;
                allegati.StartCellEdit(allegati.GetItem(0), ((BrightIdeasSoftware.OLVColumn)Campo(imb, "ColAllegatiTipoFile")).Index);
                // Single requires exactly one ComboBox to be hosted while the cell is being
                // edited.
                ComboBox tipoFile = allegati.Controls.OfType<ComboBox>().Single();
                tipoFile.SelectedItem = tipoFile.Items.Cast<BrightIdeasSoftware.ComboBoxItem>().Single(i => (TipoFileAllegato)i.Key == TipoFileAllegato.Altro);
                allegati.FinishCellEdit();
                // Then tries to tick the row into the conformity attestation.
                allegati.GetItem(0).Checked = true;
                var riga = (AllegatoBusta)allegati.GetModelObject(0);
                Assert.Equal(TipoFileAllegato.Altro, riga.TipoFile);
                // After the Altro choice, neither the model's Conformità nor the row's check box
                // may stay set.
                Assert.False(riga.Conformità || allegati.GetItem(0).Checked);
                Assert.Contains("allegati con tipologia 'Altro'", string.Join("\n", utente.Messaggi));
                ((CheckBox)Utente.Controllo(imb, "_chkEscludiNIR")).Checked = true;
                ((CheckBox)Utente.Controllo(imb, "_chkEscludiProcuraLiti")).Checked = true;
                // Null sender, as a click would not need it. With the NIR and procura excluded,
                // the only thing left to refuse the step is the licence.
                Chiama(g, "AvantiClick", null, EventArgs.Empty);
                Assert.Contains("LICENZA SCADUTA", string.Join("\n", utente.Messaggi));
                // No encrypted act may be written when the licence check fails.
                Assert.False(File.Exists(Path.Combine(g._pathCartellaPCT, "atto.enc")));
                guida.Close();

                // Behind the check: signed with the store's certificate, encrypted for the court, then sent by PEC.
                var riaperta = new PCTAlbero.FormDepositoTelematico((int)pratica, g.Dati.IdPct, true);
                riaperta.Show();
                g = riaperta.Guida;
                Vai(g, PCTAlbero.GuidaAdAlbero.POS_GestioneAtto);
                g._editorAtto.RbFirmaSi.Checked = true;
                Vai(g, PCTAlbero.GuidaAdAlbero.POS_Imbustamento);
                Chiama(g, "AvantiClick", null, EventArgs.Empty);
                // Polls up to 300 times, 50 ms apart (about 15 s), pumping messages, until the
                // result panel's daSpedire field is set.
                for (int i = 0; i < 300 && Campo(g._esito, "daSpedire") == null; i++) { Application.DoEvents(); System.Threading.Thread.Sleep(50); }
                var daSpedire = (IList<FileInfo>)Campo(g._esito, "daSpedire");
                // On failure, the assertion message is the result panel's log text.
                Assert.True(daSpedire != null, g._esito._log.Text);
                // Sequence equality checks order as well as names: the encrypted act first, then
                // InfoInoltro.xml.
                Assert.Equal(new[] { "atto.enc", "InfoInoltro.xml" }, daSpedire.Select(f => f.Name));
                // Convert is used because SQLite returns the status column as Int64.
                Assert.Equal((int)StatoPCT.Imbustato, Convert.ToInt32(DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT Stato FROM PCT WHERE IdPct = " + g.Dati.IdPct).Rows[0][0]));

                // The sending dialog with no licence refuses too.
                var senzaLicenza = new PCTAlbero.InvioEmail(ref g, daSpedire, VariabiliGlobali.CodUtenteLoggato, (int)pratica, g.Dati.IdPct, false);
                // Cleared because the earlier refusal already logged the same licence text.
                // Otherwise the check below would pass on the stale message.
                utente.Messaggi.Clear();
                Chiama(senzaLicenza, "_btnInvia_Click", null, EventArgs.Empty);
                Assert.Contains("LICENZA SCADUTA", string.Join("\n", utente.Messaggi));
                // An attachment no longer on disk: the sending fails and says so.
                var senzaAllegato = new PCTAlbero.InvioEmail(ref g, new List<FileInfo> { daSpedire[0], new FileInfo(Path.Combine(cartella, "manca.xml")) }, VariabiliGlobali.CodUtenteLoggato, (int)pratica, g.Dati.IdPct, true);
                // The second file is a path under the test folder that is never written.
                Chiama(senzaAllegato, "_btnInvia_Click", null, EventArgs.Empty);
                // A failed send leaves the dialog result at No.
                Assert.Equal(DialogResult.No, senzaAllegato.DialogResult);
                Assert.Contains("Impossibile inviare l'e-mail", string.Join("\n", utente.Messaggi));

                ((Button)Utente.Controllo(g._esito, "_btnInviaEmail")).PerformClick();
                // PerformClick opens the sending dialog, and the callback presses its _btnInvia.
                Assert.Contains("E-mail inviata correttamente", string.Join("\n", utente.Messaggi));
                // Exactly one sent-mail row is expected for the court's filing address.
                Assert.Single(DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT * FROM EmailInviate WHERE Destinatario = 'depositoatti.tribunale.roma@localhost'").Rows);
                Assert.Equal((int)StatoPCT.Spedito, Convert.ToInt32(DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT Stato FROM PCT WHERE IdPct = " + g.Dati.IdPct).Rows[0][0]));
                // The court's mailbox is not on this server: the mail comes back whole, envelope attached, to the sender's.
                string oggetto = InvioMail.ComponiOggettoPCT(PCTAlbero.InvioEmail.FORMAT_OGGETTO_PCT, pratica, g.Dati.IdPct, "", VariabiliGlobali.CodUtenteLoggato);
                bool tornata = false;
                using (var imap = new Limilabs.Client.IMAP.Imap())
                {
                    // Same credentials as the PEC account seeded above, this time over IMAP with
                    // SSL on port 993.
                    imap.ConnectSSL("127.0.0.1", 993);
                    imap.UseBestLogin("agenda", "agenda");
                    imap.SelectInbox();
                    // Up to 50 passes, 200 ms apart (about 10 s). Each pass reads the five newest
                    // "Undelivered" messages, newest first, and looks for the subject with its
                    // trailing spaces and hyphens trimmed off.
                    for (int i = 0; i < 50 && !tornata; i++, System.Threading.Thread.Sleep(200))
                        foreach (long uid in imap.Search(Limilabs.Client.IMAP.Expression.Subject("Undelivered")).AsEnumerable().Reverse().Take(5))
                            tornata |= System.Text.Encoding.UTF8.GetString(imap.PeekMessageByUID(uid)).Contains(oggetto.TrimEnd(' ', '-'));
                }
                Assert.True(tornata);
            }
            finally
            {
                // Undoes the shared state in reverse: the dialog callback, the signer's
                // certificate and the global store reference.
                utente.Dispose();
                store.Remove(firma);
                store.Close();
                VariabiliGlobali.CertificateStore = null;
            }
        }

        [Fact]
        public void RicevutaDiNotifica_IlSoggettoSceltoTraIDestinatariDellaPratica_RestaAllAllegatoDellaBusta()
        {
            // A fresh folder and database, as in the first test.
            string cartella = Path.Combine(Path.GetTempPath(), "pctsogg" + Guid.NewGuid().ToString("N"));
            AgendaSharp.Program.Inizializza(cartella);
            // A case whose PEC notification went to Mario Rossi (INI-PEC).
            long pratica;
            using (var c = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + VariabiliGlobali.strPathDatabaseAgenda))
            {
                c.Open();
                var cmd = c.CreateCommand();
                cmd.CommandText = "INSERT INTO Pratica (CodTitolare, Oggetto) VALUES (1, 'Rossi c. Bianchi'); SELECT last_insert_rowid();";
                pratica = (long)cmd.ExecuteScalar();
                // Its delivery receipt, downloaded and filed under the notification.
                cmd.CommandText = "INSERT INTO NotificazioniDestinatari (IdNotificazione, Email, Nome, Cognome, CodiceFiscale, IdRegistroPec) VALUES (@n, 'rossi@pec.it', 'Mario', 'Rossi', 'RSSMRA80A01H501U', 2);"
                    + " INSERT INTO EmailScaricate (IdNotificazione, FileName) VALUES (@n, 'ricevuta rdac.eml')";
                // The notification's id comes from CreaNotificazioneDbSeNonEsiste. Both inserts
                // share it as @n, tying the recipient and the downloaded receipt to the same
                // notification.
                cmd.Parameters.AddWithValue("@n", NotificazionePEC.CreaNotificazioneDbSeNonEsiste(VariabiliGlobali.strPathDatabaseAgenda, new NotificazionePEC(pratica, "Citazione"), 1));
                cmd.ExecuteNonQuery();
            }
            // Places the receipt under the case's Notificazioni folder, with the file name
            // recorded in EmailScaricate.
            string ricevuta = Path.Combine(Directory.CreateDirectory(Path.Combine(cartella, "Email", "Pratiche", pratica.ToString(), "Notificazioni")).FullName, "ricevuta rdac.eml");
            // A minimal message: one Subject header, a blank line, then the body.
            File.WriteAllText(ricevuta, "Subject: CONSEGNA: Citazione\r\n\r\nconsegnata");

            // The user picks the receipt in the notification picker (the folder can't be picked: the receipt under it can,
            // once expanded), confirms the type (delivery receipt: one party), double-clicks the recipient and saves.
            bool pulsantiInVista = false, cartellaRifiutata = false;
            var utente = new Utente(f =>
            {
                if (f is FormSelezioneNotificazioni)
                {
                    var albero = (DevComponents.AdvTree.AdvTree)Utente.Controllo(f, "Albero");
                    // Finds a node's row by scanning every y in the client area, keeping those
                    // where GetNodeAt at x 5 returns the node, and averaging them. Rows 20 to 39,
                    // for example, give 29.5, cast to 29. A node that is not shown yields an empty
                    // sequence, and Average throws.
                    Func<DevComponents.AdvTree.Node, int> Riga = n => (int)Enumerable.Range(0, albero.ClientSize.Height).Where(y => albero.GetNodeAt(5, y) == n).Average();
                    // Exactly one top-level notification is expected. Its first child is the
                    // receipts group.
                    DevComponents.AdvTree.Node notifica = albero.Nodes.Cast<DevComponents.AdvTree.Node>().Single(), ricevute = notifica.Nodes[0];
                    // Clicks the notification's row at x 300. The check on the next line records
                    // that this selects nothing.
                    Chiama(albero, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 300, Riga(notifica), 0));
                    cartellaRifiutata = albero.SelectedNodes.Count == 0;
                    // The x aims at the receipts node's expand button: level times indent, plus 2,
                    // plus half the button width. For example, level 1, indent 16 and width 10
                    // give 23.
                    Chiama(albero, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, ricevute.Level * albero.Indent + 2 + albero.ExpandWidth / 2, Riga(ricevute), 0));
                    // Riga runs after the expansion, because the receipt row is only laid out once
                    // its parent is open.
                    Chiama(albero, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 300, Riga(ricevute.Nodes[0]), 0));
                    Utente.Clicca(f, "BtnConfermaSelezione");
                }
                else if (f is PCTAlbero.FormTipoAllegatoBusta) Utente.Clicca(f, "BtnConferma");
                else if (f is PCTAlbero.FormSoggettiNotificati)
                {
                    // Records whether the subject data panel ends within the form's client area,
                    // so its buttons can be seen.
                    pulsantiInVista = Utente.Controllo(f, "PnlDatiSoggetto").Bottom <= f.ClientSize.Height;
                    var rubrica = (BrightIdeasSoftware.ObjectListView)Utente.Controllo(f, "OlvRubrica");
                    rubrica.SelectedIndex = 0;
                    // Calls the double-click handler with the list itself as sender, on the first
                    // rubrica row just selected.
                    Chiama(f, "OlvRubrica_MouseDoubleClick", rubrica, new MouseEventArgs(MouseButtons.Left, 2, 0, 0, 0));
                    Utente.Clicca(f, "BtnSalva");
                }
                else return false;
                return true;
            });
            try
            {
                var guida = new PCTAlbero.FormDepositoTelematico((int)pratica, 0, false);
                guida.Show();
                PCTAlbero.GuidaAdAlbero g = guida.Guida;
                g.scegliDocumento(((Categoria)g._cartella.categoria[0]).documenti.Cast<Documento>().Single(d => d.name == "AttoCitazione"));
                g.AggiornaDatiAttoXml();
                Vai(g, PCTAlbero.GuidaAdAlbero.POS_Imbustamento);
                var imb = (PCTAlbero.Imbustamento)Campo(g, "_imbustamento");
                // The toolbar handler receives event args carrying the receipt button. The dialogs
                // it opens are worked by the callback above.
                Chiama(imb, "toolbarButtonClick", null, new ToolBarButtonClickEventArgs((ToolBarButton)Campo(imb, "_btnAllegatoRicevutaNotificazione")));
                guida.Close();
                // Checked after the wizard closes, since both flags are only set inside the
                // callback.
                Assert.True(cartellaRifiutata);
                Assert.True(pulsantiInVista);

                // Reopened, the filing's attachment (what the envelope index is written from) carries the party.
                var riaperta = new PCTAlbero.FormDepositoTelematico((int)pratica, g.Dati.IdPct, false);
                // Single also asserts that the receipt is the filing's only attachment.
                AllegatoBusta allegato = riaperta.Guida.Dati.Allegati.Single();
                Assert.Equal(TipologiaAllegato.NotificaConsegna, allegato.Tipologia);
                SoggettoNotificato soggetto = allegato.SoggettiNotificati.Single();
                // Compared as arrays, so a failure shows all three values together.
                Assert.Equal(new[] { "RSSMRA80A01H501U", "rossi@pec.it", "INIPEC-professionisti" },
                    new[] { soggetto.CodiceFiscale, soggetto.IndirizzoPEC, soggetto.RegistroIndirizzoPec.ToTextAsXSD() });
                riaperta.Close();
            }
            finally
            {
                utente.Dispose();
            }
        }

        [Fact]
        public void Nir_DalPulsanteDellImbustamento_RiportaNomeECodiceFiscaleDellaParte()
        {
            // A fresh folder and database for this test.
            string cartella = Path.Combine(Path.GetTempPath(), "pctnir" + Guid.NewGuid().ToString("N"));
            AgendaSharp.Program.Inizializza(cartella);
            long pratica;
            using (var c = new Mono.Data.Sqlite.SqliteConnection("Data Source=" + VariabiliGlobali.strPathDatabaseAgenda))
            {
                c.Open();
                var cmd = c.CreateCommand();
                cmd.CommandText = "INSERT INTO Pratica (CodTitolare, Oggetto) VALUES (1, 'Rossi c. Bianchi'); SELECT last_insert_rowid();";
                pratica = (long)cmd.ExecuteScalar();
            }
            // The user reads the NIR the generator shows and confirms it.
            string nir = null;
            // Captures the NIR's text from the editor before pressing its import button. It
            // returns false for every other form.
            var utente = new Utente(f =>
            {
                if (!(f is PCTAlbero.GeneratoreNIR)) return false;
                nir = ((RichTextEditor.RichTextControl)Utente.Controllo(f, "_rtcNIR")).rtbDoc.Text;
                Utente.Clicca(f, "_btnImporta");
                return true;
            });
            try
            {
                var guida = new PCTAlbero.FormDepositoTelematico((int)pratica, 0, false);
                guida.Show();
                PCTAlbero.GuidaAdAlbero g = guida.Guida;
                g.scegliDocumento(((Categoria)g._cartella.categoria[0]).documenti.Cast<Documento>().Single(d => d.name == "AttoCitazione"));
                g.documento.radice.getElementoRec("Destinazione").getAttributo("ufficio").sValore = "0580910098";
                g.documento.radice.getElementoRec("cognome").sValore = "Rossi";
                g.documento.radice.getElementoRec("nome").sValore = "Mario";
                g.documento.radice.getElementoRec("codiceFiscale").sValore = "RSSMRA80A01H501U";
                g.AggiornaDatiAttoXml();
                guida.Close();
                // Opened read-only with no procura: it shows as excluded.
                guida = new PCTAlbero.FormDepositoTelematico((int)pratica, g.Dati.IdPct, false);
                // Read-only is set after construction. The load handler is then called by hand,
                // with the form never shown, so the flag is in force when the handler runs.
                guida.Guida.Dati.ModalitàSolaLettura = true;
                var sola = (PCTAlbero.Imbustamento)Campo(guida.Guida, "_imbustamento");
                Chiama(sola, "Imbustamento_Load", null, EventArgs.Empty);
                // With no procura saved, the read-only load ticks the exclusion.
                Assert.True(((CheckBox)Campo(sola, "_chkEscludiProcuraLiti")).Checked);
                guida.Close();
                // Reopened (the office saved with it), at the envelope step's "Genera NIR" button.
                guida = new PCTAlbero.FormDepositoTelematico((int)pratica, g.Dati.IdPct, false);
                guida.Show();
                g = guida.Guida;
                Vai(g, PCTAlbero.GuidaAdAlbero.POS_Imbustamento);
                var imb = (PCTAlbero.Imbustamento)Campo(g, "_imbustamento");
                // The NIR toolbar handler is fed the "Genera NIR" button, and the callback then
                // reads and confirms the generator.
                Chiama(imb, "_toolbarNIR_ButtonClick", null, new ToolBarButtonClickEventArgs((ToolBarButton)Campo(imb, "_btnGeneraNir")));
                // The party appears as surname, name, then " - C.F. " and the tax code, as set on
                // the tree above.
                Assert.Contains("Rossi Mario - C.F. RSSMRA80A01H501U", nir);
                // _txtNir holds the path of the generated file, whose content must start with a
                // PDF header.
                Assert.StartsWith("%PDF", File.ReadAllText(((TextBox)Campo(imb, "_txtNir")).Text));
                // A procura picked from the case's documents, its name with spaces: the row is its copy's.
                string procura = Path.Combine(cartella, "procura alle liti.pdf");
                File.WriteAllText(procura, "%PDF-1.4 procura");
                Chiama(imb, "SalvaProcuraLiti", new FileInfo(procura));
                // The copy lands in the attachments folder with spaces turned into underscores:
                // "procura alle liti.pdf" becomes "procura_alle_liti.pdf".
                Assert.Equal(Path.Combine(g._pathCartellaAllegatiPCT, "procura_alle_liti.pdf"), ((TextBox)Campo(imb, "_txtProcuraLiti")).Text);
                // A chosen NIR gone from disk before it is copied: no NIR, no crash.
                imb.salvaNIR(Path.Combine(cartella, "nir tolta.pdf"));
                // A missing source leaves the NIR box empty rather than throwing.
                Assert.Equal("", ((TextBox)Campo(imb, "_txtNir")).Text);
                guida.Close();
                // Other deeds ask for the NIR's type: closing that question from its title bar chooses none.
                var tipo = new PCTAlbero.PopupNir(PCTAlbero.TipoNIR.CITAZIONE);
                tipo.Show();
                // Closed with no choice made, so TipoAtto ends as NESSUNA even though the popup
                // was built with CITAZIONE.
                tipo.Close();
                Assert.Equal(PCTAlbero.TipoNIR.NESSUNA, tipo.TipoAtto);
            }
            finally
            {
                // Disposed in finally so the callback does not outlive this test.
                utente.Dispose();
            }
        }
    }
}
