using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Linq;
using System.Threading;
using Limilabs.Client.IMAP;
using MailManager;
using MailManager.Filtering;
using MailManager.Mail;
using MailManager.Messages;
using Utilities;
using Xunit;

namespace Agenda.Tests
{
    public class MailManagerTests
    {
        /// <summary>
        /// A single account serves every test: address, user name, password, two flags, and the
        /// local IMAP host and SSL port.
        /// </summary>
        static readonly EmailAccount Pec = new EmailAccount("agenda@localhost", "agenda", "agenda", true, true, null, "127.0.0.1", 993);

        /// <summary>A certified-mail provider's receipt of a sent subject, put in the local box: X-Ricevuta and a daticert.xml naming the recipient.</summary>
        static void Ricevuta(string prefisso, string tipo, string oggetto, string consegna)
        {
            // A random body makes the message unique, so the check on MailRicevuta with subject
            // and body confirms that this very message reached the box before the test goes on.
            string corpo = Guid.NewGuid().ToString("N");
            var mail = new System.Net.Mail.MailMessage("posta-certificata@localhost", "agenda@localhost", prefisso + oggetto, corpo);
            mail.Headers.Add("X-Ricevuta", tipo);
            // The attachment's XML carries the receipt type and the address it was delivered to in
            // <consegna>. The acceptance receipt passes an empty address.
            mail.Attachments.Add(new System.Net.Mail.Attachment(new MemoryStream(System.Text.Encoding.UTF8.GetBytes("<postacert tipo=\"" + tipo + "\"><dati><consegna>" + consegna + "</consegna></dati></postacert>")), "daticert.xml"));
            using (var smtp = new System.Net.Mail.SmtpClient("127.0.0.1", 25))
                smtp.Send(mail);
            Assert.NotNull(AmbienteAgenda.MailRicevuta(oggetto, corpo));
        }

        /// <summary>
        /// Avvia reports through its callback. The ManualResetEvent holds the test until the
        /// callback fires, for at most 60 seconds, and e.Result is then cast to the list of
        /// downloaded mails.
        /// </summary>
        static List<EmailRicevuta> Scarica(EmailAccount account, string cartella, Filter filtro)
        {
            var fatto = new ManualResetEvent(false);
            object risultato = null;
            ScaricaPosta.Avvia(new List<EmailAccount> { account }, 1, cartella, new List<Filter> { filtro }, (s, e) => { risultato = e.Result; fatto.Set(); });
            Assert.True(fatto.WaitOne(TimeSpan.FromSeconds(60)));
            return (List<EmailRicevuta>)risultato;
        }

