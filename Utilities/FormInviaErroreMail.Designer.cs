namespace Utilities
{
	partial class FormInviaErroreMail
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
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormInviaErroreMail));
			this.PnlBottom = new System.Windows.Forms.Panel();
			this.BtnInviaErrore = new DevComponents.DotNetBar.ButtonX();
			this.BtnAnnulla = new DevComponents.DotNetBar.ButtonX();
			this.LblTop = new System.Windows.Forms.Label();
			this.PnlDettagliAggiuntivi = new System.Windows.Forms.Panel();
			this.TxtDettagliAggiuntivi = new DevComponents.DotNetBar.Controls.TextBoxX();
			this.LblEsempio = new System.Windows.Forms.Label();
			this.LblDettagliAggiuntivi = new System.Windows.Forms.Label();
			this.panel1 = new System.Windows.Forms.Panel();
			this.label3 = new System.Windows.Forms.Label();
			this.TxtEmail = new System.Windows.Forms.TextBox();
			this.LblEmailInfo = new System.Windows.Forms.Label();
			this.errorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			this.PnlBottom.SuspendLayout();
			this.PnlDettagliAggiuntivi.SuspendLayout();
			this.panel1.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// PnlBottom
			// 
			this.PnlBottom.BackColor = System.Drawing.Color.Transparent;
			this.PnlBottom.Controls.Add(this.BtnInviaErrore);
			this.PnlBottom.Controls.Add(this.BtnAnnulla);
			this.PnlBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PnlBottom.ForeColor = System.Drawing.Color.Black;
			this.PnlBottom.Location = new System.Drawing.Point(0, 239);
			this.PnlBottom.Name = "PnlBottom";
			this.PnlBottom.Size = new System.Drawing.Size(534, 50);
			this.PnlBottom.TabIndex = 4;
			// 
			// BtnInviaErrore
			// 
			this.BtnInviaErrore.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnInviaErrore.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.BtnInviaErrore.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BtnInviaErrore.Image = ((System.Drawing.Image)(resources.GetObject("BtnInviaErrore.Image")));
			this.BtnInviaErrore.Location = new System.Drawing.Point(305, 8);
			this.BtnInviaErrore.Margin = new System.Windows.Forms.Padding(0);
			this.BtnInviaErrore.Name = "BtnInviaErrore";
			this.BtnInviaErrore.Size = new System.Drawing.Size(87, 33);
			this.BtnInviaErrore.Style = (DevComponents.DotNetBar.eDotNetBarStyle)2;
			this.BtnInviaErrore.TabIndex = 0;
			this.BtnInviaErrore.Text = "   Invia";
			this.BtnInviaErrore.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Center;
			this.BtnInviaErrore.Click += new System.EventHandler(this.BtnInviaErrore_Click);
			// 
			// BtnAnnulla
			// 
			this.BtnAnnulla.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
			this.BtnAnnulla.Anchor = System.Windows.Forms.AnchorStyles.Top;
			this.BtnAnnulla.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
			this.BtnAnnulla.Image = ((System.Drawing.Image)(resources.GetObject("BtnAnnulla.Image")));
			this.BtnAnnulla.ImageTextSpacing = 5;
			this.BtnAnnulla.Location = new System.Drawing.Point(152, 8);
			this.BtnAnnulla.Margin = new System.Windows.Forms.Padding(0);
			this.BtnAnnulla.Name = "BtnAnnulla";
			this.BtnAnnulla.Size = new System.Drawing.Size(87, 33);
			this.BtnAnnulla.Style = (DevComponents.DotNetBar.eDotNetBarStyle)2;
			this.BtnAnnulla.TabIndex = 1;
			this.BtnAnnulla.Text = "Annulla";
			this.BtnAnnulla.TextAlignment = DevComponents.DotNetBar.eButtonTextAlignment.Center;
			this.BtnAnnulla.Click += new System.EventHandler(this.BtnAnnulla_Click);
			// 
			// LblTop
			// 
			this.LblTop.BackColor = System.Drawing.Color.White;
			this.LblTop.Dock = System.Windows.Forms.DockStyle.Top;
			this.LblTop.Font = new System.Drawing.Font("Verdana", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LblTop.ForeColor = System.Drawing.Color.Black;
			this.LblTop.Location = new System.Drawing.Point(0, 0);
			this.LblTop.Name = "LblTop";
			this.LblTop.Size = new System.Drawing.Size(534, 51);
			this.LblTop.TabIndex = 10;
			this.LblTop.Text = "L'invio dei report di errore ci permette di individuarli e correggerli.\r\nL'invio non contiene dati sensibili.";
			this.LblTop.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// PnlDettagliAggiuntivi
			// 
			this.PnlDettagliAggiuntivi.BackColor = System.Drawing.Color.Transparent;
			this.PnlDettagliAggiuntivi.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.PnlDettagliAggiuntivi.Controls.Add(this.TxtDettagliAggiuntivi);
			this.PnlDettagliAggiuntivi.Controls.Add(this.LblEsempio);
			this.PnlDettagliAggiuntivi.Controls.Add(this.LblDettagliAggiuntivi);
			this.PnlDettagliAggiuntivi.Dock = System.Windows.Forms.DockStyle.Fill;
			this.PnlDettagliAggiuntivi.ForeColor = System.Drawing.Color.Black;
			this.PnlDettagliAggiuntivi.Location = new System.Drawing.Point(0, 51);
			this.PnlDettagliAggiuntivi.Name = "PnlDettagliAggiuntivi";
			this.PnlDettagliAggiuntivi.Padding = new System.Windows.Forms.Padding(5);
			this.PnlDettagliAggiuntivi.Size = new System.Drawing.Size(534, 138);
			this.PnlDettagliAggiuntivi.TabIndex = 11;
			// 
			// TxtDettagliAggiuntivi
			// 
			this.TxtDettagliAggiuntivi.BackColor = System.Drawing.Color.White;
			this.TxtDettagliAggiuntivi.Border.Class = "TextBoxBorder";
			this.TxtDettagliAggiuntivi.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
			this.TxtDettagliAggiuntivi.DisabledBackColor = System.Drawing.Color.White;
			this.TxtDettagliAggiuntivi.Dock = System.Windows.Forms.DockStyle.Fill;
			this.TxtDettagliAggiuntivi.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.TxtDettagliAggiuntivi.ForeColor = System.Drawing.Color.Black;
			this.TxtDettagliAggiuntivi.Location = new System.Drawing.Point(5, 45);
			this.TxtDettagliAggiuntivi.Multiline = true;
			this.TxtDettagliAggiuntivi.Name = "TxtDettagliAggiuntivi";
			this.TxtDettagliAggiuntivi.PreventEnterBeep = true;
			this.TxtDettagliAggiuntivi.ScrollBars = System.Windows.Forms.ScrollBars.Vertical;
			this.TxtDettagliAggiuntivi.Size = new System.Drawing.Size(522, 86);
			this.TxtDettagliAggiuntivi.TabIndex = 0;
			this.TxtDettagliAggiuntivi.WatermarkColor = System.Drawing.SystemColors.ControlDarkDark;
			this.TxtDettagliAggiuntivi.WatermarkText = "Inserisca qui i dettagli aggiuntivi";
			// 
			// LblEsempio
			// 
			this.LblEsempio.Dock = System.Windows.Forms.DockStyle.Top;
			this.LblEsempio.ForeColor = System.Drawing.Color.Black;
			this.LblEsempio.Location = new System.Drawing.Point(5, 23);
			this.LblEsempio.Name = "LblEsempio";
			this.LblEsempio.Size = new System.Drawing.Size(522, 22);
			this.LblEsempio.TabIndex = 15;
			this.LblEsempio.Text = "Esempio: \"L'errore è avvenuto provando ad eliminare una pratica\"";
			this.LblEsempio.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// LblDettagliAggiuntivi
			// 
			this.LblDettagliAggiuntivi.BackColor = System.Drawing.Color.White;
			this.LblDettagliAggiuntivi.Dock = System.Windows.Forms.DockStyle.Top;
			this.LblDettagliAggiuntivi.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LblDettagliAggiuntivi.ForeColor = System.Drawing.Color.Black;
			this.LblDettagliAggiuntivi.Location = new System.Drawing.Point(5, 5);
			this.LblDettagliAggiuntivi.Name = "LblDettagliAggiuntivi";
			this.LblDettagliAggiuntivi.Size = new System.Drawing.Size(522, 18);
			this.LblDettagliAggiuntivi.TabIndex = 14;
			this.LblDettagliAggiuntivi.Text = "Per facilitare l'individuazione dell'errore può fornire dettagli aggiuntivi.";
			this.LblDettagliAggiuntivi.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Transparent;
			this.panel1.Controls.Add(this.label3);
			this.panel1.Controls.Add(this.TxtEmail);
			this.panel1.Controls.Add(this.LblEmailInfo);
			this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.panel1.ForeColor = System.Drawing.Color.Black;
			this.panel1.Location = new System.Drawing.Point(0, 189);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(534, 50);
			this.panel1.TabIndex = 12;
			// 
			// label3
			// 
			this.label3.AutoSize = true;
			this.label3.BackColor = System.Drawing.Color.White;
			this.label3.ForeColor = System.Drawing.Color.Black;
			this.label3.Location = new System.Drawing.Point(12, 27);
			this.label3.Name = "label3";
			this.label3.Size = new System.Drawing.Size(86, 13);
			this.label3.TabIndex = 17;
			this.label3.Text = "Indirizzo email*";
			// 
			// TxtEmail
			// 
			this.TxtEmail.BackColor = System.Drawing.Color.White;
			this.TxtEmail.ForeColor = System.Drawing.Color.Black;
			this.TxtEmail.Location = new System.Drawing.Point(117, 24);
			this.TxtEmail.MaxLength = 150;
			this.TxtEmail.Name = "TxtEmail";
			this.TxtEmail.Size = new System.Drawing.Size(348, 22);
			this.TxtEmail.TabIndex = 16;
			this.TxtEmail.TextChanged += new System.EventHandler(this.TxtEmail_TextChanged);
			// 
			// LblEmailInfo
			// 
			this.LblEmailInfo.BackColor = System.Drawing.Color.White;
			this.LblEmailInfo.Dock = System.Windows.Forms.DockStyle.Top;
			this.LblEmailInfo.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.LblEmailInfo.ForeColor = System.Drawing.Color.Black;
			this.LblEmailInfo.Location = new System.Drawing.Point(0, 0);
			this.LblEmailInfo.Name = "LblEmailInfo";
			this.LblEmailInfo.Size = new System.Drawing.Size(534, 20);
			this.LblEmailInfo.TabIndex = 15;
			this.LblEmailInfo.Text = "Per essere informato riguardo ad eventuali novità su questo errore:";
			this.LblEmailInfo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// errorProvider
			// 
			this.errorProvider.ContainerControl = this;
			// 
			// FormInviaErroreMail
			// 
			this.AcceptButton = this.BtnInviaErrore;
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(534, 289);
			this.ControlBox = false;
			this.Controls.Add(this.PnlDettagliAggiuntivi);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.LblTop);
			this.Controls.Add(this.PnlBottom);
			this.DoubleBuffered = true;
			this.Font = new System.Drawing.Font("Segoe UI", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximumSize = new System.Drawing.Size(1024, 727);
			this.MinimumSize = new System.Drawing.Size(540, 150);
			this.Name = "FormInviaErroreMail";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			this.Shown += new System.EventHandler(this.FormInviaErroreMail_Shown);
			this.PnlBottom.ResumeLayout(false);
			this.PnlDettagliAggiuntivi.ResumeLayout(false);
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.errorProvider)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private DevComponents.DotNetBar.ButtonX BtnInviaErrore;
		private DevComponents.DotNetBar.ButtonX BtnAnnulla;
		private System.Windows.Forms.Panel PnlBottom;
		private System.Windows.Forms.Label LblTop;
		private System.Windows.Forms.Panel PnlDettagliAggiuntivi;
		private DevComponents.DotNetBar.Controls.TextBoxX TxtDettagliAggiuntivi;
		private System.Windows.Forms.Label LblDettagliAggiuntivi;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Label LblEmailInfo;
		private System.Windows.Forms.Label label3;
		private System.Windows.Forms.TextBox TxtEmail;
		private System.Windows.Forms.ErrorProvider errorProvider;
		private System.Windows.Forms.Label LblEsempio;
	}
}
