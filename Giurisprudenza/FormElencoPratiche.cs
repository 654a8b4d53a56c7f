/*
 * Lists the cases the logged user owns or may view, with filter boxes that narrow the list, and
 * lets the user pick one. On load, SetGridPratiche defines the columns and AggiornaGridPratiche
 * fills them from a query rebuilt from the filters. Typing restarts a one-second timer whose tick
 * reloads the grid, so reloads wait for a pause. A double click or the select button stores the
 * code of the selected row in CodicePratica and closes the window.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Resources;
using System.Windows.Forms;
using AgendaDatabase;
using Utilities;

namespace Giurisprudenza
{
	/// <summary>
	/// Modal picker: after it closes, the caller reads CodicePratica; 0 means no case was chosen.
	/// </summary>
	public class FormElencoPratiche : Form
	{
		/// <summary>
		/// Owns the timer and the tooltip, so Dispose frees both.
		/// </summary>
		private IContainer components;
		/// <summary>
		/// Debounce timer for the filter boxes; its interval is 1000 ms and each tick reloads the
		/// grid.
		/// </summary>
		internal System.Windows.Forms.Timer tmrFiltro;
		internal TextBox TxtFiltroParti;
		private Button btnPulisciFiltri;
		internal Label Label1;
		internal TextBox TxtFiltroNumeroAnnoRuolo;
		internal Label LblFiltroOggetto;
		internal TextBox TxtFiltroRifInterno;
		internal TextBox TxtFiltroOggetto;
		internal Label LblFiltroRifInterno;
		internal GroupBox GroupBox1;
		internal Label LblFiltroNumeroAnnoRuolo;
		internal ToolTip ToolTip;
		internal Panel PnlTop;
		private Button BtnSelezionaPratica;
		internal Label LblParteAlta;
		internal TableLayoutPanel TlpMain;
		private DataGridView dgvPratiche;

		/// <summary>
		/// Opened and closed again around each reload in AggiornaGridPratiche.
		/// </summary>
		private Database _database = new Database();
		private Libreria _lib = new Libreria();

		/// <summary>
		/// The title goes both into the caption and into the red banner at the top.
		/// </summary>
		public FormElencoPratiche( string titolo )
		{
            InitializeComponent();

            this.Text = titolo;
            LblParteAlta.Text = titolo;
		}

		public long CodicePratica { get; set; }

		private void ImpostaPraticaSelezionataEChiudi()
		{
			// With no row selected the window stays open and CodicePratica keeps its value.
			if ( dgvPratiche.SelectedRows.Count == 0 )
			{
				return;
			}

			Libreria _lib = new Libreria();

			// MultiSelect is off, so at most one row is selected.
			DataGridViewRow rigaSel = dgvPratiche.SelectedRows[ 0 ];

			// The hidden cell's value is turned to text and parsed by GetLong.
			CodicePratica = _lib.GetLong( rigaSel.Cells[ "codicepratica" ].Value.ToString() );

			// Closing ends ShowDialog, which returns control to the caller that reads
			// CodicePratica.
			Close();
		}

		private void AggiornaGridPratiche()
		{
			// Wait cursor over all the program's windows while the query runs; it is cleared again
			// at the end.
			Application.UseWaitCursor = true;

			_database.Open( VariabiliGlobali.strPathDatabaseAgenda );

			DataGridUtilty dgUtilty = new DataGridUtilty( _database );

			// Parti joins the two first parties with " / " only when both are present; with only A
			// it reads "A".
			string strDati = "SELECT Pratica."
							+ "CodPratica as codicePratica, Oggetto, RifInterno, Pratica.CodTitolare, DecorrenzaStato as DataDecorrenza, DataInizio, Foro, NumeroRuolo, SubProcedimento, StatoPratica, AnagraficaTitolare.Nome, AnagraficaTitolare.Cognome, (IIf(ISNull(au1.Cognome+au1.Nome), '', au1.Cognome+' '+au1.Nome)  + "
							+ "IIf(NOT ISNull(au1.Cognome+au1.Nome) AND NOT ISNull(au2.Cognome+au2.Nome), ' / ', '')  + "
							+ "IIf(ISNull(au2.Cognome+au2.Nome), '', au2.Cognome+' '+au2.Nome)) AS Parti "
							+ "FROM ((((((Pratica LEFT JOIN ForoPratica ON (Pratica.CodPratica = ForoPratica.CodPratica AND ForoPratica.Attivo = 1)) "
							+ "LEFT JOIN StatoPratica ON (Pratica.CodStatoPratica = StatoPratica.CodStatoPratica)) "
							+ "LEFT JOIN AnagraficaUtente As AnagraficaTitolare ON (Pratica.CodTitolare = AnagraficaTitolare.CodUtente)) "
							+ "LEFT JOIN LinkParti AS lp1 ON (Pratica.CodPratica=lp1.CodPratica AND lp1.CodTipoUtente=1 AND lp1.IntestatarioPratica=1)) "
							+ "LEFT JOIN LinkParti AS lp2 ON (Pratica.CodPratica=lp2.CodPratica AND lp2.CodTipoUtente=2 AND lp2.IntestatarioPratica=1)) "
							+ "LEFT JOIN AnagraficaUtente AS au1 ON (lp1.CodUtente=au1.CodUtente)) "
							+ "LEFT JOIN AnagraficaUtente AS au2 ON (lp2.CodUtente=au2.CodUtente) "
							+ "WHERE (Pratica.codTitolare = " + VariabiliGlobali.CodUtenteLoggato.ToString() + " "
							+ "OR "
							+ "((SELECT Visualizzazione FROM PraticaDiritti WHERE PraticaDiritti.CodPratica = Pratica.CodPratica AND PraticaDiritti.CodUtente = " + VariabiliGlobali.CodUtenteLoggato.ToString() + ") = True))";

			// The owner-or-rights test is wrapped in one set of brackets, so each filter added
			// with AND narrows both cases. A blank or whitespace-only box adds no condition, but
			// non-blank text is used untrimmed.
			if ( TxtFiltroNumeroAnnoRuolo.Text.Trim().Length > 0 )
			{
				strDati += " AND NumeroRuolo like '%" + AgendaDatabase.Libreria.GetSqlString( TxtFiltroNumeroAnnoRuolo.Text, false ) + "%'";
			}
			if ( TxtFiltroRifInterno.Text.Trim().Length > 0 )
			{
				strDati += " AND RifInterno like '%" + AgendaDatabase.Libreria.GetSqlString( TxtFiltroRifInterno.Text, false ) + "%'";
			}
			if ( TxtFiltroOggetto.Text.Trim().Length > 0 )
			{
				strDati += " AND Oggetto like '%" + AgendaDatabase.Libreria.GetSqlString( TxtFiltroOggetto.Text, false ) + "%'";
			}

			// Loads the query's rows into the grid, into the columns SetGridPratiche defined.
			dgUtilty.Fill( dgvPratiche, "vistaPratiche", strDati );


			// The code column stays in the grid but hidden, because
			// ImpostaPraticaSelezionataEChiudi reads it by the name "codicepratica".
			dgvPratiche.Columns[ "codicepratica" ].Visible = false;
			// Widths apply to the columns by the names SetGridPratiche gave them.
			dgvPratiche.Columns[ "numeror" ].Width = 120;
			dgvPratiche.Columns[ "subp" ].Width = 150;
			dgvPratiche.Columns[ "rifint" ].Width = 150;
			dgvPratiche.Columns[ "stato" ].Width = 120;

			_database.Close();

			Application.UseWaitCursor = false;
		}

		private void SetGridPratiche()
		{
			// No database is needed just to define columns.
			DataGridUtilty dgUtility = new DataGridUtilty( null );

			// Cleared first so a second call would not add the columns twice.
			dgvPratiche.Columns.Clear();

			// The last argument of each call matches a column name or alias in the query in
			// AggiornaGridPratiche.
			dgUtility.AddColonnaTesto( dgvPratiche, "codicepratica", "PRATICA", "codicePratica" );
			dgUtility.AddColonnaTesto( dgvPratiche, "numeror", "NUMERO RUOLO", "NumeroRuolo" );
			dgUtility.AddColonnaTesto( dgvPratiche, "subp", "SUBP.", "SubProcedimento" );
			dgUtility.AddColonnaTesto( dgvPratiche, "rifint", "RIFERIMENTO INTERNO", "RifInterno" );
			dgUtility.AddColonnaTesto( dgvPratiche, "oggetto", "OGGETTO", "Oggetto" );
			dgUtility.AddColonnaTesto( dgvPratiche, "stato", "STATO", "StatoPratica" );
		}

        #region FormEventi
        private void FormElencoPratiche_Load(object sender, EventArgs e)
        {
            // Must come first: AggiornaGridPratiche sets widths on columns by name, and those
            // columns exist only after SetGridPratiche adds them.
            SetGridPratiche();
            AggiornaGridPratiche();
        }

        private void TimerFiltro_Tick(object sender, EventArgs e)
        {
            // Stopped first so one pause in typing gives exactly one reload.
            tmrFiltro.Enabled = false;
            AggiornaGridPratiche();
        }

        private void btnPulisciFiltri_Click(object sender, EventArgs e)
        {
            // Each Clear that changes a box restarts the timer, so the grid reloads once, a second
            // later.
            TxtFiltroNumeroAnnoRuolo.Clear();
            TxtFiltroOggetto.Clear();
            TxtFiltroRifInterno.Clear();
            TxtFiltroParti.Clear();
        }

        private void TxtFiltroNumeroAnnoRuolo_TextChanged(object sender,
                                                           EventArgs e)
        {
            // Turning the timer off and on again restarts its 1000 ms count, so the grid reloads
            // only after a second without typing.
            tmrFiltro.Enabled = false;
            tmrFiltro.Enabled = true;
        }

        private void TxtFiltroRifInterno_TextChanged(object sender,
                                                      EventArgs e)
        {
            tmrFiltro.Enabled = false;
            tmrFiltro.Enabled = true;
        }

        private void TxtFiltroOggetto_TextChanged(object sender, EventArgs e)
        {
            tmrFiltro.Enabled = false;
            tmrFiltro.Enabled = true;
        }

        private void TxtFiltroParti_TextChanged(object sender, EventArgs e)
        {
            tmrFiltro.Enabled = false;
            tmrFiltro.Enabled = true;
        }

        private void dgvPratiche_SelectionChanged(object sender,
                                                   EventArgs e)
        {
            if ( dgvPratiche.SelectedRows.Count > 0 )
            {
                BtnSelezionaPratica.Enabled = true;
            }
        }

        private void FormElencoPratiche_Activated(object sender,
                                                   EventArgs e)
        {
            // Runs each time the window becomes active, so a value left from an earlier showing
            // never reaches the caller unless a row is picked again.
            CodicePratica = 0;
        }

        private void dgvPratiche_CellDoubleClick(object sender,
                                                  DataGridViewCellEventArgs e)
        {
            ImpostaPraticaSelezionataEChiudi();
        }

        private void BtnSelezionaPratica_Click(object sender, EventArgs e)
        {
            ImpostaPraticaSelezionataEChiudi();
        }
        #endregion

		protected override void Dispose( bool disposing )
		{
			if ( disposing && components != null )
			{
				components.Dispose();
			}
			base.Dispose( disposing );
		}

		private void InitializeComponent()
		{
			this.components = new Container();
			ComponentResourceManager resources = new ComponentResourceManager( typeof( FormElencoPratiche ) );
			DataGridViewCellStyle stileIntestazioniColonne = new DataGridViewCellStyle();
			DataGridViewCellStyle stileCelle = new DataGridViewCellStyle();
			DataGridViewCellStyle stileIntestazioniRighe = new DataGridViewCellStyle();
			this.tmrFiltro = new System.Windows.Forms.Timer( this.components );
			this.TxtFiltroParti = new TextBox();
			this.btnPulisciFiltri = new Button();
			this.Label1 = new Label();
			this.TxtFiltroNumeroAnnoRuolo = new TextBox();
			this.LblFiltroOggetto = new Label();
			this.TxtFiltroRifInterno = new TextBox();
			this.TxtFiltroOggetto = new TextBox();
			this.LblFiltroRifInterno = new Label();
			this.GroupBox1 = new GroupBox();
			this.LblFiltroNumeroAnnoRuolo = new Label();
			this.PnlTop = new Panel();
			this.BtnSelezionaPratica = new Button();
			this.LblParteAlta = new Label();
			this.TlpMain = new TableLayoutPanel();
			this.dgvPratiche = new DataGridView();
			this.ToolTip = new ToolTip( this.components );
			this.GroupBox1.SuspendLayout();
			this.PnlTop.SuspendLayout();
			this.TlpMain.SuspendLayout();
			( (ISupportInitialize)( this.dgvPratiche ) ).BeginInit();
			this.SuspendLayout();
			//
			// tmrFiltro
			//
			this.tmrFiltro.Interval = 1000;
			this.tmrFiltro.Tick += new EventHandler( this.TimerFiltro_Tick );
			//
			// TxtFiltroParti
			//
			this.TxtFiltroParti.Location = new Point( 376, 45 );
			this.TxtFiltroParti.MaxLength = 50;
			this.TxtFiltroParti.Name = "TxtFiltroParti";
			this.TxtFiltroParti.Size = new Size( 183, 22 );
			this.TxtFiltroParti.TabIndex = 17;
			this.TxtFiltroParti.Visible = false;
			this.TxtFiltroParti.TextChanged += new EventHandler( this.TxtFiltroParti_TextChanged );
			//
			// btnPulisciFiltri
			//
			this.btnPulisciFiltri.Anchor = AnchorStyles.Top;
			this.btnPulisciFiltri.Image = ( (Image)( resources.GetObject( "btnPulisciFiltri.Image" ) ) );
			this.btnPulisciFiltri.ImageAlign = ContentAlignment.MiddleLeft;
			this.btnPulisciFiltri.Location = new Point( 583, 30 );
			this.btnPulisciFiltri.Margin = new Padding( 2 );
			this.btnPulisciFiltri.Name = "btnPulisciFiltri";
			this.btnPulisciFiltri.Size = new Size( 136, 26 );
			this.btnPulisciFiltri.TabIndex = 36;
			this.btnPulisciFiltri.Text = "Pulisci tutti i filtri";
			this.btnPulisciFiltri.TextAlign = ContentAlignment.MiddleRight;
			this.btnPulisciFiltri.UseVisualStyleBackColor = true;
			this.btnPulisciFiltri.Click += new EventHandler( this.btnPulisciFiltri_Click );
			//
			// Label1
			//
			this.Label1.AutoSize = true;
			this.Label1.Location = new Point( 309, 48 );
			this.Label1.Name = "Label1";
			this.Label1.Size = new Size( 33, 13 );
			this.Label1.TabIndex = 18;
			this.Label1.Text = "Parti:";
			this.Label1.Visible = false;
			//
			// TxtFiltroNumeroAnnoRuolo
			//
			this.TxtFiltroNumeroAnnoRuolo.Location = new Point( 71, 17 );
			this.TxtFiltroNumeroAnnoRuolo.MaxLength = 13;
			this.TxtFiltroNumeroAnnoRuolo.Name = "TxtFiltroNumeroAnnoRuolo";
			this.TxtFiltroNumeroAnnoRuolo.Size = new Size( 183, 22 );
			this.TxtFiltroNumeroAnnoRuolo.TabIndex = 11;
			this.TxtFiltroNumeroAnnoRuolo.TextChanged += new EventHandler( this.TxtFiltroNumeroAnnoRuolo_TextChanged );
			//
			// LblFiltroOggetto
			//
			this.LblFiltroOggetto.AutoSize = true;
			this.LblFiltroOggetto.Location = new Point( 15, 48 );
			this.LblFiltroOggetto.Name = "LblFiltroOggetto";
			this.LblFiltroOggetto.Size = new Size( 54, 13 );
			this.LblFiltroOggetto.TabIndex = 16;
			this.LblFiltroOggetto.Text = "Oggetto:";
			//
			// TxtFiltroRifInterno
			//
			this.TxtFiltroRifInterno.Location = new Point( 376, 17 );
			this.TxtFiltroRifInterno.MaxLength = 50;
			this.TxtFiltroRifInterno.Name = "TxtFiltroRifInterno";
			this.TxtFiltroRifInterno.Size = new Size( 183, 22 );
			this.TxtFiltroRifInterno.TabIndex = 13;
			this.TxtFiltroRifInterno.TextChanged += new EventHandler( this.TxtFiltroRifInterno_TextChanged );
			//
			// TxtFiltroOggetto
			//
			this.TxtFiltroOggetto.Location = new Point( 71, 46 );
			this.TxtFiltroOggetto.MaxLength = 50;
			this.TxtFiltroOggetto.Name = "TxtFiltroOggetto";
			this.TxtFiltroOggetto.Size = new Size( 183, 22 );
			this.TxtFiltroOggetto.TabIndex = 15;
			this.TxtFiltroOggetto.TextChanged += new EventHandler( this.TxtFiltroOggetto_TextChanged );
			//
			// LblFiltroRifInterno
			//
			this.LblFiltroRifInterno.AutoSize = true;
			this.LblFiltroRifInterno.Location = new Point( 309, 20 );
			this.LblFiltroRifInterno.Name = "LblFiltroRifInterno";
			this.LblFiltroRifInterno.Size = new Size( 68, 13 );
			this.LblFiltroRifInterno.TabIndex = 14;
			this.LblFiltroRifInterno.Text = "Rif. interno:";
			//
			// GroupBox1
			//
			this.GroupBox1.Controls.Add( this.TxtFiltroParti );
			this.GroupBox1.Controls.Add( this.btnPulisciFiltri );
			this.GroupBox1.Controls.Add( this.Label1 );
			this.GroupBox1.Controls.Add( this.LblFiltroNumeroAnnoRuolo );
			this.GroupBox1.Controls.Add( this.TxtFiltroNumeroAnnoRuolo );
			this.GroupBox1.Controls.Add( this.LblFiltroOggetto );
			this.GroupBox1.Controls.Add( this.TxtFiltroRifInterno );
			this.GroupBox1.Controls.Add( this.TxtFiltroOggetto );
			this.GroupBox1.Controls.Add( this.LblFiltroRifInterno );
			this.GroupBox1.Location = new Point( 205, 33 );
			this.GroupBox1.Name = "GroupBox1";
			this.GroupBox1.Size = new Size( 728, 72 );
			this.GroupBox1.TabIndex = 37;
			this.GroupBox1.TabStop = false;
			this.GroupBox1.Text = "Filtri di ricerca";
			//
			// LblFiltroNumeroAnnoRuolo
			//
			this.LblFiltroNumeroAnnoRuolo.AutoSize = true;
			this.LblFiltroNumeroAnnoRuolo.Location = new Point( 17, 20 );
			this.LblFiltroNumeroAnnoRuolo.Name = "LblFiltroNumeroAnnoRuolo";
			this.LblFiltroNumeroAnnoRuolo.Size = new Size( 33, 13 );
			this.LblFiltroNumeroAnnoRuolo.TabIndex = 12;
			this.LblFiltroNumeroAnnoRuolo.Text = "NRG:";
			this.ToolTip.SetToolTip( this.LblFiltroNumeroAnnoRuolo, "Numero/Anno ruolo:" );
			//
			// PnlTop
			//
			this.PnlTop.BackColor = Color.White;
			this.PnlTop.Controls.Add( this.GroupBox1 );
			this.PnlTop.Controls.Add( this.BtnSelezionaPratica );
			this.PnlTop.Controls.Add( this.LblParteAlta );
			this.PnlTop.Dock = DockStyle.Fill;
			this.PnlTop.Location = new Point( 0, 0 );
			this.PnlTop.Margin = new Padding( 0 );
			this.PnlTop.Name = "PnlTop";
			this.PnlTop.Size = new Size( 984, 114 );
			this.PnlTop.TabIndex = 11;
			//
			// BtnSelezionaPratica
			//
			this.BtnSelezionaPratica.Enabled = false;
			this.BtnSelezionaPratica.Image = ( (Image)( resources.GetObject( "BtnSelezionaPratica.Image" ) ) );
			this.BtnSelezionaPratica.ImageAlign = ContentAlignment.MiddleLeft;
			this.BtnSelezionaPratica.Location = new Point( 11, 50 );
			this.BtnSelezionaPratica.Margin = new Padding( 2 );
			this.BtnSelezionaPratica.Name = "BtnSelezionaPratica";
			this.BtnSelezionaPratica.Size = new Size( 160, 40 );
			this.BtnSelezionaPratica.TabIndex = 10;
			this.BtnSelezionaPratica.Text = "Seleziona la pratica";
			this.BtnSelezionaPratica.TextAlign = ContentAlignment.MiddleRight;
			this.ToolTip.SetToolTip( this.BtnSelezionaPratica, "Seleziona la pratica" );
			this.BtnSelezionaPratica.UseVisualStyleBackColor = true;
			this.BtnSelezionaPratica.Click += new EventHandler( this.BtnSelezionaPratica_Click );
			//
			// LblParteAlta
			//
			this.LblParteAlta.Dock = DockStyle.Top;
			this.LblParteAlta.Font = new Font( "Microsoft Sans Serif", 9.75F, FontStyle.Bold, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.LblParteAlta.ForeColor = Color.Red;
			this.LblParteAlta.Location = new Point( 0, 0 );
			this.LblParteAlta.Margin = new Padding( 0 );
			this.LblParteAlta.Name = "LblParteAlta";
			this.LblParteAlta.Size = new Size( 984, 30 );
			this.LblParteAlta.TabIndex = 8;
			this.LblParteAlta.Text = "@Messaggio";
			this.LblParteAlta.TextAlign = ContentAlignment.MiddleCenter;
			//
			// TlpMain
			//
			this.TlpMain.ColumnCount = 1;
			this.TlpMain.ColumnStyles.Add( new ColumnStyle( SizeType.Percent, 100F ) );
			this.TlpMain.Controls.Add( this.dgvPratiche, 0, 1 );
			this.TlpMain.Controls.Add( this.PnlTop, 0, 0 );
			this.TlpMain.Dock = DockStyle.Fill;
			this.TlpMain.Location = new Point( 0, 0 );
			this.TlpMain.Name = "TlpMain";
			this.TlpMain.RowCount = 2;
			this.TlpMain.RowStyles.Add( new RowStyle( SizeType.Absolute, 114F ) );
			this.TlpMain.RowStyles.Add( new RowStyle( SizeType.Percent, 100F ) );
			this.TlpMain.RowStyles.Add( new RowStyle( SizeType.Absolute, 20F ) );
			this.TlpMain.RowStyles.Add( new RowStyle( SizeType.Absolute, 20F ) );
			this.TlpMain.Size = new Size( 984, 461 );
			this.TlpMain.TabIndex = 9;
			//
			// dgvPratiche
			//
			this.dgvPratiche.AllowUserToAddRows = false;
			this.dgvPratiche.AllowUserToDeleteRows = false;
			this.dgvPratiche.AllowUserToOrderColumns = true;
			this.dgvPratiche.AllowUserToResizeRows = false;
			this.dgvPratiche.Anchor = ( (AnchorStyles)( ( ( ( AnchorStyles.Top | AnchorStyles.Bottom )
						| AnchorStyles.Left )
						| AnchorStyles.Right ) ) );
			this.dgvPratiche.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
			this.dgvPratiche.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
			this.dgvPratiche.BackgroundColor = Color.White;
			this.dgvPratiche.BorderStyle = BorderStyle.None;
			this.dgvPratiche.CellBorderStyle = DataGridViewCellBorderStyle.SingleHorizontal;
			this.dgvPratiche.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
			stileIntestazioniColonne.Alignment = DataGridViewContentAlignment.MiddleLeft;
			stileIntestazioniColonne.BackColor = Color.White;
			stileIntestazioniColonne.Font = new Font( "Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			stileIntestazioniColonne.ForeColor = SystemColors.WindowText;
			stileIntestazioniColonne.SelectionBackColor = SystemColors.Highlight;
			stileIntestazioniColonne.SelectionForeColor = SystemColors.HighlightText;
			stileIntestazioniColonne.WrapMode = DataGridViewTriState.True;
			this.dgvPratiche.ColumnHeadersDefaultCellStyle = stileIntestazioniColonne;
			this.dgvPratiche.ColumnHeadersHeight = 20;
			this.dgvPratiche.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.DisableResizing;
			stileCelle.Alignment = DataGridViewContentAlignment.MiddleLeft;
			stileCelle.BackColor = Color.White;
			stileCelle.Font = new Font( "Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			stileCelle.ForeColor = SystemColors.ControlText;
			stileCelle.SelectionBackColor = Color.FromArgb( ( (int)( ( (byte)( 0 ) ) ) ), ( (int)( ( (byte)( 187 ) ) ) ), ( (int)( ( (byte)( 250 ) ) ) ) );
			stileCelle.SelectionForeColor = Color.White;
			stileCelle.WrapMode = DataGridViewTriState.False;
			this.dgvPratiche.DefaultCellStyle = stileCelle;
			this.dgvPratiche.Location = new Point( 4, 118 );
			this.dgvPratiche.Margin = new Padding( 4 );
			this.dgvPratiche.MultiSelect = false;
			this.dgvPratiche.Name = "dgvPratiche";
			this.dgvPratiche.ReadOnly = true;
			stileIntestazioniRighe.Alignment = DataGridViewContentAlignment.MiddleLeft;
			stileIntestazioniRighe.BackColor = Color.White;
			stileIntestazioniRighe.Font = new Font( "Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			stileIntestazioniRighe.ForeColor = Color.FromArgb( ( (int)( ( (byte)( 21 ) ) ) ), ( (int)( ( (byte)( 21 ) ) ) ), ( (int)( ( (byte)( 21 ) ) ) ) );
			stileIntestazioniRighe.SelectionBackColor = SystemColors.Highlight;
			stileIntestazioniRighe.SelectionForeColor = SystemColors.HighlightText;
			stileIntestazioniRighe.WrapMode = DataGridViewTriState.True;
			this.dgvPratiche.RowHeadersDefaultCellStyle = stileIntestazioniRighe;
			this.dgvPratiche.RowTemplate.Height = 27;
			this.dgvPratiche.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
			this.dgvPratiche.ShowEditingIcon = false;
			this.dgvPratiche.Size = new Size( 976, 339 );
			this.dgvPratiche.TabIndex = 28;
			this.dgvPratiche.CellDoubleClick += new DataGridViewCellEventHandler( this.dgvPratiche_CellDoubleClick );
			this.dgvPratiche.SelectionChanged += new EventHandler( this.dgvPratiche_SelectionChanged );
			//
			// FormElencoPratiche
			//
			this.AutoScaleDimensions = new SizeF( 6F, 13F );
			this.AutoScaleMode = AutoScaleMode.Font;
			this.ClientSize = new Size( 984, 461 );
			this.Controls.Add( this.TlpMain );
			this.Font = new Font( "Segoe UI", 8.25F, FontStyle.Regular, GraphicsUnit.Point, ( (byte)( 0 ) ) );
			this.Icon = ( (Icon)( resources.GetObject( "$this.Icon" ) ) );
			this.MinimumSize = new Size( 1000, 500 );
			this.Name = "FormElencoPratiche";
			this.Text = "FormElencoPratiche";
			this.Activated += new EventHandler( this.FormElencoPratiche_Activated );
			this.Load += new EventHandler( this.FormElencoPratiche_Load );
			this.GroupBox1.ResumeLayout( false );
			this.GroupBox1.PerformLayout();
			this.PnlTop.ResumeLayout( false );
			this.TlpMain.ResumeLayout( false );
			( (ISupportInitialize)( this.dgvPratiche ) ).EndInit();
			this.ResumeLayout( false );
		}
    }
}
