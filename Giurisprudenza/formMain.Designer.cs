namespace Giurisprudenza
{
    partial class formMain
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle stileIntestazioneArchivio = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle stileCelleArchivio = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(formMain));
            System.Windows.Forms.DataGridViewCellStyle stileIntestazioneRisultati = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle stileCelleRisultati = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle stileIntestazioneRigheRisultati = new System.Windows.Forms.DataGridViewCellStyle();
            this.pnlRicerca = new System.Windows.Forms.Panel();
            this.lblTitoloAltri = new System.Windows.Forms.Label();
            this.lblTitoloParametri = new System.Windows.Forms.Label();
            this.lblTitoloUfficio = new System.Windows.Forms.Label();
            this.btnVisualizzaRisultati = new AgendaLibreriaControlli.mlButton();
            this.cmbRuolo = new AgendaLibreriaControlli.mlComboBox();
            this.chkDataDeposito = new System.Windows.Forms.CheckBox();
            this.txtDataDepositoAl = new AgendaLibreriaControlli.mlTextBoxDateTime();
            this.txtDataDepositoDal = new AgendaLibreriaControlli.mlTextBoxDateTime();
            this.label4 = new System.Windows.Forms.Label();
            this.btnNuovaRicerca = new AgendaLibreriaControlli.mlButton();
            this.btnRicerca = new AgendaLibreriaControlli.mlButton();
            this.txtNomeGiudice = new AgendaLibreriaControlli.mlTextBox();
            this.txtNomeParte = new AgendaLibreriaControlli.mlTextBox();
            this.txtSentenzaAnno = new AgendaLibreriaControlli.mlTextBox();
            this.txtSentenzaNum = new AgendaLibreriaControlli.mlTextBox();
            this.txtRuoloGeneraleAnno = new AgendaLibreriaControlli.mlTextBox();
            this.txtRuoloGeneraleNum = new AgendaLibreriaControlli.mlTextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.txtParolaChiave = new AgendaLibreriaControlli.mlTextBox();
            this.cmbTipoDocumento = new AgendaLibreriaControlli.mlComboBox();
            this.cmbRegistro = new AgendaLibreriaControlli.mlComboBox();
            this.tabUfficioPreferiti = new AgendaLibreriaControlli.mlTab();
            this.tabUfficioMultiplo = new AgendaLibreriaControlli.mlTab();
            this.tabUfficioSingolo = new AgendaLibreriaControlli.mlTab();
            this.pnlUffici = new System.Windows.Forms.Panel();
            this.pctCercaUffici = new System.Windows.Forms.PictureBox();
            this.pnlUfficiMultipli = new System.Windows.Forms.Panel();
            this.pctPreferiti = new System.Windows.Forms.PictureBox();
            this.btnRimuoviUfficio = new AgendaLibreriaControlli.mlButton();
            this.btnAggiungiUfficio = new AgendaLibreriaControlli.mlButton();
            this.lblUfficiSelezionati = new System.Windows.Forms.Label();
            this.listUfficiPreferiti = new System.Windows.Forms.ListBox();
            this.listUfficiSelezionati = new System.Windows.Forms.ListBox();
            this.label1 = new System.Windows.Forms.Label();
            this.txtFiltroUfficiDisponibili = new AgendaLibreriaControlli.mlTextBox();
            this.listUfficiDisponibili = new System.Windows.Forms.ListBox();
            this.pnlArchivio = new System.Windows.Forms.Panel();
            this.mlibCercaArchivio = new AgendaLibreriaControlli.mlIconButton();
            this.txtCercaArchivio = new AgendaLibreriaControlli.mlTextBox();
            this.dgvArchivio = new System.Windows.Forms.DataGridView();
            this.tsArchivio = new System.Windows.Forms.ToolStrip();
            this.tsbInformazioni = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbDocRecenti = new System.Windows.Forms.ToolStripButton();
            this.tsbDocOggi = new System.Windows.Forms.ToolStripButton();
            this.tsbFiltro = new System.Windows.Forms.ToolStripButton();
            this.pnlRicercaRisultati = new System.Windows.Forms.Panel();
            this.tsRisultati = new System.Windows.Forms.ToolStrip();
            this.tsbBackRicerca = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSelezionaTutto = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbSalva = new System.Windows.Forms.ToolStripButton();
            this.tsbSalvaAllega = new System.Windows.Forms.ToolStripButton();
            this.tsbVisualizza = new System.Windows.Forms.ToolStripButton();
            this.txtNumeroRisultati = new System.Windows.Forms.ToolStripTextBox();
            this.dgvRisultati = new System.Windows.Forms.DataGridView();
            this.tmrFiltroUfficiDisponibili = new System.Windows.Forms.Timer(this.components);
            this.cmsGridArchivio = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.pnlFiltro = new System.Windows.Forms.Panel();
            this.btnCacellaFiltro = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.btnApplicaFiltro = new System.Windows.Forms.Button();
            this.txtFiltroTag = new AgendaLibreriaControlli.mlTextBox();
            this.pnlFiltroBL = new System.Windows.Forms.Panel();
            this.mlibFiltroChiudi = new AgendaLibreriaControlli.mlIconButton();
            this.cmbFiltroTipoDocumento = new AgendaLibreriaControlli.mlComboBox();
            this.cmbFiltroUfficiDisp = new AgendaLibreriaControlli.mlComboBox();
            this.cmbUtente = new AgendaLibreriaControlli.mlComboBox();
            this.avatar = new AgendaLibreriaControlli.mlAvatar();
            this.tabArchivio = new AgendaLibreriaControlli.mlTab();
            this.tabRicerca = new AgendaLibreriaControlli.mlTab();
            this.tmrCercaArchivio = new System.Windows.Forms.Timer(this.components);
            this.pnlRicerca.SuspendLayout();
            this.pnlUffici.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctCercaUffici)).BeginInit();
            this.pnlUfficiMultipli.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pctPreferiti)).BeginInit();
            this.pnlArchivio.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvArchivio)).BeginInit();
            this.tsArchivio.SuspendLayout();
            this.pnlRicercaRisultati.SuspendLayout();
            this.tsRisultati.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRisultati)).BeginInit();
            this.pnlFiltro.SuspendLayout();
            this.SuspendLayout();
            // 
            // pnlRicerca
            // 
            this.pnlRicerca.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlRicerca.BackColor = System.Drawing.Color.White;
            this.pnlRicerca.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlRicerca.Controls.Add(this.lblTitoloAltri);
            this.pnlRicerca.Controls.Add(this.lblTitoloParametri);
            this.pnlRicerca.Controls.Add(this.lblTitoloUfficio);
            this.pnlRicerca.Controls.Add(this.btnVisualizzaRisultati);
            this.pnlRicerca.Controls.Add(this.cmbRuolo);
            this.pnlRicerca.Controls.Add(this.chkDataDeposito);
            this.pnlRicerca.Controls.Add(this.txtDataDepositoAl);
            this.pnlRicerca.Controls.Add(this.txtDataDepositoDal);
            this.pnlRicerca.Controls.Add(this.label4);
            this.pnlRicerca.Controls.Add(this.btnNuovaRicerca);
            this.pnlRicerca.Controls.Add(this.btnRicerca);
            this.pnlRicerca.Controls.Add(this.txtNomeGiudice);
            this.pnlRicerca.Controls.Add(this.txtNomeParte);
            this.pnlRicerca.Controls.Add(this.txtSentenzaAnno);
            this.pnlRicerca.Controls.Add(this.txtSentenzaNum);
            this.pnlRicerca.Controls.Add(this.txtRuoloGeneraleAnno);
            this.pnlRicerca.Controls.Add(this.txtRuoloGeneraleNum);
            this.pnlRicerca.Controls.Add(this.label2);
            this.pnlRicerca.Controls.Add(this.txtParolaChiave);
            this.pnlRicerca.Controls.Add(this.cmbTipoDocumento);
            this.pnlRicerca.Controls.Add(this.cmbRegistro);
            this.pnlRicerca.Controls.Add(this.tabUfficioPreferiti);
            this.pnlRicerca.Controls.Add(this.tabUfficioMultiplo);
            this.pnlRicerca.Controls.Add(this.tabUfficioSingolo);
            this.pnlRicerca.Controls.Add(this.pnlUffici);
            this.pnlRicerca.Location = new System.Drawing.Point(8, 46);
            this.pnlRicerca.Margin = new System.Windows.Forms.Padding(8);
            this.pnlRicerca.Name = "pnlRicerca";
            this.pnlRicerca.Size = new System.Drawing.Size(984, 579);
            this.pnlRicerca.TabIndex = 30;
            // 
            // lblTitoloAltri
            // 
            this.lblTitoloAltri.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitoloAltri.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.lblTitoloAltri.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitoloAltri.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(119)))), ((int)(((byte)(119)))));
            this.lblTitoloAltri.Location = new System.Drawing.Point(0, 429);
            this.lblTitoloAltri.Margin = new System.Windows.Forms.Padding(0);
            this.lblTitoloAltri.Name = "lblTitoloAltri";
            this.lblTitoloAltri.Padding = new System.Windows.Forms.Padding(9, 3, 9, 0);
            this.lblTitoloAltri.Size = new System.Drawing.Size(983, 24);
            this.lblTitoloAltri.TabIndex = 73;
            this.lblTitoloAltri.Text = "Altri parametri";
            // 
            // lblTitoloParametri
            // 
            this.lblTitoloParametri.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitoloParametri.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.lblTitoloParametri.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitoloParametri.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(119)))), ((int)(((byte)(119)))));
            this.lblTitoloParametri.Location = new System.Drawing.Point(0, 209);
            this.lblTitoloParametri.Margin = new System.Windows.Forms.Padding(0);
            this.lblTitoloParametri.Name = "lblTitoloParametri";
            this.lblTitoloParametri.Padding = new System.Windows.Forms.Padding(9, 3, 9, 0);
            this.lblTitoloParametri.Size = new System.Drawing.Size(983, 24);
            this.lblTitoloParametri.TabIndex = 72;
            this.lblTitoloParametri.Text = "Parametri di ricerca";
            // 
            // lblTitoloUfficio
            // 
            this.lblTitoloUfficio.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.lblTitoloUfficio.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(238)))), ((int)(((byte)(238)))), ((int)(((byte)(238)))));
            this.lblTitoloUfficio.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblTitoloUfficio.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(119)))), ((int)(((byte)(119)))), ((int)(((byte)(119)))));
            this.lblTitoloUfficio.Location = new System.Drawing.Point(0, 0);
            this.lblTitoloUfficio.Margin = new System.Windows.Forms.Padding(0);
            this.lblTitoloUfficio.Name = "lblTitoloUfficio";
            this.lblTitoloUfficio.Padding = new System.Windows.Forms.Padding(9, 3, 9, 0);
            this.lblTitoloUfficio.Size = new System.Drawing.Size(983, 24);
            this.lblTitoloUfficio.TabIndex = 71;
            this.lblTitoloUfficio.Text = "Ufficio di ricerca";
            // 
            // btnVisualizzaRisultati
            // 
            this.btnVisualizzaRisultati.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.btnVisualizzaRisultati.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnVisualizzaRisultati.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnVisualizzaRisultati.Location = new System.Drawing.Point(228, 539);
            this.btnVisualizzaRisultati.Margin = new System.Windows.Forms.Padding(8);
            this.btnVisualizzaRisultati.Name = "btnVisualizzaRisultati";
            this.btnVisualizzaRisultati.Size = new System.Drawing.Size(160, 25);
            this.btnVisualizzaRisultati.Stile = AgendaLibreriaControlli.mlButton.StileEnum.Secondario;
            this.btnVisualizzaRisultati.TabIndex = 70;
            this.btnVisualizzaRisultati.Testo = "Visualizza risultati ricerca";
            this.btnVisualizzaRisultati.Visible = false;
            this.btnVisualizzaRisultati.Click += new System.EventHandler(this.btnVisualizzaRisultati_Click);
            // 
            // cmbRuolo
            // 
            this.cmbRuolo.BackColor = System.Drawing.Color.White;
            this.cmbRuolo.ErrorMessage = "Errore";
            this.cmbRuolo.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbRuolo.IsValid = true;
            this.cmbRuolo.Label = "Ruolo";
            this.cmbRuolo.LabelWidth = 200;
            this.cmbRuolo.Location = new System.Drawing.Point(28, 237);
            this.cmbRuolo.Margin = new System.Windows.Forms.Padding(4);
            this.cmbRuolo.Name = "cmbRuolo";
            this.cmbRuolo.SelectedIndex = -1;
            this.cmbRuolo.SelectedValue = "";
            this.cmbRuolo.Size = new System.Drawing.Size(600, 23);
            this.cmbRuolo.Stile = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRuolo.TabIndex = 69;
            this.cmbRuolo.Testo = "";
            // 
            // chkDataDeposito
            // 
            this.chkDataDeposito.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.chkDataDeposito.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(117)))), ((int)(((byte)(117)))), ((int)(((byte)(117)))));
            this.chkDataDeposito.Location = new System.Drawing.Point(26, 344);
            this.chkDataDeposito.Name = "chkDataDeposito";
            this.chkDataDeposito.Size = new System.Drawing.Size(165, 23);
            this.chkDataDeposito.TabIndex = 68;
            this.chkDataDeposito.Text = "Data deposito";
            this.chkDataDeposito.UseVisualStyleBackColor = true;
            this.chkDataDeposito.CheckedChanged += new System.EventHandler(this.chkDataDeposito_CheckedChanged);
            // 
            // txtDataDepositoAl
            // 
            this.txtDataDepositoAl.BackColor = System.Drawing.Color.White;
            this.txtDataDepositoAl.Enabled = false;
            this.txtDataDepositoAl.ErrorMessage = "Errore";
            this.txtDataDepositoAl.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDataDepositoAl.IsValid = true;
            this.txtDataDepositoAl.Label = "al";
            this.txtDataDepositoAl.LabelWidth = 20;
            this.txtDataDepositoAl.Location = new System.Drawing.Point(436, 345);
            this.txtDataDepositoAl.Margin = new System.Windows.Forms.Padding(4, 0, 4, 4);
            this.txtDataDepositoAl.Name = "txtDataDepositoAl";
            this.txtDataDepositoAl.Size = new System.Drawing.Size(220, 23);
            this.txtDataDepositoAl.TabIndex = 66;
            this.txtDataDepositoAl.Testo = "sabato 3 febbraio 2018";
            this.txtDataDepositoAl.Value = new System.DateTime(2018, 2, 3, 0, 0, 0, 0);
            // 
            // txtDataDepositoDal
            // 
            this.txtDataDepositoDal.BackColor = System.Drawing.Color.White;
            this.txtDataDepositoDal.Enabled = false;
            this.txtDataDepositoDal.ErrorMessage = "Errore";
            this.txtDataDepositoDal.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtDataDepositoDal.IsValid = true;
            this.txtDataDepositoDal.Label = "dal";
            this.txtDataDepositoDal.LabelWidth = 30;
            this.txtDataDepositoDal.Location = new System.Drawing.Point(198, 345);
            this.txtDataDepositoDal.Margin = new System.Windows.Forms.Padding(4, 0, 4, 4);
            this.txtDataDepositoDal.Name = "txtDataDepositoDal";
            this.txtDataDepositoDal.Size = new System.Drawing.Size(230, 23);
            this.txtDataDepositoDal.TabIndex = 65;
            this.txtDataDepositoDal.Testo = "sabato 3 febbraio 2018";
            this.txtDataDepositoDal.Value = new System.DateTime(2018, 2, 3, 0, 0, 0, 0);
            // 
            // label4
            // 
            this.label4.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(117)))), ((int)(((byte)(117)))), ((int)(((byte)(117)))));
            this.label4.Location = new System.Drawing.Point(28, 401);
            this.label4.Margin = new System.Windows.Forms.Padding(0, 2, 3, 4);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(195, 21);
            this.label4.TabIndex = 63;
            this.label4.Text = "Sentenza / Ordinanza / Verbale";
            // 
            // btnNuovaRicerca
            // 
            this.btnNuovaRicerca.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.btnNuovaRicerca.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnNuovaRicerca.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnNuovaRicerca.Location = new System.Drawing.Point(123, 539);
            this.btnNuovaRicerca.Margin = new System.Windows.Forms.Padding(8);
            this.btnNuovaRicerca.Name = "btnNuovaRicerca";
            this.btnNuovaRicerca.Size = new System.Drawing.Size(100, 25);
            this.btnNuovaRicerca.Stile = AgendaLibreriaControlli.mlButton.StileEnum.Secondario;
            this.btnNuovaRicerca.TabIndex = 62;
            this.btnNuovaRicerca.Testo = "Nuova ricerca";
            this.btnNuovaRicerca.Load += new System.EventHandler(this.btnNuovaRicerca_Load);
            this.btnNuovaRicerca.Click += new System.EventHandler(this.btnNuovaRicerca_Click);
            // 
            // btnRicerca
            // 
            this.btnRicerca.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(187)))), ((int)(((byte)(250)))));
            this.btnRicerca.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRicerca.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRicerca.Location = new System.Drawing.Point(8, 539);
            this.btnRicerca.Margin = new System.Windows.Forms.Padding(8);
            this.btnRicerca.Name = "btnRicerca";
            this.btnRicerca.Size = new System.Drawing.Size(100, 25);
            this.btnRicerca.TabIndex = 61;
            this.btnRicerca.Testo = "Ricerca";
            this.btnRicerca.Load += new System.EventHandler(this.btnRicerca_Load_1);
            this.btnRicerca.Click += new System.EventHandler(this.btnRicerca_Click);
            // 
            // txtNomeGiudice
            // 
            this.txtNomeGiudice.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNomeGiudice.BackColor = System.Drawing.Color.White;
            this.txtNomeGiudice.ErrorMessage = "Errore";
            this.txtNomeGiudice.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNomeGiudice.IsValid = true;
            this.txtNomeGiudice.Label = "Cognome e/o nome giudice";
            this.txtNomeGiudice.LabelWidth = 230;
            this.txtNomeGiudice.Location = new System.Drawing.Point(28, 487);
            this.txtNomeGiudice.Margin = new System.Windows.Forms.Padding(4, 0, 8, 4);
            this.txtNomeGiudice.Multiline = false;
            this.txtNomeGiudice.Name = "txtNomeGiudice";
            this.txtNomeGiudice.Size = new System.Drawing.Size(946, 23);
            this.txtNomeGiudice.TabIndex = 60;
            this.txtNomeGiudice.Testo = "";
            // 
            // txtNomeParte
            // 
            this.txtNomeParte.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtNomeParte.BackColor = System.Drawing.Color.White;
            this.txtNomeParte.ErrorMessage = "Errore";
            this.txtNomeParte.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtNomeParte.IsValid = true;
            this.txtNomeParte.Label = "Cognome e/o nome parte / controparte";
            this.txtNomeParte.LabelWidth = 230;
            this.txtNomeParte.Location = new System.Drawing.Point(28, 460);
            this.txtNomeParte.Margin = new System.Windows.Forms.Padding(4, 4, 8, 4);
            this.txtNomeParte.Multiline = false;
            this.txtNomeParte.Name = "txtNomeParte";
            this.txtNomeParte.Size = new System.Drawing.Size(946, 23);
            this.txtNomeParte.TabIndex = 59;
            this.txtNomeParte.Testo = "";
            // 
            // txtSentenzaAnno
            // 
            this.txtSentenzaAnno.BackColor = System.Drawing.Color.White;
            this.txtSentenzaAnno.ErrorMessage = "Errore";
            this.txtSentenzaAnno.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSentenzaAnno.IsValid = true;
            this.txtSentenzaAnno.Label = "Anno";
            this.txtSentenzaAnno.LabelWidth = 50;
            this.txtSentenzaAnno.Location = new System.Drawing.Point(436, 399);
            this.txtSentenzaAnno.Margin = new System.Windows.Forms.Padding(4, 0, 4, 4);
            this.txtSentenzaAnno.Multiline = false;
            this.txtSentenzaAnno.Name = "txtSentenzaAnno";
            this.txtSentenzaAnno.Size = new System.Drawing.Size(100, 23);
            this.txtSentenzaAnno.TabIndex = 58;
            this.txtSentenzaAnno.Testo = "";
            // 
            // txtSentenzaNum
            // 
            this.txtSentenzaNum.BackColor = System.Drawing.Color.White;
            this.txtSentenzaNum.ErrorMessage = "Errore";
            this.txtSentenzaNum.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtSentenzaNum.IsValid = true;
            this.txtSentenzaNum.Label = "Numero";
            this.txtSentenzaNum.LabelWidth = 60;
            this.txtSentenzaNum.Location = new System.Drawing.Point(228, 399);
            this.txtSentenzaNum.Margin = new System.Windows.Forms.Padding(4, 0, 4, 4);
            this.txtSentenzaNum.Multiline = false;
            this.txtSentenzaNum.Name = "txtSentenzaNum";
            this.txtSentenzaNum.Size = new System.Drawing.Size(200, 23);
            this.txtSentenzaNum.TabIndex = 57;
            this.txtSentenzaNum.Testo = "";
            // 
            // txtRuoloGeneraleAnno
            // 
            this.txtRuoloGeneraleAnno.BackColor = System.Drawing.Color.White;
            this.txtRuoloGeneraleAnno.ErrorMessage = "Errore";
            this.txtRuoloGeneraleAnno.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRuoloGeneraleAnno.IsValid = true;
            this.txtRuoloGeneraleAnno.Label = "Anno";
            this.txtRuoloGeneraleAnno.LabelWidth = 50;
            this.txtRuoloGeneraleAnno.Location = new System.Drawing.Point(436, 372);
            this.txtRuoloGeneraleAnno.Margin = new System.Windows.Forms.Padding(4);
            this.txtRuoloGeneraleAnno.Multiline = false;
            this.txtRuoloGeneraleAnno.Name = "txtRuoloGeneraleAnno";
            this.txtRuoloGeneraleAnno.Size = new System.Drawing.Size(100, 23);
            this.txtRuoloGeneraleAnno.TabIndex = 56;
            this.txtRuoloGeneraleAnno.Testo = "";
            // 
            // txtRuoloGeneraleNum
            // 
            this.txtRuoloGeneraleNum.BackColor = System.Drawing.Color.White;
            this.txtRuoloGeneraleNum.ErrorMessage = "Errore";
            this.txtRuoloGeneraleNum.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtRuoloGeneraleNum.IsValid = true;
            this.txtRuoloGeneraleNum.Label = "Numero";
            this.txtRuoloGeneraleNum.LabelWidth = 60;
            this.txtRuoloGeneraleNum.Location = new System.Drawing.Point(228, 372);
            this.txtRuoloGeneraleNum.Margin = new System.Windows.Forms.Padding(4, 0, 4, 4);
            this.txtRuoloGeneraleNum.Multiline = false;
            this.txtRuoloGeneraleNum.Name = "txtRuoloGeneraleNum";
            this.txtRuoloGeneraleNum.Size = new System.Drawing.Size(200, 23);
            this.txtRuoloGeneraleNum.TabIndex = 55;
            this.txtRuoloGeneraleNum.Testo = "";
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(117)))), ((int)(((byte)(117)))), ((int)(((byte)(117)))));
            this.label2.Location = new System.Drawing.Point(28, 374);
            this.label2.Margin = new System.Windows.Forms.Padding(0, 4, 3, 4);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(195, 23);
            this.label2.TabIndex = 54;
            this.label2.Text = "Ruolo Generale";
            // 
            // txtParolaChiave
            // 
            this.txtParolaChiave.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtParolaChiave.BackColor = System.Drawing.Color.White;
            this.txtParolaChiave.ErrorMessage = "Errore";
            this.txtParolaChiave.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtParolaChiave.IsValid = true;
            this.txtParolaChiave.Label = "Parola chiave";
            this.txtParolaChiave.LabelWidth = 200;
            this.txtParolaChiave.Location = new System.Drawing.Point(28, 318);
            this.txtParolaChiave.Margin = new System.Windows.Forms.Padding(4, 0, 8, 4);
            this.txtParolaChiave.Multiline = false;
            this.txtParolaChiave.Name = "txtParolaChiave";
            this.txtParolaChiave.Size = new System.Drawing.Size(946, 23);
            this.txtParolaChiave.TabIndex = 53;
            this.txtParolaChiave.Testo = "";
            // 
            // cmbTipoDocumento
            // 
            this.cmbTipoDocumento.BackColor = System.Drawing.Color.White;
            this.cmbTipoDocumento.ErrorMessage = "Errore";
            this.cmbTipoDocumento.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbTipoDocumento.IsValid = true;
            this.cmbTipoDocumento.Label = "Tipo Documento";
            this.cmbTipoDocumento.LabelWidth = 200;
            this.cmbTipoDocumento.Location = new System.Drawing.Point(28, 291);
            this.cmbTipoDocumento.Margin = new System.Windows.Forms.Padding(4, 0, 4, 4);
            this.cmbTipoDocumento.Name = "cmbTipoDocumento";
            this.cmbTipoDocumento.SelectedIndex = -1;
            this.cmbTipoDocumento.SelectedValue = "";
            this.cmbTipoDocumento.Size = new System.Drawing.Size(600, 23);
            this.cmbTipoDocumento.Stile = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbTipoDocumento.TabIndex = 52;
            this.cmbTipoDocumento.Testo = "";
            // 
            // cmbRegistro
            // 
            this.cmbRegistro.BackColor = System.Drawing.Color.White;
            this.cmbRegistro.ErrorMessage = "Errore";
            this.cmbRegistro.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbRegistro.IsValid = true;
            this.cmbRegistro.Label = "Registro";
            this.cmbRegistro.LabelWidth = 200;
            this.cmbRegistro.Location = new System.Drawing.Point(28, 264);
            this.cmbRegistro.Margin = new System.Windows.Forms.Padding(4);
            this.cmbRegistro.Name = "cmbRegistro";
            this.cmbRegistro.SelectedIndex = -1;
            this.cmbRegistro.SelectedValue = "";
            this.cmbRegistro.Size = new System.Drawing.Size(600, 23);
            this.cmbRegistro.Stile = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbRegistro.TabIndex = 51;
            this.cmbRegistro.Testo = "";
            // 
            // tabUfficioPreferiti
            // 
            this.tabUfficioPreferiti.BackColor = System.Drawing.Color.White;
            this.tabUfficioPreferiti.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabUfficioPreferiti.Forecolor = System.Drawing.Color.Empty;
            this.tabUfficioPreferiti.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(248)))), ((int)(((byte)(167)))), ((int)(((byte)(36)))));
            this.tabUfficioPreferiti.Location = new System.Drawing.Point(168, 30);
            this.tabUfficioPreferiti.Margin = new System.Windows.Forms.Padding(0);
            this.tabUfficioPreferiti.Name = "tabUfficioPreferiti";
            this.tabUfficioPreferiti.Size = new System.Drawing.Size(70, 28);
            this.tabUfficioPreferiti.TabIndex = 17;
            this.tabUfficioPreferiti.Testo = "Preferiti";
            this.tabUfficioPreferiti.Click += new System.EventHandler(this.tabUfficioPreferiti_Click);
            // 
            // tabUfficioMultiplo
            // 
            this.tabUfficioMultiplo.BackColor = System.Drawing.Color.White;
            this.tabUfficioMultiplo.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabUfficioMultiplo.Forecolor = System.Drawing.Color.Empty;
            this.tabUfficioMultiplo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(144)))), ((int)(((byte)(144)))));
            this.tabUfficioMultiplo.Location = new System.Drawing.Point(98, 30);
            this.tabUfficioMultiplo.Margin = new System.Windows.Forms.Padding(0);
            this.tabUfficioMultiplo.Name = "tabUfficioMultiplo";
            this.tabUfficioMultiplo.Size = new System.Drawing.Size(70, 28);
            this.tabUfficioMultiplo.TabIndex = 16;
            this.tabUfficioMultiplo.Testo = "Multiplo";
            this.tabUfficioMultiplo.Click += new System.EventHandler(this.tabUfficioMultiplo_Click);
            // 
            // tabUfficioSingolo
            // 
            this.tabUfficioSingolo.Attivo = true;
            this.tabUfficioSingolo.BackColor = System.Drawing.Color.White;
            this.tabUfficioSingolo.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabUfficioSingolo.Forecolor = System.Drawing.Color.Empty;
            this.tabUfficioSingolo.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(144)))), ((int)(((byte)(144)))));
            this.tabUfficioSingolo.Location = new System.Drawing.Point(28, 30);
            this.tabUfficioSingolo.Margin = new System.Windows.Forms.Padding(0);
            this.tabUfficioSingolo.Name = "tabUfficioSingolo";
            this.tabUfficioSingolo.Size = new System.Drawing.Size(70, 28);
            this.tabUfficioSingolo.TabIndex = 15;
            this.tabUfficioSingolo.Testo = "Singolo";
            this.tabUfficioSingolo.Click += new System.EventHandler(this.tabUfficioSingolo_Click);
            // 
            // pnlUffici
            // 
            this.pnlUffici.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlUffici.BackColor = System.Drawing.Color.White;
            this.pnlUffici.Controls.Add(this.pctCercaUffici);
            this.pnlUffici.Controls.Add(this.pnlUfficiMultipli);
            this.pnlUffici.Controls.Add(this.label1);
            this.pnlUffici.Controls.Add(this.txtFiltroUfficiDisponibili);
            this.pnlUffici.Controls.Add(this.listUfficiDisponibili);
            this.pnlUffici.Location = new System.Drawing.Point(8, 62);
            this.pnlUffici.Margin = new System.Windows.Forms.Padding(8);
            this.pnlUffici.Name = "pnlUffici";
            this.pnlUffici.Size = new System.Drawing.Size(966, 145);
            this.pnlUffici.TabIndex = 34;
            this.pnlUffici.Resize += new System.EventHandler(this.pnlUffici_Resize);
            // 
            // pctCercaUffici
            // 
            this.pctCercaUffici.Location = new System.Drawing.Point(396, 26);
            this.pctCercaUffici.Margin = new System.Windows.Forms.Padding(4);
            this.pctCercaUffici.Name = "pctCercaUffici";
            this.pctCercaUffici.Size = new System.Drawing.Size(24, 24);
            this.pctCercaUffici.TabIndex = 54;
            this.pctCercaUffici.TabStop = false;
            // 
            // pnlUfficiMultipli
            // 
            this.pnlUfficiMultipli.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlUfficiMultipli.BackColor = System.Drawing.Color.White;
            this.pnlUfficiMultipli.Controls.Add(this.pctPreferiti);
            this.pnlUfficiMultipli.Controls.Add(this.btnRimuoviUfficio);
            this.pnlUfficiMultipli.Controls.Add(this.btnAggiungiUfficio);
            this.pnlUfficiMultipli.Controls.Add(this.lblUfficiSelezionati);
            this.pnlUfficiMultipli.Controls.Add(this.listUfficiPreferiti);
            this.pnlUfficiMultipli.Controls.Add(this.listUfficiSelezionati);
            this.pnlUfficiMultipli.Location = new System.Drawing.Point(491, 0);
            this.pnlUfficiMultipli.Margin = new System.Windows.Forms.Padding(16, 3, 3, 3);
            this.pnlUfficiMultipli.MaximumSize = new System.Drawing.Size(720, 145);
            this.pnlUfficiMultipli.Name = "pnlUfficiMultipli";
            this.pnlUfficiMultipli.Size = new System.Drawing.Size(459, 145);
            this.pnlUfficiMultipli.TabIndex = 53;
            // 
            // pctPreferiti
            // 
            this.pctPreferiti.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pctPreferiti.Location = new System.Drawing.Point(431, 4);
            this.pctPreferiti.Margin = new System.Windows.Forms.Padding(4);
            this.pctPreferiti.Name = "pctPreferiti";
            this.pctPreferiti.Size = new System.Drawing.Size(24, 24);
            this.pctPreferiti.TabIndex = 31;
            this.pctPreferiti.TabStop = false;
            // 
            // btnRimuoviUfficio
            // 
            this.btnRimuoviUfficio.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.btnRimuoviUfficio.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnRimuoviUfficio.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnRimuoviUfficio.Location = new System.Drawing.Point(0, 85);
            this.btnRimuoviUfficio.Margin = new System.Windows.Forms.Padding(0, 0, 8, 8);
            this.btnRimuoviUfficio.Name = "btnRimuoviUfficio";
            this.btnRimuoviUfficio.Size = new System.Drawing.Size(100, 25);
            this.btnRimuoviUfficio.Stile = AgendaLibreriaControlli.mlButton.StileEnum.Secondario;
            this.btnRimuoviUfficio.TabIndex = 29;
            this.btnRimuoviUfficio.Testo = "<< Rimuovi";
            this.btnRimuoviUfficio.Click += new System.EventHandler(this.btnRimuoviUfficio_Click);
            // 
            // btnAggiungiUfficio
            // 
            this.btnAggiungiUfficio.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.btnAggiungiUfficio.Cursor = System.Windows.Forms.Cursors.Hand;
            this.btnAggiungiUfficio.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAggiungiUfficio.Location = new System.Drawing.Point(0, 52);
            this.btnAggiungiUfficio.Margin = new System.Windows.Forms.Padding(0, 8, 8, 8);
            this.btnAggiungiUfficio.Name = "btnAggiungiUfficio";
            this.btnAggiungiUfficio.Size = new System.Drawing.Size(100, 25);
            this.btnAggiungiUfficio.Stile = AgendaLibreriaControlli.mlButton.StileEnum.Secondario;
            this.btnAggiungiUfficio.TabIndex = 28;
            this.btnAggiungiUfficio.Testo = "Aggiungi >>";
            this.btnAggiungiUfficio.Click += new System.EventHandler(this.btnAggiungiUfficio_Click);
            // 
            // lblUfficiSelezionati
            // 
            this.lblUfficiSelezionati.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(117)))), ((int)(((byte)(117)))), ((int)(((byte)(117)))));
            this.lblUfficiSelezionati.Location = new System.Drawing.Point(117, 8);
            this.lblUfficiSelezionati.Margin = new System.Windows.Forms.Padding(8);
            this.lblUfficiSelezionati.Name = "lblUfficiSelezionati";
            this.lblUfficiSelezionati.Size = new System.Drawing.Size(93, 16);
            this.lblUfficiSelezionati.TabIndex = 26;
            this.lblUfficiSelezionati.Text = "Uffici selezionati";
            // 
            // listUfficiPreferiti
            // 
            this.listUfficiPreferiti.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listUfficiPreferiti.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listUfficiPreferiti.FormattingEnabled = true;
            this.listUfficiPreferiti.ItemHeight = 15;
            this.listUfficiPreferiti.Location = new System.Drawing.Point(115, 51);
            this.listUfficiPreferiti.Margin = new System.Windows.Forms.Padding(8, 4, 8, 8);
            this.listUfficiPreferiti.MaximumSize = new System.Drawing.Size(600, 92);
            this.listUfficiPreferiti.Name = "listUfficiPreferiti";
            this.listUfficiPreferiti.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listUfficiPreferiti.Size = new System.Drawing.Size(343, 92);
            this.listUfficiPreferiti.Sorted = true;
            this.listUfficiPreferiti.TabIndex = 30;
            // 
            // listUfficiSelezionati
            // 
            this.listUfficiSelezionati.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.listUfficiSelezionati.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listUfficiSelezionati.FormattingEnabled = true;
            this.listUfficiSelezionati.ItemHeight = 15;
            this.listUfficiSelezionati.Location = new System.Drawing.Point(115, 51);
            this.listUfficiSelezionati.Margin = new System.Windows.Forms.Padding(8, 4, 8, 8);
            this.listUfficiSelezionati.MaximumSize = new System.Drawing.Size(600, 92);
            this.listUfficiSelezionati.Name = "listUfficiSelezionati";
            this.listUfficiSelezionati.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listUfficiSelezionati.Size = new System.Drawing.Size(343, 92);
            this.listUfficiSelezionati.Sorted = true;
            this.listUfficiSelezionati.TabIndex = 27;
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(117)))), ((int)(((byte)(117)))), ((int)(((byte)(117)))));
            this.label1.Location = new System.Drawing.Point(20, 8);
            this.label1.Margin = new System.Windows.Forms.Padding(8, 0, 8, 4);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(93, 16);
            this.label1.TabIndex = 2;
            this.label1.Text = "Uffici disponibili";
            // 
            // txtFiltroUfficiDisponibili
            // 
            this.txtFiltroUfficiDisponibili.BackColor = System.Drawing.Color.White;
            this.txtFiltroUfficiDisponibili.ErrorMessage = "Errore";
            this.txtFiltroUfficiDisponibili.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFiltroUfficiDisponibili.IsValid = true;
            this.txtFiltroUfficiDisponibili.Label = "";
            this.txtFiltroUfficiDisponibili.LabelWidth = 0;
            this.txtFiltroUfficiDisponibili.Location = new System.Drawing.Point(20, 27);
            this.txtFiltroUfficiDisponibili.Margin = new System.Windows.Forms.Padding(0, 4, 8, 4);
            this.txtFiltroUfficiDisponibili.MaximumSize = new System.Drawing.Size(600, 23);
            this.txtFiltroUfficiDisponibili.Multiline = false;
            this.txtFiltroUfficiDisponibili.Name = "txtFiltroUfficiDisponibili";
            this.txtFiltroUfficiDisponibili.Size = new System.Drawing.Size(376, 23);
            this.txtFiltroUfficiDisponibili.TabIndex = 52;
            this.txtFiltroUfficiDisponibili.Testo = "";
            this.txtFiltroUfficiDisponibili.TestoWatermark = "Cerca nella lista...";
            this.txtFiltroUfficiDisponibili.TestoChanged += new System.EventHandler(this.txtFiltroUfficiDisponibili_TestoChanged);
            // 
            // listUfficiDisponibili
            // 
            this.listUfficiDisponibili.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.listUfficiDisponibili.FormattingEnabled = true;
            this.listUfficiDisponibili.ItemHeight = 15;
            this.listUfficiDisponibili.Location = new System.Drawing.Point(20, 51);
            this.listUfficiDisponibili.Margin = new System.Windows.Forms.Padding(8, 0, 8, 8);
            this.listUfficiDisponibili.MaximumSize = new System.Drawing.Size(600, 92);
            this.listUfficiDisponibili.Name = "listUfficiDisponibili";
            this.listUfficiDisponibili.SelectionMode = System.Windows.Forms.SelectionMode.MultiExtended;
            this.listUfficiDisponibili.Size = new System.Drawing.Size(400, 92);
            this.listUfficiDisponibili.Sorted = true;
            this.listUfficiDisponibili.TabIndex = 1;
            // 
            // pnlArchivio
            // 
            this.pnlArchivio.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlArchivio.BackColor = System.Drawing.Color.White;
            this.pnlArchivio.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlArchivio.Controls.Add(this.mlibCercaArchivio);
            this.pnlArchivio.Controls.Add(this.txtCercaArchivio);
            this.pnlArchivio.Controls.Add(this.dgvArchivio);
            this.pnlArchivio.Controls.Add(this.tsArchivio);
            this.pnlArchivio.Location = new System.Drawing.Point(8, 46);
            this.pnlArchivio.Margin = new System.Windows.Forms.Padding(3, 3, 3, 8);
            this.pnlArchivio.Name = "pnlArchivio";
            this.pnlArchivio.Size = new System.Drawing.Size(984, 609);
            this.pnlArchivio.TabIndex = 31;
            // 
            // mlibCercaArchivio
            // 
            this.mlibCercaArchivio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.mlibCercaArchivio.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.mlibCercaArchivio.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mlibCercaArchivio.Location = new System.Drawing.Point(574, 73);
            this.mlibCercaArchivio.Margin = new System.Windows.Forms.Padding(3, 3, 0, 3);
            this.mlibCercaArchivio.Name = "mlibCercaArchivio";
            this.mlibCercaArchivio.Size = new System.Drawing.Size(24, 24);
            this.mlibCercaArchivio.TabIndex = 54;
            this.mlibCercaArchivio.Click += new System.EventHandler(this.mlibCercaArchivio_Click);
            // 
            // txtCercaArchivio
            // 
            this.txtCercaArchivio.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.txtCercaArchivio.BackColor = System.Drawing.Color.White;
            this.txtCercaArchivio.ErrorMessage = "Errore";
            this.txtCercaArchivio.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCercaArchivio.IsValid = true;
            this.txtCercaArchivio.Label = "";
            this.txtCercaArchivio.LabelWidth = 0;
            this.txtCercaArchivio.Location = new System.Drawing.Point(602, 73);
            this.txtCercaArchivio.Margin = new System.Windows.Forms.Padding(4, 4, 8, 0);
            this.txtCercaArchivio.MaximumSize = new System.Drawing.Size(600, 23);
            this.txtCercaArchivio.Multiline = false;
            this.txtCercaArchivio.Name = "txtCercaArchivio";
            this.txtCercaArchivio.Size = new System.Drawing.Size(376, 23);
            this.txtCercaArchivio.TabIndex = 53;
            this.txtCercaArchivio.Testo = "";
            this.txtCercaArchivio.TestoWatermark = "Cerca in archivio";
            this.txtCercaArchivio.TestoChanged += new System.EventHandler(this.txtCercaArchivio_TestoChanged);
            this.txtCercaArchivio.KeyDown += new System.Action<object, System.Windows.Forms.KeyEventArgs>(this.txtCercaArchivio_KeyDown);
            // 
            // dgvArchivio
            // 
            this.dgvArchivio.AllowUserToAddRows = false;
            this.dgvArchivio.AllowUserToDeleteRows = false;
            this.dgvArchivio.AllowUserToOrderColumns = true;
            this.dgvArchivio.AllowUserToResizeRows = false;
            this.dgvArchivio.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvArchivio.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvArchivio.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
            this.dgvArchivio.BackgroundColor = System.Drawing.Color.Gainsboro;
            this.dgvArchivio.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvArchivio.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvArchivio.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            stileIntestazioneArchivio.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            stileIntestazioneArchivio.BackColor = System.Drawing.Color.White;
            stileIntestazioneArchivio.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            stileIntestazioneArchivio.ForeColor = System.Drawing.SystemColors.WindowText;
            stileIntestazioneArchivio.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            stileIntestazioneArchivio.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            stileIntestazioneArchivio.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvArchivio.ColumnHeadersDefaultCellStyle = stileIntestazioneArchivio;
            this.dgvArchivio.ColumnHeadersHeight = 20;
            this.dgvArchivio.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            stileCelleArchivio.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            stileCelleArchivio.BackColor = System.Drawing.SystemColors.Window;
            stileCelleArchivio.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            stileCelleArchivio.ForeColor = System.Drawing.SystemColors.ControlText;
            stileCelleArchivio.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(187)))), ((int)(((byte)(250)))));
            stileCelleArchivio.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            stileCelleArchivio.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvArchivio.DefaultCellStyle = stileCelleArchivio;
            this.dgvArchivio.Location = new System.Drawing.Point(0, 100);
            this.dgvArchivio.Margin = new System.Windows.Forms.Padding(4);
            this.dgvArchivio.Name = "dgvArchivio";
            this.dgvArchivio.ReadOnly = true;
            this.dgvArchivio.RowTemplate.Height = 27;
            this.dgvArchivio.RowTemplate.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvArchivio.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvArchivio.ShowEditingIcon = false;
            this.dgvArchivio.Size = new System.Drawing.Size(982, 504);
            this.dgvArchivio.TabIndex = 28;
            this.dgvArchivio.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvArchivio_CellMouseDoubleClick);
            // 
            // tsArchivio
            // 
            this.tsArchivio.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tsArchivio.AutoSize = false;
            this.tsArchivio.BackColor = System.Drawing.Color.White;
            this.tsArchivio.Dock = System.Windows.Forms.DockStyle.None;
            this.tsArchivio.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsArchivio.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbInformazioni,
            this.toolStripSeparator1,
            this.tsbDocRecenti,
            this.tsbDocOggi,
            this.tsbFiltro});
            this.tsArchivio.Location = new System.Drawing.Point(0, 0);
            this.tsArchivio.Name = "tsArchivio";
            this.tsArchivio.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tsArchivio.Size = new System.Drawing.Size(982, 68);
            this.tsArchivio.TabIndex = 31;
            // 
            // tsbInformazioni
            // 
            this.tsbInformazioni.Image = ((System.Drawing.Image)(resources.GetObject("tsbInformazioni.Image")));
            this.tsbInformazioni.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsbInformazioni.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbInformazioni.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbInformazioni.Margin = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.tsbInformazioni.Name = "tsbInformazioni";
            this.tsbInformazioni.Size = new System.Drawing.Size(78, 63);
            this.tsbInformazioni.Text = "Informazioni";
            this.tsbInformazioni.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbInformazioni.Click += new System.EventHandler(this.tsbInformazioni_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 68);
            // 
            // tsbDocRecenti
            // 
            this.tsbDocRecenti.CheckOnClick = true;
            this.tsbDocRecenti.ForeColor = System.Drawing.Color.Black;
            this.tsbDocRecenti.Image = ((System.Drawing.Image)(resources.GetObject("tsbDocRecenti.Image")));
            this.tsbDocRecenti.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsbDocRecenti.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbDocRecenti.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDocRecenti.Margin = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.tsbDocRecenti.Name = "tsbDocRecenti";
            this.tsbDocRecenti.Padding = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.tsbDocRecenti.Size = new System.Drawing.Size(109, 63);
            this.tsbDocRecenti.Text = "Documenti recenti";
            this.tsbDocRecenti.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbDocRecenti.ToolTipText = "Visualizza solo i documenti recenti in archivio";
            this.tsbDocRecenti.Click += new System.EventHandler(this.tsbDocRecenti_Click);
            // 
            // tsbDocOggi
            // 
            this.tsbDocOggi.Checked = true;
            this.tsbDocOggi.CheckOnClick = true;
            this.tsbDocOggi.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbDocOggi.ForeColor = System.Drawing.Color.Black;
            this.tsbDocOggi.Image = ((System.Drawing.Image)(resources.GetObject("tsbDocOggi.Image")));
            this.tsbDocOggi.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsbDocOggi.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbDocOggi.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDocOggi.Margin = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.tsbDocOggi.Name = "tsbDocOggi";
            this.tsbDocOggi.Padding = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.tsbDocOggi.Size = new System.Drawing.Size(90, 63);
            this.tsbDocOggi.Text = "Archiviati Oggi";
            this.tsbDocOggi.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbDocOggi.ToolTipText = "Visualizza solo i documenti archiviati oggi";
            this.tsbDocOggi.Click += new System.EventHandler(this.tsbDocOggi_Click);
            // 
            // tsbFiltro
            // 
            this.tsbFiltro.Image = ((System.Drawing.Image)(resources.GetObject("tsbFiltro.Image")));
            this.tsbFiltro.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsbFiltro.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbFiltro.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFiltro.Margin = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.tsbFiltro.Name = "tsbFiltro";
            this.tsbFiltro.Size = new System.Drawing.Size(38, 63);
            this.tsbFiltro.Text = "Filtro";
            this.tsbFiltro.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbFiltro.Click += new System.EventHandler(this.tsbFiltro_Click);
            // 
            // pnlRicercaRisultati
            // 
            this.pnlRicercaRisultati.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.pnlRicercaRisultati.BackColor = System.Drawing.Color.White;
            this.pnlRicercaRisultati.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlRicercaRisultati.Controls.Add(this.tsRisultati);
            this.pnlRicercaRisultati.Controls.Add(this.dgvRisultati);
            this.pnlRicercaRisultati.Location = new System.Drawing.Point(8, 46);
            this.pnlRicercaRisultati.Margin = new System.Windows.Forms.Padding(3, 3, 3, 8);
            this.pnlRicercaRisultati.Name = "pnlRicercaRisultati";
            this.pnlRicercaRisultati.Size = new System.Drawing.Size(984, 613);
            this.pnlRicercaRisultati.TabIndex = 34;
            this.pnlRicercaRisultati.Visible = false;
            // 
            // tsRisultati
            // 
            this.tsRisultati.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.tsRisultati.AutoSize = false;
            this.tsRisultati.BackColor = System.Drawing.Color.White;
            this.tsRisultati.Dock = System.Windows.Forms.DockStyle.None;
            this.tsRisultati.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.tsRisultati.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbBackRicerca,
            this.toolStripSeparator2,
            this.tsbSelezionaTutto,
            this.toolStripSeparator3,
            this.tsbSalva,
            this.tsbSalvaAllega,
            this.tsbVisualizza,
            this.txtNumeroRisultati});
            this.tsRisultati.Location = new System.Drawing.Point(0, 0);
            this.tsRisultati.Name = "tsRisultati";
            this.tsRisultati.RenderMode = System.Windows.Forms.ToolStripRenderMode.System;
            this.tsRisultati.Size = new System.Drawing.Size(982, 68);
            this.tsRisultati.TabIndex = 33;
            // 
            // tsbBackRicerca
            // 
            this.tsbBackRicerca.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbBackRicerca.Image = ((System.Drawing.Image)(resources.GetObject("tsbBackRicerca.Image")));
            this.tsbBackRicerca.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbBackRicerca.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbBackRicerca.Margin = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.tsbBackRicerca.Name = "tsbBackRicerca";
            this.tsbBackRicerca.Size = new System.Drawing.Size(23, 63);
            this.tsbBackRicerca.Text = "Torna ai parametri di ricerca";
            this.tsbBackRicerca.Click += new System.EventHandler(this.tsbBackRicerca_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 68);
            // 
            // tsbSelezionaTutto
            // 
            this.tsbSelezionaTutto.Image = ((System.Drawing.Image)(resources.GetObject("tsbSelezionaTutto.Image")));
            this.tsbSelezionaTutto.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsbSelezionaTutto.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSelezionaTutto.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSelezionaTutto.Margin = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.tsbSelezionaTutto.Name = "tsbSelezionaTutto";
            this.tsbSelezionaTutto.Size = new System.Drawing.Size(85, 63);
            this.tsbSelezionaTutto.Text = "Seleziona tutti";
            this.tsbSelezionaTutto.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbSelezionaTutto.Click += new System.EventHandler(this.tsbSelezionaTutto_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 68);
            // 
            // tsbSalva
            // 
            this.tsbSalva.Image = ((System.Drawing.Image)(resources.GetObject("tsbSalva.Image")));
            this.tsbSalva.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsbSalva.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSalva.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSalva.Margin = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.tsbSalva.Name = "tsbSalva";
            this.tsbSalva.Size = new System.Drawing.Size(38, 63);
            this.tsbSalva.Text = "Salva";
            this.tsbSalva.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbSalva.ToolTipText = "Salva";
            this.tsbSalva.Click += new System.EventHandler(this.tsbSalva_Click);
            // 
            // tsbSalvaAllega
            // 
            this.tsbSalvaAllega.Image = ((System.Drawing.Image)(resources.GetObject("tsbSalvaAllega.Image")));
            this.tsbSalvaAllega.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsbSalvaAllega.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbSalvaAllega.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbSalvaAllega.Margin = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.tsbSalvaAllega.Name = "tsbSalvaAllega";
            this.tsbSalvaAllega.Size = new System.Drawing.Size(92, 63);
            this.tsbSalvaAllega.Text = "Salva su pratica";
            this.tsbSalvaAllega.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbSalvaAllega.ToolTipText = "Salva ed allega il documento ad una pratica";
            this.tsbSalvaAllega.Click += new System.EventHandler(this.tsbSalvaAllega_Click);
            // 
            // tsbVisualizza
            // 
            this.tsbVisualizza.Image = ((System.Drawing.Image)(resources.GetObject("tsbVisualizza.Image")));
            this.tsbVisualizza.ImageAlign = System.Drawing.ContentAlignment.TopCenter;
            this.tsbVisualizza.ImageScaling = System.Windows.Forms.ToolStripItemImageScaling.None;
            this.tsbVisualizza.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbVisualizza.Margin = new System.Windows.Forms.Padding(0, 3, 0, 2);
            this.tsbVisualizza.Name = "tsbVisualizza";
            this.tsbVisualizza.Size = new System.Drawing.Size(118, 63);
            this.tsbVisualizza.Text = "Visualizza anteprima";
            this.tsbVisualizza.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.tsbVisualizza.Click += new System.EventHandler(this.tsbVisualizza_Click);
            // 
            // txtNumeroRisultati
            // 
            this.txtNumeroRisultati.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.txtNumeroRisultati.Enabled = false;
            this.txtNumeroRisultati.Margin = new System.Windows.Forms.Padding(1, 0, 4, 0);
            this.txtNumeroRisultati.Name = "txtNumeroRisultati";
            this.txtNumeroRisultati.Size = new System.Drawing.Size(100, 68);
            this.txtNumeroRisultati.Text = "Risultati: ";
            this.txtNumeroRisultati.TextBoxTextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            // 
            // dgvRisultati
            // 
            this.dgvRisultati.AllowUserToAddRows = false;
            this.dgvRisultati.AllowUserToDeleteRows = false;
            this.dgvRisultati.AllowUserToOrderColumns = true;
            this.dgvRisultati.AllowUserToResizeRows = false;
            this.dgvRisultati.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.dgvRisultati.AutoSizeColumnsMode = System.Windows.Forms.DataGridViewAutoSizeColumnsMode.Fill;
            this.dgvRisultati.BackgroundColor = System.Drawing.Color.White;
            this.dgvRisultati.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.dgvRisultati.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.SingleHorizontal;
            this.dgvRisultati.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.Single;
            stileIntestazioneRisultati.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            stileIntestazioneRisultati.BackColor = System.Drawing.Color.White;
            stileIntestazioneRisultati.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            stileIntestazioneRisultati.ForeColor = System.Drawing.SystemColors.WindowText;
            stileIntestazioneRisultati.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            stileIntestazioneRisultati.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            stileIntestazioneRisultati.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvRisultati.ColumnHeadersDefaultCellStyle = stileIntestazioneRisultati;
            this.dgvRisultati.ColumnHeadersHeight = 20;
            this.dgvRisultati.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
            stileCelleRisultati.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            stileCelleRisultati.BackColor = System.Drawing.Color.White;
            stileCelleRisultati.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            stileCelleRisultati.ForeColor = System.Drawing.SystemColors.ControlText;
            stileCelleRisultati.SelectionBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(187)))), ((int)(((byte)(250)))));
            stileCelleRisultati.SelectionForeColor = System.Drawing.Color.White;
            stileCelleRisultati.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgvRisultati.DefaultCellStyle = stileCelleRisultati;
            this.dgvRisultati.Location = new System.Drawing.Point(0, 68);
            this.dgvRisultati.Margin = new System.Windows.Forms.Padding(4);
            this.dgvRisultati.Name = "dgvRisultati";
            this.dgvRisultati.ReadOnly = true;
            stileIntestazioneRigheRisultati.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            stileIntestazioneRigheRisultati.BackColor = System.Drawing.Color.White;
            stileIntestazioneRigheRisultati.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            stileIntestazioneRigheRisultati.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(21)))), ((int)(((byte)(21)))), ((int)(((byte)(21)))));
            stileIntestazioneRigheRisultati.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            stileIntestazioneRigheRisultati.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            stileIntestazioneRigheRisultati.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgvRisultati.RowHeadersDefaultCellStyle = stileIntestazioneRigheRisultati;
            this.dgvRisultati.RowTemplate.Height = 27;
            this.dgvRisultati.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvRisultati.ShowEditingIcon = false;
            this.dgvRisultati.Size = new System.Drawing.Size(982, 544);
            this.dgvRisultati.TabIndex = 27;
            this.dgvRisultati.CellMouseDoubleClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgvRisultati_CellMouseDoubleClick);
            // 
            // tmrFiltroUfficiDisponibili
            // 
            this.tmrFiltroUfficiDisponibili.Interval = 1000;
            this.tmrFiltroUfficiDisponibili.Tick += new System.EventHandler(this.tmrFiltroUfficiDisponibili_Tick);
            // 
            // cmsGridArchivio
            // 
            this.cmsGridArchivio.Name = "cmsGridArchivio";
            this.cmsGridArchivio.Size = new System.Drawing.Size(61, 4);
            // 
            // pnlFiltro
            // 
            this.pnlFiltro.BackColor = System.Drawing.Color.White;
            this.pnlFiltro.Controls.Add(this.btnCacellaFiltro);
            this.pnlFiltro.Controls.Add(this.label3);
            this.pnlFiltro.Controls.Add(this.btnApplicaFiltro);
            this.pnlFiltro.Controls.Add(this.txtFiltroTag);
            this.pnlFiltro.Controls.Add(this.pnlFiltroBL);
            this.pnlFiltro.Controls.Add(this.mlibFiltroChiudi);
            this.pnlFiltro.Controls.Add(this.cmbFiltroTipoDocumento);
            this.pnlFiltro.Controls.Add(this.cmbFiltroUfficiDisp);
            this.pnlFiltro.Dock = System.Windows.Forms.DockStyle.Right;
            this.pnlFiltro.Location = new System.Drawing.Point(500, 0);
            this.pnlFiltro.Name = "pnlFiltro";
            this.pnlFiltro.Size = new System.Drawing.Size(500, 668);
            this.pnlFiltro.TabIndex = 35;
            this.pnlFiltro.Visible = false;
            // 
            // btnCacellaFiltro
            // 
            this.btnCacellaFiltro.Location = new System.Drawing.Point(280, 123);
            this.btnCacellaFiltro.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.btnCacellaFiltro.Name = "btnCacellaFiltro";
            this.btnCacellaFiltro.Size = new System.Drawing.Size(104, 25);
            this.btnCacellaFiltro.TabIndex = 81;
            this.btnCacellaFiltro.Text = "Cancella filtro";
            this.btnCacellaFiltro.UseVisualStyleBackColor = true;
            this.btnCacellaFiltro.Click += new System.EventHandler(this.btnCacellaFiltro_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Segoe UI", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.Location = new System.Drawing.Point(6, 3);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(43, 20);
            this.label3.TabIndex = 80;
            this.label3.Text = "Filtro";
            // 
            // btnApplicaFiltro
            // 
            this.btnApplicaFiltro.Location = new System.Drawing.Point(390, 123);
            this.btnApplicaFiltro.Margin = new System.Windows.Forms.Padding(3, 8, 3, 3);
            this.btnApplicaFiltro.Name = "btnApplicaFiltro";
            this.btnApplicaFiltro.Size = new System.Drawing.Size(104, 25);
            this.btnApplicaFiltro.TabIndex = 79;
            this.btnApplicaFiltro.Text = "Applica filtro";
            this.btnApplicaFiltro.UseVisualStyleBackColor = true;
            this.btnApplicaFiltro.Click += new System.EventHandler(this.btnApplicaFiltro_Click);
            // 
            // txtFiltroTag
            // 
            this.txtFiltroTag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.txtFiltroTag.BackColor = System.Drawing.Color.White;
            this.txtFiltroTag.ErrorMessage = "Errore";
            this.txtFiltroTag.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFiltroTag.IsValid = true;
            this.txtFiltroTag.Label = "Tag";
            this.txtFiltroTag.LabelWidth = 100;
            this.txtFiltroTag.Location = new System.Drawing.Point(6, 92);
            this.txtFiltroTag.Margin = new System.Windows.Forms.Padding(3, 4, 3, 0);
            this.txtFiltroTag.Multiline = false;
            this.txtFiltroTag.Name = "txtFiltroTag";
            this.txtFiltroTag.Size = new System.Drawing.Size(488, 23);
            this.txtFiltroTag.TabIndex = 78;
            this.txtFiltroTag.Testo = "";
            // 
            // pnlFiltroBL
            // 
            this.pnlFiltroBL.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.pnlFiltroBL.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlFiltroBL.Location = new System.Drawing.Point(0, 0);
            this.pnlFiltroBL.Name = "pnlFiltroBL";
            this.pnlFiltroBL.Size = new System.Drawing.Size(2, 668);
            this.pnlFiltroBL.TabIndex = 76;
            // 
            // mlibFiltroChiudi
            // 
            this.mlibFiltroChiudi.BackColor = System.Drawing.Color.Transparent;
            this.mlibFiltroChiudi.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.mlibFiltroChiudi.Location = new System.Drawing.Point(470, 3);
            this.mlibFiltroChiudi.Name = "mlibFiltroChiudi";
            this.mlibFiltroChiudi.Size = new System.Drawing.Size(24, 24);
            this.mlibFiltroChiudi.TabIndex = 74;
            this.mlibFiltroChiudi.Click += new System.EventHandler(this.mlibFiltroChiudi_Click);
            // 
            // cmbFiltroTipoDocumento
            // 
            this.cmbFiltroTipoDocumento.BackColor = System.Drawing.Color.White;
            this.cmbFiltroTipoDocumento.ErrorMessage = "Errore";
            this.cmbFiltroTipoDocumento.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbFiltroTipoDocumento.IsValid = true;
            this.cmbFiltroTipoDocumento.Label = "Tipo Documento";
            this.cmbFiltroTipoDocumento.LabelWidth = 100;
            this.cmbFiltroTipoDocumento.Location = new System.Drawing.Point(6, 65);
            this.cmbFiltroTipoDocumento.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.cmbFiltroTipoDocumento.Name = "cmbFiltroTipoDocumento";
            this.cmbFiltroTipoDocumento.SelectedIndex = -1;
            this.cmbFiltroTipoDocumento.SelectedValue = "";
            this.cmbFiltroTipoDocumento.Size = new System.Drawing.Size(488, 23);
            this.cmbFiltroTipoDocumento.Stile = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFiltroTipoDocumento.TabIndex = 72;
            this.cmbFiltroTipoDocumento.Testo = "";
            // 
            // cmbFiltroUfficiDisp
            // 
            this.cmbFiltroUfficiDisp.BackColor = System.Drawing.Color.White;
            this.cmbFiltroUfficiDisp.ErrorMessage = "Errore";
            this.cmbFiltroUfficiDisp.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbFiltroUfficiDisp.IsValid = true;
            this.cmbFiltroUfficiDisp.Label = "Uffici";
            this.cmbFiltroUfficiDisp.LabelWidth = 100;
            this.cmbFiltroUfficiDisp.Location = new System.Drawing.Point(6, 39);
            this.cmbFiltroUfficiDisp.Margin = new System.Windows.Forms.Padding(3, 3, 3, 0);
            this.cmbFiltroUfficiDisp.Name = "cmbFiltroUfficiDisp";
            this.cmbFiltroUfficiDisp.SelectedIndex = -1;
            this.cmbFiltroUfficiDisp.SelectedValue = "";
            this.cmbFiltroUfficiDisp.Size = new System.Drawing.Size(488, 23);
            this.cmbFiltroUfficiDisp.Stile = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbFiltroUfficiDisp.TabIndex = 70;
            this.cmbFiltroUfficiDisp.Testo = "";
            // 
            // cmbUtente
            // 
            this.cmbUtente.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.cmbUtente.BackColor = System.Drawing.Color.Transparent;
            this.cmbUtente.ErrorMessage = "Errore";
            this.cmbUtente.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.cmbUtente.IsValid = true;
            this.cmbUtente.Label = "Usa impostazioni di:";
            this.cmbUtente.LabelWidth = 115;
            this.cmbUtente.Location = new System.Drawing.Point(557, 12);
            this.cmbUtente.Margin = new System.Windows.Forms.Padding(8);
            this.cmbUtente.Name = "cmbUtente";
            this.cmbUtente.SelectedIndex = -1;
            this.cmbUtente.SelectedValue = "";
            this.cmbUtente.Size = new System.Drawing.Size(400, 23);
            this.cmbUtente.Stile = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbUtente.TabIndex = 29;
            this.cmbUtente.Testo = "";
            this.cmbUtente.SelectedIndexChanged += new System.EventHandler(this.cmbUtente_SelectedIndexChanged);
            // 
            // avatar
            // 
            this.avatar.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.avatar.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(187)))), ((int)(((byte)(250)))));
            this.avatar.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.avatar.Location = new System.Drawing.Point(960, 7);
            this.avatar.Margin = new System.Windows.Forms.Padding(8);
            this.avatar.Name = "avatar";
            this.avatar.Size = new System.Drawing.Size(32, 32);
            this.avatar.TabIndex = 28;
            this.avatar.Testo = "A";
            // 
            // tabArchivio
            // 
            this.tabArchivio.BackColor = System.Drawing.Color.Transparent;
            this.tabArchivio.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabArchivio.Forecolor = System.Drawing.Color.Empty;
            this.tabArchivio.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(144)))), ((int)(((byte)(144)))));
            this.tabArchivio.Location = new System.Drawing.Point(78, 8);
            this.tabArchivio.Margin = new System.Windows.Forms.Padding(0);
            this.tabArchivio.Name = "tabArchivio";
            this.tabArchivio.Size = new System.Drawing.Size(70, 28);
            this.tabArchivio.TabIndex = 19;
            this.tabArchivio.Testo = "Archivio";
            this.tabArchivio.Click += new System.EventHandler(this.tabArchivio_Click);
            // 
            // tabRicerca
            // 
            this.tabRicerca.Attivo = true;
            this.tabRicerca.BackColor = System.Drawing.Color.Transparent;
            this.tabRicerca.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.tabRicerca.Forecolor = System.Drawing.Color.Empty;
            this.tabRicerca.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(144)))), ((int)(((byte)(144)))), ((int)(((byte)(144)))));
            this.tabRicerca.Location = new System.Drawing.Point(8, 8);
            this.tabRicerca.Margin = new System.Windows.Forms.Padding(0);
            this.tabRicerca.Name = "tabRicerca";
            this.tabRicerca.Size = new System.Drawing.Size(70, 28);
            this.tabRicerca.TabIndex = 18;
            this.tabRicerca.Testo = "Ricerca";
            this.tabRicerca.Click += new System.EventHandler(this.tabRicerca_Click);
            // 
            // tmrCercaArchivio
            // 
            this.tmrCercaArchivio.Interval = 1000;
            this.tmrCercaArchivio.Tick += new System.EventHandler(this.tmrCercaArchivio_Tick);
            // 
            // formMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Control;
            this.ClientSize = new System.Drawing.Size(1000, 668);
            this.ControlBox = false;
            this.Controls.Add(this.pnlArchivio);
            this.Controls.Add(this.pnlRicerca);
            this.Controls.Add(this.pnlRicercaRisultati);
            this.Controls.Add(this.pnlFiltro);
            this.Controls.Add(this.cmbUtente);
            this.Controls.Add(this.avatar);
            this.Controls.Add(this.tabArchivio);
            this.Controls.Add(this.tabRicerca);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Margin = new System.Windows.Forms.Padding(4);
            this.MinimumSize = new System.Drawing.Size(525, 300);
            this.Name = "formMain";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Activated += new System.EventHandler(this.formMain_Activated);
            this.Load += new System.EventHandler(this.formMain_Load);
            this.Leave += new System.EventHandler(this.formMain_Leave);
            this.pnlRicerca.ResumeLayout(false);
            this.pnlUffici.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctCercaUffici)).EndInit();
            this.pnlUfficiMultipli.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pctPreferiti)).EndInit();
            this.pnlArchivio.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dgvArchivio)).EndInit();
            this.tsArchivio.ResumeLayout(false);
            this.tsArchivio.PerformLayout();
            this.pnlRicercaRisultati.ResumeLayout(false);
            this.tsRisultati.ResumeLayout(false);
            this.tsRisultati.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvRisultati)).EndInit();
            this.pnlFiltro.ResumeLayout(false);
            this.pnlFiltro.PerformLayout();
            this.ResumeLayout(false);

        }

        private AgendaLibreriaControlli.mlTab tabRicerca;
        private AgendaLibreriaControlli.mlTab tabArchivio;
        private AgendaLibreriaControlli.mlAvatar avatar;
        private AgendaLibreriaControlli.mlComboBox cmbUtente;
        private System.Windows.Forms.Panel pnlRicerca;
        private AgendaLibreriaControlli.mlTab tabUfficioPreferiti;
        private AgendaLibreriaControlli.mlTab tabUfficioMultiplo;
        private AgendaLibreriaControlli.mlTab tabUfficioSingolo;
        private System.Windows.Forms.Panel pnlArchivio;
        private System.Windows.Forms.Panel pnlRicercaRisultati;
        private System.Windows.Forms.Timer tmrFiltroUfficiDisponibili;
        private System.Windows.Forms.DataGridView dgvRisultati;
        private AgendaLibreriaControlli.mlTextBoxDateTime txtDataDepositoAl;
        private AgendaLibreriaControlli.mlTextBoxDateTime txtDataDepositoDal;
        private System.Windows.Forms.Label label4;
        private AgendaLibreriaControlli.mlButton btnNuovaRicerca;
        private AgendaLibreriaControlli.mlButton btnRicerca;
        private AgendaLibreriaControlli.mlTextBox txtNomeGiudice;
        private AgendaLibreriaControlli.mlTextBox txtNomeParte;
        private AgendaLibreriaControlli.mlTextBox txtSentenzaAnno;
        private AgendaLibreriaControlli.mlTextBox txtSentenzaNum;
        private AgendaLibreriaControlli.mlTextBox txtRuoloGeneraleAnno;
        private AgendaLibreriaControlli.mlTextBox txtRuoloGeneraleNum;
        private System.Windows.Forms.Label label2;
        private AgendaLibreriaControlli.mlTextBox txtParolaChiave;
        private AgendaLibreriaControlli.mlComboBox cmbTipoDocumento;
        private AgendaLibreriaControlli.mlComboBox cmbRegistro;
        private System.Windows.Forms.Panel pnlUffici;
        private AgendaLibreriaControlli.mlTextBox txtFiltroUfficiDisponibili;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ListBox listUfficiDisponibili;
        private System.Windows.Forms.Panel pnlUfficiMultipli;
        private System.Windows.Forms.PictureBox pctPreferiti;
        private AgendaLibreriaControlli.mlButton btnRimuoviUfficio;
        private AgendaLibreriaControlli.mlButton btnAggiungiUfficio;
        private System.Windows.Forms.Label lblUfficiSelezionati;
        private System.Windows.Forms.ListBox listUfficiPreferiti;
        private System.Windows.Forms.ListBox listUfficiSelezionati;
        private System.Windows.Forms.PictureBox pctCercaUffici;
        private System.Windows.Forms.DataGridView dgvArchivio;
        private System.Windows.Forms.ContextMenuStrip cmsGridArchivio;
        private System.Windows.Forms.ToolStrip tsArchivio;
        private System.Windows.Forms.ToolStripButton tsbInformazioni;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton tsbDocRecenti;
        private System.Windows.Forms.ToolStrip tsRisultati;
        private System.Windows.Forms.ToolStripButton tsbBackRicerca;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbSelezionaTutto;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripButton tsbSalva;
        private System.Windows.Forms.ToolStripButton tsbVisualizza;
        private System.Windows.Forms.ToolStripTextBox txtNumeroRisultati;
        private System.Windows.Forms.ToolStripButton tsbSalvaAllega;
        private System.Windows.Forms.CheckBox chkDataDeposito;
        private AgendaLibreriaControlli.mlComboBox cmbRuolo;
        private AgendaLibreriaControlli.mlButton btnVisualizzaRisultati;
        private System.Windows.Forms.Panel pnlFiltro;
        private AgendaLibreriaControlli.mlComboBox cmbFiltroTipoDocumento;
        private AgendaLibreriaControlli.mlComboBox cmbFiltroUfficiDisp;
        private System.Windows.Forms.Panel pnlFiltroBL;
        private AgendaLibreriaControlli.mlIconButton mlibFiltroChiudi;
        private AgendaLibreriaControlli.mlTextBox txtFiltroTag;
        private System.Windows.Forms.Button btnApplicaFiltro;
        private System.Windows.Forms.Label label3;
        private AgendaLibreriaControlli.mlIconButton mlibCercaArchivio;
        private AgendaLibreriaControlli.mlTextBox txtCercaArchivio;
        private System.Windows.Forms.ToolStripButton tsbFiltro;
        private System.Windows.Forms.ToolStripButton tsbDocOggi;
        private System.Windows.Forms.Timer tmrCercaArchivio;
        private System.Windows.Forms.Button btnCacellaFiltro;
        private System.Windows.Forms.Label lblTitoloParametri;
        private System.Windows.Forms.Label lblTitoloUfficio;
        private System.Windows.Forms.Label lblTitoloAltri;
    }
}
