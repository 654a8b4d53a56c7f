/*
 * Builds the encrypted filing envelope for a telematic court deposit from a working copy of
 * dati-atto.xml and a list of attachments. creaBusta runs as a BackgroundWorker handler and drives
 * every step in order: extra signers sign the main act, attachments get content IDs, the working
 * XML is patched as text and its IndiceBusta is rebuilt, and, when complementary deposits are
 * enabled, attachments are split across several envelopes recorded in the database. The patched
 * XML is then signed, packed with the attachments into atto.eml, encrypted to atto.enc with the
 * court certificate, and wrapped with InfoInoltro.xml into busta.eml. The private steps share
 * state set at the start of creaBusta (dirOutput, Ruolo_DatiAtto, RefId_AttoPrincipale_DC) and the
 * signed XML, so they only work after creaBusta has set them.
 */
using Limilabs.Mail;
using Limilabs.Mail.Headers;
using Limilabs.Mail.MIME;
using Org.BouncyCastle.Asn1;
using Org.BouncyCastle.Asn1.Cms;
using Org.BouncyCastle.Asn1.Ess;
using Org.BouncyCastle.Asn1.Pkcs;
using Org.BouncyCastle.Asn1.X509;
using Org.BouncyCastle.Cms;
using Org.BouncyCastle.Crypto.Parameters;
using Org.BouncyCastle.Security;
using Org.BouncyCastle.X509;
using Org.BouncyCastle.X509.Store;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Utilities;
using static Utilities.VarUtilities;

namespace PCTLib
{
    /// <summary>
    /// Holds the inputs for one envelope. Only creaBusta sets dirOutput, Ruolo_DatiAtto and
    /// RefId_AttoPrincipale_DC, so the private steps that read them must run after it has started.
    /// </summary>
    public class Imbustatore
    {
        /// <summary>
        /// Number of the main envelope: it names the main output folder under dirOutput.Parent and
        /// is the value NumeroBusta falls back to, and the value DB rows are compared against to
        /// tell the main envelope from complementary ones.
        /// </summary>
        long IdPct;
        /// <summary>
        /// Set from e.Argument in creaBusta; its parent folder also holds one sibling folder per
        /// complementary envelope number.
        /// </summary>
        System.IO.DirectoryInfo dirOutput;
        /// <summary>
        /// Points to the working copy dati-atto_IMBUSTATO.xml, not the caller's file, so every text
        /// and XML edit lands on the copy.
        /// </summary>
        readonly FileInfo datiAttoXml;
        /// <summary>
        /// Set in creaBusta once all edits to the working copy are done; creaEMLDaCrittare attaches
        /// it for the main envelope.
        /// </summary>
        FileInfo datiAttoXmlFirmato;
        /// <summary>
        /// Receives the same signed file as datiAttoXmlFirmato and is attached to each
        /// complementary envelope.
        /// </summary>
        FileInfo DatiAttoDepComplXmlFirmato;
        /// <summary>
        /// The caller's list is changed in place: missing content IDs are filled, the main act's
        /// file is replaced after each extra signature, and creaEMLDaCrittare adds and then removes
        /// a dati-atto entry, so a fixed-size list would throw there.
        /// </summary>
        readonly IList<AllegatoBusta> allegati;
        readonly string ruolo;
        readonly string codFiscale;
        readonly X509Certificate2 certTribunale;
        readonly X509Certificate2 certMittente;
        readonly string codUfficio;
        /// <summary>
        /// Must not be null: FirmaMultiplaAttoPrincipale reads Count before anything else.
        /// </summary>
        List<Avvocato> FirmatariAggiuntiviAttoPrincipale;
        RichTextBox _log;
        bool IsFiltroOggettiCassazioneAttivo;
        /// <summary>
        /// Searched as plain text by GetPrefix and used as the namespace URI of every element
        /// written into the index.
        /// </summary>
        private const string NS_ALLEGATI = "http://schemi.processotelematico.giustizia.it/tipi/allegati/v1";
        /// <summary>
        /// Copy of ruolo taken at the start of creaBusta and stored in each complementary-deposit
        /// DB row.
        /// </summary>
        string Ruolo_DatiAtto;
        /// <summary>
        /// Content ID of the main act, which creaEMLDaCrittare puts into every envelope whatever
        /// the DB rows say.
        /// </summary>
        string RefId_AttoPrincipale_DC;
        /// <summary>
        /// Passed to the DB when a new complementary envelope number has to be allocated.
        /// </summary>
        long CodicePratica;

        /// <summary>
        /// The working copy of dati-atto.xml is made before anything else, so a failed copy throws
        /// from the constructor and no instance is built. In debug mode the message box blocks
        /// between that copy and the assignment of the remaining fields.
        /// </summary>
        public Imbustatore(long IdPct, FileInfo datiAttoXml, IList<AllegatoBusta> fileDaImbustare, string ruolo,
                           string codFiscaleFirmatario, string codUfficio, X509Certificate2 certMittente,
                           X509Certificate2 certTribunale, List<Avvocato> FirmatariAggiuntivi, RichTextBox _log, bool IsFiltroOggettiCassazioneAttivo, long CodPratica)
        {
            this.IdPct = IdPct;
            this.allegati = fileDaImbustare;
            this.datiAttoXml = DuplicaDatiAttoXml(datiAttoXml);
            if (Utilita.IsDebugMode())
            {
                MessageBox.Show("L'imbustamento sta per essere eseguito. Premi OK per proseguire", string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Information);
            }
            this.ruolo = ruolo;
            this.codFiscale = codFiscaleFirmatario;
            this.codUfficio = codUfficio;
            this.certMittente = certMittente;
            this.certTribunale = certTribunale;
            this._log = _log;
            this.FirmatariAggiuntiviAttoPrincipale = FirmatariAggiuntivi;
            this.IsFiltroOggettiCassazioneAttivo = IsFiltroOggettiCassazioneAttivo;
            this.CodicePratica = CodPratica;
        }

