
/*
 * Bundles thirteen double fields that carry amounts named as increases and reductions, plus one
 * named as the increased or reduced amount. It has no logic beyond a constructor that starts every
 * field at zero.
 */
namespace Agenda
{
    public class ImportiAumentiRiduzioniApplicati
    {
        /// <summary>
        /// All fields are public and mutable, and nothing in this class keeps them consistent with
        /// one another.
        /// </summary>
        public double ImportoAumentatoOridotto;
        public double AumentoPiuParti;
        public double AumentoAzioneClasse;
        public double AumentoLibero;
        public double AumentoFondatezza;
        public double MaggiorazioneConciliazione;
        public double AumentoMotiviAggiunti;
        public double AumentoTecnicheInformatiche;
        public double RiduzioneQuestioniFatto;
        public double RiduzioneArt96;
        public double RiduzioneOstativa;
        public double RiduzionePraticante;
        public double RiduzioneLibera;

        /// <summary>
        /// Setting each field to zero gives the same result as the default for doubles. A new
        /// instance therefore always begins with every amount at zero.
        /// </summary>
        public ImportiAumentiRiduzioniApplicati()
        {
            this.ImportoAumentatoOridotto = 0;
            this.AumentoPiuParti = 0;
            this.AumentoAzioneClasse = 0;
            this.AumentoLibero = 0;
            this.AumentoFondatezza = 0;
            this.MaggiorazioneConciliazione = 0;
            this.AumentoMotiviAggiunti = 0;
            this.AumentoTecnicheInformatiche = 0;
            this.RiduzioneQuestioniFatto = 0;
            this.RiduzioneArt96 = 0;
            this.RiduzioneOstativa = 0;
            this.RiduzionePraticante = 0;
            this.RiduzioneLibera = 0;
        }
    }
}
