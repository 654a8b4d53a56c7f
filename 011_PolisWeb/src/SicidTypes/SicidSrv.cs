namespace SicidTypes
{
	#region stub vuoto
	public class SicidServTypes
	{
		public SicidServTypes()
		{

		}
	}

	#endregion

    #region Agenda_params

    /// <summary>
    /// Parametri da passare al webservice agenda
    /// </summary>
    /// <param name="dal">data getione</param>
    /// <param name="al">data getione</param>
    [System.Xml.Serialization.XmlRootAttribute("Agenda", Namespace = "", IsNullable = false)]
    public class Agenda_params : WebServicesTypes.ParametriRichiesta
    {

        private System.DateTime dalField;

        private System.DateTime alField;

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

    #region EventoFascicoloAgenda

    /// <summary>
    /// Classe rappresenta la tabella di SICID, Agenda di un fascicolo
    /// </summary>
    public class EventoFascicoloAgenda : WebServicesTypes.Parametri
    {

        private string idFascicoloField;

        private string idUfficioField;

        private int annoRuoloField;

        private string numeroRuoloField;

        private string attorePrincipaleField;

        private string convenutoPrincipaleField;

        private string subProcedimentoField;

        private string tipoField;

        private string descField;

        private System.DateTime dataField;

        private System.DateTime dataRegistrazioneField;

        private string idDocumentoField;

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
        public string attorePrincipale
        {
            get
            {
                return this.attorePrincipaleField;
            }
            set
            {
                this.attorePrincipaleField = value;
            }
        }

        /// <remarks/>
        public string convenutoPrincipale
        {
            get
            {
                return this.convenutoPrincipaleField;
            }
            set
            {
                this.convenutoPrincipaleField = value;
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
    /// Parametri da passare al webservice dello sicid per la ricerca delle scadenze ai quale si è abilitati
    /// </summary>
    /// <param name="filtroScadenza">: E' il nr della scadenza</param>
    /// <param name="dal">: data da</param>
    /// <param name="al">: data al</param>
    [System.Xml.Serialization.XmlRootAttribute("RicercaScadenze", Namespace = "", IsNullable = false)]
    public class RicercaScadenze_params : WebServicesTypes.ParametriRichiesta
    {

        private string filtroScadenzaField;

        private System.DateTime dalField;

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
    /// Classe contenente le informazioni sulla scadenza alle quali siamo abilitati
    /// </summary>
    public class InfoScadenze : WebServicesTypes.Parametri
    {

        private string idUfficioField;

        private int annoRuoloField;

        private string numeroRuoloField;

        private string subProcedimentoField;

        private string tipoScadenzaField;

        private string descScadenzaField;

        private System.DateTime dataScadenzaField;

        private string giudiceField;

        private string registroField;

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
    }

    #endregion

    #region ProfiloFascicolo

    /// <summary>
    /// Ritorna la classe contenente le informazioni principali del fascicolo richiesto
    /// </summary>
    public class ProfiloFascicolo : WebServicesTypes.Parametri
    {

        private string idUfficioField;

        private string idFascicoloField;

        private string annoField;

        private string numeroField;

        private string subprocedimentoField;

        private string attoIntroduttivoField;

        private string ritoField;

        private string costituzioneField;

        private string descRuoloField;

        private string descMateriaField;

        private string descOggettoField;

        private string gradoField;

        private string giudiceField;

        private string descSezioneField;

        private System.DateTime dataIscrizioneField;

        private System.DateTime dataPrimaComparizioneField;

        private System.DateTime dataUltimaUdienzaField;

        private string descStatoField;

        private bool conservatoriaField;

        private string numeroSezionaleField;

        private string annoSezionaleField;

        private System.DateTime dataUltimaModificaField;

        private string idoggettoField;

        private System.Collections.Generic.List<WebServicesTypes.InfoParte> listInfoParteField;

        private WebServicesTypes.NumeroCivile numeroCivileField;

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
        public string attoIntroduttivo
        {
            get
            {
                return this.attoIntroduttivoField;
            }
            set
            {
                this.attoIntroduttivoField = value;
            }
        }

        /// <remarks/>
        public string rito
        {
            get
            {
                return this.ritoField;
            }
            set
            {
                this.ritoField = value;
            }
        }

        /// <remarks/>
        public string costituzione
        {
            get
            {
                return this.costituzioneField;
            }
            set
            {
                this.costituzioneField = value;
            }
        }

        /// <remarks/>
        public string descRuolo
        {
            get
            {
                return this.descRuoloField;
            }
            set
            {
                this.descRuoloField = value;
            }
        }

        /// <remarks/>
        public string descMateria
        {
            get
            {
                return this.descMateriaField;
            }
            set
            {
                this.descMateriaField = value;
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
        public string grado
        {
            get
            {
                return this.gradoField;
            }
            set
            {
                this.gradoField = value;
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
        public System.DateTime dataPrimaComparizione
        {
            get
            {
                return this.dataPrimaComparizioneField;
            }
            set
            {
                this.dataPrimaComparizioneField = value;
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
        public bool conservatoria
        {
            get
            {
                return this.conservatoriaField;
            }
            set
            {
                this.conservatoriaField = value;
            }
        }

        /// <remarks/>
        public string numeroSezionale
        {
            get
            {
                return this.numeroSezionaleField;
            }
            set
            {
                this.numeroSezionaleField = value;
            }
        }

        /// <remarks/>
        public string annoSezionale
        {
            get
            {
                return this.annoSezionaleField;
            }
            set
            {
                this.annoSezionaleField = value;
            }
        }

        /// <remarks/>
        public System.DateTime dataUltimaModifica
        {
            get
            {
                return this.dataUltimaModificaField;
            }
            set
            {
                this.dataUltimaModificaField = value;
            }
        }

        /// <remarks/>
        public string idoggetto
        {
            get
            {
                return this.idoggettoField;
            }
            set
            {
                this.idoggettoField = value;
            }
        }

        /// <remarks/>
        [System.Xml.Serialization.XmlArrayItemAttribute("m_item", IsNullable = false)]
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

        /// <remarks/>
        public WebServicesTypes.NumeroCivile numeroCivile
        {
            get
            {
                return this.numeroCivileField;
            }
            set
            {
                this.numeroCivileField = value;
            }
        }
    }

    #endregion

    #region StoricoFascicolo_params

    /// <summary>
    /// Ritorna la classe contenente i parametri da passare al webservice dello SICID per la ricerca dello storico del fascicolo
    /// </summary>
    /// <param name="anno"></param>
    /// <param name="numero"></param>
    /// <param name="subpro"></param>
    [System.Xml.Serialization.XmlRootAttribute("StoricoFascicolo", Namespace = "", IsNullable = false)]
    public class StoricoFascicolo_params : WebServicesTypes.ParametriRichiesta
    {

        private string annoField;

        private int numeroField;

        private int subproField;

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

    #region ArchivioFascicoli_params

    /// <summary>
    /// Ritorna la classe contenente i parametri di ricerca dell'archivio fascicoli
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("ArchivioFascicoli", Namespace = "", IsNullable = false)]
    public class ArchivioFascicoli_params : WebServicesTypes.ParametriRichiesta
    {

        private string attoreField;

        private string convenutoField;

        private System.DateTime dataComparizioneField;

        private System.DateTime dataUdienzaField;

        /// <remarks/>
        public string attore
        {
            get
            {
                return this.attoreField;
            }
            set
            {
                this.attoreField = value;
            }
        }

        /// <remarks/>
        public string convenuto
        {
            get
            {
                return this.convenutoField;
            }
            set
            {
                this.convenutoField = value;
            }
        }

        /// <remarks/>
        public System.DateTime dataComparizione
        {
            get
            {
                return this.dataComparizioneField;
            }
            set
            {
                this.dataComparizioneField = value;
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


    }
    #endregion

    #region TestWS_params

    /// <summary>
    /// parametri del test del webservice
    /// </summary>
    /// <param name="idUfficio"></param>
    [System.ComponentModel.DesignerCategoryAttribute("code")]
    [System.Diagnostics.DebuggerStepThroughAttribute()]
    [System.CodeDom.Compiler.GeneratedCodeAttribute("xsd", "4.0.30319.33440")]
    [System.Xml.Serialization.XmlRootAttribute("DownloadDocumento", Namespace = "", IsNullable = false)]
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

    #region ProfiloFascicolo_params

    /// <summary>
    /// parametri di ricerca delle informazioni di profilo di un fascicolo
    /// </summary>
    /// <param name="anno">anno di riferimento</param>
    /// <param name="numero">numero fascicolo</param>
    /// <param name="subpro">subprocedimento</param>
    /// <param name="fascPrecedente">se cercare le informazioni del fascicolo precedente</param>
    /// <param name="scadTermini">se cercare le scadenze e i termini del fascicolo</param>
    [System.Xml.Serialization.XmlRootAttribute("ProfiloFascicolo", Namespace = "", IsNullable = false)]
    public class ProfiloFascicolo_params : WebServicesTypes.ParametriRichiesta
    {

        private string annoField;

        private int numeroField;

        private int subproField;

        private bool fascPrecedenteField;

        private bool scadTerminiField;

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

        private System.DateTime dataDepositoField;

        private string mittenteField;

        private string descrRitoField;

        private string descrStoricoField;

        private string numeroProceduraField;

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

    #region DocumentiFascicolo_params

    /// <summary>
    /// Ritorna la classe contenente i parametri da passare al webservice dello SICID per la ricerca dei documenti del fascicolo
    /// </summary>
    /// <param name="anno"></param>
    /// <param name="numero"></param>
    /// <param name="subpro"></param>
    [System.Xml.Serialization.XmlRootAttribute("DocumentiFascicolo", Namespace = "", IsNullable = false)]
    public class DocumentiFascicolo_params : WebServicesTypes.ParametriRichiesta
    {

        private string annoField;

        private int numeroField;

        private int subproField;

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
    }

    #endregion

    #region DocumentoFascicolo
    /// <summary>
    /// Classe che racchiude i campi di un documento di un fascicolo
    /// </summary>
    public class DocumentoFascicolo : WebServicesTypes.Parametri
    {

        private string idUfficioField;

        private string idDocumentoField;

        private string idDocMittenteField;

        private string tipoField;

        private string statoField;

        private string autoreField;

        private string annoDocumentoField;

        private string numeroDocumentoField;

        private string annoFascicoloField;

        private string numeroFascicoloField;

        private string subprocedimentoField;

        private System.DateTime dataDepositoField;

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
        public string IdDocumento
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
        public string IdDocMittente
        {
            get
            {
                return this.idDocMittenteField;
            }
            set
            {
                this.idDocMittenteField = value;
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
        public string stato
        {
            get
            {
                return this.statoField;
            }
            set
            {
                this.statoField = value;
            }
        }

        /// <remarks/>
        public string autore
        {
            get
            {
                return this.autoreField;
            }
            set
            {
                this.autoreField = value;
            }
        }

        /// <remarks/>
        public string annoDocumento
        {
            get
            {
                return this.annoDocumentoField;
            }
            set
            {
                this.annoDocumentoField = value;
            }
        }

        /// <remarks/>
        public string numeroDocumento
        {
            get
            {
                return this.numeroDocumentoField;
            }
            set
            {
                this.numeroDocumentoField = value;
            }
        }

        /// <remarks/>
        public string annoFascicolo
        {
            get
            {
                return this.annoFascicoloField;
            }
            set
            {
                this.annoFascicoloField = value;
            }
        }

        /// <remarks/>
        public string numeroFascicolo
        {
            get
            {
                return this.numeroFascicoloField;
            }
            set
            {
                this.numeroFascicoloField = value;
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
    }

    #endregion

    #region DocumentiUtente_params

    /// <summary>
    /// Ritorna la classe contenente i parametri di ricerca dei documenti associati ad un utente
    /// </summary>
    [System.Xml.Serialization.XmlRootAttribute("DocumentiUtente", Namespace = "", IsNullable = false)]
    public class DocumentiUtente_params : WebServicesTypes.ParametriRichiesta
    {

        private string tipoDocField;

        private string idOggettoField;

        private string testoField;
        private int annoRGField = 0;
        private int numeroRGField = 0;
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

    #region DownloadDocumento_params

    /// <summary>
    /// Ritorna la classe contenente i parametri da passare al webservice per avere il documento scelto lato client
    /// </summary>
    public class DownloadDocumento_params : WebServicesTypes.Parametri
    {

        private string idUtenteCorrenteField;

        private string idCatField;

        private bool originalField;

        private string codicePraticaField;

        private string nomeFileOriginaleField;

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

    #region Estrai_params

    [System.Xml.Serialization.XmlRootAttribute("Estrai", Namespace = "", IsNullable = false)]
    public class Estrai_params : WebServicesTypes.Parametri
    {

        private string idUtenteCorrenteField;

        private string idCatField;

        private bool originalField;

        private string numeroRuoloField;

        private string nomeFileField;

        private string codicePraticaField;

        private string estensioneFileField;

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
        public string nomeFile
        {
            get
            {
                return this.nomeFileField;
            }
            set
            {
                this.nomeFileField = value;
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
        public string estensioneFile
        {
            get
            {
                return this.estensioneFileField;
            }
            set
            {
                this.estensioneFileField = value;
            }
        }
    }
    #endregion
}
