/*
 * Hosts the PolisWeb form. It holds the result buffers of the Sicid, Siecic and Sigp services, the
 * agenda and deadline tables, and one AgendaDatabase table object per table. The constructor wires
 * the two host callbacks into static delegates and derives the server paths. It then reads the
 * request timeout, loads the settings of the impersonated user inside a single database
 * connection, hides test tabs outside debug, sets picker defaults and finally refreshes the
 * current query. CassazioneEsecuzioneAutomatica takes the first Cassazione result row and either
 * inserts or updates a pratica, choosing by whether that row already carries a codpratica and
 * whether the register is civil or penal.
 */
using System;
using System.IO;
using System.Timers;
using System.Data;
using System.Windows.Forms;
using StringUtils = System.String;          //questo serve se si utilizza il VB 2010
using Utilities;
using PolisWeb.Interrogazioni;
using SicidTypes;
using System.Collections.Generic;
using DevComponents;
using BrightIdeasSoftware;
using AgendaDatabase;

namespace PolisWeb
{
    public partial class formPolisWeb : Form
    {
        #region variabili
        /// <summary>
        /// Static, so every instance of the form shares it; each constructor overwrites it with its
        /// own _codUtenteLoggato, and the last form built wins.
        /// </summary>
        public static int CodUtenteLoggato;
        private VarPolisWeb.DatiDocumentoDb _datiDocumentoSelezionato;
        internal DateTime _DataImportPW;
        /// <summary>
        /// Static and created only when the constructor's database connection succeeds; if the
        /// connection fails it keeps whatever an earlier instance left, or null.
        /// </summary>
        public static ImpostazioniUtente SettingsUtente;
        /// <summary>
        /// The constructor calls GestisciLayoutInBaseAlSettore only when this is already non-null
        /// at that point, so a null query skips the sector layout there.
        /// </summary>
        public Polisquery queryCorrente;
        public static bool RichiediOriginale;
        private bool PrimaAttivazioneFatta;
        private const string PrefissoDupInformatico = "[Dupl Informatico]";

        private string _idFascicolo = "";
        private string _idDfa = "";
        // Anno/numero del fascicolo di _idDfa: per un altro numero il fascicolo si ricerca di nuovo.
        private string _AnnoNumeroIdDfa = "";

