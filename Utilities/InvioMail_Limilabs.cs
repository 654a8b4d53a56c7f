using System;
using System.Collections.Generic;
using Microsoft.VisualBasic;
using System.Security.Cryptography.X509Certificates;
using Limilabs.Mail;
using Limilabs.Mail.Headers;
using Limilabs.Client.SMTP;

using Utilities;

namespace Utilities
{
    /// <summary>
    /// Sends ordinary, non-certified email over SMTP.
    /// </summary>
    static public class InvioMail_Limilabs
    {
        /// <summary>
        /// Questo metodo invia una mail NON attraverso Pec
        /// </summary>
        /// <param name="ListaAllegati">Se siamo in pct inserire qui gli allegati</param>
        /// <param name="AllegaFileInChiaro">Se siamo in pct o processo telematico, per ovviare ad eventuale incremento dimensioni allegati dovuta alla firma, alleghiamo i file anche in chiaro</param>
        /// <param name="MessaggioEmail">Variabile di ritorno con il messaggio inviato, utilizzata per exportare la mail come file eml</param>
        static public InvioMail.RisultatoInvio Invia_MailNonPec(AccountEmail AccountMittente, List<AllegatoEmail> ListaAllegati, bool AllegaFileInChiaro, bool IsBodyHtml, string OggettoMail, string TestoMail, List<string> EmailDestinatari, X509Certificate2 CertificatoFirma, bool MostraPopupSeInvioFallisce, bool RichiediConfermaLettura, ref object MessaggioEmail)
        {
            //Creo l'oggetto di invio messaggio Limilabs
            MailBuilder mbuilder = new MailBuilder();

            //Setto mittente
            mbuilder.From.Add(new MailBox(AccountMittente.Email));

            //Setto destinatari
            foreach (string Email in EmailDestinatari)
            {
                mbuilder.To.Add(new MailBox(Email));
            }

            //Setto oggetto/testo
            mbuilder.Subject = OggettoMail;
            // The body is set as HTML or as plain text, never both.
            if (IsBodyHtml) mbuilder.Html = TestoMail;
            else mbuilder.Text = TestoMail;

            //Lo marco come prioritario
            mbuilder.PriorityHigh();

            InvioMail.RisultatoInserimentoAllegati Risultato;
            // Attachments, with signing when a certificate is given, are added before Create. A
            // signing error or cancellation returns before any connection is opened.
            Risultato = InvioMail_Net.AggiungiAllegati(ListaAllegati, AllegaFileInChiaro, CertificatoFirma, mbuilder);

            //Se ci sono stati errori ci fermiamo prima di effettuare l'invio
            if (Risultato == InvioMail.RisultatoInserimentoAllegati.ErroreFirma)
            {
                // These early returns happen before the try, so MessaggioEmail is left as the
                // caller passed it.
                return InvioMail.RisultatoInvio.Errore;
            }
            else if (Risultato == InvioMail.RisultatoInserimentoAllegati.FirmaAnnullataDaUtente)
            {
                return InvioMail.RisultatoInvio.AnnullatoDaUtente;
            }

            //Creo la mail
            IMail EmailDaInviare = mbuilder.Create();

            //Invio la mail
            try
            {
                // Accounts whose address contains "@gmail.com" connect with SSL from the start.
                // All others use a plain connection on the configured port.
                using (Smtp client = new Smtp())
                {
                    //Inizializzo sessione SMTP
                    if (AccountMittente.Email.ContainsIgnoreCase("@gmail.com"))
                        client.ConnectSSL(AccountMittente.SmtpServer, AccountMittente.SmtpPort);
                    else
                        client.Connect(AccountMittente.SmtpServer, AccountMittente.SmtpPort);

                    //Dò indicazione di effettuare la miglior verifica SMTP supportata dal server
                    client.UseBestLogin(AccountMittente.Username, AccountMittente.Password);


                    //Invio
                    ISendMessageResult SendResult = client.SendMessage(EmailDaInviare);
                    client.Close();

                    // Any status other than Success falls through to the final Errore, with no
                    // popup.
                    if (SendResult.Status == SendMessageStatus.Success)
                    {
                        //Tutto OK!
                        return InvioMail.RisultatoInvio.Successo;
                    }
                }
            }
            catch (Exception Ex)
            {
                string StrMsg = "Dettaglio errore: " + Ex.Message;
                //0x80040217

                //Possibile sia Username/Password errato
                if (Ex.Message.ContainsIgnoreCase("0x80040217"))
                    StrMsg = "Si consiglia di ricontrollare Username/Password dell'account email inseriti Rubrica -> Tab Email/Pec" + Environment.NewLine + Environment.NewLine + StrMsg;

                else if (Ex.Message.ContainsIgnoreCase("trasporto")
                    || Ex.Message.ContainsIgnoreCase("transport"))
                    StrMsg = "Si consiglia di ricontrollare i parametri dell'account email inseriti Rubrica -> Tab Email/Pec" + Environment.NewLine + Environment.NewLine + StrMsg;

                // The popup is optional. The result is Errore either way.
                if (MostraPopupSeInvioFallisce)
                    System.Windows.Forms.MessageBox.Show("Impossibile inviare l'e-mail. Dettaglio errore:\n" + Ex.Message, "ERRORE DURANTE L'INVIO", System.Windows.Forms.MessageBoxButtons.OK, System.Windows.Forms.MessageBoxIcon.Error);

                //Operazione non andata a buon fine
                return InvioMail.RisultatoInvio.Errore;
            }
            finally
            {
                // Runs on every path through the try, including failure. The caller receives the
                // builder, not the created IMail.
                MessaggioEmail = mbuilder;
            }

            return InvioMail.RisultatoInvio.Errore;
        }
    }
}
