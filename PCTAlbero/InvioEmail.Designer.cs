namespace PCTAlbero
{
    partial class InvioEmail
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Pulisci le risorse in uso.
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(InvioEmail));
            this._tbMittente = new System.Windows.Forms.TextBox();
            this._tbEmailDestinatario = new System.Windows.Forms.TextBox();
            this._tbOggetto = new System.Windows.Forms.TextBox();
            this._tbAllegato1 = new System.Windows.Forms.TextBox();
            this._tbContenuto = new System.Windows.Forms.RichTextBox();
            this._lblMittente = new System.Windows.Forms.Label();
            this._lblContenuto = new System.Windows.Forms.Label();
            this._lblAllegato1 = new System.Windows.Forms.Label();
            this._lblOggetto = new System.Windows.Forms.Label();
            this._lblDestinatario = new System.Windows.Forms.Label();
            this._btnInvia = new System.Windows.Forms.Button();
            this._btnAnnulla = new System.Windows.Forms.Button();
            this._lblAllegato2 = new System.Windows.Forms.Label();
            this._tbAllegato2 = new System.Windows.Forms.TextBox();
            this._lblEsitoInvio = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this._lblUfficioGiudiziario = new System.Windows.Forms.Label();
            this.TimerEmailUfficio = new System.Windows.Forms.Timer(this.components);
            this.SuspendLayout();
            // 
            // _tbMittente
            // 
            this._tbMittente.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbMittente.Location = new System.Drawing.Point(108, 31);
            this._tbMittente.Name = "_tbMittente";
            this._tbMittente.ReadOnly = true;
            this._tbMittente.Size = new System.Drawing.Size(399, 20);
            this._tbMittente.TabIndex = 0;
            // 
            // _tbEmailDestinatario
            // 
            this._tbEmailDestinatario.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbEmailDestinatario.Location = new System.Drawing.Point(108, 68);
            this._tbEmailDestinatario.Name = "_tbEmailDestinatario";
            this._tbEmailDestinatario.Size = new System.Drawing.Size(399, 20);
            this._tbEmailDestinatario.TabIndex = 1;
            this._tbEmailDestinatario.TextChanged += new System.EventHandler(this._tbEmailDestinatario_TextChanged);
            // 
            // _tbOggetto
            // 
            this._tbOggetto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbOggetto.Location = new System.Drawing.Point(108, 142);
            this._tbOggetto.MaxLength = 225;
            this._tbOggetto.Name = "_tbOggetto";
            this._tbOggetto.Size = new System.Drawing.Size(399, 20);
            this._tbOggetto.TabIndex = 2;
            // 
            // _tbAllegato1
            // 
            this._tbAllegato1.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbAllegato1.Location = new System.Drawing.Point(108, 179);
            this._tbAllegato1.Name = "_tbAllegato1";
            this._tbAllegato1.ReadOnly = true;
            this._tbAllegato1.Size = new System.Drawing.Size(399, 20);
            this._tbAllegato1.TabIndex = 3;
            // 
            // _tbContenuto
            // 
            this._tbContenuto.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbContenuto.Location = new System.Drawing.Point(108, 253);
            this._tbContenuto.Name = "_tbContenuto";
            this._tbContenuto.Size = new System.Drawing.Size(399, 176);
            this._tbContenuto.TabIndex = 4;
            this._tbContenuto.Text = "";
            // 
            // _lblMittente
            // 
            this._lblMittente.AutoSize = true;
            this._lblMittente.Location = new System.Drawing.Point(27, 34);
            this._lblMittente.Name = "_lblMittente";
            this._lblMittente.Size = new System.Drawing.Size(48, 13);
            this._lblMittente.TabIndex = 5;
            this._lblMittente.Text = "Mittente:";
            // 
            // _lblContenuto
            // 
            this._lblContenuto.AutoSize = true;
            this._lblContenuto.Location = new System.Drawing.Point(27, 256);
            this._lblContenuto.Name = "_lblContenuto";
            this._lblContenuto.Size = new System.Drawing.Size(59, 13);
            this._lblContenuto.TabIndex = 7;
            this._lblContenuto.Text = "Contenuto:";
            // 
            // _lblAllegato1
            // 
            this._lblAllegato1.AutoSize = true;
            this._lblAllegato1.Location = new System.Drawing.Point(27, 182);
            this._lblAllegato1.Name = "_lblAllegato1";
            this._lblAllegato1.Size = new System.Drawing.Size(57, 13);
            this._lblAllegato1.TabIndex = 8;
            this._lblAllegato1.Text = "Allegato 1:";
            // 
            // _lblOggetto
            // 
            this._lblOggetto.AutoSize = true;
            this._lblOggetto.Location = new System.Drawing.Point(27, 145);
            this._lblOggetto.Name = "_lblOggetto";
            this._lblOggetto.Size = new System.Drawing.Size(48, 13);
            this._lblOggetto.TabIndex = 9;
            this._lblOggetto.Text = "Oggetto:";
            // 
            // _lblDestinatario
            // 
            this._lblDestinatario.AutoSize = true;
            this._lblDestinatario.Location = new System.Drawing.Point(27, 71);
            this._lblDestinatario.Name = "_lblDestinatario";
            this._lblDestinatario.Size = new System.Drawing.Size(66, 13);
            this._lblDestinatario.TabIndex = 10;
            this._lblDestinatario.Text = "Destinatario:";
            // 
            // _btnInvia
            // 
            this._btnInvia.Image = ((System.Drawing.Image)(resources.GetObject("_btnInvia.Image")));
            this._btnInvia.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnInvia.Location = new System.Drawing.Point(272, 437);
            this._btnInvia.Name = "_btnInvia";
            this._btnInvia.Size = new System.Drawing.Size(85, 34);
            this._btnInvia.TabIndex = 11;
            this._btnInvia.Text = "Invia";
            this._btnInvia.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnInvia.UseVisualStyleBackColor = true;
            this._btnInvia.Click += new System.EventHandler(this._btnInvia_Click);
            // 
            // _btnAnnulla
            // 
            this._btnAnnulla.Image = ((System.Drawing.Image)(resources.GetObject("_btnAnnulla.Image")));
            this._btnAnnulla.ImageAlign = System.Drawing.ContentAlignment.TopLeft;
            this._btnAnnulla.Location = new System.Drawing.Point(179, 437);
            this._btnAnnulla.Name = "_btnAnnulla";
            this._btnAnnulla.Size = new System.Drawing.Size(85, 34);
            this._btnAnnulla.TabIndex = 12;
            this._btnAnnulla.Text = "Annulla";
            this._btnAnnulla.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnAnnulla.UseVisualStyleBackColor = true;
            this._btnAnnulla.Click += new System.EventHandler(this._btnAnnulla_Click);
            // 
            // _lblAllegato2
            // 
            this._lblAllegato2.AutoSize = true;
            this._lblAllegato2.Location = new System.Drawing.Point(27, 217);
            this._lblAllegato2.Name = "_lblAllegato2";
            this._lblAllegato2.Size = new System.Drawing.Size(57, 13);
            this._lblAllegato2.TabIndex = 14;
            this._lblAllegato2.Text = "Allegato 2:";
            // 
            // _tbAllegato2
            // 
            this._tbAllegato2.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this._tbAllegato2.Location = new System.Drawing.Point(108, 214);
            this._tbAllegato2.Name = "_tbAllegato2";
            this._tbAllegato2.ReadOnly = true;
            this._tbAllegato2.Size = new System.Drawing.Size(399, 20);
            this._tbAllegato2.TabIndex = 13;
            // 
            // _lblEsitoInvio
            // 
            this._lblEsitoInvio.AutoSize = true;
            this._lblEsitoInvio.Location = new System.Drawing.Point(361, 450);
            this._lblEsitoInvio.Name = "_lblEsitoInvio";
            this._lblEsitoInvio.Size = new System.Drawing.Size(0, 13);
            this._lblEsitoInvio.TabIndex = 15;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(27, 108);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(40, 13);
            this.label1.TabIndex = 16;
            this.label1.Text = "Ufficio:";
            // 
            // _lblUfficioGiudiziario
            // 
            this._lblUfficioGiudiziario.AutoSize = true;
            this._lblUfficioGiudiziario.Location = new System.Drawing.Point(109, 108);
            this._lblUfficioGiudiziario.Name = "_lblUfficioGiudiziario";
            this._lblUfficioGiudiziario.Size = new System.Drawing.Size(348, 13);
            this._lblUfficioGiudiziario.TabIndex = 17;
            this._lblUfficioGiudiziario.Text = "Nome Ufficio Giudiziario di destinazione (Es. Tribunale ordinario di Roma)";
            // 
            // TimerEmailUfficio
            // 
            this.TimerEmailUfficio.Interval = 500;
            this.TimerEmailUfficio.Tick += new System.EventHandler(this.TimerEmailUfficio_Tick);
            // 
            // InvioEmail
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(534, 477);
            this.Controls.Add(this._lblUfficioGiudiziario);
            this.Controls.Add(this.label1);
            this.Controls.Add(this._lblEsitoInvio);
            this.Controls.Add(this._lblAllegato2);
            this.Controls.Add(this._tbAllegato2);
            this.Controls.Add(this._btnAnnulla);
            this.Controls.Add(this._btnInvia);
            this.Controls.Add(this._lblDestinatario);
            this.Controls.Add(this._lblOggetto);
            this.Controls.Add(this._lblAllegato1);
            this.Controls.Add(this._lblContenuto);
            this.Controls.Add(this._lblMittente);
            this.Controls.Add(this._tbContenuto);
            this.Controls.Add(this._tbAllegato1);
            this.Controls.Add(this._tbOggetto);
            this.Controls.Add(this._tbEmailDestinatario);
            this.Controls.Add(this._tbMittente);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximumSize = new System.Drawing.Size(550, 515);
            this.MinimumSize = new System.Drawing.Size(550, 515);
            this.Name = "InvioEmail";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Invio e-mail PCT";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox _tbMittente;
        private System.Windows.Forms.TextBox _tbEmailDestinatario;
        private System.Windows.Forms.TextBox _tbOggetto;
        private System.Windows.Forms.TextBox _tbAllegato1;
        private System.Windows.Forms.RichTextBox _tbContenuto;
        private System.Windows.Forms.Label _lblMittente;
        private System.Windows.Forms.Label _lblContenuto;
        private System.Windows.Forms.Label _lblAllegato1;
        private System.Windows.Forms.Label _lblOggetto;
        private System.Windows.Forms.Label _lblDestinatario;
        private System.Windows.Forms.Button _btnInvia;
        private System.Windows.Forms.Button _btnAnnulla;
        private System.Windows.Forms.Label _lblAllegato2;
        private System.Windows.Forms.TextBox _tbAllegato2;
        private System.Windows.Forms.Label _lblEsitoInvio;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label _lblUfficioGiudiziario;
        private System.Windows.Forms.Timer TimerEmailUfficio;
    }
}