        /// <summary>
        /// Sicid result buffers. Each list starts empty rather than null, so code can enumerate it
        /// before any service call has filled it.
        /// </summary>
        public List<WebServicesTypes.EventoFascicoloAgenda> infoAgendaSicid = new List<WebServicesTypes.EventoFascicoloAgenda>();
        public List<WebServicesTypes.InfoScadenze> infoScadenzeSicid = new List<WebServicesTypes.InfoScadenze>();
        public List<WebServicesTypes.Evento> infoStoricoFascicoloSicid = new List<WebServicesTypes.Evento>();
        public WebServicesTypes.ProfiloFascicolo infoProfiloFascicoloSicid = new WebServicesTypes.ProfiloFascicolo();
        public List<WebServicesTypes.DocumentoFascicolo> infoDocumentoFascicolo = new List<WebServicesTypes.DocumentoFascicolo>();
        public List<WebServicesTypes.MasterDetailAtto> masterDetailAtto = new List<WebServicesTypes.MasterDetailAtto>();
        /// <summary>
        /// Siecic result buffers (agenda search, deadlines, history, profile, parties, user
        /// documents), also created empty.
        /// </summary>
        public List<WebServicesTypes.EventoFascicoloRicercaAgenda> infoRicercaAgendaSiecic = new List<WebServicesTypes.EventoFascicoloRicercaAgenda>();
        public List<WebServicesTypes.InfoScadenzeEsecuzioniCivili> infoScadenzeSiecic = new List<WebServicesTypes.InfoScadenzeEsecuzioniCivili>();
        public List<WebServicesTypes.EventoEsecuzioniCivili> infoStoricoFascicoloSiecic = new List<WebServicesTypes.EventoEsecuzioniCivili>();
        public WebServicesTypes.ProfiloFascicoloSiecic infoProfiloFascicoloSiecic = new WebServicesTypes.ProfiloFascicoloSiecic();
        public List<WebServicesTypes.ProfiloParte> listaProfiliPartiSiecic = new List<WebServicesTypes.ProfiloParte>();
        public List<WebServicesTypes.DocumentoUtente> infoDocumentoUtente = new List<WebServicesTypes.DocumentoUtente>();
        /// <summary>
        /// Siecic detail buffers for assignments, goods, expenses, pending items, passbooks,
        /// liabilities, claims and lots, each created empty.
        /// </summary>
        public List<SiecicTypes.Incarico> infoElencoIncarichi = new List<SiecicTypes.Incarico>();
        public List<SiecicTypes.ProfiloIncarico> infoProfiloIncarichi = new List<SiecicTypes.ProfiloIncarico>();
        public List<SiecicTypes.BeniImmobili> infoBeniImmobili = new List<SiecicTypes.BeniImmobili>();
        public List<SiecicTypes.BeniMobili> infoBeniMobili = new List<SiecicTypes.BeniMobili>();
        public List<SiecicTypes.ElencoSpese> infoElencoSpese = new List<SiecicTypes.ElencoSpese>();
        public List<SiecicTypes.ElencoPendenze> infoElencoPendenze = new List<SiecicTypes.ElencoPendenze>();
        public List<SiecicTypes.ProfiloPendenza> infoProfiloPendenza = new List<SiecicTypes.ProfiloPendenza>();
        public List<SiecicTypes.ElencoLibretti> infoElencoLibretti = new List<SiecicTypes.ElencoLibretti>();
        public List<SiecicTypes.ProfiloLibretto> infoProfiloLibretto = new List<SiecicTypes.ProfiloLibretto>();
        public List<SiecicTypes.ElencoStatoPassivo> infoElencoStatoPassivo = new List<SiecicTypes.ElencoStatoPassivo>();
        public List<SiecicTypes.ElencoInsinuazioni> infoElencoInsinuazioni = new List<SiecicTypes.ElencoInsinuazioni>();
        public List<SiecicTypes.ElencoLotti> infoElencoLotti = new List<SiecicTypes.ElencoLotti>();
        public List<SiecicTypes.ProfiloLotto> infoProfiloLotto = new List<SiecicTypes.ProfiloLotto>();
        public List<WebServicesTypes.InfoFascicoloEsecuzioniCivili> infoFascicolo = new List<WebServicesTypes.InfoFascicoloEsecuzioniCivili>();
        /// <summary>
        /// Sigp result buffers; the profile object is created up front like the lists, so it is
        /// never null before the first Sigp query.
        /// </summary>
        public SigpTypes.ProfiloFascicolo infoProfiloFascicoloSigp = new SigpTypes.ProfiloFascicolo();
        public List<SigpTypes.ProfiloParte> listaProfiliPartiSigp = new List<SigpTypes.ProfiloParte>();
        /// <summary>
        /// The 500 here is only an initial capacity to avoid regrowth; it does not cap the list,
        /// which still grows past 500 items.
        /// </summary>
        public List<SigpTypes.EventoFascicoloAgenda> infoAgendaSigp = new List<SigpTypes.EventoFascicoloAgenda>(500);
        public List<SigpTypes.Evento> infoStoricoFascicoloSigp = new List<SigpTypes.Evento>(500);
        public List<SigpTypes.InfoScadenze> infoScadenzeSigp = new List<SigpTypes.InfoScadenze>();
        public List<SigpTypes.DocumentoPubblicato> infoDocumentoPubblicato = new List<SigpTypes.DocumentoPubblicato>();
        public List<SigpTypes.InfoAtto> infoAtto = new List<SigpTypes.InfoAtto>();

        /// <summary>
        /// Initial capacity of 33, again only a preallocation and not a limit on how many archive
        /// fascicoli can be held.
        /// </summary>
        public List<SigpTypes.InfoFascicolo> listaArchivioFascicoli = new List<SigpTypes.InfoFascicolo>(33);

        DataTable dtAgenda = new DataTable();
        BindingSource bsAgenda = new BindingSource();

        DataTable dtScadenze = new DataTable();
        BindingSource bsScadenze = new BindingSource();
        private string _LastAnnoRuoloSigpDoc = "";
        private string _LastNumeroRuoloSigpDoc = "";
        /// <summary>
        /// Its Registro value decides, in CassazioneEsecuzioneAutomatica, whether the civil or the
        /// penal insert/update method runs.
        /// </summary>
        private Cassazione _cassazione = new Cassazione();
        /// <summary>
        /// No initializer here; the constructor passes it to CaricaImpostazioniUtente after
        /// AggiornaComboAvvocati has run.
        /// </summary>
        internal List<Utilities.VarUtilities.UtenteAgenda> Avvocati;
        DateTime dateParamDalScadenze;
        DateTime dateParamAlScadenze;
        DateTime dateParamDalAgenda;
        DateTime dateParamAlAgenda;

