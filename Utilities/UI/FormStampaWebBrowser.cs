/*
 * Shows a small fixed tool window whose three buttons open the page setup, print preview and print
 * dialogs of a WebBrowser supplied by the caller.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Utilities.UI
{
    public class FormStampaWebBrowser : Form
    {
        private WebBrowser BrowserDaStampare;
        private IContainer components;
        private Button BtnPageSetup;
        private Button BtnPrint;
        private Button BtnPrintPreview;
    
        /// <summary>
        /// Keeps a reference to the caller's browser, which must already hold the page to print;
        /// the form does not dispose it.
        /// </summary>
        public FormStampaWebBrowser(ref WebBrowser BrowserDaStampre, string TitoloForm)
        {
            InitializeComponent();
            this.Text = TitoloForm;
            BrowserDaStampare = BrowserDaStampre;
        }

        private void BtnPageSetup_Click(object sender, EventArgs e)
        {
            BrowserDaStampare.ShowPageSetupDialog();
        }

        private void BtnPrintPreview_Click(object sender, EventArgs e)
        {
            BrowserDaStampare.ShowPrintPreviewDialog();
        }

        private void BtnPrint_Click(object sender, EventArgs e)
        {
            BrowserDaStampare.ShowPrintDialog();
        }

        /// <summary>
        /// Disposes only the components container; the borrowed browser stays with its owner.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormStampaWebBrowser));
            this.BtnPageSetup = new System.Windows.Forms.Button();
            this.BtnPrint = new System.Windows.Forms.Button();
            this.BtnPrintPreview = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // BtnPageSetup
            // 
            this.BtnPageSetup.Image = ((System.Drawing.Image)(resources.GetObject("BtnPageSetup.Image")));
            this.BtnPageSetup.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnPageSetup.Location = new System.Drawing.Point(41, 13);
            this.BtnPageSetup.Margin = new System.Windows.Forms.Padding(0);
            this.BtnPageSetup.Name = "BtnPageSetup";
            this.BtnPageSetup.Size = new System.Drawing.Size(145, 36);
            this.BtnPageSetup.TabIndex = 35;
            this.BtnPageSetup.Text = "IMPOSTA PAGINA";
            this.BtnPageSetup.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnPageSetup.UseVisualStyleBackColor = true;
            this.BtnPageSetup.Click += new System.EventHandler(this.BtnPageSetup_Click);
            // 
            // BtnPrint
            // 
            this.BtnPrint.Image = ((System.Drawing.Image)(resources.GetObject("BtnPrint.Image")));
            this.BtnPrint.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnPrint.Location = new System.Drawing.Point(71, 104);
            this.BtnPrint.Margin = new System.Windows.Forms.Padding(0);
            this.BtnPrint.Name = "BtnPrint";
            this.BtnPrint.Size = new System.Drawing.Size(95, 36);
            this.BtnPrint.TabIndex = 36;
            this.BtnPrint.Text = "STAMPA";
            this.BtnPrint.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnPrint.UseVisualStyleBackColor = true;
            this.BtnPrint.Click += new System.EventHandler(this.BtnPrint_Click);
            // 
            // BtnPrintPreview
            // 
            this.BtnPrintPreview.Image = ((System.Drawing.Image)(resources.GetObject("BtnPrintPreview.Image")));
            this.BtnPrintPreview.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnPrintPreview.Location = new System.Drawing.Point(30, 58);
            this.BtnPrintPreview.Margin = new System.Windows.Forms.Padding(0);
            this.BtnPrintPreview.Name = "BtnPrintPreview";
            this.BtnPrintPreview.Size = new System.Drawing.Size(172, 36);
            this.BtnPrintPreview.TabIndex = 37;
            this.BtnPrintPreview.Text = "ANTEPRIMA DI STAMPA";
            this.BtnPrintPreview.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnPrintPreview.UseVisualStyleBackColor = true;
            this.BtnPrintPreview.Click += new System.EventHandler(this.BtnPrintPreview_Click);
            // 
            // FormStampaWebBrowser
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(236, 152);
            this.Controls.Add(this.BtnPrintPreview);
            this.Controls.Add(this.BtnPrint);
            this.Controls.Add(this.BtnPageSetup);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "FormStampaWebBrowser";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Stampa";
            this.ResumeLayout(false);

        }
    }
}
