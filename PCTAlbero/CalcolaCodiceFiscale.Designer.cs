namespace PCTAlbero
{
    partial class CalcolaCodiceFiscale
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
            this.txtNome = new System.Windows.Forms.TextBox();
            this.txtCognome = new System.Windows.Forms.TextBox();
            this.dataNascita = new System.Windows.Forms.DateTimePicker();
            this.cmbProvince = new System.Windows.Forms.ComboBox();
            this.cmbComuni = new System.Windows.Forms.ComboBox();
            this.btnCalcola = new System.Windows.Forms.Button();
            this.btnImporta = new System.Windows.Forms.Button();
            this.txtCodiceFiscale = new System.Windows.Forms.TextBox();
            this.btnAnnulla = new System.Windows.Forms.Button();
            this.rdbMaschio = new System.Windows.Forms.RadioButton();
            this.rdbFemmina = new System.Windows.Forms.RadioButton();
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label2 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label3 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label4 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label lblCitta = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label5 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(14, 27);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(39, 14);
            label1.TabIndex = 0;
            label1.Text = "Nome";
            // 
            // label2
            // 
            label2.AutoSize = true;
            label2.Location = new System.Drawing.Point(14, 55);
            label2.Name = "label2";
            label2.Size = new System.Drawing.Size(59, 14);
            label2.TabIndex = 2;
            label2.Text = "Cognome";
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(14, 113);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(86, 14);
            label3.TabIndex = 4;
            label3.Text = "Data di nascita";
            // 
            // label4
            // 
            label4.AutoSize = true;
            label4.Location = new System.Drawing.Point(14, 140);
            label4.Name = "label4";
            label4.Size = new System.Drawing.Size(54, 14);
            label4.TabIndex = 6;
            label4.Text = "Provincia";
            // 
            // lblCitta
            // 
            lblCitta.AutoSize = true;
            lblCitta.Location = new System.Drawing.Point(14, 169);
            lblCitta.Name = "lblCitta";
            lblCitta.Size = new System.Drawing.Size(32, 14);
            lblCitta.TabIndex = 8;
            lblCitta.Text = "Città";
            // 
            // label5
            // 
            label5.AutoSize = true;
            label5.Location = new System.Drawing.Point(13, 85);
            label5.Name = "label5";
            label5.Size = new System.Drawing.Size(38, 14);
            label5.TabIndex = 15;
            label5.Text = "Sesso";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(14, 270);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(83, 14);
            label6.TabIndex = 12;
            label6.Text = "Codice fiscale:";
            // 
            // txtNome
            // 
            this.txtNome.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtNome.Location = new System.Drawing.Point(111, 24);
            this.txtNome.MaxLength = 50;
            this.txtNome.Name = "txtNome";
            this.txtNome.Size = new System.Drawing.Size(237, 22);
            this.txtNome.TabIndex = 1;
            // 
            // txtCognome
            // 
            this.txtCognome.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCognome.Location = new System.Drawing.Point(111, 52);
            this.txtCognome.MaxLength = 50;
            this.txtCognome.Name = "txtCognome";
            this.txtCognome.Size = new System.Drawing.Size(237, 22);
            this.txtCognome.TabIndex = 5;
            // 
            // dataNascita
            // 
            this.dataNascita.Location = new System.Drawing.Point(111, 109);
            this.dataNascita.MinDate = new System.DateTime(1900, 1, 1, 0, 0, 0, 0);
            this.dataNascita.Name = "dataNascita";
            this.dataNascita.Size = new System.Drawing.Size(237, 22);
            this.dataNascita.TabIndex = 20;
            // 
            // cmbProvince
            // 
            this.cmbProvince.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.cmbProvince.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbProvince.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbProvince.FormattingEnabled = true;
            this.cmbProvince.Location = new System.Drawing.Point(111, 137);
            this.cmbProvince.Name = "cmbProvince";
            this.cmbProvince.Size = new System.Drawing.Size(237, 22);
            this.cmbProvince.TabIndex = 25;
            this.cmbProvince.SelectedIndexChanged += new System.EventHandler(this.cmbProvince_SelectedIndexChanged);
            // 
            // cmbComuni
            // 
            this.cmbComuni.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.Suggest;
            this.cmbComuni.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.cmbComuni.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbComuni.FormattingEnabled = true;
            this.cmbComuni.Location = new System.Drawing.Point(111, 166);
            this.cmbComuni.Name = "cmbComuni";
            this.cmbComuni.Size = new System.Drawing.Size(237, 22);
            this.cmbComuni.TabIndex = 30;
            this.cmbComuni.SelectedIndexChanged += new System.EventHandler(this.cmbComuni_SelectedIndexChanged);
            // 
            // btnCalcola
            // 
            this.btnCalcola.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.btnCalcola.Location = new System.Drawing.Point(138, 208);
            this.btnCalcola.Name = "btnCalcola";
            this.btnCalcola.Size = new System.Drawing.Size(91, 37);
            this.btnCalcola.TabIndex = 35;
            this.btnCalcola.Text = "Calcola!";
            this.btnCalcola.UseVisualStyleBackColor = true;
            this.btnCalcola.Click += new System.EventHandler(this._btnCalcola_Click);
            // 
            // btnImporta
            // 
            this.btnImporta.Enabled = false;
            this.btnImporta.Location = new System.Drawing.Point(94, 306);
            this.btnImporta.Name = "btnImporta";
            this.btnImporta.Size = new System.Drawing.Size(81, 32);
            this.btnImporta.TabIndex = 50;
            this.btnImporta.Text = "Importa";
            this.btnImporta.UseVisualStyleBackColor = true;
            this.btnImporta.Click += new System.EventHandler(this._btnImporta_Click);
            // 
            // txtCodiceFiscale
            // 
            this.txtCodiceFiscale.BackColor = System.Drawing.Color.Pink;
            this.txtCodiceFiscale.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCodiceFiscale.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCodiceFiscale.Location = new System.Drawing.Point(111, 264);
            this.txtCodiceFiscale.MaxLength = 20;
            this.txtCodiceFiscale.Name = "txtCodiceFiscale";
            this.txtCodiceFiscale.ReadOnly = true;
            this.txtCodiceFiscale.Size = new System.Drawing.Size(237, 26);
            this.txtCodiceFiscale.TabIndex = 40;
            this.txtCodiceFiscale.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.txtCodiceFiscale.TextChanged += new System.EventHandler(this._txtCF_TextChanged);
            // 
            // btnAnnulla
            // 
            this.btnAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnnulla.Location = new System.Drawing.Point(190, 306);
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Size = new System.Drawing.Size(81, 33);
            this.btnAnnulla.TabIndex = 45;
            this.btnAnnulla.Text = "Annulla";
            this.btnAnnulla.UseVisualStyleBackColor = true;
            this.btnAnnulla.Click += new System.EventHandler(this._btnAnnulla_Click);
            // 
            // rdbMaschio
            // 
            this.rdbMaschio.AutoSize = true;
            this.rdbMaschio.Location = new System.Drawing.Point(114, 83);
            this.rdbMaschio.Name = "rdbMaschio";
            this.rdbMaschio.Size = new System.Drawing.Size(67, 18);
            this.rdbMaschio.TabIndex = 10;
            this.rdbMaschio.TabStop = true;
            this.rdbMaschio.Text = "Maschio";
            this.rdbMaschio.UseVisualStyleBackColor = true;
            // 
            // rdbFemmina
            // 
            this.rdbFemmina.AutoSize = true;
            this.rdbFemmina.Location = new System.Drawing.Point(210, 83);
            this.rdbFemmina.Name = "rdbFemmina";
            this.rdbFemmina.Size = new System.Drawing.Size(73, 18);
            this.rdbFemmina.TabIndex = 15;
            this.rdbFemmina.TabStop = true;
            this.rdbFemmina.Text = "Femmina";
            this.rdbFemmina.UseVisualStyleBackColor = true;
            // 
            // CalcolaCodiceFiscale
            // 
            this.AcceptButton = this.btnImporta;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnnulla;
            this.ClientSize = new System.Drawing.Size(357, 344);
            this.ControlBox = false;
            this.Controls.Add(this.rdbFemmina);
            this.Controls.Add(this.rdbMaschio);
            this.Controls.Add(label5);
            this.Controls.Add(this.btnAnnulla);
            this.Controls.Add(this.txtCodiceFiscale);
            this.Controls.Add(label6);
            this.Controls.Add(this.btnImporta);
            this.Controls.Add(this.btnCalcola);
            this.Controls.Add(this.cmbComuni);
            this.Controls.Add(lblCitta);
            this.Controls.Add(this.cmbProvince);
            this.Controls.Add(label4);
            this.Controls.Add(this.dataNascita);
            this.Controls.Add(label3);
            this.Controls.Add(this.txtCognome);
            this.Controls.Add(label2);
            this.Controls.Add(this.txtNome);
            this.Controls.Add(label1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "CalcolaCodiceFiscale";
            this.ShowIcon = false;
            this.Text = "Calcola Codice Fiscale";
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtNome;
        private System.Windows.Forms.TextBox txtCognome;
        private System.Windows.Forms.DateTimePicker dataNascita;
        private System.Windows.Forms.ComboBox cmbProvince;
        private System.Windows.Forms.ComboBox cmbComuni;
        private System.Windows.Forms.Button btnCalcola;
        private System.Windows.Forms.Button btnImporta;
        private System.Windows.Forms.Button btnAnnulla;
        private System.Windows.Forms.RadioButton rdbMaschio;
        private System.Windows.Forms.RadioButton rdbFemmina;
        public System.Windows.Forms.TextBox txtCodiceFiscale;
    }
}
