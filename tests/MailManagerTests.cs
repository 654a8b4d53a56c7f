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
            VariabiliGlobali.strBasePath = dir;
            System.Data.OleDb.JetDatabase.CreaDatabaseMancanti(Path.Combine(Path.GetDirectoryName(typeof(MailClient).Assembly.Location), "_Database"), dir);
            VariabiliGlobali.strPathDatabaseAgenda = Path.Combine(dir, "Agenda.mdb");
            VariabiliGlobali.strPathDatabaseMail = Path.Combine(dir, "Mail.mdb");
            string tag = Guid.NewGuid().ToString("N");
            using (var smtp = new System.Net.Mail.SmtpClient("127.0.0.1", 25))
            {
                smtp.Send("tribunale@localhost", "agenda@localhost", MailClient.ACCETTAZIONE + tag + " 1", "uno");
                smtp.Send("tribunale@localhost", "agenda@localhost", MailClient.ACCETTAZIONE + tag + " 2", "due");
                smtp.Send("tribunale@localhost", "agenda@localhost", MailClient.CONSEGNA + tag, "tre");
            }
            using (var imap = new Imap())
            {
                imap.ConnectSSL("127.0.0.1", 993);
                imap.Login("agenda", "agenda");
                imap.SelectInbox();
                for (int i = 0; i < 40 && imap.Search(Expression.Subject(tag)).Count < 3; i++) { Thread.Sleep(500); imap.SelectInbox(); }
            }
            var account = new EmailAccount("agenda@localhost", "agenda", "agenda", true, true, null, "127.0.0.1", 993);
            string cartella = Path.Combine(dir, "Email", "Generiche");

            List<EmailRicevuta> nuove = Scarica(account, cartella, new FilterSubject(MailClient.ACCETTAZIONE + tag));
            Assert.Equal(2, nuove.Count);
            Assert.All(nuove, m => Assert.True(File.Exists(Path.Combine(m.FolderName, m.NomeFile))));
            DataTable registrate = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT Oggetto, Uid FROM EmailScaricate", null, true);
            Assert.Equal(new[] { MailClient.ACCETTAZIONE + tag + " 1", MailClient.ACCETTAZIONE + tag + " 2" },
                registrate.Rows.Cast<DataRow>().Select(r => r["Oggetto"].ToString()).OrderBy(o => o));
            Assert.Equal(2, DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseMail, "SELECT uid FROM MessaggiScaricati", null, true).Rows.Count);

            Assert.Empty(Scarica(account, cartella, new FilterSubject(MailClient.ACCETTAZIONE + tag)));
            Assert.Equal(2, DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT ID FROM EmailScaricate", null, true).Rows.Count);
        }
    }
}
