/*
 * Exposes one method per remote query; each passes its parameter object to the request object
 * built in the constructor and turns the reply into typed objects. Methods that return lists hand
 * the returned string to the inherited ParseServiceData, along with an empty prototype of the
 * wanted type, then cast each returned Parametri back to that type. The constructor must run
 * first, because it creates the request object and gives it the SOAP parameters that every later
 * call relies on; the same polisquery is kept by the base class for parsing. A few methods only
 * send the request and discard its result.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using PolisWeb.Interrogazioni;
using SicidTypes;
using DownloadDocumento_params = SicidTypes.DownloadDocumento_params;
using DocumentoUtente = WebServicesTypes.DocumentoUtente;
using WebServicesTypes;
using Utilities;
using Utilities.StoricoPw;

namespace PolisWeb
{
    class SicidServices : PolisWeb.WebServices
    {
        private SicidWebRequest _swr;

        /// <summary>
        /// The SOAP parameters are set once here and reused by every Serv* call on this instance.
        /// </summary>
        public SicidServices(VarPolisWeb.ParametriGeneraliSOAP paramSOAP, Polisquery polisquery) : base(polisquery)
        {
            _swr = new SicidWebRequest(polisquery);
            _swr.SetParametriSoap(paramSOAP);
        }

        public List<EventoFascicoloAgenda> ServAgenda(WebServicesTypes.Agenda_params parametri)
        {
            List<EventoFascicoloAgenda> eaf = new List<EventoFascicoloAgenda>();
            List<Parametri> data = ParseServiceData(_swr.GetServiceData(parametri), new EventoFascicoloAgenda(), polisquery);
            foreach (Parametri p in data)
            {
                eaf.Add(p as EventoFascicoloAgenda);
            }
            return eaf;
        }

        public List<InfoScadenze> ServRicercaScadenze(RicercaScadenze_params parametri)
        {
            List<Parametri> data = ParseServiceData(_swr.GetServiceData(parametri), new InfoScadenze(), polisquery);
            List<InfoScadenze> eaf = new List<InfoScadenze>();
            foreach (Parametri p in data)
            {
                InfoScadenze m = p as InfoScadenze;
                eaf.Add(m);
            }
            return eaf;
        }

        public List<Evento> ServStoricoFascicolo(StoricoFascicolo_params parametri)
        {
            List<Evento> eventi = new List<Evento>();
            // Uses an empty Evento as the prototype, so the parser knows which type to build for
            // each record.
            List<Parametri> data = ParseServiceData(_swr.GetServiceData(parametri), new Evento(), polisquery);
            foreach (Parametri p in data)
            {
                Evento evento = p as Evento;
                eventi.Add(evento);
                // Each event is followed at once by the complementary events generated from its
                // SubEventiComplementari, so derived entries sit right after their source; e.g.
                // two events with one complementary each give the order E1, C1, E2, C2.
                eventi.AddRange(Evento.GeneraEventiComplementari(evento, evento.SubEventiComplementari).Cast<Evento>());
            }
            return eventi;
        }

        public ProfiloFascicolo ServProfiloFascicolo(ProfiloFascicolo_params parametri)
        {
            // Goes through ParseProfiloFascicoloSicid rather than ParseServiceData, because a
            // profile also needs its subRows sections read into nested lists.
            return ParseProfiloFascicoloSicid(_swr.GetServiceData(parametri));
        }  

        public List<DocumentoUtente> ServDocumentiUtente(DocumentiUtente_params parametri)
        {
            List<DocumentoUtente> eaf = new List<DocumentoUtente>();
            List<Parametri> data = ParseServiceData(_swr.GetServiceData(parametri), new DocumentoUtente(), polisquery);
            foreach (Parametri p in data)
            {
                eaf.Add(p as DocumentoUtente);
            }
            return eaf;
        }

        public List<DocumentoFascicolo> ServDocumentiFascicolo(DocumentiFascicolo_params parametri)
        {
            List<DocumentoFascicolo> eaf = new List<DocumentoFascicolo>();
            List<Parametri> data = ParseServiceData(_swr.GetServiceData(parametri), new DocumentoFascicolo(), polisquery);
            foreach (Parametri p in data)
            {
                // Unlike the other list methods, this one drops duplicates by IdDocumento and
                // keeps the first occurrence.
                InsertIfNotExist(p as DocumentoFascicolo, eaf);
            }
            return eaf;
        }

        /// <summary>
        /// Linear scan on IdDocumento; ToAdd is appended only when no item already in Lista has the
        /// same id, so filling a list of n documents costs up to n squared comparisons. E.g. ids 5,
        /// 7, 5 give a list holding 5 and 7.
        /// </summary>
        private void InsertIfNotExist(DocumentoFascicolo ToAdd, List<DocumentoFascicolo> Lista)
        {
            bool TrovatoDocumento = false;

            foreach (DocumentoFascicolo Doc in Lista)
            {
                if (ToAdd.IdDocumento == Doc.IdDocumento)
                {
                    //Documento individuato, non posso aggiungerlo.
                    TrovatoDocumento = true;
                    break;
                }
            }

            //Aggiungo il documento alla lista se non era presente
            if (!TrovatoDocumento)
            {
                Lista.Add(ToAdd);
            }
        }

        public string ServDownloadDocumento(DownloadDocumento_params searchParams, VarPolisWeb.DatiDocumentoDb Documento, string customPath = "")
        {
            // The download, including where the file goes when customPath is empty, is delegated
            // to WebServicesUtils.EseguiDownloadDocumento together with this instance's request
            // object.
            return WebServicesUtils.EseguiDownloadDocumento(Documento, _swr, searchParams, customPath);
        }

        public DocumentoPolisweb ServMasterDetailAtto(EstraiMasterDetailAtto_params parametri, SettorePolisweb SettoreCorrente)
        {

            // Uses a dedicated request method and a parser that also takes the current sector,
            // instead of the generic GetServiceData path.
            return ResponseParser.parseXMLMasterDetailAtto(_swr.GetMasterDetailAtto(parametri), SettoreCorrente);
        }

        public ProfiloDocumento ServEstraiProfiloDocumento(EstraiProfiloDocumento_params parametri)
        {
            return ParseServiceDataPD(_swr.GetProfiloDocumento(parametri));
        }

        public void ServEstraiListaAttiFascicolo(EstraiListaAttiFascicolo_params parametri)
        {
            // The result is not kept; the call is made only for what the request itself does.
            _swr.GetListaAttiFascicolo(parametri);
        }

        public void ServArchivioFascicoli(ArchivioFascicoli_params parametri)
        {
            // The returned data is discarded, and nothing is parsed.
            _swr.GetServiceData(parametri);
        }

        public void ServTestWs(TestWS_params parametri)
        {
            _swr.GetServiceData(parametri);
        }

    }
}
