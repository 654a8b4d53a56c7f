/*
 * Tests for the filing library. The first test builds an envelope with Imbustatore from a minimal
 * dati-atto file, a PDF act and a plain attachment. It then decrypts that envelope with the test
 * certificate's private key, reads the mail inside and checks the signed act's index. The second
 * test fills an AttoCitazione from the XSD folder, writes its dati-atto XML, validates it against
 * Introduttivi.xsd and reads it back. Both tests first point the global
 * VariabiliGlobali.strPathDatabaseAgenda at a fresh temp folder's Agenda.mdb, before any library
 * call.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using Limilabs.Mail;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Security;
using PCTLib;
using Utilities;
using Xunit;

namespace Agenda.Tests
{
    public class PctTests
    {
        [Fact]
        public void Imbustatore_creaBusta_CrittaPerIlTribunaleAttoFirmatoAllegatiEInfoInoltro()
        {
            // A GUID-named folder keeps repeated runs apart; its PCT/1 subfolder is the output
            // folder later passed to creaBusta as the worker argument.
            string dir = Path.Combine(Path.GetTempPath(), "pct" + Guid.NewGuid().ToString("N"));
            var dirOutput = Directory.CreateDirectory(Path.Combine(dir, "PCT", "1"));
            System.Data.OleDb.JetDatabase.CreaDatabaseMancanti(Path.Combine(Path.GetDirectoryName(typeof(Imbustatore).Assembly.Location), "_Database"), dir);
            VariabiliGlobali.strPathDatabaseAgenda = Path.Combine(dir, "Agenda.mdb");
            string datiAtto = Path.Combine(dirOutput.FullName, "dati-atto.xml");
            // IndiceBusta starts empty, and the end of the test finds one ALL entry per attachment
            // inside the signed content.
            File.WriteAllText(datiAtto, "<?xml version=\"1.0\" encoding=\"UTF-8\"?>\n<N1:Atto xmlns:N1=\"http://www.processotelematico.giustizia.it/test\"\n"
                + " xmlns:ALL=\"http://schemi.processotelematico.giustizia.it/tipi/allegati/v1\">\n<N1:IndiceBusta/>\n</N1:Atto>\n");
            File.WriteAllText(Path.Combine(dirOutput.FullName, "atto.pdf"), "%PDF-1.4 atto principale");
            File.WriteAllText(Path.Combine(dirOutput.FullName, "documento.txt"), "allegato semplice");
            var allegati = new List<AllegatoBusta>
            {
                new AllegatoBusta(new FileInfo(Path.Combine(dirOutput.FullName, "atto.pdf")), TipologiaAllegato.AttoPrincipale),
                new AllegatoBusta(new FileInfo(Path.Combine(dirOutput.FullName, "documento.txt")), TipologiaAllegato.Semplice)
            };
            // The same test certificate acts as the court recipient, and its private key decrypts
            // the envelope at the end.
            X509Certificate2 tribunale = SigningTests.CertificatoDiProva();
            // Signing options are global and must be set before creaBusta signs the act.
            VariabiliGlobali.OpzioniFirma = new VariabiliGlobali.OpzioniFirmaDigitale(false, false, VariabiliGlobali.OpzioniFirmaDigitale.SistemaDiFirma.Vecchio_Crypto, default(Bit4Id.Bit4id_Type));

            // The court certificate is rebuilt from RawData, so Imbustatore gets only the public
            // certificate, with no private key. The tax code is passed in lowercase, yet
            // InfoInoltro is checked for it in uppercase.
            var imb = new Imbustatore(1, new FileInfo(datiAtto), allegati, "Contenzioso", "rssmra80a01h501u", "0580910098",
                SigningTests.CertificatoDiProva(), new X509Certificate2(tribunale.RawData), new List<Avvocato>(), new RichTextBox(), false, 1);
            // creaBusta has the DoWork signature and is called directly: the output folder goes in
            // as Argument, and the files to send come back in args.Result.
            var args = new DoWorkEventArgs(dirOutput);
            imb.creaBusta(new BackgroundWorker { WorkerReportsProgress = true }, args);

            var daSpedire = (FileInfo[])args.Result;
            // The order is checked because the next lines read InfoInoltro at index 1 and the
            // envelope at index 0.
            Assert.Equal(new[] { "atto.enc", "InfoInoltro.xml" }, daSpedire.Select(f => f.Name));
            string info = File.ReadAllText(daSpedire[1].FullName);
            Assert.Contains("RSSMRA80A01H501U", info);
            Assert.Contains("0580910098", info);
            Assert.Contains("Contenzioso", info);

            // The CMS envelope has exactly one recipient, and its decrypted content is parsed as
            // an EML message.
            var busta = new CmsEnvelopedData(File.ReadAllBytes(daSpedire[0].FullName));
            var destinatario = busta.GetRecipientInfos().GetRecipients().Cast<RecipientInformation>().Single();
            IMail eml = new MailBuilder().CreateFromEml(destinatario.GetContent(DotNetUtilities.GetRsaKeyPair((System.Security.Cryptography.RSA)tribunale.PrivateKey).Private));
            // The dati-atto goes first, signed as .p7m, followed by the attachments in list order.
            Assert.Equal(new[] { "dati-atto.xml.p7m", "atto.pdf", "documento.txt" }, eml.Attachments.Select(a => a.FileName));
            Assert.Equal("allegato semplice", Encoding.UTF8.GetString(eml.Attachments[2].GetMemoryStream().ToArray()));

            // The signed act carries the envelope index: one entry per attachment, with its Content-ID.
            var firmato = new CmsSignedData(eml.Attachments[0].GetMemoryStream().ToArray());
            // The signed content is written out to get the XML that carries the index.
            var ms = new MemoryStream();
            firmato.SignedContent.Write(ms);
            string indice = Encoding.UTF8.GetString(ms.ToArray());
            // The ids are read back from the same AllegatoBusta objects that were passed to
            // Imbustatore.
            Assert.Contains("<ALL:AttoPrincipale id=\"" + allegati[0].contentID + "\"", indice);
            Assert.Contains("<ALL:AllegatoSemplice id=\"" + allegati[1].contentID + "\"", indice);
        }

        [Fact]
        public void DatiAtto_DalloSchemaIntroduttivi_ValidaEVieneRiletto()
        {
            string dir = Path.Combine(Path.GetTempPath(), "xsd" + Guid.NewGuid().ToString("N"));
            string bin = Path.GetDirectoryName(typeof(CartellaXSD).Assembly.Location);
            System.Data.OleDb.JetDatabase.CreaDatabaseMancanti(Path.Combine(bin, "_Database"), dir);
            VariabiliGlobali.strPathDatabaseAgenda = Path.Combine(dir, "Agenda.mdb");
            // XSD_387 is the schema folder beside the assembly; CartellaXSD groups its documents
            // into categories.
            string xsd = Path.Combine(bin, "XSD", "XSD_387");
            var cartella = new CartellaXSD(xsd);
            Documento doc = ((Categoria)cartella.categoria[0]).documenti.Cast<Documento>().Single(d => d.name == "AttoCitazione");
            // The XSD structure must be loaded before getElementoRec can find any element.
            doc.caricaStrutturaXSD();
            doc.radice.getElementoRec("Destinazione").getAttributo("ufficio").sValore = "0580910098";
            doc.radice.getElementoRec("cognome").sValore = "Rossi";
            doc.radice.getElementoRec("codiceFiscale").sValore = "RSSMRA80A01H501U";
            doc.radice.getElementoRec("nome").sValore = "Mario";
            doc.radice.getElementoRec("ValoreCausa").sValore = "1000";
            // Two more parties, the second with two lawyers and the third with one.
            Action<Elemento, string> Compila = (e, cognome) => { e.getElemento("cognome").sValore = cognome; e.getElemento("nome").sValore = "Anna"; e.getElemento("codiceFiscale").sValore = "VRDNNA80A41H501X"; };
            Elemento primaParte = doc.radice.getElementoRec("Parte");
            foreach (string cognome in new[] { "Verdi", "Bianchi" })
            {
                // aggiungi adds a party after the first one; its Avvocato is marked USATO so that
                // the lawyer is written out.
                Elemento parte = primaParte.aggiungi(), avvocato = parte.getElemento("Avvocato");
                avvocato.nStato = Elemento.Stato.USATO;
                Compila(parte, cognome);
                Compila(avvocato, "Avv" + cognome);
                if (cognome == "Bianchi")
                    Compila(avvocato.aggiungi(), "Avv2" + cognome);
            }
            string datiAtto = Path.Combine(dir, Comuni.DatiAttoXml);
            File.WriteAllText(datiAtto, doc.GeneraDatiAttoXml());

            var schema = new System.Xml.XmlReaderSettings { ValidationType = System.Xml.ValidationType.Schema };
            schema.Schemas.Add(null, Path.Combine(xsd, "Introduttivi.xsd"));
            // With schema validation and no event handler, reading to the end throws on any schema
            // error.
            using (var r = System.Xml.XmlReader.Create(datiAtto, schema)) while (r.Read()) { }
            Documento riletto = cartella.leggiXml(datiAtto);
            Assert.Equal("RSSMRA80A01H501U", riletto.radice.getElementoRec("codiceFiscale", false, true).sValore);
            Assert.Equal("1000", riletto.radice.getElementoRec("ValoreCausa", false, true).sValore);
            // Rossi has no lawyer, so it reads "Rossi:". Verdi was added before Bianchi but comes
            // after it, so each new party lands directly after the first.
            Assert.Equal("Rossi: | Bianchi:AvvBianchi,Avv2Bianchi | Verdi:AvvVerdi", string.Join(" | ", riletto.radice.getElementoRec("Partecipanti").getElementi("Parte")
                .Select(p => p.getElemento("cognome").sValore + ":" + string.Join(",", p.getElementi("Avvocato").Select(a => a.getElemento("cognome").sValore)))));
        }
    }
}
