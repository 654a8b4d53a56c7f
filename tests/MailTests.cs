using System;
using System.IO;
using System.Linq;
using System.Security.Authentication;
using Limilabs.Client.IMAP;
using Limilabs.Client.SMTP;
using Limilabs.Mail;
using Limilabs.Mail.Headers;
using Xunit;

namespace Agenda.Tests
{
    /// <summary>Through the local servers that .ci/services starts (user agenda/agenda).</summary>
    public class MailTests
    {
        const string Host = "127.0.0.1", User = "agenda", Password = "agenda", Address = "agenda@localhost";

        static Imap Login(string password)
        {
            // As MailClient.LoginIntoMailAccount.
            var imap = new Imap { ReceiveTimeout = TimeSpan.FromSeconds(20) };
            imap.SendTimeout = imap.ReceiveTimeout;
            imap.SSLConfiguration.EnabledSslProtocols = SslProtocols.Tls12;
            imap.ConnectSSL(Host, 993);
            imap.UseBestLogin(User, password);
            return imap;
        }

        [Fact]
        public void MessageSentBySmtp_IsFoundBySubjectAndDate_AndReadsBackWhole()
        {
            string allegato = Path.Combine(Path.GetTempPath(), "allegato-" + Guid.NewGuid() + ".xml");
            File.WriteAllText(allegato, "<dati>prova</dati>");
            string oggetto = "Prova invio " + Guid.NewGuid();

            // As InvioMail_Limilabs.Invia_MailNonPec.
            var builder = new MailBuilder();
            builder.From.Add(new MailBox(Address));
            builder.To.Add(new MailBox(Address));
            builder.Subject = oggetto;
            builder.Html = "<p>Testo <b>HTML</b></p>";
            builder.Text = "Testo semplice";
            builder.PriorityHigh();
            builder.AddAttachment(allegato);
            using (var smtp = new Smtp())
            {
                smtp.Connect(Host, 25);
                smtp.UseBestLogin(User, Password);
                Assert.Equal(SendMessageStatus.Success, smtp.SendMessage(builder.Create()).Status);
                smtp.Close();
            }

            using (Imap imap = Login(Password))
            {
                imap.SelectInbox();
                // As FilterAnd(FilterSubject, FilterSince, FilterUntil) of MailClient.redownloadMessages.
                ICriterion criterio = Expression.And(Expression.Subject(oggetto), Expression.SentSince(DateTime.Today),
                    Expression.Or(Expression.SentBefore(DateTime.Today), Expression.SentOn(DateTime.Today)));
                var trovate = imap.Search(criterio);
                for (int i = 0; i < 50 && trovate.Count == 0; i++)
                {
                    System.Threading.Thread.Sleep(200);
                    trovate = imap.Search(criterio);
                }
                Assert.Single(trovate);

                IMail mail = new MailBuilder().CreateFromEml(imap.PeekMessageByUID(trovate.First()));
                Assert.Equal(oggetto, mail.Subject);
                Assert.Equal(Address, mail.From[0].Address);
                Assert.Equal(Address, mail.To[0].GetMailboxes()[0].Address);
                Assert.True(mail.IsHtml);
                Assert.Equal("<p>Testo <b>HTML</b></p>", mail.Html);
                Assert.Equal("Testo semplice", mail.Text);
                Assert.NotNull(mail.Received.Last().Date);
                Assert.Single(mail.Attachments);
                Assert.Equal(Path.GetFileName(allegato), mail.Attachments[0].FileName);
                Assert.Equal("<dati>prova</dati>", new StreamReader(mail.Attachments[0].GetMemoryStream()).ReadToEnd());
                Assert.Null(imap.PeekMessageByUID(trovate.First() + 100000));
            }
        }

        [Fact]
        public void WrongPassword_GivesImapNo_AsTestCredentialsChecks()
        {
            var e = Assert.Throws<ImapResponseException>(() => Login("sbagliata").Dispose());
            Assert.Equal(ImapResponseStatus.No, e.Response.Status);
        }
    }
}
