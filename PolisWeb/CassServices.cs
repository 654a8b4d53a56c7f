/*
 * Runs queries against a remote SOAP service and turns each response into a typed list of result
 * objects. Every query method sends the caller's Parametri through the shared CassWebRequest,
 * which returns the raw service data. It then passes that data, a fresh instance of the wanted
 * result type and polisquery to ParseServiceData, and copies the returned Parametri items into a
 * list of that type. The ServQC and ServQP methods follow the same steps and differ only in the
 * result type they build. DownloadDocumento does no parsing and hands the same request object to a
 * shared download helper.
 */
using System.Collections.Generic;
using CassTypes;
using DownloadDocumento_params = CassTypes.DownloadDocumento_params;
using static PolisWeb.VarPolisWeb;
using PolisWeb.Interrogazioni;
using WebServicesTypes;

namespace PolisWeb
{
    class CassServices : WebServices
    {
        /// <summary>
        /// The one request object behind every query and the download; it is built and configured
        /// once in the constructor and then reused by every call on this instance.
        /// </summary>
        CassWebRequest _swr; 

        public CassServices(ParametriGeneraliSOAP paramSOAP, Polisquery polisquery):base(polisquery)
        {
            // The request is created from polisquery first, and the SOAP parameters are applied
            // right after, so any later GetServiceData or download call goes through an object
            // that already carries paramSOAP.
            this._swr = new CassWebRequest(polisquery);
            this._swr.SetParametriSoap(paramSOAP);
        }

        /// <summary>
        /// Each ServQC method works the same way: fetch the raw data for parametri, parse it into
        /// Parametri items, then narrow every item to the method's own result type.
        /// </summary>
        public List<NotificaDaRitiro> ServQCNotificheDaRitirare(Parametri parametri)
        {
            List<NotificaDaRitiro> rit = new List<NotificaDaRitiro>();
            // A new, empty NotificaDaRitiro goes to ParseServiceData together with the raw
            // response and polisquery, and it is the only place the result type appears in the
            // call; the items come back typed as the base Parametri.
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new NotificaDaRitiro(), polisquery);
            foreach (Parametri p in lista)
            {
                // The as cast yields null for an item that is not a NotificaDaRitiro instead of
                // throwing, so rit always has as many entries as lista; for example, three parsed
                // items give three entries.
                rit.Add(p as NotificaDaRitiro);
            }
            // rit is created fresh on each call, so when nothing is parsed the caller gets an
            // empty list, not null.
            return rit;
        }

