/*
 * Opens each signing and sending window once on a temporary Agenda environment and checks that it
 * becomes visible. It also builds a free conformity attestation for every attestation type and
 * asserts that its text keeps no "[?" marker. The outer Utente handles no form but gathers the
 * messages shown, which must not start with "ERRORE". A second Utente cancels the signature-type
 * prompt.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Utilities;
using Xunit;

namespace Agenda.Tests
{
    /// <summary>The windows of signing and sending open (under Xvfb) on a fresh install.</summary>
    public class FinestreFirmaInvioTests
    {
        [Fact]
        public void FinestreSiAprono_ELeAttestazioniLibereRiempionoIlModello()
        {
            using (var amb = new AmbienteAgenda())
            using (var utente = new Utente(f => false))
            {
                var notifica = new NotificazionePEC(7, "Notifica");
                EmailBozza bozza = EmailBozza.CreaBozza();
                var avvocato = new Avvocato(1, "Mario", "Rossi", "RSSMRA80A01H501U", "agenda@localhost", null);
                var finestre = new List<Form>
                {
                    new FormNotificazionePEC(notifica),
                    new FormDestinatarioNotificazione(VariabiliGlobali.strPathDatabaseAgenda, notifica, null),
                    new FormTipoAllegato(true),
                    new FormInvioEmailGenerica(bozza),
                    new FormDestinatariEmail(bozza),
                    new FormSceltaEmail(new List<FormDestinatariEmail.IndirizzoEmail> { new FormDestinatariEmail.IndirizzoEmail("agenda@localhost", true) }),
                    new FormCreaContattoRubrica(),
                    new FormTipoFileAttestazione(true),
                    new FormNuovoPT(null, false),
                };
                string atto = amb.File("Atto.pdf", "%PDF-1.4 atto");
                // Enum.GetValues yields each TipologiaAttestazione value, so a type added to the
                // enum joins this check with no change to the test.
                foreach (TipologiaAttestazione tipo in Enum.GetValues(typeof(TipologiaAttestazione)))
                {
                    var libera = new GeneratoreConformitàLibera(tipo, 7, avvocato, new List<FileAttestazione> { new FileAttestazione(atto, "Atto", FileAttestazione.TipoFileAllegato.Immagine) }, true);
                    // Utente.Controllo finds the rich text control named "rtb"; the generated
                    // attestation text is read right after construction, before the window is
                    // shown.
                    Assert.DoesNotContain("[?", ((RichTextEditor.RichTextControl)Utente.Controllo(libera, "rtb")).rtbDoc.Text);
                    finestre.Add(libera);
                }
                foreach (Form f in finestre)
                {
                    f.Show();
                    // DoEvents lets the shown form process its pending load and paint messages
                    // before Visible is read. Close follows at once, so only one of these windows
                    // is open at a time.
                    Application.DoEvents();
                    Assert.True(f.Visible, f.GetType().Name);
                    f.Close();
                }
                // The handler acts only on the form whose type name is FormTipoFirma and clicks
                // its cancel button. Item1 of the tuple that ChiediTipoFirmaAndTipoFile returns
                // must then be Cancel.
                using (new Utente(f => { if (f.GetType().Name != "FormTipoFirma") return false; Utente.Clicca(f, "BtnAnnulla"); return true; }))
                    Assert.Equal(DialogResult.Cancel, FormTipoFirma.ChiediTipoFirmaAndTipoFile(true, ProcessoTelematico.TipologiaPT.ProcessoTributario).Item1);
                Assert.DoesNotContain(utente.Messaggi, m => m.StartsWith("ERRORE"));
            }
        }
    }
}
