/*
 * Builds one outgoing email from plain text, a PEC notification or a saved draft, sends it through
 * the sender's account, and can save the sent message as an .eml file and record it in the
 * EmailInviate table. The constructors only fill private fields. InviaEmail_RegistraInvioSulDB
 * then resolves the sender account and asks for a smart-card certificate when an attachment must
 * be signed. It calls InviaEmail_Internal, which routes to the Limilabs helper or to the
 * System.Web.Mail path in Invia. On success it saves the .eml through SalvaEmailInEml and writes
 * one row per recipient through RegistraEmailInviata. Static helpers sign attachment lists,
 * compose PCT subjects and map file extensions to content types.
 */
using System;
using System.Collections.Generic;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Web;
using System.Web.Mail;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using Limilabs.Mail.Headers;

namespace Utilities
{
    /// <summary>
    /// Holds the data for one sending: each instance is filled once by a constructor and then used
    /// through InviaEmail_RegistraInvioSulDB.
    /// </summary>
    public class InvioMail
    {

        #region [Property]

        /// <summary>
        /// Set only by the draft constructor; it stays null for the other constructors and is
        /// passed as is to the .eml builder.
        /// </summary>
        private List<DestinatarioEmail> DestinatariMailBozza;
        private string TestoEmail;
        /// <summary>
        /// Subject exactly as the user typed it in the draft, kept apart from OggettoEmail, which
        /// is the composed subject actually sent.
        /// </summary>
        private string OggettoBozzaInseritoDallUtente;
        private string OggettoEmail;
        private List<AllegatoEmail> ListaAllegati;
        private Avvocato Firmatario;
        /// <summary>
        /// Recipient addresses without exact duplicates; Invia joins them with ";" into a single To
        /// field, and registration writes one row per entry.
        /// </summary>
        private List<string> EmailDestinatari = new List<string>();

        /// <summary>
        /// Recipient surnames joined by "_" in insertion order, e.g. surnames A and B give "A_B";
        /// it is used only by the .eml builder.
        /// </summary>
        private string DestinatariConcatenati = "";
        /// <summary>
        /// Used to load the default PEC account when no account was given, and read with .Value
        /// during registration, so it must be set whenever registration is enabled.
        /// </summary>
        private long? CodUtenteMittente;

        //strutture PEC
        private AccountEmail AccountEmailMittente = null;
        private long? CodPratica = null;
        // Strutture specifiche PCT / Notificazioni
        private long? IdNotificazione = null;
        private long? IdEmailBozza = null;
        private long? IdProcessoTelematico = null;
        private long? IdPCT = null;
        private string NomeFileEmlDaCreare = "";
        private string PathRelativoFolderEmlCreato = "";
        public string PathEmlCreato = "";
        /// <summary>
        /// Html only in the draft constructor; it selects the body format in Invia, the HTML flag
        /// for the Limilabs route and the HTML flag for the .eml builder.
        /// </summary>
        private MailFormat FormatoBody = MailFormat.Text;
        private bool ChiediConfermaLettura = false;
        /// <summary>
        /// Forwarded to the attachment helpers of both sending routes.
        /// </summary>
        private bool AllegaFileInChiaro;

        #endregion

        #region [2] COSTRUTTORI
        
        #region [2.1] Business Logic

        //Il costruttore deve essere privato perchè altrimenti potrebbe essere richiamato con tutti i parametri passati
        //impostati a null, ottenendo risultati inaspettati
        InvioMail(string TestoEmail,
            string OggettoEmail,
            long? CodUtenteMittente,
            string PathRelativoFolderEmlCreato,
            List<AllegatoEmail> ListaAllegati,
            bool AllegaFileInChiaro,
            bool AggiungiHash,
            long? CodPratica,
            long? IdNotificazione,
            long? IdEmailBozza,
            long? IdProcessoTelematico,
            long? IdPCT,
            Avvocato Firmatario,
            MailFormat FormatoBody,
            bool ChiediConfermaLettura)
        {
            // The public constructors chain here first and then overwrite recipients, account or
            // .eml name, so values set here can be replaced afterwards.
            this.CodUtenteMittente = CodUtenteMittente;
            // Starts every instance with an empty recipient list, which the chaining constructors
            // then fill or replace.
            this.EmailDestinatari = new List<string>();
            this.DestinatariConcatenati = "";
            this.PathRelativoFolderEmlCreato = PathRelativoFolderEmlCreato;
            this.ListaAllegati = ListaAllegati;
            this.TestoEmail = TestoEmail;
            this.OggettoEmail = OggettoEmail;
            this.AllegaFileInChiaro = AllegaFileInChiaro;
            this.CodPratica = CodPratica;
            this.IdNotificazione = IdNotificazione;
            this.IdEmailBozza = IdEmailBozza;
            this.IdProcessoTelematico = IdProcessoTelematico;
            this.IdPCT = IdPCT;
            this.Firmatario = Firmatario;
            this.FormatoBody = FormatoBody;
            this.ChiediConfermaLettura = ChiediConfermaLettura;
            this.PathEmlCreato = "";
            this.NomeFileEmlDaCreare = "";
        }

