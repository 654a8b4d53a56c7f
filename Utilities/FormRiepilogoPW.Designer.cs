namespace Utilities
{
    partial class FormRiepilogoPW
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormRiepilogoPW));
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.AlberoSx = new DevComponents.AdvTree.AdvTree();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.AlberoDx = new DevComponents.AdvTree.AdvTree();
            this.nodeConnector2 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle2 = new DevComponents.DotNetBar.ElementStyle();
            this.PnlTop = new DevComponents.DotNetBar.PanelEx();
            this.RbMostraSoloModifiche = new System.Windows.Forms.RadioButton();
            this.RbMostraTutto = new System.Windows.Forms.RadioButton();
            this.LblColorNothing = new System.Windows.Forms.Label();
            this.PnlColorNothing = new System.Windows.Forms.Panel();
            this.LblColorDelete = new System.Windows.Forms.Label();
            this.LblColorInsert = new System.Windows.Forms.Label();
            this.LblColorUpdate = new System.Windows.Forms.Label();
            this.PnlColorDelete = new System.Windows.Forms.Panel();
            this.PnlColorUpdate = new System.Windows.Forms.Panel();
            this.PnlColorInsert = new System.Windows.Forms.Panel();
            this.LblLegenda = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ComboSincronizzazioni = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.CmsPratica = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TsmApriPratica = new System.Windows.Forms.ToolStripMenuItem();
            this.CmsDocumento = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.TsmDocumentoApri = new System.Windows.Forms.ToolStripMenuItem();
            this.BtnChiudi = new System.Windows.Forms.Button();
            this.splitContainer1 = new System.Windows.Forms.SplitContainer();
            this.TsmDocumentoMostraCartella = new System.Windows.Forms.ToolStripMenuItem();
            ((System.ComponentModel.ISupportInitialize)(this.AlberoSx)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.AlberoDx)).BeginInit();
            this.PnlTop.SuspendLayout();
            this.CmsPratica.SuspendLayout();
            this.CmsDocumento.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).BeginInit();
            this.splitContainer1.Panel1.SuspendLayout();
            this.splitContainer1.Panel2.SuspendLayout();
            this.splitContainer1.SuspendLayout();
            this.SuspendLayout();
            // 
            // elementStyle1
            // 
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // AlberoSx
            // 
            this.AlberoSx.AllowDrop = true;
            this.AlberoSx.BackColor = System.Drawing.SystemColors.Window;
            this.AlberoSx.BackgroundStyle.Class = "TreeBorderKey";
            this.AlberoSx.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.AlberoSx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AlberoSx.ExpandButtonType = DevComponents.AdvTree.eExpandButtonType.Ellipse;
            this.AlberoSx.ExpandWidth = 14;
            this.AlberoSx.GridColumnLines = false;
            this.AlberoSx.HotTracking = true;
            this.AlberoSx.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.AlberoSx.Location = new System.Drawing.Point(0, 0);
            this.AlberoSx.Name = "AlberoSx";
            this.AlberoSx.NodesConnector = this.nodeConnector1;
            this.AlberoSx.NodeStyle = this.elementStyle1;
            this.AlberoSx.PathSeparator = ";";
            this.AlberoSx.Size = new System.Drawing.Size(504, 582);
            this.AlberoSx.Styles.Add(this.elementStyle1);
            this.AlberoSx.TabIndex = 0;
            this.AlberoSx.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Albero_MouseUp);
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            // 
            // AlberoDx
            // 
            this.AlberoDx.AllowDrop = true;
            this.AlberoDx.BackColor = System.Drawing.SystemColors.Window;
            this.AlberoDx.BackgroundStyle.Class = "TreeBorderKey";
            this.AlberoDx.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.AlberoDx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.AlberoDx.ExpandButtonType = DevComponents.AdvTree.eExpandButtonType.Ellipse;
            this.AlberoDx.ExpandWidth = 14;
            this.AlberoDx.GridColumnLines = false;
            this.AlberoDx.HotTracking = true;
            this.AlberoDx.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.AlberoDx.Location = new System.Drawing.Point(0, 0);
            this.AlberoDx.Name = "AlberoDx";
            this.AlberoDx.NodesConnector = this.nodeConnector2;
            this.AlberoDx.NodeStyle = this.elementStyle2;
            this.AlberoDx.PathSeparator = ";";
            this.AlberoDx.Size = new System.Drawing.Size(501, 582);
            this.AlberoDx.Styles.Add(this.elementStyle2);
            this.AlberoDx.TabIndex = 1;
            this.AlberoDx.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Albero_MouseUp);
            // 
            // nodeConnector2
            // 
            this.nodeConnector2.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            // 
            // elementStyle2
            // 
            this.elementStyle2.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle2.Name = "elementStyle2";
            this.elementStyle2.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // PnlTop
            // 
            this.PnlTop.CanvasColor = System.Drawing.SystemColors.Control;
            this.PnlTop.ColorSchemeStyle = DevComponents.DotNetBar.eDotNetBarStyle.StyleManagerControlled;
            this.PnlTop.Controls.Add(this.RbMostraSoloModifiche);
            this.PnlTop.Controls.Add(this.RbMostraTutto);
            this.PnlTop.Controls.Add(this.LblColorNothing);
            this.PnlTop.Controls.Add(this.PnlColorNothing);
            this.PnlTop.Controls.Add(this.LblColorDelete);
            this.PnlTop.Controls.Add(this.LblColorInsert);
            this.PnlTop.Controls.Add(this.LblColorUpdate);
            this.PnlTop.Controls.Add(this.PnlColorDelete);
            this.PnlTop.Controls.Add(this.PnlColorUpdate);
            this.PnlTop.Controls.Add(this.PnlColorInsert);
            this.PnlTop.Controls.Add(this.LblLegenda);
            this.PnlTop.Controls.Add(this.label1);
            this.PnlTop.Controls.Add(this.ComboSincronizzazioni);
            this.PnlTop.DisabledBackColor = System.Drawing.Color.Empty;
            this.PnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlTop.Location = new System.Drawing.Point(0, 0);
            this.PnlTop.Name = "PnlTop";
            this.PnlTop.Size = new System.Drawing.Size(1008, 107);
            this.PnlTop.Style.Alignment = System.Drawing.StringAlignment.Center;
            this.PnlTop.Style.BackColor1.Color = System.Drawing.Color.LightGoldenrodYellow;
            this.PnlTop.Style.BackColor2.Color = System.Drawing.Color.Yellow;
            this.PnlTop.Style.Border = DevComponents.DotNetBar.eBorderType.SingleLine;
            this.PnlTop.Style.BorderColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelBorder;
            this.PnlTop.Style.ForeColor.ColorSchemePart = DevComponents.DotNetBar.eColorSchemePart.PanelText;
            this.PnlTop.Style.GradientAngle = 90;
            this.PnlTop.TabIndex = 10;
            // 
            // RbMostraSoloModifiche
            // 
            this.RbMostraSoloModifiche.AutoSize = true;
            this.RbMostraSoloModifiche.Location = new System.Drawing.Point(481, 33);
            this.RbMostraSoloModifiche.Name = "RbMostraSoloModifiche";
            this.RbMostraSoloModifiche.Size = new System.Drawing.Size(188, 17);
            this.RbMostraSoloModifiche.TabIndex = 109;
            this.RbMostraSoloModifiche.Text = "Mostra solo modifiche e inserimenti";
            this.RbMostraSoloModifiche.UseVisualStyleBackColor = true;
            this.RbMostraSoloModifiche.CheckedChanged += new System.EventHandler(this.RbMostraTutto_CheckedChanged);
            // 
            // RbMostraTutto
            // 
            this.RbMostraTutto.AutoSize = true;
            this.RbMostraTutto.Checked = true;
            this.RbMostraTutto.Location = new System.Drawing.Point(481, 10);
            this.RbMostraTutto.Name = "RbMostraTutto";
            this.RbMostraTutto.Size = new System.Drawing.Size(81, 17);
            this.RbMostraTutto.TabIndex = 108;
            this.RbMostraTutto.TabStop = true;
            this.RbMostraTutto.Text = "Mostra tutto";
            this.RbMostraTutto.UseVisualStyleBackColor = true;
            this.RbMostraTutto.CheckedChanged += new System.EventHandler(this.RbMostraTutto_CheckedChanged);
            // 
            // LblColorNothing
            // 
            this.LblColorNothing.AutoSize = true;
            this.LblColorNothing.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblColorNothing.Location = new System.Drawing.Point(534, 80);
            this.LblColorNothing.Name = "LblColorNothing";
            this.LblColorNothing.Size = new System.Drawing.Size(122, 13);
            this.LblColorNothing.TabIndex = 106;
            this.LblColorNothing.Text = "Nessuna operazione";
            // 
            // PnlColorNothing
            // 
            this.PnlColorNothing.BackColor = System.Drawing.Color.Black;
            this.PnlColorNothing.ForeColor = System.Drawing.SystemColors.Desktop;
            this.PnlColorNothing.Location = new System.Drawing.Point(504, 78);
            this.PnlColorNothing.Name = "PnlColorNothing";
            this.PnlColorNothing.Size = new System.Drawing.Size(24, 17);
            this.PnlColorNothing.TabIndex = 107;
            // 
            // LblColorDelete
            // 
            this.LblColorDelete.AutoSize = true;
            this.LblColorDelete.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblColorDelete.ForeColor = System.Drawing.Color.Red;
            this.LblColorDelete.Location = new System.Drawing.Point(725, 80);
            this.LblColorDelete.Name = "LblColorDelete";
            this.LblColorDelete.Size = new System.Drawing.Size(169, 13);
            this.LblColorDelete.TabIndex = 100;
            this.LblColorDelete.Text = "Parti scollegate dalla pratica";
            // 
            // LblColorInsert
            // 
            this.LblColorInsert.AutoSize = true;
            this.LblColorInsert.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblColorInsert.ForeColor = System.Drawing.Color.Green;
            this.LblColorInsert.Location = new System.Drawing.Point(227, 80);
            this.LblColorInsert.Name = "LblColorInsert";
            this.LblColorInsert.Size = new System.Drawing.Size(72, 13);
            this.LblColorInsert.TabIndex = 101;
            this.LblColorInsert.Text = "Inserimento";
            // 
            // LblColorUpdate
            // 
            this.LblColorUpdate.AutoSize = true;
            this.LblColorUpdate.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblColorUpdate.ForeColor = System.Drawing.Color.Blue;
            this.LblColorUpdate.Location = new System.Drawing.Point(372, 80);
            this.LblColorUpdate.Name = "LblColorUpdate";
            this.LblColorUpdate.Size = new System.Drawing.Size(91, 13);
            this.LblColorUpdate.TabIndex = 102;
            this.LblColorUpdate.Text = "Aggiornamento";
            // 
            // PnlColorDelete
            // 
            this.PnlColorDelete.BackColor = System.Drawing.Color.Red;
            this.PnlColorDelete.ForeColor = System.Drawing.SystemColors.Desktop;
            this.PnlColorDelete.Location = new System.Drawing.Point(695, 78);
            this.PnlColorDelete.Name = "PnlColorDelete";
            this.PnlColorDelete.Size = new System.Drawing.Size(24, 17);
            this.PnlColorDelete.TabIndex = 103;
            // 
            // PnlColorUpdate
            // 
            this.PnlColorUpdate.BackColor = System.Drawing.Color.Blue;
            this.PnlColorUpdate.ForeColor = System.Drawing.SystemColors.Desktop;
            this.PnlColorUpdate.Location = new System.Drawing.Point(344, 78);
            this.PnlColorUpdate.Name = "PnlColorUpdate";
            this.PnlColorUpdate.Size = new System.Drawing.Size(24, 17);
            this.PnlColorUpdate.TabIndex = 104;
            // 
            // PnlColorInsert
            // 
            this.PnlColorInsert.BackColor = System.Drawing.Color.Green;
            this.PnlColorInsert.ForeColor = System.Drawing.SystemColors.Desktop;
            this.PnlColorInsert.Location = new System.Drawing.Point(198, 78);
            this.PnlColorInsert.Name = "PnlColorInsert";
            this.PnlColorInsert.Size = new System.Drawing.Size(24, 17);
            this.PnlColorInsert.TabIndex = 105;
            // 
            // LblLegenda
            // 
            this.LblLegenda.AutoSize = true;
            this.LblLegenda.Location = new System.Drawing.Point(12, 80);
            this.LblLegenda.Name = "LblLegenda";
            this.LblLegenda.Size = new System.Drawing.Size(155, 13);
            this.LblLegenda.TabIndex = 6;
            this.LblLegenda.Text = "Legenda operazione effettuata:";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(12, 22);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(166, 13);
            this.label1.TabIndex = 2;
            this.label1.Text = "Selezionare una sincronizzazione:";
            // 
            // ComboSincronizzazioni
            // 
            this.ComboSincronizzazioni.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.ComboSincronizzazioni.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.ComboSincronizzazioni.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.ComboSincronizzazioni.DropDownHeight = 200;
            this.ComboSincronizzazioni.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.ComboSincronizzazioni.DropDownWidth = 300;
            this.ComboSincronizzazioni.EnablePopupResize = false;
            this.ComboSincronizzazioni.FocusCuesEnabled = false;
            this.ComboSincronizzazioni.ForeColor = System.Drawing.Color.Black;
            this.ComboSincronizzazioni.FormattingEnabled = true;
            this.ComboSincronizzazioni.IntegralHeight = false;
            this.ComboSincronizzazioni.ItemHeight = 14;
            this.ComboSincronizzazioni.Location = new System.Drawing.Point(198, 18);
            this.ComboSincronizzazioni.MaxDropDownItems = 15;
            this.ComboSincronizzazioni.Name = "ComboSincronizzazioni";
            this.ComboSincronizzazioni.PopupCloseButtonVisible = false;
            this.ComboSincronizzazioni.Size = new System.Drawing.Size(174, 20);
            this.ComboSincronizzazioni.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
            this.ComboSincronizzazioni.TabIndex = 1;
            this.ComboSincronizzazioni.SelectedIndexChanged += new System.EventHandler(this.ComboSincronizzazioni_SelectedIndexChanged);
            // 
            // CmsPratica
            // 
            this.CmsPratica.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmApriPratica});
            this.CmsPratica.Name = "CmsPratica";
            this.CmsPratica.Size = new System.Drawing.Size(186, 26);
            // 
            // TsmApriPratica
            // 
            this.TsmApriPratica.Image = ((System.Drawing.Image)(resources.GetObject("TsmApriPratica.Image")));
            this.TsmApriPratica.Name = "TsmApriPratica";
            this.TsmApriPratica.Size = new System.Drawing.Size(185, 22);
            this.TsmApriPratica.Text = "Apri dettaglio pratica";
            this.TsmApriPratica.Click += new System.EventHandler(this.TsmApriPratica_Click);
            // 
            // CmsDocumento
            // 
            this.CmsDocumento.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.TsmDocumentoApri,
            this.TsmDocumentoMostraCartella});
            this.CmsDocumento.Name = "CmsPratica";
            this.CmsDocumento.Size = new System.Drawing.Size(181, 48);
            // 
            // TsmDocumentoApri
            // 
            this.TsmDocumentoApri.Image = ((System.Drawing.Image)(resources.GetObject("TsmDocumentoApri.Image")));
            this.TsmDocumentoApri.Name = "TsmDocumentoApri";
            this.TsmDocumentoApri.Size = new System.Drawing.Size(180, 22);
            this.TsmDocumentoApri.Text = "Apri il documento";
            this.TsmDocumentoApri.Click += new System.EventHandler(this.TsmDocumentoApri_Click);
            // 
            // BtnChiudi
            // 
            this.BtnChiudi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnChiudi.FlatAppearance.BorderSize = 0;
            this.BtnChiudi.FlatStyle = System.Windows.Forms.FlatStyle.Popup;
            this.BtnChiudi.Image = ((System.Drawing.Image)(resources.GetObject("BtnChiudi.Image")));
            this.BtnChiudi.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnChiudi.Location = new System.Drawing.Point(914, 10);
            this.BtnChiudi.Name = "BtnChiudi";
            this.BtnChiudi.Size = new System.Drawing.Size(84, 30);
            this.BtnChiudi.TabIndex = 123;
            this.BtnChiudi.Text = "Chiudi";
            this.BtnChiudi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnChiudi.UseVisualStyleBackColor = true;
            this.BtnChiudi.Click += new System.EventHandler(this.BtnChiudi_Click);
            // 
            // splitContainer1
            // 
            this.splitContainer1.BackColor = System.Drawing.Color.Red;
            this.splitContainer1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainer1.Location = new System.Drawing.Point(0, 107);
            this.splitContainer1.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainer1.Name = "splitContainer1";
            // 
            // splitContainer1.Panel1
            // 
            this.splitContainer1.Panel1.Controls.Add(this.AlberoSx);
            this.splitContainer1.Panel1MinSize = 250;
            // 
            // splitContainer1.Panel2
            // 
            this.splitContainer1.Panel2.Controls.Add(this.AlberoDx);
            this.splitContainer1.Panel2MinSize = 250;
            this.splitContainer1.Size = new System.Drawing.Size(1008, 582);
            this.splitContainer1.SplitterDistance = 504;
            this.splitContainer1.SplitterWidth = 3;
            this.splitContainer1.TabIndex = 127;
            // 
            // TsmDocumentoMostraCartella
            // 
            this.TsmDocumentoMostraCartella.Image = ((System.Drawing.Image)(resources.GetObject("TsmDocumentoMostraCartella.Image")));
            this.TsmDocumentoMostraCartella.Name = "TsmDocumentoMostraCartella";
            this.TsmDocumentoMostraCartella.Size = new System.Drawing.Size(180, 22);
            this.TsmDocumentoMostraCartella.Text = "Mostra nella cartella";
            this.TsmDocumentoMostraCartella.Click += new System.EventHandler(this.TsmDocumentoMostraCartella_Click);
            // 
            // FormRiepilogoPW
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(1008, 689);
            this.Controls.Add(this.splitContainer1);
            this.Controls.Add(this.BtnChiudi);
            this.Controls.Add(this.PnlTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1024, 727);
            this.Name = "FormRiepilogoPW";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Storico modifiche Polisweb";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormRiepilogoPW_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.AlberoSx)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.AlberoDx)).EndInit();
            this.PnlTop.ResumeLayout(false);
            this.PnlTop.PerformLayout();
            this.CmsPratica.ResumeLayout(false);
            this.CmsDocumento.ResumeLayout(false);
            this.splitContainer1.Panel1.ResumeLayout(false);
            this.splitContainer1.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer1)).EndInit();
            this.splitContainer1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private DevComponents.AdvTree.AdvTree AlberoSx;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.AdvTree.AdvTree AlberoDx;
        private DevComponents.AdvTree.NodeConnector nodeConnector2;
        private DevComponents.DotNetBar.ElementStyle elementStyle2;
        private DevComponents.DotNetBar.PanelEx PnlTop;
        private DevComponents.DotNetBar.Controls.ComboBoxEx ComboSincronizzazioni;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ContextMenuStrip CmsPratica;
        private System.Windows.Forms.ToolStripMenuItem TsmApriPratica;
        private System.Windows.Forms.ContextMenuStrip CmsDocumento;
        private System.Windows.Forms.ToolStripMenuItem TsmDocumentoApri;
        private System.Windows.Forms.Button BtnChiudi;
        private System.Windows.Forms.Label LblLegenda;
        private System.Windows.Forms.Label LblColorNothing;
        private System.Windows.Forms.Panel PnlColorNothing;
        private System.Windows.Forms.Label LblColorDelete;
        private System.Windows.Forms.Label LblColorInsert;
        private System.Windows.Forms.Label LblColorUpdate;
        private System.Windows.Forms.Panel PnlColorDelete;
        private System.Windows.Forms.Panel PnlColorUpdate;
        private System.Windows.Forms.Panel PnlColorInsert;
        private System.Windows.Forms.RadioButton RbMostraSoloModifiche;
        private System.Windows.Forms.RadioButton RbMostraTutto;
        private System.Windows.Forms.SplitContainer splitContainer1;
        private System.Windows.Forms.ToolStripMenuItem TsmDocumentoMostraCartella;
    }
}
