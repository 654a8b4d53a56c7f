/*
 * Converts the TipoFileAllegato and TipologiaAllegato enums into display labels, short codes,
 * index names and counts of notified subjects, all as extension methods. The methods share no
 * state and do not call each other. Each switch covers only some enum members, and an unmatched
 * value is handled in one of two ways depending on the method: it throws an Exception, or it
 * returns an empty string, with a message box shown only in debug.
 */
using System;

namespace PCTLib {
    public static class Extensions {

        /// <summary>
        /// Returns the user-facing label for the six listed members. Any other value, such as an
        /// integer cast to the enum, throws a plain Exception instead of falling back to a default
        /// label.
        /// </summary>
        public static string ToText(this TipoFileAllegato ta) {
            switch (ta) {
                case TipoFileAllegato.NonSpecificato:
                    return "[Non specificato]";
                case TipoFileAllegato.CopiaInformatica:
                    return "Copia informatica";
                case TipoFileAllegato.DuplicatoInformatico:
                    return "Duplicato informatico";
                case TipoFileAllegato.Immagine:
                    return "Copia inf. per immagine";
                case TipoFileAllegato.OriginaleInformatico:
                    return "Originale informatico";
                case TipoFileAllegato.Altro:
                    return "Altro";
                default:
                    throw new Exception("TipoFileAllegato.ToText: tipo non riconosciuto");
            }
        }

        /// <summary>
        /// Only five members have a code. Every other TipologiaAllegato, for example Pignoramento,
        /// yields an empty string rather than an error, so callers must check for "" before using
        /// the result.
        /// </summary>
        public static string toOldTipoGiustizia(this TipologiaAllegato ta) {

            switch(ta) {
                case TipologiaAllegato.Semplice:
                    return "SM";
                case TipologiaAllegato.NotaIscrizioneRuolo:
                    return "IR";
                case TipologiaAllegato.ProcuraLiti:
                    return "PL";
                case TipologiaAllegato.RicevutaPagamento:
                    return "RT";
                case TipologiaAllegato.DatiAtto:
                    return "DA";
                default:
                    // The warning appears only when Utilities.Utilita.sonoInDebug() returns true.
                    // Otherwise the unmatched value passes silently and the method still returns
                    // "".
                    if (Utilities.Utilita.sonoInDebug()) {
                        System.Windows.Forms.MessageBox.Show("toTipoGiustizia: Valore non ammesso, oppure non esiste una codifica per questo valore.");
                    }
                    return "";
            }
        }

        /// <summary>
        /// Maps twenty members to labels. Unlisted members throw, and the message includes the enum
        /// name, which differs from toOldTipoGiustizia, where a miss returns "".
        /// </summary>
        public static string GetNomeTipo(this TipologiaAllegato ta) {
            switch (ta) {
                case TipologiaAllegato.Semplice:
                    return "Allegato semplice";
                case TipologiaAllegato.ProcessoVerbale:
                    return "Processo verbale";
                case TipologiaAllegato.AttoCitazione:
                    return "Atto citazione";
                case TipologiaAllegato.Pignoramento:
                    return "Pignoramento";
                case TipologiaAllegato.TitoloEsecutivo:
                    return "Titolo esecutivo";
                case TipologiaAllegato.Precetto:
                    return "Precetto";
                case TipologiaAllegato.TrascrizionePignoramento:
                    return "Trascrizione pignoramento";
                case TipologiaAllegato.NotificaAccettazione:
                    return "Notificazione - RdA";
                case TipologiaAllegato.NotificaConsegna:
                    return "Notificazione - RdAC";
                case TipologiaAllegato.NotaIscrizioneRuolo:
                    return "NIR";
                case TipologiaAllegato.ProcuraLiti:
                    return "Procura alle liti";
                case TipologiaAllegato.CertificatoMedicoRichiedente:
                    return "Certificato medico Richiedente";
                case TipologiaAllegato.CertificatoMedicoConvalidante:
                    return "Certificato medico Convalidante";
                case TipologiaAllegato.OrdinanzaInizioTSO:
                    return "Ordinanza Inizio TSO";
                case TipologiaAllegato.AccettazionePaziente:
                    return "Accettazione paziente";
                case TipologiaAllegato.RichiestaProrogaAUSL:
                    return "Richiesta proroga AUSL";
                case TipologiaAllegato.RichiestaRevocaAUSL:
                    return "Richiesta revoca AUSL";
                case TipologiaAllegato.ComunicazioneAUSL:
                    return "Comunicazione AUSL";
                case TipologiaAllegato.AttoVeicolato:
                    return "Atto veicolato";
                case TipologiaAllegato.DelegaSportelloProssimita:
                    return "Delega Sportello Prossimità";
                default:
                    throw new Exception("GetNomeTipo non ha trovato il nome del tipo di allegato della tipologia '" + ta.ToString() + "'");
            }
        }

        /// <summary>
        /// Lower bound on notified subjects: 1 for the two notification types, 0 for every other
        /// type.
        /// </summary>
        public static int GetNumeroMinimoSoggettiNotificati(this TipologiaAllegato ta) {
            if (ta == TipologiaAllegato.NotificaAccettazione || ta == TipologiaAllegato.NotificaConsegna)
                return 1;
            return 0;
        }

        /// <summary>
        /// Upper bound that pairs with the minimum above. NotificaAccettazione returns -1, which
        /// callers must treat as a special value and not as a count. NotificaConsegna returns 1, so
        /// with its minimum of 1 it takes exactly one subject. Every other type gets 0 for both
        /// bounds.
        /// </summary>
        public static int GetNumeroMassimoSoggettiNotificati(this TipologiaAllegato ta) {
            if (ta == TipologiaAllegato.NotificaAccettazione)
                return -1;
            if (ta == TipologiaAllegato.NotificaConsegna)
                return 1;
            return 0;
        }

        /// <summary>
        /// The name comes from Utilities.Utilita.GetDescription for the value. An empty or
        /// whitespace result is returned unchanged rather than replaced. The developer message box
        /// appears only when sonoInDebug() is true, so release callers get the blank string with no
        /// warning.
        /// </summary>
        public static string GetNomeIndiceBusta(this TipologiaAllegato Tipo) {
            string result = Utilities.Utilita.GetDescription<TipologiaAllegato>(Tipo);
            if (string.IsNullOrWhiteSpace(result) && Utilities.Utilita.sonoInDebug()) System.Windows.Forms.MessageBox.Show("Messaggio per programmatori - GetNomeIndiceBusta ha trovato un tipo non gestito: " + Tipo.ToString());
            return result;
        }
    }

}