        /// <summary>
        /// These table objects are built by field initializers, which in C# run before the
        /// constructor body, so they exist before InitializeComponent is called.
        /// </summary>
        private Database _database = new Database();
        private LinkParti _tableLinkParti = new LinkParti(null);
        private AgendaDatabase.Pratica _tablePratica = new AgendaDatabase.Pratica(null);
        private PraticaDati _tablePraticaDati = new PraticaDati(null);
        private ForoPratica _tableForoPratica = new ForoPratica(null);
        private AnagraficaUtente _tableAnagraficaUtente = new AnagraficaUtente(null);
        private AliasUtenti _tableAliasUtenti = new AliasUtenti(null);
        private AgendaDatabase.TipoUtente _tableTipoUtente = new AgendaDatabase.TipoUtente(null);
        private PraticaDiritti _tablePraticaDiritti = new PraticaDiritti(null);
        private Eventi _tableEventi = new Eventi(null);
        private Scadenza _tableScadenza = new Scadenza(null);
        private Udienza _tableUdienza = new Udienza(null);
        private FasePratica _tableFasePratica = new FasePratica(null);


        #endregion

        #region controlli
        private System.ComponentModel.IContainer components;
        private Panel panel1;
        private TabControl tabServices;
        private TabPage tabAgenda;
        private TabPage tabRicercaScadenze;
        private Panel panel32;
        private Panel panel33;
        private RichTextBox richTextBox1;
        private Label label20;
        private Label label22;
        private Panel panel40;
        private Panel panel42;
        private DateTimePicker datePickerAlScadenze;
        private Label label21;
        private Label label24;
        private Label label25;
        private ContextMenuStrip contextMenuDgvAgenda;
        private ToolStripMenuItem mnuItemCreaNuovaPratica;
        private ContextMenuStrip contextMenuDgvScadenze;
        private ToolStripMenuItem mnuItemCreaNuovaPraticaScad;
        private Button btnConsultaScadPolisweb;
        private ContextMenuStrip contextMenuElencoPraticheA;
        private ToolStripMenuItem mnuItemVisualizzaDettagliPraticaA;
        private ToolStripMenuItem mnuItemVisualizzaDettaglio;
        private ToolStripMenuItem mnuItemVisualizzaDettaglioS;
        private ContextMenuStrip contextMenuElencoPraticheS;
        private ToolStripMenuItem mnuItemVisualizzaDettagliPraticaS;
        private DataGridView dgvRicercaScadenze;
        private Label lblElencoPraticheS;
        private TableLayoutPanel tableLayoutPanelAgenda;
        private DataGridView dgvAgenda;
        private Panel pnlAgendaFascicoli;
        private ListBox listPraticheA;
        private Label lblElencoPraticheA;
        private TableLayoutPanel tableLayoutPanelScadenze;
        private Panel legendaScadenze;
        private Label label6;
        private Label label7;
        private Label label8;
        private Panel panel5;
        private Panel panel18;
        private Panel panel21;
        private FolderBrowserDialog dialogoSfoglia;
        private RadioButton rb3MesiSuccessivi;
        private RadioButton rb12MesiSuccessivi;
        private RadioButton rb6MesiSuccessivi;
        private RadioButton rbIntervalloScadenze;
        private Label lblStatoAggiornamentoScadenze;
        private RadioButton rb1MeseSuccessivo;
        private Panel panel22;
        private ListBox listPraticheS;
        private TabPage tabFascicolo;
        private Panel PanelParametriFascicolo;
        private TextBox TxtNumero;
        private Label LblAnno;
        private TextBox TxtSubprocedimento;
        private Label label1;
        private TextBox TxtAnno;
        private Label LblAnnoFascicolo;
        private ComboBox CmbSubprocedimento;
        private TabControl TabInterno;
        private TabPage tabInternoStorico;
        private TabPage tabInternoDocumenti;
        private TabPage tabInternoProfilo;
        private Panel PanelDgvStorico;
        private Panel legendaStorico;
        private Panel PanelPulsantiStorico;
        private Label label14;
        private Label label15;
        private Label label16;
        private Panel panel7;
        private Panel panel13;
        private Panel panel14;
        private Panel PanelDgvProfilo;
        private Panel PanelPulsantiProfilo;
        private Button BtnScaricaPratica;
        private Button BtnProfilo;
        private Panel PanelDgvDocumenti;
        private Panel PanelPulsantiDocumento;
        private Button BtnScaricaDocumenti;
        private Button BtnCercaDocumenti;
        private Button BtnScaricaStorico;
        private GroupBox gbParti;
        private DataGridView dgvParti;
        private DataGridViewTextBoxColumn colIntestazione;
        private DataGridViewTextBoxColumn colValore;
        private GroupBox gbProfiloFascicolo;
        private DataGridView dgvProfiloFascicolo;
        private DataGridViewTextBoxColumn colIntestazioneCampo;
        private DataGridViewTextBoxColumn colValoreCampo;
        private DataGridView dgvDocumentiFascicolo;
        private DataGridView dgvStoricoFascicolo;
        internal ErrorProvider SubProcBlinker;
        private Button BtnSelezionaTutti;
        private Button TestDettagliDocumento;
        private Panel panel3;
        private RadioButton rb1MesePrecedente;
        private RadioButton rb3MesiPrecedenti;
        private RadioButton rb12MesiPrecedenti;
        private RadioButton rb6MesiPrecedenti;
        private RadioButton rbIntervalloAgenda;
        private Button btnConsultaAgendaPolisweb;
        private Label lblParamAlAgenda;
        private Label lblParamDalAgenda;
        private DateTimePicker datePickerAlAgenda;
        private DateTimePicker datePickerDalAgenda;
        private System.Windows.Forms.ToolTip ToolTip;
        private TabPage tabArchivio;
        private Panel PanelParametriArchivio;
        private TextBox TxtConvenutoArchivio;
        private Label label9;
        private Label label11;
        private DateTimePicker DtpUdienzaArchivio;
        private Label label10;
        private Label label5;
        private DateTimePicker DtpComparizioneArchivio;
        private Button BtnArchivioFascicoli;
        private GroupBox groupBox2;
        private Label label12;
        private TextBox TxtNomeArchivio;
        private Label label13;
        private TextBox TxtCognomeArchivio;
        private GroupBox groupBox1;
        private Label label17;
        private TextBox TxtDenominazioneArchivio;
        private Label label18;
        private TextBox TxtCodFiscArchivio;
        private CheckBox ChkPersonaFisicaArchivio;
        private Button BtnTestServizi;
        private TextBox TxtAttoreArchivio;
        private Panel legendaDocumenti1Tipo;
        private Label label19;
        private Label label23;
        private Label label26;
        private Panel panel4;
        private Panel panel6;
        private Panel panel8;
        private RadioButton RbDocDuplicatiAndCopie;
        private RadioButton RbDocSoloCopie;
        private Panel PnlOpzioniDocumenti;
        private RadioButton RbDocSoloDuplicati;
        private Panel legendaDocumenti2Tipi;
        private Label label27;
        private Label label28;
        private Label label29;
        private Panel panel9;
        private Panel panel10;
        private Panel panel11;
        private Label label30;
        private Panel panel2;
        private Button BtnTest;
        private RadioButton rb2AnniSuccessivi;
        private RadioButton rb3AnniSuccessivi;
        private RadioButton rb5AnniSuccessivi;
        private RadioButton rb4AnniSuccessivi;
        private DateTimePicker datePickerDalScadenze;
        private CheckBox ChkScadenzaPassate;
        private TabPage tabCassazione;
        private GroupBox GbCassPenale;
        private GroupBox GbCassCivile;
        private Button BtnCassCivRicorsi105Giorni;
        private Button BtnCassCivNotificheDaRitirare;
        private Button BtnCassCivControricorso;
        private Button BtnCassCivElencoMemorie;
        private Button BtnCassCivDifensoriRicorso;
        private Button BtnCassCivPartiRicorso;
        private Button BtnCassCivProvvedimentiImpugnati;
        private Button BtnCassazioneEsitoRicorso;
        private Button BtnCassazioneUdienzeRicorso;
        private Button BtnCassazioneRicorsiTest;
        private Button BtnCassPenNotificheDaRitirare;
        private Button BtnCassPenElencoRestituzioni;
        private Button BtnCassPenEsitoRicorso;
        private Button BtnCassPenUdienzeRicorso;
        private Button BtnCassPenPartiDifensori;
        private Button BtnCassPenProvvedimentiImpugnati;
        private Button BtnCassPenRicorsi;
        private Button BtnCassCivAutorita;
        private Button BtnCassCivLocalita;
        private Button BtnCassCivSezioni;
        private Button BtnCassPenLocalita;
        private Button BtnCassPenAutorita;
        private Button BtnCassPenSezioni;
        private RichTextBox RTxtRispostaCASS;
        private TabPage tabRegInde;
        private TextBox TxtRegInde_CodiceFiscale;
        private Label label35;
        private Button BtnRegInde_SoggettoPerCodice;
        private TabPage tabCassazioneRicorsi;
        private DataGridView dataGridView1;
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel12;
        private Button BtnCassazioneRicorsi;
        private Label label34;
        private Label label32;
        private TextBox TxtCassazione_Cognome;
        private Label label33;
        private Label label31;
        private TextBox TxtCassazione_Nrg;
        private TextBox TxtCassazione_Parti;
        private TextBox TxtCassazione_NrgReale;
        private TabControl tabCassazioneRicerca;
        private TabPage tabpCassazioneParametriRicerca;
        private TabPage tabpCassazioneTest;
        private GroupBox gbRisultatiTest;
        private GroupBox gbCassazioneFiltroDataUdienza;
        private Label label38;
        private DateTimePicker dtpCassazioneFiltroDataUdienzaAl;
        private Label label42;
        private DateTimePicker dtpCassazioneFiltroDataUdienzaDal;
        private GroupBox gbCassazioneFiltroDifensore;
        private TextBox txtCassazioneFiltroDifensore;
        private Label label41;
        private GroupBox gbCassazioneFiltroDataDeposito;
        private Label label40;
        private DateTimePicker dtpCassazioneFiltroDataDepositoAl;
        private Label label39;
        private DateTimePicker dtpCassazioneFiltroDataDepositoDal;
        private GroupBox gbCassazioneNumero;
        private TextBox txtCassazioneFiltroAnno;
        private Label label37;
        private TextBox txtCassazioneFiltroNumero;
        private Label label36;
        private Button btnCassazioneRicerca;
        private CheckBox chkDataUdienza;
        private CheckBox chkDataDeposito;
        private TabPage tabpCassazioneRisultati;
        private Label label43;
        private Label label44;
        private Panel panel15;
        private Panel panel16;
        private DataGridView dgvCassazioneRisultati;
        private ToolStrip tsRisultati;
        private ToolStripButton tsbCassazioneBackRicerca;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton tsbCassazioneNuovaPratica;
        private ToolStripButton tsbCassazioneAggiornaPratica;
        private Button btnCassazioneNuovaRicerca;
        private TableLayoutPanel tlpAgendaRisultati;
        private Panel legendaAgenda;
        private Label label4;
        private Label label3;
        private Label label2;
        private Panel panel28;
        private Panel panel27;
        private Panel panel26;
        private Label label45;
        private TableLayoutPanel tableLayoutPanel2;
        private Panel PnlTopPolisweb;
        internal ToolStrip tsMain;
        private ToolStripButton tsbAggiornaTutto;
        private ToolStripButton tsbStoricoModifiche;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton tsbImpostazioni;
        private ToolStripSeparator toolStripSeparator3;
        /// <summary>
        /// Lawyer selector; when no impersonated user is configured, the constructor takes its
        /// SelectedItem as the user to impersonate.
        /// </summary>
        private DevComponents.DotNetBar.Controls.ComboBoxEx C_Avvocati;
        private Label LblUtilizzaImpostazioni;
        private Button btnEliminaInterr;
        private Button btnAggiungiInterr;
        private ToolStrip miniToolStrip;
        private Panel pnlInterrogazioni;
        /// <summary>
        /// Its column layout is applied in the constructor through LayoutListView.SetLayout, using
        /// the column ids in IdColonneLv.
        /// </summary>
        internal FastObjectListView olvInterrogazioni;
        private OLVColumn ColDataUltimaSincronizzazione;
        private OLVColumn colSettore;
        private OLVColumn colRegistro;
        private OLVColumn colRuolo;
        private OLVColumn colEnte;
        #endregion

