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

        /// <remarks/>
        public string idUfficio;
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
    }

    #endregion

    #region DownloadDocumento_params

    /// <summary>
    /// Ritorna la classe contenente i parametri da passare al webservice per avere il documento scelto lato client
    /// </summary>
    public class DownloadDocumento_params : WebServicesTypes.Parametri
    {

        /// <remarks/>
        public string idUtenteCorrente;

        /// <remarks/>
        public string idCat;

        /// <remarks/>
        public bool original;

        /// <remarks/>
        public string codicePratica;

        /// <remarks/>
        public string nomeFileOriginale;

    }

    #endregion

    #region Estrai_params

    [System.Xml.Serialization.XmlRootAttribute("Estrai", Namespace = "", IsNullable = false)]
    public class Estrai_params : WebServicesTypes.Parametri
    {

        /// <remarks/>
        public string idUtenteCorrente;

        /// <remarks/>
        public string idCat;

        /// <remarks/>
        public bool original;

        /// <remarks/>
        public string numeroRuolo;

        /// <remarks/>
        public string nomeFile;

        /// <remarks/>
        public string codicePratica;

        /// <remarks/>
        public string estensioneFile;
    }
    #endregion
}
