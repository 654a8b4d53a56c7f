/*
 * Builds the list of PCT document categories from a folder of XSD files and maps a saved XML
 * document back to its category and document. The constructor keeps only .xsd files whose base
 * name is a key of CostantiCategorie. For each one it creates a Categoria with that key's four
 * settings and the document filter read from the database, and stores in categorie those that have
 * documents. leggiXml then derives a category name from the XML root's namespace, searches
 * categorie for it, and loads the matching Documento from the file. leggiXml finds nothing until
 * the constructor has filled categorie.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Xml.Schema;
using System.Xml.XPath;

using Utilities;

namespace PCTLib
{
    /// <summary>
    /// Root element della struttura XSD.
    /// </summary>
    public class CartellaXSD
    {
        #region COSTANTI CATEGORIE XSD

        // Acronimi personali.
        private const string Attore = "Attore";
        private const string Chiamato = "Chiamato";
        private const string Convenuto = "Convenuto";
        private const string ControParte = "ControParte";
        private const string Destinazione = "destinazione";
        private const string Parte = "Parte";
        private const string Procedimento = "procedimento";
        
        // Categorie con rispettive cartelle.
        private static readonly Dictionary<string, string[]> CostantiCategorie = new Dictionary<string, string[]>()
        {
            { "CorsoCausa", new string[] { Parte, Chiamato, Procedimento, "/*[local-name()='ModificheAnagrafica'][1]/*[local-name()='CostituzioneParti'][1]" } },
            { "Cur-siecic-concorsuali", new string[] { Parte, Chiamato, Procedimento, null } },
            { "Cus-siecic-esecuzioni", new string[] { null, null, Procedimento, null } },
            { "Del-siecic-esecuzioni", new string[] { null, null, Procedimento, null } },
            { "Introduttivi", new string[] { Parte, ControParte, Destinazione, "/*[local-name()='AnagraficaProcedimento'][1]" } },
            { "Introduttivi-cassazione", new string[] { Parte, ControParte, Destinazione, null } },
            { "Introduttivi-siecic-concorsuali", new string[] { Parte, ControParte, Destinazione, "/*[local-name()='AnagraficaProcedimento'][1]" } },
            { "Introduttivi-siecic-esecuzioni", new string[] { Parte, ControParte, Destinazione, "/*[local-name()='AnagraficaProcedimento'][1]" } },
            { "Parte", new string[] { Parte, Chiamato, Procedimento, null } },
            { "Parte-cassazione", new string[] { Parte, Chiamato, Procedimento, null } },
            { "Parte-siecic-concorsuali", new string[] { Parte, null, Procedimento, null } },
            { "Parte-siecic-esecuzioni", new string[] { Parte, null, Procedimento, null } },
            { "Prof-siecic-concorsuali", new string[] { Parte, null, Procedimento, null } },
            { "Prof-siecic-esecuzioni", new string[] { null, null, Procedimento, null } },
            { "Professionista", new string[] { null, null, Procedimento, null } },
            { "Sistema-pubbl-sicid", new string[] { null, null, null, null } },
            { "Sistema-pubbl-siecic", new string[] { null, null, null, null } }
        };
        
        /// <summary>
        /// Nomi di tutte le categorie.
        /// </summary>
        public static readonly string[] CATEGORIE = CostantiCategorie
            .Keys.ToArray();
        #endregion

        /// <summary>
        /// Inizializza proprietà.
        /// </summary>
        public CartellaXSD(string PathFolderXSD)
        {
            // Scorrimento cartella XSD.
            string strRootFolder = Directory.GetCurrentDirectory();
            // The process-wide current directory is switched to the XSD folder while scanning and
            // restored from strRootFolder at the end.
            Directory.SetCurrentDirectory(PathFolderXSD);
            DirectoryInfo processInfo = new DirectoryInfo(Directory.GetCurrentDirectory());
            // Subfolders are not scanned.
            FileInfo[] files = processInfo.GetFiles("*.xsd", SearchOption.TopDirectoryOnly);
	        // The filter settings are read once and shared by every Categoria built below.
	        bool FiltroDocumentiAttivo = DBUtils.isFiltroDocumentiAttivo();
            List<string[]> RigheFiltroDocumenti = DBUtils.getDocumentiAttivi();
            // Files are taken in name order; Remove(Length - 4) drops the '.xsd' extension, so
            // 'Parte.xsd' is looked up as 'Parte', and files whose base name is not a key of
            // CostantiCategorie are skipped.
            foreach (FileInfo file in files.OrderBy(f => f.Name).Where(f => CostantiCategorie.ContainsKey(f.Name.Remove(f.Name.Length - 4))))
            {
                var pars = CostantiCategorie[file.Name.Remove(file.Name.Length - 4)];
                // The four entries become ParteAttore, ControParteConvenuto, RitoRuolo and
                // XPathRootParti in that order; for 'Introduttivi' they are 'Parte',
                // 'ControParte', 'destinazione' and the AnagraficaProcedimento XPath, while a null
                // entry means the category has no such value.
                var cat = new Categoria(this, file, pars[0], pars[1], pars[2], pars[3], FiltroDocumentiAttivo, RigheFiltroDocumenti);
                if (cat.documenti.Count > 0)
                    // Occorre controllare la presenza di documenti poiché se la categoria non annovera alcun documento significa che non ci sono xsd corrispondenti al nome utilizzato dal cancelliere (via via che verranno aggiunti si mostreranno).
                    categorie.Add(cat);
            }
            Directory.SetCurrentDirectory(strRootFolder);
        }

        /// <summary>
        /// Legge file xml dei documenti generati e ritorna documento corrispondente.
        /// </summary>
        /// <param name="PathFile">Path file xml documento.</param>
        /// <returns>Oggetto documento.</returns>
        public Documento leggiXml(string PathFile)
        {
            // Returns null when the file is missing, when no category and document match, or on
            // any exception, which is logged.
            try
            {
                if (!File.Exists(PathFile))
                    return null;

                XPathNavigator XMLNav = TryParse(PathFile);
                XPathNodeIterator xnIterator = XMLNav.Select("/*");
                xnIterator.MoveNext();
                XPathNavigator xnRoot = xnIterator.Current;
                string NamespaceXML = xnRoot.NamespaceURI;

                string X_Autorità = "";
                string X_Atto = "";
                string X_Emittente = "";
                // For namespaces containing 'siecic' the name is built as Atto-siecic-Emittente,
                // e.g. a namespace containing 'parte' and 'esecuzioni' gives
                // 'Parte-siecic-esecuzioni'. The checks run in the order written, so the first
                // keyword found wins.
                if (NamespaceXML.Contains("siecic"))
                {
                    // /siecic/curatore/
                    // curatore (Cur) 
                    // custode (Cus) 
                    // delegato (Del) 
                    // introduttivi (Introduttivi) 
                    // parte (Parte) 
                    // pubblico (Prof) 
                    X_Autorità = "siecic";

                    if (NamespaceXML.Contains("curatore")) X_Atto = "Cur";
                    else if (NamespaceXML.Contains("custode")) X_Atto = "Cus";
                    else if (NamespaceXML.Contains("delegato")) X_Atto = "Del";
                    else if (NamespaceXML.Contains("introduttivi")) X_Atto = "Introduttivi";
                    else if (NamespaceXML.Contains("parte")) X_Atto = "Parte";
                    else if (NamespaceXML.Contains("professionista")) X_Atto = "Prof";
                    else if (NamespaceXML.Contains("pubblico")) X_Atto = "Prof";

                    // Without an Atto keyword the emittente stays empty, so the general rule below
                    // is used instead.
                    if (X_Atto != "")
                    {
                        if (NamespaceXML.Contains("concorsuali")) X_Emittente = "concorsuali";
                        else if (NamespaceXML.Contains("esecuzioni")) X_Emittente = "esecuzioni";
                    }
                }
                
                // The public system namespaces override whatever the siecic checks set:
                // '/siecic/sistema/pubblico/' yields 'Sistema-pubbl-siecic' and
                // '/sicid/sistema/pubblico/' yields 'Sistema-pubbl-sicid', matching those
                // CostantiCategorie keys.
                if (NamespaceXML.Contains("/siecic/sistema/pubblico/"))
                {
                    X_Atto = "Sistema";
                    X_Autorità = "pubbl";
                    X_Emittente = "siecic";
                }
                else if (NamespaceXML.Contains("/sicid/sistema/pubblico/"))
                {
                    X_Atto = "Sistema";
                    X_Autorità = "pubbl";
                    X_Emittente = "sicid";
                }

                //Riconoscimento corretto della Categoria del File xml.

                if (X_Atto != "" && X_Autorità != "" && X_Emittente != "")
                {
                    //Categoria più precisa
                    NamespaceXML = X_Atto + "-" + X_Autorità + "-" + X_Emittente;
                }
                else
                {
                    //Categorie meno precise e generali (situazione precedente).
                    string strXmlCategory = NamespaceXML;
                    // The last path segment is taken as the category; when the namespace has no
                    // '/', LastIndexOf gives -1 and the whole string is kept.
                    NamespaceXML = NamespaceXML.Substring(NamespaceXML.LastIndexOf('/') + 1);
                    // A trailing version segment from v1 to v10 is skipped: the expression below
                    // keeps everything before the last '/', so 'a/b/Parte/v2' becomes 'a/b/Parte'
                    // and then 'Parte'.
                    if (NamespaceXML == "v1" || NamespaceXML == "v2" || NamespaceXML == "v3" || NamespaceXML == "v4" || NamespaceXML == "v5" || NamespaceXML == "v6" || NamespaceXML == "v7" || NamespaceXML == "v8" || NamespaceXML == "v9" || NamespaceXML == "v10")
                    {
                        NamespaceXML = strXmlCategory.Substring(0, strXmlCategory.Length - (strXmlCategory.Length - strXmlCategory.LastIndexOf('/')));
                        NamespaceXML = NamespaceXML.Substring(NamespaceXML.LastIndexOf('/') + 1);
                    }
                    // Any namespace containing 'cassazione' gets the cassazione variant:
                    // 'introduttivi-cassazione' when it also contains 'introduttivi', otherwise
                    // the segment plus '-cassazione', e.g. 'Parte-cassazione'.
                    if (strXmlCategory.Contains("cassazione"))
                    {
                        if (strXmlCategory.Contains("introduttivi"))
                            NamespaceXML = "introduttivi-cassazione";
                        else
                            NamespaceXML += "-cassazione";
                    }
                }

                // The first category whose sNome matches is used, together with the first of its
                // documents whose name equals the root's local name.
                foreach (Categoria categoria in categorie)
                {
                    if (categoria.sNome.EqualsIgnoreCase(NamespaceXML))
                    {
                        string nomeDocumento = xnRoot.LocalName;
                        foreach (Documento documento in categoria.documenti)
                        {
                            if (documento.name == nomeDocumento)
                            {
                                // The returned Documento is the instance held in
                                // categoria.documenti, not a new one, so every call for the same
                                // document type loads and fills that same object.
                                documento.caricaStrutturaXSD();
                                documento.leggiXml(XMLNav);

                                return documento;
                            }
                        }
                    }
                }

                GestioneErrori.WriteMessageToLog(VarUtilities.LogType.PCT_Generici, "Categoria o documento Pct non riconosciuto", false);

                if (Utilita.sonoInDebug())
                {
                    MessageBox.Show("ERRORE PER PROGRAMMATORI: Categoria o documento Pct non riconosciuto");
                }
                
                return null;
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(VarUtilities.LogType.PCT_Generici, ex, false);
                return null;
            }
        }

        /// <summary>
        /// A first parse failure of any kind triggers Utilita.EliminaInvalidXmlChars on the path
        /// and one retry; a second failure propagates to the catch in leggiXml, which returns null.
        /// </summary>
        private XPathNavigator TryParse(string PathFile)
        { 
            try
            {
                return CreaNavigatorSicuro(PathFile);  //fallisce se ci sono caratteri invalidi.
            }
            catch
            {
                Utilita.EliminaInvalidXmlChars(PathFile);
                return CreaNavigatorSicuro(PathFile);
            }
        }

        private static XPathNavigator CreaNavigatorSicuro(string PathFile)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            // DTDs are skipped, and with no XmlResolver no external resources are fetched while
            // reading.
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;
            using (XmlReader reader = XmlReader.Create(PathFile, settings))
            {
                // XPathDocument loads the whole file into memory, so the navigator stays usable
                // after the reader is disposed.
                XPathDocument document = new XPathDocument(reader);
                return document.CreateNavigator();
            }
        }

        #region Proprietà

        /// <summary>
        /// Array di documenti che appartengono ad xml.
        /// </summary>
        public IList categoria
        {
            // Returns the categorie list itself, so callers see and can change the same instance
            // that leggiXml searches.
            get { return categorie; }
        }

        #endregion

        #region Variabili private

        /// <summary>
        /// Root element della rispettiva categoria del documento.
        /// <para/>
        /// Può riferirsi alle sezioni  Atti di Parte, al Corso della Causa, al Fascicolo, Comunicazioni di Cancelleria, Notifiche di Cancelleria, Comunicazioni accettazione deposito, Notifiche RicevutaConsegna O ErroreConsegna.
        /// </summary>
        private ArrayList categorie = new ArrayList(20);

        #endregion
    }
}
