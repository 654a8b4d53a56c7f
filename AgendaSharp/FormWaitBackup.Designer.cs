namespace AgendaSharp {
    partial class FormWaitBackup {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWaitBackup));
            this.PB_ImageWaiting = new System.Windows.Forms.PictureBox();
            this.B_Chiudi = new System.Windows.Forms.Button();
            this.txtLog = new System.Windows.Forms.TextBox();
            this.lblInCorso = new System.Windows.Forms.Label();
            this.tmrChiusuraAutomatica = new System.Windows.Forms.Timer(this.components);
            this.pbarBackup = new System.Windows.Forms.ProgressBar();
            this.lblErrore = new System.Windows.Forms.Label();
            this.lblTerminato = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PB_ImageWaiting)).BeginInit();
            this.SuspendLayout();
            // 
            // PB_ImageWaiting
            // 
            this.PB_ImageWaiting.Image = ((System.Drawing.Image)(resources.GetObject("PB_ImageWaiting.Image")));
            this.PB_ImageWaiting.Location = new System.Drawing.Point(477, 189);
            this.PB_ImageWaiting.Name = "PB_ImageWaiting";
            this.PB_ImageWaiting.Size = new System.Drawing.Size(55, 55);
            this.PB_ImageWaiting.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PB_ImageWaiting.TabIndex = 5;
            this.PB_ImageWaiting.TabStop = false;
            this.PB_ImageWaiting.Visible = false;
            // 
            // B_Chiudi
            // 
            this.B_Chiudi.Enabled = false;
            this.B_Chiudi.Location = new System.Drawing.Point(444, 11);
            this.B_Chiudi.Name = "B_Chiudi";
            this.B_Chiudi.Size = new System.Drawing.Size(90, 25);
            this.B_Chiudi.TabIndex = 6;
            this.B_Chiudi.Text = "Chiudi";
            this.B_Chiudi.UseVisualStyleBackColor = true;
            this.B_Chiudi.Click += new System.EventHandler(this.B_Chiudi_Click);
            // 
            // txtLog
            // 
            this.txtLog.BackColor = System.Drawing.Color.White;
            this.txtLog.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtLog.Location = new System.Drawing.Point(9, 91);
            this.txtLog.Multiline = true;
            this.txtLog.Name = "txtLog";
            this.txtLog.ReadOnly = true;
            this.txtLog.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
            this.txtLog.Size = new System.Drawing.Size(525, 153);
            this.txtLog.TabIndex = 7;
            // 
            // lblInCorso
            // 
            this.lblInCorso.AutoEllipsis = true;
            this.lblInCorso.AutoSize = true;
            this.lblInCorso.Location = new System.Drawing.Point(9, 42);
            this.lblInCorso.Name = "lblInCorso";
            this.lblInCorso.Size = new System.Drawing.Size(299, 15);
            this.lblInCorso.TabIndex = 8;
            this.lblInCorso.Text = "Attendere il completamento della procedura di backup.";
            this.lblInCorso.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblInCorso.UseMnemonic = false;
            // 
            // tmrChiusuraAutomatica
            // 
            this.tmrChiusuraAutomatica.Interval = 1000;
            this.tmrChiusuraAutomatica.Tick += new System.EventHandler(this.TmrChiusuraAutomatica_Tick);
            // 
            // pbarBackup
            // 
            this.pbarBackup.Location = new System.Drawing.Point(9, 64);
            this.pbarBackup.Maximum = 6;
            this.pbarBackup.Name = "pbarBackup";
            this.pbarBackup.Size = new System.Drawing.Size(525, 23);
            this.pbarBackup.Step = 1;
            this.pbarBackup.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            this.pbarBackup.TabIndex = 10;
            // 
            // lblErrore
            // 
            this.lblErrore.AutoEllipsis = true;
            this.lblErrore.AutoSize = true;
            this.lblErrore.ForeColor = System.Drawing.Color.Red;
            this.lblErrore.Location = new System.Drawing.Point(11, 42);
            this.lblErrore.Name = "lblErrore";
            this.lblErrore.Size = new System.Drawing.Size(155, 15);
            this.lblErrore.TabIndex = 11;
            this.lblErrore.Text = "Backup terminato con errori";
            this.lblErrore.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblErrore.UseMnemonic = false;
            this.lblErrore.Visible = false;
            // 
            // lblTerminato
            // 
            this.lblTerminato.AutoSize = true;
            this.lblTerminato.BackColor = System.Drawing.Color.Transparent;
            this.lblTerminato.Location = new System.Drawing.Point(11, 42);
            this.lblTerminato.Name = "lblTerminato";
            this.lblTerminato.Size = new System.Drawing.Size(179, 15);
            this.lblTerminato.TabIndex = 12;
            this.lblTerminato.Text = "Backup terminato correttamente";
            this.lblTerminato.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblTerminato.UseMnemonic = false;
            // 
            // label1
            // 
            this.label1.AutoEllipsis = true;
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 14.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(9, 6);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(143, 25);
            this.label1.TabIndex = 13;
            this.label1.Text = "Backup Agenda";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.label1.UseMnemonic = false;
            // 
            // FormWaitBackup
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.AutoSize = true;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(540, 249);
            this.ControlBox = false;
            this.Controls.Add(this.label1);
            this.Controls.Add(this.lblTerminato);
            this.Controls.Add(this.lblErrore);
            this.Controls.Add(this.PB_ImageWaiting);
            this.Controls.Add(this.lblInCorso);
            this.Controls.Add(this.pbarBackup);
            this.Controls.Add(this.txtLog);
            this.Controls.Add(this.B_Chiudi);
            this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormWaitBackup";
            this.Padding = new System.Windows.Forms.Padding(6);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "BACKUP AGENDA";
            this.Shown += new System.EventHandler(this.FormWaitBackup_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.PB_ImageWaiting)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion
    }
}
