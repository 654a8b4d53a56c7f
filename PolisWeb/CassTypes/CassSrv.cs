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
        /// <remarks/>
        public string idUfficio;
    }

    #endregion

    #region NotificaDaRitiro

    /// <summary>
    /// Classe che racchiude i campi delle notifiche da ritirare
    /// </summary>
    public class NotificaDaRitiro : WebServicesTypes.Parametri
    {

        /// <summary>
        /// Year and number are kept as strings, as delivered.
        /// </summary>
        /// <summary>
        /// The field name differs in spelling from the descevento property that exposes it. The XML
        /// element follows the property name.
        /// </summary>
        private string deseceventoField;

        /// <summary>
        /// These dates are non-nullable. A missing value reads as DateTime.MinValue.
        /// </summary>
        private string motivazioneField;

        /// <remarks/>
        public string idFascicolo;

        /// <remarks/>
        public string idUfficio;

        /// <remarks/>
        public string anno;

        /// <remarks/>
        public string numero;

        /// <remarks/>
        public string numeroanno;

        /// <remarks/>
        public string subprocedimento;

        /// <remarks/>
        public string descOggettoRito;

        /// <remarks/>
        public string idInvioMsg;

        /// <remarks/>
        public string idRicevuta;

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
        public System.DateTime dataevento;

        /// <remarks/>
        public System.DateTime dataregevento;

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
        /// <summary>
        /// The date filters are nullable, so each bound can be left unset (null). This differs from
        /// the DateTime fields used in the other services.
        /// </summary>
        /// <remarks/>
        public string NRG;

        /// <remarks/>
        public string NRGREALE;

        /// <remarks/>
        public System.Nullable<System.DateTime> DATADEP_DA;

        /// <remarks/>
        public System.Nullable<System.DateTime> DATADEP_AL;

        /// <remarks/>
        public System.Nullable<System.DateTime> DATAUD_DA;

        /// <remarks/>
        public System.Nullable<System.DateTime> DATAUD_AL;

        /// <remarks/>
        public System.Nullable<System.DateTime> DATAPUB_DA;

        /// <remarks/>
        public System.Nullable<System.DateTime> DATAPUB_AL;

        /// <remarks/>
        public string DETDIFEN;

        /// <remarks/>
        public string DETRICO;

        /// <remarks/>
        public string DETPARTI;

        /// <remarks/>
        public string SEZIONE;

        /// <remarks/>
        public string AUTORITA;

        /// <remarks/>
        public string LOCALITA;
    }

    #endregion

    #region Ricorso

    /// <summary>
    /// Classe che racchiude le informazioni su un ricorso
    /// </summary>
    public class Ricorso : WebServicesTypes.Parametri
    {

        /// <summary>
        /// Dates in these supreme-court records are plain strings, with no parsing or validation
        /// here.
        /// </summary>
        /// <summary>
        /// A string as received, with no DateTime conversion.
        /// </summary>
        /// <remarks/>
        public string NRG;

        /// <remarks/>
        public string NRGText;

        /// <remarks/>
        public string numeroricorso;

        /// <remarks/>
        public string dataDeposito;

        /// <remarks/>
        public string Parti;

        /// <remarks/>
        public string Sezione;

        /// <remarks/>
        public string Materia;

        /// <remarks/>
        public string Autorita;

        /// <remarks/>
        public string Localita;

        /// <remarks/>
        public string dataUdienza;

        /// <remarks/>
        public string tipoUdienza;
    }

    #endregion

    #region QC_UdienzeRicorso_params

    /// <summary>
    /// Ritorna la classe contenente i parametri da passare al webservice per la ricerca delle udienze di un ricorso
    /// </summary>
    public class QC_UdienzeRicorso_params : WebServicesTypes.Parametri
    {
        /// <remarks/>
        public string NRG;

        /// <remarks/>
        public string NRGREALE;
    }

    #endregion

    #region UdienzeRicorso

    /// <summary>
    /// Classe che racchiude le informazioni sulle udienze di un ricorso in cassazione
    /// </summary>
    public class UdienzeRicorso : WebServicesTypes.Parametri
    {

        /// <summary>
        /// A string date. Sorting it sorts text, not time.
        /// </summary>
        /// <summary>
        /// A string as received.
        /// </summary>
        /// <remarks/>
        public string NRGText;

        /// <remarks/>
        public string numeroricorso;

        /// <remarks/>
        public string Data;

        /// <remarks/>
        public string Relatore;

        /// <remarks/>
        public string Tipo;

        /// <remarks/>
        public string Sezione;

        /// <remarks/>
        public string tipoProvvedimento;

        /// <remarks/>
        public string statoRicorso;

        /// <remarks/>
        public string SentenzaSezionale;

        /// <remarks/>
        public string RaccoltaGenerale;

        /// <remarks/>
        public string dataPubblicazione;

        /// <remarks/>
        public string testo;

        /// <remarks/>
        public string idsentenza;
    }

    #endregion

    #region QC_EsitoRicorso_params

    /// <summary>
    /// Ritorna la classe contenente i parametri da passare al webservice per avere l'esito di un ricorso
    /// </summary>
    public class QC_EsitoRicorso_params : WebServicesTypes.Parametri
    {

        /// <remarks/>
        public string NRG;

        /// <remarks/>
        public string NRGREALE;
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
        /// <remarks/>
        public string NRGText;

        /// <remarks/>
        public string numeroricorso;

        /// <remarks/>
        public string Sezione;

        /// <remarks/>
        public string Sentenza;

        /// <remarks/>
        public string tipoSentenza;

        /// <remarks/>
        public string testo;
    }

    #endregion

    #region QC_ProvvedimentiImpugnati_params

    /// <summary>
    /// Ritorna la classe contenente i parametri da passare al webservice per avere l'elenco dei provvedimenti impugnati di un ricorso
    /// </summary>
    public class QC_ProvvedimentiImpugnati_params : WebServicesTypes.Parametri
    {

        /// <remarks/>
        public string NRG;

        /// <remarks/>
        public string NRGREALE;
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
        /// <remarks/>
        public string NRGText;

        /// <remarks/>
        public string numeroricorso;

        /// <remarks/>
        public string Autorita;

        /// <remarks/>
        public string Localita;

        /// <remarks/>
        public string Numero;

        /// <remarks/>
        public string Data;

        /// <remarks/>
        public string Tipo;
    }

    #endregion

    #region QC_PartiRicorso_params

    /// <summary>
    /// Ritorna la classe contenente i parametri da passare al webservice per avere l'elenco delle parti di un ricorso
    /// </summary>
    public class QC_PartiRicorso_params : WebServicesTypes.Parametri
    {

        /// <remarks/>
        public string NRG;

        /// <remarks/>
        public string NRGREALE;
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
        /// <remarks/>
        public string NRGText;

        /// <remarks/>
        public string numeroricorso;

        /// <remarks/>
        public string Nominativo;

        /// <remarks/>
        public string CodiceFiscale;

        /// <remarks/>
        public string Tipo;

        /// <remarks/>
        public string Difensore;

        /// <remarks/>
        public string codiceFiscaleDifensore;
    }

    #endregion

    #region QC_DifensoriRicorso_params

    /// <summary>
    /// Ritorna la classe contenente i campi da passare al webservice per avere l'elenco dei difensori di uno specifico ricorso
    /// </summary>
    public class QC_DifensoriRicorso_params : WebServicesTypes.Parametri
    {

        /// <remarks/>
        public string NRG;

        /// <remarks/>
        public string NRGREALE;
    }

    #endregion

    #region DifensoriRicorso

    /// <summary>
    /// Classe che rappresenta i difensodi di uno specifico ricorso
    /// </summary>
    public class DifensoriRicorso : WebServicesTypes.Parametri
    {

        /// <remarks/>
        public string NRGText;

        /// <remarks/>
        public string numeroricorso;

        /// <remarks/>
        public string Nominativo;

        /// <remarks/>
        public string codiceFiscale;

        /// <remarks/>
        public string Tipo;

        /// <remarks/>
        public string Parte;

        /// <remarks/>
        public string codiceFiscaleParte;
    }

    #endregion

    #region QC_ElencoMemorie_params

    /// <summary>
    /// Ritorna la classe contennte i parametri per avere l'elenco delle memorie relativa ad un ricorso
    /// </summary>
    public class QC_ElencoMemorie_params : WebServicesTypes.Parametri
    {

        /// <remarks/>
        public string NRG;

        /// <remarks/>
        public string NRGREALE;
    }

    #endregion

    #region MemorieRicorso

    /// <summary>
    /// Classe che racchiude la memoria di un ricorso
    /// </summary>
    public class MemorieRicorso : WebServicesTypes.Parametri
    {

        /// <summary>
        /// A string date, not parsed.
        /// </summary>
        /// <remarks/>
        public string NRGText;

        /// <remarks/>
        public string numeroricorso;

        /// <remarks/>
        public string dataDeposito;

        /// <remarks/>
        public string Note;
    }

    #endregion

    #region QC_Controricorso_params

    /// <summary>
    /// Ritorna la classe contenente i parametri da passare al webservice per avere l'elenco dei controricorsi di un ricorso
    /// </summary>
    public class QC_Controricorso_params : WebServicesTypes.Parametri
    {

        /// <remarks/>
        public string NRG;

        /// <remarks/>
        public string NRGREALE;
    }

    #endregion

    #region Controricorso

    /// <summary>
    /// Classe che rappreserenta i controricorsi di un ricorso
    /// </summary>
    public class Controricorso : WebServicesTypes.Parametri
    {
        /// <summary>
        /// Both dates are strings as received.
        /// </summary>
        /// <remarks/>
        public string NRGText;

        /// <remarks/>
        public string numeroricorso;

        /// <remarks/>
        public string dataDeposito;

        /// <remarks/>
        public string dataNotifica;

        /// <remarks/>
        public string tipoDeposito;

        /// <remarks/>
        public string tipoAtto;

        /// <remarks/>
        public string Parte;

        /// <remarks/>
        public string Difensore;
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
        /// <remarks/>
        public string COGNOME;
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
        /// <remarks/>
        public string nrgtext;

        /// <remarks/>
        public string numeroricorso;

        /// <remarks/>
        public string dataDeposito;

        /// <remarks/>
        public string parti;

        /// <remarks/>
        public string numero;

        /// <remarks/>
        public string dataEmissione;

        /// <remarks/>
        public string tipo;

        /// <remarks/>
        public string autorita;

        /// <remarks/>
        public string localita;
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
        /// <remarks/>
        public string idparam;

        /// <remarks/>
        public string sigla;

        /// <remarks/>
        public string descrizione;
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

        /// <remarks/>
        public string descrizione;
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
        /// <remarks/>
        public string idparam;

        /// <remarks/>
        public string sigla;

        /// <remarks/>
        public string descrizione;
    }

    /// <summary>
    /// Same NRG/NRGREALE pair as the QC_ parameter classes.
    /// </summary>
    public class QP_PartiDifensori_params : WebServicesTypes.Parametri
    {
        /// <remarks/>
        public string NRG;

        /// <remarks/>
        public string NRGREALE;
    }

    public class QP_PartiDifensori : WebServicesTypes.Parametri
    {
        /// <remarks/>
        public string NRGText;

        /// <remarks/>
        public string numeroricorso;

        /// <remarks/>
        public string Parte;

        /// <remarks/>
        public string codiceFiscale;

        /// <remarks/>
        public string Difensore;

        /// <remarks/>
        public string codiceFiscaleDifensore;
    }

    /// <summary>
    /// Dates here are strings, including dataRestituzione.
    /// </summary>
    public class QP_Ricorso : WebServicesTypes.Parametri
    {
        /// <remarks/>
        public string NRG;

        /// <remarks/>
        public string NRGText;

        /// <remarks/>
        public string numeroricorso;

        /// <remarks/>
        public string dataIscrizione;

        /// <remarks/>
        public string Ricorrente;

        /// <remarks/>
        public string Tipo;

        /// <remarks/>
        public string Sezione;

        /// <remarks/>
        public string dataUdienza;

        /// <remarks/>
        public string tipoUdienza;

        /// <remarks/>
        public string Autorita;

        /// <remarks/>
        public string Localita;

        /// <remarks/>
        public string dataRestituzione;
    }

    /// <summary>
    /// Has no fields.
    /// </summary>
    public class QP_Sezioni_params : WebServicesTypes.Parametri
    {
    }

    public class QP_Sezioni : WebServicesTypes.Parametri
    {
        /// <remarks/>
        public string idparam;

        /// <remarks/>
        public string sigla;

        /// <remarks/>
        public string descrizione;
    }

    /// <summary>
    /// Has no fields.
    /// </summary>
    public class QP_Autorita_params : WebServicesTypes.Parametri
    {
    }

    public class QP_Autorita : WebServicesTypes.Parametri
    {
        /// <remarks/>
        public string idparam;

        /// <remarks/>
        public string sigla;

        /// <remarks/>
        public string descrizione;
    }

    /// <summary>
    /// Identifies the appeal by NRG/NRGREALE only.
    /// </summary>
    public class QP_EsitoRicorso_params : WebServicesTypes.Parametri
    {

        /// <remarks/>
        public string NRG;

        /// <remarks/>
        public string NRGREALE;
    }

    public class QP_EsitoRicorso : WebServicesTypes.Parametri
    {

        /// <remarks/>
        public string NRGText;

        /// <remarks/>
        public string numeroricorso;

        /// <remarks/>
        public string Sezione;

        /// <remarks/>
        public string Sentenza;

        /// <remarks/>
        public string tipoSentenza;

        /// <remarks/>
        public string testo;
    }

    public class QP_ProvvedimentiImpugnati_params : WebServicesTypes.Parametri
    {
        /// <remarks/>
        public string NRG;

        /// <remarks/>
        public string NRGREALE;
    }

    public class QP_ProvvedimentoImpugnato : WebServicesTypes.Parametri
    {

        /// <remarks/>
        public string NRGText;

        /// <remarks/>
        public string numeroricorso;

        /// <remarks/>
        public string Autorita;

        /// <remarks/>
        public string Localita;

        /// <remarks/>
        public string Numero;

        /// <remarks/>
        public string Data;

        /// <remarks/>
        public string Tipo;
    }

    /// <summary>
    /// Has no fields.
    /// </summary>
    public class QP_Localita_params : WebServicesTypes.Parametri
    {
    }

    public class QP_Localita : WebServicesTypes.Parametri
    {
        /// <remarks/>
        public string descrizione;
    }

    /// <summary>
    /// Uses the same NRG/NRGREALE pair.
    /// </summary>
    public class QP_ElencoRestituzioni_params : WebServicesTypes.Parametri
    {
        /// <remarks/>
        public string NRG;

        /// <remarks/>
        public string NRGREALE;
    }

    /// <summary>
    /// Counts such as Volumi and Cartelle are strings, with no numeric check.
    /// </summary>
    public class QP_Restituzione : WebServicesTypes.Parametri
    {

        /// <remarks/>
        public string NRGText;

        /// <remarks/>
        public string numeroricorso;

        /// <remarks/>
        public string dataRestituzione;

        /// <remarks/>
        public string tipoRestituzione;

        /// <remarks/>
        public string Volumi;

        /// <remarks/>
        public string Cartelle;

        /// <remarks/>
        public string Destinatario;

        /// <remarks/>
        public string Localita;

        /// <remarks/>
        public string dataConsegna;

        /// <remarks/>
        public string Assicurata;
    }



    /// <summary>
    /// Same key pair as the other appeal queries.
    /// </summary>
    public class QP_UdienzeRicorso_params : WebServicesTypes.Parametri
    {
        /// <remarks/>
        public string NRG;

        /// <remarks/>
        public string NRGREALE;
    }

    /// <summary>
    /// Like UdienzeRicorso, but without Relatore.
    /// </summary>
    public class QP_UdienzeRicorso : WebServicesTypes.Parametri
    {
        /// <remarks/>
        public string NRGText;

        /// <remarks/>
        public string numeroricorso;

        /// <remarks/>
        public string Data;

        /// <remarks/>
        public string Tipo;

        /// <remarks/>
        public string Sezione;

        /// <remarks/>
        public string tipoProvvedimento;

        /// <remarks/>
        public string statoRicorso;

        /// <remarks/>
        public string SentenzaSezionale;

        /// <remarks/>
        public string RaccoltaGenerale;

        /// <remarks/>
        public string dataPubblicazione;

        /// <remarks/>
        public string testo;

        /// <remarks/>
        public string idsentenza;
    }

    #endregion

    #region DownloadDocumento

    /// <summary>
    /// Unlike the other DownloadDocumento_params classes, this one selects the document by judgment
    /// year and number instead of a document id.
    /// </summary>
    public class DownloadDocumento_params : WebServicesTypes.Parametri
    {

        /// <remarks/>
        public string idUtenteCorrente;

        /// <remarks/>
        public string AnnoSentenza;

        /// <remarks/>
        public string NumeroSentenza;

        /// <remarks/>
        public string codicePratica;

        /// <remarks/>
        public string nomeFileFinale;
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
