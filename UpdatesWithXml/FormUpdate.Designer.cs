using Microsoft.VisualBasic;
using Microsoft.VisualBasic.CompilerServices;
using System;
using System.Runtime.CompilerServices;
using System.Windows.Forms;
namespace UpdatesWithXml
{
    [global::Microsoft.VisualBasic.CompilerServices.DesignerGenerated()]
    public partial class FormUpdate : System.Windows.Forms.Form
    {

        //Form overrides dispose to clean up the component list.
        [System.Diagnostics.DebuggerNonUserCode()]
        protected override void Dispose(bool disposing)
        {
            try
            {
                if (disposing && components != null)
                {
                    components.Dispose();
                }
            }
            finally
            {
                base.Dispose(disposing);
            }
        }

        //NOTE: The following procedure is required by the Windows Form Designer
        //It can be modified using the Windows Form Designer.  
        //Do not modify it using the code editor.
        //Required by the Windows Form Designer
        private System.ComponentModel.IContainer components;
        [STAThread()]
        public static void Main()
        {
            Application.Run(new FormUpdate());
        }
        [System.Diagnostics.DebuggerStepThrough()]
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormUpdate));
            ProgressBar = new ProgressBar();
            LblFaseCorrente = new Label();
            Label3 = new Label();
            Label4 = new Label();
            Label5 = new Label();
            SuspendLayout();
            //
            //ProgressBar
            //
            ProgressBar.Location = new System.Drawing.Point(15, 36);
            ProgressBar.Name = "ProgressBar";
            ProgressBar.Size = new System.Drawing.Size(365, 23);
            ProgressBar.Step = 5;
            ProgressBar.Style = System.Windows.Forms.ProgressBarStyle.Continuous;
            ProgressBar.TabIndex = 0;
            //
            //LblFaseCorrente
            //
            LblFaseCorrente.Location = new System.Drawing.Point(12, 16);
            LblFaseCorrente.Name = "LblFaseCorrente";
            LblFaseCorrente.Size = new System.Drawing.Size(368, 13);
            LblFaseCorrente.TabIndex = 3;
            LblFaseCorrente.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            //
            //Label3
            //
            Label3.AutoSize = true;
            Label3.Location = new System.Drawing.Point(12, 62);
            Label3.Name = "Label3";
            Label3.Size = new System.Drawing.Size(21, 13);
            Label3.TabIndex = 5;
            Label3.Text = "0%";
            //
            //Label4
            //
            Label4.AutoSize = true;
            Label4.Location = new System.Drawing.Point(187, 62);
            Label4.Name = "Label4";
            Label4.Size = new System.Drawing.Size(27, 13);
            Label4.TabIndex = 6;
            Label4.Text = "50%";
            //
            //Label5
            //
            Label5.AutoSize = true;
            Label5.Location = new System.Drawing.Point(350, 62);
            Label5.Name = "Label5";
            Label5.Size = new System.Drawing.Size(33, 13);
            Label5.TabIndex = 7;
            Label5.Text = "100%";
            //
            //FormUpdate
            //
            AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            BackColor = System.Drawing.Color.White;
            ClientSize = new System.Drawing.Size(395, 91);
            ControlBox = false;
            Controls.Add(Label5);
            Controls.Add(Label4);
            Controls.Add(Label3);
            Controls.Add(LblFaseCorrente);
            Controls.Add(ProgressBar);
            Icon = (System.Drawing.Icon)resources.GetObject("$this.Icon");
            Name = "FormUpdate";
            StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            Text = "Aggiornamento Agenda Legale Elettronica";
            ResumeLayout(false);
            PerformLayout();
        }

        internal virtual ProgressBar ProgressBar
        {
            get
            {
                return _ProgressBar;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _ProgressBar = value;
            }
        }
        private ProgressBar _ProgressBar;

        internal virtual Label LblFaseCorrente
        {
            get
            {
                return _LblFaseCorrente;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _LblFaseCorrente = value;
            }
        }
        private Label _LblFaseCorrente;

        internal virtual Label Label3
        {
            get
            {
                return _Label3;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label3 = value;
            }
        }
        private Label _Label3;

        internal virtual Label Label4
        {
            get
            {
                return _Label4;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label4 = value;
            }
        }
        private Label _Label4;

        internal virtual Label Label5
        {
            get
            {
                return _Label5;
            }
            [MethodImpl(MethodImplOptions.Synchronized)]
            set
            {
                _Label5 = value;
            }
        }
        private Label _Label5;
    }
}
