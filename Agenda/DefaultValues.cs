/*
 * Two value holders for default settings. The first stores per-area increase and reduction
 * factors, trainee-reduction flags and nullable tariff selectors; the second stores invoice
 * defaults. Being structs, they are copied on assignment, and a default instance has zeros, false
 * and nulls.
 */
namespace Agenda
{
    public struct DefaultValuesAumentiRiduzioni
    {
        public float SpeseGenerali;
        public float Civile_AumentoMaggiorazioneConciliazione;
        public float Civile_AumentoPiuParti;
        public float Penale_AumentoPiuParti;
        public float Civile_AumentoAzioneClasse;
        public float Civile_AumentoLibero;
        public float Penale_AumentoLibero;
        public float Stragiudiziale_AumentoLibero;
        public float Civile_AumentoFondatezza;
        public float Civile_AumentoGrandeValore;
        public float Civile_AumentoMotiviAggiunti;
        public float Civile_AumentoTecnicheInformatiche;
        public float Stragiudiziale_AumentoGrandeValore;
        public float Civile_RiduzioneQuestioniFatto;
        public float Penale_RiduzioneQuestioniFatto;
        public float Civile_RiduzioneArt96;
        public float Civile_RiduzioneOstativa;
        public bool Civile_RiduzionePraticante;
        public bool Penale_RiduzionePraticante;
        public bool Stragiudiziale_RiduzionePraticante;
        public float Civile_RiduzioneLibera;
        /// <summary>
        /// Nullable, so default(DefaultValuesAumentiRiduzioni) leaves these three selectors and the
        /// determined value null rather than zero.
        /// </summary>
        public int? Tariffario_Tipologia;
        public int? Tariffario_Settore;
        public int? Tariffario_CodFiltroTariffario;
        public decimal? Tariffario_ValoreDeterminato;
        public AumentiRiduzioni.ValoreIndeterminato Tariffario_ValoreIndeterminato;
    }

    public struct DefaultValuesFattura
    {
        public long IdSettingsFatturazione;
        public string Testo;
        public bool OpzioniUsaIndirizzoStudio;
        public bool OpzioniMostraAcconti;
        public bool OpzioniMostraTestata;
        /// <summary>
        /// Nullable, unlike the other numeric fields of this struct, so an invoice default can
        /// carry no recipient code at all.
        /// </summary>
        public long? CodDestinatario;
        public bool Archiviata;
        public long Stato;
    }
}