        /// <summary>
        /// Esegue la firma con il certificato passato come parametro.
        /// </summary>
        /// <param name="fileInput"></param>
        /// <param name="CertificatoFirma"></param>
        public static FirmaDigitale.RisultatoProceduraFirma FirmaFile(FileInfo fileInput, X509Certificate2 CertificatoFirma, RichTextBox _log, string Nominativo = "")
        {
            if (CertificatoFirma == null)
            {
                return null;
            }
            // The working copy is logged under the name dati-atto.xml, the name it has inside the
            // envelope.
            string _fileInput = (fileInput.Name == "dati-atto_IMBUSTATO.xml") ? "dati-atto.xml" : fileInput.Name;
            Utilita.AppendToLogThreadSafe(_log, "Firma di   '" + _fileInput + "'");
            var esito = FirmaDigitale.firmaFile(fileInput, CertificatoFirma, FirmaDigitale.SezioneAgenda.Altro, FirmaDigitale.TipoFirma.CADES);
            switch (esito.FirmaApposta)
            {
                case FirmaDigitale.TipoFirmaEffettuata.Nessuna_AnnullataDaUtente:
                    throw new OperationCanceledException();
                case FirmaDigitale.TipoFirmaEffettuata.Nessuna_PerErrori:
                    throw esito.EccezioneAvvenuta;
                case FirmaDigitale.TipoFirmaEffettuata.Nessuna_GiàFirmato:
                    if (!string.IsNullOrEmpty(Nominativo)) { Nominativo = " (" + Nominativo + ")"; }
                    Utilita.AppendToLogThreadSafe(_log, "   non necessaria. Il file era già stato firmato dal firmatario corrente" + Nominativo + ".\n");
                    // The unsigned input stands in as the result, so callers read FileFirmato the
                    // same way on every non-throwing path.
                    esito.FileFirmato = fileInput;
                    break;
                case FirmaDigitale.TipoFirmaEffettuata.FirmaCADESstandard:
                case FirmaDigitale.TipoFirmaEffettuata.FirmaPADES:
                    Utilita.AppendToLogThreadSafe(_log, "   completata.\n");
                    // The signed output goes into the input's folder; the returned FileInfo is not
                    // kept here, and callers read esito.FileFirmato instead.
                    esito.ScriviSuDisco(fileInput.DirectoryName);
                    break;
                default:
                    throw new System.Exception("Imbustatore.FirmaFile: casistica non gestita. Contattare l'assistenza!");
            }
            return esito;
        }

        /// <summary>
        /// Firma tramite la libreria Bouncy Castle.
        /// </summary>
        /// <param name="file"></param>
        /// <param name="cert"></param>
        /// <returns></returns>
        private static byte[] firmaFileBouncy(FileInfo file, X509Certificate2 cert)
        {
            var hasher = new SHA256Managed();
            // The hash covers the certificate's raw DER encoding, which ties the signature to this
            // exact certificate.
            var certHash = hasher.ComputeHash(cert.RawData);
            var x = new EssCertIDv2(new AlgorithmIdentifier("2.16.840.1.101.3.4.2.1"), certHash);
            var a = new SigningCertificateV2(new EssCertIDv2[] { x });
            var b = new Org.BouncyCastle.Asn1.Cms.Attribute(PkcsObjectIdentifiers.IdAASigningCertificateV2, new DerSet(a));
            var c = new Asn1EncodableVector();
            c.Add(b);
            var d = new Org.BouncyCastle.Asn1.Cms.AttributeTable(c);
            var gen = new It.Branevan.Agenda.CustomizedCrypto.CmsSignedDataGenWithRsaCsp();
            var privateKeyRSA = (System.Security.Cryptography.RSACryptoServiceProvider)cert.PrivateKey;
            var bouncyCert = DotNetUtilities.FromX509Certificate(cert);
            gen.MyAddSigner(privateKeyRSA, bouncyCert, "1.2.840.113549.1.1.1", CmsSignedGenerator.DigestSha256, d, null);
            // The certificate store gives the generator the signer certificate to embed in the
            // output.
            ArrayList certList = new ArrayList();
            certList.Add(bouncyCert);
            X509CollectionStoreParameters coll = new X509CollectionStoreParameters(certList);
            IX509Store s = X509StoreFactory.Create("CERTIFICATE/COLLECTION", coll);
            gen.AddCertificates(s);
            var source = new CmsProcessableFile(file);
            // Passing true encapsulates the file bytes in the SignedData, so the result holds both
            // content and signature.
            var signedData = gen.Generate(source, true);
            return signedData.GetEncoded();
        }

        /// <summary>
        /// crea una copia dl file dati-atto.xml in modo da lavorare su quella. Questo evita di perdere le modifiche VALORIZZAZIONI
        /// effettuate dal professionista
        /// </summary>
        /// <param name="DatiAttoOriginale"></param>
        /// <returns></returns>
        private FileInfo DuplicaDatiAttoXml(FileInfo DatiAttoOriginale)
        {
            try
            {
                string NomeFileDestinatario = Path.Combine(DatiAttoOriginale.DirectoryName, "dati-atto_IMBUSTATO.xml");
                File.Copy(DatiAttoOriginale.FullName, NomeFileDestinatario, true);
                return new FileInfo(NomeFileDestinatario);
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(LogType.Imbustamento, ex, false);
                throw;
            }
        }


