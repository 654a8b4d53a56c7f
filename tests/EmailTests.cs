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
                Assert.True(DestinatarioEmail.SalvaNelDb(new[] { new DestinatarioEmail(bozza.ID, "agenda@localhost") }.ToList()));
                bozza.Destinatari = DestinatarioEmail.GetDestinatariEmailBozza(bozza.ID);

                var invio = new InvioMail(bozza, null, AmbienteAgenda.Account());
                Assert.Equal(InvioMail.RisultatoInvio.Successo, invio.InviaEmail_RegistraInvioSulDB(null, true, false));

                IMail ricevuta = AmbienteAgenda.MailRicevuta(bozza.OggettoMail);
                Assert.NotNull(ricevuta);
                Assert.StartsWith(bozza.OggettoMail + " " + EmailBozza.StringaRiconoscimentoALE_Inizio + bozza.ID, ricevuta.Subject);
                Assert.Contains("parcella", ricevuta.Html);
                Assert.Equal("Parcella.txt", ricevuta.Attachments.Single().FileName);

                DataTable inviate = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT * FROM EmailInviate WHERE IdEmailBozza = " + bozza.ID);
                Assert.Equal("agenda@localhost", inviate.Rows.Cast<DataRow>().Single()["Destinatario"]);
                string eml = Path.Combine(amb.Cartella, inviate.Rows[0]["FolderName"].ToString(), inviate.Rows[0]["FileName"].ToString());
                Assert.Equal(ricevuta.Subject, new MailBuilder().CreateFromEmlFile(eml).Subject);
                Assert.Equal(1, DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT * FROM EmailInviateStati WHERE IdEmailInviata = " + inviate.Rows[0]["ID"]).Rows.Count);
            }
        }
    }
}
