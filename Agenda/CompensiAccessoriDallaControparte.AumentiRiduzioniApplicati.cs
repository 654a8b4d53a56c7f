/*
 * Holds the percentage increases and reductions applied to a fee item, as twelve nullable floats,
 * so that no value can be told apart from zero. An instance is built in one of three ways: read
 * from a database row, passed field by field, or taken from tariff settings. With the settings,
 * the tariff sector chooses which group of settings is copied, and the item description chooses a
 * few more. SonoPopolati then reports whether any of the values is actually positive.
 */
using System;
using System.Data;
using Utilities;


namespace Agenda
{
    public class AumentiRiduzioniApplicati
    {

        /// <summary>
        /// Reads the twelve columns by name and hands them to the field-by-field constructor. A
        /// missing column makes the DataRow indexer throw, and a column holding DBNull becomes
        /// null.
        /// </summary>
        public AumentiRiduzioniApplicati(DataRow RecordDb) : this(ConvertToFloatOrNull(RecordDb["AumentoPiuParti"]), ConvertToFloatOrNull(RecordDb["AumentoAzioneClasse"]), ConvertToFloatOrNull(RecordDb["AumentoLibero"]), ConvertToFloatOrNull(RecordDb["AumentoFondatezza"]), ConvertToFloatOrNull(RecordDb["MaggiorazioneConciliazione"]), ConvertToFloatOrNull(RecordDb["AumentoMotiviAggiunti"]), ConvertToFloatOrNull(RecordDb["AumentoTecnicheInformatiche"]), ConvertToFloatOrNull(RecordDb["RiduzioneQuestioniFatto"]), ConvertToFloatOrNull(RecordDb["RiduzioneArt96"]), ConvertToFloatOrNull(RecordDb["RiduzioneOstativa"]), ConvertToFloatOrNull(RecordDb["RiduzionePraticante"]), ConvertToFloatOrNull(RecordDb["RiduzioneLibera"]))
        {
        }
        /// <summary>
        /// Copies each argument into the field of the same name, in parameter order, with no checks
        /// on range or sign.
        /// </summary>
        public AumentiRiduzioniApplicati(float? AumentoPiuParti, float? AumentoAzioneClasse, float? AumentoLibero, float? AumentoFondatezza, float? MaggiorazioneConciliazione, float? AumentoMotiviAggiunti, float? AumentoTecnicheInformatiche, float? RiduzioneQuestioniFatto, float? RiduzioneArt96, float? RiduzioneOstativa, float? RiduzionePraticante, float? RiduzioneLibera)
        {
            this.AumentoPiuParti = AumentoPiuParti;
            this.AumentoAzioneClasse = AumentoAzioneClasse;
            this.AumentoLibero = AumentoLibero;
            this.AumentoFondatezza = AumentoFondatezza;
            this.MaggiorazioneConciliazione = MaggiorazioneConciliazione;
            this.AumentoMotiviAggiunti = AumentoMotiviAggiunti;
            this.AumentoTecnicheInformatiche = AumentoTecnicheInformatiche;
            this.RiduzioneQuestioniFatto = RiduzioneQuestioniFatto;
            this.RiduzioneArt96 = RiduzioneArt96;
            this.RiduzioneOstativa = RiduzioneOstativa;
            this.RiduzionePraticante = RiduzionePraticante;
            this.RiduzioneLibera = RiduzioneLibera;
        }
        /// <summary>
        /// Starts with every field null so that any field the chosen sector does not set stays
        /// unset, not zero.
        /// </summary>
        public AumentiRiduzioniApplicati(AumentiRiduzioni ImpostazioniAumentiOrRiduzioni, string DescrizioneVoce, short? SettoreTariffario)
        {
            AumentoPiuParti = null;
            AumentoAzioneClasse = null;
            AumentoLibero = null;
            AumentoFondatezza = null;
            MaggiorazioneConciliazione = null;
            AumentoMotiviAggiunti = null;
            AumentoTecnicheInformatiche = null;
            RiduzioneQuestioniFatto = null;
            RiduzioneArt96 = null;
            RiduzioneOstativa = null;
            RiduzionePraticante = null;
            RiduzioneLibera = null;

            // Missing settings or a missing sector leave all twelve fields null.
            if (ImpostazioniAumentiOrRiduzioni == null || SettoreTariffario == null)
                return;

            // A sector value that matches no case below falls through the switch, leaving every
            // field null.
            switch ((Tariffe.SettoreTariffario)SettoreTariffario)
            {
                case Tariffe.SettoreTariffario.Civile:
                    {
                        AumentoPiuParti = ImpostazioniAumentiOrRiduzioni.Civile_AumentoPiuParti;
                        AumentoAzioneClasse = ImpostazioniAumentiOrRiduzioni.Civile_AumentoAzioneClasse;
                        AumentoLibero = ImpostazioniAumentiOrRiduzioni.Civile_AumentoLibero;
                        AumentoFondatezza = ImpostazioniAumentiOrRiduzioni.Civile_AumentoFondatezza;
                        // The conciliation surcharge is taken only for the item described as "Fase
                        // decisionale", with case ignored. For every other item it stays null.
                        if (DescrizioneVoce.EqualsIgnoreCase("Fase decisionale"))
                        {
                            MaggiorazioneConciliazione = ImpostazioniAumentiOrRiduzioni.Civile_MaggiorazioneConciliazione;
                        }
                        // Added-grounds increases apply only to the "Fase introduttiva" item, and
                        // only when the settings' tariff filter code is 27 or 28.
                        if (DescrizioneVoce.EqualsIgnoreCase("Fase introduttiva"))
                        {
                            if (ImpostazioniAumentiOrRiduzioni.Tariffario_CodFiltroTariffario.Equals(27) || ImpostazioniAumentiOrRiduzioni.Tariffario_CodFiltroTariffario.Equals(28))
                            {
                                AumentoMotiviAggiunti = ImpostazioniAumentiOrRiduzioni.Civile_AumentoMotiviAggiunti;
                            }
                        }
                        AumentoTecnicheInformatiche = ImpostazioniAumentiOrRiduzioni.Civile_AumentoTecnicheInformatiche;
                        RiduzioneQuestioniFatto = ImpostazioniAumentiOrRiduzioni.Civile_RiduzioneQuestioniFatto;
                        RiduzioneArt96 = ImpostazioniAumentiOrRiduzioni.Civile_RiduzioneArt96;
                        RiduzioneOstativa = ImpostazioniAumentiOrRiduzioni.Civile_RiduzioneOstativa;
                        // The trainee reduction is a yes/no setting turned into a percentage, so
                        // this field becomes 0 or 50, never null, once a sector case runs.
                        RiduzionePraticante = GetPercentualePraticante(ImpostazioniAumentiOrRiduzioni.Civile_RiduzionePraticante);
                        RiduzioneLibera = ImpostazioniAumentiOrRiduzioni.Civile_RiduzioneLibera;
                        break;
                    }
                // Criminal matters set only four fields, and the other eight stay null.
                case Tariffe.SettoreTariffario.Penale:
                    {
                        AumentoPiuParti = ImpostazioniAumentiOrRiduzioni.Penale_AumentoPiuParti;
                        AumentoLibero = ImpostazioniAumentiOrRiduzioni.Penale_AumentoLibero;
                        RiduzioneQuestioniFatto = ImpostazioniAumentiOrRiduzioni.Penale_RiduzioneQuestioniFatto;
                        RiduzionePraticante = GetPercentualePraticante(ImpostazioniAumentiOrRiduzioni.Penale_RiduzionePraticante);
                        break;
                    }
                // These three sectors share one group of out-of-court settings and set only the
                // free increase and the trainee reduction.
                case Tariffe.SettoreTariffario.Stragiudiziale:
                case Tariffe.SettoreTariffario.StragiudizialeSocietario:
                case Tariffe.SettoreTariffario.Mediazione:
                    {
                        AumentoLibero = ImpostazioniAumentiOrRiduzioni.Stragiudiziale_AumentoLibero;
                        RiduzionePraticante = GetPercentualePraticante(ImpostazioniAumentiOrRiduzioni.Stragiudiziale_RiduzionePraticante);
                        break;
                    }
            }

        }

