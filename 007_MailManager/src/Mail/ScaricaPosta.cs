using MailManager.Filtering;
using MailManager.Messages;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.IO;
using Utilities;

namespace MailManager.Mail
{
    /// <summary>
    /// Scarico della posta degli account dell'utente collegato: esegue MailClient.saveMessages in un
    /// BackgroundWorker e registra le mail scaricate nella tabella EmailScaricate
    /// </summary>
    public static class ScaricaPosta
    {
        /// <summary>
        /// Filtri della PEC predefinita: le ricevute di accettazione, consegna e mancata consegna
        /// </summary>
        public static List<Filter> FiltriPec()
        {
            return new List<Filter>() { new FilterSubject(MailClient.ACCETTAZIONE), new FilterSubject(MailClient.CONSEGNA), new FilterSubject(MailClient.MANCATA_CONSEGNA) };
        }

        /// <summary>
        /// Avvia lo scarico degli account per la ricezione dell'utente in strBasePath\Email\Generiche
        /// </summary>
        public static BackgroundWorker Avvia(long CodUtente, RunWorkerCompletedEventHandler Completato)
        {
            return Avvia(EmailAccount.ParseListaAccount(DbUtils.GetAccountsEmail_PerRicezione(CodUtente)), CodUtente,
                Path.Combine(VariabiliGlobali.strBasePath, VariabiliGlobali.SubFolderEmail, "Generiche"), FiltriPec(), Completato);
        }

        /// <summary>
        /// Avvia lo scarico in Cartella; Completato riceve in e.Result le EmailRicevuta nuove, o in e.Error
        /// lo scarico non riuscito. Restituisce null se non ci sono account.
        /// </summary>
        public static BackgroundWorker Avvia(List<EmailAccount> Account, long CodUtente, string Cartella, ICollection<Filter> Filtri, RunWorkerCompletedEventHandler Completato)
        {
            if (Account.Count == 0)
                return null;
            Directory.CreateDirectory(Cartella);
            MailClient client = new MailClient(VariabiliGlobali.strPathDatabaseMail, "", RegistraMail, EsisteGià, AggiornaMail, CodUtente, Account, Filtri, 30);
            BackgroundWorker worker = new BackgroundWorker() { WorkerSupportsCancellation = true };
            worker.DoWork += client.saveMessages;
            worker.RunWorkerCompleted += (s, e) => Completato(s, e.Error != null || client.RisultatoDownload == MailClient.RisultatoDownloadEmail.Successo ? e
                : new RunWorkerCompletedEventArgs(null, new Exception("Scarico della posta non riuscito: il dettaglio è nel log degli errori."), e.Cancelled));
            worker.RunWorkerAsync(Cartella);
            return worker;
        }

        /// <summary>
        /// ID della mail già registrata per la casella (per Message-ID, o per UID se manca), 0 se non c'è
        /// </summary>
        private static long EsisteGià(string MailBox, long Uid, string MessageId, string Oggetto, DateTime? DataInvio, DateTime? DataRicezione)
        {
            List<OleDbParameter> par = new List<OleDbParameter>();
            par.Add(new OleDbParameter("EmailUtente", MailBox));
            par.Add(string.IsNullOrEmpty(MessageId) ? new OleDbParameter("Uid", (int)Uid) : new OleDbParameter("MessageId", MessageId));
            DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, "SELECT ID FROM EmailScaricate WHERE EmailUtente = @EmailUtente AND "
                + (string.IsNullOrEmpty(MessageId) ? "Uid = @Uid" : "MessageId = @MessageId"), par, true);
            return dt.Rows.Count > 0 ? Convert.ToInt64(dt.Rows[0]["ID"]) : 0;
        }

        private static void AggiornaMail(long Id, long Uid, string MessageId)
        {
            List<OleDbParameter> par = new List<OleDbParameter>();
            par.Add(new OleDbParameter("Uid", (int)Uid));
            par.Add(new OleDbParameter("MessageId", MessageId));
            par.Add(new OleDbParameter("ID", (int)Id));
            DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "UPDATE EmailScaricate SET Uid = @Uid, MessageId = @MessageId WHERE ID = @ID", par, null, true);
        }

        /// <summary>
        /// Registra in EmailScaricate la mail appena salvata; la cartella è relativa a strBasePath come la legge DbGetters
        /// </summary>
        private static void RegistraMail(EmailRicevuta msg, string mittenteVero, string EmailPEC, long CodUtenteEmail, bool IsPecRegInde, bool IsPec)
        {
            string Cartella = msg.FolderName;
            if (!string.IsNullOrEmpty(VariabiliGlobali.strBasePath) && Cartella.StartsWith(VariabiliGlobali.strBasePath))
                Cartella = Cartella.Substring(VariabiliGlobali.strBasePath.Length);
            List<OleDbParameter> par = new List<OleDbParameter>();
            par.Add(new OleDbParameter("FolderName", Cartella));
            par.Add(new OleDbParameter("FileName", msg.NomeFile));
            par.Add(new OleDbParameter("CodUtente", (int)CodUtenteEmail));
            par.Add(new OleDbParameter("Uid", (int)msg.Uid));
            par.Add(new OleDbParameter("MessageId", msg.MessageId));
            par.Add(new OleDbParameter("EmailUtente", EmailPEC));
            par.Add(new OleDbParameter("DataRicevuto", (object)msg.DataRicevuto ?? DBNull.Value));
            par.Add(new OleDbParameter("DataScaricato", (object)msg.DataScaricato ?? DBNull.Value));
            par.Add(new OleDbParameter("Destinatari", msg.Destinatari == null ? "" : string.Join(";", msg.Destinatari)));
            par.Add(new OleDbParameter("Tipologia", (byte)msg.Tipologia));
            par.Add(new OleDbParameter("FlEmailDaLeggere", true));
            par.Add(new OleDbParameter("Oggetto", msg.Oggetto ?? ""));
            par.Add(new OleDbParameter("DataInviato", (object)msg.DataInviato ?? DBNull.Value));
            par.Add(new OleDbParameter("Mittente", mittenteVero));
            DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "INSERT INTO EmailScaricate (FolderName, FileName, CodUtente, Uid, MessageId, EmailUtente, DataRicevuto, DataScaricato, Destinatari, Tipologia, FlEmailDaLeggere, Oggetto, DataInviato, Mittente) "
                + "VALUES (@FolderName, @FileName, @CodUtente, @Uid, @MessageId, @EmailUtente, @DataRicevuto, @DataScaricato, @Destinatari, @Tipologia, @FlEmailDaLeggere, @Oggetto, @DataInviato, @Mittente)", par, null, true);
        }
    }
}
