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

    #region EventoFascicoloRicercaAgenda

    /// <summary>
    /// Classe che rappresenta un evento dell'agenda di un fascicolo
    /// </summary>
    public class EventoFascicoloRicercaAgenda : WebServicesTypes.Parametri
    {

        private string idDfaField;

        private string idFascicoloField;

        private string idUfficioField;

        private string registroField;

        private string registroDecodeField;

        private string numeroRuoloField;

        /// <summary>
        /// The year is an int, so a missing year reads as 0 rather than null. Elsewhere the same
        /// concept is a string; see Evento and ProfiloFascicolo.
        /// </summary>
        private int annoRuoloField;

        private string creditoriField;

        private string debitoriField;

        private string numeroEstensioneField;

        private string codRitoField;

        private string descRitoField;

        /// <summary>
        /// DateTime.MinValue here means no date was supplied.
        /// </summary>
        private System.DateTime dataField;

        private System.DateTime dataRegistrazioneField;

        private string descField;

        private string idDocumentoField;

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
        public string registro
        {
            get
            {
                return this.registroField;
            }
            set
            {
                this.registroField = value;
            }
        }

        /// <remarks/>
        public string registroDecode
        {
            get
            {
                return this.registroDecodeField;
            }
            set
            {
                this.registroDecodeField = value;
            }
        }

        /// <remarks/>
        public string numeroRuolo
        {
            get
            {
                return this.numeroRuoloField;
            }
            set
            {
                this.numeroRuoloField = value;
            }
        }

        /// <remarks/>
        public int annoRuolo
        {
            get
            {
                return this.annoRuoloField;
            }
            set
            {
                this.annoRuoloField = value;
            }
        }

        /// <remarks/>
        public string creditori
        {
            get
            {
                return this.creditoriField;
            }
            set
            {
                this.creditoriField = value;
            }
        }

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
        public string numeroEstensione
        {
            get
            {
                return this.numeroEstensioneField;
            }
            set
            {
                this.numeroEstensioneField = value;
            }
        }

        /// <remarks/>
        public string codRito
        {
            get
            {
                return this.codRitoField;
            }
            set
            {
                this.codRitoField = value;
            }
        }

        /// <remarks/>
        public string descRito
        {
            get
            {
                return this.descRitoField;
            }
            set
            {
                this.descRitoField = value;
            }
        }

        /// <remarks/>
        public System.DateTime data
        {
            get
            {
                return this.dataField;
            }
            set
            {
                this.dataField = value;
            }
        }

        /// <remarks/>
        public System.DateTime dataRegistrazione
        {
            get
            {
                return this.dataRegistrazioneField;
            }
            set
            {
                this.dataRegistrazioneField = value;
            }
        }

        /// <remarks/>
        public string desc
        {
            get
            {
                return this.descField;
            }
            set
            {
                this.descField = value;
            }
        }

        /// <remarks/>
        public string idDocumento
        {
            get
            {
                return this.idDocumentoField;
            }
            set
            {
                this.idDocumentoField = value;
            }
        }
    }

    #endregion

    #region RicercaScadenze_params

    /// <summary>
    /// Parametri di ricerca delle scadenze
    /// </summary>
    public class RicercaScadenze_params : WebServicesTypes.ParametriRichiesta
    {

        private string filtroScadenzaField;

        /// <summary>
        /// A range bound left unset is DateTime.MinValue and is still sent. The search cannot tell
        /// "no lower bound" from that value.
        /// </summary>
        private System.DateTime dalField;

        /// <summary>
        /// When set, the upper bound must not precede dal for the range to select anything.
        /// </summary>
        private System.DateTime alField;

        /// <remarks/>
        public string filtroScadenza
        {
            get
            {
                return this.filtroScadenzaField;
            }
            set
            {
                this.filtroScadenzaField = value;
            }
        }

        /// <remarks/>
        public System.DateTime dal
        {
            get
            {
                return this.dalField;
            }
            set
            {
                this.dalField = value;
            }
        }

        /// <remarks/>
        public System.DateTime al
        {
            get
            {
                return this.alField;
            }
            set
            {
                this.alField = value;
            }
        }
    }

    #endregion

    #region InfoScadenze

    /// <summary>
    /// Classe contenente le informazioni su una scadenza
    /// </summary>
    public class InfoScadenze : WebServicesTypes.Parametri
    {

        private string idDfaField;

        private string idDfaRootField;

        private string idFascicoloField;

        private string idUfficioField;

        /// <summary>
        /// A year of 0 means the response had no year value.
        /// </summary>
        private int annoRuoloField;

        private string numeroRuoloField;

        private string numeroEstensioneField;

        private string tipoScadenzaField;

        private string descScadenzaField;

        private System.DateTime dataScadenzaField;

        private string giudiceField;

        private string descrRitoField;

        private string registroField;

        private string registroDecodeField;

        private string flagTenutaField;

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
        public string idDfaRoot
        {
            get
            {
                return this.idDfaRootField;
            }
            set
            {
                this.idDfaRootField = value;
            }
        }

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
        public int annoRuolo
        {
            get
            {
                return this.annoRuoloField;
            }
            set
            {
                this.annoRuoloField = value;
            }
        }

        /// <remarks/>
        public string numeroRuolo
        {
            get
            {
                return this.numeroRuoloField;
            }
            set
            {
                this.numeroRuoloField = value;
            }
        }

        /// <remarks/>
        public string numeroEstensione
        {
            get
            {
                return this.numeroEstensioneField;
            }
            set
            {
                this.numeroEstensioneField = value;
            }
        }

        /// <remarks/>
        public string tipoScadenza
        {
            get
            {
                return this.tipoScadenzaField;
            }
            set
            {
                this.tipoScadenzaField = value;
            }
        }

        /// <remarks/>
        public string descScadenza
        {
            get
            {
                return this.descScadenzaField;
            }
            set
            {
                this.descScadenzaField = value;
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
        public string giudice
        {
            get
            {
                return this.giudiceField;
            }
            set
            {
                this.giudiceField = value;
            }
        }

        /// <remarks/>
        public string descrRito
        {
            get
            {
                return this.descrRitoField;
            }
            set
            {
                this.descrRitoField = value;
            }
        }

        /// <remarks/>
        public string registro
        {
            get
            {
                return this.registroField;
            }
            set
            {
                this.registroField = value;
            }
        }

        /// <remarks/>
        public string registroDecode
        {
            get
            {
                return this.registroDecodeField;
            }
            set
            {
                this.registroDecodeField = value;
            }
        }

        /// <remarks/>
        public string flagTenuta
        {
            get
            {
                return this.flagTenutaField;
            }
            set
            {
                this.flagTenutaField = value;
            }
        }
    }

    #endregion

    #region StoricoFascicolo_params

    /// <summary>
    /// Parametri di ricerca dello storico di un fascicolo
    /// </summary>
    public class StoricoFascicolo_params : WebServicesTypes.ParametriRichiesta
    {

        /// <summary>
        /// The year is a string here, while numero is an int. Callers must format it themselves.
        /// </summary>
        private string annoField;

        /// <summary>
        /// numero and subpro are ints defaulting to 0. A request built without them still sends 0.
        /// </summary>
        private int numeroField;

        private int subproField;

        /// <summary>
        /// An unset bound is serialized as DateTime.MinValue.
        /// </summary>
        private System.DateTime dalField;

        private System.DateTime alField;

        private System.DateTime dataRegistrazioneField;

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
        public System.DateTime dal
        {
            get
            {
                return this.dalField;
            }
            set
            {
                this.dalField = value;
            }
        }

        /// <remarks/>
        public System.DateTime al
        {
            get
            {
                return this.alField;
            }
            set
            {
                this.alField = value;
            }
        }

        /// <remarks/>
        public System.DateTime dataRegistrazione
        {
            get
            {
                return this.dataRegistrazioneField;
            }
            set
            {
                this.dataRegistrazioneField = value;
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

    #region RicercaInformazioniFascicoloPerNumero_params

    /// <summary>
    /// Parametri di ricerca delle informazioni di un fascicolo per anno e numero
    /// </summary>
    public class RicercaInformazioniFascicoloPerNumero_params : WebServicesTypes.ParametriRichiesta
    {

        private string annoField;

        /// <summary>
        /// Defaults to 0 when not assigned.
        /// </summary>
        private int numeroField;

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

    #region DocumentiUtente_params

    /// <summary>
    /// Parametri di ricerca dei documenti associati ad un utente
    /// </summary>
    public class DocumentiUtente_params : WebServicesTypes.ParametriRichiesta
    {

        private string tipoDocField;

        private string idOggettoField;

        private string testoField;

        /// <summary>
        /// 0 for year or number is the default when the filter is not used.
        /// </summary>
        private int annoRGField;

        private int numeroRGField;

        /// <summary>
        /// An unset deposit range bound is DateTime.MinValue.
        /// </summary>
        private System.DateTime depositoDalField;

        private System.DateTime depositoAlField;

        /// <remarks/>
        public string tipoDoc
        {
            get
            {
                return this.tipoDocField;
            }
            set
            {
                this.tipoDocField = value;
            }
        }

        /// <remarks/>
        public string idOggetto
        {
            get
            {
                return this.idOggettoField;
            }
            set
            {
                this.idOggettoField = value;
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
        public int annoRG
        {
            get
            {
                return this.annoRGField;
            }
            set
            {
                this.annoRGField = value;
            }
        }

        /// <remarks/>
        public int numeroRG
        {
            get
            {
                return this.numeroRGField;
            }
            set
            {
                this.numeroRGField = value;
            }
        }

        /// <remarks/>
        public System.DateTime depositoDal
        {
            get
            {
                return this.depositoDalField;
            }
            set
            {
                this.depositoDalField = value;
            }
        }

        /// <remarks/>
        public System.DateTime depositoAl
        {
            get
            {
                return this.depositoAlField;
            }
            set
            {
                this.depositoAlField = value;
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

    #region ElencoPartiEC_params

    /// <summary>
    /// Parametri di ricerca dell'elenco delle parti di una esecuzione civile
    /// </summary>
    public class ElencoPartiEC_params : WebServicesTypes.ParametriRichiesta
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

    #region ElencoPartiPC_params

    /// <summary>
    /// Parametri di ricerca dell'elenco delle parti di una procedura concorsuale
    /// </summary>
    public class ElencoPartiPC_params : WebServicesTypes.ParametriRichiesta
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

    #region ProfiloParteEC_params

    /// <summary>
    /// Parametri di ricerca del profilo di una parte di una esecuzione civile
    /// </summary>
    public class ProfiloParteEC_params : WebServicesTypes.ParametriRichiesta
    {

        private string idDfaField;

        private string idParteField;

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
        public string idParte
        {
            get
            {
                return this.idParteField;
            }
            set
            {
                this.idParteField = value;
            }
        }
    }

    #endregion

    #region ProfiloPartePC_params

    /// <summary>
    /// Parametri di ricerca del profilo di una parte di una procedura concorsuale
    /// </summary>
    public class ProfiloPartePC_params : WebServicesTypes.ParametriRichiesta
    {

        private string idDfaField;

        private string idParteField;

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
        public string idParte
        {
            get
            {
                return this.idParteField;
            }
            set
            {
                this.idParteField = value;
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

    #region Evento

    /// <summary>
    /// Classe che rappresenta un evento di un fascicolo con i suoi sub eventi complementari
    /// </summary>
    public class Evento : WebServicesTypes.Parametri
    {

        /// <summary>
        /// annoRuolo is a string here, but an int in EventoFascicoloRicercaAgenda and
        /// InfoFascicolo. Conversions between them must handle that.
        /// </summary>
        private string annoRuoloField;

        private string numeroRuoloField;

        private string registroDecodeField;

        private string numeroEstensioneField;

        private string debitoriField;

        private string creditoriField;

        private string descRitoField;

        private string descField;

        /// <summary>
        /// Missing dates read as DateTime.MinValue.
        /// </summary>
        private System.DateTime dataField;

        private System.DateTime dataRegField;

        private string idDocumentoField;

        /// <summary>
        /// Stays null when the response carries no sub-events. Check for null before iterating.
        /// </summary>
        private System.Collections.Generic.List<WebServicesTypes.SubEventoComplementare> subEventiComplementariField;

        /// <remarks/>
        public string annoRuolo
        {
            get
            {
                return this.annoRuoloField;
            }
            set
            {
                this.annoRuoloField = value;
            }
        }

        /// <remarks/>
        public string numeroRuolo
        {
            get
            {
                return this.numeroRuoloField;
            }
            set
            {
                this.numeroRuoloField = value;
            }
        }

        /// <remarks/>
        public string registroDecode
        {
            get
            {
                return this.registroDecodeField;
            }
            set
            {
                this.registroDecodeField = value;
            }
        }

        /// <remarks/>
        public string numeroEstensione
        {
            get
            {
                return this.numeroEstensioneField;
            }
            set
            {
                this.numeroEstensioneField = value;
            }
        }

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
        public string creditori
        {
            get
            {
                return this.creditoriField;
            }
            set
            {
                this.creditoriField = value;
            }
        }

        /// <remarks/>
        public string descRito
        {
            get
            {
                return this.descRitoField;
            }
            set
            {
                this.descRitoField = value;
            }
        }

        /// <remarks/>
        public string desc
        {
            get
            {
                return this.descField;
            }
            set
            {
                this.descField = value;
            }
        }

        /// <remarks/>
        public System.DateTime data
        {
            get
            {
                return this.dataField;
            }
            set
            {
                this.dataField = value;
            }
        }

        /// <remarks/>
        public System.DateTime dataReg
        {
            get
            {
                return this.dataRegField;
            }
            set
            {
                this.dataRegField = value;
            }
        }

        /// <remarks/>
        public string idDocumento
        {
            get
            {
                return this.idDocumentoField;
            }
            set
            {
                this.idDocumentoField = value;
            }
        }

        /// <remarks/>
        public System.Collections.Generic.List<WebServicesTypes.SubEventoComplementare> SubEventiComplementari
        {
            get
            {
                return this.subEventiComplementariField;
            }
            set
            {
                this.subEventiComplementariField = value;
            }
        }

        /// <summary>
        /// Genera gli eventi complementari a partire dai sub eventi dell'evento
        /// </summary>
        public System.Collections.Generic.List<Evento> GeneraEventiComplementari()
        {
            // The shared helper works on the base type. It receives this event and its sub-events,
            // which may be null if the list was never set or deserialized.
            System.Collections.Generic.List<WebServicesTypes.Parametri> eventi = WebServicesTypes.Evento.GeneraEventiComplementari(this, this.SubEventiComplementari);
            // Cast throws InvalidCastException if the helper returns any element that is not a
            // SiecicTypes.Evento. ToList returns a new list, so changes to it do not reach the
            // helper's list.
            return eventi.Cast<Evento>().ToList();
        }
    }

    #endregion

    #region InfoFascicolo

    /// <summary>
    /// Classe che racchiude le informazioni principali di un fascicolo
    /// </summary>
    public class InfoFascicolo : WebServicesTypes.Parametri
    {

        private string idDfaField;

        private string idFascicoloField;

        private string idUfficioField;

        private string registroField;

        private string registroDecodeField;

        private string numeroRuoloField;

        /// <summary>
        /// An int year; 0 when absent.
        /// </summary>
        private int annoRuoloField;

        private string numeroEstensioneField;

        private string codRitoField;

        private string descrRitoField;

        /// <summary>
        /// DateTime.MinValue when no hearing date is returned.
        /// </summary>
        private System.DateTime dataUdienzaField;

        private string giudiceField;

        private string creditoriField;

        private string debitoriField;

        private string subProcedimentoField;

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
        public string registro
        {
            get
            {
                return this.registroField;
            }
            set
            {
                this.registroField = value;
            }
        }

        /// <remarks/>
        public string registroDecode
        {
            get
            {
                return this.registroDecodeField;
            }
            set
            {
                this.registroDecodeField = value;
            }
        }

        /// <remarks/>
        public string numeroRuolo
        {
            get
            {
                return this.numeroRuoloField;
            }
            set
            {
                this.numeroRuoloField = value;
            }
        }

        /// <remarks/>
        public int annoRuolo
        {
            get
            {
                return this.annoRuoloField;
            }
            set
            {
                this.annoRuoloField = value;
            }
        }

        /// <remarks/>
        public string numeroEstensione
        {
            get
            {
                return this.numeroEstensioneField;
            }
            set
            {
                this.numeroEstensioneField = value;
            }
        }

        /// <remarks/>
        public string codRito
        {
            get
            {
                return this.codRitoField;
            }
            set
            {
                this.codRitoField = value;
            }
        }

        /// <remarks/>
        public string descrRito
        {
            get
            {
                return this.descrRitoField;
            }
            set
            {
                this.descrRitoField = value;
            }
        }

        /// <remarks/>
        public System.DateTime dataUdienza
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
        public string giudice
        {
            get
            {
                return this.giudiceField;
            }
            set
            {
                this.giudiceField = value;
            }
        }

        /// <remarks/>
        public string creditori
        {
            get
            {
                return this.creditoriField;
            }
            set
            {
                this.creditoriField = value;
            }
        }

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
        public string subProcedimento
        {
            get
            {
                return this.subProcedimentoField;
            }
            set
            {
                this.subProcedimentoField = value;
            }
        }
    }

    #endregion

    #region ProfiloFascicolo

    /// <summary>
    /// Classe contenente le informazioni di profilo di un fascicolo
    /// </summary>
    public class ProfiloFascicolo : WebServicesTypes.Parametri
    {

        private string idDfaField;

        private string idUfficioField;

        private string idFascicoloField;

        private string idRepFascicoloField;

        private string registroField;

        private string registroDecodeField;

        /// <summary>
        /// A string year, unlike the int in InfoFascicolo for the same case.
        /// </summary>
        private string annoRuoloField;

        private string numeroRuoloField;

        private string numeroEstensioneField;

        private string descrRitoField;

        private string descrRitoRootField;

        private string descOggettoField;

        private string giudiceField;

        private string descSezioneField;

        /// <summary>
        /// Both dates fall back to DateTime.MinValue when absent.
        /// </summary>
        private System.DateTime dataIscrizioneField;

        private System.DateTime dataUltimaUdienzaField;

        private string descStatoField;

        private string creditoriField;

        private string debitoriField;

        /// <summary>
        /// Null when the response has no sub-proceedings.
        /// </summary>
        private System.Collections.Generic.List<SubProcedimentiALL> listaSubProcedimentiField;

        /// <summary>
        /// Null when no party information is returned.
        /// </summary>
        private System.Collections.Generic.List<WebServicesTypes.InfoParte> listInfoParteField;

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
        public string idRepFascicolo
        {
            get
            {
                return this.idRepFascicoloField;
            }
            set
            {
                this.idRepFascicoloField = value;
            }
        }

        /// <remarks/>
        public string registro
        {
            get
            {
                return this.registroField;
            }
            set
            {
                this.registroField = value;
            }
        }

        /// <remarks/>
        public string registroDecode
        {
            get
            {
                return this.registroDecodeField;
            }
            set
            {
                this.registroDecodeField = value;
            }
        }

        /// <remarks/>
        public string annoRuolo
        {
            get
            {
                return this.annoRuoloField;
            }
            set
            {
                this.annoRuoloField = value;
            }
        }

        /// <remarks/>
        public string numeroRuolo
        {
            get
            {
                return this.numeroRuoloField;
            }
            set
            {
                this.numeroRuoloField = value;
            }
        }

        /// <remarks/>
        public string numeroEstensione
        {
            get
            {
                return this.numeroEstensioneField;
            }
            set
            {
                this.numeroEstensioneField = value;
            }
        }

        /// <remarks/>
        public string descrRito
        {
            get
            {
                return this.descrRitoField;
            }
            set
            {
                this.descrRitoField = value;
            }
        }

        /// <remarks/>
        public string descrRitoRoot
        {
            get
            {
                return this.descrRitoRootField;
            }
            set
            {
                this.descrRitoRootField = value;
            }
        }

        /// <remarks/>
        public string descOggetto
        {
            get
            {
                return this.descOggettoField;
            }
            set
            {
                this.descOggettoField = value;
            }
        }

        /// <remarks/>
        public string giudice
        {
            get
            {
                return this.giudiceField;
            }
            set
            {
                this.giudiceField = value;
            }
        }

        /// <remarks/>
        public string descSezione
        {
            get
            {
                return this.descSezioneField;
            }
            set
            {
                this.descSezioneField = value;
            }
        }

        /// <remarks/>
        public System.DateTime dataIscrizione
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
        public System.DateTime dataUltimaUdienza
        {
            get
            {
                return this.dataUltimaUdienzaField;
            }
            set
            {
                this.dataUltimaUdienzaField = value;
            }
        }

        /// <remarks/>
        public string descStato
        {
            get
            {
                return this.descStatoField;
            }
            set
            {
                this.descStatoField = value;
            }
        }

        /// <remarks/>
        public string creditori
        {
            get
            {
                return this.creditoriField;
            }
            set
            {
                this.creditoriField = value;
            }
        }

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
        public System.Collections.Generic.List<SubProcedimentiALL> listaSubProcedimenti
        {
            get
            {
                return this.listaSubProcedimentiField;
            }
            set
            {
                this.listaSubProcedimentiField = value;
            }
        }

        /// <remarks/>
        public System.Collections.Generic.List<WebServicesTypes.InfoParte> listInfoParte
        {
            get
            {
                return this.listInfoParteField;
            }
            set
            {
                this.listInfoParteField = value;
            }
        }
    }

    #endregion

    #region SubProcedimentiALL

    /// <summary>
    /// Classe che racchiude le informazioni di un sub procedimento
    /// </summary>
    public class SubProcedimentiALL : WebServicesTypes.Parametri
    {

        private string descrizioneSubProcField;

        private string descrRitoSubProcField;

        private string descStatoSubProcField;

        /// <remarks/>
        public string descrizioneSubProc
        {
            get
            {
                return this.descrizioneSubProcField;
            }
            set
            {
                this.descrizioneSubProcField = value;
            }
        }

        /// <remarks/>
        public string descrRitoSubProc
        {
            get
            {
                return this.descrRitoSubProcField;
            }
            set
            {
                this.descrRitoSubProcField = value;
            }
        }

        /// <remarks/>
        public string descStatoSubProc
        {
            get
            {
                return this.descStatoSubProcField;
            }
            set
            {
                this.descStatoSubProcField = value;
            }
        }
    }

    #endregion

    #region ElencoParti

    /// <summary>
    /// Classe che rappresenta una parte nell'elenco delle parti di un fascicolo
    /// </summary>
    public class ElencoParti : WebServicesTypes.Parametri
    {

        private string idParteField;

        private string ruoloField;

        private string descrizioneField;

        private string codiceField;

        /// <remarks/>
        public string idParte
        {
            get
            {
                return this.idParteField;
            }
            set
            {
                this.idParteField = value;
            }
        }

        /// <remarks/>
        public string ruolo
        {
            get
            {
                return this.ruoloField;
            }
            set
            {
                this.ruoloField = value;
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
        public string codice
        {
            get
            {
                return this.codiceField;
            }
            set
            {
                this.codiceField = value;
            }
        }
    }

    #endregion

    #region ProfiloParte

    /// <summary>
    /// Classe che racchiude il profilo di una parte e del suo legale
    /// </summary>
    public class ProfiloParte : WebServicesTypes.Parametri
    {

        private string idParteField;

        private string ruoloField;

        private string descrizioneField;

        private string codiceField;

        private string indirizzoParteField;

        private string localitaParteField;

        private string provinciaParteField;

        private string capParteField;

        private string descrizioneLegaleField;

        private string indirizzoAvvField;

        private string localitaAvvField;

        private string provinciaAvvField;

        private string capAvvField;

        private string insinuatoField;

        private string ruoloSocietarioField;

        private string codiceFiscaleLegaleField;

        /// <remarks/>
        public string idParte
        {
            get
            {
                return this.idParteField;
            }
            set
            {
                this.idParteField = value;
            }
        }

        /// <remarks/>
        public string ruolo
        {
            get
            {
                return this.ruoloField;
            }
            set
            {
                this.ruoloField = value;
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
        public string codice
        {
            get
            {
                return this.codiceField;
            }
            set
            {
                this.codiceField = value;
            }
        }

        /// <remarks/>
        public string indirizzoParte
        {
            get
            {
                return this.indirizzoParteField;
            }
            set
            {
                this.indirizzoParteField = value;
            }
        }

        /// <remarks/>
        public string localitaParte
        {
            get
            {
                return this.localitaParteField;
            }
            set
            {
                this.localitaParteField = value;
            }
        }

        /// <remarks/>
        public string provinciaParte
        {
            get
            {
                return this.provinciaParteField;
            }
            set
            {
                this.provinciaParteField = value;
            }
        }

        /// <remarks/>
        public string capParte
        {
            get
            {
                return this.capParteField;
            }
            set
            {
                this.capParteField = value;
            }
        }

        /// <remarks/>
        public string descrizioneLegale
        {
            get
            {
                return this.descrizioneLegaleField;
            }
            set
            {
                this.descrizioneLegaleField = value;
            }
        }

        /// <remarks/>
        public string indirizzoAvv
        {
            get
            {
                return this.indirizzoAvvField;
            }
            set
            {
                this.indirizzoAvvField = value;
            }
        }

        /// <remarks/>
        public string localitaAvv
        {
            get
            {
                return this.localitaAvvField;
            }
            set
            {
                this.localitaAvvField = value;
            }
        }

        /// <remarks/>
        public string provinciaAvv
        {
            get
            {
                return this.provinciaAvvField;
            }
            set
            {
                this.provinciaAvvField = value;
            }
        }

        /// <remarks/>
        public string capAvv
        {
            get
            {
                return this.capAvvField;
            }
            set
            {
                this.capAvvField = value;
            }
        }

        /// <remarks/>
        public string insinuato
        {
            get
            {
                return this.insinuatoField;
            }
            set
            {
                this.insinuatoField = value;
            }
        }

        /// <remarks/>
        public string ruoloSocietario
        {
            get
            {
                return this.ruoloSocietarioField;
            }
            set
            {
                this.ruoloSocietarioField = value;
            }
        }

        /// <remarks/>
        public string codiceFiscaleLegale
        {
            get
            {
                return this.codiceFiscaleLegaleField;
            }
            set
            {
                this.codiceFiscaleLegaleField = value;
            }
        }
    }

    #endregion

    #region NumeroCivile

    /// <summary>
    /// Classe che racchiude il numero di ruolo civile
    /// </summary>
    public class NumeroCivile : WebServicesTypes.Parametri
    {

        private string numproField;

        private string annoField;

        private string numeroField;

        /// <remarks/>
        public string numpro
        {
            get
            {
                return this.numproField;
            }
            set
            {
                this.numproField = value;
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
    }

    #endregion

    #region DocumentoUtente

    /// <summary>
    /// Classe che racchiude delle informazioni riguardanti un documento di un ufficio
    /// </summary>
    public class DocumentoUtente : WebServicesTypes.Parametri
    {

        private string idAttoField;

        private string tipoAttoField;

        /// <summary>
        /// DateTime.MinValue when no deposit date is present.
        /// </summary>
        private System.DateTime dataDepositoField;

        private string mittenteField;

        private string descrRitoField;

        private string descrStoricoField;

        private string numeroProceduraField;

        /// <summary>
        /// Number and year are ints here, so missing values read as 0.
        /// </summary>
        private int numeroRuoloField;

        private string subProcedimentoField;

        private int annoRuoloField;

        private string parteField;

        private string controparteField;

        /// <remarks/>
        public string idAtto
        {
            get
            {
                return this.idAttoField;
            }
            set
            {
                this.idAttoField = value;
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
        public string mittente
        {
            get
            {
                return this.mittenteField;
            }
            set
            {
                this.mittenteField = value;
            }
        }

        /// <remarks/>
        public string descrRito
        {
            get
            {
                return this.descrRitoField;
            }
            set
            {
                this.descrRitoField = value;
            }
        }

        /// <remarks/>
        public string descrStorico
        {
            get
            {
                return this.descrStoricoField;
            }
            set
            {
                this.descrStoricoField = value;
            }
        }

        /// <remarks/>
        public string numeroProcedura
        {
            get
            {
                return this.numeroProceduraField;
            }
            set
            {
                this.numeroProceduraField = value;
            }
        }

        /// <remarks/>
        public int numeroRuolo
        {
            get
            {
                return this.numeroRuoloField;
            }
            set
            {
                this.numeroRuoloField = value;
            }
        }

        /// <remarks/>
        public string subProcedimento
        {
            get
            {
                return this.subProcedimentoField;
            }
            set
            {
                this.subProcedimentoField = value;
            }
        }

        /// <remarks/>
        public int annoRuolo
        {
            get
            {
                return this.annoRuoloField;
            }
            set
            {
                this.annoRuoloField = value;
            }
        }

        /// <remarks/>
        public string parte
        {
            get
            {
                return this.parteField;
            }
            set
            {
                this.parteField = value;
            }
        }

        /// <remarks/>
        public string controparte
        {
            get
            {
                return this.controparteField;
            }
            set
            {
                this.controparteField = value;
            }
        }
    }

    #endregion

    #region MasterDetailAtto

    ///<summary>
    ///Classe contenente le informazioni sui documenti da scaricare
    ///</summary>
    public class MasterDetailAtto : WebServicesTypes.Parametri
    {

        private string idCatField;

        private string nomeFileOriginaleField;

        /// <summary>
        /// DateTime.MinValue if the response omits it.
        /// </summary>
        private System.DateTime dataCreazioneField;

        /// <remarks/>
        public string idCat
        {
            get
            {
                return this.idCatField;
            }
            set
            {
                this.idCatField = value;
            }
        }

        /// <remarks/>
        public string nomeFileOriginale
        {
            get
            {
                return this.nomeFileOriginaleField;
            }
            set
            {
                this.nomeFileOriginaleField = value;
            }
        }

        /// <remarks/>
        public System.DateTime dataCreazione
        {
            get
            {
                return this.dataCreazioneField;
            }
            set
            {
                this.dataCreazioneField = value;
            }
        }
    }

    #endregion
}
