/*
 * Enumerations shared across PCTLib: the kind of file behind an attachment, the role an attachment
 * plays (each with a Description text), and the status codes of a PCT submission. Each member has
 * a fixed number, so values can be cast to and from numbers.
 */
using System.ComponentModel;

namespace PCTLib
{
    public enum TipoFileAllegato : short
    {
        /// <summary>
        /// There are no explicit values, so members number 0 to 5 in declaration order; inserting
        /// or reordering a member renumbers every member after it.
        /// </summary>
        NonSpecificato,
        Immagine,
        CopiaInformatica,
        Altro,
        DuplicatoInformatico,
        OriginaleInformatico
    }

    public enum TipologiaAllegato : short
    {
        /// <summary>
        /// DatiAtto and IndiceBustaXml are the only members with an empty Description; every other
        /// Description matches its member name or a close variant.
        /// </summary>
        [Description("")]
        DatiAtto = 1,

        [Description("AttoPrincipale")]
        AttoPrincipale = 2,

        [Description("ProcuraLiti")]
        ProcuraLiti = 3,

        [Description("RicevutaPagamento")]
        RicevutaPagamento = 4,

        [Description("NotaIscrizioneRuolo")]
        NotaIscrizioneRuolo = 5,

        /// <summary>
        /// Here the Description differs from the member name: Semplice is described as
        /// AllegatoSemplice.
        /// </summary>
        [Description("AllegatoSemplice")]
        Semplice = 6,

        [Description("")]
        IndiceBustaXml = 7,

        [Description("NotificaConsegna")]
        NotificaConsegna = 8,

        [Description("NotificaAccettazione")]
        NotificaAccettazione = 9,

        [Description("ProcessoVerbale")]
        ProcessoVerbale = 10,

        [Description("AttoCitazione")]
        AttoCitazione = 11,
        [Description("Pignoramento")]
        Pignoramento = 12,
        [Description("TitoloEsecutivo")]
        TitoloEsecutivo = 13,
        [Description("Precetto")]
        Precetto = 14,
        [Description("TrascrizionePignoramento")]
        TrascrizionePignoramento = 15,
        /// <summary>
        /// The member name ends with an accented letter, while its Description is spelled without
        /// the accent, so name and Description do not match for this value.
        /// </summary>
        [Description("AttestazioneConformita")]
        AttestazioneConformità = 16,


        [Description("OrdinanzaInizioTSO")]
        OrdinanzaInizioTSO = 17,
        [Description("CertificatoMedicoRichiedente")]
        CertificatoMedicoRichiedente = 18,
        [Description("CertificatoMedicoConvalidante")]
        CertificatoMedicoConvalidante = 19,
        [Description("AccettazionePaziente")]
        AccettazionePaziente = 20,
        [Description("RichiestaProrogaAUSL")]
        RichiestaProrogaAUSL = 21,
        [Description("RichiestaRevocaAUSL")]
        RichiestaRevocaAUSL = 22,
        [Description("ComunicazioneAUSL")]
        ComunicazioneAUSL = 23,

        [Description("AttoVeicolato")]
        AttoVeicolato = 24,
        [Description("DelegaSportelloProssimita")]
        DelegaSportelloProssimita = 25
    }

    /// <summary>
    /// Comprende i codici di stato degli invii PCT
    /// </summary>
    public enum StatoPCT : int
    {
        /// <summary>
        /// "Creato" internamente dal software (l'effettivo stato sarebbe "In preparazione")
        /// </summary>
        Creato = 0,

        /// <summary>
        /// No member has the value 1, so casting the number 1 to StatoPCT gives an unnamed value.
        /// </summary>
        Imbustato = 2,

        Spedito = 3,

        /// <summary>
        /// Da utilizzare quando la consegna è partita ma non è completata.
        /// </summary>
        DaRecapitare = 4,

        Recapitato = 5,

        RespintoAut = 6,

        AccettatoAut = 7,

        RespintoMan = 8,

        AccettatoMan = 9
    }
}
