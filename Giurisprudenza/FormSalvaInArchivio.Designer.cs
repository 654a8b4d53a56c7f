namespace Giurisprudenza
{
	partial class FormSalvaInArchivio
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.Panel pnlMain;
		private AgendaLibreriaControlli.mlTextBox txtTag;
		private AgendaLibreriaControlli.mlButton btnAnnulla;
		private AgendaLibreriaControlli.mlButton btnSalva;
		private AgendaLibreriaControlli.mlTitolo titoloGenerale;
		private AgendaLibreriaControlli.mlTitolo titoloCondivisione;
		private System.Windows.Forms.RadioButton rbPubblico;
		private System.Windows.Forms.RadioButton rbPrivato;
		private AgendaLibreriaControlli.mlTextBox txtNote;
		private AgendaLibreriaControlli.mlTitolo titoloDettagli;
		private System.Windows.Forms.Label lblDataUltimaModifica;
		private System.Windows.Forms.Label lblDataArchiviazione;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.Label lblProprietario;
		private System.Windows.Forms.Label label4;
		
		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		/// <summary>
		/// This method is required for Windows Forms designer support.
		/// Do not change the method contents inside the source code editor. The Forms designer might
		/// not be able to load this method if it was changed manually.
		/// </summary>
		private void InitializeComponent()
		{
			this.pnlMain = new System.Windows.Forms.Panel();
			this.lblProprietario = new System.Windows.Forms.Label();
			this.label4 = new System.Windows.Forms.Label();
			this.lblDataUltimaModifica = new System.Windows.Forms.Label();
			this.lblDataArchiviazione = new System.Windows.Forms.Label();
			this.label1 = new System.Windows.Forms.Label();
			this.label3 = new System.Windows.Forms.Label();
			this.titoloDettagli = new AgendaLibreriaControlli.mlTitolo();
			this.txtNote = new AgendaLibreriaControlli.mlTextBox();
			this.rbPubblico = new System.Windows.Forms.RadioButton();
			this.rbPrivato = new System.Windows.Forms.RadioButton();
			this.titoloCondivisione = new AgendaLibreriaControlli.mlTitolo();
			this.titoloGenerale = new AgendaLibreriaControlli.mlTitolo();
			this.txtTag = new AgendaLibreriaControlli.mlTextBox();
			this.btnAnnulla = new AgendaLibreriaControlli.mlButton();
			this.btnSalva = new AgendaLibreriaControlli.mlButton();
			this.pnlMain.SuspendLayout();
			this.SuspendLayout();
			// 
			// pnlMain
			// 
			this.pnlMain.BackColor = System.Drawing.Color.White;
			this.pnlMain.Controls.Add(this.lblProprietario);
			this.pnlMain.Controls.Add(this.label4);
			this.pnlMain.Controls.Add(this.lblDataUltimaModifica);
			this.pnlMain.Controls.Add(this.lblDataArchiviazione);
			this.pnlMain.Controls.Add(this.label1);
			this.pnlMain.Controls.Add(this.label3);
			this.pnlMain.Controls.Add(this.titoloDettagli);
			this.pnlMain.Controls.Add(this.txtNote);
			this.pnlMain.Controls.Add(this.rbPubblico);
			this.pnlMain.Controls.Add(this.rbPrivato);
			this.pnlMain.Controls.Add(this.titoloCondivisione);
			this.pnlMain.Controls.Add(this.titoloGenerale);
			this.pnlMain.Controls.Add(this.txtTag);
			this.pnlMain.Dock = System.Windows.Forms.DockStyle.Top;
			this.pnlMain.Location = new System.Drawing.Point(0, 0);
			this.pnlMain.Name = "pnlMain";
			this.pnlMain.Size = new System.Drawing.Size(484, 314);
			this.pnlMain.TabIndex = 0;
			// 
			// lblProprietario
			// 
			this.lblProprietario.AutoEllipsis = true;
			this.lblProprietario.Location = new System.Drawing.Point(157, 280);
			this.lblProprietario.Name = "lblProprietario";
			this.lblProprietario.Size = new System.Drawing.Size(319, 18);
			this.lblProprietario.TabIndex = 12;
			this.lblProprietario.Text = "Mario Bianchi";
			// 
			// label4
			// 
			this.label4.Location = new System.Drawing.Point(21, 280);
			this.label4.Name = "label4";
			this.label4.Size = new System.Drawing.Size(130, 18);
			this.label4.TabIndex = 11;
			this.label4.Text = "Proprietario:";
			// 
			// lblDataUltimaModifica
			// 
			this.lblDataUltimaModifica.AutoEllipsis = true;
			this.lblDataUltimaModifica.Location = new System.Drawing.Point(157, 262);
			this.lblDataUltimaModifica.Name = "lblDataUltimaModifica";
			this.lblDataUltimaModifica.Size = new System.Drawing.Size(319, 18);
			this.lblDataUltimaModifica.TabIndex = 10;
			this.lblDataUltimaModifica.Text = "01/01/1900";
			// 
			// lblDataArchiviazione
			// 
			this.lblDataArchiviazione.AutoEllipsis = true;
			this.lblDataArchiviazione.Location = new System.Drawing.Point(157, 244);
			this.lblDataArchiviazione.Name = "lblDataArchiviazione";
			this.lblDataArchiviazione.Size = new System.Drawing.Size(319, 18);
			this.lblDataArchiviazione.TabIndex = 8;
			this.lblDataArchiviazione.Text = "01/01/1900";
			// 
			// label1
			// 
			this.label1.Location = new System.Drawing.Point(21, 262);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(130, 18);
			this.label1.TabIndex = 9;
			this.label1.Text = "Data ultima modifica:";
			// 
			// label3
			// 
			this.label3.Location = new System.Drawing.Point(21, 244);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(130, 18);
			this.label3.TabIndex = 7;
			this.label3.Text = "Data archiviazione:";
			// 
			// titoloDettagli
			// 
			this.titoloDettagli.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.titoloDettagli.BackColor = System.Drawing.Color.Transparent;
			this.titoloDettagli.BorderBottom = false;
			this.titoloDettagli.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titoloDettagli.Location = new System.Drawing.Point(6, 223);
			this.titoloDettagli.Margin = new System.Windows.Forms.Padding(6, 3, 6, 3);
			this.titoloDettagli.Name = "titoloDettagli";
			this.titoloDettagli.Size = new System.Drawing.Size(470, 18);
			this.titoloDettagli.TabIndex = 6;
			this.titoloDettagli.Testo = "Dettagli";
			// 
			// txtNote
			// 
			this.txtNote.BackColor = System.Drawing.Color.White;
			this.txtNote.ErrorMessage = "Errore";
			this.txtNote.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtNote.IsValid = true;
			this.txtNote.Label = "Note";
			this.txtNote.LabelWidth = 50;
			this.txtNote.Location = new System.Drawing.Point(24, 62);
			this.txtNote.Multiline = true;
			this.txtNote.Name = "txtNote";
			this.txtNote.Size = new System.Drawing.Size(452, 104);
			this.txtNote.TabIndex = 2;
			this.txtNote.Testo = "";
			// 
			// rbPubblico
			// 
			this.rbPubblico.Location = new System.Drawing.Point(100, 193);
			this.rbPubblico.Name = "rbPubblico";
			this.rbPubblico.Size = new System.Drawing.Size(100, 24);
			this.rbPubblico.TabIndex = 5;
			this.rbPubblico.Text = "Pubblico";
			this.rbPubblico.TextImageRelation = System.Windows.Forms.TextImageRelation.ImageBeforeText;
			this.rbPubblico.UseVisualStyleBackColor = true;
			// 
			// rbPrivato
			// 
			this.rbPrivato.Checked = true;
			this.rbPrivato.Location = new System.Drawing.Point(24, 193);
			this.rbPrivato.Name = "rbPrivato";
			this.rbPrivato.Size = new System.Drawing.Size(70, 24);
			this.rbPrivato.TabIndex = 4;
			this.rbPrivato.TabStop = true;
			this.rbPrivato.Text = "Privato";
			this.rbPrivato.UseVisualStyleBackColor = true;
			// 
			// titoloCondivisione
			// 
			this.titoloCondivisione.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.titoloCondivisione.BackColor = System.Drawing.Color.Transparent;
			this.titoloCondivisione.BorderBottom = false;
			this.titoloCondivisione.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titoloCondivisione.Location = new System.Drawing.Point(6, 172);
			this.titoloCondivisione.Margin = new System.Windows.Forms.Padding(6, 3, 6, 3);
			this.titoloCondivisione.Name = "titoloCondivisione";
			this.titoloCondivisione.Size = new System.Drawing.Size(470, 18);
			this.titoloCondivisione.TabIndex = 3;
			this.titoloCondivisione.TabStop = false;
			this.titoloCondivisione.Testo = "Condivisione";
			// 
			// titoloGenerale
			// 
			this.titoloGenerale.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.titoloGenerale.BackColor = System.Drawing.Color.Transparent;
			this.titoloGenerale.BorderBottom = false;
			this.titoloGenerale.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.titoloGenerale.Location = new System.Drawing.Point(6, 9);
			this.titoloGenerale.Margin = new System.Windows.Forms.Padding(6, 9, 6, 3);
			this.titoloGenerale.Name = "titoloGenerale";
			this.titoloGenerale.Size = new System.Drawing.Size(472, 18);
			this.titoloGenerale.TabIndex = 0;
			this.titoloGenerale.TabStop = false;
			this.titoloGenerale.Testo = "Generale";
			// 
			// txtTag
			// 
			this.txtTag.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
			| System.Windows.Forms.AnchorStyles.Right)));
			this.txtTag.BackColor = System.Drawing.Color.White;
			this.txtTag.ErrorMessage = "";
			this.txtTag.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.txtTag.IsValid = true;
			this.txtTag.Label = "Tag";
			this.txtTag.LabelWidth = 50;
			this.txtTag.Location = new System.Drawing.Point(24, 33);
			this.txtTag.Margin = new System.Windows.Forms.Padding(24, 3, 3, 3);
			this.txtTag.Multiline = false;
			this.txtTag.Name = "txtTag";
			this.txtTag.Size = new System.Drawing.Size(452, 23);
			this.txtTag.TabIndex = 1;
			this.txtTag.Testo = "";
			// 
			// btnAnnulla
			// 
			this.btnAnnulla.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
			this.btnAnnulla.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnAnnulla.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnAnnulla.Location = new System.Drawing.Point(400, 326);
			this.btnAnnulla.Margin = new System.Windows.Forms.Padding(6, 3, 6, 3);
			this.btnAnnulla.Name = "btnAnnulla";
			this.btnAnnulla.Size = new System.Drawing.Size(75, 25);
			this.btnAnnulla.Stile = AgendaLibreriaControlli.mlButton.StileEnum.Grigio;
			this.btnAnnulla.TabIndex = 2;
			this.btnAnnulla.Testo = "Annulla";
			this.btnAnnulla.Click += new System.EventHandler(this.BtnAnnullaClick);
			// 
			// btnSalva
			// 
			this.btnSalva.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(187)))), ((int)(((byte)(250)))));
			this.btnSalva.Cursor = System.Windows.Forms.Cursors.Default;
			this.btnSalva.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.btnSalva.Location = new System.Drawing.Point(313, 326);
			this.btnSalva.Margin = new System.Windows.Forms.Padding(3, 9, 6, 9);
			this.btnSalva.Name = "btnSalva";
			this.btnSalva.Size = new System.Drawing.Size(75, 25);
			this.btnSalva.TabIndex = 1;
			this.btnSalva.Testo = "Salva";
			this.btnSalva.Click += new System.EventHandler(this.BtnSalvaClick);
			// 
			// FormSalvaInArchivio
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 15F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
			this.ClientSize = new System.Drawing.Size(484, 360);
			this.Controls.Add(this.btnAnnulla);
			this.Controls.Add(this.btnSalva);
			this.Controls.Add(this.pnlMain);
			this.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSalvaInArchivio";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Text = "Documento";
			this.Load += new System.EventHandler(this.FormSalvaInArchivio_Load);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FormSalvaInArchivio_KeyDown);
			this.pnlMain.ResumeLayout(false);
			this.ResumeLayout(false);
		}
	}
}
