/*
 * Represents one XSD category. The constructor reads and compiles the schema file, creates a
 * Documento for each top-level element that is not hidden and passes the document filter, then
 * sorts them by name. Schema errors, collected by validationEventHandler or caught during
 * compilation, show a message box and leave documenti empty, which makes CartellaXSD drop the
 * category. MiglioraNomeCategoria supplies display names and tooltips. StatoPCTExtensions turns
 * StatoPCT values into labels by their integer value.
 */
using System;
using System.IO;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Schema;
using System.Xml.XPath;
using System.Windows.Forms;

using Utilities;

namespace PCTLib
{
    /// <summary>
    /// Rappresenta una cartella nel treeView.
    /// </summary>
    public class Categoria
    {
        /// <summary>
        /// Set by MiglioraNomeCategoria; for names it does not list, NomeVisibile is the file name
        /// and ToolTip stays null.
        /// </summary>
        public string NomeVisibile;
        public string ToolTip;

        /// <summary>
        /// Taken from this category's CostantiCategorie entry in CartellaXSD; any of them may be
        /// null.
        /// </summary>
        public readonly string ParteAttore;
        public readonly string ControParteConvenuto;
        public readonly string XPathRootParti;
        public readonly string RitoRuolo;

        private CartellaXSD _cartella;
        private string _sNome;
        /// <summary>
        /// Copied from the schema only when it reads and compiles without errors; otherwise it
        /// stays null.
        /// </summary>
        public string _sTargetNamespace;

        // Gestione errori del parsing.
        private bool _ErroreNegliXSD;
        /// <summary>
        /// These hold the last error recorded, from either a read-time validation event or the
        /// compile step, and are shown in the message box.
        /// </summary>
        private int _ErroreRiga;
        private int _ErroreColonna;
        private string _ErroreMessaggio;

        /// <summary>
        /// Nome interno alla categoria.
        /// </summary>
        public string sNome
        {
            get { return _sNome; }
        }

        /// <summary>
        /// Tipi di documento caricati dal file.
        /// </summary>
        public ArrayList documenti = new ArrayList(50);

