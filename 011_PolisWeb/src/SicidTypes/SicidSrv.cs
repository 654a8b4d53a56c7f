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
