namespace PolisWeb.Forms {
    partial class FormDecisioneNuovePratichePw {
        /// <summary>
        /// Required designer variable.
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
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label LblTitoloBottom;
            System.Windows.Forms.Label LblTitoloMiddle;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormDecisioneNuovePratichePw));
            this.LblTitoloTopDx = new System.Windows.Forms.Label();
            this.LblTitoloTopSx = new System.Windows.Forms.Label();
            this.splitContainerBaseLevel = new System.Windows.Forms.SplitContainer();
            this.splitContainerTopVertical = new System.Windows.Forms.SplitContainer();
            this.PnlTopSx = new System.Windows.Forms.Panel();
            this.FlvFascicoliPw = new BrightIdeasSoftware.FastObjectListView();
            this.ColPwNumeroRuolo = new BrightIdeasSoftware.OLVColumn();
            this.ColPwAnnoRuolo = new BrightIdeasSoftware.OLVColumn();
            this.ColPwSubprocedimento = new BrightIdeasSoftware.OLVColumn();
            this.ColPwAttore = new BrightIdeasSoftware.OLVColumn();
            this.ColPwConvenuto = new BrightIdeasSoftware.OLVColumn();
            this.ColPwInterrogazione = new BrightIdeasSoftware.OLVColumn();
            this.TxtFiltroFascicoliPolisweb = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.PnlTitoloTopSx = new System.Windows.Forms.Panel();
            this.PnlTopDx = new System.Windows.Forms.Panel();
            this.FlvPraticheDb = new BrightIdeasSoftware.FastObjectListView();
            this.ColDbRifInterno = new BrightIdeasSoftware.OLVColumn();
            this.ColDbOggetto = new BrightIdeasSoftware.OLVColumn();
            this.ColDbParti = new BrightIdeasSoftware.OLVColumn();
            this.ColDbNumeroAnnoAccorpato = new BrightIdeasSoftware.OLVColumn();
            this.ColDbRegistro = new BrightIdeasSoftware.OLVColumn();
            this.ColDbNomeForo = new BrightIdeasSoftware.OLVColumn();
            this.ColDbNominativoTitolare = new BrightIdeasSoftware.OLVColumn();
            this.TxtFiltroPraticheDatabase = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.PnlTitoloTopDx = new System.Windows.Forms.Panel();
            this.PnlBottom = new System.Windows.Forms.Panel();
            this.FlvOperazioniPianificate = new BrightIdeasSoftware.FastObjectListView();
            this.ColDecisioniNumeroRuoloAccorpato = new BrightIdeasSoftware.OLVColumn();
            this.ColDecisioniParti = new BrightIdeasSoftware.OLVColumn();
            this.ColDecisioniOperazione = new BrightIdeasSoftware.OLVColumn();
            this.ColDecisioniRifInterno = new BrightIdeasSoftware.OLVColumn();
            this.ColDecisioniOggetto = new BrightIdeasSoftware.OLVColumn();
            this.ColDecisioniNominativoTitolare = new BrightIdeasSoftware.OLVColumn();
            this.ColDecisioniAnnulla = new BrightIdeasSoftware.OLVColumn();
            this.PnlTitoloBottom = new System.Windows.Forms.Panel();
            this.PnlMid = new System.Windows.Forms.Panel();
            this.BtnAnnullaPianificazione = new System.Windows.Forms.Button();
            this.BtnConcludiPianificazione = new System.Windows.Forms.Button();
            this.panel1 = new System.Windows.Forms.Panel();
            this.LblDatiPraticaDatabase3 = new System.Windows.Forms.Label();
            this.LblDatiPraticaDatabase2 = new System.Windows.Forms.Label();
            this.LblDatiPraticaDatabase1 = new System.Windows.Forms.Label();
            this.PnlTitoloMiddle = new System.Windows.Forms.Panel();
            this.LblDatiFascicoloPolisweb = new System.Windows.Forms.Label();
            this.LabelScegliereComeProcedere = new System.Windows.Forms.Label();
            this.BtnAnnullaAbbinamento = new System.Windows.Forms.Button();
            this.RbCreaNuovaPratica = new System.Windows.Forms.RadioButton();
            this.BtnConfermaAbbinamento = new System.Windows.Forms.Button();
            this.RbAssociaPratica = new System.Windows.Forms.RadioButton();
            this.TimerFiltroPolisweb = new System.Windows.Forms.Timer(this.components);
            this.TimerFiltroPraticheDb = new System.Windows.Forms.Timer(this.components);
            LblTitoloBottom = new System.Windows.Forms.Label();
            LblTitoloMiddle = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerBaseLevel)).BeginInit();
            this.splitContainerBaseLevel.Panel1.SuspendLayout();
            this.splitContainerBaseLevel.Panel2.SuspendLayout();
            this.splitContainerBaseLevel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTopVertical)).BeginInit();
            this.splitContainerTopVertical.Panel1.SuspendLayout();
            this.splitContainerTopVertical.Panel2.SuspendLayout();
            this.splitContainerTopVertical.SuspendLayout();
            this.PnlTopSx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FlvFascicoliPw)).BeginInit();
            this.PnlTitoloTopSx.SuspendLayout();
            this.PnlTopDx.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FlvPraticheDb)).BeginInit();
            this.PnlTitoloTopDx.SuspendLayout();
            this.PnlBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FlvOperazioniPianificate)).BeginInit();
            this.PnlTitoloBottom.SuspendLayout();
            this.PnlMid.SuspendLayout();
            this.panel1.SuspendLayout();
            this.PnlTitoloMiddle.SuspendLayout();
            this.SuspendLayout();
            // 
            // LblTitoloBottom
            // 
            LblTitoloBottom.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            LblTitoloBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            LblTitoloBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            LblTitoloBottom.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            LblTitoloBottom.ForeColor = System.Drawing.Color.Red;
            LblTitoloBottom.Location = new System.Drawing.Point(0, 0);
            LblTitoloBottom.Margin = new System.Windows.Forms.Padding(0);
            LblTitoloBottom.Name = "LblTitoloBottom";
            LblTitoloBottom.Size = new System.Drawing.Size(1008, 30);
            LblTitoloBottom.TabIndex = 249;
            LblTitoloBottom.Text = "Operazioni pianificate";
            LblTitoloBottom.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LblTitoloMiddle
            // 
            LblTitoloMiddle.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
            LblTitoloMiddle.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            LblTitoloMiddle.Dock = System.Windows.Forms.DockStyle.Fill;
            LblTitoloMiddle.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            LblTitoloMiddle.ForeColor = System.Drawing.Color.Red;
            LblTitoloMiddle.Location = new System.Drawing.Point(0, 0);
            LblTitoloMiddle.Margin = new System.Windows.Forms.Padding(0);
            LblTitoloMiddle.Name = "LblTitoloMiddle";
            LblTitoloMiddle.Size = new System.Drawing.Size(1008, 30);
            LblTitoloMiddle.TabIndex = 249;
            LblTitoloMiddle.Text = "Pianifica operazione";
            LblTitoloMiddle.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LblTitoloTopDx
            // 
            this.LblTitoloTopDx.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.LblTitoloTopDx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LblTitoloTopDx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblTitoloTopDx.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblTitoloTopDx.ForeColor = System.Drawing.Color.Red;
            this.LblTitoloTopDx.Location = new System.Drawing.Point(0, 0);
            this.LblTitoloTopDx.Margin = new System.Windows.Forms.Padding(0);
            this.LblTitoloTopDx.Name = "LblTitoloTopDx";
            this.LblTitoloTopDx.Size = new System.Drawing.Size(502, 31);
            this.LblTitoloTopDx.TabIndex = 249;
            this.LblTitoloTopDx.Text = "Pratiche nel database non sincronizzate";
            this.LblTitoloTopDx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LblTitoloTopSx
            // 
            this.LblTitoloTopSx.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.LblTitoloTopSx.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LblTitoloTopSx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblTitoloTopSx.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblTitoloTopSx.ForeColor = System.Drawing.Color.Red;
            this.LblTitoloTopSx.Location = new System.Drawing.Point(0, 0);
            this.LblTitoloTopSx.Margin = new System.Windows.Forms.Padding(0);
            this.LblTitoloTopSx.Name = "LblTitoloTopSx";
            this.LblTitoloTopSx.Size = new System.Drawing.Size(502, 31);
            this.LblTitoloTopSx.TabIndex = 249;
            this.LblTitoloTopSx.Text = "Fascicoli polisweb nuovi";
            this.LblTitoloTopSx.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // splitContainerBaseLevel
            // 
            this.splitContainerBaseLevel.BackColor = System.Drawing.Color.Black;
            this.splitContainerBaseLevel.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerBaseLevel.Location = new System.Drawing.Point(0, 0);
            this.splitContainerBaseLevel.Margin = new System.Windows.Forms.Padding(0);
            this.splitContainerBaseLevel.Name = "splitContainerBaseLevel";
            this.splitContainerBaseLevel.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // splitContainerBaseLevel.Panel1
            // 
            this.splitContainerBaseLevel.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainerBaseLevel.Panel1.Controls.Add(this.splitContainerTopVertical);
            this.splitContainerBaseLevel.Panel1MinSize = 200;
            // 
            // splitContainerBaseLevel.Panel2
            // 
            this.splitContainerBaseLevel.Panel2.Controls.Add(this.PnlBottom);
            this.splitContainerBaseLevel.Panel2.Controls.Add(this.PnlMid);
            this.splitContainerBaseLevel.Panel2MinSize = 300;
            this.splitContainerBaseLevel.Size = new System.Drawing.Size(1008, 688);
            this.splitContainerBaseLevel.SplitterDistance = 299;
            this.splitContainerBaseLevel.TabIndex = 0;
            // 
            // splitContainerTopVertical
            // 
            this.splitContainerTopVertical.BackColor = System.Drawing.Color.Black;
            this.splitContainerTopVertical.Dock = System.Windows.Forms.DockStyle.Fill;
            this.splitContainerTopVertical.Location = new System.Drawing.Point(0, 0);
            this.splitContainerTopVertical.Name = "splitContainerTopVertical";
            // 
            // splitContainerTopVertical.Panel1
            // 
            this.splitContainerTopVertical.Panel1.BackColor = System.Drawing.Color.White;
            this.splitContainerTopVertical.Panel1.Controls.Add(this.PnlTopSx);
            this.splitContainerTopVertical.Panel1MinSize = 250;
            // 
            // splitContainerTopVertical.Panel2
            // 
            this.splitContainerTopVertical.Panel2.BackColor = System.Drawing.Color.White;
            this.splitContainerTopVertical.Panel2.Controls.Add(this.PnlTopDx);
            this.splitContainerTopVertical.Panel2MinSize = 250;
            this.splitContainerTopVertical.Size = new System.Drawing.Size(1008, 299);
            this.splitContainerTopVertical.SplitterDistance = 502;
            this.splitContainerTopVertical.TabIndex = 3;
            // 
            // PnlTopSx
            // 
            this.PnlTopSx.Controls.Add(this.FlvFascicoliPw);
            this.PnlTopSx.Controls.Add(this.TxtFiltroFascicoliPolisweb);
            this.PnlTopSx.Controls.Add(this.PnlTitoloTopSx);
            this.PnlTopSx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlTopSx.Location = new System.Drawing.Point(0, 0);
            this.PnlTopSx.Margin = new System.Windows.Forms.Padding(0);
            this.PnlTopSx.Name = "PnlTopSx";
            this.PnlTopSx.Size = new System.Drawing.Size(502, 299);
            this.PnlTopSx.TabIndex = 0;
            // 
            // FlvFascicoliPw
            // 
            this.FlvFascicoliPw.AllColumns.Add(this.ColPwNumeroRuolo);
            this.FlvFascicoliPw.AllColumns.Add(this.ColPwAnnoRuolo);
            this.FlvFascicoliPw.AllColumns.Add(this.ColPwSubprocedimento);
            this.FlvFascicoliPw.AllColumns.Add(this.ColPwAttore);
            this.FlvFascicoliPw.AllColumns.Add(this.ColPwConvenuto);
            this.FlvFascicoliPw.AllColumns.Add(this.ColPwInterrogazione);
            this.FlvFascicoliPw.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColPwNumeroRuolo,
            this.ColPwAnnoRuolo,
            this.ColPwSubprocedimento,
            this.ColPwAttore,
            this.ColPwConvenuto});
            this.FlvFascicoliPw.Cursor = System.Windows.Forms.Cursors.Default;
            this.FlvFascicoliPw.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlvFascicoliPw.FullRowSelect = true;
            this.FlvFascicoliPw.GridLines = true;
            this.FlvFascicoliPw.Location = new System.Drawing.Point(0, 53);
            this.FlvFascicoliPw.MultiSelect = false;
            this.FlvFascicoliPw.Name = "FlvFascicoliPw";
            this.FlvFascicoliPw.ShowCommandMenuOnRightClick = true;
            this.FlvFascicoliPw.ShowGroups = false;
            this.FlvFascicoliPw.ShowItemCountOnGroups = true;
            this.FlvFascicoliPw.Size = new System.Drawing.Size(502, 246);
            this.FlvFascicoliPw.SortGroupItemsByPrimaryColumn = false;
            this.FlvFascicoliPw.TabIndex = 6;
            this.FlvFascicoliPw.UseCompatibleStateImageBehavior = false;
            this.FlvFascicoliPw.UseFilterIndicator = true;
            this.FlvFascicoliPw.UseFiltering = true;
            this.FlvFascicoliPw.UseHotItem = true;
            this.FlvFascicoliPw.View = System.Windows.Forms.View.Details;
            this.FlvFascicoliPw.VirtualMode = true;
            this.FlvFascicoliPw.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FlvPratichePw_KeyDown);
            this.FlvFascicoliPw.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.FlvPratichePw_MouseDoubleClick);
            // 
            // ColPwNumeroRuolo
            // 
            this.ColPwNumeroRuolo.AspectName = "";
            this.ColPwNumeroRuolo.Text = "N. ruolo";
            // 
            // ColPwAnnoRuolo
            // 
            this.ColPwAnnoRuolo.AspectName = "";
            this.ColPwAnnoRuolo.Text = "Anno ruolo";
            this.ColPwAnnoRuolo.Width = 65;
            // 
            // ColPwSubprocedimento
            // 
            this.ColPwSubprocedimento.AspectName = "";
            this.ColPwSubprocedimento.Text = "Sub.";
            this.ColPwSubprocedimento.ToolTipText = "SubProcedimento";
            this.ColPwSubprocedimento.Width = 35;
            // 
            // ColPwAttore
            // 
            this.ColPwAttore.AspectName = "";
            this.ColPwAttore.Text = "Attore principale / Creditori";
            this.ColPwAttore.Width = 160;
            // 
            // ColPwConvenuto
            // 
            this.ColPwConvenuto.AspectName = "";
            this.ColPwConvenuto.Text = "Convenuto principale / Debitori";
            this.ColPwConvenuto.Width = 168;
            // 
            // ColPwInterrogazione
            // 
            this.ColPwInterrogazione.IsVisible = false;
            this.ColPwInterrogazione.Text = "Consultazione";
            this.ColPwInterrogazione.Width = 250;
            // 
            // TxtFiltroFascicoliPolisweb
            // 
            this.TxtFiltroFascicoliPolisweb.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.TxtFiltroFascicoliPolisweb.Border.Class = "TextBoxBorder";
            this.TxtFiltroFascicoliPolisweb.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.TxtFiltroFascicoliPolisweb.ButtonCustom.Symbol = "\uF00D";
            this.TxtFiltroFascicoliPolisweb.ButtonCustom.SymbolColor = System.Drawing.Color.Red;
            this.TxtFiltroFascicoliPolisweb.ButtonCustom.Tooltip = "Pulisci filtro ";
            this.TxtFiltroFascicoliPolisweb.ButtonCustom.Visible = true;
            this.TxtFiltroFascicoliPolisweb.DisabledBackColor = System.Drawing.Color.White;
            this.TxtFiltroFascicoliPolisweb.Dock = System.Windows.Forms.DockStyle.Top;
            this.TxtFiltroFascicoliPolisweb.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TxtFiltroFascicoliPolisweb.ForeColor = System.Drawing.Color.Black;
            this.TxtFiltroFascicoliPolisweb.Location = new System.Drawing.Point(0, 31);
            this.TxtFiltroFascicoliPolisweb.Name = "TxtFiltroFascicoliPolisweb";
            this.TxtFiltroFascicoliPolisweb.PreventEnterBeep = true;
            this.TxtFiltroFascicoliPolisweb.Size = new System.Drawing.Size(502, 22);
            this.TxtFiltroFascicoliPolisweb.TabIndex = 7;
            this.TxtFiltroFascicoliPolisweb.WatermarkText = "Cerca...";
            this.TxtFiltroFascicoliPolisweb.ButtonCustomClick += new System.EventHandler(this.TxtFiltroPW_ButtonCustomClick);
            this.TxtFiltroFascicoliPolisweb.TextChanged += new System.EventHandler(this.TxtFiltroFascicoliPolisweb_TextChanged);
            // 
            // PnlTitoloTopSx
            // 
            this.PnlTitoloTopSx.Controls.Add(this.LblTitoloTopSx);
            this.PnlTitoloTopSx.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlTitoloTopSx.Location = new System.Drawing.Point(0, 0);
            this.PnlTitoloTopSx.Name = "PnlTitoloTopSx";
            this.PnlTitoloTopSx.Size = new System.Drawing.Size(502, 31);
            this.PnlTitoloTopSx.TabIndex = 4;
            // 
            // PnlTopDx
            // 
            this.PnlTopDx.Controls.Add(this.FlvPraticheDb);
            this.PnlTopDx.Controls.Add(this.TxtFiltroPraticheDatabase);
            this.PnlTopDx.Controls.Add(this.PnlTitoloTopDx);
            this.PnlTopDx.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlTopDx.Location = new System.Drawing.Point(0, 0);
            this.PnlTopDx.Margin = new System.Windows.Forms.Padding(0);
            this.PnlTopDx.Name = "PnlTopDx";
            this.PnlTopDx.Size = new System.Drawing.Size(502, 299);
            this.PnlTopDx.TabIndex = 2;
            // 
            // FlvPraticheDb
            // 
            this.FlvPraticheDb.AllColumns.Add(this.ColDbRifInterno);
            this.FlvPraticheDb.AllColumns.Add(this.ColDbOggetto);
            this.FlvPraticheDb.AllColumns.Add(this.ColDbParti);
            this.FlvPraticheDb.AllColumns.Add(this.ColDbNumeroAnnoAccorpato);
            this.FlvPraticheDb.AllColumns.Add(this.ColDbRegistro);
            this.FlvPraticheDb.AllColumns.Add(this.ColDbNomeForo);
            this.FlvPraticheDb.AllColumns.Add(this.ColDbNominativoTitolare);
            this.FlvPraticheDb.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColDbRifInterno,
            this.ColDbOggetto,
            this.ColDbParti,
            this.ColDbNumeroAnnoAccorpato,
            this.ColDbRegistro,
            this.ColDbNomeForo,
            this.ColDbNominativoTitolare});
            this.FlvPraticheDb.Cursor = System.Windows.Forms.Cursors.Default;
            this.FlvPraticheDb.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlvPraticheDb.FullRowSelect = true;
            this.FlvPraticheDb.GridLines = true;
            this.FlvPraticheDb.Location = new System.Drawing.Point(0, 53);
            this.FlvPraticheDb.MultiSelect = false;
            this.FlvPraticheDb.Name = "FlvPraticheDb";
            this.FlvPraticheDb.ShowCommandMenuOnRightClick = true;
            this.FlvPraticheDb.ShowGroups = false;
            this.FlvPraticheDb.ShowItemCountOnGroups = true;
            this.FlvPraticheDb.Size = new System.Drawing.Size(502, 246);
            this.FlvPraticheDb.SortGroupItemsByPrimaryColumn = false;
            this.FlvPraticheDb.TabIndex = 8;
            this.FlvPraticheDb.UseCompatibleStateImageBehavior = false;
            this.FlvPraticheDb.UseFilterIndicator = true;
            this.FlvPraticheDb.UseFiltering = true;
            this.FlvPraticheDb.UseHotItem = true;
            this.FlvPraticheDb.View = System.Windows.Forms.View.Details;
            this.FlvPraticheDb.VirtualMode = true;
            this.FlvPraticheDb.KeyDown += new System.Windows.Forms.KeyEventHandler(this.FlvPraticheDb_KeyDown);
            this.FlvPraticheDb.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.FlvPraticheDb_MouseDoubleClick);
            // 
            // ColDbRifInterno
            // 
            this.ColDbRifInterno.AspectName = "RiferimentoInterno";
            this.ColDbRifInterno.Text = "Riferimento interno";
            this.ColDbRifInterno.Width = 105;
            // 
            // ColDbOggetto
            // 
            this.ColDbOggetto.AspectName = "Oggetto";
            this.ColDbOggetto.Text = "Oggetto";
            this.ColDbOggetto.Width = 115;
            // 
            // ColDbParti
            // 
            this.ColDbParti.AspectName = "Parti";
            this.ColDbParti.Text = "Parti";
            this.ColDbParti.Width = 200;
            // 
            // ColDbNumeroAnnoAccorpato
            // 
            this.ColDbNumeroAnnoAccorpato.AspectName = "NumeroAnnoSubAccorpato";
            this.ColDbNumeroAnnoAccorpato.Text = "Num/Anno ruolo";
            this.ColDbNumeroAnnoAccorpato.ToolTipText = "Numero/Anno di ruolo come salvato su Database";
            this.ColDbNumeroAnnoAccorpato.Width = 115;
            // 
            // ColDbRegistro
            // 
            this.ColDbRegistro.AspectName = "Registro";
            this.ColDbRegistro.Text = "Registro";
            // 
            // ColDbNomeForo
            // 
            this.ColDbNomeForo.AspectName = "Ufficio";
            this.ColDbNomeForo.Text = "Foro attivo";
            this.ColDbNomeForo.Width = 175;
            // 
            // ColDbNominativoTitolare
            // 
            this.ColDbNominativoTitolare.AspectName = "NominativoTitolare";
            this.ColDbNominativoTitolare.Text = "Titolare";
            this.ColDbNominativoTitolare.Width = 100;
            // 
            // TxtFiltroPraticheDatabase
            // 
            this.TxtFiltroPraticheDatabase.BackColor = System.Drawing.Color.White;
            // 
            // 
            // 
            this.TxtFiltroPraticheDatabase.Border.Class = "TextBoxBorder";
            this.TxtFiltroPraticheDatabase.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            // 
            // 
            // 
            this.TxtFiltroPraticheDatabase.ButtonCustom.Symbol = "\uF00D";
            this.TxtFiltroPraticheDatabase.ButtonCustom.SymbolColor = System.Drawing.Color.Red;
            this.TxtFiltroPraticheDatabase.ButtonCustom.Tooltip = "Pulisci filtro ";
            this.TxtFiltroPraticheDatabase.ButtonCustom.Visible = true;
            this.TxtFiltroPraticheDatabase.DisabledBackColor = System.Drawing.Color.White;
            this.TxtFiltroPraticheDatabase.Dock = System.Windows.Forms.DockStyle.Top;
            this.TxtFiltroPraticheDatabase.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TxtFiltroPraticheDatabase.ForeColor = System.Drawing.Color.Black;
            this.TxtFiltroPraticheDatabase.Location = new System.Drawing.Point(0, 31);
            this.TxtFiltroPraticheDatabase.Name = "TxtFiltroPraticheDatabase";
            this.TxtFiltroPraticheDatabase.PreventEnterBeep = true;
            this.TxtFiltroPraticheDatabase.Size = new System.Drawing.Size(502, 22);
            this.TxtFiltroPraticheDatabase.TabIndex = 9;
            this.TxtFiltroPraticheDatabase.WatermarkText = "Cerca...";
            this.TxtFiltroPraticheDatabase.ButtonCustomClick += new System.EventHandler(this.TxtFiltroDB_ButtonCustomClick);
            this.TxtFiltroPraticheDatabase.TextChanged += new System.EventHandler(this.TxtFiltroDB_TextChanged);
            // 
            // PnlTitoloTopDx
            // 
            this.PnlTitoloTopDx.Controls.Add(this.LblTitoloTopDx);
            this.PnlTitoloTopDx.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlTitoloTopDx.Location = new System.Drawing.Point(0, 0);
            this.PnlTitoloTopDx.Name = "PnlTitoloTopDx";
            this.PnlTitoloTopDx.Size = new System.Drawing.Size(502, 31);
            this.PnlTitoloTopDx.TabIndex = 7;
            // 
            // PnlBottom
            // 
            this.PnlBottom.BackColor = System.Drawing.Color.White;
            this.PnlBottom.Controls.Add(this.FlvOperazioniPianificate);
            this.PnlBottom.Controls.Add(this.PnlTitoloBottom);
            this.PnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBottom.Location = new System.Drawing.Point(0, 170);
            this.PnlBottom.Name = "PnlBottom";
            this.PnlBottom.Size = new System.Drawing.Size(1008, 215);
            this.PnlBottom.TabIndex = 2;
            // 
            // FlvOperazioniPianificate
            // 
            this.FlvOperazioniPianificate.AllColumns.Add(this.ColDecisioniNumeroRuoloAccorpato);
            this.FlvOperazioniPianificate.AllColumns.Add(this.ColDecisioniParti);
            this.FlvOperazioniPianificate.AllColumns.Add(this.ColDecisioniOperazione);
            this.FlvOperazioniPianificate.AllColumns.Add(this.ColDecisioniRifInterno);
            this.FlvOperazioniPianificate.AllColumns.Add(this.ColDecisioniOggetto);
            this.FlvOperazioniPianificate.AllColumns.Add(this.ColDecisioniNominativoTitolare);
            this.FlvOperazioniPianificate.AllColumns.Add(this.ColDecisioniAnnulla);
            this.FlvOperazioniPianificate.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColDecisioniNumeroRuoloAccorpato,
            this.ColDecisioniParti,
            this.ColDecisioniOperazione,
            this.ColDecisioniRifInterno,
            this.ColDecisioniOggetto,
            this.ColDecisioniNominativoTitolare,
            this.ColDecisioniAnnulla});
            this.FlvOperazioniPianificate.Cursor = System.Windows.Forms.Cursors.Default;
            this.FlvOperazioniPianificate.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlvOperazioniPianificate.FullRowSelect = true;
            this.FlvOperazioniPianificate.GridLines = true;
            this.FlvOperazioniPianificate.Location = new System.Drawing.Point(0, 30);
            this.FlvOperazioniPianificate.Name = "FlvOperazioniPianificate";
            this.FlvOperazioniPianificate.ShowCommandMenuOnRightClick = true;
            this.FlvOperazioniPianificate.ShowGroups = false;
            this.FlvOperazioniPianificate.ShowItemCountOnGroups = true;
            this.FlvOperazioniPianificate.Size = new System.Drawing.Size(1008, 185);
            this.FlvOperazioniPianificate.SortGroupItemsByPrimaryColumn = false;
            this.FlvOperazioniPianificate.TabIndex = 6;
            this.FlvOperazioniPianificate.UseCellFormatEvents = true;
            this.FlvOperazioniPianificate.UseCompatibleStateImageBehavior = false;
            this.FlvOperazioniPianificate.UseFilterIndicator = true;
            this.FlvOperazioniPianificate.UseFiltering = true;
            this.FlvOperazioniPianificate.UseHotItem = true;
            this.FlvOperazioniPianificate.UseHyperlinks = true;
            this.FlvOperazioniPianificate.View = System.Windows.Forms.View.Details;
            this.FlvOperazioniPianificate.VirtualMode = true;
            this.FlvOperazioniPianificate.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(this.FlvOperazioniPianificate_FormatCell);
            this.FlvOperazioniPianificate.HyperlinkClicked += new System.EventHandler<BrightIdeasSoftware.HyperlinkClickedEventArgs>(this.FlvOperazioniPianificate_HyperlinkClicked);
            // 
            // ColDecisioniNumeroRuoloAccorpato
            // 
            this.ColDecisioniNumeroRuoloAccorpato.AspectName = "";
            this.ColDecisioniNumeroRuoloAccorpato.Text = "Numero ruolo (Polisweb)";
            this.ColDecisioniNumeroRuoloAccorpato.ToolTipText = "Numero/Anno di ruolo come salvato su Database";
            this.ColDecisioniNumeroRuoloAccorpato.Width = 132;
            // 
            // ColDecisioniParti
            // 
            this.ColDecisioniParti.Text = "Parti (Polisweb)";
            this.ColDecisioniParti.Width = 199;
            // 
            // ColDecisioniOperazione
            // 
            this.ColDecisioniOperazione.Text = "Operazione pianificata";
            this.ColDecisioniOperazione.Width = 148;
            // 
            // ColDecisioniRifInterno
            // 
            this.ColDecisioniRifInterno.AspectName = "";
            this.ColDecisioniRifInterno.Text = "Rif. interno";
            this.ColDecisioniRifInterno.Width = 105;
            // 
            // ColDecisioniOggetto
            // 
            this.ColDecisioniOggetto.AspectName = "";
            this.ColDecisioniOggetto.Text = "Oggetto";
            this.ColDecisioniOggetto.Width = 200;
            // 
            // ColDecisioniNominativoTitolare
            // 
            this.ColDecisioniNominativoTitolare.AspectName = "";
            this.ColDecisioniNominativoTitolare.Text = "Titolare";
            this.ColDecisioniNominativoTitolare.Width = 100;
            // 
            // ColDecisioniAnnulla
            // 
            this.ColDecisioniAnnulla.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColDecisioniAnnulla.Hyperlink = true;
            this.ColDecisioniAnnulla.Sortable = false;
            this.ColDecisioniAnnulla.Text = "Annulla pianificazione";
            this.ColDecisioniAnnulla.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColDecisioniAnnulla.Width = 124;
            // 
            // PnlTitoloBottom
            // 
            this.PnlTitoloBottom.Controls.Add(LblTitoloBottom);
            this.PnlTitoloBottom.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlTitoloBottom.Location = new System.Drawing.Point(0, 0);
            this.PnlTitoloBottom.Name = "PnlTitoloBottom";
            this.PnlTitoloBottom.Size = new System.Drawing.Size(1008, 30);
            this.PnlTitoloBottom.TabIndex = 0;
            // 
            // PnlMid
            // 
            this.PnlMid.BackColor = System.Drawing.Color.White;
            this.PnlMid.Controls.Add(this.BtnAnnullaPianificazione);
            this.PnlMid.Controls.Add(this.BtnConcludiPianificazione);
            this.PnlMid.Controls.Add(this.panel1);
            this.PnlMid.Controls.Add(this.PnlTitoloMiddle);
            this.PnlMid.Controls.Add(this.LblDatiFascicoloPolisweb);
            this.PnlMid.Controls.Add(this.LabelScegliereComeProcedere);
            this.PnlMid.Controls.Add(this.BtnAnnullaAbbinamento);
            this.PnlMid.Controls.Add(this.RbCreaNuovaPratica);
            this.PnlMid.Controls.Add(this.BtnConfermaAbbinamento);
            this.PnlMid.Controls.Add(this.RbAssociaPratica);
            this.PnlMid.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlMid.Location = new System.Drawing.Point(0, 0);
            this.PnlMid.Name = "PnlMid";
            this.PnlMid.Size = new System.Drawing.Size(1008, 170);
            this.PnlMid.TabIndex = 1;
            // 
            // BtnAnnullaPianificazione
            // 
            this.BtnAnnullaPianificazione.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.BtnAnnullaPianificazione.Image = ((System.Drawing.Image)(resources.GetObject("BtnAnnullaPianificazione.Image")));
            this.BtnAnnullaPianificazione.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnAnnullaPianificazione.Location = new System.Drawing.Point(836, 38);
            this.BtnAnnullaPianificazione.Name = "BtnAnnullaPianificazione";
            this.BtnAnnullaPianificazione.Size = new System.Drawing.Size(168, 36);
            this.BtnAnnullaPianificazione.TabIndex = 11;
            this.BtnAnnullaPianificazione.Text = "Annulla sincronizzazione";
            this.BtnAnnullaPianificazione.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnAnnullaPianificazione.UseVisualStyleBackColor = true;
            this.BtnAnnullaPianificazione.Click += new System.EventHandler(this.BtnAnnullaPianificazione_Click);
            // 
            // BtnConcludiPianificazione
            // 
            this.BtnConcludiPianificazione.Anchor = System.Windows.Forms.AnchorStyles.Right;
            this.BtnConcludiPianificazione.Image = ((System.Drawing.Image)(resources.GetObject("BtnConcludiPianificazione.Image")));
            this.BtnConcludiPianificazione.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnConcludiPianificazione.Location = new System.Drawing.Point(836, 89);
            this.BtnConcludiPianificazione.Name = "BtnConcludiPianificazione";
            this.BtnConcludiPianificazione.Size = new System.Drawing.Size(168, 36);
            this.BtnConcludiPianificazione.TabIndex = 10;
            this.BtnConcludiPianificazione.Text = "Concludi pianificazione";
            this.BtnConcludiPianificazione.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnConcludiPianificazione.UseVisualStyleBackColor = true;
            this.BtnConcludiPianificazione.Click += new System.EventHandler(this.BtnConcludiPianificazione_Click);
            // 
            // panel1
            // 
            this.panel1.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.panel1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.LblDatiPraticaDatabase3);
            this.panel1.Controls.Add(this.LblDatiPraticaDatabase2);
            this.panel1.Controls.Add(this.LblDatiPraticaDatabase1);
            this.panel1.Location = new System.Drawing.Point(364, 65);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(463, 60);
            this.panel1.TabIndex = 9;
            // 
            // LblDatiPraticaDatabase3
            // 
            this.LblDatiPraticaDatabase3.AutoEllipsis = true;
            this.LblDatiPraticaDatabase3.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.LblDatiPraticaDatabase3.Dock = System.Windows.Forms.DockStyle.Top;
            this.LblDatiPraticaDatabase3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblDatiPraticaDatabase3.Location = new System.Drawing.Point(0, 38);
            this.LblDatiPraticaDatabase3.Margin = new System.Windows.Forms.Padding(0);
            this.LblDatiPraticaDatabase3.Name = "LblDatiPraticaDatabase3";
            this.LblDatiPraticaDatabase3.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.LblDatiPraticaDatabase3.Size = new System.Drawing.Size(461, 19);
            this.LblDatiPraticaDatabase3.TabIndex = 2;
            this.LblDatiPraticaDatabase3.Text = "Numero di ruolo: 2645/2016 - Tribunale ordinario di ROMA";
            this.LblDatiPraticaDatabase3.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LblDatiPraticaDatabase2
            // 
            this.LblDatiPraticaDatabase2.AutoEllipsis = true;
            this.LblDatiPraticaDatabase2.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.LblDatiPraticaDatabase2.Dock = System.Windows.Forms.DockStyle.Top;
            this.LblDatiPraticaDatabase2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblDatiPraticaDatabase2.Location = new System.Drawing.Point(0, 19);
            this.LblDatiPraticaDatabase2.Margin = new System.Windows.Forms.Padding(0);
            this.LblDatiPraticaDatabase2.Name = "LblDatiPraticaDatabase2";
            this.LblDatiPraticaDatabase2.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.LblDatiPraticaDatabase2.Size = new System.Drawing.Size(461, 19);
            this.LblDatiPraticaDatabase2.TabIndex = 1;
            this.LblDatiPraticaDatabase2.Text = "Parti: Pinco Pallino / Tizio Caio";
            this.LblDatiPraticaDatabase2.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LblDatiPraticaDatabase1
            // 
            this.LblDatiPraticaDatabase1.AutoEllipsis = true;
            this.LblDatiPraticaDatabase1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.LblDatiPraticaDatabase1.Dock = System.Windows.Forms.DockStyle.Top;
            this.LblDatiPraticaDatabase1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblDatiPraticaDatabase1.Location = new System.Drawing.Point(0, 0);
            this.LblDatiPraticaDatabase1.Margin = new System.Windows.Forms.Padding(0);
            this.LblDatiPraticaDatabase1.Name = "LblDatiPraticaDatabase1";
            this.LblDatiPraticaDatabase1.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.LblDatiPraticaDatabase1.Size = new System.Drawing.Size(461, 19);
            this.LblDatiPraticaDatabase1.TabIndex = 0;
            this.LblDatiPraticaDatabase1.Text = "Rif. interno: 12456  -  Oggetto: blabla";
            this.LblDatiPraticaDatabase1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PnlTitoloMiddle
            // 
            this.PnlTitoloMiddle.Controls.Add(LblTitoloMiddle);
            this.PnlTitoloMiddle.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlTitoloMiddle.Location = new System.Drawing.Point(0, 0);
            this.PnlTitoloMiddle.Name = "PnlTitoloMiddle";
            this.PnlTitoloMiddle.Size = new System.Drawing.Size(1008, 30);
            this.PnlTitoloMiddle.TabIndex = 1;
            // 
            // LblDatiFascicoloPolisweb
            // 
            this.LblDatiFascicoloPolisweb.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.LblDatiFascicoloPolisweb.AutoEllipsis = true;
            this.LblDatiFascicoloPolisweb.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.LblDatiFascicoloPolisweb.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LblDatiFascicoloPolisweb.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblDatiFascicoloPolisweb.Location = new System.Drawing.Point(364, 38);
            this.LblDatiFascicoloPolisweb.Margin = new System.Windows.Forms.Padding(0);
            this.LblDatiFascicoloPolisweb.Name = "LblDatiFascicoloPolisweb";
            this.LblDatiFascicoloPolisweb.Padding = new System.Windows.Forms.Padding(10, 0, 0, 0);
            this.LblDatiFascicoloPolisweb.Size = new System.Drawing.Size(463, 23);
            this.LblDatiFascicoloPolisweb.TabIndex = 0;
            this.LblDatiFascicoloPolisweb.Text = "Dati del fascicolo selezionato dalla griglia Polisweb";
            this.LblDatiFascicoloPolisweb.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LabelScegliereComeProcedere
            // 
            this.LabelScegliereComeProcedere.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.LabelScegliereComeProcedere.AutoSize = true;
            this.LabelScegliereComeProcedere.Location = new System.Drawing.Point(6, 43);
            this.LabelScegliereComeProcedere.Name = "LabelScegliereComeProcedere";
            this.LabelScegliereComeProcedere.Size = new System.Drawing.Size(356, 13);
            this.LabelScegliereComeProcedere.TabIndex = 6;
            this.LabelScegliereComeProcedere.Text = "Scegliere come procedere per questo fascicolo proveniente dal Polisweb: ";
            // 
            // BtnAnnullaAbbinamento
            // 
            this.BtnAnnullaAbbinamento.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.BtnAnnullaAbbinamento.Image = ((System.Drawing.Image)(resources.GetObject("BtnAnnullaAbbinamento.Image")));
            this.BtnAnnullaAbbinamento.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnAnnullaAbbinamento.Location = new System.Drawing.Point(366, 137);
            this.BtnAnnullaAbbinamento.Name = "BtnAnnullaAbbinamento";
            this.BtnAnnullaAbbinamento.Size = new System.Drawing.Size(86, 26);
            this.BtnAnnullaAbbinamento.TabIndex = 8;
            this.BtnAnnullaAbbinamento.Text = "Annulla";
            this.BtnAnnullaAbbinamento.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnAnnullaAbbinamento.UseVisualStyleBackColor = true;
            this.BtnAnnullaAbbinamento.Click += new System.EventHandler(this.BtnAnnullaAbbinamento_Click);
            // 
            // RbCreaNuovaPratica
            // 
            this.RbCreaNuovaPratica.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.RbCreaNuovaPratica.AutoSize = true;
            this.RbCreaNuovaPratica.Checked = true;
            this.RbCreaNuovaPratica.Location = new System.Drawing.Point(9, 87);
            this.RbCreaNuovaPratica.Name = "RbCreaNuovaPratica";
            this.RbCreaNuovaPratica.Size = new System.Drawing.Size(136, 17);
            this.RbCreaNuovaPratica.TabIndex = 2;
            this.RbCreaNuovaPratica.TabStop = true;
            this.RbCreaNuovaPratica.Text = "Crea una nuova pratica";
            this.RbCreaNuovaPratica.UseVisualStyleBackColor = true;
            this.RbCreaNuovaPratica.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // BtnConfermaAbbinamento
            // 
            this.BtnConfermaAbbinamento.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.BtnConfermaAbbinamento.Image = ((System.Drawing.Image)(resources.GetObject("BtnConfermaAbbinamento.Image")));
            this.BtnConfermaAbbinamento.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnConfermaAbbinamento.Location = new System.Drawing.Point(456, 137);
            this.BtnConfermaAbbinamento.Name = "BtnConfermaAbbinamento";
            this.BtnConfermaAbbinamento.Size = new System.Drawing.Size(95, 26);
            this.BtnConfermaAbbinamento.TabIndex = 7;
            this.BtnConfermaAbbinamento.Text = "Conferma";
            this.BtnConfermaAbbinamento.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnConfermaAbbinamento.UseVisualStyleBackColor = true;
            this.BtnConfermaAbbinamento.Click += new System.EventHandler(this.BtnConfermaAbbinamento_Click);
            // 
            // RbAssociaPratica
            // 
            this.RbAssociaPratica.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.RbAssociaPratica.AutoSize = true;
            this.RbAssociaPratica.Location = new System.Drawing.Point(199, 87);
            this.RbAssociaPratica.Name = "RbAssociaPratica";
            this.RbAssociaPratica.Size = new System.Drawing.Size(163, 17);
            this.RbAssociaPratica.TabIndex = 3;
            this.RbAssociaPratica.Text = "Corrisponde a questa pratica:";
            this.RbAssociaPratica.UseVisualStyleBackColor = true;
            this.RbAssociaPratica.CheckedChanged += new System.EventHandler(this.RadioButton_CheckedChanged);
            // 
            // TimerFiltroPolisweb
            // 
            this.TimerFiltroPolisweb.Interval = 350;
            this.TimerFiltroPolisweb.Tick += new System.EventHandler(this.TimerFiltroPolisweb_Tick);
            // 
            // TimerFiltroPraticheDb
            // 
            this.TimerFiltroPraticheDb.Interval = 350;
            this.TimerFiltroPraticheDb.Tick += new System.EventHandler(this.TimerFiltroPraticheDb_Tick);
            // 
            // FormDecisioneNuovePratichePw
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(1008, 688);
            this.Controls.Add(this.splitContainerBaseLevel);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(1024, 726);
            this.Name = "FormDecisioneNuovePratichePw";
            this.Text = "Pianificazione operazioni";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormDecisioneNuovePratichePw_FormClosing);
            this.splitContainerBaseLevel.Panel1.ResumeLayout(false);
            this.splitContainerBaseLevel.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerBaseLevel)).EndInit();
            this.splitContainerBaseLevel.ResumeLayout(false);
            this.splitContainerTopVertical.Panel1.ResumeLayout(false);
            this.splitContainerTopVertical.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.splitContainerTopVertical)).EndInit();
            this.splitContainerTopVertical.ResumeLayout(false);
            this.PnlTopSx.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FlvFascicoliPw)).EndInit();
            this.PnlTitoloTopSx.ResumeLayout(false);
            this.PnlTopDx.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FlvPraticheDb)).EndInit();
            this.PnlTitoloTopDx.ResumeLayout(false);
            this.PnlBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.FlvOperazioniPianificate)).EndInit();
            this.PnlTitoloBottom.ResumeLayout(false);
            this.PnlMid.ResumeLayout(false);
            this.PnlMid.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.PnlTitoloMiddle.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.SplitContainer splitContainerBaseLevel;
        private System.Windows.Forms.Panel PnlTitoloBottom;
        private System.Windows.Forms.Panel PnlTopDx;
        private System.Windows.Forms.Panel PnlTitoloTopDx;
        private System.Windows.Forms.Panel PnlTopSx;
        private System.Windows.Forms.Panel PnlTitoloTopSx;
        private System.Windows.Forms.Panel PnlTitoloMiddle;
        private BrightIdeasSoftware.FastObjectListView FlvPraticheDb;
        private BrightIdeasSoftware.OLVColumn ColDbRifInterno;
        private BrightIdeasSoftware.OLVColumn ColDbNominativoTitolare;
        private BrightIdeasSoftware.OLVColumn ColDbOggetto;
        private BrightIdeasSoftware.OLVColumn ColDbNumeroAnnoAccorpato;
        private BrightIdeasSoftware.OLVColumn ColDbRegistro;
        private BrightIdeasSoftware.OLVColumn ColDbNomeForo;
        private BrightIdeasSoftware.FastObjectListView FlvFascicoliPw;
        private BrightIdeasSoftware.OLVColumn ColPwNumeroRuolo;
        private BrightIdeasSoftware.OLVColumn ColPwAnnoRuolo;
        private BrightIdeasSoftware.OLVColumn ColPwSubprocedimento;
        private BrightIdeasSoftware.FastObjectListView FlvOperazioniPianificate;
        private BrightIdeasSoftware.OLVColumn ColDecisioniRifInterno;
        private BrightIdeasSoftware.OLVColumn ColDecisioniNominativoTitolare;
        private BrightIdeasSoftware.OLVColumn ColDecisioniOggetto;
        private BrightIdeasSoftware.OLVColumn ColDecisioniNumeroRuoloAccorpato;
        private DevComponents.DotNetBar.Controls.TextBoxX TxtFiltroPraticheDatabase;
        private DevComponents.DotNetBar.Controls.TextBoxX TxtFiltroFascicoliPolisweb;
        private BrightIdeasSoftware.OLVColumn ColDbParti;
        private BrightIdeasSoftware.OLVColumn ColPwAttore;
        private BrightIdeasSoftware.OLVColumn ColPwConvenuto;
        private System.Windows.Forms.SplitContainer splitContainerTopVertical;
        private System.Windows.Forms.Label LblDatiPraticaDatabase1;
        private System.Windows.Forms.RadioButton RbAssociaPratica;
        private System.Windows.Forms.RadioButton RbCreaNuovaPratica;
        private System.Windows.Forms.Label LabelScegliereComeProcedere;
        private System.Windows.Forms.Label LblDatiFascicoloPolisweb;
        private System.Windows.Forms.Button BtnConfermaAbbinamento;
        private System.Windows.Forms.Button BtnAnnullaAbbinamento;
        private BrightIdeasSoftware.OLVColumn ColPwInterrogazione;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label LblDatiPraticaDatabase2;
        private System.Windows.Forms.Label LblDatiPraticaDatabase3;
        private BrightIdeasSoftware.OLVColumn ColDecisioniOperazione;
        private BrightIdeasSoftware.OLVColumn ColDecisioniAnnulla;
        private BrightIdeasSoftware.OLVColumn ColDecisioniParti;
        private System.Windows.Forms.Panel PnlBottom;
        private System.Windows.Forms.Panel PnlMid;
        private System.Windows.Forms.Button BtnConcludiPianificazione;
        private System.Windows.Forms.Timer TimerFiltroPolisweb;
        private System.Windows.Forms.Timer TimerFiltroPraticheDb;
        private System.Windows.Forms.Label LblTitoloTopDx;
        private System.Windows.Forms.Label LblTitoloTopSx;
        private System.Windows.Forms.Button BtnAnnullaPianificazione;
    }
}
