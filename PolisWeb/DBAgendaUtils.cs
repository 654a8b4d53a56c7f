using System;
using PolisWeb.Interrogazioni;
using WebServicesTypes;
using static PolisWeb.VarPolisWeb;

namespace PolisWeb
{
    /// <summary>
    /// Registra nella tabella Eventi gli eventi di agenda e di storico di SICID e SIECIC
    /// (per il SIGP lo fa SigipDbManager) e ne dice lo stato rispetto al database.
    /// </summary>
    class DBAgendaUtils : DBUtils
    {
        /// <summary>
        /// Stato di un evento di agenda o di storico: la pratica si cerca per numero di ruolo
        /// (o per idDfa nel SIECIC); senza pratica l'evento non è nel database.
        /// </summary>
        public StatoRecord GetStatoRecord(Parametri evento, DateTime Adesso, Polisquery polisquery)
        {
            return GetStatoRecord(evento, Adesso, GetCodPratica(evento, polisquery));
        }

        /// <summary>
        /// Stato di un evento dello storico SIECIC, la cui pratica è quella dell'idDfa consultato.
        /// </summary>
        public StatoRecord GetStatoRecord(EventoEsecuzioniCivili evento, DateTime Adesso, string idDfa)
        {
            return GetStatoRecord((Parametri)evento, Adesso, WebServicesUtils.GetCodPraticaDaIdDFA(idDfa));
        }

        /// <summary>
        /// Inserisce l'evento se non è già nel database; restituisce lo stato dopo l'operazione.
        /// </summary>
        public StatoRecord RegistraEventoSulDB(Parametri evento, DateTime Adesso, Polisquery polisquery)
        {
            string CodPratica = GetCodPratica(evento, polisquery);
            StatoRecord Stato = GetStatoRecord(evento, Adesso, CodPratica);
            if (Stato == StatoRecord.NonPresenteDb && !string.IsNullOrEmpty(CodPratica) && InsertEvento(CreaEventoDB(CodPratica, evento, Adesso)))
                Stato = StatoRecord.AppenaCopiato;
            return Stato;
        }

        private StatoRecord GetStatoRecord(Parametri evento, DateTime Adesso, string CodPratica)
        {
            if (string.IsNullOrEmpty(CodPratica))
                return StatoRecord.NonPresenteDb;
            EventoDB e = CreaEventoDB(CodPratica, evento, Adesso);
            return GetStatoRecordEvento(CodPratica, e.Descrizione, e.IDDocumento, e.DataRegistrazione, Adesso);
        }

        private static EventoDB CreaEventoDB(string CodPratica, Parametri evento, DateTime Adesso)
        {
            EventoDB e = new EventoDB { CodPratica = CodPratica, DataOraInsertDbPW = Adesso, AttorePrincipale = "", ConvenutoPrincipale = "" };
            if (evento is EventoFascicoloAgenda)
            {
                EventoFascicoloAgenda ev = (EventoFascicoloAgenda)evento;
                e.SubProcedimento = ev.subProcedimento; e.Tipo = ev.tipo; e.Descrizione = ev.desc; e.Data = ev.data;
                e.DataRegistrazione = ev.dataRegistrazione; e.IDDocumento = ev.idDocumento;
                e.AttorePrincipale = ev.attorePrincipale; e.ConvenutoPrincipale = ev.convenutoPrincipale;
            }
            else if (evento is EventoFascicoloRicercaAgenda)
            {
                EventoFascicoloRicercaAgenda ev = (EventoFascicoloRicercaAgenda)evento;
                e.Descrizione = ev.desc; e.Data = ev.data;
                e.DataRegistrazione = ev.dataRegistrazione; e.IDDocumento = ev.idDocumento;
                e.AttorePrincipale = ev.creditori; e.ConvenutoPrincipale = ev.debitori;
            }
            else if (evento is Evento)
            {
                Evento ev = (Evento)evento;
                e.SubProcedimento = ev.subProcedimento; e.Tipo = ev.tipo; e.Descrizione = ev.desc; e.Data = ev.data;
                e.DataRegistrazione = ev.dataRegistrazione; e.IDDocumento = ev.idDocumento;
            }
            else if (evento is EventoEsecuzioniCivili)
            {
                EventoEsecuzioniCivili ev = (EventoEsecuzioniCivili)evento;
                e.Descrizione = ev.desc; e.Data = ev.data; e.DataRegistrazione = ev.dataReg; e.IDDocumento = ev.idDocumento;
                e.AttorePrincipale = ev.creditori; e.ConvenutoPrincipale = ev.debitori;
            }
            return e;
        }
    }
}
