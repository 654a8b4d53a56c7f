/*
 * Builds a SOAP request from a search-parameter object and posts it to the configured endpoint
 * with a client certificate. In debug mode it picks a locally stored response file instead.
 * GetServiceData assembles the envelope from GetEnvHeader, GetSiccServiceName, GetSiccValueSet and
 * GetSiccOrderBy, and returns a file path rather than the reply text. sendRequest resets and then
 * fills the shared formPolisWeb.SendRequestError state. It routes each message to ErrorManager
 * when that is active, otherwise to GestisciErrore. Call SetParametriSoap before requesting if the
 * configured endpoint, identity and certificate should replace the field defaults.
 */
using System;
using System.Linq;
using System.Text;
using PolisWeb.Interrogazioni;
using System.Net;
using System.IO;
using Utilities;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using System.Reflection;
using SiecicTypes;
using SigpTypes;
using Utilities.StoricoPw;
using System.Xml;

namespace PolisWeb
{
	/// <summary>
	/// Base for query classes; the constructor is protected, so only derived types create
	/// instances.
	/// </summary>
	class WebServicesRequest
	{
        /// <summary>
        /// Query given at construction and kept for derived classes; GetUrnDownloadDoc reads its
        /// own parameter instead.
        /// </summary>
        protected readonly Polisquery _polisquery;
        /// <summary>
        /// Defaults used until SetParametriSoap overwrites them.
        /// </summary>
        private string _host = "203.0.113.10:8081"; 
        private string _path = "wasp/rpcrouter";
        private string _group = "";
        private string _name = "JPW";
        /// <summary>
        /// Sent verbatim as the idRuoloJPW value, and through getRole in the SOAP header.
        /// </summary>
        private string _role = "AVV"; 
        private string _codiceFiscale = "";
        private string _urnRegistroConsultazioni = "";
        private string _paramRegistro = "";
        /// <summary>
        /// Serial used by CreateRequest to load the client certificates.
        /// </summary>
        private string _SerialeCertificato= "";

        protected WebServicesRequest(Polisquery polisquery)
        {
            _polisquery = polisquery;
        }

        /// <summary>
        /// Copies all nine settings with no checks; a null role later makes getRole throw, while a
        /// null group is tolerated by GetEnvHeader.
        /// </summary>
        public void SetParametriSoap(VarPolisWeb.ParametriGeneraliSOAP parametriGeneraliSOAP)
        {
            _host = parametriGeneraliSOAP.host;
            _path = parametriGeneraliSOAP.path;
            _group = parametriGeneraliSOAP.group;
            _name = parametriGeneraliSOAP.name;
            _role = parametriGeneraliSOAP.role;
            _codiceFiscale = parametriGeneraliSOAP.codiceFiscale;
            _urnRegistroConsultazioni = parametriGeneraliSOAP.urnRegistroConsultazioni;
            _paramRegistro = parametriGeneraliSOAP.paramRegistro;
            _SerialeCertificato = parametriGeneraliSOAP.cert;

        }

        /// <summary>
        /// Overwrites the same file on every call; any write error is swallowed so that logging
        /// never stops the request.
        /// </summary>
        private void SalvaSuFileDiTesto(byte[] bytes)
        {
            try
            {
                File.WriteAllBytes(VarPolisWeb.directoryPathPolisweb + "\\SoapEnvelopeSent.txt", bytes);
            }
            catch { }
        }
        

