/*
 * Turns database rows into domain objects: fee entries per matter and per client, a matter's
 * increase and reduction settings, and the billing settings. Each row constructor reads columns by
 * name and chains to an existing constructor, so a missing or misspelt column throws while the
 * object is being built. Most null handling goes through LetturaDb, which maps DBNull to 0, false
 * or null. A few columns are handled inline where a null must become a specific enum member or a
 * nullable value.
 */
using System;
using System.Data;

namespace Agenda
{
    // Costruttori dalle righe del database (CompensoPratica, CompensoCliente, FattureParcelle_AumentiRiduzioni, SettingsFatturazione)

    public partial class VoceCompenso
    {
        /// <summary>
        /// Chains to the full constructor in column order. IDCompensoPratica, IDPratica and
        /// DataCompenso go through Convert directly, so a DBNull in any of them throws
        /// InvalidCastException. The increases and reductions come from handing the whole row to
        /// AumentiRiduzioniApplicati, while the client variant builds them column by column.
        /// </summary>
        public VoceCompenso(DataRow RecordDb)
            : this(Convert.ToInt64(RecordDb["IDCompensoPratica"]), LetturaDb.Int(RecordDb["Posizione"]), Convert.ToInt64(RecordDb["IDPratica"]), RecordDb["Descrizione"].ToString(),
                   LetturaDb.Double(RecordDb["Quantita"]), LetturaDb.Double(RecordDb["Importo"]), LetturaDb.Double(RecordDb["Esente"]), Convert.ToDateTime(RecordDb["DataCompenso"]),
                   LetturaDb.Bool(RecordDb["FlagAttivitaOraria"]), LetturaDb.Bool(RecordDb["FlagSpesa"]), LetturaDb.Short(RecordDb["AnnoTariffa"]), LetturaDb.ShortOrNull(RecordDb["SettoreTariffario"]),
                   LetturaDb.Bool(RecordDb["UsaFondoSpese"]), new AumentiRiduzioniApplicati(RecordDb), LetturaDb.Bool(RecordDb["Invisibile"]), LetturaDb.Bool(RecordDb["FlagNotaDiCredito"]))
        {
        }
    }

    public partial class VoceCompensoCliente
    {
        // CompensoCliente non ha le colonne AumentoMotiviAggiunti e AumentoTecnicheInformatiche
        public VoceCompensoCliente(DataRow RecordDb)
            : this(Convert.ToInt64(RecordDb["IDCompensoCliente"]), LetturaDb.Int(RecordDb["Posizione"]), Convert.ToInt64(RecordDb["IDCliente"]), RecordDb["Descrizione"].ToString(),
                   LetturaDb.Double(RecordDb["Quantita"]), LetturaDb.Double(RecordDb["Importo"]), LetturaDb.Double(RecordDb["Esente"]), Convert.ToDateTime(RecordDb["DataCompenso"]),
                   LetturaDb.Bool(RecordDb["FlagAttivitaOraria"]), LetturaDb.Bool(RecordDb["FlagSpesa"]), LetturaDb.Short(RecordDb["AnnoTariffa"]), LetturaDb.ShortOrNull(RecordDb["SettoreTariffario"]),
                   LetturaDb.Bool(RecordDb["UsaFondoSpese"]),
                   new AumentiRiduzioniApplicati(LetturaDb.FloatOrNull(RecordDb["AumentoPiuParti"]), LetturaDb.FloatOrNull(RecordDb["AumentoAzioneClasse"]), LetturaDb.FloatOrNull(RecordDb["AumentoLibero"]),
                        LetturaDb.FloatOrNull(RecordDb["AumentoFondatezza"]), LetturaDb.FloatOrNull(RecordDb["MaggiorazioneConciliazione"]), null, null, LetturaDb.FloatOrNull(RecordDb["RiduzioneQuestioniFatto"]),
                        LetturaDb.FloatOrNull(RecordDb["RiduzioneArt96"]), LetturaDb.FloatOrNull(RecordDb["RiduzioneOstativa"]), LetturaDb.FloatOrNull(RecordDb["RiduzionePraticante"]), LetturaDb.FloatOrNull(RecordDb["RiduzioneLibera"])),
                   LetturaDb.Bool(RecordDb["Invisibile"]), LetturaDb.Bool(RecordDb["FlagNotaDiCredito"]), LetturaDb.Bool(RecordDb["FlagAttivitaDiverse"]), RecordDb["NaturaIva"].ToString(),
                   RecordDb["RiferimentoNormativo"].ToString(), LetturaDb.Bool(RecordDb["FlagCassaPrevidenza"]), LetturaDb.Bool(RecordDb["FlagRitenutaAcconto"]), LetturaDb.Double(RecordDb["AliquotaIva"]))
        {
        }
    }

