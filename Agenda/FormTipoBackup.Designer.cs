namespace Agenda
{
    partial class FormTipoBackup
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTipoBackup));
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel3 = new System.Windows.Forms.Panel();
            this.BtnConferma = new System.Windows.Forms.Button();
            this.BtnAnnulla = new System.Windows.Forms.Button();
            this.pnlIncrementale = new System.Windows.Forms.Panel();
            this.RbBackupIncrementale = new System.Windows.Forms.RadioButton();
            this.label2 = new System.Windows.Forms.Label();
            this.pnlCompleto = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.RbBackupCompleto = new System.Windows.Forms.RadioButton();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel3.SuspendLayout();
            this.pnlIncrementale.SuspendLayout();
            this.pnlCompleto.SuspendLayout();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.tableLayoutPanel1.Controls.Add(this.panel3, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.pnlIncrementale, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.pnlCompleto, 0, 0);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.Padding = new System.Windows.Forms.Padding(3);
            this.tableLayoutPanel1.RowCount = 3;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle());
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 200F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(589, 371);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel3
            // 
            this.panel3.BackColor = System.Drawing.SystemColors.Control;
            this.panel3.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel3.Controls.Add(this.BtnConferma);
            this.panel3.Controls.Add(this.BtnAnnulla);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel3.Location = new System.Drawing.Point(3, 319);
            this.panel3.Margin = new System.Windows.Forms.Padding(0);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(583, 49);
            this.panel3.TabIndex = 2;
            // 
            // BtnConferma
            // 
            this.BtnConferma.Image = ((System.Drawing.Image)(resources.GetObject("BtnConferma.Image")));
            this.BtnConferma.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnConferma.Location = new System.Drawing.Point(421, 9);
            this.BtnConferma.Name = "BtnConferma";
            this.BtnConferma.Size = new System.Drawing.Size(152, 28);
            this.BtnConferma.TabIndex = 3;
            this.BtnConferma.Text = "Conferma la scelta";
            this.BtnConferma.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnConferma.UseVisualStyleBackColor = true;
            this.BtnConferma.Click += new System.EventHandler(this.BtnConferma_Click);
            // 
            // BtnAnnulla
            // 
            this.BtnAnnulla.Image = ((System.Drawing.Image)(resources.GetObject("BtnAnnulla.Image")));
            this.BtnAnnulla.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnAnnulla.Location = new System.Drawing.Point(8, 9);
            this.BtnAnnulla.Name = "BtnAnnulla";
            this.BtnAnnulla.Size = new System.Drawing.Size(152, 28);
            this.BtnAnnulla.TabIndex = 2;
            this.BtnAnnulla.Text = "Annulla il backup";
            this.BtnAnnulla.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnAnnulla.UseVisualStyleBackColor = true;
            this.BtnAnnulla.Click += new System.EventHandler(this.BtnAnnulla_Click);
            // 
            // pnlIncrementale
            // 
            this.pnlIncrementale.BackColor = System.Drawing.Color.White;
            this.pnlIncrementale.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlIncrementale.Controls.Add(this.RbBackupIncrementale);
            this.pnlIncrementale.Controls.Add(this.label2);
            this.pnlIncrementale.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlIncrementale.Location = new System.Drawing.Point(3, 119);
            this.pnlIncrementale.Margin = new System.Windows.Forms.Padding(0);
            this.pnlIncrementale.Name = "pnlIncrementale";
            this.pnlIncrementale.Size = new System.Drawing.Size(583, 200);
            this.pnlIncrementale.TabIndex = 1;
            // 
            // RbBackupIncrementale
            // 
            this.RbBackupIncrementale.AutoCheck = false;
            this.RbBackupIncrementale.AutoSize = true;
            this.RbBackupIncrementale.Checked = true;
            this.RbBackupIncrementale.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RbBackupIncrementale.ForeColor = System.Drawing.Color.FromArgb(15, 157, 88);
            this.RbBackupIncrementale.Location = new System.Drawing.Point(8, 8);
            this.RbBackupIncrementale.Name = "RbBackupIncrementale";
            this.RbBackupIncrementale.Size = new System.Drawing.Size(264, 25);
            this.RbBackupIncrementale.TabIndex = 1;
            this.RbBackupIncrementale.TabStop = true;
            this.RbBackupIncrementale.Text = "Esegui un backup INCREMENTALE";
            this.RbBackupIncrementale.UseVisualStyleBackColor = true;
            this.RbBackupIncrementale.CheckedChanged += new System.EventHandler(this.RbBackupIncrementale_CheckedChanged);
            this.RbBackupIncrementale.Click += new System.EventHandler(this.RbBackupIncrementale_Click);
            // 
            // label2
            // 
            this.label2.ForeColor = System.Drawing.Color.FromArgb(65, 65, 65);
            this.label2.Location = new System.Drawing.Point(18, 42);
            this.label2.Name = "label2";
            this.label2.Padding = new System.Windows.Forms.Padding(6, 0, 9, 0);
            this.label2.Size = new System.Drawing.Size(554, 144);
            this.label2.TabIndex = 2;
            this.label2.Text = resources.GetString("label2.Text");
            // 
            // pnlCompleto
            // 
            this.pnlCompleto.BackColor = System.Drawing.Color.White;
            this.pnlCompleto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.pnlCompleto.Controls.Add(this.label1);
            this.pnlCompleto.Controls.Add(this.RbBackupCompleto);
            this.pnlCompleto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlCompleto.Location = new System.Drawing.Point(3, 3);
            this.pnlCompleto.Margin = new System.Windows.Forms.Padding(0);
            this.pnlCompleto.Name = "pnlCompleto";
            this.pnlCompleto.Size = new System.Drawing.Size(583, 116);
            this.pnlCompleto.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.ForeColor = System.Drawing.Color.FromArgb(65, 65, 65);
            this.label1.Location = new System.Drawing.Point(18, 41);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(6, 0, 9, 0);
            this.label1.Size = new System.Drawing.Size(554, 68);
            this.label1.TabIndex = 1;
            this.label1.Text = resources.GetString("label1.Text");
            // 
            // RbBackupCompleto
            // 
            this.RbBackupCompleto.AutoCheck = false;
            this.RbBackupCompleto.AutoSize = true;
            this.RbBackupCompleto.Font = new System.Drawing.Font("Segoe UI", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RbBackupCompleto.ForeColor = System.Drawing.Color.FromArgb(3, 169, 244);
            this.RbBackupCompleto.Location = new System.Drawing.Point(8, 8);
            this.RbBackupCompleto.Name = "RbBackupCompleto";
            this.RbBackupCompleto.Size = new System.Drawing.Size(233, 25);
            this.RbBackupCompleto.TabIndex = 0;
            this.RbBackupCompleto.TabStop = true;
            this.RbBackupCompleto.Text = "Esegui un backup COMPLETO";
            this.RbBackupCompleto.UseVisualStyleBackColor = true;
            this.RbBackupCompleto.Click += new System.EventHandler(this.RbBackupCompleto_Click);
            // 
            // FormTipoBackup
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(589, 371);
            this.ControlBox = false;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormTipoBackup";
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.Text = "Scegli il tipo di backup";
            this.Load += new System.EventHandler(this.FormTipoBackup_Load);
            this.Shown += new System.EventHandler(this.FormTipoBackup_Shown);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel3.ResumeLayout(false);
            this.pnlIncrementale.ResumeLayout(false);
            this.pnlIncrementale.PerformLayout();
            this.pnlCompleto.ResumeLayout(false);
            this.pnlCompleto.PerformLayout();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.Panel panel3;
        private System.Windows.Forms.Panel pnlIncrementale;
        private System.Windows.Forms.Panel pnlCompleto;
        private System.Windows.Forms.Button BtnConferma;
        private System.Windows.Forms.Button BtnAnnulla;
        private System.Windows.Forms.RadioButton RbBackupIncrementale;
        private System.Windows.Forms.RadioButton RbBackupCompleto;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
    }
}
