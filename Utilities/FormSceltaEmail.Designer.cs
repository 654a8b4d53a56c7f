namespace Utilities
{
	partial class FormSceltaEmail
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSceltaEmail));
			this.CmbIndirizzi = new System.Windows.Forms.ComboBox();
			this.BtnConferma = new System.Windows.Forms.Button();
			this.LblTitolo = new System.Windows.Forms.Label();
			this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
			this.SuspendLayout();
			// 
			// CmbIndirizzi
			// 
			this.CmbIndirizzi.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.CmbIndirizzi.DropDownWidth = 300;
			this.CmbIndirizzi.FormattingEnabled = true;
			this.CmbIndirizzi.Location = new System.Drawing.Point(69, 76);
			this.CmbIndirizzi.Name = "CmbIndirizzi";
			this.CmbIndirizzi.Size = new System.Drawing.Size(246, 21);
			this.CmbIndirizzi.TabIndex = 1;
			// 
			// BtnConferma
			// 
			this.BtnConferma.Image = ((System.Drawing.Image)(resources.GetObject("BtnConferma.Image")));
			this.BtnConferma.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
			this.BtnConferma.Location = new System.Drawing.Point(134, 114);
			this.BtnConferma.Name = "BtnConferma";
			this.BtnConferma.Size = new System.Drawing.Size(84, 26);
			this.BtnConferma.TabIndex = 10;
			this.BtnConferma.Text = "Conferma";
			this.BtnConferma.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
			this.BtnConferma.UseVisualStyleBackColor = true;
			this.BtnConferma.Click += new System.EventHandler(this.BtnConferma_Click);
			// 
			// LblTitolo
			// 
			this.LblTitolo.Location = new System.Drawing.Point(2, 1);
			this.LblTitolo.Margin = new System.Windows.Forms.Padding(0);
			this.LblTitolo.Name = "LblTitolo";
			this.LblTitolo.Size = new System.Drawing.Size(354, 62);
			this.LblTitolo.TabIndex = 11;
			this.LblTitolo.Text = "Il contatto selezionato possiede più di indirizzo email/PEC.\r\n\r\nSelezionare l'indirizzo a cui si desidera spedire:";
			this.LblTitolo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// ErrorProvider
			// 
			this.ErrorProvider.ContainerControl = this;
			// 
			// FormSceltaEmail
			// 
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
			this.AutoSize = true;
			this.ClientSize = new System.Drawing.Size(357, 145);
			this.ControlBox = false;
			this.Controls.Add(this.LblTitolo);
			this.Controls.Add(this.BtnConferma);
			this.Controls.Add(this.CmbIndirizzi);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "FormSceltaEmail";
			this.Padding = new System.Windows.Forms.Padding(14);
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
			((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
			this.ResumeLayout(false);
		}

		#endregion

		private System.Windows.Forms.ComboBox CmbIndirizzi;
		private System.Windows.Forms.Button BtnConferma;
		private System.Windows.Forms.Label LblTitolo;
		private System.Windows.Forms.ErrorProvider ErrorProvider;
	}
}