        /// <summary>
        /// With TestOnly the request is a HEAD with a 45 000 ms timeout; otherwise it is a POST
        /// using VarPolisWeb.TIMEOUT.
        /// </summary>
        public static HttpWebRequest CreateRequest(string UrlUfficio, string SerialeCertificato, string codiceFiscale, bool TestOnly)
		{
			HttpWebRequest rqst;

            rqst = (HttpWebRequest)HttpWebRequest.Create(UrlUfficio);
            // The collection may come back empty; sendRequest checks Count before sending
            // anything.
            rqst.ClientCertificates = CertificatiX509.GetCertificatiWindows_PerAutenticazionePolisweb(SerialeCertificato);
			rqst.Method = (TestOnly ? "HEAD" : "POST");
            rqst.ProtocolVersion = HttpVersion.Version10;
			rqst.AllowAutoRedirect = true;
            // Mutual HTTP authentication is only requested; with the certificate list the handshake
            // is mutual TLS, and a failure surfaces as SecureChannelFailure or TrustFailure below.
            rqst.AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequested;
            rqst.ContentType = "text/xml";
			// The Host header is overridden, so the connection goes to the URL's address while
			// announcing this fixed host name.
			rqst.Host = "ext.processotelematico.giustizia.it";
            // The user identity travels in a custom header as well as in the certificate.
            rqst.Headers["X-Wasp-User"] = codiceFiscale;
			rqst.Timeout = (TestOnly ? 45 * 1000 : VarPolisWeb.TIMEOUT);

			rqst.UserAgent = "ML Agenda Elettronica";
			

			return rqst;
		}

		
		/// <summary>
		/// Returns the response body, or "" on every failure path with errorePresente set; an empty
		/// body also yields "", so callers must read errorePresente to tell the two apart.
		/// </summary>
		protected string sendRequest(string soapContent)
		{
            // The shared error state is cleared first so that a previous call's error does not
            // leak into this one.
            formPolisWeb.SendRequestError.errorePresente = false;
            formPolisWeb.SendRequestError.MessaggioErroreText = "";
            formPolisWeb.SendRequestError.MessaggioErroreCaption = ""; 
            // The two values are joined with nothing in between, so any separator has to be part
            // of the configured host or path.
            string url = _host + _path;
            HttpWebRequest rqst = CreateRequest(url, _SerialeCertificato, _codiceFiscale, false);

            // Without a usable certificate the TLS handshake would fail anyway, so stop before
            // sending. errorePresente is set to true on this path.
            if (rqst.ClientCertificates.Count == 0)
            {
                if (formPolisWeb.ErrorManager.IsAttivo())
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Non sono stati rilevati certificati validi per l'autenticazione. Verificare il dispositivo di autenticazione", null);
                else
                    GestisciErrore("Non sono stati rilevati certificati validi per l'autenticazione.\nVerificare che il dispositivo di autenticazione sia inserito", "Errore certificato smart card");
                formPolisWeb.SendRequestError.errorePresente = true;
                return "";
            }

			// GetBytes never emits a byte-order mark, so the body is plain UTF-8 bytes.
			UTF8Encoding encoding = new UTF8Encoding();
			byte[] bytes = encoding.GetBytes(soapContent);

            // The exact bytes are saved before sending, so the file exists even when the send then
            // fails.
            SalvaSuFileDiTesto(bytes);

            WebResponse response = null;

            try
            {
                // The connection and TLS handshake happen here or at GetResponse; failures from
                // either surface as the exceptions caught below.
                Stream requestStream = rqst.GetRequestStream();
                requestStream.Write(bytes, 0, bytes.Length);
                requestStream.Close();

                // GetResponse throws WebException for non-success HTTP statuses, so HTTP errors
                // reach the catch with ex.Response set.
                response = rqst.GetResponse();

            }
            catch (WebException ex)
            {
                // Set before branching, so every message branch below reports failure.
                formPolisWeb.SendRequestError.errorePresente = true;
                // Order matters: TrustFailure and Timeout are tested only after the ex.Response
                // check, so they are reached only when no HTTP response came back.
                if (ex.Status == WebExceptionStatus.SecureChannelFailure)
                {
                    if (formPolisWeb.ErrorManager.IsAttivo())
                        formPolisWeb.ErrorManager.AggiungiMexErrore("Certificato della smart card non riconosciuto. (Codice errore: 18)", ex);
                    else
                        GestisciErrore("Certificato della smart card non riconosciuto.\n\nCodice errore: 18", "Errore certificato smart card");
                }
                else if (ex.Status == WebExceptionStatus.ConnectFailure)
                {
                    if (formPolisWeb.ErrorManager.IsAttivo())
                        formPolisWeb.ErrorManager.AggiungiMexErrore("Connessione non riuscita. Verificare la connessione a internet", ex);
                    else
                        GestisciErrore("Non é stato possibile stabilire una connessione. Verificare di essere connessi a internet.", "Errore certificato smart card");
                }
                else if (ex.Response != null)
                {
                    // For example, a 502 reply lands here as "server unreachable".
                    if (((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.BadGateway)
                    {
                        if (formPolisWeb.ErrorManager.IsAttivo())
                            formPolisWeb.ErrorManager.AggiungiMexErrore("Impossibile raggiungere il server polisweb. Riprovare più tardi", ex);
                        else
                            GestisciErrore("Impossibile raggiungere il server polisweb. Riprovare più tardi.", "Errore del server");
                    }
                    else if (((HttpWebResponse)ex.Response).StatusCode == HttpStatusCode.Unauthorized)
                    {
                        if (formPolisWeb.ErrorManager.IsAttivo())
                            formPolisWeb.ErrorManager.AggiungiMexErrore("Utente non autorizzato o smart card non riconosciuta", ex);
                        else
                            GestisciErrore("Utente non autorizzato o smart card non riconosciuta.", "Errore del server");
                    }
                    else if (((HttpWebResponse)ex.Response).StatusCode.ToString().ToLower().Contains("internalserver"))
                    {
                        if (formPolisWeb.ErrorManager.IsAttivo())
                            formPolisWeb.ErrorManager.AggiungiMexErrore("Errore interno del server Polisweb. Riprovare più tardi (Codice errore: 52)", ex);
                        else
                            GestisciErrore("Errore interno del server Polisweb. Riprovare più tardi.\n\nCodice errore: 52 \n\nDETTAGLIO: " + ((HttpWebResponse)ex.Response).StatusCode.ToString(), "Errore del server");
                    }
                    else
                    {
                        // Any other status, such as 404 NotFound, ends here with the status name
                        // shown in the detail.
                        if (formPolisWeb.ErrorManager.IsAttivo())
                            formPolisWeb.ErrorManager.AggiungiMexErrore("Server polisweb non raggiungibile. Riprovare più tardi (Codice errore: 10)", ex);
                        else
                            GestisciErrore("Il server polisweb non é momentaneamente raggiungibile. Riprovare più tardi.\n\nCodice errore: 10 \n\nDETTAGLIO: " + ((HttpWebResponse)ex.Response).StatusCode.ToString(), "Errore del server");
                    }
                }
                else if (ex.Status == WebExceptionStatus.TrustFailure)
                {
                    if (formPolisWeb.ErrorManager.IsAttivo())
                        formPolisWeb.ErrorManager.AggiungiMexErrore("Certificato della smart card non riconosciuto dal server polisweb (Codice errore: 17)", ex);
                    else
                        GestisciErrore("Il certificato della smart card non è stato riconosciuto dal server polisweb.\n\nCodice errore: 17", "Errore del server");
                }
                else if (ex.Status == WebExceptionStatus.Timeout)
                {
                    if (formPolisWeb.ErrorManager.IsAttivo())
                        formPolisWeb.ErrorManager.AggiungiMexErrore("Timeout: Server polisweb non disponibile. Riprovare più tardi (Codice errore: 11)", ex);
                    else
                        GestisciErrore("Timeout: Il server polisweb non é momentaneamente disponibile. Riprovare più tardi  (Codice errore: 11)", "Server Polisweb non disponibile");
                }
                else
                {
                    if (formPolisWeb.ErrorManager.IsAttivo())
                        formPolisWeb.ErrorManager.AggiungiMexErrore("Errore nella risposta dal server polisweb. (Codice errore: 9)", ex);
                    else
                        GestisciErrore("Si è verificato un errore nella risposta dal server polisweb.\n\nCodice errore: 9 \n\n DETTAGLIO: " + ex.Status.ToString(), "Errore del server");
                }

                return "";
            }
            catch (ProtocolViolationException ex)
            {
                formPolisWeb.SendRequestError.errorePresente = true;
                if (formPolisWeb.ErrorManager.IsAttivo())
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore nella comunicazione con il server polisweb. (Codice errore: 12)", ex);
                else
                    GestisciErrore("Si è verificato un errore nella comunicazione con il server polisweb.\n\nCodice errore: 12 \n\nDETTAGLIO: " + ex.Message, "Errore di comunicazione");
                
                return "";
            }
            catch (Exception ex)
            {
                formPolisWeb.SendRequestError.errorePresente = true;
                if (formPolisWeb.ErrorManager.IsAttivo())
                    formPolisWeb.ErrorManager.AggiungiMexErrore("Errore nella connessione con il server polisweb (Codice errore: 13)", ex);
                else
                   GestisciErrore("Si è verificato un errore nella connessione con il server polisweb.\n\nCodice errore: 13 \n\nDETTAGLIO: " + ex.Message, "Errore di connessione");
                return "";   
            }

            // Marks failure without adding any message.
            if (response == null)
            {
                formPolisWeb.SendRequestError.errorePresente = true;
                return "";
            }

			Stream responseStream = response.GetResponseStream();
			StreamReader reader = new StreamReader(responseStream);
			// StreamReader reads as UTF-8 with byte-order-mark detection; it does not look at the
			// response's Content-Type charset.
			string content = reader.ReadToEnd();

			reader.Close();
			response.Close();
			responseStream.Close();

			return content;
		}

        /// <summary>
        /// Only reached when ErrorManager is inactive. During DownloadDocumento the text is stored
        /// in SendRequestError for the caller to show later; otherwise a modal box blocks until it
        /// is dismissed.
        /// </summary>
        private void GestisciErrore(string text, string caption)
        {
            if (formPolisWeb.ErrorManager.GetServizioCorrente() == Commons.Servizio.DownloadDocumento)
            {
                formPolisWeb.SendRequestError.MessaggioErroreText = text;
                formPolisWeb.SendRequestError.MessaggioErroreCaption = caption;
            }
            else
            {
                MessageBox.Show(text, caption, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
        }

        /// <summary>
        /// name and role are inserted unescaped, and the group attribute is left out when blank.
        /// With group "", name "JPW" and role "CUR", the element reads InvocationDomain with
        /// name="JPW", role="CTU" and env:mustUnderstand="true".
        /// </summary>
        protected string GetEnvHeader()
        {
            string RetVal = "<env:Header>\n";

            RetVal += "<ws:InvocationDomain";
            RetVal += " xmlns:ws=\"http://www.netserv.it/anag/security\"";
            if (string.IsNullOrWhiteSpace (_group) == false)
                RetVal += " group=\"" + _group + "\"";
            RetVal += " name=\"" + _name + "\"";
            RetVal += " role=\"" + getRole(_role) + "\"";
            RetVal += " env:mustUnderstand=\"true\">\n";

            RetVal += "</ws:InvocationDomain>\n";
            RetVal += "</env:Header>\n";
            return RetVal;
        }

        /// <summary>
        /// The match is exact and case-sensitive: "CUR" becomes "CTU", and "cur" or any other value
        /// passes through unchanged.
        /// </summary>
        private string getRole(string role)
        {
            if (role.Equals("CUR"))
                return "CTU";
            else
                return role;
        }

        /// <summary>
        /// Uses the runtime type name with "_params" removed; for example, ProfiloParteEC_params is
        /// sent as ProfiloParteEC.
        /// </summary>
        private string GetSiccServiceName(WebServicesTypes.Parametri searchParams)
        {
            string result = searchParams.GetType().Name;
            result = result.ReplaceIgnoreCase("_params", "");

            return "<sicc:name>" + result + "</sicc:name>\n";
        }

        /// <summary>
        /// Emits one sicc:value per public field, preceded by idRuoloJPW; each element carries the
        /// field name, a type label and a value. The field order is that returned by GetFields.
        /// </summary>
        private string GetSiccValueSet(WebServicesTypes.Parametri searchParams)
        {
            string result = "";
            string valueType = "";
            string valueToCheck = "";
            // Only public fields are sent; properties and non-public fields never reach the
            // envelope.
            FieldInfo[] fid = searchParams.GetType().GetFields();
            result += "<sicc:valueSet>\n";
            // aggiunta del sicc:value idRuoloJPW
            result += "<sicc:value name=\"idRuoloJPW\" type=\"string\">" + _role + "</sicc:value>\n";

            foreach (FieldInfo fi in fid)
            {
                result += "<sicc:value ";

                // The label is the lowercased last dot-separated segment of the type name:
                // System.String gives "string" and System.Int32 gives "int32".
                valueType = fi.FieldType.ToString();
                valueType = valueType.Split('.').Last().ToLower();
                // DateTime? needs the explicit check: its type name ends in "DateTime]", which
                // lowercases to "datetime]" and would not match "datetime".
                if (fi.FieldType == typeof(DateTime?) || valueType == "datetime")
                {
                    valueType = "date";
                    object x = fi.GetValue(searchParams);
                    // The "/" in the format is the current culture's date separator, so d and the
                    // literals below only match when that separator is "/".
                    string d = (x == null ? "" : ((DateTime)x).ToString("dd/MM/yyyy"));
                    // Null, DataVuota and the two listed dates are all sent as an empty value.
                    if (x == null || ((DateTime)x).Date == VarPolisWeb.DataVuota.Date || d == "01/01/1000" || d == "01/01/2099")
                        d = "";

                    result += "name=\"" + fi.Name + "\" type=\"" + valueType + "\">" + d;
                }
                else if (valueType == "int32")
                {
                    // A zero is sent as empty, so an explicit 0 cannot be expressed.
                    valueType = "integer";
                    valueToCheck = fi.GetValue(searchParams).ToString();
                    if (valueToCheck == "0") 
                        valueToCheck = "";
                    result += "name=\"" + fi.Name + "\" type=\"" + valueType + "\">" + valueToCheck;
                }
                else
                {
                    // Null or whitespace values become empty; anything else is XML-escaped, so
                    // characters such as & and < cannot break the envelope.
                    object value = fi.GetValue(searchParams);
                    string d = value != null && string.IsNullOrWhiteSpace(value.ToString()) == false ? System.Security.SecurityElement.Escape(value.ToString()) : "";

                    result += "name=\"" + fi.Name + "\" type=\"" + valueType + "\">" + d;

                }

                result += "</sicc:value>\n";
            }

            result += "</sicc:valueSet>\n";

            return result;
        }

        /// <summary>
        /// Reads the shared current service: UdienzaCivileAle02 gets no ordering, and every other
        /// service sorts ascending by year and number, then by registration date.
        /// </summary>
        private string GetSiccOrderBy()
        {
             if (formPolisWeb.ErrorManager.GetServizioCorrente() == Commons.Servizio.UdienzaCivileAle02)
                return "";

            string result = "<sicc:orderBy>\n";

            result += "<sicc:entry mode=\"asc\" property=\"annoruolo, numeroruolo\" />\n";
            result += "<sicc:entry mode=\"asc\" property=\"dataregistrazione\" />\n";

            result += "</sicc:orderBy>\n";
            return result;
        }

		/// <summary>
		/// Returns a file path, not the reply. Outside debug it sends the envelope and overwrites
		/// the storage file with the reply. In debug no network call is made, and the path comes
		/// from a prepared file or the storage path.
		/// </summary>
		public string GetServiceData(WebServicesTypes.Parametri searchParams)
		{
            string rispostaServer = "";
            string soap = "";
            string path = "";
            soap += "<env:Envelope xmlns:env=\"http://schemas.xmlsoap.org/soap/envelope/\">\n";
            soap += GetEnvHeader();
            soap += "<env:Body>\n";
            // The namespace is the configured URN and stays empty until SetParametriSoap supplies
            // one.
            soap += "<sicc:execute xmlns:sicc=\"" + _urnRegistroConsultazioni + "\">\n";
            soap += GetSiccServiceName(searchParams);
            soap += GetSiccValueSet(searchParams);
            soap += GetSiccOrderBy();

			soap += "</sicc:execute>\n";
            soap += "</env:Body>\n";
			soap += "</env:Envelope>";

            if (Utilita.sonoInDebug() == false)
            {
                rispostaServer = sendRequest(soap);
                path = WebServicesUtils.GetServiceStorageFilePath(searchParams);
                // This write also runs when sendRequest failed, leaving an empty file;
                // errorePresente tells whether the content is real.
                System.IO.File.WriteAllText(path, rispostaServer);
            }
            else
            {
                // Only these two services have prepared files; the others go straight to the
                // storage path.
                if (formPolisWeb.ErrorManager.GetServizioCorrente() == Utilities.StoricoPw.Commons.Servizio.ProfiloParteRicercaCivile03)
                    path = GetPathSoapParte(searchParams);
                else if(formPolisWeb.ErrorManager.GetServizioCorrente() == Utilities.StoricoPw.Commons.Servizio.DownloadDocumento)
                    path = GetPathSoapScadenze(searchParams);

                // Falls back when no prepared file matched or none is left.
                if(path == "")
                    path = WebServicesUtils.GetServiceStorageFilePath(searchParams);

                try
                {
                    // This is the same file SalvaSuFileDiTesto writes outside debug, so in both
                    // modes it holds the last envelope.
                    System.IO.File.WriteAllText(VarPolisWeb.directoryPathPolisweb + "\\SoapEnvelopeSent.txt", soap, System.Text.Encoding.UTF8);
                }
                catch {}
            }

            return path;
		}

        /// <summary>
        /// Scans the .xml files for a property element named IDPARTE, matched case-insensitively,
        /// whose text equals the request's idParte. Returns the first matching file; returns ""
        /// when no file matches, the directory is missing or an exception occurs.
        /// </summary>
        private string GetPathSoapParte(WebServicesTypes.Parametri searchParams)
        {
            string result ="";
            try
            {
                DirectoryInfo dir = new DirectoryInfo(VarPolisWeb.directoryElencoParti);
                if (dir.Exists)
                {
                    string idParte = "";

                    // Only these three parameter types carry idParte; any other type leaves it
                    // empty and skips the scan.
                    if (searchParams is WebServicesTypes.ProfiloParteEC_params)
                        idParte = ((WebServicesTypes.ProfiloParteEC_params)searchParams).idParte;
                    else if (searchParams is WebServicesTypes.ProfiloPartePC_params)               
                        idParte = ((WebServicesTypes.ProfiloPartePC_params)searchParams).idParte;
                    else if(searchParams is ProfiloParte_params)
                        idParte =((ProfiloParte_params)searchParams).idParte;

                    if (idParte != "")
                    {
                        foreach (FileInfo fileI in dir.GetFiles())
                        {
                            if (fileI.Extension == ".xml")
                            {
                                // Stops opening further files once a match is found.
                                if (result != "")
                                    break;
                                XmlTextReader textReader = new XmlTextReader(fileI.FullName);
                                // With a null resolver, external resources referenced by the file
                                // are not fetched.
                                textReader.XmlResolver = null;
                                while (result == "" && textReader.EOF == false)
                                {
                                    textReader.Read();
                                    if (textReader.LocalName == "property")
                                    {
                                        // If the element has no name attribute, the reader stays
                                        // on the element, whose Value is empty, so it cannot
                                        // match.
                                        textReader.MoveToAttribute("name");
                                        if ( textReader.Value.ToUpper () == "IDPARTE")
                                        {
                                            // ReadString returns the element's text, and the
                                            // comparison is exact and case-sensitive.
                                            if (idParte == textReader.ReadString())
                                            {
                                                textReader.Close();
                                                result = fileI.FullName;
                                            }
                                        }

                                    }
                                }
                                textReader.Close();
                            }
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                // A message is shown only in debug; otherwise the error is dropped and "" is
                // returned.
                if (Utilita.sonoInDebug())
                    MessageBox.Show("Si é verificato un errore nel metodo debug GetPathSoapParte \n\nEccezione: " + ex.Message, VarPolisWeb.GENERIC_ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);               
            }

            return result;
        }

        /// <summary>
        /// Hands out prepared files one at a time: the first writable .xml file is returned and
        /// marked read-only, so the next call takes the next one. Once all are read-only the result
        /// is "" and GetServiceData falls back to the storage path.
        /// </summary>
        private string GetPathSoapScadenze(WebServicesTypes.Parametri searchParams)
        {
            string result = "";
            try
            {
                DirectoryInfo dir = new DirectoryInfo(VarPolisWeb.directoryRicercaScadenze);
                if (dir.Exists)
                {
                    // pesco il primo che non è ancora stato utilizzato 
                    foreach (FileInfo fileI in dir.GetFiles())
                    {
                        if (fileI.Extension == ".xml" && fileI.IsReadOnly == false)
                        {
                            result = fileI.FullName;
                            // The read-only flag is saved on disk, so the file stays consumed
                            // across runs until the flag is cleared.
                            fileI.IsReadOnly = true;
                            break;
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                if (Utilita.sonoInDebug())
                    MessageBox.Show("Si é verificato un errore nel metodo debug GetPathSoapScadenze \n\nEccezione: " + ex.Message, VarPolisWeb.GENERIC_ERROR_MESSAGE, MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return result;
        }

        /// <summary>
        /// Chooses the download namespace from settore.Jpw, where JPW_CASS is further split by
        /// registroDescrizione compared case-insensitively with "civile". Any unlisted value gets
        /// the last URN.
        /// </summary>
        protected string GetUrnDownloadDoc(Polisquery polisquery)
        {
            if (polisquery.settore.Jpw == "JPW_SICID")
                return "urn:BEAFascicoloInformatico-distr";
            else if (polisquery.settore.Jpw == "JPW_SIECIC")
                return "http://elsagdatamat.com/bea/pct/siecic/ws/fascicolo";
            else if (polisquery.settore.Jpw == "JPW_CASS")
            {
                if (polisquery.registroDescrizione.ToLower() == "civile")
                    return "http://www.giustizia.it/gl/sgr/cassazione/consultazioneSentenzeCivili";
                return "http://www.giustizia.it/gl/sgr/cassazione/consultazioneSentenzePenali";
            }
            else
                return "urn:sigp-consultazioneDocumenti";
        }

    }
}