        /// <summary>
        /// Crea la busta PCT nella cartella passata come argomento del BackgroundWorker (e.Argument).
        /// In e.Result restituisce i file da spedire via PEC: atto.enc e InfoInoltro.xml
        /// </summary>
        public void creaBusta(object sender, DoWorkEventArgs e)
        {
            BackgroundWorker worker = (BackgroundWorker)sender;
            dirOutput = (DirectoryInfo)e.Argument;
            Ruolo_DatiAtto = ruolo;

            // Runs first so that AttoPrincipale.file already points to the file carrying every
            // extra signature when it is attached.
            FirmaMultiplaAttoPrincipale();
            // Only attachments without an ID get a new one; IDs already set are kept, so the IDs
            // written earlier into dati-atto still match.
            foreach (AllegatoBusta a in allegati.Where(a => string.IsNullOrEmpty(a.contentID)))
            {
                a.contentID = Comuni.generaID();
            }
            // First throws InvalidOperationException when the list has no main act.
            RefId_AttoPrincipale_DC = allegati.First(a => a.Tipologia == TipologiaAllegato.AttoPrincipale).contentID;
            worker.ReportProgress(2);

            // Both text patches run before the XML is loaded in compilaIndiceBusta, so the loaded
            // document already has the final IDs.
            SostituisciIdTempAllegatoConGuid(datiAttoXml.FullName);
            EliminaNodoOggettoIfValoreIsNULL(datiAttoXml.FullName);
            // The new index format is detected by a plain substring test on the whole file text,
            // not by parsing.
            bool indiceBustaNuovo = File.ReadAllText(datiAttoXml.FullName).Contains("IndiceBusta");
            if (indiceBustaNuovo)
            {
                compilaIndiceBusta();
            }
            if (VariabiliGlobali.CreaDepositiComplementari)
            {
                // Stored globally for code elsewhere that writes complementary envelopes next to
                // the main folder.
                VariabiliGlobali.destinationPath_DepComplementare = dirOutput.Parent.FullName;
                // Writes the DB rows and folders that creaEMLDaCrittare and the loop below read
                // for the complementary envelopes.
                InserisciDepositoComplementare();
            }
            // Signing happens after every edit to the working copy; a change made after this line
            // would not be in the signed file.
            datiAttoXmlFirmato = FirmaFile(datiAttoXml, certMittente, _log).FileFirmato;

            // With no envelope number given, creaEMLDaCrittare builds the main envelope from
            // datiAttoXmlFirmato into dirOutput.
            FileInfo attoEnc = CrittaEML(creaEMLDaCrittare(worker, indiceBustaNuovo), dirOutput.FullName);
            FileInfo infoInoltro = scriviInfoInoltro();
            // busta.eml is written to dirOutput, but its FileInfo is not part of e.Result.
            creaEMLFinale(attoEnc, infoInoltro);

            if (VariabiliGlobali.CreaDepositiComplementari)
            {
                // Every complementary envelope reuses the dati-atto signed for the main one.
                DatiAttoDepComplXmlFirmato = datiAttoXmlFirmato;
                // One atto.enc and one InfoInoltro.xml are written per envelope number found in
                // the DB, each in a sibling folder named after the number; the main envelope is
                // skipped because it was built above. No busta.eml is made for these folders.
                foreach (DataRow drBusta in DBUtils.GetBusteDepositoComplementare().Rows)
                {
                    long NumBusta = Convert.ToInt64(drBusta["NumeroBusta"]);
                    if (NumBusta != IdPct)
                    {
                        string dirBusta = Path.Combine(dirOutput.Parent.FullName, NumBusta.ToString());
                        CrittaEML(creaEMLDaCrittare(worker, indiceBustaNuovo, NumBusta), dirBusta);
                        scriviInfoInoltro_DepositoComplementare(dirBusta);
                    }
                }
            }
            worker.ReportProgress(100);
            e.Result = new FileInfo[] { attoEnc, infoInoltro };
        }

        /// <summary>
        /// Salva l'EML in atto.eml e lo critta (CMS enveloped data) con il certificato dell'ufficio in atto.enc
        /// </summary>
        private FileInfo CrittaEML(MailBuilder builder, string cartella)
        {
            string attoEml = Path.Combine(cartella, "atto.eml");
            builder.Create().Save(attoEml);
            CmsEnvelopedDataGenerator gen = new CmsEnvelopedDataGenerator();
            gen.AddKeyTransRecipient(DotNetUtilities.FromX509Certificate(certTribunale));
            CmsEnvelopedData crittato = gen.Generate(new CmsProcessableFile(new FileInfo(attoEml)), CmsEnvelopedGenerator.DesEde3Cbc);
            FileInfo attoEnc = new FileInfo(Path.Combine(cartella, "atto.enc"));
            File.WriteAllBytes(attoEnc.FullName, crittato.GetEncoded());
            return attoEnc;
        }

        #region DEPOSITO COMPLEMENTARE

        /// <summary>
        /// Aggiunge destinatari e/o mittente ed inoltre imposta il campo Oggetto per 
        /// l'invio in chiaro della busta
        /// </summary>
        /// <param name="codPratica"></param>
        /// <param name="idPCT"></param>
        /// <param name="emailMittente"></param>
        /// <param name="nomeMittente"></param>
        /// <param name="emailDestinatario"></param>
        /// <param name="oggetto"></param>
        public static void AggiungiDatiAllaBustaInChiaro(long codPratica, long idPCT, string emailMittente, string nomeMittente, string emailDestinatario, string oggetto)
        {
            string FileAttoEml = Path.Combine(Utilita.GetFolderPCT(codPratica, idPCT, false), "atto.eml");

            if (!File.Exists(FileAttoEml))
            {
                return;
            }

            MailBuilder builder = new MailBuilder();
            IMail email = builder.CreateFromEmlFile(FileAttoEml);
            email.Subject = oggetto;
            //Aggiungo il mittente e il destinatario per l'invio in chiaro
            email.Sender = new Limilabs.Mail.Headers.MailBox(emailMittente, nomeMittente);
            email.From.Add(email.Sender);
            // ParseOne reads the one address to add from the destination string.
            email.To.Add(new Limilabs.Mail.Headers.MailAddressParser().ParseOne(emailDestinatario));
            email.Save(FileAttoEml);
        }
        #endregion

        /// <summary>
        /// Crea i contenuti MIME collegando l'atto crittato e infoInoltro.xml
        /// e salva il tutto in un file busta.eml
        /// </summary>
        /// <returns></returns>
        private FileInfo creaEMLFinale(FileInfo attoEnc, FileInfo infoInoltro)
        {
            MailBuilder builder = new MailBuilder();
            MimeData attInfoInoltro = builder.AddAttachment(infoInoltro.FullName);

            //Imposto la versione non encodata per aprire correttamente xml con estensione eml
            attInfoInoltro.FileName = infoInoltro.Name;
            attInfoInoltro.ContentLocation = infoInoltro.Name;
            attInfoInoltro.ContentTransferEncoding = MimeEncoding.Bit7;
            attInfoInoltro.ContentId = infoInoltro.Name;
            attInfoInoltro.ContentType = ContentType.TextXml;

            MimeData MIMEatto;
            MIMEatto = builder.AddAttachment(attoEnc.FullName);
            MIMEatto.FileName = attoEnc.Name;
            MIMEatto.ContentLocation = attoEnc.Name;
            MIMEatto.ContentId = attoEnc.Name;
            MIMEatto.ContentType = ContentType.ApplicationOctetStream;

            FileInfo busta = new FileInfo(dirOutput.FullName + "\\busta.eml");
            builder.Create().Save(busta.FullName);

            return busta;
        }

