/*
 * Builds SOAP envelopes as strings for four document operations on the query's service, sends them
 * and saves each response as an XML file. Every method follows the same sequence. It binds the urn
 * namespace from GetUrnDownloadDoc(_polisquery), inserts the header from GetEnvHeader and writes
 * an encoded body whose parameters are typed elements. Then it either takes the debug branch or
 * makes a real call. Each method returns a file path for the caller to read, built by
 * GetServiceStorageFilePath from the given parameters, or an empty string when a live call
 * returned nothing.
 */
using PolisWeb.Interrogazioni;
using System.IO;
namespace PolisWeb
{
    /// <summary>
    /// The query given at construction decides the urn namespace that every envelope built here is
    /// sent with.
    /// </summary>
    class SicidWebRequest : WebServicesRequest
    {
        internal SicidWebRequest(PolisWeb.Interrogazioni.Polisquery p)
            : base(p)
        {
        }

        /// <summary>
        /// Requests a document download by user and idCat. It returns the path of the saved
        /// response, or an empty string when the live response was empty.
        /// </summary>
        public string GetDownloadedData(SicidTypes.DownloadDocumento_params searchParams)
        {
            string webResponse = "";
            string requestBody = "";
            string xmlfileName = "";

            // The urn prefix is bound to the value from GetUrnDownloadDoc; the operation element
            // below is written as urn:downloadDocumento, so this binding decides which service
            // namespace the server sees.
            requestBody += @"<env:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""  xmlns:xsd=""http://www.w3.org/2001/XMLSchema""  xmlns:env=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:urn=""" + GetUrnDownloadDoc(_polisquery) + @""">" + "\n";
            // The header goes before the Body, the order the SOAP envelope requires.
            requestBody += GetEnvHeader();
            requestBody += "<env:Body>\n";
            // The encodingStyle attribute marks the body as SOAP-encoded, and each parameter below
            // carries an explicit xsi:type to match.
            requestBody += @"<urn:downloadDocumento env:encodingStyle=""http://schemas.xmlsoap.org/soap/encoding/"">" + "\n";
            requestBody += @"<idUtenteCorrente xsi:type=""xsd:string"">" + searchParams.idUtenteCorrente + @"</idUtenteCorrente>" + "\n";
            requestBody += @"<idCat xsi:type=""xsd:string"">" + searchParams.idCat + @"</idCat>" + "\n";
            // A bool is written in lower case, as "true" or "false".
            requestBody += @"<original xsi:type=""xsd:boolean"">" + searchParams.original.ToString().ToLowerInvariant() + @"</original>" + "\n";
            requestBody += @"</urn:downloadDocumento>" + "\n";
            requestBody += @"</env:Body>" + "\n";
            requestBody += "</env:Envelope>";
            // When sonoInDebug is true, no request is sent: the storage path for these parameters
            // is returned without writing anything, so the caller reads whatever file is already
            // there.
            if (Utilities.Utilita.sonoInDebug())
                xmlfileName = WebServicesUtils.GetServiceStorageFilePath(searchParams);
            else
            {
                webResponse = sendRequest(requestBody);
                // An empty response writes nothing and leaves xmlfileName empty, which is the
                // failure value the caller gets back.
                if (webResponse != "")
                {
                    // The path is computed only after a non-empty response, so in this branch it
                    // always names a file that has just been written.
                    xmlfileName = WebServicesUtils.GetServiceStorageFilePath(searchParams);
                    // WriteAllText replaces any existing file at that path and writes UTF-8.
                    System.IO.File.WriteAllText(xmlfileName, webResponse);
                }
            }
            return xmlfileName;
        }

        /// <summary>
        /// Same debug, send and save flow as GetDownloadedData, for the master-detail extraction of
        /// a document; idDoc, registro and ruoloApplicativo go into the body in that order, after
        /// the user id.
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
            requestBody += @"<idUtenteCorrente xsi:type=""xsd:string"">" + searchParams.idUtenteCorrente + @"</idUtenteCorrente>" + "\n";
            requestBody += @"<idDoc xsi:type=""xsd:string"">" + searchParams.idDoc + @"</idDoc>" + "\n";
            requestBody += @"<registro xsi:type=""xsd:string"">" + searchParams.registro + @"</registro>" + "\n";
            requestBody += @"<ruoloApplicativo xsi:type=""xsd:string"">" + searchParams.ruoloApplicativo + @"</ruoloApplicativo>" + "\n";
            requestBody += @"</urn:estraiMasterDetailAtto>" + "\n";
            requestBody += @"</env:Body>" + "\n";
            requestBody += "</env:Envelope>";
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
        /// Fetches the profile of a document. It differs from GetMasterDetailAtto only in the
        /// operation name and in writing ruoloApplicativo before registro.
        /// </summary>
        public string GetProfiloDocumento(WebServicesTypes.EstraiProfiloDocumento_params searchParams)
        {
            string webResponse = "";
            string requestBody = "";
            string xmlfileName = "";

            requestBody += @"<env:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""  xmlns:xsd=""http://www.w3.org/2001/XMLSchema""  xmlns:env=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:urn=""" + GetUrnDownloadDoc(_polisquery) + @""">" + "\n";
            requestBody += GetEnvHeader();
            requestBody += "<env:Body>\n";
            requestBody += @"<urn:estraiProfiloDocumento env:encodingStyle=""http://schemas.xmlsoap.org/soap/encoding/"">" + "\n";
            requestBody += @"<idUtenteCorrente xsi:type=""xsd:string"">" + searchParams.idUtenteCorrente + @"</idUtenteCorrente>" + "\n";
            requestBody += @"<idDoc xsi:type=""xsd:string"">" + searchParams.idDoc + @"</idDoc>" + "\n";
            requestBody += @"<ruoloApplicativo xsi:type=""xsd:string"">" + searchParams.ruoloApplicativo + @"</ruoloApplicativo>" + "\n";
            requestBody += @"<registro xsi:type=""xsd:string"">" + searchParams.registro + @"</registro>" + "\n";
            requestBody += @"</urn:estraiProfiloDocumento>" + "\n";
            requestBody += @"</env:Body>" + "\n";
            requestBody += "</env:Envelope>";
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
        /// Lists the documents of a case file identified by idFascicolo. It uses the same debug,
        /// send and save steps as the other methods and returns the saved path, or an empty string
        /// when the response is empty.
        /// </summary>
        public string GetListaAttiFascicolo(WebServicesTypes.EstraiListaAttiFascicolo_params searchParams)
        {
            string webResponse = "";
            string requestBody = "";
            string xmlfileName = "";

            requestBody += @"<env:Envelope xmlns:xsi=""http://www.w3.org/2001/XMLSchema-instance""  xmlns:xsd=""http://www.w3.org/2001/XMLSchema""  xmlns:env=""http://schemas.xmlsoap.org/soap/envelope/"" xmlns:urn=""" + GetUrnDownloadDoc(_polisquery) + @""">" + "\n";
            requestBody += GetEnvHeader();
            requestBody += "<env:Body>\n";
            requestBody += @"<urn:estraiListaAttiFascicolo env:encodingStyle=""http://schemas.xmlsoap.org/soap/encoding/"">" + "\n";
            requestBody += @"<idUtenteCorrente xsi:type=""xsd:string"">" + searchParams.idUtenteCorrente + @"</idUtenteCorrente>" + "\n";
            requestBody += @"<idFascicolo xsi:type=""xsd:string"">" + searchParams.idFascicolo + @"</idFascicolo>" + "\n";
            requestBody += @"<ruoloApplicativo xsi:type=""xsd:string"">" + searchParams.ruoloApplicativo + @"</ruoloApplicativo>" + "\n";
            requestBody += @"<registro xsi:type=""xsd:string"">" + searchParams.registro + @"</registro>" + "\n";
            requestBody += @"</urn:estraiListaAttiFascicolo>" + "\n";
            requestBody += @"</env:Body>" + "\n";
            requestBody += "</env:Envelope>";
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
    }
}
