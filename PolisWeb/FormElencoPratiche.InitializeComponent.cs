using System;

namespace PolisWeb

{
	public partial class FormElencoPratiche : System.Windows.Forms.Form
	{
		#region Codice generato da Progettazione Windows Form
		
		//Richiesto da Progettazione Windows Form
		
		//NOTA: la procedura che segue è richiesta da Progettazione Windows Form
		//Può essere modificata in Progettazione Windows Form.  
		//Non modificarla nell'editor del codice.
		[System.Diagnostics.DebuggerStepThrough()]
		private void InitializeComponent()
		{
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormElencoPratiche));
            this.btnCreaNuovaPratica = new System.Windows.Forms.Button();
            this.pnlNuovaPratica = new System.Windows.Forms.Panel();
            this.txtValoreCausa = new System.Windows.Forms.TextBox();
            this.lblValoreCausa = new System.Windows.Forms.Label();
            this.txtContributoUnificato = new System.Windows.Forms.TextBox();
            this.lblContributoUnificato = new System.Windows.Forms.Label();
            this.lblCreazioneNuovaPratica = new System.Windows.Forms.Label();
            this.txtSubProcedimento = new System.Windows.Forms.TextBox();
            this.lblSubProcedimento = new System.Windows.Forms.Label();
            this.txtOggettoPratica = new System.Windows.Forms.RichTextBox();
            this.dateTimeInizioPratica = new System.Windows.Forms.DateTimePicker();
            this.lblDataInizio = new System.Windows.Forms.Label();
            this.lblDataDecorrenzaStato = new System.Windows.Forms.Label();
            this.dateTimeDecorrStato = new System.Windows.Forms.DateTimePicker();
            this.cmbStatoPratica = new System.Windows.Forms.ComboBox();
            this.lblStatoPratica = new System.Windows.Forms.Label();
            this.cmbTipologiaPratica = new System.Windows.Forms.ComboBox();
            this.lblTipologiaPratica = new System.Windows.Forms.Label();
            this.lblOggettoPratica = new System.Windows.Forms.Label();
            this.txtRifInterno = new System.Windows.Forms.TextBox();
            this.lblRifInterno = new System.Windows.Forms.Label();
            this.txtNumeroRuolo = new System.Windows.Forms.TextBox();
            this.txtAnnoRuolo = new System.Windows.Forms.TextBox();
            this.lblNumeroRuolo = new System.Windows.Forms.Label();
            this.lblAnnoRuolo = new System.Windows.Forms.Label();
            this.btnAnnullaNuovaPratica = new System.Windows.Forms.Button();
            this.btnConfermaNuovaPratica = new System.Windows.Forms.Button();
            this.pnlControlliPratiche = new System.Windows.Forms.Panel();
            this.btnChiudi = new System.Windows.Forms.Button();
            this.btnAssociaPratica = new System.Windows.Forms.Button();
            this.PnlPratiche = new System.Windows.Forms.Panel();
            this.FlvPratiche = new BrightIdeasSoftware.FastObjectListView();
            this.ColRifInterno = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.ColParti = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.ColOggetto = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.ColNumeroRuolo = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.ColAnnoRuolo = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.ColSubprocedimento = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.ColNumeroAnnoAccorpato = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.ColTipologia = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.ColSettore = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.ColRegistro = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.ColNomeForo = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.ColStatoPolisweb = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.ColCodPratica = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.ColNominativoTitolare = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.PnlTopFiltri = new System.Windows.Forms.Panel();
            this.btnPulisciFiltri = new System.Windows.Forms.Button();
            this.label4 = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.TxtFiltroAnnoRuolo = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TxtFiltroNumeroRuolo = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.TxtFiltroRifInterno = new System.Windows.Forms.TextBox();
            this.TimerFiltro = new System.Windows.Forms.Timer(this.components);
            this.label5 = new System.Windows.Forms.Label();
            this.TxtFiltroParti = new System.Windows.Forms.TextBox();
            this.pnlNuovaPratica.SuspendLayout();
            this.pnlControlliPratiche.SuspendLayout();
            this.PnlPratiche.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FlvPratiche)).BeginInit();
            this.PnlTopFiltri.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnCreaNuovaPratica
            // 
            this.btnCreaNuovaPratica.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnCreaNuovaPratica.Image = ((System.Drawing.Image)(resources.GetObject("btnCreaNuovaPratica.Image")));
            this.btnCreaNuovaPratica.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnCreaNuovaPratica.Location = new System.Drawing.Point(745, 3);
            this.btnCreaNuovaPratica.Name = "btnCreaNuovaPratica";
            this.btnCreaNuovaPratica.Size = new System.Drawing.Size(133, 26);
            this.btnCreaNuovaPratica.TabIndex = 0;
            this.btnCreaNuovaPratica.Text = "Crea nuova pratica";
            this.btnCreaNuovaPratica.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnCreaNuovaPratica.UseVisualStyleBackColor = true;
            this.btnCreaNuovaPratica.Click += new System.EventHandler(this.btnCreaNuovaPratica_Click);
            // 
            // pnlNuovaPratica
            // 
            this.pnlNuovaPratica.Controls.Add(this.txtValoreCausa);
            this.pnlNuovaPratica.Controls.Add(this.lblValoreCausa);
            this.pnlNuovaPratica.Controls.Add(this.txtContributoUnificato);
            this.pnlNuovaPratica.Controls.Add(this.lblContributoUnificato);
            this.pnlNuovaPratica.Controls.Add(this.lblCreazioneNuovaPratica);
            this.pnlNuovaPratica.Controls.Add(this.txtSubProcedimento);
            this.pnlNuovaPratica.Controls.Add(this.lblSubProcedimento);
            this.pnlNuovaPratica.Controls.Add(this.txtOggettoPratica);
            this.pnlNuovaPratica.Controls.Add(this.dateTimeInizioPratica);
            this.pnlNuovaPratica.Controls.Add(this.lblDataInizio);
            this.pnlNuovaPratica.Controls.Add(this.lblDataDecorrenzaStato);
            this.pnlNuovaPratica.Controls.Add(this.dateTimeDecorrStato);
            this.pnlNuovaPratica.Controls.Add(this.cmbStatoPratica);
            this.pnlNuovaPratica.Controls.Add(this.lblStatoPratica);
            this.pnlNuovaPratica.Controls.Add(this.cmbTipologiaPratica);
            this.pnlNuovaPratica.Controls.Add(this.lblTipologiaPratica);
            this.pnlNuovaPratica.Controls.Add(this.lblOggettoPratica);
            this.pnlNuovaPratica.Controls.Add(this.txtRifInterno);
            this.pnlNuovaPratica.Controls.Add(this.lblRifInterno);
            this.pnlNuovaPratica.Controls.Add(this.txtNumeroRuolo);
            this.pnlNuovaPratica.Controls.Add(this.txtAnnoRuolo);
            this.pnlNuovaPratica.Controls.Add(this.lblNumeroRuolo);
            this.pnlNuovaPratica.Controls.Add(this.lblAnnoRuolo);
            this.pnlNuovaPratica.Controls.Add(this.btnAnnullaNuovaPratica);
            this.pnlNuovaPratica.Controls.Add(this.btnConfermaNuovaPratica);
            this.pnlNuovaPratica.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlNuovaPratica.Location = new System.Drawing.Point(0, 337);
            this.pnlNuovaPratica.Name = "pnlNuovaPratica";
            this.pnlNuovaPratica.Size = new System.Drawing.Size(984, 160);
            this.pnlNuovaPratica.TabIndex = 2;
            this.pnlNuovaPratica.Visible = false;
            // 
            // txtValoreCausa
            // 
            this.txtValoreCausa.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtValoreCausa.Location = new System.Drawing.Point(700, 83);
            this.txtValoreCausa.MaxLength = 13;
            this.txtValoreCausa.Name = "txtValoreCausa";
            this.txtValoreCausa.Size = new System.Drawing.Size(173, 20);
            this.txtValoreCausa.TabIndex = 5;
            this.txtValoreCausa.KeyDown += new System.Windows.Forms.KeyEventHandler(this.txtValoreCausa_KeyDown);
            this.txtValoreCausa.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.txtValoreCausa_KeyPress);
            // 
            // lblValoreCausa
            // 
            this.lblValoreCausa.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblValoreCausa.AutoSize = true;
            this.lblValoreCausa.Location = new System.Drawing.Point(591, 86);
            this.lblValoreCausa.Name = "lblValoreCausa";
            this.lblValoreCausa.Size = new System.Drawing.Size(72, 13);
            this.lblValoreCausa.TabIndex = 23;
            this.lblValoreCausa.Text = "Valore causa:";
            // 
            // txtContributoUnificato
            // 
            this.txtContributoUnificato.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtContributoUnificato.Location = new System.Drawing.Point(700, 54);
            this.txtContributoUnificato.MaxLength = 16;
            this.txtContributoUnificato.Name = "txtContributoUnificato";
            this.txtContributoUnificato.ReadOnly = true;
            this.txtContributoUnificato.Size = new System.Drawing.Size(173, 20);
            this.txtContributoUnificato.TabIndex = 22;
            this.txtContributoUnificato.TabStop = false;
            // 
            // lblContributoUnificato
            // 
            this.lblContributoUnificato.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblContributoUnificato.AutoSize = true;
            this.lblContributoUnificato.Location = new System.Drawing.Point(591, 57);
            this.lblContributoUnificato.Name = "lblContributoUnificato";
            this.lblContributoUnificato.Size = new System.Drawing.Size(101, 13);
            this.lblContributoUnificato.TabIndex = 21;
            this.lblContributoUnificato.Text = "Contributo unificato:";
            // 
            // lblCreazioneNuovaPratica
            // 
            this.lblCreazioneNuovaPratica.Dock = System.Windows.Forms.DockStyle.Top;
            this.lblCreazioneNuovaPratica.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCreazioneNuovaPratica.ForeColor = System.Drawing.Color.Red;
            this.lblCreazioneNuovaPratica.Location = new System.Drawing.Point(0, 0);
            this.lblCreazioneNuovaPratica.Name = "lblCreazioneNuovaPratica";
            this.lblCreazioneNuovaPratica.Size = new System.Drawing.Size(984, 20);
            this.lblCreazioneNuovaPratica.TabIndex = 7;
            this.lblCreazioneNuovaPratica.Text = "Creazione nuova pratica";
            this.lblCreazioneNuovaPratica.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtSubProcedimento
            // 
            this.txtSubProcedimento.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtSubProcedimento.Location = new System.Drawing.Point(846, 28);
            this.txtSubProcedimento.MaxLength = 1;
            this.txtSubProcedimento.Name = "txtSubProcedimento";
            this.txtSubProcedimento.ReadOnly = true;
            this.txtSubProcedimento.Size = new System.Drawing.Size(27, 20);
            this.txtSubProcedimento.TabIndex = 20;
            this.txtSubProcedimento.TabStop = false;
            this.txtSubProcedimento.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.keyPressDigitsOnly);
            // 
            // lblSubProcedimento
            // 
            this.lblSubProcedimento.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblSubProcedimento.AutoSize = true;
            this.lblSubProcedimento.Location = new System.Drawing.Point(744, 31);
            this.lblSubProcedimento.Name = "lblSubProcedimento";
            this.lblSubProcedimento.Size = new System.Drawing.Size(96, 13);
            this.lblSubProcedimento.TabIndex = 19;
            this.lblSubProcedimento.Text = "Subprocedimento: ";
            // 
            // txtOggettoPratica
            // 
            this.txtOggettoPratica.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtOggettoPratica.Location = new System.Drawing.Point(198, 115);
            this.txtOggettoPratica.MaxLength = 200;
            this.txtOggettoPratica.Name = "txtOggettoPratica";
            this.txtOggettoPratica.ReadOnly = true;
            this.txtOggettoPratica.Size = new System.Drawing.Size(503, 37);
            this.txtOggettoPratica.TabIndex = 6;
            this.txtOggettoPratica.Text = "";
            // 
            // dateTimeInizioPratica
            // 
            this.dateTimeInizioPratica.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.dateTimeInizioPratica.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimeInizioPratica.Location = new System.Drawing.Point(461, 54);
            this.dateTimeInizioPratica.Name = "dateTimeInizioPratica";
            this.dateTimeInizioPratica.Size = new System.Drawing.Size(100, 20);
            this.dateTimeInizioPratica.TabIndex = 2;
            // 
            // lblDataInizio
            // 
            this.lblDataInizio.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblDataInizio.AutoSize = true;
            this.lblDataInizio.Location = new System.Drawing.Point(395, 60);
            this.lblDataInizio.Name = "lblDataInizio";
            this.lblDataInizio.Size = new System.Drawing.Size(59, 13);
            this.lblDataInizio.TabIndex = 16;
            this.lblDataInizio.Text = "Data inizio:";
            // 
            // lblDataDecorrenzaStato
            // 
            this.lblDataDecorrenzaStato.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblDataDecorrenzaStato.AutoSize = true;
            this.lblDataDecorrenzaStato.Location = new System.Drawing.Point(363, 84);
            this.lblDataDecorrenzaStato.Name = "lblDataDecorrenzaStato";
            this.lblDataDecorrenzaStato.Size = new System.Drawing.Size(91, 13);
            this.lblDataDecorrenzaStato.TabIndex = 15;
            this.lblDataDecorrenzaStato.Text = "Decorrenza stato:";
            // 
            // dateTimeDecorrStato
            // 
            this.dateTimeDecorrStato.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.dateTimeDecorrStato.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.dateTimeDecorrStato.Location = new System.Drawing.Point(461, 80);
            this.dateTimeDecorrStato.Name = "dateTimeDecorrStato";
            this.dateTimeDecorrStato.Size = new System.Drawing.Size(100, 20);
            this.dateTimeDecorrStato.TabIndex = 4;
            // 
            // cmbStatoPratica
            // 
            this.cmbStatoPratica.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cmbStatoPratica.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbStatoPratica.FormattingEnabled = true;
            this.cmbStatoPratica.Location = new System.Drawing.Point(198, 81);
            this.cmbStatoPratica.Name = "cmbStatoPratica";
            this.cmbStatoPratica.Size = new System.Drawing.Size(141, 21);
            this.cmbStatoPratica.TabIndex = 3;
            // 
            // lblStatoPratica
            // 
            this.lblStatoPratica.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblStatoPratica.AutoSize = true;
            this.lblStatoPratica.Location = new System.Drawing.Point(123, 84);
            this.lblStatoPratica.Name = "lblStatoPratica";
            this.lblStatoPratica.Size = new System.Drawing.Size(70, 13);
            this.lblStatoPratica.TabIndex = 12;
            this.lblStatoPratica.Text = "Stato pratica:";
            // 
            // cmbTipologiaPratica
            // 
            this.cmbTipologiaPratica.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.cmbTipologiaPratica.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTipologiaPratica.Enabled = false;
            this.cmbTipologiaPratica.FormattingEnabled = true;
            this.cmbTipologiaPratica.Location = new System.Drawing.Point(198, 54);
            this.cmbTipologiaPratica.Name = "cmbTipologiaPratica";
            this.cmbTipologiaPratica.Size = new System.Drawing.Size(141, 21);
            this.cmbTipologiaPratica.TabIndex = 1;
            // 
            // lblTipologiaPratica
            // 
            this.lblTipologiaPratica.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblTipologiaPratica.AutoSize = true;
            this.lblTipologiaPratica.Location = new System.Drawing.Point(105, 57);
            this.lblTipologiaPratica.Name = "lblTipologiaPratica";
            this.lblTipologiaPratica.Size = new System.Drawing.Size(88, 13);
            this.lblTipologiaPratica.TabIndex = 10;
            this.lblTipologiaPratica.Text = "Tipologia pratica:";
            // 
            // lblOggettoPratica
            // 
            this.lblOggettoPratica.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblOggettoPratica.AutoSize = true;
            this.lblOggettoPratica.Location = new System.Drawing.Point(144, 127);
            this.lblOggettoPratica.Name = "lblOggettoPratica";
            this.lblOggettoPratica.Size = new System.Drawing.Size(48, 13);
            this.lblOggettoPratica.TabIndex = 8;
            this.lblOggettoPratica.Text = "Oggetto:";
            // 
            // txtRifInterno
            // 
            this.txtRifInterno.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtRifInterno.Location = new System.Drawing.Point(198, 28);
            this.txtRifInterno.MaxLength = 50;
            this.txtRifInterno.Name = "txtRifInterno";
            this.txtRifInterno.Size = new System.Drawing.Size(141, 20);
            this.txtRifInterno.TabIndex = 0;
            // 
            // lblRifInterno
            // 
            this.lblRifInterno.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblRifInterno.AutoSize = true;
            this.lblRifInterno.Location = new System.Drawing.Point(94, 31);
            this.lblRifInterno.Name = "lblRifInterno";
            this.lblRifInterno.Size = new System.Drawing.Size(98, 13);
            this.lblRifInterno.TabIndex = 6;
            this.lblRifInterno.Text = "Riferimento interno:";
            // 
            // txtNumeroRuolo
            // 
            this.txtNumeroRuolo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtNumeroRuolo.Location = new System.Drawing.Point(461, 28);
            this.txtNumeroRuolo.MaxLength = 8;
            this.txtNumeroRuolo.Name = "txtNumeroRuolo";
            this.txtNumeroRuolo.ReadOnly = true;
            this.txtNumeroRuolo.Size = new System.Drawing.Size(100, 20);
            this.txtNumeroRuolo.TabIndex = 5;
            this.txtNumeroRuolo.TabStop = false;
            this.txtNumeroRuolo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.keyPressDigitsOnly);
            // 
            // txtAnnoRuolo
            // 
            this.txtAnnoRuolo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtAnnoRuolo.Location = new System.Drawing.Point(663, 28);
            this.txtAnnoRuolo.MaxLength = 4;
            this.txtAnnoRuolo.Name = "txtAnnoRuolo";
            this.txtAnnoRuolo.ReadOnly = true;
            this.txtAnnoRuolo.Size = new System.Drawing.Size(48, 20);
            this.txtAnnoRuolo.TabIndex = 4;
            this.txtAnnoRuolo.TabStop = false;
            this.txtAnnoRuolo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.keyPressDigitsOnly);
            // 
            // lblNumeroRuolo
            // 
            this.lblNumeroRuolo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblNumeroRuolo.AutoSize = true;
            this.lblNumeroRuolo.Location = new System.Drawing.Point(381, 31);
            this.lblNumeroRuolo.Name = "lblNumeroRuolo";
            this.lblNumeroRuolo.Size = new System.Drawing.Size(76, 13);
            this.lblNumeroRuolo.TabIndex = 3;
            this.lblNumeroRuolo.Text = "Numero ruolo: ";
            // 
            // lblAnnoRuolo
            // 
            this.lblAnnoRuolo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.lblAnnoRuolo.AutoSize = true;
            this.lblAnnoRuolo.Location = new System.Drawing.Point(591, 31);
            this.lblAnnoRuolo.Name = "lblAnnoRuolo";
            this.lblAnnoRuolo.Size = new System.Drawing.Size(61, 13);
            this.lblAnnoRuolo.TabIndex = 2;
            this.lblAnnoRuolo.Text = "Anno ruolo:";
            // 
            // btnAnnullaNuovaPratica
            // 
            this.btnAnnullaNuovaPratica.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnAnnullaNuovaPratica.Image = ((System.Drawing.Image)(resources.GetObject("btnAnnullaNuovaPratica.Image")));
            this.btnAnnullaNuovaPratica.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAnnullaNuovaPratica.Location = new System.Drawing.Point(704, 122);
            this.btnAnnullaNuovaPratica.Name = "btnAnnullaNuovaPratica";
            this.btnAnnullaNuovaPratica.Size = new System.Drawing.Size(84, 26);
            this.btnAnnullaNuovaPratica.TabIndex = 8;
            this.btnAnnullaNuovaPratica.Text = "Annulla";
            this.btnAnnullaNuovaPratica.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAnnullaNuovaPratica.UseVisualStyleBackColor = true;
            this.btnAnnullaNuovaPratica.Click += new System.EventHandler(this.btnAnnullaNuovaPratica_Click);
            // 
            // btnConfermaNuovaPratica
            // 
            this.btnConfermaNuovaPratica.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnConfermaNuovaPratica.Image = ((System.Drawing.Image)(resources.GetObject("btnConfermaNuovaPratica.Image")));
            this.btnConfermaNuovaPratica.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnConfermaNuovaPratica.Location = new System.Drawing.Point(789, 122);
            this.btnConfermaNuovaPratica.Name = "btnConfermaNuovaPratica";
            this.btnConfermaNuovaPratica.Size = new System.Drawing.Size(84, 26);
            this.btnConfermaNuovaPratica.TabIndex = 9;
            this.btnConfermaNuovaPratica.Text = "Conferma";
            this.btnConfermaNuovaPratica.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnConfermaNuovaPratica.UseVisualStyleBackColor = true;
            this.btnConfermaNuovaPratica.Click += new System.EventHandler(this.btnConfermaNuovaPratica_Click);
            // 
            // pnlControlliPratiche
            // 
            this.pnlControlliPratiche.Controls.Add(this.btnChiudi);
            this.pnlControlliPratiche.Controls.Add(this.btnAssociaPratica);
            this.pnlControlliPratiche.Controls.Add(this.btnCreaNuovaPratica);
            this.pnlControlliPratiche.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlControlliPratiche.Location = new System.Drawing.Point(0, 305);
            this.pnlControlliPratiche.Name = "pnlControlliPratiche";
            this.pnlControlliPratiche.Size = new System.Drawing.Size(984, 32);
            this.pnlControlliPratiche.TabIndex = 3;
            // 
            // btnChiudi
            // 
            this.btnChiudi.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnChiudi.Image = ((System.Drawing.Image)(resources.GetObject("btnChiudi.Image")));
            this.btnChiudi.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnChiudi.Location = new System.Drawing.Point(451, 3);
            this.btnChiudi.Name = "btnChiudi";
            this.btnChiudi.Size = new System.Drawing.Size(84, 26);
            this.btnChiudi.TabIndex = 2;
            this.btnChiudi.Text = "Chiudi";
            this.btnChiudi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnChiudi.UseVisualStyleBackColor = true;
            this.btnChiudi.Click += new System.EventHandler(this.btnChiudi_Click);
            // 
            // btnAssociaPratica
            // 
            this.btnAssociaPratica.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnAssociaPratica.Image = ((System.Drawing.Image)(resources.GetObject("btnAssociaPratica.Image")));
            this.btnAssociaPratica.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnAssociaPratica.Location = new System.Drawing.Point(107, 3);
            this.btnAssociaPratica.Name = "btnAssociaPratica";
            this.btnAssociaPratica.Size = new System.Drawing.Size(193, 26);
            this.btnAssociaPratica.TabIndex = 1;
            this.btnAssociaPratica.Text = "Associa alla pratica selezionata";
            this.btnAssociaPratica.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnAssociaPratica.UseVisualStyleBackColor = true;
            this.btnAssociaPratica.Click += new System.EventHandler(this.btnAssociaPratica_Click);
            // 
            // PnlPratiche
            // 
            this.PnlPratiche.BackColor = System.Drawing.SystemColors.Control;
            this.PnlPratiche.Controls.Add(this.FlvPratiche);
            this.PnlPratiche.Controls.Add(this.PnlTopFiltri);
            this.PnlPratiche.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlPratiche.Location = new System.Drawing.Point(0, 0);
            this.PnlPratiche.Name = "PnlPratiche";
            this.PnlPratiche.Size = new System.Drawing.Size(984, 305);
            this.PnlPratiche.TabIndex = 4;
            // 
            // FlvPratiche
            // 
            this.FlvPratiche.AllColumns.Add(this.ColRifInterno);
            this.FlvPratiche.AllColumns.Add(this.ColParti);
            this.FlvPratiche.AllColumns.Add(this.ColOggetto);
            this.FlvPratiche.AllColumns.Add(this.ColNumeroRuolo);
            this.FlvPratiche.AllColumns.Add(this.ColAnnoRuolo);
            this.FlvPratiche.AllColumns.Add(this.ColSubprocedimento);
            this.FlvPratiche.AllColumns.Add(this.ColNumeroAnnoAccorpato);
            this.FlvPratiche.AllColumns.Add(this.ColTipologia);
            this.FlvPratiche.AllColumns.Add(this.ColSettore);
            this.FlvPratiche.AllColumns.Add(this.ColRegistro);
            this.FlvPratiche.AllColumns.Add(this.ColNomeForo);
            this.FlvPratiche.AllColumns.Add(this.ColStatoPolisweb);
            this.FlvPratiche.AllColumns.Add(this.ColCodPratica);
            this.FlvPratiche.AllColumns.Add(this.ColNominativoTitolare);
            this.FlvPratiche.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColRifInterno,
            this.ColParti,
            this.ColOggetto,
            this.ColNumeroRuolo,
            this.ColAnnoRuolo,
            this.ColSubprocedimento,
            this.ColNumeroAnnoAccorpato,
            this.ColTipologia,
            this.ColSettore,
            this.ColRegistro,
            this.ColNomeForo,
            this.ColStatoPolisweb,
            this.ColCodPratica,
            this.ColNominativoTitolare});
            this.FlvPratiche.Cursor = System.Windows.Forms.Cursors.Default;
            this.FlvPratiche.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlvPratiche.FullRowSelect = true;
            this.FlvPratiche.GridLines = true;
            this.FlvPratiche.Location = new System.Drawing.Point(0, 57);
            this.FlvPratiche.Name = "FlvPratiche";
            this.FlvPratiche.ShowCommandMenuOnRightClick = true;
            this.FlvPratiche.ShowGroups = false;
            this.FlvPratiche.ShowItemCountOnGroups = true;
            this.FlvPratiche.Size = new System.Drawing.Size(984, 248);
            this.FlvPratiche.SortGroupItemsByPrimaryColumn = false;
            this.FlvPratiche.TabIndex = 5;
            this.FlvPratiche.UseCompatibleStateImageBehavior = false;
            this.FlvPratiche.UseFilterIndicator = true;
            this.FlvPratiche.UseFiltering = true;
            this.FlvPratiche.UseHotItem = true;
            this.FlvPratiche.View = System.Windows.Forms.View.Details;
            this.FlvPratiche.VirtualMode = true;
            // 
            // ColRifInterno
            // 
            this.ColRifInterno.AspectName = "RiferimentoInterno";
            this.ColRifInterno.Text = "Rif. interno";
            this.ColRifInterno.Width = 105;
            // 
            // ColParti
            // 
            this.ColParti.AspectName = "Parti";
            this.ColParti.Text = "Parti";
            this.ColParti.Width = 200;
            // 
            // ColOggetto
            // 
            this.ColOggetto.AspectName = "Oggetto";
            this.ColOggetto.Text = "Oggetto";
            this.ColOggetto.Width = 115;
            // 
            // ColNumeroRuolo
            // 
            this.ColNumeroRuolo.AspectName = "NumeroRuolo";
            this.ColNumeroRuolo.Text = "N. ruolo";
            // 
            // ColAnnoRuolo
            // 
            this.ColAnnoRuolo.AspectName = "AnnoRuolo";
            this.ColAnnoRuolo.Text = "Anno ruolo";
            this.ColAnnoRuolo.Width = 65;
            // 
            // ColSubprocedimento
            // 
            this.ColSubprocedimento.AspectName = "SubProcedimento";
            this.ColSubprocedimento.Text = "Sub.";
            this.ColSubprocedimento.Width = 35;
            // 
            // ColNumeroAnnoAccorpato
            // 
            this.ColNumeroAnnoAccorpato.AspectName = "NumeroAnnoAccorpato";
            this.ColNumeroAnnoAccorpato.Text = "Num/Anno ruolo";
            this.ColNumeroAnnoAccorpato.ToolTipText = "Numero/Anno di ruolo come salvato su Database";
            this.ColNumeroAnnoAccorpato.Width = 115;
            // 
            // ColTipologia
            // 
            this.ColTipologia.AspectName = "Tipologia";
            this.ColTipologia.Text = "Tipologia";
            this.ColTipologia.Width = 70;
            // 
            // ColSettore
            // 
            this.ColSettore.AspectName = "Settore";
            this.ColSettore.Text = "Settore";
            this.ColSettore.Width = 115;
            // 
            // ColRegistro
            // 
            this.ColRegistro.AspectName = "Registro";
            this.ColRegistro.Text = "Registro";
            // 
            // ColNomeForo
            // 
            this.ColNomeForo.AspectName = "NomeForo";
            this.ColNomeForo.Text = "Foro";
            this.ColNomeForo.Width = 350;
            // 
            // ColStatoPolisweb
            // 
            this.ColStatoPolisweb.AspectName = "StatoPolisweb";
            this.ColStatoPolisweb.Text = "Stato PW";
            this.ColStatoPolisweb.Width = 90;
            // 
            // ColCodPratica
            // 
            this.ColCodPratica.AspectName = "CodPratica";
            this.ColCodPratica.Text = "Cod. Pratica";
            this.ColCodPratica.Width = 75;
            // 
            // ColNominativoTitolare
            // 
            this.ColNominativoTitolare.AspectName = "NominativoTitolare";
            this.ColNominativoTitolare.Text = "Titolare";
            this.ColNominativoTitolare.Width = 98;
            // 
            // PnlTopFiltri
            // 
            this.PnlTopFiltri.BackColor = System.Drawing.Color.White;
            this.PnlTopFiltri.Controls.Add(this.label5);
            this.PnlTopFiltri.Controls.Add(this.TxtFiltroParti);
            this.PnlTopFiltri.Controls.Add(this.btnPulisciFiltri);
            this.PnlTopFiltri.Controls.Add(this.label4);
            this.PnlTopFiltri.Controls.Add(this.label3);
            this.PnlTopFiltri.Controls.Add(this.TxtFiltroAnnoRuolo);
            this.PnlTopFiltri.Controls.Add(this.label2);
            this.PnlTopFiltri.Controls.Add(this.TxtFiltroNumeroRuolo);
            this.PnlTopFiltri.Controls.Add(this.label1);
            this.PnlTopFiltri.Controls.Add(this.TxtFiltroRifInterno);
            this.PnlTopFiltri.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlTopFiltri.Location = new System.Drawing.Point(0, 0);
            this.PnlTopFiltri.Name = "PnlTopFiltri";
            this.PnlTopFiltri.Size = new System.Drawing.Size(984, 57);
            this.PnlTopFiltri.TabIndex = 6;
            // 
            // btnPulisciFiltri
            // 
            this.btnPulisciFiltri.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnPulisciFiltri.Image = ((System.Drawing.Image)(resources.GetObject("btnPulisciFiltri.Image")));
            this.btnPulisciFiltri.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnPulisciFiltri.Location = new System.Drawing.Point(858, 25);
            this.btnPulisciFiltri.Margin = new System.Windows.Forms.Padding(2);
            this.btnPulisciFiltri.Name = "btnPulisciFiltri";
            this.btnPulisciFiltri.Size = new System.Drawing.Size(113, 26);
            this.btnPulisciFiltri.TabIndex = 35;
            this.btnPulisciFiltri.Text = "Pulisci tutti i filtri";
            this.btnPulisciFiltri.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnPulisciFiltri.UseVisualStyleBackColor = true;
            this.btnPulisciFiltri.Click += new System.EventHandler(this.btnPulisciFiltri_Click);
            // 
            // label4
            // 
            this.label4.Dock = System.Windows.Forms.DockStyle.Top;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 11.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(0, 0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(984, 20);
            this.label4.TabIndex = 8;
            this.label4.Text = "Filtraggio elenco pratiche";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(705, 32);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(61, 13);
            this.label3.TabIndex = 5;
            this.label3.Text = "Anno ruolo:";
            // 
            // TxtFiltroAnnoRuolo
            // 
            this.TxtFiltroAnnoRuolo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.TxtFiltroAnnoRuolo.Location = new System.Drawing.Point(775, 29);
            this.TxtFiltroAnnoRuolo.MaxLength = 4;
            this.TxtFiltroAnnoRuolo.Name = "TxtFiltroAnnoRuolo";
            this.TxtFiltroAnnoRuolo.Size = new System.Drawing.Size(48, 20);
            this.TxtFiltroAnnoRuolo.TabIndex = 4;
            this.TxtFiltroAnnoRuolo.TextChanged += new System.EventHandler(this.TxtFiltroAnnoRuolo_TextChanged);
            this.TxtFiltroAnnoRuolo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CopyPaste_OnlyDigits);
            this.TxtFiltroAnnoRuolo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtFiltroAnnoRuolo_KeyPress);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(492, 32);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(73, 13);
            this.label2.TabIndex = 3;
            this.label2.Text = "Numero ruolo:";
            // 
            // TxtFiltroNumeroRuolo
            // 
            this.TxtFiltroNumeroRuolo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.TxtFiltroNumeroRuolo.Location = new System.Drawing.Point(572, 29);
            this.TxtFiltroNumeroRuolo.MaxLength = 8;
            this.TxtFiltroNumeroRuolo.Name = "TxtFiltroNumeroRuolo";
            this.TxtFiltroNumeroRuolo.Size = new System.Drawing.Size(100, 20);
            this.TxtFiltroNumeroRuolo.TabIndex = 2;
            this.TxtFiltroNumeroRuolo.TextChanged += new System.EventHandler(this.TxtFiltroNumeroRuolo_TextChanged);
            this.TxtFiltroNumeroRuolo.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CopyPaste_OnlyDigits);
            this.TxtFiltroNumeroRuolo.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtFiltroNumeroRuolo_KeyPress);
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(232, 32);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(61, 13);
            this.label1.TabIndex = 1;
            this.label1.Text = "Rif. interno:";
            // 
            // TxtFiltroRifInterno
            // 
            this.TxtFiltroRifInterno.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.TxtFiltroRifInterno.Location = new System.Drawing.Point(299, 29);
            this.TxtFiltroRifInterno.MaxLength = 50;
            this.TxtFiltroRifInterno.Name = "TxtFiltroRifInterno";
            this.TxtFiltroRifInterno.Size = new System.Drawing.Size(141, 20);
            this.TxtFiltroRifInterno.TabIndex = 0;
            this.TxtFiltroRifInterno.TextChanged += new System.EventHandler(this.TxtFiltroRifInterno_TextChanged);
            // 
            // TimerFiltro
            // 
            this.TimerFiltro.Interval = 350;
            this.TimerFiltro.Tick += new System.EventHandler(this.TimerFiltro_Tick);
            // 
            // label5
            // 
            this.label5.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(12, 32);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(31, 13);
            this.label5.TabIndex = 37;
            this.label5.Text = "Parti:";
            // 
            // TxtFiltroParti
            // 
            this.TxtFiltroParti.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.TxtFiltroParti.Location = new System.Drawing.Point(52, 29);
            this.TxtFiltroParti.MaxLength = 50;
            this.TxtFiltroParti.Name = "TxtFiltroParti";
            this.TxtFiltroParti.Size = new System.Drawing.Size(141, 20);
            this.TxtFiltroParti.TabIndex = 36;
            this.TxtFiltroParti.TextChanged += new System.EventHandler(this.TxtFiltroParti_TextChanged);
            // 
            // FormElencoPratiche
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.ClientSize = new System.Drawing.Size(984, 497);
            this.Controls.Add(this.PnlPratiche);
            this.Controls.Add(this.pnlControlliPratiche);
            this.Controls.Add(this.pnlNuovaPratica);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1000, 535);
            this.Name = "FormElencoPratiche";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sincronizzazione pratiche";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormElencoPratiche_FormClosing);
            this.pnlNuovaPratica.ResumeLayout(false);
            this.pnlNuovaPratica.PerformLayout();
            this.pnlControlliPratiche.ResumeLayout(false);
            this.PnlPratiche.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FlvPratiche)).EndInit();
            this.PnlTopFiltri.ResumeLayout(false);
            this.PnlTopFiltri.PerformLayout();
            this.ResumeLayout(false);

		}
		#endregion
	}
}
