namespace PolisWeb
{
    partial class FormImpostazioni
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

        #region Codice generato da Progettazione Windows Form

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.GroupBox groupBox3;
            System.Windows.Forms.GroupBox groupBox2;
            System.Windows.Forms.Label Label36;
            System.Windows.Forms.GroupBox groupBox1;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormImpostazioni));
            this.CK_PartiAggiornaEsistenti = new System.Windows.Forms.CheckBox();
            this.CK_PartiAggiungiNuove = new System.Windows.Forms.CheckBox();
            this.CK_PartiScollegaNonEsistenti = new System.Windows.Forms.CheckBox();
            this.CK_ForoSezione = new System.Windows.Forms.CheckBox();
            this.CK_ForoGiudice = new System.Windows.Forms.CheckBox();
            this.CK_PraticaValore = new System.Windows.Forms.CheckBox();
            this.CK_PraticaOggetto = new System.Windows.Forms.CheckBox();
            this.CK_PraticaStato = new System.Windows.Forms.CheckBox();
            this.CK_PraticaTitolare = new System.Windows.Forms.CheckBox();
            this.ColCodiceFisc = new System.Windows.Forms.ColumnHeader();
            this.B_Salva = new System.Windows.Forms.Button();
            this.B_Annulla = new System.Windows.Forms.Button();
            this.LV_Cert = new System.Windows.Forms.ListView();
            this.ColSocietà = new System.Windows.Forms.ColumnHeader();
            this.ColDataEmissione = new System.Windows.Forms.ColumnHeader();
            this.ColDataScadenza = new System.Windows.Forms.ColumnHeader();
            this.ColNumeroSerie = new System.Windows.Forms.ColumnHeader();
            this.label2 = new System.Windows.Forms.Label();
            this.B_TestCertificate = new System.Windows.Forms.Button();
            this.GpbCertificato = new System.Windows.Forms.GroupBox();
            this.BtnAggiornaCertificati = new System.Windows.Forms.Button();
            this.CK_RichiediDatiClienti = new System.Windows.Forms.CheckBox();
            this.CK_RichiediDatiControparti = new System.Windows.Forms.CheckBox();
            this.CK_Incarichi = new System.Windows.Forms.CheckBox();
            this.GpbSiecic = new System.Windows.Forms.GroupBox();
            this.label6 = new System.Windows.Forms.Label();
            this.CK_Pendenze = new System.Windows.Forms.CheckBox();
            this.CK_StatoPassivo = new System.Windows.Forms.CheckBox();
            this.CK_Lotti = new System.Windows.Forms.CheckBox();
            this.CK_Libretti = new System.Windows.Forms.CheckBox();
            this.CK_Spese = new System.Windows.Forms.CheckBox();
            this.CK_Insinuazioni = new System.Windows.Forms.CheckBox();
            this.CK_BeniImmobili = new System.Windows.Forms.CheckBox();
            this.CK_BeniMobili = new System.Windows.Forms.CheckBox();
            this.GpbScadenze = new System.Windows.Forms.GroupBox();
            this.nudGiorniPreavviso = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.GpbImport = new System.Windows.Forms.GroupBox();
            this.label5 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.Tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.EP_ErrorProvider = new System.Windows.Forms.ErrorProvider(this.components);
            this.C_Avvocati = new DevComponents.DotNetBar.Controls.ComboBoxEx();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.RbDecisioneManuale = new System.Windows.Forms.RadioButton();
            this.RbDecisioneAutomatica = new System.Windows.Forms.RadioButton();
            groupBox3 = new System.Windows.Forms.GroupBox();
            groupBox2 = new System.Windows.Forms.GroupBox();
            Label36 = new System.Windows.Forms.Label();
            groupBox1 = new System.Windows.Forms.GroupBox();
            groupBox3.SuspendLayout();
            groupBox2.SuspendLayout();
            groupBox1.SuspendLayout();
            this.GpbCertificato.SuspendLayout();
            this.GpbSiecic.SuspendLayout();
            this.GpbScadenze.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudGiorniPreavviso)).BeginInit();
            this.GpbImport.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EP_ErrorProvider)).BeginInit();
            this.groupBox4.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox3
            // 
            groupBox3.Controls.Add(this.CK_PartiAggiornaEsistenti);
            groupBox3.Controls.Add(this.CK_PartiAggiungiNuove);
            groupBox3.Controls.Add(this.CK_PartiScollegaNonEsistenti);
            groupBox3.Location = new System.Drawing.Point(22, 141);
            groupBox3.Name = "groupBox3";
            groupBox3.Size = new System.Drawing.Size(458, 90);
            groupBox3.TabIndex = 47;
            groupBox3.TabStop = false;
            groupBox3.Text = "Parti legate alla pratica";
            // 
            // CK_PartiAggiornaEsistenti
            // 
            this.CK_PartiAggiornaEsistenti.AutoSize = true;
            this.CK_PartiAggiornaEsistenti.Location = new System.Drawing.Point(18, 66);
            this.CK_PartiAggiornaEsistenti.Name = "CK_PartiAggiornaEsistenti";
            this.CK_PartiAggiornaEsistenti.Size = new System.Drawing.Size(229, 18);
            this.CK_PartiAggiornaEsistenti.TabIndex = 53;
            this.CK_PartiAggiornaEsistenti.Text = "Aggiorna dati anagrafici parti esistenti";
            this.Tooltip.SetToolTip(this.CK_PartiAggiornaEsistenti, "Se selezionata, i dati anagrafici delle parti collegate alle pratiche potrebbero essere modificati");
            this.CK_PartiAggiornaEsistenti.UseVisualStyleBackColor = true;
            this.CK_PartiAggiornaEsistenti.CheckedChanged += new System.EventHandler(this.ImpostazioniPoliswebCheckedChanged);
            // 
            // CK_PartiAggiungiNuove
            // 
            this.CK_PartiAggiungiNuove.AutoSize = true;
            this.CK_PartiAggiungiNuove.Location = new System.Drawing.Point(18, 44);
            this.CK_PartiAggiungiNuove.Name = "CK_PartiAggiungiNuove";
            this.CK_PartiAggiungiNuove.Size = new System.Drawing.Size(370, 18);
            this.CK_PartiAggiungiNuove.TabIndex = 52;
            this.CK_PartiAggiungiNuove.Text = "Aggiungi le parti trovate nel polisweb non presenti nella pratica\r\n";
            this.Tooltip.SetToolTip(this.CK_PartiAggiungiNuove, "Se selezionata, le parti legate al fascicolo polisweb che non compaiono tra le parti della pratica verranno aggiunte ad essa\r\n");
            this.CK_PartiAggiungiNuove.UseVisualStyleBackColor = true;
            this.CK_PartiAggiungiNuove.CheckedChanged += new System.EventHandler(this.ImpostazioniPoliswebCheckedChanged);
            // 
            // CK_PartiScollegaNonEsistenti
            // 
            this.CK_PartiScollegaNonEsistenti.AutoSize = true;
            this.CK_PartiScollegaNonEsistenti.Location = new System.Drawing.Point(18, 21);
            this.CK_PartiScollegaNonEsistenti.Name = "CK_PartiScollegaNonEsistenti";
            this.CK_PartiScollegaNonEsistenti.Size = new System.Drawing.Size(322, 18);
            this.CK_PartiScollegaNonEsistenti.TabIndex = 51;
            this.CK_PartiScollegaNonEsistenti.Text = "Scollega dalla pratica le parti non presenti nel polisweb";
            this.Tooltip.SetToolTip(this.CK_PartiScollegaNonEsistenti, "Se selezionata, le parti che non compaiono nel fascicolo polisweb ma che sono legate alla pratica verranno scollegate da essa");
            this.CK_PartiScollegaNonEsistenti.UseVisualStyleBackColor = true;
            this.CK_PartiScollegaNonEsistenti.CheckedChanged += new System.EventHandler(this.ImpostazioniPoliswebCheckedChanged);
            // 
            // groupBox2
            // 
            groupBox2.Controls.Add(Label36);
            groupBox2.Controls.Add(this.CK_ForoSezione);
            groupBox2.Controls.Add(this.CK_ForoGiudice);
            groupBox2.Location = new System.Drawing.Point(22, 233);
            groupBox2.Name = "groupBox2";
            groupBox2.Size = new System.Drawing.Size(458, 76);
            groupBox2.TabIndex = 46;
            groupBox2.TabStop = false;
            groupBox2.Text = "Foro collegato alla pratica";
            // 
            // Label36
            // 
            Label36.Font = new System.Drawing.Font("Segoe UI Semibold", 8.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            Label36.ForeColor = System.Drawing.Color.Red;
            Label36.Location = new System.Drawing.Point(243, 6);
            Label36.Name = "Label36";
            Label36.Size = new System.Drawing.Size(224, 70);
            Label36.TabIndex = 51;
            Label36.Text = "NOTA invisibile per programmatori: \r\nSe si modifica il testo o il tooltip di una di queste checkBox, eseguire le stesse modifiche in UC_Dettaglio pratica -> Tab Impostazioni polisweb!!!";
            Label36.Visible = false;
            // 
            // CK_ForoSezione
            // 
            this.CK_ForoSezione.AutoSize = true;
            this.CK_ForoSezione.Location = new System.Drawing.Point(18, 46);
            this.CK_ForoSezione.Name = "CK_ForoSezione";
            this.CK_ForoSezione.Size = new System.Drawing.Size(195, 18);
            this.CK_ForoSezione.TabIndex = 50;
            this.CK_ForoSezione.Text = "Consenti sovrascrittura Sezione";
            this.Tooltip.SetToolTip(this.CK_ForoSezione, "Se selezionata, la sezione del Foro potrebbe essere modificata\r\n");
            this.CK_ForoSezione.UseVisualStyleBackColor = true;
            // 
            // CK_ForoGiudice
            // 
            this.CK_ForoGiudice.AutoSize = true;
            this.CK_ForoGiudice.Location = new System.Drawing.Point(18, 23);
            this.CK_ForoGiudice.Name = "CK_ForoGiudice";
            this.CK_ForoGiudice.Size = new System.Drawing.Size(192, 18);
            this.CK_ForoGiudice.TabIndex = 49;
            this.CK_ForoGiudice.Text = "Consenti sovrascrittura Giudice";
            this.Tooltip.SetToolTip(this.CK_ForoGiudice, "Se selezionata, il giudice del Foro potrebbe essere modificato");
            this.CK_ForoGiudice.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            groupBox1.Controls.Add(this.CK_PraticaValore);
            groupBox1.Controls.Add(this.CK_PraticaOggetto);
            groupBox1.Controls.Add(this.CK_PraticaStato);
            groupBox1.Controls.Add(this.CK_PraticaTitolare);
            groupBox1.Location = new System.Drawing.Point(22, 69);
            groupBox1.Name = "groupBox1";
            groupBox1.Size = new System.Drawing.Size(458, 70);
            groupBox1.TabIndex = 45;
            groupBox1.TabStop = false;
            groupBox1.Text = "Anagrafica della pratica";
            // 
            // CK_PraticaValore
            // 
            this.CK_PraticaValore.AutoSize = true;
            this.CK_PraticaValore.Location = new System.Drawing.Point(232, 44);
            this.CK_PraticaValore.Name = "CK_PraticaValore";
            this.CK_PraticaValore.Size = new System.Drawing.Size(187, 18);
            this.CK_PraticaValore.TabIndex = 48;
            this.CK_PraticaValore.Text = "Consenti sovrascrittura Valore";
            this.Tooltip.SetToolTip(this.CK_PraticaValore, "Se selezionata, il valore della pratica potrebbe essere modificato");
            this.CK_PraticaValore.UseVisualStyleBackColor = true;
            // 
            // CK_PraticaOggetto
            // 
            this.CK_PraticaOggetto.AutoSize = true;
            this.CK_PraticaOggetto.Location = new System.Drawing.Point(232, 21);
            this.CK_PraticaOggetto.Name = "CK_PraticaOggetto";
            this.CK_PraticaOggetto.Size = new System.Drawing.Size(200, 18);
            this.CK_PraticaOggetto.TabIndex = 47;
            this.CK_PraticaOggetto.Text = "Consenti sovrascrittura Oggetto";
            this.Tooltip.SetToolTip(this.CK_PraticaOggetto, "Se selezionata, l'oggetto della pratica potrebbe essere modificato");
            this.CK_PraticaOggetto.UseVisualStyleBackColor = true;
            // 
            // CK_PraticaStato
            // 
            this.CK_PraticaStato.AutoSize = true;
            this.CK_PraticaStato.Location = new System.Drawing.Point(18, 44);
            this.CK_PraticaStato.Name = "CK_PraticaStato";
            this.CK_PraticaStato.Size = new System.Drawing.Size(183, 18);
            this.CK_PraticaStato.TabIndex = 46;
            this.CK_PraticaStato.Text = "Consenti sovrascrittura Stato";
            this.Tooltip.SetToolTip(this.CK_PraticaStato, "Se selezionata, lo stato della pratica potrebbe essere modificato");
            this.CK_PraticaStato.UseVisualStyleBackColor = true;
            // 
            // CK_PraticaTitolare
            // 
            this.CK_PraticaTitolare.AutoSize = true;
            this.CK_PraticaTitolare.Location = new System.Drawing.Point(18, 21);
            this.CK_PraticaTitolare.Name = "CK_PraticaTitolare";
            this.CK_PraticaTitolare.Size = new System.Drawing.Size(194, 18);
            this.CK_PraticaTitolare.TabIndex = 45;
            this.CK_PraticaTitolare.Text = "Consenti sovrascrittura Titolare";
            this.Tooltip.SetToolTip(this.CK_PraticaTitolare, "Se selezionata, il titolare della pratica verrà sostituito con l'utente loggato\r\n");
            this.CK_PraticaTitolare.UseVisualStyleBackColor = true;
            // 
            // ColCodiceFisc
            // 
            this.ColCodiceFisc.Text = "Codice fiscale Soggetto";
            this.ColCodiceFisc.Width = 178;
            // 
            // B_Salva
            // 
            this.B_Salva.Location = new System.Drawing.Point(337, 585);
            this.B_Salva.Name = "B_Salva";
            this.B_Salva.Size = new System.Drawing.Size(95, 34);
            this.B_Salva.TabIndex = 30;
            this.B_Salva.Text = "Salva";
            this.B_Salva.UseVisualStyleBackColor = true;
            this.B_Salva.Click += new System.EventHandler(this.B_Salva_Click);
            // 
            // B_Annulla
            // 
            this.B_Annulla.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.B_Annulla.Location = new System.Drawing.Point(459, 585);
            this.B_Annulla.Name = "B_Annulla";
            this.B_Annulla.Size = new System.Drawing.Size(95, 34);
            this.B_Annulla.TabIndex = 40;
            this.B_Annulla.Text = "Annulla";
            this.B_Annulla.UseVisualStyleBackColor = true;
            this.B_Annulla.Click += new System.EventHandler(this.B_Annulla_Click);
            // 
            // LV_Cert
            // 
            this.LV_Cert.Activation = System.Windows.Forms.ItemActivation.OneClick;
            this.LV_Cert.AllowColumnReorder = true;
            this.LV_Cert.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.LV_Cert.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColCodiceFisc,
            this.ColSocietà,
            this.ColDataEmissione,
            this.ColDataScadenza,
            this.ColNumeroSerie});
            this.LV_Cert.FullRowSelect = true;
            this.LV_Cert.GridLines = true;
            this.LV_Cert.HeaderStyle = System.Windows.Forms.ColumnHeaderStyle.Nonclickable;
            this.LV_Cert.HideSelection = false;
            this.LV_Cert.Location = new System.Drawing.Point(10, 19);
            this.LV_Cert.MultiSelect = false;
            this.LV_Cert.Name = "LV_Cert";
            this.LV_Cert.Size = new System.Drawing.Size(685, 118);
            this.LV_Cert.TabIndex = 1;
            this.LV_Cert.UseCompatibleStateImageBehavior = false;
            this.LV_Cert.View = System.Windows.Forms.View.Details;
            // 
            // ColSocietà
            // 
            this.ColSocietà.Text = "Società emittente";
            this.ColSocietà.Width = 123;
            // 
            // ColDataEmissione
            // 
            this.ColDataEmissione.Text = "Data di emissione";
            this.ColDataEmissione.Width = 110;
            // 
            // ColDataScadenza
            // 
            this.ColDataScadenza.Text = "Data di scadenza";
            this.ColDataScadenza.Width = 107;
            // 
            // ColNumeroSerie
            // 
            this.ColNumeroSerie.Text = "Numero di serie";
            this.ColNumeroSerie.Width = 117;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(202, 13);
            this.label2.Margin = new System.Windows.Forms.Padding(3);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(225, 14);
            this.label2.TabIndex = 4;
            this.label2.Text = "Utilizza le impostazioni di questo utente:";
            // 
            // B_TestCertificate
            // 
            this.B_TestCertificate.Image = ((System.Drawing.Image)(resources.GetObject("B_TestCertificate.Image")));
            this.B_TestCertificate.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.B_TestCertificate.Location = new System.Drawing.Point(711, 65);
            this.B_TestCertificate.Name = "B_TestCertificate";
            this.B_TestCertificate.Size = new System.Drawing.Size(135, 37);
            this.B_TestCertificate.TabIndex = 25;
            this.B_TestCertificate.Text = "Test certificato";
            this.B_TestCertificate.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.B_TestCertificate.UseVisualStyleBackColor = true;
            this.B_TestCertificate.Click += new System.EventHandler(this.B_TestCertificate_Click);
            // 
            // GpbCertificato
            // 
            this.GpbCertificato.Controls.Add(this.BtnAggiornaCertificati);
            this.GpbCertificato.Controls.Add(this.LV_Cert);
            this.GpbCertificato.Controls.Add(this.B_TestCertificate);
            this.GpbCertificato.Controls.Add(this.CK_RichiediDatiClienti);
            this.GpbCertificato.Controls.Add(this.CK_RichiediDatiControparti);
            this.GpbCertificato.Location = new System.Drawing.Point(11, 41);
            this.GpbCertificato.Name = "GpbCertificato";
            this.GpbCertificato.Size = new System.Drawing.Size(863, 147);
            this.GpbCertificato.TabIndex = 41;
            this.GpbCertificato.TabStop = false;
            this.GpbCertificato.Text = "Certificato da usare";
            // 
            // BtnAggiornaCertificati
            // 
            this.BtnAggiornaCertificati.Image = ((System.Drawing.Image)(resources.GetObject("BtnAggiornaCertificati.Image")));
            this.BtnAggiornaCertificati.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnAggiornaCertificati.Location = new System.Drawing.Point(711, 19);
            this.BtnAggiornaCertificati.Margin = new System.Windows.Forms.Padding(2);
            this.BtnAggiornaCertificati.Name = "BtnAggiornaCertificati";
            this.BtnAggiornaCertificati.Size = new System.Drawing.Size(135, 36);
            this.BtnAggiornaCertificati.TabIndex = 53;
            this.BtnAggiornaCertificati.Text = "Aggiorna elenco";
            this.BtnAggiornaCertificati.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.Tooltip.SetToolTip(this.BtnAggiornaCertificati, "Aggiorna l'elenco dei Certificati");
            this.BtnAggiornaCertificati.UseVisualStyleBackColor = true;
            this.BtnAggiornaCertificati.Click += new System.EventHandler(this.BtnAggiornaCertificati_Click);
            // 
            // CK_RichiediDatiClienti
            // 
            this.CK_RichiediDatiClienti.AutoSize = true;
            this.CK_RichiediDatiClienti.Location = new System.Drawing.Point(758, 119);
            this.CK_RichiediDatiClienti.Name = "CK_RichiediDatiClienti";
            this.CK_RichiediDatiClienti.Size = new System.Drawing.Size(125, 18);
            this.CK_RichiediDatiClienti.TabIndex = 51;
            this.CK_RichiediDatiClienti.Text = "Richiedi dati clienti";
            this.CK_RichiediDatiClienti.UseVisualStyleBackColor = true;
            this.CK_RichiediDatiClienti.Visible = false;
            // 
            // CK_RichiediDatiControparti
            // 
            this.CK_RichiediDatiControparti.AutoSize = true;
            this.CK_RichiediDatiControparti.Location = new System.Drawing.Point(701, 119);
            this.CK_RichiediDatiControparti.Name = "CK_RichiediDatiControparti";
            this.CK_RichiediDatiControparti.Size = new System.Drawing.Size(154, 18);
            this.CK_RichiediDatiControparti.TabIndex = 52;
            this.CK_RichiediDatiControparti.Text = "Richiedi dati controparti";
            this.CK_RichiediDatiControparti.UseVisualStyleBackColor = true;
            this.CK_RichiediDatiControparti.Visible = false;
            // 
            // CK_Incarichi
            // 
            this.CK_Incarichi.Location = new System.Drawing.Point(17, 88);
            this.CK_Incarichi.Name = "CK_Incarichi";
            this.CK_Incarichi.Size = new System.Drawing.Size(191, 18);
            this.CK_Incarichi.TabIndex = 45;
            this.CK_Incarichi.Text = "Scarica elenco Incarichi";
            this.CK_Incarichi.UseVisualStyleBackColor = true;
            // 
            // GpbSiecic
            // 
            this.GpbSiecic.Controls.Add(this.label6);
            this.GpbSiecic.Controls.Add(this.CK_Pendenze);
            this.GpbSiecic.Controls.Add(this.CK_StatoPassivo);
            this.GpbSiecic.Controls.Add(this.CK_Lotti);
            this.GpbSiecic.Controls.Add(this.CK_Libretti);
            this.GpbSiecic.Controls.Add(this.CK_Spese);
            this.GpbSiecic.Controls.Add(this.CK_Insinuazioni);
            this.GpbSiecic.Controls.Add(this.CK_BeniImmobili);
            this.GpbSiecic.Controls.Add(this.CK_BeniMobili);
            this.GpbSiecic.Controls.Add(this.CK_Incarichi);
            this.GpbSiecic.Location = new System.Drawing.Point(524, 194);
            this.GpbSiecic.Name = "GpbSiecic";
            this.GpbSiecic.Size = new System.Drawing.Size(350, 250);
            this.GpbSiecic.TabIndex = 43;
            this.GpbSiecic.TabStop = false;
            this.GpbSiecic.Text = "Opzioni importazione pratiche - Esecuzioni civili (SIECIC)";
            // 
            // label6
            // 
            this.label6.AutoSize = true;
            this.label6.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label6.ForeColor = System.Drawing.Color.Red;
            this.label6.Location = new System.Drawing.Point(14, 18);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(264, 13);
            this.label6.TabIndex = 333;
            this.label6.Text = "N.B. Queste impostazioni sono legate all'utente scelto";
            // 
            // CK_Pendenze
            // 
            this.CK_Pendenze.AutoSize = true;
            this.CK_Pendenze.Location = new System.Drawing.Point(17, 180);
            this.CK_Pendenze.Name = "CK_Pendenze";
            this.CK_Pendenze.Size = new System.Drawing.Size(161, 18);
            this.CK_Pendenze.TabIndex = 49;
            this.CK_Pendenze.Text = "Scarica elenco Pendenze";
            this.CK_Pendenze.UseVisualStyleBackColor = true;
            // 
            // CK_StatoPassivo
            // 
            this.CK_StatoPassivo.AutoSize = true;
            this.CK_StatoPassivo.Location = new System.Drawing.Point(17, 226);
            this.CK_StatoPassivo.Name = "CK_StatoPassivo";
            this.CK_StatoPassivo.Size = new System.Drawing.Size(179, 18);
            this.CK_StatoPassivo.TabIndex = 51;
            this.CK_StatoPassivo.Text = "Scarica elenco Stato Passivo";
            this.CK_StatoPassivo.UseVisualStyleBackColor = true;
            // 
            // CK_Lotti
            // 
            this.CK_Lotti.AutoSize = true;
            this.CK_Lotti.Location = new System.Drawing.Point(17, 157);
            this.CK_Lotti.Name = "CK_Lotti";
            this.CK_Lotti.Size = new System.Drawing.Size(132, 18);
            this.CK_Lotti.TabIndex = 48;
            this.CK_Lotti.Text = "Scarica elenco Lotti";
            this.CK_Lotti.UseVisualStyleBackColor = true;
            // 
            // CK_Libretti
            // 
            this.CK_Libretti.Location = new System.Drawing.Point(17, 134);
            this.CK_Libretti.Name = "CK_Libretti";
            this.CK_Libretti.Size = new System.Drawing.Size(174, 18);
            this.CK_Libretti.TabIndex = 47;
            this.CK_Libretti.Text = "Scarica elenco Libretti";
            this.CK_Libretti.UseVisualStyleBackColor = true;
            // 
            // CK_Spese
            // 
            this.CK_Spese.AutoSize = true;
            this.CK_Spese.Location = new System.Drawing.Point(17, 203);
            this.CK_Spese.Name = "CK_Spese";
            this.CK_Spese.Size = new System.Drawing.Size(140, 18);
            this.CK_Spese.TabIndex = 50;
            this.CK_Spese.Text = "Scarica elenco Spese";
            this.CK_Spese.UseVisualStyleBackColor = true;
            // 
            // CK_Insinuazioni
            // 
            this.CK_Insinuazioni.Location = new System.Drawing.Point(17, 111);
            this.CK_Insinuazioni.Name = "CK_Insinuazioni";
            this.CK_Insinuazioni.Size = new System.Drawing.Size(187, 18);
            this.CK_Insinuazioni.TabIndex = 46;
            this.CK_Insinuazioni.Text = "Scarica elenco Insinuazioni";
            this.CK_Insinuazioni.UseVisualStyleBackColor = true;
            // 
            // CK_BeniImmobili
            // 
            this.CK_BeniImmobili.Location = new System.Drawing.Point(17, 65);
            this.CK_BeniImmobili.Name = "CK_BeniImmobili";
            this.CK_BeniImmobili.Size = new System.Drawing.Size(197, 18);
            this.CK_BeniImmobili.TabIndex = 44;
            this.CK_BeniImmobili.Text = "Scarica elenco Beni immobili";
            this.CK_BeniImmobili.UseVisualStyleBackColor = true;
            // 
            // CK_BeniMobili
            // 
            this.CK_BeniMobili.Location = new System.Drawing.Point(17, 42);
            this.CK_BeniMobili.Name = "CK_BeniMobili";
            this.CK_BeniMobili.Size = new System.Drawing.Size(191, 18);
            this.CK_BeniMobili.TabIndex = 43;
            this.CK_BeniMobili.Text = "Scarica elenco Beni mobili";
            this.CK_BeniMobili.UseVisualStyleBackColor = true;
            // 
            // GpbScadenze
            // 
            this.GpbScadenze.Controls.Add(this.nudGiorniPreavviso);
            this.GpbScadenze.Controls.Add(this.label3);
            this.GpbScadenze.Location = new System.Drawing.Point(524, 450);
            this.GpbScadenze.Name = "GpbScadenze";
            this.GpbScadenze.Size = new System.Drawing.Size(350, 62);
            this.GpbScadenze.TabIndex = 51;
            this.GpbScadenze.TabStop = false;
            this.GpbScadenze.Text = "Opzioni importazione scadenze";
            // 
            // nudGiorniPreavviso
            // 
            this.nudGiorniPreavviso.AutoSize = true;
            this.nudGiorniPreavviso.Location = new System.Drawing.Point(278, 27);
            this.nudGiorniPreavviso.Maximum = new decimal(new int[] {
            180,
            0,
            0,
            0});
            this.nudGiorniPreavviso.Name = "nudGiorniPreavviso";
            this.nudGiorniPreavviso.Size = new System.Drawing.Size(44, 22);
            this.nudGiorniPreavviso.TabIndex = 52;
            this.nudGiorniPreavviso.TextAlign = System.Windows.Forms.HorizontalAlignment.Center;
            this.nudGiorniPreavviso.ThousandsSeparator = true;
            this.nudGiorniPreavviso.Value = new decimal(new int[] {
            20,
            0,
            0,
            0});
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(10, 29);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(254, 14);
            this.label3.TabIndex = 1;
            this.label3.Text = "&Giorni di preavviso per le scadenze importate:";
            // 
            // GpbImport
            // 
            this.GpbImport.Controls.Add(this.label5);
            this.GpbImport.Controls.Add(this.label4);
            this.GpbImport.Controls.Add(this.label1);
            this.GpbImport.Controls.Add(groupBox3);
            this.GpbImport.Controls.Add(groupBox2);
            this.GpbImport.Controls.Add(groupBox1);
            this.GpbImport.Location = new System.Drawing.Point(11, 194);
            this.GpbImport.Name = "GpbImport";
            this.GpbImport.Size = new System.Drawing.Size(495, 318);
            this.GpbImport.TabIndex = 52;
            this.GpbImport.TabStop = false;
            this.GpbImport.Text = "Sovrascrittura dati di pratiche già esistenti / importate in precedenza";
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.ForeColor = System.Drawing.Color.Red;
            this.label5.Location = new System.Drawing.Point(57, 47);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(384, 13);
            this.label5.TabIndex = 332;
            this.label5.Text = "N.B. Le impostazioni specificate nella pratica hanno la priorità rispetto a queste";
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label4.Location = new System.Drawing.Point(22, 34);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(446, 13);
            this.label4.TabIndex = 49;
            this.label4.Text = "N.B. Le impostazioni generali possono essere personalizzate per ogni pratica, singolarmente\r\n";
            this.Tooltip.SetToolTip(this.label4, "Per personalizzare il comportamento di una pratica, aprirla e andare nel tab \"Impostazioni Polisweb\"");
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(30, 21);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(430, 13);
            this.label1.TabIndex = 48;
            this.label1.Text = "Specificare le impostazioni generali da utilizzare quando si aggiorna una pratica esistente";
            this.Tooltip.SetToolTip(this.label1, "Per personalizzare il comportamento di una pratica, aprirla e andare nel tab \"Impostazioni Polisweb\"");
            // 
            // EP_ErrorProvider
            // 
            this.EP_ErrorProvider.ContainerControl = this;
            // 
            // C_Avvocati
            // 
            this.C_Avvocati.AutoCompleteMode = System.Windows.Forms.AutoCompleteMode.SuggestAppend;
            this.C_Avvocati.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.C_Avvocati.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
            this.C_Avvocati.DropDownHeight = 200;
            this.C_Avvocati.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.C_Avvocati.DropDownWidth = 300;
            this.C_Avvocati.EnablePopupResize = false;
            this.C_Avvocati.FocusCuesEnabled = false;
            this.C_Avvocati.ForeColor = System.Drawing.Color.Black;
            this.C_Avvocati.FormattingEnabled = true;
            this.C_Avvocati.IntegralHeight = false;
            this.C_Avvocati.ItemHeight = 16;
            this.C_Avvocati.Location = new System.Drawing.Point(443, 9);
            this.C_Avvocati.MaxDropDownItems = 15;
            this.C_Avvocati.Name = "C_Avvocati";
            this.C_Avvocati.PopupCloseButtonVisible = false;
            this.C_Avvocati.Size = new System.Drawing.Size(230, 22);
            this.C_Avvocati.Style = (DevComponents.DotNetBar.eDotNetBarStyle)2;
            this.C_Avvocati.TabIndex = 124;
            this.C_Avvocati.SelectionChangeCommitted += new System.EventHandler(this.C_Avvocati_SelectionChangeCommitted);
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.RbDecisioneAutomatica);
            this.groupBox4.Controls.Add(this.RbDecisioneManuale);
            this.groupBox4.Location = new System.Drawing.Point(11, 519);
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.Size = new System.Drawing.Size(863, 46);
            this.groupBox4.TabIndex = 125;
            this.groupBox4.TabStop = false;
            this.groupBox4.Text = "Opzioni utente";
            // 
            // RbDecisioneManuale
            // 
            this.RbDecisioneManuale.AutoSize = true;
            this.RbDecisioneManuale.Location = new System.Drawing.Point(22, 22);
            this.RbDecisioneManuale.Name = "RbDecisioneManuale";
            this.RbDecisioneManuale.Size = new System.Drawing.Size(452, 18);
            this.RbDecisioneManuale.TabIndex = 0;
            this.RbDecisioneManuale.TabStop = true;
            this.RbDecisioneManuale.Text = "Decidi manualmente cosa fare quando vengono trovati nuovi fascicoli Polisweb";
            this.RbDecisioneManuale.UseVisualStyleBackColor = true;
            // 
            // RbDecisioneAutomatica
            // 
            this.RbDecisioneAutomatica.AutoSize = true;
            this.RbDecisioneAutomatica.Location = new System.Drawing.Point(526, 22);
            this.RbDecisioneAutomatica.Name = "RbDecisioneAutomatica";
            this.RbDecisioneAutomatica.Size = new System.Drawing.Size(311, 18);
            this.RbDecisioneAutomatica.TabIndex = 1;
            this.RbDecisioneAutomatica.TabStop = true;
            this.RbDecisioneAutomatica.Text = "Crea sempre nuove pratiche in locale senza chiedere";
            this.RbDecisioneAutomatica.UseVisualStyleBackColor = true;
            // 
            // FormImpostazioni
            // 
            this.AcceptButton = this.B_Salva;
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.B_Annulla;
            this.ClientSize = new System.Drawing.Size(884, 627);
            this.ControlBox = false;
            this.Controls.Add(this.groupBox4);
            this.Controls.Add(this.C_Avvocati);
            this.Controls.Add(this.GpbImport);
            this.Controls.Add(this.GpbScadenze);
            this.Controls.Add(this.GpbSiecic);
            this.Controls.Add(this.GpbCertificato);
            this.Controls.Add(this.B_Annulla);
            this.Controls.Add(this.label2);
            this.Controls.Add(this.B_Salva);
            this.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MaximumSize = new System.Drawing.Size(900, 665);
            this.MinimizeBox = false;
            this.Name = "FormImpostazioni";
            this.Padding = new System.Windows.Forms.Padding(10);
            this.ShowInTaskbar = false;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "Impostazioni Polisweb";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormImpostazioni_FormClosing);
            this.Load += new System.EventHandler(this.FormImpostazioni_Load);
            groupBox3.ResumeLayout(false);
            groupBox3.PerformLayout();
            groupBox2.ResumeLayout(false);
            groupBox2.PerformLayout();
            groupBox1.ResumeLayout(false);
            groupBox1.PerformLayout();
            this.GpbCertificato.ResumeLayout(false);
            this.GpbCertificato.PerformLayout();
            this.GpbSiecic.ResumeLayout(false);
            this.GpbSiecic.PerformLayout();
            this.GpbScadenze.ResumeLayout(false);
            this.GpbScadenze.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.nudGiorniPreavviso)).EndInit();
            this.GpbImport.ResumeLayout(false);
            this.GpbImport.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.EP_ErrorProvider)).EndInit();
            this.groupBox4.ResumeLayout(false);
            this.groupBox4.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.Button B_Salva;
        private System.Windows.Forms.Button B_Annulla;
        private System.Windows.Forms.ListView LV_Cert;
        private System.Windows.Forms.ColumnHeader ColDataEmissione;
        private System.Windows.Forms.ColumnHeader ColSocietà;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ColumnHeader ColNumeroSerie;
        private System.Windows.Forms.Button B_TestCertificate;
        private System.Windows.Forms.ColumnHeader ColDataScadenza;
        private System.Windows.Forms.GroupBox GpbCertificato;
        private System.Windows.Forms.CheckBox CK_Incarichi;
        private System.Windows.Forms.GroupBox GpbSiecic;
        private System.Windows.Forms.CheckBox CK_BeniImmobili;
        private System.Windows.Forms.CheckBox CK_BeniMobili;
        private System.Windows.Forms.CheckBox CK_Pendenze;
        private System.Windows.Forms.CheckBox CK_StatoPassivo;
        private System.Windows.Forms.CheckBox CK_Lotti;
        private System.Windows.Forms.CheckBox CK_Libretti;
        private System.Windows.Forms.CheckBox CK_Spese;
        private System.Windows.Forms.CheckBox CK_Insinuazioni;
        private System.Windows.Forms.CheckBox CK_RichiediDatiControparti;
        private System.Windows.Forms.CheckBox CK_RichiediDatiClienti;
        private System.Windows.Forms.GroupBox GpbScadenze;
        private System.Windows.Forms.NumericUpDown nudGiorniPreavviso;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.GroupBox GpbImport;
        private System.Windows.Forms.CheckBox CK_PraticaTitolare;
        private System.Windows.Forms.CheckBox CK_PraticaValore;
        private System.Windows.Forms.CheckBox CK_PraticaOggetto;
        private System.Windows.Forms.CheckBox CK_PraticaStato;
        private System.Windows.Forms.CheckBox CK_ForoSezione;
        private System.Windows.Forms.CheckBox CK_ForoGiudice;
        private System.Windows.Forms.CheckBox CK_PartiAggiornaEsistenti;
        private System.Windows.Forms.CheckBox CK_PartiAggiungiNuove;
        private System.Windows.Forms.CheckBox CK_PartiScollegaNonEsistenti;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ToolTip Tooltip;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.ErrorProvider EP_ErrorProvider;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.ColumnHeader ColCodiceFisc;
        private System.Windows.Forms.Button BtnAggiornaCertificati;
        internal DevComponents.DotNetBar.Controls.ComboBoxEx C_Avvocati;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.RadioButton RbDecisioneAutomatica;
        private System.Windows.Forms.RadioButton RbDecisioneManuale;
    }
}
