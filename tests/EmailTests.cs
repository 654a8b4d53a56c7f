/*
 * Sends a draft with an attachment to the local mail account, then checks both the message
 * received over IMAP and the records the program keeps of it. The first test calls InvioMail
 * directly. The second goes through the send window: it writes into its editor and fires its Leave
 * handler by reflection, so the written text joins the draft's text before sending. Each subject
 * carries a new GUID, so MailRicevuta finds this run's message among earlier ones in the shared
 * inbox.
 */
using System.Data;
using System.IO;
using System.Linq;
using Limilabs.Mail;
using Utilities;
using Xunit;

namespace Agenda.Tests
{
    public class EmailTests
    {
        [Fact]
        public void EmailDaBozza_ConAllegato_InviataERegistrata()
        {
            using (var amb = new AmbienteAgenda())
            {
                string allegato = amb.File("Parcella.txt", "Parcella n. 12");
                EmailBozza bozza = EmailBozza.CreaBozza(null, "<p>Gentile cliente, in allegato la parcella.</p>", "Invio parcella " + System.Guid.NewGuid(),
                    new[] { new FileInfo(allegato) }.ToList());
                Assert.Single(bozza.Allegati);
                // Recipients are saved apart from the draft and then read back into Destinatari
                // for the send.
                Assert.True(DestinatarioEmail.SalvaNelDb(new[] { new DestinatarioEmail(bozza.ID, "agenda@localhost") }.ToList()));
                bozza.Destinatari = DestinatarioEmail.GetDestinatariEmailBozza(bozza.ID);

                var invio = new InvioMail(bozza, null, AmbienteAgenda.Account());
                Assert.Equal(InvioMail.RisultatoInvio.Successo, invio.InviaEmail_RegistraInvioSulDB(null, true, false));

                IMail ricevuta = AmbienteAgenda.MailRicevuta(bozza.OggettoMail);
                Assert.NotNull(ricevuta);
                // The received subject is the draft's subject, then the recognition marker and the
                // draft ID, rebuilt here from the same members.
                Assert.StartsWith(bozza.OggettoMail + " " + EmailBozza.StringaRiconoscimentoALE_Inizio + bozza.ID, ricevuta.Subject);
                Assert.Contains("parcella", ricevuta.Html);
                Assert.Equal("Parcella.txt", ricevuta.Attachments.Single().FileName);

                // One EmailInviate row is expected for the single recipient. Its FolderName and
                // FileName locate the saved .eml under the install folder, and that copy must
                // carry the same subject as the mail received.
                DataTable inviate = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT * FROM EmailInviate WHERE IdEmailBozza = " + bozza.ID);
                Assert.Equal("agenda@localhost", inviate.Rows.Cast<DataRow>().Single()["Destinatario"]);
                string eml = Path.Combine(amb.Cartella, inviate.Rows[0]["FolderName"].ToString(), inviate.Rows[0]["FileName"].ToString());
                Assert.Equal(ricevuta.Subject, new MailBuilder().CreateFromEmlFile(eml).Subject);
                // The send also leaves exactly one status row for that sent-mail ID.
                Assert.Equal(1, DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT * FROM EmailInviateStati WHERE IdEmailInviata = " + inviate.Rows[0]["ID"]).Rows.Count);
            }
        }

        [Fact]
        public void EmailDallaFinestra_IlTestoScrittoNellEditorArrivaConQuelloDellaBozza()
        {
            using (new AmbienteAgenda())
            using (var utente = new Utente(f => false))
            {
                // The sender's account; the user has turned off the PEC/non-PEC notice.
                DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "INSERT INTO AccountEmailUtenti (CodUtente, TipologiaAccount, IndirizzoEmail, Username, [Password], SmtpServer, SmtpPort, ImapServer, ImapPort, IsPecPredefinita, Modalita) VALUES (1, 1, 'agenda@localhost', 'agenda', 'agenda', '127.0.0.1', 25, '127.0.0.1', 993, 1, 1)");
                // Saved for user 1, the CodUtenteLoggato that AmbienteAgenda sets.
                SettingsDB.SetParamConfig(VarUtilities.ParametriDB.AvvisoMailGenerica_PecNonPec_Disattivato, "true", VariabiliGlobali.CodUtenteLoggato);
                EmailBozza bozza = EmailBozza.CreaBozza(null, "<html><body><p>Gentile cliente,</p></body></html>", "Bozza " + System.Guid.NewGuid(), new System.Collections.Generic.List<FileInfo>());
                Assert.True(DestinatarioEmail.SalvaNelDb(new[] { new DestinatarioEmail(bozza.ID, "agenda@localhost") }.ToList()));
                bozza.Destinatari = DestinatarioEmail.GetDestinatariEmailBozza(bozza.ID);

                // The user picks the sender, writes below the draft's text, leaves the editor and sends.
                var frm = new FormInvioEmailGenerica(bozza);
                // Show rather than ShowDialog, so the test keeps control and drives the controls
                // itself. Utente's handler returns false for every form; it is there only to
                // answer the message boxes that the send shows in their own modal loop.
                frm.Show();
                ((System.Windows.Forms.ComboBox)Utente.Controllo(frm, "CmbMittente")).SelectedIndex = 0;
                var editor = (LiveSwitch.TextControl.Editor)Utente.Controllo(frm, "EditorHtml");
                ((System.Windows.Forms.TextBoxBase)editor.WebBrowser).AppendText("\nin allegato la parcella <n. 12>");
                // EditorHtml_Leave is private, so it is invoked by reflection in place of focus
                // leaving the editor.
                typeof(FormInvioEmailGenerica).GetMethod("EditorHtml_Leave", System.Reflection.BindingFlags.NonPublic | System.Reflection.BindingFlags.Instance).Invoke(frm, new object[] { editor, System.EventArgs.Empty });
                ((System.Windows.Forms.Button)Utente.Controllo(frm, "BtnInviaEmail")).PerformClick();
                // The success box has already been answered and its text recorded by Utente by the
                // time PerformClick returns.
                Assert.Contains(utente.Messaggi, m => m.Contains("Mail inviata con successo"));

                IMail ricevuta = AmbienteAgenda.MailRicevuta(bozza.OggettoMail);
                // The draft's paragraph and the appended line are joined by a <br>, and the
                // brackets arrive as entities.
                Assert.Contains("Gentile cliente,<br>in allegato la parcella &lt;n. 12&gt;", ricevuta.Html);
            }
        }
    }
}
