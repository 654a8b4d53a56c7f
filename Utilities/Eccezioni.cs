using System;
using System.Runtime.InteropServices;
using System.Security.Cryptography;

namespace Utilities
{
    /// <summary>Le eccezioni proprie dell'Agenda e il riconoscimento delle operazioni annullate dall'utente.</summary>
    public static class Eccezioni
    {
        /// <summary>Errore nella firma di un file: porta il nome del file e l'eccezione originale.</summary>
        public class ErroreFirmaFileException : Exception
        {
            public string FileName { get; private set; }
            public Exception EccezioneOriginale { get; private set; }

            public ErroreFirmaFileException(string FileName, Exception EccezioneOriginale)
                : base("Errore durante la firma del file " + FileName + ": " + (EccezioneOriginale != null ? EccezioneOriginale.Message : ""), EccezioneOriginale)
            {
                this.FileName = FileName;
                this.EccezioneOriginale = EccezioneOriginale;
            }
        }

        private const int HRESULT_ERROR_CANCELLED = unchecked((int)0x800704C7);   // operazione annullata dall'utente
        private const int SCARD_W_CANCELLED_BY_USER = unchecked((int)0x8010006E); // PIN della smart card annullato

        /// <summary>
        /// True se l'eccezione (o una di quelle interne) viene dall'utente che ha annullato: scelta del certificato,
        /// richiesta del PIN, operazione interrotta.
        /// </summary>
        public static bool IsAnnullamentoByUser(this Exception e)
        {
            for (Exception Corrente = e; Corrente != null; Corrente = Corrente.InnerException)
            {
                if (Corrente is OperationCanceledException) return true;
                if ((Corrente is CryptographicException || Corrente is ExternalException || Corrente is COMException)
                    && (Corrente.HResult == HRESULT_ERROR_CANCELLED || Corrente.HResult == SCARD_W_CANCELLED_BY_USER))
                    return true;
            }
            return false;
        }
    }
}
