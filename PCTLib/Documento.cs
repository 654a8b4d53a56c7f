using System;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Collections;
using System.Windows.Forms;
using Utilities;
using System.IO;

namespace PCTLib
{
	/// <summary>
	/// One filing document type, defined by a root element of an XSD schema, with the data tree
	/// built from that schema.
	/// </summary>
	public class Documento
	{
        #region dt

        //tipologie di documenti previsti dai dt
        public const string PARTE = "parte";
		public const string CONTROPARTE = "controparte";
		public const string ALTRO = "altro";
        public const string AVVOCATO = "avvocato";
        public const string DATI_PROCEDENTE = "datiprocedente";
        public const string RIFERIMENTO_AVVOCATO = "riferimentoavvocato";
        public const string DATI_DEBITORE = "datidebitore";
        public const string DATI_PRESSO_TERZO = "datiterzo";

		//nomi delle succategorie
		public const string IMMOBILIARI = "Espropriazione immobiliare";
		public const string PRESSO_DEBITORE = "Espropriazione mobiliare presso il debitore";
		public const string PRESSO_TERZO = "Espropriazione mobiliare presso terzi";
        public const string ESECUZIONI_CIVILI = "esecuzioni civili";
        public const string ESPROPRIAZIONI_IMMOBILIARI = "espropriazioni immobiliari";

		//DEFINIZIONI TIPOLOGIE OGGETTO (DA AGENZIA ENTRATE)
		public const string OGGETTO_MobiliarePressoDebitore = "510001";
		public const string OGGETTO_MobiliarePressoTerzi = "510002";
		public const string OGGETTO_Immobiliari = "610001";
		public const string OGGETTO_FondoSolidarieta = "411670";

		#endregion

        Categoria _categoria;
		XmlSchemaElement _root;
		Elemento _radice;

        #region proprietà

        public Categoria categoria
        {
            get { return (_categoria); }
        }
        /// <summary>
		/// elemento radice nello schema xsd
		/// </summary>
		public XmlSchemaElement root
        {
            get { return (_root); }
        }
        /// <summary>
		/// radice della struttura xml di supporto
		/// </summary>
		public Elemento radice
        {
            get { return (_radice); }
        }
        /// <summary>
		/// nome dell'attributo name dell'elemento radice nello schema xsd
		/// </summary>
		private string _name = "";
        public string name
        {
            get { return (_name); }
        }
		/// <summary>
		/// descrizione del documento da flux
		/// </summary>
		public string sDescrizione
		{
			// Assumes the root element has an annotation whose first item is documentation with at
			// least one markup node; otherwise this throws.
			get {return(((XmlSchemaDocumentation)root.Annotation.Items[0]).Markup[0].Value);}
		}
		/// <summary>
		/// vero se questo è un atto di citazione
		/// </summary>
		public bool IsCitazione()
		{
			return(name!=null && name.StartsWith("citazione", System.StringComparison.OrdinalIgnoreCase));
		}
        #endregion
        
        #region costruttori
        /// <summary>
		/// crea un Documento della categoria specificata e inizializza la struttura xml di supporto in base allo schema xml dell'elemento root
		/// </summary>
		/// <param name="categoria">la categoria cui appartiene questo documento;</param>
		/// <param name="elemento">l'elemento nello schema xsd che descrive il contenuto xml di questo documento.</param>
		internal Documento(Categoria categoria, XmlSchemaElement elemento, string pathFileXSD, bool daMostrareAgliUtenti)
		{
			_categoria = categoria;
			_root = elemento;
			percorsoFileXsd = pathFileXSD;
            this.daMostrareAgliUtenti = daMostrareAgliUtenti;

            if (_root != null)
            {
                _name = _root.Name;
            }
        }
		#endregion

        #region it

        public bool daMostrareAgliUtenti
        {
            get; set;
        }

        /// <summary>
		/// genera il contenuto xml corrispondente a questo documento per essere inserito nella busta
		/// </summary>
		/// <returns>un stringa contenente il contenuto xml</returns>
		public string GeneraDatiAttoXml()
		{
			if(_radice!=null)
			{
				//inizializza la tabella degli elementi xmlns per la funzione generaXmlSub
				Hashtable namespaces = new Hashtable();
				//il primo elemento della tabella regola la generazione dei prefissi per il namespace di default
				//(associato al prefisso vuoto, viene generato xmlns="...")
				namespaces.Add(_radice.sNamespace, "");
				//il secondo elemento della tabella associa lo spazio dei nomi XMLSchema-instance al prefisso xsi,
				//usato per l'attributo xsi:schemaLocation
				namespaces.Add("http://www.w3.org/2001/XMLSchema-instance", "xsi");
				//generazione di un'attributo xsi:schemaLocation, da applicare all'elemento radice della struttura dati
				string schemaLocation = " xsi:schemaLocation=\"" + _radice.sNamespace + " " + Path.GetFileName(percorsoFileXsd) + "\"";
				//generazione del contenuto xml dell'atto a partire dalla radice della struttura dati
				//passo per poter scrivere correttamente il nome del deposito
				string categoria = this.categoria.sNome;
				string radice = this.radice.sNome;
				// The Agenda comment is appended after the root element; the version reader in
				// DBUtils later looks for this line.
				return("<?xml version=\"1.0\" encoding=\"UTF-8\"?>" + _radice.generaXml(namespaces, schemaLocation, categoria, radice) + Comuni.GetCommentoXmlInviatoDaAgenda());
			}
			else
				return("");
		}
		/// <summary>
		/// inizializza la struttura dati a partire dallo standard path recuperato dall'xml corrente
		/// </summary>
		/// <param name="xpnav">il navigatore sul documento corrente</param>
		public void leggiXml(XPathNavigator xpnav)
		{
			// Throws if caricaStrutturaXSD has not been called first, since _radice is still null.
			_radice.leggiXml(xpnav);
		}

		/// <summary>
		/// svuota tutti gli elementi nella tabella hash della lista della radice della struttura dati
		/// </summary>
		public void svuota()
		{
			if(_radice!=null)
				_radice.svuota();
		}

		/// <summary>
		/// Utilizza le informazioni presenti nello schema XSD relativo al documento (ad esempio il tipo di oggetto e il tipo di procedura) per inizializzare 
		/// la struttura dati corrispondente a questo documento
		/// </summary>
		/// <returns></returns>
		public void caricaStrutturaXSD()
		{
			//inizializza la struttura dati a partire dalla radice dello schema xsd
			_radice = new Elemento(null, _root, _categoria.sNome, _name, false, false);

			if(_radice!=null && _radice.lista!=null)
				foreach(Elemento e in _radice.lista)
					if(e.sNome!=null && e.sNome.ToLower().Replace(" ","")=="deposito" && e.lista.Count > 1)
					{
						foreach(Elemento e2 in e.lista)
						{
							if(_tooltip.Length!=0)
								_tooltip+=System.Environment.NewLine;
							_tooltip+=Comuni.beautify(e2.sNome);
						}
					}
		}

		public string _tooltip = "";

		/// <summary>
		/// Percorso del file xsd del documento
		/// </summary>
		public string percorsoFileXsd = "";

        public bool SostituisciParteControparteConCreditoreDebitore()
        {
            // Exact, case-sensitive match on the category name.
            return categoria.sNome == "Introduttivi-siecic-esecuzioni";
        }
        #endregion
	}
}
