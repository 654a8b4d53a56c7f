namespace PCTAlbero
{
    partial class FormSoggettiNotificati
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSoggettiNotificati));
            this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.TimerFiltro = new System.Windows.Forms.Timer(this.components);
            this.PnlFiltraRubrica = new System.Windows.Forms.Panel();
            this.ChkSoloContattiConPEC = new System.Windows.Forms.CheckBox();
            this.RbMostraRubrica = new System.Windows.Forms.RadioButton();
            this.RbMostraDestinatariNotificazioni = new System.Windows.Forms.RadioButton();
            this.TxtFiltro = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.OlvRubrica = new BrightIdeasSoftware.ObjectListView();
            this.ColNominativo = new BrightIdeasSoftware.OLVColumn();
            this.ColNome = new BrightIdeasSoftware.OLVColumn();
            this.ColEmailPecDestinatario = new BrightIdeasSoftware.OLVColumn();
            this.ColRegistroPec = new BrightIdeasSoftware.OLVColumn();
            this.ColDescrizioneNotificazione = new BrightIdeasSoftware.OLVColumn();
            this.PnlTitoloInAlto = new System.Windows.Forms.Panel();
            this.BtnRimuoviSoggettoNotificato = new System.Windows.Forms.Button();
            this.LblTitolo = new System.Windows.Forms.Label();
            this.OlvSoggettiNotificati = new BrightIdeasSoftware.ObjectListView();
            this.ColSoggettiCodiceFiscale = new BrightIdeasSoftware.OLVColumn();
            this.ColSoggettiIndirizzoPec = new BrightIdeasSoftware.OLVColumn();
            this.ColSoggettiRegistro = new BrightIdeasSoftware.OLVColumn();
            this.PnlDatiSoggetto = new System.Windows.Forms.Panel();
            this.CmbRegistriPEC = new System.Windows.Forms.ComboBox();
            this.TxtIndirizzoPec = new System.Windows.Forms.TextBox();
            this.BtnSalva = new System.Windows.Forms.Button();
            this.TxtCodiceFiscale = new System.Windows.Forms.TextBox();
            this.BtnAnnulla = new System.Windows.Forms.Button();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.ToolTip = new System.Windows.Forms.ToolTip(this.components);
            this.PnlTitoloIntermedio = new System.Windows.Forms.Panel();
            this.LblTitoloIntermedio = new System.Windows.Forms.Label();
            this.PnlTitoloBottom = new System.Windows.Forms.Panel();
            this.label4 = new System.Windows.Forms.Label();
            this.ErrorProv = new System.Windows.Forms.ErrorProvider(this.components);
            this.ListaIcone = new System.Windows.Forms.ImageList(this.components);
            this.PnlNomeDelFile = new System.Windows.Forms.Panel();
            this.LblNomeFile = new DevComponents.DotNetBar.LabelX();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.PnlFiltraRubrica.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OlvRubrica)).BeginInit();
            this.PnlTitoloInAlto.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OlvSoggettiNotificati)).BeginInit();
            this.PnlDatiSoggetto.SuspendLayout();
            this.PnlTitoloIntermedio.SuspendLayout();
            this.PnlTitoloBottom.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProv)).BeginInit();
            this.PnlNomeDelFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            // 
            // TimerFiltro
            // 
            this.TimerFiltro.Interval = 350;
            this.TimerFiltro.Tick += new System.EventHandler(this.TimerFiltro_Tick);
            // 
            // PnlFiltraRubrica
            // 
            this.PnlFiltraRubrica.Controls.Add(this.ChkSoloContattiConPEC);
            this.PnlFiltraRubrica.Controls.Add(this.RbMostraRubrica);
            this.PnlFiltraRubrica.Controls.Add(this.RbMostraDestinatariNotificazioni);
            this.PnlFiltraRubrica.Controls.Add(this.TxtFiltro);
            this.PnlFiltraRubrica.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlFiltraRubrica.Location = new System.Drawing.Point(0, 210);
            this.PnlFiltraRubrica.Name = "PnlFiltraRubrica";
            this.PnlFiltraRubrica.Size = new System.Drawing.Size(934, 22);
            this.PnlFiltraRubrica.TabIndex = 278;
            // 
            // ChkSoloContattiConPEC
            // 
            this.ChkSoloContattiConPEC.AutoSize = true;
            this.ChkSoloContattiConPEC.Checked = true;
            this.ChkSoloContattiConPEC.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChkSoloContattiConPEC.Location = new System.Drawing.Point(485, 4);
            this.ChkSoloContattiConPEC.Name = "ChkSoloContattiConPEC";
            this.ChkSoloContattiConPEC.Size = new System.Drawing.Size(132, 17);
            this.ChkSoloContattiConPEC.TabIndex = 302;
            this.ChkSoloContattiConPEC.Text = "Solo i contatti con pec";
            this.ChkSoloContattiConPEC.UseVisualStyleBackColor = true;
            this.ChkSoloContattiConPEC.CheckedChanged += new System.EventHandler(this.ChkSoloContattiConPEC_CheckedChanged);
            // 
            // RbMostraRubrica
            // 
            this.RbMostraRubrica.AutoSize = true;
            this.RbMostraRubrica.Location = new System.Drawing.Point(349, 2);
            this.RbMostraRubrica.Name = "RbMostraRubrica";
            this.RbMostraRubrica.Size = new System.Drawing.Size(127, 17);
            this.RbMostraRubrica.TabIndex = 301;
            this.RbMostraRubrica.TabStop = true;
            this.RbMostraRubrica.Text = "Mostra tutta la rubrica\r\n";
            this.RbMostraRubrica.UseVisualStyleBackColor = true;
            this.RbMostraRubrica.CheckedChanged += new System.EventHandler(this.RbContattiRubrica_CheckedChanged);
            // 
            // RbMostraDestinatariNotificazioni
            // 
            this.RbMostraDestinatariNotificazioni.AutoSize = true;
            this.RbMostraDestinatariNotificazioni.Checked = true;
            this.RbMostraDestinatariNotificazioni.Location = new System.Drawing.Point(9, 2);
            this.RbMostraDestinatariNotificazioni.Name = "RbMostraDestinatariNotificazioni";
            this.RbMostraDestinatariNotificazioni.Size = new System.Drawing.Size(307, 17);
            this.RbMostraDestinatariNotificazioni.TabIndex = 300;
            this.RbMostraDestinatariNotificazioni.TabStop = true;
            this.RbMostraDestinatariNotificazioni.Text = "Mostra i destinatari delle notificazioni legate a questa pratica";
            this.RbMostraDestinatariNotificazioni.UseVisualStyleBackColor = true;
            this.RbMostraDestinatariNotificazioni.CheckedChanged += new System.EventHandler(this.RbContattiRubrica_CheckedChanged);
            // 
            // TxtFiltro
            // 
            this.TxtFiltro.BackColor = System.Drawing.Color.White;
            this.TxtFiltro.Border.Class = "TextBoxBorder";
            this.TxtFiltro.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.TxtFiltro.ButtonCustom.Symbol = "\uF00D";
            this.TxtFiltro.ButtonCustom.SymbolColor = System.Drawing.Color.Red;
            this.TxtFiltro.ButtonCustom.Tooltip = "Pulisci il filtro ";
            this.TxtFiltro.ButtonCustom.Visible = true;
            this.TxtFiltro.DisabledBackColor = System.Drawing.Color.White;
            this.TxtFiltro.Dock = System.Windows.Forms.DockStyle.Right;
            this.TxtFiltro.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TxtFiltro.ForeColor = System.Drawing.Color.Black;
            this.TxtFiltro.Location = new System.Drawing.Point(675, 0);
            this.TxtFiltro.Name = "TxtFiltro";
            this.TxtFiltro.PreventEnterBeep = true;
            this.TxtFiltro.Size = new System.Drawing.Size(259, 22);
            this.TxtFiltro.TabIndex = 276;
            this.TxtFiltro.TabStop = false;
            this.TxtFiltro.WatermarkText = "Cerca tra i nominativi...";
            this.TxtFiltro.ButtonCustomClick += new System.EventHandler(this.TxtFiltro_ButtonCustomClick);
            this.TxtFiltro.TextChanged += new System.EventHandler(this.TxtFiltro_TextChanged);
            // 
            // OlvRubrica
            // 
            this.OlvRubrica.AllColumns.Add(this.ColNominativo);
            this.OlvRubrica.AllColumns.Add(this.ColNome);
            this.OlvRubrica.AllColumns.Add(this.ColEmailPecDestinatario);
            this.OlvRubrica.AllColumns.Add(this.ColRegistroPec);
            this.OlvRubrica.AllColumns.Add(this.ColDescrizioneNotificazione);
            this.OlvRubrica.CheckedAspectName = "";
            this.OlvRubrica.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColNominativo,
            this.ColNome,
            this.ColEmailPecDestinatario,
            this.ColRegistroPec,
            this.ColDescrizioneNotificazione});
            this.OlvRubrica.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OlvRubrica.FullRowSelect = true;
            this.OlvRubrica.GridLines = true;
            this.OlvRubrica.Location = new System.Drawing.Point(0, 232);
            this.OlvRubrica.Margin = new System.Windows.Forms.Padding(0);
            this.OlvRubrica.MultiSelect = false;
            this.OlvRubrica.Name = "OlvRubrica";
            this.OlvRubrica.ShowCommandMenuOnRightClick = true;
            this.OlvRubrica.ShowGroups = false;
            this.OlvRubrica.ShowItemCountOnGroups = true;
            this.OlvRubrica.Size = new System.Drawing.Size(934, 316);
            this.OlvRubrica.SortGroupItemsByPrimaryColumn = false;
            this.OlvRubrica.TabIndex = 277;
            this.OlvRubrica.TabStop = false;
            this.OlvRubrica.UseCompatibleStateImageBehavior = false;
            this.OlvRubrica.UseFiltering = true;
            this.OlvRubrica.View = System.Windows.Forms.View.Details;
            this.OlvRubrica.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OlvRubrica_MouseDoubleClick);
            // 
            // ColNominativo
            // 
            this.ColNominativo.AspectName = "Nominativo";
            this.ColNominativo.Text = "Nominativo";
            this.ColNominativo.Width = 230;
            // 
            // ColNome
            // 
            this.ColNome.AspectName = "CodiceFiscale";
            this.ColNome.Text = "Codice fiscale";
            this.ColNome.Width = 130;
            // 
            // ColEmailPecDestinatario
            // 
            this.ColEmailPecDestinatario.AspectName = "EmailPEC";
            this.ColEmailPecDestinatario.Text = "Indirizzo P.E.C.";
            this.ColEmailPecDestinatario.Width = 300;
            // 
            // ColRegistroPec
            // 
            this.ColRegistroPec.AspectName = "RegistroPec";
            this.ColRegistroPec.Text = "Registro PEC";
            this.ColRegistroPec.Width = 154;
            // 
            // ColDescrizioneNotificazione
            // 
            this.ColDescrizioneNotificazione.AspectName = "DescrizioneNotificazione";
            this.ColDescrizioneNotificazione.Text = "Notificazione - Descrizione";
            this.ColDescrizioneNotificazione.Width = 175;
            // 
            // PnlTitoloInAlto
            // 
            this.PnlTitoloInAlto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlTitoloInAlto.Controls.Add(this.BtnRimuoviSoggettoNotificato);
            this.PnlTitoloInAlto.Controls.Add(this.LblTitolo);
            this.PnlTitoloInAlto.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlTitoloInAlto.Location = new System.Drawing.Point(0, 30);
            this.PnlTitoloInAlto.Margin = new System.Windows.Forms.Padding(0);
            this.PnlTitoloInAlto.Name = "PnlTitoloInAlto";
            this.PnlTitoloInAlto.Size = new System.Drawing.Size(934, 30);
            this.PnlTitoloInAlto.TabIndex = 276;
            // 
            // BtnRimuoviSoggettoNotificato
            // 
            this.BtnRimuoviSoggettoNotificato.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnRimuoviSoggettoNotificato.Enabled = false;
            this.BtnRimuoviSoggettoNotificato.Image = ((System.Drawing.Image)(resources.GetObject("BtnRimuoviSoggettoNotificato.Image")));
            this.BtnRimuoviSoggettoNotificato.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnRimuoviSoggettoNotificato.Location = new System.Drawing.Point(845, 1);
            this.BtnRimuoviSoggettoNotificato.Name = "BtnRimuoviSoggettoNotificato";
            this.BtnRimuoviSoggettoNotificato.Size = new System.Drawing.Size(84, 26);
            this.BtnRimuoviSoggettoNotificato.TabIndex = 294;
            this.BtnRimuoviSoggettoNotificato.Text = "Rimuovi";
            this.BtnRimuoviSoggettoNotificato.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ToolTip.SetToolTip(this.BtnRimuoviSoggettoNotificato, "Rimuovi il Soggetto Notificato selezionato dall'elenco");
            this.BtnRimuoviSoggettoNotificato.UseVisualStyleBackColor = true;
            this.BtnRimuoviSoggettoNotificato.Click += new System.EventHandler(this.BtnEliminaSoggettoNotificato_Click);
            this.BtnRimuoviSoggettoNotificato.Enter += new System.EventHandler(this.BtnRimuoviSoggettoNotificato_Enter);
            // 
            // LblTitolo
            // 
            this.LblTitolo.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.LblTitolo.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblTitolo.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblTitolo.ForeColor = System.Drawing.Color.Red;
            this.LblTitolo.Location = new System.Drawing.Point(0, 0);
            this.LblTitolo.Margin = new System.Windows.Forms.Padding(0);
            this.LblTitolo.Name = "LblTitolo";
            this.LblTitolo.Size = new System.Drawing.Size(932, 28);
            this.LblTitolo.TabIndex = 269;
            this.LblTitolo.Text = "Elenco soggetti notificati";
            this.LblTitolo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // OlvSoggettiNotificati
            // 
            this.OlvSoggettiNotificati.AllColumns.Add(this.ColSoggettiCodiceFiscale);
            this.OlvSoggettiNotificati.AllColumns.Add(this.ColSoggettiIndirizzoPec);
            this.OlvSoggettiNotificati.AllColumns.Add(this.ColSoggettiRegistro);
            this.OlvSoggettiNotificati.CheckedAspectName = "";
            this.OlvSoggettiNotificati.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColSoggettiCodiceFiscale,
            this.ColSoggettiIndirizzoPec,
            this.ColSoggettiRegistro});
            this.OlvSoggettiNotificati.Dock = System.Windows.Forms.DockStyle.Top;
            this.OlvSoggettiNotificati.FullRowSelect = true;
            this.OlvSoggettiNotificati.GridLines = true;
            this.OlvSoggettiNotificati.HideSelection = false;
            this.OlvSoggettiNotificati.Location = new System.Drawing.Point(0, 60);
            this.OlvSoggettiNotificati.Margin = new System.Windows.Forms.Padding(0);
            this.OlvSoggettiNotificati.MultiSelect = false;
            this.OlvSoggettiNotificati.Name = "OlvSoggettiNotificati";
            this.OlvSoggettiNotificati.ShowCommandMenuOnRightClick = true;
            this.OlvSoggettiNotificati.ShowGroups = false;
            this.OlvSoggettiNotificati.ShowItemCountOnGroups = true;
            this.OlvSoggettiNotificati.Size = new System.Drawing.Size(934, 120);
            this.OlvSoggettiNotificati.SortGroupItemsByPrimaryColumn = false;
            this.OlvSoggettiNotificati.TabIndex = 269;
            this.OlvSoggettiNotificati.TabStop = false;
            this.OlvSoggettiNotificati.UseCompatibleStateImageBehavior = false;
            this.OlvSoggettiNotificati.UseFiltering = true;
            this.OlvSoggettiNotificati.View = System.Windows.Forms.View.Details;
            this.OlvSoggettiNotificati.SelectionChanged += new System.EventHandler(this.OlvSoggettiNotificati_SelectionChanged);
            this.OlvSoggettiNotificati.Enter += new System.EventHandler(this.OlvSoggettiNotificati_Enter);
            this.OlvSoggettiNotificati.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OlvSoggettiNotificati_KeyDown);
            this.OlvSoggettiNotificati.Leave += new System.EventHandler(this.OlvSoggettiNotificati_Leave);
            // 
            // ColSoggettiCodiceFiscale
            // 
            this.ColSoggettiCodiceFiscale.AspectName = "CodiceFiscale";
            this.ColSoggettiCodiceFiscale.Text = "Codice fiscale";
            this.ColSoggettiCodiceFiscale.Width = 130;
            // 
            // ColSoggettiIndirizzoPec
            // 
            this.ColSoggettiIndirizzoPec.AspectName = "IndirizzoPEC";
            this.ColSoggettiIndirizzoPec.Text = "Indirizzo P.E.C.";
            this.ColSoggettiIndirizzoPec.Width = 389;
            // 
            // ColSoggettiRegistro
            // 
            this.ColSoggettiRegistro.AspectName = "RegistroIndirizzoPec";
            this.ColSoggettiRegistro.Text = "Registro PEC";
            this.ColSoggettiRegistro.Width = 154;
            // 
            // PnlDatiSoggetto
            // 
            this.PnlDatiSoggetto.Controls.Add(this.CmbRegistriPEC);
            this.PnlDatiSoggetto.Controls.Add(this.TxtIndirizzoPec);
            this.PnlDatiSoggetto.Controls.Add(this.BtnSalva);
            this.PnlDatiSoggetto.Controls.Add(this.TxtCodiceFiscale);
            this.PnlDatiSoggetto.Controls.Add(this.BtnAnnulla);
            this.PnlDatiSoggetto.Controls.Add(this.label3);
            this.PnlDatiSoggetto.Controls.Add(this.label2);
            this.PnlDatiSoggetto.Controls.Add(this.label1);
            this.PnlDatiSoggetto.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PnlDatiSoggetto.Location = new System.Drawing.Point(0, 578);
            this.PnlDatiSoggetto.Margin = new System.Windows.Forms.Padding(0);
            this.PnlDatiSoggetto.Name = "PnlDatiSoggetto";
            this.PnlDatiSoggetto.Size = new System.Drawing.Size(934, 83);
            this.PnlDatiSoggetto.TabIndex = 279;
            // 
            // CmbRegistriPEC
            // 
            this.CmbRegistriPEC.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbRegistriPEC.FormattingEnabled = true;
            this.CmbRegistriPEC.Location = new System.Drawing.Point(755, 16);
            this.CmbRegistriPEC.Name = "CmbRegistriPEC";
            this.CmbRegistriPEC.Size = new System.Drawing.Size(167, 21);
            this.CmbRegistriPEC.TabIndex = 5;
            this.CmbRegistriPEC.SelectedIndexChanged += new System.EventHandler(this.CmbRegistriPEC_SelectedIndexChanged);
            // 
            // TxtIndirizzoPec
            // 
            this.TxtIndirizzoPec.Location = new System.Drawing.Point(380, 17);
            this.TxtIndirizzoPec.MaxLength = 255;
            this.TxtIndirizzoPec.Name = "TxtIndirizzoPec";
            this.TxtIndirizzoPec.Size = new System.Drawing.Size(235, 20);
            this.TxtIndirizzoPec.TabIndex = 4;
            this.TxtIndirizzoPec.TextChanged += new System.EventHandler(this.TxtIndirizzoPec_TextChanged);
            // 
            // BtnSalva
            // 
            this.BtnSalva.Image = ((System.Drawing.Image)(resources.GetObject("BtnSalva.Image")));
            this.BtnSalva.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnSalva.Location = new System.Drawing.Point(478, 54);
            this.BtnSalva.Name = "BtnSalva";
            this.BtnSalva.Size = new System.Drawing.Size(84, 26);
            this.BtnSalva.TabIndex = 291;
            this.BtnSalva.Text = BtnSalva_AGGIUNGI;
            this.BtnSalva.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnSalva.UseVisualStyleBackColor = true;
            this.BtnSalva.Click += new System.EventHandler(this.BtnSalva_Click);
            // 
            // TxtCodiceFiscale
            // 
            this.TxtCodiceFiscale.CharacterCasing = System.Windows.Forms.CharacterCasing.Upper;
            this.TxtCodiceFiscale.Location = new System.Drawing.Point(97, 17);
            this.TxtCodiceFiscale.MaxLength = 16;
            this.TxtCodiceFiscale.Name = "TxtCodiceFiscale";
            this.TxtCodiceFiscale.Size = new System.Drawing.Size(138, 20);
            this.TxtCodiceFiscale.TabIndex = 3;
            this.TxtCodiceFiscale.TextChanged += new System.EventHandler(this.TxtCodiceFiscale_TextChanged);
            // 
            // BtnAnnulla
            // 
            this.BtnAnnulla.Image = ((System.Drawing.Image)(resources.GetObject("BtnAnnulla.Image")));
            this.BtnAnnulla.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnAnnulla.Location = new System.Drawing.Point(380, 54);
            this.BtnAnnulla.Name = "BtnAnnulla";
            this.BtnAnnulla.Size = new System.Drawing.Size(84, 26);
            this.BtnAnnulla.TabIndex = 292;
            this.BtnAnnulla.Text = BtnAnnulla_CHIUDI;
            this.BtnAnnulla.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnAnnulla.UseVisualStyleBackColor = true;
            this.BtnAnnulla.Click += new System.EventHandler(this.BtnAnnulla_Click);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(296, 20);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(78, 13);
            this.label3.TabIndex = 295;
            this.label3.Text = "Indirizzo P.E.C.";
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(674, 20);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(79, 13);
            this.label2.TabIndex = 294;
            this.label2.Text = "Registro P.E.C.";
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(9, 20);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(73, 13);
            this.label1.TabIndex = 293;
            this.label1.Text = "Codice fiscale";
            // 
            // PnlTitoloIntermedio
            // 
            this.PnlTitoloIntermedio.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlTitoloIntermedio.Controls.Add(this.LblTitoloIntermedio);
            this.PnlTitoloIntermedio.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlTitoloIntermedio.Location = new System.Drawing.Point(0, 180);
            this.PnlTitoloIntermedio.Margin = new System.Windows.Forms.Padding(0);
            this.PnlTitoloIntermedio.Name = "PnlTitoloIntermedio";
            this.PnlTitoloIntermedio.Size = new System.Drawing.Size(934, 30);
            this.PnlTitoloIntermedio.TabIndex = 280;
            // 
            // LblTitoloIntermedio
            // 
            this.LblTitoloIntermedio.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.LblTitoloIntermedio.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblTitoloIntermedio.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblTitoloIntermedio.ForeColor = System.Drawing.Color.Red;
            this.LblTitoloIntermedio.Location = new System.Drawing.Point(0, 0);
            this.LblTitoloIntermedio.Margin = new System.Windows.Forms.Padding(0);
            this.LblTitoloIntermedio.Name = "LblTitoloIntermedio";
            this.LblTitoloIntermedio.Size = new System.Drawing.Size(932, 28);
            this.LblTitoloIntermedio.TabIndex = 279;
            this.LblTitoloIntermedio.Text = "Cercare il soggetto nell'elenco, oppure inserire manualmente i dati";
            this.LblTitoloIntermedio.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PnlTitoloBottom
            // 
            this.PnlTitoloBottom.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlTitoloBottom.Controls.Add(this.label4);
            this.PnlTitoloBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.PnlTitoloBottom.Location = new System.Drawing.Point(0, 548);
            this.PnlTitoloBottom.Margin = new System.Windows.Forms.Padding(0);
            this.PnlTitoloBottom.Name = "PnlTitoloBottom";
            this.PnlTitoloBottom.Size = new System.Drawing.Size(934, 30);
            this.PnlTitoloBottom.TabIndex = 281;
            // 
            // label4
            // 
            this.label4.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.label4.Dock = System.Windows.Forms.DockStyle.Fill;
            this.label4.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.ForeColor = System.Drawing.Color.Red;
            this.label4.Location = new System.Drawing.Point(0, 0);
            this.label4.Margin = new System.Windows.Forms.Padding(0);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(932, 28);
            this.label4.TabIndex = 279;
            this.label4.Text = "Dati del Soggetto Notificato (obbligatori)";
            this.label4.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // ErrorProv
            // 
            this.ErrorProv.ContainerControl = this;
            // 
            // ListaIcone
            // 
            this.ListaIcone.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("ListaIcone.ImageStream")));
            this.ListaIcone.TransparentColor = System.Drawing.Color.Transparent;
            this.ListaIcone.Images.SetKeyName(0, "Salva.png");
            this.ListaIcone.Images.SetKeyName(1, "Annulla.png");
            this.ListaIcone.Images.SetKeyName(2, "Aggiungi.png");
            this.ListaIcone.Images.SetKeyName(3, "Chiudi.png");
            // 
            // PnlNomeDelFile
            // 
            this.PnlNomeDelFile.Controls.Add(this.LblNomeFile);
            this.PnlNomeDelFile.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlNomeDelFile.Location = new System.Drawing.Point(0, 0);
            this.PnlNomeDelFile.Margin = new System.Windows.Forms.Padding(0);
            this.PnlNomeDelFile.Name = "PnlNomeDelFile";
            this.PnlNomeDelFile.Size = new System.Drawing.Size(934, 30);
            this.PnlNomeDelFile.TabIndex = 282;
            // 
            // LblNomeFile
            // 
            this.LblNomeFile.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.LblNomeFile.BackgroundStyle.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.LblNomeFile.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblNomeFile.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblNomeFile.ForeColor = System.Drawing.Color.Red;
            this.LblNomeFile.Location = new System.Drawing.Point(0, 0);
            this.LblNomeFile.Name = "LblNomeFile";
            this.LblNomeFile.Size = new System.Drawing.Size(934, 30);
            this.LblNomeFile.TabIndex = 0;
            this.LblNomeFile.Text = "<div align=\"center\"/><b>Nome del file: </b>@NomeDelFile";
            this.LblNomeFile.TextAlignment = System.Drawing.StringAlignment.Center;
            // 
            // FormSoggettiNotificati
            // 
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Inherit;
            this.ClientSize = new System.Drawing.Size(934, 661);
            this.ControlBox = false;
            this.Controls.Add(this.OlvRubrica);
            this.Controls.Add(this.PnlFiltraRubrica);
            this.Controls.Add(this.PnlTitoloBottom);
            this.Controls.Add(this.PnlDatiSoggetto);
            this.Controls.Add(this.PnlTitoloIntermedio);
            this.Controls.Add(this.OlvSoggettiNotificati);
            this.Controls.Add(this.PnlTitoloInAlto);
            this.Controls.Add(this.PnlNomeDelFile);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.Fixed3D;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "FormSoggettiNotificati";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Load += new System.EventHandler(this.FormSoggettiNotificati_Load);
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.PnlFiltraRubrica.ResumeLayout(false);
            this.PnlFiltraRubrica.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OlvRubrica)).EndInit();
            this.PnlTitoloInAlto.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OlvSoggettiNotificati)).EndInit();
            this.PnlDatiSoggetto.ResumeLayout(false);
            this.PnlDatiSoggetto.PerformLayout();
            this.PnlTitoloIntermedio.ResumeLayout(false);
            this.PnlTitoloBottom.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProv)).EndInit();
            this.PnlNomeDelFile.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.ErrorProvider ErrorProvider;
        private System.Windows.Forms.Timer TimerFiltro;
        private System.Windows.Forms.Panel PnlTitoloInAlto;
        internal BrightIdeasSoftware.ObjectListView OlvSoggettiNotificati;
        private BrightIdeasSoftware.OLVColumn ColSoggettiCodiceFiscale;
        private BrightIdeasSoftware.OLVColumn ColSoggettiIndirizzoPec;
        private BrightIdeasSoftware.OLVColumn ColSoggettiRegistro;
        private System.Windows.Forms.Label LblTitolo;
        internal BrightIdeasSoftware.ObjectListView OlvRubrica;
        private BrightIdeasSoftware.OLVColumn ColNominativo;
        private BrightIdeasSoftware.OLVColumn ColNome;
        private BrightIdeasSoftware.OLVColumn ColEmailPecDestinatario;
        private BrightIdeasSoftware.OLVColumn ColRegistroPec;
        private System.Windows.Forms.Panel PnlFiltraRubrica;
        private DevComponents.DotNetBar.Controls.TextBoxX TxtFiltro;
        private System.Windows.Forms.Button BtnRimuoviSoggettoNotificato;
        private System.Windows.Forms.Panel PnlDatiSoggetto;
        private System.Windows.Forms.ComboBox CmbRegistriPEC;
        private System.Windows.Forms.TextBox TxtIndirizzoPec;
        private System.Windows.Forms.Button BtnSalva;
        private System.Windows.Forms.TextBox TxtCodiceFiscale;
        private System.Windows.Forms.Button BtnAnnulla;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.RadioButton RbMostraRubrica;
        private System.Windows.Forms.RadioButton RbMostraDestinatariNotificazioni;
        private BrightIdeasSoftware.OLVColumn ColDescrizioneNotificazione;
        private System.Windows.Forms.ToolTip ToolTip;
        private System.Windows.Forms.Panel PnlTitoloIntermedio;
        private System.Windows.Forms.Label LblTitoloIntermedio;
        private System.Windows.Forms.Panel PnlTitoloBottom;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ErrorProvider ErrorProv;
        private System.Windows.Forms.ImageList ListaIcone;
        private System.Windows.Forms.Panel PnlNomeDelFile;
        private DevComponents.DotNetBar.LabelX LblNomeFile;
        private System.Windows.Forms.CheckBox ChkSoloContattiConPEC;
    }
}
