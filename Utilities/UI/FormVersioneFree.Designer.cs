namespace Utilities.UI
{
    partial class FormVersioneFree
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Codice generato da Progettazione Windows Form

        /// <summary>
        /// Metodo necessario per il supporto della finestra di progettazione. Non modificare
        /// il contenuto del metodo con l'editor di codice.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormVersioneFree));
			this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			this.LblPerInformazioni = new System.Windows.Forms.Label();
			this.LblGratuita = new System.Windows.Forms.Label();
			this.LblDescrizione = new System.Windows.Forms.Label();
			this.LblFunzionalita = new System.Windows.Forms.Label();
			this.BtnChiudi = new System.Windows.Forms.Button();
			this.LblLinkSito = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.tableLayoutPanel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			this.tableLayoutPanel1.ColumnCount = 1;
			this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			this.tableLayoutPanel1.Controls.Add(this.LblPerInformazioni, 0, 4);
			this.tableLayoutPanel1.Controls.Add(this.LblGratuita, 0, 3);
			this.tableLayoutPanel1.Controls.Add(this.LblDescrizione, 0, 1);
			this.tableLayoutPanel1.Controls.Add(this.LblFunzionalita, 0, 0);
			this.tableLayoutPanel1.Controls.Add(this.BtnChiudi, 0, 6);
			this.tableLayoutPanel1.Controls.Add(this.LblLinkSito, 0, 5);
			this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 2);
			this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			this.tableLayoutPanel1.Name = "tableLayoutPanel1";
			this.tableLayoutPanel1.RowCount = 7;
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 100F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 10F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 25F));
			this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 15F));
			this.tableLayoutPanel1.Size = new System.Drawing.Size(315, 275);
			this.tableLayoutPanel1.TabIndex = 37;
			// 
			// LblPerInformazioni
			// 
			this.LblPerInformazioni.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LblPerInformazioni.Location = new System.Drawing.Point(3, 175);
			this.LblPerInformazioni.Name = "LblPerInformazioni";
			this.LblPerInformazioni.Size = new System.Drawing.Size(309, 45);
			this.LblPerInformazioni.TabIndex = 42;
			this.LblPerInformazioni.Text = "Per informazioni sull’attivazione di tutte le funzionalità visitare il sito web a" +
				"genda legale elettronica o contattare il numero verde 800.000.000";
			this.LblPerInformazioni.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
			// 
			// LblGratuita
			// 
			this.LblGratuita.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LblGratuita.Location = new System.Drawing.Point(3, 135);
			this.LblGratuita.Name = "LblGratuita";
			this.LblGratuita.Size = new System.Drawing.Size(309, 40);
			this.LblGratuita.TabIndex = 38;
			this.LblGratuita.Text = "Questa versione, riservata all’Associazione Forense Esempio, contiene: Redattore" +
				" Atti, Modulo Gestione p.e.c., Modulo Notificazioni a mezzo p.e.c.";
			this.LblGratuita.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// LblDescrizione
			// 
			this.LblDescrizione.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LblDescrizione.Location = new System.Drawing.Point(3, 25);
			this.LblDescrizione.Name = "LblDescrizione";
			this.LblDescrizione.Size = new System.Drawing.Size(309, 100);
			this.LblDescrizione.TabIndex = 37;
			this.LblDescrizione.Text = "Il pannello agenda permette di accendere al calendario degli appuntamenti, scaden" +
				"ze, ecc. Se anche questa label fosse molto piu\' lunga comunque ci starebbe.";
			this.LblDescrizione.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// LblFunzionalita
			// 
			this.LblFunzionalita.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LblFunzionalita.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LblFunzionalita.ForeColor = System.Drawing.Color.Red;
			this.LblFunzionalita.Location = new System.Drawing.Point(3, 0);
			this.LblFunzionalita.Name = "LblFunzionalita";
			this.LblFunzionalita.Size = new System.Drawing.Size(309, 25);
			this.LblFunzionalita.TabIndex = 36;
			this.LblFunzionalita.Text = "AGENDA";
			this.LblFunzionalita.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// BtnChiudi
			// 
			this.BtnChiudi.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.BtnChiudi.Location = new System.Drawing.Point(120, 248);
			this.BtnChiudi.Name = "BtnChiudi";
			this.BtnChiudi.Size = new System.Drawing.Size(75, 23);
			this.BtnChiudi.TabIndex = 40;
			this.BtnChiudi.Text = "CHIUDI";
			this.BtnChiudi.UseVisualStyleBackColor = true;
			this.BtnChiudi.Click += new System.EventHandler(this.BtnChiudi_Click);
			// 
			// LblLinkSito
			// 
			this.LblLinkSito.Cursor = System.Windows.Forms.Cursors.Hand;
			this.LblLinkSito.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LblLinkSito.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Underline, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LblLinkSito.ForeColor = System.Drawing.Color.Blue;
			this.LblLinkSito.Location = new System.Drawing.Point(3, 220);
			this.LblLinkSito.Name = "LblLinkSito";
			this.LblLinkSito.Size = new System.Drawing.Size(309, 25);
			this.LblLinkSito.TabIndex = 41;
			this.LblLinkSito.Text = "Vai al sito web di Agenda Legale Elettronica";
			this.LblLinkSito.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.LblLinkSito.Click += new System.EventHandler(this.LblLinkSito_Click);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Black;
			this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
			this.panel1.Location = new System.Drawing.Point(3, 128);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(309, 1);
			this.panel1.TabIndex = 43;
			// 
			// FormVersioneFree
			// 
			this.AcceptButton = this.BtnChiudi;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			this.ClientSize = new System.Drawing.Size(315, 275);
			this.ControlBox = false;
			this.Controls.Add(this.tableLayoutPanel1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximumSize = new System.Drawing.Size(331, 313);
			this.MinimumSize = new System.Drawing.Size(331, 313);
			this.Name = "FormVersioneFree";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "REDATTORE ATTI";
			this.tableLayoutPanel1.ResumeLayout(false);
			this.ResumeLayout(false);
        }

        #endregion

        #region ATTRIBUTI

        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        /// <summary>
        /// The constructor always overwrites this text according to the product returned by
        /// Licenza.
        /// </summary>
        internal System.Windows.Forms.Label LblGratuita;
        internal System.Windows.Forms.Label LblDescrizione;
        internal System.Windows.Forms.Label LblFunzionalita;
        internal System.Windows.Forms.Button BtnChiudi;
        internal System.Windows.Forms.Label LblLinkSito;
        internal System.Windows.Forms.Label LblPerInformazioni;
        /// <summary>
        /// One-pixel black line in the 10 px row between the description and the edition text.
        /// </summary>
        private System.Windows.Forms.Panel panel1;

        #endregion
    }
}
