/*
 * Reads sent and received email records from the agenda database and turns each result row into an
 * EmailInviata or EmailRicevuta object. The query methods build an Access SQL string by
 * concatenation, limit rows to the users whose mail the logged-in user may see unless a user code
 * is given, and add practice or id filters. They then fill a DataTable through
 * DbUtils.RiempiDataTable and hand it to the matching Parse method. GetEmailInviata is a
 * single-row shortcut over GetEmailInviate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using System.Data.OleDb;

using Utilities;

namespace MailManager
{
    public static class DbGetters
    {
        /// <summary>
        /// Effettua il parsing di oggetti datarow contenute in un datatable contenenti email inviate in liste di EmailInviata
        /// </summary>
        /// <param name="Tabella"></param>
        /// <returns></returns>
        public static List<Messages.EmailInviata> ParseEmailInviate(DataTable Tabella)
        {
            // The capacity is set to the row count, and one object is built per row in table
            // order, so an empty table gives an empty list.
            List<Messages.EmailInviata> Ret = new List<Messages.EmailInviata>(Tabella.Rows.Count);
            foreach (DataRow Riga in Tabella.Rows)
            {
                Ret.Add(new Messages.EmailInviata(Riga));
            }
            return Ret;
        }

        /// <summary>
        /// Effettua il parsing di oggetti datarow contenute in un datatable contenenti email ricevute in liste di EmailRicevuta
        /// </summary>
        /// <param name="Tabella"></param>
        /// <returns></returns>
        public static List<Messages.EmailRicevuta> ParseEmailRicevute(DataTable Tabella)
        {
            // Same row-by-row conversion as ParseEmailInviate, but each row builds an
            // EmailRicevuta.
            List<Messages.EmailRicevuta> Ret = new List<Messages.EmailRicevuta>(Tabella.Rows.Count);
            foreach (DataRow Riga in Tabella.Rows)
            {
                Ret.Add(new Messages.EmailRicevuta(Riga));
            }
            return Ret;
        }

        public static Messages.EmailInviata GetEmailInviata(long IdEmailInviata)
        {
            // The empty user code keeps the visibility filter, so an id the current user may not
            // see gives null. An id of 0 skips the id filter and returns the first visible row.
            return GetEmailInviate("", 0, IdEmailInviata).FirstOrDefault<Messages.EmailInviata>();
        }

        public static List<MailManager.Messages.EmailInviata> GetEmailInviate(string FiltroCodUtente = "", long FiltroPratica = 0, long IdEmailInviata = 0)
        {
            // Each state subquery sorts by Stato descending and then by DataStato and Id, so it
            // returns the highest state, not just the newest one. NumConsegneNotif counts
            // recipients whose StatoMailConsegna equals the numeric value of ConsegnaAvvenuta. The
            // nested parentheses around the LEFT JOINs follow the Access/Jet syntax for chaining
            // several joins.
            string SelectString = "SELECT EmailInviate.*, (AnagraficaUtente.Cognome + ' ' + AnagraficaUtente.Nome) As Proprietario, Pct.Descrizione as DescrizionePCT, NotificazioniPEC.Descrizione as DescrizioneNotificazione, Pratica.RifInterno as RifInternoPratica, @BasePath + EmailInviate.FolderName AS FullFolderName, " +
            "IIF(NOT ISNull(EmailInviate.IdEmailBozza), (SELECT TOP 1 Stato FROM EmailInviateStati WHERE IdEmailInviata = EmailInviate.ID ORDER BY Stato DESC, DataStato DESC, Id DESC), null) As StatoBozza, " +
            "IIF(NOT ISNull(EmailInviate.IdPct),(SELECT PCT.Stato FROM PCT WHERE PCT.IdPCT = EmailInviate.IdPct),null) As StatoPCT, " +
            "IIF(NOT ISNull(EmailInviate.IdNotificazione),(SELECT TOP 1 Stato FROM NotificazioniStati WHERE NotificazioniStati.IdNotificazione = EmailInviate.IdNotificazione ORDER BY Stato DESC, DataStato DESC, Id DESC),null) As StatoNotificazione, " +
            "IIF(NOT ISNull(EmailInviate.IdNotificazione),(SELECT COUNT(NotificazioniDestinatari.ID)  FROM  NotificazioniDestinatari WHERE IdNotificazione = NotificazioniPEC.ID),0) as NumDestinatariNotif, " +
            "IIF(NOT ISNull(EmailInviate.IdNotificazione), (SELECT COUNT(NotificazioniDestinatari.ID)  FROM  NotificazioniDestinatari " +
            "WHERE IdNotificazione = NotificazioniPEC.ID AND StatoMailConsegna = " + Convert.ToInt16(DestinatarioNotificazione.StatoMailConsegna.ConsegnaAvvenuta).ToString() + " ), 0 ) as NumConsegneNotif " +
            "FROM (((EmailInviate LEFT JOIN Pratica On (EmailInviate.CodPratica = Pratica.CodPratica)) " +
                                        "LEFT JOIN PCT ON (EmailInviate.IdPct = Pct.IdPCT))  " +
                                        "LEFT JOIN AnagraficaUtente ON (EmailInviate.CodUtente = AnagraficaUtente.CodUtente)) " +
                                        "LEFT JOIN NotificazioniPEC ON (EmailInviate.IdNotificazione = NotificazioniPEC.ID) ";

            // Both branches add a WHERE clause, and the filters below start with AND because they
            // depend on it.
            if (String.IsNullOrWhiteSpace(FiltroCodUtente))
            {
                string IDEmailsVisibili = String.Join(",", DbUtils.GetCodUtentiEmailVisibiliDa(VariabiliGlobali.CodUtenteLoggato));
                SelectString += " WHERE EmailInviate.CodUtente IN (" + IDEmailsVisibili + ")";
            }
            else
            {
                int CodUtenteFiltro;
                // If FiltroCodUtente is not a number, TryParse leaves 0, so the query filters on
                // CodUtente = 0 rather than using the visibility list.
                int.TryParse(FiltroCodUtente, out CodUtenteFiltro);
                SelectString += " WHERE EmailInviate.CodUtente = " + CodUtenteFiltro.ToString();
            }

            // Zero or negative values add no practice filter. For example, FiltroPratica = 12
            // appends "AND EmailInviate.CodPratica = 12".
            if (FiltroPratica > 0)
            {
                SelectString += " AND EmailInviate.CodPratica = " + FiltroPratica.ToString();
            }

            if (IdEmailInviata > 0)
            {
                SelectString += " AND EmailInviate.ID = " + IdEmailInviata.ToString();
            }

            // OleDb binds parameters by position, and @BasePath is the only placeholder, so this
            // single parameter fills it and prefixes each FolderName to give FullFolderName.
            List<OleDbParameter> ListaParam = new List<OleDbParameter>();
            ListaParam.Add(new OleDbParameter("@BasePath", VariabiliGlobali.strBasePath));

            return ParseEmailInviate(DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, SelectString, ListaParam, false));
        }



        public static List<MailManager.Messages.EmailRicevuta> GetEmailRicevute(long? CodPratica = null)
        {
            // Received mail is always limited to the users visible to the logged-in user, and this
            // method has no separate user filter.
            string IDEmailsVisibili = String.Join(",", DbUtils.GetCodUtentiEmailVisibiliDa(VariabiliGlobali.CodUtenteLoggato));

            string SelectString = "SELECT EmailScaricate.*, Pct.Descrizione as DescrizionePCT, NotificazioniPEC.Descrizione as DescrizioneNotificazione, Pratica.RifInterno as RifInternoPratica, @BasePath + EmailScaricate.FolderName AS FullFolderName, (AnagraficaUtente.Cognome + ' ' + AnagraficaUtente.Nome) As Proprietario " +
            "FROM (((EmailScaricate LEFT JOIN Pratica On (EmailScaricate.CodPratica = Pratica.CodPratica)) " +
                                        "LEFT JOIN PCT ON (EmailScaricate.IdPct = Pct.IdPCT))  " +
                                        "LEFT JOIN NotificazioniPEC ON (EmailScaricate.IdNotificazione = NotificazioniPEC.ID)) " +
                                        "LEFT JOIN AnagraficaUtente ON (EmailScaricate.CodUtente = AnagraficaUtente.CodUtente) " +
                                        "WHERE EmailScaricate.CodUtente IN (" + IDEmailsVisibili + ")";

            // A null CodPratica returns every visible received email. Any value, even 0, adds an
            // equality filter on the practice.
            if (CodPratica.HasValue)
            {
                SelectString += " AND EmailScaricate.CodPratica = " + CodPratica.Value.ToString();
            }
 
            List<OleDbParameter> ListaParam = new List<OleDbParameter>();
            ListaParam.Add(new OleDbParameter("@BasePath", VariabiliGlobali.strBasePath));

            // The same base path parameter fills the @BasePath placeholder, and each row becomes
            // an EmailRicevuta.
            return ParseEmailRicevute(DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, SelectString, ListaParam, false));
        }

    }
}
