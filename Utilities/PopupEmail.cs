/*
 * Shows a topmost alert balloon telling the user there is new email. ShowPopupEmail builds it,
 * anchors it to the bottom-right corner of the primary screen's working area, and slides it up.
 * Both buttons go through ChiudiPopup, which clears the static IsAperto flag, stores in
 * VariabiliGlobali.DevoAprirePannelloMail whether the mail panel should open, and closes the
 * balloon.
 */
using DevComponents.DotNetBar;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Utilities
{
    /// <summary>
    /// Summary description for PopupEmail.
    /// </summary>
    public class PopupEmail : DevComponents.DotNetBar.Balloon
    {
        /// <summary>
        ///  Indica se il PopupEmail è aperto o meno
        /// </summary>
        public static bool IsAperto = false;
        private System.Windows.Forms.Label LblHeaderPopup;
        private DevComponents.DotNetBar.ButtonX BtnIgnora;
        private DevComponents.DotNetBar.ButtonX BtnApriGestioneMail;
        private Label LblMessage;
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.Container components = null;

        public PopupEmail()
        {
            //
            // Required for Windows Form Designer support
            //
            InitializeComponent();
        }

        public static PopupEmail ShowPopupEmail()
        {
            PopupEmail balloon = new PopupEmail();
            Rectangle workingArea = Screen.PrimaryScreen.WorkingArea;

            // Width and Height are read after InitializeComponent has sized the balloon. A working
            // area ending at (1920, 1040) puts its top-left corner at (1920 − Width, 1040 −
            // Height).
            balloon.Location = new Point(workingArea.Right - balloon.Width,workingArea.Bottom - balloon.Height);
            balloon.AlertAnimation = eAlertAnimation.BottomToTop;
            balloon.AlertAnimationDuration = 300;
            balloon.Show(false);
            return balloon;
        }

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            if( disposing )
            {
                if(components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PopupEmail));
            this.LblHeaderPopup = new System.Windows.Forms.Label();
            this.BtnIgnora = new DevComponents.DotNetBar.ButtonX();
            this.BtnApriGestioneMail = new DevComponents.DotNetBar.ButtonX();
            this.LblMessage = new System.Windows.Forms.Label();
            this.SuspendLayout();
            // 
            // LblHeaderPopup
            // 
            this.LblHeaderPopup.BackColor = System.Drawing.Color.Transparent;
            this.LblHeaderPopup.Dock = System.Windows.Forms.DockStyle.Top;
            this.LblHeaderPopup.Font = new System.Drawing.Font("Tahoma", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblHeaderPopup.ForeColor = System.Drawing.Color.Black;
            this.LblHeaderPopup.Location = new System.Drawing.Point(0, 0);
            this.LblHeaderPopup.Margin = new System.Windows.Forms.Padding(3);
            this.LblHeaderPopup.Name = "LblHeaderPopup";
            this.LblHeaderPopup.Padding = new System.Windows.Forms.Padding(2);
            this.LblHeaderPopup.Size = new System.Drawing.Size(255, 26);
            this.LblHeaderPopup.TabIndex = 3;
            this.LblHeaderPopup.Text = "Agenda Legale Elettronica";
            this.LblHeaderPopup.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnIgnora
            // 
            this.BtnIgnora.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnIgnora.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BtnIgnora.Location = new System.Drawing.Point(10, 84);
            this.BtnIgnora.Name = "BtnIgnora";
            this.BtnIgnora.Size = new System.Drawing.Size(63, 32);
            this.BtnIgnora.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.BtnIgnora.TabIndex = 4;
            this.BtnIgnora.Text = "Ignora";
            this.BtnIgnora.Click += new System.EventHandler(this.BtnIgnora_Click);
            // 
            // BtnApriGestioneMail
            // 
            this.BtnApriGestioneMail.AccessibleRole = System.Windows.Forms.AccessibleRole.PushButton;
            this.BtnApriGestioneMail.ColorTable = DevComponents.DotNetBar.eButtonColor.OrangeWithBackground;
            this.BtnApriGestioneMail.Image = ((System.Drawing.Image)(resources.GetObject("BtnApriGestioneMail.Image")));
            this.BtnApriGestioneMail.Location = new System.Drawing.Point(80, 84);
            this.BtnApriGestioneMail.Name = "BtnApriGestioneMail";
            this.BtnApriGestioneMail.Size = new System.Drawing.Size(164, 32);
            this.BtnApriGestioneMail.Style = DevComponents.DotNetBar.eDotNetBarStyle.Office2007;
            this.BtnApriGestioneMail.TabIndex = 5;
            this.BtnApriGestioneMail.Text = "Apri Gestione Email";
            this.BtnApriGestioneMail.Click += new System.EventHandler(this.BtnApriGestioneMail_Click);
            // 
            // LblMessage
            // 
            this.LblMessage.BackColor = System.Drawing.Color.Transparent;
            this.LblMessage.Dock = System.Windows.Forms.DockStyle.Top;
            this.LblMessage.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblMessage.ForeColor = System.Drawing.Color.Black;
            this.LblMessage.Location = new System.Drawing.Point(0, 26);
            this.LblMessage.Name = "LblMessage";
            this.LblMessage.Size = new System.Drawing.Size(255, 51);
            this.LblMessage.TabIndex = 6;
            this.LblMessage.Text = "Hai nuove email da controllare!";
            this.LblMessage.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PopupEmail
            // 
            this.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(255)))));
            this.BackColor2 = System.Drawing.Color.FromArgb(((int)(((byte)(201)))), ((int)(((byte)(217)))), ((int)(((byte)(239)))));
            this.BorderColor = System.Drawing.Color.FromArgb(((int)(((byte)(101)))), ((int)(((byte)(147)))), ((int)(((byte)(207)))));
            this.CaptionFont = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.ClientSize = new System.Drawing.Size(255, 127);
            this.Controls.Add(this.LblMessage);
            this.Controls.Add(this.BtnApriGestioneMail);
            this.Controls.Add(this.BtnIgnora);
            this.Controls.Add(this.LblHeaderPopup);
            this.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(76)))), ((int)(((byte)(76)))), ((int)(((byte)(76)))));
            this.Location = new System.Drawing.Point(0, 0);
            this.Name = "AlertCustom";
            this.ShowCloseButton = false;
            this.ShowIcon = false;
            this.Style = DevComponents.DotNetBar.eBallonStyle.Alert;
            this.TopMost = true;
            this.ResumeLayout(false);
        }

        private void BtnIgnora_Click(object sender, EventArgs e) {
          ChiudiPopup(false);
        }

        private void BtnApriGestioneMail_Click(object sender, EventArgs e) {
          ChiudiPopup(true);
        }

        /// <summary>
        /// Ignora passes false and Apri Gestione Email passes true, so the flag always reflects the
        /// last button pressed.
        /// </summary>
        private void ChiudiPopup(bool ApriPannelloMail) {
          IsAperto = false;
          VariabiliGlobali.DevoAprirePannelloMail = ApriPannelloMail;
          this.Close();
        }
  }
}
