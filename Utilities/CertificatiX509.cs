/*
 * Collects X.509 certificates for the two kinds in TipologiaCertificato and can narrow them by
 * serial number or key usage. Every public path goes through GetCertificatiValidi, which first
 * refreshes the signature settings from the database. It then reads either from a PKCS#11 signing
 * device, for the signature kind with the Nuovo_Pkcs11 setting, or from the current user's
 * personal Windows store. The device path keeps asking for a PIN through PinCertificati until the
 * read succeeds, is cancelled or fails. The store path runs on a worker task with a 30-second
 * limit and offers Retry/Cancel on timeout, and the opened store is cached in
 * VariabiliGlobali.CertificateStore for later calls.
 */
using Signature;
using Signature.Commons;
using System;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;

namespace Utilities
{
    public class CertificatiX509
    {
        /// <summary>
        /// Returns only the certificates whose serial number matches SerialeCertificato, and skips
        /// the serial filter when the first read is already empty. Find is called with validOnly
        /// false, so no chain validation happens here.
        /// </summary>
        public static X509Certificate2Collection GetCertificatiWindows_PerAutenticazionePolisweb(string SerialeCertificato)
        {
            var CertificatiWindows = GetCertificatiValidi(TipologiaCertificato.Polisweb);
            if (CertificatiWindows.Count > 0)
                CertificatiWindows = CertificatiWindows.Find(X509FindType.FindBySerialNumber, SerialeCertificato, false);
            return CertificatiWindows;
        }

        /// <summary>
        /// With the filter on, signature certificates are narrowed to those declaring
        /// NonRepudiation key usage and the other kind to DigitalSignature. With the filter off, or
        /// with an empty first read, the unfiltered list is returned.
        /// </summary>
        public static X509Certificate2Collection GetCertificatiWindows(TipologiaCertificato TipoDiCertificato, bool IsFiltroCertificatiAttivo)
        {
            var CertificatiWindows = GetCertificatiValidi(TipoDiCertificato);
            if (CertificatiWindows.Count > 0 && IsFiltroCertificatiAttivo)
            {
                if (TipoDiCertificato == TipologiaCertificato.FirmaDigitale)
                    CertificatiWindows = CertificatiWindows.Find(X509FindType.FindByKeyUsage, X509KeyUsageFlags.NonRepudiation, false);
                else if (TipoDiCertificato == TipologiaCertificato.Polisweb)
                    CertificatiWindows = CertificatiWindows.Find(X509FindType.FindByKeyUsage, X509KeyUsageFlags.DigitalSignature, false);
            }

            return CertificatiWindows;
        }

        private static X509Certificate2Collection GetCertificatiValidi(TipologiaCertificato TipoDiCertificato)
        {
            var CertificatiValidi = new X509Certificate2Collection();
            // Runs before VariabiliGlobali.OpzioniFirma is read below, so the choice of branch
            // uses whatever settings this call loads.
            FirmaDigitale.AggiornaSettingsFirmaDigitaleFromDb();
            if (TipoDiCertificato == TipologiaCertificato.FirmaDigitale && VariabiliGlobali.OpzioniFirma.TipoFirma == VariabiliGlobali.OpzioniFirmaDigitale.SistemaDiFirma.Nuovo_Pkcs11)
                CertificatiValidi = GetCertificatiValidi_FromDispositivoFirma();
            else
            {
                var Riuscito = false;
                // Loops until a read completes or the user presses Cancel, and Cancel makes the
                // method return an empty collection. If the task itself throws, Wait rethrows the
                // error wrapped in an AggregateException and the loop is left.
                while (!Riuscito)
                {
                    var Source = new CancellationTokenSource();
                    var Ct = Source.Token;

                    var TaskGetCertRicevute = Task.Factory.StartNew(() => GetCertificatiValidi_FromWindowsStore(), Ct);

                    // The token is never cancelled here, so Wait returns false only after 30000
                    // ms; pressing Retry starts a fresh task on the next pass.
                    if (!TaskGetCertRicevute.Wait(30000, Ct))
                    {
                        var Scelta = MessageBox.Show("ATTENZIONE: Non è stato possibile ottenere la lista dei certificati installati. Seguire questi passaggi:" + "\n" + "\n" +
                            "1) Togliere e reinserire il dispositivo di firma/autenticazione" + "\n" +
                            "2) Attendere almeno 30 secondi" + "\n" +
                            "3) Premere il tasto 'Riprova'", "Errore lettura certificati", MessageBoxButtons.RetryCancel, MessageBoxIcon.Warning);
                        if (Scelta == DialogResult.Cancel)
                            Riuscito = true;
                    }
                    else
                    {
                        CertificatiValidi = TaskGetCertRicevute.Result;
                        Riuscito = true;
                    }
                }
            }

            return CertificatiValidi;
        }