    public partial class AumentiRiduzioni
    {
        /// <summary>
        /// Numeric increase and reduction columns go through LetturaDb.Float, so a null one becomes
        /// 0. The practitioner reductions go through Bool, so a null one is false. The Tariffario
        /// integer columns become null when they hold DBNull or blank text.
        /// Tariffario_ValIndeterminato maps DBNull to ValoreIndeterminato.Sconosciuto and otherwise
        /// casts the stored integer to the enum; C# does this without checking that the number is a
        /// declared member. CodPratica must not be null.
        /// </summary>
        public AumentiRiduzioni(DataRow RecordDb)
            : this(Convert.ToInt64(RecordDb["CodPratica"]), LetturaDb.Float(RecordDb["Civile_AumentoPiuParti"]), LetturaDb.Float(RecordDb["Penale_AumentoPiuParti"]), LetturaDb.Float(RecordDb["Civile_AumentoAzioneClasse"]),
                   LetturaDb.Float(RecordDb["Civile_AumentoLibero"]), LetturaDb.Float(RecordDb["Penale_AumentoLibero"]), LetturaDb.Float(RecordDb["Stragiudiziale_AumentoLibero"]), LetturaDb.Float(RecordDb["Civile_AumentoFondatezza"]),
                   LetturaDb.Float(RecordDb["Civile_AumentoGrandeValore"]), LetturaDb.Float(RecordDb["Stragiudiziale_AumentoGrandeValore"]), LetturaDb.Float(RecordDb["Civile_RiduzioneQuestioniFatto"]),
                   LetturaDb.Float(RecordDb["Penale_RiduzioneQuestioniFatto"]), LetturaDb.Float(RecordDb["Civile_RiduzioneArt96"]), LetturaDb.Float(RecordDb["Civile_RiduzioneOstativa"]), LetturaDb.Bool(RecordDb["Civile_RiduzionePraticante"]),
                   LetturaDb.Bool(RecordDb["Penale_RiduzionePraticante"]), LetturaDb.Bool(RecordDb["Stragiudiziale_RiduzionePraticante"]), LetturaDb.Float(RecordDb["Civile_RiduzioneLibera"]), LetturaDb.IntOrNull(RecordDb["Tariffario_Tipologia"]),
                   LetturaDb.IntOrNull(RecordDb["Tariffario_Settore"]), LetturaDb.IntOrNull(RecordDb["Tariffario_CodFiltroTariffario"]), LetturaDb.DecimalOrNull(RecordDb["Tariffario_ValDeterminato"]),
                   RecordDb["Tariffario_ValIndeterminato"] == DBNull.Value ? ValoreIndeterminato.Sconosciuto : (ValoreIndeterminato)Convert.ToInt32(RecordDb["Tariffario_ValIndeterminato"]),
                   LetturaDb.Float(RecordDb["MaggiorazioneConciliazione"]), LetturaDb.Float(RecordDb["SpeseGenerali"]), LetturaDb.Float(RecordDb["Civile_AumentoMotiviAggiunti"]), LetturaDb.Float(RecordDb["Civile_AumentoTecnicheInformatiche"]))
        {
        }
    }

