/*
 * Attaches a list of files to either kind of mail object through one shared loop that receives an
 * "attach this file" callback. Files marked for signing are signed on demand through
 * FirmaDigitale, and the resulting file is stored back in the AllegatoEmail. This means a later
 * call reuses that file instead of signing again. The loop stops at the first cancelled or failed
 * signature, and attachments already added stay on the message.
 */
using System.Collections.Generic;
using System.IO;
using System.Security.Cryptography.X509Certificates;
using System.Web.Mail;
using System.Windows.Forms;
using Limilabs.Mail;

namespace Utilities
{
    /// <summary>
    /// Allega i file a un messaggio (System.Web.Mail o Limilabs), firmando prima quelli da firmare.
    /// </summary>
    static public class InvioMail_Net
    {
        static public InvioMail.RisultatoInserimentoAllegati AggiungiAllegati(List<AllegatoEmail> ListaAllegati, bool AllegaFileInChiaro, X509Certificate2 CertificatoFirma, MailMessage mail)
        {
            // Both public overloads differ only in the callback: System.Web.Mail gets a
            // MailAttachment, while Limilabs also gets a content type from
            // InvioMail.GetContentType.
            return AggiungiAllegati(ListaAllegati, AllegaFileInChiaro, CertificatoFirma, file => mail.Attachments.Add(new MailAttachment(file.FullName)));
        }

        static public InvioMail.RisultatoInserimentoAllegati AggiungiAllegati(List<AllegatoEmail> ListaAllegati, bool AllegaFileInChiaro, X509Certificate2 CertificatoFirma, MailBuilder mbuilder)
        {
            return AggiungiAllegati(ListaAllegati, AllegaFileInChiaro, CertificatoFirma, file => mbuilder.AddAttachment(file.FullName).ContentType = InvioMail.GetContentType(file));
        }

        /// <summary>
        /// Un allegato da firmare viaggia firmato (firmandolo ora se non lo è già) e, con AllegaFileInChiaro, anche in chiaro.
        /// </summary>
        static InvioMail.RisultatoInserimentoAllegati AggiungiAllegati(List<AllegatoEmail> ListaAllegati, bool AllegaFileInChiaro, X509Certificate2 CertificatoFirma, System.Action<FileInfo> Allega)
        {
            // A null list or null entries are skipped, and the result is still TuttoOk.
            if (ListaAllegati == null)
                return InvioMail.RisultatoInserimentoAllegati.TuttoOk;

            foreach (AllegatoEmail Allegato in ListaAllegati)
            {
                if (Allegato == null)
                    continue;

                if (!Allegato.DaFirmare)
                {
                    Allega(Allegato.file);
                    continue;
                }

                // A signed file recorded earlier is reused only while it still exists on disk;
                // otherwise the file is signed again.
                if (Allegato.fileFirmato == null || !File.Exists(Allegato.fileFirmato.FullName))
                {
                    FirmaDigitale.RisultatoProceduraFirma Risultato = FirmaDigitale.firmaFile(Allegato.file, CertificatoFirma, FirmaDigitale.SezioneAgenda.Altro);
                    switch (Risultato.FirmaApposta)
                    {
                        // Cancelling the PIN or certificate prompt ends the whole call without any
                        // message box, while a signing error is shown to the user first.
                        case FirmaDigitale.TipoFirmaEffettuata.Nessuna_AnnullataDaUtente:
                            return InvioMail.RisultatoInserimentoAllegati.FirmaAnnullataDaUtente;
                        case FirmaDigitale.TipoFirmaEffettuata.Nessuna_PerErrori:
                            MessageBox.Show("Impossibile firmare il file " + Allegato.file.Name + ".\nDettaglio errore: " + Risultato.EccezioneAvvenuta.Message, "ERRORE FIRMA", MessageBoxButtons.OK, MessageBoxIcon.Error);
                            return InvioMail.RisultatoInserimentoAllegati.ErroreFirma;
                        case FirmaDigitale.TipoFirmaEffettuata.Nessuna_GiàFirmato:
                            // The original is already signed, so it is used as the signed file
                            // itself.
                            Allegato.fileFirmato = Allegato.file;
                            break;
                        default:
                            // For any other outcome, the new signed file is written next to the
                            // original, and that file is what gets attached.
                            Allegato.fileFirmato = Risultato.ScriviSuDisco(Allegato.file.DirectoryName);
                            break;
                    }
                }

                Allega(Allegato.fileFirmato);
                // The path comparison prevents attaching the same file twice when the original was
                // already signed.
                if (AllegaFileInChiaro && Allegato.fileFirmato.FullName != Allegato.file.FullName)
                    Allega(Allegato.file);
            }

            return InvioMail.RisultatoInserimentoAllegati.TuttoOk;
        }
    }
}
