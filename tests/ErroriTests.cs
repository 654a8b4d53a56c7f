using System;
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
                    GestioneErrori.MostraFormInviaErrore(new InvalidOperationException("Archivio non leggibile"));
                    Assert.True(mail.EmailInviata);
                    Assert.Contains(utente.Messaggi, m => m.StartsWith("Invio completato"));
                }
            }
        }
    }
}
