using MailManager.Filtering;
using MailManager.Messages;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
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
        /// Registra in EmailScaricate la mail appena salvata; la cartella è relativa a strBasePath come la legge DbGetters.
        /// Una ricevuta col contrassegno di questa installazione nell'oggetto (ComponiOggettoMail della notificazione e della bozza,
        /// ComponiOggettoPCT del deposito) è smistata: la riga prende pratica e riferimento, le ricevute di una notificazione vanno
        /// nella sua cartella e quelle di un deposito nella cartella mail della pratica, gli stati di invio e consegna si aggiornano
        /// </summary>
        private static void RegistraMail(EmailRicevuta msg, string mittenteVero, string EmailPEC, long CodUtenteEmail, bool IsPecRegInde, bool IsPec)
        {
            string Db = VariabiliGlobali.strPathDatabaseAgenda, Oggetto = msg.Oggetto ?? "", Inst = Regex.Escape(IdInstallazione_MailDownloader.GetIdInstallazione(CodUtenteEmail));
            Match Notifica = Regex.Match(Oggetto, Regex.Escape(NotificazionePEC.OggettoMailNotificazione) + @"(\d+)" + Inst);
            Match Bozza = Regex.Match(Oggetto, Regex.Escape(EmailBozza.StringaRiconoscimentoALE_Inizio) + @"(\d+)" + Inst + @"\]");
            Match Pct = Regex.Match(Oggetto, @"DEPOSITO \[(\d+)_(\d+)" + Inst); // PCTAlbero.InvioEmail.FORMAT_OGGETTO_PCT
            // Una notificazione che non è in questo database (es. ripristino di un backup più vecchio): la ricevuta resta una mail come le altre
            DataTable Notificazione = Notifica.Success ? DbUtils.RiempiDataTable(Db, "SELECT CodPratica FROM NotificazioniPEC WHERE ID = @ID", new List<OleDbParameter>() { new OleDbParameter("ID", (int)long.Parse(Notifica.Groups[1].Value)) }, true) : null;
            if (Notificazione != null && Notificazione.Rows.Count == 0)
                Notifica = Match.Empty;
            bool Accettazione = msg.Tipologia == EmailRicevuta.TipologiaEmail.Accettazione, Consegna = msg.Tipologia == EmailRicevuta.TipologiaEmail.Consegna, Mancata = Oggetto.StartsWith(MailClient.MANCATA_CONSEGNA);
            DateTime Data = msg.DataInviato ?? DateTime.Now;
            // Il destinatario di una consegna o di una mancata consegna è nel daticert.xml del gestore
            Allegato DatiCert = (Consegna || Mancata) && (Notifica.Success || Bozza.Success) ? msg.Allegati.FirstOrDefault(a => a.NomeFile == "daticert.xml") : null;
            string Destinatario = DatiCert == null ? "" : DatiCert.ParseDatiCertXml(DatiCert.SalvaSuDisco());
            if (Notifica.Success)
            {
                long IdNotificazione = long.Parse(Notifica.Groups[1].Value);
                msg.IdNotificazione = IdNotificazione;
                msg.CodPratica = Convert.ToInt64(Notificazione.Rows[0]["CodPratica"]);
                msg.Move(msg.FolderName = NotificazionePEC.GetPathFolderRicevuteNotificazioni(msg.CodPratica.Value));
                if (Accettazione)
                    NotificazionePEC.AggiungiStato(Db, IdNotificazione, NotificazionePEC.StatoNotifica.AccettazioneRicevuta, Data, VariabiliGlobali.CodUtenteLoggato);
                if (Consegna || Mancata)
                    NotificazionePEC.AggiornaStatoConsegna(Db, Data, Consegna ? DestinatarioNotificazione.StatoMailConsegna.ConsegnaAvvenuta : DestinatarioNotificazione.StatoMailConsegna.ConsegnaFallita, IdNotificazione, Destinatario);
                if (Consegna)
                    NotificazionePEC.AggiungiStato(Db, IdNotificazione, NotificazionePEC.StatoNotifica.ConsegnaRicevuta, Data, VariabiliGlobali.CodUtenteLoggato, NotificazionePEC.GetIdDestinatario(Db, IdNotificazione, Destinatario));
            }
            else if (Bozza.Success)
            {
                // La bozza inviata è già eliminata (FormInvioEmailGenerica): pratica e destinatari restano nelle sue EmailInviate
                long IdBozza = long.Parse(Bozza.Groups[1].Value);
                DataTable Inviate = DbUtils.RiempiDataTable(Db, "SELECT ID, CodPratica, Destinatario FROM EmailInviate WHERE IdEmailBozza = @IdEmailBozza", new List<OleDbParameter>() { new OleDbParameter("IdEmailBozza", (int)IdBozza) }, true);
                msg.CodPratica = Inviate.Rows.Count == 0 || Inviate.Rows[0]["CodPratica"] == DBNull.Value ? (long?)null : Convert.ToInt64(Inviate.Rows[0]["CodPratica"]);
                if (Accettazione)
                    EmailBozza.AggiungiStatoAccettazione(IdBozza, Data);
                foreach (DataRow Inviata in Inviate.Rows.Cast<DataRow>().Where(r => Consegna && r["Destinatario"].ToString() == Destinatario))
                    foreach (DestinatarioEmail Dest in DestinatarioEmail.GetDestinatariEmailInviata(Convert.ToInt64(Inviata["ID"])))
                    {
                        DestinatarioEmail.AggiornaStatoConsegna(Data, DestinatarioEmail.StatoMailConsegna.ConsegnaAvvenuta, Dest.ID);
                        EmailBozza.AggiungiStato(Dest.IdEmailInviata.Value, StatoEmailInviata.ConsegnaRicevuta, Data, Dest.ID);
                    }
            }
            else if (Pct.Success)
            {
                msg.CodPratica = long.Parse(Pct.Groups[1].Value);
                msg.IdPct = long.Parse(Pct.Groups[2].Value);
                msg.Move(msg.FolderName = Path.Combine(VariabiliGlobali.strBasePath, "Email/Pratiche", Pct.Groups[1].Value));
            }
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
            par.Add(new OleDbParameter("CodPratica", (object)msg.CodPratica ?? DBNull.Value));
            par.Add(new OleDbParameter("IdNotificazione", (object)msg.IdNotificazione ?? DBNull.Value));
            par.Add(new OleDbParameter("IdPct", (object)msg.IdPct ?? DBNull.Value));
            DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "INSERT INTO EmailScaricate (FolderName, FileName, CodUtente, Uid, MessageId, EmailUtente, DataRicevuto, DataScaricato, Destinatari, Tipologia, FlEmailDaLeggere, Oggetto, DataInviato, Mittente, CodPratica, IdNotificazione, IdPct) "
                + "VALUES (@FolderName, @FileName, @CodUtente, @Uid, @MessageId, @EmailUtente, @DataRicevuto, @DataScaricato, @Destinatari, @Tipologia, @FlEmailDaLeggere, @Oggetto, @DataInviato, @Mittente, @CodPratica, @IdNotificazione, @IdPct)", par, null, true);
        }
    }
}