        [Fact]
        public void ScaricaPosta_SalvaERegistraLeMailDelFiltro_ESecondoGiroNonScaricaNulla()
        {
            string dir = Path.Combine(Path.GetTempPath(), "mail" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The global paths are pointed at the fresh folder before the databases are created
            // there, because the download reads and writes through VariabiliGlobali.
            VariabiliGlobali.strBasePath = dir;
            System.Data.OleDb.JetDatabase.CreaDatabaseMancanti(Path.Combine(Path.GetDirectoryName(typeof(MailClient).Assembly.Location), "_Database"), dir);
            VariabiliGlobali.strPathDatabaseAgenda = Path.Combine(dir, "Agenda.mdb");
            VariabiliGlobali.strPathDatabaseMail = Path.Combine(dir, "Mail.mdb");
            string tag = Guid.NewGuid().ToString("N");
            using (var smtp = new System.Net.Mail.SmtpClient("127.0.0.1", 25))
            {
                // Two accepted subjects and one delivery subject share the tag. The filter later
                // keeps only ACCETTAZIONE plus the tag, so the delivery message must be left
                // alone.
                smtp.Send("tribunale@localhost", "agenda@localhost", MailClient.ACCETTAZIONE + tag + " 1", "uno");
                smtp.Send("tribunale@localhost", "agenda@localhost", MailClient.ACCETTAZIONE + tag + " 2", "due");
                smtp.Send("tribunale@localhost", "agenda@localhost", MailClient.CONSEGNA + tag, "tre");
            }
            using (var imap = new Imap())
            {
                imap.ConnectSSL("127.0.0.1", 993);
                imap.Login("agenda", "agenda");
                imap.SelectInbox();
                // Polls up to 40 times, 500 ms apart (20 seconds in all), until the server lists
                // all three tagged messages. Selecting the inbox again refreshes what the search
                // sees.
                for (int i = 0; i < 40 && imap.Search(Expression.Subject(tag)).Count < 3; i++) { Thread.Sleep(500); imap.SelectInbox(); }
            }
            var account = Pec;
            string cartella = Path.Combine(dir, "Email", "Generiche");

            List<EmailRicevuta> nuove = Scarica(account, cartella, new FilterSubject(MailClient.ACCETTAZIONE + tag));
            // Only the two accepted messages match. Each must be saved as a file in its folder and
            // recorded both in EmailScaricate of Agenda.mdb and in MessaggiScaricati of Mail.mdb.
            Assert.Equal(2, nuove.Count);
            Assert.All(nuove, m => Assert.True(File.Exists(Path.Combine(m.FolderName, m.NomeFile))));
            DataTable registrate = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT Oggetto, Uid FROM EmailScaricate", null, true);
            Assert.Equal(new[] { MailClient.ACCETTAZIONE + tag + " 1", MailClient.ACCETTAZIONE + tag + " 2" },
                registrate.Rows.Cast<DataRow>().Select(r => r["Oggetto"].ToString()).OrderBy(o => o));
            Assert.Equal(2, DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseMail, "SELECT uid FROM MessaggiScaricati", null, true).Rows.Count);

            // A second run with the same filter downloads nothing, and EmailScaricate still holds
            // two rows, so messages already recorded are not stored again.
            Assert.Empty(Scarica(account, cartella, new FilterSubject(MailClient.ACCETTAZIONE + tag)));
            Assert.Equal(2, DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT ID FROM EmailScaricate", null, true).Rows.Count);
        }

        [Fact]
        public void ScaricaPosta_RicevuteDiUnaNotificazione_StatiDeiDestinatariERicevuteNelSelettore()
        {
            using (var amb = new AmbienteAgenda())
            {
                // A notification to two recipients, sent: then its acceptance, a delivery to one and a non-delivery to the other.
                string db = VariabiliGlobali.strPathDatabaseAgenda;
                var notifica = new NotificazionePEC(7, "Notifica citazione") { CodUtenteMittente = 1, EmailMittente = "agenda@localhost", OggettoCustom = Guid.NewGuid().ToString("N") };
                // The notification is stored with two recipients and the Inviata state before any
                // receipt arrives, so each receipt has a notification to attach to.
                NotificazionePEC.CreaNotificazioneDbSeNonEsiste(db, notifica, 1);
                DestinatarioNotificazione.SalvaNelDb(db, notifica.ID, "bianchi@localhost", "Luca", "Bianchi", "", "", null, null, 0, null, "", "");
                DestinatarioNotificazione.SalvaNelDb(db, notifica.ID, "verdi@localhost", "", "Verdi Srl", "", "", null, null, 0, null, "", "");
                NotificazionePEC.AggiungiStato(db, notifica.ID, NotificazionePEC.StatoNotifica.Inviata, DateTime.Now, 1);
                // ComponiOggettoMail(1) gives the subject the sent mail carried, and each receipt
                // puts its own prefix in front of it.
                Ricevuta(MailClient.ACCETTAZIONE, "accettazione", notifica.ComponiOggettoMail(1), "");
                Ricevuta(MailClient.CONSEGNA, "avvenuta-consegna", notifica.ComponiOggettoMail(1), "bianchi@localhost");
                Ricevuta(MailClient.MANCATA_CONSEGNA, "errore-consegna", notifica.ComponiOggettoMail(1), "verdi@localhost");

                // The filter uses the random OggettoCustom, which is contained in every receipt's
                // subject, so only this test's three receipts are downloaded.
                Assert.Equal(3, Scarica(Pec, Path.Combine(amb.Cartella, "Email", "Generiche"), new FilterSubject(notifica.OggettoCustom)).Count);
                // One of the two recipients has a delivery receipt, which is formatted as
                // "Consegnata a 1/2". The non-delivery does not add to the count.
                Assert.Equal("Consegnata a 1/2", NotificazionePEC.FormattaStato(NotificazionePEC.GetNotificazioni(7).Single()));
                var destinatari = DestinatarioNotificazione.GetDestinatari(db, notifica.ID).OrderBy(d => d.Email).ToList();
                // Ordered by address, bianchi@ comes before verdi@, so the states read delivery
                // first and then failure. Both recipients get a receipt date.
                Assert.Equal(new[] { "Consegna avvenuta", "Consegna fallita" }, destinatari.Select(d => DestinatarioNotificazione.FormattaStatoMailConsegna(d.StatoMailDiConsegna)));
                Assert.All(destinatari, d => Assert.NotNull(d.DataMailDiConsegna));

                // The filing wizard's notification picker lists the three receipts under the notification.
                string[] ricevute = null;
                // The handler acts only on FormSelezioneNotificazioni. It takes the tree's single
                // notification node, finds the receipts group, records the text of each node and
                // closes the form so that ConsentiSceltaFile returns.
                using (new Utente(f =>
                {
                    if (!(f is FormSelezioneNotificazioni)) return false;
                    var gruppo = ((DevComponents.AdvTree.AdvTree)Utente.Controllo(f, "Albero")).Nodes.Single().Nodes.Single(n => n.Text == "Ricevute di accettazione/consegna");
                    ricevute = gruppo.Nodes.Select(n => n.Text).ToArray();
                    f.Close();
                    return true;
                }))
                    FormSelezioneNotificazioni.ConsentiSceltaFile(7, new List<OpenFileDialogFast.TipoFile> { OpenFileDialogFast.TipoFile.AllByDispositivo }, false, true, "Selezionare il file");
                Assert.Equal(3, ricevute.Length);
            }
        }

        [Fact]
        public void GetEmailInviate_OgniMailHaLoStatoDellaSuaNotificazione()
        {
            using (new AmbienteAgenda())
            {
                string db = VariabiliGlobali.strPathDatabaseAgenda;
                var inviata = new NotificazionePEC(7, "Inviata") { CodUtenteMittente = 1 };
                var accettata = new NotificazionePEC(7, "Accettata") { CodUtenteMittente = 1 };
                NotificazionePEC.CreaNotificazioneDbSeNonEsiste(db, inviata, 1);
                NotificazionePEC.CreaNotificazioneDbSeNonEsiste(db, accettata, 1);
                NotificazionePEC.AggiungiStato(db, inviata.ID, NotificazionePEC.StatoNotifica.Inviata, DateTime.Now, 1);
                NotificazionePEC.AggiungiStato(db, accettata.ID, NotificazionePEC.StatoNotifica.AccettazioneRicevuta, DateTime.Now, 1);
                DbUtils.EseguiQuery(db, "INSERT INTO EmailInviate (CodUtente, IdNotificazione, Oggetto) VALUES (1, " + inviata.ID + ", 'a')");
                DbUtils.EseguiQuery(db, "INSERT INTO EmailInviate (CodUtente, IdNotificazione, Oggetto) VALUES (1, " + accettata.ID + ", 'b')");

                // Each sent-mail row links to its notification through IdNotificazione. Ordered by
                // subject, "a" must report Inviata and "b" AccettazioneRicevuta, the state added
                // for each notification.
                Assert.Equal(new object[] { NotificazionePEC.StatoNotifica.Inviata, NotificazionePEC.StatoNotifica.AccettazioneRicevuta },
                    DbGetters.GetEmailInviate("1").OrderBy(m => m.Oggetto).Select(m => m.StatoInvio));
            }
        }

        [Fact]
        public void ScaricaPosta_RicevutaColContrassegnoDiUnAltraInstallazioneODiUnaNotificazioneAssente_RegistrataComeLeAltre()
        {
            using (var amb = new AmbienteAgenda())
            {
                // This installation's mark on a notification that is not in the database (a restored older backup), then another installation's mark.
                string tag = Guid.NewGuid().ToString("N");
                Ricevuta(MailClient.ACCETTAZIONE, "accettazione", NotificazionePEC.OggettoMailNotificazione + "99" + IdInstallazione_MailDownloader.GetIdInstallazione(1, true) + " - " + tag, "");
                Ricevuta(MailClient.CONSEGNA, "avvenuta-consegna", NotificazionePEC.OggettoMailNotificazione + "1.000000.1 - " + tag, "bianchi@localhost");

                // Both receipts are still downloaded, recorded and saved under Email/Generiche,
                // but IdNotificazione and CodPratica stay null, because neither mark resolves to a
                // notification in this database.
                Assert.Equal(2, Scarica(Pec, Path.Combine(amb.Cartella, "Email", "Generiche"), new FilterSubject(tag)).Count);
                var righe = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT * FROM EmailScaricate", null, true).Rows.Cast<DataRow>().ToList();
                Assert.Equal(2, righe.Count);
                Assert.All(righe, riga => Assert.Equal(DBNull.Value, riga["IdNotificazione"]));
                Assert.All(righe, riga => Assert.Equal(DBNull.Value, riga["CodPratica"]));
                Assert.All(righe, riga => Assert.True(File.Exists(Path.Combine(amb.Cartella, "Email", "Generiche", riga["FileName"].ToString()))));
            }
        }
    }
}
