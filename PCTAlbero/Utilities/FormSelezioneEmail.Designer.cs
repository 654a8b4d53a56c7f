namespace Utilities
{
    partial class FormSelezioneEmail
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.Panel PnlComputer;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSelezioneEmail));
            this.BtnSfoglia = new System.Windows.Forms.Button();
            this.LblFileComputer = new System.Windows.Forms.Label();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.PnlDocumenti = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.RbMailRicevute = new System.Windows.Forms.RadioButton();
            this.RbMailInviate = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.RbTipoMail_PCT = new System.Windows.Forms.RadioButton();
            this.RbTipoMail_Tutte = new System.Windows.Forms.RadioButton();
            this.LblFiltroEstensioni = new System.Windows.Forms.Label();
            this.LblFilePratica = new System.Windows.Forms.Label();
            this.PnlBottom = new System.Windows.Forms.Panel();
            this.BtnAnnulla = new System.Windows.Forms.Button();
            this.BtnConfermaSelezione = new System.Windows.Forms.Button();
            this.PnlTreeView = new System.Windows.Forms.Panel();
            this.Albero = new DevComponents.AdvTree.AdvTree();
            this.nodeConnector1 = new DevComponents.AdvTree.NodeConnector();
            this.elementStyle1 = new DevComponents.DotNetBar.ElementStyle();
            this.RbTipoMail_NonPCT = new System.Windows.Forms.RadioButton();
            PnlComputer = new System.Windows.Forms.Panel();
            PnlComputer.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.PnlDocumenti.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.PnlBottom.SuspendLayout();
            this.PnlTreeView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.Albero)).BeginInit();
            this.SuspendLayout();
            // 
            // PnlComputer
            // 
            PnlComputer.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            PnlComputer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            PnlComputer.Controls.Add(this.BtnSfoglia);
            PnlComputer.Controls.Add(this.LblFileComputer);
            PnlComputer.Dock = System.Windows.Forms.DockStyle.Top;
            PnlComputer.Location = new System.Drawing.Point(0, 0);
            PnlComputer.Margin = new System.Windows.Forms.Padding(0);
            PnlComputer.Name = "PnlComputer";
            PnlComputer.Size = new System.Drawing.Size(984, 34);
            PnlComputer.TabIndex = 265;
            // 
            // BtnSfoglia
            // 
            this.BtnSfoglia.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnSfoglia.Image = ((System.Drawing.Image)(resources.GetObject("BtnSfoglia.Image")));
            this.BtnSfoglia.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnSfoglia.Location = new System.Drawing.Point(331, 2);
            this.BtnSfoglia.Name = "BtnSfoglia";
            this.BtnSfoglia.Size = new System.Drawing.Size(75, 28);
            this.BtnSfoglia.TabIndex = 246;
            this.BtnSfoglia.Text = "Sfoglia";
            this.BtnSfoglia.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnSfoglia.UseVisualStyleBackColor = true;
            this.BtnSfoglia.Click += new System.EventHandler(this.BtnSfoglia_Click);
            // 
            // LblFileComputer
            // 
            this.LblFileComputer.BackColor = System.Drawing.Color.Transparent;
            this.LblFileComputer.Dock = System.Windows.Forms.DockStyle.Left;
            this.LblFileComputer.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblFileComputer.ForeColor = System.Drawing.Color.Red;
            this.LblFileComputer.Location = new System.Drawing.Point(0, 0);
            this.LblFileComputer.Margin = new System.Windows.Forms.Padding(0);
            this.LblFileComputer.Name = "LblFileComputer";
            this.LblFileComputer.Size = new System.Drawing.Size(371, 32);
            this.LblFileComputer.TabIndex = 248;
            this.LblFileComputer.Text = "Premere qui per cercare @i/il file nel computer:";
            this.LblFileComputer.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.PnlDocumenti, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.PnlBottom, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.PnlTreeView, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 111F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 44F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(984, 362);
            this.tableLayoutPanel1.TabIndex = 247;
            // 
            // PnlDocumenti
            // 
            this.PnlDocumenti.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.PnlDocumenti.Controls.Add(this.groupBox1);
            this.PnlDocumenti.Controls.Add(this.groupBox2);
            this.PnlDocumenti.Controls.Add(this.LblFiltroEstensioni);
            this.PnlDocumenti.Controls.Add(this.LblFilePratica);
            this.PnlDocumenti.Controls.Add(PnlComputer);
            this.PnlDocumenti.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlDocumenti.Location = new System.Drawing.Point(0, 0);
            this.PnlDocumenti.Margin = new System.Windows.Forms.Padding(0);
            this.PnlDocumenti.Name = "PnlDocumenti";
            this.PnlDocumenti.Size = new System.Drawing.Size(984, 111);
            this.PnlDocumenti.TabIndex = 0;
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.RbMailRicevute);
            this.groupBox2.Controls.Add(this.RbMailInviate);
            this.groupBox2.Location = new System.Drawing.Point(4, 64);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.Size = new System.Drawing.Size(198, 41);
            this.groupBox2.TabIndex = 272;
            this.groupBox2.TabStop = false;
            this.groupBox2.Text = "Mostra email:";
            // 
            // RbMailRicevute
            // 
            this.RbMailRicevute.AutoSize = true;
            this.RbMailRicevute.Checked = true;
            this.RbMailRicevute.Location = new System.Drawing.Point(18, 18);
            this.RbMailRicevute.Name = "RbMailRicevute";
            this.RbMailRicevute.Size = new System.Drawing.Size(68, 17);
            this.RbMailRicevute.TabIndex = 269;
            this.RbMailRicevute.TabStop = true;
            this.RbMailRicevute.Text = "Ricevute";
            this.RbMailRicevute.UseVisualStyleBackColor = true;
            this.RbMailRicevute.CheckedChanged += new System.EventHandler(this.RbMail_CheckedChanged);
            // 
            // RbMailInviate
            // 
            this.RbMailInviate.AutoSize = true;
            this.RbMailInviate.Location = new System.Drawing.Point(114, 18);
            this.RbMailInviate.Name = "RbMailInviate";
            this.RbMailInviate.Size = new System.Drawing.Size(57, 17);
            this.RbMailInviate.TabIndex = 270;
            this.RbMailInviate.TabStop = true;
            this.RbMailInviate.Text = "Inviate";
            this.RbMailInviate.UseVisualStyleBackColor = true;
            this.RbMailInviate.CheckedChanged += new System.EventHandler(this.RbMail_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.RbTipoMail_NonPCT);
            this.groupBox1.Controls.Add(this.RbTipoMail_PCT);
            this.groupBox1.Controls.Add(this.RbTipoMail_Tutte);
            this.groupBox1.Location = new System.Drawing.Point(226, 64);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(484, 41);
            this.groupBox1.TabIndex = 271;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Filtra elenco mail";
            // 
            // RbTipoMail_PCT
            // 
            this.RbTipoMail_PCT.AutoSize = true;
            this.RbTipoMail_PCT.Location = new System.Drawing.Point(106, 18);
            this.RbTipoMail_PCT.Name = "RbTipoMail_PCT";
            this.RbTipoMail_PCT.Size = new System.Drawing.Size(161, 17);
            this.RbTipoMail_PCT.TabIndex = 276;
            this.RbTipoMail_PCT.TabStop = true;
            this.RbTipoMail_PCT.Text = "Solo mail collegate a un PCT";
            this.RbTipoMail_PCT.UseVisualStyleBackColor = true;
            this.RbTipoMail_PCT.CheckedChanged += new System.EventHandler(this.RbMail_CheckedChanged);
            // 
            // RbTipoMail_Tutte
            // 
            this.RbTipoMail_Tutte.AutoSize = true;
            this.RbTipoMail_Tutte.Checked = true;
            this.RbTipoMail_Tutte.Location = new System.Drawing.Point(27, 18);
            this.RbTipoMail_Tutte.Name = "RbTipoMail_Tutte";
            this.RbTipoMail_Tutte.Size = new System.Drawing.Size(50, 17);
            this.RbTipoMail_Tutte.TabIndex = 275;
            this.RbTipoMail_Tutte.TabStop = true;
            this.RbTipoMail_Tutte.Text = "Tutte";
            this.RbTipoMail_Tutte.UseVisualStyleBackColor = true;
            this.RbTipoMail_Tutte.CheckedChanged += new System.EventHandler(this.RbMail_CheckedChanged);
            // 
            // LblFiltroEstensioni
            // 
            this.LblFiltroEstensioni.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblFiltroEstensioni.ForeColor = System.Drawing.Color.Red;
            this.LblFiltroEstensioni.Location = new System.Drawing.Point(698, 34);
            this.LblFiltroEstensioni.Margin = new System.Windows.Forms.Padding(3);
            this.LblFiltroEstensioni.Name = "LblFiltroEstensioni";
            this.LblFiltroEstensioni.Padding = new System.Windows.Forms.Padding(3);
            this.LblFiltroEstensioni.Size = new System.Drawing.Size(286, 42);
            this.LblFiltroEstensioni.TabIndex = 268;
            this.LblFiltroEstensioni.Text = "*N.B.: sono mostrati solo i file con le seguenti estensioni: \r\n@Estensioni";
            this.LblFiltroEstensioni.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // LblFilePratica
            // 
            this.LblFilePratica.BackColor = System.Drawing.Color.Transparent;
            this.LblFilePratica.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblFilePratica.ForeColor = System.Drawing.Color.Red;
            this.LblFilePratica.Location = new System.Drawing.Point(0, 34);
            this.LblFilePratica.Margin = new System.Windows.Forms.Padding(0);
            this.LblFilePratica.Name = "LblFilePratica";
            this.LblFilePratica.Size = new System.Drawing.Size(545, 32);
            this.LblFilePratica.TabIndex = 266;
            this.LblFilePratica.Text = "Oppure selezionare @un/i file dall'elenco email della pratica:";
            this.LblFilePratica.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PnlBottom
            // 
            this.PnlBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.PnlBottom.Controls.Add(this.BtnAnnulla);
            this.PnlBottom.Controls.Add(this.BtnConfermaSelezione);
            this.PnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBottom.Location = new System.Drawing.Point(0, 318);
            this.PnlBottom.Margin = new System.Windows.Forms.Padding(0);
            this.PnlBottom.Name = "PnlBottom";
            this.PnlBottom.Size = new System.Drawing.Size(984, 44);
            this.PnlBottom.TabIndex = 246;
            // 
            // BtnAnnulla
            // 
            this.BtnAnnulla.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.BtnAnnulla.Image = ((System.Drawing.Image)(resources.GetObject("BtnAnnulla.Image")));
            this.BtnAnnulla.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnAnnulla.Location = new System.Drawing.Point(323, 9);
            this.BtnAnnulla.Name = "BtnAnnulla";
            this.BtnAnnulla.Size = new System.Drawing.Size(86, 24);
            this.BtnAnnulla.TabIndex = 12;
            this.BtnAnnulla.Text = "Annulla";
            this.BtnAnnulla.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnAnnulla.UseVisualStyleBackColor = true;
            this.BtnAnnulla.Click += new System.EventHandler(this.BtnAnnulla_Click);
            // 
            // BtnConfermaSelezione
            // 
            this.BtnConfermaSelezione.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.BtnConfermaSelezione.Image = ((System.Drawing.Image)(resources.GetObject("BtnConfermaSelezione.Image")));
            this.BtnConfermaSelezione.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnConfermaSelezione.Location = new System.Drawing.Point(414, 3);
            this.BtnConfermaSelezione.Name = "BtnConfermaSelezione";
            this.BtnConfermaSelezione.Size = new System.Drawing.Size(161, 36);
            this.BtnConfermaSelezione.TabIndex = 11;
            this.BtnConfermaSelezione.Text = "Conferma selezione";
            this.BtnConfermaSelezione.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnConfermaSelezione.UseVisualStyleBackColor = true;
            this.BtnConfermaSelezione.Click += new System.EventHandler(this.BtnConfermaSelezione_Click);
            // 
            // PnlTreeView
            // 
            this.PnlTreeView.Controls.Add(this.Albero);
            this.PnlTreeView.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlTreeView.Location = new System.Drawing.Point(0, 111);
            this.PnlTreeView.Margin = new System.Windows.Forms.Padding(0);
            this.PnlTreeView.Name = "PnlTreeView";
            this.PnlTreeView.Size = new System.Drawing.Size(984, 207);
            this.PnlTreeView.TabIndex = 247;
            // 
            // Albero
            // 
            this.Albero.AllowDrop = true;
            this.Albero.BackColor = System.Drawing.SystemColors.Window;
            this.Albero.BackgroundStyle.Class = "TreeBorderKey";
            this.Albero.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.Albero.Dock = System.Windows.Forms.DockStyle.Fill;
            this.Albero.ExpandButtonType = DevComponents.AdvTree.eExpandButtonType.Ellipse;
            this.Albero.ExpandWidth = 14;
            this.Albero.GridColumnLines = false;
            this.Albero.HotTracking = true;
            this.Albero.LicenseKey = "YOUR-DOTNETBAR-LICENSE-KEY";
            this.Albero.Location = new System.Drawing.Point(0, 0);
            this.Albero.Name = "Albero";
            this.Albero.NodesConnector = this.nodeConnector1;
            this.Albero.NodeStyle = this.elementStyle1;
            this.Albero.PathSeparator = ";";
            this.Albero.Size = new System.Drawing.Size(984, 207);
            this.Albero.Styles.Add(this.elementStyle1);
            this.Albero.TabIndex = 2;
            this.Albero.NodeDoubleClick += new DevComponents.AdvTree.TreeNodeMouseEventHandler(this.Albero_NodeDoubleClick);
            // 
            // nodeConnector1
            // 
            this.nodeConnector1.DashStyle = System.Drawing.Drawing2D.DashStyle.Solid;
            // 
            // elementStyle1
            // 
            this.elementStyle1.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.elementStyle1.Name = "elementStyle1";
            this.elementStyle1.TextColor = System.Drawing.SystemColors.ControlText;
            // 
            // RbTipoMail_NonPCT
            // 
            this.RbTipoMail_NonPCT.AutoSize = true;
            this.RbTipoMail_NonPCT.Location = new System.Drawing.Point(294, 18);
            this.RbTipoMail_NonPCT.Name = "RbTipoMail_NonPCT";
            this.RbTipoMail_NonPCT.Size = new System.Drawing.Size(188, 17);
            this.RbTipoMail_NonPCT.TabIndex = 277;
            this.RbTipoMail_NonPCT.TabStop = true;
            this.RbTipoMail_NonPCT.Text = "Solo mail NON collegate a un PCT";
            this.RbTipoMail_NonPCT.UseVisualStyleBackColor = true;
            this.RbTipoMail_NonPCT.CheckedChanged += new System.EventHandler(this.RbMail_CheckedChanged);
            // 
            // FormSelezioneEmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(984, 362);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1000, 400);
            this.Name = "FormSelezioneEmail";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Seleziona i file";
            PnlComputer.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.PnlDocumenti.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.PnlBottom.ResumeLayout(false);
            this.PnlTreeView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.Albero)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel PnlDocumenti;
        private System.Windows.Forms.Button BtnSfoglia;
        private System.Windows.Forms.Panel PnlBottom;
        private System.Windows.Forms.Button BtnConfermaSelezione;
        private System.Windows.Forms.Label LblFilePratica;
        private System.Windows.Forms.Label LblFileComputer;
        private System.Windows.Forms.Panel PnlTreeView;
        private System.Windows.Forms.Button BtnAnnulla;
        private System.Windows.Forms.Label LblFiltroEstensioni;
        private DevComponents.AdvTree.AdvTree Albero;
        private DevComponents.AdvTree.NodeConnector nodeConnector1;
        private DevComponents.DotNetBar.ElementStyle elementStyle1;
        private System.Windows.Forms.RadioButton RbMailRicevute;
        private System.Windows.Forms.RadioButton RbMailInviate;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.RadioButton RbTipoMail_PCT;
        private System.Windows.Forms.RadioButton RbTipoMail_Tutte;
        private System.Windows.Forms.RadioButton RbTipoMail_NonPCT;
    }
}
