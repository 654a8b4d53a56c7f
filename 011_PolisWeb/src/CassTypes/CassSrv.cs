namespace CassTypes
{
    #region NotificheDaRitirare_params

    /// <summary>
    /// Ritorna la classe contenente i parametri da passare al webservice per avere l'elenco delle notifiche da ritirare
    /// </summary>
    public class NotificheDaRitirare_params : WebServicesTypes.Parametri
    {

        /// <summary>
        /// Null unless set. No default office is applied here.
        /// </summary>
        private string idUfficioField;

        /// <remarks/>
        public string idUfficio
        {
            get
            {
                return this.idUfficioField;
            }
            set
            {
                this.idUfficioField = value;
            }
        }
    }

    #endregion

    #region NotificaDaRitiro

    /// <summary>
    /// Classe che racchiude i campi delle notifiche da ritirare
    /// </summary>
    public class NotificaDaRitiro : WebServicesTypes.Parametri
    {

        private string idFascicoloField;

        private string idUfficioField;

        /// <summary>
        /// Year and number are kept as strings, as delivered.
        /// </summary>
        private string annoField;
        private string numeroField;

        private string numeroannoField;

        private string subprocedimentoField;

        private string descOggettoRitoField;

        private string idInvioMsgField;

        private string idRicevutaField;

        /// <summary>
        /// The field name differs in spelling from the descevento property that exposes it. The XML
        /// element follows the property name.
        /// </summary>
        private string deseceventoField;

        /// <summary>
        /// These dates are non-nullable. A missing value reads as DateTime.MinValue.
        /// </summary>
        private System.DateTime dataeventoField;

        private System.DateTime dataregeventoField;

        private string motivazioneField;

        /// <remarks/>
        public string idFascicolo
        {
            get
            {
                return this.idFascicoloField;
            }
            set
            {
                this.idFascicoloField = value;
            }
        }

        /// <remarks/>
        public string idUfficio
        {
            get
            {
                return this.idUfficioField;
            }
            set
            {
                this.idUfficioField = value;
            }
        }

        /// <remarks/>
        public string anno
        {
            get
            {
                return this.annoField;
            }
            set
            {
                this.annoField = value;
            }
        }

        /// <remarks/>
        public string numero
        {
            get
            {
                return this.numeroField;
            }
            set
            {
                this.numeroField = value;
            }
        }

        /// <remarks/>
        public string numeroanno
        {
            get
            {
                return this.numeroannoField;
            }
            set
            {
                this.numeroannoField = value;
            }
        }

        /// <remarks/>
        public string subprocedimento
        {
            get
            {
                return this.subprocedimentoField;
            }
            set
            {
                this.subprocedimentoField = value;
            }
        }

        /// <remarks/>
        public string descOggettoRito
        {
            get
            {
                return this.descOggettoRitoField;
            }
            set
            {
                this.descOggettoRitoField = value;
            }
        }

        /// <remarks/>
        public string idInvioMsg
        {
            get
            {
                return this.idInvioMsgField;
            }
            set
            {
                this.idInvioMsgField = value;
            }
        }

        /// <remarks/>
        public string idRicevuta
        {
            get
            {
                return this.idRicevutaField;
            }
            set
            {
                this.idRicevutaField = value;
            }
        }

        /// <remarks/>
        public string descevento
        {
            get
            {
                return this.deseceventoField;
            }
            set
            {
                this.deseceventoField = value;
            }
        }

        /// <remarks/>
        public System.DateTime dataevento
        {
            get
            {
                return this.dataeventoField;
            }
            set
            {
                this.dataeventoField = value;
            }
        }

        /// <remarks/>
        public System.DateTime dataregevento
        {
            get
            {
                return this.dataregeventoField;
            }
            set
            {
                this.dataregeventoField = value;
            }
        }

        /// <summary>
        /// The only property here in capitalised form. The XML element name follows it, so renaming
        /// it changes the wire format.
        /// </summary>
        public string Motivazione
        {
            get
            {
                return this.motivazioneField;
            }
            set
            {
                this.motivazioneField = value;
            }
        }



    }

    #endregion

    #region QC_Ricorsi_params

    /// <summary>
    /// Ritorna la classe contenente i parametri da passare al webservice per avere l'elenco dei ricorsi relativi ad un utente
    /// </summary>
    public class QC_Ricorsi_params : WebServicesTypes.Parametri
    {

        /// <summary>
        /// NRG and NRGREALE are separate strings. Callers decide which one to fill.
        /// </summary>
        private string NRGField;

        private string NRGREALEField;

        /// <summary>
        /// The date filters are nullable, so each bound can be left unset (null). This differs from
        /// the DateTime fields used in the other services.
        /// </summary>
        private System.Nullable<System.DateTime> DATADEP_DAField;

        private System.Nullable<System.DateTime> DATADEP_ALField;

        private System.Nullable<System.DateTime> DATAUD_DAField;

        private System.Nullable<System.DateTime> DATAUD_ALField;

        private System.Nullable<System.DateTime> DATAPUB_DAField;

        private System.Nullable<System.DateTime> DATAPUB_ALField;

        private string DETDIFENField;

        private string DETRICOField;

        private string DETPARTIField;

        private string SEZIONEField;

        private string AUTORITAField;

        private string LOCALITAField;

        /// <remarks/>
        public string NRG
        {
            get
            {
                return this.NRGField;
            }
            set
            {
                this.NRGField = value;
            }
        }

        /// <remarks/>
        public string NRGREALE
        {
            get
            {
                return this.NRGREALEField;
            }
            set
            {
                this.NRGREALEField = value;
            }
        }

        /// <remarks/>
        public System.Nullable<System.DateTime> DATADEP_DA
        {
            get
            {
                return this.DATADEP_DAField;
            }
            set
            {
                this.DATADEP_DAField = value;
            }
        }

        /// <remarks/>
        public System.Nullable<System.DateTime> DATADEP_AL
        {
            get
            {
                return this.DATADEP_ALField;
            }
            set
            {
                this.DATADEP_ALField = value;
            }
        }

        /// <remarks/>
        public System.Nullable<System.DateTime> DATAUD_DA
        {
            get
            {
                return this.DATAUD_DAField;
            }
            set
            {
                this.DATAUD_DAField = value;
            }
        }

        /// <remarks/>
        public System.Nullable<System.DateTime> DATAUD_AL
        {
            get
            {
                return this.DATAUD_ALField;
            }
            set
            {
                this.DATAUD_ALField = value;
            }
        }

        /// <remarks/>
        public System.Nullable<System.DateTime> DATAPUB_DA
        {
            get
            {
                return this.DATAPUB_DAField;
            }
            set
            {
                this.DATAPUB_DAField = value;
            }
        }

        /// <remarks/>
        public System.Nullable<System.DateTime> DATAPUB_AL
        {
            get
            {
                return this.DATAPUB_ALField;
            }
            set
            {
                this.DATAPUB_ALField = value;
            }
        }

        /// <remarks/>
        public string DETDIFEN
        {
            get
            {
                return this.DETDIFENField;
            }
            set
            {
                this.DETDIFENField = value;
            }
        }

        /// <remarks/>
        public string DETRICO
        {
            get
            {
                return this.DETRICOField;
            }
            set
            {
                this.DETRICOField = value;
            }
        }

        /// <remarks/>
        public string DETPARTI
        {
            get
            {
                return this.DETPARTIField;
            }
            set
            {
                this.DETPARTIField = value;
            }
        }

        /// <remarks/>
        public string SEZIONE
        {
            get
            {
                return this.SEZIONEField;
            }
            set
            {
                this.SEZIONEField = value;
            }
        }

        /// <remarks/>
        public string AUTORITA
        {
            get
            {
                return this.AUTORITAField;
            }
            set
            {
                this.AUTORITAField = value;
            }
        }

        /// <remarks/>
        public string LOCALITA
        {
            get
            {
                return this.LOCALITAField;
            }
            set
            {
                this.LOCALITAField = value;
            }
        }
    }

    #endregion

    #region Ricorso

    /// <summary>
    /// Classe che racchiude le informazioni su un ricorso
    /// </summary>
    public class Ricorso : WebServicesTypes.Parametri
    {

        private string NRGField;

        private string NRGTextField;

        private string numeroricorsoField;

        /// <summary>
        /// Dates in these supreme-court records are plain strings, with no parsing or validation
        /// here.
        /// </summary>
        private string dataDepositoField;

        private string PartiField;

        private string SezioneField;

        private string MateriaField;

        private string AutoritaField;

        private string LocalitaField;

        /// <summary>
        /// A string as received, with no DateTime conversion.
        /// </summary>
        private string dataUdienzaField;

        private string tipoUdienzaField;

        /// <remarks/>
        public string NRG
        {
            get
            {
                return this.NRGField;
            }
            set
            {
                this.NRGField = value;
            }
        }

        /// <remarks/>
        public string NRGText
        {
            get
            {
                return this.NRGTextField;
            }
            set
            {
                this.NRGTextField = value;
            }
        }

        /// <remarks/>
        public string numeroricorso
        {
            get
            {
                return this.numeroricorsoField;
            }
            set
            {
                this.numeroricorsoField = value;
            }
        }

        /// <remarks/>
        public string dataDeposito
        {
            get
            {
                return this.dataDepositoField;
            }
            set
            {
                this.dataDepositoField = value;
            }
        }

        /// <remarks/>
        public string Parti
        {
            get
            {
                return this.PartiField;
            }
            set
            {
                this.PartiField = value;
            }
        }

        /// <remarks/>
        public string Sezione
        {
            get
            {
                return this.SezioneField;
            }
            set
            {
                this.SezioneField = value;
            }
        }

        /// <remarks/>
        public string Materia
        {
            get
            {
                return this.MateriaField;
            }
            set
            {
                this.MateriaField = value;
            }
        }

        /// <remarks/>
        public string Autorita
        {
            get
            {
                return this.AutoritaField;
            }
            set
            {
                this.AutoritaField = value;
            }
        }

        /// <remarks/>
        public string Localita
        {
            get
            {
                return this.LocalitaField;
            }
            set
            {
                this.LocalitaField = value;
            }
        }

        /// <remarks/>
        public string dataUdienza
        {
            get
            {
                return this.dataUdienzaField;
            }
            set
            {
                this.dataUdienzaField = value;
            }
        }

        /// <remarks/>
        public string tipoUdienza
        {
            get
            {
                return this.tipoUdienzaField;
            }
            set
            {
                this.tipoUdienzaField = value;
            }
        }
    }

    #endregion

    #region QC_UdienzeRicorso_params

    /// <summary>
    /// Ritorna la classe contenente i parametri da passare al webservice per la ricerca delle udienze di un ricorso
    /// </summary>
    public class QC_UdienzeRicorso_params : WebServicesTypes.Parametri
    {
        private string NRGField;

        private string NRGREALEField;

        /// <remarks/>
        public string NRG
        {
            get
            {
                return this.NRGField;
            }
            set
            {
                this.NRGField = value;
            }
        }

        /// <remarks/>
        public string NRGREALE
        {
            get
            {
                return this.NRGREALEField;
            }
            set
            {
                this.NRGREALEField = value;
            }
        }
    }

    #endregion

    #region UdienzeRicorso

    /// <summary>
    /// Classe che racchiude le informazioni sulle udienze di un ricorso in cassazione
    /// </summary>
    public class UdienzeRicorso : WebServicesTypes.Parametri
    {

        private string NRGTextField;

        private string numeroricorsoField;

        /// <summary>
        /// A string date. Sorting it sorts text, not time.
        /// </summary>
        private string DataField;

        private string RelatoreField;

        private string TipoField;

        private string SezioneField;

        private string tipoProvvedimentoField;

        private string statoRicorsoField;

        private string SentenzaSezionaleField;

        private string RaccoltaGeneraleField;

        /// <summary>
        /// A string as received.
        /// </summary>
        private string dataPubblicazioneField;

        private string testoField;

        private string idsentenzaField;

        /// <remarks/>
        public string NRGText
        {
            get
            {
                return this.NRGTextField;
            }
            set
            {
                this.NRGTextField = value;
            }
        }

        /// <remarks/>
        public string numeroricorso
        {
            get
            {
                return this.numeroricorsoField;
            }
            set
            {
                this.numeroricorsoField = value;
            }
        }

        /// <remarks/>
        public string Data
        {
            get
            {
                return this.DataField;
            }
            set
            {
                this.DataField = value;
            }
        }

        /// <remarks/>
        public string Relatore
        {
            get
            {
                return this.RelatoreField;
            }
            set
            {
                this.RelatoreField = value;
            }
        }

        /// <remarks/>
        public string Tipo
        {
            get
            {
                return this.TipoField;
            }
            set
            {
                this.TipoField = value;
            }
        }

        /// <remarks/>
        public string Sezione
        {
            get
            {
                return this.SezioneField;
            }
            set
            {
                this.SezioneField = value;
            }
        }

        /// <remarks/>
        public string tipoProvvedimento
        {
            get
            {
                return this.tipoProvvedimentoField;
            }
            set
            {
                this.tipoProvvedimentoField = value;
            }
        }

        /// <remarks/>
        public string statoRicorso
        {
            get
            {
                return this.statoRicorsoField;
            }
            set
            {
                this.statoRicorsoField = value;
            }
        }

        /// <remarks/>
        public string SentenzaSezionale
        {
            get
            {
                return this.SentenzaSezionaleField;
            }
            set
            {
                this.SentenzaSezionaleField = value;
            }
        }

        /// <remarks/>
        public string RaccoltaGenerale
        {
            get
            {
                return this.RaccoltaGeneraleField;
            }
            set
            {
                this.RaccoltaGeneraleField = value;
            }
        }

        /// <remarks/>
        public string dataPubblicazione
        {
            get
            {
                return this.dataPubblicazioneField;
            }
            set
            {
                this.dataPubblicazioneField = value;
            }
        }

        /// <remarks/>
        public string testo
        {
            get
            {
                return this.testoField;
            }
            set
            {
                this.testoField = value;
            }
        }

        /// <remarks/>
        public string idsentenza
        {
            get
            {
                return this.idsentenzaField;
            }
            set
            {
                this.idsentenzaField = value;
            }
        }
    }

    #endregion

    #region QC_EsitoRicorso_params

    /// <summary>
    /// Ritorna la classe contenente i parametri da passare al webservice per avere l'esito di un ricorso
    /// </summary>
    public class QC_EsitoRicorso_params : WebServicesTypes.Parametri
    {

        private string NRGField;

        private string NRGREALEField;

        /// <remarks/>
        public string NRG
        {
            get
            {
                return this.NRGField;
            }
            set
            {
                this.NRGField = value;
            }
        }

        /// <remarks/>
        public string NRGREALE
        {
            get
            {
                return this.NRGREALEField;
            }
            set
            {
                this.NRGREALEField = value;
            }
        }
    }

    #endregion

    #region EsitoRicorso
    /// <summary>
    /// Classe che racchiude l'esito di un riorso
    /// </summary>
    public class EsitoRicorso : WebServicesTypes.Parametri
    {

        /// <summary>
        /// Same shape as QP_EsitoRicorso. Changes to one do not carry over to the other.
        /// </summary>
        private string NRGTextField;

        private string numeroricorsoField;

        private string SezioneField;

        private string SentenzaField;

        private string tipoSentenzaField;

        private string testoField;

        /// <remarks/>
        public string NRGText
        {
            get
            {
                return this.NRGTextField;
            }
            set
            {
                this.NRGTextField = value;
            }
        }

        /// <remarks/>
        public string numeroricorso
        {
            get
            {
                return this.numeroricorsoField;
            }
            set
            {
                this.numeroricorsoField = value;
            }
        }

        /// <remarks/>
        public string Sezione
        {
            get
            {
                return this.SezioneField;
            }
            set
            {
                this.SezioneField = value;
            }
        }

        /// <remarks/>
        public string Sentenza
        {
            get
            {
                return this.SentenzaField;
            }
            set
            {
                this.SentenzaField = value;
            }
        }

        /// <remarks/>
        public string tipoSentenza
        {
            get
            {
                return this.tipoSentenzaField;
            }
            set
            {
                this.tipoSentenzaField = value;
            }
        }

        /// <remarks/>
        public string testo
        {
            get
            {
                return this.testoField;
            }
            set
            {
                this.testoField = value;
            }
        }
    }

    #endregion

    #region QC_ProvvedimentiImpugnati_params

    /// <summary>
    /// Ritorna la classe contenente i parametri da passare al webservice per avere l'elenco dei provvedimenti impugnati di un ricorso
    /// </summary>
    public class QC_ProvvedimentiImpugnati_params : WebServicesTypes.Parametri
    {

        private string NRGField;

        private string NRGREALEField;

        /// <remarks/>
        public string NRG
        {
            get
            {
                return this.NRGField;
            }
            set
            {
                this.NRGField = value;
            }
        }

        /// <remarks/>
        public string NRGREALE
        {
            get
            {
                return this.NRGREALEField;
            }
            set
            {
                this.NRGREALEField = value;
            }
        }
    }

    #endregion

    #region ProvvedimentoImpugnato

    /// <summary>
    /// Classe che racchiude un provvedimento impugnato di un ricorso
    /// </summary>
    public class ProvvedimentoImpugnato : WebServicesTypes.Parametri
    {

        /// <summary>
        /// Same shape as QP_ProvvedimentoImpugnato.
        /// </summary>
        private string NRGTextField;

        private string numeroricorsoField;

        private string AutoritaField;

        private string LocalitaField;

        private string NumeroField;

        private string DataField;

        private string TipoField;

        /// <remarks/>
        public string NRGText
        {
            get
            {
                return this.NRGTextField;
            }
            set
            {
                this.NRGTextField = value;
            }
        }

        /// <remarks/>
        public string numeroricorso
        {
            get
            {
                return this.numeroricorsoField;
            }
            set
            {
                this.numeroricorsoField = value;
            }
        }

        /// <remarks/>
        public string Autorita
        {
            get
            {
                return this.AutoritaField;
            }
            set
            {
                this.AutoritaField = value;
            }
        }

        /// <remarks/>
        public string Localita
        {
            get
            {
                return this.LocalitaField;
            }
            set
            {
                this.LocalitaField = value;
            }
        }

        /// <remarks/>
        public string Numero
        {
            get
            {
                return this.NumeroField;
            }
            set
            {
                this.NumeroField = value;
            }
        }

        /// <remarks/>
        public string Data
        {
            get
            {
                return this.DataField;
            }
            set
            {
                this.DataField = value;
            }
        }

        /// <remarks/>
        public string Tipo
        {
            get
            {
                return this.TipoField;
            }
            set
            {
                this.TipoField = value;
            }
        }
    }

    #endregion

    #region QC_PartiRicorso_params

    /// <summary>
    /// Ritorna la classe contenente i parametri da passare al webservice per avere l'elenco delle parti di un ricorso
    /// </summary>
    public class QC_PartiRicorso_params : WebServicesTypes.Parametri
    {

        private string NRGField;

        private string NRGREALEField;

        /// <remarks/>
        public string NRG
        {
            get
            {
                return this.NRGField;
            }
            set
            {
                this.NRGField = value;
            }
        }

        /// <remarks/>
        public string NRGREALE
        {
            get
            {
                return this.NRGREALEField;
            }
            set
            {
                this.NRGREALEField = value;
            }
        }
    }

    #endregion

    #region PartiRicorso

    /// <summary>
    /// Classe che rappresenta una parte del ricorso
    /// </summary>
    public class PartiRicorso : WebServicesTypes.Parametri
    {

        /// <summary>
        /// Party and defender fiscal codes are kept side by side in the same record.
        /// </summary>
        private string NRGTextField;

        private string numeroricorsoField;

        private string NominativoField;

        private string CodiceFiscaleField;

        private string TipoField;

        private string DifensoreField;

        private string codiceFiscaleDifensoreField;

        /// <remarks/>
        public string NRGText
        {
            get
            {
                return this.NRGTextField;
            }
            set
            {
                this.NRGTextField = value;
            }
        }

        /// <remarks/>
        public string numeroricorso
        {
            get
            {
                return this.numeroricorsoField;
            }
            set
            {
                this.numeroricorsoField = value;
            }
        }

        /// <remarks/>
        public string Nominativo
        {
            get
            {
                return this.NominativoField;
            }
            set
            {
                this.NominativoField = value;
            }
        }

        /// <remarks/>
        public string CodiceFiscale
        {
            get
            {
                return this.CodiceFiscaleField;
            }
            set
            {
                this.CodiceFiscaleField = value;
            }
        }

        /// <remarks/>
        public string Tipo
        {
            get
            {
                return this.TipoField;
            }
            set
            {
                this.TipoField = value;
            }
        }

        /// <remarks/>
        public string Difensore
        {
            get
            {
                return this.DifensoreField;
            }
            set
            {
                this.DifensoreField = value;
            }
        }

        /// <remarks/>
        public string codiceFiscaleDifensore
        {
            get
            {
                return this.codiceFiscaleDifensoreField;
            }
            set
            {
                this.codiceFiscaleDifensoreField = value;
            }
        }
    }

    #endregion

    #region QC_DifensoriRicorso_params

    /// <summary>
    /// Ritorna la classe contenente i campi da passare al webservice per avere l'elenco dei difensori di uno specifico ricorso
    /// </summary>
    public class QC_DifensoriRicorso_params : WebServicesTypes.Parametri
    {

        private string NRGField;

        private string NRGREALEField;

        /// <remarks/>
        public string NRG
        {
            get
            {
                return this.NRGField;
            }
            set
            {
                this.NRGField = value;
            }
        }

        /// <remarks/>
        public string NRGREALE
        {
            get
            {
                return this.NRGREALEField;
            }
            set
            {
                this.NRGREALEField = value;
            }
        }
    }

    #endregion

    #region DifensoriRicorso

    /// <summary>
    /// Classe che rappresenta i difensodi di uno specifico ricorso
    /// </summary>
    public class DifensoriRicorso : WebServicesTypes.Parametri
    {

        private string NRGTextField;

        private string numeroricorsoField;

        private string NominativoField;

        private string codiceFiscaleField;

        private string TipoField;

        private string ParteField;

        private string codiceFiscaleParteField;

        /// <remarks/>
        public string NRGText
        {
            get
            {
                return this.NRGTextField;
            }
            set
            {
                this.NRGTextField = value;
            }
        }

        /// <remarks/>
        public string numeroricorso
        {
            get
            {
                return this.numeroricorsoField;
            }
            set
            {
                this.numeroricorsoField = value;
            }
        }

        /// <remarks/>
        public string Nominativo
        {
            get
            {
                return this.NominativoField;
            }
            set
            {
                this.NominativoField = value;
            }
        }

        /// <remarks/>
        public string codiceFiscale
        {
            get
            {
                return this.codiceFiscaleField;
            }
            set
            {
                this.codiceFiscaleField = value;
            }
        }

        /// <remarks/>
        public string Tipo
        {
            get
            {
                return this.TipoField;
            }
            set
            {
                this.TipoField = value;
            }
        }

        /// <remarks/>
        public string Parte
        {
            get
            {
                return this.ParteField;
            }
            set
            {
                this.ParteField = value;
            }
        }

        /// <remarks/>
        public string codiceFiscaleParte
        {
            get
            {
                return this.codiceFiscaleParteField;
            }
            set
            {
                this.codiceFiscaleParteField = value;
            }
        }
    }

    #endregion

    #region QC_ElencoMemorie_params

    /// <summary>
    /// Ritorna la classe contennte i parametri per avere l'elenco delle memorie relativa ad un ricorso
    /// </summary>
    public class QC_ElencoMemorie_params : WebServicesTypes.Parametri
    {

        private string NRGField;

        private string NRGREALEField;

        /// <remarks/>
        public string NRG
        {
            get
            {
                return this.NRGField;
            }
            set
            {
                this.NRGField = value;
            }
        }

        /// <remarks/>
        public string NRGREALE
        {
            get
            {
                return this.NRGREALEField;
            }
            set
            {
                this.NRGREALEField = value;
            }
        }
    }

    #endregion

    #region MemorieRicorso

    /// <summary>
    /// Classe che racchiude la memoria di un ricorso
    /// </summary>
    public class MemorieRicorso : WebServicesTypes.Parametri
    {

        private string NRGTextField;

        private string numeroricorsoField;

        /// <summary>
        /// A string date, not parsed.
        /// </summary>
        private string dataDepositoField;

        private string NoteField;

        /// <remarks/>
        public string NRGText
        {
            get
            {
                return this.NRGTextField;
            }
            set
            {
                this.NRGTextField = value;
            }
        }

        /// <remarks/>
        public string numeroricorso
        {
            get
            {
                return this.numeroricorsoField;
            }
            set
            {
                this.numeroricorsoField = value;
            }
        }

        /// <remarks/>
        public string dataDeposito
        {
            get
            {
                return this.dataDepositoField;
            }
            set
            {
                this.dataDepositoField = value;
            }
        }

        /// <remarks/>
        public string Note
        {
            get
            {
                return this.NoteField;
            }
            set
            {
                this.NoteField = value;
            }
        }
    }

    #endregion

    #region QC_Controricorso_params

    /// <summary>
    /// Ritorna la classe contenente i parametri da passare al webservice per avere l'elenco dei controricorsi di un ricorso
    /// </summary>
    public class QC_Controricorso_params : WebServicesTypes.Parametri
    {

        private string NRGField;

        private string NRGREALEField;

        /// <remarks/>
        public string NRG
        {
            get
            {
                return this.NRGField;
            }
            set
            {
                this.NRGField = value;
            }
        }

        /// <remarks/>
        public string NRGREALE
        {
            get
            {
                return this.NRGREALEField;
            }
            set
            {
                this.NRGREALEField = value;
            }
        }
    }

    #endregion

    #region Controricorso

    /// <summary>
    /// Classe che rappreserenta i controricorsi di un ricorso
    /// </summary>
    public class Controricorso : WebServicesTypes.Parametri
    {
        private string NRGTextField;

        private string numeroricorsoField;

        /// <summary>
        /// Both dates are strings as received.
        /// </summary>
        private string dataDepositoField;

        private string dataNotificaField;

        private string tipoDepositoField;

        private string tipoAttoField;

        private string ParteField;

        private string DifensoreField;
        /// <remarks/>
        public string NRGText
        {
            get
            {
                return this.NRGTextField;
            }
            set
            {
                this.NRGTextField = value;
            }
        }

        /// <remarks/>
        public string numeroricorso
        {
            get
            {
                return this.numeroricorsoField;
            }
            set
            {
                this.numeroricorsoField = value;
            }
        }

        /// <remarks/>
        public string dataDeposito
        {
            get
            {
                return this.dataDepositoField;
            }
            set
            {
                this.dataDepositoField = value;
            }
        }

        /// <remarks/>
        public string dataNotifica
        {
            get
            {
                return this.dataNotificaField;
            }
            set
            {
                this.dataNotificaField = value;
            }
        }

        /// <remarks/>
        public string tipoDeposito
        {
            get
            {
                return this.tipoDepositoField;
            }
            set
            {
                this.tipoDepositoField = value;
            }
        }

        /// <remarks/>
        public string tipoAtto
        {
            get
            {
                return this.tipoAttoField;
            }
            set
            {
                this.tipoAttoField = value;
            }
        }

        /// <remarks/>
        public string Parte
        {
            get
            {
                return this.ParteField;
            }
            set
            {
                this.ParteField = value;
            }
        }

        /// <remarks/>
        public string Difensore
        {
            get
            {
                return this.DifensoreField;
            }
            set
            {
                this.DifensoreField = value;
            }
        }
    }

    #endregion

    #region QC_Ricorsi105Giorni_params

    /// <summary>
    /// Ritorna la classe contenente i parametri da passare al webservice per avere l'elenco dei ricorsi non depositati in 105 giorni
    /// </summary>
    public class QC_Ricorsi105Giorni_params : WebServicesTypes.Parametri
    {
        /// <summary>
        /// The only filter for this search. Null if not set.
        /// </summary>
        private string COGNOMEField;

        /// <remarks/>
        public string COGNOME
        {
            get
            {
                return this.COGNOMEField;
            }
            set
            {
                this.COGNOMEField = value;
            }
        }
    }

    #endregion

    #region Ricorso105

    /// <summary>
    /// Classe rappresenta i ricorsi che non sono stati depositati in 105 giorni
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("Ricorso105", Namespace = "", IsNullable = false)]
    public class Ricorso105 : WebServicesTypes.Parametri
    {

        /// <summary>
        /// The XmlRoot attribute fixes the root element as Ricorso105 with no namespace. The
        /// lower-case property names set the element names.
        /// </summary>
        private string nrgtextField;

        private string numeroricorsoField;

        private string dataDepositoField;

        private string partiField;

        private string numeroField;

        private string dataEmissioneField;

        private string tipoField;

        private string autoritaField;

        private string localitaField;

        /// <remarks/>
        public string nrgtext
        {
            get
            {
                return this.nrgtextField;
            }
            set
            {
                this.nrgtextField = value;
            }
        }

        /// <remarks/>
        public string numeroricorso
        {
            get
            {
                return this.numeroricorsoField;
            }
            set
            {
                this.numeroricorsoField = value;
            }
        }

        /// <remarks/>
        public string dataDeposito
        {
            get
            {
                return this.dataDepositoField;
            }
            set
            {
                this.dataDepositoField = value;
            }
        }

        /// <remarks/>
        public string parti
        {
            get
            {
                return this.partiField;
            }
            set
            {
                this.partiField = value;
            }
        }

        /// <remarks/>
        public string numero
        {
            get
            {
                return this.numeroField;
            }
            set
            {
                this.numeroField = value;
            }
        }

        /// <remarks/>
        public string dataEmissione
        {
            get
            {
                return this.dataEmissioneField;
            }
            set
            {
                this.dataEmissioneField = value;
            }
        }

        /// <remarks/>
        public string tipo
        {
            get
            {
                return this.tipoField;
            }
            set
            {
                this.tipoField = value;
            }
        }

        /// <remarks/>
        public string autorita
        {
            get
            {
                return this.autoritaField;
            }
            set
            {
                this.autoritaField = value;
            }
        }

        /// <remarks/>
        public string localita
        {
            get
            {
                return this.localitaField;
            }
            set
            {
                this.localitaField = value;
            }
        }
    }

    #endregion

    #region tutti i parametri vuoti

    /// <summary>
    /// Classe che non carica niente
    /// </summary>
    public class QC_Sezioni_params : WebServicesTypes.Parametri
    {

    }

    /// <summary>
    /// Lookup record for sections, with the same shape as QP_Sezioni.
    /// </summary>
    public class Sezioni : WebServicesTypes.Parametri
    {
        private string idparamField;

        private string siglaField;

        private string descrizioneField;

        /// <remarks/>
        public string idparam
        {
            get
            {
                return this.idparamField;
            }
            set
            {
                this.idparamField = value;
            }
        }

        /// <remarks/>
        public string sigla
        {
            get
            {
                return this.siglaField;
            }
            set
            {
                this.siglaField = value;
            }
        }

        /// <remarks/>
        public string descrizione
        {
            get
            {
                return this.descrizioneField;
            }
            set
            {
                this.descrizioneField = value;
            }
        }
    }

    /// <summary>
    /// Carries no filters. The request sends only what the base class carries.
    /// </summary>
    public class QC_Localita_params : WebServicesTypes.Parametri
    {

    }

    /// <summary>
    /// Holds only a description. There is no code field.
    /// </summary>
    public class Localita : WebServicesTypes.Parametri
    {

        private string descrizioneField;

        /// <remarks/>
        public string descrizione
        {
            get
            {
                return this.descrizioneField;
            }
            set
            {
                this.descrizioneField = value;
            }
        }
    }

    /// <summary>
    /// Has no fields of its own, like the other empty _params classes.
    /// </summary>
    public class QC_Autorita_params : WebServicesTypes.Parametri
    {
    }

    /// <summary>
    /// Same shape as Sezioni and QP_Autorita.
    /// </summary>
    public class Autorita : WebServicesTypes.Parametri
    {
        private string idparamField;

        private string siglaField;

        private string descrizioneField;

        /// <remarks/>
        public string idparam
        {
            get
            {
                return this.idparamField;
            }
            set
            {
                this.idparamField = value;
            }
        }

        /// <remarks/>
        public string sigla
        {
            get
            {
                return this.siglaField;
            }
            set
            {
                this.siglaField = value;
            }
        }

        /// <remarks/>
        public string descrizione
        {
            get
            {
                return this.descrizioneField;
            }
            set
            {
                this.descrizioneField = value;
            }
        }
    }

    /// <summary>
    /// Same NRG/NRGREALE pair as the QC_ parameter classes.
    /// </summary>
    public class QP_PartiDifensori_params : WebServicesTypes.Parametri
    {
        private string NRGField;

        private string NRGREALEField;

        /// <remarks/>
        public string NRG
        {
            get
            {
                return this.NRGField;
            }
            set
            {
                this.NRGField = value;
            }
        }

        /// <remarks/>
        public string NRGREALE
        {
            get
            {
                return this.NRGREALEField;
            }
            set
            {
                this.NRGREALEField = value;
            }
        }
    }

    public class QP_PartiDifensori : WebServicesTypes.Parametri
    {
        private string NRGTextField;

        private string numeroricorsoField;

        private string ParteField;

        private string codiceFiscaleField;

        private string DifensoreField;

        private string codiceFiscaleDifensoreField;

        /// <remarks/>
        public string NRGText
        {
            get
            {
                return this.NRGTextField;
            }
            set
            {
                this.NRGTextField = value;
            }
        }

        /// <remarks/>
        public string numeroricorso
        {
            get
            {
                return this.numeroricorsoField;
            }
            set
            {
                this.numeroricorsoField = value;
            }
        }

        /// <remarks/>
        public string Parte
        {
            get
            {
                return this.ParteField;
            }
            set
            {
                this.ParteField = value;
            }
        }

        /// <remarks/>
        public string codiceFiscale
        {
            get
            {
                return this.codiceFiscaleField;
            }
            set
            {
                this.codiceFiscaleField = value;
            }
        }

        /// <remarks/>
        public string Difensore
        {
            get
            {
                return this.DifensoreField;
            }
            set
            {
                this.DifensoreField = value;
            }
        }

        /// <remarks/>
        public string codiceFiscaleDifensore
        {
            get
            {
                return this.codiceFiscaleDifensoreField;
            }
            set
            {
                this.codiceFiscaleDifensoreField = value;
            }
        }
    }

    /// <summary>
    /// Dates here are strings, including dataRestituzione.
    /// </summary>
    public class QP_Ricorso : WebServicesTypes.Parametri
    {
        private string NRGField;

        private string NRGTextField;

        private string numeroricorsoField;

        private string dataIscrizioneField;

        private string RicorrenteField;

        private string TipoField;

        private string SezioneField;

        private string dataUdienzaField;

        private string tipoUdienzaField;

        private string AutoritaField;

        private string LocalitaField;

        private string dataRestituzioneField;

        /// <remarks/>
        public string NRG
        {
            get
            {
                return this.NRGField;
            }
            set
            {
                this.NRGField = value;
            }
        }

        /// <remarks/>
        public string NRGText
        {
            get
            {
                return this.NRGTextField;
            }
            set
            {
                this.NRGTextField = value;
            }
        }

        /// <remarks/>
        public string numeroricorso
        {
            get
            {
                return this.numeroricorsoField;
            }
            set
            {
                this.numeroricorsoField = value;
            }
        }

        /// <remarks/>
        public string dataIscrizione
        {
            get
            {
                return this.dataIscrizioneField;
            }
            set
            {
                this.dataIscrizioneField = value;
            }
        }

        /// <remarks/>
        public string Ricorrente
        {
            get
            {
                return this.RicorrenteField;
            }
            set
            {
                this.RicorrenteField = value;
            }
        }

        /// <remarks/>
        public string Tipo
        {
            get
            {
                return this.TipoField;
            }
            set
            {
                this.TipoField = value;
            }
        }

        /// <remarks/>
        public string Sezione
        {
            get
            {
                return this.SezioneField;
            }
            set
            {
                this.SezioneField = value;
            }
        }

        /// <remarks/>
        public string dataUdienza
        {
            get
            {
                return this.dataUdienzaField;
            }
            set
            {
                this.dataUdienzaField = value;
            }
        }

        /// <remarks/>
        public string tipoUdienza
        {
            get
            {
                return this.tipoUdienzaField;
            }
            set
            {
                this.tipoUdienzaField = value;
            }
        }

        /// <remarks/>
        public string Autorita
        {
            get
            {
                return this.AutoritaField;
            }
            set
            {
                this.AutoritaField = value;
            }
        }

        /// <remarks/>
        public string Localita
        {
            get
            {
                return this.LocalitaField;
            }
            set
            {
                this.LocalitaField = value;
            }
        }

        /// <remarks/>
        public string dataRestituzione
        {
            get
            {
                return this.dataRestituzioneField;
            }
            set
            {
                this.dataRestituzioneField = value;
            }
        }
    }

    /// <summary>
    /// Has no fields.
    /// </summary>
    public class QP_Sezioni_params : WebServicesTypes.Parametri
    {
    }

    public class QP_Sezioni : WebServicesTypes.Parametri
    {
        private string idparamField;

        private string siglaField;

        private string descrizioneField;

        /// <remarks/>
        public string idparam
        {
            get
            {
                return this.idparamField;
            }
            set
            {
                this.idparamField = value;
            }
        }

        /// <remarks/>
        public string sigla
        {
            get
            {
                return this.siglaField;
            }
            set
            {
                this.siglaField = value;
            }
        }

        /// <remarks/>
        public string descrizione
        {
            get
            {
                return this.descrizioneField;
            }
            set
            {
                this.descrizioneField = value;
            }
        }
    }

    /// <summary>
    /// Has no fields.
    /// </summary>
    public class QP_Autorita_params : WebServicesTypes.Parametri
    {
    }

    public class QP_Autorita : WebServicesTypes.Parametri
    {
        private string idparamField;

        private string siglaField;

        private string descrizioneField;

        /// <remarks/>
        public string idparam
        {
            get
            {
                return this.idparamField;
            }
            set
            {
                this.idparamField = value;
            }
        }

        /// <remarks/>
        public string sigla
        {
            get
            {
                return this.siglaField;
            }
            set
            {
                this.siglaField = value;
            }
        }

        /// <remarks/>
        public string descrizione
        {
            get
            {
                return this.descrizioneField;
            }
            set
            {
                this.descrizioneField = value;
            }
        }
    }

    /// <summary>
    /// Identifies the appeal by NRG/NRGREALE only.
    /// </summary>
    public class QP_EsitoRicorso_params : WebServicesTypes.Parametri
    {

        private string NRGField;

        private string NRGREALEField;

        /// <remarks/>
        public string NRG
        {
            get
            {
                return this.NRGField;
            }
            set
            {
                this.NRGField = value;
            }
        }

        /// <remarks/>
        public string NRGREALE
        {
            get
            {
                return this.NRGREALEField;
            }
            set
            {
                this.NRGREALEField = value;
            }
        }
    }

    public class QP_EsitoRicorso : WebServicesTypes.Parametri
    {

        private string NRGTextField;

        private string numeroricorsoField;

        private string SezioneField;

        private string SentenzaField;

        private string tipoSentenzaField;

        private string testoField;

        /// <remarks/>
        public string NRGText
        {
            get
            {
                return this.NRGTextField;
            }
            set
            {
                this.NRGTextField = value;
            }
        }

        /// <remarks/>
        public string numeroricorso
        {
            get
            {
                return this.numeroricorsoField;
            }
            set
            {
                this.numeroricorsoField = value;
            }
        }

        /// <remarks/>
        public string Sezione
        {
            get
            {
                return this.SezioneField;
            }
            set
            {
                this.SezioneField = value;
            }
        }

        /// <remarks/>
        public string Sentenza
        {
            get
            {
                return this.SentenzaField;
            }
            set
            {
                this.SentenzaField = value;
            }
        }

        /// <remarks/>
        public string tipoSentenza
        {
            get
            {
                return this.tipoSentenzaField;
            }
            set
            {
                this.tipoSentenzaField = value;
            }
        }

        /// <remarks/>
        public string testo
        {
            get
            {
                return this.testoField;
            }
            set
            {
                this.testoField = value;
            }
        }
    }

    public class QP_ProvvedimentiImpugnati_params : WebServicesTypes.Parametri
    {
        private string NRGField;

        private string NRGREALEField;

        /// <remarks/>
        public string NRG
        {
            get
            {
                return this.NRGField;
            }
            set
            {
                this.NRGField = value;
            }
        }

        /// <remarks/>
        public string NRGREALE
        {
            get
            {
                return this.NRGREALEField;
            }
            set
            {
                this.NRGREALEField = value;
            }
        }
    }

    public class QP_ProvvedimentoImpugnato : WebServicesTypes.Parametri
    {

        private string NRGTextField;

        private string numeroricorsoField;

        private string AutoritaField;

        private string LocalitaField;

        private string NumeroField;

        private string DataField;

        private string TipoField;

        /// <remarks/>
        public string NRGText
        {
            get
            {
                return this.NRGTextField;
            }
            set
            {
                this.NRGTextField = value;
            }
        }

        /// <remarks/>
        public string numeroricorso
        {
            get
            {
                return this.numeroricorsoField;
            }
            set
            {
                this.numeroricorsoField = value;
            }
        }

        /// <remarks/>
        public string Autorita
        {
            get
            {
                return this.AutoritaField;
            }
            set
            {
                this.AutoritaField = value;
            }
        }

        /// <remarks/>
        public string Localita
        {
            get
            {
                return this.LocalitaField;
            }
            set
            {
                this.LocalitaField = value;
            }
        }

        /// <remarks/>
        public string Numero
        {
            get
            {
                return this.NumeroField;
            }
            set
            {
                this.NumeroField = value;
            }
        }

        /// <remarks/>
        public string Data
        {
            get
            {
                return this.DataField;
            }
            set
            {
                this.DataField = value;
            }
        }

        /// <remarks/>
        public string Tipo
        {
            get
            {
                return this.TipoField;
            }
            set
            {
                this.TipoField = value;
            }
        }
    }

    /// <summary>
    /// Has no fields.
    /// </summary>
    public class QP_Localita_params : WebServicesTypes.Parametri
    {
    }

    public class QP_Localita : WebServicesTypes.Parametri
    {
        private string descrizioneField;

        /// <remarks/>
        public string descrizione
        {
            get
            {
                return this.descrizioneField;
            }
            set
            {
                this.descrizioneField = value;
            }
        }
    }

    /// <summary>
    /// Uses the same NRG/NRGREALE pair.
    /// </summary>
    public class QP_ElencoRestituzioni_params : WebServicesTypes.Parametri
    {
        private string NRGField;

        private string NRGREALEField;

        /// <remarks/>
        public string NRG
        {
            get
            {
                return this.NRGField;
            }
            set
            {
                this.NRGField = value;
            }
        }

        /// <remarks/>
        public string NRGREALE
        {
            get
            {
                return this.NRGREALEField;
            }
            set
            {
                this.NRGREALEField = value;
            }
        }
    }

    /// <summary>
    /// Counts such as Volumi and Cartelle are strings, with no numeric check.
    /// </summary>
    public class QP_Restituzione : WebServicesTypes.Parametri
    {

        private string NRGTextField;

        private string numeroricorsoField;

        private string dataRestituzioneField;

        private string tipoRestituzioneField;

        private string VolumiField;

        private string CartelleField;

        private string DestinatarioField;

        private string LocalitaField;

        private string dataConsegnaField;

        private string AssicurataField;

        /// <remarks/>
        public string NRGText
        {
            get
            {
                return this.NRGTextField;
            }
            set
            {
                this.NRGTextField = value;
            }
        }

        /// <remarks/>
        public string numeroricorso
        {
            get
            {
                return this.numeroricorsoField;
            }
            set
            {
                this.numeroricorsoField = value;
            }
        }

        /// <remarks/>
        public string dataRestituzione
        {
            get
            {
                return this.dataRestituzioneField;
            }
            set
            {
                this.dataRestituzioneField = value;
            }
        }

        /// <remarks/>
        public string tipoRestituzione
        {
            get
            {
                return this.tipoRestituzioneField;
            }
            set
            {
                this.tipoRestituzioneField = value;
            }
        }

        /// <remarks/>
        public string Volumi
        {
            get
            {
                return this.VolumiField;
            }
            set
            {
                this.VolumiField = value;
            }
        }

        /// <remarks/>
        public string Cartelle
        {
            get
            {
                return this.CartelleField;
            }
            set
            {
                this.CartelleField = value;
            }
        }

        /// <remarks/>
        public string Destinatario
        {
            get
            {
                return this.DestinatarioField;
            }
            set
            {
                this.DestinatarioField = value;
            }
        }

        /// <remarks/>
        public string Localita
        {
            get
            {
                return this.LocalitaField;
            }
            set
            {
                this.LocalitaField = value;
            }
        }

        /// <remarks/>
        public string dataConsegna
        {
            get
            {
                return this.dataConsegnaField;
            }
            set
            {
                this.dataConsegnaField = value;
            }
        }

        /// <remarks/>
        public string Assicurata
        {
            get
            {
                return this.AssicurataField;
            }
            set
            {
                this.AssicurataField = value;
            }
        }
    }



    /// <summary>
    /// Same key pair as the other appeal queries.
    /// </summary>
    public class QP_UdienzeRicorso_params : WebServicesTypes.Parametri
    {
        private string NRGField;

        private string NRGREALEField;

        /// <remarks/>
        public string NRG
        {
            get
            {
                return this.NRGField;
            }
            set
            {
                this.NRGField = value;
            }
        }

        /// <remarks/>
        public string NRGREALE
        {
            get
            {
                return this.NRGREALEField;
            }
            set
            {
                this.NRGREALEField = value;
            }
        }
    }

    /// <summary>
    /// Like UdienzeRicorso, but without Relatore.
    /// </summary>
    public class QP_UdienzeRicorso : WebServicesTypes.Parametri
    {
        private string NRGTextField;

        private string numeroricorsoField;

        private string DataField;

        private string TipoField;

        private string SezioneField;

        private string tipoProvvedimentoField;

        private string statoRicorsoField;

        private string SentenzaSezionaleField;

        private string RaccoltaGeneraleField;

        private string dataPubblicazioneField;

        private string testoField;

        private string idsentenzaField;

        /// <remarks/>
        public string NRGText
        {
            get
            {
                return this.NRGTextField;
            }
            set
            {
                this.NRGTextField = value;
            }
        }

        /// <remarks/>
        public string numeroricorso
        {
            get
            {
                return this.numeroricorsoField;
            }
            set
            {
                this.numeroricorsoField = value;
            }
        }

        /// <remarks/>
        public string Data
        {
            get
            {
                return this.DataField;
            }
            set
            {
                this.DataField = value;
            }
        }

        /// <remarks/>
        public string Tipo
        {
            get
            {
                return this.TipoField;
            }
            set
            {
                this.TipoField = value;
            }
        }

        /// <remarks/>
        public string Sezione
        {
            get
            {
                return this.SezioneField;
            }
            set
            {
                this.SezioneField = value;
            }
        }

        /// <remarks/>
        public string tipoProvvedimento
        {
            get
            {
                return this.tipoProvvedimentoField;
            }
            set
            {
                this.tipoProvvedimentoField = value;
            }
        }

        /// <remarks/>
        public string statoRicorso
        {
            get
            {
                return this.statoRicorsoField;
            }
            set
            {
                this.statoRicorsoField = value;
            }
        }

        /// <remarks/>
        public string SentenzaSezionale
        {
            get
            {
                return this.SentenzaSezionaleField;
            }
            set
            {
                this.SentenzaSezionaleField = value;
            }
        }

        /// <remarks/>
        public string RaccoltaGenerale
        {
            get
            {
                return this.RaccoltaGeneraleField;
            }
            set
            {
                this.RaccoltaGeneraleField = value;
            }
        }

        /// <remarks/>
        public string dataPubblicazione
        {
            get
            {
                return this.dataPubblicazioneField;
            }
            set
            {
                this.dataPubblicazioneField = value;
            }
        }

        /// <remarks/>
        public string testo
        {
            get
            {
                return this.testoField;
            }
            set
            {
                this.testoField = value;
            }
        }

        /// <remarks/>
        public string idsentenza
        {
            get
            {
                return this.idsentenzaField;
            }
            set
            {
                this.idsentenzaField = value;
            }
        }
    }

    #endregion

    #region DownloadDocumento

    /// <summary>
    /// Unlike the other DownloadDocumento_params classes, this one selects the document by judgment
    /// year and number instead of a document id.
    /// </summary>
    public class DownloadDocumento_params : WebServicesTypes.Parametri
    {

        private string idUtenteCorrenteField;

        private string AnnoSentenzaField;

        private string NumeroSentenzaField;

        private string codicePraticaField;

        private string nomeFileFinaleField;

        /// <remarks/>
        public string idUtenteCorrente
        {
            get
            {
                return this.idUtenteCorrenteField;
            }
            set
            {
                this.idUtenteCorrenteField = value;
            }
        }

        /// <remarks/>
        public string AnnoSentenza
        {
            get
            {
                return this.AnnoSentenzaField;
            }
            set
            {
                this.AnnoSentenzaField = value;
            }
        }

        /// <remarks/>
        public string NumeroSentenza
        {
            get
            {
                return this.NumeroSentenzaField;
            }
            set
            {
                this.NumeroSentenzaField = value;
            }
        }

        /// <remarks/>
        public string codicePratica
        {
            get
            {
                return this.codicePraticaField;
            }
            set
            {
                this.codicePraticaField = value;
            }
        }

        /// <remarks/>
        public string nomeFileFinale
        {
            get
            {
                return this.nomeFileFinaleField;
            }
            set
            {
                this.nomeFileFinaleField = value;
            }
        }
    }

    #endregion

    /// <summary>
    /// Parametri per l'elenco dei ricorsi penali; come QC_Ricorsi_params ma con il filtro sulla
    /// data di iscrizione al posto di quella di deposito.
    /// </summary>
    public class QP_Ricorsi_params : WebServicesTypes.Parametri
    {
        public string NRG;
        public string NRGREALE;
        public System.Nullable<System.DateTime> DATAUD_DA;
        public System.Nullable<System.DateTime> DATAUD_AL;
        public System.Nullable<System.DateTime> DATAISCR_DA;
        public System.Nullable<System.DateTime> DATAISCR_AL;
        public string DETDIFEN;
    }
}
