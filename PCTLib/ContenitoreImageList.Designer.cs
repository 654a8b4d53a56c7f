namespace PCTLib
{
    partial class ContenitoreImageList
    {
        private System.ComponentModel.IContainer components = null;

        public System.Windows.Forms.ImageList Controllo_Toolbar;
        public System.Windows.Forms.ImageList QueryAnagrafica_ToolbarRicerca;
        public System.Windows.Forms.ImageList QueryAnagrafica_ListView;
        public System.Windows.Forms.ImageList SequencePlaceHolder_Toolbar;
        public System.Windows.Forms.ImageList ParteRappresentata_ListViewParti;
        public System.Windows.Forms.ImageList ParteRappresentata_ListViewCheck;
        public System.Windows.Forms.ImageList ParteRappresentata_ToolbarVista;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ContenitoreImageList));
            this.Controllo_Toolbar = new System.Windows.Forms.ImageList(this.components);
            this.QueryAnagrafica_ToolbarRicerca = new System.Windows.Forms.ImageList(this.components);
            this.QueryAnagrafica_ListView = new System.Windows.Forms.ImageList(this.components);
            this.SequencePlaceHolder_Toolbar = new System.Windows.Forms.ImageList(this.components);
            this.ParteRappresentata_ListViewParti = new System.Windows.Forms.ImageList(this.components);
            this.ParteRappresentata_ListViewCheck = new System.Windows.Forms.ImageList(this.components);
            this.ParteRappresentata_ToolbarVista = new System.Windows.Forms.ImageList(this.components);
            this.SuspendLayout();
            // 
            // Controllo_Toolbar
            // 
            this.Controllo_Toolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("Controllo_Toolbar.ImageStream")));
            this.Controllo_Toolbar.TransparentColor = System.Drawing.Color.Transparent;
            this.Controllo_Toolbar.Images.SetKeyName(0, "");
            this.Controllo_Toolbar.Images.SetKeyName(1, "");
            this.Controllo_Toolbar.Images.SetKeyName(2, "");
            this.Controllo_Toolbar.Images.SetKeyName(3, "");
            // 
            // QueryAnagrafica_ToolbarRicerca
            // 
            this.QueryAnagrafica_ToolbarRicerca.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("QueryAnagrafica_ToolbarRicerca.ImageStream")));
            this.QueryAnagrafica_ToolbarRicerca.TransparentColor = System.Drawing.Color.Transparent;
            this.QueryAnagrafica_ToolbarRicerca.Images.SetKeyName(0, "");
            this.QueryAnagrafica_ToolbarRicerca.Images.SetKeyName(1, "");
            this.QueryAnagrafica_ToolbarRicerca.Images.SetKeyName(2, "");
            this.QueryAnagrafica_ToolbarRicerca.Images.SetKeyName(3, "");
            this.QueryAnagrafica_ToolbarRicerca.Images.SetKeyName(4, "Delete-32.png");
            this.QueryAnagrafica_ToolbarRicerca.Images.SetKeyName(5, "Save_32.png");
            // 
            // QueryAnagrafica_ListView
            // 
            this.QueryAnagrafica_ListView.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("QueryAnagrafica_ListView.ImageStream")));
            this.QueryAnagrafica_ListView.TransparentColor = System.Drawing.Color.Transparent;
            this.QueryAnagrafica_ListView.Images.SetKeyName(0, "");
            this.QueryAnagrafica_ListView.Images.SetKeyName(1, "");
            // 
            // SequencePlaceHolder_Toolbar
            // 
            this.SequencePlaceHolder_Toolbar.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("SequencePlaceHolder_Toolbar.ImageStream")));
            this.SequencePlaceHolder_Toolbar.TransparentColor = System.Drawing.Color.Transparent;
            this.SequencePlaceHolder_Toolbar.Images.SetKeyName(0, "");
            // 
            // ParteRappresentata_ListViewParti
            // 
            this.ParteRappresentata_ListViewParti.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ParteRappresentata_ListViewParti.ImageStream")));
            this.ParteRappresentata_ListViewParti.TransparentColor = System.Drawing.Color.Transparent;
            this.ParteRappresentata_ListViewParti.Images.SetKeyName(0, "");
            this.ParteRappresentata_ListViewParti.Images.SetKeyName(1, "");
            this.ParteRappresentata_ListViewParti.Images.SetKeyName(2, "");
            this.ParteRappresentata_ListViewParti.Images.SetKeyName(3, "");
            // 
            // ParteRappresentata_ListViewCheck
            // 
            this.ParteRappresentata_ListViewCheck.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ParteRappresentata_ListViewCheck.ImageStream")));
            this.ParteRappresentata_ListViewCheck.TransparentColor = System.Drawing.Color.Transparent;
            this.ParteRappresentata_ListViewCheck.Images.SetKeyName(0, "");
            this.ParteRappresentata_ListViewCheck.Images.SetKeyName(1, "");
            // 
            // ParteRappresentata_ToolbarVista
            // 
            this.ParteRappresentata_ToolbarVista.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ParteRappresentata_ToolbarVista.ImageStream")));
            this.ParteRappresentata_ToolbarVista.TransparentColor = System.Drawing.Color.Transparent;
            this.ParteRappresentata_ToolbarVista.Images.SetKeyName(0, "");
            this.ParteRappresentata_ToolbarVista.Images.SetKeyName(1, "");
            // 
            // ContenitoreImageList
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Name = "ContenitoreImageList";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
