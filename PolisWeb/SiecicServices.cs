using System;
using System.Linq;
using System.Collections.Generic;
using System.Windows.Forms;
using WebServicesTypes;
using SiecicTypes;
using RicercaAgenda_params = SiecicTypes.RicercaAgenda_params;
using DownloadDocumento_params = SiecicTypes.DownloadDocumento_params;
using PolisWeb.Interrogazioni;
using static Utilities.StoricoPw.Commons;
namespace PolisWeb {

    class SiecicServices : WebServices {
        SiecicWebRequest _swr;
        public List<ProfiloParte> ProfiliParti;
        /// <summary>
        /// contruttore
        /// </summary>
        /// <param name="paramSOAP">parametri soap</param>
        /// <param name="polisquery">polisquery</param>
        public SiecicServices(VarPolisWeb.ParametriGeneraliSOAP paramSOAP,Polisquery polisquery):base(polisquery){
            _swr = new SiecicWebRequest(polisquery);
            _swr.SetParametriSoap(paramSOAP);
        }

        public List<EventoFascicoloRicercaAgenda> ServRicercaAgenda(RicercaAgenda_params parametri) {
            List<EventoFascicoloRicercaAgenda> listaFinale = new List<EventoFascicoloRicercaAgenda>();
            // Each element of the parsed list is cast with "as", so an element of another type
            // ends up in the list as null.
            List<Parametri> apo = ParseServiceData(_swr.GetServiceData(parametri), new EventoFascicoloRicercaAgenda(),polisquery);//effettuo la chiamata e la salvo nella prima lista (temporanea)
            foreach (Parametri p in apo) {//per ogni elemento della prima lista (temporanea)
                listaFinale.Add(p as EventoFascicoloRicercaAgenda);//aggiungo alla seconda lista (finale)
            }
            return listaFinale;
        }

        public List<InfoScadenzeEsecuzioniCivili> ServRicercaScadenze(RicercaScadenze_params parametri) {
            List<Parametri> apo = ParseServiceData(_swr.GetServiceData(parametri) ,new InfoScadenzeEsecuzioniCivili(),polisquery);
            List<InfoScadenzeEsecuzioniCivili> parsed = new List<InfoScadenzeEsecuzioniCivili>();
            foreach (Parametri p in apo) {
                parsed.Add(p as InfoScadenzeEsecuzioniCivili);
            }
            return parsed;
        }

        public string RimuoviNonCifre(string dirty) {
            string ris = "";
            // Keeps only the characters that char.IsDigit accepts. For "RG-2023/45" the result is
            // "202345". A null argument throws when the loop starts.
            foreach (Char c in dirty) {
                if (char.IsDigit(c)) {
                    ris = ris + c.ToString();
                }
            }
            return ris;
        }
        public List<InfoFascicoloEsecuzioniCivili> ServRicercaInformazioniFascicoloPerNumero(RicercaInformazioniFascicoloPerNumero_params parametri) {
            List<Parametri> apo = ParseServiceData(_swr.GetServiceData(parametri) ,new InfoFascicoloEsecuzioniCivili(),polisquery);
            List<InfoFascicoloEsecuzioniCivili> ordinata = new List<InfoFascicoloEsecuzioniCivili>();
            
            //poiche IdDfa non è vuoto quando cerco fascicolo per numero
            //     elimino i non numerici dall'IdDfa per ordinare i fascicoli e assegno il subprocedimento incrementale
            int sub = 0;
            Parametri fascicoloTrovato = new Parametri();
            // Repeatedly picks the entry with the smallest numeric idDfa and moves it to the
            // ordered list, so the loop ends only when every entry has been moved. With idDfa
            // values "A30", "B10" and "C20", the order is B10, C20, A30 and they get
            // subProcedimento unset, "1" and "2".
            while (apo.Count > 0) {
                // Only the digits of idDfa are compared. An idDfa with no digits yields an empty
                // string, and Convert.ToInt64 of an empty string throws a FormatException, which
                // aborts the whole search.
                string dfaIteratore = ((InfoFascicoloEsecuzioniCivili)apo[0]).idDfa;//creo una variabile con il contenuto del parametro idDfa
                string daEliminare = RimuoviNonCifre(dfaIteratore);//rimuove i caratteri non cifre
                // Starts from the first remaining entry. Because the comparison below is <=, a tie
                // is won by the entry that comes later in the list.
                long n = Convert.ToInt64(daEliminare);
                foreach (Parametri p in apo) {
                    // Runs the same digit extraction and conversion on every remaining entry in
                    // every pass, so the sort is quadratic in the number of results.
                    string daEliminare2 = RimuoviNonCifre(((InfoFascicoloEsecuzioniCivili)p).idDfa);
                    long nf = (Convert.ToInt64(daEliminare2));
                    if (nf <= n) {//ordino per IDDFA e salvo il parametro che sta trattando
                        n = nf;
                        fascicoloTrovato = p;
                    }
                }
                // The service is expected to leave subProcedimento empty on this search. A value
                // here only shows a message box and processing continues, and from the second
                // entry on the value is overwritten below.
                if(!string.IsNullOrEmpty((fascicoloTrovato as InfoFascicoloEsecuzioniCivili).subProcedimento)) {
                    //Significa che WS mi ha restituito un subprocedimento
                    MessageBox.Show("ERRORE: Ricerca fascicolo per numero: E' stato trovato il subProcedimento - CONTATTARE IL SERVIZIO DI ASSISTENZA!");
                }
                // The first (lowest) entry keeps its own subProcedimento. Every later one gets its
                // position in the sorted order, so the numbers start at 1.
                if (sub != 0) {
                    (fascicoloTrovato as InfoFascicoloEsecuzioniCivili).subProcedimento = sub.ToString();
                }
                ordinata.Add(fascicoloTrovato as InfoFascicoloEsecuzioniCivili);//inserisco l'ultimo parametro che andrò a cercare
                // Remove takes out the reference found in this pass. A duplicate of the same
                // number is picked in a later pass and gets the next sub.
                apo.Remove(fascicoloTrovato);//rimuovo dalla lista il parametro e richiamo il ciclo finchè non ho una lista vuota
                sub++;
            }
            return ordinata;
        }

