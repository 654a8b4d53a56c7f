using System.Linq;

namespace SiecicTypes
{
    #region BeniMobili

    /// <summary>
    /// Classe che racchiude le informazioni su un bene mobile
    /// </summary>
    public class BeniMobili : WebServicesTypes.Parametri
    {

        /// <remarks/>
        public string debitori;

        /// <remarks/>
        public string descrizione;

        /// <remarks/>
        public string statoDiritto;

        /// <remarks/>
        public string classe;

        /// <remarks/>
        public string quantita;

        /// <remarks/>
        public string unitaDiMisura;

        /// <remarks/>
        public string stima;
    }

    #endregion

    #region ElencoIncarichi_params

    /// <summary>
    /// Parametri di ricerca dell'elenco degli incarichi di un fascicolo
    /// </summary>
    public class ElencoIncarichi_params : WebServicesTypes.ParametriRichiesta
    {

        /// <remarks/>
        public string idDfa;
    }

    #endregion

    #region Incarico

    /// <summary>
    /// Classe che racchiude le informazioni principali di un incarico
    /// </summary>
    public class Incarico : WebServicesTypes.Parametri
    {

        /// <summary>
        /// A DateTime that is never assigned holds DateTime.MinValue, not null. An appointment with
        /// no end date cannot be told apart from one explicitly set to that value.
        /// </summary>
        /// <summary>
        /// Left at DateTime.MinValue when the service sends no end date. Test for that before
        /// showing or comparing it.
        /// </summary>
        /// <remarks/>
        public string idIncarico;

        /// <remarks/>
        public string tipo;

        /// <remarks/>
        public string nominativo;

        /// <remarks/>
        public System.DateTime dataNomina;

        /// <remarks/>
        public System.DateTime dataFineIncarico;
    }

    #endregion

    #region ProfiloIncarico_params

    /// <summary>
    /// Parametri di ricerca del profilo di un incarico
    /// </summary>
    public class ProfiloIncarico_params : WebServicesTypes.ParametriRichiesta
    {

        /// <remarks/>
        public string idDfa;

        /// <remarks/>
        public string idIncarico;
    }

    #endregion

    #region ProfiloIncarico

    /// <summary>
    /// Classe che racchiude il profilo di un incarico
    /// </summary>
    public class ProfiloIncarico : WebServicesTypes.Parametri
    {

        /// <summary>
        /// All dates in this profile are non-nullable. Any date missing from the response reads as
        /// DateTime.MinValue.
        /// </summary>
        /// <remarks/>
        public string idIncarico;

        /// <remarks/>
        public string tipo;

        /// <remarks/>
        public string nominativo;

        /// <remarks/>
        public string quesito;

        /// <remarks/>
        public System.DateTime dataNomina;

        /// <remarks/>
        public System.DateTime dataScadenza;

        /// <remarks/>
        public System.DateTime dataDeposito;

        /// <remarks/>
        public System.DateTime dataLiquidazione;

        /// <remarks/>
        public System.DateTime dataRevoca;

        /// <remarks/>
        public System.DateTime dataFineIncarico;
    }

    #endregion

    #region ProfiloFascicolo_params

    /// <summary>
    /// Parametri di ricerca delle informazioni di profilo di un fascicolo
    /// </summary>
    public class ProfiloFascicolo_params : WebServicesTypes.ParametriRichiesta
    {

        /// <summary>
        /// Both flags default to false, so the previous case and its deadlines are not requested
        /// unless set.
        /// </summary>
        /// <remarks/>
        public string anno;

        /// <remarks/>
        public int numero;

        /// <remarks/>
        public int subpro;

        /// <remarks/>
        public bool fascPrecedente;

        /// <remarks/>
        public bool scadTermini;

        /// <remarks/>
        public string idDfa;
    }

    #endregion

    #region ElencoDocumenti_params

    /// <summary>
    /// parametri di inout per la ricerca dell'elenco dei documenti di un fascicolo
    /// </summary>
    /// <param name="idDfa">id del documento</param>
    [System.Xml.Serialization.XmlRootAttribute("ElencoDocumenti", Namespace = "", IsNullable = false)]
    public class ElencoDocumenti_params : WebServicesTypes.ParametriRichiesta
    {

        /// <summary>
        /// The XmlRoot attribute fixes the root element name to ElencoDocumenti with no namespace.
        /// Renaming the class does not change the XML.
        /// </summary>
        /// <remarks/>
        public string idDfa;
    }
    #endregion

    #region DownloadDocumento_params

    /// <summary>
    /// Parametri da passare al webservice per avere il documento scelto lato client
    /// </summary>
    public class DownloadDocumento_params : WebServicesTypes.Parametri
    {

        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        /// <remarks/>
        public string idUtenteCorrente;

        /// <remarks/>
        public string idDoc;

        /// <remarks/>
        public bool original;

        /// <remarks/>
        public string codicePratica;

        /// <remarks/>
        public string nomeFileFinale;
    }

    #endregion

    #region RicercaArchivioEI_params

    /// <summary>
    /// Parametri di ricerca nell'archivio delle esecuzioni immobiliari
    /// </summary>
    public class RicercaArchivioEI_params : WebServicesTypes.ParametriRichiesta
    {

        /// <summary>
        /// Defaults to false. A search for a natural person must set it explicitly.
        /// </summary>
        /// <remarks/>
        public string idRuoloJPW;

        /// <remarks/>
        public string denominazione;

        /// <remarks/>
        public string cognome;

        /// <remarks/>
        public string nome;

        /// <remarks/>
        public string codFiscale;

        /// <remarks/>
        public bool personaFisica;
    }

    #endregion

    #region RicercaArchivioPC_params

    /// <summary>
    /// Parametri di ricerca nell'archivio delle procedure concorsuali
    /// </summary>
    public class RicercaArchivioPC_params : WebServicesTypes.ParametriRichiesta
    {

        /// <summary>
        /// Defaults to false, as in the EI archive search.
        /// </summary>
        /// <remarks/>
        public string idRuoloJPW;

        /// <remarks/>
        public string denominazione;

        /// <remarks/>
        public string cognome;

        /// <remarks/>
        public string nome;

        /// <remarks/>
        public string codFiscale;

        /// <remarks/>
        public bool personaFisica;
    }

    #endregion

    #region TestWS_params

    /// <summary>
    /// parametri del test del webservice
    /// </summary>
    public class TestWS_params : WebServicesTypes.Parametri
    {

        /// <remarks/>
        public string idUfficio;
    }

    #endregion

}