        /// <summary>
        /// Chiamato quando devo inviare le Mail atto
        /// </summary>
        public InvioMail(string TestoEmail,
            string OggettoEmail,
            string EmailDestinatario,
            AccountEmail DatiPecDiTest)
            : this(TestoEmail, OggettoEmail, null, "", new List<AllegatoEmail>(), false, false, null, null,null, null, null, null, MailFormat.Text, false)
        {
            // CodUtenteMittente stays null here, so this account is the only way the send can find
            // its SMTP data, and registration (which reads CodUtenteMittente.Value) must be
            // disabled when sending.
            this.AccountEmailMittente = DatiPecDiTest;
            this.EmailDestinatari = new List<string>() { EmailDestinatario };
        }

        /// <summary>
        /// Chiamato quando devo inviare le Mail atto
        /// </summary>
        public InvioMail(string TestoEmail,
            string OggettoEmail,
            string EmailDestinatario,
            AccountEmail DatiPec,
            List<AllegatoEmail> Allegati,
            string PathRelativoFolderEmlCreato,
            string NomeFileEmlDaCreare)
            : this(TestoEmail, OggettoEmail, DatiPec.CodUtente, PathRelativoFolderEmlCreato, Allegati, false, false, null, null, null, null, null, null, MailFormat.Text, false)
        {
            // DatiPec must not be null, since its CodUtente is already read in the constructor
            // chain above.
            this.AccountEmailMittente = DatiPec;
            this.EmailDestinatari = new List<string>() { EmailDestinatario };
            // File name handed to the .eml builder when the sent message is saved.
            this.NomeFileEmlDaCreare = NomeFileEmlDaCreare;
        }

        /// <summary>
        /// Requires Notificazione.CodUtenteMittente to have a value, because .Value is read for
        /// both the subject and the sender code; the notification's attachments are cast to
        /// AllegatoEmail.
        /// </summary>
        public InvioMail(NotificazionePEC Notificazione, string Testo, Avvocato Firmatario)
            : this(Testo, Notificazione.ComponiOggettoMail(Notificazione.CodUtenteMittente.Value), Notificazione.CodUtenteMittente.Value, Notificazione.GetFolderEmlDaCreare(), Notificazione.Allegati.Cast<AllegatoEmail>().ToList(), Notificazione.AllegaFileInChiaro, Notificazione.AggiungiHash, Notificazione.CodPratica, Notificazione.ID,
              null, null, null, Firmatario, MailFormat.Text, false)
        {
            // Deduplicates by exact string match, so two recipients sharing an address are added
            // once and only the first one's surname is kept.
            foreach (DestinatarioNotificazione D in Notificazione.Destinatari)
            {
                if (!this.EmailDestinatari.Contains(D.Email))
                {
                    this.EmailDestinatari.Add(D.Email);
                    // Recipients with a blank surname still receive the mail but add nothing to
                    // DestinatariConcatenati.
                    if (!string.IsNullOrWhiteSpace(D.Cognome))
                        this.DestinatariConcatenati += (this.DestinatariConcatenati.Length > 0 ? "_" : "") + D.Cognome;
                }
            }

            //mettiamo in lista i principali allegati
            this.ListaAllegati.Insert(0, Notificazione.Relazione);
            // Insert at index 1 is always valid because Relazione was just inserted at index 0, so
            // the power of attorney ends up second; its signing flag comes from the static
            // NotificazionePEC.bProcuraDaFirmare.
            if (Notificazione.Procura != null) {
                Notificazione.Procura.DaFirmare = NotificazionePEC.bProcuraDaFirmare;
                this.ListaAllegati.Insert(1, Notificazione.Procura);
            }
        }

