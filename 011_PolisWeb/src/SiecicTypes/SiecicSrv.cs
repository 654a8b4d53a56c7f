using System.Linq;

namespace SiecicTypes
{
    #region BeniMobili

    /// <summary>
    /// Classe che racchiude le informazioni su un bene mobile
    /// </summary>
    public class BeniMobili : WebServicesTypes.Parametri
    {

        private string debitoriField;

        private string descrizioneField;

        private string statoDirittoField;

        private string classeField;

        private string quantitaField;

        private string unitaDiMisuraField;

        private string stimaField;

        /// <remarks/>
        public string debitori
        {
            get
            {
                return this.debitoriField;
            }
            set
            {
                this.debitoriField = value;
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

        /// <remarks/>
        public string statoDiritto
        {
            get
            {
                return this.statoDirittoField;
            }
            set
            {
                this.statoDirittoField = value;
            }
        }

        /// <remarks/>
        public string classe
        {
            get
            {
                return this.classeField;
            }
            set
            {
                this.classeField = value;
            }
        }

        /// <remarks/>
        public string quantita
        {
            get
            {
                return this.quantitaField;
            }
            set
            {
                this.quantitaField = value;
            }
        }

        /// <remarks/>
        public string unitaDiMisura
        {
            get
            {
                return this.unitaDiMisuraField;
            }
            set
            {
                this.unitaDiMisuraField = value;
            }
        }

        /// <remarks/>
        public string stima
        {
            get
            {
                return this.stimaField;
            }
            set
            {
                this.stimaField = value;
            }
        }
    }

    #endregion

    #region ElencoIncarichi_params

    /// <summary>
    /// Parametri di ricerca dell'elenco degli incarichi di un fascicolo
    /// </summary>
    public class ElencoIncarichi_params : WebServicesTypes.ParametriRichiesta
    {

        private string idDfaField;

        /// <remarks/>
        public string idDfa
        {
            get
            {
                return this.idDfaField;
            }
            set
            {
                this.idDfaField = value;
            }
        }
    }

    #endregion

    #region Incarico

    /// <summary>
    /// Classe che racchiude le informazioni principali di un incarico
    /// </summary>
    public class Incarico : WebServicesTypes.Parametri
    {

        private string idIncaricoField;

        private string tipoField;

        private string nominativoField;

        /// <summary>
        /// A DateTime that is never assigned holds DateTime.MinValue, not null. An appointment with
        /// no end date cannot be told apart from one explicitly set to that value.
        /// </summary>
        private System.DateTime dataNominaField;

        /// <summary>
        /// Left at DateTime.MinValue when the service sends no end date. Test for that before
        /// showing or comparing it.
        /// </summary>
        private System.DateTime dataFineIncaricoField;

        /// <remarks/>
        public string idIncarico
        {
            get
            {
                return this.idIncaricoField;
            }
            set
            {
                this.idIncaricoField = value;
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
        public string nominativo
        {
            get
            {
                return this.nominativoField;
            }
            set
            {
                this.nominativoField = value;
            }
        }

        /// <remarks/>
        public System.DateTime dataNomina
        {
            get
            {
                return this.dataNominaField;
            }
            set
            {
                this.dataNominaField = value;
            }
        }

        /// <remarks/>
        public System.DateTime dataFineIncarico
        {
            get
            {
                return this.dataFineIncaricoField;
            }
            set
            {
                this.dataFineIncaricoField = value;
            }
        }
    }

    #endregion

    #region ProfiloIncarico_params

    /// <summary>
    /// Parametri di ricerca del profilo di un incarico
    /// </summary>
    public class ProfiloIncarico_params : WebServicesTypes.ParametriRichiesta
    {

        private string idDfaField;

        private string idIncaricoField;

        /// <remarks/>
        public string idDfa
        {
            get
            {
                return this.idDfaField;
            }
            set
            {
                this.idDfaField = value;
            }
        }

        /// <remarks/>
        public string idIncarico
        {
            get
            {
                return this.idIncaricoField;
            }
            set
            {
                this.idIncaricoField = value;
            }
        }
    }

    #endregion

    #region ProfiloIncarico

    /// <summary>
    /// Classe che racchiude il profilo di un incarico
    /// </summary>
    public class ProfiloIncarico : WebServicesTypes.Parametri
    {

        private string idIncaricoField;

        private string tipoField;

        private string nominativoField;

        private string quesitoField;

        /// <summary>
        /// All dates in this profile are non-nullable. Any date missing from the response reads as
        /// DateTime.MinValue.
        /// </summary>
        private System.DateTime dataNominaField;

        private System.DateTime dataScadenzaField;

        private System.DateTime dataDepositoField;

        private System.DateTime dataLiquidazioneField;

        private System.DateTime dataRevocaField;

        private System.DateTime dataFineIncaricoField;

        /// <remarks/>
        public string idIncarico
        {
            get
            {
                return this.idIncaricoField;
            }
            set
            {
                this.idIncaricoField = value;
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
        public string nominativo
        {
            get
            {
                return this.nominativoField;
            }
            set
            {
                this.nominativoField = value;
            }
        }

        /// <remarks/>
        public string quesito
        {
            get
            {
                return this.quesitoField;
            }
            set
            {
                this.quesitoField = value;
            }
        }

        /// <remarks/>
        public System.DateTime dataNomina
        {
            get
            {
                return this.dataNominaField;
            }
            set
            {
                this.dataNominaField = value;
            }
        }

        /// <remarks/>
        public System.DateTime dataScadenza
        {
            get
            {
                return this.dataScadenzaField;
            }
            set
            {
                this.dataScadenzaField = value;
            }
        }

        /// <remarks/>
        public System.DateTime dataDeposito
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
        public System.DateTime dataLiquidazione
        {
            get
            {
                return this.dataLiquidazioneField;
            }
            set
            {
                this.dataLiquidazioneField = value;
            }
        }

        /// <remarks/>
        public System.DateTime dataRevoca
        {
            get
            {
                return this.dataRevocaField;
            }
            set
            {
                this.dataRevocaField = value;
            }
        }

        /// <remarks/>
        public System.DateTime dataFineIncarico
        {
            get
            {
                return this.dataFineIncaricoField;
            }
            set
            {
                this.dataFineIncaricoField = value;
            }
        }
    }

    #endregion

    #region ProfiloFascicolo_params

    /// <summary>
    /// Parametri di ricerca delle informazioni di profilo di un fascicolo
    /// </summary>
    public class ProfiloFascicolo_params : WebServicesTypes.ParametriRichiesta
    {

        private string annoField;

        private int numeroField;

        private int subproField;

        /// <summary>
        /// Both flags default to false, so the previous case and its deadlines are not requested
        /// unless set.
        /// </summary>
        private bool fascPrecedenteField;

        private bool scadTerminiField;

        private string idDfaField;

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
        public int numero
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
        public int subpro
        {
            get
            {
                return this.subproField;
            }
            set
            {
                this.subproField = value;
            }
        }

        /// <remarks/>
        public bool fascPrecedente
        {
            get
            {
                return this.fascPrecedenteField;
            }
            set
            {
                this.fascPrecedenteField = value;
            }
        }

        /// <remarks/>
        public bool scadTermini
        {
            get
            {
                return this.scadTerminiField;
            }
            set
            {
                this.scadTerminiField = value;
            }
        }

        /// <remarks/>
        public string idDfa
        {
            get
            {
                return this.idDfaField;
            }
            set
            {
                this.idDfaField = value;
            }
        }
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
        private string idDfaField;

        /// <remarks/>
        public string idDfa
        {
            get
            {
                return this.idDfaField;
            }
            set
            {
                this.idDfaField = value;
            }
        }
    }
    #endregion

    #region DownloadDocumento_params

    /// <summary>
    /// Parametri da passare al webservice per avere il documento scelto lato client
    /// </summary>
    public class DownloadDocumento_params : WebServicesTypes.Parametri
    {

        private string idUtenteCorrenteField;

        private string idDocField;

        /// <summary>
        /// Defaults to false when not set.
        /// </summary>
        private bool originalField;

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
        public string idDoc
        {
            get
            {
                return this.idDocField;
            }
            set
            {
                this.idDocField = value;
            }
        }

        /// <remarks/>
        public bool original
        {
            get
            {
                return this.originalField;
            }
            set
            {
                this.originalField = value;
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

    #region RicercaArchivioEI_params

    /// <summary>
    /// Parametri di ricerca nell'archivio delle esecuzioni immobiliari
    /// </summary>
    public class RicercaArchivioEI_params : WebServicesTypes.ParametriRichiesta
    {

        private string idRuoloJPWField;

        private string denominazioneField;

        private string cognomeField;

        private string nomeField;

        private string codFiscaleField;

        /// <summary>
        /// Defaults to false. A search for a natural person must set it explicitly.
        /// </summary>
        private bool personaFisicaField;

        /// <remarks/>
        public string idRuoloJPW
        {
            get
            {
                return this.idRuoloJPWField;
            }
            set
            {
                this.idRuoloJPWField = value;
            }
        }

        /// <remarks/>
        public string denominazione
        {
            get
            {
                return this.denominazioneField;
            }
            set
            {
                this.denominazioneField = value;
            }
        }

        /// <remarks/>
        public string cognome
        {
            get
            {
                return this.cognomeField;
            }
            set
            {
                this.cognomeField = value;
            }
        }

        /// <remarks/>
        public string nome
        {
            get
            {
                return this.nomeField;
            }
            set
            {
                this.nomeField = value;
            }
        }

        /// <remarks/>
        public string codFiscale
        {
            get
            {
                return this.codFiscaleField;
            }
            set
            {
                this.codFiscaleField = value;
            }
        }

        /// <remarks/>
        public bool personaFisica
        {
            get
            {
                return this.personaFisicaField;
            }
            set
            {
                this.personaFisicaField = value;
            }
        }
    }

    #endregion

    #region RicercaArchivioPC_params

    /// <summary>
    /// Parametri di ricerca nell'archivio delle procedure concorsuali
    /// </summary>
    public class RicercaArchivioPC_params : WebServicesTypes.ParametriRichiesta
    {

        private string idRuoloJPWField;

        private string denominazioneField;

        private string cognomeField;

        private string nomeField;

        private string codFiscaleField;

        /// <summary>
        /// Defaults to false, as in the EI archive search.
        /// </summary>
        private bool personaFisicaField;

        /// <remarks/>
        public string idRuoloJPW
        {
            get
            {
                return this.idRuoloJPWField;
            }
            set
            {
                this.idRuoloJPWField = value;
            }
        }

        /// <remarks/>
        public string denominazione
        {
            get
            {
                return this.denominazioneField;
            }
            set
            {
                this.denominazioneField = value;
            }
        }

        /// <remarks/>
        public string cognome
        {
            get
            {
                return this.cognomeField;
            }
            set
            {
                this.cognomeField = value;
            }
        }

        /// <remarks/>
        public string nome
        {
            get
            {
                return this.nomeField;
            }
            set
            {
                this.nomeField = value;
            }
        }

        /// <remarks/>
        public string codFiscale
        {
            get
            {
                return this.codFiscaleField;
            }
            set
            {
                this.codFiscaleField = value;
            }
        }

        /// <remarks/>
        public bool personaFisica
        {
            get
            {
                return this.personaFisicaField;
            }
            set
            {
                this.personaFisicaField = value;
            }
        }
    }

    #endregion

    #region TestWS_params

    /// <summary>
    /// parametri del test del webservice
    /// </summary>
    public class TestWS_params : WebServicesTypes.Parametri
    {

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

}
