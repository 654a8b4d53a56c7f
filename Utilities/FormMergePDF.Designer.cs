namespace Utilities
{
	partial class FormMergePDF
	{
		/// <summary>
		/// Designer variable used to keep track of non-visual components.
		/// </summary>
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolTip toolTip;
		private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
		internal BrightIdeasSoftware.ObjectListView OlvPdf;
		private BrightIdeasSoftware.OLVColumn ColNomeFile;
		private BrightIdeasSoftware.OLVColumn ColDimensioneFile;
		private BrightIdeasSoftware.OLVColumn ColOrdinePdf;
		private System.Windows.Forms.Panel PnlBottom;
		private DevComponents.DotNetBar.ButtonX BtnChiudi;
		private DevComponents.DotNetBar.ButtonX BtnUnisciPdf;
		private System.Windows.Forms.Panel PnlPulsantiTop;
		private DevComponents.DotNetBar.ButtonX BtnSpostaGiu;
		private DevComponents.DotNetBar.ButtonX BtnSpostaSu;
		private DevComponents.DotNetBar.ButtonX BtnRimuoviFile;
		private DevComponents.DotNetBar.ButtonX BtnAggiungiFile;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label LblSuggerimento;


		/// <summary>
		/// Disposes resources used by the form.
		/// </summary>
		/// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
		protected override void Dispose(bool disposing)
		{
			if (disposing)
			{
				if (components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose(disposing);
		}

		/// <summary>
		/// Initializes the form.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormMergePDF));
			toolTip = new System.Windows.Forms.ToolTip(components);
			tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
			OlvPdf = new BrightIdeasSoftware.ObjectListView();
			ColNomeFile = new BrightIdeasSoftware.OLVColumn();
			ColDimensioneFile = new BrightIdeasSoftware.OLVColumn();
			ColOrdinePdf = new BrightIdeasSoftware.OLVColumn();
			PnlBottom = new System.Windows.Forms.Panel();
			BtnChiudi = new DevComponents.DotNetBar.ButtonX();
			BtnUnisciPdf = new DevComponents.DotNetBar.ButtonX();
			PnlPulsantiTop = new System.Windows.Forms.Panel();
			BtnSpostaGiu = new DevComponents.DotNetBar.ButtonX();
			BtnSpostaSu = new DevComponents.DotNetBar.ButtonX();
			BtnRimuoviFile = new DevComponents.DotNetBar.ButtonX();
			BtnAggiungiFile = new DevComponents.DotNetBar.ButtonX();
			panel1 = new System.Windows.Forms.Panel();
			LblSuggerimento = new System.Windows.Forms.Label();
			tableLayoutPanel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(OlvPdf)).BeginInit();
			PnlBottom.SuspendLayout();
			PnlPulsantiTop.SuspendLayout();
			panel1.SuspendLayout();
			SuspendLayout();
			// 
			// tableLayoutPanel1
			// 
			tableLayoutPanel1.ColumnCount = 1;
			tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
			tableLayoutPanel1.Controls.Add(OlvPdf, 0, 2);
			tableLayoutPanel1.Controls.Add(PnlBottom, 0, 3);
			tableLayoutPanel1.Controls.Add(PnlPulsantiTop, 0, 1);
			tableLayoutPanel1.Controls.Add(panel1, 0, 0);
			tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
			tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
			tableLayoutPanel1.Name = "tableLayoutPanel1";
			tableLayoutPanel1.RowCount = 4;
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 23F));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 15.68627F));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 84.31373F));
			tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
			tableLayoutPanel1.Size = new System.Drawing.Size(592, 301);
			tableLayoutPanel1.TabIndex = 12;
			// 
			// OlvPdf
			// 
			OlvPdf.AllColumns.Add(ColNomeFile);
			OlvPdf.AllColumns.Add(ColDimensioneFile);
			OlvPdf.AllColumns.Add(ColOrdinePdf);
			OlvPdf.AllowDrop = true;
			OlvPdf.BackColor = System.Drawing.Color.White;
			OlvPdf.CheckedAspectName = "";
			OlvPdf.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { ColNomeFile, ColDimensioneFile, ColOrdinePdf });
			OlvPdf.Dock = System.Windows.Forms.DockStyle.Fill;
			OlvPdf.FullRowSelect = true;
			OlvPdf.GridLines = true;
			OlvPdf.HideSelection = false;
			OlvPdf.Location = new System.Drawing.Point(0, 59);
			OlvPdf.Margin = new System.Windows.Forms.Padding(0);
			OlvPdf.Name = "OlvPdf";
			OlvPdf.ShowFilterMenuOnRightClick = false;
			OlvPdf.ShowGroups = false;
			OlvPdf.ShowSortIndicators = false;
			OlvPdf.Size = new System.Drawing.Size(592, 196);
			OlvPdf.SortGroupItemsByPrimaryColumn = false;
			OlvPdf.TabIndex = 268;
			OlvPdf.TabStop = false;
			OlvPdf.UseCompatibleStateImageBehavior = false;
			OlvPdf.UseFiltering = true;
			OlvPdf.View = System.Windows.Forms.View.Details;
			OlvPdf.SelectionChanged += new System.EventHandler(OlvPdf_SelectionChanged);
			OlvPdf.DragDrop += new System.Windows.Forms.DragEventHandler(OlvPdf_DragDrop);
			OlvPdf.DragEnter += new System.Windows.Forms.DragEventHandler(OlvPdf_DragEnter);
			OlvPdf.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(OlvPdf_MouseDoubleClick);
			// 
			// ColNomeFile
			// 
			ColNomeFile.AspectName = "FilePdf";
			ColNomeFile.DisplayIndex = 1;
			ColNomeFile.FillsFreeSpace = true;
			ColNomeFile.Text = "Nome del file";
			ColNomeFile.Width = 400;
			// 
			// ColDimensioneFile
			// 
			ColDimensioneFile.AspectName = "FilePdf";
			ColDimensioneFile.DisplayIndex = 2;
			ColDimensioneFile.Text = "Dimensione";
			ColDimensioneFile.Width = 80;
			// 
			// ColOrdinePdf
			// 
			ColOrdinePdf.AspectName = "OrdinePdf";
			ColOrdinePdf.DisplayIndex = 0;
			ColOrdinePdf.Text = "Ordine";
			// 
			// PnlBottom
			// 
			PnlBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			PnlBottom.Controls.Add(BtnChiudi);
			PnlBottom.Controls.Add(BtnUnisciPdf);
			PnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
			PnlBottom.ForeColor = System.Drawing.Color.Black;
			PnlBottom.Location = new System.Drawing.Point(0, 255);
			PnlBottom.Margin = new System.Windows.Forms.Padding(0);
			PnlBottom.Name = "PnlBottom";
			PnlBottom.Size = new System.Drawing.Size(592, 46);
			PnlBottom.TabIndex = 4;
			// 
			// BtnChiudi
			// 
			BtnChiudi.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			BtnChiudi.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
			BtnChiudi.Image = (System.Drawing.Image)resources.GetObject("BtnChiudi.Image");
			BtnChiudi.Location = new System.Drawing.Point(166, 7);
			BtnChiudi.Margin = new System.Windows.Forms.Padding(0);
			BtnChiudi.Name = "BtnChiudi";
			BtnChiudi.Size = new System.Drawing.Size(117, 33);
			BtnChiudi.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
			BtnChiudi.TabIndex = 4;
			BtnChiudi.Text = "   CHIUDI";
			BtnChiudi.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			BtnChiudi.Click += new System.EventHandler(BtnChiudi_Click);
			// 
			// BtnUnisciPdf
			// 
			BtnUnisciPdf.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			BtnUnisciPdf.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
			BtnUnisciPdf.Image = (System.Drawing.Image)resources.GetObject("BtnUnisciPdf.Image");
			BtnUnisciPdf.Location = new System.Drawing.Point(321, 7);
			BtnUnisciPdf.Margin = new System.Windows.Forms.Padding(0);
			BtnUnisciPdf.Name = "BtnUnisciPdf";
			BtnUnisciPdf.Size = new System.Drawing.Size(117, 33);
			BtnUnisciPdf.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
			BtnUnisciPdf.TabIndex = 0;
			BtnUnisciPdf.Text = "  UNISCI PDF!";
			BtnUnisciPdf.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			BtnUnisciPdf.Click += new System.EventHandler(BtnUnisciPdf_Click);
			// 
			// PnlPulsantiTop
			// 
			PnlPulsantiTop.Controls.Add(BtnSpostaGiu);
			PnlPulsantiTop.Controls.Add(BtnSpostaSu);
			PnlPulsantiTop.Controls.Add(BtnRimuoviFile);
			PnlPulsantiTop.Controls.Add(BtnAggiungiFile);
			PnlPulsantiTop.Dock = System.Windows.Forms.DockStyle.Fill;
			PnlPulsantiTop.Location = new System.Drawing.Point(0, 23);
			PnlPulsantiTop.Margin = new System.Windows.Forms.Padding(0);
			PnlPulsantiTop.Name = "PnlPulsantiTop";
			PnlPulsantiTop.Size = new System.Drawing.Size(592, 36);
			PnlPulsantiTop.TabIndex = 271;
			// 
			// BtnSpostaGiu
			// 
			BtnSpostaGiu.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			BtnSpostaGiu.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
			BtnSpostaGiu.Enabled = false;
			BtnSpostaGiu.Image = (System.Drawing.Image)resources.GetObject("BtnSpostaGiu.Image");
			BtnSpostaGiu.ImageTextSpacing = 5;
			BtnSpostaGiu.Location = new System.Drawing.Point(428, 0);
			BtnSpostaGiu.Margin = new System.Windows.Forms.Padding(0);
			BtnSpostaGiu.Name = "BtnSpostaGiu";
			BtnSpostaGiu.Size = new System.Drawing.Size(115, 33);
			BtnSpostaGiu.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
			BtnSpostaGiu.TabIndex = 274;
			BtnSpostaGiu.Text = " SPOSTA GIU\'";
			BtnSpostaGiu.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			BtnSpostaGiu.Click += new System.EventHandler(BtnSpostaGiu_Click);
			// 
			// BtnSpostaSu
			// 
			BtnSpostaSu.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			BtnSpostaSu.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
			BtnSpostaSu.Enabled = false;
			BtnSpostaSu.Image = (System.Drawing.Image)resources.GetObject("BtnSpostaSu.Image");
			BtnSpostaSu.ImageTextSpacing = 5;
			BtnSpostaSu.Location = new System.Drawing.Point(304, 0);
			BtnSpostaSu.Margin = new System.Windows.Forms.Padding(0);
			BtnSpostaSu.Name = "BtnSpostaSu";
			BtnSpostaSu.Size = new System.Drawing.Size(115, 33);
			BtnSpostaSu.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
			BtnSpostaSu.TabIndex = 273;
			BtnSpostaSu.Text = "   SPOSTA SU";
			BtnSpostaSu.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			BtnSpostaSu.Click += new System.EventHandler(BtnSpostaSu_Click);
			// 
			// BtnRimuoviFile
			// 
			BtnRimuoviFile.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			BtnRimuoviFile.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
			BtnRimuoviFile.Enabled = false;
			BtnRimuoviFile.Image = (System.Drawing.Image)resources.GetObject("BtnRimuoviFile.Image");
			BtnRimuoviFile.Location = new System.Drawing.Point(181, 0);
			BtnRimuoviFile.Margin = new System.Windows.Forms.Padding(0);
			BtnRimuoviFile.Name = "BtnRimuoviFile";
			BtnRimuoviFile.Size = new System.Drawing.Size(115, 33);
			BtnRimuoviFile.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
			BtnRimuoviFile.TabIndex = 272;
			BtnRimuoviFile.Text = "   RIMUOVI";
			BtnRimuoviFile.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			BtnRimuoviFile.Click += new System.EventHandler(BtnRimuoviFile_Click);
			// 
			// BtnAggiungiFile
			// 
			BtnAggiungiFile.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			BtnAggiungiFile.ColorTable = DevComponents.DotNetBar.eButtonColor.Flat;
			BtnAggiungiFile.Image = (System.Drawing.Image)resources.GetObject("BtnAggiungiFile.Image");
			BtnAggiungiFile.Location = new System.Drawing.Point(57, 0);
			BtnAggiungiFile.Margin = new System.Windows.Forms.Padding(0);
			BtnAggiungiFile.Name = "BtnAggiungiFile";
			BtnAggiungiFile.Size = new System.Drawing.Size(115, 33);
			BtnAggiungiFile.Style = DevComponents.DotNetBar.eDotNetBarStyle.VS2005;
			BtnAggiungiFile.TabIndex = 271;
			BtnAggiungiFile.Text = "    AGGIUNGI";
			BtnAggiungiFile.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Left;
			BtnAggiungiFile.Click += new System.EventHandler(BtnAggiungiFile_Click);
			// 
			// panel1
			// 
			panel1.Controls.Add(LblSuggerimento);
			panel1.Dock = System.Windows.Forms.DockStyle.Fill;
			panel1.Location = new System.Drawing.Point(0, 0);
			panel1.Margin = new System.Windows.Forms.Padding(0);
			panel1.Name = "panel1";
			panel1.Size = new System.Drawing.Size(592, 23);
			panel1.TabIndex = 272;
			// 
			// LblSuggerimento
			// 
			LblSuggerimento.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			LblSuggerimento.Dock = System.Windows.Forms.DockStyle.Fill;
			LblSuggerimento.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			LblSuggerimento.ForeColor = System.Drawing.Color.Red;
			LblSuggerimento.Location = new System.Drawing.Point(0, 0);
			LblSuggerimento.Name = "LblSuggerimento";
			LblSuggerimento.Size = new System.Drawing.Size(592, 23);
			LblSuggerimento.TabIndex = 11;
			LblSuggerimento.Text = "Selezionare i file da unire e riordinarli a piacere. Poi, premere il tasto \'@BtnUnisci\'";
			LblSuggerimento.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// FormMergePDF
			// 
			AllowDrop = true;
			AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			AutoSize = true;
			BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
			ClientSize = new System.Drawing.Size(592, 301);
			ControlBox = false;
			Controls.Add(tableLayoutPanel1);
			FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
			MaximizeBox = false;
			MinimizeBox = false;
			Name = "FormMergePDF";
			StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			Load += new System.EventHandler(FormMergePDF_Load);
			tableLayoutPanel1.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(OlvPdf)).EndInit();
			PnlBottom.ResumeLayout(false);
			PnlPulsantiTop.ResumeLayout(false);
			panel1.ResumeLayout(false);
			ResumeLayout(false);
		}
	}
}
