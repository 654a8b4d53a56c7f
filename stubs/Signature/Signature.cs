// Stands in for Signature.dll, the signing-device library (PKCS#11 through the bit4id driver):
// certificates on the device, CAdES and PAdES signatures made by the device. No device can be reached
// here, so every device operation ends as it does when no driver is installed.
using System;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using Signature.Commons;

namespace Signature.Commons
{
    /// <summary>The driver, PIN and certificate a device signature is made with.</summary>
    public class ExternalSignatureData
    {
        public string PathDll;
        public string Pin;
        public X509Certificate2 Certificato;

        public ExternalSignatureData(string PathDll, string Pin, X509Certificate2 Certificato)
        {
            this.PathDll = PathDll;
            this.Pin = Pin;
            this.Certificato = Certificato;
        }
    }

    public static class Commons
    {
        /// <summary>The certificates valid now (not yet expired and already in force).</summary>
        public static X509Certificate2Collection EscludiQuelliScaduti(X509Certificate2Collection Certificati)
        {
            X509Certificate2Collection validi = new X509Certificate2Collection();
            DateTime adesso = DateTime.Now;
            foreach (X509Certificate2 c in Certificati)
                if (c.NotBefore <= adesso && c.NotAfter >= adesso)
                    validi.Add(c);
            return validi;
        }

        /// <summary>Opens the PKCS#11 driver; none can be loaded here, so it fails as with no device.</summary>
        internal static Exception ApriDriver(string PathDll)
        {
            if (string.IsNullOrWhiteSpace(PathDll) || !File.Exists(PathDll))
                return new FileNotFoundException("Driver del dispositivo di firma non trovato" + (string.IsNullOrWhiteSpace(PathDll) ? "" : ": " + PathDll), PathDll);
            return new PlatformNotSupportedException("Driver PKCS#11 non caricabile su questo sistema: " + PathDll);
        }
    }
}

namespace Signature
{
    public static class CertificatiDispositivo
    {
        public enum RisultatoLetturaCertificati { Riuscito, PinCancellato, PinErrato, EccezioneGenerica }

        public class LetturaCertificati
        {
            public RisultatoLetturaCertificati Risultato;
            public X509Certificate2Collection CertificatiSulDispositivo = new X509Certificate2Collection();
            public Exception Eccezione;
        }

        /// <summary>Reads the certificates on the device; an empty PIN means the prompt was cancelled.</summary>
        public static LetturaCertificati GetCertificati(string PathDll, string Pin)
        {
            LetturaCertificati lettura = new LetturaCertificati();
            if (string.IsNullOrEmpty(Pin))
            {
                lettura.Risultato = RisultatoLetturaCertificati.PinCancellato;
                return lettura;
            }
            lettura.Risultato = RisultatoLetturaCertificati.EccezioneGenerica;
            lettura.Eccezione = Commons.Commons.ApriDriver(PathDll);
            return lettura;
        }
    }

    public static class Cades_Pkcs11
    {
        /// <summary>CAdES (.p7m) signature made by the device's key with the given serial number.</summary>
        public static byte[] firmaCADES_p7m_Pkcs11(FileInfo FileInput, ExternalSignatureData DatiFirma, string SerialeCertificato)
        {
            throw Commons.Commons.ApriDriver(DatiFirma.PathDll);
        }
    }
}

namespace Signature.Pades
{
    public static class PadesSignature
    {
        /// <summary>PAdES signature of a PDF, made by the device when DatiFirma is given.</summary>
        public static byte[] firmaPADES(FileInfo FileInput, X509Certificate2 Certificato, bool FirmaVisibile, string PathImmagineFirma, ExternalSignatureData DatiFirma)
        {
            throw Commons.Commons.ApriDriver(DatiFirma == null ? "" : DatiFirma.PathDll);
        }
    }
}
