/*
 * Saves events returned by the agenda and case-history web services into the database. Each save
 * method walks its event list and resolves a practice code for every event with GetCodPratica. It
 * then asks GetStatoRecordEvento for the record state, using that code plus the event's
 * description, document id and registration date. Only when that state is NonPresenteDb does it
 * build an EventoDB row and pass it to InsertEvento. Every row written in one call is stamped with
 * the same MomentoInsertDB value supplied by the caller.
 */
using System;
using System.Collections.Generic;

using static PolisWeb.VarPolisWeb;
using Utilities;
using PolisWeb.Interrogazioni;
using static Utilities.StoricoPw.Commons;

namespace PolisWeb
{
    class SigipDbManager:DBUtils
    {
        /// <summary>
        /// Query context passed to GetCodPratica for every event; set once by the constructor and
        /// never replaced.
        /// </summary>
        readonly Polisquery polisquery;
        public SigipDbManager(Polisquery polisquery) {
            this.polisquery = polisquery;
        }

        /// <summary> Salvo il servizio di agenda
        /// </summary>
        /// <param name="listEventoFascicoloAgenda">lista degli eventiFascicolo ottenuti dal ws</param>
        public void SaveServAgenda(List<SigpTypes.EventoFascicoloAgenda> listEventoFascicoloAgenda,DateTime MomentoInsertDB)
        {            
            var Stato=StatoRecord.NonPresenteDb;             
            
            foreach (SigpTypes.EventoFascicoloAgenda eventoFascicoloAgenda in listEventoFascicoloAgenda)
            {              
                // An empty code skips the event entirely, with no state lookup and no insert.
                string CodPratica = GetCodPratica(eventoFascicoloAgenda, polisquery);

                if(CodPratica!="")
                {
                        // Only NonPresenteDb leads to an insert, so an event reported in any other
                        // state is left unsaved.
                        Stato = GetStatoRecordEvento(CodPratica, eventoFascicoloAgenda.desc, eventoFascicoloAgenda.idDocumento, eventoFascicoloAgenda.dataRegistrazione,MomentoInsertDB);
                        if (Stato == StatoRecord.NonPresenteDb)// se non è presente il record lo inserisco 
                           InsertRecordServAgenda(CodPratica, eventoFascicoloAgenda,MomentoInsertDB);
                }
            }
        }

        /// <summary>
        /// Copies the agenda event's fields, including both principal parties, into a new EventoDB
        /// and returns InsertEvento's result, which SaveServAgenda ignores.
        /// </summary>
        private bool InsertRecordServAgenda(string CodPratica,SigpTypes.EventoFascicoloAgenda eventoFascicoloAgenda, DateTime MomentoInsertDB)
        {
            EventoDB e;
            
                e = new EventoDB();
                e.CodPratica = CodPratica;
                e.SubProcedimento = eventoFascicoloAgenda.subProcedimento;
                e.Tipo = eventoFascicoloAgenda.tipo;
                e.Descrizione = eventoFascicoloAgenda.desc;
                e.Data = eventoFascicoloAgenda.data;
                e.DataRegistrazione = eventoFascicoloAgenda.dataRegistrazione;
                e.IDDocumento = eventoFascicoloAgenda.idDocumento;
                e.AttorePrincipale = eventoFascicoloAgenda.attorePrincipale;
                e.ConvenutoPrincipale = eventoFascicoloAgenda.convenutoPrincipale;
                // All rows saved in one SaveServAgenda call share this single timestamp from the
                // caller.
                e.DataOraInsertDbPW=MomentoInsertDB;
           
            return InsertEvento(e);
        }

        /// <summary>
        /// Salvo il servizio di storico fascicolo
        /// </summary>
        /// <param name="listEvento">lista degli eventi ottenuti coi ws</param>
        public void SaveServStoricoFascicolo(List<SigpTypes.Evento> listEvento, DateTime MomentoInsertDB) {

            var Stato = StatoRecord.NonPresenteDb;
            // Same flow as SaveServAgenda: resolve the code, skip empty codes, check the state,
            // and insert only when the state is NonPresenteDb.
            foreach (SigpTypes.Evento  evento in listEvento) {
                string CodPratica = GetCodPratica(evento,polisquery);

                if (CodPratica != "") {
                    Stato = GetStatoRecordEvento(CodPratica, evento.desc, evento.idDocumento, evento.dataRegistrazione, MomentoInsertDB);                   

                    if (Stato == StatoRecord.NonPresenteDb)// se non è presente il record lo inserisco 
                        InsertRecordServStoricoFascicolo(CodPratica,evento,MomentoInsertDB);
                   
                }
            }
        }

        /// <summary>
        /// Effettua l'inserimento del record in tabella per il servizio di Storico Fascicolo
        /// </summary>
        /// <param name="evento">Tipo sigip</param>
        /// <param name="MomentoInsertDB">Data e ora del momento x solo info</param>
        private bool InsertRecordServStoricoFascicolo(string CodPratica,SigpTypes.Evento evento, DateTime MomentoInsertDB)
        {
            EventoDB e;

            e = new EventoDB();
            e.CodPratica = CodPratica;
            e.SubProcedimento = evento.subProcedimento;
            e.Tipo = evento.tipo;
            e.Descrizione = evento.desc;
            e.Data = evento.data;
            e.DataRegistrazione = evento.dataRegistrazione;
            e.IDDocumento = evento.idDocumento;
            // Case-history rows store both principal-party fields as empty strings, whereas agenda
            // rows copy them from the event.
            e.AttorePrincipale = "";
            e.ConvenutoPrincipale ="";
            e.DataOraInsertDbPW = MomentoInsertDB;

            return InsertEvento(e);
        }
    }

}