        /// <summary>
        /// Crea un file infoInoltro.xml contenete le informazioni sul mittente del pct
        /// </summary>
        /// <returns></returns>
        private FileInfo scriviInfoInoltro()
        {
            StringBuilder infoInoltroEnc = new StringBuilder(System.IO.File.ReadAllText(Application.StartupPath + "\\Modelli\\InfoInoltro.xml"));

            infoInoltroEnc.Replace("$RUOLO", ruolo);
            infoInoltroEnc.Replace("$COD_FISC", codFiscale.ToUpper());
            infoInoltroEnc.Replace("$COD_UFF", codUfficio);
            infoInoltroEnc.Replace("$ID_MSG", Guid.NewGuid().ToString("D"));

            File.WriteAllText(dirOutput.FullName + "\\InfoInoltro.xml", infoInoltroEnc.ToString());
            return new FileInfo(dirOutput.FullName + "\\InfoInoltro.xml");
        }

        /// <summary>
        /// Esegue la firma digitale dell'Atto Principale, qualora siano stai indicati professioniti aggiuntivi
        /// </summary>
        private void FirmaMultiplaAttoPrincipale()
        {
            if (FirmatariAggiuntiviAttoPrincipale.Count == 0)
            {
                return;
            }

            AllegatoBusta AttoPrincipale = allegati.First(All => All.Tipologia == TipologiaAllegato.AttoPrincipale);
            foreach (Avvocato Avv in FirmatariAggiuntiviAttoPrincipale)
            {
                Utilita.AppendToLogThreadSafe(_log, "Attendo il dispositivo di firma di: " + Avv.Nominativo);
                AttoPrincipale.file = FirmaAttoPrincipale(AttoPrincipale.file, Avv);
            }
        }

        /// <summary>
        /// Firma l'atto principale con il certificato di un utente
        /// </summary>
        /// <param name="AttoPrincipale">Il file dell'atto che si vuole firmare</param>
        /// <param name="Avv">Il professionista firmatario</param>
        /// <returns></returns>
        private FileInfo FirmaAttoPrincipale(FileInfo AttoPrincipale, Avvocato Avv)
        {
            X509Certificate2 certificatoAvvFirmatarioAttoPrincipale;
            // This starting value is always overwritten on the first pass of the loop.
            FirmaDigitale.RisultatoVerificaCertificato risVerificaCertificato = FirmaDigitale.RisultatoVerificaCertificato.AnnullaOperazione;
            do
            {
                FirmaDigitale.ChiediSmartCardUtente(Avv.Nominativo);

                bool isInterruttoDaUtente = false;
                certificatoAvvFirmatarioAttoPrincipale = FirmaDigitale.GetCertificatoFirma(out isInterruttoDaUtente);
                if (isInterruttoDaUtente)
                {
                    throw new OperationCanceledException();
                }

                if (certificatoAvvFirmatarioAttoPrincipale != null)
                {
                    if (certificatoAvvFirmatarioAttoPrincipale.SerialNumber != null)
                    {
                        Utilita.AppendToLogThreadSafe(_log, "\nCodice seriale del certificato selezionato: " + certificatoAvvFirmatarioAttoPrincipale.SerialNumber);
                    }
                    Utilita.AppendToLogThreadSafe(_log, "\nSoggetto legato al certificato: " + certificatoAvvFirmatarioAttoPrincipale.Subject);
                    Utilita.AppendToLogThreadSafe(_log, "\n\n");
                }
                else
                {
                    Utilita.AppendToLogThreadSafe(_log, "\nERRORE durante le operazioni preliminari all'imbustamento: Impossibile trovare un certificato valido\n");
                    throw new Exception(FirmaDigitale.EccezioneCertificatoNonTrovato);
                }

                // The certificate is checked against the fiscal code of the signer the prompt was
                // shown for.
                risVerificaCertificato = FirmaDigitale.VerificaCertificato(certificatoAvvFirmatarioAttoPrincipale, Avv.CodiceFiscale, _log);
            } while (risVerificaCertificato == FirmaDigitale.RisultatoVerificaCertificato.NoRichiediNuovamenteSmartCard);

            // Reached only once the check has stopped asking for a new card.
            if (risVerificaCertificato == FirmaDigitale.RisultatoVerificaCertificato.AnnullaOperazione)
            {
                throw new OperationCanceledException();
            }

            var esito = FirmaDigitale.firmaFile(AttoPrincipale, certificatoAvvFirmatarioAttoPrincipale, FirmaDigitale.SezioneAgenda.Altro, FirmaDigitale.TipoFirma.CADES);
            if (esito.FirmaApposta == FirmaDigitale.TipoFirmaEffettuata.Nessuna_GiàFirmato)
            {
                Utilita.AppendToLogThreadSafe(_log, "\nIl certificato di " + Avv.Nominativo + " era già stato utilizzato per firmare l'atto principale.\n\n");
                return AttoPrincipale;//In questo caso, il file AttoPrincioale non viene modificato
            }
            FileInfo FileAttoPrincipaleFirmato = esito.ScriviSuDisco(AttoPrincipale.DirectoryName);
            Utilita.AppendToLogThreadSafe(_log, "Atto principale firmato da: " + Avv.Nominativo + "\n\n");

            return FileAttoPrincipaleFirmato;
        }

