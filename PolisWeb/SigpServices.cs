/*
 * Wraps one SIGP request object so that each public method sends a single kind of query and
 * returns its reply as a typed list or object. Most methods follow the same path. First,
 * _swr.GetServiceData sends the parameters (ServRicercaAtti uses GetRicercaAtti instead). Next,
 * the inherited ParseServiceData turns the raw reply into Parametri entries, with a fresh
 * prototype instance deciding the element type. Last, the entries are cast into the caller's list.
 * The constructor must configure _swr with the SOAP parameters before any call. GetElencoParti
 * also refills the public ProfiliParti list as a side effect, so callers read it only after that
 * call.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using PolisWeb.Interrogazioni;
using WebServicesTypes;
using static PolisWeb.VarPolisWeb;
using SigpTypes;
using InfoScadenze = SigpTypes.InfoScadenze;
using RicercaScadenze_params = SigpTypes.RicercaScadenze_params;
using InfoFascicolo = SigpTypes.InfoFascicolo;
using ArchivioFascicoli_params = SigpTypes.ArchivioFascicoli_params;
using ProfiloParte = SigpTypes.ProfiloParte;
using EventoFascicoloAgenda = SigpTypes.EventoFascicoloAgenda;
using Agenda_params = SigpTypes.Agenda_params;
using Evento = SigpTypes.Evento;
using StoricoFascicolo_params = SigpTypes.StoricoFascicolo_params;
using ProfiloFascicolo = SigpTypes.ProfiloFascicolo;
using Utilities;


namespace PolisWeb
{
    class SigpServices : WebServices
    {

        /// <summary>
        /// Profiles fetched for the parties of the last GetElencoParti call; the list is replaced
        /// by a new one on every such call and stays null before the first.
        /// </summary>
        public List<ProfiloParte> ProfiliParti;

        /// <summary>
        /// Request object shared by every service method; it is created and given its SOAP
        /// parameters in the constructor.
        /// </summary>
        private SigpWebRequest _swr;

        public SigpServices(ParametriGeneraliSOAP paramSOAP, Polisquery polisquery)
            : base(polisquery)
        {
            _swr = new SigpWebRequest(polisquery);
            _swr.SetParametriSoap(paramSOAP);

        }

        public List<EventoFascicoloAgenda> ServAgenda(Agenda_params parametri)
        {
            List<EventoFascicoloAgenda> DatiTemp = new List<EventoFascicoloAgenda>();
            // The empty EventoFascicoloAgenda only selects what ParseServiceData builds; entries
            // of any other type become null through the as cast.
            List<Parametri> Dati = ParseServiceData(_swr.GetServiceData(parametri), new EventoFascicoloAgenda(), polisquery);
            foreach (Parametri p in Dati)
            {
                DatiTemp.Add(p as EventoFascicoloAgenda);
            }
            return DatiTemp;

        }

        public List<Evento> ServStoricoFascicolo(StoricoFascicolo_params parametri)
        {
            List<Evento> DatiTemp = new List<Evento>();
            List<Parametri> Dati = ParseServiceData(_swr.GetServiceData(parametri), new Evento(), polisquery);
            // Each parsed event has its numero rewritten in place by GetNumeroRuolo8Cifre before
            // it is added, so callers see the normalized roll number.
            foreach (Parametri p in Dati)
            {
                (p as Evento).numero = Utilities.Utilita.GetNumeroRuolo8Cifre((p as Evento).numero);
                DatiTemp.Add(p as Evento);
            }
            return DatiTemp;
        }


        public ProfiloFascicolo ServProfiloFascicolo(ProfiloFascicolo_params parametri)
        {
            return ParseProfiloFascicoloSigp(_swr.GetServiceData(parametri));
        }

        public List<InfoParte> GetElencoParti(ElencoPartiFascicolo_params parametri)
        {
            // The current-service marker is set to the request phase before the call and switched
            // to the reply phase after parsing, so errors are logged against the step that raised
            // them.
            formPolisWeb.ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.ELENCO_PARTI_FASCICOLO_SIGP_REQUEST);

            List<InfoParte> DatiTemp = new List<InfoParte>();

            ProfiliParti = new List<ProfiloParte>();

            List<Parametri> elementiParseData = ParseServiceData(_swr.GetServiceData(parametri), new InfoParte(), polisquery);

            formPolisWeb.ErrorManager.SetServizioCorrente(Utilities.StoricoPw.Commons.Servizio.ELENCO_PARTI_FASCICOLO_SIGP_REPLY);

            foreach (InfoParte parte in elementiParseData)
            {

                // The generic codice field is filled with the fiscal code and overwrites whatever
                // the parser put there.
                parte.codice = parte.codiceFiscale;
                
                WebServicesUtils.eliminaSpaziInutili(parte);

                DatiTemp.Add(parte);

                // One profile request is sent per distinct idParte, compared without regard to
                // case. For example, replies with parts A, B, a trigger two profile requests. A
                // party whose profile reply is empty is queried again if it appears in a later
                // row.
                if (!ProfiliParti.Any(Prof => Prof.idParte.EqualsIgnoreCase(parte.idParte)))
                {

                    // The profile request reuses the fascicolo id of the outer request, so
                    // profiles always refer to the same fascicolo as the party list.
                    ProfiloParte_params parametriProfilo = GetParamRequestProfiloParte(parametri.idFascicolo, parte.idParte);

                    List<Parametri> Profili = ParseServiceData(_swr.GetServiceData(parametriProfilo), new ProfiloParte(), polisquery);
                    foreach (ProfiloParte PP in Profili)
                    {
                        WebServicesUtils.eliminaSpaziInutili(PP);

                        ProfiliParti.Add(PP);
                    }
                }
            }
            return DatiTemp;


        }

        public List<InfoScadenze> ServRicercaScadenze(RicercaScadenze_params parametri)
        {
            List<Parametri> elementiParseData = ParseServiceData(_swr.GetServiceData(parametri), new InfoScadenze(), polisquery);

            List<InfoScadenze> DatiTemp = new List<InfoScadenze>();
            foreach (Parametri parte in elementiParseData)
            {
                DatiTemp.Add(parte as InfoScadenze);

            }
            return DatiTemp;

        }



        public List<DocumentoPubblicato> ServElencoDocumentiPubblicati(ElencoDocumentiPubblicati_params parametri)
        {
            List<Parametri> elementiParseData = ParseServiceData(_swr.GetServiceData(parametri), new DocumentoPubblicato(), polisquery);

            List<DocumentoPubblicato> DatiTemp = new List<DocumentoPubblicato>();
            foreach (Parametri parte in elementiParseData)
            {
                // Documents are kept in reply order with duplicates dropped by idCat; replies with
                // idCat 5, 7, 5 give the documents for 5 and 7, and the first one wins.
                InsertIfNotExist(parte as DocumentoPubblicato, DatiTemp);

            }
            return DatiTemp;

        }

        /// <summary>
        /// Linear scan of the list, so building the list with n documents costs about n²/2
        /// comparisons.
        /// </summary>
        private void InsertIfNotExist(DocumentoPubblicato ToAdd, List<DocumentoPubblicato> Lista)
        {
            bool GiaPresente = false;

            foreach (DocumentoPubblicato Documento in Lista)
            {

                if (ToAdd.idCat == Documento.idCat)
                {
                    GiaPresente = true;
                    break;
                }
            }

            if (GiaPresente == false)
            {
                Lista.Add(ToAdd);
            }
        }

        public List<InfoFascicolo> ServArchivioFascicoli(ArchivioFascicoli_params parametri)
        {
            List<Parametri> elementiParseData = ParseServiceData(_swr.GetServiceData(parametri), new InfoFascicolo(), polisquery);

            List<InfoFascicolo> DatiTemp = new List<InfoFascicolo>();
            foreach (Parametri parte in elementiParseData)
            {
                DatiTemp.Add(parte as InfoFascicolo);

            }
            return DatiTemp;
        }


        public void ServTestWs(TestWS_params parametri)
        {

            // The reply is discarded; the call is made only to reach the service with the test
            // parameters.
            _swr.GetServiceData(parametri);

        }


        public List<InfoIncaricoCTU> ServElencoIncarichiFascicolo(ElencoIncarichiFascicolo_params parametri)
        {
            List<Parametri> elementiParseData = ParseServiceData(_swr.GetServiceData(parametri), new InfoIncaricoCTU(), polisquery);

            List<InfoIncaricoCTU> DatiTemp = new List<InfoIncaricoCTU>();
            foreach (Parametri parte in elementiParseData)
            {
                DatiTemp.Add(parte as InfoIncaricoCTU);

            }
            return DatiTemp;

        }

        public List<InfoIncaricoCTU> ServProfiloIncaricoFascicolo(ProfiloIncaricoFascicolo_params parametri)
        {
            // Parsed with the same InfoIncaricoCTU prototype as ServElencoIncarichiFascicolo, so a
            // single profile is still returned inside a list.
            List<Parametri> elementiParseData = ParseServiceData(_swr.GetServiceData(parametri), new InfoIncaricoCTU(), polisquery);

            List<InfoIncaricoCTU> DatiTemp = new List<InfoIncaricoCTU>();
            foreach (Parametri parte in elementiParseData)
            {
                DatiTemp.Add(parte as InfoIncaricoCTU);

            }
            return DatiTemp;
        }


        public List<DocumentoPubblicato> ServElencoDocumentiAG(ElencoDocumentiAG_params parametri)
        {
            List<Parametri> elementiParseData = ParseServiceData(_swr.GetServiceData(parametri), new DocumentoPubblicato(), polisquery);

            List<DocumentoPubblicato> DatiTemp = new List<DocumentoPubblicato>();
            foreach (Parametri parte in elementiParseData)
            {
                // Unlike ServElencoDocumentiPubblicati, no idCat deduplication is applied here.
                DatiTemp.Add(parte as DocumentoPubblicato);
            }

            return DatiTemp;

        }

        private ProfiloParte_params GetParamRequestProfiloParte(string idFascicolo, string idParte)
        {
            ProfiloParte_params parametri = new ProfiloParte_params();
            parametri.idParte = idParte;

            parametri.idFascicolo = idFascicolo;
            return parametri;
        }


        public List<InfoAtto> ServRicercaAtti(RicercaAtti_params parametri)
        {
            List<Parametri> elementiParseData = ParseServiceData(_swr.GetRicercaAtti(parametri), new InfoAtto(), polisquery);

            List<InfoAtto> DatiTemp = new List<InfoAtto>();
            foreach (Parametri parte in elementiParseData)
            {
                DatiTemp.Add(parte as InfoAtto);
            }

            return DatiTemp;
        }


        public String ServDownloadAtto(DownloadAtto_params searchParams, DatiDocumentoDb Documento, String customPath = "")
        {
            // Delegates the whole download to EseguiDownloadDocumento with this instance's request
            // object. An empty customPath is passed through unchanged, and the helper's string
            // result is returned as is.
            return WebServicesUtils.EseguiDownloadDocumento(Documento, _swr, searchParams, customPath);
        }

    }
}
