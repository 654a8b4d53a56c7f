/*
 * Produces signed p7m envelopes for a file along two paths. One hands the whole job to an external
 * PKCS#11 signer and picks the certificate by serial number. The other builds the envelope with
 * BouncyCastle CMS classes around a CSP RSA key and adds a signing-certificate-v2 attribute and a
 * signing-time attribute. When the input already parses as a CMS signed envelope, the second path
 * signs the enclosed content again and carries over the earlier signers, certificates and
 * attribute certificates. If the signer's certificate serial is already there, it returns without
 * signing. Results are wrapped in RisultatoProceduraFirma.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using static Utilities.FirmaDigitale;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Ess;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Store;
using It.Branevan.Agenda.CustomizedCrypto;
using Signature;
using static Utilities.VariabiliGlobali;

namespace Utilities
{
    public class CadesSignature
    {
        public static RisultatoProceduraFirma firmaCADES_p7m_Pkcs11(FileInfo fileInput, X509Certificate2 certFirmatario, Signature.Commons.ExternalSignatureData Bit4IdDllExternalSignature)
        {
            byte[] risultato;
            try
            { risultato = Signature.Cades_Pkcs11.firmaCADES_p7m_Pkcs11(fileInput, Bit4IdDllExternalSignature, certFirmatario.SerialNumber); }
            catch (Exception ex)
            {
                // Failures are logged and then rethrown as a plain Exception whose message carries
                // the original text.
                GestioneErrori.WriteLogError(VarUtilities.LogType.FirmaFile, ex, false);
                throw new Exception("Errore durante la firma di un file: " + ex.Message);
            }

            return new RisultatoProceduraFirma(risultato, TipoFirmaEffettuata.FirmaCADESstandard);
        }

        public static RisultatoProceduraFirma firmaCADES_p7m_Crypto(FileInfo fileInput, X509Certificate2 certFirmatario)
        {
            CmsSignedDataGenWithRsaCsp novello = new CmsSignedDataGenWithRsaCsp();
            // The cast requires a CSP-backed RSA key; any other key type throws
            // InvalidCastException here.
            RSACryptoServiceProvider key = (RSACryptoServiceProvider)certFirmatario.PrivateKey;

            SHA256Managed sha256 = new SHA256Managed();
            // The hash covers the certificate's full DER encoding, which ties the signature to
            // exactly this certificate through the ESS attribute.
            byte[] hashValue = sha256.ComputeHash(certFirmatario.RawData);
            EssCertIDv2 essCert = new EssCertIDv2(new AlgorithmIdentifier(new DerObjectIdentifier("2.16.840.1.101.3.4.2.1")), hashValue);
            SigningCertificateV2 sicert = new SigningCertificateV2(new EssCertIDv2[] { essCert });
            Org.BouncyCastle.Asn1.Cms.Attribute attr_CertigicateV2 = new Org.BouncyCastle.Asn1.Cms.Attribute(PkcsObjectIdentifiers.IdAASigningCertificateV2, new DerSet(sicert));
            Asn1EncodableVector vec = new Asn1EncodableVector();
            vec.Add(attr_CertigicateV2);
            // The signing time comes from the local clock, converted to UTC.
            vec.Add(new Org.BouncyCastle.Asn1.Cms.Attribute(CmsAttributes.SigningTime, new DerSet(new DerUtcTime(DateTime.Now.ToUniversalTime()))));
            Org.BouncyCastle.Asn1.Cms.AttributeTable at = new Org.BouncyCastle.Asn1.Cms.AttributeTable(vec);

            Org.BouncyCastle.X509.X509Certificate cert = DotNetUtilities.FromX509Certificate(certFirmatario);
            // Attaches the attribute table built above and a SHA-256 digest to this signer.
            novello.MyAddSigner(key, cert, "1.2.840.113549.1.1.1", CmsSignedDataGenerator.DigestSha256, at, null);

            ArrayList certsList = new ArrayList();
            // The signer's own certificate is embedded in the output envelope.
            certsList.Add(cert);
            X509CollectionStoreParameters x509StoreParam = new X509CollectionStoreParameters(certsList);
            IX509Store store = X509StoreFactory.Create("CERTIFICATE/COLLECTION", x509StoreParam);
            novello.AddCertificates(store);

            // The whole file is read into memory, only to test whether it is already an envelope.
            byte[] ToSign = System.IO.File.ReadAllBytes(fileInput.FullName);
            CmsSignedData sdToSign = null;
            try
            {
                // A parse failure is taken to mean a plain document, which then gets a first
                // signature.
                sdToSign = new CmsSignedData(ToSign);
            }
            catch
            {
                // quando l'input è il documento originale, non una busta
                // devo procedere con una firma vergine
            }

            CmsProcessable Documento = null;
            if (sdToSign != null)
            {
                /* Nel caso di il documento sia una busta P7M, devo estrare il documento originale,
                 * aggiungere le firme precedentemente apposte (se ve ne sono) e firmarlo.
                 */
                SignerInformationStore oldSignerInfo = sdToSign.GetSignerInfos();
                IX509Store oldcerts = sdToSign.GetCertificates("Collection/BC");
                IX509Store oldcertAttrs = sdToSign.GetAttributeCertificates("Collection/BC");

                foreach (SignerInformation signer in oldSignerInfo.GetSigners())
                {
                    // The envelope may not carry the signer's certificate. With no match,
                    // the duplicate check is skipped for that signer and its signature is
                    // still carried over into the new envelope.
                    ICollection certsCollection = sdToSign.GetCertificates("Collection/BC").GetMatches(signer.SignerID);
                    IEnumerator sigAndCertEnum = certsCollection.GetEnumerator();
                    // A signer whose certificate is not in the envelope skips the duplicate check
                    // but is still carried over below.
                    if (!sigAndCertEnum.MoveNext()) continue;
                    Org.BouncyCastle.X509.X509Certificate oldCert = (Org.BouncyCastle.X509.X509Certificate)sigAndCertEnum.Current;

                    // The match uses the serial number alone; on a match nothing is written, and
                    // the result carries Nessuna_GiàFirmato with no data.
                    if (oldCert.SerialNumber.Equals(cert.SerialNumber))
                    {
                        // firma già apposta
                        return new RisultatoProceduraFirma(TipoFirmaEffettuata.Nessuna_GiàFirmato, null);
                    }
                }

                // Copying the earlier certificates, attribute certificates and signer infos keeps
                // the prior signatures valid beside the new one.
                novello.AddCertificates(oldcerts);
                novello.AddAttributeCertificates(oldcertAttrs);
                novello.AddSigners(oldSignerInfo);

                // The new signature covers the original enclosed document, not the outer envelope.
                Documento = sdToSign.SignedContent;
            }
            else
            {
                // A plain document is streamed from disk as the content to sign.
                Documento = new CmsProcessableFile(fileInput);
            }

            byte[] risultato = ChiediPinEFirma_Crypto(Documento, novello);
            return new RisultatoProceduraFirma(risultato, TipoFirmaEffettuata.FirmaCADESstandard);
        }

        private static byte[] ChiediPinEFirma_Crypto(CmsProcessable FileDaFirmare, CmsSignedDataGenWithRsaCsp SignGen) {
            // la gestione dei pin come avviene per il p7m è trasparente
            try {
                // The true argument encapsulates the content, so the output is an attached
                // envelope that holds the document.
                CmsSignedData SignedData = SignGen.Generate(FileDaFirmare, true);
                return SignedData.GetEncoded();
            }
            catch (Exception ex)
            {
                // Relies on the system's Italian error text, which is mapped to a "certificate not
                // found, check the signing device" message.
                if (ex.Message.ContainsIgnoreCase("Algoritmo specificato non valido")) {
                    throw new Exception("Certificato di firma non trovato. Controllare che il dispositivo di firma sia inserito");
                }
                else if (ex is ArgumentNullException && ex.Message.ContainsIgnoreCase("random")) {
                    throw new Exception("Certificato utilizzato non valido. Controllare che la smart card corretta sia inserita");
                }
                else {
                    // Any other error passes to the caller unchanged in type and message.
                    throw ex;
                }
            }
        }
    }
}
