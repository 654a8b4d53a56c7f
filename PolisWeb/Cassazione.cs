/*
 * Holds the fixed Cassazione office code, the register in use (civil or penal) and an import
 * status, and builds counter-appeal descriptions. Stato and Registro are plain stored values with
 * no checks. Callers set Stato after an import step and then call GetMessaggioErrore to turn it
 * into an Italian message.
 */
using System;

namespace PolisWeb
{
    /// <summary>
    /// Rappresenta delle proprietà inerenti alla Cassazione.
    /// </summary>
    public class Cassazione
    {
        /// <summary>
        /// Read-only and returns the same value on every read.
        /// </summary>
        public long CodiceUfficioCassazione { get { return 1806; } }

        public enum TipoUtenteAvvocato : long
        {
            /// <summary>
            /// Codice tipo utente in JPW per avvocato di studio.
            /// </summary>
            AvvocatoStudio = 3,

            /// <summary>
            /// Codice tipo utente in JPW per collaboratore di studio.
            /// </summary>
            Collaboratore = 15
        }

        /// <summary>
        /// Left unassigned, this reads as Corretto (0), so a new instance reports no error.
        /// </summary>
        private StatoCassazione _stato;

        public StatoCassazione Stato
        {
            set { this._stato = value; }
            get { return this._stato; }
        }

        public enum StatoCassazione
        {
            Corretto = 0,
            ErroreAggiornamentoDirittiPratica = 1,
            ErroreImportazioneParti = 2,
            ErroreImportazioneControricorsi = 3,
            ErroreImportazioneMemorie = 4,
            ErroreImportazioneProvvedimentiImpugnati = 5,
            ErroreImportazioneUdienze = 6,
            ErroreInserimentoForo = 7,
            ErroreCreaEventoDeposito = 8
        }

        public enum TipoRegistro
        {
            Civile = 0,
            Penale = 1
        }

        private TipoRegistro _registro;

        public TipoRegistro Registro
        {
            get { return this._registro; }
            set { this._registro = value; }
        }

        /// <summary>
        /// Both tipo and descrizione must be non-null, since ToUpper and Trim are called on them.
        /// Example: tipo "dep", blank descrizione, difensore "D", parte "P", tipoAtto "CI" gives
        /// "DEP CONTRORICORSO INCIDENTALE: da D per P".
        /// </summary>
        public string GetDescrizioneControricorso(string tipo, string descrizione, string difensore, string parte, string tipoAtto)
        {
            string descrizioneTipo = tipo.ToUpper() + " CONTRORICORSO: da ";
            if (descrizione.Trim().Length == 0)
            {
                if (tipoAtto == "CI")
                    descrizioneTipo = tipo.ToUpper() + " CONTRORICORSO INCIDENTALE: da ";
                descrizione = descrizioneTipo + difensore + " per " + parte;
            }
            else
            {
                // Skips the insertion when the defender already appears, so repeated calls add no
                // duplicate. Replace acts on every ": da " in the text, not just the first.
                if (!descrizione.Contains(difensore))
                {
                    descrizione = descrizione.Replace(": da ", ": da " + difensore + ", ");
                }
            }

            return descrizione;
        }

        /// <summary>
        /// Ritorna una stringa rappresentativa dell'errore
        /// </summary>
        /// <returns></returns>
        public string GetMessaggioErrore()
        {
            // Stays empty for Corretto or any value with no matching check. At most one check
            // matches, since Stato holds a single value.
            string desc = string.Empty;

            if (this.Stato == StatoCassazione.ErroreAggiornamentoDirittiPratica)
                desc = "Impossibile aggiornare i diritti pratica.";

            if (this.Stato == StatoCassazione.ErroreImportazioneParti)
                desc = "Impossibile importare le parti o i difensori.";

            if (this.Stato == StatoCassazione.ErroreImportazioneControricorsi)
                desc = "Impossibile importare i controricorsi.";

            if (this.Stato == StatoCassazione.ErroreImportazioneMemorie)
                desc = "Impossibile importare le memorie.";

            if (this.Stato == StatoCassazione.ErroreImportazioneProvvedimentiImpugnati)
                desc = "Impossibile importare i provvedimenti impugnati.";

            if (this.Stato == StatoCassazione.ErroreImportazioneUdienze)
                desc = "Impossibile importare le udienze.";

            if (this.Stato == StatoCassazione.ErroreInserimentoForo)
                desc = "Impossibile inserire il foro.";

            if (this.Stato == StatoCassazione.ErroreCreaEventoDeposito)
                desc = "Impossibile creare l'evento di deposito.";

            return desc;
        }
    }
}