    public partial class SettingsTariffazione
    {
        /// <summary>
        /// SettingsGenerici picks the settings kind: true gives Generici, while false or null gives
        /// Personali. CodUtente and DataDisattivazione stay null when their column is null.
        /// fattelEnte falls back to TipologiaCassa.Vuoto and fattelModalitaProgressivoInvio to 0.
        /// ID and DataAttivazione are converted directly and throw on null. The text columns use
        /// ToString, which gives an empty string for DBNull rather than null.
        /// </summary>
        public SettingsTariffazione(DataRow RecordDb)
            : this(Convert.ToInt64(RecordDb["ID"]), LetturaDb.Bool(RecordDb["SettingsGenerici"]) ? TipologiaImpostazioni.Generici : TipologiaImpostazioni.Personali,
                   RecordDb["CodUtente"] == DBNull.Value ? (long?)null : Convert.ToInt64(RecordDb["CodUtente"]), LetturaDb.Bool(RecordDb["Attivo"]), Convert.ToDateTime(RecordDb["DataAttivazione"]),
                   RecordDb["DataDisattivazione"] == DBNull.Value ? (DateTime?)null : Convert.ToDateTime(RecordDb["DataDisattivazione"]),
                   LetturaDb.Double(RecordDb["CassaAvvocati"]), LetturaDb.Double(RecordDb["RitenutaAcconto"]), LetturaDb.Double(RecordDb["IVA"]), LetturaDb.Bool(RecordDb["RegimeAgevolato"]),
                   (TipologiaRegimeAgevolato)LetturaDb.Short(RecordDb["TipoRegimeAgevolato"]), LetturaDb.Double(RecordDb["BolloRegimeAgevolato"]), LetturaDb.Double(RecordDb["SogliaApplicazioneBollo"]),
                   RecordDb["AutorizzazioneMarcaDaBollo"].ToString(), RecordDb["fattelEnte"] == DBNull.Value ? TipologiaCassa.Vuoto : (TipologiaCassa)Convert.ToInt16(RecordDb["fattelEnte"]),
                   RecordDb["fattelProgressivoInvio"].ToString(), RecordDb["fattelModalitaProgressivoInvio"] == DBNull.Value ? 0 : Convert.ToInt64(RecordDb["fattelModalitaProgressivoInvio"]),
                   RecordDb["fattelCodRegimeFiscale"].ToString(), LetturaDb.Bool(RecordDb["FlagFatturaElettronica"]), RecordDb["fattelIndirizzoPecSdi"].ToString())
        {
            // These two columns are assigned after the chained constructor has run, because they
            // are not among its parameters.
            this.ArticoloRegFisc = RecordDb["fattelArticoloRegFisc"].ToString();
            this.CodTipoCassa = RecordDb["fattelCodTipoCassa"].ToString();
        }
    }

    /// <summary>
    /// Conversioni dei valori letti dal database (DBNull diventa 0, false o null)
    /// </summary>
    internal static class LetturaDb
    {
        /// <summary>
        /// Relies on &amp;&amp; short-circuiting: DBNull returns false before Convert.ToBoolean is
        /// reached. Any other value goes through Convert, so a stored 1, for example, gives true.
        /// </summary>
        internal static bool Bool(object v) { return v != DBNull.Value && Convert.ToBoolean(v); }
        /// <summary>
        /// Double, Float, Short and Int share one rule: DBNull becomes 0, and anything else goes
        /// through Convert, which throws on text that is not a number.
        /// </summary>
        internal static double Double(object v) { return v == DBNull.Value ? 0 : Convert.ToDouble(v); }
        internal static float Float(object v) { return v == DBNull.Value ? 0 : Convert.ToSingle(v); }
        internal static short Short(object v) { return v == DBNull.Value ? (short)0 : Convert.ToInt16(v); }
        internal static int Int(object v) { return v == DBNull.Value ? 0 : Convert.ToInt32(v); }
        /// <summary>
        /// The nullable readers keep null apart from 0, so callers can tell an unset value from a
        /// stored zero.
        /// </summary>
        internal static short? ShortOrNull(object v) { return v == DBNull.Value ? (short?)null : Convert.ToInt16(v); }
        internal static float? FloatOrNull(object v) { return v == DBNull.Value ? (float?)null : Convert.ToSingle(v); }
        /// <summary>
        /// Blank text also counts as missing: a column holding "" or only spaces gives null instead
        /// of the FormatException that Convert.ToInt32 would raise.
        /// </summary>
        internal static int? IntOrNull(object v) { return v == DBNull.Value || string.IsNullOrWhiteSpace(v.ToString()) ? (int?)null : Convert.ToInt32(v); }
        /// <summary>
        /// Parses with the invariant culture, so text such as "1234.50" reads as 1234.5 whatever
        /// the machine's regional settings. Blank text gives null, as in IntOrNull.
        /// </summary>
        internal static decimal? DecimalOrNull(object v) { return v == DBNull.Value || string.IsNullOrWhiteSpace(v.ToString()) ? (decimal?)null : Convert.ToDecimal(v, System.Globalization.CultureInfo.InvariantCulture); }
    }
}