        /// <summary>
        /// Uses the draft's HTML body and read-receipt choice, and composes the subject with a flag
        /// that is true only for PEC accounts; AccountMittente and BozzaEmail.CodUtenteMittente
        /// must both be non-null.
        /// </summary>
        public InvioMail(EmailBozza BozzaEmail, Avvocato Firmatario, AccountEmail AccountMittente)
            : this(BozzaEmail.TestoHtml, BozzaEmail.ComponiOggettoMail(BozzaEmail.CodUtenteMittente.Value, AccountMittente.Tipologia == TipologiaAccount.Pec), BozzaEmail.CodUtenteMittente.Value, BozzaEmail.GetPathRelativoFolderEmlDaCreare(), BozzaEmail.Allegati.Cast<AllegatoEmail>().ToList(), BozzaEmail.AllegaFileInChiaro, false, BozzaEmail.CodPratica, null, BozzaEmail.ID,
              BozzaEmail.IdProcessoTelematico, null, Firmatario, MailFormat.Html, BozzaEmail.ChiediConfermaLettura)
        {
            //Problema: singolarmente le mail contengono ognuna di esse tutti i destinatari. Io in NotificazionePEC cambiavo il "TO" della classe MailMessage.
            //Qui invece uso e non cambio EmailDestinatario
            this.DestinatariMailBozza = BozzaEmail.Destinatari;
            // Kept separately so the .eml builder gets both the user's subject and the composed
            // one.
            this.OggettoBozzaInseritoDallUtente = BozzaEmail.OggettoMail;
            // Set after the chain, so this explicit account takes priority over the user's default
            // PEC when sending.
            this.AccountEmailMittente = AccountMittente;

            // Same deduplication as for notifications; DestinatariMailBozza must not be null or
            // the loop throws.
            foreach (DestinatarioEmail D in DestinatariMailBozza)
                if (!this.EmailDestinatari.Contains(D.Email))
                {
                    this.EmailDestinatari.Add(D.Email);
                    if (!string.IsNullOrWhiteSpace(D.Cognome))
                        this.DestinatariConcatenati += (this.DestinatariConcatenati.Length > 0 ? "_" : "") + D.Cognome;
                }
        }

        #endregion
        #endregion

        #region [3] METODI

        #region [3.1] Gestione form (misc)

        /// <summary>
        /// Attiva / disattiva l'attesa di un form
        /// </summary>
        /// <param name="FormWait">L'oggetto Wait</param>
        /// <param name="FormParentDaDisabilitare">Il form da bloccare durante l'attesa, null per disattivare il blocco</param>
        internal static void SetFormWait(bool Active, FormProgressBar FormWait, Form FormParentDaDisabilitare)
        {
            // On activation FormWait must not be null, since Show is called without a check; on
            // deactivation a null FormWait is tolerated.
            if (Active)
            {
                if (FormParentDaDisabilitare != null)
                    FormParentDaDisabilitare.Enabled = false;
                FormWait.Show();
            }
            else
            {
                if (FormParentDaDisabilitare != null)
                    FormParentDaDisabilitare.Enabled = true;
                if (FormWait != null)
                    FormWait.Close();
            }
        }

        /// <summary>
        /// Firma le varie liste se richiesto
        /// </summary>
        /// <param name="list"></param>
        /// <param name="Avvocato"></param>
        /// <returns></returns>
        public static RisultatoFirmaAllegati firmaAllegati(List<AllegatoNotificazione> list, Avvocato Avvocato)
        {
            // Asks for the certificate once for the whole list, before any signing; with an empty
            // list or no DaFirmare item the result is TuttoOk after that prompt.
            bool AnnullatoDaUtente;
            X509Certificate2 _certificato = ChiediCertificato(Avvocato, out AnnullatoDaUtente);
            if (_certificato == null)
            {
                if (AnnullatoDaUtente)
                    return RisultatoFirmaAllegati.AnnullatoDaUtente;
                else
                    return RisultatoFirmaAllegati.Errore;
            }

            //scorro gli allegati da firmare
            foreach (AllegatoNotificazione curr in list)
            {
                // Items not marked for signing keep fileFirmato untouched.
                if (curr.DaFirmare == false)
                    continue;

                // Stops at the first error or cancellation, so items already processed keep their
                // fileFirmato while later ones are left unsigned.
                FirmaDigitale.RisultatoProceduraFirma risultato =
                    FirmaDigitale.firmaFile(curr.file, _certificato, FirmaDigitale.SezioneAgenda.Altro, FirmaDigitale.TipoFirma.Nessuna);
                if (risultato.FirmaApposta == FirmaDigitale.TipoFirmaEffettuata.Nessuna_PerErrori)
                    return RisultatoFirmaAllegati.Errore;

                if (risultato.FirmaApposta == FirmaDigitale.TipoFirmaEffettuata.Nessuna_AnnullataDaUtente)
                    return RisultatoFirmaAllegati.AnnullatoDaUtente;

                // A file that is already signed is reused as its own signed copy; otherwise the
                // new signed file is written next to the original.
                if (risultato.FirmaApposta == FirmaDigitale.TipoFirmaEffettuata.Nessuna_GiàFirmato)
                    curr.fileFirmato = curr.file;
                else
                    curr.fileFirmato = risultato.ScriviSuDisco(curr.file.DirectoryName);
            }
            // Reached only when every item marked DaFirmare has a fileFirmato.
            return RisultatoFirmaAllegati.TuttoOk;
        }

