namespace Utilities {
	partial class FormCorrezioneForoCustom {
		/// <summary>
		/// Required designer variable.
		/// </summary>
		private System.ComponentModel.IContainer components = null;

		private System.Windows.Forms.ComboBox cboFori;
		private System.Windows.Forms.Button btnSalva;
		private System.Windows.Forms.Button btnMostraTutti;
		private System.Windows.Forms.GroupBox gbSceltaForo;
		private System.Windows.Forms.RadioButton rbForoCustom;
		private System.Windows.Forms.RadioButton rbForoCensito;
		private System.Windows.Forms.Label label1;
		private System.Windows.Forms.Label label2;
		private BrightIdeasSoftware.OLVColumn colRifInterno;
		private BrightIdeasSoftware.OLVColumn colNRuolo;
		private BrightIdeasSoftware.OLVColumn colSubproc;
		private BrightIdeasSoftware.OLVColumn colSezione;
		private BrightIdeasSoftware.OLVColumn colForoCustom;
		private BrightIdeasSoftware.OLVColumn colAttivo;
		private System.Windows.Forms.Button btnRefresh;
		private BrightIdeasSoftware.FastObjectListView olvFori;
		private BrightIdeasSoftware.OLVColumn colAutorità;
		private System.Windows.Forms.TextBox txtForoCustom;
		private System.Windows.Forms.Label LblSpiegazioneChecked;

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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormCorrezioneForoCustom));
			this.cboFori = new System.Windows.Forms.ComboBox();
			this.btnSalva = new System.Windows.Forms.Button();
			this.btnMostraTutti = new System.Windows.Forms.Button();
			this.gbSceltaForo = new System.Windows.Forms.GroupBox();
			this.txtForoCustom = new System.Windows.Forms.TextBox();
			this.rbForoCustom = new System.Windows.Forms.RadioButton();
			this.rbForoCensito = new System.Windows.Forms.RadioButton();
			this.label1 = new System.Windows.Forms.Label();
			this.label2 = new System.Windows.Forms.Label();
			this.olvFori = new BrightIdeasSoftware.FastObjectListView();
			this.colRifInterno = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.colNRuolo = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.colSubproc = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.colSezione = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.colAutorità = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.colForoCustom = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.colAttivo = ((BrightIdeasSoftware.OLVColumn)(new BrightIdeasSoftware.OLVColumn()));
			this.btnRefresh = new System.Windows.Forms.Button();
			this.LblSpiegazioneChecked = new System.Windows.Forms.Label();
			this.gbSceltaForo.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.olvFori)).BeginInit();
			this.SuspendLayout();
			// 
			// cboFori
			// 
			this.cboFori.DisplayMember = "Nome";
			this.cboFori.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.cboFori.Enabled = false;
			this.cboFori.IntegralHeight = false;
			this.cboFori.Location = new System.Drawing.Point(89, 23);
			this.cboFori.Name = "cboFori";
			this.cboFori.Size = new System.Drawing.Size(478, 22);
			this.cboFori.TabIndex = 20;
			this.cboFori.ValueMember = "ID";
			this.cboFori.SelectedIndexChanged += new System.EventHandler(this.cboFori_SelectedIndexChanged);
			this.cboFori.SelectionChangeCommitted += new System.EventHandler(this.cboFori_SelectionChangeCommitted);
			// 
			// btnSalva
			// 
			this.btnSalva.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.btnSalva.Enabled = false;
			this.btnSalva.Image = ((System.Drawing.Image)(resources.GetObject("btnSalva.Image")));
			this.btnSalva.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.btnSalva.Location = new System.Drawing.Point(781, 431);
			this.btnSalva.Name = "btnSalva";
			this.btnSalva.Size = new System.Drawing.Size(187, 36);
			this.btnSalva.TabIndex = 3;
			this.btnSalva.TabStop = false;
			this.btnSalva.Text = "Applica a righe spuntate  ";
			this.btnSalva.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.btnSalva.UseVisualStyleBackColor = true;
			this.btnSalva.Click += new System.EventHandler(this.btnSalva_Click);
			// 
			// btnMostraTutti
			// 
			this.btnMostraTutti.Location = new System.Drawing.Point(589, 23);
			this.btnMostraTutti.Name = "btnMostraTutti";
			this.btnMostraTutti.Size = new System.Drawing.Size(108, 24);
			this.btnMostraTutti.TabIndex = 8;
			this.btnMostraTutti.TabStop = false;
			this.btnMostraTutti.UseVisualStyleBackColor = true;
			this.btnMostraTutti.Click += new System.EventHandler(this.btnMostraTutti_Click);
			// 
			// gbSceltaForo
			// 
			this.gbSceltaForo.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.gbSceltaForo.Controls.Add(this.txtForoCustom);
			this.gbSceltaForo.Controls.Add(this.rbForoCustom);
			this.gbSceltaForo.Controls.Add(this.rbForoCensito);
			this.gbSceltaForo.Controls.Add(this.cboFori);
			this.gbSceltaForo.Controls.Add(this.btnMostraTutti);
			this.gbSceltaForo.FlatStyle = System.Windows.Forms.FlatStyle.Flat;
			this.gbSceltaForo.Location = new System.Drawing.Point(14, 381);
			this.gbSceltaForo.Name = "gbSceltaForo";
			this.gbSceltaForo.Padding = new System.Windows.Forms.Padding(7, 10, 7, 5);
			this.gbSceltaForo.Size = new System.Drawing.Size(716, 86);
			this.gbSceltaForo.TabIndex = 9;
			this.gbSceltaForo.TabStop = false;
			this.gbSceltaForo.Text = " Identificare foro e autorità";
			// 
			// txtForoCustom
			// 
			this.txtForoCustom.Enabled = false;
			this.txtForoCustom.Location = new System.Drawing.Point(246, 54);
			this.txtForoCustom.MaxLength = 150;
			this.txtForoCustom.Name = "txtForoCustom";
			this.txtForoCustom.Size = new System.Drawing.Size(221, 22);
			this.txtForoCustom.TabIndex = 40;
			this.txtForoCustom.TextChanged += new System.EventHandler(this.txtForoCustom_TextChanged);
			// 
			// rbForoCustom
			// 
			this.rbForoCustom.AutoSize = true;
			this.rbForoCustom.Location = new System.Drawing.Point(10, 55);
			this.rbForoCustom.Name = "rbForoCustom";
			this.rbForoCustom.Size = new System.Drawing.Size(230, 18);
			this.rbForoCustom.TabIndex = 30;
			this.rbForoCustom.TabStop = true;
			this.rbForoCustom.Tag = "";
			this.rbForoCustom.Text = "Autorità invariata, foro &personalizzato:";
			this.rbForoCustom.UseVisualStyleBackColor = true;
			this.rbForoCustom.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// rbForoCensito
			// 
			this.rbForoCensito.AutoSize = true;
			this.rbForoCensito.Location = new System.Drawing.Point(10, 25);
			this.rbForoCensito.Name = "rbForoCensito";
			this.rbForoCensito.Size = new System.Drawing.Size(73, 18);
			this.rbForoCensito.TabIndex = 10;
			this.rbForoCensito.TabStop = true;
			this.rbForoCensito.Tag = "2";
			this.rbForoCensito.Text = "&Autorità:";
			this.rbForoCensito.UseVisualStyleBackColor = true;
			this.rbForoCensito.CheckedChanged += new System.EventHandler(this.radioButton_CheckedChanged);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label1.Location = new System.Drawing.Point(14, 13);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(955, 30);
			this.label1.TabIndex = 10;
			this.label1.Text = "In questa schermata vengono elencati i fori cui si aveva assegnato un nome manual" +
				"mente. È fortemente consigliato identificarli tramite apposito menù a tendina, s" +
				"e esiste una corrispondenza.";
			// 
			// label2
			// 
			this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.label2.Location = new System.Drawing.Point(11, 56);
			this.label2.Name = "label2";
			this.label2.Size = new System.Drawing.Size(958, 44);
			this.label2.TabIndex = 11;
			this.label2.Text = resources.GetString("label2.Text");
			// 
			// olvFori
			// 
			this.olvFori.AllColumns.Add(this.colRifInterno);
			this.olvFori.AllColumns.Add(this.colNRuolo);
			this.olvFori.AllColumns.Add(this.colSubproc);
			this.olvFori.AllColumns.Add(this.colSezione);
			this.olvFori.AllColumns.Add(this.colAutorità);
			this.olvFori.AllColumns.Add(this.colForoCustom);
			this.olvFori.AllColumns.Add(this.colAttivo);
			this.olvFori.AlternateRowBackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			this.olvFori.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
						| System.Windows.Forms.AnchorStyles.Left)
						| System.Windows.Forms.AnchorStyles.Right)));
			this.olvFori.CheckBoxes = true;
			this.olvFori.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.colRifInterno,
            this.colNRuolo,
            this.colSubproc,
            this.colSezione,
            this.colAutorità,
            this.colForoCustom,
            this.colAttivo});
			this.olvFori.CopySelectionOnControlCUsesDragSource = false;
			this.olvFori.Cursor = System.Windows.Forms.Cursors.Default;
			this.olvFori.FullRowSelect = true;
			this.olvFori.GridLines = true;
			this.olvFori.HideSelection = false;
			this.olvFori.HighlightBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(130)))), ((int)(((byte)(200)))));
			this.olvFori.HighlightForegroundColor = System.Drawing.Color.Black;
			this.olvFori.Location = new System.Drawing.Point(14, 123);
			this.olvFori.Margin = new System.Windows.Forms.Padding(6, 8, 6, 8);
			this.olvFori.MultiSelect = false;
			this.olvFori.Name = "olvFori";
			this.olvFori.OwnerDraw = true;
			this.olvFori.RowHeight = 19;
			this.olvFori.ShowCommandMenuOnRightClick = true;
			this.olvFori.ShowGroups = false;
			this.olvFori.ShowHeaderInAllViews = false;
			this.olvFori.ShowImagesOnSubItems = true;
			this.olvFori.ShowItemCountOnGroups = true;
			this.olvFori.Size = new System.Drawing.Size(963, 247);
			this.olvFori.SortGroupItemsByPrimaryColumn = false;
			this.olvFori.TabIndex = 1;
			this.olvFori.UnfocusedHighlightBackgroundColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(130)))), ((int)(((byte)(200)))));
			this.olvFori.UseCellFormatEvents = true;
			this.olvFori.UseCompatibleStateImageBehavior = false;
			this.olvFori.UseFilterIndicator = true;
			this.olvFori.UseFiltering = true;
			this.olvFori.UseHotItem = true;
			this.olvFori.View = System.Windows.Forms.View.Details;
			this.olvFori.VirtualMode = true;
			// 
			// colRifInterno
			// 
			this.colRifInterno.AspectName = "rifInterno";
			this.colRifInterno.Hideable = false;
			this.colRifInterno.IsEditable = false;
			this.colRifInterno.MinimumWidth = 30;
			this.colRifInterno.Text = "Rif. interno";
			this.colRifInterno.Width = 166;
			// 
			// colNRuolo
			// 
			this.colNRuolo.AspectName = "nRuolo";
			this.colNRuolo.IsEditable = false;
			this.colNRuolo.MinimumWidth = 30;
			this.colNRuolo.Text = "Numero ruolo";
			this.colNRuolo.Width = 108;
			// 
			// colSubproc
			// 
			this.colSubproc.AspectName = "subproc";
			this.colSubproc.IsEditable = false;
			this.colSubproc.MaximumWidth = 50;
			this.colSubproc.MinimumWidth = 50;
			this.colSubproc.Sortable = false;
			this.colSubproc.Text = "Subpr.";
			this.colSubproc.Width = 50;
			// 
			// colSezione
			// 
			this.colSezione.AspectName = "sezione";
			this.colSezione.IsEditable = false;
			this.colSezione.MinimumWidth = 30;
			this.colSezione.Text = "Sezione";
			this.colSezione.Width = 140;
			// 
			// colAutorità
			// 
			this.colAutorità.AspectName = "autorità";
			this.colAutorità.IsEditable = false;
			this.colAutorità.Text = "Autorità";
			this.colAutorità.Width = 217;
			// 
			// colForoCustom
			// 
			this.colForoCustom.AspectName = "foroCustom";
			this.colForoCustom.IsEditable = false;
			this.colForoCustom.MinimumWidth = 30;
			this.colForoCustom.Text = "Foro personalizzato";
			this.colForoCustom.Width = 175;
			// 
			// colAttivo
			// 
			this.colAttivo.AspectName = "attivo";
			this.colAttivo.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colAttivo.IsEditable = false;
			this.colAttivo.MaximumWidth = 50;
			this.colAttivo.MinimumWidth = 50;
			this.colAttivo.Text = "Attivo";
			this.colAttivo.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
			this.colAttivo.Width = 50;
			// 
			// btnRefresh
			// 
			this.btnRefresh.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
			this.btnRefresh.Image = ((System.Drawing.Image)(resources.GetObject("btnRefresh.Image")));
			this.btnRefresh.ImageAlign = System.Drawing.ContentAlignment.BottomRight;
			this.btnRefresh.Location = new System.Drawing.Point(941, 85);
			this.btnRefresh.Margin = new System.Windows.Forms.Padding(2);
			this.btnRefresh.Name = "btnRefresh";
			this.btnRefresh.Size = new System.Drawing.Size(36, 36);
			this.btnRefresh.TabIndex = 14;
			this.btnRefresh.UseVisualStyleBackColor = true;
			this.btnRefresh.Click += new System.EventHandler(this.btnRefresh_Click);
			// 
			// LblSpiegazioneChecked
			// 
			this.LblSpiegazioneChecked.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)));
			this.LblSpiegazioneChecked.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LblSpiegazioneChecked.Location = new System.Drawing.Point(759, 383);
			this.LblSpiegazioneChecked.Name = "LblSpiegazioneChecked";
			this.LblSpiegazioneChecked.Size = new System.Drawing.Size(235, 31);
			this.LblSpiegazioneChecked.TabIndex = 15;
			this.LblSpiegazioneChecked.Text = "La scelta verrà applicata alla riga selezionata e a tutte quelle \"spuntate\".";
			// 
			// FormCorrezioneForoCustom
			// 
			this.AcceptButton = this.btnSalva;
			this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(992, 478);
			this.Controls.Add(this.LblSpiegazioneChecked);
			this.Controls.Add(this.btnRefresh);
			this.Controls.Add(this.olvFori);
			this.Controls.Add(this.label2);
			this.Controls.Add(this.label1);
			this.Controls.Add(this.gbSceltaForo);
			this.Controls.Add(this.btnSalva);
			this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MinimumSize = new System.Drawing.Size(1000, 509);
			this.Name = "FormCorrezioneForoCustom";
			this.Text = " Censimento fori personalizzati";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.FormCorrezioneForoCustom_FormClosed);
			this.gbSceltaForo.ResumeLayout(false);
			this.gbSceltaForo.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.olvFori)).EndInit();
			this.ResumeLayout(false);

		}

		#endregion
	}
}