        /// <summary>
        /// Crea l'indice busta con il formato 1.0 (testuale)
        /// </summary>
        private AllegatoBusta creaVecchioIndice()
        {
            //header
            StringBuilder sb = new StringBuilder(2000);
            sb.AppendLine("<?xml version='1.0'?>");
            sb.AppendLine("<!DOCTYPE IndiceBusta SYSTEM \"IndiceBusta.dtd\">");
            sb.AppendLine("<IndiceBusta>");

            //attoprincipale
            AllegatoBusta attoPrincipale = allegati.Single(a => a.Tipologia == TipologiaAllegato.AttoPrincipale);
            sb.Append("\t<Atto Nome=\"" + WebUtility.HtmlEncode(attoPrincipale.file.Name));
            sb.AppendLine("\" ID=\"" + attoPrincipale.contentID + "\"/>");

            //Allegati   
            foreach (AllegatoBusta a in allegati.Where(a => a.Tipologia != TipologiaAllegato.AttoPrincipale).OrderBy(a => a.Tipologia))
            {
                sb.Append("\t<Allegato Nome=\"" + WebUtility.HtmlEncode(a.file.Name));
                sb.Append("\" Tipo=\"" + a.Tipologia.toOldTipoGiustizia());
                sb.AppendLine("\" ID=\"" + a.contentID + "\"/>");
            }

            //Chiusura
            sb.AppendLine("</IndiceBusta>");
            FileInfo file = new FileInfo(dirOutput + "\\IndiceBusta.xml");
            using (TextWriter writer = new StreamWriter(file.FullName))
            {
                writer.Write(sb.ToString());
            }

            return new AllegatoBusta(file, TipologiaAllegato.IndiceBustaXml, TipoFileAllegato.CopiaInformatica, false, false, "IndiceBusta.xml");
        }

        /// <summary>
        /// Ottiene il prefisso dall'namespace
        /// </summary>
        /// <param name="NameSpace"></param>
        /// <returns></returns>
        private string GetPrefix(string NameSpace, string AbsolutePathFile)
        {
            foreach (string line in File.ReadLines(AbsolutePathFile))
            {
                int IndxVirgolette = line.IndexOf(NameSpace);
                if (IndxVirgolette > -1)
                {
                    string sKey = line.Substring(0, IndxVirgolette);
                    string sApp = "xmlns:";
                    string sPrefix = sKey.Substring(sKey.LastIndexOf(sApp) + sApp.Length);
                    return sPrefix.Substring(0, sPrefix.IndexOf("="));
                }
            }
            return "";
        }

        /// <summary>
        /// indice busta XML MOD 3.3.1
        /// </summary>
        private void compilaIndiceBusta()
        {
            string NS_Prefix = GetPrefix(NS_ALLEGATI, datiAttoXml.FullName);

            XmlDocument DatiAtto = new XmlDocument();
            // With no resolver, external DTDs and entities are not fetched while the document
            // loads.
            DatiAtto.XmlResolver = null;
            //Se il namespace degli allegati non è dichiarato nel file
            if (string.IsNullOrWhiteSpace(NS_Prefix))
            {
                // The declaration is added under this fixed prefix only because the file did not
                // already declare the namespace.
                NS_Prefix = "ALL"; //namespace di default per gli allegati

                //Carico il contenuto del file e aggiungo il namespace per gli allegati direttamete nell'xml, instanziando poi l'oggetto Xmldoc
                StringBuilder DatiAttoContent;
                using (TextReader streamReader = new StreamReader(datiAttoXml.FullName, new UTF8Encoding(false)))
                {
                    DatiAttoContent = new StringBuilder(streamReader.ReadToEnd());
                }
                // The declaration is inserted in front of every "xmlns=" in the text, so each
                // element that declares a default namespace also gets this prefix.
                DatiAttoContent.Replace("xmlns=", "xmlns:" + NS_Prefix + "=\"http://schemi.processotelematico.giustizia.it/tipi/allegati/v1\" xmlns=");
                DatiAtto.Load(new StringReader(DatiAttoContent.ToString()));
            }
            else
            {
                DatiAtto.Load(datiAttoXml.FullName);
            }
            // The index is found by its local name in any namespace: the wizard writes it with
            // the prefix its namespace gets ("N1" when imported, none in the root's namespace).
            XmlNodeList indices = DatiAtto.GetElementsByTagName("IndiceBusta", "*");
            // If the file holds no IndiceBusta element, this is null and the next line throws.
            XmlNode indice = indices[0];

            if (indice.ChildNodes.Count > 0)
            {
                // On an element, RemoveAll also drops its attributes, not just its children.
                indice.RemoveAll();
            }

            // Entries follow the order of the attachments list.
            foreach (AllegatoBusta att in allegati)
            {
                AggiungiAllegatoToIndice(DatiAtto, indice, NS_Prefix, att, allegati);
            }

            // Merges adjacent text nodes before the document is saved.
            DatiAtto.Normalize();
            using (TextWriter writer = new StreamWriter(datiAttoXml.FullName, false, new UTF8Encoding(false)))
            {
                DatiAtto.Save(writer);
            }
        }