        public List<EventoEsecuzioniCivili> ServStoricoFascicolo(StoricoFascicolo_params parametri) {
            List<EventoEsecuzioniCivili> listEventi = new List<EventoEsecuzioniCivili>();
            List<Parametri> apo = ParseServiceData(_swr.GetServiceData(parametri), new EventoEsecuzioniCivili(),polisquery);
            foreach (Parametri p in apo) {
                EventoEsecuzioniCivili apoEv = p as EventoEsecuzioniCivili;
                // Each event is followed directly by its complementary events, so the returned
                // list keeps each group together and in the order the service sent it.
                listEventi.Add(p as EventoEsecuzioniCivili);
                //inserisco la lista degli eventi complementari
                listEventi.AddRange(Evento.GeneraEventiComplementari(apoEv, apoEv.SubEventiComplementari).Cast<EventoEsecuzioniCivili>());
            }
            return listEventi;
        }

        public ProfiloFascicoloSiecic ServProfiloFascicolo(ProfiloFascicolo_params parametri) {
            return ParseProfiloFascicoloSiecic(_swr.GetServiceData(parametri));
        }

        public List<Incarico> ServElencoIncarichi(ElencoIncarichi_params parametri) {
            List<Incarico> parsed = new List<Incarico>();
            List<Parametri> apo = ParseServiceData(_swr.GetServiceData(parametri) ,new Incarico(),polisquery);
            foreach (Parametri p in apo) {
                parsed.Add(p as Incarico);
            }
            return parsed;
        }

        public List<ProfiloIncarico> ServProfiloIncarico(ProfiloIncarico_params parametri) {
            List<ProfiloIncarico> parsed = new List<ProfiloIncarico>();
            List<Parametri> apo = ParseServiceData(_swr.GetServiceData(parametri) ,new ProfiloIncarico(),polisquery);
            foreach (Parametri p in apo) {
                (p as ProfiloIncarico).idIncarico = parametri.idIncarico;//Aggiunta per gestire il num incarico
                parsed.Add(p as ProfiloIncarico);
            }
            return parsed;
        }

        public List<BeniImmobili> ServElencoBeniImmobili(ElencoBeniImmobili_params parametri) {
            List<BeniImmobili> parsed = new List<BeniImmobili>();
            List<Parametri> apo = ParseServiceData(_swr.GetServiceData(parametri), new BeniImmobili(), polisquery);
            foreach (Parametri p in apo) {
                parsed.Add(p as BeniImmobili);
            }
            return parsed;
        }

        public List<BeniMobili> ServElencoBeniMobili(ElencoBeniMobili_params parametri) {
            List<BeniMobili> parsed = new List<BeniMobili>();
            List<Parametri> apo = ParseServiceData(_swr.GetServiceData(parametri), new BeniMobili() ,polisquery);
            foreach (Parametri p in apo) {
                parsed.Add(p as BeniMobili);
            }
            return parsed;
        }