        /// <summary>
        /// Enumerativo TipoAumento
        /// </summary>
        public enum TipoAumento
        {
            /// <summary>
            /// Values 0 to 11 follow the same order as the fields and the constructor parameters.
            /// </summary>
            AumentoPiuParti = 0,
            AumentoAzioneClasse = 1,
            AumentoLibero = 2,
            AumentoManifestaFondatezza = 3,
            AumentoConciliazione = 4,
            AumentoMotiviAggiunti = 5,
            AumentoTecnicheInformatiche = 6,
            RiduzioneQuestioniFatto = 7,
            RiduzioneArt96 = 8,
            RiduzioneCondottaOstativa = 9,
            RiduzionePraticante = 10,
            RiduzioneLibera = 11
        }

        public Nullable<float> AumentoPiuParti;
        public Nullable<float> AumentoAzioneClasse;
        public Nullable<float> AumentoLibero;
        public Nullable<float> AumentoFondatezza;
        public Nullable<float> MaggiorazioneConciliazione;
        public Nullable<float> AumentoMotiviAggiunti;
        public Nullable<float> AumentoTecnicheInformatiche;
        public Nullable<float> RiduzioneQuestioniFatto;
        public Nullable<float> RiduzioneArt96;
        public Nullable<float> RiduzioneOstativa;
        public Nullable<float> RiduzionePraticante;
        public Nullable<float> RiduzioneLibera;


        /// <summary>
        /// Returns true only when at least one value is strictly greater than zero. Lifted
        /// comparisons make a null field count as false, so zero, negative and null values all
        /// count as not set.
        /// </summary>
        public bool SonoPopolati()
        {
            // For example, a penal instance whose only value is RiduzionePraticante = 0, because
            // the flag was false, returns false.
            if (AumentoPiuParti > 0 || AumentoAzioneClasse > 0 || AumentoLibero > 0 || AumentoFondatezza > 0 || RiduzioneQuestioniFatto > 0 || RiduzioneArt96 > 0 || RiduzioneOstativa > 0 || RiduzionePraticante > 0 || RiduzioneLibera > 0 || MaggiorazioneConciliazione > 0 || AumentoMotiviAggiunti > 0 || AumentoTecnicheInformatiche > 0)
            {
                return true;
            }
            return false;
        }


        /// <summary>
        /// Maps the flag to a fixed 50 percent when it is set and to 0 otherwise.
        /// </summary>
        private float GetPercentualePraticante(bool VaApplicata)
        {
            if (VaApplicata == false)
                return 0;

            return 50;
        }



        /// <summary>
        /// Converts a raw column value, mapping DBNull to null.
        /// </summary>
        private static float? ConvertToFloatOrNull(object DbValue)
        {
            float? Valore = null;
            // Convert.ToSingle throws on values it cannot convert, such as a non-numeric string,
            // so a bad column fails the whole construction.
            if (DbValue != DBNull.Value)
                Valore = Convert.ToSingle(DbValue);
            return Valore;
        }
    }
}
