/*
 * Builds a PCT envelope ("busta") from the data collected in the GuidaAdAlbero wizard, logging
 * each step into a rich text box. iniziaImbustamento first matches the signing certificate against
 * the selected firmatario. It then signs or copies the main act and the attachments on the UI
 * thread, which fills the first half of the progress bar. creaBusta passes the resulting list to
 * an Imbustatore running on a BackgroundWorker, whose progress fills the second half.
 * workerImbComplete records the outcome and fills daSpedire, which _btnInviaEmail_Click needs
 * before it can send the main envelope and any complementary deposits. The global
 * ImbustamentoPCTinCorso flag is raised at the start of a run and cleared on the error paths and
 * when the worker completes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Windows.Forms;
using static PCTAlbero.Imbustamento;
using PCTLib;
using System.Drawing.Imaging;
using Utilities;
using static Utilities.VarUtilities;
using StringExtensions = Utilities.StringExtensions;
using DevComponents.DotNetBar;

namespace PCTAlbero
{
    public partial class Esito : UserControl
    {
        /// <summary>
        /// Icon shown in _imgFinale when the worker completes without error and without
        /// cancellation.
        /// </summary>
        private Image Risultato_Successo;
        /// <summary>
        /// Icon shown in _imgFinale when the run ends with an error or is cancelled from the smart
        /// card prompt.
        /// </summary>
        private Image Risultato_Fallito;
        #region variabili
        /// <summary>
        /// Wizard that owns this control; supplies the PCT folders, the signer and sender combos,
        /// the attachment grid and the Dati record used throughout.
        /// </summary>
        private GuidaAdAlbero _albero;
        /// <summary>
        /// Files produced by the worker (its e.Result); stays null until a successful run, and
        /// _btnInviaEmail_Click refuses to send while it is null.
        /// </summary>
        IList<System.IO.FileInfo> daSpedire;
        /// <summary>
        /// Rebuilt for each complementary deposit in _btnInviaEmail_Click with that deposit's
        /// atto.enc and InfoInoltro.xml.
        /// </summary>
        IList<System.IO.FileInfo> daSpedire_Complementare;
        private System.ComponentModel.IContainer components;
        private Label _lbLog;
        /// <summary>
        /// Public because it is also handed to Imbustatore and to FirmaDigitale calls, which write
        /// their own progress lines into it.
        /// </summary>
        public RichTextBox _log;
        private ProgressBar _prgbStatus;
        private Button _btnApriCartella;
        private PictureBox _imgFinale;
        private Button _btnInviaEmail;


        #endregion
        /// <summary>
        /// Parameterless constructor used only by the designer; it leaves _albero null, so the run
        /// methods cannot be used on this instance.
        /// </summary>
        private Esito()
        {
            InitializeComponent();
        }
        /// <summary>
        /// Loads the two result icons from resources and applies read-only mode right after the
        /// designer has built the controls.
        /// </summary>
        public Esito(GuidaAdAlbero albero)
        {
            InitializeComponent();
            Dock = DockStyle.Fill;
            this.Name = "Esito";
            _albero = albero;
            Risultato_Successo = Properties.Resources._64_corretto;
            Risultato_Fallito = Properties.Resources._64_fallito;
            this.ImpostaModalitaVisualizzazione();
        }

        /// <summary>
        /// Il messaggio che elenca le tipologie degli allegati inseriti che l'atto scelto non consente; vuoto se sono tutte consentite
        /// </summary>
        private string ControllaTipologieAllegati(List<Imbustamento.TipologieAllegatiDoc> TipologieConsentite)
        {
            // Takes the distinct Tipologia values of the attachments visible in the grid, keeps
            // those with no matching Tipo in the allowed list, and maps them to display names;
            // duplicate attachments of one type therefore yield one line.
            List<string> NonConsentite = _albero.GetAllegatiVisibiliInGriglia().Select(All => All.Tipologia).Distinct()
                .Where(Tipo => !TipologieConsentite.Any(Consentita => Consentita.Tipo == Tipo)).Select(Tipo => Tipo.GetNomeTipo()).ToList();
            // For example, two disallowed types produce the header followed by their two names on
            // separate lines; an empty list of allowed types rejects every type present.
            return NonConsentite.Count == 0 ? "" : "L'atto scelto non consente allegati di tipo:\n" + string.Join("\n", NonConsentite);
        }

        /// <summary>
        /// Verifica se ci sono tipologie di Allegati non permessi tra quelli inseriti nella busta
        /// </summary>
        /// <param name="TipologieDiAllegatiConsentitePerQuestoTipoDiAtto"> il tipo di atto che l'utente sta inviando</param>
        /// <returns>
        /// true : se soddisfa i criteri e va bene per imbustare 
        /// false: se il tipo di allegato non è valido
        /// </returns>
        internal bool PossoImbustare(List<Imbustamento.TipologieAllegatiDoc> TipologieDiAllegatiConsentitePerQuestoTipoDiAtto)
        {
            // Type check comes first so that a rejected attachment stops the flow before any
            // signer or sender question is asked.
            string TipologieNonValide = ControllaTipologieAllegati(TipologieDiAllegatiConsentitePerQuestoTipoDiAtto);

            if (!String.IsNullOrEmpty(TipologieNonValide))
            {
                MessageBox.Show(TipologieNonValide, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Direct casts: a null firmatario is not handled here, while a null mittente is
            // reported just below.
            Avvocato Firmatario = (Avvocato)_albero._imbustamento._cmbFirmatario.SelectedItem;
            Avvocato Mittente = (Avvocato)_albero._imbustamento._cmbMittente.SelectedItem;
            if (Mittente == null)
            {
                MessageBox.Show("Attenzione: nessun utente in rubrica ha la P.E.C. correttamente configurata.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }

            // Proceeds silently when both the tax codes and the user codes either match or cannot
            // be compared (empty code or non-positive id); e.g. same tax code but user ids 3 and 5
            // falls through to the confirmation prompt.
            if ((String.IsNullOrEmpty(Firmatario.CodiceFiscale)
                || String.IsNullOrEmpty(Mittente.CodiceFiscale)
                || Firmatario.CodiceFiscale == Mittente.CodiceFiscale)
                && (Firmatario.CodUtente <= 0
                    || Mittente.CodUtente <= 0
                    || Firmatario.CodUtente == Mittente.CodUtente))
            {
                return true;
            }

            // Signer and sender differ, so the user must confirm that the envelope leaves from the
            // sender's mailbox, which also receives the deposit receipts; "No" blocks the
            // envelope.
            if (MessageBox.Show("Attenzione: la busta sarà inviata dalla p.e.c. di '" + Mittente.Nominativo + "'. \n"
                + "Le relative ricevute di deposito saranno inviate a questa casella postale.  Procedo?", "Attenzione", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
            {
                return true;
            }

            return false;
        }
        private bool IsFilePDF(FileInfo Filee)
        {
            // Case-insensitive: accepts "x.pdf" and signed "x.pdf.p7m", but rejects other signed
            // files such as "x.doc.p7m".
            string ext = Filee.Extension.ToLower();
            if (ext == ".pdf")
                return true;
            else if (ext == ".p7m" && Filee.Name.ToLower().EndsWith(".pdf.p7m"))
                return true;
            return false;
        }

        /// <summary>
        /// Outcome returned by iniziaImbustamento; Successo only means the background worker was
        /// started, not that the envelope was built.
        /// </summary>
        public enum EsitoImbustamento
        {
            Errore = 1,
            AnnullatoDaUtente = 2,
            Successo = 0,
        }
        /// <summary>
        /// Undoes what iniziaImbustamento sets up: it re-enables the tree and navigation panel,
        /// clears the wait cursors on this control and its form, and lowers the global in-progress
        /// flag.
        /// </summary>
        private void RiabilitaInterfaccia()
        {
            if (_albero != null)
            {
                _albero._albero.Enabled = true;
                _albero._pnNavigazione.Enabled = true;
            }
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.UseWaitCursor = false;
            if (ParentForm != null)
            {
                ParentForm.Cursor = System.Windows.Forms.Cursors.Default;
                ParentForm.UseWaitCursor = false;
            }
            PCTLib.Comuni.ImbustamentoPCTinCorso = false;
        }

        /// <summary>
        /// Handles a null certificate in the non-PKCS#11 signing modes: it logs in red, restores
        /// the UI and reports an error.
        /// </summary>
        private EsitoImbustamento GestioneCertificatoNonTrovato()
        {
            _log.SelectionColor = Color.Red;
            _log.AppendText("\n\nERRORE durante le operazioni preliminari all'imbustamento: Impossibile trovare il certificato\n");
            _log.Refresh();
            _log.ScrollToCaret();
            RiabilitaInterfaccia();
            return EsitoImbustamento.Errore;
        }

        /// <summary>
        /// Shared exit for every user cancellation (certificate prompt, codice fiscale mismatch,
        /// cancel exceptions).
        /// </summary>
        private EsitoImbustamento GestioneAnnullatoDallutente()
        {
            AggiungiLogAnnullatoDaUtente();
            RiabilitaInterfaccia();
            return EsitoImbustamento.AnnullatoDaUtente;
        }

        private EsitoImbustamento GestioneErroreFirmaFile(Utilities.Eccezioni.ErroreFirmaFileException exc)
        {
            _log.SelectionColor = Color.Red;
            _log.AppendText("\n\nCreazione della busta interrotta. Errore durante la firma di un file: "
                + exc.FileName);
            // Omits the underlying message when it mentions "handle" (case-insensitive); in every
            // case the file name is still logged.
            if (!exc.EccezioneOriginale.Message.ContainsIgnoreCase("handle"))
            {
                _log.AppendText("\nDettaglio errore: "
                    + exc.EccezioneOriginale.Message);
            }
            _log.Refresh();
            _log.ScrollToCaret();
            // The original exception goes to the error log only in debug mode; otherwise only the
            // log box shows it.
            if (Utilita.IsDebugMode())
            {
                GestioneErrori.WriteLogError(LogType.Imbustamento, exc.EccezioneOriginale);
            }
            RiabilitaInterfaccia();
            return EsitoImbustamento.Errore;
        }

        /// <summary>
        /// Increments rather than sets the bar, so the first-half steps accumulate; DoEvents lets
        /// the bar repaint while signing runs synchronously on the UI thread.
        /// </summary>
        private void AggiornaProgresso(int progresso)
        {
            // The designer leaves Maximum at its default of 100, and the first-half increments are
            // scaled to add up to at most about 50.
            _prgbStatus.Value += progresso;
            _prgbStatus.Refresh();
            System.Windows.Forms.Application.DoEvents();
        }


        /// <summary>
        /// Synchronous part of the run: it returns Successo as soon as the worker has started, and
        /// the final result arrives later in workerImbComplete.
        /// </summary>
        internal EsitoImbustamento iniziaImbustamento()
        {
            // Raised before anything else; each early return below clears it again through
            // RiabilitaInterfaccia.
            PCTLib.Comuni.ImbustamentoPCTinCorso = true;

            bool corrispondeTipogliaTelematica = false;
            X509Certificate2 cert;
            string codFiscale = "";

            // Locks navigation so the wizard data cannot change while files are being signed and
            // copied.
            _albero._albero.Enabled = false;
            _albero._pnNavigazione.Enabled = false;
            Cursor = Cursors.WaitCursor;
            Application.DoEvents();
            // Resets the button caption from a previous successful send, so a new run starts from
            // a clean state.
            _btnInviaEmail.Text = "Invia e-mail certificata";
            _log.Clear();
            Utilita.AppendToLogThreadSafe(_log,
                "Inizio generazione busta - " + DateTime.Now.ToString("G") 
                + "\n\n");
            _prgbStatus.Value = 0;
            _imgFinale.Visible = false;
            _btnInviaEmail.Enabled = false;

            // Collects lines only for the procura and the NIR, later written to the file named by
            // defaultNameListaFileAllegati.
            IList<string> listaAllegati = new List<string>();
            listaAllegati.Clear();

            try
            {
                FileInfo fileAttoPrincipale = _albero._imbustamento.getFileAttoPrincipale();
                FileInfo procuraLiti = _albero._imbustamento.getProcuraLiti();
                FileInfo nir = _albero._imbustamento.getNIR();
                AllegatoBusta AllegatoAttestazione = _albero._imbustamento.GetAttestazioneConformità();
                // The payment receipt is searched in the attachments folder rather than taken from
                // the grid, and may be absent (null).
                FileInfo ricevutaTelematica = Comuni.trovaRicevutaTelematica(_albero._pathCartellaAllegatiPCT);
                DirectoryInfo dirOutput = new DirectoryInfo(_albero._pathCartellaPCT);
                // Both the procura and the NIR are copied into this "allegati" subfolder, so it
                // must exist before either copy.
                Directory.CreateDirectory(Path.Combine(dirOutput.FullName, "allegati"));
                IList<AllegatoBusta> allegati = new List<AllegatoBusta>(20);
                string pathDatiAtto = Path.Combine(dirOutput.FullName, "dati-atto.xml");
                Utilita.AppendToLogThreadSafe(_log, "Creazione di " + pathDatiAtto + "\n\n");
                // dati-atto.xml is regenerated from the current wizard data before signing, and
                // its path is passed to creaBusta at the end.
                _albero.AggiornaDatiAttoXml();

                Avvocato firmatario = _albero._imbustamento._cmbFirmatario.SelectedItem as Avvocato;
                
                // Uses an "as" cast; firmatario is dereferenced right away, so a missing selection
                // ends up in the catch block.
                Utilita.AppendToLogThreadSafe(_log, "Attendo il dispositivo di firma di: " + firmatario.Nominativo);

                bool eccezioneAnnullamento = false;
                // Repeats the certificate request until the certificate is accepted for the
                // selected firmatario or the user cancels.
                do
                {
                    // The user is explicitly asked for the firmatario's own smart card only when
                    // the main act also has additional signers.
                    if (_albero.GetFirmatariAggiuntiviAttoPrincipale().Count > 0)
                    {
                        FirmaDigitale.ChiediSmartCardUtente(firmatario.Nominativo);
                    }

                    cert = FirmaDigitale.GetCertificatoFirma(out eccezioneAnnullamento);
                    if (eccezioneAnnullamento)
                        return GestioneAnnullatoDallutente();

                    // With the new PKCS#11 signing mode a null certificate counts as a user
                    // cancellation; in the other modes it is reported as a missing certificate.
                    if (cert == null)
                    {
                        if (VariabiliGlobali.OpzioniFirma.TipoFirma == VariabiliGlobali.OpzioniFirmaDigitale.SistemaDiFirma.Nuovo_Pkcs11)
                            return GestioneAnnullatoDallutente();
                        else
                            return GestioneCertificatoNonTrovato();
                    }

                    // log: utilizzo certificato
                    if (cert.SerialNumber != null)
                        Utilita.AppendToLogThreadSafe(_log, "\nCodice seriale del certificato selezionato: " + cert.SerialNumber);
                    if (Utilita.IsDebugMode())
                    {
                        Utilita.AppendToLogThreadSafe(_log, "\nSoggetto legato al certificato: " + cert.Subject);
                    }
                    Utilita.AppendToLogThreadSafe(_log, "\n\n");

                    // Extracts the value after "SERIALNUMBER=" (13 chars), cut at the next comma
                    // and after the first colon; e.g. "CN=X, SERIALNUMBER=AA:BB12, C=IT" gives
                    // "BB12". Without that key the whole subject is kept.
                    string subject = cert.Subject;
                    int posSerial = subject.IndexOf("SERIALNUMBER=");
                    if (posSerial != -1)
                    {
                        subject = subject.Substring(posSerial + 13);
                        int posVirgola = subject.IndexOf(',');
                        if (posVirgola != -1)
                            subject = subject.Substring(0, posVirgola);
                        int posPTI = subject.IndexOf(':');
                        if (posPTI != -1)
                            subject = subject.Substring(posPTI + 1);
                    }
                    bool corrispondeTipogliaTelematica2 = false;
                    // Read again from the combo each loop pass; this value is also what creaBusta
                    // receives as the signer's codice fiscale.
                    codFiscale = ((Avvocato)(_albero._imbustamento._cmbFirmatario.SelectedItem)).CodiceFiscale;
                    // Case-insensitive containment, so "BB12" matches a serial of "bb12X"; setting
                    // both flags ends the loop and skips the mismatch checks.
                    if (!String.IsNullOrEmpty(codFiscale) && subject.ToUpper().Contains(codFiscale.ToUpper())) // Usato il contains perchè il certificato può essere intestato con caratteri aggiuntivi dopo il codice fiscale
                    {
                        corrispondeTipogliaTelematica = true;
                        corrispondeTipogliaTelematica2 = true;
                    }


                    // Without a match, an empty subject aborts with an error and a differing
                    // non-empty codice fiscale asks for confirmation; when the firmatario has no
                    // codice fiscale and the subject is not empty, no flag is set and the loop
                    // asks for a certificate again.
                    if (!corrispondeTipogliaTelematica2)
                    {
                        // l'utente potrebbe quindi aver inserito nel registro CF errato oppure la SC non è del firmatario(quindi ci saranno diversi CF)
                        if (((codFiscale != "" && codFiscale != subject))
                            || subject == "") // poiché non è stato possibile leggere il subject dal certificato
                        {
                            if (subject == "")
                            {
                                MessageBox.Show("Impossibile recuperare il Codice Fiscale del certificato. Verificare la Smart Card");
                                RiabilitaInterfaccia();
                                return EsitoImbustamento.Errore;
                            }
                            if (MessageBox.Show("Il codice fiscale del mittente [" + codFiscale + "] è diverso dal codice fiscale del certificato [" + subject + "]\n "
                                    + "continuare?", "CONFERMA RICHIESTA", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.No)
                            {
                                return GestioneAnnullatoDallutente();
                            }
                            else
                            {
                                Application.DoEvents();
                                // The user accepts the mismatch, so this certificate is used for
                                // every signature in this run.
                                corrispondeTipogliaTelematica = true;
                            }
                        }
                    }
                } while (!corrispondeTipogliaTelematica);

                // Byte total that scales the first half of the bar; the main act counts once, plus
                // three times for each additional signer. E.g. a 1000-byte act with 2 extra
                // signers and nothing else gives 2*1000*3+1000 = 7000.
                long totDaCopiare = _albero.GetFirmatariAggiuntiviAttoPrincipale().Count * fileAttoPrincipale.Length * 3L
                    + fileAttoPrincipale.Length
                    + (procuraLiti == null ? 0 : procuraLiti.Length)
                    + (ricevutaTelematica == null ? 0 : ricevutaTelematica.Length)
                    + (nir == null ? 0 : nir.Length)
                    + (AllegatoAttestazione == null ? 0 : AllegatoAttestazione.file.Length);
                // Sums the files in Dati.Allegati, while the signing loop below walks
                // GetAllegatiVisibiliInGriglia.
                foreach (AllegatoBusta aa in _albero.Dati.Allegati)
                    totDaCopiare += aa.file.Length;


                // The main act is copied to the PCT folder root (not into "allegati"), overwriting
                // any previous copy, unless it is already there.
                if (fileAttoPrincipale.FullName != Path.Combine(dirOutput.FullName, fileAttoPrincipale.Name))
                    System.IO.File.Copy(fileAttoPrincipale.FullName, Path.Combine(dirOutput.FullName, fileAttoPrincipale.Name), true);

                // In NIR mode or with FirmaAttoPrincipale set to Sì the main act is signed here;
                // otherwise it is added unsigned.
                bool direttaFirmaAttoPrincipale = _albero._editorAtto.IsModalitaNir() || _albero.Dati.FirmaAttoPrincipale == GuidaAdAlbero.TriStateBool.Sì;

                if (direttaFirmaAttoPrincipale)
                {
                    ParentForm.UseWaitCursor = true;
                    FileInfo afp = Imbustatore.FirmaFile(fileAttoPrincipale, cert, _log, firmatario.Nominativo).FileFirmato;
                    allegati.Add(new AllegatoBusta(afp, TipologiaAllegato.AttoPrincipale));
                }
                else
                    allegati.Add(new AllegatoBusta(fileAttoPrincipale, TipologiaAllegato.AttoPrincipale));
                // Integer percentage of the 50-point first half; with the 7000-byte example this
                // adds 1000*50/7000 = 7, and truncation can leave the half slightly under 50.
                AggiornaProgresso((int)(fileAttoPrincipale.Length * 50L / totDaCopiare));


                if (procuraLiti != null)
                {
                    bool firmaProcuraLiti = _albero.Dati.FirmaProcuraLiti;
                    string devoScrivereInQuestoPath = Path.Combine(dirOutput.FullName, "allegati", procuraLiti.Name);
                    // Once copied, procuraLiti points at the copy, so the list line, the signature
                    // and the progress all refer to the file inside "allegati".
                    if (procuraLiti.FullName != devoScrivereInQuestoPath)
                    {
                        System.IO.File.Copy(procuraLiti.FullName, devoScrivereInQuestoPath, true);
                        procuraLiti = new FileInfo(devoScrivereInQuestoPath);
                    }
                    // Line format is "label _ full path _  Y|N", where Y or N records whether the
                    // file is signed.
                    listaAllegati.Add("Procura Alle Liti _ " + procuraLiti.FullName + " _  " + (firmaProcuraLiti ? "Y" : "N"));
                    if (firmaProcuraLiti)
                    {
                        ParentForm.UseWaitCursor = true;
                        FileInfo afp = Imbustatore.FirmaFile(procuraLiti, cert, _log, firmatario.Nominativo).FileFirmato;
                        allegati.Add(new AllegatoBusta(afp, TipologiaAllegato.ProcuraLiti));
                    }
                    else
                        allegati.Add(new AllegatoBusta(procuraLiti, TipologiaAllegato.ProcuraLiti));
                    AggiornaProgresso((int)(procuraLiti.Length * 50 / totDaCopiare));
                }

                // The NIR is always copied into "allegati" and always signed, with no flag
                // checked.
                if (nir != null)
                {
                    string devoScrivereInQuestoPath = Path.Combine(dirOutput.FullName, "allegati", nir.Name);
                    if (nir.FullName != devoScrivereInQuestoPath)
                    {
                        System.IO.File.Copy(nir.FullName, devoScrivereInQuestoPath, true);
                        nir = new FileInfo(devoScrivereInQuestoPath);
                    }
                    ParentForm.UseWaitCursor = true;
                    FileInfo inir = Imbustatore.FirmaFile(nir, cert, _log, firmatario.Nominativo).FileFirmato;
                    allegati.Add(new AllegatoBusta(inir, TipologiaAllegato.NotaIscrizioneRuolo));
                    listaAllegati.Add("NIR _ " + nir.FullName + " _  Y");
                    AggiornaProgresso((int)(nir.Length * 50 / totDaCopiare));
                }

                if (ricevutaTelematica != null)
                {
                    string nomeRicevuta = ricevutaTelematica.Name;
                    // Strips every trailing ".p7m", e.g. "r.xml.p7m.p7m" becomes "r.xml", before
                    // the extension is checked.
                    while (nomeRicevuta.EndsWith(".p7m"))
                        nomeRicevuta = nomeRicevuta.Substring(0, nomeRicevuta.Length - ".p7m".Length);
                    TipologiaAllegato tipoRicevuta = (nomeRicevuta.EndsWith(".xml", StringComparison.OrdinalIgnoreCase)) ? TipologiaAllegato.RicevutaPagamento : TipologiaAllegato.RicevutaPagamento;

                    ParentForm.UseWaitCursor = true;
                    // Inserisco direttamente la ricevuta telematica se non è stata firmata da questo programma
                    // Questo per evitare di fare la firma a una firma (es. se l'utente usa ArubaSign che mette la ricevuta con estensione dell'ATTO.ext.p7m
                    // e se inserissi direttamente anche l'estensione sarebbe ATTO.ext.p7m.p7m)
                    allegati.Add(new AllegatoBusta(ricevutaTelematica, tipoRicevuta));
                    AggiornaProgresso((int)(ricevutaTelematica.Length * 50 / totDaCopiare));
                }

                if (AllegatoAttestazione != null) // se c'è un allegato di attestazione devo inserirlo 
                {
                    // se devo firmarlo, per ora viene firmato come un ALTRODOCUMENTO
                    if (AllegatoAttestazione.DaFirmare)
                    {
                        ParentForm.UseWaitCursor = true;
                        // The signed file is stored back on the wizard's own AllegatoBusta, so the
                        // same object also carries the signed path.
                        AllegatoAttestazione.fileFirmato = Imbustatore.FirmaFile(AllegatoAttestazione.file, cert, _log, firmatario.Nominativo).FileFirmato;
                    }
                    // nell'imbustamento uso il file firmato se è da firmare, altrimenti quello non firmato
                    FileInfo fileAttestazione = AllegatoAttestazione.DaFirmare ? AllegatoAttestazione.fileFirmato : AllegatoAttestazione.file;
                    allegati.Add(
                        new AllegatoBusta(
                            file: fileAttestazione,
                            tipo: TipologiaAllegato.AttestazioneConformità,
                            TipologiaFile: TipoFileAllegato.OriginaleInformatico,
                            DaFirmare: AllegatoAttestazione.DaFirmare));
                    // Progress uses the original file's length, which is the size counted in
                    // totDaCopiare.
                    AggiornaProgresso((int)(AllegatoAttestazione.file.Length * 50 / totDaCopiare));
                }


                // Creo l'IndiceAllegatiComplementari.txt
                if (File.Exists(dirOutput.FullName + "/IndiceAllegatiComplementari.txt"))
                {
                    // Deleted and recreated on each run, so the index always starts with only the
                    // two header lines written below.
                    File.Delete(dirOutput.FullName + "\\IndiceAllegatiComplementari.txt");
                }
                // AppendText creates the file; the using block closes it before the envelope reads
                // it.
                using (StreamWriter outputFile = File.AppendText(dirOutput.FullName + "\\IndiceAllegatiComplementari.txt"))
                {
                    outputFile.WriteLine("Numero busta                           Nome allegato");
                    outputFile.WriteLine("------------   -------------------------------------------------------------------");
                }
                FileInfo IndiceAllegatiComplementari = new FileInfo(dirOutput.FullName + "\\IndiceAllegatiComplementari.txt");
                // The index file is always added to the envelope, even when no complementary
                // deposits exist.
                allegati.Add(new AllegatoBusta(IndiceAllegatiComplementari, TipologiaAllegato.RicevutaPagamento));

                // Grid attachments come after all the fixed parts, and the envelope keeps this
                // order.
                foreach (AllegatoBusta allegato in _albero.GetAllegatiVisibiliInGriglia())
                {
                    FileInfo afp = allegato.file;
                    if (allegato.DaFirmare)
                    {
                        ParentForm.UseWaitCursor = true;
                        // Unlike the other FirmaFile calls, no signer name is passed for grid
                        // attachments.
                        allegato.fileFirmato = Imbustatore.FirmaFile(allegato.file, cert, _log, "").FileFirmato;
                        afp = allegato.fileFirmato;
                    }
                    // A new AllegatoBusta is built so the envelope receives the signed file where
                    // one exists, while keeping type, conformity, notified parties and XML
                    // reference of the grid row.
                    allegati.Add(new AllegatoBusta(
                          file: afp
                        , tipo: allegato.Tipologia
                        , TipologiaFile: allegato.TipoFile
                        , AddToConformità: allegato.Conformità
                        , DaFirmare: allegato.DaFirmare
                        , SoggettiNotificati: allegato.SoggettiNotificati
                        , IdRefXml: allegato.IdRefXml));
                    AggiornaProgresso((int)(allegato.file.Length * 50 / totDaCopiare));
                }

                // Overwritten on every run; the file contains only the procura and NIR lines
                // collected above.
                using (StreamWriter file = new StreamWriter(Path.Combine(dirOutput.FullName, PCTLib.Comuni.defaultNameListaFileAllegati)))
                {
                    foreach (string s in listaAllegati)
                        file.WriteLine(s);
                }
                
                // Hands off to the background worker; the two handlers take over progress
                // reporting and the completion outcome.
                creaBusta(dirOutput, new FileInfo(pathDatiAtto), allegati, _albero._imbustamento._cmbRuolo.Text, codFiscale, cert, workerImbProgress, workerImbComplete);

                // Returned before the envelope exists; the completion handler can still report a
                // failure later.
                return EsitoImbustamento.Successo;
            }
            catch (Exception e)
            {
                // Also catches the exceptions that creaBusta throws synchronously for a missing
                // office code or office certificate.
                _log.SelectionColor = Color.Red;

                PCTLib.Comuni.ImbustamentoPCTinCorso = false;

                // User cancellation and signing errors get their own handlers; anything else is
                // logged generically and written to the error log.
                if (e.IsAnnullamentoByUser())
                {
                    return GestioneAnnullatoDallutente();
                }
                else if (e is Utilities.Eccezioni.ErroreFirmaFileException)
                {
                    return GestioneErroreFirmaFile(e as Utilities.Eccezioni.ErroreFirmaFileException);
                }
                else
                {
                    _log.AppendText("\n\nERRORE durante le operazioni preliminari all'imbustamento."
                        + "\nDettaglio errore: " + e.Message);
                    GestioneErrori.WriteLogError(LogType.Imbustamento, e);
                }
                RiabilitaInterfaccia();
                return EsitoImbustamento.Errore;
            }
        }

        private void workerImbProgress(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            // Maps the worker's 0-100 onto the second half of the bar: 0 gives 50, 40 gives 70,
            // 100 gives 100.
            _prgbStatus.Value = (e.ProgressPercentage / 2) + 50;
        }

        private void AggiungiLogAnnullatoDaUtente()
        {
            // Red selection colour applies only to the text appended right after it.
            _log.SelectionColor = Color.Red;
            _log.AppendText("\n\nCreazione della busta interrotta. Operazione annullata dall'utente");
            _log.Refresh();
            _log.ScrollToCaret();
        }

        /// <summary>
        /// Runs when the background worker ends and decides the final outcome shown to the user.
        /// </summary>
        private void workerImbComplete(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
        {
            // Set to 100 before the checks, so the bar is full on failure as well.
            _prgbStatus.Value = 100;

            // controllo perchè può succedere (prob. di timing) che quando viene completato l'imbustamento, non è più lì la finestra di esito
            if (_log != null && !_log.IsDisposed)
            {

                // Restores the UI before any dialog below, so a retry starts from an enabled
                // interface.
                RiabilitaInterfaccia();

                if (e.Error != null)
                {
                    _log.SelectionColor = Color.Red;
                    // An ArgumentNullException from the worker is read as a missing or empty smart
                    // card, and the user can retry or cancel.
                    if (e.Error is ArgumentNullException)
                    {
                        if (MessageBox.Show("La smart card non risulta inserita, o non contiene nessun certificato valido."
                                + "\nInserire una smart card con certificato valido e riprovare", "ATTENZIONE", MessageBoxButtons.RetryCancel) == DialogResult.Cancel)
                        {
                            AggiungiLogAnnullatoDaUtente();
                            _imgFinale.Image = Risultato_Fallito;
                            _imgFinale.Visible = true;
                        }
                        else
                        {
                            // non faccio il return di iniziaImbustamento perchè abbiamo asincrono
                            iniziaImbustamento();
                        }
                    }
                    else if (e.Error.IsAnnullamentoByUser())
                    {
                        AggiungiLogAnnullatoDaUtente();
                        _imgFinale.Image = Risultato_Fallito;
                        _imgFinale.Visible = true;
                    }
                    else
                    {
                        if (e.Error is Utilities.Eccezioni.ErroreFirmaFileException)
                        {
                            Utilities.Eccezioni.ErroreFirmaFileException exc = e.Error as Utilities.Eccezioni.ErroreFirmaFileException;
                            _log.SelectionColor = Color.Red;
                            _log.AppendText("\n\nCreazione della busta interrotta. Errore durante la firma di un file: "
                                + exc.FileName);
                            // Same rule as GestioneErroreFirmaFile: messages mentioning "handle"
                            // are not shown.
                            if (!exc.EccezioneOriginale.Message.ContainsIgnoreCase("handle"))
                            {
                                _log.AppendText("\nDettaglio errore: "
                                    + exc.EccezioneOriginale.Message + "\n");
                            }
                        }
                        else  // Errore generico
                        {
                            _log.AppendText("\n\nProcedura di creazione della busta fallita!" + "\nDettaglio errore: " + e.Error.Message + "\n");
                        }
                        _log.Refresh();
                        _log.ScrollToCaret();
                        _imgFinale.Image = Risultato_Fallito;
                        _imgFinale.Visible = true;
                    }
                }
                else if (!e.Cancelled)
                {
                    // Modifica stato atto
                    DateTime oraInvioPredisposta = DateTime.Now;
                    // Sets the current state to Imbustato and also adds a history entry, both with
                    // the same timestamp.
                    DBUtils.AggiornaStatoPCT(_albero.Dati.IdPct, StatoPCT.Imbustato, oraInvioPredisposta);
                    DBUtils.AggiungiStatoPCT(_albero.Dati.IdPct, StatoPCT.Imbustato, oraInvioPredisposta, _albero.Dati.UtenteLoggato.CodUtente);

                    _log.AppendText("\nBusta PCT creata con successo.\n");
                    daSpedire = new List<System.IO.FileInfo>(5);
                    // The worker's Result must be a FileInfo array; these files are what the send
                    // button mails.
                    foreach (System.IO.FileInfo FI in ((System.IO.FileInfo[])(e.Result)))
                        daSpedire.Add(FI);
                    // Changes the Esito node's tree icon, using twice its position as the image
                    // index.
                    _albero._albero.Nodes[GuidaAdAlbero.POS_Esito].ImageIndex = 2 * GuidaAdAlbero.POS_Esito;
                    _imgFinale.Image = Risultato_Successo;
                    _imgFinale.Visible = true;
                    // Sending becomes possible only here, after a successful run.
                    _btnInviaEmail.Enabled = true;
                }
                else
                {
                    _log.AppendText("\nOperazione cancellata dall'utente.\n");
                }
            }
            // Cleared even when the log box has been disposed and the block above was skipped.
            PCTLib.Comuni.ImbustamentoPCTinCorso = false;
        }


        /// <summary>
        /// Checks the destination office, loads that office's certificate, and starts the
        /// Imbustatore on a BackgroundWorker; all errors before the start are thrown to
        /// iniziaImbustamento.
        /// </summary>
        private void creaBusta(DirectoryInfo dirOutput, System.IO.FileInfo datiAttoXml, System.Collections.Generic.IList<AllegatoBusta> allegati, string ruolo, string codFiscaleFirmatario, X509Certificate2 certFirma,
            System.ComponentModel.ProgressChangedEventHandler wProgressHandler,
            System.ComponentModel.RunWorkerCompletedEventHandler wCompleteHandler)
        {
            _imgFinale.Visible = false;
            // aggiungo il certificato dell'ufficio di destinazione
            if (_albero.Dati.Ufficio.Codice == null)
            {
                _log.AppendText("Impossibile trovare l'ufficio di Destinazione all'interno dell'atto!\n");
                _log.AppendText("Contattare l'assistenza affinché verifichi la correttezza degli schemi XSD!\n");
                _log.Refresh();
                _log.ScrollToCaret();
                throw new Exception("Impossibile trovare l'ufficio di Destinazione all'interno dell'atto!");
            }
            // Office certificates are looked up as Certificati\<office code>.cer under the
            // application's startup folder.
            FileInfo fileCert = new FileInfo(Path.Combine(System.Windows.Forms.Application.StartupPath, "Certificati", _albero.Dati.Ufficio.Codice + ".cer"));
            if (!fileCert.Exists)
            {
                _log.AppendText("Impossibile trovare il certificato dell'ufficio di destinazione!\n");
                _log.AppendText("Aggiornare i certificati (tramite l'apposito link presente nella sezione INFO) e riprovare l'imbustamento!\n");
                _log.Refresh();
                _log.ScrollToCaret();
                throw new Exception("Impossibile trovare il certificato dell'ufficio di destinazione!");
            }
            // The firmatario's certificate, the office certificate and the additional signers go
            // to the Imbustatore, which writes to the same log box.
            Imbustatore imbustatore = new Imbustatore(_albero.Dati.IdPct, datiAttoXml, allegati, ruolo, codFiscaleFirmatario, _albero.Dati.Ufficio.Codice, certFirma, new X509Certificate2(fileCert.FullName), _albero.GetFirmatariAggiuntiviAttoPrincipale(), _log, _albero.Dati.FiltroOggettiCassazioneAttivo, _albero.Dati.CodPratica);

            // The worker is created on the UI thread, so its ProgressChanged and
            // RunWorkerCompleted handlers run on that thread and may touch the controls.
            BackgroundWorker w = new System.ComponentModel.BackgroundWorker();
            w.WorkerSupportsCancellation = true;
            w.WorkerReportsProgress = true;
            w.DoWork += imbustatore.creaBusta;
            w.ProgressChanged += wProgressHandler;
            w.RunWorkerCompleted += wCompleteHandler;
            // dirOutput becomes the worker's DoWork argument, telling the Imbustatore where to
            // build the envelope.
            w.RunWorkerAsync(dirOutput);

            return;
        }

        private void _btnInviaEmail_Click(object sender, EventArgs e)
        {
            // Sending needs both a configured sender and a completed run; each missing condition
            // gets its own warning.
            if (_albero.Dati.CodUtenteMittente == null)
            {
                MessageBox.Show("Non é possibile inviare la busta in quanto non é stato selezionato nessun mittente."
                                + "\nPer configurare la PEC RegInde, andare in 'Rubrica', aprire il dettaglio dell'utente desiderato, e andare nel tab 'Email / PEC'."
                                , "AVVISO", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }
            if (daSpedire == null)
            {
                MessageBox.Show("Non é possibile inviare la busta in quanto non risulta essere stata imbustata."
                                + "\nTornare alla schermata precedente ed eseguire l'imbustamento."
                                , "AVVISO", MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return;
            }

            // The dialog receives the wizard by ref along with the produced files, the sender
            // code, the practice and the envelope id.
            InvioEmail frm = new InvioEmail(ref _albero, daSpedire, (int)_albero.Dati.CodUtenteMittente, _albero.Dati.CodPratica, _albero.Dati.IdPct, _albero.Dati.LicenzaProdottoValida);
            frm.ShowDialog();
            // Only a confirmed send marks the envelope as Spedito, with both a state update and a
            // history entry.
            if (frm.DialogResult == System.Windows.Forms.DialogResult.OK)
            {
                DateTime oraInvioEffettivoPredisposto = DateTime.Now;
                DBUtils.AggiornaStatoPCT(_albero.Dati.IdPct, StatoPCT.Spedito, oraInvioEffettivoPredisposto);
                DBUtils.AggiungiStatoPCT(_albero.Dati.IdPct, StatoPCT.Spedito, oraInvioEffettivoPredisposto, _albero.Dati.UtenteLoggato.CodUtente);
                
                // In complementary-deposit mode each further envelope from the database is sent
                // with its own dialog after the main one.
                if (VariabiliGlobali.CreaDepositiComplementari == true)
                {
                    MessageBox.Show("E-mail Deposito Principale inviata correttamente!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                    // questo serve solo per mostrare messaggio di notifica quando ho inviato n buste di deposito complementare.
                    int numEmailInviate = 1;
                    System.Data.DataTable dt = DBUtils.GetBusteDepositoComplementare();
                    // Provvedo all'invio di ciascun deposito complementare
                    foreach (System.Data.DataRow drDepCompl in dt.Rows)
                    {
                        // Skips the row for the envelope just sent; the others are taken from
                        // destinationPath_DepComplementare\<NumeroBusta>\.
                        if ((int)drDepCompl["NumeroBusta"] != _albero.Dati.IdPct)
                        {
                            daSpedire_Complementare = new List<System.IO.FileInfo>(5);
                            
                            daSpedire_Complementare.Add(new System.IO.FileInfo(VariabiliGlobali.destinationPath_DepComplementare + "\\" + (drDepCompl["NumeroBusta"].ToString()) + "\\atto.enc"));
                            daSpedire_Complementare.Add(new System.IO.FileInfo(VariabiliGlobali.destinationPath_DepComplementare + "\\" + (drDepCompl["NumeroBusta"].ToString()) + "\\InfoInoltro.xml"));
                           
                            frm = new InvioEmail(ref _albero, daSpedire_Complementare, (int)_albero.Dati.CodUtenteMittente, _albero.Dati.CodPratica, (int)drDepCompl["NumeroBusta"], _albero.Dati.LicenzaProdottoValida);
                            frm.ShowDialog();
                            if (frm.DialogResult == System.Windows.Forms.DialogResult.OK)
                            {
                                oraInvioEffettivoPredisposto = DateTime.Now;
                                DBUtils.AggiornaStatoPCT((int)drDepCompl["NumeroBusta"], StatoPCT.Spedito, oraInvioEffettivoPredisposto);
                                DBUtils.AggiungiStatoPCT((int)drDepCompl["NumeroBusta"], StatoPCT.Spedito, oraInvioEffettivoPredisposto, _albero.Dati.UtenteLoggato.CodUtente);
                                // The denominator assumes the main envelope is among the rows:
                                // with 3 rows it shows 1/2 and then 2/2.
                                MessageBox.Show("E-mail Deposito Complementare " + numEmailInviate + "/" + (dt.Rows.Count - 1) + " inviata correttamente!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                            }
                            // Incremented even when that deposit's dialog was not confirmed, so
                            // the counter follows position rather than successful sends.
                            numEmailInviate++;
                        }
                    }
                }
                else
                {
                    MessageBox.Show("E-mail inviata correttamente!", "", MessageBoxButtons.OK, MessageBoxIcon.Information);
                }
                _btnInviaEmail.Text = "E-mail certificata inviata correttamente";
                _btnInviaEmail.Enabled = false;
                _albero.ChiediConfermaChiusuraPCT = false;
                // The confirmation prompt is switched off first, so the wizard form closes without
                // asking, whatever the complementary sends returned.
                _albero.FormPadre.Close();
            }
        }

        private void _btnApriCartella_Click(object sender, EventArgs e)
        {
            // Selects atto.enc in the file manager when it exists; otherwise it just opens the PCT
            // folder.
            string devoScrivereInQuestoPath = Path.Combine(_albero._pathCartellaPCT, "atto.enc");
            if (File.Exists(devoScrivereInQuestoPath))
                Utilita.OpenFolderAndSelectFile(devoScrivereInQuestoPath);
            else
                System.Diagnostics.Process.Start(_albero._pathCartellaPCT);
        }

        private void ImpostaModalitaVisualizzazione()
        {
            // Read-only mode only disables the send button; the success handler enables it again
            // after a run.
            if (_albero.Dati.ModalitàSolaLettura)
                _btnInviaEmail.Enabled = false;
        }
        /// <summary>
        /// Standard designer disposal of the components container, followed by the base control
        /// cleanup.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        /// <summary> 
        /// Metodo necessario per il supporto della Finestra di progettazione. 
        /// Non modificare il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Esito));
            this._lbLog = new System.Windows.Forms.Label();
            this._log = new System.Windows.Forms.RichTextBox();
            this._prgbStatus = new System.Windows.Forms.ProgressBar();
            this._imgFinale = new System.Windows.Forms.PictureBox();
            this._btnApriCartella = new System.Windows.Forms.Button();
            this._btnInviaEmail = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this._imgFinale)).BeginInit();
            this.SuspendLayout();
            // 
            // _lbLog
            // 
            this._lbLog.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._lbLog.Location = new System.Drawing.Point(109, 3);
            this._lbLog.Name = "_lbLog";
            this._lbLog.Size = new System.Drawing.Size(404, 14);
            this._lbLog.TabIndex = 1;
            this._lbLog.Text = "Traccia delle operazioni di imbustamento";
            this._lbLog.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // _log
            // 
            this._log.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right)));
            this._log.Location = new System.Drawing.Point(44, 20);
            this._log.Name = "_log";
            this._log.ReadOnly = true;
            this._log.Size = new System.Drawing.Size(508, 274);
            this._log.TabIndex = 2;
            this._log.Text = "";
            // 
            // _prgbStatus
            // 
            this._prgbStatus.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this._prgbStatus.Location = new System.Drawing.Point(128, 300);
            this._prgbStatus.Name = "_prgbStatus";
            this._prgbStatus.Size = new System.Drawing.Size(348, 23);
            this._prgbStatus.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this._prgbStatus.TabIndex = 3;
            // 
            // _imgFinale
            // 
            this._imgFinale.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this._imgFinale.Location = new System.Drawing.Point(261, 334);
            this._imgFinale.Name = "_imgFinale";
            this._imgFinale.Size = new System.Drawing.Size(79, 64);
            this._imgFinale.TabIndex = 4;
            this._imgFinale.TabStop = false;
            // 
            // _btnApriCartella
            // 
            this._btnApriCartella.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this._btnApriCartella.Image = ((System.Drawing.Image)(resources.GetObject("_btnApriCartella.Image")));
            this._btnApriCartella.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnApriCartella.Location = new System.Drawing.Point(193, 411);
            this._btnApriCartella.Name = "_btnApriCartella";
            this._btnApriCartella.Size = new System.Drawing.Size(218, 34);
            this._btnApriCartella.TabIndex = 5;
            this._btnApriCartella.Text = "Apri la cartella contenente la busta";
            this._btnApriCartella.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnApriCartella.UseVisualStyleBackColor = true;
            this._btnApriCartella.Click += new System.EventHandler(this._btnApriCartella_Click);
            // 
            // _btnInviaEmail
            // 
            this._btnInviaEmail.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this._btnInviaEmail.Enabled = false;
            this._btnInviaEmail.Image = ((System.Drawing.Image)(resources.GetObject("_btnInviaEmail.Image")));
            this._btnInviaEmail.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnInviaEmail.Location = new System.Drawing.Point(193, 448);
            this._btnInviaEmail.Name = "_btnInviaEmail";
            this._btnInviaEmail.Size = new System.Drawing.Size(218, 34);
            this._btnInviaEmail.TabIndex = 6;
            this._btnInviaEmail.Text = "Invia e-mail certificata";
            this._btnInviaEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnInviaEmail.UseVisualStyleBackColor = true;
            this._btnInviaEmail.Click += new System.EventHandler(this._btnInviaEmail_Click);
            // 
            // Esito
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this._btnInviaEmail);
            this.Controls.Add(this._btnApriCartella);
            this.Controls.Add(this._imgFinale);
            this.Controls.Add(this._prgbStatus);
            this.Controls.Add(this._log);
            this.Controls.Add(this._lbLog);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.Name = "Esito";
            this.Size = new System.Drawing.Size(600, 525);
            ((System.ComponentModel.ISupportInitialize)(this._imgFinale)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

    }
}