        /// <summary>
        /// Aggiunge l'allegato all'indice busta e, qualora si tratti di conformità, anche i vari sotto allegati
        /// </summary>
        /// <param name="DatiAtto"></param>
        /// <param name="Indice"></param>
        /// <param name="Prefix"></param>
        /// <param name="Allegato"></param>
        private void AggiungiAllegatoToIndice(XmlDocument DatiAtto, XmlNode Indice, string Prefix, AllegatoBusta Allegato, IList<AllegatoBusta> ElencoAllegati)
        {
            if (Allegato != null)
            {
                // The element is created in the allegati namespace under the prefix found or added
                // by compilaIndiceBusta.
                XmlElement nodoAllegato = DatiAtto.CreateElement(Prefix, Allegato.Tipologia.GetNomeIndiceBusta(), Imbustatore.NS_ALLEGATI);
                nodoAllegato.SetAttribute("id", Allegato.contentID);
                if (VariabiliGlobali.CreaDepositiComplementari)
                {
                    // The DB table is read again for each attachment checked.
                    if (IsDepositoComplementare(DBUtils.GetDepositoComplementare(0), Allegato.contentID))
                    {
                        nodoAllegato.SetAttribute("complementare", "true");
                    }
                }
                if (Allegato.SoggettiNotificati != null)
                {
                    foreach (SoggettoNotificato sn in Allegato.SoggettiNotificati)
                    {
                        XmlElement nodoNotificato = DatiAtto.CreateElement(Prefix, "SoggettoNotificato", Imbustatore.NS_ALLEGATI);
                        nodoNotificato.SetAttribute("codiceFiscale", sn.CodiceFiscale);
                        nodoNotificato.SetAttribute("indirizzoPec", sn.IndirizzoPEC);
                        nodoNotificato.SetAttribute("pubblicoElenco", sn.RegistroIndirizzoPec.ToTextAsXSD());
                        nodoAllegato.AppendChild(nodoNotificato); //appendo il nuovo figlio al padre
                    }
                }
                if (Allegato.Tipologia == TipologiaAllegato.AttestazioneConformità)
                {
                    // Every conforming attachment in the whole list is nested under each
                    // attestazione element, not only under one of them.
                    IEnumerable<AllegatoBusta> AllegatiConformi = ElencoAllegati.Where(Att => Att.Conformità == true);
                    foreach (AllegatoBusta Att in AllegatiConformi)
                    {
                        XmlElement nodoAllegatoConforme = DatiAtto.CreateElement(Prefix, "AllegatoConforme", Imbustatore.NS_ALLEGATI);
                        nodoAllegatoConforme.SetAttribute("id", Att.contentID);

                        if (VariabiliGlobali.CreaDepositiComplementari)
                        {
                            if (IsDepositoComplementare(DBUtils.GetDepositoComplementare(0), Att.contentID))
                            {
                                nodoAllegatoConforme.SetAttribute("complementare", "true");
                            }
                        }

                        nodoAllegato.AppendChild(nodoAllegatoConforme);
                    }
                }
                Indice.AppendChild(nodoAllegato);
            }
        }

        /// <summary>
        /// Nel caso di atti di conformità, viene utilizzato un ID temporaneo che non viene modificato successivamente al momento della firma.
        /// Questo metodo quindi va a sostituirlo con il ContentID che è un GUID valido
        /// </summary>
        /// <param name="DatiAttoPath"></param>
        private void SostituisciIdTempAllegatoConGuid(string DatiAttoPath)
        {
            string DatiAtto = File.ReadAllText(DatiAttoPath);
            var DatiAttoOriginalLength = DatiAtto.Length;

            if (DatiAtto.IndexOf("IdAllegatoTemp_ALE") > 0)
            {
                // Attachments with no temporary reference are left out, so an empty string is
                // never used as a search value.
                List<AllegatoBusta> AllegatiNonVuoti = allegati.Where(All => !string.IsNullOrWhiteSpace(All.IdRefXml)).ToList();
                foreach (AllegatoBusta al in AllegatiNonVuoti)
                {
                    DatiAtto = DatiAtto.Replace(al.IdRefXml, al.contentID);
                }

                //Va riscritto soltanto se ha subito delle modifiche. Se non ci sono allegati di conformità, la lunghezza della stringa rimane la stessa
                if (DatiAttoOriginalLength != DatiAtto.Length)
                {
                    File.WriteAllText(DatiAttoPath, DatiAtto);
                }
            }
        }

        /// <summary>
        /// Metodo straordinario per un baco di CONSIP. Qualora l'atto principale non fosse firmato
        /// digitalmente e CONSIP lo considera nullo, il tag <Oggetto xsi:nil="true" /> deve essere
        /// rimosso. Lasciandolo valorizzato con "NULL", la procedura funziona correttamente.
        /// C'è comunque da precisare che se un'atto non è firmato digitalmente, non è possibile eseguire
        /// alcun deposito telematico (Art.27). Tuttavia, per futura prospettive di gestione eesperienza con il RUD, 
        /// il tag viene rimosso
        /// </summary>
        /// <param name="DatiAttoPath"></param>
        private void EliminaNodoOggettoIfValoreIsNULL(string DatiAttoPath)
        {
            try
            {
                List<string> DatiXmlAttuale = File.ReadLines(DatiAttoPath).ToList();
                bool IsCambiato = false;

                for (int cont = 0; cont < DatiXmlAttuale.Count; cont++)
                {
                    if (DatiXmlAttuale[cont].Contains("Oggetto>NULL<"))
                    {
                        DatiXmlAttuale.RemoveAt(cont);
                        IsCambiato = true;
                        break;
                    }
                }

                //Se ha subito delle modifiche, solo allora riscrive il file
                if (IsCambiato)
                {
                    File.WriteAllLines(DatiAttoPath, DatiXmlAttuale);
                }
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(LogType.Imbustamento, ex, false);
                throw;
            }
        }