        // Form delegate
        public static Utilities.UI.SimpleWait formWait;
        /// <summary>
        /// Static, so the host's open-pratica callback set by the latest constructor is the one
        /// every instance and caller sees.
        /// </summary>
        public static Func<Int64, bool> ApriPraticaDelegate;
        /// <summary>
        /// Static like ApriPraticaDelegate and assigned from the constructor's last parameter.
        /// </summary>
        public static Func<Int64, string> GetQueryInsertAumentiRiduzioniDelegate;
        //Interrogazioni
        public bool NascondiUi;
        /// <summary>
        /// Set to Generico at the end of the constructor, just before AggiornaQueryCorrente runs.
        /// </summary>
        private TipiInterrogazione tipoInterrogazione;
        /// <summary>
        /// Handed to LayoutListView.SetLayout right after InizializzaListViewLayout, so that method
        /// runs first in the constructor.
        /// </summary>
        private Dictionary<System.Windows.Forms.ColumnHeader, Int16> IdColonneLv;

        /// <summary>
        /// basePath becomes the server base path; the two Func arguments are stored in static
        /// delegates, so they outlive this instance and are replaced by the next form built.
        /// </summary>
        public formPolisWeb(int _codUtenteLoggato, string basePath, Func<Int64, bool> MetodoApriPratica, Func<Int64, string> MetodoGetQueryInsertAumentiRiduzioniPratica)
        {
            // Runs first because the lines below already touch designer controls such as the list
            // boxes, colRuolo and C_Avvocati.
            InitializeComponent();

            // Builds the list-view layout data before SetLayout applies the saved layout to
            // olvInterrogazioni.
            InizializzaListViewLayout();
            LayoutListView.SetLayout(LayoutListView.Liste.Pol_FormPolisweb, olvInterrogazioni, IdColonneLv);

            Utilities.Utilita.CentraOrizzontalmenteListBoxItems(listPraticheA);
            Utilities.Utilita.CentraOrizzontalmenteListBoxItems(listPraticheS);

            ApriPraticaDelegate = MetodoApriPratica;
            GetQueryInsertAumentiRiduzioniDelegate = MetodoGetQueryInsertAumentiRiduzioniPratica;

            // PathDatabaseServer is derived from the base path: for basePath X:\Studio it becomes
            // X:\Studio\_Database.
            VarPolisWeb.BasePathServer = basePath;
            VarPolisWeb.PathDatabaseServer = VarPolisWeb.BasePathServer + "\\_Database";

            // Ensures the local PolisWeb working directory exists before anything writes to it.
            if (!Directory.Exists(VarPolisWeb.directoryPathPolisweb))
            {
                Directory.CreateDirectory(VarPolisWeb.directoryPathPolisweb);
            }

            // Int32.Parse throws on an empty or non-numeric setting. Because this line is outside
            // the try below, that exception leaves the constructor.
            VarPolisWeb.TIMEOUT = Int32.Parse(SettingsDB.GetParamConfig(VarUtilities.ParametriDB.TimeoutRequestPolisweb, 0));
            //Abilito sicid (recupero certificato root per comunicazioni con WebService)
            WebServicesUtils.installRootAuthorityCertificate();

            // Both the form's static user code and the settings class's user code are set from the
            // same argument before any setting is read.
            CodUtenteLoggato = _codUtenteLoggato;
            // ImpostazioniUtente saves "UtenteImpersonato" under this code, where the load below reads it.
            ImpostazioniUtente.utenteLoggato = _codUtenteLoggato;

            // ObjectListView calls this converter to turn the role value into the text shown in
            // the colRuolo column.
            colRuolo.AspectToStringConverter = WebServicesUtils.RuoloToStringOlv;

            // Fills the lawyer combo before the database block, because the fallback below reads
            // C_Avvocati.SelectedItem.
            AggiornaComboAvvocati();

            try
            {
                // On a false result, settings and calendars are skipped, but the finally block
                // still disconnects.
                if (DBManager.ConnectToDatabase())
                {
                    lblStatoAggiornamentoScadenze.Text = "";
                    SettingsUtente = new ImpostazioniUtente();
                    // Prefixing "0" turns a missing or empty setting into 0. For example, null or
                    // "" gives "0" and so 0, while "12" gives "012" and so 12. A value such as
                    // "-5" gives "0-5", which throws FormatException and is caught below.
                    SettingsUtente.CodUtenteImpersonato =
                        Int32.Parse("0" + WebServicesUtils.getConfig(_codUtenteLoggato, "UtenteImpersonato"));
                    // Zero or a negative code means no impersonated user was saved, so the lawyer
                    // currently selected in the combo is used. If SelectedItem is not a
                    // UtenteAgenda, the as-cast yields null, the .CodUtente access throws, and the
                    // catch below reports it.
                    if (SettingsUtente.CodUtenteImpersonato <= 0)
                        SettingsUtente.CodUtenteImpersonato = ((C_Avvocati.SelectedItem) as VarUtilities.UtenteAgenda).CodUtente;
                    
                    // Called only after CodUtenteImpersonato has been settled by the saved value
                    // or by the combo fallback.
                    SettingsUtente.CaricaImpostazioniUtente(true, Avvocati, CodUtenteLoggato);

                    if (queryCorrente != null)
                    {
                        GestisciLayoutInBaseAlSettore();
                    }

                    // Calendar initialization happens only on a successful connection; otherwise
                    // the pickers keep their designer values.
                    InizializzaCalendari();
                }

            }
            catch (System.Exception exc)
            {
                // The error is only shown; construction carries on, so the form still opens after
                // a failed load.
                MessageBox.Show(
                    "Errore durante l'inizializzazione del form Polisweb\n" +
                    "Eccezione:" + exc.Message,
                    "ERRORE",
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Exclamation);
            }
            finally
            {
                // Runs after both success and exception, and also when ConnectToDatabase returned
                // false.
                DBManager.DisconnectFromDatabase();
            }
            // These three calls run whatever the database outcome, after the connection has been
            // closed.
            AggiornaAvvocatoCorrente(C_Avvocati);
            AggiornaOlvInterrogazioni(true);
            UpdateCheckRichiediOriginaleFromSettings();

            // When sonoInDebug reports false, the test and archive tabs are taken out of their tab
            // controls, so users only see them in debug.
            if (!Utilities.Utilita.sonoInDebug())
            {
                tabServices.TabPages.Remove(tabArchivio);
                tabServices.TabPages.Remove(tabCassazioneRicorsi);
                tabServices.TabPages.Remove(tabRegInde);
                tabCassazioneRicerca.TabPages.Remove(tabpCassazioneTest);
            }

            // Both date filters start as today-to-today, a single-day range.
            dtpCassazioneFiltroDataUdienzaDal.Value = DateTime.Today;
            dtpCassazioneFiltroDataUdienzaAl.Value = DateTime.Today;
            dtpCassazioneFiltroDataDepositoDal.Value = DateTime.Today;
            dtpCassazioneFiltroDataDepositoAl.Value = DateTime.Today;

            // Environment.NewLine splits each toolbar caption over two lines.
            tsbAggiornaTutto.Text = "Aggiorna" + Environment.NewLine + "tutto";
            tsbStoricoModifiche.Text = "Storico" + Environment.NewLine + "modifiche";

            // The query type is reset to Generico right before AggiornaQueryCorrente, as the last
            // step of construction.
            tipoInterrogazione = TipiInterrogazione.Generico;
            AggiornaQueryCorrente();
        }

