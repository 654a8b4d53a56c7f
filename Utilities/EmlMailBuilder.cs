/*
 * Writes a copy of a sent message to disk as an .eml file and returns the name it was given. A
 * Limilabs MailBuilder is saved as it is; anything else is rebuilt into a new MailBuilder from the
 * sender, recipients, subject, body and, for a System.Web.Mail message, its attachments. The file
 * name is either the requested one or one built from the time of sending and the message's
 * references. The name is then passed through three Utilita helpers before saving, and the
 * returned value is the name that was actually used.
 */
using System;
using System.Collections.Generic;
using System.IO;
using Limilabs.Mail;
using Limilabs.Mail.Headers;

namespace Utilities
{
    /// <summary>
    /// Salva come file .eml il messaggio appena spedito (System.Web.Mail o Limilabs).
    /// </summary>
    static public class EmlMailBuilder
    {
        /// <returns>Il nome del file .eml creato in PathAssolutoDirectory</returns>
        static public string CreaEml(object MessaggioSpedito, long? IdNotificazione, long? IdEmailBozza, List<string> EmailDestinatari, string EmailMittente,
            bool IsHtml, string Oggetto, string Testo, string PathAssolutoDirectory, string DestinatariConcatenati,
            string OggettoBozzaInseritoDallUtente, List<DestinatarioEmail> DestinatariMailBozza, string NomeFileEmlDaCreare)
        {
            // If the object is already a MailBuilder, it keeps its own headers, body and
            // attachments, and none of the remaining parameters are used to rebuild it.
            MailBuilder Builder = MessaggioSpedito as MailBuilder;
            if (Builder == null)
            {
                // Messaggio System.Web.Mail: lo ricompongo con gli stessi dati e allegati
                Builder = new MailBuilder();
                Builder.From.Add(new MailBox(EmailMittente));
                // Draft recipients take precedence and are shown with their names; otherwise each
                // plain address in EmailDestinatari is added, so that list must not be null when
                // there is no draft list.
                if (DestinatariMailBozza != null)
                    foreach (DestinatarioEmail Dest in DestinatariMailBozza)
                        Builder.To.Add(new MailBox(Dest.Email, (Dest.Cognome + " " + Dest.Nome).Trim()));
                else
                    foreach (string Email in EmailDestinatari)
                        Builder.To.Add(new MailBox(Email));
                Builder.Subject = Oggetto;
                if (IsHtml) Builder.Html = Testo;
                else Builder.Text = Testo;
                Builder.PriorityHigh();

                // Attachments are copied only from a System.Web.Mail message; any other object
                // produces a copy without attachments.
                System.Web.Mail.MailMessage Mail = MessaggioSpedito as System.Web.Mail.MailMessage;
                if (Mail != null)
                    foreach (System.Web.Mail.MailAttachment Allegato in Mail.Attachments)
                        Builder.AddAttachment(Allegato.Filename).ContentType = InvioMail.GetContentType(new FileInfo(Allegato.Filename));
            }

            // Nome: quello richiesto, altrimenti data e ora di invio, riferimento (notificazione/bozza) e destinatari o oggetto
            string NomeFile = NomeFileEmlDaCreare;
            if (string.IsNullOrWhiteSpace(NomeFile))
            {
                // For example, notification 42 with no draft subject gives the timestamp, then "
                // Notificazione 42 - ", the concatenated recipients and ".eml". A draft id is used
                // only when there is no notification id.
                NomeFile = DateTime.Now.ToString("yyyy.MM.dd HH.mm.ss");
                if (IdNotificazione.HasValue)
                    NomeFile += " Notificazione " + IdNotificazione.Value;
                else if (IdEmailBozza.HasValue)
                    NomeFile += " Email " + IdEmailBozza.Value;
                string Descrizione = !string.IsNullOrWhiteSpace(OggettoBozzaInseritoDallUtente) ? OggettoBozzaInseritoDallUtente : DestinatariConcatenati;
                if (!string.IsNullOrWhiteSpace(Descrizione))
                    NomeFile += " - " + Descrizione;
                NomeFile += ".eml";
            }
            else if (!NomeFile.EndsWith(".eml", StringComparison.OrdinalIgnoreCase))
                NomeFile += ".eml";

            // The folder is created first so that the name helpers and Save work on a folder that
            // exists.
            Directory.CreateDirectory(PathAssolutoDirectory);
            NomeFile = Utilita.GetNomeFileNonEsistente(PathAssolutoDirectory, Utilita.CutFileNameIfTooLong(PathAssolutoDirectory, Utilita.GetValidFileNameWindows(NomeFile)));
            Builder.Create().Save(Path.Combine(PathAssolutoDirectory, NomeFile));
            return NomeFile;
        }
    }
}
