/*
 * Holds process-wide application state as static members of one class: file and folder names as
 * constants, absolute paths under the executable's folder built once when the class is first used,
 * and mutable fields for paths, license status, the logged-in user and signing options. Most path
 * fields have no initializer and stay null until something assigns them, so code that combines or
 * opens them must run after that assignment. Enums here give fixed numeric codes for practice
 * sectors, practice types, user roles and post-open actions.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;
using System.Data.OleDb;
using System.Security.Cryptography.X509Certificates;
using static Utilities.VarUtilities;

namespace Utilities
{
	/// <summary>
	/// Every member is static, so each value is a single copy shared by the whole process, and a
	/// change made by one caller is seen by all others.
	/// </summary>
	public static class VariabiliGlobali
	{
        /// <summary>
        /// A Rectangle is a struct, so until assigned this holds an empty rectangle with zero
        /// position and size rather than null.
        /// </summary>
        public static Rectangle MonitorCorrente;

        #region NOMI CARTELLE E FILE PER DATABASE (PATH FISICO)
        /// <summary>
        /// Bare file names with no folder part; to get a full path they must be combined with a
        /// directory.
        /// </summary>
        public const string strFileExeConfig = "Agenda.exe.config";
        public const string DbAgendaNomeFile = "Agenda.mdb";
        public const string DbComuniNomeFile = "Comuni.mdb";
        public const string DbCalcoloRiMoNomeFile = "CalcoloRiMo.mdb";
        public const string DbTribunaliNomeFile = "Tribunali.mdb";
        public const string DbMail = "Mail.mdb";
        public const string DbUserData = "UserData.mdb";
        public const string DbUserDataEmpty = "UserDataEmpty.mdb";

        /// <summary>
        /// Relative folder names, each meant to be combined with a parent directory.
        /// </summary>
        public const string SubFolderBackupDefault = "_Backup";
        public const string SubFolderModelli = "Modelli";
        public const string SubFolderDocuments = "_Documents";
        public const string SubFolderEmail = "Email";
        public const string SubFolderLogs = "Logs";
        public const string SubFolderDatabase = "_Database";
        public const string SubFolderPCT_DATA = "PCT_DATA";
        public const string SubFolderProcessoTelematico = "PT";
        public const string SubFolderFatture = "Fatture";
        public const string SubFolderProcessoTelematico_PerInvio = "Per invio";
        public const string SubFolderProcessoTelematico_Archiviati = "Archiviati";
        public const string SubForderTEMP = "_Temp";
        public const string SubFolderEmailPraticaInviate = "Email inviate";
        /// <summary>
        /// This constant and the next one have the same value, so combining either with the same
        /// parent gives the same path.
        /// </summary>
        public const string SubFolderDocumentiNotificazioni = "Notificazioni";
        public const string SubFolderEmailNotificazioni = "Notificazioni";
        #endregion


        #region ETICHETTE DA UTILIZZARE PER I TEMPLATER
        /// <summary>
        /// Relative paths that use a backslash separator and start with the same folder name as
        /// SubFolderModelli.
        /// </summary>
        public const string Modelli_NIR_RTF = "Modelli\\NIR.rtf";
        public const string Modelli_ReportPagamenti_RTF = "Modelli\\ReportPagamenti.rtf";
        public const string Modelli_RelazioneNotificazione = "Modelli\\Relazione Notificazione.rtf";

        public const string Modelli_ConformitaPCT = "Modelli\\Conformita.rtf";
        public const string Modelli_ConformitaPT = "Modelli\\ConformitaPT.rtf";
        public const string Modelli_ConformitaCopiaCartacea = "Modelli\\Conformita copia analogica.rtf";
        public const string Modelli_ConformitaCopiaDaFascicolo = "Modelli\\Conformita copia informatica da fascicolo.rtf";
        public const string Modelli_ConformitaCopiaPerImmagine = "Modelli\\Conformita copia informatica per immagine.rtf";
        #endregion


        #region NOMI FILE SUL DB
        public const string Notificazione_PDF = "Relata.pdf";
        /// <summary>
        /// The notification PDF name with the .p7m suffix appended, so it pairs with
        /// Notificazione_PDF above.
        /// </summary>
        public const string Notificazione_PDFP7M = "Relata.pdf.p7m";
        public const string Notificazione_RTF = "Relata.rtf";
        public const string attoEml = "atto.eml";
        public const string attoEnc = "atto.enc";
        public const string TblConfig_UltimoBackupCompleto = "ultimobackup";
        /// <summary>
        /// Being const, the value is copied into code that uses it when that code is compiled, so
        /// changing it also requires those callers to be rebuilt.
        /// </summary>
        public const string IndirizzoPecSdi = "sdi01@pec.fatturapa.it";
        #endregion
        

        //DETERMINA IL TIPO LICENZA(VERSIONE DEL SOFTWARE)
        public static Licenza.Prodotto TipoSetup = Licenza.Prodotto.AgendaCompleta;

        // Relativo alle verifiche per la Registrazione della licenza
        public enum StatoRegistrazione
        {
            /// <summary>
            /// Members are numbered from 1, so the default value 0 matches no member.
            /// </summary>
            DaRegistrare = 1,
            RegistrazioneScaduta = 2,
            EvalExpired = 3,
            Registrata = 4
        }
        /// <summary>
        /// Starts as the default value 0, which is not a named member, until a registration check
        /// assigns it.
        /// </summary>
        public static StatoRegistrazione StatoLicenza;
        public static string SerialeLicenza;
        public static bool RegistrazioneInvalidata = false;


        /// <summary>
        /// Utente attualmente loggato  (0 = Admin)
        /// </summary>
        public static int CodUtenteLoggato = 0;

        /// <summary>
        /// These flags start false and must be set explicitly.
        /// </summary>
        public static bool IsPrimoAccessoAgenda = false;

        public static bool IsAgendaInRete = false;
        public static string VersioneDB;
        public static string VersioneAgenda;

        public static bool VersioneSoftwareNonAllineataConDatabase = false;

        #region VARIABILI GLOBALI STRINGA (PROPRIETAà PER CONFIGURAZIONE INTERNA - PERCORSI)
        /// <summary>
        /// Static field initializers run in text order, so this must stay above the paths that
        /// combine with it; if it were still null, Path.Combine would throw ArgumentNullException.
        /// </summary>
        public static readonly string strPathFileAusiliari = Path.Combine(Application.StartupPath, "File ausiliari");
        public static readonly string strPathFolderReleaseNotesFileAusiliari = Path.Combine(strPathFileAusiliari, "ReleaseNotes");
        public static readonly string strPathFolderTutorialFileAusiliari = Path.Combine(strPathFileAusiliari, "Tutorials");

        /// <summary>
        /// A full path to a single PDF file, not a folder.
        /// </summary>
        public static readonly string strPathFileAusiliari_IstruzioniPT = Path.Combine(strPathFileAusiliari, "IstruzioniPT.pdf");
        public static readonly string strPathModuliProcessoTelematico = Path.Combine(strPathFileAusiliari, "ModuliPT");

        /// <summary>
        /// Null until assigned, like the uninitialized path fields that follow.
        /// </summary>
        public static string strBasePath; //CARTELLA RADICE IN CUI SI TROVA L'APPLICAZIONE AGENDA

        public static string strPathDatabases;
        public static string strPathDatabaseAgenda;
        public static string strPathDatabaseComuni;
        public static string strPathDatabaseMail;
        public static string strPathDatabaseUserData;
        public static string strPathDatabaseTribunali;
        public static string strPathErrorLogs;
        

        public static string strPathDocuments;
        public static string strPathDocumentiUtente;
        public const string SubFolderDocumentiUtente = "Utenti";


        /// <summary>
        /// Verbatim strings with two relative segments, all starting with the same folder name as
        /// SubFolderEmail.
        /// </summary>
        public const string strRelativePathEmailTemp = @"Email\Temp";
        public const string strRelativePathEmailPratiche = @"Email\Pratiche";
        public const string strRelativePathEmailGeneriche = @"Email\Generiche";
        public const string strRelativePathEmailBozze = @"Email\In preparazione";
        public const string strRelativePathEmailInviate = @"Email\Inviate";


        public static string strPathPctData;
        public static string strPathProcessoTelematico;
        public static string strPathProcessoTelematico_PerInvio;
        public static string strPathProcessoTelematico_Archiviati;

        public static string strPathEmail;
        public static string strPathFatture;
        public static string strPathEmailBozze;
        public static string strPathEmailInviate;

        public static string strPathBackup;
        

        /// <summary>
        /// These start as empty strings rather than null, unlike the path fields above, so string
        /// methods can be called on them before any assignment.
        /// </summary>
        public static string PercorsoSfoglia_PCT = "";
        public static string PercorsoSfoglia_Notificazioni = "";
        public static string PercorsoSfoglia_EmailGeneriche = "";
        public static string PercorsoSfoglia_ProcessoTelematico = "";
        public static string PercorsoSfoglia_GeneratoreConformità = "";

        #endregion

        /// <summary>
        /// A new System.Timers.Timer starts disabled with a 100 ms interval, and it raises Elapsed
        /// on thread-pool threads, so a handler that touches forms must marshal back to the UI
        /// thread.
        /// </summary>
        public static System.Timers.Timer Timer_ControlloSegnalazioneInterruzioni = new System.Timers.Timer();
        public static string PathEsportaXml = "";

        #region Tutorial
        /// <summary>
        /// Null until a tutorial form is created and stored here, so readers must check for null.
        /// </summary>
        public static Tutorial.FormTutorial frmTutorial = null;
        #endregion


        public static bool DevoAprirePannelloMail = false;

        /// <summary>
        /// Defaults to Nessuna so that no extra action runs unless one is set.
        /// </summary>
        public static AzioneDaFarePostAperturaPratica AzionePostAperturaPratica = AzioneDaFarePostAperturaPratica.Nessuna;

        public static bool CercaInDocumenti = false;

        /// <summary>
        /// Valore globale del campo Importo di una voce di spesa
        /// </summary>
        public static double ImportoVoceDiSpesa = 0F;

        /// <summary>
        /// Stays UnKnown until the current system is detected and stored.
        /// </summary>
        public static WindowsVersions SistemaOperativoPcCorrente = WindowsVersions.UnKnown;

        #region   GESTIONE FIRME DIGITALI
        /// <summary>
        /// A nested class with public mutable fields; one instance is shared through OpzioniFirma.
        /// </summary>
        public class OpzioniFirmaDigitale
        {
            /// <summary>
            /// Se true forza la firma PADES (pdf firmato)
            ///     Se false si affida a "FirmaDigitale" per capire quale tipo di firma apporre
            /// </summary>
            public bool UsaFirmaPadesPerFirmarePdf;
            public bool IsFirmaPadesVisibile;

            /// <summary>
            /// The only constructor always assigns this field, and field initializers run before
            /// the constructor body, so the value written here never remains.
            /// </summary>
            public SistemaDiFirma TipoFirma = SistemaDiFirma.Vecchio_Crypto;
            
            public Bit4Id.Bit4id_Type VersioneBit4idPreferita;

            public OpzioniFirmaDigitale(bool UsaFirmaPadesPerFirmarePdf, bool IsFirmaPadesVisibile, SistemaDiFirma TipoFirma, Bit4Id.Bit4id_Type VersioneBit4idDaUtilizzare)
            {
                this.UsaFirmaPadesPerFirmarePdf = UsaFirmaPadesPerFirmarePdf;
                this.IsFirmaPadesVisibile = IsFirmaPadesVisibile;
                this.TipoFirma = TipoFirma;
                this.VersioneBit4idPreferita = VersioneBit4idDaUtilizzare;
            }

            /// <summary>
            /// Backed by short with values 1 and 2, so the default 0 matches neither member.
            /// </summary>
            public enum SistemaDiFirma : short
            {
                Nuovo_Pkcs11 = 1,
                Vecchio_Crypto = 2
            }
        }
        /// <summary>
        /// Null until an OpzioniFirmaDigitale is constructed and assigned, so signing code must not
        /// read it earlier.
        /// </summary>
        public static OpzioniFirmaDigitale OpzioniFirma;
        #endregion

        /// <summary>
        /// Null until a certificate store is opened and stored here.
        /// </summary>
        public static X509Store CertificateStore = null;

        public static string strPathDBOldRemota;
        public static string strPathTempRemota;
        public static string strPathTempLocale;

        public const string PT_AttestazioneConformitaNomeFile = "Attestazione Conformità.pdf";
        /// <summary>
        /// 30 × 1024 × 1024 = 31457280 bytes; because it is a double, comparing it with an integer
        /// file size converts the size to double.
        /// </summary>
        public const double trentaMb = 31457280; // in Byte

        #region CONST SOPPRESSIONE BANCA DATI
        /// <summary>
        /// Starts false, so complementary deposits are created only after this is set to true.
        /// </summary>
        public static bool CreaDepositiComplementari = false;
        public static String RefId_Complemetare;
        public static string sAmbiente;
        public static string destinationPath_DepComplementare;

        public static bool procedereConBackupIncrementale = false;
        #endregion

        public enum AzioneDaFarePostAperturaPratica
        {
            Nessuna = 0,
            ApriTabUdienze = 1
        }

        /// <summary>
        /// Apart from All, the values run from 0 to 15 with no gaps, one per role.
        /// </summary>
        public enum TipoUtente
        {
            All = -1,       // utilizzato solo per le ricerche
            Personali = 0,
            Cliente = 1,
            Controparte = 2,
            AvvocatoStudio = 3,
            AvvocatoControparte = 4,
            AvvocatoDomiciliatario = 5,
            Collaboratore = 6,
            Ausiliario = 7,
            CTP = 8,
            AvvocatoControparteDomiciliatorio = 9,
            CTU = 10,
            Dominus = 11,
            ConsulenteControparte = 12,
            ConsulenteParte = 13,
            Altri = 14,
            Codifensore = 15
        }

        /// <summary>
        /// Backed by short and numbered from 1 to 14; the Description attribute holds a display
        /// text that can be read through reflection.
        /// </summary>
        public enum SettorePratica : short
        {
            [System.ComponentModel.Description("Amministrativo")]
            Amministrativo = 1,
            [System.ComponentModel.Description("Penale")]
            Penale = 2,
            [System.ComponentModel.Description("Stragiudiziale")]
            Stragiudiziale = 3,
            [System.ComponentModel.Description("Civile")]
            Civile = 4,
            [System.ComponentModel.Description("Tributario")]
            Tributario = 5,
            [System.ComponentModel.Description("Lavoro")]
            Lavoro = 6,
            [System.ComponentModel.Description("Procedimenti speciali")]
            ProcedimentiSpeciali = 7,
            [System.ComponentModel.Description("Procedimenti esecutivi")]
            ProcedimentiEsecutivi = 8,
            [System.ComponentModel.Description("Contabile")]
            Contabile = 9,
            [System.ComponentModel.Description("Internazionale")]
            Internazionale = 10,
            [System.ComponentModel.Description("Previdenziale")]
            Previdenziale = 11,
            [System.ComponentModel.Description("Fallimentare")]
            Fallimentare = 12,
            [System.ComponentModel.Description("Mediazione")]
            Mediazione = 13,
            [System.ComponentModel.Description("Negoziazione")]
            Negoziazione = 14,
        }

        /// <summary>
        /// Backed by short with values 1 and 2, so 0 matches no member.
        /// </summary>
        public enum TipologiaPraticaDb : short
        {
            [System.ComponentModel.Description("Giudiziale")]
            Giudiziale = 1,
            [System.ComponentModel.Description("Stragiudiziale")]
            StraGiudiziale = 2
        }

        /// <summary>
        /// A date-only format pattern; being const, it cannot be changed at run time.
        /// </summary>
        public const string ddMMyyyy = "dd/MM/yyyy";

        #region ONLYTAX
        public const double MoltiplicatorePEC = 1.365;
        #endregion

        #region MINUTA UDIENZA
        /// <summary>
        /// Riferimento Amministrazione
        /// </summary>
        public static string gRifAmministrazione;
        /// <summary>
        /// Causale
        /// </summary>
        public static string gCausale;
        #endregion



        /// <summary>
        /// The same date pattern plus a 24-hour time; unlike ddMMyyyy it is a plain static field,
        /// so any code can overwrite it.
        /// </summary>
        public static string ddMMyyyy_HHmmss = "dd/MM/yyyy HH:mm:ss";

        #region BLOCCO FUNZIONALITA' VERSIONE FREE SIMPLY PRO

        /// <summary>
        /// DateTime cannot be declared const, so static readonly is used, and the value is fixed
        /// once when the class is initialized.
        /// </summary>
        public static readonly DateTime DataPrimoAvvisoBloccoUpdatesVersioneFree = new DateTime(2015, 11, 01);
        public static readonly DateTime DataBloccoUpdatesVersioneFree = new DateTime(2016, 1, 1);
        #endregion

    }
}
