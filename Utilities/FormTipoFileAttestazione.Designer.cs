namespace Utilities
{
    partial class FormTipoFileAttestazione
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormTipoFileAttestazione));
            this.LblPossibileModificarla = new System.Windows.Forms.Label();
            this.CmbTipoFile = new System.Windows.Forms.ComboBox();
            this.BtnConferma = new System.Windows.Forms.Button();
            this.LblSelezionare = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LblPossibileModificarla
            // 
            this.LblPossibileModificarla.Location = new System.Drawing.Point(17, 29);
            this.LblPossibileModificarla.Name = "LblPossibileModificarla";
            this.LblPossibileModificarla.Size = new System.Drawing.Size(328, 32);
            this.LblPossibileModificarla.TabIndex = 0;
            this.LblPossibileModificarla.Text = "Sarà comunque possibile modificarla in seguito cliccando sulle singole righe.";
            // 
            // CmbTipoFile
            // 
            this.CmbTipoFile.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbTipoFile.FormattingEnabled = true;
            this.CmbTipoFile.Location = new System.Drawing.Point(20, 78);
            this.CmbTipoFile.Name = "CmbTipoFile";
            this.CmbTipoFile.Size = new System.Drawing.Size(192, 21);
            this.CmbTipoFile.TabIndex = 1;
            // 
            // BtnConferma
            // 
            this.BtnConferma.Image = ((System.Drawing.Image)(resources.GetObject("BtnConferma.Image")));
            this.BtnConferma.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnConferma.Location = new System.Drawing.Point(258, 74);
            this.BtnConferma.Name = "BtnConferma";
            this.BtnConferma.Size = new System.Drawing.Size(84, 26);
            this.BtnConferma.TabIndex = 10;
            this.BtnConferma.Text = "Conferma";
            this.BtnConferma.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnConferma.UseVisualStyleBackColor = true;
            this.BtnConferma.Click += new System.EventHandler(this.BtnConferma_Click);
            // 
            // LblSelezionare
            // 
            this.LblSelezionare.AutoSize = true;
            this.LblSelezionare.Location = new System.Drawing.Point(17, 14);
            this.LblSelezionare.Name = "LblSelezionare";
            this.LblSelezionare.Size = new System.Drawing.Size(258, 13);
            this.LblSelezionare.TabIndex = 11;
            this.LblSelezionare.Text = "Selezionare la tipologia da impostare a tutti i file scelti.";
            // 
            // FormTipoFileAttestazione
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(357, 114);
            this.ControlBox = false;
            this.Controls.Add(this.LblSelezionare);
            this.Controls.Add(this.BtnConferma);
            this.Controls.Add(this.CmbTipoFile);
            this.Controls.Add(this.LblPossibileModificarla);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormTipoFileAttestazione";
            this.Padding = new System.Windows.Forms.Padding(14);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label LblPossibileModificarla;
        private System.Windows.Forms.ComboBox CmbTipoFile;
        private System.Windows.Forms.Button BtnConferma;
        private System.Windows.Forms.Label LblSelezionare;
    }
}
