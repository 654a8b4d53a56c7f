namespace Utilities
{
    partial class Relazione
    {
        /// <summary>
        /// Variabile di progettazione necessaria.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button _btnImporta;
        private System.Windows.Forms.Button _btnAbort;
        private RichTextEditor.RichTextControl rtbRelazione;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Relazione));
            this.panel1 = new System.Windows.Forms.Panel();
            this._btnImporta = new System.Windows.Forms.Button();
            this._btnAbort = new System.Windows.Forms.Button();
            this.rtbRelazione = new RichTextEditor.RichTextControl();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._btnImporta);
            this.panel1.Controls.Add(this._btnAbort);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 407);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(484, 30);
            this.panel1.TabIndex = 2;
            // 
            // _btnImporta
            // 
            this._btnImporta.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._btnImporta.Image = ((System.Drawing.Image)(resources.GetObject("_btnImporta.Image")));
            this._btnImporta.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnImporta.Location = new System.Drawing.Point(229, 3);
            this._btnImporta.Name = "_btnImporta";
            this._btnImporta.Size = new System.Drawing.Size(174, 24);
            this._btnImporta.TabIndex = 1;
            this._btnImporta.Text = "Importa documento generato";
            this._btnImporta.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnImporta.UseVisualStyleBackColor = true;
            this._btnImporta.Click += new System.EventHandler(this._btnImporta_Click);
            // 
            // _btnAbort
            // 
            this._btnAbort.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._btnAbort.Image = ((System.Drawing.Image)(resources.GetObject("_btnAbort.Image")));
            this._btnAbort.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnAbort.Location = new System.Drawing.Point(93, 3);
            this._btnAbort.Name = "_btnAbort";
            this._btnAbort.Size = new System.Drawing.Size(86, 24);
            this._btnAbort.TabIndex = 0;
            this._btnAbort.Text = "Annulla";
            this._btnAbort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnAbort.UseVisualStyleBackColor = true;
            this._btnAbort.Click += new System.EventHandler(this._btnAbort_Click);
            // 
            // rtbRelazione
            // 
            this.rtbRelazione.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.rtbRelazione.Location = new System.Drawing.Point(0, 0);
            this.rtbRelazione.Name = "rtbRelazione";
            this.rtbRelazione.OutputFileNameWithoutExt = null;
            this.rtbRelazione.OutputFolderPath = null;
            this.rtbRelazione.Size = new System.Drawing.Size(487, 407);
            this.rtbRelazione.TabIndex = 4;
            // 
            // Relazione
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 437);
            this.Controls.Add(this.rtbRelazione);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(500, 475);
            this.Name = "Relazione";
            this.Text = "Relazione di notificazione";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Shown += new System.EventHandler(this.Relazione_Shown);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