        /// <summary>
        /// Chiede il certificato presente nella smart card dell'utente
        /// </summary>
        /// <returns>il certificato, null se non trovato o se l'operazione è annullata dall'utente</returns>
        private static X509Certificate2 ChiediCertificato(Avvocato Firmatario, out bool AnnullatoDaUtente)
        {
            // Starts at OkContinuaPure so that the loop runs only once unless verification asks
            // for another smart card.
            FirmaDigitale.RisultatoVerificaCertificato verific = FirmaDigitale.RisultatoVerificaCertificato.OkContinuaPure;
            bool AnnullatoDaUtentePerUscire;
            X509Certificate2 Certificato = null;
            // Repeats the card prompt while verification returns NoRichiediNuovamenteSmartCard,
            // e.g. after the wrong card was inserted.
            do
            {
                FirmaDigitale.ChiediSmartCardUtente(Firmatario.Nominativo);
                Certificato = FirmaDigitale.GetCertificatoFirma(out AnnullatoDaUtentePerUscire);

                // A cancel in the certificate picker shows a message and reports cancellation
                // instead of an error.
                if (AnnullatoDaUtentePerUscire)
                {
                    MessageBox.Show("Procedura di creazione della mail annullata dall'utente.", "PROCEDURA ANNULLATA", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    AnnullatoDaUtente = true;
                    return null;
                }

                if (Certificato != null)
                {
                    // Checks the certificate against the signer's tax code; AnnullaOperazione
                    // counts as a user cancel, and any result other than
                    // NoRichiediNuovamenteSmartCard ends the loop and returns the certificate.
                    verific = FirmaDigitale.VerificaCertificato(Certificato, Firmatario.CodiceFiscale, null);
                    if (verific == FirmaDigitale.RisultatoVerificaCertificato.AnnullaOperazione)
                    {
                        AnnullatoDaUtente = true;
                        return null;
                    }
                }
                else
                {
                    // Reached only when AnnullatoDaUtentePerUscire is false (true already returned
                    // above), so the error box is shown and the caller gets AnnullatoDaUtente =
                    // false, meaning an error.
                    if (!AnnullatoDaUtentePerUscire)
                        MessageBox.Show("ERRORE durante le operazioni preliminari all'imbustamento: Impossibile trovare il certificato",
                            "PROCEDURA INTERROTTA", MessageBoxButtons.OK, MessageBoxIcon.Error);

                    AnnullatoDaUtente = AnnullatoDaUtentePerUscire;
                    return null;
                }

            } while (verific == FirmaDigitale.RisultatoVerificaCertificato.NoRichiediNuovamenteSmartCard);

            // Reached only with a non-null certificate whose verification allowed continuing.
            AnnullatoDaUtente = false;
            return Certificato;
        }

        #endregion


        #region [4] INVIO EMAIL
        /// <summary>
        /// Invio a vari client di posta a seconda dell'account passato nei parametri
        /// </summary>
        /// <returns></returns>
        private RisultatoInvio InviaEmail_Internal(AccountEmail AccountMittente, X509Certificate2 CertificatoFirma, bool MostraPopupSeInvioFallisce, ref object MessaggioEmail)
        {
            // One specific SMTP host goes through the Limilabs helper, while every other host uses
            // Invia; either route places the message object it built in MessaggioEmail for the
            // later .eml save and cleanup.
            if (AccountMittente.SmtpServer.EqualsIgnoreCase("smtp.libero.it"))
                return InvioMail_Limilabs.Invia_MailNonPec(AccountMittente, ListaAllegati, AllegaFileInChiaro, (FormatoBody == MailFormat.Html),
                     OggettoEmail, TestoEmail, EmailDestinatari, CertificatoFirma, MostraPopupSeInvioFallisce, ChiediConfermaLettura, ref MessaggioEmail);
            else
                return Invia(AccountMittente, CertificatoFirma, MostraPopupSeInvioFallisce, ref MessaggioEmail);
        }

        /// <summary>
        /// Salva le varie email in .EML
        /// IMPORTANTE!!!!! --> Se da HOME ci passo sia MessaggioSpedito che IdProcessoTelematico --> salverà il file e inserirà i privilegi SOLO per la cartella finale e non per quella del processo. BIsogna facilitare il tutto
        /// </summary>
        /// <param name="EmailMittente"></param>
        /// <param name="PathAssolutoDirectory"></param>
        /// <param name="MessaggioSpedito"></param>
        /// <returns></returns>
        public string SalvaEmailInEml(string EmailMittente, string PathAssolutoDirectory, ref object MessaggioSpedito)
        {
            // MessaggioSpedito is the object the sending route left behind; the returned file name
            // is what RegistraEmailInviata stores in FileName.
            return EmlMailBuilder.CreaEml(MessaggioSpedito,
                                                this.IdNotificazione,
                                                this.IdEmailBozza,
                                                this.EmailDestinatari,
                                                EmailMittente,
                                                (this.FormatoBody == MailFormat.Html),
                                                this.OggettoEmail,
                                                this.TestoEmail,
                                                PathAssolutoDirectory,
                                                this.DestinatariConcatenati,
                                                this.OggettoBozzaInseritoDallUtente,
                                                this.DestinatariMailBozza,
                                                this.NomeFileEmlDaCreare);
        }

        /// <summary>
        /// Adds attachments first, which may sign them with CertificatoFirma, so a signing failure
        /// or cancel returns before any SMTP setting is applied or any connection is made.
        /// </summary>
        private RisultatoInvio Invia(AccountEmail AccountMittente, X509Certificate2 CertificatoFirma, bool MostraPopupSeInvioFallisce, ref object MessaggioEmail)
        {
            //classe di libreria
            MailMessage mail = new MailMessage();

            // Maps attachment results to send results: ErroreFirma becomes Errore and
            // FirmaAnnullataDaUtente becomes AnnullatoDaUtente; TuttoOk continues.
            RisultatoInserimentoAllegati resSignAttach = InvioMail_Net.AggiungiAllegati(ListaAllegati, AllegaFileInChiaro, CertificatoFirma, mail);
            if (resSignAttach == RisultatoInserimentoAllegati.ErroreFirma)
                return RisultatoInvio.Errore;
            if (resSignAttach == RisultatoInserimentoAllegati.FirmaAnnullataDaUtente)
                return RisultatoInvio.AnnullatoDaUtente;

            // These CDO configuration fields pass server, port, authentication with the account's
            // username and password, and SSL to System.Web.Mail for this message.
            mail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserver", AccountMittente.SmtpServer);
            mail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserverport", AccountMittente.SmtpPort.ToString());
            mail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusing", "2");
            mail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpauthenticate", "1");
            mail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusername", AccountMittente.Username);
            mail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendpassword", AccountMittente.Password);
            mail.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpusessl", "true");

            //conferma di lettura
            if (ChiediConfermaLettura)
                mail.Headers.Add("return-receipt-to", "<" + AccountMittente.Email + ">");

            mail.BodyFormat = this.FormatoBody;
            // Every message sent through this route is marked high priority.
            mail.Priority = MailPriority.High;
            mail.From = AccountMittente.Email;

            // Every public constructor shown passes null for IdPCT, so UTF-8 body encoding is set
            // on all these paths.
            if (IdPCT == null)
                mail.BodyEncoding = System.Text.Encoding.UTF8;

            mail.Subject = this.OggettoEmail;
            mail.Body = TestoEmail;
            // All recipients share one To field, so each of them sees the others' addresses.
            mail.To = string.Join(";", EmailDestinatari);
            // SmtpMail.SmtpServer is a static property, so this value is shared by every send in
            // the process. It is the bare host: Mono connects to it as written, on the port field.
            SmtpMail.SmtpServer = AccountMittente.SmtpServer;

            try
            {
                // Success returns right away; the finally block below still hands the message to
                // the caller.
                SmtpMail.Send(mail);
                return RisultatoInvio.Successo;
            }
            catch (Exception ex)
            {
                // A hint is prepended to the exception text: the error code text leads to the
                // username/password hint, while "trasporto" or "transport" leads to the general
                // account-settings hint.
                string DettaglioErrore = "Dettaglio errore: " + ex.Message;
                if (ex.Message.ContainsIgnoreCase("0x80040217"))
                    DettaglioErrore = "Si consiglia di ricontrollare Username/Password dell'account email inseriti Rubrica -> Tab Email/Pec" + Environment.NewLine + Environment.NewLine + DettaglioErrore;
                else if (ex.Message.ContainsIgnoreCase("trasporto") || ex.Message.ContainsIgnoreCase("transport"))
                    DettaglioErrore = "Si consiglia di ricontrollare i parametri dell'account email inseriti Rubrica -> Tab Email/Pec" + Environment.NewLine + Environment.NewLine + DettaglioErrore;

                // With the popup disabled the failure is only reported through the return value.
                if (MostraPopupSeInvioFallisce)
                    MessageBox.Show("Impossibile inviare l'e-mail." + Environment.NewLine + Environment.NewLine + DettaglioErrore,
                        "ERRORE DURANTE L'INVIO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return RisultatoInvio.Errore;
            }
            finally {
                // Runs on success and on failure, so the caller always gets the message and can
                // clear its attachments.
                MessaggioEmail = mail;
            }
        }

        /// <summary>
        /// Main entry point: sends, then optionally saves and registers. It returns Successo only
        /// when sending and, if enabled, registration both succeed.
        /// </summary>
        public RisultatoInvio InviaEmail_RegistraInvioSulDB(Form FormParentDaDisabilitare = null, bool RegistrazioneInvioAbilitata = true, bool MostraPopupSeInvioFallisce = true)
        {
            X509Certificate2 Certificato = null;

            // Barra di caricamento
            FormProgressBar FormWait = new FormProgressBar("Attendere prego...", "Invio mail in corso");

            //account
            AccountEmail AccountSenderEmail = null;
            // An explicit account wins over the user's default PEC; if both are missing,
            // AccountSenderEmail stays null and the send will throw.
            if (this.AccountEmailMittente != null)
                AccountSenderEmail = this.AccountEmailMittente;
            else if (this.CodUtenteMittente != null)
            {
                AccountSenderEmail = DbUtils.GetDatiPECpredefinita(this.CodUtenteMittente.Value);
                // CodUtente 0 marks a missing PEC configuration; the exception is thrown before
                // the wait form is shown.
                if (AccountSenderEmail.CodUtente == 0)
                    throw new Exception("InvioEmail.Invia: Errore - Dati PEC dell'utente non trovati.");
            }

            // The wait form is shown only when there is a parent form to disable, and the finally
            // block mirrors this check.
            if (FormParentDaDisabilitare != null)
                SetFormWait(true, FormWait, FormParentDaDisabilitare);

            // Filled by the sending route through ref so the finally block can release its
            // attachments.
            object MessaggioEmail = null;

            try
            {

                // The certificate is requested only when at least one attachment has DaFirmare;
                // otherwise a null certificate is passed down.
                if (ListaAllegati != null)
                {
                    // Verifico se deve essere firmato almeno un allegato
                    if (ListaAllegati.Any(x => x.DaFirmare == true))
                    {
                        //Certificato della firma digitale
                        bool AnnullatoDaUtente;
                        // Uses the Firmatario given to the constructor, which must be set whenever
                        // some attachment needs signing.
                        Certificato = ChiediCertificato(Firmatario, out AnnullatoDaUtente);
                        if (Certificato == null)
                            return AnnullatoDaUtente ? RisultatoInvio.AnnullatoDaUtente : RisultatoInvio.Errore;
                    }
                }

                // The return statements inside this try still run the finally block, so cleanup
                // happens on every exit path.
                RisultatoInvio risultatoInvio = InviaEmail_Internal(AccountSenderEmail, Certificato, MostraPopupSeInvioFallisce, ref MessaggioEmail);

                // Errors and cancellations skip saving and registration.
                if (risultatoInvio != RisultatoInvio.Successo)
                    return risultatoInvio;

                // The .eml is saved under the global base path plus the relative folder, and its
                // file name is then registered; CodUtenteMittente.Value is read here and must have
                // a value.
                if (RegistrazioneInvioAbilitata)
                {
                    try
                    {
                        // Salva nella cartella in cache
                        string nomeFileEml = SalvaEmailInEml(AccountSenderEmail.Email, Path.Combine(VariabiliGlobali.strBasePath, PathRelativoFolderEmlCreato), ref MessaggioEmail);
                        //l'invio normale lo registro, in quello in secondo piano no
                        RegistraEmailInviata(this.CodUtenteMittente.Value, this.CodPratica, IdPCT, this.IdNotificazione, this.IdEmailBozza, IdProcessoTelematico, this.OggettoEmail, AccountSenderEmail.Email, EmailDestinatari, DateTime.Now, PathRelativoFolderEmlCreato, nomeFileEml);
                    }
                    catch (Exception exc)
                    {
                        // The mail has already gone out at this point, yet the result is Errore
                        // because it could not be recorded.
                        MessageBox.Show("Impossibile registrare l'invio della mail. Dettaglio errore:\n" + exc.Message, "ERRORE DURANTE L'INVIO", MessageBoxButtons.OK, MessageBoxIcon.Error);
                        GestioneErrori.WriteLogError(VarUtilities.LogType.Database_Generico, exc, false);
                        return RisultatoInvio.Errore;
                    }
                }

                // Returned both after registration and when registration is disabled.
                return RisultatoInvio.Successo;
            }
            finally
            {
                //per evitare probl. di sicurezza svuoto gli allegati
                if (MessaggioEmail != null) {
                    // Handles both System.Web.Mail and System.Net.Mail message objects, since the
                    // two sending routes can leave either type in MessaggioEmail.
                    if(MessaggioEmail is MailMessage)
                        ((MailMessage)MessaggioEmail).Attachments.Clear();
                    else if(MessaggioEmail is System.Net.Mail.MailMessage)
                        ((System.Net.Mail.MailMessage)MessaggioEmail).Attachments.Clear();

                    MessaggioEmail = null;
                }
                // Forces a garbage collection after the message reference is dropped.
                GC.Collect();

                //toglie la barra di attesa e riabilita il form
                if (FormParentDaDisabilitare != null)
                    SetFormWait(false, FormWait, FormParentDaDisabilitare);
            }
        }
        #endregion




        #endregion

        //------------------------------------------------------------------
        //                      METODI STATICI
        //------------------------------------------------------------------

        #region [7] METODI STATICI: Inserimento su DB
        public static bool RegistraEmailInviata(long CodUtenteMittente, long? codPratica, long? idPCT, long? idNotificazione, long? idEmailBozza, long? idProcessoTelematico,
            string Oggetto, string Mittente,
            string Destinatario,
            DateTime DataDiInvio,
            string PathRelativo, string nomeFileEml)
        {
            //override
            List<string> ListaDestinatari = new List<string>() { Destinatario };
            // Single-recipient form: wraps the address in a one-item list and delegates to the
            // list overload.
            return RegistraEmailInviata(CodUtenteMittente, codPratica, idPCT, idNotificazione, idEmailBozza, idProcessoTelematico, Oggetto, Mittente,
                ListaDestinatari, DataDiInvio,
                PathRelativo, nomeFileEml);
        }

        /// <summary>
        /// Inserisce la mail Inviata in Tabella EmailInviate
        /// </summary>
        /// <param name="codPratica"></param>
        /// <param name="oggetto"></param>
        /// <param name="mittente"></param>
        /// <param name="Destinatario"></param>
        /// <param name="dataInvio"></param>
        /// <param name="idEml"></param>
        /// <param name="NotificatoIn"></param>
        /// <returns></returns>
        public static bool RegistraEmailInviata(long CodUtenteMittente, long? codPratica, long? idPCT, long? idNotificazione, long? idEmailBozza, long? idProcessoTelematico, string Oggetto, string Mittente, List<string> Destinatari,
            DateTime DataDiInvio,
            string PathRelativo, string nomeFileEml)
        {
            // Builds one INSERT and one parameter list per recipient, then runs them all in a
            // single EseguiQueryMultiple call; with an empty recipient list no query is queued.
            List<string> queries = new List<string>(Destinatari.Count);
            List<List<OleDbParameter>> queriesParameters = new List<List<OleDbParameter>>(Destinatari.Count);
            List<int> elementiInseritiSuDB = new List<int>(Destinatari.Count);

            foreach (string currDestinatario in Destinatari)
            {
                //campi base
                string sSql = "INSERT INTO EmailInviate (" +
                   "CodUtente, " +
                   "CodPratica, " +
                   "IDPCT, " +
                   "IDNotificazione, " +
                   "IdEmailBozza, " +
                   "DataInviato, " +
                   "Oggetto, " +
                   "Mittente, " +
                   "Destinatario, " +
                   "FolderName, " +
                   "FileName, " +
                   "IdProcessoTelematico" +
               ") VALUES (" +
                   "@CodUtente, " +
                   "@CodPratica, " +
                   "@IDPCT, " +
                   "@IDNotificazione, " +
                   "IdEmailBozza, " +
                   "@DataInviato, " +
                   "@Oggetto, " +
                   "@Mittente, " +
                   "@Destinatario, " +
                   "@FolderName, " +
                   "@FileName, " +
                   "@IdProcessoTelematico" +
               ")";

                //parametri
                List<OleDbParameter> OleDbParameterList = new List<OleDbParameter>();

                // Parameters are added in column order for each recipient.
                OleDbParameterList.Add(new OleDbParameter("@Codutente", CodUtenteMittente));
                // Null ids are stored as DBNull rather than being left out.
                OleDbParameterList.Add(new OleDbParameter("@CodPratica", codPratica.HasValue ? (object)codPratica.Value : (object)DBNull.Value));
                OleDbParameterList.Add(new OleDbParameter("@IDPCT", idPCT.HasValue ? (object)idPCT.Value : (object)DBNull.Value));
                OleDbParameterList.Add(new OleDbParameter("@IDNotificazione", idNotificazione.HasValue ? (object)idNotificazione.Value : (object)DBNull.Value));
                OleDbParameterList.Add(new OleDbParameter("@IdEmailBozza", idEmailBozza.HasValue ? (object)idEmailBozza.Value : (object)DBNull.Value));
                // The send time is stored without milliseconds.
                OleDbParameterList.Add(new OleDbParameter("@DataInviato", DbUtils.GetDateWithoutMilliseconds(DataDiInvio)));
                OleDbParameterList.Add(new OleDbParameter("@Oggetto", Oggetto));
                OleDbParameterList.Add(new OleDbParameter("@Mittente", Mittente));
                OleDbParameterList.Add(new OleDbParameter("@Destinatario", currDestinatario));

                // A blank relative path stores empty strings for both folder and file name,
                // whatever nomeFileEml holds.
                if (string.IsNullOrWhiteSpace(PathRelativo))
                {
                    OleDbParameterList.Add(new OleDbParameter("@PathRelativoEml", ""));
                    OleDbParameterList.Add(new OleDbParameter("@NomeFile", ""));
                }
                else
                {
                    OleDbParameterList.Add(new OleDbParameter("@FolderName", PathRelativo));
                    OleDbParameterList.Add(new OleDbParameter("@FileName", nomeFileEml));
                }

                // Last parameter, matching the last column of the INSERT.
                OleDbParameterList.Add(new OleDbParameter("@IdProcessoTelematico", idProcessoTelematico.HasValue ? (object)idProcessoTelematico.Value : (object)DBNull.Value));

                //accodo la query e i parametri
                queries.Add(sSql);
                // Queries and parameter lists are kept at the same index so each INSERT is paired
                // with its own values.
                queriesParameters.Add(OleDbParameterList);
            }


            //eseguo sul DB
            bool result = DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, queries, queriesParameters, false, elementiInseritiSuDB, false, false);

            // se ho settato che l'email si tratta di una bozza devo segnarla con l'esito come "INVIATA"
            if (result && idEmailBozza != null)
            {
                // A draft is marked as sent only when the insert succeeded; it receives the
                // recipient list and the elementiInseritiSuDB list that was passed to the query
                // call.
                EmailBozza.SegnaBozzaComeInviata(idEmailBozza.Value, DataDiInvio, Destinatari, elementiInseritiSuDB);
            }

            // Returns the database result; the draft update above does not change it.
            return result;
        }

        #endregion

        #region [15] METODI STATICI: METODI PER PCT
        /// <summary>
        /// Composizione oggetto è tutto in questa sede
        /// </summary>
        /// <param name="procTelem"></param>
        /// <returns></returns>
        public static string ComponiOggettoPCT(string FormatOggettoPCt, long CodPratica, long IdPct, string OggettoCustom, long CodUtenteMittente)
        {
            // Fills placeholder {0} with CodPratica, {1} with IdPct and {2} with the installation
            // id, then appends the custom text; e.g. format "P{0}-{1}-{2} " with 5, 7 and id X
            // gives "P5-7-X " + OggettoCustom.
            return string.Format(FormatOggettoPCt, CodPratica, IdPct, IdInstallazione_MailDownloader.GetIdInstallazione(CodUtenteMittente, true)) + OggettoCustom;
        }

        /// <summary>
        /// Questo metodo restituisce il ContentType in base all'estensione del file.
        /// Se la ricerca non da risultato, di default restituisce sempre 'application/octet-stream'
        /// </summary>
        /// <param name="fileInfo"></param>
        /// <returns></returns>
        public static ContentType GetContentType(FileInfo fileInfo)
        {
            // Extension includes the dot and is lowercased, so ".PDF" matches ".pdf"; a file
            // without an extension yields "" and falls to the default.
            switch (fileInfo.Extension.ToLowerInvariant())
            {
                case ".xml":
                    return ContentType.TextXml;
                case ".rtf":
                    return ContentType.ApplicationRtf;
                case ".pdf":
                    return ContentType.ApplicationPdf;
                case ".eml":
                    return ContentType.MessageRfc822;
                case ".doc":
                case ".docx":
                    return ContentType.ApplicationMsWord;
                case ".xls":
                case ".xlsx":
                    return ContentType.ApplicationVndMsExcel;
                case ".htm":
                case ".html":
                    return ContentType.TextHtml;
                case ".jpg":
                case ".jpeg":
                    return ContentType.ImageJpeg;
                case ".bmp":
                    return ContentType.ImageBmp;
                case ".gif":
                    return ContentType.ImageGif;
                case ".tif":
                case ".tiff":
                    return ContentType.ImageTiff;
                case ".zip":
                    return ContentType.ApplicationZip;
                case ".rar":
                    // RAR and 7z types are built from MIME strings instead of predefined
                    // ContentType members.
                    return ContentType.Parse("application/x-rar-compressed");
                case ".7z":
                    return ContentType.Parse("application/x-7z-compressed");
                case ".txt":
                    return ContentType.TextPlain;
                default:
                    return ContentType.ApplicationOctetStream;
            }
        }

        /// <summary>
        /// Result of adding attachments; Invia translates it into RisultatoInvio.
        /// </summary>
        public enum RisultatoInserimentoAllegati
        {
            TuttoOk, FirmaAnnullataDaUtente, ErroreFirma,
        }

        /// <summary>
        /// Outcome of a send, returned by every sending method in this class.
        /// </summary>
        public enum RisultatoInvio
        {
            Successo, Errore, AnnullatoDaUtente
        }

        /// <summary>
        /// Outcome of firmaAllegati; it stops at the first Errore or AnnullatoDaUtente.
        /// </summary>
        public enum RisultatoFirmaAllegati
        {
            TuttoOk, Errore, AnnullatoDaUtente
        }
    }

    #endregion
}
