using System.IO;
using System.Security.Cryptography;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using AlgorithmIdentifier = Org.BouncyCastle.Asn1.X509.AlgorithmIdentifier;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto;
using Org.BouncyCastle.Security;

namespace It.Branevan.Agenda.CustomizedCrypto
{
    /// <summary>
    /// Generatore di buste CMS SignedData (CAdES, .p7m) la cui chiave privata resta nel provider del
    /// certificato (RSACryptoServiceProvider: store di Windows o smart card), senza esportarla.
    /// </summary>
    public class CmsSignedDataGenWithRsaCsp : CmsSignedDataGenerator
    {
        /// <summary>
        /// Aggiunge un firmatario: la firma degli attributi firmati è calcolata da <paramref name="key"/>.
        /// encOid è l'algoritmo di cifratura (rsaEncryption), digestOid quello di hash.
        /// </summary>
        public void MyAddSigner(RSACryptoServiceProvider key, Org.BouncyCastle.X509.X509Certificate cert, string encOid, string digestOid, AttributeTable signedAttrs, AttributeTable unsignedAttrs)
        {
            SignerInfoGeneratorBuilder builder = new SignerInfoGeneratorBuilder()
                .WithSignedAttributeGenerator(new DefaultSignedAttributeTableGenerator(signedAttrs ?? new AttributeTable(new Asn1EncodableVector())));
            if (unsignedAttrs != null)
                builder = builder.WithUnsignedAttributeGenerator(new SimpleAttributeTableGenerator(unsignedAttrs));
            AddSignerInfoGenerator(builder.Build(new RsaCspSignatureFactory(key, encOid, digestOid), cert));
        }

        /// <summary>Firma con la chiave del provider: hash digestOid, poi RSA PKCS#1 v1.5.</summary>
        private class RsaCspSignatureFactory : ISignatureFactory
        {
            private readonly RSACryptoServiceProvider key;
            private readonly string nomeHash;
            private readonly AlgorithmIdentifier algoritmo;

            public RsaCspSignatureFactory(RSACryptoServiceProvider key, string encOid, string digestOid)
            {
                this.key = key;
                // es. "SHA-256" -> "SHA256", il nome che il provider .NET accetta
                nomeHash = DigestUtilities.GetAlgorithmName(new DerObjectIdentifier(digestOid)).Replace("-", "");
                // l'identificativo di firma corrisponde alla coppia hash + cifratura (es. sha256WithRSAEncryption)
                DerObjectIdentifier oidFirma = SignerUtilities.GetObjectIdentifier(nomeHash + "WITH" + (encOid == "1.2.840.113549.1.1.1" ? "RSA" : encOid));
                algoritmo = new AlgorithmIdentifier(oidFirma, DerNull.Instance);
            }

            public object AlgorithmDetails { get { return algoritmo; } }

            public IStreamCalculator CreateCalculator() { return new Calcolatore(this); }

            private class Calcolatore : IStreamCalculator
            {
                private readonly RsaCspSignatureFactory factory;
                private readonly MemoryStream dati = new MemoryStream();

                public Calcolatore(RsaCspSignatureFactory factory) { this.factory = factory; }

                public Stream Stream { get { return dati; } }

                public object GetResult()
                {
                    return new Risultato(factory.key.SignData(dati.ToArray(), factory.nomeHash));
                }
            }

            private class Risultato : IBlockResult
            {
                private readonly byte[] firma;

                public Risultato(byte[] firma) { this.firma = firma; }

                public byte[] Collect() { return (byte[])firma.Clone(); }

                public int Collect(byte[] destination, int offset)
                {
                    firma.CopyTo(destination, offset);
                    return firma.Length;
                }
            }
        }
    }
}
