/*
 * Builds SOAP envelopes for two document operations on the query's service, sends them and stores
 * each response as an XML file whose path is returned. Both methods bind the urn namespace from
 * GetUrnDownloadDoc(_polisquery) and add the header from GetEnvHeader. Then, unless sonoInDebug is
 * true, they send the envelope and write a non-empty response to the path from
 * GetServiceStorageFilePath. Compared with the same operations in SicidWebRequest, these bodies
 * carry only idDoc, plus original for the download.
 */
using PolisWeb.Interrogazioni;
using System.IO;
namespace PolisWeb
{
    class SiecicWebRequest : WebServicesRequest
    {
        internal SiecicWebRequest(PolisWeb.Interrogazioni.Polisquery p) : base(p)
        {
        }

        /// <summary>
        /// Returns the saved path; in debug it returns the unwritten storage path, and it returns
        /// an empty string when the live response is empty.
        /// </summary>
        public string GetDownloadedData(SiecicTypes.DownloadDocumento_params searchParams)
        {
            string webResponse = "";
            string requestBody = "";
            string xmlfileName = "";

            requestBody += @"<env:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""  xmlns:xsd=""http://www.w3.org/2001/XMLSchema""  xmlns:env=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:urn=""" + GetUrnDownloadDoc(_polisquery ) + @""">" + "\n";
            requestBody += GetEnvHeader();
            requestBody += "<env:Body>\n";
            requestBody += @"<urn:downloadDocumento env:encodingStyle=""http://schemas.xmlsoap.org/soap/encoding/"">" + "\n";
            // The document is identified by idDoc alone; this body sends no user id.
            requestBody += @"<idDoc xsi:type=""xsd:string"">" + searchParams.idDoc + @"</idDoc>" + "\n";
            // A bool is written by ToString as "True" or "False", so it is lowered to the schema form.
            requestBody += @"<original xsi:type=""xsd:boolean"">" + searchParams.original.ToString().ToLowerInvariant() + @"</original>" + "\n";
            requestBody += @"</urn:downloadDocumento>" + "\n";
            requestBody += @"</env:Body>" + "\n";
            requestBody += "</env:Envelope>";
            // In debug the method sends nothing and returns the storage path, so the caller reads
            // whatever file is already there.
            if (Utilities.Utilita.sonoInDebug())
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
        /// Takes the shared EstraiMasterDetailAtto_params type but reads only its idDoc field into
        /// the body.
        /// </summary>
        public string GetMasterDetailAtto(WebServicesTypes.EstraiMasterDetailAtto_params searchParams)
        {
            string webResponse = "";
            string requestBody = "";
            string xmlfileName = "";

            requestBody += @"<env:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""  xmlns:xsd=""http://www.w3.org/2001/XMLSchema""  xmlns:env=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:urn=""" + GetUrnDownloadDoc(_polisquery) + @""">" + "\n";
            requestBody += GetEnvHeader();
            requestBody += "<env:Body>\n";
            requestBody += @"<urn:estraiMasterDetailAtto env:encodingStyle=""http://schemas.xmlsoap.org/soap/encoding/"">" + "\n";
            requestBody += @"<idDoc xsi:type=""xsd:string"">" + searchParams.idDoc + @"</idDoc>" + "\n";
            requestBody += @"</urn:estraiMasterDetailAtto>" + "\n";
            requestBody += @"</env:Body>" + "\n";
            requestBody += "</env:Envelope>";
            if (Utilities.Utilita.sonoInDebug())
                xmlfileName = WebServicesUtils.GetServiceStorageFilePath(searchParams);
            else
            {
                webResponse = sendRequest(requestBody);
                // An empty response writes no file and leaves the returned path empty.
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
