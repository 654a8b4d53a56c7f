/*
 * Tests error handling and password recovery against the local mail server, pointing the config
 * keys for the support and recovery SMTP servers at 127.0.0.1. The error test handles two windows:
 * the error report, whose send button opens the mail form, and the mail form, which sends; the
 * report is then closed. The log test writes two errors in a row and checks that both are kept in
 * the log folder, together with the calling method. The recovery test adds a user with a mail
 * address and checks that the password arrives by mail.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Utilities;
using Xunit;

namespace Agenda.Tests
{
    public class ErroriTests
    {
        [Fact]
        public void ErroreMostrato_EInviatoPerMailAllAssistenza()
        {
            using (var amb = new AmbienteAgenda())
            {
                AmbienteAgenda.ImpostaParametroConfig("smtperrori", "127.0.0.1");
                FormInviaErroreMail mail = null;
                Form errore = null;
                // The first time the report form is seen, the handler checks the message and
                // clicks send, returning false to keep watching it. Any later tick that finds the
                // report form clicks BtnChiudi.
                using (var utente = new Utente(f =>
                {
                    if (f is FormInviaErroreMail)
                    {
                        mail = (FormInviaErroreMail)f;
                        Utente.Controllo(f, "TxtEmail").Text = "mario.rossi@studiolegale.example";
                        Utente.Clicca(f, "BtnInviaErrore");
                        return true;
                    }
                    if (f.GetType().Name != "FormInviaErrore") return false;
                    if (errore == null)
                    {
                        errore = f;
                        Assert.Contains("Archivio non leggibile", Utente.Controllo(f, "TxtDettaglioErrore").Text);
                        Utente.Clicca(f, "BtnInviaErrore");
                        return false;
                    }
                    Utente.Clicca(f, "BtnChiudi");
                    return true;
                }))
                {
                    // Shows the report window modally; the checks below run after it has closed.
                    GestioneErrori.MostraFormInviaErrore(new InvalidOperationException("Archivio non leggibile"));
                    // EmailInviata on the mail form and the captured 'Invio completato' box both
                    // confirm the send.
                    Assert.True(mail.EmailInviata);
                    Assert.Contains(utente.Messaggi, m => m.StartsWith("Invio completato"));
                }
            }
        }

        [Fact]
        public void DueErroriNelloStessoSecondo_EntrambiNelLogColMetodoChiamante()
        {
            using (var amb = new AmbienteAgenda())
            {
                // Two errors written one after the other must not overwrite each other. All files
                // in the log folder are joined, so the check holds however the entries are split
                // across files.
                GestioneErrori.WriteLogError(VarUtilities.LogType.Generico, new InvalidOperationException("Primo errore"));
                GestioneErrori.WriteLogError(VarUtilities.LogType.Generico, new InvalidOperationException("Secondo errore"));
                string log = string.Concat(Directory.GetFiles(VariabiliGlobali.strPathErrorLogs).Select(File.ReadAllText));
                Assert.Contains("Primo errore", log);
                Assert.Contains("Secondo errore", log);
                // The recorded caller is this test method, not the logging code itself.
                Assert.Contains("Metodo chiamante: 'ErroriTests.DueErroriNelloStessoSecondo_EntrambiNelLogColMetodoChiamante", log);
            }
        }

        [Fact]
        public void RecuperoPassword_InviataAllaMailDellUtente()
        {
            using (var amb = new AmbienteAgenda())
            {
                AmbienteAgenda.ImpostaParametroConfig("smtprecuperopassword", "127.0.0.1");
                // A random suffix makes the user name unique, so the mail search below picks this
                // run's mail by matching the name in the body.
                string user = "mrossi" + Guid.NewGuid().ToString("N").Substring(0, 6);
                DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "INSERT INTO AnagraficaUtente (CodUtente, Cognome, Nome, [User], Pwd) VALUES (5, 'Rossi', 'Mario', '" + user + "', 'Segreta!1')");
                // The recovery mail for user 5 must arrive at this local address.
                DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "INSERT INTO AccountEmailUtenti (CodUtente, TipologiaAccount, IndirizzoEmail) VALUES (5, 2, 'agenda@localhost')");

                // Same two-pass pattern as the error test: the first sight selects the user and
                // asks for the mail, and the next sight closes the window.
                bool richiesta = false;
                using (var utente = new Utente(f =>
                {
                    if (!(f is FormRecuperoPassword)) return false;
                    if (richiesta)
                    {
                        Utente.Clicca(f, "BtnChiudi");
                        return true;
                    }
                    var olv = (ObjectListView)Utente.Controllo(f, "OlvUtenti");
                    // Single fails unless exactly one user is listed.
                    olv.SelectedObject = olv.Objects.Cast<FormRecuperoPassword.Persona>().Single();
                    Utente.Clicca(f, "BtnInviaEmail");
                    richiesta = true;
                    return false;
                }))
                {
                    // No Show call follows, so the constructor itself shows the window; the
                    // messages are checked after it returns.
                    new FormRecuperoPassword(VariabiliGlobali.strPathDatabaseAgenda);
                    Assert.Contains(utente.Messaggi, m => m.StartsWith("Email inviata con successo"));
                }
                Limilabs.Mail.IMail mail = AmbienteAgenda.MailRicevuta("Recupero password utente", user);
                // The body must contain the password stored for the user above.
                Assert.Contains("Segreta!1", mail.GetBodyAsText());
            }
        }
    }
}
