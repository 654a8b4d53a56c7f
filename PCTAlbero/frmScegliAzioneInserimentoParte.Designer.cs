namespace PCTAlbero
{
    partial class frmScegliAzioneInserimentoParte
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
            this._btnInsert = new System.Windows.Forms.Button();
            this._btnUpdate = new System.Windows.Forms.Button();
            this._btnCancel = new System.Windows.Forms.Button();
            this._lblText = new System.Windows.Forms.Label();
            this._lblCognome = new System.Windows.Forms.Label();
            this._lblCodFiscale = new System.Windows.Forms.Label();
            this._lblNome = new System.Windows.Forms.Label();
            this._lblAction = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // _btnInsert
            // 
            this._btnInsert.Location = new System.Drawing.Point(38, 124);
            this._btnInsert.Name = "_btnInsert";
            this._btnInsert.Size = new System.Drawing.Size(286, 23);
            this._btnInsert.TabIndex = 0;
            this._btnInsert.Text = "Inserire un nuovo contatto in rubrica";
            this._btnInsert.UseVisualStyleBackColor = true;
            this._btnInsert.Click += new System.EventHandler(this._btnInsert_Click);
            // 
            // _btnUpdate
            // 
            this._btnUpdate.Location = new System.Drawing.Point(38, 148);
            this._btnUpdate.Name = "_btnUpdate";
            this._btnUpdate.Size = new System.Drawing.Size(286, 23);
            this._btnUpdate.TabIndex = 1;
            this._btnUpdate.Text = "Aggiornare il contatto esistente";
            this._btnUpdate.UseVisualStyleBackColor = true;
            this._btnUpdate.Click += new System.EventHandler(this._btnUpdate_Click);
            // 
            // _btnCancel
            // 
            this._btnCancel.Location = new System.Drawing.Point(38, 172);
            this._btnCancel.Name = "_btnCancel";
            this._btnCancel.Size = new System.Drawing.Size(286, 23);
            this._btnCancel.TabIndex = 2;
            this._btnCancel.Text = "Annullare l\'operazione";
            this._btnCancel.UseVisualStyleBackColor = true;
            this._btnCancel.Click += new System.EventHandler(this._btnCancel_Click);
            // 
            // _lblText
            // 
            this._lblText.AutoSize = true;
            this._lblText.Location = new System.Drawing.Point(37, 20);
            this._lblText.Name = "_lblText";
            this._lblText.Size = new System.Drawing.Size(236, 13);
            this._lblText.TabIndex = 3;
            this._lblText.Text = "Nella rubrica è già presente la parte/controparte:";
            // 
            // _lblCognome
            // 
            this._lblCognome.AutoSize = true;
            this._lblCognome.Location = new System.Drawing.Point(37, 43);
            this._lblCognome.Name = "_lblCognome";
            this._lblCognome.Size = new System.Drawing.Size(58, 13);
            this._lblCognome.TabIndex = 4;
            this._lblCognome.Text = "Cognome: ";
            // 
            // _lblCodFiscale
            // 
            this._lblCodFiscale.AutoSize = true;
            this._lblCodFiscale.Location = new System.Drawing.Point(37, 75);
            this._lblCodFiscale.Name = "_lblCodFiscale";
            this._lblCodFiscale.Size = new System.Drawing.Size(117, 13);
            this._lblCodFiscale.TabIndex = 5;
            this._lblCodFiscale.Text = "Codice Fiscale / P.IVA:";
            // 
            // _lblNome
            // 
            this._lblNome.AutoSize = true;
            this._lblNome.Location = new System.Drawing.Point(37, 59);
            this._lblNome.Name = "_lblNome";
            this._lblNome.Size = new System.Drawing.Size(41, 13);
            this._lblNome.TabIndex = 6;
            this._lblNome.Text = "Nome: ";
            // 
            // _lblAction
            // 
            this._lblAction.AutoSize = true;
            this._lblAction.Location = new System.Drawing.Point(37, 97);
            this._lblAction.Name = "_lblAction";
            this._lblAction.Size = new System.Drawing.Size(144, 13);
            this._lblAction.TabIndex = 7;
            this._lblAction.Text = "Come si desidera procedere?";
            // 
            // frmScegliAzioneInserimentoParte
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(359, 209);
            this.Controls.Add(this._lblAction);
            this.Controls.Add(this._lblNome);
            this.Controls.Add(this._lblCodFiscale);
            this.Controls.Add(this._lblCognome);
            this.Controls.Add(this._lblText);
            this.Controls.Add(this._btnCancel);
            this.Controls.Add(this._btnUpdate);
            this.Controls.Add(this._btnInsert);
            this.Name = "frmScegliAzioneInserimentoParte";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Modifica dati rubrica";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button _btnInsert;
        private System.Windows.Forms.Button _btnUpdate;
        private System.Windows.Forms.Button _btnCancel;
        private System.Windows.Forms.Label _lblText;
        private System.Windows.Forms.Label _lblCognome;
        private System.Windows.Forms.Label _lblCodFiscale;
        private System.Windows.Forms.Label _lblNome;
        private System.Windows.Forms.Label _lblAction;
    }
}
