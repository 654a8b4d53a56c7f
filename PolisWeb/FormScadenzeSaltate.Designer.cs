using System;
using System.Collections.Generic;
using System.Windows.Forms;

namespace PolisWeb
{
    partial class FormScadenzeSaltate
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormScadenzeSaltate));
            this.ColNumRuolo = new BrightIdeasSoftware.OLVColumn();
            this.ColDescrizione = new BrightIdeasSoftware.OLVColumn();
            this.ColData = new BrightIdeasSoftware.OLVColumn();
            this.ColGiudice = new BrightIdeasSoftware.OLVColumn();
            this.btnChiudi = new System.Windows.Forms.Button();
            this.FlvScadenze = new BrightIdeasSoftware.FastObjectListView();
            this.ColRegistro = new BrightIdeasSoftware.OLVColumn();
            this.ColUfficio = new BrightIdeasSoftware.OLVColumn();
            this.btnStampa = new System.Windows.Forms.Button();
            this.ListViewPrinter = new BrightIdeasSoftware.ListViewPrinter();
            ((System.ComponentModel.ISupportInitialize)(this.FlvScadenze)).BeginInit();
            this.SuspendLayout();
            // 
            // ColNumRuolo
            // 
            this.ColNumRuolo.AspectName = "NumeroRuoloAccorpato";
            this.ColNumRuolo.IsEditable = false;
            this.ColNumRuolo.Text = "Numero ruolo";
            this.ColNumRuolo.Width = 106;
            // 
            // ColDescrizione
            // 
            this.ColDescrizione.AspectName = "Descrizione";
            this.ColDescrizione.IsEditable = false;
            this.ColDescrizione.Text = "Descrizione";
            this.ColDescrizione.Width = 234;
            // 
            // ColData
            // 
            this.ColData.AspectName = "DataOra";
            this.ColData.AspectToStringFormat = "{0:dd/MM/yyyy HH:mm}";
            this.ColData.IsEditable = false;
            this.ColData.Text = "Data e ora";
            this.ColData.Width = 127;
            // 
            // ColGiudice
            // 
            this.ColGiudice.AspectName = "Giudice";
            this.ColGiudice.IsEditable = false;
            this.ColGiudice.Text = "Giudice";
            this.ColGiudice.Width = 216;
            // 
            // btnChiudi
            // 
            this.btnChiudi.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnChiudi.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnChiudi.Location = new System.Drawing.Point(401, 366);
            this.btnChiudi.Name = "btnChiudi";
            this.btnChiudi.Size = new System.Drawing.Size(84, 30);
            this.btnChiudi.TabIndex = 0;
            this.btnChiudi.Text = "Chiudi";
            this.btnChiudi.UseVisualStyleBackColor = true;
            this.btnChiudi.Click += new System.EventHandler(this.btnChiudi_Click);
            // 
            // FlvScadenze
            // 
            this.FlvScadenze.AllColumns.Add(this.ColData);
            this.FlvScadenze.AllColumns.Add(this.ColNumRuolo);
            this.FlvScadenze.AllColumns.Add(this.ColDescrizione);
            this.FlvScadenze.AllColumns.Add(this.ColGiudice);
            this.FlvScadenze.AllColumns.Add(this.ColRegistro);
            this.FlvScadenze.AllColumns.Add(this.ColUfficio);
            this.FlvScadenze.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
                        | System.Windows.Forms.AnchorStyles.Left)
                        | System.Windows.Forms.AnchorStyles.Right));
            this.FlvScadenze.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColData,
            this.ColNumRuolo,
            this.ColDescrizione,
            this.ColGiudice,
            this.ColRegistro,
            this.ColUfficio});
            this.FlvScadenze.Cursor = System.Windows.Forms.Cursors.Default;
            this.FlvScadenze.FullRowSelect = true;
            this.FlvScadenze.GridLines = true;
            this.FlvScadenze.Location = new System.Drawing.Point(12, 12);
            this.FlvScadenze.Name = "FlvScadenze";
            this.FlvScadenze.ShowCommandMenuOnRightClick = true;
            this.FlvScadenze.ShowGroups = false;
            this.FlvScadenze.ShowItemCountOnGroups = true;
            this.FlvScadenze.Size = new System.Drawing.Size(760, 343);
            this.FlvScadenze.TabIndex = 1;
            this.FlvScadenze.UseCompatibleStateImageBehavior = false;
            this.FlvScadenze.UseFilterIndicator = true;
            this.FlvScadenze.UseFiltering = true;
            this.FlvScadenze.UseHotItem = true;
            this.FlvScadenze.View = System.Windows.Forms.View.Details;
            this.FlvScadenze.VirtualMode = true;
            // 
            // ColRegistro
            // 
            this.ColRegistro.AspectName = "RegistroNome";
            this.ColRegistro.Text = "Registro";
            this.ColRegistro.Width = 224;
            // 
            // ColUfficio
            // 
            this.ColUfficio.AspectName = "EnteNome";
            this.ColUfficio.Text = "Ufficio";
            this.ColUfficio.Width = 410;
            // 
            // btnStampa
            // 
            this.btnStampa.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnStampa.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Zoom;
            this.btnStampa.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStampa.Location = new System.Drawing.Point(298, 366);
            this.btnStampa.Name = "btnStampa";
            this.btnStampa.Size = new System.Drawing.Size(84, 30);
            this.btnStampa.TabIndex = 2;
            this.btnStampa.Text = "Stampa";
            this.btnStampa.UseVisualStyleBackColor = true;
            this.btnStampa.Click += new System.EventHandler(this.btnStampa_Click);
            // 
            // ListViewPrinter
            // 
            this.ListViewPrinter.CellFormat.CanWrap = true;
            this.ListViewPrinter.CellFormat.Font = new System.Drawing.Font("Microsoft Sans Serif", 9F);
            this.ListViewPrinter.FooterFormat.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Italic);
            this.ListViewPrinter.GroupHeaderFormat.Font = new System.Drawing.Font("Verdana", 10F, System.Drawing.FontStyle.Bold);
            this.ListViewPrinter.HeaderFormat.Font = new System.Drawing.Font("Verdana", 24F);
            this.ListViewPrinter.ListHeaderFormat.CanWrap = true;
            this.ListViewPrinter.ListHeaderFormat.Font = new System.Drawing.Font("Verdana", 12F);
            this.ListViewPrinter.ListView = this.FlvScadenze;
            // 
            // FormScadenzeSaltate
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnChiudi;
            this.ClientSize = new System.Drawing.Size(784, 408);
            this.Controls.Add(this.btnStampa);
            this.Controls.Add(this.FlvScadenze);
            this.Controls.Add(this.btnChiudi);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(550, 200);
            this.Name = "ScadenzeSaltate";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Scadenze non importate";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ScadenzeSaltate_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.FlvScadenze)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        private Button btnChiudi;
        private BrightIdeasSoftware.FastObjectListView FlvScadenze;
        private BrightIdeasSoftware.OLVColumn ColData;
        private BrightIdeasSoftware.OLVColumn ColNumRuolo;
        private BrightIdeasSoftware.OLVColumn ColDescrizione;
        private BrightIdeasSoftware.OLVColumn ColGiudice;
        private Button btnStampa;
        private BrightIdeasSoftware.ListViewPrinter ListViewPrinter;
        private BrightIdeasSoftware.OLVColumn ColRegistro;
        private BrightIdeasSoftware.OLVColumn ColUfficio;

    }
}
