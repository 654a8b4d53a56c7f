/*
 * Provides the wizard panel where the user loads or generates the main act file, chooses whether
 * it is to be signed and enters the notification date. A selected PDF or P7M is copied into the
 * PCT working folder held by the shared GuidaAdAlbero object. Its name is written to the PCT table
 * and its path is shown in a read-only box. When the document category is the enforcement one, the
 * panel switches to NIR mode and the file comes from the GeneratoreNIR dialog instead. Each
 * repaint reloads the file name from the database when it is empty, refills the date picker and
 * recomputes validity, which is passed to the wizard through setAttoValido. Handlers on the date
 * picker and radio buttons are detached while the code itself fills them, so only user changes
 * reach the wizard.
 */
using System;
using System.ComponentModel;
using System.Windows.Forms;
using Utilities;
using System.Collections.Generic;
using System.IO;
using System.Data.OleDb;
using PCTLib;
using System.Security.Principal;
using System.Security.AccessControl;
using System.Net.Mail;
using System.Diagnostics;
using System.Linq;
using System.Drawing;

namespace PCTAlbero
{
    public class GestioneAttoPrincipale : System.Windows.Forms.UserControl
    {
        /// <summary>
        /// Shared wizard state: the working folder, the current document, the main-act file name
        /// and the Dati record whose IdPct keys the database row.
        /// </summary>
        GuidaAdAlbero _guida;
        #region Initialize Component
        /// <summary>
        /// The date picker sends both ValueChanged and CloseUp to dataAtto_ValueChanged, and both
        /// radio buttons share RbFirma_CheckedChanged.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GestioneAttoPrincipale));
            this.lblGestioneAtto = new System.Windows.Forms.Label();
            this.lblTipoAtto = new System.Windows.Forms.Label();
            this._edAtto = new System.Windows.Forms.TextBox();
            this._imgListButton = new System.Windows.Forms.ImageList(this.components);
            this.DtpDataNotifica = new System.Windows.Forms.DateTimePicker();
            this.lblDataNotifica = new System.Windows.Forms.Label();
            this._btnCercaNeiDocumenti = new System.Windows.Forms.Button();
            this.lblMexNotificazione = new System.Windows.Forms.Label();
            this._toolbarAttoPrincipale = new System.Windows.Forms.ToolBar();
            this._btnApriAttoPrincipale = new System.Windows.Forms.ToolBarButton();
            this._imgLstToolbar = new System.Windows.Forms.ImageList(this.components);
            this._dlApriNIR = new System.Windows.Forms.OpenFileDialog();
            this._bntGeneraNIR = new System.Windows.Forms.Button();
            this.lblFirmaAtto = new System.Windows.Forms.Label();
            this.RbFirmaSi = new System.Windows.Forms.RadioButton();
            this.RbFirmaNo = new System.Windows.Forms.RadioButton();
            this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.LblNotaBene = new System.Windows.Forms.Label();
            this._btnCercaNelleNotificazioni = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // lblGestioneAtto
            // 
            this.lblGestioneAtto.AutoSize = true;
            this.lblGestioneAtto.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblGestioneAtto.Location = new System.Drawing.Point(24, 13);
            this.lblGestioneAtto.Name = "lblGestioneAtto";
            this.lblGestioneAtto.Size = new System.Drawing.Size(144, 13);
            this.lblGestioneAtto.TabIndex = 0;
            this.lblGestioneAtto.Text = "Gestione Atto Principale";
            this.lblGestioneAtto.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblTipoAtto
            // 
            this.lblTipoAtto.AutoSize = true;
            this.lblTipoAtto.Location = new System.Drawing.Point(24, 156);
            this.lblTipoAtto.Name = "lblTipoAtto";
            this.lblTipoAtto.Size = new System.Drawing.Size(78, 13);
            this.lblTipoAtto.TabIndex = 1;
            this.lblTipoAtto.Text = "Atto Principale:";
            // 
            // _edAtto
            // 
            this._edAtto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._edAtto.Location = new System.Drawing.Point(136, 153);
            this._edAtto.Name = "_edAtto";
            this._edAtto.ReadOnly = true;
            this._edAtto.Size = new System.Drawing.Size(638, 20);
            this._edAtto.TabIndex = 2;
            // 
            // _imgListButton
            // 
            this._imgListButton.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgListButton.ImageStream")));
            this._imgListButton.TransparentColor = System.Drawing.Color.Transparent;
            this._imgListButton.Images.SetKeyName(0, "64 document.png");
            this._imgListButton.Images.SetKeyName(1, "64 folder.png");
            // 
            // DtpDataNotifica
            // 
            this.DtpDataNotifica.CalendarTitleBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(123)))), ((int)(((byte)(123)))));
            this.DtpDataNotifica.CalendarTitleForeColor = System.Drawing.SystemColors.ControlText;
            this.DtpDataNotifica.CustomFormat = "";
            this.DtpDataNotifica.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.DtpDataNotifica.Location = new System.Drawing.Point(113, 57);
            this.DtpDataNotifica.MinDate = new System.DateTime(1980, 1, 1, 0, 0, 0, 0);
            this.DtpDataNotifica.Name = "DtpDataNotifica";
            this.DtpDataNotifica.Size = new System.Drawing.Size(90, 20);
            this.DtpDataNotifica.TabIndex = 8;
            this.DtpDataNotifica.Value = new System.DateTime(2011, 4, 29, 0, 0, 0, 0);
            this.DtpDataNotifica.ValueChanged += new System.EventHandler(this.dataAtto_ValueChanged);
            this.DtpDataNotifica.Leave += new System.EventHandler(this.DtpDataNotifica_Leave);
            this.DtpDataNotifica.CloseUp += new System.EventHandler(this.dataAtto_ValueChanged);
            // 
            // lblDataNotifica
            // 
            this.lblDataNotifica.AutoSize = true;
            this.lblDataNotifica.Location = new System.Drawing.Point(24, 61);
            this.lblDataNotifica.Name = "lblDataNotifica";
            this.lblDataNotifica.Size = new System.Drawing.Size(72, 13);
            this.lblDataNotifica.TabIndex = 7;
            this.lblDataNotifica.Text = "Data Notifica:";
            // 
            // _btnCercaNeiDocumenti
            // 
            this._btnCercaNeiDocumenti.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this._btnCercaNeiDocumenti.Image = ((System.Drawing.Image)(resources.GetObject("_btnCercaNeiDocumenti.Image")));
            this._btnCercaNeiDocumenti.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnCercaNeiDocumenti.Location = new System.Drawing.Point(27, 191);
            this._btnCercaNeiDocumenti.Name = "_btnCercaNeiDocumenti";
            this._btnCercaNeiDocumenti.Size = new System.Drawing.Size(315, 32);
            this._btnCercaNeiDocumenti.TabIndex = 9;
            this._btnCercaNeiDocumenti.Text = "Carica l\'atto cercandolo nei documenti\r\n";
            this._btnCercaNeiDocumenti.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnCercaNeiDocumenti.UseVisualStyleBackColor = true;
            this._btnCercaNeiDocumenti.Click += new System.EventHandler(this._btnCercaNeiDocumenti_Click);
            // 
            // lblMexNotificazione
            // 
            this.lblMexNotificazione.AutoSize = true;
            this.lblMexNotificazione.ForeColor = System.Drawing.Color.Red;
            this.lblMexNotificazione.Location = new System.Drawing.Point(24, 35);
            this.lblMexNotificazione.Name = "lblMexNotificazione";
            this.lblMexNotificazione.Size = new System.Drawing.Size(428, 13);
            this.lblMexNotificazione.TabIndex = 10;
            this.lblMexNotificazione.Text = "Per le procedure esecutive l\'atto principale viene sostituito con la nota di iscr" +
                "izione a ruolo";
            this.lblMexNotificazione.Visible = false;
            // 
            // _toolbarAttoPrincipale
            // 
            this._toolbarAttoPrincipale.Appearance = System.Windows.Forms.ToolBarAppearance.Flat;
            this._toolbarAttoPrincipale.AutoSize = false;
            this._toolbarAttoPrincipale.Buttons.AddRange(new System.Windows.Forms.ToolBarButton[] {
            this._btnApriAttoPrincipale});
            this._toolbarAttoPrincipale.ButtonSize = new System.Drawing.Size(14, 14);
            this._toolbarAttoPrincipale.Divider = false;
            this._toolbarAttoPrincipale.Dock = System.Windows.Forms.DockStyle.None;
            this._toolbarAttoPrincipale.DropDownArrows = true;
            this._toolbarAttoPrincipale.ImageList = this._imgLstToolbar;
            this._toolbarAttoPrincipale.Location = new System.Drawing.Point(113, 153);
            this._toolbarAttoPrincipale.Name = "_toolbarAttoPrincipale";
            this._toolbarAttoPrincipale.ShowToolTips = true;
            this._toolbarAttoPrincipale.Size = new System.Drawing.Size(17, 21);
            this._toolbarAttoPrincipale.TabIndex = 29;
            this._toolbarAttoPrincipale.Wrappable = false;
            this._toolbarAttoPrincipale.ButtonClick += new System.Windows.Forms.ToolBarButtonClickEventHandler(this._toolbarAttoPrincipale_ButtonClick);
            // 
            // _btnApriAttoPrincipale
            // 
            this._btnApriAttoPrincipale.ImageIndex = 5;
            this._btnApriAttoPrincipale.Name = "_btnApriAttoPrincipale";
            this._btnApriAttoPrincipale.ToolTipText = "Apri il file selezionato";
            // 
            // _imgLstToolbar
            // 
            this._imgLstToolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imgLstToolbar.ImageStream")));
            this._imgLstToolbar.TransparentColor = System.Drawing.Color.Transparent;
            this._imgLstToolbar.Images.SetKeyName(0, "14 Cartella.png");
            this._imgLstToolbar.Images.SetKeyName(1, "14 Aggiungi Lucchetto.png");
            this._imgLstToolbar.Images.SetKeyName(2, "14 Rimuovi Lucchetto.png");
            this._imgLstToolbar.Images.SetKeyName(3, "14 Elimina.png");
            this._imgLstToolbar.Images.SetKeyName(4, "16 Documento.png");
            this._imgLstToolbar.Images.SetKeyName(5, "14 Visualizza.png");
            this._imgLstToolbar.Images.SetKeyName(6, "Save_32.png");
            this._imgLstToolbar.Images.SetKeyName(7, "Emai_Receive.png");
            this._imgLstToolbar.Images.SetKeyName(8, "Email_Send.png");
            // 
            // _dlApriNIR
            // 
            this._dlApriNIR.DefaultExt = "pdf";
            this._dlApriNIR.Filter = "File firmati (*.p7m)|*.p7m|File PDF (*.pdf)|*.pdf";
            this._dlApriNIR.FilterIndex = 2;
            this._dlApriNIR.Title = "Nota Iscrizione a Ruolo";
            // 
            // _bntGeneraNIR
            // 
            this._bntGeneraNIR.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this._bntGeneraNIR.Image = ((System.Drawing.Image)(resources.GetObject("_bntGeneraNIR.Image")));
            this._bntGeneraNIR.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._bntGeneraNIR.Location = new System.Drawing.Point(355, 191);
            this._bntGeneraNIR.Name = "_bntGeneraNIR";
            this._bntGeneraNIR.Size = new System.Drawing.Size(141, 32);
            this._bntGeneraNIR.TabIndex = 30;
            this._bntGeneraNIR.Text = "Genera NIR";
            this._bntGeneraNIR.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._bntGeneraNIR.UseVisualStyleBackColor = true;
            this._bntGeneraNIR.Click += new System.EventHandler(this._bntGeneraNIR_Click);
            // 
            // lblFirmaAtto
            // 
            this.lblFirmaAtto.AutoSize = true;
            this.lblFirmaAtto.Location = new System.Drawing.Point(24, 89);
            this.lblFirmaAtto.Name = "lblFirmaAtto";
            this.lblFirmaAtto.Size = new System.Drawing.Size(129, 13);
            this.lblFirmaAtto.TabIndex = 31;
            this.lblFirmaAtto.Text = "Impostazioni firma digitale:";
            // 
            // RbFirmaSi
            // 
            this.RbFirmaSi.AutoSize = true;
            this.RbFirmaSi.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.RbFirmaSi.Location = new System.Drawing.Point(182, 83);
            this.RbFirmaSi.Name = "RbFirmaSi";
            this.RbFirmaSi.Size = new System.Drawing.Size(99, 22);
            this.RbFirmaSi.TabIndex = 32;
            this.RbFirmaSi.TabStop = true;
            this.RbFirmaSi.Text = "Firma l\'atto";
            this.RbFirmaSi.UseVisualStyleBackColor = true;
            this.RbFirmaSi.CheckedChanged += new System.EventHandler(this.RbFirma_CheckedChanged);
            // 
            // RbFirmaNo
            // 
            this.RbFirmaNo.AutoSize = true;
            this.RbFirmaNo.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this.RbFirmaNo.Location = new System.Drawing.Point(300, 83);
            this.RbFirmaNo.Name = "RbFirmaNo";
            this.RbFirmaNo.Size = new System.Drawing.Size(139, 22);
            this.RbFirmaNo.TabIndex = 33;
            this.RbFirmaNo.TabStop = true;
            this.RbFirmaNo.Text = "Non firmare l\'atto";
            this.RbFirmaNo.UseVisualStyleBackColor = true;
            this.RbFirmaNo.CheckedChanged += new System.EventHandler(this.RbFirma_CheckedChanged);
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            // 
            // LblNotaBene
            // 
            this.LblNotaBene.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.LblNotaBene.ForeColor = System.Drawing.Color.Red;
            this.LblNotaBene.Location = new System.Drawing.Point(24, 123);
            this.LblNotaBene.Name = "LblNotaBene";
            this.LblNotaBene.Size = new System.Drawing.Size(763, 30);
            this.LblNotaBene.TabIndex = 34;
            this.LblNotaBene.Text = "N.B. Per il  deposito di atto notificato telematicamente il file da inviare quale" +
                " atto principale deve essere quello notificato a mezzo pec con l\u2019opzione NON" +
                " FIRMARE L\u2019ATTO.";
            // 
            // _btnCercaNelleNotificazioni
            // 
            this._btnCercaNelleNotificazioni.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F);
            this._btnCercaNelleNotificazioni.Image = ((System.Drawing.Image)(resources.GetObject("_btnCercaNelleNotificazioni.Image")));
            this._btnCercaNelleNotificazioni.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnCercaNelleNotificazioni.Location = new System.Drawing.Point(27, 235);
            this._btnCercaNelleNotificazioni.Name = "_btnCercaNelleNotificazioni";
            this._btnCercaNelleNotificazioni.Size = new System.Drawing.Size(315, 32);
            this._btnCercaNelleNotificazioni.TabIndex = 35;
            this._btnCercaNelleNotificazioni.Text = "Carica l\'atto cercandolo nelle notificazioni";
            this._btnCercaNelleNotificazioni.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnCercaNelleNotificazioni.UseVisualStyleBackColor = true;
            this._btnCercaNelleNotificazioni.Click += new System.EventHandler(this._btnCercaNelleNotificazioni_Click);
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label1.Font = new System.Drawing.Font("Verdana", 9F);
            this.label1.ForeColor = System.Drawing.Color.Red;
            this.label1.Location = new System.Drawing.Point(24, 330);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(632, 14);
            this.label1.TabIndex = 36;
            this.label1.Text = "N.B.   I formulari per la creazione di alcuni atti sono disponibli nella sezione " +
                "documenti della pratica.";
            // 
            // GestioneAttoPrincipale
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.label1);
            this.Controls.Add(this._btnCercaNelleNotificazioni);
            this.Controls.Add(this.RbFirmaNo);
            this.Controls.Add(this.RbFirmaSi);
            this.Controls.Add(this.lblFirmaAtto);
            this.Controls.Add(this._bntGeneraNIR);
            this.Controls.Add(this._toolbarAttoPrincipale);
            this.Controls.Add(this.lblMexNotificazione);
            this.Controls.Add(this._btnCercaNeiDocumenti);
            this.Controls.Add(this.DtpDataNotifica);
            this.Controls.Add(this.lblDataNotifica);
            this.Controls.Add(this._edAtto);
            this.Controls.Add(this.lblTipoAtto);
            this.Controls.Add(this.lblGestioneAtto);
            this.Controls.Add(this.LblNotaBene);
            this.Name = "GestioneAttoPrincipale";
            this.Size = new System.Drawing.Size(790, 610);
            this.VisibleChanged += new System.EventHandler(this.GestioneAttoPrincipale_VisibleChanged);
            this.Paint += new System.Windows.Forms.PaintEventHandler(this.GestioneAttoPrincipale_Paint);
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
        #endregion
        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Only on explicit disposal is the components container released, and with it the two
            // image lists and the ErrorProvider created inside it.
            if( disposing )
            {
                if(components != null)
					components.Dispose();
            }
            base.Dispose( disposing );
        }

        #region Campi

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Label lblGestioneAtto;
        private System.Windows.Forms.Label lblTipoAtto;
        private System.Windows.Forms.TextBox _edAtto;
        private System.Windows.Forms.ImageList _imgListButton;
        /// <summary>
        /// Shows the notification date, or the act date under the older rules; a single-space
        /// CustomFormat with Custom format is the marker for an empty date.
        /// </summary>
        private System.Windows.Forms.DateTimePicker DtpDataNotifica;
        private System.Windows.Forms.Label lblDataNotifica;
        private System.Windows.Forms.Button _btnCercaNeiDocumenti;
        private System.Windows.Forms.Label lblMexNotificazione;
        private System.Windows.Forms.ToolBar _toolbarAttoPrincipale;
        private System.Windows.Forms.ImageList _imgLstToolbar;
        private System.Windows.Forms.OpenFileDialog _dlApriNIR;
        private System.Windows.Forms.Button _bntGeneraNIR;
        private System.Windows.Forms.ToolBarButton _btnApriAttoPrincipale;
        public System.Windows.Forms.RadioButton RbFirmaSi;
        public System.Windows.Forms.RadioButton RbFirmaNo;
        public System.Windows.Forms.ErrorProvider ErrorProvider;
        public Label lblFirmaAtto;
        private Label LblNotaBene;
        private Button _btnCercaNelleNotificazioni;
        private Label label1;
        #endregion

        #region Costruttori
        /// <summary>
        /// Builds only the controls and leaves _guida null.
        /// </summary>
        public GestioneAttoPrincipale()
        {
            InitializeComponent();
        }
        public GestioneAttoPrincipale(GuidaAdAlbero guida)
        {
            // The controls must exist before _guida is read, because
            // ImpostaModalitaVisualizzazione and the radio setup below only touch controls created
            // here.
            InitializeComponent();

            _guida = guida;
            ImpostaModalitaVisualizzazione();

            #region Impostazione radiobuttons firma atto
            // The handlers are detached while the saved choice is restored, so setting Checked
            // does not call UpdateFirmaAtto and write the same value back.
            RbFirmaSi.CheckedChanged -= new EventHandler(RbFirma_CheckedChanged);
            RbFirmaNo.CheckedChanged -= new EventHandler(RbFirma_CheckedChanged);

            if (_guida.Dati.FirmaAttoPrincipale == GuidaAdAlbero.TriStateBool.Sì) //è quello degli index assegnati di default
                RbFirmaSi.Checked = true;
            // Any other TriStateBool value leaves both buttons unchecked, and
            // AggiornaBackColorRadioButtons then paints them with the invalid background.
            if (_guida.Dati.FirmaAttoPrincipale == GuidaAdAlbero.TriStateBool.No)
                RbFirmaNo.Checked = true;
            
            RbFirmaSi.CheckedChanged += new EventHandler(RbFirma_CheckedChanged);
            RbFirmaNo.CheckedChanged += new EventHandler(RbFirma_CheckedChanged);

            AggiornaBackColorRadioButtons();
            #endregion
        }


      
        #endregion
        #region UI Helper
        /// <summary>
        /// True quando l'utente sta generando un NIR
        /// </summary>
        /// <returns></returns>
        public bool IsModalitaNir()
        {
            // NIR mode depends only on the category name equal to this exact, case-sensitive
            // string.
            return (_guida.documento.categoria.sNome == "Introduttivi-siecic-esecuzioni");
        }
        /// <summary>
        /// Swaps label texts and visibility between NIR mode and the ordinary act; in NIR mode the
        /// signature controls are hidden, which is why the signature counts as valid there.
        /// </summary>
        private void ImpostaLayout()
        {
            bool ModalitàGeneraNir = IsModalitaNir();

            if (ModalitàGeneraNir)
            {
                lblTipoAtto.Text = "File NIR";
                lblGestioneAtto.Text = "Gestione Atto Principale NIR";
                _btnCercaNeiDocumenti.Text = "Carica NIR";
            }
            else
            {
                lblTipoAtto.Text = "Atto Principale";
                lblGestioneAtto.Text = "Gestione Atto Principale";
                _btnCercaNeiDocumenti.Text = "Carica l'atto cercandolo nei documenti";
            }

            lblMexNotificazione.Visible = ModalitàGeneraNir;
            LblNotaBene.Visible = !ModalitàGeneraNir;
            _bntGeneraNIR.Visible = ModalitàGeneraNir;

            lblFirmaAtto.Visible = !ModalitàGeneraNir;
            RbFirmaSi.Visible = !ModalitàGeneraNir;
            RbFirmaNo.Visible = !ModalitàGeneraNir;
        }
        #endregion
        #region Gestione selezione allegati

        /// <summary>
        /// Both selection forms receive this list as their file filter.
        /// </summary>
        List<OpenFileDialogFast.TipoFile> GetTipiFileConsentiti_AttoPrincipale() 
        {
            return new List<OpenFileDialogFast.TipoFile>() 
            {   
                OpenFileDialogFast.TipoFile.P7m, OpenFileDialogFast.TipoFile.Pdf
            };
        }
        /// <summary>
        /// Copies the chosen file into the working folder under a sanitized, length-limited name
        /// and records it. The previous main act is deleted before any check, so a rejected choice
        /// leaves the panel with no file.
        /// </summary>
        void SalvaInLocaleAttoPrincipale(FileInfo FileSelezionato)
        {
            // This is a plain substring test: any file whose full path contains the working folder
            // path is refused, including the copy already loaded.
            if (FileSelezionato.ToString().Contains(_guida._pathCartellaPCT.ToString()))
            {
                MessageBox.Show("Il file non è selezionabile perchè non possono coincidere cartella di origine e di destinazione", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                return;
            }

            if (IsModalitaNir())
            {
                // With an empty argument, eliminaAttoPrincipaleNIR removes NIR.pdf and
                // NIR_TEMP.rtf from the working folder rather than the shown path.
                eliminaAttoPrincipaleNIR("");
            }
            else { 
                eliminaAttoPrincipale();
            }

            // The extension test ignores case, so "Atto.PDF" and "atto.pdf.P7M" both pass.
            if (!FileSelezionato.Name.EndsWith(".pdf", StringComparison.OrdinalIgnoreCase) &&
                !FileSelezionato.Name.EndsWith(".p7m", StringComparison.OrdinalIgnoreCase))
            {
                MessageBox.Show("Il file selezionato non é un PDF (.pdf) né un file firmato (.p7m)!", "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                _guida.nomeFileAttoPrincipale = "";
                _edAtto.Text = "";
                // Blanking the name in the PCT row as well keeps the next Paint from reloading the
                // old name from the database.
                SalvaNomeFileAttoPrincipaleDB(_guida.Dati.IdPct, "");
                return;
            }
            else
            {
                string NomeFileValido = Utilities.Utilita.GetValidFileNameXministero(FileSelezionato.Name);

                // The name is first rewritten by GetValidFileNameXministero and then shortened
                // against the folder path, so the stored name can differ from the source name.
                NomeFileValido = Utilities.Utilita.CutFileNameIfTooLong(_guida._pathCartellaPCT, NomeFileValido);
                //se esiste file con lo stesso nome notifico
                if (PCTLib.Comuni.EsisteAllegato(_guida._pathCartellaPCT, NomeFileValido))
                {
                    // se il nome del file è stato modificato mi premuro di notificare solo quello è gli allegati esistenti hanno lo stesso
                    // nome del file modificato
                    if (NomeFileValido != FileSelezionato.Name)
                        MessageBox.Show("Il nome del file contiene caratteri non ammessi che saranno sostituiti ma è già presente un allegato con lo stesso nome che acquisirà.\nSi prega di rinominare il file, e poi selezionarlo nuovamente.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    else
                        MessageBox.Show("Esiste già un allegato con lo stesso nome del file selezionato. Si prega di rinominare il file, e poi selezionarlo nuovamente.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                     // This is the same reset as for a wrong extension: the wizard name, the text
                     // box and the database row all go blank.
                     _guida.nomeFileAttoPrincipale = "";
                     _edAtto.Text = "";
                     SalvaNomeFileAttoPrincipaleDB(_guida.Dati.IdPct, "");
                    return;
                }
                else
                {
                    _guida.nomeFileAttoPrincipale = NomeFileValido;

                    string path = Path.Combine(_guida._pathCartellaPCT, _guida.nomeFileAttoPrincipale);
                    // Copies with overwrite enabled; the source file stays where it is.
                    File.Copy(FileSelezionato.FullName, path, true);
                    // The box holds the full copied path, which
                    // AggiornaValiditàGestioneAttoPrincipale checks with File.Exists.
                    _edAtto.Text = path;
                    _edAtto.BackColor = System.Drawing.Color.White;
                    _guida.attoPDF = _edAtto.Text;
                    SalvaNomeFileAttoPrincipaleDB(_guida.Dati.IdPct, _guida.nomeFileAttoPrincipale);
                    AggiornaValiditàGestioneAttoPrincipale();
                }
            }
        }

        private void _btnCercaNelleNotificazioni_Click(object sender, EventArgs e)
        {
            List<OpenFileDialogFast.TipoFile> TipiDaFiltrare = GetTipiFileConsentiti_AttoPrincipale();
            FormSelezioneNotificazioni.SelezioneEffettuata result = FormSelezioneNotificazioni.ConsentiSceltaFile(_guida.Dati.CodPratica, TipiDaFiltrare, false, false, "Seleziona l'Atto Principale", Utilita.SezioneAgenda.Nessuna);

            // Proceeds only when the form returned a result with at least one file and a selection
            // type other than Nessuna.
            bool senoPosizioneEchiusura = result != null && result.FileSelezionati.Count > 0 && result.TipologiaDiSelezione != FormSelezioneNotificazioni.TipologiaSelezione.Nessuna;
            if (senoPosizioneEchiusura)
            {                    
                FileInfo[] bf = result.FileSelezionati.ToArray();
                // Only the first selected file is loaded.
                SalvaInLocaleAttoPrincipale(bf.First());
            }
        }

        private void _btnCercaNeiDocumenti_Click(object sender, EventArgs e)
        {
            List<OpenFileDialogFast.TipoFile> TipiDaFiltrare = GetTipiFileConsentiti_AttoPrincipale();

            string FolderSelezionabile = PCTLib.Comuni.GetFolderDocumentiPratica(_guida.Dati.CodPratica);
            // The chooser starts in the practice documents folder and falls back to the user's
            // Desktop when that folder does not exist.
            string FolderLogin = Directory.Exists(FolderSelezionabile) ?
                FolderSelezionabile : Environment.GetFolderPath(Environment.SpecialFolder.DesktopDirectory);

            string[] arFilesSelezionati = FormSelezioneDocumenti.ConsentiSceltaDocumenti(
                _guida.Dati.CodPratica, TipiDaFiltrare, false, "Seleziona l'Atto Principale", FolderLogin, Utilita.SezioneAgenda.Nessuna);

            // An empty array loads nothing; otherwise only the first returned path is used.
            if (arFilesSelezionati.Length > 0)
            {
                FileInfo[] bf = Utilita.GetFileInfos(arFilesSelezionati).ToArray();
                SalvaInLocaleAttoPrincipale(bf.First());
            }
        }
        #endregion
        #region Validazione GUI
        /// <summary>
        /// Validazione GUI dati. Se un dato non è valido, lo sfondo di _tbError viene settato 
        /// per notificare all'utente quali dati sono ancora da completare
        /// </summary>
        public void AggiornaValiditàGestioneAttoPrincipale()
        {
            // The signature counts as valid in NIR mode, where the radio buttons are hidden, or
            // once either button is checked.
            bool FirmaValida = (IsModalitaNir() || (RbFirmaNo.Checked || RbFirmaSi.Checked));
            // The text must name an existing file, so a copy removed from disk outside the program
            // makes the act invalid.
            bool AttoPrincipaleValido = !string.IsNullOrEmpty(_edAtto.Text) && File.Exists(_edAtto.Text);
            bool AttoEDataValidi = AttoPrincipaleValido && FirmaValida && DataNotificaValida();
            // The result goes to the wizard. For example, an existing PDF with "Firma l'atto"
            // checked, on a citation with no DataNotifica, gives false.
            _guida.setAttoValido(AttoEDataValidi);

            // Blanking the path of a missing file makes the toolbar open button treat it as no
            // file loaded.
            if (!AttoPrincipaleValido)
                _edAtto.Text = "";
        }

        private void GestioneAttoPrincipale_VisibleChanged(object sender, EventArgs e)
        {
            // Validity is recomputed each time the panel is shown or hidden.
            AggiornaValiditàGestioneAttoPrincipale();
        }

        /// <summary>
        /// Resets the notification date to empty on screen and in the wizard. The handler is
        /// detached so it does not store the today value that the blank picker still holds.
        /// </summary>
        public void SvuotaDataNotifica()
        {
            DtpDataNotifica.ValueChanged -= dataAtto_ValueChanged;
            RiempiDateTimePicker(DtpDataNotifica, null);
            DtpDataNotifica.ValueChanged += dataAtto_ValueChanged;

            _guida.Dati.DataNotifica = null;
            _guida.UpdateDataNotifica(null);

            AggiornaValiditàDataNotifica();
        }

        /// <summary>
        /// La data di notifica è valida se il documento non è una citazione o comunque se reca una data valida
        /// Questa cosa la ho messa per via degli avvisi delle udienze, che sono atti notificati (quindi reali default 
        /// di tanatenete) che però hanno data atto, non notifica.
        /// </summary>
        private bool DataNotificaValida()
        {
            // A null document is treated as not a citation, so the only invalid case is a citation
            // with no stored DataNotifica.
            bool AttoCivileSenzaCitazione = (_guida.documento == null) || !_guida.documento.IsCitazione();
            return AttoCivileSenzaCitazione || (_guida.Dati.DataNotifica.HasValue);
        }
        public void AggiornaValiditàDataNotifica()
        {
            bool DataNotificaValida = this.DataNotificaValida();
            //formattazione tooltip dati mancanti
            this.ErrorProvider.SetError(this.lblDataNotifica, DataNotificaValida ? "" : "Campo non compilato");
            this.lblDataNotifica.ForeColor = DataNotificaValida ? SystemColors.ControlText : PCTLib.Comuni._coloreInvalido;
        }
        #endregion
        #region Eventi GUI

        /// <summary>
        /// Runs on every repaint, so the database lookup below repeats on each paint for as long as
        /// the wizard has no file name.
        /// </summary>
        private void GestioneAttoPrincipale_Paint(object sender, PaintEventArgs e)
        {
            // AGGIORNA NOME FILE ATTO PRINCIPALE DA DATABASE
            // Ogni volta che apro il GestioneAttoPrincipale dei dati dell'atto e della data.                       
            if (_guida.nomeFileAttoPrincipale == "" || _guida.nomeFileAttoPrincipale == null)
            {
                DatabaseConnector dc = new DatabaseConnector(true);
                dc.TipoAttuale = TipoDato.NOMEFILEATTOPRINCIPALEPCT;
                dc.loadPCTData(_guida.Dati.IdPct.ToString());
                if (dc.Read()) _guida.nomeFileAttoPrincipale = dc.getNomeFileAttoPrincipale();
            }
            // With an empty name this tests the folder itself, and File.Exists returns false for
            // directories. The '/' join used here and the '\' join used below both work on
            // Windows.
            if (File.Exists(_guida._pathCartellaPCT + "/" + _guida.nomeFileAttoPrincipale)) // il nome è stato impostato correttamente
            {
                _edAtto.Text = _guida._pathCartellaPCT + "\\" + _guida.nomeFileAttoPrincipale;
                _guida.attoPDF = _edAtto.Text;
            }
            else
            {
                _edAtto.Text = "";
                _edAtto.BackColor = PCTLib.Comuni._coloreInvalido;
            }

            // Under the rules flagged Dalla333compresaInPoi the date is a notification date, shown
            // only for citations. Otherwise the same picker shows the act date, but edits still go
            // through dataAtto_ValueChanged.
            if (_guida.Dati.ValiditàRegole.Dalla333compresaInPoi)
            {
                bool ValoreVisibilita = _guida.documento.IsCitazione();
                lblDataNotifica.Visible = ValoreVisibilita;
                DtpDataNotifica.Visible = ValoreVisibilita;

                if (DtpDataNotifica.Visible)
                {
                    DtpDataNotifica.ValueChanged -= dataAtto_ValueChanged;
                    RiempiDateTimePicker(DtpDataNotifica, _guida.Dati.DataNotifica);
                    DtpDataNotifica.ValueChanged += dataAtto_ValueChanged;

                }

            }
            else
            {
                lblDataNotifica.Text = "Data Atto:";
                DtpDataNotifica.ValueChanged -= dataAtto_ValueChanged;
                // The handler is detached here too, so loading the act date does not call
                // UpdateDataNotifica.
                Utilita.RiempiDateTimePickerSafe(DtpDataNotifica, _guida.Dati.DataAtto);
                DtpDataNotifica.ValueChanged += dataAtto_ValueChanged;
            }

            // Validity is recomputed after the box is refilled, and the layout is applied last, on
            // each repaint.
            AggiornaValiditàGestioneAttoPrincipale();
            ImpostaLayout();
        }

        /// <summary>
        /// Both buttons share one background: valid once either is checked, invalid while neither
        /// is.
        /// </summary>
        private void AggiornaBackColorRadioButtons()
        {
            bool AlmenoUnRadioButtonSelezionato = RbFirmaNo.Checked || RbFirmaSi.Checked;
            RbFirmaSi.BackColor = AlmenoUnRadioButtonSelezionato ? PCTLib.Comuni._sfondoValido : PCTLib.Comuni._sfondoInvalido;
            RbFirmaNo.BackColor = RbFirmaSi.BackColor;
        }

        private void SalvaNomeFileAttoPrincipaleDB(int IdPCt, string NomeFile)
        {
            List<OleDbParameter> ListaParam = new List<OleDbParameter>();
            // OleDb binds parameters by position, not by name, so they are added in the order
            // their placeholders appear in the UPDATE.
            ListaParam.Add(new OleDbParameter("@NomeFileAttoPrincipale", NomeFile));
            ListaParam.Add(new OleDbParameter("@IdPct", IdPCt.ToString()));
            DatabaseConnector.EseguiQuery("UPDATE PCT SET NomeFileAttoPrincipale = @NomeFileAttoPrincipale WHERE IdPct = @IdPct", ListaParam);
        }    

        private void _toolbarAttoPrincipale_ButtonClick(object sender, ToolBarButtonClickEventArgs e)
        {
            //se il file è stato caricato
            if (e.Button == _btnApriAttoPrincipale && _edAtto.Text != "")
            {
                if (System.IO.File.Exists(_edAtto.Text))
                {
                    // Opens the file with the program associated with its extension; Process.Start
                    // raises Win32Exception when no program is associated.
                    try { Process.Start(_edAtto.Text); }
                    catch (System.ComponentModel.Win32Exception)
                    {
                        MessageBox.Show("Impossibile visualizzare il file " + _edAtto.Text + "\nVerificare che sul PC sia presente un programma per la visualizzazione di file PDF.", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                    catch (Exception el) { MessageBox.Show("Errore durante l'apertura di un file. Dettaglio errore:\n" + el.Message, "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Exclamation); }
                }
                else
                {
                    MessageBox.Show("Impossibile trovare il file '" + _edAtto.Text + "'", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                }
            }
        }
        /// <summary>
        /// Runs the GeneratoreNIR dialog and, on OK, installs the resulting PDF as the main act.
        /// </summary>
        private void _bntGeneraNIR_Click(object sender, EventArgs e)
        {
            TipoNIR TipologiaDiNirDaGenerare = _guida._imbustamento.GetTipologiaNir();

            if (TipologiaDiNirDaGenerare == TipoNIR.NESSUNA)
                return; //Non è una procedura esecutiva nè un ricorso per decreto ingiuntivo

            //determinare se si tratta di procedura esecutiva o di ricorso decreto ingiuntivo
            GeneratoreNIR GeneratoreNir = new GeneratoreNIR(_guida, TipologiaDiNirDaGenerare);
            GeneratoreNir.ShowDialog();                                    
            if (GeneratoreNir.DialogResult == DialogResult.OK)
            {
                // The current NIR files go first. With an empty box this removes NIR.pdf from the
                // working folder, which File.Move below needs because it throws when the target
                // exists.
                eliminaAttoPrincipaleNIR(_edAtto.Text);

                // rinomino il file 
                FileInfo NirFile = new FileInfo(GeneratoreNir.GetPathOutputFilePDF());
                // A temporary output named NIR_TEMP.pdf is moved to NIR.pdf in the working folder;
                // any other output path is kept as it is.
                if (NirFile.FullName.EndsWith("NIR_TEMP.pdf")) {
                    string path = Path.Combine(_guida._pathCartellaPCT, "NIR.pdf");
                    System.IO.File.Move(NirFile.FullName, path);
                    _edAtto.Text = path;
                    NirFile = new FileInfo(path);
                }
                else
                    _edAtto.Text = NirFile.FullName;

                _guida.nomeFileAttoPrincipale = NirFile.Name;
                // The box is rebuilt from the working folder and the file name, replacing both
                // values set above.
                _edAtto.Text = _guida._pathCartellaPCT + "\\" + _guida.nomeFileAttoPrincipale;
                _edAtto.BackColor = System.Drawing.Color.White;
                _guida.attoPDF = _edAtto.Text;
                SalvaNomeFileAttoPrincipaleDB(_guida.Dati.IdPct, _guida.nomeFileAttoPrincipale);

                AggiornaValiditàGestioneAttoPrincipale();

            }
        }

        private void eliminaAttoPrincipale() {
            // Deletes the shown main act through Utilita.DeleteFile, and only when the box names
            // an existing file.
            bool SiCercaDiEliminareUnFileValido = !string.IsNullOrEmpty(_edAtto.Text) && File.Exists(_edAtto.Text);
            if (SiCercaDiEliminareUnFileValido) {
                Utilities.Utilita.DeleteFile(new FileInfo(_edAtto.Text), true, true);
            }
        }

        /// <summary>
        /// Elimina i file per la chiamata delle procedure esecutive.
        /// Se PerocPdfNir è vuoto, non sono stati selezionati file dal pc, quindi cancello il pdf e l'rtf generato in automatico
        /// </summary>
        /// <param name="PercorsoPdfNir"></param>
        private void eliminaAttoPrincipaleNIR(string PercorsoPdfNir)
        {
            // Trace with "": the pdf and p7m paths both become NIR.pdf, and File.Exists("") is
            // false, so the second block is skipped and NIR.pdf is removed in the third. Trace
            // with a path X: X is deleted and the box cleared, then X.p7m is deleted.
            string sPath = (PercorsoPdfNir == "") ? Path.Combine(_guida._pathCartellaPCT, "NIR.pdf") : PercorsoPdfNir;
            // The RTF draft is always looked for in the working folder, whatever path is passed.
            string PathRtf = Path.Combine(_guida._pathCartellaPCT, "NIR_TEMP.rtf");
            string PathP7m = (PercorsoPdfNir == "") ? Path.Combine(_guida._pathCartellaPCT, "NIR.pdf") : PercorsoPdfNir + ".p7m";
            if (System.IO.File.Exists(PathRtf))
            {
                try
                {
                    System.IO.File.Delete(PathRtf);
                }
                catch (Exception ew)
                {
                    // Each failed deletion is reported, and the next file is still tried.
                    System.Windows.Forms.MessageBox.Show("Non é stato possibile rimuovere il file dal disco fisso. \nDettaglio errore: " + ew.Message);
                }
            }
            if (System.IO.File.Exists(PercorsoPdfNir))
            {
                try
                {
                    System.IO.File.Delete(sPath);
                    _edAtto.Text = "";
                }
                catch (Exception ew)
                {
                    System.Windows.Forms.MessageBox.Show("Non é stato possibile rimuovere il file dal disco fisso. \nDettaglio errore: " + ew.Message);
                }

            }
            if (System.IO.File.Exists(PathP7m))
            {
                try
                {
                    System.IO.File.Delete(PathP7m);
                }
                catch (Exception ew)
                {
                    System.Windows.Forms.MessageBox.Show("Non é stato possibile rimuovere il file dal disco fisso. \nDettaglio errore: " + ew.Message);
                }

            }
        }
        private void DtpDataNotifica_Leave(object sender, EventArgs e)
        {
            // An empty picker still holds today as its Value, so leaving it stores nothing. Today
            // picked in the calendar raises no ValueChanged, so CloseUp stores it.
            if (DtpDataNotifica.Format == DateTimePickerFormat.Custom && DtpDataNotifica.CustomFormat == " ")
                return;
            dataAtto_ValueChanged(sender, e);
        }
        private void dataAtto_ValueChanged(object sender, EventArgs e)
        {
            //gestione formato dtdatanotifica
            DtpDataNotifica.CustomFormat = "dd/MM/yyyy";
            _guida.UpdateDataNotifica(DtpDataNotifica.Value);
            // This handler refreshes only the date label, not the combined act validity sent
            // through setAttoValido.
            AggiornaValiditàDataNotifica();
        }
        #endregion
        #region Moduli
        private void ImpostaModalitaVisualizzazione() 
        {
            // Read-only mode disables every input, but the toolbar open button stays active so the
            // file can still be viewed.
            DtpDataNotifica.Enabled = !_guida.Dati.ModalitàSolaLettura;
            _btnCercaNeiDocumenti.Enabled = !_guida.Dati.ModalitàSolaLettura;
            _btnCercaNelleNotificazioni.Enabled = !_guida.Dati.ModalitàSolaLettura;
            _bntGeneraNIR.Enabled = !_guida.Dati.ModalitàSolaLettura;
            RbFirmaNo.Enabled = !_guida.Dati.ModalitàSolaLettura;
            RbFirmaSi.Enabled = !_guida.Dati.ModalitàSolaLettura;
        }
        private void RbFirma_CheckedChanged(object sender, System.EventArgs e)
        {
            // Switching fires this handler for both buttons; only the one becoming checked acts,
            // so the wizard is updated once. RbFirmaSi.Checked being true means the act is to be
            // signed.
            bool Checked = ((RadioButton)sender).Checked;
            if (Checked)
            {
                _guida.UpdateFirmaAtto(RbFirmaSi.Checked);
                AggiornaBackColorRadioButtons();
                AggiornaValiditàGestioneAttoPrincipale();
            }
        }
        /// <summary>
        /// A value sets the date and the dd/MM/yyyy pattern without changing Format. No value
        /// stores today with a single-space pattern in Custom format, so the picker looks empty
        /// while Value still holds today, the marker that DtpDataNotifica_Leave tests for.
        /// </summary>
        private static void RiempiDateTimePicker(DateTimePicker Dtp, DateTime? Valore){            
            if (Valore.HasValue)
            {
                Dtp.Value = Valore.Value;
                Dtp.CustomFormat = "dd/MM/yyyy";
            }
            else
            {
                Dtp.Value = DateTime.Today;
                Dtp.CustomFormat = " ";
                Dtp.Format = DateTimePickerFormat.Custom;
            }
        }        
        #endregion
    }
}
