/*
 * Sends a SOAP request over HTTPS with a client certificate picked by serial number, then saves
 * both the request body and the server's reply as files on the C: drive. EseguiRichiesta builds
 * the request through CreateRequest and stops with an empty string if no certificate was attached.
 * Otherwise it writes the UTF-8 bytes, reads the whole response and writes it out as text. Each
 * step is announced in a modal message box that blocks until dismissed. Every path that does not
 * throw returns an empty string, so the result is only in the saved file.
 */
using System;
using System.IO;
using System.Net;
using System.Text;
using System.Windows.Forms;

namespace Giurisprudenza
{
    class GiustiziaSoap
    {        
        public static HttpWebRequest CreateRequest(string UrlUfficio, string SerialeCertificato, string codiceFiscale, bool TestOnly)
        {
            HttpWebRequest request = (HttpWebRequest)WebRequest.Create(UrlUfficio);

            // Certificates are looked up by serial in the Windows store; an empty collection here
            // is the case EseguiRichiesta checks before sending anything.
            request.ClientCertificates = Utilities.CertificatiX509.GetCertificatiWindows_PerAutenticazionePolisweb(SerialeCertificato);
            request.Method = "POST";
            request.ProtocolVersion = HttpVersion.Version10;
            request.AllowAutoRedirect = true;
            // Mutual HTTP authentication is requested, not required; the client certificate
            // attached above is offered for mutual TLS.
            request.AuthenticationLevel = System.Net.Security.AuthenticationLevel.MutualAuthRequested;
            request.ContentType = "text/xml";
            // The Host header is fixed whatever UrlUfficio holds, so the server sees this host
            // name even if another address is passed.
            request.Host = "ext.processotelematico.giustizia.it";
            request.Headers["X-Wasp-User"] = codiceFiscale;
            // 45000 ms, i.e. 45 seconds, bounds both GetRequestStream and GetResponse.
            request.Timeout = 45000;
            request.UserAgent = "ML Agenda Elettronica";                      

            return request;
        }

        public static string EseguiRichiesta(string soapRequest, string codiceFiscale, string certificato)
        {
            MessageBox.Show("Creo richiesta > certificato: " + certificato + " codice fiscale: " + codiceFiscale);
            string url = "https://ext.processotelematico.giustizia.it/AGN/ricerche";            
            HttpWebRequest request = CreateRequest(url, certificato, codiceFiscale, false);            
            MessageBox.Show("Richiesta creata correttamente");
            MessageBox.Show("Certificati trovati: " + request.ClientCertificates.Count);

            if (request.ClientCertificates.Count == 0)
            {
                return "";
            }

            UTF8Encoding utf8 = new UTF8Encoding();
            // Write below is given the byte count, not the string length, because non-ASCII
            // characters take several UTF-8 bytes; for example "è" is one char but two bytes.
            byte[] soapRequestBytes = utf8.GetBytes(soapRequest);
            File.WriteAllBytes("C:\\GiurisprudenzaRichiesta.txt", soapRequestBytes);

            MessageBox.Show("var requestStream = request.GetRequestStream();");
            Stream requestStream = request.GetRequestStream();
            MessageBox.Show("requestStream.Write(soapRequestBytes, 0, soapRequest.Length);");
            requestStream.Write(soapRequestBytes, 0, soapRequestBytes.Length);
            MessageBox.Show("requestStream.Close();");
            requestStream.Close();
            MessageBox.Show("response = request.GetResponse();");
            // On an error status or a timeout this throws WebException, and then no result file is
            // written.
            WebResponse response = request.GetResponse();
            MessageBox.Show("Scrivo il risultato su disco");
            // StreamWriter overwrites any existing result file; disposing the reader also closes
            // the response stream.
            using (StreamReader reader = new StreamReader(response.GetResponseStream()))
            using (TextWriter writer = new StreamWriter("c:\\GiurisprudenzaRisultato.xml"))
            {        
                writer.Write(reader.ReadToEnd());                                                 
            }
            MessageBox.Show("File su disco scritto");

            return "";
        }
    }
}
