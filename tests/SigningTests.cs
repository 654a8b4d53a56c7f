/*
 * Tests digital signing end to end. CertificatoDiProva builds a self-signed RSA certificate that
 * carries its private key in memory. firmaFile signs files with it under the signing system chosen
 * in the settings database. VerificaP7m opens each resulting envelope with BouncyCastle to count
 * the signers, check the signatures and return the enclosed content. Each test writes the
 * signing-system parameter and reloads the signing settings before it signs anything, all inside
 * an AmbienteAgenda that is disposed at the end.
 */
using System;
using System.Collections;
using System.IO;
using System.Linq;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Crypto.Generators;
using Org.BouncyCastle.Crypto.Operators;
using Org.BouncyCastle.Math;
using Org.BouncyCastle.Pkcs;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Store;
using Utilities;
using Xunit;

namespace Agenda.Tests
{
    public class SigningTests
    {
        /// <summary>A signing certificate with its key, as a store would give it (made here, PFX in memory).</summary>
        internal static X509Certificate2 CertificatoDiProva(string codiceFiscale = "RSSMRA80A01H501U")
        {
            // Each call makes its own 2048-bit RSA key pair, so every certificate has a different
            // key.
            var gen = new RsaKeyPairGenerator();
            gen.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            AsymmetricCipherKeyPair coppia = gen.GenerateKeyPair();
            // Issuer and subject are the same name, which makes the certificate self-signed. Only
            // the SERIALNUMBER part changes with codiceFiscale, and that is how the second signer
            // below gets a different subject.
            var nome = new X509Name("CN=Mario Rossi, SERIALNUMBER=IT:" + codiceFiscale + ", C=IT");
            var cg = new X509V3CertificateGenerator();
            // The certificate's serial number is taken from the current clock ticks.
            cg.SetSerialNumber(BigInteger.ValueOf(DateTime.Now.Ticks));
            cg.SetIssuerDN(nome);
            cg.SetSubjectDN(nome);
            // Validity runs from one day before now to one year after, so the certificate is valid
            // at signing time.
            cg.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            cg.SetNotAfter(DateTime.UtcNow.AddYears(1));
            cg.SetPublicKey(coppia.Public);
            // Key usage is limited to non-repudiation, and the extension is marked critical.
            cg.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.NonRepudiation));
            // The certificate is signed with its own private key, using SHA-256 with RSA.
            Org.BouncyCastle.X509.X509Certificate cert = cg.Generate(new Asn1SignatureFactory("SHA256WITHRSA", coppia.Private));
            var pfx = new Pkcs12StoreBuilder().Build();
            // The key and certificate are stored under the alias "firma" and saved to memory
            // protected by the password "prova".
            pfx.SetKeyEntry("firma", new AsymmetricKeyEntry(coppia.Private), new[] { new X509CertificateEntry(cert) });
            var ms = new MemoryStream();
            pfx.Save(ms, "prova".ToCharArray(), new SecureRandom());
            // Loading the PFX bytes with that same password gives a certificate that carries its
            // private key. Exportable marks that key as exportable.
            return new X509Certificate2(ms.ToArray(), "prova", X509KeyStorageFlags.Exportable);
        }

        /// <summary>Verifies a .p7m with BouncyCastle: returns the content; every signature must check against its certificate.</summary>
        internal static byte[] VerificaP7m(byte[] p7m, int firmatariAttesi = 1)
        {
            // Parses the CMS SignedData. The certificates embedded in the envelope are gathered
            // into a collection store, which is used below to find each signer's certificate.
            var firmato = new CmsSignedData(p7m);
            IX509Store certificati = firmato.GetCertificates("Collection");
            var firmatari = firmato.GetSignerInfos().GetSigners();
            // The number of SignerInfos must equal firmatariAttesi, which is 1 unless given. Each
            // parallel signature adds one.
            Assert.Equal(firmatariAttesi, firmatari.Count);
            foreach (SignerInformation firmatario in firmatari)
            {
                // The embedded certificates are selected by the signer's SignerID, and every match
                // must verify that signature.
                foreach (Org.BouncyCastle.X509.X509Certificate c in certificati.GetMatches(firmatario.SignerID))
                    Assert.True(firmatario.Verify(c));
                // Each signer must also carry the signing-certificate-v2 signed attribute, which
                // CAdES signatures include.
                Assert.NotNull(firmatario.SignedAttributes[Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers.IdAASigningCertificateV2]);
            }
            // The encapsulated content is copied out so callers can compare it byte for byte with
            // the file that was signed.
            var contenuto = new MemoryStream();
            firmato.SignedContent.Write(contenuto);
            return contenuto.ToArray();
        }

        [Fact]
        public void FileFirmatoConCertificato_DaP7mCheBouncyCastleVerifica_UnaFirmaPerCertificato()
        {
            using (var amb = new AmbienteAgenda())
            {
                // The program's own signing system (certificate from the store, no device).
                SettingsDB.SetParamConfig(VarUtilities.ParametriDB.FirmaDigitale_SistemaDiFirma, ((short)VariabiliGlobali.OpzioniFirmaDigitale.SistemaDiFirma.Vecchio_Crypto).ToString());
                // The parameter written just above is loaded into the signing settings here, and
                // firmaFile is called only after this refresh.
                FirmaDigitale.AggiornaSettingsFirmaDigitaleFromDb();
                var atto = new FileInfo(amb.File("atto.pdf", "Atto di citazione"));
                X509Certificate2 mario = CertificatoDiProva(), luigi = CertificatoDiProva("VRDLGU70B02F205X");

                // Signing with an in-memory certificate under this system must produce a standard
                // CAdES signature.
                FirmaDigitale.RisultatoProceduraFirma firma = FirmaDigitale.firmaFile(atto, mario, FirmaDigitale.SezioneAgenda.Altro);
                Assert.Equal(FirmaDigitale.TipoFirmaEffettuata.FirmaCADESstandard, firma.FirmaApposta);
                // The envelope written to disk is named after the signed file with .p7m added.
                FileInfo p7m = firma.ScriviSuDisco(amb.Cartella);
                Assert.Equal("atto.pdf.p7m", p7m.Name);
                Assert.Equal(File.ReadAllBytes(atto.FullName), VerificaP7m(File.ReadAllBytes(p7m.FullName)));

                // The same signer again: nothing added; another signer: side by side on the original content.
                Assert.Equal(FirmaDigitale.TipoFirmaEffettuata.Nessuna_GiàFirmato, FirmaDigitale.firmaFile(p7m, mario, FirmaDigitale.SezioneAgenda.Altro).FirmaApposta);
                // Countersigning an existing .p7m keeps its name rather than adding a second .p7m.
                // The envelope then holds two signatures over the original PDF bytes, not an
                // envelope nested inside another.
                FirmaDigitale.RisultatoProceduraFirma seconda = FirmaDigitale.firmaFile(p7m, luigi, FirmaDigitale.SezioneAgenda.Altro);
                Assert.Equal("atto.pdf.p7m", seconda.NomeFileFirmato);
                Assert.Equal(File.ReadAllBytes(atto.FullName), VerificaP7m(seconda.BytesFileFirmato, 2));

                // An envelope that does not carry its signer's certificate keeps that signature when countersigned.
                IX509Store vuoto = X509StoreFactory.Create("Certificate/Collection", new X509CollectionStoreParameters(new ArrayList()));
                // The file on disk still holds only the first signature, because the second result
                // was never written. Here it is re-encoded with an empty certificate store and no
                // CRLs, which drops the embedded certificates.
                File.WriteAllBytes(p7m.FullName, CmsSignedData.ReplaceCertificatesAndCrls(new CmsSignedData(File.ReadAllBytes(p7m.FullName)), vuoto, vuoto, null).GetEncoded());
                // Signing this stripped envelope with the second certificate still gives two
                // signers over the original content.
                Assert.Equal(File.ReadAllBytes(atto.FullName), VerificaP7m(FirmaDigitale.firmaFile(p7m, luigi, FirmaDigitale.SezioneAgenda.Altro).BytesFileFirmato, 2));
            }
        }

        [Fact]
        public void FirmaConDispositivo_SenzaDispositivo_FinisceInErroreSenzaFile()
        {
            using (var amb = new AmbienteAgenda())
            {
                // The device-based system is selected, but the certificate exists only in memory.
                SettingsDB.SetParamConfig(VarUtilities.ParametriDB.FirmaDigitale_SistemaDiFirma, ((short)VariabiliGlobali.OpzioniFirmaDigitale.SistemaDiFirma.Nuovo_Pkcs11).ToString());
                FirmaDigitale.AggiornaSettingsFirmaDigitaleFromDb();
                X509Certificate2 cert = CertificatoDiProva();
                // A PIN is stored for the certificate's serial number before signing.
                PinCertificati.MemorizzaPin(cert.SerialNumber, "12345678");

                FirmaDigitale.RisultatoProceduraFirma firma = FirmaDigitale.firmaFile(new FileInfo(amb.File("atto.pdf", "x")), cert, FirmaDigitale.SezioneAgenda.Altro);
                // The procedure reports the failure through its result instead of throwing: no
                // signature, the exception kept in EccezioneAvvenuta, and no signed bytes.
                Assert.Equal(FirmaDigitale.TipoFirmaEffettuata.Nessuna_PerErrori, firma.FirmaApposta);
                Assert.IsType<Eccezioni.ErroreFirmaFileException>(firma.EccezioneAvvenuta);
                Assert.Null(firma.BytesFileFirmato);
            }
        }

        [Fact]
        public void FatturaElettronica_XmlFirmatoEInviatoAlloSdi_ERegistrato()
        {
            using (var amb = new AmbienteAgenda())
            {
                SettingsDB.SetParamConfig(VarUtilities.ParametriDB.FirmaDigitale_SistemaDiFirma, ((short)VariabiliGlobali.OpzioniFirmaDigitale.SistemaDiFirma.Vecchio_Crypto).ToString());
                FirmaDigitale.AggiornaSettingsFirmaDigitaleFromDb();
                // Five random hex characters follow the fixed prefix, so each run uses a new
                // invoice file name.
                var xml = new FileInfo(amb.File("IT01234567890_" + Guid.NewGuid().ToString("N").Substring(0, 5) + ".xml", "<FatturaElettronica versione=\"FPR12\"/>"));

                // As UtilitaFatturazioneElettronica.FirmaXml once the certificate is chosen: CAdES whatever the settings.
                FileInfo p7m = FirmaDigitale.firmaFile(xml, CertificatoDiProva(), FirmaDigitale.SezioneAgenda.Altro, FirmaDigitale.TipoFirma.CADES).ScriviSuDisco(xml.DirectoryName);
                // Sends the XML and its .p7m with the account from AmbienteAgenda, naming the
                // saved copy "Fattura" under Email/Fatture.
                Assert.True(UtilitaFatturazioneElettronica.InviaFattura("agenda@localhost", xml.FullName, p7m.FullName, AmbienteAgenda.Account(), "Fattura", Path.Combine("Email", "Fatture")));

                // The received message is found by its subject, which is built from the .p7m name.
                Limilabs.Mail.IMail ricevuta = AmbienteAgenda.MailRicevuta("Invio Fattura Elettronica: " + p7m.Name);
                Assert.Equal(p7m.Name, ricevuta.Attachments.Single().FileName);
                // The only attachment is the signed envelope, and its content is the XML exactly
                // as written.
                Assert.Equal(File.ReadAllBytes(xml.FullName), VerificaP7m(ricevuta.Attachments.Single().GetMemoryStream().ToArray()));
                // The sent message is also saved as an .eml under the test folder, and exactly one
                // row for the recipient is logged in EmailInviate.
                Assert.True(File.Exists(Path.Combine(amb.Cartella, "Email", "Fatture", "Fattura.eml")));
                Assert.Single(DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT * FROM EmailInviate WHERE Destinatario = 'agenda@localhost'").Rows);
            }
        }
    }
}
