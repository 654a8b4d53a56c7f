namespace Utilities
{
    partial class FormNotificazionePEC
    {
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Disposes the container that owns Tooltip and ErrorProvider.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Must run before anything touches a control, so the constructor calls it first.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.TableLayoutPanel TlpMain;
            System.Windows.Forms.Label LblOpzioniImbustamento;
            System.Windows.Forms.SplitContainer SplitContainer;
            System.Windows.Forms.TableLayoutPanel TlpDestinatari;
            System.Windows.Forms.Panel PnlLblDestinatari;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormNotificazionePEC));
            this.PnlDimensione = new System.Windows.Forms.Panel();
            this.LblAvvisoDimensione = new System.Windows.Forms.Label();
            this.LblDimensioneBusta = new System.Windows.Forms.Label();
            this.PnlOlvDestinatari = new System.Windows.Forms.Panel();
            this.OlvDestinatari = new BrightIdeasSoftware.ObjectListView();
            this.ColCognomeDest = new BrightIdeasSoftware.OLVColumn();
            this.ColNome = new BrightIdeasSoftware.OLVColumn();
            this.ColCF = new BrightIdeasSoftware.OLVColumn();
            this.ColPIva = new BrightIdeasSoftware.OLVColumn();
            this.ColDomiciliatario = new BrightIdeasSoftware.OLVColumn();
            this.ColEmail = new BrightIdeasSoftware.OLVColumn();
            this.ColRegistroPecDest = new BrightIdeasSoftware.OLVColumn();
            this.ColDataVerificaPecDest = new BrightIdeasSoftware.OLVColumn();
            this.ColDataMailDiConsegna = new BrightIdeasSoftware.OLVColumn();
            this.ColStatoConsegna = new BrightIdeasSoftware.OLVColumn();
            this.BtnModDestinatari = new System.Windows.Forms.Button();
            this.BtnAddDestinatari = new System.Windows.Forms.Button();
            this.BtnDelDestinatari = new System.Windows.Forms.Button();
            this.PnlProcura = new System.Windows.Forms.Panel();
            this.LblDataConferimento = new System.Windows.Forms.Label();
            this.DtpDataConferimentoProcura = new System.Windows.Forms.DateTimePicker();
            this.BtnDelProcura = new System.Windows.Forms.Button();
            this.BtnApriProcura = new System.Windows.Forms.Button();
            this.BtnCaricaProcura = new System.Windows.Forms.Button();
            this.TxtProcura = new System.Windows.Forms.TextBox();
            this.rbDaNonFirmareDigitalmente = new System.Windows.Forms.RadioButton();
            this.rbDaFirmareDigitalmente = new System.Windows.Forms.RadioButton();
            this.ChkEscludiProcura = new System.Windows.Forms.CheckBox();
            this.OlvAllegati = new BrightIdeasSoftware.ObjectListView();
            this.ColDaFirmare = new BrightIdeasSoftware.OLVColumn();
            this.ColDataInserimento = new BrightIdeasSoftware.OLVColumn();
            this.ColDimensioneFile = new BrightIdeasSoftware.OLVColumn();
            this.ColNomeFile = new BrightIdeasSoftware.OLVColumn();
            this.ColTipoFileAllegato = new BrightIdeasSoftware.OLVColumn();
            this.ColDescrizioneAllegato = new BrightIdeasSoftware.OLVColumn();
            this.BtnMostraCartellaAllegato = new System.Windows.Forms.Button();
            this.BtnApriAllegato = new System.Windows.Forms.Button();
            this.BtnAddAllegato = new System.Windows.Forms.Button();
            this.BtnDelAllegato = new System.Windows.Forms.Button();
            this.ChkAggiungiImpronta = new System.Windows.Forms.CheckBox();
            this.BtnGeneraRelazione = new System.Windows.Forms.Button();
            this.BtnDelRelNotif = new System.Windows.Forms.Button();
            this.BtnApriRelazione = new System.Windows.Forms.Button();
            this.BtnCaricaRelazione = new System.Windows.Forms.Button();
            this.LblRelazioneNotif = new System.Windows.Forms.Label();
            this.TxtRelazione = new System.Windows.Forms.TextBox();
            this.PnlBottom = new System.Windows.Forms.Panel();
            this.CmbFirmatario = new System.Windows.Forms.ComboBox();
            this.LblFirmatario = new System.Windows.Forms.Label();
            this.CmbMittente = new System.Windows.Forms.ComboBox();
            this.LblMittente = new System.Windows.Forms.Label();
            this.BtnChiudi = new System.Windows.Forms.Button();
            this.BtnInviaEmail = new System.Windows.Forms.Button();
            this.TxtFirmatario = new System.Windows.Forms.TextBox();
            this.TxtMittente = new System.Windows.Forms.TextBox();
            this.PnlDimensioneBusta = new System.Windows.Forms.Panel();
            this.TxtOggettoMail = new System.Windows.Forms.TextBox();
            this.ChkAllegaFileInChiaro = new System.Windows.Forms.CheckBox();
            this.ChkOggettoMail = new System.Windows.Forms.CheckBox();
            this.Tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.BtnRinominaAllegato = new System.Windows.Forms.Button();
            TlpMain = new System.Windows.Forms.TableLayoutPanel();
            LblOpzioniImbustamento = new System.Windows.Forms.Label();
            SplitContainer = new System.Windows.Forms.SplitContainer();
            TlpDestinatari = new System.Windows.Forms.TableLayoutPanel();
            PnlLblDestinatari = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label LblDestinatari = new System.Windows.Forms.Label();
            System.Windows.Forms.TableLayoutPanel TlpAllegati = new System.Windows.Forms.TableLayoutPanel();
            System.Windows.Forms.Panel PnlLblProcura = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label LblProcura = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel PnlOlvAllegati = new System.Windows.Forms.Panel();
            System.Windows.Forms.Panel PnlLblAllegatiGenerici = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label LblAllegatiGenerici = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel PnlLblRelazione = new System.Windows.Forms.Panel();
            System.Windows.Forms.Label LblRelazione = new System.Windows.Forms.Label();
            System.Windows.Forms.Panel PnlRelazione = new System.Windows.Forms.Panel();
            TlpMain.SuspendLayout();
            this.PnlDimensione.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(SplitContainer)).BeginInit();
            SplitContainer.Panel1.SuspendLayout();
            SplitContainer.Panel2.SuspendLayout();
            SplitContainer.SuspendLayout();
            TlpDestinatari.SuspendLayout();
            this.PnlOlvDestinatari.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OlvDestinatari)).BeginInit();
            PnlLblDestinatari.SuspendLayout();
            TlpAllegati.SuspendLayout();
            this.PnlProcura.SuspendLayout();
            PnlLblProcura.SuspendLayout();
            PnlOlvAllegati.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.OlvAllegati)).BeginInit();
            PnlLblAllegatiGenerici.SuspendLayout();
            PnlLblRelazione.SuspendLayout();
            PnlRelazione.SuspendLayout();
            this.PnlBottom.SuspendLayout();
            this.PnlDimensioneBusta.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).BeginInit();
            this.SuspendLayout();
            // 
            // TlpMain
            // 
            TlpMain.ColumnCount = 1;
            TlpMain.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            TlpMain.Controls.Add(this.PnlDimensione, 0, 3);
            TlpMain.Controls.Add(LblOpzioniImbustamento, 0, 1);
            TlpMain.Controls.Add(SplitContainer, 0, 0);
            TlpMain.Controls.Add(this.PnlBottom, 0, 4);
            TlpMain.Controls.Add(this.PnlDimensioneBusta, 0, 2);
            TlpMain.Dock = System.Windows.Forms.DockStyle.Fill;
            TlpMain.Location = new System.Drawing.Point(0, 0);
            TlpMain.Margin = new System.Windows.Forms.Padding(0);
            TlpMain.Name = "TlpMain";
            TlpMain.RowCount = 5;
            TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 35F));
            TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 45F));
            TlpMain.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 65F));
            TlpMain.Size = new System.Drawing.Size(844, 712);
            TlpMain.TabIndex = 0;
            // 
            // PnlDimensione
            // 
            this.PnlDimensione.Controls.Add(this.LblAvvisoDimensione);
            this.PnlDimensione.Controls.Add(this.LblDimensioneBusta);
            this.PnlDimensione.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlDimensione.Location = new System.Drawing.Point(3, 605);
            this.PnlDimensione.Name = "PnlDimensione";
            this.PnlDimensione.Size = new System.Drawing.Size(838, 39);
            this.PnlDimensione.TabIndex = 269;
            // 
            // LblAvvisoDimensione
            // 
            this.LblAvvisoDimensione.BackColor = System.Drawing.Color.White;
            this.LblAvvisoDimensione.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblAvvisoDimensione.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblAvvisoDimensione.ForeColor = System.Drawing.Color.Black;
            this.LblAvvisoDimensione.Location = new System.Drawing.Point(0, 20);
            this.LblAvvisoDimensione.Name = "LblAvvisoDimensione";
            this.LblAvvisoDimensione.Size = new System.Drawing.Size(838, 19);
            this.LblAvvisoDimensione.TabIndex = 269;
            this.LblAvvisoDimensione.Text = "Nota: la dimensione reale della busta è incrementata del 36,5% rispetto a quella totale dei file in essa contenuti.   Questo è dovuto alla struttura dei messaggi P.E.C.";
            this.LblAvvisoDimensione.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LblDimensioneBusta
            // 
            this.LblDimensioneBusta.BackColor = System.Drawing.Color.White;
            this.LblDimensioneBusta.Dock = System.Windows.Forms.DockStyle.Top;
            this.LblDimensioneBusta.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold);
            this.LblDimensioneBusta.ForeColor = System.Drawing.Color.Red;
            this.LblDimensioneBusta.Location = new System.Drawing.Point(0, 0);
            this.LblDimensioneBusta.Name = "LblDimensioneBusta";
            this.LblDimensioneBusta.Size = new System.Drawing.Size(838, 20);
            this.LblDimensioneBusta.TabIndex = 38;
            this.LblDimensioneBusta.Text = "Dimensione totale: 123,99 Mb";
            this.LblDimensioneBusta.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // LblOpzioniImbustamento
            // 
            LblOpzioniImbustamento.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            LblOpzioniImbustamento.Dock = System.Windows.Forms.DockStyle.Fill;
            LblOpzioniImbustamento.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            LblOpzioniImbustamento.ForeColor = System.Drawing.Color.Red;
            LblOpzioniImbustamento.Location = new System.Drawing.Point(0, 537);
            LblOpzioniImbustamento.Margin = new System.Windows.Forms.Padding(0);
            LblOpzioniImbustamento.Name = "LblOpzioniImbustamento";
            LblOpzioniImbustamento.Size = new System.Drawing.Size(844, 30);
            LblOpzioniImbustamento.TabIndex = 266;
            LblOpzioniImbustamento.Text = "Opzioni di imbustamento e di invio";
            LblOpzioniImbustamento.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // SplitContainer
            // 
            SplitContainer.BackColor = System.Drawing.Color.Black;
            SplitContainer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            SplitContainer.Dock = System.Windows.Forms.DockStyle.Fill;
            SplitContainer.Location = new System.Drawing.Point(0, 0);
            SplitContainer.Margin = new System.Windows.Forms.Padding(0);
            SplitContainer.Name = "SplitContainer";
            SplitContainer.Orientation = System.Windows.Forms.Orientation.Horizontal;
            // 
            // SplitContainer.Panel1
            // 
            SplitContainer.Panel1.BackColor = System.Drawing.Color.Black;
            SplitContainer.Panel1.Controls.Add(TlpDestinatari);
            SplitContainer.Panel1MinSize = 92;
            // 
            // SplitContainer.Panel2
            // 
            SplitContainer.Panel2.BackColor = System.Drawing.Color.Black;
            SplitContainer.Panel2.Controls.Add(TlpAllegati);
            SplitContainer.Panel2MinSize = 230;
            SplitContainer.Size = new System.Drawing.Size(844, 537);
            SplitContainer.SplitterDistance = 171;
            SplitContainer.SplitterWidth = 2;
            SplitContainer.TabIndex = 252;
            SplitContainer.SplitterMoved += new System.Windows.Forms.SplitterEventHandler(this.SplitContainer_SplitterMoved);
            // 
            // TlpDestinatari
            // 
            TlpDestinatari.BackColor = System.Drawing.Color.Black;
            TlpDestinatari.ColumnCount = 1;
            TlpDestinatari.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            TlpDestinatari.Controls.Add(this.PnlOlvDestinatari, 0, 1);
            TlpDestinatari.Controls.Add(PnlLblDestinatari, 0, 0);
            TlpDestinatari.Dock = System.Windows.Forms.DockStyle.Fill;
            TlpDestinatari.Location = new System.Drawing.Point(0, 0);
            TlpDestinatari.Name = "TlpDestinatari";
            TlpDestinatari.RowCount = 2;
            TlpDestinatari.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            TlpDestinatari.RowStyles.Add(new System.Windows.Forms.RowStyle());
            TlpDestinatari.Size = new System.Drawing.Size(842, 169);
            TlpDestinatari.TabIndex = 246;
            // 
            // PnlOlvDestinatari
            // 
            this.PnlOlvDestinatari.BackColor = System.Drawing.Color.White;
            this.PnlOlvDestinatari.Controls.Add(this.OlvDestinatari);
            this.PnlOlvDestinatari.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlOlvDestinatari.Location = new System.Drawing.Point(0, 30);
            this.PnlOlvDestinatari.Margin = new System.Windows.Forms.Padding(0);
            this.PnlOlvDestinatari.Name = "PnlOlvDestinatari";
            this.PnlOlvDestinatari.Size = new System.Drawing.Size(842, 140);
            this.PnlOlvDestinatari.TabIndex = 257;
            // 
            // OlvDestinatari
            // 
            this.OlvDestinatari.AllColumns.Add(this.ColCognomeDest);
            this.OlvDestinatari.AllColumns.Add(this.ColNome);
            this.OlvDestinatari.AllColumns.Add(this.ColCF);
            this.OlvDestinatari.AllColumns.Add(this.ColPIva);
            this.OlvDestinatari.AllColumns.Add(this.ColDomiciliatario);
            this.OlvDestinatari.AllColumns.Add(this.ColEmail);
            this.OlvDestinatari.AllColumns.Add(this.ColRegistroPecDest);
            this.OlvDestinatari.AllColumns.Add(this.ColDataVerificaPecDest);
            this.OlvDestinatari.AllColumns.Add(this.ColDataMailDiConsegna);
            this.OlvDestinatari.AllColumns.Add(this.ColStatoConsegna);
            this.OlvDestinatari.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColCognomeDest,
            this.ColNome,
            this.ColCF,
            this.ColPIva,
            this.ColDomiciliatario,
            this.ColEmail,
            this.ColRegistroPecDest,
            this.ColDataVerificaPecDest,
            this.ColDataMailDiConsegna,
            this.ColStatoConsegna});
            this.OlvDestinatari.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OlvDestinatari.FullRowSelect = true;
            this.OlvDestinatari.GridLines = true;
            this.OlvDestinatari.HideSelection = false;
            this.OlvDestinatari.Location = new System.Drawing.Point(0, 0);
            this.OlvDestinatari.Margin = new System.Windows.Forms.Padding(0);
            this.OlvDestinatari.Name = "OlvDestinatari";
            this.OlvDestinatari.ShowCommandMenuOnRightClick = true;
            this.OlvDestinatari.ShowGroups = false;
            this.OlvDestinatari.ShowItemCountOnGroups = true;
            this.OlvDestinatari.ShowItemToolTips = true;
            this.OlvDestinatari.Size = new System.Drawing.Size(842, 140);
            this.OlvDestinatari.SortGroupItemsByPrimaryColumn = false;
            this.OlvDestinatari.TabIndex = 251;
            this.OlvDestinatari.UseCellFormatEvents = true;
            this.OlvDestinatari.UseCompatibleStateImageBehavior = false;
            this.OlvDestinatari.View = System.Windows.Forms.View.Details;
            this.OlvDestinatari.CellToolTipShowing += new System.EventHandler<BrightIdeasSoftware.ToolTipShowingEventArgs>(this.OlvDestinatari_CellToolTipShowing);
            this.OlvDestinatari.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(this.OlvDestinatari_FormatCell);
            this.OlvDestinatari.SelectionChanged += new System.EventHandler(this.OlvDestinatari_SelectionChanged);
            this.OlvDestinatari.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OlvDestinatari_KeyDown);
            this.OlvDestinatari.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OlvDestinatari_MouseDoubleClick);
            // 
            // ColCognomeDest
            // 
            this.ColCognomeDest.AspectName = "Cognome";
            this.ColCognomeDest.MinimumWidth = 40;
            this.ColCognomeDest.Text = "Cognome / Ragione sociale";
            this.ColCognomeDest.Width = 150;
            // 
            // ColNome
            // 
            this.ColNome.AspectName = "Nome";
            this.ColNome.MinimumWidth = 40;
            this.ColNome.Text = "Nome";
            this.ColNome.Width = 100;
            // 
            // ColCF
            // 
            this.ColCF.AspectName = "CodiceFiscale";
            this.ColCF.MinimumWidth = 40;
            this.ColCF.Text = "Codice Fiscale";
            this.ColCF.Width = 128;
            // 
            // ColPIva
            // 
            this.ColPIva.AspectName = "PIva";
            this.ColPIva.Text = "P. IVA";
            this.ColPIva.Width = 100;
            // 
            // ColDomiciliatario
            // 
            this.ColDomiciliatario.AspectName = "NominativoAvvDomiciliatario";
            this.ColDomiciliatario.Text = "Avvocato domiciliatario";
            this.ColDomiciliatario.ToolTipText = "Il destinatario è domiciliato presso...";
            this.ColDomiciliatario.Width = 150;
            // 
            // ColEmail
            // 
            this.ColEmail.AspectName = "Email";
            this.ColEmail.MinimumWidth = 40;
            this.ColEmail.Text = "Email";
            this.ColEmail.Width = 150;
            // 
            // ColRegistroPecDest
            // 
            this.ColRegistroPecDest.AspectName = "RegistroPec";
            this.ColRegistroPecDest.Text = "Provenienza indirizzo";
            this.ColRegistroPecDest.Width = 120;
            // 
            // ColDataVerificaPecDest
            // 
            this.ColDataVerificaPecDest.AspectName = "DataVerificaPEC";
            this.ColDataVerificaPecDest.AspectToStringFormat = "{0:dd/MM/yyyy}";
            this.ColDataVerificaPecDest.Text = "Data ultima verifica";
            this.ColDataVerificaPecDest.ToolTipText = "Data di ultima verifica dell'indirizzo P.E.C.";
            this.ColDataVerificaPecDest.Width = 104;
            // 
            // ColDataMailDiConsegna
            // 
            this.ColDataMailDiConsegna.AspectName = "DataMailDiConsegna";
            this.ColDataMailDiConsegna.AspectToStringFormat = "{0:dd/MM/yyyy   HH:mm:ss}";
            this.ColDataMailDiConsegna.Text = "Mail di consegna ricevuta il";
            this.ColDataMailDiConsegna.Width = 145;
            // 
            // ColStatoConsegna
            // 
            this.ColStatoConsegna.Text = "Stato consegna";
            this.ColStatoConsegna.ToolTipText = "Stato della consegna";
            this.ColStatoConsegna.Width = 115;
            // 
            // PnlLblDestinatari
            // 
            PnlLblDestinatari.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            PnlLblDestinatari.Controls.Add(this.BtnModDestinatari);
            PnlLblDestinatari.Controls.Add(this.BtnAddDestinatari);
            PnlLblDestinatari.Controls.Add(this.BtnDelDestinatari);
            PnlLblDestinatari.Controls.Add(LblDestinatari);
            PnlLblDestinatari.Dock = System.Windows.Forms.DockStyle.Fill;
            PnlLblDestinatari.Location = new System.Drawing.Point(0, 0);
            PnlLblDestinatari.Margin = new System.Windows.Forms.Padding(0);
            PnlLblDestinatari.Name = "PnlLblDestinatari";
            PnlLblDestinatari.Size = new System.Drawing.Size(842, 30);
            PnlLblDestinatari.TabIndex = 249;
            // 
            // BtnModDestinatari
            // 
            this.BtnModDestinatari.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnModDestinatari.BackColor = System.Drawing.Color.Transparent;
            this.BtnModDestinatari.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnModDestinatari.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(180)))), ((int)(((byte)(0)))));
            this.BtnModDestinatari.Image = ((System.Drawing.Image)(resources.GetObject("BtnModDestinatari.Image")));
            this.BtnModDestinatari.Location = new System.Drawing.Point(804, 1);
            this.BtnModDestinatari.Name = "BtnModDestinatari";
            this.BtnModDestinatari.Size = new System.Drawing.Size(31, 28);
            this.BtnModDestinatari.TabIndex = 249;
            this.Tooltip.SetToolTip(this.BtnModDestinatari, "Modifica destinatario");
            this.BtnModDestinatari.UseCompatibleTextRendering = true;
            this.BtnModDestinatari.UseVisualStyleBackColor = true;
            this.BtnModDestinatari.Click += new System.EventHandler(this.BtnModDestinatari_Click);
            // 
            // BtnAddDestinatari
            // 
            this.BtnAddDestinatari.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAddDestinatari.BackColor = System.Drawing.Color.Transparent;
            this.BtnAddDestinatari.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnAddDestinatari.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(180)))), ((int)(((byte)(0)))));
            this.BtnAddDestinatari.Location = new System.Drawing.Point(736, 1);
            this.BtnAddDestinatari.Name = "BtnAddDestinatari";
            this.BtnAddDestinatari.Size = new System.Drawing.Size(31, 28);
            this.BtnAddDestinatari.TabIndex = 117;
            this.BtnAddDestinatari.Text = "+";
            this.Tooltip.SetToolTip(this.BtnAddDestinatari, "Aggiungi un destinatario");
            this.BtnAddDestinatari.UseVisualStyleBackColor = true;
            this.BtnAddDestinatari.Click += new System.EventHandler(this.BtnAddDestinatari_Click);
            // 
            // BtnDelDestinatari
            // 
            this.BtnDelDestinatari.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnDelDestinatari.BackColor = System.Drawing.Color.Transparent;
            this.BtnDelDestinatari.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.BtnDelDestinatari.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnDelDestinatari.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.BtnDelDestinatari.Location = new System.Drawing.Point(770, 1);
            this.BtnDelDestinatari.Margin = new System.Windows.Forms.Padding(0);
            this.BtnDelDestinatari.Name = "BtnDelDestinatari";
            this.BtnDelDestinatari.Size = new System.Drawing.Size(31, 28);
            this.BtnDelDestinatari.TabIndex = 118;
            this.BtnDelDestinatari.Text = "−";
            this.Tooltip.SetToolTip(this.BtnDelDestinatari, "Rimuovi i destinatari selezionati");
            this.BtnDelDestinatari.UseVisualStyleBackColor = true;
            this.BtnDelDestinatari.Click += new System.EventHandler(this.BtnDelDestinatari_Click);
            // 
            // LblDestinatari
            // 
            LblDestinatari.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            LblDestinatari.Dock = System.Windows.Forms.DockStyle.Fill;
            LblDestinatari.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            LblDestinatari.ForeColor = System.Drawing.Color.Red;
            LblDestinatari.Location = new System.Drawing.Point(0, 0);
            LblDestinatari.Margin = new System.Windows.Forms.Padding(0);
            LblDestinatari.Name = "LblDestinatari";
            LblDestinatari.Size = new System.Drawing.Size(842, 30);
            LblDestinatari.TabIndex = 248;
            LblDestinatari.Text = "Destinatari della Notificazione";
            LblDestinatari.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // TlpAllegati
            // 
            TlpAllegati.BackColor = System.Drawing.Color.Moccasin;
            TlpAllegati.ColumnCount = 1;
            TlpAllegati.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 100F));
            TlpAllegati.Controls.Add(this.PnlProcura, 0, 3);
            TlpAllegati.Controls.Add(PnlLblProcura, 0, 2);
            TlpAllegati.Controls.Add(PnlOlvAllegati, 0, 1);
            TlpAllegati.Controls.Add(PnlLblAllegatiGenerici, 0, 0);
            TlpAllegati.Controls.Add(PnlLblRelazione, 0, 4);
            TlpAllegati.Controls.Add(PnlRelazione, 0, 5);
            TlpAllegati.Dock = System.Windows.Forms.DockStyle.Fill;
            TlpAllegati.Location = new System.Drawing.Point(0, 0);
            TlpAllegati.Name = "TlpAllegati";
            TlpAllegati.RowCount = 6;
            TlpAllegati.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            TlpAllegati.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            TlpAllegati.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            TlpAllegati.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            TlpAllegati.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 30F));
            TlpAllegati.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 40F));
            TlpAllegati.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            TlpAllegati.Size = new System.Drawing.Size(842, 362);
            TlpAllegati.TabIndex = 1;
            // 
            // PnlProcura
            // 
            this.PnlProcura.BackColor = System.Drawing.Color.White;
            this.PnlProcura.Controls.Add(this.LblDataConferimento);
            this.PnlProcura.Controls.Add(this.DtpDataConferimentoProcura);
            this.PnlProcura.Controls.Add(this.BtnDelProcura);
            this.PnlProcura.Controls.Add(this.BtnApriProcura);
            this.PnlProcura.Controls.Add(this.BtnCaricaProcura);
            this.PnlProcura.Controls.Add(this.TxtProcura);
            this.PnlProcura.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlProcura.Location = new System.Drawing.Point(0, 252);
            this.PnlProcura.Margin = new System.Windows.Forms.Padding(0);
            this.PnlProcura.Name = "PnlProcura";
            this.PnlProcura.Size = new System.Drawing.Size(842, 40);
            this.PnlProcura.TabIndex = 265;
            // 
            // LblDataConferimento
            // 
            this.LblDataConferimento.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.LblDataConferimento.AutoSize = true;
            this.LblDataConferimento.Location = new System.Drawing.Point(41, 14);
            this.LblDataConferimento.Name = "LblDataConferimento";
            this.LblDataConferimento.Size = new System.Drawing.Size(108, 13);
            this.LblDataConferimento.TabIndex = 254;
            this.LblDataConferimento.Text = "Data di conferimento:";
            // 
            // DtpDataConferimentoProcura
            // 
            this.DtpDataConferimentoProcura.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.DtpDataConferimentoProcura.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.DtpDataConferimentoProcura.Location = new System.Drawing.Point(155, 10);
            this.DtpDataConferimentoProcura.Name = "DtpDataConferimentoProcura";
            this.DtpDataConferimentoProcura.Size = new System.Drawing.Size(99, 20);
            this.DtpDataConferimentoProcura.TabIndex = 253;
            this.DtpDataConferimentoProcura.CloseUp += new System.EventHandler(this.DtpDataConferimentoProcura_CloseUp);
            this.DtpDataConferimentoProcura.ValueChanged += new System.EventHandler(this.DtpDataConferimentoProcura_ValueChanged);
            // 
            // BtnDelProcura
            // 
            this.BtnDelProcura.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnDelProcura.BackColor = System.Drawing.Color.Transparent;
            this.BtnDelProcura.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.BtnDelProcura.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnDelProcura.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.BtnDelProcura.Location = new System.Drawing.Point(792, 10);
            this.BtnDelProcura.Margin = new System.Windows.Forms.Padding(0);
            this.BtnDelProcura.Name = "BtnDelProcura";
            this.BtnDelProcura.Size = new System.Drawing.Size(22, 22);
            this.BtnDelProcura.TabIndex = 251;
            this.BtnDelProcura.Text = "X";
            this.Tooltip.SetToolTip(this.BtnDelProcura, "Elimina la procura alle liti");
            this.BtnDelProcura.UseVisualStyleBackColor = true;
            this.BtnDelProcura.Click += new System.EventHandler(this.BtnDelProcura_Click);
            // 
            // BtnApriProcura
            // 
            this.BtnApriProcura.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnApriProcura.Enabled = false;
            this.BtnApriProcura.Image = ((System.Drawing.Image)(resources.GetObject("BtnApriProcura.Image")));
            this.BtnApriProcura.Location = new System.Drawing.Point(767, 10);
            this.BtnApriProcura.Name = "BtnApriProcura";
            this.BtnApriProcura.Size = new System.Drawing.Size(22, 22);
            this.BtnApriProcura.TabIndex = 7;
            this.BtnApriProcura.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Tooltip.SetToolTip(this.BtnApriProcura, "Apri il file");
            this.BtnApriProcura.UseVisualStyleBackColor = true;
            this.BtnApriProcura.Click += new System.EventHandler(this.BtnApriProcura_Click);
            // 
            // BtnCaricaProcura
            // 
            this.BtnCaricaProcura.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnCaricaProcura.Image = ((System.Drawing.Image)(resources.GetObject("BtnCaricaProcura.Image")));
            this.BtnCaricaProcura.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnCaricaProcura.Location = new System.Drawing.Point(286, 6);
            this.BtnCaricaProcura.Name = "BtnCaricaProcura";
            this.BtnCaricaProcura.Size = new System.Drawing.Size(75, 28);
            this.BtnCaricaProcura.TabIndex = 6;
            this.BtnCaricaProcura.Text = "Carica";
            this.BtnCaricaProcura.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Tooltip.SetToolTip(this.BtnCaricaProcura, "Carica una nuova procura alle liti");
            this.BtnCaricaProcura.UseVisualStyleBackColor = true;
            this.BtnCaricaProcura.Click += new System.EventHandler(this.BtnCaricaProcura_Click);
            // 
            // TxtProcura
            // 
            this.TxtProcura.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.TxtProcura.Location = new System.Drawing.Point(367, 11);
            this.TxtProcura.Name = "TxtProcura";
            this.TxtProcura.ReadOnly = true;
            this.TxtProcura.Size = new System.Drawing.Size(394, 20);
            this.TxtProcura.TabIndex = 3;
            this.TxtProcura.TabStop = false;
            this.TxtProcura.TextChanged += new System.EventHandler(this.TxtProcura_TextChanged);
            // 
            // PnlLblProcura
            // 
            PnlLblProcura.BackColor = System.Drawing.Color.Maroon;
            PnlLblProcura.Controls.Add(this.rbDaNonFirmareDigitalmente);
            PnlLblProcura.Controls.Add(this.rbDaFirmareDigitalmente);
            PnlLblProcura.Controls.Add(this.ChkEscludiProcura);
            PnlLblProcura.Controls.Add(LblProcura);
            PnlLblProcura.Dock = System.Windows.Forms.DockStyle.Fill;
            PnlLblProcura.Location = new System.Drawing.Point(0, 222);
            PnlLblProcura.Margin = new System.Windows.Forms.Padding(0);
            PnlLblProcura.Name = "PnlLblProcura";
            PnlLblProcura.Size = new System.Drawing.Size(842, 30);
            PnlLblProcura.TabIndex = 264;
            // 
            // rbDaNonFirmareDigitalmente
            // 
            this.rbDaNonFirmareDigitalmente.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.rbDaNonFirmareDigitalmente.AutoSize = true;
            this.rbDaNonFirmareDigitalmente.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.rbDaNonFirmareDigitalmente.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.rbDaNonFirmareDigitalmente.Location = new System.Drawing.Point(687, 7);
            this.rbDaNonFirmareDigitalmente.Name = "rbDaNonFirmareDigitalmente";
            this.rbDaNonFirmareDigitalmente.Size = new System.Drawing.Size(153, 17);
            this.rbDaNonFirmareDigitalmente.TabIndex = 258;
            this.rbDaNonFirmareDigitalmente.Text = "Da non firmare digitalmente";
            this.rbDaNonFirmareDigitalmente.UseVisualStyleBackColor = false;
            // 
            // rbDaFirmareDigitalmente
            // 
            this.rbDaFirmareDigitalmente.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.rbDaFirmareDigitalmente.AutoSize = true;
            this.rbDaFirmareDigitalmente.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.rbDaFirmareDigitalmente.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.rbDaFirmareDigitalmente.Checked = true;
            this.rbDaFirmareDigitalmente.Location = new System.Drawing.Point(553, 7);
            this.rbDaFirmareDigitalmente.Name = "rbDaFirmareDigitalmente";
            this.rbDaFirmareDigitalmente.Size = new System.Drawing.Size(132, 17);
            this.rbDaFirmareDigitalmente.TabIndex = 257;
            this.rbDaFirmareDigitalmente.TabStop = true;
            this.rbDaFirmareDigitalmente.Text = "Da firmare digitalmente";
            this.rbDaFirmareDigitalmente.UseVisualStyleBackColor = false;
            // 
            // ChkEscludiProcura
            // 
            this.ChkEscludiProcura.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ChkEscludiProcura.AutoCheck = false;
            this.ChkEscludiProcura.AutoSize = true;
            this.ChkEscludiProcura.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.ChkEscludiProcura.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.ChkEscludiProcura.Location = new System.Drawing.Point(24, 7);
            this.ChkEscludiProcura.Name = "ChkEscludiProcura";
            this.ChkEscludiProcura.Size = new System.Drawing.Size(130, 17);
            this.ChkEscludiProcura.TabIndex = 256;
            this.ChkEscludiProcura.Text = "Escludi procura alle liti";
            this.ChkEscludiProcura.UseVisualStyleBackColor = false;
            this.ChkEscludiProcura.CheckedChanged += new System.EventHandler(this.ChkEscludiProcura_CheckedChanged);
            this.ChkEscludiProcura.Click += new System.EventHandler(this.ChkEscludiProcura_Click);
            // 
            // LblProcura
            // 
            LblProcura.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            LblProcura.Dock = System.Windows.Forms.DockStyle.Fill;
            LblProcura.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            LblProcura.ForeColor = System.Drawing.Color.Red;
            LblProcura.Location = new System.Drawing.Point(0, 0);
            LblProcura.Margin = new System.Windows.Forms.Padding(0);
            LblProcura.Name = "LblProcura";
            LblProcura.Size = new System.Drawing.Size(842, 30);
            LblProcura.TabIndex = 248;
            LblProcura.Text = "Procura alle liti";
            LblProcura.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PnlOlvAllegati
            // 
            PnlOlvAllegati.BackColor = System.Drawing.Color.White;
            PnlOlvAllegati.Controls.Add(this.OlvAllegati);
            PnlOlvAllegati.Dock = System.Windows.Forms.DockStyle.Fill;
            PnlOlvAllegati.Location = new System.Drawing.Point(0, 30);
            PnlOlvAllegati.Margin = new System.Windows.Forms.Padding(0);
            PnlOlvAllegati.Name = "PnlOlvAllegati";
            PnlOlvAllegati.Size = new System.Drawing.Size(842, 192);
            PnlOlvAllegati.TabIndex = 263;
            // 
            // OlvAllegati
            // 
            this.OlvAllegati.AllColumns.Add(this.ColDaFirmare);
            this.OlvAllegati.AllColumns.Add(this.ColDataInserimento);
            this.OlvAllegati.AllColumns.Add(this.ColDimensioneFile);
            this.OlvAllegati.AllColumns.Add(this.ColNomeFile);
            this.OlvAllegati.AllColumns.Add(this.ColTipoFileAllegato);
            this.OlvAllegati.AllColumns.Add(this.ColDescrizioneAllegato);
            this.OlvAllegati.CellEditActivation = BrightIdeasSoftware.ObjectListView.CellEditActivateMode.SingleClick;
            this.OlvAllegati.CheckBoxes = true;
            this.OlvAllegati.CheckedAspectName = "DaFirmare";
            this.OlvAllegati.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColDaFirmare,
            this.ColDataInserimento,
            this.ColDimensioneFile,
            this.ColNomeFile,
            this.ColTipoFileAllegato,
            this.ColDescrizioneAllegato});
            this.OlvAllegati.Dock = System.Windows.Forms.DockStyle.Fill;
            this.OlvAllegati.FullRowSelect = true;
            this.OlvAllegati.GridLines = true;
            this.OlvAllegati.HideSelection = false;
            this.OlvAllegati.Location = new System.Drawing.Point(0, 0);
            this.OlvAllegati.Margin = new System.Windows.Forms.Padding(0);
            this.OlvAllegati.Name = "OlvAllegati";
            this.OlvAllegati.ShowCommandMenuOnRightClick = true;
            this.OlvAllegati.ShowGroups = false;
            this.OlvAllegati.ShowImagesOnSubItems = true;
            this.OlvAllegati.ShowItemCountOnGroups = true;
            this.OlvAllegati.ShowItemToolTips = true;
            this.OlvAllegati.Size = new System.Drawing.Size(842, 192);
            this.OlvAllegati.SortGroupItemsByPrimaryColumn = false;
            this.OlvAllegati.TabIndex = 254;
            this.OlvAllegati.UseCellFormatEvents = true;
            this.OlvAllegati.UseCompatibleStateImageBehavior = false;
            this.OlvAllegati.View = System.Windows.Forms.View.Details;
            this.OlvAllegati.CellEditFinishing += new BrightIdeasSoftware.CellEditEventHandler(this.OlvAllegati_CellEditFinishing);
            this.OlvAllegati.CellEditStarting += new BrightIdeasSoftware.CellEditEventHandler(this.OlvAllegati_CellEditStarting);
            this.OlvAllegati.CellToolTipShowing += new System.EventHandler<BrightIdeasSoftware.ToolTipShowingEventArgs>(this.OlvAllegati_CellToolTipShowing);
            this.OlvAllegati.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(this.OlvAllegati_FormatCell);
            this.OlvAllegati.SelectionChanged += new System.EventHandler(this.OlvAllegati_SelectionChanged);
            this.OlvAllegati.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.OlvAllegati_ItemChecked);
            this.OlvAllegati.KeyDown += new System.Windows.Forms.KeyEventHandler(this.OlvAllegati_KeyDown);
            this.OlvAllegati.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.OlvAllegati_MouseDoubleClick);
            // 
            // ColDaFirmare
            // 
            this.ColDaFirmare.AspectName = "DaFirmare";
            this.ColDaFirmare.CheckBoxes = true;
            this.ColDaFirmare.HeaderCheckBox = true;
            this.ColDaFirmare.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColDaFirmare.Hideable = false;
            this.ColDaFirmare.IsEditable = false;
            this.ColDaFirmare.Text = "Va firmato";
            this.ColDaFirmare.Width = 88;
            // 
            // ColDataInserimento
            // 
            this.ColDataInserimento.AspectName = "DataInserimento";
            this.ColDataInserimento.AspectToStringFormat = "{0:dd/MM/yyyy   HH:mm:ss}";
            this.ColDataInserimento.IsEditable = false;
            this.ColDataInserimento.Text = "Data di inserimento";
            this.ColDataInserimento.Width = 125;
            // 
            // ColDimensioneFile
            // 
            this.ColDimensioneFile.AspectName = "Dimensione";
            this.ColDimensioneFile.HeaderTextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.ColDimensioneFile.IsEditable = false;
            this.ColDimensioneFile.Text = "Dimensione";
            this.ColDimensioneFile.TextAlign = System.Windows.Forms.HorizontalAlignment.Right;
            this.ColDimensioneFile.Width = 81;
            // 
            // ColNomeFile
            // 
            this.ColNomeFile.AspectName = "NomeFile";
            this.ColNomeFile.Hideable = false;
            this.ColNomeFile.IsEditable = false;
            this.ColNomeFile.MinimumWidth = 50;
            this.ColNomeFile.Text = "Nome file";
            this.ColNomeFile.Width = 250;
            // 
            // ColTipoFileAllegato
            // 
            this.ColTipoFileAllegato.AspectName = "TipoFile";
            this.ColTipoFileAllegato.MinimumWidth = 100;
            this.ColTipoFileAllegato.Text = "Tipologia";
            this.ColTipoFileAllegato.ToolTipText = "Per modificare la tipologia, cliccare sulla singola casella";
            this.ColTipoFileAllegato.Width = 185;
            // 
            // ColDescrizioneAllegato
            // 
            this.ColDescrizioneAllegato.AspectName = "Descrizione";
            this.ColDescrizioneAllegato.FillsFreeSpace = true;
            this.ColDescrizioneAllegato.MinimumWidth = 100;
            this.ColDescrizioneAllegato.Text = "Descrizione";
            this.ColDescrizioneAllegato.ToolTipText = "Per modificare la descrizione, cliccare sulla singola casella";
            this.ColDescrizioneAllegato.Width = 100;
            // 
            // PnlLblAllegatiGenerici
            // 
            PnlLblAllegatiGenerici.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            PnlLblAllegatiGenerici.Controls.Add(this.BtnRinominaAllegato);
            PnlLblAllegatiGenerici.Controls.Add(this.BtnMostraCartellaAllegato);
            PnlLblAllegatiGenerici.Controls.Add(this.BtnApriAllegato);
            PnlLblAllegatiGenerici.Controls.Add(this.BtnAddAllegato);
            PnlLblAllegatiGenerici.Controls.Add(this.BtnDelAllegato);
            PnlLblAllegatiGenerici.Controls.Add(LblAllegatiGenerici);
            PnlLblAllegatiGenerici.Dock = System.Windows.Forms.DockStyle.Fill;
            PnlLblAllegatiGenerici.Location = new System.Drawing.Point(0, 0);
            PnlLblAllegatiGenerici.Margin = new System.Windows.Forms.Padding(0);
            PnlLblAllegatiGenerici.Name = "PnlLblAllegatiGenerici";
            PnlLblAllegatiGenerici.Size = new System.Drawing.Size(842, 30);
            PnlLblAllegatiGenerici.TabIndex = 252;
            // 
            // BtnMostraCartellaAllegato
            // 
            this.BtnMostraCartellaAllegato.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnMostraCartellaAllegato.Enabled = false;
            this.BtnMostraCartellaAllegato.Image = ((System.Drawing.Image)(resources.GetObject("BtnMostraCartellaAllegato.Image")));
            this.BtnMostraCartellaAllegato.Location = new System.Drawing.Point(773, 2);
            this.BtnMostraCartellaAllegato.Name = "BtnMostraCartellaAllegato";
            this.BtnMostraCartellaAllegato.Size = new System.Drawing.Size(31, 28);
            this.BtnMostraCartellaAllegato.TabIndex = 253;
            this.BtnMostraCartellaAllegato.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Tooltip.SetToolTip(this.BtnMostraCartellaAllegato, "Mostra nella cartella");
            this.BtnMostraCartellaAllegato.UseVisualStyleBackColor = true;
            this.BtnMostraCartellaAllegato.Click += new System.EventHandler(this.BtnMostraCartellaAllegato_Click);
            // 
            // BtnApriAllegato
            // 
            this.BtnApriAllegato.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnApriAllegato.Enabled = false;
            this.BtnApriAllegato.Image = ((System.Drawing.Image)(resources.GetObject("BtnApriAllegato.Image")));
            this.BtnApriAllegato.Location = new System.Drawing.Point(739, 2);
            this.BtnApriAllegato.Name = "BtnApriAllegato";
            this.BtnApriAllegato.Size = new System.Drawing.Size(31, 28);
            this.BtnApriAllegato.TabIndex = 251;
            this.BtnApriAllegato.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Tooltip.SetToolTip(this.BtnApriAllegato, "Apri il file");
            this.BtnApriAllegato.UseVisualStyleBackColor = true;
            this.BtnApriAllegato.Click += new System.EventHandler(this.BtnApriAllegato_Click);
            // 
            // BtnAddAllegato
            // 
            this.BtnAddAllegato.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnAddAllegato.BackColor = System.Drawing.Color.Transparent;
            this.BtnAddAllegato.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnAddAllegato.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(180)))), ((int)(((byte)(0)))));
            this.BtnAddAllegato.Location = new System.Drawing.Point(671, 2);
            this.BtnAddAllegato.Name = "BtnAddAllegato";
            this.BtnAddAllegato.Size = new System.Drawing.Size(31, 28);
            this.BtnAddAllegato.TabIndex = 249;
            this.BtnAddAllegato.Text = "+";
            this.Tooltip.SetToolTip(this.BtnAddAllegato, "Aggiungi un allegato");
            this.BtnAddAllegato.UseVisualStyleBackColor = false;
            this.BtnAddAllegato.Click += new System.EventHandler(this.BtnAddAllegato_Click);
            // 
            // BtnDelAllegato
            // 
            this.BtnDelAllegato.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnDelAllegato.BackColor = System.Drawing.Color.Transparent;
            this.BtnDelAllegato.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.BtnDelAllegato.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnDelAllegato.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.BtnDelAllegato.Location = new System.Drawing.Point(705, 2);
            this.BtnDelAllegato.Margin = new System.Windows.Forms.Padding(0);
            this.BtnDelAllegato.Name = "BtnDelAllegato";
            this.BtnDelAllegato.Size = new System.Drawing.Size(31, 28);
            this.BtnDelAllegato.TabIndex = 250;
            this.BtnDelAllegato.Text = "−";
            this.Tooltip.SetToolTip(this.BtnDelAllegato, "Elimina gli allegati selezionati");
            this.BtnDelAllegato.UseVisualStyleBackColor = true;
            this.BtnDelAllegato.Click += new System.EventHandler(this.BtnDelAllegato_Click);
            // 
            // LblAllegatiGenerici
            // 
            LblAllegatiGenerici.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            LblAllegatiGenerici.Dock = System.Windows.Forms.DockStyle.Fill;
            LblAllegatiGenerici.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            LblAllegatiGenerici.ForeColor = System.Drawing.Color.Red;
            LblAllegatiGenerici.Location = new System.Drawing.Point(0, 0);
            LblAllegatiGenerici.Margin = new System.Windows.Forms.Padding(0);
            LblAllegatiGenerici.Name = "LblAllegatiGenerici";
            LblAllegatiGenerici.Size = new System.Drawing.Size(842, 30);
            LblAllegatiGenerici.TabIndex = 248;
            LblAllegatiGenerici.Text = "Allegati";
            LblAllegatiGenerici.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PnlLblRelazione
            // 
            PnlLblRelazione.BackColor = System.Drawing.Color.Maroon;
            PnlLblRelazione.Controls.Add(this.ChkAggiungiImpronta);
            PnlLblRelazione.Controls.Add(LblRelazione);
            PnlLblRelazione.Dock = System.Windows.Forms.DockStyle.Fill;
            PnlLblRelazione.Location = new System.Drawing.Point(0, 292);
            PnlLblRelazione.Margin = new System.Windows.Forms.Padding(0);
            PnlLblRelazione.Name = "PnlLblRelazione";
            PnlLblRelazione.Size = new System.Drawing.Size(842, 30);
            PnlLblRelazione.TabIndex = 250;
            // 
            // ChkAggiungiImpronta
            // 
            this.ChkAggiungiImpronta.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ChkAggiungiImpronta.AutoCheck = false;
            this.ChkAggiungiImpronta.AutoSize = true;
            this.ChkAggiungiImpronta.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            this.ChkAggiungiImpronta.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.ChkAggiungiImpronta.Location = new System.Drawing.Point(24, 7);
            this.ChkAggiungiImpronta.Name = "ChkAggiungiImpronta";
            this.ChkAggiungiImpronta.Size = new System.Drawing.Size(168, 17);
            this.ChkAggiungiImpronta.TabIndex = 257;
            this.ChkAggiungiImpronta.Text = "Inserisci impronta degli allegati";
            this.Tooltip.SetToolTip(this.ChkAggiungiImpronta, "Se selezionato inserisce in coda alla relazione l'impronta (Sha256), il riferimento temporale e la dimensione degli allegati");
            this.ChkAggiungiImpronta.UseVisualStyleBackColor = false;
            this.ChkAggiungiImpronta.CheckedChanged += new System.EventHandler(this.ChkAggiungiHash_CheckedChanged);
            this.ChkAggiungiImpronta.Click += new System.EventHandler(this.ChkAggiungiHash_Click);
            // 
            // LblRelazione
            // 
            LblRelazione.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(255)))), ((int)(((byte)(128)))));
            LblRelazione.Dock = System.Windows.Forms.DockStyle.Fill;
            LblRelazione.Font = new System.Drawing.Font("Microsoft Sans Serif", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            LblRelazione.ForeColor = System.Drawing.Color.Red;
            LblRelazione.Location = new System.Drawing.Point(0, 0);
            LblRelazione.Margin = new System.Windows.Forms.Padding(0);
            LblRelazione.Name = "LblRelazione";
            LblRelazione.Size = new System.Drawing.Size(842, 30);
            LblRelazione.TabIndex = 248;
            LblRelazione.Text = "Relazione di notificazione (Sarà firmata)";
            LblRelazione.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PnlRelazione
            // 
            PnlRelazione.BackColor = System.Drawing.Color.White;
            PnlRelazione.Controls.Add(this.BtnGeneraRelazione);
            PnlRelazione.Controls.Add(this.BtnDelRelNotif);
            PnlRelazione.Controls.Add(this.BtnApriRelazione);
            PnlRelazione.Controls.Add(this.BtnCaricaRelazione);
            PnlRelazione.Controls.Add(this.LblRelazioneNotif);
            PnlRelazione.Controls.Add(this.TxtRelazione);
            PnlRelazione.Dock = System.Windows.Forms.DockStyle.Fill;
            PnlRelazione.Location = new System.Drawing.Point(0, 322);
            PnlRelazione.Margin = new System.Windows.Forms.Padding(0);
            PnlRelazione.Name = "PnlRelazione";
            PnlRelazione.Size = new System.Drawing.Size(842, 40);
            PnlRelazione.TabIndex = 251;
            // 
            // BtnGeneraRelazione
            // 
            this.BtnGeneraRelazione.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnGeneraRelazione.Image = ((System.Drawing.Image)(resources.GetObject("BtnGeneraRelazione.Image")));
            this.BtnGeneraRelazione.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnGeneraRelazione.Location = new System.Drawing.Point(205, 7);
            this.BtnGeneraRelazione.Name = "BtnGeneraRelazione";
            this.BtnGeneraRelazione.Size = new System.Drawing.Size(75, 28);
            this.BtnGeneraRelazione.TabIndex = 252;
            this.BtnGeneraRelazione.Text = "Genera";
            this.BtnGeneraRelazione.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Tooltip.SetToolTip(this.BtnGeneraRelazione, "Genera automaticamente la relazione di notificazione");
            this.BtnGeneraRelazione.UseVisualStyleBackColor = true;
            this.BtnGeneraRelazione.Click += new System.EventHandler(this.BtnGeneraRelazione_Click);
            // 
            // BtnDelRelNotif
            // 
            this.BtnDelRelNotif.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnDelRelNotif.BackColor = System.Drawing.Color.Transparent;
            this.BtnDelRelNotif.FlatAppearance.BorderColor = System.Drawing.Color.White;
            this.BtnDelRelNotif.Font = new System.Drawing.Font("Arial", 12F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnDelRelNotif.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.BtnDelRelNotif.Location = new System.Drawing.Point(792, 10);
            this.BtnDelRelNotif.Margin = new System.Windows.Forms.Padding(0);
            this.BtnDelRelNotif.Name = "BtnDelRelNotif";
            this.BtnDelRelNotif.Size = new System.Drawing.Size(22, 22);
            this.BtnDelRelNotif.TabIndex = 251;
            this.BtnDelRelNotif.Text = "X";
            this.Tooltip.SetToolTip(this.BtnDelRelNotif, "Elimina la relazione di notificazione");
            this.BtnDelRelNotif.UseVisualStyleBackColor = true;
            this.BtnDelRelNotif.Click += new System.EventHandler(this.BtnDelRelNotif_Click);
            // 
            // BtnApriRelazione
            // 
            this.BtnApriRelazione.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnApriRelazione.Enabled = false;
            this.BtnApriRelazione.Image = ((System.Drawing.Image)(resources.GetObject("BtnApriRelazione.Image")));
            this.BtnApriRelazione.Location = new System.Drawing.Point(767, 10);
            this.BtnApriRelazione.Name = "BtnApriRelazione";
            this.BtnApriRelazione.Size = new System.Drawing.Size(22, 22);
            this.BtnApriRelazione.TabIndex = 7;
            this.BtnApriRelazione.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Tooltip.SetToolTip(this.BtnApriRelazione, "Apri il file");
            this.BtnApriRelazione.UseVisualStyleBackColor = true;
            this.BtnApriRelazione.Click += new System.EventHandler(this.BtnApriRelazione_Click);
            // 
            // BtnCaricaRelazione
            // 
            this.BtnCaricaRelazione.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnCaricaRelazione.Image = ((System.Drawing.Image)(resources.GetObject("BtnCaricaRelazione.Image")));
            this.BtnCaricaRelazione.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnCaricaRelazione.Location = new System.Drawing.Point(286, 7);
            this.BtnCaricaRelazione.Name = "BtnCaricaRelazione";
            this.BtnCaricaRelazione.Size = new System.Drawing.Size(75, 28);
            this.BtnCaricaRelazione.TabIndex = 6;
            this.BtnCaricaRelazione.Text = "Carica";
            this.BtnCaricaRelazione.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Tooltip.SetToolTip(this.BtnCaricaRelazione, "Carica una nuova relazione");
            this.BtnCaricaRelazione.UseVisualStyleBackColor = true;
            this.BtnCaricaRelazione.Click += new System.EventHandler(this.BtnCaricaRelazione_Click);
            // 
            // LblRelazioneNotif
            // 
            this.LblRelazioneNotif.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.LblRelazioneNotif.AutoSize = true;
            this.LblRelazioneNotif.Location = new System.Drawing.Point(41, 15);
            this.LblRelazioneNotif.Name = "LblRelazioneNotif";
            this.LblRelazioneNotif.Size = new System.Drawing.Size(130, 13);
            this.LblRelazioneNotif.TabIndex = 5;
            this.LblRelazioneNotif.Text = "Relazione di notificazione:\r\n";
            // 
            // TxtRelazione
            // 
            this.TxtRelazione.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.TxtRelazione.Location = new System.Drawing.Point(367, 11);
            this.TxtRelazione.Name = "TxtRelazione";
            this.TxtRelazione.ReadOnly = true;
            this.TxtRelazione.Size = new System.Drawing.Size(394, 20);
            this.TxtRelazione.TabIndex = 3;
            this.TxtRelazione.TabStop = false;
            this.TxtRelazione.TextChanged += new System.EventHandler(this.TxtRelazione_TextChanged);
            // 
            // PnlBottom
            // 
            this.PnlBottom.BackColor = System.Drawing.Color.White;
            this.PnlBottom.Controls.Add(this.CmbFirmatario);
            this.PnlBottom.Controls.Add(this.LblFirmatario);
            this.PnlBottom.Controls.Add(this.CmbMittente);
            this.PnlBottom.Controls.Add(this.LblMittente);
            this.PnlBottom.Controls.Add(this.BtnChiudi);
            this.PnlBottom.Controls.Add(this.BtnInviaEmail);
            this.PnlBottom.Controls.Add(this.TxtFirmatario);
            this.PnlBottom.Controls.Add(this.TxtMittente);
            this.PnlBottom.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlBottom.Location = new System.Drawing.Point(0, 647);
            this.PnlBottom.Margin = new System.Windows.Forms.Padding(0);
            this.PnlBottom.Name = "PnlBottom";
            this.PnlBottom.Size = new System.Drawing.Size(844, 65);
            this.PnlBottom.TabIndex = 251;
            // 
            // CmbFirmatario
            // 
            this.CmbFirmatario.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.CmbFirmatario.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbFirmatario.DropDownWidth = 450;
            this.CmbFirmatario.Location = new System.Drawing.Point(130, 9);
            this.CmbFirmatario.Name = "CmbFirmatario";
            this.CmbFirmatario.Size = new System.Drawing.Size(396, 21);
            this.CmbFirmatario.TabIndex = 22;
            this.CmbFirmatario.SelectedIndexChanged += new System.EventHandler(this.CmbFirmatario_SelectedIndexChanged);
            this.CmbFirmatario.SelectionChangeCommitted += new System.EventHandler(this.CmbFirmatario_SelectionChangeCommitted);
            // 
            // LblFirmatario
            // 
            this.LblFirmatario.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.LblFirmatario.AutoSize = true;
            this.LblFirmatario.Location = new System.Drawing.Point(28, 12);
            this.LblFirmatario.Name = "LblFirmatario";
            this.LblFirmatario.Size = new System.Drawing.Size(55, 13);
            this.LblFirmatario.TabIndex = 21;
            this.LblFirmatario.Text = "Firmatario:";
            // 
            // CmbMittente
            // 
            this.CmbMittente.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.CmbMittente.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbMittente.DropDownWidth = 450;
            this.CmbMittente.Location = new System.Drawing.Point(130, 36);
            this.CmbMittente.Name = "CmbMittente";
            this.CmbMittente.Size = new System.Drawing.Size(396, 21);
            this.CmbMittente.TabIndex = 20;
            this.CmbMittente.SelectedIndexChanged += new System.EventHandler(this.CmbMittente_SelectedIndexChanged);
            this.CmbMittente.SelectionChangeCommitted += new System.EventHandler(this.CmbMittente_SelectionChangeCommitted);
            // 
            // LblMittente
            // 
            this.LblMittente.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.LblMittente.AutoSize = true;
            this.LblMittente.Location = new System.Drawing.Point(28, 36);
            this.LblMittente.Name = "LblMittente";
            this.LblMittente.Size = new System.Drawing.Size(92, 13);
            this.LblMittente.TabIndex = 9;
            this.LblMittente.Text = "Email del mittente:";
            // 
            // BtnChiudi
            // 
            this.BtnChiudi.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnChiudi.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnChiudi.Image = ((System.Drawing.Image)(resources.GetObject("BtnChiudi.Image")));
            this.BtnChiudi.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnChiudi.Location = new System.Drawing.Point(574, 12);
            this.BtnChiudi.Name = "BtnChiudi";
            this.BtnChiudi.Size = new System.Drawing.Size(111, 44);
            this.BtnChiudi.TabIndex = 8;
            this.BtnChiudi.Text = "CHIUDI";
            this.BtnChiudi.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnChiudi.UseVisualStyleBackColor = true;
            this.BtnChiudi.Click += new System.EventHandler(this.BtnChiudi_Click);
            // 
            // BtnInviaEmail
            // 
            this.BtnInviaEmail.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnInviaEmail.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.BtnInviaEmail.Image = ((System.Drawing.Image)(resources.GetObject("BtnInviaEmail.Image")));
            this.BtnInviaEmail.ImageAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnInviaEmail.Location = new System.Drawing.Point(689, 12);
            this.BtnInviaEmail.Name = "BtnInviaEmail";
            this.BtnInviaEmail.Size = new System.Drawing.Size(111, 44);
            this.BtnInviaEmail.TabIndex = 7;
            this.BtnInviaEmail.Text = "INVIA";
            this.BtnInviaEmail.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnInviaEmail.UseVisualStyleBackColor = true;
            this.BtnInviaEmail.Click += new System.EventHandler(this.BtnInviaEmail_Click);
            // 
            // TxtFirmatario
            // 
            this.TxtFirmatario.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.TxtFirmatario.Location = new System.Drawing.Point(130, 9);
            this.TxtFirmatario.Name = "TxtFirmatario";
            this.TxtFirmatario.ReadOnly = true;
            this.TxtFirmatario.Size = new System.Drawing.Size(396, 20);
            this.TxtFirmatario.TabIndex = 23;
            this.TxtFirmatario.Visible = false;
            // 
            // TxtMittente
            // 
            this.TxtMittente.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.TxtMittente.Location = new System.Drawing.Point(130, 36);
            this.TxtMittente.Name = "TxtMittente";
            this.TxtMittente.ReadOnly = true;
            this.TxtMittente.Size = new System.Drawing.Size(396, 20);
            this.TxtMittente.TabIndex = 24;
            this.TxtMittente.Visible = false;
            // 
            // PnlDimensioneBusta
            // 
            this.PnlDimensioneBusta.BackColor = System.Drawing.Color.White;
            this.PnlDimensioneBusta.Controls.Add(this.TxtOggettoMail);
            this.PnlDimensioneBusta.Controls.Add(this.ChkAllegaFileInChiaro);
            this.PnlDimensioneBusta.Controls.Add(this.ChkOggettoMail);
            this.PnlDimensioneBusta.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlDimensioneBusta.Location = new System.Drawing.Point(0, 567);
            this.PnlDimensioneBusta.Margin = new System.Windows.Forms.Padding(0);
            this.PnlDimensioneBusta.Name = "PnlDimensioneBusta";
            this.PnlDimensioneBusta.Size = new System.Drawing.Size(844, 35);
            this.PnlDimensioneBusta.TabIndex = 265;
            // 
            // TxtOggettoMail
            // 
            this.TxtOggettoMail.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.TxtOggettoMail.Enabled = false;
            this.TxtOggettoMail.Location = new System.Drawing.Point(740, 9);
            this.TxtOggettoMail.MaxLength = 100;
            this.TxtOggettoMail.Name = "TxtOggettoMail";
            this.TxtOggettoMail.Size = new System.Drawing.Size(101, 20);
            this.TxtOggettoMail.TabIndex = 39;
            this.TxtOggettoMail.Leave += new System.EventHandler(this.TxtOggettoMail_Leave);
            // 
            // ChkAllegaFileInChiaro
            // 
            this.ChkAllegaFileInChiaro.AutoSize = true;
            this.ChkAllegaFileInChiaro.CheckAlign = System.Drawing.ContentAlignment.TopLeft;
            this.ChkAllegaFileInChiaro.Location = new System.Drawing.Point(5, 12);
            this.ChkAllegaFileInChiaro.Name = "ChkAllegaFileInChiaro";
            this.ChkAllegaFileInChiaro.Size = new System.Drawing.Size(327, 17);
            this.ChkAllegaFileInChiaro.TabIndex = 25;
            this.ChkAllegaFileInChiaro.Text = "Se l'allegato viene firmato, allega alla busta anche il file in chiaro";
            this.ChkAllegaFileInChiaro.UseVisualStyleBackColor = true;
            this.ChkAllegaFileInChiaro.CheckedChanged += new System.EventHandler(this.ChkAllegaFileInChiaro_CheckedChanged);
            // 
            // ChkOggettoMail
            // 
            this.ChkOggettoMail.AutoSize = true;
            this.ChkOggettoMail.CheckAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.ChkOggettoMail.Location = new System.Drawing.Point(376, 11);
            this.ChkOggettoMail.Name = "ChkOggettoMail";
            this.ChkOggettoMail.Size = new System.Drawing.Size(337, 17);
            this.ChkOggettoMail.TabIndex = 25;
            this.ChkOggettoMail.Text = "Testo da inserire nel campo oggetto oltre all’elemento obbligatorio:";
            this.Tooltip.SetToolTip(this.ChkOggettoMail, "Permette di aggiungere in fondo all'oggetto della mail un breve testo personalizzato\r\n");
            this.ChkOggettoMail.UseVisualStyleBackColor = true;
            this.ChkOggettoMail.CheckedChanged += new System.EventHandler(this.ChkOggettoMail_CheckedChanged);
            // 
            // ErrorProvider
            // 
            this.ErrorProvider.ContainerControl = this;
            // 
            // BtnRinominaAllegato
            // 
            this.BtnRinominaAllegato.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnRinominaAllegato.Enabled = false;
            this.BtnRinominaAllegato.Image = ((System.Drawing.Image)(resources.GetObject("BtnRinominaAllegato.Image")));
            this.BtnRinominaAllegato.Location = new System.Drawing.Point(805, 2);
            this.BtnRinominaAllegato.Name = "BtnRinominaAllegato";
            this.BtnRinominaAllegato.Size = new System.Drawing.Size(31, 28);
            this.BtnRinominaAllegato.TabIndex = 254;
            this.BtnRinominaAllegato.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.Tooltip.SetToolTip(this.BtnRinominaAllegato, "Rinomina allegato");
            this.BtnRinominaAllegato.UseVisualStyleBackColor = true;
            this.BtnRinominaAllegato.Click += new System.EventHandler(this.BtnRinominaAllegato_Click);
            // 
            // FormNotificazionePEC
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.SystemColors.Window;
            this.ClientSize = new System.Drawing.Size(844, 712);
            this.Controls.Add(TlpMain);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(860, 748);
            this.Name = "FormNotificazionePEC";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Notificazione a mezzo P.E.C.";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormNotificazionePEC_FormClosing);
            this.SizeChanged += new System.EventHandler(this.FormNotificazionePEC_SizeChanged);
            TlpMain.ResumeLayout(false);
            this.PnlDimensione.ResumeLayout(false);
            SplitContainer.Panel1.ResumeLayout(false);
            SplitContainer.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(SplitContainer)).EndInit();
            SplitContainer.ResumeLayout(false);
            TlpDestinatari.ResumeLayout(false);
            this.PnlOlvDestinatari.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OlvDestinatari)).EndInit();
            PnlLblDestinatari.ResumeLayout(false);
            TlpAllegati.ResumeLayout(false);
            this.PnlProcura.ResumeLayout(false);
            this.PnlProcura.PerformLayout();
            PnlLblProcura.ResumeLayout(false);
            PnlLblProcura.PerformLayout();
            PnlOlvAllegati.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.OlvAllegati)).EndInit();
            PnlLblAllegatiGenerici.ResumeLayout(false);
            PnlLblRelazione.ResumeLayout(false);
            PnlLblRelazione.PerformLayout();
            PnlRelazione.ResumeLayout(false);
            PnlRelazione.PerformLayout();
            this.PnlBottom.ResumeLayout(false);
            this.PnlBottom.PerformLayout();
            this.PnlDimensioneBusta.ResumeLayout(false);
            this.PnlDimensioneBusta.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.ErrorProvider)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.ToolTip Tooltip;
        /// <summary>
        /// Internal, so other types in the assembly can reach the signer and sender combos.
        /// </summary>
        internal System.Windows.Forms.ComboBox CmbFirmatario;
        internal System.Windows.Forms.ComboBox CmbMittente;
        private System.Windows.Forms.Button BtnChiudi;
        private System.Windows.Forms.Button BtnInviaEmail;
        private System.Windows.Forms.Button BtnAddDestinatari;
        private System.Windows.Forms.Button BtnDelDestinatari;
        internal BrightIdeasSoftware.ObjectListView OlvAllegati;
        private System.Windows.Forms.Button BtnAddAllegato;
        private System.Windows.Forms.Button BtnDelAllegato;
        private System.Windows.Forms.Button BtnCaricaRelazione;
        /// <summary>
        /// Read-only; its text doubles as the test for whether a relazione is present.
        /// </summary>
        private System.Windows.Forms.TextBox TxtRelazione;
        private System.Windows.Forms.Label LblRelazioneNotif;
        private System.Windows.Forms.Panel PnlBottom;
        private System.Windows.Forms.Label LblFirmatario;
        private System.Windows.Forms.Label LblMittente;
        private System.Windows.Forms.Button BtnApriRelazione;
        private BrightIdeasSoftware.OLVColumn ColDaFirmare;
        private System.Windows.Forms.Button BtnApriAllegato;
        private System.Windows.Forms.TextBox TxtFirmatario;
        private System.Windows.Forms.TextBox TxtMittente;
        private System.Windows.Forms.Button BtnDelRelNotif;
        private System.Windows.Forms.Panel PnlDimensioneBusta;
        private System.Windows.Forms.Label LblDimensioneBusta;
        private System.Windows.Forms.ErrorProvider ErrorProvider;
        private System.Windows.Forms.TextBox TxtOggettoMail;
        private System.Windows.Forms.CheckBox ChkOggettoMail;
        private System.Windows.Forms.CheckBox ChkAllegaFileInChiaro;
        internal BrightIdeasSoftware.ObjectListView OlvDestinatari;
        private BrightIdeasSoftware.OLVColumn ColCognomeDest;
        private BrightIdeasSoftware.OLVColumn ColRegistroPecDest;
        private BrightIdeasSoftware.OLVColumn ColDataMailDiConsegna;
        private BrightIdeasSoftware.OLVColumn ColStatoConsegna;
        private System.Windows.Forms.Panel PnlOlvDestinatari;
        private System.Windows.Forms.Button BtnDelProcura;
        private System.Windows.Forms.Button BtnApriProcura;
        private System.Windows.Forms.Button BtnCaricaProcura;
        private System.Windows.Forms.TextBox TxtProcura;
        /// <summary>
        /// Designed with Format Short. The code switches it to Custom to show a blank date.
        /// </summary>
        private System.Windows.Forms.DateTimePicker DtpDataConferimentoProcura;
        /// <summary>
        /// AutoCheck is off in the designer, so its Click handler sets Checked itself.
        /// </summary>
        private System.Windows.Forms.CheckBox ChkEscludiProcura;
        private System.Windows.Forms.Label LblDataConferimento;
        private System.Windows.Forms.Panel PnlProcura;
        private System.Windows.Forms.Button BtnGeneraRelazione;
        private BrightIdeasSoftware.OLVColumn ColCF;
        private BrightIdeasSoftware.OLVColumn ColPIva;
        private BrightIdeasSoftware.OLVColumn ColDomiciliatario;
        private System.Windows.Forms.Button BtnModDestinatari;
        /// <summary>
        /// AutoCheck is also off here; ChkAggiungiHash_Click sets Checked.
        /// </summary>
        private System.Windows.Forms.CheckBox ChkAggiungiImpronta;
        private System.Windows.Forms.Button BtnMostraCartellaAllegato;
        private BrightIdeasSoftware.OLVColumn ColNome;
        private BrightIdeasSoftware.OLVColumn ColEmail;
        private BrightIdeasSoftware.OLVColumn ColDataVerificaPecDest;
        private BrightIdeasSoftware.OLVColumn ColDataInserimento;
        private BrightIdeasSoftware.OLVColumn ColDimensioneFile;
        private BrightIdeasSoftware.OLVColumn ColNomeFile;
        private BrightIdeasSoftware.OLVColumn ColTipoFileAllegato;
        private BrightIdeasSoftware.OLVColumn ColDescrizioneAllegato;
        private System.Windows.Forms.Panel PnlDimensione;
        private System.Windows.Forms.Label LblAvvisoDimensione;
        private System.Windows.Forms.RadioButton rbDaNonFirmareDigitalmente;
        /// <summary>
        /// Checked by default, so a notice without a procura shows "da firmare".
        /// </summary>
        private System.Windows.Forms.RadioButton rbDaFirmareDigitalmente;
        private System.Windows.Forms.Button BtnRinominaAllegato;
    }
}
