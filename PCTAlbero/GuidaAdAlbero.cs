/*
 * Runs a step-by-step wizard for preparing a PCT deposit: a TreeView on the left holds five
 * top-level steps (SceltaDocumento, DOC, GestioneAtto, Imbustamento, Esito), and the right panel
 * shows the control of the selected node. Inizializza must run first. It sets up the folders, adds
 * the step nodes with a plain node at the DOC position, and loads the attachments; Popola later
 * swaps that node for the tree built from the chosen document. Access to steps is gated by
 * image-index parity: an odd ImageIndex on a top node marks that step incomplete, which blocks the
 * next step and disables Avanti. OnBeforeSelect and OnAfterSelect enforce this on every selection,
 * while AvantiClick and IndietroClick move one step at a time and run the envelope checks or the
 * status rollback. Shared session state lives in the Dati struct, which the Update methods keep
 * aligned with the PCT table.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;

using Utilities;
using System.Data;
using System.Data.OleDb;
using PCTLib;

namespace PCTAlbero
{
	public class GuidaAdAlbero : System.Windows.Forms.UserControl
	{
		#region NODI ALBERO
		/// <summary>
		/// Indexes of the top-level nodes in _albero, in the order Inizializza adds them; StepNodo
		/// maps any node to one of these, and setAttoValido and setImbustamentoValido address nodes
		/// by them.
		/// </summary>
		public static readonly int POS_SceltaDocumento	= 0;
		public static readonly int POS_DOC				= 1;
		public static readonly int POS_GestioneAtto		= 2;
		public static readonly int POS_Imbustamento		= 3;
		public static readonly int POS_Esito			= 4;
		#endregion

		/// <summary>
		/// Attachment types excluded by GetAllegatiVisibiliInGriglia; this static list is shared by
		/// every instance.
		/// </summary>
		private static List<TipologiaAllegato> TipologieAllegatiDaNonMostrareNellaGriglia = new List<TipologiaAllegato>()
			{ TipologiaAllegato.ProcuraLiti, TipologiaAllegato.NotaIscrizioneRuolo, TipologiaAllegato.AttestazioneConformità };

		/// <summary>
		/// Set by OnAfterSelect when it bounces the selection back to _nodoDaCuiProvengo, so that
		/// the bounce-back selection shows its control even if that node fails the access check;
		/// cleared as soon as it is used.
		/// </summary>
		private bool _sonoStatoRimandatoAlloStepPrecedente = false;
		/// <summary>
		/// The node selected before the current change, captured in OnBeforeSelect; null until the
		/// first selection change.
		/// </summary>
		private TreeNode _nodoDaCuiProvengo = null;

		#region ICONE ALBERO
		private static readonly int ICO_2DATI___C			= 2;
		private static readonly int ICO_DSCEL___C			= 6;
		private static readonly int ICO_DSEQU___C			= 15;

		/// <summary>
		/// Image indices into _imglstAlbero, which holds 24 images (0 to 23); the internal copies
		/// expose the private values to other classes in the assembly.
		/// </summary>
		internal static readonly int ICO_2DATI				= ICO_2DATI___C;
		internal static readonly int ICO_DSCEL				= ICO_DSCEL___C;
		internal static readonly int ICO_DSEQU				= ICO_DSEQU___C;
		internal static readonly int ICO___C				= 0;
		internal static readonly int ICO___M				= 1;
		internal static readonly int ICO_A__				= 2;
		internal static readonly int ICO_A_C				= 3;
		internal static readonly int ICO_A_M				= 4;
		internal static readonly int ICO__EC				= 5;
		internal static readonly int ICO__EM				= 6;
		internal static readonly int ICO_AEC				= 7;
		internal static readonly int ICO_AEM				= 8;
		#endregion

		/// <summary>
		/// Sì is the first member and therefore the default value, so a freshly created DatiUtili
		/// has FirmaAttoPrincipale and TipoAttoSceltoInQuestaSessione set to Sì until something
		/// assigns them.
		/// </summary>
		public enum TriStateBool { Sì, No, NonSpecificato }

		public enum eAlberoStatus
		{
			LOADING,
			INSERT
		}

		/// <summary>
		/// Session state of the wizard. Because it is a struct held in the field Dati, it changes
		/// only through assignments made directly on that field; changing a copy taken into a local
		/// leaves the wizard untouched.
		/// </summary>
		public struct DatiUtili
		{
			#region DATI PER TUTTA LA GESTIONE
			public bool ModalitàSolaLettura;
			public TriStateBool TipoAttoSceltoInQuestaSessione;
			
			/// <summary>
			///	Codice della pratica alla quale il PCT viene collegato 
			/// </summary>
			public int CodPratica;

			public bool LicenzaProdottoValida;

			/// <summary>
			/// ID dell'XML nel database
			/// </summary>
			public int IdPct;

			public string CodFiscFirmatario;

			public List<Avvocato> FirmatariAggiuntiviAttoPrincipale;

			/// <summary>
			/// Codice Titolare pratica
			/// </summary>
			public long CodTitolarePratica;

			public long? CodUtenteMittente;

			public DatiUtente UtenteLoggato;

			/// <summary>
			/// Ultimo ufficio per cui l'utente ha scelto di generare l'atto
			/// </summary>
			internal UfficioGiudiz Ufficio;
			#endregion

			#region DATI PER GENERAZIONE CITAZIONE
			/// <summary>
			/// Data contenuta nel pulsante di generazione della citazione
			/// </summary>
			public DateTime? DataCitazione;

			public bool PrimoUfficioDisegnato;
			#endregion

			#region DATI PER GESTIONE IMBUSTAMENTO
			/// <summary>
			/// Replaced by the database read in Inizializza; GetAllegatiVisibiliInGriglia and
			/// AvantiClick enumerate it directly, so it must be loaded before they run.
			/// </summary>
			public List<AllegatoBusta> Allegati;
			#endregion

			#region DATI PER GESTIONE ATTO PRINCIPALE
			public DateTime DataAtto;
			public DateTime? DataNotifica;
			public TriStateBool FirmaAttoPrincipale;
			public bool FirmaProcuraLiti;
			public VersioneXSD VersioneXsdAtto;

			public bool FunzionalitàPraticheDisponibile;
			public ValoriValiditàRegole ValiditàRegole;

			public bool FiltroOggettiCassazioneAttivo;

			public bool AvvisoAllegatiPignoramentoLanciato;

			public TipoPignoramento TipologiaPignoramento;

			/// <summary>
			/// Recomputes every flag of ValiditàRegole for the current VersioneXsdAtto, so it must
			/// be called again whenever that version changes. Each Dalla flag is what
			/// IsRegolaValida returns for its release number against VersioneXsdAtto; the two Fino
			/// flags are the negations of the 368 and 333 flags, e.g. a false 333 check gives
			/// FinoAlla333esclusa true.
			/// </summary>
			public void AggiornaValiditàRegole()
			{
				this.ValiditàRegole.Dalla368compresaInPoi = Utilities.VersioneXSD.IsRegolaValida((VersioneAgenda.ReleasePubblicata)368, null, VersioneXsdAtto);
				this.ValiditàRegole.FinoAlla367Compresa = !this.ValiditàRegole.Dalla368compresaInPoi;
				this.ValiditàRegole.Dalla364compresaInPoi = Utilities.VersioneXSD.IsRegolaValida((VersioneAgenda.ReleasePubblicata)364, null, VersioneXsdAtto);
				this.ValiditàRegole.Dalla359compresaInPoi = Utilities.VersioneXSD.IsRegolaValida((VersioneAgenda.ReleasePubblicata)359, null, VersioneXsdAtto);
				this.ValiditàRegole.Dalla358compresaInPoi = Utilities.VersioneXSD.IsRegolaValida((VersioneAgenda.ReleasePubblicata)358, null, VersioneXsdAtto);
				this.ValiditàRegole.Dalla354compresaInPoi = Utilities.VersioneXSD.IsRegolaValida((VersioneAgenda.ReleasePubblicata)354, null, VersioneXsdAtto);
				this.ValiditàRegole.Dalla343compresaInPoi = Utilities.VersioneXSD.IsRegolaValida((VersioneAgenda.ReleasePubblicata)343, null, VersioneXsdAtto);
				this.ValiditàRegole.Dalla342compresaInPoi = Utilities.VersioneXSD.IsRegolaValida((VersioneAgenda.ReleasePubblicata)342, null, VersioneXsdAtto);
				this.ValiditàRegole.Dalla338compresaInPoi = Utilities.VersioneXSD.IsRegolaValida((VersioneAgenda.ReleasePubblicata)338, null, VersioneXsdAtto);
				this.ValiditàRegole.Dalla333compresaInPoi = Utilities.VersioneXSD.IsRegolaValida((VersioneAgenda.ReleasePubblicata)333, null, VersioneXsdAtto);
				this.ValiditàRegole.Dalla332compresaInPoi = Utilities.VersioneXSD.IsRegolaValida((VersioneAgenda.ReleasePubblicata)332, null, VersioneXsdAtto);
				this.ValiditàRegole.Dalla330compresaInPoi = Utilities.VersioneXSD.IsRegolaValida((VersioneAgenda.ReleasePubblicata)330, null, VersioneXsdAtto);
				this.ValiditàRegole.FinoAlla333esclusa = !this.ValiditàRegole.Dalla333compresaInPoi;
			}
			#endregion
		}

		/// <summary>
		/// Filled by DatiUtili.AggiornaValiditàRegole from VersioneXsdAtto.
		/// </summary>
		public struct ValoriValiditàRegole
		{
			public bool Dalla368compresaInPoi;
			public bool FinoAlla367Compresa;
			public bool Dalla364compresaInPoi;
			public bool Dalla359compresaInPoi;
			public bool Dalla358compresaInPoi;
			public bool Dalla354compresaInPoi;
			public bool Dalla343compresaInPoi;
			public bool Dalla342compresaInPoi;
			public bool Dalla338compresaInPoi;
			public bool Dalla333compresaInPoi;
			public bool Dalla332compresaInPoi;
			public bool Dalla330compresaInPoi;
			public bool FinoAlla333esclusa;
		}

		public struct DatiUtente
		{
			public long CodUtente;
			public string CodiceFiscale;
		}

		internal struct UfficioGiudiz
		{
			internal string Codice;
			internal string Nome;
		}

		public enum TipoPignoramento
		{
			NonPignoramento,
			Mobiliare,
			Immobiliare
		}

		public bool ChiediConfermaChiusuraPCT = true;

		/// <summary>
		/// Reset to zero by Popola right before Controllo.crea builds the document tree.
		/// </summary>
		public long ControlliCreati = 0;

		#region CAMPI PUBBLICI

		/// <summary>
		/// A field rather than a property, so member assignments such as Dati.CodPratica = x modify
		/// the stored struct; through a property such assignments would not compile.
		/// </summary>
		public DatiUtili Dati;
		public string nomeFileAttoPrincipale;

		public Form FormPadre;
		public bool isSvuotamentoInCorso = false;
		public string attoPDF;

		/// <summary>
		/// Cartella radice del PCT
		/// </summary>
		public string _pathCartellaPCT;

		/// <summary>
		/// Sottocartella contenente gli allegati
		/// </summary>
		public string _pathCartellaAllegatiPCT;

		/// <summary>
		/// Flag avvenuta creazione cartella, ovvero Nuovo PCT
		/// </summary>
		public bool _isNewPct;

		internal Imbustamento _imbustamento;

		public CartellaXSD _cartella;
		public PCTLib.Documento _documento;

		public PCTLib.Documento documento
		{
			get{ return _documento; }
		}

		public Controllo _controlloRadice;

		public SceltaDocumento _sceltaDocumento;

		public GestioneAttoPrincipale _editorAtto;

		public Esito _esito;

		#endregion

		#region Fields
		public TreeView _albero = new TreeView();

		private Splitter _splitter;
		private ImageList _imglstAlbero;
		internal System.Windows.Forms.Panel _pnNavigazione;
		private System.Windows.Forms.Panel _pnDestra;
		private System.Windows.Forms.Panel _pnPulsanti;
		private System.Windows.Forms.Button _btIndietro;
		internal System.Windows.Forms.Button _btAvanti;
		public System.Windows.Forms.Panel _pnControllo;
		private System.ComponentModel.IContainer components;
		#endregion

		#region Metodi senza eventi
		public static DateTime GetDefaultDataAtto()
		{
			return DateTime.Today;
		}

		/// <summary>
		/// Dati is reset to all defaults here; the tree stays empty until Inizializza is called.
		/// </summary>
		public GuidaAdAlbero(Form formPadre)
		{
			InitializeComponent();
			Dati = new DatiUtili();
			FormPadre = formPadre;
			this.ChiediConfermaChiusuraPCT = true;
		}
		
		/// <summary>
		/// Returns the stored list itself, not a copy, only when FirmaAttoPrincipale is Sì; for No
		/// or NonSpecificato it returns a new empty list, so additional signers count only when the
		/// main act is signed.
		/// </summary>
		public List<Avvocato> GetFirmatariAggiuntiviAttoPrincipale()
		{
			return Dati.FirmaAttoPrincipale == TriStateBool.Sì? Dati.FirmatariAggiuntiviAttoPrincipale : new List<Avvocato>();
		}
		
		public List<AllegatoBusta> GetAllegatiVisibiliInGriglia()
		{
			// Hidden in the grid are the power of attorney, the NIR, the conformity attestation
			// (each added on its own) and any attachment tied to an XML reference.
			return (from all in this.Dati.Allegati where !TipologieAllegatiDaNonMostrareNellaGriglia.Contains(all.Tipologia) select all).Where(All => String.IsNullOrWhiteSpace(All.IdRefXml)).ToList();
		}
		#endregion

		#region METODI CON EVENTI
		/// <summary>
		/// Al termine dell'inizializzazione l'albero permette la scelta di tipologia del documento da stampare 
		/// </summary>
		/// <param name="cartella"></param>
		/// <param name="pathCartellaPCT">
		/// percorso della cartella nella quale verranno generati gli XML del PCT
		/// la cartella allegati viene creata al suo interno
		/// </param>
		public void Inizializza(CartellaXSD cartella, string pathCartellaPCT, string DatabasePathAgenda)
		{
			// Sets the shared database path before any database call below; the attachments folder
			// is always "allegati" inside the PCT folder, e.g. ...\PCT gives ...\PCT\allegati.
			DatabaseConnector.DatabasePathAgenda = DatabasePathAgenda;
			_pathCartellaPCT = pathCartellaPCT;
			_pathCartellaAllegatiPCT = System.IO.Path.Combine(pathCartellaPCT, "allegati");
			if (!System.IO.Directory.Exists(_pathCartellaPCT)) System.IO.Directory.CreateDirectory(_pathCartellaPCT);
			if (!System.IO.Directory.Exists(_pathCartellaAllegatiPCT)) System.IO.Directory.CreateDirectory(_pathCartellaAllegatiPCT);

			_cartella = cartella;
			// Rebuilds the whole step list, so calling Inizializza again discards the previous
			// tree.
			_albero.Nodes.Clear();

			_sceltaDocumento = new SceltaDocumento(this, cartella);
			_albero.Nodes.Add(new Nodo(_sceltaDocumento, POS_SceltaDocumento));
			// A plain TreeNode at POS_DOC. OnAfterSelect ignores it because it is not a Nodo, and
			// Popola removes it and builds the document tree at the same index.
			_albero.Nodes.Add("Dati del documento");
			
			_editorAtto = new GestioneAttoPrincipale(this);
			_editorAtto.Dock = DockStyle.Fill;
			_editorAtto.Name = "Gestione Atto Principale";
			_albero.Nodes.Add(new Nodo(_editorAtto, POS_SceltaDocumento));

			_imbustamento = new Imbustamento(this);
			_albero.Nodes.Add(new Nodo(_imbustamento, POS_Imbustamento - 1));
			
			_esito = new Esito(this);
			_albero.Nodes.Add(new Nodo(_esito, POS_Esito - 1));
			
			// Selecting step 0 fires OnBeforeSelect and OnAfterSelect, which put the
			// SceltaDocumento control into the right panel.
			_albero.SelectedNode = _albero.Nodes[POS_SceltaDocumento];
			
			_imbustamento.CaricaElencoAllegati_FromVecchiaGestione();

			// Overwrites Dati.Allegati with the rows stored for Dati.IdPct, so IdPct must already
			// hold this PCT's id when Inizializza runs.
			this.Dati.Allegati = DBUtils.GetAllegatiPctFromDb(this.Dati.IdPct, this._pathCartellaAllegatiPCT);
			
			// Runs only after the database list is in place.
			_imbustamento.CaricaNirAndProcuraLiti();

			// Only a warning: initialisation completes even when no lawyer qualifies.
			List<Avvocato> avvocatiStudioOCollaboratoriConPecRegInde = Utilities.DbUtils.GetAvvocatiConPecConfigurata(true, false, true);
			if (avvocatiStudioOCollaboratoriConPecRegInde.Count == 0)
				MessageBox.Show("Nessun avvocato di studio o collaboratore ha configurato correttamente la PEC RegInde.\nNon sarà possibile INVIARE la mail certificata.\n\nConfigurare correttamente la PEC RegInde nella Rubrica (Tab Email / PEC).", "Attenzione", MessageBoxButtons.OK, MessageBoxIcon.Warning);
		}

		/// <summary>
		/// Imposta la pratica collegata e passa ai dati del documento
		/// </summary>
		public void scegliPratica(int CodPratica)
		{
			// Selecting POS_DOC goes through OnBeforeSelect, which cancels the move while step 0
			// still has an odd icon.
			this.Dati.CodPratica = CodPratica;
			_albero.SelectedNode = _albero.Nodes[POS_DOC];
		}

		/// <summary>
		/// Checked by OnBeforeSelect: dati-atto.xml is regenerated on entering GestioneAtto only
		/// while this is INSERT.
		/// </summary>
		public eAlberoStatus AlberoStatus = eAlberoStatus.INSERT;
	
		/// <summary>
		/// Svuotamento del documento
		/// </summary>
		public void svuotaDaFuori()
		{
			// Keeps the previous value so that a nested call made during a clearing already in
			// progress does not reset the flag before the outer clearing ends; AggiornaDatiAttoXml
			// skips writing while the flag is true.
			bool isSvuotamentoInCorso_stato = isSvuotamentoInCorso; 

			if (_controlloRadice != null)
			{
				if (!isSvuotamentoInCorso_stato) isSvuotamentoInCorso = true;
				_controlloRadice.svuota();
				if (!isSvuotamentoInCorso_stato) isSvuotamentoInCorso = false;
			}
		}

		public void UpdateDataAtto(DateTime NewDataAtto)
		{
			// OleDb binds parameters by position rather than by name, so they are added in the
			// order their placeholders appear in the SQL. The database is written first, then the
			// copy in Dati.
			List<OleDbParameter> lstParameters = new List<OleDbParameter>();
			lstParameters.Add(new OleDbParameter("DataAtto", NewDataAtto));
			lstParameters.Add(new OleDbParameter("IdPct", this.Dati.IdPct));
			DatabaseConnector.EseguiQuery("UPDATE PCT SET DataAtto = @DataAtto WHERE IdPct = @IdPct", lstParameters);
			this.Dati.DataAtto = NewDataAtto;
		}

		public void UpdateDataNotifica(DateTime? NewDataNotifica)
		{
			List<OleDbParameter> lstParameters = new List<OleDbParameter>();
			// A null date is stored as DBNull, so the column is cleared.
			if (!NewDataNotifica.HasValue)
				lstParameters.Add(new OleDbParameter("DataNotifica", DBNull.Value));
			else
				lstParameters.Add(new OleDbParameter("DataNotifica", NewDataNotifica.Value));
			lstParameters.Add(new OleDbParameter("IdPct", this.Dati.IdPct));
			DatabaseConnector.EseguiQuery("UPDATE PCT SET DataNotifica = @DataNotifica WHERE IdPct = @IdPct", lstParameters);
			this.Dati.DataNotifica = NewDataNotifica;
		}
		
		public void UpdateFirmaAtto(bool FirmaAtto)
		{
			// In read-only mode nothing is written to the database, but Dati is still updated, so
			// the choice holds only for the current session.
			if (!Dati.ModalitàSolaLettura)
			{
				List<OleDbParameter> lstParameters = new List<OleDbParameter>();
				lstParameters.Add(new OleDbParameter("FirmaAttoPrincipale", FirmaAtto ? 1 : 0));
				lstParameters.Add(new OleDbParameter("IdPct", this.Dati.IdPct));
				DatabaseConnector.EseguiQuery("UPDATE PCT SET FirmaAttoPrincipale = @FirmaAttoPrincipale WHERE IdPct = @IdPct", lstParameters);
			}
			// After this call the value is never NonSpecificato;
			// GetFirmatariAggiuntiviAttoPrincipale depends on it being Sì.
			Dati.FirmaAttoPrincipale = FirmaAtto ? TriStateBool.Sì : TriStateBool.No;
		}

		public void UpdateFirmaProcuraLiti(bool FirmaProcuraLiti)
		{
			// Same pattern as UpdateFirmaAtto: the flag is stored as 1 or 0 unless in read-only
			// mode, and Dati is always updated.
			if (!Dati.ModalitàSolaLettura)
			{
				List<OleDbParameter> lstParameters = new List<OleDbParameter>();
				lstParameters.Add(new OleDbParameter("FirmaAttoPrincipale", FirmaProcuraLiti ? 1 : 0));
				lstParameters.Add(new OleDbParameter("IdPct", this.Dati.IdPct));
				DatabaseConnector.EseguiQuery("UPDATE PCT SET FirmaProcuraLiti = @FirmaProcuraLiti WHERE IdPct = @IdPct", lstParameters);
			}
			Dati.FirmaProcuraLiti = FirmaProcuraLiti;
		}
		
		/// <summary>
		/// metodo principale per l'inizializzazione del controllo ad albero
		/// </summary>
		internal void Popola(PCTLib.Documento documento)
		{
			// Resets the citation data so the new document starts without the previous document's
			// values.
			Dati.DataCitazione = null;
			Dati.PrimoUfficioDisegnato = false;

			// Only when a document was already loaded: clears the old control tree and the shared
			// listaBeni dictionary before the new tree is built.
			if (_controlloRadice != null)
			{
				//IMPORTANTE: il metodo svuotaListeElementiAttributi deve stare prima di svuota(); e non dopo!
				_controlloRadice.svuotaListeElementiAttributi();
				_controlloRadice.svuota();
				PCTLib.Comuni.listaBeni = new Dictionary<string, string>();
			}
			_documento = documento;
			
			//se si era selezionato il vecchio radio di una diversa scelta del documento, per ampiezza di funzioni disponibili
			//bisogna disattivare il colore di selezione e cambiare il valore della dichiarazione del padre per il pulsante Avanti
			_albero.Nodes[POS_SceltaDocumento].ImageIndex &= ~1;
			// The &= ~1 above clears bit 0, turning step 0's icon to its even, completed form (1
			// becomes 0, 7 becomes 6), which unlocks POS_DOC in PossoAccedereAlNodo; the selected
			// icon is kept equal to it.
			_albero.Nodes[POS_SceltaDocumento].SelectedImageIndex = _albero.Nodes[POS_SceltaDocumento].ImageIndex;
			// Whatever sits at POS_DOC is removed; Controllo.crea then receives the node
			// collection and POS_DOC, and the code after it expects the new root node at that
			// index.
			_albero.Nodes.RemoveAt(POS_DOC);
		
			ControlliCreati = 0;

			_controlloRadice = Controllo.crea(documento.radice, _albero.Nodes, POS_DOC, null, this, false);

			_albero.Nodes[POS_DOC].ExpandAll();
			_albero.SelectedNode = _albero.Nodes[POS_DOC];
			_albero.Focus();
		}

		/// <summary>
		/// Il metodo è richiamato quando scatta il pulsante Avanti nello step di compilazione del documento
		/// e la compilazione di tutti i campi è valida
		/// </summary>
		internal void setAttoValido(bool bValido)
		{
			// 0 marks the main-act step complete and 1 incomplete; an odd value blocks
			// Imbustamento and disables Avanti.
			int ico = bValido? 0 : 1;

			_albero.Nodes[POS_GestioneAtto].ImageIndex = ico;
			_albero.Nodes[POS_GestioneAtto].SelectedImageIndex = ico;

			_btAvanti.Enabled = bValido;
		}

		/// <summary>
		/// Il metodo è richiamato quando scatta il pulsante Avanti nello step di compilazione dei dati per l'imbustamento
		/// e la compilazione di tutti i campi è valida
		/// </summary>
		public void setImbustamentoValido(bool bValido)
		{
			// Icons come in pairs per step: with POS_Imbustamento 3, a valid envelope gets 3*2+0 =
			// 6 and an invalid one 7; PossoAccedereAlNodo looks only at parity.
			int ico = POS_Imbustamento * 2 + (bValido? 0 : 1);
			_albero.Nodes[POS_Imbustamento].ImageIndex = ico;
			_albero.Nodes[POS_Imbustamento].SelectedImageIndex = ico;

			_btAvanti.Enabled = bValido;
		}
		#endregion

		#region Generated Source Code
		protected override void Dispose(bool bDisposing)
		{
			base.Dispose(bDisposing);
		}

		/// <summary>
		/// Layout: the tree is docked left beside a splitter, and a right panel has a filling
		/// control area above a bottom navigation bar with Indietro and Avanti; the selection,
		/// mouse, click and resize handlers are wired here.
		/// </summary>
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			global::System.ComponentModel.ComponentResourceManager resources = new global::System.ComponentModel.ComponentResourceManager(typeof(GuidaAdAlbero));
			this._imglstAlbero = new System.Windows.Forms.ImageList(this.components);
			this._splitter = new System.Windows.Forms.Splitter();
			this._pnDestra = new System.Windows.Forms.Panel();
			this._pnControllo = new System.Windows.Forms.Panel();
			this._pnNavigazione = new System.Windows.Forms.Panel();
			this._pnPulsanti = new System.Windows.Forms.Panel();
			this._btAvanti = new System.Windows.Forms.Button();
			this._btIndietro = new System.Windows.Forms.Button();
			this._albero = new System.Windows.Forms.TreeView();
			this._pnDestra.SuspendLayout();
			this._pnNavigazione.SuspendLayout();
			this._pnPulsanti.SuspendLayout();
			this.SuspendLayout();
			// 
			// _imglstAlbero
			// 
			this._imglstAlbero.ImageStream = ((global::System.Windows.Forms.ImageListStreamer)(resources.GetObject("_imglstAlbero.ImageStream")));
			this._imglstAlbero.TransparentColor = global::System.Drawing.Color.Transparent;
			this._imglstAlbero.Images.SetKeyName(0, "");
			this._imglstAlbero.Images.SetKeyName(1, "");
			this._imglstAlbero.Images.SetKeyName(2, "");
			this._imglstAlbero.Images.SetKeyName(3, "");
			this._imglstAlbero.Images.SetKeyName(4, "");
			this._imglstAlbero.Images.SetKeyName(5, "");
			this._imglstAlbero.Images.SetKeyName(6, "6.png");
			this._imglstAlbero.Images.SetKeyName(7, "7.png");
			this._imglstAlbero.Images.SetKeyName(8, "8.png");
			this._imglstAlbero.Images.SetKeyName(9, "9.png");
			this._imglstAlbero.Images.SetKeyName(10, "10.png");
			this._imglstAlbero.Images.SetKeyName(11, "11.png");
			this._imglstAlbero.Images.SetKeyName(12, "12.png");
			this._imglstAlbero.Images.SetKeyName(13, "13.png");
			this._imglstAlbero.Images.SetKeyName(14, "14.png");
			this._imglstAlbero.Images.SetKeyName(15, "15.png");
			this._imglstAlbero.Images.SetKeyName(16, "16.png");
			this._imglstAlbero.Images.SetKeyName(17, "17.png");
			this._imglstAlbero.Images.SetKeyName(18, "18.png");
			this._imglstAlbero.Images.SetKeyName(19, "19.png");
			this._imglstAlbero.Images.SetKeyName(20, "20.png");
			this._imglstAlbero.Images.SetKeyName(21, "21.png");
			this._imglstAlbero.Images.SetKeyName(22, "22.png");
			this._imglstAlbero.Images.SetKeyName(23, "23.png");
			// 
			// _splitter
			// 
			this._splitter.Location = new global::System.Drawing.Point(196, 0);
			this._splitter.Name = "_splitter";
			this._splitter.Size = new global::System.Drawing.Size(2, 295);
			this._splitter.TabIndex = 1;
			this._splitter.TabStop = false;
			// 
			// _pnDestra
			// 
			this._pnDestra.Controls.Add(this._pnControllo);
			this._pnDestra.Controls.Add(this._pnNavigazione);
			this._pnDestra.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this._pnDestra.Location = new global::System.Drawing.Point(198, 0);
			this._pnDestra.Name = "_pnDestra";
			this._pnDestra.Size = new global::System.Drawing.Size(402, 295);
			this._pnDestra.TabIndex = 2;
			// 
			// _pnControllo
			// 
			this._pnControllo.AutoScroll = true;
			this._pnControllo.Dock = global::System.Windows.Forms.DockStyle.Fill;
			this._pnControllo.Location = new global::System.Drawing.Point(0, 0);
			this._pnControllo.Name = "_pnControllo";
			this._pnControllo.Size = new global::System.Drawing.Size(402, 251);
			this._pnControllo.TabIndex = 1;
			// 
			// _pnNavigazione
			// 
			this._pnNavigazione.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			this._pnNavigazione.Controls.Add(this._pnPulsanti);
			this._pnNavigazione.Dock = global::System.Windows.Forms.DockStyle.Bottom;
			this._pnNavigazione.Location = new global::System.Drawing.Point(0, 251);
			this._pnNavigazione.Name = "_pnNavigazione";
			this._pnNavigazione.Size = new global::System.Drawing.Size(402, 44);
			this._pnNavigazione.TabIndex = 0;
			this._pnNavigazione.Resize += new global::System.EventHandler(this.NavigazioneResize);
			// 
			// _pnPulsanti
			// 
			this._pnPulsanti.Controls.Add(this._btAvanti);
			this._pnPulsanti.Controls.Add(this._btIndietro);
			this._pnPulsanti.Location = new global::System.Drawing.Point(112, 2);
			this._pnPulsanti.Name = "_pnPulsanti";
			this._pnPulsanti.Size = new global::System.Drawing.Size(200, 40);
			this._pnPulsanti.TabIndex = 2;
			// 
			// _btAvanti
			// 
			this._btAvanti.BackColor = global::System.Drawing.SystemColors.Control;
			this._btAvanti.Image = ((global::System.Drawing.Image)(resources.GetObject("_btAvanti.Image")));
			this._btAvanti.ImageAlign = global::System.Drawing.ContentAlignment.BottomRight;
			this._btAvanti.Location = new global::System.Drawing.Point(104, 0);
			this._btAvanti.Name = "_btAvanti";
			this._btAvanti.Size = new global::System.Drawing.Size(96, 40);
			this._btAvanti.TabIndex = 3;
			this._btAvanti.TabStop = false;
			this._btAvanti.Text = "&Avanti";
			this._btAvanti.TextAlign = global::System.Drawing.ContentAlignment.MiddleLeft;
			this._btAvanti.UseVisualStyleBackColor = false;
			this._btAvanti.Click += new global::System.EventHandler(this.AvantiClick);
			// 
			// _btIndietro
			// 
			this._btIndietro.BackColor = global::System.Drawing.SystemColors.Control;
			this._btIndietro.Image = ((global::System.Drawing.Image)(resources.GetObject("_btIndietro.Image")));
			this._btIndietro.ImageAlign = global::System.Drawing.ContentAlignment.BottomLeft;
			this._btIndietro.Location = new global::System.Drawing.Point(0, 0);
			this._btIndietro.Name = "_btIndietro";
			this._btIndietro.Size = new global::System.Drawing.Size(96, 40);
			this._btIndietro.TabIndex = 2;
			this._btIndietro.TabStop = false;
			this._btIndietro.Text = "&Indietro";
			this._btIndietro.TextAlign = global::System.Drawing.ContentAlignment.MiddleRight;
			this._btIndietro.UseVisualStyleBackColor = false;
			this._btIndietro.Click += new global::System.EventHandler(this.IndietroClick);
			// 
			// _albero
			// 
			this._albero.BackColor = global::System.Drawing.Color.FromArgb(((int)(((byte)(255)))), ((int)(((byte)(224)))), ((int)(((byte)(192)))));
			this._albero.Dock = global::System.Windows.Forms.DockStyle.Left;
			this._albero.FullRowSelect = true;
			this._albero.HideSelection = false;
			this._albero.ImageIndex = 3;
			this._albero.ImageList = this._imglstAlbero;
			this._albero.ItemHeight = 28;
			this._albero.Location = new global::System.Drawing.Point(0, 0);
			this._albero.Name = "_albero";
			this._albero.SelectedImageIndex = 3;
			this._albero.ShowLines = false;
			this._albero.ShowPlusMinus = false;
			this._albero.ShowRootLines = false;
			this._albero.Size = new global::System.Drawing.Size(196, 295);
			this._albero.TabIndex = 0;
			this._albero.TabStop = false;
			this._albero.BeforeSelect += new global::System.Windows.Forms.TreeViewCancelEventHandler(this.OnBeforeSelect);
			this._albero.AfterSelect += new global::System.Windows.Forms.TreeViewEventHandler(this.OnAfterSelect);
			this._albero.MouseUp += new global::System.Windows.Forms.MouseEventHandler(this.OnMouseUp);
			// 
			// GuidaAdAlbero
			// 
			this.Controls.Add(this._pnDestra);
			this.Controls.Add(this._splitter);
			this.Controls.Add(this._albero);
			this.Name = "GuidaAdAlbero";
			this.Size = new global::System.Drawing.Size(600, 295);
			this._pnDestra.ResumeLayout(false);
			this._pnNavigazione.ResumeLayout(false);
			this._pnPulsanti.ResumeLayout(false);
			this.ResumeLayout(false);
		}

		#endregion

		#region EVENTI

		/// <summary>
		///	Verifica che il nodo a cui si sta accedendo può effettivamente essere visitato  
		/// </summary>
		/// <param name="nStepNodo"></param>
		/// <returns></returns>
		private bool PossoAccedereAlNodo(int nStepNodo)
		{
			// Step 0 is always reachable; step n is reachable only when the top node of step n-1
			// has an even ImageIndex, e.g. with Imbustamento at icon 7, Esito is refused. The -1
			// that StepNodo returns for an unknown node is refused too.
			return nStepNodo == 0 || (nStepNodo > 0 && (_albero.Nodes[nStepNodo - 1].ImageIndex & 1) == 0);
		}

		/// <summary>
		/// evento scatenato prima che venga cambiato il nodo
		/// </summary>
		private void OnBeforeSelect(object sender, TreeViewCancelEventArgs e)
		{
			// Captured before any check, so it holds the old node even when the change is
			// cancelled.
			_nodoDaCuiProvengo = _albero.SelectedNode;

			int nStep = StepNodo(e.Node);
			if (!PossoAccedereAlNodo(nStep))
			{
				e.Cancel = true;
				return;
			}
			else
			{
				//Attiva il pulsante Avanti in base allo stato nel quale ci si trova
				if ((_albero.Nodes[nStep].ImageIndex & 1) == 0)
					_btAvanti.Enabled = true;
				else
					_btAvanti.Enabled = false;

				//evita il chiamante di aprire il nodo se il controllo è disabilitato
				if (nStep == POS_DOC)
				{
					// Only child nodes of the document tree are checked. Their parent is expected
					// to be a Nodo whose control is a SequenceToplevel, and a child under a
					// SEGNAPOSTO element cannot be selected.
					if (e.Node.Parent != null)
					{
						Nodo n = (Nodo)e.Node.Parent;
						if (((SequenceToplevel)n._controllo)._elemento.nStato == PCTLib.Elemento.Stato.SEGNAPOSTO)
						{
							e.Cancel = true;
							return;
						}
					}
				}
				else if (nStep == POS_GestioneAtto)
				{
					// Regenerates dati-atto.xml from the current document whenever the main-act
					// step is entered in INSERT status.
					if (this.AlberoStatus == eAlberoStatus.INSERT)
						AggiornaDatiAttoXml();
				}
			}
		}

		/// <summary>
		/// evento scatenato dopo che è stato cambiato il nodo
		/// </summary>
		private void OnAfterSelect(object sender, TreeViewEventArgs e)
		{
			// Plain TreeNodes, such as the node built in Inizializza at POS_DOC, are ignored and
			// leave the panel unchanged.
			if (e.Node is Nodo)
			{
				Nodo n = (Nodo)e.Node;
				if (n._controllo is Imbustamento)
				{
					((Imbustamento) n._controllo).RefreshContenuto();
				}

				// The right panel shows one control at a time: the previous control is removed
				// before the new one is added.
				_pnControllo.Controls.Clear();
				int nStep = StepNodo(n);
				bool bPossoAccedere = PossoAccedereAlNodo(nStep);

				// The access check is repeated here; the flag lets the bounce-back selection below
				// show its control once.
				if (bPossoAccedere || _sonoStatoRimandatoAlloStepPrecedente)
				{
					_sonoStatoRimandatoAlloStepPrecedente = false;

					try
					{
						_pnControllo.Controls.Add(n._controllo);
					}
					catch (Exception x)
					{
						MessageBox.Show("Errore durante la selezione di un nodo. Dettaglio errore: " + x.Message, "ERRORE", MessageBoxButtons.OK, MessageBoxIcon.Error);
					}
				}
				else
				{
					// Bounces back to the previous node; that reselection runs this handler again
					// with the flag set.
					_sonoStatoRimandatoAlloStepPrecedente = true;
					_albero.SelectedNode = _nodoDaCuiProvengo;
				}
			}
		}

		public void AggiornaDatiAttoXml()
		{
			// Nothing is written while a clearing is under way, in read-only mode, or before
			// Popola has set a document.
			if (!this.isSvuotamentoInCorso && !this.Dati.ModalitàSolaLettura && this.documento != null)
			{
				string pathFileDatiAtto = System.IO.Path.Combine(this._pathCartellaPCT, "dati-atto.xml");
				// The folder is recreated if it was removed after Inizializza.
				if (!System.IO.Directory.Exists(this._pathCartellaPCT))
					System.IO.Directory.CreateDirectory(this._pathCartellaPCT);
				string strXmlDatiAtto = this.documento.GeneraDatiAttoXml();
				// A blank result leaves any existing file untouched; otherwise StreamWriter
				// overwrites the file completely.
				if (!String.IsNullOrWhiteSpace(strXmlDatiAtto))
				{
					using (System.IO.StreamWriter sw = new System.IO.StreamWriter(pathFileDatiAtto))
					{
						sw.Write(strXmlDatiAtto);
					}
				}
			}
		}

		/// <summary>
		/// Mostra il menu contestuale della sequenza cliccata
		/// </summary>
		private void OnMouseUp(object sender, MouseEventArgs e)
		{
			// Only a single right click opens a menu.
			if (e.Button == MouseButtons.Right && e.Clicks == 1)
			{
				TreeNode tn = _albero.GetNodeAt(e.X, e.Y);
				//primo filtro: deve essere un Nodo ma non il nostro root
				if (tn is Nodo && tn.Parent != null)
				{
					Nodo nodoClic = (Nodo)tn;
					if (nodoClic._controllo is SequenceToplevel)
					{
						Nodo nodoPadre = (Nodo)nodoClic.Parent;
						//secondo filtro: il controllo "padre" deve essere abilitato
						SequenceToplevel ct = (SequenceToplevel)nodoPadre._controllo;
						// The menu appears only when the parent sequence's element is USATO.
						// Because _albero sits at (0,0) in this control, the tree's click
						// coordinates can be used directly to show the menu relative to this.
						if (ct._elemento.nStato == PCTLib.Elemento.Stato.USATO)
						{
							ct = (SequenceToplevel)nodoClic._controllo;
							ct._menu.Show(this, new Point(e.X, e.Y));
						}
					}
				}
			}
		}

		private void AvantiClick(object sender, EventArgs e)
		{
			int nStep = StepNodo(_albero.SelectedNode);

			// Outside NIR mode, the main-act step needs an explicit Sì or No on the signature;
			// otherwise an error icon is placed on lblFirmaAtto and the step does not advance.
			if (nStep == POS_GestioneAtto && !_editorAtto.IsModalitaNir())
			{
				if (!_editorAtto.RbFirmaNo.Checked && !_editorAtto.RbFirmaSi.Checked)
				{
					_editorAtto.ErrorProvider.SetIconAlignment(_editorAtto.lblFirmaAtto, ErrorIconAlignment.MiddleLeft);
					_editorAtto.ErrorProvider.SetError(_editorAtto.lblFirmaAtto, "Selezionare un opzione");
					return;
				}
				else
				{
					_editorAtto.ErrorProvider.Clear();
				}
			}

			//nessuno ci accede dopo Esito
			if (nStep >= 0 && nStep < POS_Esito && (_albero.Nodes[nStep].ImageIndex & 1) == 0)
			{
				//se questo è l'ultimo step, segnala l'esito
				bool bUltimoStep = !this.Dati.ModalitàSolaLettura && (nStep + 1 == POS_Esito);
				// The last step is the move from Imbustamento (3) to Esito (4) outside read-only
				// mode; in read-only mode Avanti just shows Esito with no envelope checks. Both
				// PossoImbustare checks must pass before anything else happens.
				if (bUltimoStep)
				{
					if (!_imbustamento.PossoImbustare()) return;
					if (!_esito.PossoImbustare(_imbustamento.GetTipologieAllegatoAccettabili(true))) return;
				}

				// An expired licence blocks only the envelope, not the other steps.
				if (bUltimoStep && !this.Dati.LicenzaProdottoValida)
				{
					MessageBox.Show("Non è possibile imbustare gli atti se la licenza del prodotto è scaduta ", "LICENZA SCADUTA", MessageBoxButtons.OK, MessageBoxIcon.Error);
					return;
				}

				if (bUltimoStep)
				{
					String strFileEliminati = "";
					List<AllegatoBusta> lstTodelete = new List<AllegatoBusta>();
					// Collects every attachment whose file is gone from disk; the names are listed
					// one per line in the warning.
					foreach (var alle in this.Dati.Allegati)
					{
						if (!alle.FileAllegatoEsistente())
						{
							strFileEliminati += alle.file.Name + Environment.NewLine;
							lstTodelete.Add(alle);
						}
					}

					// OK removes those attachments through _imbustamento and refreshes the list;
					// Annulla stops the whole envelope step.
					if (lstTodelete.Count > 0)
					{
						if (MessageBox.Show("I seguenti file presenti nell'elenco allegati: " + Environment.NewLine + Environment.NewLine + strFileEliminati + Environment.NewLine + " non sono stati trovati sul disco fisso e quindi non possono essere allegati alla busta. \nPremere OK per rimuoverli dagli allegati e proseguire, o premere Annulla per interrompere l'imbustamento.", "ATTENZIONE", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
						{
							for (int i = 0; i < lstTodelete.Count; i++)
							{
								this._imbustamento.EliminaAllegato(lstTodelete[i]);
							}
							this._imbustamento.AggiornaListaAllegati(false);
						}
						else
							return;
					}
					// Esito is selected before iniziaImbustamento starts, so its control is
					// already on screen.
					_albero.SelectedNode = _albero.Nodes[nStep + 1];
					_esito.iniziaImbustamento();
				}
				else
				{
					_albero.SelectedNode = _albero.Nodes[nStep + 1];
				}
			}
		}

		/// <summary>
		/// Seleziona il documento nello step di scelta del documento
		/// </summary>
		public void scegliDocumento(Documento documento)
		{
			_sceltaDocumento.scegliDocumento(documento);
		}

		/// <summary>
		/// Works only on steps 1 to 4; step 0 has no previous step.
		/// </summary>
		public void IndietroClick(object sender, EventArgs e)
		{
			int nStepCorrente = StepNodo(_albero.SelectedNode);
			if (nStepCorrente > 0 && nStepCorrente <= 4)
			{
				// Leaving Esito reopens the PCT. After confirmation, and after optionally deleting
				// the DepositiComplementari, the state Creato is added to the history and set as
				// current with the same timestamp.
				if (nStepCorrente == 4)
				{
					if (MessageBox.Show("Aprendo questo PCT lo stato verrà modificato in 'In Preparazione'" + Environment.NewLine + "Sei sicuro di voler continuare?", "ATTENZIONE", MessageBoxButtons.YesNo, MessageBoxIcon.Warning) == DialogResult.Yes)
					{
						// Answering Annulla to this second question cancels the whole step back,
						// with nothing changed.
						if (VariabiliGlobali.CreaDepositiComplementari)
						{
							if (MessageBox.Show("Questo PCT è un Deposito Principale Imbustato e tornando indietro si perderanno tutti i relativi Complementari." + Environment.NewLine + "Sei sicuro di voler continuare?", "ATTENZIONE", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning) == DialogResult.OK)
								DeleteDepositiComplementari();
							else
								return;
						}
						DateTime now = DateTime.Now;
						DBUtils.AggiungiStatoPCT(this.Dati.IdPct, StatoPCT.Creato, now, this.Dati.CodTitolarePratica, "", "");
						DBUtils.AggiornaStatoPCT(this.Dati.IdPct, StatoPCT.Creato, now, null, false);
					}
					else
						return;
				}

				// Avanti is forced on after moving back, whatever OnBeforeSelect set.
				_albero.SelectedNode = _albero.Nodes[nStepCorrente - 1];
				_btAvanti.Enabled = true;
			}
		}

		/// <summary>
		/// Percorre la gerarchia di nodi per individuare il primo step su cui si trova all'interno del deposito
		/// </summary>
		/// <param name="nodo"></param>
		/// <returns></returns>
		private int StepNodo(TreeNode nodo)
		{
			// Relies on the TreeView's default backslash path separator: a node whose FullPath is
			// A\B\C resolves to the index of the top node whose text is A. The first match wins,
			// so top node texts must be distinct; -1 means no top node matched.
			string[] asNodi = nodo.FullPath.Split('\\');
			string sPrimoNodo = asNodi[0];

			for (int i = 0; i < _albero.Nodes.Count; i++)
			{
				if (_albero.Nodes[i].Text == sPrimoNodo)
				{
					return i;
				}
			}
			return -1;
		}

		private void NavigazioneResize(object sender, EventArgs e)
		{
			// Centres the buttons: with a 402-pixel bar and the 200-pixel button panel, Left =
			// (402-200)/2 = 101.
			_pnPulsanti.Left = (_pnNavigazione.Width - _pnPulsanti.Width) / 2;
		}

		#endregion

		#region Lettura documento
		private string GetEmptyStringIfNull(string stringa)
		{
			return stringa ?? String.Empty;
		}
		
		/// <summary>
		/// Returns the first Altro participant, or null when there is none.
		/// </summary>
		public Elemento GetPartecipanteAltro()
		{
			List<Elemento> lstPartecipanti = GetPartecipantiAltro();
			return lstPartecipanti.Count == 0 ? null : lstPartecipanti.First();
		}
		
		public List<Elemento> GetPartecipantiAltro()
		{
			List<Elemento> lstPartecipanti = new List<Elemento>();
			// Requires documento, which Popola sets; returns an empty list when no Partecipanti
			// element is found.
			Elemento eSoggetti = documento.radice.getElementoRec("Partecipanti", false, false);
			if (eSoggetti != null)
			{
				lstPartecipanti = eSoggetti.getElementi("Altro", true);
			}
			return lstPartecipanti;
		}

		public List<Elemento> GetSoggettiAvvocati()
		{
			List<Elemento> lstSoggetti = new List<Elemento>();
			// Same lookup as GetPartecipantiAltro, applied to Avvocato elements under Soggetti.
			Elemento eSoggetti = documento.radice.getElementoRec("Soggetti", false, false);
			if (eSoggetti != null)
			{
				lstSoggetti = eSoggetti.getElementi("Avvocato", true);
			}
			return lstSoggetti;
		}

		internal List<Avvocato> GetAvvocatiInseriti()
		{
			List<Avvocato> lstAvvocati = new List<Avvocato>();

			// With a Soggetti element, every child is read as a subject; without it, a single
			// Avvocato element is searched instead. Each child must have codiceFiscale, nome and
			// cognome subelements. Subjects with an empty tax code are skipped, and missing names
			// become empty strings.
			Elemento eSoggetti = documento.radice.getElementoRec("Soggetti", false, false);
			if (eSoggetti != null)
			{
				for (int i = 0; i < eSoggetti.lista.Count; i++)
				{
					Elemento eSoggetto = (Elemento)eSoggetti.lista[i];
					var strCodFisc = GetEmptyStringIfNull(eSoggetto.getElemento("codiceFiscale", false).sValore);
					if (!string.IsNullOrEmpty(strCodFisc))
					{
						string strNome = GetEmptyStringIfNull(eSoggetto.getElemento("nome", false).sValore);
						string strCognome = GetEmptyStringIfNull(eSoggetto.getElemento("cognome", false).sValore);
						// Built from the document data only, with id 0, an empty string and no
						// OrdineAvvocato.
						lstAvvocati.Add(new Avvocato(0, strNome, strCognome, strCodFisc, "", (OrdineAvvocato)null));
					}
				}
			}
			else
			{
				Elemento eSoggetto = documento.radice.getElementoRec("Avvocato", false, false);
				if (eSoggetto != null)
				{
					var strCodFisc = GetEmptyStringIfNull(eSoggetto.getElemento("codiceFiscale", false).sValore);
					if (!string.IsNullOrEmpty(strCodFisc))
					{
						string strNome = GetEmptyStringIfNull(eSoggetto.getElemento("nome", false).sValore);
						string strCognome = GetEmptyStringIfNull(eSoggetto.getElemento("cognome", false).sValore);
						lstAvvocati.Add(new Avvocato(0, strNome, strCognome, strCodFisc, "", (OrdineAvvocato)null));
					}
				}
			}

			return lstAvvocati;
		}
		
		/// <summary>
		///	Restituisce l'attributo ruolo dell'elemento destinazione o, in sua assenza, dell'elemento Procedimento
		/// </summary>
		/// <returns></returns>
		public Elemento GetRuolo()
		{
			// A destinazione element takes precedence: if it exists, Procedimento is not consulted
			// even when destinazione has no ruolo attribute.
			Elemento eMatch = documento.radice.getElementoRec("destinazione", true, false);
			if (eMatch == null)
			{
				eMatch = documento.radice.getElementoRec("Procedimento", true, false);
			}
			return eMatch != null ? eMatch.getAttributo("ruolo", true) : null;
		}

		/// <summary>
		/// Imposta l'obbligatorietà dell'elemento BenePignorato
		/// </summary>
		public void AggiornaObbligatorietàBenePignorato() 
		{
			// Needs the control tree that Popola builds; the root is cast to SequenceToplevel.
			if (this._controlloRadice != null)
			{
				bool OK = false;
				var ele = this._controlloRadice._elemento.getElementoRec("BenePignorato", true, false);
				if (ele != null)
				{
					// The later steps run only when SetObbligatorietàBenePignorato returns true.
					OK = Controllo.SetObbligatorietàBenePignorato(this, ele);
				}
				if (OK)
				{
					Controllo DatiDebitore = null;
					Controllo ConBenePignoratoObligatorio = null;

					//BenePignorato che si trova in "Estensione anagrafica"
					Controllo espr_estanag = (this._controlloRadice as SequenceToplevel).getControllo("EstensioneAnagrafica", true); 
					// First place searched: EstensioneAnagrafica as a placeholder with a built
					// sequence, then DatiDebitore inside it, then BenePignorato inside that.
					if (espr_estanag != null && espr_estanag is SequencePlaceholder && ((SequencePlaceholder)espr_estanag)._sequence != null) 
					{
						DatiDebitore = ((SequencePlaceholder)espr_estanag)._sequence.getControllo("DatiDebitore", true);
						
						if(DatiDebitore != null && DatiDebitore is SequencePlaceholder && ((SequencePlaceholder)DatiDebitore)._sequence != null)
							ConBenePignoratoObligatorio = ((SequencePlaceholder)DatiDebitore)._sequence.getControllo("BenePignorato", true);
					}

					//BenePignorato che si trova nei dati del procedente
					if (ConBenePignoratoObligatorio == null && espr_estanag != null && espr_estanag is SequenceLeaf)
					{
						// Second place, tried only when the first found nothing:
						// EstensioneAnagrafica as a SequenceLeaf, then DatiProcedente, then
						// BenePignorato.
						DatiDebitore = ((SequenceLeaf)espr_estanag).getControllo("DatiProcedente", true);

						if (DatiDebitore != null && DatiDebitore is SequencePlaceholder && ((SequencePlaceholder)DatiDebitore)._sequence != null)
							ConBenePignoratoObligatorio = ((SequencePlaceholder)DatiDebitore)._sequence.getControllo("BenePignorato", true);
					}

					if (ConBenePignoratoObligatorio != null)
					{
						// elimina is called on whichever BenePignorato control was found.
						ConBenePignoratoObligatorio.elimina(true, false, true);
					}
				}
			}
		}
		
		/// <summary>
		///	Elimina deposti complementari presenti nel deposito principale
		/// </summary>
		public void DeleteDepositiComplementari()
		{
			List<OleDbParameter> parameters = new List<OleDbParameter>();
			parameters.Add(new OleDbParameter("IdPct", this.Dati.IdPct));
			// Finds the distinct envelope numbers of type 'C' linked to this principal deposit
			// through NumeroBustaPrincipale = IdPct.
			DataTable dtNumeroBuste = DatabaseConnector.RiempiDataTable("SELECT DISTINCT NumeroBusta FROM DepositiComplementari WHERE TipoBusta = 'C' AND NumeroBustaPrincipale = @IdPct", parameters);
			foreach (DataRow r in dtNumeroBuste.Rows)
			{
				string numbusta = r["NumeroBusta"].ToString();
				// The envelope folder sits under PCT_DATA, grouped by pratica: e.g. CodPratica 12
				// and envelope 57 give strBasePath + PCT_DATA\12\57.
				string pathbusta = VariabiliGlobali.strBasePath + "PCT_DATA\\" + this.Dati.CodPratica + "\\" + numbusta;
				if (numbusta != "")
				{
					long idBustaNumerico;
					// A numeric envelope number is bound as a long; anything else is bound as the
					// raw string.
					object idBusta = long.TryParse(numbusta, out idBustaNumerico) ? (object)idBustaNumerico : numbusta;
					List<string> query = new List<string>();
					// Emails are detached by setting IdPct to null rather than deleted; the
					// history, notified subjects, attachments and the PCT row itself are deleted,
					// all for the complementary envelope's id.
					query.Add("UPDATE EmailScaricate SET IdPct = null WHERE IdPct = @IdPct");
					query.Add("UPDATE EmailInviate SET IdPct = null WHERE IdPct = @IdPct");
					query.Add("DELETE FROM PctStati WHERE IdPCT = @IdPct");
					query.Add("DELETE FROM PctSoggettoNotificato WHERE IdPCT = @IdPct");
					query.Add("DELETE FROM PctAllegati WHERE IdPCT = @IdPct");
					query.Add("DELETE FROM PCT WHERE IDPCT = @IdPct");
					List<List<OleDbParameter>> queryParameters = new List<List<OleDbParameter>>();
					// Each query gets its own OleDbParameter, since one parameter object cannot
					// belong to two parameter collections.
					for (int i = 0; i < query.Count; i++)
						queryParameters.Add(new List<OleDbParameter>() { new OleDbParameter("IdPct", idBusta) });
					DbUtils.EseguiQueryMultiple(VariabiliGlobali.strPathDatabaseAgenda, query, queryParameters, false, null, false, false);
					// The message appears once per deleted envelope, before its folder is removed.
					MessageBox.Show("Eliminazione completata con successo", "OPERAZIONE COMPLETATA", MessageBoxButtons.OK, MessageBoxIcon.Information);
					if (Directory.Exists(pathbusta)) //Elimino la cartella solo se esiste
					{
						// The folder is emptied first because Directory.Delete without the
						// recursive flag fails on a non-empty folder.
						Comuni.SvuotaCartella(pathbusta);
						Directory.Delete(pathbusta);
					}
				}
			}
			List<OleDbParameter> parametersEliminazione = new List<OleDbParameter>();
			parametersEliminazione.Add(new OleDbParameter("IdPct", this.Dati.IdPct));
			// Finally removes every link row for this principal, including rows whose envelope
			// number was empty and so skipped above.
			DbUtils.EseguiQuery(VariabiliGlobali.strPathDatabaseAgenda, "DELETE FROM DepositiComplementari WHERE NumeroBustaPrincipale = @IdPct", parametersEliminazione, (OleDbConnection)null, false);
		}
		#endregion
	}
}
