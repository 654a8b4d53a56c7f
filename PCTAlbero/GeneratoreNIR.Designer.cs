namespace PCTAlbero
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Windows.Forms;
    using System.Xml.XPath;
    using Utilities;
    using PCTLib;
    using RichTextEditor;
    using DevComponents.DotNetBar;
    partial class GeneratoreNIR
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(GeneratoreNIR));
            this.panel1 = new System.Windows.Forms.Panel();
            this._btnImporta = new System.Windows.Forms.Button();
            this._btnAbort = new System.Windows.Forms.Button();
            this._RTCAnagrafica = new RichTextEditor.RichTextControl();
            this._rtcNIR = new RichTextEditor.RichTextControl();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this._btnImporta);
            this.panel1.Controls.Add(this._btnAbort);
            this.panel1.Controls.Add(this._RTCAnagrafica);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 407);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(484, 30);
            this.panel1.TabIndex = 1;
            // 
            // _btnImporta
            // 
            this._btnImporta.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._btnImporta.Image = ((System.Drawing.Image)(resources.GetObject("_btnImporta.Image")));
            this._btnImporta.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnImporta.Location = new System.Drawing.Point(229, 3);
            this._btnImporta.Name = "_btnImporta";
            this._btnImporta.Size = new System.Drawing.Size(174, 24);
            this._btnImporta.TabIndex = 1;
            this._btnImporta.Text = "Importa documento generato";
            this._btnImporta.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnImporta.UseVisualStyleBackColor = true;
            this._btnImporta.Click += new System.EventHandler(this._btnImporta_Click);
            // 
            // _btnAbort
            // 
            this._btnAbort.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this._btnAbort.Image = ((System.Drawing.Image)(resources.GetObject("_btnAbort.Image")));
            this._btnAbort.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this._btnAbort.Location = new System.Drawing.Point(93, 3);
            this._btnAbort.Name = "_btnAbort";
            this._btnAbort.Size = new System.Drawing.Size(86, 24);
            this._btnAbort.TabIndex = 0;
            this._btnAbort.Text = "Annulla";
            this._btnAbort.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this._btnAbort.UseVisualStyleBackColor = true;
            this._btnAbort.Click += new System.EventHandler(this._btnAbort_Click);
            // 
            // _RTCAnagrafica
            // 
            this._RTCAnagrafica.Enabled = false;
            this._RTCAnagrafica.Location = new System.Drawing.Point(209, 9);
            this._RTCAnagrafica.Name = "_RTCAnagrafica";
            this._RTCAnagrafica.OutputFileNameWithoutExt = null;
            this._RTCAnagrafica.OutputFolderPath = null;
            this._RTCAnagrafica.Size = new System.Drawing.Size(32, 18);
            this._RTCAnagrafica.TabIndex = 4;
            this._RTCAnagrafica.Visible = false;
            // 
            // _rtcNIR
            // 
            this._rtcNIR.Dock = System.Windows.Forms.DockStyle.Fill;
            this._rtcNIR.Location = new System.Drawing.Point(0, 0);
            this._rtcNIR.Name = "_rtcNIR";
            this._rtcNIR.OutputFileNameWithoutExt = null;
            this._rtcNIR.OutputFolderPath = null;
            this._rtcNIR.Size = new System.Drawing.Size(484, 407);
            this._rtcNIR.TabIndex = 0;
            // 
            // GeneratoreNIR
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(484, 437);
            this.Controls.Add(this._rtcNIR);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 475);
            this.Name = "GeneratoreNIR";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Generatore Nota Iscrizione a Ruolo";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private RichTextControl _rtcNIR;
        private Panel panel1;
        private Button _btnImporta;
        private Button _btnAbort;
        private RichTextControl _RTCAnagrafica;
    }
}
