namespace PCTAlbero
{
    partial class DebitoreIscRuoloPignoramento
    {
        private System.ComponentModel.IContainer components;
        public System.Windows.Forms.ListView _listview;
        public System.Windows.Forms.ImageList _imglstVista;
        private System.Windows.Forms.ColumnHeader _chNome;
        private System.Windows.Forms.ColumnHeader _chNatura;
        private System.Windows.Forms.ColumnHeader _chPartecipante;
        public System.Windows.Forms.ImageList _imglstParti;
        public System.Windows.Forms.ImageList _imglstLista;
        private System.Windows.Forms.ColumnHeader _chCodiceFiscalePIVA;

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DebitoreIscRuoloPignoramento));
            this._listview = new System.Windows.Forms.ListView();
            this._chNome = new System.Windows.Forms.ColumnHeader();
            this._chNatura = new System.Windows.Forms.ColumnHeader();
            this._chPartecipante = new System.Windows.Forms.ColumnHeader();
            this._chCodiceFiscalePIVA = new System.Windows.Forms.ColumnHeader();
            this._imglstParti = new System.Windows.Forms.ImageList(this.components);
            this._imglstLista = new System.Windows.Forms.ImageList(this.components);
            this._imglstVista = new System.Windows.Forms.ImageList(this.components);
            this._pnDisabilitabile.SuspendLayout();
            this.SuspendLayout();
            // 
            // _lbNome
            // 
            this._lbNome.ForeColor = System.Drawing.Color.Crimson;
            this._lbNome.Size = new System.Drawing.Size(128, 17);
            // 
            // _pnDisabilitabile
            // 
            this._pnDisabilitabile.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._pnDisabilitabile.Controls.Add(this._listview);
            this._pnDisabilitabile.Size = new System.Drawing.Size(828, 187);
            this._pnDisabilitabile.Controls.SetChildIndex(this._attributi, 0);
            this._pnDisabilitabile.Controls.SetChildIndex(this._listview, 0);
            // 
            // _attributi
            // 
            this._attributi.Size = new System.Drawing.Size(872, 0);
            // 
            // _listview
            // 
            this._listview.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom)
            | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this._listview.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this._chNome,
            this._chNatura,
            this._chPartecipante,
            this._chCodiceFiscalePIVA});
            this._listview.FullRowSelect = true;
            this._listview.HideSelection = false;
            this._listview.LabelWrap = false;
            this._listview.Location = new System.Drawing.Point(198, 0);
            this._listview.MultiSelect = false;
            this._listview.Name = "_listview";
            this._listview.Size = new System.Drawing.Size(630, 184);
            this._listview.SmallImageList = this._imglstParti;
            this._listview.StateImageList = this._imglstLista;
            this._listview.TabIndex = 5;
            this._listview.UseCompatibleStateImageBehavior = false;
            this._listview.View = System.Windows.Forms.View.Details;
            this._listview.ItemActivate += new System.EventHandler(this.listviewItemActivate);
            // 
            // _chNome
            // 
            this._chNome.Text = "Denominazione";
            this._chNome.Width = 200;
            // 
            // _chNatura
            // 
            this._chNatura.Text = "Natura Giuridica";
            this._chNatura.Width = 150;
            // 
            // _chPartecipante
            // 
            this._chPartecipante.Text = "Parte";
            this._chPartecipante.Width = 100;
            // 
            // _chCodiceFiscalePIVA
            // 
            this._chCodiceFiscalePIVA.Text = "Codice Fiscale / Partita IVA";
            this._chCodiceFiscalePIVA.Width = 200;
            // 
            // _imglstParti
            // 
            this._imglstParti.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imglstParti.ImageStream")));
            this._imglstParti.TransparentColor = System.Drawing.Color.Transparent;
            this._imglstParti.Images.SetKeyName(0, "");
            this._imglstParti.Images.SetKeyName(1, "");
            this._imglstParti.Images.SetKeyName(2, "");
            this._imglstParti.Images.SetKeyName(3, "");
            // 
            // _imglstLista
            // 
            this._imglstLista.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imglstLista.ImageStream")));
            this._imglstLista.TransparentColor = System.Drawing.Color.Transparent;
            this._imglstLista.Images.SetKeyName(0, "");
            this._imglstLista.Images.SetKeyName(1, "");
            // 
            // _imglstVista
            // 
            this._imglstVista.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imglstVista.ImageStream")));
            this._imglstVista.TransparentColor = System.Drawing.Color.Transparent;
            this._imglstVista.Images.SetKeyName(0, "");
            this._imglstVista.Images.SetKeyName(1, "");
            // 
            // DebitoreIscRuoloPignoramento
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.None;
            this.Name = "DebitoreIscRuoloPignoramento";
            this.Size = new System.Drawing.Size(828, 187);
            this._pnDisabilitabile.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