        public List<EsitoRicorso> ServQCEsitoRicorso(Parametri parametri)
        {
            List<EsitoRicorso> rit = new List<EsitoRicorso>();
            // Same steps as above, with EsitoRicorso as the type instance handed to the parser.
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new EsitoRicorso(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as EsitoRicorso);
            }
            return rit;
        }

        public List<UdienzeRicorso> ServQCUdienzeRicorso(Parametri parametri)
        {
            List<UdienzeRicorso> rit = new List<UdienzeRicorso>();
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new UdienzeRicorso(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as UdienzeRicorso);
            }
            return rit;
        }

        public List<Ricorso> ServQCRicorsi(Parametri parametri)
        {
            List<Ricorso> rit = new List<Ricorso>();
            // A new Ricorso is the instance handed to the parser here; the QP variant further down
            // uses QP_Ricorso for its results instead.
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new Ricorso(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as Ricorso);
            }
            return rit;
        }

        public List<ProvvedimentoImpugnato> ServQCProvvedimentiImpugnati(Parametri parametri)
        {
            List<ProvvedimentoImpugnato> rit = new List<ProvvedimentoImpugnato>();
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new ProvvedimentoImpugnato(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as ProvvedimentoImpugnato);
            }
            return rit;
        }

        public List<PartiRicorso> ServQCPartiRicorso(Parametri parametri)
        {
            List<PartiRicorso> rit = new List<PartiRicorso>();
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new PartiRicorso(), polisquery);
            foreach (Parametri p in lista)
            {
                // Items that are not PartiRicorso end up as null entries, in the same way as in
                // the other query methods.
                rit.Add(p as PartiRicorso);
            }
            return rit;
        }

        public List<DifensoriRicorso> ServQCDifensoriRicorso(Parametri parametri)
        {
            List<DifensoriRicorso> rit = new List<DifensoriRicorso>();
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new DifensoriRicorso(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as DifensoriRicorso);
            }
            return rit;
        }

        public List<MemorieRicorso> ServQCElencoMemorie(Parametri parametri)
        {
            List<MemorieRicorso> rit = new List<MemorieRicorso>();
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new MemorieRicorso(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as MemorieRicorso);
            }
            return rit;
        }

        public List<Controricorso> ServQCControricorso(Parametri parametri)
        {
            List<Controricorso> rit = new List<Controricorso>();
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new Controricorso(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as Controricorso);
            }
            return rit;
        }
        
        public List<Ricorso105> ServQCRicorsi105Giorni(Parametri parametri)
        {
            List<Ricorso105> rit = new List<Ricorso105>();
            // Ricorso105 results come through the same parse-and-cast steps; nothing here filters
            // or checks the items.
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new Ricorso105(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as Ricorso105);
            }
            return rit;
        }

        public List<Sezioni> ServQCSezioni(Parametri parametri)
        {
            List<Sezioni> rit = new List<Sezioni>();
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new Sezioni(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as Sezioni);
            }
            return rit;
        }
        
        public List<Localita> ServQCLocalita(Parametri parametri)
        {
            List<Localita> rit = new List<Localita>();
            // The parsed order is kept unchanged, because items are added to rit in the order
            // ParseServiceData returns them.
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new Localita(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as Localita);
            }
            return rit;
        }
        
        public List<Autorita> ServQCAutorita(Parametri parametri)
        {
            List<Autorita> rit = new List<Autorita>();
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new Autorita(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as Autorita);
            }
            return rit;
        }
        //QueryPersonalizzate
        public List<QP_PartiDifensori> ServQPPartiDifensori(Parametri parametri)
        {
            // The ServQP methods below follow the same steps but build the QP_ result types.
            List<QP_PartiDifensori> rit = new List<QP_PartiDifensori>();
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new QP_PartiDifensori(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as QP_PartiDifensori);
            }
            return rit;
        }
        /// <summary>
        /// The code is identical to ServQCNotificheDaRitirare, and both build NotificaDaRitiro;
        /// only the parametri the caller supplies can make their results differ.
        /// </summary>
        public List<NotificaDaRitiro> ServQPNotificheDaRitirare(Parametri parametri)
        {
            List<NotificaDaRitiro> rit = new List<NotificaDaRitiro>();
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new NotificaDaRitiro(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as NotificaDaRitiro);
            }
            return rit;
        }
        public List<QP_Ricorso> ServQPRicorsi(Parametri parametri)
        {
            List<QP_Ricorso> rit = new List<QP_Ricorso>();
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new QP_Ricorso(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as QP_Ricorso);
            }
            return rit;
        }
        public List<QP_Sezioni> ServQPSezioni(Parametri parametri)
        {
            List<QP_Sezioni> rit = new List<QP_Sezioni>();
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new QP_Sezioni(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as QP_Sezioni);
            }
            return rit;
        }
        public List<QP_Autorita> ServQPAutorita(Parametri parametri)
        {
            List<QP_Autorita> rit = new List<QP_Autorita>();
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new QP_Autorita(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as QP_Autorita);
            }
            return rit;
        }
        public List<QP_EsitoRicorso> ServQPEsitoRicorso(Parametri parametri)
        {
            List<QP_EsitoRicorso> rit = new List<QP_EsitoRicorso>();
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new QP_EsitoRicorso(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as QP_EsitoRicorso);
            }
            return rit;
        }
        
        public List<QP_ProvvedimentoImpugnato> ServQPProvvedimentiImpugnati(Parametri parametri)
        {
            List<QP_ProvvedimentoImpugnato> rit = new List<QP_ProvvedimentoImpugnato>();
            // The parser receives a fresh QP_ProvvedimentoImpugnato instance, never one shared
            // between calls.
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new QP_ProvvedimentoImpugnato(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as QP_ProvvedimentoImpugnato);
            }
            return rit;
        }
        
        public List<QP_Localita> ServQPLocalita(Parametri parametri)
        {
            List<QP_Localita> rit = new List<QP_Localita>();
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new QP_Localita(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as QP_Localita);
            }
            return rit;
        }
        
        public List<QP_Restituzione> ServQPElencoRestituzioni(Parametri parametri)
        {
            List<QP_Restituzione> rit = new List<QP_Restituzione>();
            // This query yields QP_Restituzione items; any item of a different type becomes a null
            // entry in rit.
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new QP_Restituzione(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as QP_Restituzione);
            }
            return rit;
        }
        public List<QP_UdienzeRicorso> ServQPUdienzeRicorso(Parametri parametri)
        {
            List<QP_UdienzeRicorso> rit = new List<QP_UdienzeRicorso>();
            List<Parametri> lista = ParseServiceData(_swr.GetServiceData(parametri), new QP_UdienzeRicorso(), polisquery);
            foreach (Parametri p in lista)
            {
                rit.Add(p as QP_UdienzeRicorso);
            }
            return rit;
        }

        /// <summary>
        /// The configured _swr is passed on so the download helper uses the same SOAP settings as
        /// the queries; customPath defaults to an empty string and goes through unchanged, as does
        /// the returned string.
        /// </summary>
        public string DownloadDocumento(DownloadDocumento_params searchParams, DatiDocumentoDb Documento, string customPath = "")
        {
            return WebServicesUtils.EseguiDownloadDocumento(Documento, _swr, searchParams, customPath);
        }

    }
}
