using System;
using System.Collections.Generic;
using Utilities;

namespace MailManager
{
    /// <summary>
    /// Contiene i dati necessar ad accedere ad un account email o PEC: server imap, username e password, casella e flag pec
    /// </summary>
    public class EmailAccount
    {
        public readonly string MailBoxAddress;
        public readonly string Username;
        public readonly string Password;
        public readonly string ImapServer;
        public readonly short ImapPort;
        public readonly bool IsPec;
        public readonly bool IsPecPredefinita;
        public readonly DateTime? ScaricaMailDal;

        /// <summary>
        /// The port defaults to 993; IsPec and IsPecPredefinita are stored as given, with no check
        /// that a default PEC account is a PEC account.
        /// </summary>
        public EmailAccount(string MailBoxAddress, string Username, string Password, bool IsPec, bool IsPecPredefinita, DateTime? ScaricaMailDal, string ImapServer, short ImapPort = 993)
        {
            this.MailBoxAddress = MailBoxAddress;
            this.Username = Username;
            this.Password = Password;
            this.IsPec = IsPec;
            this.ImapServer = ImapServer;
            this.ImapPort = ImapPort;
            this.IsPecPredefinita = IsPecPredefinita;
            this.ScaricaMailDal = ScaricaMailDal;
        }

        /// <summary>
        /// An account counts as PEC only when its type is TipologiaAccount.Pec. Convert.ToInt16
        /// throws OverflowException when the port is outside the short range, for example 70000.
        /// </summary>
        public EmailAccount(AccountEmail Account)
            : this(Account.Email, Account.Username, Account.Password, Account.Tipologia == TipologiaAccount.Pec, Account.IsPecPredefinita, Account.ScaricaMailDal, Account.ImapServer, Convert.ToInt16(Account.ImapPort)) { }

        /// <summary>
        /// The result keeps the input order, one account per entry; an empty input gives an empty
        /// list.
        /// </summary>
        public static List<EmailAccount> ParseListaAccount(List<AccountEmail> AccountsDaConvertire)
        {
            List<EmailAccount> EmailAccount = new List<EmailAccount>(AccountsDaConvertire.Count);
            foreach (AccountEmail Account in AccountsDaConvertire) EmailAccount.Add(new EmailAccount(Account));
            return EmailAccount;
        }
    }
}