        /// <summary>
        /// Acts only on the first result row. An empty grid makes Rows[0] throw
        /// ArgumentOutOfRangeException, and the grid must have a column named codpratica.
        /// </summary>
        private void CassazioneEsecuzioneAutomatica()
        {
            // Row 0 is selected first so that the check below reads its codpratica cell through
            // SelectedRows.
            dgvCassazioneRisultati.Rows[0].Selected = true;
            // An empty cell means the result has no linked pratica yet, so one is inserted;
            // otherwise the existing one is updated. For example, null or "  " (which trims to
            // length 0) goes to insert, while "1234" goes to update.
            if (dgvCassazioneRisultati.SelectedRows[0].Cells["codpratica"].Value == null || dgvCassazioneRisultati.SelectedRows[0].Cells["codpratica"].Value.ToString().Trim().Length == 0)
            {
                // Only the Civile register takes the civil methods; any other register value goes
                // to the penal ones.
                if (_cassazione.Registro == Cassazione.TipoRegistro.Civile) { CassazioneInserisciPraticaCivile(); }
                else { CassazioneInserisciPraticaPenale(); }
            }
            else
            {
                if (_cassazione.Registro == Cassazione.TipoRegistro.Civile) { CassazioneAggiornaPraticaCivile(); }
                else { CassazioneAggiornaPraticaPenale(); }
            }
        }

    }
}
