/*
 * Signs files with an X.509 certificate from the Windows user store and manages the records of
 * notification recipients. GetCertificatoFirma picks a certificate, VerificaCertificato matches
 * the signer's tax code against its subject, and firmaFile chooses PAdES for PDFs or CAdES (.p7m),
 * delegates to the signing helpers and returns a RisultatoProceduraFirma whose bytes ScriviSuDisco
 * writes under the computed name. The shared settings object VariabiliGlobali.OpzioniFirma decides
 * whether signing goes through the system crypto path or a PKCS#11 library with a stored PIN. The
 * certificate-filter flag is read from and written to a configuration table. NativeTabControl
 * widens a tab control's display rectangle, and DestinatarioNotificazione maps joined recipient
 * rows to objects and inserts, updates, lists and deletes them through OLE DB.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Security.Cryptography.X509Certificates;
using System.Data;
using System.IO;
using System.ComponentModel;
using System.Data.OleDb;
using System.Globalization;



#region Using dll esterne

using Signature;
using Signature.Commons;
using Signature.Pades;


using Utilities;

#endregion


namespace Utilities
{
    /// <summary>
    /// Classe base per le procedure di firma.
    /// </summary>
    public class FirmaDigitale
    {
        #region Costanti

        /// <summary>
        /// Descrizione da aggiungere ai file PDF firmati con il metodo PADES.
        /// </summary>
        public const string SIGNED_DesinenzaPdfPades = " [SIGNED]";

        /// <summary>
        /// firmaFile compares a caught exception's Message with these two strings exactly, so a
        /// thrower must use them verbatim for the exception to be passed through unwrapped instead
        /// of wrapped in ErroreFirmaFileException.
        /// </summary>
        public const string EccezioneCertificatoInvalido = "Certificato utilizzato non valido. Controllare che la smart card corretta sia inserita";
        public const string EccezioneCertificatoNonTrovato = "Certificato di firma non trovato. Controllare che il dispositivo di firma sia inserito";

        //Valore del paramentro del DB
        private const string ParametroDb_FiltroCertificati = "FiltroCertificatiAttivo";
        #endregion

        /// <summary>
        /// Immagine da apporre per eventuale firma PADES di un PDF (20/02/2012)
        /// </summary>
        public static string PathImageFirmaPades = Path.Combine(Application.StartupPath, "_Images", "FirmaDigitale.png");

        #region Enumerazioni

        /// <summary>
        /// Requested signature format; in firmaFile, Nessuna means "not forced", so the format is
        /// then chosen from the settings and the file type.
        /// </summary>
        public enum TipoFirma : short
        {
            [Description("Nessuna")]
            Nessuna = 0,

            [Description("CADES")]
            CADES = 1,

            [Description("PADES")]
            PADES = 2,
        }

        /// <summary>
        /// Outcome of a signing attempt; the first three values mean no new signature was produced,
        /// and GetNomeFilePerFileFirmati maps each value to an output name.
        /// </summary>
        public enum TipoFirmaEffettuata : int
        {
            Nessuna_PerErrori = 0,

            Nessuna_GiàFirmato = 1,

            Nessuna_AnnullataDaUtente = 2,

            FirmaCADESstandard = 3,
            
            FirmaPADES = 4,
        }

        public enum SezioneAgenda : short
        {
            PCT = 0,
            Altro = 1,
        }

        /// <summary>
        /// Returned by VerificaCertificato: continue signing, ask for the smart card again, or
        /// abort the whole operation.
        /// </summary>
        public enum RisultatoVerificaCertificato
        {
            OkContinuaPure = 0,
            NoRichiediNuovamenteSmartCard = 1,
            AnnullaOperazione = 2
        }
        #endregion

        /// <summary>
        /// Esito della procedura di firma di un file.
        /// </summary>
        public class RisultatoProceduraFirma
        {
            /// <summary>
            /// Signed content; stays null in results built by the error constructor, so
            /// ScriviSuDisco is meaningful only for successful results.
            /// </summary>
            public byte[] BytesFileFirmato;
            public TipoFirmaEffettuata FirmaApposta;
            public FileInfo FileFirmato;
            public Exception EccezioneAvvenuta;
            /// <summary>
            /// Set by firmaFile only on its success path; ScriviSuDisco combines it with the
            /// destination folder.
            /// </summary>
            public string NomeFileFirmato = "";

            /// <summary>
            /// Used for outcomes with no signed bytes (cancel, error, already signed), optionally
            /// carrying the exception that explains why.
            /// </summary>
            public RisultatoProceduraFirma(TipoFirmaEffettuata TipologiaDiFirmaApposta, Exception EccezioneAvvenuta = null)
            {
                this.BytesFileFirmato = null;
                this.FileFirmato = null;
                this.FirmaApposta = TipologiaDiFirmaApposta;
                this.EccezioneAvvenuta = EccezioneAvvenuta;
            }

            /// <summary>
            /// Success constructor; EccezioneAvvenuta stays null and NomeFileFirmato keeps its
            /// empty default until firmaFile fills it.
            /// </summary>
            public RisultatoProceduraFirma(byte[] BytesFileFirmato, TipoFirmaEffettuata TipologiaDiFirmaApposta)
            {
                this.BytesFileFirmato = BytesFileFirmato;
                this.FileFirmato = null;
                this.FirmaApposta = TipologiaDiFirmaApposta;
            }

            /// <summary>
            /// Scrive il file firmato nella cartella indicata, con il nome del file firmato.
            /// </summary>
            /// <param name="Folder">Cartella di destinazione</param>
            /// <returns>Il file scritto su disco</returns>
            public FileInfo ScriviSuDisco(string Folder)
            {
                // For example, folder "Out" and name "atto.pdf.p7m" give "Out\atto.pdf.p7m";
                // File.WriteAllBytes overwrites an existing file of that name.
                string PathFile = Path.Combine(Folder, NomeFileFirmato);
                File.WriteAllBytes(PathFile, BytesFileFirmato);
                FileFirmato = new FileInfo(PathFile);
                return FileFirmato;
            }
        }


        #region Metodi Pubblici Statici

        /// <summary>
        /// Mostra un avviso per informare l'utente di inserire la smart card richiesta (13/04/2012).
        /// </summary>
        /// <param name="Nominativo">Nominativo del firmatario</param>
        public static void ChiediSmartCardUtente(string Nominativo)
        {
            // Modal and blocking: the caller resumes only after the user presses OK, which gives
            // time to swap the device before the certificate is read again.
            MessageBox.Show("Inserire il dispositivo con il certificato di firma di \n'" + Nominativo + "', poi premere OK", "Firma Digitale", MessageBoxButtons.OK, MessageBoxIcon.Question);
        }

        /// <summary>
        /// Recupera il certificato di firma "Digitale" presente nella posizione "User" store "MY".
        /// Viene richiesta la selezione del certificato se sono presenti più di un certificato.
        /// </summary>
        /// <param name="TastoAnnullaPremuto">Indica se è stato premuto il tasto Annulla sulla finestra di scelta del certificato</param>
        /// <returns>Il certificato di firma lì presente. Null, altrimenti.</returns>
        public static X509Certificate2 GetCertificatoFirma(out bool TastoAnnullaPremuto)
        {
            // Cleared first so every return path, including the ones with a null certificate,
            // reports "not cancelled" unless the selection dialog was dismissed.
            TastoAnnullaPremuto = false;

            #region Nuova Routine (07/11/2012) (Usa PinCertificati)


            X509Certificate2 res = null;
            // The filter flag is read from the database on every call, so a change made by
            // SetFiltroCertificati applies to the next lookup.
            X509Certificate2Collection lstCertificatiFirmaDigitale = CertificatiX509.GetCertificatiWindows(CertificatiX509.TipologiaCertificato.FirmaDigitale, IsFiltroCertificatiAttivo());
            // Exactly one matching certificate is used directly, with no dialog.
            if (lstCertificatiFirmaDigitale.Count == 1) //Un certificato trovato: non richiedo nulla
            {
                res = lstCertificatiFirmaDigitale[0];
            }
            else if (lstCertificatiFirmaDigitale.Count != 0 || VariabiliGlobali.OpzioniFirma.TipoFirma != VariabiliGlobali.OpzioniFirmaDigitale.SistemaDiFirma.Nuovo_Pkcs11)
            {
                // The enclosing branch runs with two or more certificates, or with none when
                // PKCS#11 is not the configured system; the dialog then opens only for several
                // certificates or in debug mode, so zero certificates outside debug yields null
                // with TastoAnnullaPremuto false, letting callers tell "not found" from
                // "cancelled".
                if (Utilita.IsDebugMode() || lstCertificatiFirmaDigitale.Count > 1) //Più di un certificato: richiedo la selezione all'utente
                {
                    // SingleSelection limits the result to at most one certificate; an empty
                    // result means the dialog was closed without a choice.
                    X509Certificate2Collection CertificatoTrovato = X509Certificate2UI.SelectFromCollection(lstCertificatiFirmaDigitale, "Certificati", "Selezionare il certificato da usare per la firma", X509SelectionFlag.SingleSelection);
                    if (CertificatoTrovato.Count > 0)
                    {
                        // Takes the single selected certificate through the collection's
                        // enumerator.
                        X509Certificate2Enumerator fnum = CertificatoTrovato.GetEnumerator();
                        fnum.MoveNext();
                        res = fnum.Current;
                    }
                    else
                    {
                        // Distinguishes a user cancel from a missing certificate, since both leave
                        // res null.
                        TastoAnnullaPremuto = true;
                    }
                }
            }
            #endregion

            #region Memorizza Pin UltimoInserito

            // In PKCS#11 mode the last PIN entered is stored under the chosen certificate's serial
            // number, which is the key GetSistemaFirmaPkcs11 later uses to read it back.
            if (VariabiliGlobali.OpzioniFirma.TipoFirma == VariabiliGlobali.OpzioniFirmaDigitale.SistemaDiFirma.Nuovo_Pkcs11)
            {
                //Se siamo qui, posso memorizzare l'eventuale UltimoPinInserito nella apposita proprietà:
                if (res != null && !string.IsNullOrWhiteSpace(PinCertificati.UltimoPinInserito))
                    PinCertificati.MemorizzaPin(res.SerialNumber, PinCertificati.UltimoPinInserito);
            }
            #endregion

            #region Check Data Scadenza del certificato
            if (res != null)
            {
                // Warns when the expiry is less than seven days ahead: with today as day D, a
                // NotAfter before D+7 triggers the message. Certificates that have already expired
                // also trigger it; the warning never blocks, and the certificate is still
                // returned.
                if (DateTime.Today.AddDays(7) > res.NotAfter) //Particolare caso che avviso l'utente che il certificato che sta utilizzando sta per scadere!
                    MessageBox.Show("ATTENZIONE: il certificato di firma utilizzato (Seriale: " + res.SerialNumber + ") " + Environment.NewLine + "è prossimo alla data di scadenza (" + res.NotAfter.ToString("dd/MM/yyyy") + ")." + Environment.NewLine + "Si consiglia di provvedere al rinnovo il prima possibile.", "AVVISO", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
            }
            #endregion

            // May be null: no certificate found, PKCS#11 mode with none available, or the dialog
            // cancelled (see TastoAnnullaPremuto).
            return res;
        }


        /// <summary>
        /// Esegue la firma del file
        /// (13/04/2012) come certificato può arrivare anche null.
        /// </summary>
        /// <param name="fileInput">File da firmare</param>
        /// <param name="certFirmatario">Certificato di firma</param>
        /// <returns>Il risultato della procedura di firma.</returns>
        public static RisultatoProceduraFirma firmaFile(FileInfo fileInput, X509Certificate2 certFirmatario, FirmaDigitale.SezioneAgenda AmbitoAgenda, TipoFirma TipologiaFirmaDaFORZARE = TipoFirma.Nessuna)
        {
            // Resolved once, before the format is chosen: null unless the PKCS#11 system is
            // configured. That null or non-null value decides the CAdES path in firmaCADES_p7m and
            // is passed unchanged to the PAdES helper.
            ExternalSignatureData Bit4IdDllExternalSignature = GetSistemaFirmaPkcs11(certFirmatario);

            TipoFirma TipoFirmaDaUtilizzare = TipoFirma.Nessuna;
            RisultatoProceduraFirma res;
            try
            {
                // A forced PADES is honoured only for PDF files; any other forced value, or PADES
                // on a non-PDF, falls back to CADES. For example, forcing PADES on a .docx signs
                // it as CADES.
                if (TipologiaFirmaDaFORZARE != TipoFirma.Nessuna)
                    TipoFirmaDaUtilizzare = (Utilita.IsFilePdf(fileInput) && (TipologiaFirmaDaFORZARE == TipoFirma.PADES)
                        ? TipoFirma.PADES : TipoFirma.CADES);

                // Not forced: PAdES only when the option is enabled and the file is a PDF,
                // otherwise CAdES.
                if (TipoFirmaDaUtilizzare == TipoFirma.Nessuna)
                    TipoFirmaDaUtilizzare = ((VariabiliGlobali.OpzioniFirma.UsaFirmaPadesPerFirmarePdf && Utilita.IsFilePdf(fileInput)) ? TipoFirma.PADES : TipoFirma.CADES);
                // Both branches above yield PADES or CADES, so the default case would only be hit
                // if that selection logic changed.
                switch (TipoFirmaDaUtilizzare)
                {
                    case TipoFirma.PADES:
                        res = firmaPADES_pdf(fileInput, certFirmatario, Bit4IdDllExternalSignature);
                        break;
                    case TipoFirma.CADES:
                        res = firmaCADES_p7m(fileInput, certFirmatario, Bit4IdDllExternalSignature);
                        break;
                    default:
                        throw new Exception("Metodo firmaFile ha rilevato una tipologia di firma non prevista");
                }
            }
            catch (Exception ex)
            {
                // Failures are classified: a user cancel keeps the original exception as
                // AnnullataDaUtente, the two known certificate messages keep it as PerErrori, and
                // anything else is wrapped with the file name. These returns skip the naming
                // below, so NomeFileFirmato stays empty.
                if (Eccezioni.IsAnnullamentoByUser(ex))
                    return new RisultatoProceduraFirma(TipoFirmaEffettuata.Nessuna_AnnullataDaUtente, ex);
                else if ((ex.Message == EccezioneCertificatoInvalido) || (ex.Message == EccezioneCertificatoNonTrovato))
                    return new RisultatoProceduraFirma(TipoFirmaEffettuata.Nessuna_PerErrori, ex);
                else
                    return new RisultatoProceduraFirma(TipoFirmaEffettuata.Nessuna_PerErrori, new Eccezioni.ErroreFirmaFileException(fileInput.Name, ex));
            }

            // Reached only on success; the name follows the FirmaApposta value the helper actually
            // reported, not the format requested.
            res.NomeFileFirmato = GetNomeFilePerFileFirmati(fileInput, res);

            return res;
        }

        /// <summary>
        /// Restituisce la nuova denominazione per il file firmato.
        /// Il formato del nome del file varia a seconda della tipologia di firma eseguita.
        /// </summary>
        /// <param name="fileInput">File originale</param>
        /// <param name="RisultatoProcedimentoFirma">Risultato della procedura di firma</param>
        /// <returns>Nuovo nome file del file firmato</returns>
        private static string GetNomeFilePerFileFirmati(FileInfo fileInput, FirmaDigitale.RisultatoProceduraFirma RisultatoProcedimentoFirma)
        {
            // Examples: "atto.pdf" signed CAdES gives "atto.pdf.p7m", "atto.p7m" keeps its name,
            // and PAdES gives "atto [SIGNED].pdf". Errors and cancels give "".
            switch (RisultatoProcedimentoFirma.FirmaApposta)
            {
                case TipoFirmaEffettuata.Nessuna_PerErrori:
                case TipoFirmaEffettuata.Nessuna_AnnullataDaUtente:
                    return "";
                case TipoFirmaEffettuata.Nessuna_GiàFirmato:
                    return fileInput.Name;
                case TipoFirmaEffettuata.FirmaCADESstandard:
                    // The case-insensitive check keeps a name such as "X.P7M" from becoming
                    // "X.P7M.p7m".
                    return fileInput.Name + ((fileInput.Name.EndsWith(".p7m", StringComparison.OrdinalIgnoreCase)) ? "" : ".p7m");
                case TipoFirmaEffettuata.FirmaPADES:
                    // The suffix literal repeats the value of SIGNED_DesinenzaPdfPades, so the two
                    // must be kept in step. The extension is always rewritten as ".pdf".
                    return Path.GetFileNameWithoutExtension(fileInput.FullName) + " [SIGNED].pdf";
                default:
                    // Reached only for a TipoFirmaEffettuata value not listed above.
                    throw new Exception("GetNomeFilePerFileFirmati: Caso non gestito. Rivolgersi all'assistenza!");
            }
        }

        /// <summary>
        /// Metodo di firma di un file con tipo di firma CADES (il file di output avrebbe estensione p7m).
        /// Il formato di firma è quello di base (non TSP per mancanza di servizio di marche temporali installato).
        /// </summary>
        /// <param name="fileInput">File da firmare</param>
        /// <param name="certFirmatario">Certificato di firma</param>
        /// <param name="Bit4IdDllExternalSignature">Dati opzionali di una Dll di sistema di firma esterna (PKCS#11)</param>
        /// <returns>Risultato della procedura di firma.</returns>
        private static RisultatoProceduraFirma firmaCADES_p7m(FileInfo fileInput, X509Certificate2 certFirmatario, ExternalSignatureData Bit4IdDllExternalSignature)
        {
            // A null value means the certificate is used through the system crypto path. Otherwise
            // the external PKCS#11 library, its PIN and the certificate travel together in the
            // external-signature data.
            if(Bit4IdDllExternalSignature == null)
                return CadesSignature.firmaCADES_p7m_Crypto(fileInput, certFirmatario);
            else
                return CadesSignature.firmaCADES_p7m_Pkcs11(fileInput, certFirmatario, Bit4IdDllExternalSignature);
        }

        /// <summary>
        /// Metodo di firma di un file PDF con metodo PADES.
        /// </summary>
        /// <param name="fileInput">File PDF da firmare</param>
        /// <param name="certFirmatario">Certificato di firma</param>
        /// <param name="Bit4IdDllExternalSignature">Dati opzionali di una Dll di sistema di firma esterna (PKCS#11)</param>
        /// <returns>Risultato della procedura di firma</returns>
        private static RisultatoProceduraFirma firmaPADES_pdf(FileInfo fileInput, X509Certificate2 certFirmatario, ExternalSignatureData Bit4IdDllExternalSignature)
        {
            byte[] EsitoFirmaBytes;
            try
            {
                // Visibility of the signature comes from the global settings, and the stamp image
                // comes from PathImageFirmaPades under the application folder.
                EsitoFirmaBytes = PadesSignature.firmaPADES(fileInput, certFirmatario, VariabiliGlobali.OpzioniFirma.IsFirmaPadesVisibile, PathImageFirmaPades, Bit4IdDllExternalSignature);
            }
            catch (Exception e)
            {
                // The original exception is logged first, because the rethrown one carries only
                // its message text with a prefix. Because of the prefix, firmaFile's exact-message
                // comparison with the certificate constants cannot match it.
                GestioneErrori.WriteLogError(VarUtilities.LogType.FirmaFile, e, false);
                throw new Exception("Errore durante la firma di un file PDF: " + e.Message);
            }

            // Signed bytes only; firmaFile assigns the output name afterwards.
            return new RisultatoProceduraFirma(EsitoFirmaBytes, TipoFirmaEffettuata.FirmaPADES);
        }
        #endregion

        #region Verifica Certificato
        /// <summary>
        /// Verifica che il codice fiscale sia contenuto in subjet del certificato di firma.<br></br>
        /// Viene chiesto di selzionare una valida smartcard finché il codice fiscale non è contenuto nel SERIALNUMBER di certFirmatario.Subject.
        /// </summary>
        /// <returns></returns>
        public static RisultatoVerificaCertificato VerificaCertificato(X509Certificate2 CertFirma, string CodiceFiscaleFirmatario, RichTextBox box = null)
        {
            // A missing certificate is treated like a wrong card: the caller is told to ask for
            // the smart card again.
            if (CertFirma == null)
                return RisultatoVerificaCertificato.NoRichiediNuovamenteSmartCard;

            // Extraction example: subject "CN=X, SERIALNUMBER=IT:ABCDEF, O=Y" gives "IT:ABCDEF,
            // O=Y" after skipping the 13 characters of "SERIALNUMBER=", then "IT:ABCDEF" when cut
            // at the comma, then "ABCDEF" after the colon. Without SERIALNUMBER the whole subject
            // is kept and searched.
            string subjetST = CertFirma.Subject;
            int pos_ST = subjetST.IndexOf("SERIALNUMBER=");
            if (pos_ST != -1)
            {
                subjetST = subjetST.Substring(pos_ST + 13);
                int pos_V = subjetST.IndexOf(',');
                if (pos_V != -1)
                    subjetST = subjetST.Substring(0, pos_V);
                int pos_Colon = subjetST.IndexOf(':'); //Tolgo il carattere due punti (per i certificati Infocert, es.: IT:<codice fiscale>) [Aggiunto 06/07/2011]
                if (pos_Colon != -1)
                    subjetST = subjetST.Substring(pos_Colon + 1);
            }
            bool defSTvsCF = false;
            string codFis = CodiceFiscaleFirmatario;
            // A case-insensitive containment test, not equality; a null or empty tax code never
            // matches here.
            if (!string.IsNullOrEmpty(codFis) && subjetST.ToUpper().Contains(codFis.ToUpper()))
            {
                defSTvsCF = true;
                return RisultatoVerificaCertificato.OkContinuaPure;
            }

            if (!defSTvsCF)
            {
                // An empty tax code with a non-empty extracted value skips this block and ends in
                // OkContinuaPure. The dialog below also needs a non-empty extracted value;
                // otherwise control falls through to the final OkContinuaPure.
                if ((codFis != "" && codFis != subjetST) || subjetST == "")
                {
                    #region Check Cf e ST Desidero continuare?
                    if (subjetST != "")
                    {
                        // Yes continues, No asks for the card again, and Cancel aborts. When a
                        // RichTextBox is supplied, progress notes go to it through the thread-safe
                        // append instead of extra message boxes.
                        DialogResult DefAzione = MessageBox.Show("Il codice fiscale del firmatario [" + codFis + "] è diverso dal codice fiscale del certificato [" + subjetST + "]\nSi desidera continuare?\n\nPremendo sì la procedura di firma continuerà.\nPremendo no verrà richiesto nuovamente di inserire la smart card\nPremendo annulla la procedura verrà interrotta", "ATTENZIONE", MessageBoxButtons.YesNoCancel, MessageBoxIcon.Question);
                        if (DefAzione == DialogResult.No)
                        {
                            if (box != null)
                            {
                                Utilita.AppendToLogThreadSafe(box, "\nRichiesto il reinserimento della smartcard.");
                            }
                            else
                                MessageBox.Show("Reinserire la smartcard.", "RICHIESTA SMART CARD", MessageBoxButtons.OK, MessageBoxIcon.Question);

                            return RisultatoVerificaCertificato.NoRichiediNuovamenteSmartCard; //Richiede nuovamente la smartcard
                        }
                        else if (DefAzione == DialogResult.Cancel) //05/07/2011
                        {
                            if (box != null)
                                Utilita.AppendToLogThreadSafe(box, "\nProcedura annullata dall'utente");
                            return RisultatoVerificaCertificato.AnnullaOperazione;
                        }
                        else
                        {
                            // The user chose to sign despite the mismatch; this is only logged,
                            // not blocked.
                            if (box != null)
                            {
                                Utilita.AppendToLogThreadSafe(box, "\nIl codice fiscale del firmatario richiesto è diverso dal codice fiscale del certificato.");
                            }
                            return RisultatoVerificaCertificato.OkContinuaPure;
                        }
                    }
                    #endregion
                }
            }

            // Reached when no prompt was shown, for example an empty tax code or an empty
            // extracted serial.
            return RisultatoVerificaCertificato.OkContinuaPure; //Uscita finale
        }
        #endregion

        /// <summary>
        /// Aggiorna le variabili globali della classe di firma, popolandole con le impostazioni presenti nel database
        /// </summary>
        public static void AggiornaSettingsFirmaDigitaleFromDb()
        {
            // Replaces the whole settings object. The methods above read
            // VariabiliGlobali.OpzioniFirma at each call, so new values apply to the next signing.
            VariabiliGlobali.OpzioniFirma = Utilita.GetSettingsFirmaDigitaleFromDb();
        }

        #region Gestione Filtro

        public static bool IsFiltroCertificatiAttivo()
        {
            // Reads the first row's value, so a missing key makes Rows[0] throw. Convert.ToBoolean
            // accepts the "True"/"False" text that SetFiltroCertificati writes.
            string query = "SELECT [value] FROM CONFIGURAZIONE WHERE [key] = '" + ParametroDb_FiltroCertificati + "'";
            DataTable dt = DbUtils.RiempiDataTable(VariabiliGlobali.strPathDatabaseAgenda, query);
            return Convert.ToBoolean(dt.Rows[0]["value"]);
        }

        /// <summary>
        /// Imposta il filtro per ritrovare solo il certificato di firma con C=IT e OU=Firma Digitale
        /// </summary>
        public static bool SetFiltroCertificati(bool Attivo)
        {
            // Stores bool.ToString(), i.e. "True" or "False", which IsFiltroCertificatiAttivo
            // converts back; the helper's result is returned as is.
            string query = "UPDATE Configurazione SET [value] = '" + Attivo.ToString() + "' WHERE [key] = '" + ParametroDb_FiltroCertificati + "'";
            return DbUtils.EseguiQueryOrGiveFalse(VariabiliGlobali.strPathDatabaseAgenda, query);
        }

        #endregion

        
        #region Funzioni x gestione firma con Dll esterna

        private static Signature.Commons.ExternalSignatureData GetSistemaFirmaPkcs11(X509Certificate2 CertificatoScelto)
        {
            // Only in PKCS#11 mode: the library path is chosen from the preferred-version setting,
            // and the PIN is looked up by the same serial number GetCertificatoFirma stored it
            // under. A null return routes signing to the system crypto path.
            if (VariabiliGlobali.OpzioniFirma.TipoFirma == VariabiliGlobali.OpzioniFirmaDigitale.SistemaDiFirma.Nuovo_Pkcs11)
            {
                string PathDllBit4id = Bit4Id.GetPathDllBit4idDaUtilizzare(VariabiliGlobali.OpzioniFirma.VersioneBit4idPreferita);

                string pin = PinCertificati.GetPinCertificato(CertificatoScelto.SerialNumber);
                return new Signature.Commons.ExternalSignatureData(PathDllBit4id, pin, CertificatoScelto);
            }
            else
                return null;
        }
        #endregion
    }
    /// <summary>
    /// A NativeWindow sees a tab control's messages only after its handle is assigned; it then
    /// widens the rectangle the control computes for its page area, hiding most of the border.
    /// </summary>
    public class NativeTabControl : NativeWindow
    {
        /// <summary>
        /// Field order and int sizes match the Win32 RECT, which is what lets GetLParam read it and
        /// StructureToPtr write it back in place.
        /// </summary>
        private struct RECT
        {
            public int Left;
            public int Top;
            public int Right;
            public int Bottom;
        }

        /// <summary>
        /// Win32 tab-control message constants; TCM_ADJUSTRECT converts between the control's
        /// window rectangle and its display area.
        /// </summary>
        private const int TCM_FIRST = 0x1300;
        private const int TCM_ADJUSTRECT = (TCM_FIRST + 40);
        
        /// <summary>
        /// Modificato 'ad hoc' il rettangolo m.LParam
        /// </summary>
        /// <param name="m"></param>
        protected override void WndProc(ref Message m)
        {
            // The same offsets are applied in both conversion directions. Example: (10, 30, 200,
            // 150) becomes (6, 25, 204, 154), with Top moved one pixel more than the other sides.
            if (m.Msg == TCM_ADJUSTRECT)
            {
                RECT rc = (RECT)m.GetLParam(typeof(RECT));
                rc.Left -= 4;
                rc.Right += 4;
                rc.Top -= 5;        //Top
                rc.Bottom += 4;
                System.Runtime.InteropServices.Marshal.StructureToPtr(rc, m.LParam, true);
            }
            // The base handler runs after the rectangle has been rewritten in the message's LParam
            // memory.
            base.WndProc(ref m);
        }

    }

    /// <summary>
    /// A recipient of a notification, built from a row of the joined query in GetDestinatari and
    /// saved through the static methods below.
    /// </summary>
    public class DestinatarioNotificazione
    {
        public enum StatoMailConsegna : short
        {
            NonAncoraArrivata = 0,
            ConsegnaAvvenuta = 1,
            ConsegnaFallita = 2
        }

        /// <summary>
        /// Display text for a delivery state; a value outside the enum throws.
        /// </summary>
        public static string FormattaStatoMailConsegna(StatoMailConsegna Stato)
        {
            switch (Stato)
            {
                case StatoMailConsegna.NonAncoraArrivata:
                    return "Non ancora ricevuta";
                case StatoMailConsegna.ConsegnaAvvenuta:
                    return "Consegna avvenuta";
                case StatoMailConsegna.ConsegnaFallita:
                    return "Consegna fallita";
                default:
                    throw new Exception("GetStatoMailConsegna: caso non gestito");
            }
        }

        /// <summary>
        /// Row key used by EliminaDestinatari; IdNotificazione links the row to its parent
        /// notification.
        /// </summary>
        public long ID;
        public long IdNotificazione;
        /// <summary>
        /// Solo PEC supportati per le Notifiche.
        /// </summary>
        public string Email;
        public string Nome;
        public string Cognome;
        public string CodiceFiscale;
        public string PIva;
        /// <summary>
        /// Resolved from the nullable registry id through RegistroPEC.GetRegistro.
        /// </summary>
        public RegistroPEC RegistroPec;
        public DateTime? DataVerificaPEC;
        /// <summary>
        /// When set, the name, tax code and VAT number come from the address-book columns of the
        /// join, not from the recipient row.
        /// </summary>
        public long? CodUtente;
        
        public DateTime? DataMailDiConsegna;
        public StatoMailConsegna StatoMailDiConsegna;

        public long? CodUtenteAvvDomiciliatario;
        public String NomeAvvDomiciliatario;
        public String CognomeAvvDomiciliatario;
        public String NominativoAvvDomiciliatario;
        public NaturaGiuridica NaturaGiuridicaDestinatario;
        public NaturaGiuridica NaturaGiuridicaAvvDomiciliatario;

        /// <summary>
        /// Needs the column aliases produced by GetDestinatari. ID and IdNotificazione are unboxed
        /// as int, so those columns must come back as 32-bit integers or the cast throws.
        /// </summary>
        public DestinatarioNotificazione(DataRow RigaDb)
        {
            ID = (int)RigaDb["ID"];
            IdNotificazione = (int)RigaDb["IdNotificazione"];
            //Eventuali campi NULLABLE
            DataMailDiConsegna = RigaDb["DataMailDiConsegna"].Equals(DBNull.Value) ? null : (DateTime?)Convert.ToDateTime(RigaDb["DataMailDiConsegna"]);
            // Unboxing to this short-based enum requires the column to come back as a 16-bit
            // integer.
            StatoMailDiConsegna = (StatoMailConsegna)RigaDb["StatoMailConsegna"];

            // Same nullable pattern as the other ids: DBNull becomes null, otherwise the int is
            // widened to long.
            CodUtente = RigaDb["CodUtente"].Equals(DBNull.Value) ? null : (long?)((int)RigaDb["CodUtente"]);
            // Without an address-book link, the free-text values stored on the recipient row are
            // used; DBNull tax code and VAT number become "".
            if(CodUtente == null)
            {
                Nome = RigaDb["Nome"].ToString();
                Cognome = RigaDb["Cognome"].ToString();
                CodiceFiscale = RigaDb["CodiceFiscale"].Equals(DBNull.Value) ? "" : RigaDb["CodiceFiscale"].ToString();
                PIva = RigaDb["PIva"].Equals(DBNull.Value) ? "" : RigaDb["PIva"].ToString();
            }
            else
            {
                Nome = RigaDb["NomeRubrica"].ToString();
                Cognome = RigaDb["CognomeRubrica"].ToString();
                CodiceFiscale = RigaDb["CodiceFiscaleRubrica"].Equals(DBNull.Value) ? "" : RigaDb["CodiceFiscaleRubrica"].ToString();
                PIva = RigaDb["PIvaRubrica"].Equals(DBNull.Value) ? "" : RigaDb["PIvaRubrica"].ToString();
            }
            // ToString on DBNull gives "", so a missing address becomes an empty string.
            Email = RigaDb["Email"].ToString();

            RegistroPec = RegistroPEC.GetRegistro(RigaDb["IdRegistroPec"].Equals(DBNull.Value) ? null : (long?)((int)RigaDb["IdRegistroPec"]));
            DataVerificaPEC = RigaDb["DataVerificaPEC"].Equals(DBNull.Value) ? null : (DateTime?)Convert.ToDateTime(RigaDb["DataVerificaPEC"]);

            // The domiciliary lawyer follows the same rule: free-text columns when unlinked,
            // otherwise the second address-book join.
            CodUtenteAvvDomiciliatario = RigaDb["CodUtenteAvvDomiciliatario"].Equals(DBNull.Value) ? null : (long?)((int)RigaDb["CodUtenteAvvDomiciliatario"]);
            if (CodUtenteAvvDomiciliatario == null)
            {
                NomeAvvDomiciliatario = RigaDb["NomeAvvDomiciliatario"].ToString();
                CognomeAvvDomiciliatario = RigaDb["CognomeAvvDomiciliatario"].ToString();
            }
            else
            {
                NomeAvvDomiciliatario = RigaDb["NomeAvvRubrica"].ToString();
                CognomeAvvDomiciliatario = RigaDb["CognomeAvvRubrica"].ToString();
            }
            // Surname then name, e.g. surname S and name N give "S N"; with both empty the result
            // is a single space.
            NominativoAvvDomiciliatario = CognomeAvvDomiciliatario + " " + NomeAvvDomiciliatario;
            // Both legal-nature codes come from the joins, so an unlinked party passes "" to
            // GetBySigla.
            NaturaGiuridicaDestinatario = NaturaGiuridica.GetBySigla(RigaDb["NaturaGiuridica"].ToString());
            NaturaGiuridicaAvvDomiciliatario = NaturaGiuridica.GetBySigla(RigaDb["NaturaGiuridicaAvv"].ToString());
        }

        /// <summary>
        /// OLE DB binds parameters by position, not name, so the list below must follow the
        /// placeholder order of the INSERT exactly: 14 values for 14 columns.
        /// </summary>
        public static bool SalvaNelDb(string PathDbAgenda, long IdNotificazione, String EmailPec, String Nome, string Cognome, string CodiceFiscale, string PIva,
                                       long? IdRegistroPec, DateTime? DataVerificaPEC, long CodUtente, 
                                       long? CodUtenteAvvDomiciliatario, String NomeAvvDomiciliatario, String CognomeAvvDomiciliatario)
        {
            try
            {
                // presupoonendo che DataMailDiConsegna non la voglio inserire come valore default
                // presupoonendo che StatoMailDiConsegna lo voglio impostare sempre a NonAncoraArrivata

                string query = "INSERT INTO NotificazioniDestinatari (IdNotificazione, Email, Nome, Cognome, CodiceFiscale, PIva, IdRegistroPec, DataVerificaPEC, CodUtente, DataMailDiConsegna, StatoMailConsegna, CodUtenteAvvDomiciliatario, NomeAvvDomiciliatario, CognomeAvvDomiciliatario) VALUES (@IdNotificazione, @Email, @Nome, @Cognome, @CodiceFiscale, @PIva, @IdRegistroPec, @DataVerificaPEC, @CodUtente, @DataMailDiConsegna, @StatoMailConsegna, @CodUtenteAvvDomiciliatario, @NomeAvvDomiciliatario, @CognomeAvvDomiciliatario)";

                List<OleDbParameter> lstParam = new List<OleDbParameter>(10);
                lstParam.Add(new OleDbParameter("IdNotificazione", IdNotificazione));
                lstParam.Add(new OleDbParameter("Email", EmailPec));
                lstParam.Add(new OleDbParameter("Nome", Nome));
                lstParam.Add(new OleDbParameter("Cognome", Cognome));
                lstParam.Add(new OleDbParameter("CodiceFiscale", CodiceFiscale));
                lstParam.Add(new OleDbParameter("PIva", PIva));
                // The check date is written only together with a registry id. With an id but a
                // null DataVerificaPEC, .Value throws, and the catch turns that into a warning and
                // false.
                if (IdRegistroPec == null)
                {
                    lstParam.Add(new OleDbParameter("IdRegistroPec", DBNull.Value));
                    lstParam.Add(new OleDbParameter("DataVerificaPEC", DBNull.Value));
                }
                else
                {
                    lstParam.Add(new OleDbParameter("IdRegistroPec", IdRegistroPec.Value));
                    // The date is stored after DbUtils.GetDateWithoutMilliseconds strips its
                    // milliseconds.
                    lstParam.Add(new OleDbParameter("DataVerificaPEC", DbUtils.GetDateWithoutMilliseconds(DataVerificaPEC.Value)));
                }
                lstParam.Add(new OleDbParameter("CodUtente", CodUtente));
                // New recipients always start with no delivery date and state NonAncoraArrivata,
                // sent as Int16 to match the column read back in the constructor.
                lstParam.Add(new OleDbParameter("DataMailDiConsegna", DBNull.Value));
                lstParam.Add(new OleDbParameter("StatoMailConsegna", Convert.ToInt16(StatoMailConsegna.NonAncoraArrivata)));

                if(CodUtenteAvvDomiciliatario == null )
                    lstParam.Add(new OleDbParameter("CodUtenteAvvDomiciliatario", DBNull.Value));
                else
                    lstParam.Add(new OleDbParameter("CodUtenteAvvDomiciliatario", CodUtenteAvvDomiciliatario.Value));

                lstParam.Add(new OleDbParameter("NomeAvvDomiciliatario", NomeAvvDomiciliatario));
                lstParam.Add(new OleDbParameter("CognomeAvvDomiciliatario", CognomeAvvDomiciliatario));


                // True when at least one row was inserted; any exception is shown in a warning box
                // and reported as false.
                return DbUtils.EseguiQuery(PathDbAgenda, query, lstParam) > 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore durante l'inserimento di un nuovo Destinatario di Notificazione nel database. Dettaglio errore:\n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }
        }

        /// <summary>
        /// Parameters are positional here too: SET columns in query order, then IdNotificazione and
        /// CodUtente for the WHERE clause. The row is found by that pair, and its delivery fields
        /// are left untouched.
        /// </summary>
        public static bool AggiornaDB(string PathDbAgenda, long IdNotificazione, String EmailPec, String Nome, string Cognome, string CodiceFiscale, string PIva,
                               long? IdRegistroPec, DateTime? DataVerificaPEC, long CodUtente,
                               long? CodUtenteAvvDomiciliatario, String NomeAvvDomiciliatario, String CognomeAvvDomiciliatario)
        {
            try
            {
                string query = "UPDATE NotificazioniDestinatari SET Email = @Email, Nome = @Nome, Cognome = @Cognome, IdRegistroPec = @IdRegistroPec, DataVerificaPEC = @DataVerificaPEC, CodUtenteAvvDomiciliatario = @CodUtenteAvvDomiciliatario, CodiceFiscale = @CodiceFiscale, PIva = @PIva, CognomeAvvDomiciliatario = @CognomeAvvDomiciliatario, NomeAvvDomiciliatario = @NomeAvvDomiciliatario WHERE IdNotificazione = @IdNotificazione AND CodUtente = @CodUtente";

                List<OleDbParameter> lstParam = new List<OleDbParameter>(15);
                lstParam.Add(new OleDbParameter("Email", EmailPec));
                lstParam.Add(new OleDbParameter("Nome", Nome));
                lstParam.Add(new OleDbParameter("Cognome", Cognome));
                if (IdRegistroPec == null)
                {
                    lstParam.Add(new OleDbParameter("IdRegistroPec", DBNull.Value));
                    lstParam.Add(new OleDbParameter("DataVerificaPEC", DBNull.Value));
                }
                else
                {
                    lstParam.Add(new OleDbParameter("IdRegistroPec", IdRegistroPec.Value));
                    lstParam.Add(new OleDbParameter("DataVerificaPEC", DbUtils.GetDateWithoutMilliseconds(DataVerificaPEC.Value)));
                }

                if (CodUtenteAvvDomiciliatario == null)
                    lstParam.Add(new OleDbParameter("CodUtenteAvvDomiciliatario", DBNull.Value));
                else
                    lstParam.Add(new OleDbParameter("CodUtenteAvvDomiciliatario", CodUtenteAvvDomiciliatario.Value));

                lstParam.Add(new OleDbParameter("CodiceFiscale", CodiceFiscale));
                lstParam.Add(new OleDbParameter("PIva", PIva));
                lstParam.Add(new OleDbParameter("CognomeAvvDomiciliatario", CognomeAvvDomiciliatario));
                lstParam.Add(new OleDbParameter("NomeAvvDomiciliatario", NomeAvvDomiciliatario));

                // The WHERE values are added last because OLE DB assigns them by position after
                // the SET values.
                lstParam.Add(new OleDbParameter("IdNotificazione", IdNotificazione));
                lstParam.Add(new OleDbParameter("CodUtente", CodUtente));

                // False when no row matched the notification/user pair, as well as on error.
                return DbUtils.EseguiQuery(PathDbAgenda, query, lstParam) > 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore durante l'aggiornamento del Destinatario di Notificazione nel database. Dettaglio errore:\n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);

                return false;
            }
        }

        /// <summary>
        /// The LEFT JOINs keep recipients with no address-book entry; the aliases are the names the
        /// constructor reads.
        /// </summary>
        public static List<DestinatarioNotificazione> GetDestinatari(string PathDbAgenda, long IdNotificazione)
        {
            List<DestinatarioNotificazione> ListaDest = new List<DestinatarioNotificazione>();
            string query = @"SELECT Dest.*, Ag.Nome as NomeRubrica, Ag.Cognome as CognomeRubrica, Ag.CodiceFiscale as CodiceFiscaleRubrica, Ag.PIva as PIvaRubrica, Ag.NaturaGiuridica as NaturaGiuridica, AgAvv.Nome as NomeAvvRubrica, AgAvv.Cognome as CognomeAvvRubrica, AgAvv.NaturaGiuridica as NaturaGiuridicaAvv FROM (NotificazioniDestinatari as Dest LEFT JOIN AnagraficaUtente as Ag ON (Dest.CodUtente = Ag.CodUtente)) LEFT JOIN AnagraficaUtente as AgAvv ON (Dest.CodUtenteAvvDomiciliatario = AgAvv.CodUtente)"
                           + "WHERE IdNotificazione = " + IdNotificazione.ToString();

            DataTable dt = DbUtils.RiempiDataTable(PathDbAgenda, query);
            foreach (DataRow dr in dt.Rows)
            {
                ListaDest.Add(new DestinatarioNotificazione(dr));
            }
            return ListaDest;
        }

        //Usato quando viene modificata una notificazione
        public static bool EliminaDestinatari(string PathDbAgenda, List<string> IdDaEliminare)
        {
            //Il controllo di validità e se la notifica esiste viene gia fatto prima ed è sufficente
            if (IdDaEliminare == null || IdDaEliminare.Count == 0)
                return true;

            // Reached only with at least one id; a null or empty list has already returned true
            // without any query.
            try
            {
                // Each id is parsed and reformatted as a plain integer, e.g. ["1","2","5"] gives
                // "1,2,5". A non-numeric entry throws FormatException, which the catch turns into
                // a warning, with nothing deleted.
                string IDtoDelete = string.Join(",", IdDaEliminare.Select(id => long.Parse(id, CultureInfo.InvariantCulture).ToString(CultureInfo.InvariantCulture))); //Es.: 1,2,5

                string query = "DELETE FROM NotificazioniDestinatari WHERE ID IN (" + IDtoDelete + ")";
                // True only if at least one row was removed; ids that no longer exist give false.
                return DbUtils.EseguiQuery(PathDbAgenda, query) > 0;
            }
            catch (Exception ex)
            {
                MessageBox.Show("Errore durante l'eliminazione di uno o più destinatari della notificazione. Dettaglio errore:\n" + ex.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }
    }
}
