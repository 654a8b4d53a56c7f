/*
 * Builds SOAP envelopes for two operations on the query's service: a search for acts by numRuolo
 * and annoRuolo, and the download of one act. Each response is stored in an XML file. Each method
 * binds the urn prefix to GetUrnDownloadDoc(_polisquery) and adds GetEnvHeader. When sonoInDebug
 * is true it returns the storage path directly; otherwise it sends the envelope and writes a
 * non-empty response to that path.
 */
using PolisWeb.Interrogazioni;
using Utilities;
using System.IO;
namespace PolisWeb
{
    class SigpWebRequest : WebServicesRequest
    {
        internal SigpWebRequest(PolisWeb.Interrogazioni.Polisquery pq) : base(pq)
        {
        }

        /// <summary>
        /// Returns the path of the stored search result, or an empty string when the live call
        /// returned nothing.
        /// </summary>
        public string GetRicercaAtti(SigpTypes.RicercaAtti_params searchParams)
        {
            string webResponse = "";
            string requestBody = "";
            string xmlfileName = "";

            requestBody += @"<env:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""  xmlns:xsd=""http://www.w3.org/2001/XMLSchema""  xmlns:env=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:urn=""" + GetUrnDownloadDoc(_polisquery) + @""">" + "\n";
            requestBody += GetEnvHeader();
            requestBody += "<env:Body>\n";
            requestBody += @"<urn:ricercaAtti env:encodingStyle=""http://schemas.xmlsoap.org/soap/encoding/"">" + "\n";
            // Both search values are wrapped in an inputRA element instead of sitting directly
            // under the operation, so the service gets them as one structured argument.
            requestBody += "<inputRA>\n";
            requestBody += @"<numRuolo xsi:type=""xsd:string"">" + searchParams.numRuolo + @"</numRuolo>" + "\n";
            requestBody += @"<annoRuolo xsi:type=""xsd:string"">" + searchParams.annoRuolo + @"</annoRuolo>" + "\n";
            requestBody += "</inputRA>\n";
            requestBody += @"</urn:ricercaAtti>" + "\n";
            requestBody += @"</env:Body>" + "\n";
            requestBody += "</env:Envelope>";
            // In debug nothing is sent, and the caller reads whatever file is already at the
            // storage path for these parameters.
            if (Utilita.sonoInDebug())
                xmlfileName = WebServicesUtils.GetServiceStorageFilePath(searchParams);
            else
            {
                webResponse = sendRequest(requestBody);
                if (webResponse != "")
                {
                    xmlfileName = WebServicesUtils.GetServiceStorageFilePath(searchParams);
                    System.IO.File.WriteAllText(xmlfileName, webResponse);
                }
            }
            return xmlfileName;
        }

        /// <summary>
        /// Downloads a single act identified by idrepeatto, with the same debug, send and save
        /// steps as GetRicercaAtti.
        /// </summary>
        public string GetDownloadAtto(SigpTypes.DownloadAtto_params searchParams)
        {
            string webResponse = "";
            string requestBody = "";
            string xmlfileName = "";

            requestBody += @"<env:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""  xmlns:xsd=""http://www.w3.org/2001/XMLSchema""  xmlns:env=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:urn=""" + GetUrnDownloadDoc(_polisquery) + @""">" + "\n";
            requestBody += GetEnvHeader();
            requestBody += "<env:Body>\n";
            requestBody += @"<urn:downloadAtto env:encodingStyle=""http://schemas.xmlsoap.org/soap/encoding/"">" + "\n";
            requestBody += @"<idrepeatto xsi:type=""xsd:string"">" + searchParams.idrepeatto + @"</idrepeatto>" + "\n";
            requestBody += @"</urn:downloadAtto>" + "\n";
            requestBody += @"</env:Body>" + "\n";
            requestBody += "</env:Envelope>";
            if (Utilita.sonoInDebug())
                xmlfileName = WebServicesUtils.GetServiceStorageFilePath(searchParams);
            else
            {
                webResponse = sendRequest(requestBody);
                // On an empty response nothing is written, and the empty path tells the caller
                // that no data arrived.
                if (webResponse != "")
                {
                    xmlfileName = WebServicesUtils.GetServiceStorageFilePath(searchParams);
                    System.IO.File.WriteAllText(xmlfileName, webResponse);
                }
            }
            return xmlfileName;
        }
    }
}
