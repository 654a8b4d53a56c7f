/*
 * Turns the XML that the remote services return into typed objects. Query responses are read with
 * a forward-only XmlTextReader: each row element's property children are gathered into
 * name/type/value triples. Those triples are then copied by reflection into a clone of a template
 * Parametri, producing one object per row. For the historical-file service, a subRows block after
 * a row becomes that row's complementary sub-events. Two further entry points load whole files, a
 * document profile and a main document with its attachments, and show a message box instead of
 * throwing when parsing fails.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Xml;
using System.Reflection;
using System;
using Utilities;
using Utilities.StoricoPw;
using static Utilities.StoricoPw.Commons;
using WebServicesTypes;
using PolisWeb.Interrogazioni;
namespace PolisWeb
{
    static class ResponseParser
    {

        #region parse risposta XML (messaggiResponse)
        /// <summary>
        /// Element name that marks a nested block of rows. Both the row reader and the dispatcher
        /// in parseXML stop on or branch on it.
        /// </summary>
        private const string SUBROWS = "subRows";

        /// <summary>
        /// Does a case-insensitive linear scan and returns the third cell of the first match,
        /// trimmed, or an empty string when no name matches. For example, with the entry
        /// {"Nome","string","  Rossi "} and fieldName "nome", it returns "Rossi".
        /// </summary>
        private static string _getElementValue(List<string[,]> paramList, string fieldName)
        {
            string elValue = "";
            string[,] el = new string[0, 0];
            bool trovato = false;
            int cicloM = 0;
            int cicloMax = 0;
            cicloMax = paramList.Count;
            while (cicloM < cicloMax && !trovato)
            {
                el = paramList.ElementAt(cicloM);
                if (el[0, 0].ToLower() == fieldName.ToLower())
                {
                    elValue = el[0, 2];
                    trovato = true;
                }
                cicloM++;
            }
            // Trimming means a value made only of spaces comes back as empty, which callers treat
            // the same as a missing property.
            return elValue.Trim();
        }

        /// <summary>
        /// Starts at the reader's current node and collects one 1x3 array per property element: its
        /// name attribute, its type attribute and its text. It stops on the next row or subRows
        /// node or at EOF, so the reader is left on that node for the caller.
        /// </summary>
        private static List<string[,]> _readXmlResponseParam(XmlTextReader xmlReader)
        {
            List<string[,]> listaElementi = new List<string[,]>();
            do
            {
                if (xmlReader.LocalName == "property")
                {
                    string[,] element = new string[1, 3];
                    xmlReader.MoveToAttribute("name");
                    element[0, 0] = xmlReader.Value;
                    xmlReader.MoveToAttribute("type");
                    element[0, 1] = xmlReader.Value;
                    element[0, 2] = xmlReader.ReadString();
                    listaElementi.Add(element);
                }
                xmlReader.Read();
            } while ((xmlReader.LocalName != "row") && (xmlReader.LocalName != SUBROWS) && (!xmlReader.EOF));
            return listaElementi;
        }

        /// <summary>
        /// Builds one result object from the properties of the current row. The template is cloned
        /// so that it stays untouched and each row gets its own instance.
        /// </summary>
        private static Parametri _getResponseParamsValue(XmlTextReader xmlReader, Parametri responseParams)
        {
            string val = "";
            List<string[,]> listaElementi = _readXmlResponseParam(xmlReader);
            Parametri parametriNuovi = responseParams.Clone() as Parametri;


            // Only public fields are filled; each one is matched to a property of the same name,
            // ignoring case.
            var fields = parametriNuovi.GetType().GetFields();
            try
            {
                foreach (FieldInfo par in fields)
                {
                    val = _getElementValue(listaElementi, par.Name);
                    // When dataRegistrazione has no value, the element named dataRegistarzione is
                    // tried as well.
                    if (string.IsNullOrWhiteSpace(val) && par.Name == "dataRegistrazione")
                        val = _getElementValue(listaElementi, "dataRegistarzione");


                    switch (par.FieldType.Name)
                    {
                        // List fields are skipped here; for events, sub-event lists are attached
                        // separately by parseXMLClassi.
                        case "List`1":
                            break;
                        case "Int32":
                            if (val != "")
                                par.SetValue(parametriNuovi, Convert.ToInt32(val));
                            break;
                        case "DateTime":
                            if (val != "")
                                par.SetValue(parametriNuovi, Convert.ToDateTime(val));
                            break;
                        case "String":
                            // Strings are assigned even when empty, so a string field left
                            // unmatched becomes "" instead of keeping the template's value.
                            // Numeric, date and boolean fields keep the template value when the
                            // property is missing.
                            par.SetValue(parametriNuovi, val);
                            break;
                        case "Single":
                            // The decimal point is replaced with a comma before converting, since
                            // Convert parses with the current culture; "12.5" becomes "12,5".
                            if (val != "")
                                par.SetValue(parametriNuovi, Convert.ToSingle(val.Replace(".", ",")));
                            break;
                        case "Double":
                            if (val != "")
                                par.SetValue(parametriNuovi, Convert.ToDouble(val.Replace(".", ",")));
                            break;
                        case "Boolean":
                            if (val != "")
                                par.SetValue(parametriNuovi, Convert.ToBoolean(val));
                            break;
                        default:
                            break;
                    }

                }
            }
            catch (Exception excC)
            {
                // A conversion failure stops the loop, so the fields after the failing one keep
                // their template values and the partly filled object is still returned. The error
                // goes to the error manager when it is active and to a message box otherwise.
                if (formPolisWeb.ErrorManager.IsAttivo())
                {
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Si è verificato un errore nella lettura del file di risposta", excC);
                }
                else
                {
                    MessageBox.Show("Si è verificato un errore nella lettura del file di risposta.\n" + excC, "Errore lettura", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
            return parametriNuovi;
        }

        /// <summary>
        /// Chooses the parser from where the reader currently sits: a reader already on subRows
        /// gets the nested-row parser, and any other position gets the top-level parser.
        /// </summary>
        public static List<Parametri> parseXML(System.Xml.XmlTextReader readerXml, Parametri responseParams, PolisWeb.Interrogazioni.Polisquery polisquery)
        {
            System.Collections.Generic.List<WebServicesTypes.Parametri> listOfResponseParam = new System.Collections.Generic.List<WebServicesTypes.Parametri>();
            bool sottoclasse = (readerXml.LocalName == SUBROWS) ? true : false;

            if (sottoclasse)
            {
                listOfResponseParam = parseXMLSottoClassi(readerXml, responseParams);
            }
            else
            {
                listOfResponseParam = parseXMLClassi(readerXml, responseParams, polisquery);
            }
            return listOfResponseParam;
        }
        /// <summary>
        /// Reads row after row until the closing subRows node or EOF. Any exception empties the
        /// result, so callers get either every row or none.
        /// </summary>
        private static List<Parametri> parseXMLSottoClassi(System.Xml.XmlTextReader readerXml, Parametri responseParams)
        {
            List<Parametri> listOfResponseParam = new List<Parametri>();
            try
            {
                do
                {
                    readerXml.Read();
                    if (readerXml.LocalName == "row")
                    {
                        Parametri responseParamNuovo = new Parametri();
                        responseParamNuovo = _getResponseParamsValue(readerXml, responseParams);
                        listOfResponseParam.Add(responseParamNuovo);
                    }
                } while ((readerXml.LocalName != SUBROWS) && (!readerXml.EOF));
            }
            catch { listOfResponseParam.Clear(); }
            finally
            {
                // The reader is closed whatever happens, so the caller cannot read from it after
                // this call.
                readerXml.Close();
            }
            return listOfResponseParam;
        }

        /// <summary>
        /// Same loop as parseXMLSottoClassi, but it leaves the reader open so that parseXMLClassi
        /// can go on with the rows that follow. It then converts each parsed row into a
        /// SubEventoComplementare.
        /// </summary>
        private static List<SubEventoComplementare> parseXML_SubEventiComplementari(System.Xml.XmlTextReader readerXml, Parametri responseParams)
        {
            List<Parametri> listOfResponseParam = new List<Parametri>();
            try
            {
                do
                {
                    readerXml.Read();
                    if (readerXml.LocalName == "row")
                    {
                        Parametri responseParamNuovo = new Parametri();
                        responseParamNuovo = _getResponseParamsValue(readerXml, responseParams);
                        listOfResponseParam.Add(responseParamNuovo);
                    }
                } while ((readerXml.LocalName != SUBROWS) && (!readerXml.EOF));
            }
            catch { listOfResponseParam.Clear(); }
            // After a failure the list was cleared, so this returns an empty list rather than a
            // partial one.
            List<SubEventoComplementare> result = new List<SubEventoComplementare>(listOfResponseParam.Count);
            foreach (var responseParam in listOfResponseParam)
            {
                result.Add(SubEventoComplementare.CreaFromParametri(responseParam));
            }
            return result;
        }

        /// <summary>
        /// Maps the sector code to the namespace in which row elements are searched. JPW_SICID has
        /// its own namespace, while JPW_SIECIC, JPW_SIGP and JPW_CASS share one. Any other code
        /// throws.
        /// </summary>
        private static string GetNamespaceURI(Polisquery polisquery)
        {
            string nameSpace = "";
            if (polisquery.settore.Jpw == "JPW_SICID")
                nameSpace = "urn:qbuilder-types";
            else if (polisquery.settore.Jpw == "JPW_SIECIC")
                nameSpace = "http://www.netserv.it/QBuilder/types";
            else if (polisquery.settore.Jpw == "JPW_SIGP")
                nameSpace = "http://www.netserv.it/QBuilder/types";
            else if (polisquery.settore.Jpw == "JPW_CASS")
                nameSpace = "http://www.netserv.it/QBuilder/types";
            else
                throw new Exception("Settore non valido:  " + polisquery.settore.Jpw);
            return nameSpace;
        }

        /// <summary>
        /// Parses a top-level response. It moves to the return element, reads its available
        /// attribute as the number of rows, and then reads that many rows in the sector's
        /// namespace.
        /// </summary>
        private static List<Parametri> parseXMLClassi(System.Xml.XmlTextReader readerXml, Parametri responseParams, PolisWeb.Interrogazioni.Polisquery polisquery)
        {

            List<Parametri> listOfResponseParam = new List<Parametri>();
            // The service flags only apply to some sectors. The JPW_SICID hearing service skips
            // rows that have no attributes. The historical-file service, in JPW_SICID and
            // JPW_SIECIC, attaches nested subRows blocks to the preceding event.
            bool serv_id1_sicid = false;
            bool serv_id28 = false;
            if (polisquery.settore.Jpw == "JPW_SICID")
            {
                serv_id1_sicid = formPolisWeb.ErrorManager.GetServizioCorrente() == Servizio.UdienzaCivileAle02;
                serv_id28 = formPolisWeb.ErrorManager.GetServizioCorrente() == Servizio.StoricoFascicolo;
            }
            else if (polisquery.settore.Jpw == "JPW_SIECIC")
            {
                serv_id28 = formPolisWeb.ErrorManager.GetServizioCorrente() == Servizio.StoricoFascicolo;
            }
            try
            {
                // If available is missing or not a number, Convert throws, and the catch returns
                // an empty list.
                readerXml.ReadToFollowing("return");
                readerXml.MoveToAttribute("available");
                int numRow = Convert.ToInt32(readerXml.Value);
                int ciclo = 0;
                string nameSpaceUri = GetNamespaceURI(polisquery);
                for (ciclo = 0; ciclo < numRow; ciclo++)
                {
                    // The previous row's property loop stops on subRows, so a nested block is
                    // detected here at the start of the next iteration and consumed before
                    // searching for the next row.
                    if ((serv_id28) && (readerXml.LocalName == SUBROWS))
                    {
                        List<SubEventoComplementare> subEventiComplementari = parseXML_SubEventiComplementari(readerXml, responseParams);
                        if (listOfResponseParam.Count > 0)
                        {
                            // Sub-events go to the most recently added row, and only when that row
                            // is an Evento or an EventoEsecuzioniCivili. With no earlier row, they
                            // are parsed and then dropped.
                            Parametri ultimo = listOfResponseParam.Last();
                            if (ultimo is WebServicesTypes.Evento)
                                (ultimo as WebServicesTypes.Evento).SubEventiComplementari = subEventiComplementari;
                            else if (ultimo is WebServicesTypes.EventoEsecuzioniCivili)
                                (ultimo as WebServicesTypes.EventoEsecuzioniCivili).SubEventiComplementari = subEventiComplementari;
                        }
                    }
                    // The lookup is namespace-qualified, so row elements in another namespace,
                    // such as nested ones, are not counted here.
                    readerXml.ReadToFollowing("row", nameSpaceUri);
                    if (serv_id1_sicid)
                    {
                        // For this service, row elements without attributes are passed over until
                        // one with attributes or EOF is reached.
                        while ((!readerXml.EOF) && (!readerXml.HasAttributes))
                        {
                            readerXml.ReadToFollowing("row", nameSpaceUri);
                        }
                    }

                    Parametri responseParamNuovo = new Parametri();
                    // Each of the numRow iterations adds exactly one object, even when the row
                    // search ran out of input. An unknown sector throws from GetNamespaceURI, and
                    // the catch then empties the whole list.
                    responseParamNuovo = _getResponseParamsValue(readerXml, responseParams);
                    listOfResponseParam.Add(responseParamNuovo);
                }
            }
            catch { listOfResponseParam.Clear(); }
            finally
            {
                readerXml.Close();
            }
            return listOfResponseParam;

        }

        /// <summary>
        /// Loads a document-profile file and copies fixed XPath locations into a ProfiloDocumento.
        /// A missing text node becomes "", and the two numeric values default to 0.
        /// </summary>
        public static ProfiloDocumento parseXMLProfiloDocumento(string path)
        {
            ProfiloDocumento profilo = new ProfiloDocumento();
            try
            {
                System.Xml.XmlDocument xmlDoc = new System.Xml.XmlDocument();
                // With a null resolver, external resources such as DTDs and entities are not
                // fetched while loading.
                xmlDoc.XmlResolver = null;
                xmlDoc.Load(path);

                XmlNode elemento = xmlDoc.SelectSingleNode("//datiSGR/depositante/cognome");
                if (elemento != null)
                    profilo.depositante_Cognome = elemento.InnerText;
                else
                    profilo.depositante_Cognome = "";


                elemento = xmlDoc.SelectSingleNode("//datiSGR/depositante/nome");
                if (elemento != null)
                    profilo.depositante_Nome = elemento.InnerText;
                else
                    profilo.depositante_Nome = "";

                elemento = xmlDoc.SelectSingleNode("//datiSGR/gradoGiudizio");
                if (elemento != null)
                    profilo.gradoGiudizio = elemento.InnerText;
                else
                    profilo.gradoGiudizio = "";

                elemento = xmlDoc.SelectSingleNode("//datiSGR/idDocumento");
                if (elemento != null)
                    profilo.idDocumento = elemento.InnerText;
                else
                    profilo.idDocumento = "";

                elemento = xmlDoc.SelectSingleNode("//datiSGR/idFascicolo");
                if (elemento != null)
                    profilo.idFascicolo = elemento.InnerText;
                else
                    profilo.idFascicolo = "";

                elemento = xmlDoc.SelectSingleNode("//datiSGR/idRegistro");
                if (elemento != null)
                    profilo.idRegistro = elemento.InnerText;
                else
                    profilo.idRegistro = "";

                elemento = xmlDoc.SelectSingleNode("//datiSGR/materia/codice");
                if (elemento != null)
                    profilo.materia_Codice = elemento.InnerText;
                else
                    profilo.materia_Codice = "";

                elemento = xmlDoc.SelectSingleNode("//datiSGR/materia/descrizione");
                if (elemento != null)
                    profilo.materia_Descrizione = elemento.InnerText;
                else
                    profilo.materia_Descrizione = "";


                elemento = xmlDoc.SelectSingleNode("//datiSGR/oggetto/codice");
                if (elemento != null)
                    profilo.oggetto_Codice = elemento.InnerText;
                else
                    profilo.oggetto_Codice = "";

                elemento = xmlDoc.SelectSingleNode("//datiSGR/oggetto/descrizione");
                if (elemento != null)
                    profilo.oggetto_Descrizione = elemento.InnerText;
                else
                    profilo.oggetto_Descrizione = "";

                elemento = xmlDoc.SelectSingleNode("//datiSGR/ruolo/codice");
                if (elemento != null)
                    profilo.ruolo_Codice = elemento.InnerText;
                else
                    profilo.ruolo_Codice = "";

                elemento = xmlDoc.SelectSingleNode("//datiSGR/ruolo/descrizione");
                if (elemento != null)
                    profilo.ruolo_Descrizione = elemento.InnerText;
                else
                    profilo.ruolo_Descrizione = "";

                elemento = xmlDoc.SelectSingleNode("//datiSGR/statoFascicolo/codice");
                if (elemento != null)
                    profilo.statoFascicolo_Codice = elemento.InnerText;
                else
                    profilo.statoFascicolo_Codice = "";

                elemento = xmlDoc.SelectSingleNode("//datiSGR/statoFascicolo/descrizione");
                if (elemento != null)
                    profilo.statoFascicolo_Descrizione = elemento.InnerText;
                else
                    profilo.statoFascicolo_Descrizione = "";

                elemento = xmlDoc.SelectSingleNode("//datiSGR/tipoAtto/codice");
                if (elemento != null)
                    profilo.tipoAtto_Codice = elemento.InnerText;
                else
                    profilo.tipoAtto_Codice = "";

                elemento = xmlDoc.SelectSingleNode("//datiSGR/tipoAtto/descrizione");
                if (elemento != null)
                    profilo.tipoAtto_Descrizione = elemento.InnerText;
                else
                    profilo.tipoAtto_Descrizione = "";

                elemento = xmlDoc.SelectSingleNode("//datiSGR/ufficio/codice");
                if (elemento != null)
                    profilo.ufficio_Codice = elemento.InnerText;
                else
                    profilo.ufficio_Codice = "";

                elemento = xmlDoc.SelectSingleNode("//datiSGR/ufficio/descrizione");
                if (elemento != null)
                    profilo.ufficio_Descrizione = elemento.InnerText;
                else
                    profilo.ufficio_Descrizione = "";

                elemento = xmlDoc.SelectSingleNode("//datiSGR/valoreCausa");
                // An empty value counts as missing. The decimal point becomes a comma before
                // conversion, so "1500.50" is read as "1500,50" under the current culture.
                if ((elemento != null) && (!string.IsNullOrEmpty(elemento.InnerText)))
                    profilo.valoreCausa = Convert.ToSingle(elemento.InnerText.Replace(".", ","));
                else
                    profilo.valoreCausa = 0;

                // These lookups search the whole document rather than the datiSGR element.
                elemento = xmlDoc.SelectSingleNode("//dimensioneFile");
                if ((elemento != null) && (!string.IsNullOrEmpty(elemento.InnerText)))
                    profilo.dimensioneFile = Convert.ToInt64(elemento.InnerText);
                else
                    profilo.dimensioneFile = 0;

                elemento = xmlDoc.SelectSingleNode("//idCat");
                if (elemento != null)
                    profilo.idCat = elemento.InnerText;
                else
                    profilo.idCat = "";

                elemento = xmlDoc.SelectSingleNode("//nomeFileOriginale ");
                if (elemento != null)
                    profilo.nomeFileOriginale = elemento.InnerText;
                else
                    profilo.nomeFileOriginale = "";
            }
            catch (Exception exc)
            {
                // On any error the user sees a message and the partly filled profile is returned:
                // fields set before the failure keep their values and the rest keep their
                // defaults.
                MessageBox.Show("Errore di parsing del Profilo Documento\n\nEccezione: " + exc.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            return profilo;
        }

        /// <summary>
        /// Reads a main document and its attachments from an XML file. It returns null only when
        /// the file does not exist; otherwise it always returns an object, even after a parsing
        /// error.
        /// </summary>
        public static DocumentoPolisweb parseXMLMasterDetailAtto(string data, SettorePolisweb SettoreCorrente)
        {
            if (!System.IO.File.Exists(data))
                return null;
            DocumentoPolisweb atto = new DocumentoPolisweb();
            atto.ListaAllegati = new List<DocumentoPolisweb>();
            //-- Lettura file XML
            XmlTextReader xmlReaderAtto = new XmlTextReader(data);
            // External resources are not resolved, and whitespace nodes are dropped, so the
            // ReadToFollowing calls land directly on the elements.
            xmlReaderAtto.XmlResolver = null;
            xmlReaderAtto.WhitespaceHandling = WhitespaceHandling.None;
            try
            {
                // The reads are strictly ordered: each ReadToFollowing moves forward only, so the
                // elements must appear in the file in the order they are requested here.
                xmlReaderAtto.ReadToFollowing("docPrimario");
                atto.isDocumento = true;
                atto.IdDocumentoPadre = "";
                xmlReaderAtto.ReadToFollowing("dataDeposito");
                atto.dataDeposito = Convert.ToDateTime(xmlReaderAtto.ReadElementContentAsString());
                xmlReaderAtto.ReadToFollowing("idDocumento");
                atto.IdDocumento = xmlReaderAtto.ReadElementContentAsString();
                xmlReaderAtto.ReadToFollowing("nomeFileOriginale");
                atto.NomeFileOriginale = atto.VeroNomeFileOriginale = Utilita.GetValidFileNameWindows(xmlReaderAtto.ReadElementContentAsString());
                xmlReaderAtto.ReadToFollowing("docsSecondari");
                // Each item found after docsSecondari becomes an attachment. ReadToFollowing
                // searches the rest of the file, not only that subtree.
                while (xmlReaderAtto.ReadToFollowing("item"))
                {
                    DocumentoPolisweb allegato = new DocumentoPolisweb();
                    allegato.isDocumento = false;
                    // An attachment takes its parent's id, its date from dataUltimaModifica and
                    // its own id from idCat.
                    allegato.IdDocumentoPadre = atto.IdDocumento;
                    xmlReaderAtto.ReadToFollowing("dataUltimaModifica");
                    allegato.dataDeposito = Convert.ToDateTime(xmlReaderAtto.ReadElementContentAsString());
                    xmlReaderAtto.ReadToFollowing("idCat");
                    allegato.IdDocumento = xmlReaderAtto.ReadElementContentAsString();
                    xmlReaderAtto.ReadToFollowing("nomeFileOriginale");
                    allegato.NomeFileOriginale = allegato.VeroNomeFileOriginale = Utilita.GetValidFileNameWindows(xmlReaderAtto.ReadElementContentAsString());

                    atto.ListaAllegati.Add(allegato);
                }
            }
            catch (Exception exc)
            {
                MessageBox.Show("Errore di parsing del documento Polisweb \n\nEccezione: " + exc.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
            finally
            {
                xmlReaderAtto.Close();
            }

            // After an error, the object holds whatever was read before the failure, including any
            // attachments already added.
            return atto;
        }
        #endregion
    }
}
