using System;
using System.Collections;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using It.Branevan.Agenda.CustomizedCrypto;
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
using Xunit;

namespace Agenda.Tests
{
    public class SigningTests
    {
        /// <summary>A signing certificate with its key, as a store would give it (made here, PFX in memory).</summary>
        internal static X509Certificate2 CertificatoDiProva(string codiceFiscale = "RSSMRA80A01H501U")
        {
            var gen = new RsaKeyPairGenerator();
            gen.Init(new KeyGenerationParameters(new SecureRandom(), 2048));
            AsymmetricCipherKeyPair coppia = gen.GenerateKeyPair();
            var nome = new X509Name("CN=Mario Rossi, SERIALNUMBER=IT:" + codiceFiscale + ", C=IT");
            var cg = new X509V3CertificateGenerator();
            cg.SetSerialNumber(BigInteger.ValueOf(DateTime.Now.Ticks));
            cg.SetIssuerDN(nome);
            cg.SetSubjectDN(nome);
            cg.SetNotBefore(DateTime.UtcNow.AddDays(-1));
            cg.SetNotAfter(DateTime.UtcNow.AddYears(1));
            cg.SetPublicKey(coppia.Public);
            cg.AddExtension(X509Extensions.KeyUsage, true, new KeyUsage(KeyUsage.NonRepudiation));
            Org.BouncyCastle.X509.X509Certificate cert = cg.Generate(new Asn1SignatureFactory("SHA256WITHRSA", coppia.Private));
            var pfx = new Pkcs12StoreBuilder().Build();
            pfx.SetKeyEntry("firma", new AsymmetricKeyEntry(coppia.Private), new[] { new X509CertificateEntry(cert) });
            var ms = new MemoryStream();
            pfx.Save(ms, "prova".ToCharArray(), new SecureRandom());
            return new X509Certificate2(ms.ToArray(), "prova", X509KeyStorageFlags.Exportable);
        }

        /// <summary>Verifies a .p7m with BouncyCastle: returns the content; every signature must check against its certificate.</summary>
        internal static byte[] VerificaP7m(byte[] p7m, int firmatariAttesi = 1)
        {
            var firmato = new CmsSignedData(p7m);
            IX509Store certificati = firmato.GetCertificates("Collection");
            var firmatari = firmato.GetSignerInfos().GetSigners();
            Assert.Equal(firmatariAttesi, firmatari.Count);
            foreach (SignerInformation firmatario in firmatari)
            {
                foreach (Org.BouncyCastle.X509.X509Certificate c in certificati.GetMatches(firmatario.SignerID))
                    Assert.True(firmatario.Verify(c));
                Assert.NotNull(firmatario.SignedAttributes[Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers.IdAASigningCertificateV2]);
            }
            var contenuto = new MemoryStream();
            firmato.SignedContent.Write(contenuto);
            return contenuto.ToArray();
        }

        [Fact]
        public void FileFirmatoConCertificato_DaP7mCheBouncyCastleVerifica()
        {
            X509Certificate2 cert = CertificatoDiProva();
            byte[] documento = System.Text.Encoding.UTF8.GetBytes("Atto di citazione - prova di firma");

            // As CadesSignature.firmaCADES_p7m_Crypto: the key stays in the certificate's provider.
            var gen = new CmsSignedDataGenWithRsaCsp();
            var bcCert = DotNetUtilities.FromX509Certificate(cert);
            var essCert = new Org.BouncyCastle.Asn1.Ess.EssCertIDv2(new AlgorithmIdentifier(new Org.BouncyCastle.Asn1.DerObjectIdentifier("2.16.840.1.101.3.4.2.1")), SHA256.Create().ComputeHash(cert.RawData));
            var vec = new Org.BouncyCastle.Asn1.Asn1EncodableVector();
            vec.Add(new Org.BouncyCastle.Asn1.Cms.Attribute(Org.BouncyCastle.Asn1.Pkcs.PkcsObjectIdentifiers.IdAASigningCertificateV2,
                new Org.BouncyCastle.Asn1.DerSet(new Org.BouncyCastle.Asn1.Ess.SigningCertificateV2(new[] { essCert }))));
            gen.MyAddSigner((RSACryptoServiceProvider)cert.PrivateKey, bcCert, "1.2.840.113549.1.1.1", CmsSignedGenerator.DigestSha256, new Org.BouncyCastle.Asn1.Cms.AttributeTable(vec), null);
            gen.AddCertificates(X509StoreFactory.Create("CERTIFICATE/COLLECTION", new X509CollectionStoreParameters(new ArrayList { bcCert })));
            byte[] p7m = gen.Generate(new CmsProcessableByteArray(documento), true).GetEncoded();

            Assert.Equal(documento, VerificaP7m(p7m));
        }
    }
}
