namespace Utilities
{
    partial class FormCalcolaChecksum
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCalcolaChecksum));
            this.BtnBrowse = new System.Windows.Forms.Button();
            this.RbMd5 = new System.Windows.Forms.RadioButton();
            this.label1 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.RbSha256 = new System.Windows.Forms.RadioButton();
            this.label3 = new System.Windows.Forms.Label();
            this.TxtChecksum = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.Pb_Corretto = new System.Windows.Forms.PictureBox();
            this.Pb_Sbagliato = new System.Windows.Forms.PictureBox();
            this.ToolTip = new System.Windows.Forms.ToolTip();
            this.TxtFileInput = new WaterMarkTextBox();
            this.TxtChecksumConfronto = new WaterMarkTextBox();
            ((System.ComponentModel.ISupportInitialize)(this.Pb_Corretto)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.Pb_Sbagliato)).BeginInit();
            this.SuspendLayout();
            // 
            // BtnBrowse
            // 
            this.BtnBrowse.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnBrowse.Image = ((System.Drawing.Image)(resources.GetObject("BtnBrowse.Image")));
            this.BtnBrowse.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnBrowse.Location = new System.Drawing.Point(608, 29);
            this.BtnBrowse.Name = "BtnBrowse";
            this.BtnBrowse.Size = new System.Drawing.Size(75, 28);
            this.BtnBrowse.TabIndex = 9;
            this.BtnBrowse.Text = "Cambia";
            this.BtnBrowse.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnBrowse.UseVisualStyleBackColor = true;
            this.BtnBrowse.Click += new System.EventHandler(this.BtnBrowse_Click);
            // 
            // RbMd5
            // 
            this.RbMd5.AutoSize = true;
            this.RbMd5.Checked = true;
            this.RbMd5.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.RbMd5.Location = new System.Drawing.Point(244, 80);
            this.RbMd5.Name = "RbMd5";
            this.RbMd5.Size = new System.Drawing.Size(52, 19);
            this.RbMd5.TabIndex = 0;
            this.RbMd5.TabStop = true;
            this.RbMd5.Text = "MD5";
            this.RbMd5.UseVisualStyleBackColor = true;
            this.RbMd5.CheckedChanged += new System.EventHandler(this.RbMd5_CheckedChanged);
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(12, 12);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(272, 15);
            this.label1.TabIndex = 11;
            this.label1.Text = "File di cui verrà calcolato il checksum (Impronta):";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label2.Location = new System.Drawing.Point(12, 82);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(211, 15);
            this.label2.TabIndex = 12;
            this.label2.Text = "Selezionare la tipologia di checksum:\r\n";
            // 
            // RbSha256
            // 
            this.RbSha256.AutoSize = true;
            this.RbSha256.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.RbSha256.Location = new System.Drawing.Point(311, 80);
            this.RbSha256.Name = "RbSha256";
            this.RbSha256.Size = new System.Drawing.Size(74, 19);
            this.RbSha256.TabIndex = 13;
            this.RbSha256.Text = "SHA-256";
            this.RbSha256.UseVisualStyleBackColor = true;
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label3.Location = new System.Drawing.Point(12, 122);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(120, 15);
            this.label3.TabIndex = 15;
            this.label3.Text = "Checksum calcolata:\r\n";
            // 
            // TxtChecksum
            // 
            this.TxtChecksum.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TxtChecksum.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TxtChecksum.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TxtChecksum.Location = new System.Drawing.Point(138, 119);
            this.TxtChecksum.Name = "TxtChecksum";
            this.TxtChecksum.ReadOnly = true;
            this.TxtChecksum.Size = new System.Drawing.Size(506, 21);
            this.TxtChecksum.TabIndex = 16;
            this.TxtChecksum.TabStop = false;
            this.TxtChecksum.TextChanged += new System.EventHandler(this.TxtChecksum_TextChanged);
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.label4.Location = new System.Drawing.Point(12, 162);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(86, 15);
            this.label4.TabIndex = 17;
            this.label4.Text = "Confronta con:";
            // 
            // Pb_Corretto
            // 
            this.Pb_Corretto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Pb_Corretto.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.Pb_Corretto.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Pb_Corretto.BackgroundImage")));
            this.Pb_Corretto.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.Pb_Corretto.Location = new System.Drawing.Point(653, 155);
            this.Pb_Corretto.Name = "Pb_Corretto";
            this.Pb_Corretto.Size = new System.Drawing.Size(30, 30);
            this.Pb_Corretto.TabIndex = 19;
            this.Pb_Corretto.TabStop = false;
            this.ToolTip.SetToolTip(this.Pb_Corretto, "Le due checksum corrispondono!");
            this.Pb_Corretto.Visible = false;
            // 
            // Pb_Sbagliato
            // 
            this.Pb_Sbagliato.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.Pb_Sbagliato.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.Pb_Sbagliato.BackgroundImage = ((System.Drawing.Image)(resources.GetObject("Pb_Sbagliato.BackgroundImage")));
            this.Pb_Sbagliato.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.Pb_Sbagliato.Location = new System.Drawing.Point(653, 155);
            this.Pb_Sbagliato.Name = "Pb_Sbagliato";
            this.Pb_Sbagliato.Size = new System.Drawing.Size(30, 30);
            this.Pb_Sbagliato.TabIndex = 20;
            this.Pb_Sbagliato.TabStop = false;
            this.ToolTip.SetToolTip(this.Pb_Sbagliato, "Le due checksum NON corrispondono!");
            this.Pb_Sbagliato.Visible = false;
            // 
            // TxtFileInput
            // 
            this.TxtFileInput.AllowDrop = true;
            this.TxtFileInput.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TxtFileInput.BackColor = System.Drawing.Color.White;
            this.TxtFileInput.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.TxtFileInput.Location = new System.Drawing.Point(15, 33);
            this.TxtFileInput.Name = "TxtFileInput";
            this.TxtFileInput.ReadOnly = true;
            this.TxtFileInput.Size = new System.Drawing.Size(587, 20);
            this.TxtFileInput.TabIndex = 22;
            this.TxtFileInput.WaterMarkColor = System.Drawing.Color.Gray;
            this.TxtFileInput.WaterMarkText = "Selezionare un file o trascinarlo qui (Drag and drop)";
            this.TxtFileInput.TextChanged += new System.EventHandler(this.TxtFileInput_TextChanged);
            this.TxtFileInput.DragDrop += new System.Windows.Forms.DragEventHandler(this.TxtFileInput_DragDrop);
            this.TxtFileInput.DragEnter += new System.Windows.Forms.DragEventHandler(this.TxtFileInput_DragEnter);
            // 
            // TxtChecksumConfronto
            // 
            this.TxtChecksumConfronto.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right)));
            this.TxtChecksumConfronto.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.TxtChecksumConfronto.Location = new System.Drawing.Point(138, 159);
            this.TxtChecksumConfronto.Name = "TxtChecksumConfronto";
            this.TxtChecksumConfronto.Size = new System.Drawing.Size(506, 21);
            this.TxtChecksumConfronto.TabIndex = 21;
            this.TxtChecksumConfronto.WaterMarkColor = System.Drawing.Color.Gray;
            this.TxtChecksumConfronto.WaterMarkText = "Incollare qui un checksum (Impronta) per confrontarlo con quello calcolato";
            this.TxtChecksumConfronto.TextChanged += new System.EventHandler(this.TxtChecksum_TextChanged);
            // 
            // FormCalcolaChecksum
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.ClientSize = new System.Drawing.Size(694, 188);
            this.Controls.Add(this.TxtFileInput);
            this.Controls.Add(this.TxtChecksumConfronto);
            this.Controls.Add(this.label4);
            this.Controls.Add(this.TxtChecksum);
            this.Controls.Add(this.label3);
            this.Controls.Add(this.RbSha256);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.RbMd5);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.BtnBrowse);
            this.Controls.Add(this.Pb_Corretto);
            this.Controls.Add(this.Pb_Sbagliato);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(710, 226);
            this.Name = "FormCalcolaChecksum";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Utility di calcolo Checksum (Impronta)";
            ((System.ComponentModel.ISupportInitialize)(this.Pb_Corretto)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.Pb_Sbagliato)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button BtnBrowse;
        private System.Windows.Forms.RadioButton RbMd5;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.RadioButton RbSha256;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.TextBox TxtChecksum;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.PictureBox Pb_Corretto;
        private System.Windows.Forms.PictureBox Pb_Sbagliato;
        private System.Windows.Forms.ToolTip ToolTip;
        private WaterMarkTextBox TxtChecksumConfronto;
        private WaterMarkTextBox TxtFileInput;
    }
}