        /// <summary>
        /// metodo per richiamare la parsificazione della lista documenti dell'utente dopo aver eseguito la chiamata al web service
        /// </summary>
        /// <param name="parametri">parametri richiesta</param>
        /// <returns>dati della risposta del web service </returns>
        public List<DocumentoUtente> ServDocumentiUtente(DocumentiUtente_params parametri) {
            List<DocumentoUtente> parsed = new List<DocumentoUtente>();
            List<Parametri> apo = ParseServiceData(_swr.GetServiceData(parametri), new DocumentoUtente(), polisquery);
            foreach (Parametri p in apo) {
                // The service can return the same document more than once. Only the first entry
                // for each idAtto is kept, which makes the search linear per insert.
                InsertIfNotExist(p as DocumentoUtente, parsed);
            }
            return parsed;
        }

        private void InsertIfNotExist(DocumentoUtente ToAdd, List<DocumentoUtente> Lista) {
            bool isPresente = false;
            foreach (DocumentoUtente du in Lista) {
                // A null idAtto counts as equal to another null idAtto, so only one document
                // without an id is kept.
                if (ToAdd.idAtto == du.idAtto) {
                    isPresente = true;
                    break;
                }
            }
            if (!isPresente)
                Lista.Add(ToAdd);
        }

        /// <summary>
        /// metodo per eseguire la chiamata al web service
        /// </summary>
        /// <param name="parametri">parametri per eseguire la chiamata al web service</param>
        public void ServElencoDocumenti(ElencoDocumenti_params parametri) {
            _swr.GetServiceData(parametri);
        }

        /// <summary>
        /// metodo per eseguire il download dei documenti
        /// </summary>
        /// <param name="searchParams">parametri della richiesta</param>
        /// <param name="Documento">dati del documento</param>
        /// <param name="customPath">percorso di salvataggio personalizzato</param>
        /// <returns>stringa restituita dal download del documento</returns>
        public string ServDownloadDocumento(DownloadDocumento_params searchParams, VarPolisWeb.DatiDocumentoDb Documento, string customPath = "") {
            return WebServicesUtils.EseguiDownloadDocumento(Documento, _swr, searchParams, customPath);
        }

        public List<ElencoSpese> ServElencoSpese(ElencoSpese_params parametri) {
            List<ElencoSpese> parsed = new List<ElencoSpese>();
            List<Parametri> apo = ParseServiceData(_swr.GetServiceData(parametri), new ElencoSpese(),polisquery);
            foreach (Parametri p in apo) {
                parsed.Add(p as ElencoSpese);
            }
            return parsed;
        }

        /// <summary>
        /// Ho usato questa come getIncarico, perchè ho notato che
        ///  1) Nella risposta erano incluse TUTTE le pendenze (non solo quella richiesta)
        ///  2) Non ha senso avere due diversi oggetti solo per fare il parsing della tag lstPendenze nel service getIncarico, è molto più semplice riusare quello di ricercaPendenze
        /// </summary>
        /// <param name="parametri">parametri di ricerca incarico</param>
        /// <returns>lista delle possibili pendenze che rispecchiano gli attributi inseriti</returns>
        public List<ElencoPendenze> ServElencoPendenze(ElencoPendenze_params parametri) {
            List<ElencoPendenze> parsed = new List<ElencoPendenze>();
            List<Parametri> apo = ParseServiceData(_swr.GetServiceData(parametri), new ElencoPendenze(),polisquery);
            foreach (Parametri p in apo) {
                parsed.Add(p as ElencoPendenze);
            }
            return parsed;
        }

        public List<ProfiloPendenza> ServProfiloPendenza(ProfiloPendenza_params parametri) {
            List<ProfiloPendenza> parsed = new List<ProfiloPendenza>();
            List<Parametri> apo = ParseServiceData(_swr.GetServiceData(parametri), new ProfiloPendenza(),polisquery);
            foreach (Parametri p in apo) {
                (p as ProfiloPendenza).idPendenza = parametri.idDoc;//Aggiunta per gestire il num pendenza
                parsed.Add(p as ProfiloPendenza);
            }
            return parsed;
        }

        public List<ElencoLibretti> ServElencoLibretti(ElencoLibretti_params parametri) {
            List<ElencoLibretti> parsed = new List<ElencoLibretti>();
            List<Parametri> apo = ParseServiceData(_swr.GetServiceData(parametri),new ElencoLibretti(),polisquery);
            foreach (Parametri p in apo) {
                parsed.Add(p as ElencoLibretti);
            }
            return parsed;
        }

