namespace PCTAlbero
{
    partial class frmComuniIstat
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
            this.txtFiltro = new System.Windows.Forms.TextBox();
            this.btnImporta = new System.Windows.Forms.Button();
            this.txtCodice = new System.Windows.Forms.TextBox();
            this.btnAnnulla = new System.Windows.Forms.Button();
            this.FLV_Comuni = new BrightIdeasSoftware.FastObjectListView();
            this.ColNome = new BrightIdeasSoftware.OLVColumn();
            this.TimerFiltro = new System.Windows.Forms.Timer(this.components);
            System.Windows.Forms.Label label1 = new System.Windows.Forms.Label();
            System.Windows.Forms.Label label6 = new System.Windows.Forms.Label();
            BrightIdeasSoftware.OLVColumn colCodiceIstat = new BrightIdeasSoftware.OLVColumn();
            BrightIdeasSoftware.OLVColumn colProvincia = new BrightIdeasSoftware.OLVColumn();
            ((System.ComponentModel.ISupportInitialize)(this.FLV_Comuni)).BeginInit();
            this.SuspendLayout();
            // 
            // label1
            // 
            label1.AutoSize = true;
            label1.Location = new System.Drawing.Point(14, 15);
            label1.Name = "label1";
            label1.Size = new System.Drawing.Size(89, 14);
            label1.TabIndex = 0;
            label1.Text = "Cerca comune:";
            // 
            // label6
            // 
            label6.AutoSize = true;
            label6.Location = new System.Drawing.Point(14, 279);
            label6.Name = "label6";
            label6.Size = new System.Drawing.Size(86, 14);
            label6.TabIndex = 12;
            label6.Text = "Codice ISTAT:";
            // 
            // colCodiceIstat
            // 
            colCodiceIstat.AspectName = "CodiceIstat";
            colCodiceIstat.CellPadding = null;
            colCodiceIstat.DisplayIndex = 2;
            colCodiceIstat.Text = "Codice ISTAT";
            colCodiceIstat.Width = 112;
            // 
            // txtFiltro
            // 
            this.txtFiltro.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtFiltro.Location = new System.Drawing.Point(111, 12);
            this.txtFiltro.MaxLength = 50;
            this.txtFiltro.Name = "txtFiltro";
            this.txtFiltro.Size = new System.Drawing.Size(279, 22);
            this.txtFiltro.TabIndex = 1;
            this.txtFiltro.TextChanged += new System.EventHandler(this.txtFiltro_TextChanged);
            // 
            // btnImporta
            // 
            this.btnImporta.Enabled = false;
            this.btnImporta.Location = new System.Drawing.Point(100, 312);
            this.btnImporta.Name = "btnImporta";
            this.btnImporta.Size = new System.Drawing.Size(103, 32);
            this.btnImporta.TabIndex = 50;
            this.btnImporta.Text = "Scegli e importa";
            this.btnImporta.UseVisualStyleBackColor = true;
            this.btnImporta.Click += new System.EventHandler(this.btnImporta_Click);
            // 
            // txtCodice
            // 
            this.txtCodice.BackColor = System.Drawing.Color.Pink;
            this.txtCodice.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.txtCodice.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtCodice.Location = new System.Drawing.Point(111, 273);
            this.txtCodice.MaxLength = 20;
            this.txtCodice.Name = "txtCodice";
            this.txtCodice.ReadOnly = true;
            this.txtCodice.Size = new System.Drawing.Size(279, 26);
            this.txtCodice.TabIndex = 40;
            this.txtCodice.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            // 
            // btnAnnulla
            // 
            this.btnAnnulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnAnnulla.Location = new System.Drawing.Point(209, 312);
            this.btnAnnulla.Name = "btnAnnulla";
            this.btnAnnulla.Size = new System.Drawing.Size(81, 33);
            this.btnAnnulla.TabIndex = 45;
            this.btnAnnulla.Text = "Annulla";
            this.btnAnnulla.UseVisualStyleBackColor = true;
            this.btnAnnulla.Click += new System.EventHandler(this.btnAnnulla_Click);
            // 
            // FLV_Comuni
            // 
            this.FLV_Comuni.AllColumns.Add(this.ColNome);
            this.FLV_Comuni.AllColumns.Add(colCodiceIstat);
            this.FLV_Comuni.AllColumns.Add(colProvincia);
            this.FLV_Comuni.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColNome,
            colCodiceIstat,
            colProvincia});
            this.FLV_Comuni.FullRowSelect = true;
            this.FLV_Comuni.GridLines = true;
            this.FLV_Comuni.HeaderUsesThemes = false;
            this.FLV_Comuni.HideSelection = false;
            this.FLV_Comuni.LabelWrap = false;
            this.FLV_Comuni.Location = new System.Drawing.Point(17, 40);
            this.FLV_Comuni.MultiSelect = false;
            this.FLV_Comuni.Name = "FLV_Comuni";
            this.FLV_Comuni.ShowFilterMenuOnRightClick = false;
            this.FLV_Comuni.ShowGroups = false;
            this.FLV_Comuni.Size = new System.Drawing.Size(373, 226);
            this.FLV_Comuni.TabIndex = 51;
            this.FLV_Comuni.UseAlternatingBackColors = true;
            this.FLV_Comuni.UseCompatibleStateImageBehavior = false;
            this.FLV_Comuni.UseFiltering = true;
            this.FLV_Comuni.View = System.Windows.Forms.View.Details;
            this.FLV_Comuni.VirtualMode = true;
            this.FLV_Comuni.SelectionChanged += new System.EventHandler(this.FLV_Comuni_SelectionChanged);
            this.FLV_Comuni.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.FLV_Comuni_MouseDoubleClick);
            // 
            // ColNome
            // 
            this.ColNome.AspectName = "Nome";
            this.ColNome.CellPadding = null;
            this.ColNome.Text = "Nome";
            this.ColNome.Width = 200;
            // 
            // colProvincia
            // 
            colProvincia.AspectName = "ProvinciaSigla";
            colProvincia.CellPadding = null;
            colProvincia.DisplayIndex = 1;
            colProvincia.Text = "Prov.";
            colProvincia.Width = 50;
            // 
            // TimerFiltro
            // 
            this.TimerFiltro.Interval = 350;
            this.TimerFiltro.Tick += new System.EventHandler(this.TimerFiltro_Tick);
            // 
            // frmComuniIstat
            // 
            this.AcceptButton = this.btnImporta;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnAnnulla;
            this.ClientSize = new System.Drawing.Size(402, 352);
            this.ControlBox = false;
            this.Controls.Add(this.FLV_Comuni);
            this.Controls.Add(this.btnAnnulla);
            this.Controls.Add(this.txtCodice);
            this.Controls.Add(label6);
            this.Controls.Add(this.btnImporta);
            this.Controls.Add(this.txtFiltro);
            this.Controls.Add(label1);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "frmComuniIstat";
            this.ShowIcon = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Ricerca codice ISTAT del comune";
            ((System.ComponentModel.ISupportInitialize)(this.FLV_Comuni)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtFiltro;
        private System.Windows.Forms.Button btnImporta;
        private System.Windows.Forms.Button btnAnnulla;
        public System.Windows.Forms.TextBox txtCodice;
        private BrightIdeasSoftware.FastObjectListView FLV_Comuni;
        private BrightIdeasSoftware.OLVColumn ColNome;
        private System.Windows.Forms.Timer TimerFiltro;
    }
}
