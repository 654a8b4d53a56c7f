/*
 * Shows a modal dialog that lists users read from a database and emails a chosen user's username
 * and password to one of that user's addresses. The constructor builds the controls, fills the
 * list through LeggiUtentiDalDb, which wraps each query row in a Persona, and then blocks in
 * ShowDialog. Selecting a row in OlvUtenti rebuilds CmbEmail from that Persona's non-empty
 * addresses and enables INVIA only when at least one exists. Clicking INVIA builds an HTML message
 * from the selected Persona and the combo's value, sends it through System.Web.Mail, and reports
 * the outcome in a message box.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Windows.Forms;

namespace Utilities
{
    public class FormRecuperoPassword : Form
    {
        #region DEFINIZIONE CLASSI INTERNE

        /// <summary>
        /// Read-only snapshot of one query row; its property names are the AspectName values the
        /// list columns bind to, so renaming a property leaves its column blank.
        /// </summary>
        public class Persona
        {
            #region properties
            public Int64 CodUtente { get; private set; }
            public string Nome { get; private set; }
            public string Cognome { get; private set; }
            public string Email { get; private set; }
            public string EmailUfficio { get; private set; }
            public string EmailPec { get; private set; }
            public string Username { get; private set; }
            public string Password { get; private set; }
            #endregion

            #region Costruttore
            /// <summary>
            /// Reads columns by the aliases the query in LeggiUtentiDalDb produces, so the two must
            /// change together; indexing a DataRow by a missing column name throws
            /// ArgumentException.
            /// </summary>
            public Persona(DataRow Riga)
            {
                CodUtente              = Convert.ToInt32(Riga["CodUtente"]);
                Nome                   = GetStringFromDb(Riga["Nome"]);
                Cognome                = GetStringFromDb(Riga["Cognome"]);
                Email                  = GetStringFromDb(Riga["Email"]);
                EmailUfficio           = GetStringFromDb(Riga["EMail_Ufficio"]);
                EmailPec               = GetStringFromDb(Riga["EmailPEC"]);
                Username               = GetStringFromDb(Riga["User"]);
                Password               = GetStringFromDb(Riga["Pwd"]);
            }

            /// <summary>
            /// Maps DBNull to an empty string so CaricaComboEmail can test Length without a null
            /// check; any other value uses its ToString form.
            /// </summary>
            private string GetStringFromDb(object DbValue)
            {
                if (DbValue == DBNull.Value)
                return "";
            
                return DbValue.ToString();
            }
            #endregion
        }

        #endregion

        #region Controlli
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel;
        private BrightIdeasSoftware.ObjectListView OlvUtenti;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.Button BtnInviaEmail;
        private System.Windows.Forms.ComboBox CmbEmail;
        private System.Windows.Forms.Button BtnChiudi;
        #endregion

        #region Costruttori
        /// <summary>
        /// Order matters: the controls must exist before LeggiUtentiDalDb fills OlvUtenti, and
        /// ShowDialog blocks, so the constructor returns only after the dialog closes.
        /// </summary>
        public FormRecuperoPassword(string PathDbAgenda)
        {
            InitializeComponent();
            
            this.LeggiUtentiDalDb(PathDbAgenda);
            
            this.ShowDialog();
        }
        #endregion

        #region Metodi
        /// <summary>
        /// Procedura per leggere gli utenti dal database
        /// </summary>
        private void LeggiUtentiDalDb(string PathDbAgenda)
        {
            // The inner join yields one row per account record, so a user with two accounts
            // appears twice. A record with null IdRegistroPec fills Email, one with IdRegistroPec
            // 1 fills EmailPEC, and any other value leaves both empty; users whose User is empty
            // are dropped.
            string StrSql = "SELECT AU.CodUtente, Cognome, Nome, User, Pwd, " +
                            "IIF(IsNull(AEU.IdRegistroPec),IndirizzoEmail,'') AS Email, " +
                            "EMail_Ufficio, IIF(AEU.IdRegistroPec=1,IndirizzoEmail,'') as EmailPEC " +
                            "FROM AnagraficaUtente AU INNER JOIN AccountEmailUtenti AEU ON AU.CodUtente = AEU.CodUtente " +
                            "WHERE LEN(User) > 0 " +
                            "ORDER BY AU.CodUtente";
            
            DataTable DtUtenti = DbUtils.RiempiDataTable(PathDbAgenda, StrSql, null, false);

            List<Persona> ListaUtenti = new List<Persona>();
            
            foreach (DataRow Riga in DtUtenti.Rows)
            {
                ListaUtenti.Add(new Persona(Riga));
            }

            // SetObjects replaces the whole list content; each column reads the Persona property
            // named by its AspectName.
            this.OlvUtenti.SetObjects(ListaUtenti);
        }

        /// <summary>
        /// Procedura per caricare la combo delle varie email (normale, ufficio, pec)
        /// </summary>
        private void CaricaComboEmail(Persona Utente)
        {
            // A null user, as passed when the selection is cleared, unbinds the combo so it shows
            // no entries.
            if (Utente == null)
            {
                CmbEmail.DataSource = null;
            }
            else
            {
                // Each entry pairs a labelled display text with the bare address; an office
                // address A yields Key "Email ufficio - A" and Value A, so SelectedValue gives the
                // address to send to.
                List<KeyValuePair<string, string>> PersonaEmail = new List<KeyValuePair<string, string>>();

                if (Utente.Email.Length > 0)
                    PersonaEmail.Add(new KeyValuePair<string, string>("Email - " + Utente.Email, Utente.Email));
            
                if (Utente.EmailUfficio.Length > 0)
                    PersonaEmail.Add(new KeyValuePair<string, string>("Email ufficio - " + Utente.EmailUfficio, Utente.EmailUfficio));
            
                if (Utente.EmailPec.Length > 0)
                    PersonaEmail.Add(new KeyValuePair<string, string>("Email P.E.C. - " + Utente.EmailPec, Utente.EmailPec));
            
                // Key and Value are the KeyValuePair property names the combo displays and
                // returns.
                CmbEmail.DataSource    = PersonaEmail;
                CmbEmail.DisplayMember = "Key";
                CmbEmail.ValueMember   = "Value";

                // Selects the first address so SelectedValue is set as soon as INVIA is enabled;
                // an empty list leaves no selection.
                if (CmbEmail.Items.Count > 0)
                    CmbEmail.SelectedIndex = 0;
            }

            // Both controls are enabled only when a user with at least one address is bound; INVIA
            // starts disabled in InitializeComponent and is enabled nowhere else.
            CmbEmail.Enabled     = CmbEmail.DataSource != null && CmbEmail.Items.Count > 0;
            BtnInviaEmail.Enabled = CmbEmail.Enabled;
        }
        #endregion

        #region EVENTI

        #region private void OlvUtenti_SelectionChanged(object sender, EventArgs e)
        /// <summary>
        /// Seleziono l'utente dalla lista degli utenti disponibili
        /// Quindi carico la combo delle email disponibili
        /// </summary>
        private void OlvUtenti_SelectionChanged(object sender, EventArgs e)
        {
            // SelectedObject is cast with as, so an object that is not a Persona also reaches
            // CaricaComboEmail as null.
            if (OlvUtenti.SelectedObjects.Count > 0)
            {
                this.CaricaComboEmail(OlvUtenti.SelectedObject as Persona);
            }
            else
            {
                this.CaricaComboEmail(null);
            }
        }
        #endregion

        #region private void BtnInviaEmail_Click(object sender, EventArgs e)
        /// <summary>
        /// Invio l'email all'utente con la password di accesso
        /// </summary>
        private void BtnInviaEmail_Click(object sender, EventArgs e)
        {
            // The finally block restores the default cursor whether Send succeeds or throws.
            this.Cursor = Cursors.WaitCursor;

            System.Web.Mail.MailMessage Messaggio = new System.Web.Mail.MailMessage();

            Persona UtenteSelezionato = OlvUtenti.SelectedObject as Persona;

            string Oggetto      = "Agenda Legale Elettronica - Recupero password utente";
            // SelectedValue is the bare address bound as ValueMember in CaricaComboEmail, not the
            // labelled text.
            string IndirizzoTo  = CmbEmail.SelectedValue.ToString();

            Messaggio.BodyFormat = System.Web.Mail.MailFormat.Html;

            System.Text.StringBuilder StrBodyMail = new System.Text.StringBuilder();
            StrBodyMail.Append("<b><font color=\"red\">Agenda Legale Elettronica - Recupero password utente</font></b>");
            StrBodyMail.Append("</br>");
            StrBodyMail.Append("<table  width=\"80%\">");
            StrBodyMail.Append("<tr><td width=\"90px\"><b>Nominativo: </b></td><td>" + UtenteSelezionato.Cognome + " " + UtenteSelezionato.Nome + "</td></tr>");
            StrBodyMail.Append("<tr><td width=\"90px\"><b>Username:   </b></td><td>" + UtenteSelezionato.Username  + "</td></tr>");
            StrBodyMail.Append("<tr><td width=\"90px\"><b>Password:   </b></td><td>" + UtenteSelezionato.Password  + "</td></tr>");
            StrBodyMail.Append("</table>");

            string BodyMail = StrBodyMail.ToString();

            // These CDO configuration fields carry the server, port 465, authentication, sender
            // credentials and SSL; the server name comes from the smtprecuperopassword setting,
            // with the second argument of ParametriConfig.Leggi as fallback.
            Messaggio.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserver",       ParametriConfig.Leggi("smtprecuperopassword", "smtps.pec.aruba.it"));
            Messaggio.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpserverport",   "465");
            Messaggio.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusing",        "2");
            Messaggio.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpauthenticate", "1");
            Messaggio.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendusername",     "attivazione@pec.example");
            Messaggio.Fields.Add("http://schemas.microsoft.com/cdo/configuration/sendpassword",     "YOUR_SMTP_PASSWORD");
            Messaggio.Fields.Add("http://schemas.microsoft.com/cdo/configuration/smtpusessl",       "true");

            Messaggio.From    = "attivazione@pec.example";
            Messaggio.Subject = Oggetto;
            Messaggio.To      = IndirizzoTo;
            Messaggio.Body    = BodyMail;

            Messaggio.Priority = System.Web.Mail.MailPriority.High;

            // Uses the same configured server name as the smtpserver field above.
            System.Web.Mail.SmtpMail.SmtpServer = ParametriConfig.Leggi("smtprecuperopassword", "smtps.pec.aruba.it");

            try
            {
                // Any exception from sending is caught and its message shown; the dialog stays
                // open, so another address or user can be tried.
                System.Web.Mail.SmtpMail.Send(Messaggio);

                MessageBox.Show("La password dell'utente è stata inviata alla mail selezionata.",
                    "Email inviata con successo",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Information);
            }
            catch (Exception exp)
            {
                MessageBox.Show("Impossibile inviare l'e-mail. Dettaglio errore:\n" + exp.Message,
                    "ERRORE DURANTE L'INVIO",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
            }
            finally
            {
                this.Cursor = Cursors.Default;
            }
        }
        #endregion

        #region private void BtnChiudi_Click(object sender, EventArgs e)
        /// <summary>
        /// Chiudo la maschera
        /// </summary>
        private void BtnChiudi_Click(object sender, EventArgs e)
        {
            // Closing the modal dialog ends ShowDialog, which lets the constructor return.
            this.Close();
        }
        #endregion

        #endregion

        #region Designer
        /// <summary>
        /// Disposes the designer components only when disposing is true, then lets Form release the
        /// child controls.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds a four-row table: a header label, the 300-pixel user list, a second label, and a
        /// panel holding the combo and both buttons. The combo and INVIA start disabled until a
        /// selection with addresses enables them; the list's SelectionChanged and the buttons'
        /// Click handlers are attached here.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.Label label1;
            BrightIdeasSoftware.OLVColumn colCognome;
            BrightIdeasSoftware.OLVColumn colNome;
            BrightIdeasSoftware.OLVColumn colUsername;
            BrightIdeasSoftware.OLVColumn colEmail;
            BrightIdeasSoftware.OLVColumn colEmailPec;
            BrightIdeasSoftware.OLVColumn colEmailUfficio;
            System.Windows.Forms.Label label2;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRecuperoPassword));
            this.tableLayoutPanel = new System.Windows.Forms.TableLayoutPanel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.BtnChiudi = new System.Windows.Forms.Button();
            this.BtnInviaEmail = new System.Windows.Forms.Button();
            this.CmbEmail = new System.Windows.Forms.ComboBox();
            this.OlvUtenti = new BrightIdeasSoftware.ObjectListView();
            label1 = new System.Windows.Forms.Label();
            colCognome = new BrightIdeasSoftware.OLVColumn();
            colNome = new BrightIdeasSoftware.OLVColumn();
            colUsername = new BrightIdeasSoftware.OLVColumn();
            colEmail = new BrightIdeasSoftware.OLVColumn();
            colEmailPec = new BrightIdeasSoftware.OLVColumn();
            colEmailUfficio = new BrightIdeasSoftware.OLVColumn();
            label2 = new System.Windows.Forms.Label();
            this.tableLayoutPanel.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OlvUtenti)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            label1.Dock = System.Windows.Forms.DockStyle.Top;
            label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label1.ForeColor = System.Drawing.Color.Red;
            label1.Location = new System.Drawing.Point(0, 0);
            label1.Margin = new System.Windows.Forms.Padding(0);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(784, 30);
            label1.TabIndex = 253;
            label1.Text = "Selezionare l'utente di cui si desidera recuperare la password";
            label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // colCognome
            // 
            colCognome.AspectName = "Cognome";
            colCognome.CellPadding = null;
            colCognome.Text = "Cognome";
            colCognome.Width = 150;
            // 
            // colNome
            // 
            colNome.AspectName = "Nome";
            colNome.CellPadding = null;
            colNome.Text = "Nome";
            colNome.Width = 100;
            // 
            // colUsername
            // 
            colUsername.AspectName = "Username";
            colUsername.CellPadding = null;
            colUsername.Text = "Username";
            colUsername.Width = 65;
            // 
            // colEmail
            // 
            colEmail.AspectName = "Email";
            colEmail.CellPadding = null;
            colEmail.Text = "Email";
            colEmail.Width = 130;
            // 
            // colEmailPec
            // 
            colEmailPec.AspectName = "EmailPec";
            colEmailPec.CellPadding = null;
            colEmailPec.FillsFreeSpace = true;
            colEmailPec.Text = "P.E.C.";
            colEmailPec.Width = 130;
            // 
            // colEmailUfficio
            // 
            colEmailUfficio.AspectName = "EmailUfficio";
            colEmailUfficio.CellPadding = null;
            colEmailUfficio.Text = "Email ufficio";
            colEmailUfficio.Width = 130;
            // 
            // label2
            // 
            label2.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            label2.Dock = System.Windows.Forms.DockStyle.Top;
            label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            label2.ForeColor = System.Drawing.Color.Red;
            label2.Location = new System.Drawing.Point(0, 330);
            label2.Margin = new System.Windows.Forms.Padding(0);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(784, 30);
            label2.TabIndex = 255;
            label2.Text = "Selezionare l'email a cui inviare la password dell'utente selezionato e premere INVIA";
            label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // tableLayoutPanel
            // 
            this.tableLayoutPanel.ColumnCount = 1;
            this.tableLayoutPanel.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel.Controls.Add(this.panel2, 0, 3);
            this.tableLayoutPanel.Controls.Add(label2, 0, 2);
            this.tableLayoutPanel.Controls.Add(label1, 0, 0);
            this.tableLayoutPanel.Controls.Add(this.OlvUtenti, 0, 1);
            this.tableLayoutPanel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel.Name = "tableLayoutPanel";
            this.tableLayoutPanel.RowCount = 4;
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 300F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.tableLayoutPanel.Size = new System.Drawing.Size(784, 428);
            this.tableLayoutPanel.TabIndex = 250;
            // 
            // panel2
            // 
            this.panel2.BackColor = System.Drawing.Color.FromArgb(255, 255, 128);
            this.panel2.Controls.Add(this.BtnChiudi);
            this.panel2.Controls.Add(this.BtnInviaEmail);
            this.panel2.Controls.Add(this.CmbEmail);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(0, 360);
            this.panel2.Margin = new System.Windows.Forms.Padding(0);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(784, 68);
            this.panel2.TabIndex = 256;
            // 
            // BtnChiudi
            // 
            this.BtnChiudi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnChiudi.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnChiudi.Image = ((System.Drawing.Image)(resources.GetObject("BtnChiudi.Image")));
            this.BtnChiudi.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnChiudi.Location = new System.Drawing.Point(666, 11);
            this.BtnChiudi.Name = "BtnChiudi";
            this.BtnChiudi.Size = new System.Drawing.Size(111, 44);
            this.BtnChiudi.TabIndex = 9;
            this.BtnChiudi.Text = "CHIUDI";
            this.BtnChiudi.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnChiudi.UseVisualStyleBackColor = true;
            this.BtnChiudi.Click += new System.EventHandler(this.BtnChiudi_Click);
            // 
            // BtnInviaEmail
            // 
            this.BtnInviaEmail.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnInviaEmail.Enabled = false;
            this.BtnInviaEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnInviaEmail.Image = ((System.Drawing.Image)(resources.GetObject("BtnInviaEmail.Image")));
            this.BtnInviaEmail.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnInviaEmail.Location = new System.Drawing.Point(427, 11);
            this.BtnInviaEmail.Name = "BtnInviaEmail";
            this.BtnInviaEmail.Size = new System.Drawing.Size(111, 44);
            this.BtnInviaEmail.TabIndex = 8;
            this.BtnInviaEmail.Text = "INVIA";
            this.BtnInviaEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnInviaEmail.UseVisualStyleBackColor = true;
            this.BtnInviaEmail.Click += new System.EventHandler(this.BtnInviaEmail_Click);
            // 
            // CmbEmail
            // 
            this.CmbEmail.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.CmbEmail.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbEmail.Enabled = false;
            this.CmbEmail.FormattingEnabled = true;
            this.CmbEmail.Location = new System.Drawing.Point(206, 24);
            this.CmbEmail.Name = "CmbEmail";
            this.CmbEmail.Size = new System.Drawing.Size(215, 21);
            this.CmbEmail.TabIndex = 0;
            // 
            // OlvUtenti
            // 
            this.OlvUtenti.AllColumns.Add(colCognome);
            this.OlvUtenti.AllColumns.Add(colNome);
            this.OlvUtenti.AllColumns.Add(colUsername);
            this.OlvUtenti.AllColumns.Add(colEmail);
            this.OlvUtenti.AllColumns.Add(colEmailUfficio);
            this.OlvUtenti.AllColumns.Add(colEmailPec);
            this.OlvUtenti.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            colCognome,
            colNome,
            colUsername,
            colEmail,
            colEmailUfficio,
            colEmailPec});
            this.OlvUtenti.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OlvUtenti.FullRowSelect = true;
            this.OlvUtenti.GridLines = true;
            this.OlvUtenti.HideSelection = false;
            this.OlvUtenti.Location = new System.Drawing.Point(0, 30);
            this.OlvUtenti.Margin = new System.Windows.Forms.Padding(0);
            this.OlvUtenti.Name = "OlvUtenti";
            this.OlvUtenti.SelectColumnsOnRightClick = false;
            this.OlvUtenti.SelectColumnsOnRightClickBehaviour = BrightIdeasSoftware.ObjectListView.ColumnSelectBehaviour.None;
            this.OlvUtenti.ShowGroups = false;
            this.OlvUtenti.ShowItemToolTips = true;
            this.OlvUtenti.Size = new System.Drawing.Size(784, 300);
            this.OlvUtenti.TabIndex = 254;
            this.OlvUtenti.UseCompatibleStateImageBehavior = false;
            this.OlvUtenti.View = System.Windows.Forms.View.Details;
            this.OlvUtenti.SelectionChanged += new System.EventHandler(this.OlvUtenti_SelectionChanged);
            // 
            // FormRecuperoPassword
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(784, 424);
            this.Controls.Add(this.tableLayoutPanel);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(800, 462);
            this.MinimumSize = new System.Drawing.Size(800, 462);
            this.Name = "FormRecuperoPassword";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Recupero password Agenda Legale Elettronica";
            this.tableLayoutPanel.ResumeLayout(false);
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OlvUtenti)).EndInit();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