        /// <summary>
        /// Crea l'EML finale prima della crittatura
        /// </summary>
        /// <param name="worker"></param>
        /// <returns></returns>
        private MailBuilder creaEMLDaCrittare(BackgroundWorker worker, bool indiceBustaNuovo, long NumeroBusta = 0)
        {
            FileInfo infoInoltroEnc = new FileInfo(dirOutput.Parent.FullName + "\\" + IdPct + "\\IndiceAllegatiComplementari.txt");
            FileInfo dirOutpFile;
            if (NumeroBusta == 0)
            {
                NumeroBusta = IdPct;
                dirOutpFile = datiAttoXmlFirmato;
            }
            else
            {
                dirOutpFile = DatiAttoDepComplXmlFirmato;
            }

            MailBuilder builder = new MailBuilder();

            long len = 0;
            foreach (AllegatoBusta a in allegati)
            {
                len += a.file.Length;
            }
            len += datiAttoXml.Length;

            int prog = 5;

            MimeData MIMEdatiattoXmlFirmato = builder.AddAttachment(dirOutpFile.FullName);
            // The part is named dati-atto.xml in the message, while its content location keeps the
            // real file name.
            MIMEdatiattoXmlFirmato.FileName = dirOutpFile.Name.Replace("dati-atto_IMBUSTATO.xml", "dati-atto.xml");
            MIMEdatiattoXmlFirmato.ContentLocation = dirOutpFile.Name;
            MIMEdatiattoXmlFirmato.ContentType = ContentType.ApplicationOctetStream;            // campo content-type
            // The content ID follows the index format, matching how the index refers to the
            // dati-atto part.
            MIMEdatiattoXmlFirmato.Headers["Content-ID"] = (indiceBustaNuovo == true) ? "DatiAtto.xml" : "dati-atto.xml"; // campo content-id
            MIMEdatiattoXmlFirmato.ContentTransferEncoding = MimeEncoding.Base64;                //campo content transfert enconding
            prog += (int)(datiAttoXml.Length * 45 / (len * 100));
            worker.ReportProgress(prog);

            MimeData MIMEallegato;

            // Read once per call and used for every attachment test below.
            DataTable dtDepCompl = DBUtils.GetDepositoComplementare(0);

            foreach (AllegatoBusta a in allegati)
            {
                bool isAddAllegatoRichiesto = true;
                // Without complementary deposits every attachment is included.
                if (VariabiliGlobali.CreaDepositiComplementari)
                {
                    isAddAllegatoRichiesto = false;
                    foreach (DataRow drC in dtDepCompl.Rows)
                    {
                        // An attachment goes in when a row ties its ID to this envelope number;
                        // the main act goes into every envelope whether or not it has a row.
                        if ((((int)drC["NumeroBusta"] == NumeroBusta) && (a.contentID == drC["IdAllegato"].ToString())) || (a.contentID == RefId_AttoPrincipale_DC))
                        {
                            isAddAllegatoRichiesto = true;
                        }
                    }
                }
                if (isAddAllegatoRichiesto)
                {
                    MIMEallegato = builder.AddAttachment(a.file.FullName);
                    MIMEallegato.FileName = a.file.Name;
                    MIMEallegato.ContentLocation = a.file.Name;
                    MIMEallegato.ContentType = InvioMail.GetContentType(a.file);                    // campo content-type
                    MIMEallegato.Headers["Content-ID"] = a.contentID;                               // campo content-id
                    
                    // .eml attachments keep the library's default transfer encoding; every other
                    // file is base64.
                    if (a.file.Extension.ToLowerInvariant() != ".eml")
                    {
                        MIMEallegato.ContentTransferEncoding = MimeEncoding.Base64;                 //campo content transfert enconding
                    }

                    prog += (int)(a.file.Length * 45 / (len * 100));
                    worker.ReportProgress(prog);
                }
            }

            string NomeFileDatiAtto = (indiceBustaNuovo == true) ? "DatiAtto.xml" : "dati-atto.xml"; // campo content-id
            if (indiceBustaNuovo == false)
            {
                AllegatoBusta DatiAtto = new AllegatoBusta(dirOutpFile, TipologiaAllegato.DatiAtto, TipoFileAllegato.CopiaInformatica, false, false, NomeFileDatiAtto);
                // Added only for the index build below and removed right after, so the old index
                // lists dati-atto while later passes see the list unchanged.
                allegati.Add(DatiAtto);

                AllegatoBusta indice = creaVecchioIndice();
                MimeData MIMEindice = builder.AddAttachment(indice.file.FullName);
                MIMEindice.FileName = indice.file.Name;
                MIMEindice.ContentType = ContentType.TextXml;
                MIMEindice.Headers["Content-ID"] = indice.contentID;
                // The old index is plain XML text and is sent with 7-bit encoding.
                MIMEindice.ContentTransferEncoding = MimeEncoding.Bit7;

                allegati.Remove(DatiAtto);
            }

            return builder;
        }

