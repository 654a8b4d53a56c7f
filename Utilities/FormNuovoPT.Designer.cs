namespace Utilities
{
    partial class FormNuovoPT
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNuovoPT));
            this.LblSelezionareTipologia = new System.Windows.Forms.Label();
            this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.RbAmministrativo = new System.Windows.Forms.RadioButton();
            this.RbTributario = new System.Windows.Forms.RadioButton();
            this.TxtDescrizione = new System.Windows.Forms.TextBox();
            this.BtnConferma = new System.Windows.Forms.Button();
            this.BtnAnnulla = new System.Windows.Forms.Button();
            this.LblDescrizione = new System.Windows.Forms.Label();
            this.PnlSceltaTipologia = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.PnlSceltaTipologia.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // LblSelezionareTipologia
            // 
            this.LblSelezionareTipologia.AutoSize = true;
            this.LblSelezionareTipologia.Location = new System.Drawing.Point(12, 21);
            this.LblSelezionareTipologia.Margin = new System.Windows.Forms.Padding(0);
            this.LblSelezionareTipologia.Name = "LblSelezionareTipologia";
            this.LblSelezionareTipologia.Size = new System.Drawing.Size(233, 13);
            this.LblSelezionareTipologia.TabIndex = 11;
            this.LblSelezionareTipologia.Text = "Selezionare la tipologia di documento da creare:";
            this.LblSelezionareTipologia.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            // 
            // RbAmministrativo
            // 
            this.RbAmministrativo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.RbAmministrativo.AutoSize = true;
            this.RbAmministrativo.Location = new System.Drawing.Point(308, 11);
            this.RbAmministrativo.Name = "RbAmministrativo";
            this.RbAmministrativo.Size = new System.Drawing.Size(139, 17);
            this.RbAmministrativo.TabIndex = 12;
            this.RbAmministrativo.TabStop = true;
            this.RbAmministrativo.Text = "Processo Amministrativo";
            this.RbAmministrativo.UseVisualStyleBackColor = true;
            this.RbAmministrativo.CheckedChanged += new System.EventHandler(this.RbAmministrativo_CheckedChanged);
            // 
            // RbTributario
            // 
            this.RbTributario.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.RbTributario.AutoSize = true;
            this.RbTributario.Location = new System.Drawing.Point(308, 29);
            this.RbTributario.Name = "RbTributario";
            this.RbTributario.Size = new System.Drawing.Size(116, 17);
            this.RbTributario.TabIndex = 13;
            this.RbTributario.TabStop = true;
            this.RbTributario.Text = "Processo Tributario";
            this.RbTributario.UseVisualStyleBackColor = true;
            this.RbTributario.CheckedChanged += new System.EventHandler(this.RbTributario_CheckedChanged);
            // 
            // TxtDescrizione
            // 
            this.TxtDescrizione.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top)));
            this.TxtDescrizione.Location = new System.Drawing.Point(308, 10);
            this.TxtDescrizione.MaxLength = 15;
            this.TxtDescrizione.Name = "TxtDescrizione";
            this.TxtDescrizione.Size = new System.Drawing.Size(170, 20);
            this.TxtDescrizione.TabIndex = 14;
            this.TxtDescrizione.TextChanged += new System.EventHandler(this.TxtDescrizione_TextChanged);
            // 
            // BtnConferma
            // 
            this.BtnConferma.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.BtnConferma.Image = ((System.Drawing.Image)(resources.GetObject("BtnConferma.Image")));
            this.BtnConferma.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnConferma.Location = new System.Drawing.Point(147, 51);
            this.BtnConferma.Name = "BtnConferma";
            this.BtnConferma.Size = new System.Drawing.Size(84, 26);
            this.BtnConferma.TabIndex = 10;
            this.BtnConferma.Text = "Conferma";
            this.BtnConferma.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnConferma.UseVisualStyleBackColor = true;
            this.BtnConferma.Click += new System.EventHandler(this.BtnConferma_Click);
            // 
            // BtnAnnulla
            // 
            this.BtnAnnulla.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom)));
            this.BtnAnnulla.Image = ((System.Drawing.Image)(resources.GetObject("BtnAnnulla.Image")));
            this.BtnAnnulla.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnAnnulla.Location = new System.Drawing.Point(268, 51);
            this.BtnAnnulla.Name = "BtnAnnulla";
            this.BtnAnnulla.Size = new System.Drawing.Size(84, 26);
            this.BtnAnnulla.TabIndex = 15;
            this.BtnAnnulla.Text = "Annulla";
            this.BtnAnnulla.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnAnnulla.UseVisualStyleBackColor = true;
            this.BtnAnnulla.Click += new System.EventHandler(this.BtnAnnulla_Click);
            // 
            // LblDescrizione
            // 
            this.LblDescrizione.AutoSize = true;
            this.LblDescrizione.Location = new System.Drawing.Point(12, 13);
            this.LblDescrizione.Name = "LblDescrizione";
            this.LblDescrizione.Size = new System.Drawing.Size(274, 13);
            this.LblDescrizione.TabIndex = 16;
            this.LblDescrizione.Text = "Inserire una breve descrizione (1-@MaxLength caratteri):";
            // 
            // PnlSceltaTipologia
            // 
            this.PnlSceltaTipologia.Controls.Add(this.RbAmministrativo);
            this.PnlSceltaTipologia.Controls.Add(this.LblSelezionareTipologia);
            this.PnlSceltaTipologia.Controls.Add(this.RbTributario);
            this.PnlSceltaTipologia.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlSceltaTipologia.Location = new System.Drawing.Point(0, 0);
            this.PnlSceltaTipologia.Name = "PnlSceltaTipologia";
            this.PnlSceltaTipologia.Size = new System.Drawing.Size(497, 55);
            this.PnlSceltaTipologia.TabIndex = 17;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.LblDescrizione);
            this.panel1.Controls.Add(this.TxtDescrizione);
            this.panel1.Controls.Add(this.BtnAnnulla);
            this.panel1.Controls.Add(this.BtnConferma);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 55);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(497, 89);
            this.panel1.TabIndex = 18;
            // 
            // FormNuovoPT
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.ClientSize = new System.Drawing.Size(497, 144);
            this.ControlBox = false;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.PnlSceltaTipologia);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormNuovoPT";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Shown += new System.EventHandler(this.FormNuovoPT_Shown);
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.PnlSceltaTipologia.ResumeLayout(false);
            this.PnlSceltaTipologia.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button BtnConferma;
        private System.Windows.Forms.Label LblSelezionareTipologia;
        private System.Windows.Forms.ErrorProvider ErrorProvider;
        private System.Windows.Forms.TextBox TxtDescrizione;
        private System.Windows.Forms.RadioButton RbTributario;
        private System.Windows.Forms.RadioButton RbAmministrativo;
        private System.Windows.Forms.Label LblDescrizione;
        private System.Windows.Forms.Button BtnAnnulla;
        private System.Windows.Forms.Panel PnlSceltaTipologia;
        private System.Windows.Forms.Panel panel1;
    }
}
