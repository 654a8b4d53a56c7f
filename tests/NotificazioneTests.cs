/*
 * Runs the PEC notification flow end to end against a fresh AmbienteAgenda and the local mail
 * server. The first test builds a notification with two recipients, two attachments and a
 * generated relata, then checks the mail received over IMAP and the rows recorded for the send.
 * The other two tests drive the recipient window: one adds a new recipient through its controls,
 * the other edits a recipient whose row links no contact. Utente answers message boxes and records
 * their text, which the tests search for "ERRORE". Private methods and fields of the forms are
 * reached by reflection.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Utilities;
using Xunit;

namespace Agenda.Tests
{
    public class NotificazioneTests
    {
        [Fact]
        public void NotificazionePEC_DueDestinatariAllegatiERelata_InviataERegistrata()
        {
            // The environment is created first, so the globals point at its temp databases before
            // any window opens; the Utente is disposed before the environment.
            using (var amb = new AmbienteAgenda())
            using (var utente = new Utente(f => false))
            {
                // The sender: a lawyer with his default PEC account on the local server.
                DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "UPDATE AnagraficaUtente SET Cognome = 'Rossi', Nome = 'Mario', CodiceFiscale = 'RSSMRA80A01H501U', CodTipoUtente = " + (int)VariabiliGlobali.TipoUtente.AvvocatoStudio + " WHERE CodUtente = 1");
                // User 1 gets a default PEC account on the local server, with the same credentials
                // MailRicevuta logs in with. The sender can then send, and the test can read what
                // arrives.
                DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "INSERT INTO AccountEmailUtenti (CodUtente, TipologiaAccount, IndirizzoEmail, Username, [Password], SmtpServer, SmtpPort, ImapServer, ImapPort, IsPecPredefinita, Modalita) VALUES (1, 1, 'agenda@localhost', 'agenda', 'agenda', '127.0.0.1', 25, '127.0.0.1', 993, 1, 1)");
                // The random custom subject makes the search in the shared inbox find only this
                // run's mail.
                var notifica = new NotificazionePEC(7, "Notifica citazione") { EscludiProcura = true, AggiungiHash = true, OggettoCustom = Guid.NewGuid().ToString("N") };
                var frm = new FormNotificazionePEC(notifica);
                Assert.DoesNotContain(utente.Messaggi, m => m.StartsWith("ERRORE"));
                // Showing the form saves the notification, so afterwards it has a database id and
                // user 1 as sender.
                frm.Show();
                Assert.True(notifica.ID > 0);
                Assert.Equal(1, notifica.CodUtenteMittente);

                // One recipient is a person with a tax code and the other a company with a VAT
                // number. Both addresses are on the local server, so both copies can be delivered.
                Assert.True(DestinatarioNotificazione.SalvaNelDb(VariabiliGlobali.strPathDatabaseAgenda, notifica.ID, "agenda@localhost", "Luca", "Bianchi", "BNCLCU75C03H501Z", "", 1, DateTime.Today, 0, null, "", ""));
                Assert.True(DestinatarioNotificazione.SalvaNelDb(VariabiliGlobali.strPathDatabaseAgenda, notifica.ID, "postmaster@localhost", "", "Verdi Srl", "", "01234567890", 1, DateTime.Today, 0, null, "", ""));
                // The recipients are reloaded from the database so the object holds the rows just
                // saved.
                notifica.Destinatari = DestinatarioNotificazione.GetDestinatari(VariabiliGlobali.strPathDatabaseAgenda, notifica.ID);
                // SalvaAllegato is private, so reflection is used to attach files as the form's
                // own handler would. Each file only begins with a PDF header and holds its name.
                MethodInfo salvaAllegato = typeof(FormNotificazionePEC).GetMethod("SalvaAllegato", BindingFlags.NonPublic | BindingFlags.Instance);
                foreach (string nome in new[] { "Atto di citazione.pdf", "Documento 1.pdf" })
                    Assert.True((bool)salvaAllegato.Invoke(frm, new object[] { amb.File(nome, "%PDF-1.4 " + nome), AllegatoNotificazione.TipoAllegato.Generico, DateTime.Now, false, nome, AllegatoNotificazione.TipoFileAllegato.NativoDigitale }));

                // The relata from its model, made into a PDF, then attached as the form does (not signed: no device here).
                var relata = new Relazione(notifica, new Avvocato(1, "Mario", "Rossi", "RSSMRA80A01H501U", "agenda@localhost", null), "Mario Rossi", "Tribunale di Roma", 1);
                // This Utente handles only the relata dialog: it posts a click on the import
                // button, which runs once ShowDialog's own loop starts, and marks the dialog done.
                // The outer Utente goes on answering message boxes.
                using (new Utente(f => { if (f != relata) return false; Utente.Clicca(f, "_btnImporta"); return true; }))
                    Assert.Equal(DialogResult.OK, relata.ShowDialog());
                Assert.StartsWith("%PDF", File.ReadAllText(relata.PathRelata));
                // The files' fingerprints stand whole, and the placeholders after them are filled.
                string testo = ((RichTextEditor.RichTextControl)typeof(Relazione).GetField("rtbRelazione", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(relata)).rtbDoc.Text;
                // Worked example: splitting on the fingerprint label gives one piece more than its
                // occurrences, so 2 means one fingerprint per attachment. No "[?" placeholder may
                // be left.
                Assert.Equal(2, testo.Split(new[] { "Impronta SHA256: " }, StringSplitOptions.None).Length - 1);
                Assert.Contains("Avv. Mario Rossi", testo);
                Assert.DoesNotContain("[?", testo);
                // The relata is attached as the form does. Its to-be-signed mark is then cleared
                // both in the database and on the object, since nothing is signed here.
                typeof(FormNotificazionePEC).GetMethod("SalvaRelazione", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(frm, new object[] { relata.PathRelata, true });
                Assert.True(notifica.Relazione.SetDaFirmareFlag(false));
                notifica.Relazione.DaFirmare = false;
                frm.Close();

                // The send goes through the program's own path, which also records the sent mails
                // in the database.
                Assert.Equal(InvioMail.RisultatoInvio.Successo, new InvioMail(notifica, "", null).InviaEmail_RegistraInvioSulDB(null, true, false));
                Limilabs.Mail.IMail ricevuta = AmbienteAgenda.MailRicevuta(notifica.OggettoCustom);
                // The subject starts with the fixed notification prefix followed by the
                // notification id.
                Assert.StartsWith(NotificazionePEC.OggettoMailNotificazione + notifica.ID, ricevuta.Subject);
                Assert.Equal(2, ricevuta.To.Count);
                // Spaces in attachment names come out as underscores, and sorting makes the check
                // independent of the attachments' order.
                Assert.Equal(new[] { "Atto_di_citazione.pdf", "Documento_1.pdf", "Relata.pdf" }, ricevuta.Attachments.Select(a => a.FileName).OrderBy(n => n));
                Assert.DoesNotContain(utente.Messaggi, m => m.StartsWith("ERRORE"));
                // One EmailInviate row is expected per recipient.
                Assert.Equal(2, DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT * FROM EmailInviate WHERE IDNotificazione = " + notifica.ID).Rows.Count);
            }
        }

        [Fact]
        public void NuovoDestinatario_ConLaDataDiVerificaScelta_SalvatoNellaNotificazione()
        {
            using (var amb = new AmbienteAgenda())
            {
                // The start's loader of the user types the window offers for a new contact.
                TipoUtente.InizializzaListaTipologieUtente();
                // User 5, stored as a co-counsel, is the lawyer the new recipient will be
                // domiciled with.
                DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "INSERT INTO AnagraficaUtente (CodUtente, Cognome, Nome, CodTipoUtente) VALUES (5, 'Verdi', 'Anna', " + (int)VariabiliGlobali.TipoUtente.Codifensore + ")");
                var notifica = new NotificazionePEC(7, "Notifica citazione");
                var frm = new FormNotificazionePEC(notifica);
                frm.Show();
                // The user adds a new contact by hand, picks the PEC register and the date of its verification in the calendar, and saves.
                int passi = 0;
                // The handler runs on each tick while the recipient window is open and no message
                // box is showing. The counter makes the first call fill the form and a later call
                // close it.
                using (var utente = new Utente(f =>
                {
                    if (!(f is FormDestinatarioNotificazione)) return false;
                    if (passi++ == 0)
                    {
                        ((RadioButton)Utente.Controllo(f, "RbDestinatarioNew")).Checked = true;
                        // Domiciled with a lawyer of the address book.
                        ((CheckBox)Utente.Controllo(f, "Chk_Domiciliazione")).Checked = true;
                        var avvocati = (BrightIdeasSoftware.ObjectListView)Utente.Controllo(f, "OlvDomiciliazione");
                        // The lawyer inserted above is selected, and DoEvents lets the list's
                        // selection handlers run before the text fields are filled.
                        avvocati.SelectedObject = avvocati.Objects.Cast<VarUtilities.PersonaRubrica>().Single(p => p.CodUtente == 5);
                        Application.DoEvents();
                        Utente.Controllo(f, "TxtCognome").Text = "Bianchi";
                        Utente.Controllo(f, "TxtNome").Text = "Luca";
                        Utente.Controllo(f, "TxtEmailPEC").Text = "luca.bianchi@pec.esempio.it";
                        ((ComboBox)Utente.Controllo(f, "CmbTipoUtente")).SelectedIndex = 0;
                        ((ComboBox)Utente.Controllo(f, "CmbRegistriPEC")).SelectedIndex = 0;
                        // The date of the verification, today: the calendar opened by its arrow closes on the day it holds.
                        var data = (DateTimePicker)Utente.Controllo(f, "DTP_DataVerifica");
                        // Worked example: x is 5 pixels from the right edge, on the drop-down
                        // arrow, and y is at mid-height. OnMouseDown is protected, hence the
                        // reflection; the first call opens the calendar and the second closes it.
                        for (int i = 0; i < 2; i++)
                            typeof(Control).GetMethod("OnMouseDown", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(data, new object[] { new MouseEventArgs(MouseButtons.Left, 1, data.Width - 5, data.Height / 2, 0) });
                        Utente.Clicca(f, "BtnSalva");
                        // Returning false leaves the window unhandled, so the handler sees it
                        // again on a later tick.
                        return false;
                    }
                    // Still open once the answer is read: the save was refused, the user gives up.
                    f.Close();
                    return true;
                }))
                {
                    ((Button)Utente.Controllo(frm, "BtnAddDestinatari")).PerformClick();
                    // Exactly one message is expected, the save's success notice, with no error.
                    Assert.Equal(new[] { "Salvataggio completato: Salvataggio avvenuto con successo" }, utente.Messaggi);
                }
                frm.Close();

                DestinatarioNotificazione destinatario = DestinatarioNotificazione.GetDestinatari(VariabiliGlobali.strPathDatabaseAgenda, notifica.ID).Single();
                Assert.Equal("Bianchi", destinatario.Cognome);
                // The dates are compared by day, since the stored verification date may carry a
                // time.
                Assert.Equal(DateTime.Today, destinatario.DataVerificaPEC.Value.Date);
                // The lawyer is linked to the case as what he is, not with the recipient's type.
                Assert.Equal((int)VariabiliGlobali.TipoUtente.Codifensore, Convert.ToInt32(DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT CodTipoUtente FROM LinkParti WHERE CodUtente = 5").Rows[0][0]));
            }
        }

        [Fact]
        public void DestinatarioSenzaContatto_Modificato_SalvaSenzaEccezione()
        {
            using (new AmbienteAgenda())
            using (var utente = new Utente(f => false))
            {
                // A recipient held only in its own row, with no contact of the address book.
                string db = VariabiliGlobali.strPathDatabaseAgenda;
                // A recipient of notification 3 is saved. Then every recipient row loses its
                // contact link, leaving the recipient held only in its own row.
                Assert.True(DestinatarioNotificazione.SalvaNelDb(db, 3, "rossi@pec.it", "Mario", "Rossi", "", "", 1, DateTime.Today, 1, null, "", ""));
                DbUtils.EseguiQuery(db, "UPDATE NotificazioniDestinatari SET CodUtente = NULL");
                // The notification object is built in memory with that id and the saved recipient,
                // which the window opens for editing.
                var notifica = new NotificazionePEC(7, "Notifica citazione") { ID = 3, Destinatari = DestinatarioNotificazione.GetDestinatari(db, 3) };
                var frm = new FormDestinatarioNotificazione(db, notifica, notifica.Destinatari.Single());
                frm.Show();
                // Changing the surname and saving makes the window update a recipient that has no
                // contact. The test passes if no error message box appears.
                Utente.Controllo(frm, "TxtCognome").Text = "Rossi Bianchi";
                ((Button)Utente.Controllo(frm, "BtnSalva")).PerformClick();
                frm.Close();
                Assert.DoesNotContain(utente.Messaggi, m => m.StartsWith("ERRORE"));
            }
        }
    }
}
