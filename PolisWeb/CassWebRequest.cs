/*
 * Builds the SOAP envelope that asks the service for a ruling's downloadable file, identified by
 * its year and number, and sends it with sendRequest. The namespace comes from GetUrnDownloadDoc
 * and the header from GetEnvHeader. A non-empty reply is written as text to the path given by
 * WebServicesUtils.GetServiceStorageFilePath. The method returns that path, or an empty string
 * when the reply was empty.
 */
using CassTypes;
using PolisWeb.Interrogazioni;
using static PolisWeb.VarPolisWeb;

namespace PolisWeb
{
    class CassWebRequest : WebServicesRequest
    {
        internal CassWebRequest(Polisquery p) : base(p) { }
        
        /// <summary>
        /// Metodo che restituisce la richiesta SOAP per ricevere il file scaricabile
        /// (pdf o ZIP) relativo alla sentenza indicata
        /// </summary>
        /// <param name="searchParams"></param>
        /// <returns></returns>
        public string GetDownloadDocumento(DownloadDocumento_params searchParams)
        {
            string rit = "";
            string body = "";
            string percorsoFile = "";
            body += "<env:Envelope xmlns:xsi=\"http://www.w3.org/2001/XMLSchema-instance\"" +
                "  xmlns:xsd=\"http://www.w3.org/2001/XMLSchema\"" +
                "  xmlns:env=\"http://schemas.xmlsoap.org/soap/envelope/\"" +
                " xmlns:urn=\"" + GetUrnDownloadDoc(_polisquery) + "\">" + "\n";
            //Il body della richiesta soap
            body += GetEnvHeader();
            body += "<env:Body>\n";
            body += "<urn:downloadSentenza env:encodingStyle=\"http://schemas.xmlsoap.org/soap/encoding/\">\n";
            // The year and number are inserted into the XML exactly as the caller set them.
            body += "<annoSentenza xsi:type=\"xsd:string\">" + searchParams.AnnoSentenza + "</annoSentenza>\n";
            body += "<numeroSentenza xsi:type=\"xsd:string\">" + searchParams.NumeroSentenza + "</numeroSentenza>\n";
            body += "</urn:downloadSentenza>\n";
            body += "</env:Body>\n";
            body += "</env:Envelope>";

            rit = sendRequest(body);

            // An empty reply writes no file and leaves percorsoFile empty, so callers can detect
            // failure by the empty return value.
            if (rit != "")
            {
                percorsoFile = WebServicesUtils.GetServiceStorageFilePath(searchParams);
                // WriteAllText replaces any file already at that path.
                System.IO.File.WriteAllText(percorsoFile, rit);
            }
            return percorsoFile;
            
        }
    }
}
