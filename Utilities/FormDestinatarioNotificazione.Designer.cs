namespace Utilities
{
    partial class FormDestinatarioNotificazione
    {
        private System.ComponentModel.IContainer components;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDestinatarioNotificazione));
            this.ColNomeDestinatario = new BrightIdeasSoftware.OLVColumn();
            this.ColCodiceFiscaleDestinatario = new BrightIdeasSoftware.OLVColumn();
            this.ColTipologiaDestinatario = new BrightIdeasSoftware.OLVColumn();
            this.ColEmailPecDestinatario = new BrightIdeasSoftware.OLVColumn();
            this.ColPIvaDestinatario = new BrightIdeasSoftware.OLVColumn();
            this.ColNomeDomiciliatario = new BrightIdeasSoftware.OLVColumn();
            this.ColCodFiscDomiciliatario = new BrightIdeasSoftware.OLVColumn();
            this.ColPIvaDomiciliatario = new BrightIdeasSoftware.OLVColumn();
            this.ColTipoUtenteDomiciliatario = new BrightIdeasSoftware.OLVColumn();
            this.ColEmailPECDomiciliatario = new BrightIdeasSoftware.OLVColumn();
            this.Tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.BtnAnnulla = new System.Windows.Forms.Button();
            this.LblDataProvenienza = new System.Windows.Forms.Label();
            this.DTP_DataVerifica = new System.Windows.Forms.DateTimePicker();
            this.BtnApriUrlRegistroPEC = new System.Windows.Forms.Button();
            this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.PnlTop = new System.Windows.Forms.Panel();
            this.TabControlInvisibile = new System.Windows.Forms.TabControl();
            this.TpRubrica = new System.Windows.Forms.TabPage();
            this.PnlOlvDestinatario = new System.Windows.Forms.Panel();
            this.OlvDestinatario = new BrightIdeasSoftware.ObjectListView();
            this.ColCognomeDestinatario = new BrightIdeasSoftware.OLVColumn();
            this.TpDatiManuali = new System.Windows.Forms.TabPage();
            this.TxtCFPIva = new System.Windows.Forms.TextBox();
            this.LblCodFiscPiva = new System.Windows.Forms.Label();
            this.TxtCognome = new System.Windows.Forms.TextBox();
            this.LblNome = new System.Windows.Forms.Label();
            this.LblTipoUtente = new System.Windows.Forms.Label();
            this.CmbTipoUtente = new System.Windows.Forms.ComboBox();
            this.TxtNome = new System.Windows.Forms.TextBox();
            this.LblNaturaGiuridica = new System.Windows.Forms.Label();
            this.CmbNaturaGiuridica = new System.Windows.Forms.ComboBox();
            this.LblCognome = new System.Windows.Forms.Label();
            this.PanelLabelDestinatario = new System.Windows.Forms.Panel();
            this.TxtFiltroDestinatario = new System.Windows.Forms.TextBox();
            this.LblFiltroDestinatario = new System.Windows.Forms.Label();
            this.LblDestinatario = new System.Windows.Forms.Label();
            this.PnlRadioTop = new System.Windows.Forms.Panel();
            this.RbDestinatarioEsistente = new System.Windows.Forms.RadioButton();
            this.RbDestinatarioNew = new System.Windows.Forms.RadioButton();
            this.TxtEmailPEC = new System.Windows.Forms.TextBox();
            this.LblEmail = new System.Windows.Forms.Label();
            this.PnlBottom = new System.Windows.Forms.Panel();
            this.PnlDatiRelativi = new System.Windows.Forms.Panel();
            this.LblDatiRelativiA = new System.Windows.Forms.Label();
            this.BtnSalva = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.CmbRegistriPEC = new System.Windows.Forms.ComboBox();
            this.LblProvenienza = new System.Windows.Forms.Label();
            this.TimerFiltroDestinatari = new System.Windows.Forms.Timer(this.components);
            this.PnlOlvDomiciliazione = new System.Windows.Forms.Panel();
            this.OlvDomiciliazione = new BrightIdeasSoftware.ObjectListView();
            this.ColCognomeDomiciliatario = new BrightIdeasSoftware.OLVColumn();
            this.PnlCheckDomiciliazione = new System.Windows.Forms.Panel();
            this.TxtFiltroDomiciliazione = new System.Windows.Forms.TextBox();
            this.LblFiltroDomiciliazione = new System.Windows.Forms.Label();
            this.Chk_Domiciliazione = new System.Windows.Forms.CheckBox();
            this.TimerFiltroDomiciliatari = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.PnlTop.SuspendLayout();
            this.TabControlInvisibile.SuspendLayout();
            this.TpRubrica.SuspendLayout();
            this.PnlOlvDestinatario.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OlvDestinatario)).BeginInit();
            this.TpDatiManuali.SuspendLayout();
            this.PanelLabelDestinatario.SuspendLayout();
            this.PnlRadioTop.SuspendLayout();
            this.PnlBottom.SuspendLayout();
            this.PnlDatiRelativi.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.PnlOlvDomiciliazione.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OlvDomiciliazione)).BeginInit();
            this.PnlCheckDomiciliazione.SuspendLayout();
            this.SuspendLayout();
            // 
            // ColNomeDestinatario
            // 
            this.ColNomeDestinatario.AspectName = "Nome";
            this.ColNomeDestinatario.Text = "Nome";
            this.ColNomeDestinatario.Width = 100;
            // 
            // ColCodiceFiscaleDestinatario
            // 
            this.ColCodiceFiscaleDestinatario.AspectName = "CodiceFiscale";
            this.ColCodiceFiscaleDestinatario.Text = "Codice fiscale";
            this.ColCodiceFiscaleDestinatario.Width = 128;
            // 
            // ColTipologiaDestinatario
            // 
            this.ColTipologiaDestinatario.AspectName = "TipoUtente";
            this.ColTipologiaDestinatario.Text = "Tipo contatto";
            this.ColTipologiaDestinatario.Width = 99;
            // 
            // ColEmailPecDestinatario
            // 
            this.ColEmailPecDestinatario.AspectName = "EmailPEC";
            this.ColEmailPecDestinatario.Text = "Indirizzo P.E.C.";
            this.ColEmailPecDestinatario.Width = 200;
            // 
            // ColPIvaDestinatario
            // 
            this.ColPIvaDestinatario.AspectName = "PIva";
            this.ColPIvaDestinatario.Text = "P.IVA";
            this.ColPIvaDestinatario.Width = 100;
            // 
            // ColNomeDomiciliatario
            // 
            this.ColNomeDomiciliatario.AspectName = "Nome";
            this.ColNomeDomiciliatario.Text = "Nome";
            this.ColNomeDomiciliatario.Width = 100;
            // 
            // ColCodFiscDomiciliatario
            // 
            this.ColCodFiscDomiciliatario.AspectName = "CodiceFiscale";
            this.ColCodFiscDomiciliatario.Text = "Codice fiscale";
            this.ColCodFiscDomiciliatario.Width = 128;
            // 
            // ColPIvaDomiciliatario
            // 
            this.ColPIvaDomiciliatario.AspectName = "PIva";
            this.ColPIvaDomiciliatario.Text = "P.IVA";
            this.ColPIvaDomiciliatario.Width = 100;
            // 
            // ColTipoUtenteDomiciliatario
            // 
            this.ColTipoUtenteDomiciliatario.AspectName = "TipoUtente";
            this.ColTipoUtenteDomiciliatario.Text = "Tipo contatto";
            this.ColTipoUtenteDomiciliatario.Width = 100;
            // 
            // ColEmailPECDomiciliatario
            // 
            this.ColEmailPECDomiciliatario.AspectName = "EmailPEC";
            this.ColEmailPECDomiciliatario.Text = "Indirizzo P.E.C.";
            this.ColEmailPECDomiciliatario.Width = 100;
            // 
            // BtnAnnulla
            // 
            this.BtnAnnulla.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnAnnulla.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.BtnAnnulla.Image = ((System.Drawing.Image)(resources.GetObject("BtnAnnulla.Image")));
            this.BtnAnnulla.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnAnnulla.Location = new System.Drawing.Point(413, 162);
            this.BtnAnnulla.Margin = new System.Windows.Forms.Padding(2);
            this.BtnAnnulla.Name = "BtnAnnulla";
            this.BtnAnnulla.Size = new System.Drawing.Size(122, 43);
            this.BtnAnnulla.TabIndex = 40;
            this.BtnAnnulla.Text = "ANNULLA";
            this.BtnAnnulla.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Tooltip.SetToolTip(this.BtnAnnulla, "Elimina messaggi selezionati");
            this.BtnAnnulla.UseVisualStyleBackColor = true;
            this.BtnAnnulla.Click += new System.EventHandler(this.BtnAnnulla_Click);
            // 
            // LblDataProvenienza
            // 
            this.LblDataProvenienza.AutoSize = true;
            this.LblDataProvenienza.Location = new System.Drawing.Point(11, 50);
            this.LblDataProvenienza.Name = "LblDataProvenienza";
            this.LblDataProvenienza.Size = new System.Drawing.Size(112, 13);
            this.LblDataProvenienza.TabIndex = 276;
            this.LblDataProvenienza.Text = "Data di ultima verifica*";
            this.Tooltip.SetToolTip(this.LblDataProvenienza, "Data di ultima verifica dell'indirizzo P.E.C.");
            // 
            // DTP_DataVerifica
            // 
            this.DTP_DataVerifica.Location = new System.Drawing.Point(139, 46);
            this.DTP_DataVerifica.Name = "DTP_DataVerifica";
            this.DTP_DataVerifica.Size = new System.Drawing.Size(200, 20);
            this.DTP_DataVerifica.TabIndex = 21;
            this.Tooltip.SetToolTip(this.DTP_DataVerifica, "Data di ultima verifica del registro P.E.C. selezionato");
            this.DTP_DataVerifica.CloseUp += new System.EventHandler(this.DTP_DataVerifica_CloseUp);
            this.DTP_DataVerifica.ValueChanged += new System.EventHandler(this.DTP_DataVerifica_ValueChanged);
            // 
            // BtnApriUrlRegistroPEC
            // 
            this.BtnApriUrlRegistroPEC.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnApriUrlRegistroPEC.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnApriUrlRegistroPEC.Image = ((System.Drawing.Image)(resources.GetObject("BtnApriUrlRegistroPEC.Image")));
            this.BtnApriUrlRegistroPEC.Location = new System.Drawing.Point(556, 19);
            this.BtnApriUrlRegistroPEC.Name = "BtnApriUrlRegistroPEC";
            this.BtnApriUrlRegistroPEC.Size = new System.Drawing.Size(40, 40);
            this.BtnApriUrlRegistroPEC.TabIndex = 31;
            this.BtnApriUrlRegistroPEC.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Tooltip.SetToolTip(this.BtnApriUrlRegistroPEC, "Apri sito web relativo al Registro P.E.C. selezionato");
            this.BtnApriUrlRegistroPEC.UseVisualStyleBackColor = true;
            this.BtnApriUrlRegistroPEC.Click += new System.EventHandler(this.BtnApriUrlRegistroPEC_Click);
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            // 
            // PnlTop
            // 
            this.PnlTop.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.PnlTop.Controls.Add(this.TabControlInvisibile);
            this.PnlTop.Controls.Add(this.PanelLabelDestinatario);
            this.PnlTop.Controls.Add(this.PnlRadioTop);
            this.PnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlTop.Location = new System.Drawing.Point(0, 0);
            this.PnlTop.Margin = new System.Windows.Forms.Padding(0);
            this.PnlTop.Name = "PnlTop";
            this.PnlTop.Size = new System.Drawing.Size(669, 206);
            this.PnlTop.TabIndex = 262;
            // 
            // TabControlInvisibile
            // 
            this.TabControlInvisibile.Controls.Add(this.TpRubrica);
            this.TabControlInvisibile.Controls.Add(this.TpDatiManuali);
            this.TabControlInvisibile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TabControlInvisibile.ItemSize = new System.Drawing.Size(101, 14);
            this.TabControlInvisibile.Location = new System.Drawing.Point(0, 49);
            this.TabControlInvisibile.Margin = new System.Windows.Forms.Padding(0);
            this.TabControlInvisibile.Name = "TabControlInvisibile";
            this.TabControlInvisibile.Padding = new System.Drawing.Point(0, 0);
            this.TabControlInvisibile.SelectedIndex = 0;
            this.TabControlInvisibile.Size = new System.Drawing.Size(669, 157);
            this.TabControlInvisibile.TabIndex = 264;
            this.TabControlInvisibile.TabStop = false;
            // 
            // TpRubrica
            // 
            this.TpRubrica.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.TpRubrica.Controls.Add(this.PnlOlvDestinatario);
            this.TpRubrica.Location = new System.Drawing.Point(4, 18);
            this.TpRubrica.Margin = new System.Windows.Forms.Padding(0);
            this.TpRubrica.Name = "TpRubrica";
            this.TpRubrica.Size = new System.Drawing.Size(661, 135);
            this.TpRubrica.TabIndex = 0;
            this.TpRubrica.Text = "Scegli dalla rubrica";
            // 
            // PnlOlvDestinatario
            // 
            this.PnlOlvDestinatario.Controls.Add(this.OlvDestinatario);
            this.PnlOlvDestinatario.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlOlvDestinatario.Location = new System.Drawing.Point(0, 0);
            this.PnlOlvDestinatario.Name = "PnlOlvDestinatario";
            this.PnlOlvDestinatario.Size = new System.Drawing.Size(661, 135);
            this.PnlOlvDestinatario.TabIndex = 272;
            // 
            // OlvDestinatario
            // 
            this.OlvDestinatario.AllColumns.Add(this.ColCognomeDestinatario);
            this.OlvDestinatario.AllColumns.Add(this.ColNomeDestinatario);
            this.OlvDestinatario.AllColumns.Add(this.ColTipologiaDestinatario);
            this.OlvDestinatario.AllColumns.Add(this.ColEmailPecDestinatario);
            this.OlvDestinatario.AllColumns.Add(this.ColCodiceFiscaleDestinatario);
            this.OlvDestinatario.AllColumns.Add(this.ColPIvaDestinatario);
            this.OlvDestinatario.CheckedAspectName = "";
            this.OlvDestinatario.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColCognomeDestinatario,
            this.ColNomeDestinatario,
            this.ColTipologiaDestinatario,
            this.ColEmailPecDestinatario,
            this.ColCodiceFiscaleDestinatario,
            this.ColPIvaDestinatario});
            this.OlvDestinatario.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OlvDestinatario.FullRowSelect = true;
            this.OlvDestinatario.GridLines = true;
            this.OlvDestinatario.HideSelection = false;
            this.OlvDestinatario.Location = new System.Drawing.Point(0, 0);
            this.OlvDestinatario.Margin = new System.Windows.Forms.Padding(0);
            this.OlvDestinatario.MultiSelect = false;
            this.OlvDestinatario.Name = "OlvDestinatario";
            this.OlvDestinatario.ShowCommandMenuOnRightClick = true;
            this.OlvDestinatario.ShowGroups = false;
            this.OlvDestinatario.ShowItemCountOnGroups = true;
            this.OlvDestinatario.Size = new System.Drawing.Size(661, 135);
            this.OlvDestinatario.SortGroupItemsByPrimaryColumn = false;
            this.OlvDestinatario.TabIndex = 257;
            this.OlvDestinatario.TabStop = false;
            this.OlvDestinatario.UseCompatibleStateImageBehavior = false;
            this.OlvDestinatario.UseFiltering = true;
            this.OlvDestinatario.View = System.Windows.Forms.View.Details;
            this.OlvDestinatario.SelectionChanged += new System.EventHandler(this.OlvRubrica_SelectionChanged);
            // 
            // ColCognomeDestinatario
            // 
            this.ColCognomeDestinatario.AspectName = "Cognome";
            this.ColCognomeDestinatario.Text = "Cognome / Ragione sociale";
            this.ColCognomeDestinatario.Width = 170;
            // 
            // TpDatiManuali
            // 
            this.TpDatiManuali.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.TpDatiManuali.Controls.Add(this.TxtCFPIva);
            this.TpDatiManuali.Controls.Add(this.LblCodFiscPiva);
            this.TpDatiManuali.Controls.Add(this.TxtCognome);
            this.TpDatiManuali.Controls.Add(this.LblNome);
            this.TpDatiManuali.Controls.Add(this.LblTipoUtente);
            this.TpDatiManuali.Controls.Add(this.CmbTipoUtente);
            this.TpDatiManuali.Controls.Add(this.TxtNome);
            this.TpDatiManuali.Controls.Add(this.LblNaturaGiuridica);
            this.TpDatiManuali.Controls.Add(this.CmbNaturaGiuridica);
            this.TpDatiManuali.Controls.Add(this.LblCognome);
            this.TpDatiManuali.Location = new System.Drawing.Point(4, 18);
            this.TpDatiManuali.Margin = new System.Windows.Forms.Padding(0);
            this.TpDatiManuali.Name = "TpDatiManuali";
            this.TpDatiManuali.Size = new System.Drawing.Size(661, 135);
            this.TpDatiManuali.TabIndex = 1;
            this.TpDatiManuali.Text = "Inserisci i dati a mano";
            // 
            // TxtCFPIva
            // 
            this.TxtCFPIva.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TxtCFPIva.Location = new System.Drawing.Point(100, 65);
            this.TxtCFPIva.MaxLength = 16;
            this.TxtCFPIva.Name = "TxtCFPIva";
            this.TxtCFPIva.Size = new System.Drawing.Size(204, 20);
            this.TxtCFPIva.TabIndex = 8;
            this.TxtCFPIva.TextChanged += new System.EventHandler(this.ResetErrorProvider);
            this.TxtCFPIva.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.TxtCFPIva_KeyPress);
            // 
            // LblCodFiscPiva
            // 
            this.LblCodFiscPiva.AutoSize = true;
            this.LblCodFiscPiva.Location = new System.Drawing.Point(5, 69);
            this.LblCodFiscPiva.Name = "LblCodFiscPiva";
            this.LblCodFiscPiva.Size = new System.Drawing.Size(73, 13);
            this.LblCodFiscPiva.TabIndex = 276;
            this.LblCodFiscPiva.Text = "Codice fiscale";
            // 
            // TxtCognome
            // 
            this.TxtCognome.Location = new System.Drawing.Point(100, 35);
            this.TxtCognome.MaxLength = 255;
            this.TxtCognome.Name = "TxtCognome";
            this.TxtCognome.Size = new System.Drawing.Size(204, 20);
            this.TxtCognome.TabIndex = 6;
            this.TxtCognome.Leave += new System.EventHandler(this.TrimmaTextBoxOnLeave);
            // 
            // LblNome
            // 
            this.LblNome.AutoSize = true;
            this.LblNome.Location = new System.Drawing.Point(331, 38);
            this.LblNome.Name = "LblNome";
            this.LblNome.Size = new System.Drawing.Size(39, 13);
            this.LblNome.TabIndex = 263;
            this.LblNome.Text = "Nome*";
            // 
            // LblTipoUtente
            // 
            this.LblTipoUtente.AutoSize = true;
            this.LblTipoUtente.Location = new System.Drawing.Point(331, 69);
            this.LblTipoUtente.Name = "LblTipoUtente";
            this.LblTipoUtente.Size = new System.Drawing.Size(87, 13);
            this.LblTipoUtente.TabIndex = 274;
            this.LblTipoUtente.Text = "Tipologia utente*";
            // 
            // CmbTipoUtente
            // 
            this.CmbTipoUtente.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbTipoUtente.FormattingEnabled = true;
            this.CmbTipoUtente.Location = new System.Drawing.Point(426, 66);
            this.CmbTipoUtente.Name = "CmbTipoUtente";
            this.CmbTipoUtente.Size = new System.Drawing.Size(221, 21);
            this.CmbTipoUtente.Sorted = true;
            this.CmbTipoUtente.TabIndex = 10;
            // 
            // TxtNome
            // 
            this.TxtNome.Location = new System.Drawing.Point(426, 35);
            this.TxtNome.MaxLength = 100;
            this.TxtNome.Name = "TxtNome";
            this.TxtNome.Size = new System.Drawing.Size(221, 20);
            this.TxtNome.TabIndex = 7;
            this.TxtNome.Leave += new System.EventHandler(this.TrimmaTextBoxOnLeave);
            // 
            // LblNaturaGiuridica
            // 
            this.LblNaturaGiuridica.AutoSize = true;
            this.LblNaturaGiuridica.Location = new System.Drawing.Point(4, 8);
            this.LblNaturaGiuridica.Name = "LblNaturaGiuridica";
            this.LblNaturaGiuridica.Size = new System.Drawing.Size(85, 13);
            this.LblNaturaGiuridica.TabIndex = 272;
            this.LblNaturaGiuridica.Text = "Natura giuridica*";
            // 
            // CmbNaturaGiuridica
            // 
            this.CmbNaturaGiuridica.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbNaturaGiuridica.FormattingEnabled = true;
            this.CmbNaturaGiuridica.Location = new System.Drawing.Point(100, 4);
            this.CmbNaturaGiuridica.Name = "CmbNaturaGiuridica";
            this.CmbNaturaGiuridica.Size = new System.Drawing.Size(204, 21);
            this.CmbNaturaGiuridica.Sorted = true;
            this.CmbNaturaGiuridica.TabIndex = 5;
            this.CmbNaturaGiuridica.SelectedIndexChanged += new System.EventHandler(this.CmbNaturaGiuridica_SelectedIndexChanged);
            // 
            // LblCognome
            // 
            this.LblCognome.AutoSize = true;
            this.LblCognome.Location = new System.Drawing.Point(5, 39);
            this.LblCognome.Name = "LblCognome";
            this.LblCognome.Size = new System.Drawing.Size(87, 13);
            this.LblCognome.TabIndex = 262;
            this.LblCognome.Text = "Ragione sociale*";
            // 
            // PanelLabelDestinatario
            // 
            this.PanelLabelDestinatario.Controls.Add(this.TxtFiltroDestinatario);
            this.PanelLabelDestinatario.Controls.Add(this.LblFiltroDestinatario);
            this.PanelLabelDestinatario.Controls.Add(this.LblDestinatario);
            this.PanelLabelDestinatario.Dock = System.Windows.Forms.DockStyle.Top;
            this.PanelLabelDestinatario.Location = new System.Drawing.Point(0, 25);
            this.PanelLabelDestinatario.Margin = new System.Windows.Forms.Padding(0);
            this.PanelLabelDestinatario.Name = "PanelLabelDestinatario";
            this.PanelLabelDestinatario.Size = new System.Drawing.Size(669, 24);
            this.PanelLabelDestinatario.TabIndex = 266;
            // 
            // TxtFiltroDestinatario
            // 
            this.TxtFiltroDestinatario.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.TxtFiltroDestinatario.Location = new System.Drawing.Point(503, 2);
            this.TxtFiltroDestinatario.MaxLength = 50;
            this.TxtFiltroDestinatario.Name = "TxtFiltroDestinatario";
            this.TxtFiltroDestinatario.Size = new System.Drawing.Size(164, 20);
            this.TxtFiltroDestinatario.TabIndex = 2;
            this.TxtFiltroDestinatario.TextChanged += new System.EventHandler(this.TxtFiltroDestinatari_TextChanged);
            // 
            // LblFiltroDestinatario
            // 
            this.LblFiltroDestinatario.AutoSize = true;
            this.LblFiltroDestinatario.Location = new System.Drawing.Point(369, 5);
            this.LblFiltroDestinatario.Name = "LblFiltroDestinatario";
            this.LblFiltroDestinatario.Size = new System.Drawing.Size(125, 13);
            this.LblFiltroDestinatario.TabIndex = 262;
            this.LblFiltroDestinatario.Text = "Filtra per nome/cognome";
            // 
            // LblDestinatario
            // 
            this.LblDestinatario.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblDestinatario.ForeColor = System.Drawing.Color.Red;
            this.LblDestinatario.Location = new System.Drawing.Point(1, 3);
            this.LblDestinatario.Margin = new System.Windows.Forms.Padding(0);
            this.LblDestinatario.Name = "LblDestinatario";
            this.LblDestinatario.Size = new System.Drawing.Size(335, 16);
            this.LblDestinatario.TabIndex = 264;
            this.LblDestinatario.Text = "Destinatario della notificazione";
            this.LblDestinatario.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PnlRadioTop
            // 
            this.PnlRadioTop.Controls.Add(this.RbDestinatarioEsistente);
            this.PnlRadioTop.Controls.Add(this.RbDestinatarioNew);
            this.PnlRadioTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlRadioTop.Location = new System.Drawing.Point(0, 0);
            this.PnlRadioTop.Margin = new System.Windows.Forms.Padding(0);
            this.PnlRadioTop.Name = "PnlRadioTop";
            this.PnlRadioTop.Size = new System.Drawing.Size(669, 25);
            this.PnlRadioTop.TabIndex = 265;
            // 
            // RbDestinatarioEsistente
            // 
            this.RbDestinatarioEsistente.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.RbDestinatarioEsistente.AutoSize = true;
            this.RbDestinatarioEsistente.Location = new System.Drawing.Point(137, 4);
            this.RbDestinatarioEsistente.Name = "RbDestinatarioEsistente";
            this.RbDestinatarioEsistente.Size = new System.Drawing.Size(188, 17);
            this.RbDestinatarioEsistente.TabIndex = 0;
            this.RbDestinatarioEsistente.Text = "Seleziona destinatario dalla rubrica";
            this.RbDestinatarioEsistente.UseVisualStyleBackColor = true;
            this.RbDestinatarioEsistente.CheckedChanged += new System.EventHandler(this.GestisciVisibilitaTab);
            // 
            // RbDestinatarioNew
            // 
            this.RbDestinatarioNew.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.RbDestinatarioNew.AutoSize = true;
            this.RbDestinatarioNew.Location = new System.Drawing.Point(372, 4);
            this.RbDestinatarioNew.Name = "RbDestinatarioNew";
            this.RbDestinatarioNew.Size = new System.Drawing.Size(183, 17);
            this.RbDestinatarioNew.TabIndex = 1;
            this.RbDestinatarioNew.Text = "Crea un nuovo contatto in rubrica";
            this.RbDestinatarioNew.UseVisualStyleBackColor = true;
            // 
            // TxtEmailPEC
            // 
            this.TxtEmailPEC.Location = new System.Drawing.Point(104, 34);
            this.TxtEmailPEC.MaxLength = 100;
            this.TxtEmailPEC.Name = "TxtEmailPEC";
            this.TxtEmailPEC.Size = new System.Drawing.Size(272, 20);
            this.TxtEmailPEC.TabIndex = 19;
            this.TxtEmailPEC.TextChanged += new System.EventHandler(this.ResetErrorProvider);
            this.TxtEmailPEC.Leave += new System.EventHandler(this.TrimmaTextBoxOnLeave);
            // 
            // LblEmail
            // 
            this.LblEmail.AutoSize = true;
            this.LblEmail.Location = new System.Drawing.Point(9, 37);
            this.LblEmail.Name = "LblEmail";
            this.LblEmail.Size = new System.Drawing.Size(82, 13);
            this.LblEmail.TabIndex = 259;
            this.LblEmail.Text = "Indirizzo P.E.C.*";
            // 
            // PnlBottom
            // 
            this.PnlBottom.Controls.Add(this.PnlDatiRelativi);
            this.PnlBottom.Controls.Add(this.BtnAnnulla);
            this.PnlBottom.Controls.Add(this.BtnSalva);
            this.PnlBottom.Controls.Add(this.groupBox1);
            this.PnlBottom.Controls.Add(this.LblEmail);
            this.PnlBottom.Controls.Add(this.TxtEmailPEC);
            this.PnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBottom.Location = new System.Drawing.Point(0, 343);
            this.PnlBottom.Margin = new System.Windows.Forms.Padding(0);
            this.PnlBottom.Name = "PnlBottom";
            this.PnlBottom.Size = new System.Drawing.Size(669, 211);
            this.PnlBottom.TabIndex = 269;
            // 
            // PnlDatiRelativi
            // 
            this.PnlDatiRelativi.Controls.Add(this.LblDatiRelativiA);
            this.PnlDatiRelativi.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlDatiRelativi.Location = new System.Drawing.Point(0, 0);
            this.PnlDatiRelativi.Margin = new System.Windows.Forms.Padding(0);
            this.PnlDatiRelativi.Name = "PnlDatiRelativi";
            this.PnlDatiRelativi.Size = new System.Drawing.Size(669, 24);
            this.PnlDatiRelativi.TabIndex = 274;
            // 
            // LblDatiRelativiA
            // 
            this.LblDatiRelativiA.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblDatiRelativiA.ForeColor = System.Drawing.Color.Red;
            this.LblDatiRelativiA.Location = new System.Drawing.Point(1, 4);
            this.LblDatiRelativiA.Name = "LblDatiRelativiA";
            this.LblDatiRelativiA.Size = new System.Drawing.Size(650, 16);
            this.LblDatiRelativiA.TabIndex = 263;
            this.LblDatiRelativiA.Text = "Dati relativi al Destinatario della notificazione";
            this.LblDatiRelativiA.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // BtnSalva
            // 
            this.BtnSalva.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.BtnSalva.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnSalva.Image = ((System.Drawing.Image)(resources.GetObject("BtnSalva.Image")));
            this.BtnSalva.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnSalva.Location = new System.Drawing.Point(542, 162);
            this.BtnSalva.Name = "BtnSalva";
            this.BtnSalva.Size = new System.Drawing.Size(122, 43);
            this.BtnSalva.TabIndex = 41;
            this.BtnSalva.Text = "SALVA";
            this.BtnSalva.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnSalva.UseVisualStyleBackColor = true;
            this.BtnSalva.Click += new System.EventHandler(this.BtnSalva_Click);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.BtnApriUrlRegistroPEC);
            this.groupBox1.Controls.Add(this.DTP_DataVerifica);
            this.groupBox1.Controls.Add(this.LblDataProvenienza);
            this.groupBox1.Controls.Add(this.CmbRegistriPEC);
            this.groupBox1.Controls.Add(this.LblProvenienza);
            this.groupBox1.Location = new System.Drawing.Point(8, 64);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(649, 79);
            this.groupBox1.TabIndex = 273;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Dati relativi alla provenienza dell'indirizzo di P.E.C.";
            // 
            // CmbRegistriPEC
            // 
            this.CmbRegistriPEC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbRegistriPEC.DropDownWidth = 400;
            this.CmbRegistriPEC.FormattingEnabled = true;
            this.CmbRegistriPEC.Location = new System.Drawing.Point(139, 19);
            this.CmbRegistriPEC.Name = "CmbRegistriPEC";
            this.CmbRegistriPEC.Size = new System.Drawing.Size(400, 21);
            this.CmbRegistriPEC.Sorted = true;
            this.CmbRegistriPEC.TabIndex = 20;
            this.CmbRegistriPEC.SelectedIndexChanged += new System.EventHandler(this.CmbRegistriPEC_SelectedIndexChanged);
            this.CmbRegistriPEC.SelectionChangeCommitted += new System.EventHandler(this.CmbRegistriPEC_SelectionChangeCommitted);
            // 
            // LblProvenienza
            // 
            this.LblProvenienza.AutoSize = true;
            this.LblProvenienza.Location = new System.Drawing.Point(11, 23);
            this.LblProvenienza.Name = "LblProvenienza";
            this.LblProvenienza.Size = new System.Drawing.Size(122, 13);
            this.LblProvenienza.TabIndex = 273;
            this.LblProvenienza.Text = "Registro di provenienza*";
            // 
            // TimerFiltroDestinatari
            // 
            this.TimerFiltroDestinatari.Interval = 350;
            this.TimerFiltroDestinatari.Tick += new System.EventHandler(this.TimerFiltroDestinatari_Tick);
            // 
            // PnlOlvDomiciliazione
            // 
            this.PnlOlvDomiciliazione.Controls.Add(this.OlvDomiciliazione);
            this.PnlOlvDomiciliazione.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlOlvDomiciliazione.Location = new System.Drawing.Point(0, 230);
            this.PnlOlvDomiciliazione.Margin = new System.Windows.Forms.Padding(0);
            this.PnlOlvDomiciliazione.Name = "PnlOlvDomiciliazione";
            this.PnlOlvDomiciliazione.Size = new System.Drawing.Size(669, 113);
            this.PnlOlvDomiciliazione.TabIndex = 270;
            this.PnlOlvDomiciliazione.Visible = false;
            // 
            // OlvDomiciliazione
            // 
            this.OlvDomiciliazione.AllColumns.Add(this.ColCognomeDomiciliatario);
            this.OlvDomiciliazione.AllColumns.Add(this.ColNomeDomiciliatario);
            this.OlvDomiciliazione.AllColumns.Add(this.ColTipoUtenteDomiciliatario);
            this.OlvDomiciliazione.AllColumns.Add(this.ColEmailPECDomiciliatario);
            this.OlvDomiciliazione.AllColumns.Add(this.ColCodFiscDomiciliatario);
            this.OlvDomiciliazione.AllColumns.Add(this.ColPIvaDomiciliatario);
            this.OlvDomiciliazione.CheckedAspectName = "";
            this.OlvDomiciliazione.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColCognomeDomiciliatario,
            this.ColNomeDomiciliatario,
            this.ColTipoUtenteDomiciliatario,
            this.ColEmailPECDomiciliatario,
            this.ColCodFiscDomiciliatario,
            this.ColPIvaDomiciliatario});
            this.OlvDomiciliazione.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OlvDomiciliazione.Enabled = false;
            this.OlvDomiciliazione.FullRowSelect = true;
            this.OlvDomiciliazione.GridLines = true;
            this.OlvDomiciliazione.HideSelection = false;
            this.OlvDomiciliazione.Location = new System.Drawing.Point(0, 0);
            this.OlvDomiciliazione.Margin = new System.Windows.Forms.Padding(0);
            this.OlvDomiciliazione.MultiSelect = false;
            this.OlvDomiciliazione.Name = "OlvDomiciliazione";
            this.OlvDomiciliazione.ShowCommandMenuOnRightClick = true;
            this.OlvDomiciliazione.ShowGroups = false;
            this.OlvDomiciliazione.ShowItemCountOnGroups = true;
            this.OlvDomiciliazione.Size = new System.Drawing.Size(669, 113);
            this.OlvDomiciliazione.SortGroupItemsByPrimaryColumn = false;
            this.OlvDomiciliazione.TabIndex = 258;
            this.OlvDomiciliazione.TabStop = false;
            this.OlvDomiciliazione.UseCompatibleStateImageBehavior = false;
            this.OlvDomiciliazione.UseFiltering = true;
            this.OlvDomiciliazione.View = System.Windows.Forms.View.Details;
            this.OlvDomiciliazione.SelectionChanged += new System.EventHandler(this.OlvDomiciliazione_SelectionChanged);
            // 
            // ColCognomeDomiciliatario
            // 
            this.ColCognomeDomiciliatario.AspectName = "Cognome";
            this.ColCognomeDomiciliatario.Text = "Cognome / Ragione sociale";
            this.ColCognomeDomiciliatario.Width = 170;
            // 
            // PnlCheckDomiciliazione
            // 
            this.PnlCheckDomiciliazione.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.PnlCheckDomiciliazione.Controls.Add(this.TxtFiltroDomiciliazione);
            this.PnlCheckDomiciliazione.Controls.Add(this.LblFiltroDomiciliazione);
            this.PnlCheckDomiciliazione.Controls.Add(this.Chk_Domiciliazione);
            this.PnlCheckDomiciliazione.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlCheckDomiciliazione.Location = new System.Drawing.Point(0, 206);
            this.PnlCheckDomiciliazione.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.PnlCheckDomiciliazione.Name = "PnlCheckDomiciliazione";
            this.PnlCheckDomiciliazione.Size = new System.Drawing.Size(669, 24);
            this.PnlCheckDomiciliazione.TabIndex = 271;
            // 
            // TxtFiltroDomiciliazione
            // 
            this.TxtFiltroDomiciliazione.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) | System.Windows.Forms.AnchorStyles.Right)));
            this.TxtFiltroDomiciliazione.Enabled = false;
            this.TxtFiltroDomiciliazione.Location = new System.Drawing.Point(487, 2);
            this.TxtFiltroDomiciliazione.MaxLength = 50;
            this.TxtFiltroDomiciliazione.Name = "TxtFiltroDomiciliazione";
            this.TxtFiltroDomiciliazione.Size = new System.Drawing.Size(178, 20);
            this.TxtFiltroDomiciliazione.TabIndex = 264;
            this.TxtFiltroDomiciliazione.TextChanged += new System.EventHandler(this.TxtFiltroDomiciliazione_TextChanged);
            // 
            // LblFiltroDomiciliazione
            // 
            this.LblFiltroDomiciliazione.AutoSize = true;
            this.LblFiltroDomiciliazione.Location = new System.Drawing.Point(353, 5);
            this.LblFiltroDomiciliazione.Name = "LblFiltroDomiciliazione";
            this.LblFiltroDomiciliazione.Size = new System.Drawing.Size(125, 13);
            this.LblFiltroDomiciliazione.TabIndex = 265;
            this.LblFiltroDomiciliazione.Text = "Filtra per nome/cognome";
            // 
            // Chk_Domiciliazione
            // 
            this.Chk_Domiciliazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold);
            this.Chk_Domiciliazione.ForeColor = System.Drawing.Color.Red;
            this.Chk_Domiciliazione.Location = new System.Drawing.Point(4, 2);
            this.Chk_Domiciliazione.Margin = new System.Windows.Forms.Padding(3, 0, 0, 0);
            this.Chk_Domiciliazione.Name = "Chk_Domiciliazione";
            this.Chk_Domiciliazione.Size = new System.Drawing.Size(343, 20);
            this.Chk_Domiciliazione.TabIndex = 0;
            this.Chk_Domiciliazione.Text = "Il destinatario è domiciliato presso...";
            this.Chk_Domiciliazione.UseVisualStyleBackColor = true;
            this.Chk_Domiciliazione.CheckedChanged += new System.EventHandler(this.Chk_Domiciliazione_CheckedChanged);
            // 
            // TimerFiltroDomiciliatari
            // 
            this.TimerFiltroDomiciliatari.Interval = 350;
            this.TimerFiltroDomiciliatari.Tick += new System.EventHandler(this.TimerFiltroDomiciliatari_Tick);
            // 
            // FormDestinatarioNotificazione
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.ClientSize = new System.Drawing.Size(669, 554);
            this.ControlBox = false;
            this.Controls.Add(this.PnlBottom);
            this.Controls.Add(this.PnlOlvDomiciliazione);
            this.Controls.Add(this.PnlCheckDomiciliazione);
            this.Controls.Add(this.PnlTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(685, 570);
            this.Name = "FormDestinatarioNotificazione";
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Aggiungi / Modifica destinatario";
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.PnlTop.ResumeLayout(false);
            this.TabControlInvisibile.ResumeLayout(false);
            this.TpRubrica.ResumeLayout(false);
            this.PnlOlvDestinatario.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OlvDestinatario)).EndInit();
            this.TpDatiManuali.ResumeLayout(false);
            this.TpDatiManuali.PerformLayout();
            this.PanelLabelDestinatario.ResumeLayout(false);
            this.PanelLabelDestinatario.PerformLayout();
            this.PnlRadioTop.ResumeLayout(false);
            this.PnlRadioTop.PerformLayout();
            this.PnlBottom.ResumeLayout(false);
            this.PnlBottom.PerformLayout();
            this.PnlDatiRelativi.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.PnlOlvDomiciliazione.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OlvDomiciliazione)).EndInit();
            this.PnlCheckDomiciliazione.ResumeLayout(false);
            this.PnlCheckDomiciliazione.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolTip Tooltip;
        private System.Windows.Forms.ErrorProvider ErrorProvider;
        private System.Windows.Forms.Panel PnlTop;
        private System.Windows.Forms.TabControl TabControlInvisibile;
        private System.Windows.Forms.TabPage TpRubrica;
        internal BrightIdeasSoftware.ObjectListView OlvDestinatario;
        private System.Windows.Forms.TabPage TpDatiManuali;
        private System.Windows.Forms.Label LblNome;
        private System.Windows.Forms.TextBox TxtEmailPEC;
        private System.Windows.Forms.TextBox TxtNome;
        private System.Windows.Forms.TextBox TxtCognome;
        private System.Windows.Forms.Label LblEmail;
        private System.Windows.Forms.Label LblCognome;
        private System.Windows.Forms.RadioButton RbDestinatarioNew;
        private System.Windows.Forms.RadioButton RbDestinatarioEsistente;
        private System.Windows.Forms.Panel PnlBottom;
        private System.Windows.Forms.Label LblTipoUtente;
        internal System.Windows.Forms.ComboBox CmbTipoUtente;
        private System.Windows.Forms.Label LblNaturaGiuridica;
        internal System.Windows.Forms.ComboBox CmbNaturaGiuridica;
        private System.Windows.Forms.Button BtnSalva;
        private System.Windows.Forms.Button BtnAnnulla;
        private System.Windows.Forms.Timer TimerFiltroDestinatari;
        private System.Windows.Forms.TextBox TxtCFPIva;
        private System.Windows.Forms.Label LblCodFiscPiva;
        private System.Windows.Forms.Panel PnlCheckDomiciliazione;
        private System.Windows.Forms.Panel PnlOlvDomiciliazione;
        internal BrightIdeasSoftware.ObjectListView OlvDomiciliazione;
        private BrightIdeasSoftware.OLVColumn ColCognomeDomiciliatario;
        private System.Windows.Forms.CheckBox Chk_Domiciliazione;
        private System.Windows.Forms.Label LblFiltroDomiciliazione;
        private System.Windows.Forms.TextBox TxtFiltroDomiciliazione;
        private BrightIdeasSoftware.OLVColumn ColCognomeDestinatario;
        private System.Windows.Forms.Panel PnlRadioTop;
        private System.Windows.Forms.Panel PnlOlvDestinatario;
        private System.Windows.Forms.Panel PnlDatiRelativi;
        private System.Windows.Forms.Label LblDatiRelativiA;
        private System.Windows.Forms.Panel PanelLabelDestinatario;
        private System.Windows.Forms.Label LblDestinatario;
        private System.Windows.Forms.Label LblFiltroDestinatario;
        private System.Windows.Forms.TextBox TxtFiltroDestinatario;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Button BtnApriUrlRegistroPEC;
        private System.Windows.Forms.DateTimePicker DTP_DataVerifica;
        private System.Windows.Forms.Label LblDataProvenienza;
        internal System.Windows.Forms.ComboBox CmbRegistriPEC;
        private System.Windows.Forms.Label LblProvenienza;
        private System.Windows.Forms.Timer TimerFiltroDomiciliatari;
        private BrightIdeasSoftware.OLVColumn ColCodiceFiscaleDestinatario;
        private BrightIdeasSoftware.OLVColumn ColTipologiaDestinatario;
        private BrightIdeasSoftware.OLVColumn ColEmailPecDestinatario;
        private BrightIdeasSoftware.OLVColumn ColPIvaDestinatario;
        private BrightIdeasSoftware.OLVColumn ColNomeDomiciliatario;
        private BrightIdeasSoftware.OLVColumn ColCodFiscDomiciliatario;
        private BrightIdeasSoftware.OLVColumn ColPIvaDomiciliatario;
        private BrightIdeasSoftware.OLVColumn ColTipoUtenteDomiciliatario;
        private BrightIdeasSoftware.OLVColumn ColEmailPECDomiciliatario;
        private BrightIdeasSoftware.OLVColumn ColNomeDestinatario;
    }
}