        #region Costruttore
        internal Categoria(CartellaXSD cartella, FileInfo file, 
	        string ParteAttore, string ControParteConvenuto, string RitoRuolo, string XPathRootParti,
	        bool FiltroDocumentiAttivo,
	        List<string[]> RigheFiltroDocumenti)
        {
            this.ParteAttore = ParteAttore;
            this.ControParteConvenuto = ControParteConvenuto;
            this.RitoRuolo = RitoRuolo;
            this.XPathRootParti = XPathRootParti;

            this._cartella = cartella;
            // The extension is stripped, so 'Parte.xsd' gives 'Parte', the name
            // CartellaXSD.leggiXml compares against.
            this._sNome = file.Name.Substring(0, file.Name.Length - file.Extension.Length);
            MiglioraNomeCategoria(_sNome);
            ValidationEventHandler eventHandler = new ValidationEventHandler(validationEventHandler);
            // Because a handler is passed, read errors reach validationEventHandler instead of
            // being thrown, which is why _ErroreNegliXSD is checked afterwards.
            XmlSchema xmlSchema = XmlSchema.Read(file.OpenRead(), eventHandler);
            
            if (!this._ErroreNegliXSD)
            {
                // Compile runs only if reading raised no error; an XmlSchemaSet without its own
                // handler throws XmlSchemaException on compile errors, which is caught below.
                var xmlSet = new XmlSchemaSet();
                try
                {
                    xmlSet.Add(xmlSchema);
                    xmlSet.Compile();
                }
                catch (XmlSchemaException ex)
                {
                    _ErroreNegliXSD = true;
                    this._ErroreRiga = ex.LineNumber;
                    this._ErroreColonna = ex.LinePosition;
                    this._ErroreMessaggio = ex.Message;
                }
            }
            
            // Errori rilevati dal parser di .Net.
            if (_ErroreNegliXSD)
            {
                MessageBox.Show("Impossibile leggere i tipi di documento dal file ministeriale " + sNome + ".xsd .\nErrore rilevato dal parser .Net alla riga " + _ErroreRiga + ", colonna " + _ErroreColonna + " con descrizione :\n\n'" + _ErroreMessaggio + "'.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Returning here leaves documenti empty and _sTargetNamespace null.
                return;
            }
                    
            this._sTargetNamespace = xmlSchema.TargetNamespace;

            // Only top-level elements become documents; complex types, groups and other schema
            // items are skipped.
            foreach (XmlSchemaObject element in xmlSchema.Items)
            {
                if (element is XmlSchemaElement)
                {
                    XmlSchemaElement objE = ((XmlSchemaElement)(element));
                    // Elements for which Comuni.attoDaNascondere returns true are never listed.
                    if (!Comuni.attoDaNascondere(objE.Name))
                    {
	                    bool FiltroVisualizzaDocumento = IsDocumentoDaMostrare(RigheFiltroDocumenti, this.sNome, objE.Name);
	                    // With the filter off every element is kept; with it on, only those
	                    // IsDocumentoDaMostrare accepts are kept. The filter result is passed to
	                    // Documento either way.
	                    if (!FiltroDocumentiAttivo || FiltroVisualizzaDocumento)
	                    {
		                    documenti.Add(new Documento(this, objE, file.FullName, FiltroVisualizzaDocumento));
	                    }
                    }
                }
            }

            // Sorting is skipped for zero or one document.
            if (documenti.Count > 1)
            {
                this.documenti = this.SortAlfabetico(documenti);
            }
        }

	    /// <summary>
	    /// Keeps only filter rows whose first column matches the category, both trimmed. A row with
	    /// a blank second column admits every document of the category; otherwise the second column
	    /// must match the document name. E.g. rows ('Parte', '') and ('Parte', 'X') admit all of
	    /// Parte, ('Parte', 'X') alone admits only X, and no matching row gives false.
	    /// </summary>
	    private static bool IsDocumentoDaMostrare(List<string[]> RigheFiltroDocumenti, string NomeCategoria, string NomeDocumento)
	    {
		    List<string[]> Items = RigheFiltroDocumenti.Where(Riga=>Riga[0].Trim().EqualsIgnoreCase(NomeCategoria.Trim())).ToList();
		    foreach (var Item in Items)
		    {
			    if (string.IsNullOrWhiteSpace(Item[1]) || Item[1].Trim().EqualsIgnoreCase(NomeDocumento.Trim()))
			    {
				    return true;
			    }
		    }
		    return false;
	    }
	    #endregion
        /// <summary>
        /// Selection sort by lower-cased name: each pass finds the smallest remaining name, moves
        /// it to the new list and removes it from listaIniziale, so the input list ends up empty.
        /// The strict comparison keeps the earlier of two equal names first. Cost grows with the
        /// square of the count.
        /// </summary>
        private ArrayList SortAlfabetico(ArrayList listaIniziale)
        {
            ArrayList newDocumenti = new ArrayList(listaIniziale.Count);

            while (listaIniziale.Count > 0)
            {
                Documento min = (Documento)listaIniziale[0];

                foreach (Documento _doc in listaIniziale)
                {
                    if (_doc.name.ToLower().CompareTo(min.name.ToLower()) < 0)
                        min = _doc;
                }
                listaIniziale.Remove(min);
                newDocumenti.Add(min);
            }
            return newDocumenti;
        }
        private void validationEventHandler(object sender, ValidationEventArgs e)
        {
            // Warnings are ignored; only errors mark the schema as unreadable, and each one
            // overwrites the previous details.
            if (e.Severity == XmlSeverityType.Error)
            {
                this._ErroreNegliXSD = true;
                this._ErroreRiga = e.Exception.LineNumber;
                this._ErroreColonna = e.Exception.LinePosition;
                this._ErroreMessaggio = e.Exception.Message;
            }
        }
        
        
        /// <summary>
        /// The switch compares names exactly, case included.
        /// </summary>
        private void MiglioraNomeCategoria(string nomeBrutto)
        {
            NomeVisibile = nomeBrutto;
            switch (nomeBrutto)
            {
                case "CorsoCausa":
                    NomeVisibile = "Corso Causa";
                    ToolTip = "Corso causa";
                    break;
                case "CorsoCausa-cassazione":
                    NomeVisibile = "Atti di parte - Cassazione";
                    ToolTip = "Atti di parte - Cassazione";
                    break;
                case "Cur-siecic-concorsuali":
                    NomeVisibile = "Atti del curatore - Concorsuali";
                    ToolTip = "Atti del curatore - Procedure Concorsuali";
                    break;
                case "Cus-siecic-esecuzioni":
                    NomeVisibile = "Atti del custode - Esecuzioni";
                    ToolTip = "Atti del custode - Procedure Esecutive";
                    break;
                case "Del-siecic-esecuzioni":
                    NomeVisibile = "Atti del delegato - Esecuzioni";
                    ToolTip = "Atti del delegato - Procedure Esecutive";
                    break;
                case "Introduttivi":
                    NomeVisibile = "Atti introduttivi";
                    ToolTip = "Atti introduttivi";
                    break;
                case "Introduttivi-cassazione":
                    NomeVisibile = "Atti introduttivi - Cassazione";
                    ToolTip = "Atti introduttivi - Cassazione";
                    break;
                case "Introduttivi-siecic-concorsuali":
                    NomeVisibile = "Atti introduttivi - Concorsuali";
                    ToolTip = "Atti introduttivi - Procedure Concorsuali";
                    break;
                case "Introduttivi-siecic-esecuzioni":
                    NomeVisibile = "Atti introduttivi - Esecuzioni";
                    ToolTip = "Atti introduttivi - Procedure Esecutive";
                    break;
                case "Parte":
                    NomeVisibile = "Atti di parte - Contenzioso";
                    ToolTip = "Atti di parte - Contenzioso";
                    break;
                case "Parte-cassazione":
                    NomeVisibile = "Atti di parte - Cassazione";
                    ToolTip = "Atti di parte - Cassazione";
                    break;
                case "Parte-siecic-concorsuali":
                    NomeVisibile = "Atti di parte - Concorsuali";
                    ToolTip = "Atti di parte - Procedure Concorsuali";
                    break;
                case "Parte-siecic-esecuzioni":
                    NomeVisibile = "Atti di parte - Esecuzioni";
                    ToolTip = "Atti di parte - Procedure Esecutive";
                    break;
                case "Professionista":
                    NomeVisibile = "Atti del professionista - Contenzioso";
                    ToolTip = "Atti del professionista - Contenzioso ordinario";
                    break;
                case "Prof-siecic-concorsuali":
                    NomeVisibile = "Atti del professionista - Concorsuali";
                    ToolTip = "Atti del professionista - Procedure Concorsuali";
                    break;
                case "Prof-siecic-esecuzioni":
                    NomeVisibile = "Atti del professionista - Esecuzioni";
                    ToolTip = "Atti del professionista - Procedure Esecutive";
                    break;
            }
        }
        /// <summary>
        /// Decided from the category name alone, e.g. 'Parte-siecic-concorsuali'; the schema
        /// content is not consulted.
        /// </summary>
        public bool IsConcorsuale()
        {
            return this.sNome.ContainsIgnoreCase("concorsuali");
        }
        public bool IsCassazione()
        {
            return this.sNome.ContainsIgnoreCase("cassazione");
        }
    }

    public static class StatoPCTExtensions
    {
        /// <summary>
        /// Labels are indexed by the StatoPCT integer value, so their order must follow the enum's
        /// values; the ten labels cover 0 to 9, and any other value throws
        /// IndexOutOfRangeException.
        /// </summary>
        private static readonly string[] labels = new string[] { 
            "In preparazione", 
            "Da imbustare", 
            "Imbustato", 
            "Spedito", 
            "Invio accettato", 
            "Depositato",
            "Controlli automatici: respinto", 
            "Controlli automatici: accettato",
            "Controllo del cancelliere: respinto",
            "Controllo del cancelliere: accettato"};

        public static string Text(this StatoPCT self)
        {
            int index = (int)self;
            return labels[index];
        }

        /// <summary>
        /// Same lookup as Text, for callers that use a plain static call.
        /// </summary>
        public static string GetText(StatoPCT self)
        {
            int index = (int)self;
            return labels[index];
        }
    }
}
