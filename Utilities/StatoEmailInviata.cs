/*
 * Enumerates sent-email states as short values 0 to 3, each with a Description attribute text.
 */
using System.ComponentModel;

namespace Utilities
{
    public enum StatoEmailInviata : short
    {
        /// <summary>
        /// NonGestito takes value zero, so an unset field of this type reads as it.
        /// </summary>
        [Description("")]
        NonGestito = 0,
        [Description("Inviata")]
        Inviata = 1,
        [Description("Accettazione ricevuta")]
        AccettazioneRicevuta = 2,
        [Description("Consegnata")]
        ConsegnaRicevuta = 3
    }
}