        /// <summary>
        /// Splits the attachments among envelopes and records each placement in the DB under one
        /// new shared reference. The main act, nota di iscrizione a ruolo and procura always go
        /// into the first envelope (IdPct, type P). Each later pass over the list fills one
        /// envelope until the estimated size would pass 30 MB, and the next pass asks the DB for a
        /// new envelope number. A folder with an Allegati subfolder is made for each envelope, and
        /// the text index is written at the end.
        /// </summary>
        private void InserisciDepositoComplementare()
        {
            // New shared reference for all rows written in this run.
            VariabiliGlobali.RefId_Complemetare = Guid.NewGuid().ToString("N");
            long NumBusta = IdPct;
            string TipoBusta = "P";
            string idAllegati = string.Empty;


            /**
             * INSERISCO GLI ID DEGLI ALLEGATI DELLA BUSTA INZIALE NEL DB
             */
            long Sizedeocumenti = 0;
            // Counts the attachments placed so far: it starts at the number of fixed documents,
            // and the loop ends once it reaches the list size.
            int countByteAllegatiBusta = 0;
            bool IsAltriDocumenti = false;
            foreach (AllegatoBusta att in allegati.Where(a => a.Tipologia == TipologiaAllegato.AttoPrincipale
                                                            || a.Tipologia == TipologiaAllegato.NotaIscrizioneRuolo
                                                            || a.Tipologia == TipologiaAllegato.ProcuraLiti))
            {
                DBUtils.InserisciAllegatoDepositoComplemetare(att.contentID, NumBusta, TipoBusta, IdPct, VariabiliGlobali.RefId_Complemetare, VariabiliGlobali.sAmbiente, codUfficio, Ruolo_DatiAtto, att.Tipologia.ToString(), "", "", "");
                // Placed IDs are tracked in a dash-joined string, which the passes below check to
                // skip attachments already placed.
                idAllegati += att.contentID + "-";
                Sizedeocumenti += att.file.Length;
                countByteAllegatiBusta += 1;
            }
            /* FINE INSERIMENTO */
            for (int i = countByteAllegatiBusta; i < allegati.Count;)
            {
                foreach (AllegatoBusta att in allegati)
                {
                    // The new envelope is created here, inside the foreach, so it is allocated
                    // before any attachment in the same pass is tested against the reset
                    // size counter.
                    if (IsAltriDocumenti)
                    {
                        string sAmbiente;
                        // The code passed to the DB depends only on whether the environment is
                        // SIECIC.
                        if (VariabiliGlobali.sAmbiente == "SIECIC")
                        {
                            sAmbiente = "23";
                        }
                        else
                        {
                            sAmbiente = "22";
                        }

                        // The DB returns the number of the newly created envelope, which later
                        // placements and folders use.
                        NumBusta = DBUtils.InsertDepositoComplementareInPCT(CodicePratica, sAmbiente, IdPct);
                        IsAltriDocumenti = false;
                    }
                    if (!idAllegati.Contains(att.contentID))
                    {
                        // Example: with 10 MB already placed and a 12 MB file, 23,068,672 bytes ×
                        // 1.365 = 31,488,737, which is above 31,457,280, so the file waits for the
                        // next envelope.
                        double Size = (Sizedeocumenti + att.file.Length) * 1.365; // 30MB = 31.457.280
                        // An envelope with nothing counted yet accepts the attachment whatever its
                        // size, so an oversized file still gets its own envelope and the loop
                        // keeps advancing.
                        if (Size < 31457280d || Sizedeocumenti == 0)
                        {   //Imposto TipoBusta a "C" per tutti gli allegati secondari delle buste dalla seconda in poi
                            // Once the envelope number differs from IdPct the type stays C for
                            // every later placement.
                            if (NumBusta != IdPct)
                            {
                                TipoBusta = "C";
                            }

                            if (att.Tipologia == TipologiaAllegato.NotificaAccettazione)
                            {
                                // A notification acceptance gets one DB row per notified subject
                                // but counts as one placed attachment.
                                foreach (SoggettoNotificato sn in att.SoggettiNotificati)
                                {
                                    DBUtils.InserisciAllegatoDepositoComplemetare(att.contentID, NumBusta, TipoBusta, IdPct, VariabiliGlobali.RefId_Complemetare, VariabiliGlobali.sAmbiente, codUfficio, Ruolo_DatiAtto, att.Tipologia.ToString(), sn.CodiceFiscale, sn.IndirizzoPEC, sn.RegistroIndirizzoPec.ToTextAsXSD());
                                }
                            }
                            else
                            {
                                DBUtils.InserisciAllegatoDepositoComplemetare(att.contentID, NumBusta, TipoBusta, IdPct, VariabiliGlobali.RefId_Complemetare, VariabiliGlobali.sAmbiente, codUfficio, Ruolo_DatiAtto, att.Tipologia.ToString(), "", "", "");
                            }

                            idAllegati = idAllegati + att.contentID + "-";
                            ++i;
                            Sizedeocumenti += att.file.Length;
                        }
                    }
                    // Runs on every iteration, so the folders for the current envelope, the first
                    // one included, exist before the envelopes are built.
                    if (!Directory.Exists(dirOutput.Parent.FullName + "/" + NumBusta))
                    {
                        Directory.CreateDirectory(dirOutput.Parent.FullName + "/" + NumBusta);
                    }
                    if (!Directory.Exists(dirOutput.Parent.FullName + "/" + NumBusta + "/Allegati"))
                    {
                        Directory.CreateDirectory(dirOutput.Parent.FullName + "/" + NumBusta + "/Allegati");
                    }
                }
                // After a full pass the next pass begins with a new envelope and an empty size
                // count.
                IsAltriDocumenti = true;
                Sizedeocumenti = 0;
            }
            // Runs after every placement is in the DB, since the index is built from those rows.
            ScriviFileTxt();
        }

        /// <summary>
        /// True when any DB row lists this content ID under an envelope number other than IdPct,
        /// meaning the attachment travels in a complementary envelope.
        /// </summary>
        private bool IsDepositoComplementare(DataTable dtDepCompl, string contentId)
        {
            foreach (DataRow drC in dtDepCompl.Rows)
            {
                if (((int)drC["NumeroBusta"] != IdPct) && (contentId == drC["IdAllegato"].ToString()))
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Same template fill as scriviInfoInoltro but written into the given envelope folder, with
        /// its own new message GUID.
        /// </summary>
        private FileInfo scriviInfoInoltro_DepositoComplementare(string dirOutputDC)
        {
            StringBuilder infoInoltroEnc = new StringBuilder(System.IO.File.ReadAllText(Application.StartupPath + "\\Modelli\\InfoInoltro.xml"));

            infoInoltroEnc.Replace("$RUOLO", ruolo);
            infoInoltroEnc.Replace("$COD_FISC", codFiscale.ToUpper());
            infoInoltroEnc.Replace("$COD_UFF", codUfficio);
            infoInoltroEnc.Replace("$ID_MSG", Guid.NewGuid().ToString("D"));

            File.WriteAllText(dirOutputDC + "\\InfoInoltro.xml", infoInoltroEnc.ToString());
            return new FileInfo(dirOutputDC + "\\InfoInoltro.xml");
        }

        /// <summary>
        /// Appends to IndiceAllegatiComplementari.txt in the main envelope folder rather than
        /// overwriting it, so a second run adds a second listing. For each DB row it writes a line
        /// with an envelope counter and the name of each attachment whose content ID matches the
        /// row.
        /// </summary>
        private void ScriviFileTxt()
        {
            long cont = 0;
            long currBusta = 0;
            bool IsPrimoAllegato = true;

            string percorso = dirOutput.Parent.FullName + "\\" + IdPct + "\\IndiceAllegatiComplementari.txt";
            DataTable dtDepCompl = DBUtils.GetDepositoComplementare(0);

            using (System.IO.StreamWriter file = System.IO.File.AppendText(percorso))
            {
                //Scrivo l'indice degli allegati
                foreach (DataRow drC in dtDepCompl.Rows)
                {
                    // The counter goes up whenever the envelope number differs from the previous
                    // row's. Example: rows for envelopes 100, 100, 101 give 1, 1, 2. It counts in
                    // steps only if the rows come grouped by envelope.
                    if (currBusta != (int)drC["NumeroBusta"])
                    {
                        cont++;
                        currBusta = (int)drC["NumeroBusta"];
                    }
                    foreach (AllegatoBusta att in allegati)
                    {
                        if (att.contentID == drC["IdAllegato"].ToString())
                        {
                            file.WriteLine("      " + cont + "        " + att.file.Name);
                        }
                    }
                }
            }
        }
    }
}