        public ProfiloLibretto ServProfiloLibretto(ProfiloLibretto_params parametri) {
            return ParseProfiloLibretto(_swr.GetServiceData(parametri));
        }

        public List<ElencoStatoPassivo> ServElencoStatoPassivo(ElencoStatoPassivo_params parametri) {
            List<ElencoStatoPassivo> parsed = new List<ElencoStatoPassivo>();
            List<Parametri> apo = ParseServiceData(_swr.GetServiceData(parametri), new ElencoStatoPassivo(),polisquery);
            foreach (Parametri p in apo) {
                parsed.Add(p as ElencoStatoPassivo);
            }
            return parsed;
        }

        public List<ElencoInsinuazioni> ServElencoInsinuazioni(ElencoInsinuazioni_params parametri) {
            List<ElencoInsinuazioni> parsed = new List<ElencoInsinuazioni>();
            List<Parametri> apo = ParseServiceData(_swr.GetServiceData(parametri), new ElencoInsinuazioni(),polisquery);
            foreach (Parametri p in apo) {
                parsed.Add(p as ElencoInsinuazioni);
            }
            return parsed;
        }

        public List<ElencoLotti> ServElencoLotti(ElencoLotti_params parametri) {
            List<ElencoLotti> parsed = new List<ElencoLotti>();
            List<Parametri> apo = ParseServiceData(_swr.GetServiceData(parametri), new ElencoLotti(),polisquery);
            foreach (Parametri p in apo) {
                parsed.Add(p as ElencoLotti);
            }
            return parsed;
        }

        public ProfiloLotto ServProfiloLotto(ProfiloLotto_params parametri) {
            return ParseProfiloLotto(_swr.GetServiceData(parametri));
        }

        public List<InfoParte> GetElencoParti(ParametriRichiesta parametri) {
            /**********************     CHIAMATE DI SERVIZIO    *********************/
            formPolisWeb.ErrorManager.SetServizioCorrente(Servizio.ElencoParti); // Quando vado a prendere le parti, manderò ElencoParti se dovesse crashare
            List<InfoParte> lista = new List<InfoParte>();
            List<ElencoParti> elenco = ServElencoParti(parametri);
            // Rebuilt on every call. It holds the profiles of each distinct party only once, as
            // they were gathered during this listing.
            ProfiliParti = new List<ProfiloParte>(elenco.Count);
            Dictionary<string, int> dizionario = new Dictionary<string, int>(elenco.Count);
            formPolisWeb.ErrorManager.SetServizioCorrente(Servizio.ProfiloParte); // Quando vado a prendere il/i profilo/i della parte (quelle che ha già in elenco) manderò ProfiloParte se dovesse crashare
            foreach (ElencoParti r in elenco) {
                WebServicesUtils.eliminaSpaziInutili(r);
                // Repetitions of the same party are counted per lower-cased idParte, so ids that
                // differ only in letter case count as the same party.
                string key = r.idParte.ToLower();
                // incremento il contatore
                if (dizionario.ContainsKey(key)) {
                    dizionario[key] += 1;
                }
                else {
                    dizionario.Add(key, 1);
                }

                // One profile request is made for every row of the list, including repeated
                // parties.
                List<ProfiloParte> temp = ServProfiloParte(parametri, r.idParte);
                ProfiloParte p = null;
                
                if (temp.Count > 0) {
                    // A party with no profile returns an empty list and is left out of the
                    // returned list altogether.
                    if (temp.Count == 1) { // se il profilo è uno solo, prendo quello
                        p = temp.First();
                    }
                    else { // altrimenti seleziono il profilo corretto per la parte in esame (se ha più di 1 profilo, equivale alle parti in elenco ad avere lo stesso nome di quel profilo, soluzione: prendere quel profilo come profilo + generico di quella parte).

                        // controllo overflow della lista profili (se più parti hanno lo stesso nome, prendo il primo profilo finchè i parametri.Parti lo permettono)
                        int num = dizionario[key];
                        if (temp.Count >= num) {
                            p = temp[num - 1];
                        }
                        else {
                            p = temp.First();
                        }
                    }
                    WebServicesUtils.eliminaSpaziInutili(p);

                    // The profile's descrizioneLegale is used as the party's lawyer.
                    lista.Add(CreaInfoParte(p.descrizioneLegale, r));

                    // Adds the profiles only on the first occurrence of a party, so repeated rows
                    // do not add the same profiles again.
                    if (dizionario[key] == 1) { //ParentiInGioco -> Aggiungo la lista ProfiliParti solo quando incremento per la prima volta la parte!
                        foreach (ProfiloParte pro in temp) {
                            WebServicesUtils.eliminaSpaziInutili(pro);
                            ProfiliParti.Add(pro);
                        }
                    }
                }
            }
            return lista;
        }

