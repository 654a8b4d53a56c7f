/*
 * Exposes the subject-search and subject-detail-by-code services. It builds one RegIndeWebRequest
 * configured with the SOAP parameters, and both services hand their parameters to its
 * GetServiceData unchanged.
 */
using PolisWeb.Interrogazioni;

using static PolisWeb.VarPolisWeb;
using WebServicesTypes;

namespace PolisWeb
{
    class RegIndeServices: WebServices
    {
        RegIndeWebRequest _swr;
        public RegIndeServices(ParametriGeneraliSOAP paramSOAP, Polisquery polisquery) : base(polisquery)
        {
            _swr = new RegIndeWebRequest(polisquery);
            _swr.SetParametriSoap(paramSOAP);

        }
        

        public void ServRicercaSoggetto(Parametri parametri)
        {
            _swr.GetServiceData(parametri);
        }

        public void ServDettagliSoggettoPerCodice(Parametri parametri)
        {
            _swr.GetServiceData(parametri);
        }

    }
}
