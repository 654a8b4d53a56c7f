/*
 * Drives the new-filing window and the conformity-attestation generator through Utente, each test
 * on a fresh AmbienteAgenda install. NuovoPT fills and confirms the dialog. If a later tick still
 * finds the same form shown, it cancels, so ShowDialog returns whether or not the input was
 * accepted. The first test saves a filing and reads it back by ID and by practice code, then
 * checks that a second filing with the same description is refused. The second test saves an
 * attachment on disk and in the database, then checks the generated RTF text and the PDF made from
 * it.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Utilities;
using Xunit;

namespace Agenda.Tests
{
    public class AttestazioneTests
    {
        /// <summary>The new-filing window as the user fills it; OK gives its description and type.</summary>
        static FormNuovoPT NuovoPT(string descrizione, bool tributario)
        {
            var frm = new FormNuovoPT(null, false);
            // Set after the first confirm, so a later tick that still finds the form open takes
            // the cancel branch instead of filling it again.
            bool confermato = false;
            using (new Utente(f =>
            {
                if (f != frm) return false;
                if (confermato)
                {
                    Utente.Clicca(f, "BtnAnnulla");   // still open: the input was refused
                    return true;
                }
                // The radio choice sets the filing type; the first test expects RbTributario to
                // come back as ProcessoTributario.
                Utente.Controllo(f, "TxtDescrizione").Text = descrizione;
                ((RadioButton)Utente.Controllo(f, tributario ? "RbTributario" : "RbAmministrativo")).Checked = true;
                Utente.Clicca(f, "BtnConferma");
                confermato = true;
                // Returning false keeps the form in the handler. If the click does not close it,
                // the next tick (100 ms later) reaches the cancel branch.
                return false;
            }))
                frm.ShowDialog();
            return frm;
        }

        [Fact]
        public void ProcessoTelematico_SalvatoERiletto_DescrizioneUnica()
        {
            using (new AmbienteAgenda())
            {
                FormNuovoPT frm = NuovoPT("Ricorso CTP", true);
                Assert.Equal(DialogResult.OK, frm.DialogResult);
                // The dialog only collects the input; saving is a separate call, with 7 as the
                // practice code checked below.
                long id = ProcessoTelematico.InsertIntoDbProcessoTelematico(frm.DescrizioneScelta, 7, frm.TipologiaScelta);

                ProcessoTelematico letto = ProcessoTelematico.GetProcessoTelematico(id);
                Assert.IsType<ProcessoTributario>(letto);
                Assert.Equal("Ricorso CTP", letto.Descrizione);
                Assert.Equal(7, letto.CodPratica);
                // Reading by practice code must build the same subclass as reading by ID.
                Assert.Same(letto.GetType(), ProcessoTelematico.GetProcessoTelematico(7, true, false).Single().GetType());

                // A second filing may not take the same description.
                Assert.Equal(DialogResult.Cancel, NuovoPT("Ricorso CTP", false).DialogResult);
            }
        }

        [Fact]
        public void AttestazioneDiConformitaPT_DalModelloRtf_InPdf()
        {
            using (var amb = new AmbienteAgenda())
            {
                // Inserted directly, without the window.
                long id = ProcessoTelematico.InsertIntoDbProcessoTelematico("Ricorso TAR", 7, ProcessoTelematico.TipologiaPT.ProcessoAmministrativo);
                ProcessoTelematico pt = ProcessoTelematico.GetProcessoTelematico(id);
                // The send folder must exist before the file is written there; the content only
                // needs to begin with the PDF header.
                Directory.CreateDirectory(pt.GetPercorsoAllegati_PerInvio());
                File.WriteAllText(Path.Combine(pt.GetPercorsoAllegati_PerInvio(), "Ricorso.pdf"), "%PDF-1.4 ricorso");
                ProcessoTelematico.SalvaAllegatoSuDb(id, ProcessoTelematico.Allegato.Tipo.AllegatoGenerico, "Ricorso.pdf", "", DateTime.Now, 16,
                    FirmaDigitale.TipoFirma.PADES, ProcessoTelematico.Allegato.TipoFileAllegato.OriginaleInformatico, "Ricorso introduttivo", true);
                // Reloads pt's attachments so the generator, built from pt, sees the one just
                // saved.
                pt.CaricaAllegatiFromDb();

                var gen = new GeneratoreConformitàPT(pt, new Avvocato(1, "Mario", "Rossi", "RSSMRA80A01H501U", "agenda@localhost", null));
                // The editor text is already filled before ShowDialog. It is checked for leftover
                // '[?' placeholders, the lawyer's surname, the attachment's description and a
                // SHA-256 digest of the file computed by a separate call.
                string testo = ((RichTextEditor.RichTextControl)Utente.Controllo(gen, "rtb")).rtbDoc.Text;
                Assert.DoesNotContain("[?", testo);
                Assert.Contains("Rossi", testo);
                Assert.Contains("Ricorso introduttivo", testo);
                Assert.Contains("Impronta SHA256: " + Utilita.GetHashFile_Sha256(Path.Combine(pt.GetPercorsoAllegati_PerInvio(), "Ricorso.pdf")), testo);

                // One click on the import button is expected to close the dialog with OK;
                // returning true stops the handler from clicking again.
                using (new Utente(f => { if (f != gen) return false; Utente.Clicca(f, "_btnImporta"); return true; }))
                    Assert.Equal(DialogResult.OK, gen.ShowDialog());
                // The generated file must start with the PDF header.
                Assert.StartsWith("%PDF", File.ReadAllText(gen.PathFileGenerato));
            }
        }
    }
}