        //richiama il metodo di parsificazione 
        private List<ElencoParti> ServElencoParti(ParametriRichiesta parametri) {
            List<Parametri> apo = ParseServiceData(_swr.GetServiceData(parametri), new ElencoParti(), polisquery);
            // Cast throws an InvalidCastException if the parser returns an element that is not an
            // ElencoParti.
            return apo.Cast<ElencoParti>().ToList();
        }

        // richiama il metodo di parsificazione della risposta per le parti di esecuzioni collettive e di procedure concorsuali
        private List<ProfiloParte> 
            ServProfiloParte(Parametri parametri, string IdParte) 
        {
            // Only EC and PC request types are mapped. Any other type leaves the request null, and
            // that null is passed to GetServiceData.
            ParametriRichiesta paramProfiloParte = null;
            if (parametri is ElencoPartiEC_params) {
                ElencoPartiEC_params p = parametri as ElencoPartiEC_params;
                paramProfiloParte = GetParamRequestProfiloParteEC(p.idDfa, p.idUfficio, p.registro, IdParte);
            }
            else if (parametri is ElencoPartiPC_params) {
                ElencoPartiPC_params p = parametri as ElencoPartiPC_params;
                paramProfiloParte = GetParamRequestProfiloPartePC(p.idDfa, p.idUfficio, p.registro, IdParte);
            }

            return ParseServiceData(_swr.GetServiceData(paramProfiloParte), new ProfiloParte(),polisquery).Cast<ProfiloParte>().ToList();
        }

        private ProfiloParteEC_params GetParamRequestProfiloParteEC(string idDfa, string idUfficio, string registro, string idParte) {
            ProfiloParteEC_params retObj = new ProfiloParteEC_params();
            retObj.idParte = idParte;
            retObj.idDfa = idDfa;
            retObj.idUfficio = idUfficio;
            retObj.registro = registro;
            return retObj;

        }
        private ProfiloPartePC_params GetParamRequestProfiloPartePC(string idDfa, string idUfficio, string registro, string idParte) {
            ProfiloPartePC_params retObj = new ProfiloPartePC_params();
            retObj.idParte = idParte;
            retObj.idDfa = idDfa;
            retObj.idUfficio = idUfficio;
            retObj.registro = registro;
            return retObj;

        }

        // crea un'interfaccia di parte partendo da ElencoParti ( InfoParte è l'interfaccia che sarà visualizzata)
        /// <summary>
        /// crea una parte da ElencoParti (risultato chiamata al ws)
        /// </summary>
        /// <param name="AvvocatoParte">avvocato della parte definito nel profilo della parte</param>
        /// <param name="elencoParte">parte di tipo ElencoParti </param>
        private InfoParte CreaInfoParte(string AvvocatoParte, ElencoParti elencoParte) {

            InfoParte parte = new InfoParte();
            parte.codice = elencoParte.codice;
            // The tax code is filled from elencoParte.codice, the same source as codice.
            parte.codiceFiscale = elencoParte.codice;
            // The whole description goes into nome and cognome is left empty, because the list
            // gives only a single description field. A null description throws here.
            parte.nome = elencoParte.descrizione.Trim();
            parte.cognome = "";
            parte.descrizione = elencoParte.descrizione.Trim();
            parte.tipo = elencoParte.ruolo;
            parte.idParte = elencoParte.idParte;
            // A blank lawyer value becomes an empty string instead of null.
            parte.avvocato = !string.IsNullOrWhiteSpace(AvvocatoParte) ? AvvocatoParte.Trim() : "";
            return parte;
        }


        public DocumentoPolisweb ServMasterDetailAtto(EstraiMasterDetailAtto_params parametri, Utilities.SettorePolisweb SettoreCorrente)
        {
            return ResponseParser.parseXMLMasterDetailAtto(_swr.GetMasterDetailAtto(parametri), SettoreCorrente);
        }

        public void ServRicercaArchivioEI(RicercaArchivioEI_params parametri) {
            _swr.GetServiceData(parametri);
        }

        public void ServRicercaArchivioPC(RicercaArchivioPC_params parametri) {
            _swr.GetServiceData(parametri);
        }

        public void ServTestWs(TestWS_params parametri) {
            _swr.GetServiceData(parametri);
        }
    }
}
