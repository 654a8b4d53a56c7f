namespace AgendaSharp {
    partial class FormWaitRestore {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormWaitRestore));
            this.B_Chiudi = new System.Windows.Forms.Button();
            this.PB_ImageWaiting = new System.Windows.Forms.PictureBox();
            this.title = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.PB_ImageWaiting)).BeginInit();
            this.SuspendLayout();
            // 
            // B_Chiudi
            // 
            this.B_Chiudi.Location = new System.Drawing.Point(98, 127);
            this.B_Chiudi.Name = "B_Chiudi";
            this.B_Chiudi.Size = new System.Drawing.Size(75, 23);
            this.B_Chiudi.TabIndex = 9;
            this.B_Chiudi.Text = "CHIUDI";
            this.B_Chiudi.UseVisualStyleBackColor = true;
            this.B_Chiudi.Visible = false;
            this.B_Chiudi.Click += new System.EventHandler(this.B_Chiudi_Click);
            // 
            // PB_ImageWaiting
            // 
            this.PB_ImageWaiting.Image = ((System.Drawing.Image)(resources.GetObject("PB_ImageWaiting.Image")));
            this.PB_ImageWaiting.Location = new System.Drawing.Point(194, 55);
            this.PB_ImageWaiting.Name = "PB_ImageWaiting";
            this.PB_ImageWaiting.Size = new System.Drawing.Size(55, 55);
            this.PB_ImageWaiting.SizeMode = System.Windows.Forms.PictureBoxSizeMode.StretchImage;
            this.PB_ImageWaiting.TabIndex = 8;
            this.PB_ImageWaiting.TabStop = false;
            // 
            // title
            // 
            this.title.Anchor = System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left | System.Windows.Forms.AnchorStyles.Right;
            this.title.AutoEllipsis = true;
            this.title.Location = new System.Drawing.Point(26, 55);
            this.title.Name = "title";
            this.title.Size = new System.Drawing.Size(162, 55);
            this.title.TabIndex = 7;
            this.title.Text = "RESTORE IN CORSO ...\r\nSI PREGA DI ATTENDERE";
            this.title.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            this.title.UseMnemonic = false;
            // 
            // FormWaitRestore
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.BackColor = System.Drawing.Color.PowderBlue;
            this.ClientSize = new System.Drawing.Size(267, 160);
            this.ControlBox = false;
            this.Controls.Add(this.B_Chiudi);
            this.Controls.Add(this.PB_ImageWaiting);
            this.Controls.Add(this.title);
            this.Font = new System.Drawing.Font("Tahoma", 9.75F);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Margin = new System.Windows.Forms.Padding(3, 4, 3, 4);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormWaitRestore";
            this.Padding = new System.Windows.Forms.Padding(14);
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            ((System.ComponentModel.ISupportInitialize)(this.PB_ImageWaiting)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
        private System.Windows.Forms.Button B_Chiudi;
        internal System.Windows.Forms.PictureBox PB_ImageWaiting;
        private System.Windows.Forms.Label title;
    }
}
