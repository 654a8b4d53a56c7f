namespace Utilities.UI {
    
    
    public partial class PopupDisabilitabile {
        
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        #region Windows Form Designer generated code
        /// <summary>
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopupDisabilitabile));
			this.PanelBottom = new System.Windows.Forms.Panel();
			this.BtnOk = new System.Windows.Forms.Button();
			this.ChkNonVisualizzare = new System.Windows.Forms.CheckBox();
			this.LblDescrizione = new System.Windows.Forms.Label();
			this.PanelBottom.SuspendLayout();
			this.SuspendLayout();
			// 
			// PanelBottom
			// 
			this.PanelBottom.Controls.Add(this.BtnOk);
			this.PanelBottom.Controls.Add(this.ChkNonVisualizzare);
			this.PanelBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
			this.PanelBottom.Location = new System.Drawing.Point(0, 74);
			this.PanelBottom.Name = "PanelBottom";
			this.PanelBottom.Size = new System.Drawing.Size(315, 60);
			this.PanelBottom.TabIndex = 38;
			// 
			// BtnOk
			// 
			this.BtnOk.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.BtnOk.Location = new System.Drawing.Point(123, 31);
			this.BtnOk.Name = "BtnOk";
			this.BtnOk.Size = new System.Drawing.Size(75, 25);
			this.BtnOk.TabIndex = 47;
			this.BtnOk.Text = "OK";
			this.BtnOk.UseVisualStyleBackColor = true;
			this.BtnOk.Click += new System.EventHandler(this.BtnOk_Click);
			// 
			// ChkNonVisualizzare
			// 
			this.ChkNonVisualizzare.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
			this.ChkNonVisualizzare.AutoSize = true;
			this.ChkNonVisualizzare.Location = new System.Drawing.Point(103, 7);
			this.ChkNonVisualizzare.Name = "ChkNonVisualizzare";
			this.ChkNonVisualizzare.Size = new System.Drawing.Size(120, 17);
			this.ChkNonVisualizzare.TabIndex = 46;
			this.ChkNonVisualizzare.Text = "Non visualizzare più\r\n";
			this.ChkNonVisualizzare.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			this.ChkNonVisualizzare.UseVisualStyleBackColor = true;
			// 
			// LblDescrizione
			// 
			this.LblDescrizione.BackColor = System.Drawing.Color.Transparent;
			this.LblDescrizione.Dock = System.Windows.Forms.DockStyle.Fill;
			this.LblDescrizione.Location = new System.Drawing.Point(0, 0);
			this.LblDescrizione.Name = "LblDescrizione";
			this.LblDescrizione.Padding = new System.Windows.Forms.Padding(0, 5, 0, 5);
			this.LblDescrizione.Size = new System.Drawing.Size(315, 74);
			this.LblDescrizione.TabIndex = 39;
			this.LblDescrizione.Text = "Testo del popup";
			this.LblDescrizione.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
			// 
			// PopupDisabilitabile
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.BackColor = System.Drawing.Color.White;
			this.ClientSize = new System.Drawing.Size(315, 134);
			this.ControlBox = false;
			this.Controls.Add(this.LblDescrizione);
			this.Controls.Add(this.PanelBottom);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximumSize = new System.Drawing.Size(331, 313);
			this.Name = "PopupDisabilitabile";
			this.ShowInTaskbar = false;
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "TITLE TEXT";
			this.PanelBottom.ResumeLayout(false);
			this.PanelBottom.PerformLayout();
			this.ResumeLayout(false);

        }
        #endregion

        #region ATTRIBUTI

        private System.Windows.Forms.Panel PanelBottom;
		internal System.Windows.Forms.Button BtnOk;
		/// <summary>
		/// Unchecked on every construction and read only when OK is clicked.
		/// </summary>
		private System.Windows.Forms.CheckBox ChkNonVisualizzare;
		/// <summary>
		/// Docked Fill, so its height is whatever the form height leaves above PanelBottom.
		/// </summary>
		internal System.Windows.Forms.Label LblDescrizione;

        #endregion

    }
}
