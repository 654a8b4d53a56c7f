using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
namespace Agenda
{
    partial class FormReportPagamentiFatture
    {
        private System.ComponentModel.IContainer components = null;

        #region Fields
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button BtnStampa;
        private RichTextEditor.RichTextControl _rtc;
        private System.Windows.Forms.Button BtnChiudi;
        private System.Windows.Forms.Panel PnlTop;
        private System.Windows.Forms.Label lblParamAlAgenda;
        private System.Windows.Forms.Label lblParamDalAgenda;
        private System.Windows.Forms.DateTimePicker DtpAl;
        private System.Windows.Forms.DateTimePicker DtpDal;
        private System.Windows.Forms.Label label2;
        internal System.Windows.Forms.RadioButton RbCompetenza;
        internal System.Windows.Forms.RadioButton RbCassa;
        internal System.Windows.Forms.Label Label1;
        private ComboBox cmbIntestatario;
        private Panel PnlReportVuoto;
        private Label LblReportVuoto;
        private ErrorProvider ErrorProvider;
        #endregion
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Codice generato da Progettazione Windows Form

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label label3;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormReportPagamentiFatture));
            this.panel1 = new System.Windows.Forms.Panel();
            this.BtnChiudi = new System.Windows.Forms.Button();
            this.BtnStampa = new System.Windows.Forms.Button();
            this._rtc = new RichTextEditor.RichTextControl();
            this.PnlTop = new System.Windows.Forms.Panel();
            this.RbCassa = new System.Windows.Forms.RadioButton();
            this.cmbIntestatario = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.RbCompetenza = new System.Windows.Forms.RadioButton();
            this.Label1 = new System.Windows.Forms.Label();
            this.lblParamAlAgenda = new System.Windows.Forms.Label();
            this.lblParamDalAgenda = new System.Windows.Forms.Label();
            this.DtpAl = new System.Windows.Forms.DateTimePicker();
            this.DtpDal = new System.Windows.Forms.DateTimePicker();
            this.PnlReportVuoto = new System.Windows.Forms.Panel();
            this.LblReportVuoto = new System.Windows.Forms.Label();
            this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            label3 = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.PnlTop.SuspendLayout();
            this.PnlReportVuoto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // label3
            // 
            label3.AutoSize = true;
            label3.Location = new System.Drawing.Point(333, 10);
            label3.Name = "label3";
            label3.Size = new System.Drawing.Size(62, 13);
            label3.TabIndex = 354;
            label3.Text = "Intestatario:";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.BtnChiudi);
            this.panel1.Controls.Add(this.BtnStampa);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.panel1.Location = new System.Drawing.Point(0, 403);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(665, 34);
            this.panel1.TabIndex = 1;
            // 
            // BtnChiudi
            // 
            this.BtnChiudi.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.BtnChiudi.Image = ((System.Drawing.Image)(resources.GetObject("BtnChiudi.Image")));
            this.BtnChiudi.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnChiudi.Location = new System.Drawing.Point(487, 3);
            this.BtnChiudi.Name = "BtnChiudi";
            this.BtnChiudi.Size = new System.Drawing.Size(84, 28);
            this.BtnChiudi.TabIndex = 6;
            this.BtnChiudi.Text = "Chiudi";
            this.BtnChiudi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnChiudi.UseVisualStyleBackColor = true;
            this.BtnChiudi.Click += new System.EventHandler(this.BtnChiudi_Click);
            // 
            // BtnStampa
            // 
            this.BtnStampa.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.BtnStampa.Image = ((System.Drawing.Image)(resources.GetObject("BtnStampa.Image")));
            this.BtnStampa.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnStampa.Location = new System.Drawing.Point(294, 3);
            this.BtnStampa.Name = "BtnStampa";
            this.BtnStampa.Size = new System.Drawing.Size(84, 28);
            this.BtnStampa.TabIndex = 5;
            this.BtnStampa.Text = "Stampa";
            this.BtnStampa.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnStampa.UseVisualStyleBackColor = true;
            this.BtnStampa.Click += new System.EventHandler(this.BtnStampa_Click);
            // 
            // _rtc
            // 
            this._rtc.Dock = System.Windows.Forms.DockStyle.Fill;
            this._rtc.Location = new System.Drawing.Point(0, 0);
            this._rtc.Name = "_rtc";
            this._rtc.OutputFileNameWithoutExt = null;
            this._rtc.OutputFolderPath = null;
            this._rtc.Size = new System.Drawing.Size(665, 336);
            this._rtc.TabIndex = 0;
            // 
            // PnlTop
            // 
            this.PnlTop.BackColor = System.Drawing.Color.White;
            this.PnlTop.Controls.Add(this.RbCassa);
            this.PnlTop.Controls.Add(this.cmbIntestatario);
            this.PnlTop.Controls.Add(label3);
            this.PnlTop.Controls.Add(this.label2);
            this.PnlTop.Controls.Add(this.RbCompetenza);
            this.PnlTop.Controls.Add(this.Label1);
            this.PnlTop.Controls.Add(this.lblParamAlAgenda);
            this.PnlTop.Controls.Add(this.lblParamDalAgenda);
            this.PnlTop.Controls.Add(this.DtpAl);
            this.PnlTop.Controls.Add(this.DtpDal);
            this.PnlTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlTop.Location = new System.Drawing.Point(0, 0);
            this.PnlTop.Name = "PnlTop";
            this.PnlTop.Size = new System.Drawing.Size(665, 67);
            this.PnlTop.TabIndex = 2;
            // 
            // RbCassa
            // 
            this.RbCassa.AutoSize = true;
            this.RbCassa.Checked = true;
            this.RbCassa.Location = new System.Drawing.Point(93, 8);
            this.RbCassa.Name = "RbCassa";
            this.RbCassa.Size = new System.Drawing.Size(72, 17);
            this.RbCassa.TabIndex = 351;
            this.RbCassa.TabStop = true;
            this.RbCassa.Text = "per Cassa";
            this.RbCassa.UseVisualStyleBackColor = true;
            this.RbCassa.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // cmbIntestatario
            // 
            this.cmbIntestatario.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbIntestatario.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F);
            this.cmbIntestatario.Location = new System.Drawing.Point(411, 7);
            this.cmbIntestatario.Name = "cmbIntestatario";
            this.cmbIntestatario.Size = new System.Drawing.Size(210, 21);
            this.cmbIntestatario.TabIndex = 355;
            this.cmbIntestatario.SelectedIndexChanged += new System.EventHandler(this.cmbIntestatario_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(78, 40);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(22, 14);
            this.label2.TabIndex = 353;
            this.label2.Text = "dal";
            // 
            // RbCompetenza
            // 
            this.RbCompetenza.AutoSize = true;
            this.RbCompetenza.Location = new System.Drawing.Point(178, 8);
            this.RbCompetenza.Name = "RbCompetenza";
            this.RbCompetenza.Size = new System.Drawing.Size(102, 17);
            this.RbCompetenza.TabIndex = 352;
            this.RbCompetenza.Text = "per Competenza";
            this.RbCompetenza.UseVisualStyleBackColor = true;
            this.RbCompetenza.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // Label1
            // 
            this.Label1.AutoSize = true;
            this.Label1.Location = new System.Drawing.Point(12, 10);
            this.Label1.Name = "Label1";
            this.Label1.Size = new System.Drawing.Size(75, 13);
            this.Label1.TabIndex = 350;
            this.Label1.Text = "Genera report:";
            // 
            // lblParamAlAgenda
            // 
            this.lblParamAlAgenda.AutoSize = true;
            this.lblParamAlAgenda.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblParamAlAgenda.Location = new System.Drawing.Point(329, 38);
            this.lblParamAlAgenda.Name = "lblParamAlAgenda";
            this.lblParamAlAgenda.Size = new System.Drawing.Size(15, 14);
            this.lblParamAlAgenda.TabIndex = 346;
            this.lblParamAlAgenda.Text = "al";
            // 
            // lblParamDalAgenda
            // 
            this.lblParamDalAgenda.AutoSize = true;
            this.lblParamDalAgenda.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblParamDalAgenda.Location = new System.Drawing.Point(12, 41);
            this.lblParamDalAgenda.Name = "lblParamDalAgenda";
            this.lblParamDalAgenda.Size = new System.Drawing.Size(52, 14);
            this.lblParamDalAgenda.TabIndex = 347;
            this.lblParamDalAgenda.Text = "Periodo:";
            // 
            // DtpAl
            // 
            this.DtpAl.CustomFormat = "  d  MMMM  yyyy";
            this.DtpAl.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DtpAl.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DtpAl.Location = new System.Drawing.Point(350, 34);
            this.DtpAl.MinDate = new System.DateTime(1950, 1, 1, 0, 0, 0, 0);
            this.DtpAl.Name = "DtpAl";
            this.DtpAl.Size = new System.Drawing.Size(192, 22);
            this.DtpAl.TabIndex = 345;
            this.DtpAl.Value = new System.DateTime(2013, 1, 24, 0, 0, 0, 0);
            this.DtpAl.ValueChanged += new System.EventHandler(this.DatePicker_ValueChanged);
            // 
            // DtpDal
            // 
            this.DtpDal.CustomFormat = "  d  MMMM  yyyy";
            this.DtpDal.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.DtpDal.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.DtpDal.Location = new System.Drawing.Point(106, 35);
            this.DtpDal.MinDate = new System.DateTime(1950, 1, 1, 0, 0, 0, 0);
            this.DtpDal.Name = "DtpDal";
            this.DtpDal.Size = new System.Drawing.Size(192, 22);
            this.DtpDal.TabIndex = 344;
            this.DtpDal.Value = new System.DateTime(2013, 1, 24, 0, 0, 0, 0);
            this.DtpDal.ValueChanged += new System.EventHandler(this.DatePicker_ValueChanged);
            // 
            // PnlReportVuoto
            // 
            this.PnlReportVuoto.BackColor = System.Drawing.Color.White;
            this.PnlReportVuoto.Controls.Add(this._rtc);
            this.PnlReportVuoto.Controls.Add(this.LblReportVuoto);
            this.PnlReportVuoto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlReportVuoto.Location = new System.Drawing.Point(0, 67);
            this.PnlReportVuoto.Name = "PnlReportVuoto";
            this.PnlReportVuoto.Size = new System.Drawing.Size(665, 336);
            this.PnlReportVuoto.TabIndex = 3;
            // 
            // LblReportVuoto
            // 
            this.LblReportVuoto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblReportVuoto.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblReportVuoto.ForeColor = System.Drawing.Color.Red;
            this.LblReportVuoto.Location = new System.Drawing.Point(0, 0);
            this.LblReportVuoto.Name = "LblReportVuoto";
            this.LblReportVuoto.Size = new System.Drawing.Size(665, 336);
            this.LblReportVuoto.TabIndex = 0;
            this.LblReportVuoto.Text = "Nessun documento trovato nel periodo specificato";
            this.LblReportVuoto.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            // 
            // FormReportPagamentiFatture
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(665, 437);
            this.Controls.Add(this.PnlReportVuoto);
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.PnlTop);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(500, 475);
            this.Name = "FormReportPagamentiFatture";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Report pagamenti fatture";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.Load += new System.EventHandler(this.FormReportPagamentiFatture_Load);
            this.panel1.ResumeLayout(false);
            this.PnlTop.ResumeLayout(false);
            this.PnlTop.PerformLayout();
            this.PnlReportVuoto.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion
    }
}
