namespace Tutorial
{
    partial class FormTutorial
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Pulire le risorse in uso.
        /// </summary>
        /// <param name="disposing">ha valore true se le risorse gestite devono essere eliminate, false in caso contrario.</param>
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
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTutorial));
            this.comboItem1 = new DevComponents.Editors.ComboItem();
            this.comboItem2 = new DevComponents.Editors.ComboItem();
            this.ExpandablePanel = new DevComponents.DotNetBar.ExpandablePanel();
            this.FLV_Tutorial = new BrightIdeasSoftware.FastObjectListView();
            this.ColDescrizioneTutorial = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.ColSezioneTutorial = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.ColVersioneTutorial = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
            this.Cms_ListaTutorial = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TsM_ImpostaFlagGuardato = new System.Windows.Forms.ToolStripMenuItem();
            this.PnlTopInsideExpandable = new System.Windows.Forms.Panel();
            this.RbFinoAllaFine = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.RbIniziati = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.PnlColorInserite = new System.Windows.Forms.Panel();
            this.Label11 = new System.Windows.Forms.Label();
            this.TxtFiltro = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.TlpTutorial = new System.Windows.Forms.TableLayoutPanel();
            this.PnlBottom = new System.Windows.Forms.Panel();
            this.PnlContenitoreDidascalia = new System.Windows.Forms.Panel();
            this.PnlDidascaliaPadding = new System.Windows.Forms.Panel();
            this.PnlTitoloTutorial = new System.Windows.Forms.Panel();
            this.LblTitoloTutorial = new System.Windows.Forms.Label();
            this.PnlAvanzamento = new System.Windows.Forms.Panel();
            this.BtnIndietro = new System.Windows.Forms.Button();
            this.BtnAvanti = new System.Windows.Forms.Button();
            this.BtnChiudiTutorial = new System.Windows.Forms.Button();
            this.LblNumeroPagina = new DevComponents.DotNetBar.LabelX();
            this.PnlImmagine = new System.Windows.Forms.Panel();
            this.LblNessunTutorial = new System.Windows.Forms.Label();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.TimerFiltro = new System.Windows.Forms.Timer(this.components);
            this.AdvRtbDidascalia = new JustifyRichTextBox.AdvRichTextBox();
            this.ImageViewer = new PictureViewer.Viewer();
            this.ExpandablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FLV_Tutorial)).BeginInit();
            this.Cms_ListaTutorial.SuspendLayout();
            this.PnlTopInsideExpandable.SuspendLayout();
            this.TlpTutorial.SuspendLayout();
            this.PnlBottom.SuspendLayout();
            this.PnlContenitoreDidascalia.SuspendLayout();
            this.PnlDidascaliaPadding.SuspendLayout();
            this.PnlTitoloTutorial.SuspendLayout();
            this.PnlAvanzamento.SuspendLayout();
            this.PnlImmagine.SuspendLayout();
            this.SuspendLayout();
            // 
            // comboItem1
            // 
            this.comboItem1.Text = "Debug";
            // 
            // comboItem2
            // 
            this.comboItem2.Text = "Release";
            // 
            // ExpandablePanel
            // 
            this.ExpandablePanel.AnimationTime = 200;
            this.ExpandablePanel.CanvasColor = System.Drawing.SystemColors.Control;
            this.ExpandablePanel.CollapseDirection = DevComponents.DotNetBar.eCollapseDirection.TopToBottom;
            this.ExpandablePanel.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.ExpandablePanel.Controls.Add(this.FLV_Tutorial);
            this.ExpandablePanel.Controls.Add(this.PnlTopInsideExpandable);
            this.ExpandablePanel.DisabledBackColor = System.Drawing.Color.Empty;
            this.ExpandablePanel.Dock = System.Windows.Forms.DockStyle.Left;
            this.ExpandablePanel.ExpandOnTitleClick = true;
            this.ExpandablePanel.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.ExpandablePanel.HideControlsWhenCollapsed = true;
            this.ExpandablePanel.Location = new System.Drawing.Point(0, 0);
            this.ExpandablePanel.Name = "ExpandablePanel";
            this.ExpandablePanel.Size = new System.Drawing.Size(460, 688);
            this.ExpandablePanel.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.ExpandablePanel.Style.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.ExpandablePanel.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.ExpandablePanel.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.ItemText;
            this.ExpandablePanel.Style.GradientAngle = 90;
            this.ExpandablePanel.TabIndex = 0;
            this.ExpandablePanel.TitleStyle.Alignment = System.Drawing.StringAlignment.Center;
            this.ExpandablePanel.TitleStyle.BackColor1.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBackground;
            this.ExpandablePanel.TitleStyle.Border = DevComponents.DotNetBar.eBorderType.RaisedInner;
            this.ExpandablePanel.TitleStyle.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.ExpandablePanel.TitleStyle.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.ExpandablePanel.TitleStyle.GradientAngle = 90;
            this.ExpandablePanel.TitleText = "Elenco tutorial";
            // 
            // FLV_Tutorial
            // 
            // 
            // 
            // 
            this.FLV_Tutorial.AllColumns.Add(this.ColDescrizioneTutorial);
            this.FLV_Tutorial.AllColumns.Add(this.ColSezioneTutorial);
            this.FLV_Tutorial.AllColumns.Add(this.ColVersioneTutorial);
            this.FLV_Tutorial.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColDescrizioneTutorial,
            this.ColSezioneTutorial,
            this.ColVersioneTutorial});
            this.FLV_Tutorial.ContextMenuStrip = this.Cms_ListaTutorial;
            this.FLV_Tutorial.Cursor = System.Windows.Forms.Cursors.Default;
            this.FLV_Tutorial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FLV_Tutorial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FLV_Tutorial.FullRowSelect = true;
            this.FLV_Tutorial.GridLines = true;
            this.FLV_Tutorial.HideSelection = false;
            this.FLV_Tutorial.Location = new System.Drawing.Point(0, 101);
            this.FLV_Tutorial.MultiSelect = false;
            this.FLV_Tutorial.Name = "FLV_Tutorial";
            this.FLV_Tutorial.RowHeight = 18;
            this.FLV_Tutorial.ShowCommandMenuOnRightClick = true;
            this.FLV_Tutorial.ShowGroups = false;
            this.FLV_Tutorial.ShowImagesOnSubItems = true;
            this.FLV_Tutorial.ShowItemCountOnGroups = true;
            this.FLV_Tutorial.Size = new System.Drawing.Size(460, 587);
            this.FLV_Tutorial.SortGroupItemsByPrimaryColumn = false;
            this.FLV_Tutorial.SpaceBetweenGroups = 5;
            this.FLV_Tutorial.TabIndex = 6;
            this.FLV_Tutorial.UseCompatibleStateImageBehavior = false;
            this.FLV_Tutorial.UseFilterIndicator = true;
            this.FLV_Tutorial.UseFiltering = true;
            this.FLV_Tutorial.View = System.Windows.Forms.View.Details;
            this.FLV_Tutorial.VirtualMode = true;
            this.FLV_Tutorial.FormatRow += new System.EventHandler<BrightIdeasSoftware.FormatRowEventArgs>(this.FLV_Tutorial_FormatRow);
            this.FLV_Tutorial.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.FLV_Tutorial_MouseDoubleClick);
            // 
            // ColDescrizioneTutorial
            // 
            this.ColDescrizioneTutorial.AspectName = "Descrizione";
            this.ColDescrizioneTutorial.FillsFreeSpace = true;
            this.ColDescrizioneTutorial.Groupable = false;
            this.ColDescrizioneTutorial.Text = "Descrizione Tutorial";
            this.ColDescrizioneTutorial.Width = 349;
            // 
            // ColSezioneTutorial
            // 
            this.ColSezioneTutorial.AspectName = "Sezione";
            this.ColSezioneTutorial.Text = "Sezione";
            this.ColSezioneTutorial.Width = 80;
            // 
            // ColVersioneTutorial
            // 
            this.ColVersioneTutorial.AspectName = "VersioneSoftware";
            this.ColVersioneTutorial.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColVersioneTutorial.Text = "Versione";
            this.ColVersioneTutorial.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColVersioneTutorial.Width = 70;
            // 
            // Cms_ListaTutorial
            // 
            this.Cms_ListaTutorial.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsM_ImpostaFlagGuardato});
            this.Cms_ListaTutorial.Name = "Cms_ListaTutorial";
            this.Cms_ListaTutorial.Size = new System.Drawing.Size(198, 26);
            this.Cms_ListaTutorial.Opening += new System.ComponentModel.CancelEventHandler(this.Cms_ListaTutorial_Opening);
            // 
            // TsM_ImpostaFlagGuardato
            // 
            this.TsM_ImpostaFlagGuardato.Name = "TsM_ImpostaFlagGuardato";
            this.TsM_ImpostaFlagGuardato.Size = new System.Drawing.Size(197, 22);
            this.TsM_ImpostaFlagGuardato.Text = "Segna come \'Guardato\'";
            this.TsM_ImpostaFlagGuardato.Click += new System.EventHandler(this.TsM_ImpostaFlagGuardato_Click);
            // 
            // PnlTopInsideExpandable
            // 
            this.PnlTopInsideExpandable.BackColor = System.Drawing.Color.Transparent;
            this.PnlTopInsideExpandable.Controls.Add(this.RbFinoAllaFine);
            this.PnlTopInsideExpandable.Controls.Add(this.label3);
            this.PnlTopInsideExpandable.Controls.Add(this.RbIniziati);
            this.PnlTopInsideExpandable.Controls.Add(this.label2);
            this.PnlTopInsideExpandable.Controls.Add(this.panel1);
            this.PnlTopInsideExpandable.Controls.Add(this.label1);
            this.PnlTopInsideExpandable.Controls.Add(this.PnlColorInserite);
            this.PnlTopInsideExpandable.Controls.Add(this.Label11);
            this.PnlTopInsideExpandable.Controls.Add(this.TxtFiltro);
            this.PnlTopInsideExpandable.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlTopInsideExpandable.Location = new System.Drawing.Point(0, 26);
            this.PnlTopInsideExpandable.Name = "PnlTopInsideExpandable";
            this.PnlTopInsideExpandable.Size = new System.Drawing.Size(460, 75);
            this.PnlTopInsideExpandable.TabIndex = 7;
            // 
            // RbFinoAllaFine
            // 
            this.RbFinoAllaFine.AutoSize = true;
            this.RbFinoAllaFine.Checked = true;
            this.RbFinoAllaFine.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RbFinoAllaFine.Location = new System.Drawing.Point(262, 3);
            this.RbFinoAllaFine.Name = "RbFinoAllaFine";
            this.RbFinoAllaFine.Size = new System.Drawing.Size(199, 17);
            this.RbFinoAllaFine.TabIndex = 322;
            this.RbFinoAllaFine.TabStop = true;
            this.RbFinoAllaFine.Text = "I tutorial guardati fino alla fine";
            this.RbFinoAllaFine.UseVisualStyleBackColor = true;
            this.RbFinoAllaFine.CheckedChanged += new System.EventHandler(this.RbQuandoImpostareComeGuardato_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label3.ForeColor = System.Drawing.Color.Black;
            this.label3.Location = new System.Drawing.Point(3, 5);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(134, 13);
            this.label3.TabIndex = 321;
            this.label3.Text = "Segna come guardati:";
            // 
            // RbIniziati
            // 
            this.RbIniziati.AutoSize = true;
            this.RbIniziati.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RbIniziati.Location = new System.Drawing.Point(141, 3);
            this.RbIniziati.Name = "RbIniziati";
            this.RbIniziati.Size = new System.Drawing.Size(114, 17);
            this.RbIniziati.TabIndex = 320;
            this.RbIniziati.Text = "I tutorial iniziati";
            this.RbIniziati.UseVisualStyleBackColor = true;
            this.RbIniziati.CheckedChanged += new System.EventHandler(this.RbQuandoImpostareComeGuardato_CheckedChanged);
            // 
            // label2
            // 
            this.label2.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.ForeColor = System.Drawing.Color.Black;
            this.label2.Location = new System.Drawing.Point(3, 30);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(60, 13);
            this.label2.TabIndex = 319;
            this.label2.Text = "Legenda:";
            // 
            // panel1
            // 
            this.panel1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.panel1.BackColor = System.Drawing.Color.White;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.ForeColor = System.Drawing.SystemColors.Desktop;
            this.panel1.Location = new System.Drawing.Point(268, 29);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(24, 17);
            this.panel1.TabIndex = 317;
            // 
            // label1
            // 
            this.label1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.ForeColor = System.Drawing.Color.Black;
            this.label1.Location = new System.Drawing.Point(293, 30);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(122, 13);
            this.label1.TabIndex = 318;
            this.label1.Text = "Tutorial già guardati";
            // 
            // PnlColorInserite
            // 
            this.PnlColorInserite.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.PnlColorInserite.BackColor = System.Drawing.Color.LightGreen;
            this.PnlColorInserite.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlColorInserite.ForeColor = System.Drawing.SystemColors.Desktop;
            this.PnlColorInserite.Location = new System.Drawing.Point(79, 29);
            this.PnlColorInserite.Name = "PnlColorInserite";
            this.PnlColorInserite.Size = new System.Drawing.Size(24, 17);
            this.PnlColorInserite.TabIndex = 315;
            // 
            // Label11
            // 
            this.Label11.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
            this.Label11.AutoSize = true;
            this.Label11.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.Label11.ForeColor = System.Drawing.Color.Black;
            this.Label11.Location = new System.Drawing.Point(104, 30);
            this.Label11.Name = "Label11";
            this.Label11.Size = new System.Drawing.Size(124, 13);
            this.Label11.TabIndex = 316;
            this.Label11.Text = "Tutorial da guardare";
            // 
            // TxtFiltro
            // 
            this.TxtFiltro.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.TxtFiltro.Border.Class = "TextBoxBorder";
            this.TxtFiltro.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TxtFiltro.ButtonCustom.Symbol = "\uF00D";
            this.TxtFiltro.ButtonCustom.SymbolColor = System.Drawing.Color.Red;
            this.TxtFiltro.ButtonCustom.Tooltip = "Pulisci filtro ";
            this.TxtFiltro.ButtonCustom.Visible = true;
            this.TxtFiltro.DisabledBackColor = System.Drawing.Color.White;
            this.TxtFiltro.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.TxtFiltro.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TxtFiltro.ForeColor = System.Drawing.Color.Black;
            this.TxtFiltro.Location = new System.Drawing.Point(0, 53);
            this.TxtFiltro.Name = "TxtFiltro";
            this.TxtFiltro.PreventEnterBeep = true;
            this.TxtFiltro.Size = new System.Drawing.Size(460, 22);
            this.TxtFiltro.TabIndex = 4;
            this.TxtFiltro.WatermarkText = "Cerca tra i tutorial o tra le sezioni...";
            this.TxtFiltro.ButtonCustomClick += new System.EventHandler(this.TxtFiltro_ButtonCustomClick);
            this.TxtFiltro.TextChanged += new System.EventHandler(this.TxtFiltro_TextChanged);
            // 
            // TlpTutorial
            // 
            this.TlpTutorial.ColumnCount = 1;
            this.TlpTutorial.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TlpTutorial.Controls.Add(this.PnlBottom, 0, 1);
            this.TlpTutorial.Controls.Add(this.PnlImmagine, 0, 0);
            this.TlpTutorial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.TlpTutorial.Location = new System.Drawing.Point(460, 0);
            this.TlpTutorial.Margin = new System.Windows.Forms.Padding(0);
            this.TlpTutorial.Name = "TlpTutorial";
            this.TlpTutorial.RowCount = 2;
            this.TlpTutorial.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TlpTutorial.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 132F));
            this.TlpTutorial.Size = new System.Drawing.Size(548, 688);
            this.TlpTutorial.TabIndex = 0;
            // 
            // PnlBottom
            // 
            this.PnlBottom.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.PnlBottom.Controls.Add(this.PnlContenitoreDidascalia);
            this.PnlBottom.Controls.Add(this.PnlAvanzamento);
            this.PnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBottom.Location = new System.Drawing.Point(0, 556);
            this.PnlBottom.Margin = new System.Windows.Forms.Padding(0);
            this.PnlBottom.Name = "PnlBottom";
            this.PnlBottom.Size = new System.Drawing.Size(548, 132);
            this.PnlBottom.TabIndex = 9;
            // 
            // PnlContenitoreDidascalia
            // 
            this.PnlContenitoreDidascalia.Controls.Add(this.PnlDidascaliaPadding);
            this.PnlContenitoreDidascalia.Controls.Add(this.PnlTitoloTutorial);
            this.PnlContenitoreDidascalia.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlContenitoreDidascalia.Location = new System.Drawing.Point(0, 0);
            this.PnlContenitoreDidascalia.Name = "PnlContenitoreDidascalia";
            this.PnlContenitoreDidascalia.Size = new System.Drawing.Size(418, 128);
            this.PnlContenitoreDidascalia.TabIndex = 3;
            // 
            // PnlDidascaliaPadding
            // 
            this.PnlDidascaliaPadding.Controls.Add(this.AdvRtbDidascalia);
            this.PnlDidascaliaPadding.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlDidascaliaPadding.Location = new System.Drawing.Point(0, 30);
            this.PnlDidascaliaPadding.Margin = new System.Windows.Forms.Padding(0);
            this.PnlDidascaliaPadding.Name = "PnlDidascaliaPadding";
            this.PnlDidascaliaPadding.Padding = new System.Windows.Forms.Padding(3, 3, 1, 2);
            this.PnlDidascaliaPadding.Size = new System.Drawing.Size(418, 98);
            this.PnlDidascaliaPadding.TabIndex = 271;
            // 
            // PnlTitoloTutorial
            // 
            this.PnlTitoloTutorial.Controls.Add(this.LblTitoloTutorial);
            this.PnlTitoloTutorial.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlTitoloTutorial.Location = new System.Drawing.Point(0, 0);
            this.PnlTitoloTutorial.Name = "PnlTitoloTutorial";
            this.PnlTitoloTutorial.Size = new System.Drawing.Size(418, 30);
            this.PnlTitoloTutorial.TabIndex = 269;
            // 
            // LblTitoloTutorial
            // 
            this.LblTitoloTutorial.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.LblTitoloTutorial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblTitoloTutorial.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblTitoloTutorial.ForeColor = System.Drawing.Color.Red;
            this.LblTitoloTutorial.Location = new System.Drawing.Point(0, 0);
            this.LblTitoloTutorial.Margin = new System.Windows.Forms.Padding(0);
            this.LblTitoloTutorial.Name = "LblTitoloTutorial";
            this.LblTitoloTutorial.Size = new System.Drawing.Size(418, 30);
            this.LblTitoloTutorial.TabIndex = 268;
            this.LblTitoloTutorial.Text = "Titolo del tutorial";
            this.LblTitoloTutorial.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PnlAvanzamento
            // 
            this.PnlAvanzamento.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            this.PnlAvanzamento.Controls.Add(this.BtnIndietro);
            this.PnlAvanzamento.Controls.Add(this.BtnAvanti);
            this.PnlAvanzamento.Controls.Add(this.BtnChiudiTutorial);
            this.PnlAvanzamento.Controls.Add(this.LblNumeroPagina);
            this.PnlAvanzamento.Dock = System.Windows.Forms.DockStyle.Right;
            this.PnlAvanzamento.Location = new System.Drawing.Point(418, 0);
            this.PnlAvanzamento.Margin = new System.Windows.Forms.Padding(0);
            this.PnlAvanzamento.Name = "PnlAvanzamento";
            this.PnlAvanzamento.Size = new System.Drawing.Size(126, 128);
            this.PnlAvanzamento.TabIndex = 2;
            // 
            // BtnIndietro
            // 
            this.BtnIndietro.BackColor = System.Drawing.SystemColors.Control;
            this.BtnIndietro.Enabled = false;
            this.BtnIndietro.Image = ((System.Drawing.Image)(resources.GetObject("BtnIndietro.Image")));
            this.BtnIndietro.Location = new System.Drawing.Point(22, 49);
            this.BtnIndietro.Name = "BtnIndietro";
            this.BtnIndietro.Size = new System.Drawing.Size(40, 40);
            this.BtnIndietro.TabIndex = 8;
            this.BtnIndietro.TabStop = false;
            this.BtnIndietro.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnIndietro.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BtnIndietro.UseVisualStyleBackColor = false;
            this.BtnIndietro.Click += new System.EventHandler(this.BtnIndietro_Click);
            // 
            // BtnAvanti
            // 
            this.BtnAvanti.BackColor = System.Drawing.SystemColors.Control;
            this.BtnAvanti.Enabled = false;
            this.BtnAvanti.Image = ((System.Drawing.Image)(resources.GetObject("BtnAvanti.Image")));
            this.BtnAvanti.Location = new System.Drawing.Point(68, 49);
            this.BtnAvanti.Name = "BtnAvanti";
            this.BtnAvanti.Size = new System.Drawing.Size(40, 40);
            this.BtnAvanti.TabIndex = 9;
            this.BtnAvanti.TabStop = false;
            this.BtnAvanti.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnAvanti.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageAboveText;
            this.BtnAvanti.UseVisualStyleBackColor = false;
            this.BtnAvanti.Click += new System.EventHandler(this.BtnAvanti_Click);
            // 
            // BtnChiudiTutorial
            // 
            this.BtnChiudiTutorial.BackColor = System.Drawing.SystemColors.Control;
            this.BtnChiudiTutorial.FlatAppearance.BorderSize = 0;
            this.BtnChiudiTutorial.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnChiudiTutorial.Image = ((System.Drawing.Image)(resources.GetObject("BtnChiudiTutorial.Image")));
            this.BtnChiudiTutorial.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnChiudiTutorial.Location = new System.Drawing.Point(22, 95);
            this.BtnChiudiTutorial.Name = "BtnChiudiTutorial";
            this.BtnChiudiTutorial.Size = new System.Drawing.Size(86, 30);
            this.BtnChiudiTutorial.TabIndex = 124;
            this.BtnChiudiTutorial.Text = "CHIUDI";
            this.BtnChiudiTutorial.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ToolTip.SetToolTip(this.BtnChiudiTutorial, "Chiude il tutorial aperto e torna all\'elenco");
            this.BtnChiudiTutorial.UseVisualStyleBackColor = false;
            this.BtnChiudiTutorial.Click += new System.EventHandler(this.BtnChiudiTutorial_Click);
            // 
            // LblNumeroPagina
            // 
            // 
            // 
            // 
            this.LblNumeroPagina.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LblNumeroPagina.Dock = System.Windows.Forms.DockStyle.Top;
            this.LblNumeroPagina.Font = new System.Drawing.Font("Modern No. 20", 30F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblNumeroPagina.ForeColor = System.Drawing.Color.Red;
            this.LblNumeroPagina.Location = new System.Drawing.Point(0, 0);
            this.LblNumeroPagina.Name = "LblNumeroPagina";
            this.LblNumeroPagina.Size = new System.Drawing.Size(126, 45);
            this.LblNumeroPagina.TabIndex = 6;
            this.LblNumeroPagina.Text = "55 / 99";
            this.LblNumeroPagina.TextAlignment = System.Drawing.StringAlignment.Center;
            this.ToolTip.SetToolTip(this.LblNumeroPagina, "Schermata n°");
            // 
            // PnlImmagine
            // 
            this.PnlImmagine.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlImmagine.Controls.Add(this.LblNessunTutorial);
            this.PnlImmagine.Controls.Add(this.ImageViewer);
            this.PnlImmagine.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlImmagine.Location = new System.Drawing.Point(0, 0);
            this.PnlImmagine.Margin = new System.Windows.Forms.Padding(0);
            this.PnlImmagine.Name = "PnlImmagine";
            this.PnlImmagine.Size = new System.Drawing.Size(548, 556);
            this.PnlImmagine.TabIndex = 10;
            // 
            // LblNessunTutorial
            // 
            this.LblNessunTutorial.BackColor = System.Drawing.Color.Transparent;
            this.LblNessunTutorial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblNessunTutorial.Font = new System.Drawing.Font("Microsoft Sans Serif", 20.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblNessunTutorial.Location = new System.Drawing.Point(0, 0);
            this.LblNessunTutorial.Name = "LblNessunTutorial";
            this.LblNessunTutorial.Size = new System.Drawing.Size(546, 554);
            this.LblNessunTutorial.TabIndex = 1;
            this.LblNessunTutorial.Text = "Selezionare un tutorial dall\'elenco\r\n";
            this.LblNessunTutorial.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TimerFiltro
            // 
            this.TimerFiltro.Interval = 350;
            this.TimerFiltro.Tick += new System.EventHandler(this.TimerFiltro_Tick);
            // 
            // AdvRtbDidascalia
            // 
            this.AdvRtbDidascalia.AutoWordSelection = true;
            this.AdvRtbDidascalia.BackColor = System.Drawing.Color.White;
            this.AdvRtbDidascalia.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.AdvRtbDidascalia.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AdvRtbDidascalia.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.AdvRtbDidascalia.Location = new System.Drawing.Point(3, 3);
            this.AdvRtbDidascalia.Margin = new System.Windows.Forms.Padding(30, 15, 30, 15);
            this.AdvRtbDidascalia.Name = "AdvRtbDidascalia";
            this.AdvRtbDidascalia.ReadOnly = true;
            this.AdvRtbDidascalia.SelectionAlignment = JustifyRichTextBox.TextAlign.Left;
            this.AdvRtbDidascalia.Size = new System.Drawing.Size(414, 93);
            this.AdvRtbDidascalia.TabIndex = 270;
            this.AdvRtbDidascalia.Text = "DIDASCALIA DELL\'IMMAGINE SOPRASTANTE";
            // 
            // ImageViewer
            // 
            this.ImageViewer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ImageViewer.Dock = System.Windows.Forms.DockStyle.Fill;
            this.ImageViewer.Image = null;
            this.ImageViewer.ImageSizeMode = PictureViewer.SizeMode.RatioStretch;
            this.ImageViewer.Location = new System.Drawing.Point(0, 0);
            this.ImageViewer.Name = "ImageViewer";
            this.ImageViewer.Size = new System.Drawing.Size(546, 554);
            this.ImageViewer.TabIndex = 0;
            // 
            // FormTutorial
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1008, 688);
            this.Controls.Add(this.TlpTutorial);
            this.Controls.Add(this.ExpandablePanel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.KeyPreview = true;
            this.MinimumSize = new System.Drawing.Size(1024, 726);
            this.Name = "FormTutorial";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Tutorial";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormTutorial_FormClosing);
            this.Load += new System.EventHandler(this.FormTutorial_Load);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormTutorial_KeyDown);
            this.ExpandablePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FLV_Tutorial)).EndInit();
            this.Cms_ListaTutorial.ResumeLayout(false);
            this.PnlTopInsideExpandable.ResumeLayout(false);
            this.PnlTopInsideExpandable.PerformLayout();
            this.TlpTutorial.ResumeLayout(false);
            this.PnlBottom.ResumeLayout(false);
            this.PnlContenitoreDidascalia.ResumeLayout(false);
            this.PnlDidascaliaPadding.ResumeLayout(false);
            this.PnlTitoloTutorial.ResumeLayout(false);
            this.PnlAvanzamento.ResumeLayout(false);
            this.PnlImmagine.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private DevComponents.Editors.ComboItem comboItem2;
        private DevComponents.Editors.ComboItem comboItem1;
        private DevComponents.DotNetBar.ExpandablePanel ExpandablePanel;
        private DevComponents.DotNetBar.Controls.TextBoxX TxtFiltro;
        internal BrightIdeasSoftware.FastObjectListView FLV_Tutorial;
        private BrightIdeasSoftware.OLVColumn ColDescrizioneTutorial;
        private BrightIdeasSoftware.OLVColumn ColVersioneTutorial;
        private System.Windows.Forms.TableLayoutPanel TlpTutorial;
        private System.Windows.Forms.ToolTip ToolTip;
        private System.Windows.Forms.Panel PnlBottom;
        private DevComponents.DotNetBar.LabelX LblNumeroPagina;
        private System.Windows.Forms.Panel PnlAvanzamento;
        private System.Windows.Forms.Panel PnlContenitoreDidascalia;
        internal System.Windows.Forms.Button BtnAvanti;
        private System.Windows.Forms.Button BtnIndietro;
        private System.Windows.Forms.Panel PnlImmagine;
        private PictureViewer.Viewer ImageViewer;
        private System.Windows.Forms.Timer TimerFiltro;
        private System.Windows.Forms.Label LblNessunTutorial;
        private BrightIdeasSoftware.OLVColumn ColSezioneTutorial;
        private System.Windows.Forms.Label LblTitoloTutorial;
        private System.Windows.Forms.Panel PnlTitoloTutorial;
        private System.Windows.Forms.Button BtnChiudiTutorial;
        private System.Windows.Forms.ContextMenuStrip Cms_ListaTutorial;
        private System.Windows.Forms.ToolStripMenuItem TsM_ImpostaFlagGuardato;
        private System.Windows.Forms.Panel PnlTopInsideExpandable;
        internal System.Windows.Forms.Label label2;
        private System.Windows.Forms.Panel panel1;
        internal System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel PnlColorInserite;
        internal System.Windows.Forms.Label Label11;
        private System.Windows.Forms.RadioButton RbFinoAllaFine;
        internal System.Windows.Forms.Label label3;
        private System.Windows.Forms.RadioButton RbIniziati;
        private JustifyRichTextBox.AdvRichTextBox AdvRtbDidascalia;
        private System.Windows.Forms.Panel PnlDidascaliaPadding;
    }
}