        private static X509Certificate2Collection GetCertificatiValidi_FromDispositivoFirma()
        {
            var CertificatiValidi = new X509Certificate2Collection();
            var PathDllBit4id = Bit4Id.GetPathDllBit4idDaUtilizzare(VariabiliGlobali.OpzioniFirma.VersioneBit4idPreferita);

            // Tracks whether a PIN was just asked for. With no cached PIN, the first prompt gets
            // false and any prompt after PinErrato gets true; with a wrong cached PIN, the prompt
            // gets false.
            var primaVoltaCheSiLegge = false;
            if (string.IsNullOrWhiteSpace(PinCertificati.UltimoPinInserito))
            {
                PinCertificati.UltimoPinInserito = PinCertificati.ChiediPin(primaVoltaCheSiLegge);
                primaVoltaCheSiLegge = true;
            }
            var ripeti = true;
            while (ripeti)
            {
                var LetturaCertificati = Signature.CertificatiDispositivo.GetCertificati(PathDllBit4id, PinCertificati.UltimoPinInserito);
                switch (LetturaCertificati.Risultato)
                {
                    case CertificatiDispositivo.RisultatoLetturaCertificati.Riuscito:
                        CertificatiValidi = LetturaCertificati.CertificatiSulDispositivo;
                        ripeti = false;
                        break;
                    case CertificatiDispositivo.RisultatoLetturaCertificati.PinCancellato:
                        ripeti = false;
                        break;
                    // The wrong PIN is replaced by a newly entered one and the device is read
                    // again; PinCancellato instead ends with an empty collection.
                    case CertificatiDispositivo.RisultatoLetturaCertificati.PinErrato:
                        PinCertificati.UltimoPinInserito = PinCertificati.ChiediPin(primaVoltaCheSiLegge);
                        break;
                    case CertificatiDispositivo.RisultatoLetturaCertificati.EccezioneGenerica:
                        ripeti = false;
                        throw CreaEccezioneGenerica_Pkcs11(LetturaCertificati.Eccezione);
                }
            }

            return Commons.EscludiQuelliScaduti(CertificatiValidi);
        }

        /// <summary>
        /// Strips the C_OpenSession prefix, then turns the known PKCS#11 return codes in the device
        /// error into user-facing instructions. Matching ignores case, and any other text is kept
        /// as it is.
        /// </summary>
        private static Exception CreaEccezioneGenerica_Pkcs11(Exception Eccezione)
        {
            var Messaggio = Eccezione.Message;
            Messaggio = StringExtensions.ReplaceIgnoreCase(Messaggio, "Method C_OpenSession returned ", "");
            Messaggio = StringExtensions.ReplaceIgnoreCase(Messaggio, "CKR_TOKEN_NOT_PRESENT", "Errore lettura dispositivo di firma: provare a toglierlo e reinserirlo");
            Messaggio = StringExtensions.ReplaceIgnoreCase(Messaggio, "CKR_PIN_LOCKED", "Errore: il dispositivo di firma è bloccato. Per sbloccarlo lanciare bit4id e utilizzare la funzione 'Sblocca smart card'");
            return new Exception(Messaggio);
        }

        private static X509Certificate2Collection GetCertificatiValidi_FromWindowsStore()
        {
            var CertificatiValidi = new X509Certificate2Collection();
            // The store is opened on first use and cached. If reading its Certificates throws, it
            // is reopened once and read again, and a second failure propagates out of the worker
            // task.
            if (VariabiliGlobali.CertificateStore == null)
                ApriStoreCertificatiWindows();
            try
            {
                CertificatiValidi = VariabiliGlobali.CertificateStore.Certificates;
            }
            catch (Exception e)
            {
                if (Utilita.IsDebugMode())
                    GestioneErrori.WriteLogError(VarUtilities.LogType.Generico, e, false);
                ApriStoreCertificatiWindows();
                CertificatiValidi = VariabiliGlobali.CertificateStore.Certificates;
            }

            return Commons.EscludiQuelliScaduti(CertificatiValidi);
        }

        private static void ApriStoreCertificatiWindows()
        {
            VariabiliGlobali.CertificateStore = new X509Store(StoreName.My, StoreLocation.CurrentUser);
            VariabiliGlobali.CertificateStore.Open(OpenFlags.ReadOnly);
        }
        public enum TipologiaCertificato
        {
            Polisweb,
            FirmaDigitale
        }
    }
}
