/*
 * Extends Email with the data of a received message: recipients, IMAP UID, Message-ID, receipt and
 * download dates, and a receipt type. A message is built from a database row, from an .eml path,
 * or, through the internal constructor, from an .eml path plus an explicit sender, UID and dates.
 * The .eml constructors derive recipients and type from the message that the base class parsed.
 * GetTipologiaMail sorts messages into acceptance receipts, delivery receipts and normal mail
 * using the X-ricevuta header.
 */
using Limilabs.Client.IMAP;
using Limilabs.Mail;
using Limilabs.Mail.Headers;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.IO;
using Utilities;
using MailManager.Mail;

namespace MailManager.Messages
{
    public class EmailRicevuta : Email
    {
        public readonly string[] Destinatari;
        public readonly long Uid;
        public readonly string MessageId;
        public readonly string EmailUtente;
        public readonly DateTime? DataRicevuto;
        public readonly DateTime? DataScaricato;
        public TipologiaEmail Tipologia;
        public string NomeFile;
        public string FolderName;
        public long? IdEmailInviata;
        public long? IdBozzaEmail;
        public string FlEmailLetta;
        
        public enum TipologiaEmail : byte
        {
            Normale = 0,
            Accettazione = 1,
            Consegna = 2
        }

        /// <summary>
        /// The X-ricevuta header name and the two header values that GetTipologiaMail recognises.
        /// </summary>
        public const string Xricevuta = "X-ricevuta";
        public const string HeaderConsegna = "avvenuta-consegna";
        public const string HeaderAccettazione = "accettazione";

        public const string EmailPecConsegne = "posta-certificata@hpcertpe.it";
        public const string EmailPecConsegne2 = "posta-certificata@gestorepec.giustiziacert.it";
        public const string EmailPecConsegne3 = "posta-certificata@telecompost.it";

        public const string EmailPecAccettazioni = "@civile.ptel.giustiziacert.it";

        public const string OggettoNotificazioni = "Notificazione ai sensi della Legge 53 del 1994";

        public EmailRicevuta(DataRow RigaDb) : base(RigaDb)
        {
            this.Uid = long.Parse(RigaDb["Uid"].ToString());
            this.MessageId = RigaDb["MessageId"].ToString();
            this.EmailUtente = RigaDb["EmailUtente"].ToString();
            this.DataRicevuto = ConvertToDateTimeNullable(RigaDb["DataRicevuto"]);
            // Unlike DataRicevuto, this column goes straight through Convert.ToDateTime, which
            // throws on DBNull, so the column must hold a date.
            this.DataScaricato = Convert.ToDateTime(RigaDb["DataScaricato"]);
            string dest = RigaDb["Destinatari"].ToString();
            // Splits on ';' without trimming. An empty column gives null rather than an empty
            // array.
            this.Destinatari = !string.IsNullOrEmpty(dest) ? dest.Split(';') : null;
            // Unboxing to this byte-based enum succeeds only when the column value is a boxed byte
            // or TipologiaEmail.
            this.Tipologia = (TipologiaEmail)RigaDb["Tipologia"];
            this.NomeFile = RigaDb["FileName"].Equals(DBNull.Value) ? "" : RigaDb["FileName"].ToString();
            this.FolderName = RigaDb["FolderName"].Equals(DBNull.Value) ? "" : RigaDb["FolderName"].ToString();
            this.IdEmailInviata = ConvertToInt32Nullable(RigaDb["IdEmailInviata"]);
            // "SI" only when FlEmailDaLeggere is exactly false. Any other value, including DBNull,
            // gives "NO".
            this.FlEmailLetta = RigaDb["FlEmailDaLeggere"].Equals(false) ? "SI" : "NO";

        }
        public EmailRicevuta(string emlFullPath) : base(emlFullPath)
        {
            // Recipients and type come from the IMail that the base constructor has just parsed.
            this.Destinatari = GetDestinatari(this.iMail);
            this.Tipologia = GetTipologiaMail(this.iMail);
            this.NomeFile = Path.GetFileName(emlFullPath);
            this.FolderName = Path.GetDirectoryName(emlFullPath);
        }
        private EmailRicevuta(string emlFullPath, string mittente) : base(emlFullPath, mittente)
        {
            this.Destinatari = GetDestinatari(this.iMail);
            this.Tipologia = GetTipologiaMail(this.iMail);
            this.NomeFile = Path.GetFileName(emlFullPath);
            this.FolderName = Path.GetDirectoryName(emlFullPath);
        }

        private static string[] GetDestinatari(IMail email)
        {
            if (email.To.Count == 0)
                return null;
            List<string> destinatariMail = new List<string>();
            foreach (var dest in email.To)
            {
                foreach (var d in dest.GetMailboxes())
                {
                    // Group entries are expanded into mailboxes. When the address is blank but the
                    // display name contains '@', the angle brackets are stripped and the result is
                    // kept only if Utilita.VerificaIndirizzoMail accepts it.
                    if (!string.IsNullOrWhiteSpace(d.Address))
                        destinatariMail.Add(d.Address);
                    else if (!string.IsNullOrWhiteSpace(d.Name) && d.Name.Contains("@"))
                    {
                        string mailBox = d.Name.Replace("<", "").Replace(">", "");
                        if (Utilita.VerificaIndirizzoMail(mailBox))
                            destinatariMail.Add(mailBox);
                    }
                }
            }
            // Null when the message has no To entries, but an empty array when entries exist and
            // none qualifies.
            return destinatariMail.ToArray();


        }
        /// <summary>
        /// Chains through the private constructor to the base constructor that takes the sender,
        /// then fills in the IMAP and date fields left at default by the .eml constructors.
        /// </summary>
        internal EmailRicevuta(string emlFullPath, string mittenteVero, Int64 uid, string messageId, DateTime? dataRicevuto,DateTime? dataScaricato)
            : this(emlFullPath, mittenteVero)
        {
            this.Uid = uid;
            this.MessageId = messageId;
            this.DataScaricato = dataScaricato;
            this.DataRicevuto = dataRicevuto;
        }


        public static TipologiaEmail GetTipologiaMail(IMail Mail)
        {
            // Presence is checked with the lowercased header name, while the value is read with
            // the name as declared. A missing or empty header gives Normale.
            if (Mail.Headers.AllKeys.Contains(EmailRicevuta.Xricevuta.ToLower()) && !string.IsNullOrEmpty(Mail.Headers[EmailRicevuta.Xricevuta]))
            {
                // The value must equal "accettazione" or "avvenuta-consegna" exactly, with case
                // mattering. Any other value gives Normale.
                if (Mail.Headers[EmailRicevuta.Xricevuta].Equals(EmailRicevuta.HeaderAccettazione))
                    return EmailRicevuta.TipologiaEmail.Accettazione;
                if (Mail.Headers[EmailRicevuta.Xricevuta].Equals(EmailRicevuta.HeaderConsegna))
                    return EmailRicevuta.TipologiaEmail.Consegna;
            }
            return EmailRicevuta.TipologiaEmail.Normale;
        }
    }
}
