using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.IO;

using static Utilities.Bit4Id;
using PdfSharp.Pdf;
using PdfSharp.Pdf.IO;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;

namespace Utilities
{
    /// <summary>
    /// Signs an electronic invoice file and sends it by certified e-mail to the exchange system;
    /// every failure is reported to the user rather than thrown.
    /// </summary>
    public static class UtilitaFatturazioneElettronica
    {
        /// <summary>
        /// Returns the signed file, written next to the source XML, or null when the user cancels,
        /// no certificate is returned, the signature is not standard CAdES, or any exception
        /// occurs.
        /// </summary>
        public static FileInfo FirmaXml(FileInfo XmlFatturaElettronica, string CodFiscaleTrasmittente)
        {

            try
            {
                DialogResult dlgRes = DialogResult.None;

                // devo verificare che il codice fiscale dell'intestatario della fattura corrisponda con quello del certificato di firma.
                // a volte il legale rappresentante non ha fatto nel frattempo il rinnovo del certificato e se lo vede scadere in aiu
                // e nonostantante abbia acquistato una nuova firma, si ritrova con un certificato giusto nel dispositivotoken/smartcard
                // ma con un codice fiscale diverso intestato sulla fattura elettronica.
                //
                // Tutto questo perchè poi le fatture elettroniche devono ecsere firmate digitalmente da chi le trasmette elettronicamentec, ma con almeno un
                // legale rappresentante del soggetto intestatario della stessa.
                //
                X509Certificate2 CertificatoFirma = new X509Certificate2();

                // Loops until the certificate's tax code matches the issuer's or the user accepts
                // the mismatch. Answering No keeps the loop going so a different card can be
                // inserted.
                while (dlgRes != DialogResult.Yes)
                {
                    bool RestituitoCertificatoDaAlternativeBit4id = false; // non mi serve saperlo nella procedura di firma fattura elettronica

                    // A null certificate ends the whole procedure with null instead of prompting
                    // again.
                    CertificatoFirma = FirmaDigitale.GetCertificatoFirma(out RestituitoCertificatoDaAlternativeBit4id);
                    if (CertificatoFirma != null)
                    {

                        string CodiceFiscaleCertificato = GetCodFiscaleCertificato(CertificatoFirma);

                        // Ordinal, case-sensitive comparison, so a code that differs only in
                        // letter case still counts as a mismatch and triggers the prompt.
                        if (CodFiscaleTrasmittente != CodiceFiscaleCertificato)
                        {
                            dlgRes = MessageBox.Show("Il codice fiscale dell'intestatario [" + CodFiscaleTrasmittente +"] è diverso dal codice fiscale del certificato [" + CodiceFiscaleCertificato + "]\nSi desidera continuare?\n\nPremendo sì la procedura di firma continuerà.\nPremendo no verrà richiesto nuovamente di inserire la smart card\nPremendo annulla la procedura verrà interrotta", "ATTENZIONE", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                            if (dlgRes == DialogResult.Cancel)
                            {
                                return null;
                            }
                            else if (dlgRes == DialogResult.No)
                            {
                                MessageBox.Show("Sositutire il Dispositivo di Firma prima di proseguire.", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                            }
                        }
                        else
                        {
                            dlgRes = DialogResult.Yes;
                        }

                    }
                    else
                    {
                        return null;
                    }
                } // fine controllo codice fiscali intestatario/certificato

                // eseguo la firma del file
                FirmaDigitale.RisultatoProceduraFirma risultato = FirmaDigitale.firmaFile(XmlFatturaElettronica, CertificatoFirma, FirmaDigitale.SezioneAgenda.Altro, FirmaDigitale.TipoFirma.CADES);
                // Any other kind of signature leaves the file unwritten and falls through to
                // return null.
                if (risultato.FirmaApposta == FirmaDigitale.TipoFirmaEffettuata.FirmaCADESstandard)
                {
                    // The signed output is written to the same folder as the unsigned XML.
                    return risultato.ScriviSuDisco(XmlFatturaElettronica.DirectoryName);
                }

            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore durante la firma della Fattura Elettronica. Dettagli errore: " + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
            }

            return null;
        }

        /// <summary>
        /// Sends the signed XML as the only attachment to the given certified address and saves the
        /// .eml under the given path and name. Returns true only when the send result is Successo.
        /// </summary>
        public static bool InviaFattura(string IndirizzoPecSdi, string PercorsoXmlDaFirmare, string PercorsoXmlFIRMATO, AccountEmail DatiPec, string NomeFileEmlDaCreare, string PathEmailFattura, Form FormParentDaDisabilitare = null)
        {
            // The subject and the attachment name both use the signed file's name, so it reaches
            // the recipient unchanged.
            string NomeFile = Path.GetFileName(PercorsoXmlFIRMATO);

            List<AllegatoEmail> listaAllegati = new List<AllegatoEmail>() { new AllegatoEmail(NomeFile, Path.GetDirectoryName(PercorsoXmlFIRMATO), false, 0, PercorsoXmlFIRMATO) };

            InvioMail EmailSdi = new InvioMail("", "Invio Fattura Elettronica: " + NomeFile, IndirizzoPecSdi, DatiPec, listaAllegati, PathEmailFattura, NomeFileEmlDaCreare);
            // When a form is passed, it is handed to the send routine for the duration of the
            // send; it may be null.
            InvioMail.RisultatoInvio RisultatoInvioSdi = EmailSdi.InviaEmail_RegistraInvioSulDB(FormParentDaDisabilitare /*form parente*/, true, true);
            
            string PathEmlCreato = EmailSdi.PathEmlCreato;
            
            return RisultatoInvioSdi == InvioMail.RisultatoInvio.Successo;
        }

        /// <summary>
        /// Takes the value after "SERIALNUMBER=" in the subject, up to the next comma, dropping any
        /// prefix up to a colon. For example, "SERIALNUMBER=XX:ABC123, CN=..." gives "ABC123".
        /// </summary>
        private static string GetCodFiscaleCertificato(X509Certificate2 CertFirma)
        {
            string Subject = CertFirma.Subject;

            int Pos_1 = Subject.IndexOf("SERIALNUMBER=");
            // Without a SERIALNUMBER attribute the whole subject string is returned, so the
            // caller's comparison fails and the user is prompted.
            if (Pos_1 != -1)
            {
                // 13 is the length of "SERIALNUMBER=".
                Subject = Subject.Substring(Pos_1 + 13);
                int Pos_2 = Subject.IndexOf(',');
                if (Pos_2 != -1)
                {
                    Subject = Subject.Substring(0, Pos_2);
                }

                // Only the first colon is removed, together with everything before it; the rest of
                // the value is kept as it is.
                int Pos_3 = Subject.IndexOf(':');
                if (Pos_3 != -1)
                {
                    Subject = Subject.Substring(Pos_3 + 1);
                }

            }

            return Subject;
        }




    }


}
