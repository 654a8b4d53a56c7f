/*
 * Shows and sends one certified e-mail that carries up to two files for a case and PCT record,
 * then records the send. Both public constructors store the sender code, case, PCT id and licence
 * flag, load the sender's default PEC account into DatiPec, and fill the fields and recipient
 * office. _btnInvia_Click builds a System.Web.Mail message from DatiPec's SMTP settings and the
 * form fields, sends it, then registers the send and updates the plain envelope, each in its own
 * try. While the user types a recipient, TextChanged and TimerEmailUfficio work together to
 * refresh the office label once typing pauses.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Web.Mail;
using PCTLib;
using System.Drawing;
using Utilities;
using System.Data;
using static Utilities.DbUtils;
using Utilities.Codifica;

namespace PCTAlbero
{
    public partial class InvioEmail : Form
    {
        /// <summary>
        /// Only runs InitializeComponent. DatiPec stays null and the readonly ids stay 0, so
        /// sending from a form built this way has no account to use.
        /// </summary>
        private InvioEmail()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Subject format with three placeholders and a trailing " - ". It is handed to
        /// InvioMail.ComponiOggettoPCT together with the case, the PCT id, the trimmed subject and
        /// the sender code.
        /// </summary>
        public const string FORMAT_OGGETTO_PCT = "DEPOSITO [{0}_{1}{2}] - ";

        private AccountEmail DatiPec;
        /// <summary>
        /// The PEC that PopolaUfficioDestinatario put in the recipient box. TimerEmailUfficio_Tick
        /// compares the typed address to it to decide whether to colour the office label red.
        /// </summary>
        private string DestinatarioNonModificatoDaUtente;
        /// <summary>
        /// Defaults to true, and both public constructors overwrite it. When it is false,
        /// _btnInvia_Click refuses to send.
        /// </summary>
        private bool _LicenzaProdottoValida = true;

        /// <summary>
        /// Gets the default PEC account for codUtenteMittente. The constructors call it only after
        /// that readonly field is set. A null account raises an exception, which leaves the
        /// constructor, so no form is created.
        /// </summary>
        private AccountEmail GetPecRegInde_Mittente()
        {
            AccountEmail retval = Utilities.DbUtils.GetDatiPECpredefinita(codUtenteMittente);
            if (retval == null)
                throw new Exception("Il mittente selezionato non ha la Pec RegInde (Predefinita) configurata!");

            return retval;
        }
        

        #region Invio email Busta

        /// <summary>
        /// Set only in the public constructors. The int case and PCT ids widen to long here.
        /// </summary>
        readonly long codUtenteMittente, codPratica, idPCT;

        public InvioEmail(string DescrizioneAtto, string PercorsoAllegato1, string PercorsoAllegato2, string CodCertificatoUfficio, long CodUtenteMittente, int CodPratica, int IdPCT, bool LicenzaProdottoValida)
        {
            InitializeComponent();

            codUtenteMittente = CodUtenteMittente;
            codPratica = CodPratica;
            idPCT = IdPCT;
            this._LicenzaProdottoValida = LicenzaProdottoValida;

            DatiPec = GetPecRegInde_Mittente();
            _lblEsitoInvio.ForeColor = Color.Black;
            _lblEsitoInvio.Text = "";

            _tbMittente.Text = this.DatiPec.Email;
            _tbOggetto.Text = DescrizioneAtto;
            _tbContenuto.Text = DescrizioneAtto;
            _tbAllegato1.Text = PercorsoAllegato1;
            _tbAllegato2.Text = PercorsoAllegato2;                                   

            PopolaUfficioDestinatario(CodCertificatoUfficio);
        }

        /// <summary>
        /// Takes its values from the tree and the file list instead of from plain strings.
        /// daSpedire must hold at least two entries: index 0 becomes attachment 1 and index 1
        /// becomes attachment 2. The subject and body both start as the act description read from
        /// the database for idPCT.
        /// </summary>
        public InvioEmail(ref GuidaAdAlbero Albero, IList<FileInfo> daSpedire, long CodUtenteMittente, int codpratica, int idPCT, bool LicenzaProdottoValida)
        {
            InitializeComponent();
            this.codUtenteMittente = CodUtenteMittente;
            this.codPratica = codpratica;
            this.idPCT = idPCT;
            this._LicenzaProdottoValida = LicenzaProdottoValida;
            this._lblEsitoInvio.ForeColor = System.Drawing.Color.Black;
            this._lblEsitoInvio.Text = "";

            this.DatiPec = GetPecRegInde_Mittente();
            _tbMittente.Text = this.DatiPec.Email;
            string atto = DatabaseConnector.GetDescrizioneAtto(idPCT);
            _tbOggetto.Text = atto;
            _tbContenuto.Text = atto;
            _tbAllegato1.Text = daSpedire[0].FullName;
            _tbAllegato2.Text = daSpedire[1].FullName;

            this.PopolaUfficioDestinatario(Albero.Dati.Ufficio.Codice);
        }

        /// <summary>
        /// Turns an office certificate into a recipient PEC and an office name. The Cassazione
        /// model certificate is a special case: in debug mode the model office itself is used.
        /// Otherwise the first office with the same certificate but a different PEC is used, and
        /// First throws if there is none. The other certificates go through getFromCertificato, and
        /// the code expects a non-null office back.
        /// </summary>
        void PopolaUfficioDestinatario(string CertificatoUfficio)
        {
            UfficioGiudiziario ufficio_dest = null;
            if (CertificatoUfficio == UfficioGiudiziario.MODEL_OFFICE_CASSAZIONE.Certificato)
            {
                if (Utilita.IsDebugMode())
                    ufficio_dest = UfficioGiudiziario.MODEL_OFFICE_CASSAZIONE;
                else
                {
                    ufficio_dest = UfficioGiudiziario.Tutti.Where(u => u.Certificato != null && u.Certificato.Equals(CertificatoUfficio) && u.Pec != UfficioGiudiziario.MODEL_OFFICE_CASSAZIONE.Pec).First();
                }
            }
            else
                ufficio_dest = UfficioGiudiziario.getFromCertificato(CertificatoUfficio);

            // The handler is detached while the text is set in code. Without this, filling the box
            // would start the timer, and the tick would later overwrite the label just set below.
            _tbEmailDestinatario.TextChanged -= _tbEmailDestinatario_TextChanged;
            _tbEmailDestinatario.Text = ufficio_dest.Pec;
            _tbEmailDestinatario.TextChanged += _tbEmailDestinatario_TextChanged;
            _lblUfficioGiudiziario.Text = ufficio_dest.Nome;

            // Stored last, as the baseline for "unchanged by the user".
            this.DestinatarioNonModificatoDaUtente = ufficio_dest.Pec;
        }

        private void _btnAnnulla_Click(object sender, EventArgs e)
        {
            // If the form is shown with ShowDialog, setting DialogResult closes it once the
            // handler returns.
            DialogResult = DialogResult.Cancel;
        }

        private void _btnInvia_Click(object sender, EventArgs e)
        {
            // The trimmed values are written back, so the checks, the message and the registration
            // below all see the same text.
            _tbMittente.Text = _tbMittente.Text.Trim();
            _tbEmailDestinatario.Text = _tbEmailDestinatario.Text.Trim();
            _tbOggetto.Text = _tbOggetto.Text.Trim();
            _tbAllegato1.Text = _tbAllegato1.Text.Trim();
            _tbAllegato2.Text = _tbAllegato2.Text.Trim();

            // Runs only in debug when the recipient is neither model office PEC. The ||
            // short-circuits, so the second prompt appears only after a Yes to the first. A No to
            // either prompt closes the form without sending. Both prompts default to No.
            if (Utilita.sonoInDebug() && _tbEmailDestinatario.Text.Trim() != UfficioGiudiziario.MODEL_OFFICE.Pec
                && _tbEmailDestinatario.Text.Trim() != UfficioGiudiziario.MODEL_OFFICE_CORTE_APPELLO.Pec)
            {
                if (MessageBox.Show("ATTENTO PROGRAMMATORE!\nSei proprio sicuro di voler inviare l'atto a un VERO tribunale???", "ATTENZIONE PROGRAMMATORE", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No ||
                    MessageBox.Show("ATTENTO PROGRAMMATORE!\nSei DAVVERO DAVVERO sicuro di voler inviare l'atto a un VERO tribunale???", "ATTENZIONE PROGRAMMATORE", MessageBoxButtons.YesNo, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button2) == DialogResult.No)
                {
                    this.Close();
                    return;
                }
            }

            // This return comes before the buttons are disabled, so the user can still cancel.
            if (!_LicenzaProdottoValida)
            {
                System.Windows.Forms.MessageBox.Show("Non è possibile inviare gli atti se la licenza del prodotto è scaduta ", "LICENZA SCADUTA", MessageBoxButtons.OK, MessageBoxIcon.Hand);
                return;
            }


            _lblEsitoInvio.ForeColor = Color.Black;
            _lblEsitoInvio.Text = "Invio in corso...";

            _btnAnnulla.Enabled = false;
            _btnInvia.Enabled = false;

            // This check runs after both buttons are disabled. The No result ends the dialog with
            // nothing sent.
            if (string.IsNullOrWhiteSpace(_tbMittente.Text.Trim()) || string.IsNullOrWhiteSpace(_tbEmailDestinatario.Text.Trim()) || string.IsNullOrWhiteSpace(_tbAllegato1.Text.Trim()))
            {
                System.Windows.Forms.MessageBox.Show("Uno o più parametri mancanti, impossibile inviare la busta!");
                DialogResult = DialogResult.No;
                return;
            }

            // Set to OK before the send. The outer catch changes it to No, but a failure in
            // registration or in the plain-envelope update keeps it OK, because the e-mail has
            // already gone out.
            DialogResult = DialogResult.OK;

            //Preparo la mail
            MailMessage Msg = new MailMessage();

            //Server SMTP con la porta customizzata
            Msg.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserver", DatiPec.SmtpServer);
            // CDO fields take string values, so the port number is converted to text.
            Msg.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserverport", DatiPec.SmtpPort.ToString());

            //Imposto l'utilizzo del protocollo SMTP
            Msg.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusing", "2");

            //Se il metodo di autenticazione è implicita valore = 1
            Msg.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpauthenticate", "1");
            
            //Utente e Password server SMTP
            Msg.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusername", DatiPec.Username);
            Msg.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendpassword", DatiPec.Password);

            //Utilizzo SSL
            Msg.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpusessl", "true");            
                        
            //Aggiungo gli allegati
            MailAttachment Allegato2 = null;
            
            //Mittente
            Msg.From = _tbMittente.Text;

            //Destinatario
            Msg.To = _tbEmailDestinatario.Text;

            //Oggetto, il formato del nome del file dovrebbe essere "DEPOSITO [" & Ufficio & "_" & NumRuolo & "/" & Anno & "]"
            Msg.Subject = InvioMail.ComponiOggettoPCT(FORMAT_OGGETTO_PCT, codPratica, idPCT, _tbOggetto.Text.Trim(), codUtenteMittente);
            // The body is sent as plain text, so any formatting in the RichTextBox is not kept.
            Msg.BodyFormat = MailFormat.Text;

            //Contenuto
            Msg.Body = _tbContenuto.Text;

            //Priorità della mail
            Msg.Priority = MailPriority.High;

            // The bare host: Mono connects to it as written; the port comes from the field above.
            SmtpMail.SmtpServer = DatiPec.SmtpServer;

            // Any exception from creating either attachment or from SmtpMail.Send lands in the
            // outer catch. Attachment 2 is built from its box even when that box is empty.
            try
            {
                MailAttachment Allegato1 = new MailAttachment(_tbAllegato1.Text);
                Msg.Attachments.Add(Allegato1);
                Allegato2 = new MailAttachment(_tbAllegato2.Text);
                Msg.Attachments.Add(Allegato2);

                SmtpMail.Send(Msg);  //<-- SINTASSI DI INVIO DELLA MAIL

                _lblEsitoInvio.ForeColor = Color.Green;
                _lblEsitoInvio.Text = "E-mail inviata con successo";

                //REGISTRO L'AVVENUTO INVIO DELL'EMAIL
                try
                {
                    // The three nulls and two empty strings fill parameters this dialog has no
                    // data for. The timestamp is taken after a successful send.
                    InvioMail.RegistraEmailInviata(codUtenteMittente, codPratica, idPCT, null, null, null, _tbOggetto.Text, _tbMittente.Text, _tbEmailDestinatario.Text, DateTime.Now, "", "");
                }
                catch (System.Exception ex)
                {
                    // Failures here are logged and shown, but they do not undo the success label
                    // or the OK result.
                    Utilities.GestioneErrori.WriteLogError(VarUtilities.LogType.PCT_Database, ex, false);
                    MessageBox.Show("Errore durante la registrazione dell'invio. Si precisa che la busta è stata inviata correttamente. Dettaglio errore:\n" + ex.Message, "Contattare l'assistenza", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
                
                // Deposito in chiaro
                try
                {
                    // Compongo il nome/cognome del mittente
                    string nomeMarcato = _tbMittente.Text == DatiPec.Email ? (DatiPec.Cognome + " " + DatiPec.Nome).Trim() : "";
                    // nomeMarcato is "Cognome Nome" trimmed, for example Cognome "X" and an empty
                    // Nome give "X". It is used only when the trimmed sender box still equals
                    // DatiPec.Email; otherwise it is empty, which also happens if the stored
                    // address had surrounding spaces.
                    Imbustatore.AggiungiDatiAllaBustaInChiaro(codPratica, idPCT, _tbMittente.Text, nomeMarcato, _tbEmailDestinatario.Text, Msg.Subject);
                }
                catch(System.Exception ex)
                {
                    Utilities.GestioneErrori.WriteLogError(VarUtilities.LogType.PCT_Generici, ex, false);
                    MessageBox.Show("Errore durante l'aggiunta dei parametri addizionali alla busta in chiaro. Si precisa che la busta è stata inviata correttamente. Dettaglio errore:\n"+ex.Message, "Contattare l'assistenza", MessageBoxButtons.OK,MessageBoxIcon.Exclamation );
                }
            }
            catch (Exception E)
            {
                // Adds a hint in front of the detail by looking for text in the exception message.
                // A message containing that hex code gets the username/password hint. A message
                // containing "trasporto" or "transport" gets the account-settings hint. Any other
                // message shows only the detail.
                string extraErrorMessage = "Dettaglio errore: " + E.Message;

                if(E.Message.ContainsIgnoreCase("0x80040217"))
                    extraErrorMessage = "Si consiglia di ricontrollare Username/Password dell'account email inseriti Rubrica -> Tab Email/Pec" + Environment.NewLine + Environment.NewLine + extraErrorMessage;
                else if(E.Message.ContainsIgnoreCase("trasporto") || E.Message.ContainsIgnoreCase("transport"))
                    extraErrorMessage = "Si consiglia di ricontrollare i parametri dell'account email inseriti Rubrica -> Tab Email/Pec" + Environment.NewLine + Environment.NewLine + extraErrorMessage;

                MessageBox.Show("Impossibile inviare l'e-mail." + Environment.NewLine + Environment.NewLine + extraErrorMessage, "ERRORE DURANTE L'INVIO",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                _lblEsitoInvio.ForeColor = Color.Red;
                _lblEsitoInvio.Text = "Impossibile inviare l'e-mail. Dettaglio errore:  " + E.Message;

                DialogResult = DialogResult.No;
            }
            finally
            {
                // Runs after success and after failure. Only Annulla is turned back on, so Invia
                // stays disabled once an attempt has reached the try.
                Allegato2 = null;
                Msg.Attachments.Clear();
                Msg = null;
                GC.Collect();

                _btnAnnulla.Enabled = true;
                
            }
        }
        #endregion
        
        #region TextBox Destinatario
        /// <summary>
        /// Debounce step: each text change restarts the 500 ms timer, so the tick runs once, half a
        /// second after the last change.
        /// </summary>
        private void _tbEmailDestinatario_TextChanged(object sender, EventArgs e)
        {
            if (this.TimerEmailUfficio.Enabled)
                this.TimerEmailUfficio.Stop();

            this.TimerEmailUfficio.Start();
        }

        private void TimerEmailUfficio_Tick(object sender, EventArgs e)
        {
            // The timer is stopped first, so the lookup runs once per pause in typing instead of
            // every interval.
            TimerEmailUfficio.Stop();

            string emailUfficio = _tbEmailDestinatario.Text.Trim();

            // The office name is shown when the trimmed address matches an office PEC. Any other
            // address, including an empty one, is labelled as a user-entered address.
            var ufficio_source = UfficioGiudiziario.getFromPec(emailUfficio);
            if (ufficio_source != null)
            {
                _lblUfficioGiudiziario.Text = ufficio_source.Nome;
            }
            else
            {
                _lblUfficioGiudiziario.Text = "Email personalizzata dall'utente";
            }

            // The comparison ignores case. Typing the original PEC in different capitals keeps the
            // normal colour; any other address turns the label red.
            bool emailUfficioModificata = !StringExtensions.EqualsIgnoreCase(this.DestinatarioNonModificatoDaUtente, emailUfficio);
            _lblUfficioGiudiziario.ForeColor = emailUfficioModificata ? System.Drawing.Color.Red : System.Drawing.SystemColors.ControlText;
        }
        #endregion
    }
}
