/*
 * Holds shared program-wide data: static reference lists (most without initialisers), fixed format
 * strings and constants, enums, and small record classes built from database rows. PartePratica
 * extends UtenteAgenda. While it is being constructed, it looks up its user type and procedural
 * position in the static TipologieUtente and PosizioniProcessuali lists, so those lists must be
 * assigned before any PartePratica is created. ConfigurazioneGoogleSync reads and writes a
 * four-field comma-separated string and writes its dates with CalendarSync_DateHourFormat.
 * GetNomeParametro and GetCommentoParametro turn a ParametriDB value into a name and a
 * description, and GetLogPrefix turns a LogType into a log prefix; each of the three throws for a
 * value it has no case for.
 */
using System;
using System.Windows.Forms;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using DevComponents.DotNetBar;
using Utilities.Codifica;

namespace Utilities
{
    /// <summary>
    /// Static class, so it is never instantiated: its fields act as process-wide globals and its
    /// nested types are reached as VarUtilities.Name. The static field initialisers below
    /// (NatureGiuridiche, the icon readers and image lists, LastVersioneTutorialAvviata,
    /// NazioniConItaliaFirst) run in textual order before the class's static fields are first used.
    /// If one of them throws, the runtime reports a TypeInitializationException on that access and
    /// on every later one.
    /// </summary>
    public static class VarUtilities
    {
        // PartePratica non la gestisco in Main perchè fa uso di TipologieUtente e PosizioniProcessuali. E non c'è tempo da perdere.
        public class PartePratica : UtenteAgenda
        {
            /// <summary>
            /// Set once in the constructor to the first entry of TipologieUtente whose
            /// CodTipoUtente equals the code passed in. When no entry matches, it holds the default
            /// value of TipoUtente. It is public and writable, so callers can replace it later.
            /// </summary>
            public TipoUtente TipoParte;
            /// <summary>
            /// Resolved the same way as TipoParte, but against PosizioniProcessuali and
            /// CodPosizioneProcessuale. The list is read only at construction, so replacing or
            /// changing PosizioniProcessuali later does not update an existing PartePratica.
            /// </summary>
            public PosizioneProcessuale PosizProcessuale;
            /// <summary>
            /// Private and readonly: assigned only from the constructor argument of the same name,
            /// which the DataRow constructor reads from the IntestatarioPratica column.
            /// </summary>
            private readonly bool IntestatarioPratica;

            /// <summary>
            /// Passes the identity fields to UtenteAgenda first, so CognomeNome and
            /// NominativoAndCodFisc are already built when the two lookups run. Both lookups call
            /// FirstOrDefault on a static list; if that list is still null,
            /// Enumerable.FirstOrDefault throws ArgumentNullException and no object is created.
            /// When a list holds duplicate codes, the earliest entry wins.
            /// </summary>
            public PartePratica(int codUtente, string nome, string cognome, string codiceFiscale, string partitaIva, short CodPosizProcessuale, short TipoUtenteLinkParti, bool IntestatarioPratica)
                : base(codUtente, nome, cognome, codiceFiscale, partitaIva)
            {
                this.IntestatarioPratica = IntestatarioPratica;

                // Example: TipoUtenteLinkParti = 3 with TipologieUtente holding codes 1, 3, 3
                // picks the second element. With codes 1 and 2 only, nothing matches and TipoParte
                // stays at its default.
                this.TipoParte = VarUtilities.TipologieUtente.FirstOrDefault(tipologia => tipologia.CodTipoUtente == TipoUtenteLinkParti);
                this.PosizProcessuale = VarUtilities.PosizioniProcessuali.FirstOrDefault(posiz => posiz.CodPosizioneProcessuale == CodPosizProcessuale);
            }
            /// <summary>
            /// Maps a row onto the main constructor: CodTipoParte feeds TipoUtenteLinkParti and
            /// Piva feeds partitaIva. Text columns go through ToString, so a DBNull value becomes
            /// an empty string. The numeric and boolean columns use Convert, which throws
            /// InvalidCastException on DBNull, and throws OverflowException if CodPosizProcessuale
            /// or CodTipoParte does not fit in a short. Every named column must exist in the row's
            /// table, or the indexer throws.
            /// </summary>
            public PartePratica(DataRow Record) : this(System.Convert.ToInt32(Record["CodUtente"]), Record["Nome"].ToString(), Record["Cognome"].ToString(),
                Record["CodiceFiscale"].ToString(), Record["Piva"].ToString(), System.Convert.ToInt16(Record["CodPosizProcessuale"]), System.Convert.ToInt16(Record["CodTipoParte"]),
                System.Convert.ToBoolean(Record["IntestatarioPratica"])) { }
        }

        /// <summary>
        /// Identity data for a user. Every property has a private setter, so the constructor fixes
        /// all values, and the two display strings are computed once from the inputs rather than on
        /// each read.
        /// </summary>
        public class UtenteAgenda { // SERVE PER VARUTILITIE.ACTU... DA AGGIORNARE OGNI VOLTA CHE VIENE FATTA LA SELECT
            public int CodUtente { get; private set; }
            public string Nome { get; private set; }
            public string Cognome { get; private set; }
            public string CodiceFiscale { get; private set; }
            /// <summary>
            /// Built from the surname, a space, then the first name, and passed through the
            /// CapitalizeEveryWord extension with LowerCaseTheRest set. Because the result is
            /// stored, it is not recomputed afterwards.
            /// </summary>
            public string CognomeNome { get; private set; }
            /// <summary>
            /// Format is CognomeNome, two spaces, then the tax code in square brackets. An empty
            /// codiceFiscale still yields the brackets, so the value ends in "  []".
            /// </summary>
            public string NominativoAndCodFisc { get; private set; }
            public string PartitaIva { get; private set; }

            /// <summary>
            /// String concatenation treats a null nome or cognome as empty, so a null nome gives
            /// the surname followed by one trailing space; CapitalizeEveryWord is then called on
            /// that combined string.
            /// </summary>
            public UtenteAgenda(int codUtente, string nome, string cognome, string codiceFiscale, string partitaIva)
            {
                this.CodUtente = codUtente;
                this.Nome = nome;
                this.Cognome = cognome;
                this.CodiceFiscale = codiceFiscale;
                this.CognomeNome = (cognome + " " + nome).CapitalizeEveryWord(LowerCaseTheRest: true);
                this.NominativoAndCodFisc = this.CognomeNome + "  [" + codiceFiscale + "]";
                this.PartitaIva = partitaIva;
            }
        }

        /// <summary>
        /// Its field order matches the layout InProgress,CodUtente,DataStart,DataFinish given in
        /// the description of the GoogleSyncCuncurrency parameter. The string constructor reads
        /// that layout, and ToStringDb_Csv writes it back in the same order.
        /// </summary>
        public class ConfigurazioneGoogleSync
        {
            public bool InEsecuzione;
            /// <summary>
            /// Stays 0 when the stored field is blank; otherwise it is the parsed Int64.
            /// </summary>
            public long CodUtente;
            /// <summary>
            /// Both are nullable: an empty field in the stored string maps to null, and null is
            /// written back as an empty field.
            /// </summary>
            public DateTime? DataInizio, DataFine;

            /// <summary>
            /// Needs at least four comma-separated fields, or indexing the array throws
            /// IndexOutOfRangeException; extra fields are ignored. A null argument throws at the
            /// Replace call. Example: "True,5,," yields InEsecuzione true, CodUtente 5 and both
            /// dates null, while "False" alone throws because the array has one element.
            /// </summary>
            public ConfigurazioneGoogleSync(string ParametriDbSeparatiDaVirgole)
            {
                // Every '.' in the whole string becomes ':', not only those in the dates. In a
                // custom format string such as CalendarSync_DateHourFormat, ':' is replaced by the
                // current culture's time separator, so a culture that uses '.' writes times as
                // HH.mm.ss. This replacement turns them back into colons before parsing.
                ParametriDbSeparatiDaVirgole = ParametriDbSeparatiDaVirgole.Replace('.', ':'); // Nelle impostazioni m'incasina le date se ci stanno i punti.
                string[] ArrayImpostazioni = ParametriDbSeparatiDaVirgole.Split(',');
                // Convert.ToBoolean on a string accepts True or False in any letter case and
                // throws FormatException for anything else, such as 1 or 0. Convert.ToInt64 throws
                // FormatException for non-numeric text.
                InEsecuzione = Convert.ToBoolean(ArrayImpostazioni[0]); CodUtente = string.IsNullOrWhiteSpace(ArrayImpostazioni[1]) ? 0 : Convert.ToInt64(ArrayImpostazioni[1]);
                // Each date is parsed with Convert.ToDateTime, which follows the current culture's
                // date order. A non-blank field that cannot be read throws FormatException rather
                // than becoming null.
                DataInizio = string.IsNullOrWhiteSpace(ArrayImpostazioni[2]) ? (DateTime?)null : Convert.ToDateTime(ArrayImpostazioni[2]);
                DataFine = string.IsNullOrWhiteSpace(ArrayImpostazioni[3]) ? (DateTime?)null : Convert.ToDateTime(ArrayImpostazioni[3]);
            }
            /// <summary>
            /// Typed constructor: DataInizio is required here and stored as a non-null value, while
            /// DataFine may be null. No parsing or validation takes place.
            /// </summary>
            public ConfigurazioneGoogleSync(bool InEsecuzione, long CodUtente, DateTime DataInizio, DateTime? DataFine)
            {
                this.InEsecuzione = InEsecuzione; this.CodUtente = CodUtente;
                this.DataInizio = DataInizio; this.DataFine = DataFine;
            }

            /// <summary>
            /// Writes the four fields in the order the string constructor reads them: bool.ToString
            /// gives True or False, CodUtente gives its digits, and each date is written with
            /// CalendarSync_DateHourFormat or left as an empty field when null. Example:
            /// InEsecuzione false, CodUtente 12 and no dates give "False,12,,", and feeding that
            /// back to the string constructor restores false, 12, null, null.
            /// </summary>
            public string ToStringDb_Csv()
            {
                return this.InEsecuzione.ToString() + "," + this.CodUtente + "," + (!this.DataInizio.HasValue ? "" : this.DataInizio.Value.ToString(VarUtilities.CalendarSync_DateHourFormat)) + "," 
                    + (!this.DataFine.HasValue ? "" : this.DataFine.Value.ToString(VarUtilities.CalendarSync_DateHourFormat));
            }
        }

        /// <summary>
        /// These lists have no initialiser, so each stays null until code assigns it.
        /// PartePratica's constructor reads TipologieUtente and PosizioniProcessuali and fails
        /// while they are null.
        /// </summary>
        public static List<TipoUtente> TipologieUtente;
        public static List<StatoPratica> StatiPratica;
        public static List<PosizioneProcessuale> PosizioniProcessuali;
        public static List<RegistroPEC> RegistriPEC;
        public static List<RegistroPEC> RegistriPECconRegVuoto; // Agg. SEPARATAMENTE ogni volta che la variabile sopra viene pulita e ricreata!
        public static List<RegistroPolisweb> RegistriPolisweb;
        public static List<SettorePolisweb> SettoriPolisweb;
        public static List<TipoScadenza> TipiScadenza;
        public static List<TipoScadenza> TipiScadenzaAll;
        /// <summary>
        /// Unlike the lists around it, this one is assigned from NaturaGiuridica.Elenco during
        /// static initialisation of VarUtilities.
        /// </summary>
        public static List<NaturaGiuridica> NatureGiuridiche = NaturaGiuridica.Elenco;
        public static List<OrdineAvvocato> OrdiniAvvocati;
        public static List<ReleaseNotes.Nota> ReleaseNotes;
        public static List<Tutorial.Tutorial> ListaTutorial;
        public static List<ComuneIstat> ComuniIstat;

        /// <summary>
        /// Both start at 0 and keep that value until code assigns them.
        /// </summary>
        public static int LunghezzaMinimaCodiceIstat;
        public static int LunghezzaMaxCodiceIstat;
        /// <summary>
        /// A const float, so its value is compiled into every caller that reads it. Callers in
        /// other assemblies must be rebuilt to see a change.
        /// </summary>
        public const float PARCELLA_SPESE_GENERALI = 15.0F;

        #region Formati DateTimePicker

        /// <summary>
        /// Custom DateTimePicker formats: dddd and MMMM produce the full day and month names in the
        /// formatting culture, and dd/MM/yyyy gives a two-digit day and month with a four-digit
        /// year. The '/' is replaced by the culture's date separator.
        /// </summary>
        public const string FormatDateTimePickerDataConGiorno = "dddd dd MMMM yyyy";
        public const string FormatDateTimePickerDataBreve = "dd/MM/yyyy";

        #endregion

        #region GoogleSync DateTime Format

        /// <summary>
        /// 24-hour time (HH) with seconds, used by ToStringDb_Csv for both sync dates. Its '/' and
        /// ':' become the culture's separators, and the ConfigurazioneGoogleSync string constructor
        /// maps dots back to colons before parsing.
        /// </summary>
        public const string CalendarSync_DateHourFormat = "dd/MM/yyyy HH:mm:ss";

        #endregion

        /// <summary>
        /// Value type with three string fields; default(DatiFormAggiornamento) has all three null.
        /// </summary>
        public struct DatiFormAggiornamento {
            public string ReleaseNotes;
            public string MessaggioVersione;
            public string LinkSito;
        }

        #region Log Stuffs

        /// <summary>
        /// Every member has its own case in GetLogPrefix, so adding a member here without a
        /// matching case makes GetLogPrefix throw for it.
        /// </summary>
        public enum LogType
        {
            Generico, Email, PCT_Database, PCT_Generici, PCT_XmlParsing, Imbustamento, GoogleSync_DatabaseConnection, GoogleSync_ErroreGenerico, GoogleSync_Response, Database_Generico,
            Notificazione_Generic, Notificazione_Database, FirmaFile, Polisweb_Generic, Polisweb_Database, Polisweb_PianificazioneOperazioni, LayoutListView, CertificatoFirma_DebugMode,
            CorreggiNomiDocumentiPolisweb, Licenza, Tutorial, Unhandled_Exception, FatturazioneTariffario, SegnalazioneInterruzioni_Download, SegnalazioneInterruzioni_Parser,
            BackupRestore
        }

        /// <summary>
        /// Switches on the log type and returns a short fixed prefix. Several prefixes differ from
        /// the member name: SegnalazioneInterruzioni_Download gives DisserviziDownload and
        /// Unhandled_Exception gives UnhandledEx. The default branch is reached only by values
        /// outside the named members, such as (LogType)99, and it throws instead of returning a
        /// prefix.
        /// </summary>
        internal static string GetLogPrefix(LogType TipoLog)
        {
            // This empty initial value is never returned, because every case overwrites it and the
            // default branch throws.
            string prefix = "";

            switch (TipoLog)
            {
                case LogType.Polisweb_Generic:
                    prefix = "PoliswebGeneric";
                    break;
                case LogType.Polisweb_Database:
                    prefix = "PoliswebDb";
                    break;
                case LogType.Polisweb_PianificazioneOperazioni:
                    prefix = "PoliswebPianificazioneOp";
                    break;
                case LogType.Generico:
                    prefix = "Generic";
                    break;
                case LogType.Email:
                    prefix = "Email";
                    break;
                case LogType.PCT_Database:
                    prefix = "PctDb";
                    break;
                case LogType.PCT_Generici:
                    prefix = "Pct";
                    break;
                case LogType.PCT_XmlParsing:
                    prefix = "PctXml";
                    break;
                case LogType.Imbustamento:
                    prefix = "Imbustamento";
                    break;
                case LogType.GoogleSync_DatabaseConnection:
                    prefix = "GoogleDbConnection";
                    break;
                case LogType.GoogleSync_ErroreGenerico:
                    prefix = "GoogleGeneric";
                    break;
                case LogType.Database_Generico:
                    prefix = "DbGeneric";
                    break;
                case LogType.GoogleSync_Response:
                    prefix = "GoogleResponse";
                    break;
                case LogType.Notificazione_Generic:
                    prefix = "Notificazione";
                    break;
                case LogType.Notificazione_Database:
                    prefix = "NotificazioneDb";
                    break;
                case LogType.LayoutListView:
                    prefix = "LayoutListView";
                    break;
                case LogType.CertificatoFirma_DebugMode:
                    prefix = "CertificatoFirma";
                    break;
                case LogType.CorreggiNomiDocumentiPolisweb:
                    prefix = "CorreggiDocPw";
                    break;
                case LogType.Licenza:
                    prefix = "Licenza";
                    break;
                case LogType.FirmaFile:
                    prefix = "FirmaFile";
                    break;
                case LogType.Tutorial:
                    prefix = "Tutorial";
                    break;
                case LogType.Unhandled_Exception:
                    prefix = "UnhandledEx";
                    break;
                case LogType.FatturazioneTariffario:
                    prefix = "FatturazioneTariffario";
                    break;
                case LogType.SegnalazioneInterruzioni_Download:
                    prefix = "DisserviziDownload";
                    break;
                case LogType.SegnalazioneInterruzioni_Parser:
                    prefix = "DisserviziParsing";
                    break;
                case LogType.BackupRestore:
                    prefix = "BackupRestore";
                    break;
                default:
                    throw new Exception("Il metodo GetLogPrefix ha incontrato un tipo di errore non gestito");
            }
            return prefix;
        }

        #endregion

        #region Parametri nel DB

        /// <summary>
        /// Members take implicit values from 0 in declaration order, so TimeoutRequestPolisweb is
        /// 0, CheckVersion is 1, and so on. Both lookup methods below have a case for every member.
        /// </summary>
        public enum ParametriDB
        {
            // ATTENZIONE: posso cambiare nome ai parametri, modificare i commenti e aggiungerne in fondo  alla enum, NON posso cambiare la sequenza numerica o eliminarne
            TimeoutRequestPolisweb, CheckVersion, QueryGoogleEseguita, FiltroDocumentiUtenteAttivo, QueryVisionePresaEseguita, TimerGoogleInterval, OrderMemorandaDataAsc,
            GoogleSyncCuncurrency, QueryPercorsiPctRelativi, TimerControlloEmail, PopupPctDisattivato, MailFiltroRicevuteInviateDal, MailFiltroRicevuteOggettoContiene,
            MailFiltroRicevuteMostraCollegate, MailFiltroRicevuteMostraScollegate, ParcellaAumentoGrandeValore, QueryCorreggiPolisweb, TimeoutEmailDownloader,
            SalvaLayoutListViewAttivo, PopupAvvisoCaratteriDisattivato, AltezzaSplitterDettaglioPratiche, DataNextAvvisoVersioneFree, QueryMonousoCreaFiltroEmailXdata,
            FormRiepilogoPW_RbMostraTutto, FormSincronizzaPratiche_AggiornaScadenze, FormSincronizzaPratiche_NumeroMesiScadenze, FormSincronizzaPratiche_PeriodoAgenda,
            FormSincronizzaPratiche_ScaricaDocumenti, FormSincronizzaPratiche_ImportaPraticheNuove, MailFiltroInviate_InviateDal, MailFiltroInviate_OggettoContiene,
            MailFiltroInviate_MostraCollegate, MailFiltroInviate_MostraScollegate, UsaFirmaPadesPerFirmarePDF, IsFirmaPadesVisibile, FormTutorial_QuandoCompletareTutorial,
            LastVersioneTutorialAvviata, ControllaPresenzaBit4id, QueryMonousoImportAumentiRiduzioni_FromPastTo342, QueryMonousoCorrezioneBugAcconti342,
            FirmaDigitale_SistemaDiFirma, FirmaDigitale_VersioneBit4id, UltimoControlloSegnalazioneInterruzioni, QueryMonousoImportaPec_Pre349, MailFiltroRicevuteIndirizzoMail,
            MailFiltroInviateIndirizzoMail, AvvisoMailGenerica_PecNonPec_Disattivato, OpzioniBackup_ProponiIncrementale, OpzioniBackup_LivelloCompressione,
            OpzioniBackup_OgniTotGiorniBakCompleto, OpzioniBackup_OgniTotGiorniEseguiBak, DataUltimoBackup, ConversioneOneTime_IdAllegatoPct,
            PopupAvvisoDocumentiPoliswebConAllegati, QueryCorreggiEmailBozze, SezioneDocumentiDefault, PopupPswDisattivato
        }

        /// <summary>
        /// Returns the name string for a parameter. Several returned strings do not match their
        /// member: CheckVersion gives CheckVersione, QueryGoogleEseguita gives
        /// CalendarRowsImported, and QueryCorreggiPolisweb gives
        /// 1TimeCorreggiPoliswebIndiciDuplicati. Renaming a member therefore leaves the returned
        /// string unchanged, and only editing a case's literal changes it.
        /// </summary>
        public static string GetNomeParametro(ParametriDB Param)
        {
            switch (Param)
            {
                case ParametriDB.CheckVersion:
                    return "CheckVersione";
                case ParametriDB.FiltroDocumentiUtenteAttivo:
                    return "FiltroDocumentiUtenteAttivo";
                case ParametriDB.GoogleSyncCuncurrency:
                    return "GoogleSyncCuncurrency";
                // Most received-mail filter cases return names without Ricevute, so this one
                // returns MailFiltroInviateDal. The sent-mail filter MailFiltroInviate_InviateDal
                // returns MailFiltroInviate_InviateDal, a string that differs only by the
                // underscore.
                case ParametriDB.MailFiltroRicevuteInviateDal:
                    return "MailFiltroInviateDal";
                case ParametriDB.MailFiltroRicevuteMostraCollegate:
                    return "MailFiltroMostraCollegate";
                case ParametriDB.MailFiltroRicevuteMostraScollegate:
                    return "MailFiltroMostraScollegate";
                case ParametriDB.MailFiltroRicevuteOggettoContiene:
                    return "MailFiltroOggettoContiene";
                case ParametriDB.OrderMemorandaDataAsc:
                    return "OrderMemorandaDataAsc";
                case ParametriDB.ParcellaAumentoGrandeValore:
                    return "ParcellaAumentoGrandeValore";
                case ParametriDB.PopupPctDisattivato:
                    return "PopupPctDisattivato";
                case ParametriDB.QueryCorreggiPolisweb:
                    return "1TimeCorreggiPoliswebIndiciDuplicati";
                case ParametriDB.QueryGoogleEseguita:
                    return "CalendarRowsImported";
                case ParametriDB.QueryPercorsiPctRelativi:
                    return "1TimeQueryPercorsiPCT";
                case ParametriDB.QueryVisionePresaEseguita:
                    return "1TimeQueryVisionePresa";
                case ParametriDB.TimeoutEmailDownloader:
                    return "TimeoutEmailDownloader";
                case ParametriDB.TimeoutRequestPolisweb:
                    return "TimeoutRequestPolisweb";
                case ParametriDB.TimerControlloEmail:
                    return "TimerControlloEmail";
                case ParametriDB.TimerGoogleInterval:
                    return "TimerGoogleInterval";
                case ParametriDB.SalvaLayoutListViewAttivo:
                    return "SalvaLayoutListViewAttivo";
                case ParametriDB.PopupAvvisoCaratteriDisattivato:
                    return "PopupAvvisoCaratteriDisattivato";
                case ParametriDB.AltezzaSplitterDettaglioPratiche:
                    return "AltezzaSplitterDettaglioPratiche";
                case ParametriDB.DataNextAvvisoVersioneFree:
                    return "DataNextAvvisoVersioneFree";
                case ParametriDB.QueryMonousoCreaFiltroEmailXdata:
                    return "TimeQueryCreaFiltroEmailXdata";
                case ParametriDB.FormRiepilogoPW_RbMostraTutto:
                    return "FormRiepPW_RbMostraTutto";
                case ParametriDB.FormSincronizzaPratiche_AggiornaScadenze:
                    return "FormSincronizzaPratiche_AggiornaScadenze";
                case ParametriDB.FormSincronizzaPratiche_NumeroMesiScadenze:
                    return "FormSincronizzaPratiche_NumeroMesiScadenze";
                case ParametriDB.FormSincronizzaPratiche_PeriodoAgenda:
                    return "FormSincronizzaPratiche_PeriodoAgenda";
                case ParametriDB.FormSincronizzaPratiche_ScaricaDocumenti:
                    return "FormSincronizzaPratiche_ScaricaDocumenti";
                case ParametriDB.FormSincronizzaPratiche_ImportaPraticheNuove:
                    return "FormSincronizzaPratiche_ImportaPraticheNuove";
                case ParametriDB.MailFiltroInviate_InviateDal:
                    return "MailFiltroInviate_InviateDal";
                case ParametriDB.MailFiltroInviate_MostraCollegate:
                    return "MailFiltroInviate_MostraCollegate";
                case ParametriDB.MailFiltroInviate_MostraScollegate:
                    return "MailFiltroInviate_MostraScollegate";
                case ParametriDB.MailFiltroInviate_OggettoContiene:
                    return "MailFiltroInviate_OggettoContiene";
                case ParametriDB.UsaFirmaPadesPerFirmarePDF:
                    return "UsaFirmaPadesPerFirmarePDF";
                case ParametriDB.IsFirmaPadesVisibile:
                    return "IsFirmaPadesVisibile";
                case ParametriDB.FormTutorial_QuandoCompletareTutorial:
                    return "FormTutorial_QuandoCompletareTutorial";
                case ParametriDB.LastVersioneTutorialAvviata:
                    return "LastVersioneTutorialAvviata";
                case ParametriDB.ControllaPresenzaBit4id:
                    return "ControllaPresenzaBit4id";
                case ParametriDB.QueryMonousoImportAumentiRiduzioni_FromPastTo342:
                    return "QueryMonousoImportAumentiRiduzioni_FromPastTo342";
                case ParametriDB.QueryMonousoCorrezioneBugAcconti342:
                    return "QueryMonousoCorrezioneBugAcconti342";
                case ParametriDB.FirmaDigitale_SistemaDiFirma:
                    return "FirmaDigitale_SistemaDiFirma";
                case ParametriDB.FirmaDigitale_VersioneBit4id:
                    return "FirmaDigitale_VersioneBit4id";
                case ParametriDB.UltimoControlloSegnalazioneInterruzioni:
                    return "UltimoControlloSegnalazioneInterruzioni";
                case ParametriDB.QueryMonousoImportaPec_Pre349:
                    return "QueryMonousoImportaPec_Pre349";
                case ParametriDB.MailFiltroRicevuteIndirizzoMail:
                    return "MailFiltroRicevuteIndirizzoMail";
                case ParametriDB.MailFiltroInviateIndirizzoMail:
                    return "MailFiltroInviateIndirizzoMail";
                case ParametriDB.AvvisoMailGenerica_PecNonPec_Disattivato:
                    return "AvvisoMailGenerica_PecNonPec_Disattivato";
                case ParametriDB.OpzioniBackup_ProponiIncrementale:
                    return "OpzioniBackup_ProponiIncrementale";
                case ParametriDB.OpzioniBackup_LivelloCompressione:
                    return "OpzioniBackup_LivelloCompressione";
                case ParametriDB.OpzioniBackup_OgniTotGiorniBakCompleto:
                    return "OpzioniBackup_OgniTotGiorniBakCompleto";
                case ParametriDB.OpzioniBackup_OgniTotGiorniEseguiBak:
                    return "OpzioniBackup_OgniTotGiorniEseguiBak";
                case ParametriDB.DataUltimoBackup:
                    return "DataUltimoBackup";
                case ParametriDB.ConversioneOneTime_IdAllegatoPct:
                    return "ConversioneOneTime_IdAllegatoPct";
                case ParametriDB.PopupAvvisoDocumentiPoliswebConAllegati:
                    return "PopupAvvisoDocumentiPoliswebConAllegati";
                case ParametriDB.QueryCorreggiEmailBozze:
                    return "QueryCorreggiEmailBozze";
                case ParametriDB.SezioneDocumentiDefault:
                    return "SezioneDocumentiDefault";
                case ParametriDB.PopupPswDisattivato:
                    return "PopupPswDisattivato";
                default:
                    // Param.ToString() gives the member name, or just the number for an undefined
                    // value, e.g. "99".
                    throw new Exception("GetNomeParametro non ha trovato una corrispondenza per questo parametro: " + Param.ToString());
            }
        }

        /// <summary>
        /// Returns an Italian description for each parameter. The case order differs from the enum,
        /// but a switch matches by value, so order does not matter. Some descriptions carry the
        /// unit or encoding of the stored value: milliseconds for TimeoutRequestPolisweb and
        /// TimerGoogleInterval, seconds for TimeoutEmailDownloader, and the 1/2 codes for
        /// OpzioniBackup_LivelloCompressione.
        /// </summary>
        public static string GetCommentoParametro(ParametriDB Param)
        {
            switch (Param)
            {
                case ParametriDB.CheckVersion:
                    return "Se questo filtro viene impostato a true, subito dopo il boot di agenda viene lanciato un popup che avverte della presenza di una versione piu aggiornata";
                case ParametriDB.TimeoutRequestPolisweb:
                    return "Timeout in millisecondi per le request del Polisweb";
                case ParametriDB.QueryGoogleEseguita:
                    return "Indica se le righe del calendario Google sono già state importate";
                case ParametriDB.FiltroDocumentiUtenteAttivo:
                    return "Indica se il filtro documenti per utente è attivo";
                case ParametriDB.ParcellaAumentoGrandeValore:
                    return "Aumento della parcella per le pratiche di grande valore";
                case ParametriDB.TimeoutEmailDownloader:
                    return "Timeout in SECONDI per errori del MailDownloader";
                case ParametriDB.QueryVisionePresaEseguita:
                    return "Se il valore di questo campo = false al prossimo avvio viene lanciata una query correttiva";
                case ParametriDB.TimerGoogleInterval:
                    return "Intervallo in millisecondi tra un Tick del google sync e il prossimo";
                case ParametriDB.OrderMemorandaDataAsc:
                    return "true se lo ordinamento delle date nel memoranda é Ascending, false se Descending";
                // The field list in this description follows the order that
                // ConfigurazioneGoogleSync parses and writes.
                case ParametriDB.GoogleSyncCuncurrency:
                    return "Evita multipli processi googleSync su pc diversi. Parametri: InProgress,CodUtente,DataStart,DataFinish";
                case ParametriDB.QueryPercorsiPctRelativi:
                    return "Se il valore di questo campo = false al prossimo avvio viene lanciata una query correttiva (PCT)";
                case ParametriDB.TimerControlloEmail:
                    return "Ogni quanti millisecondi controllare le email ricevute";
                case ParametriDB.PopupPctDisattivato:
                    return "True se il popup nel modulo pct non va visualizzato";
                case ParametriDB.MailFiltroRicevuteInviateDal:
                    return "Nell'elenco delle PEC ricevute compaiono solo i messaggi inviati a partire da questa data";
                case ParametriDB.MailFiltroRicevuteOggettoContiene:
                    return "Nell'elenco delle PEC ricevute compaiono solo i messaggi che contengono questo testo nell'oggetto";
                case ParametriDB.MailFiltroRicevuteMostraCollegate:
                    return "Nell'elenco delle PEC ricevute compaiono i messaggi collegati a una pratica";
                case ParametriDB.MailFiltroRicevuteMostraScollegate:
                    return "Nell'elenco delle PEC ricevute compaiono i messaggi non collegati a una pratica";
                case ParametriDB.QueryCorreggiPolisweb:
                    return "Se il valore di questo campo = false al prossimo avvio viene lanciata una proedura correttiva (Polisweb Indici Duplicati), una sola volta";
                case ParametriDB.SalvaLayoutListViewAttivo:
                    return "Se true abilita il salvataggio del layout delle colonne";
                case ParametriDB.PopupAvvisoCaratteriDisattivato:
                    return "True se il popup di avviso caratteri ingranditi all'avvio di Agenda non va visualizzato";
                case ParametriDB.AltezzaSplitterDettaglioPratiche:
                    return "Altezza dello splitter sopra a UC_Pratica";
                case ParametriDB.DataNextAvvisoVersioneFree:
                    return "Data del prossimo Avviso di discontinuità della versione FREE";
                case ParametriDB.QueryMonousoCreaFiltroEmailXdata:
                    return "True se la procedura che crea un filtro mail x data è già stata eseguita 1 volta";
                case ParametriDB.FormRiepilogoPW_RbMostraTutto:
                    return "Form Riepilogo Polisweb: RadioButton MostraTutto";
                case ParametriDB.FormSincronizzaPratiche_AggiornaScadenze:
                    return "FormSincronizzaPratiche: CheckBox AggiornaScadenze";
                case ParametriDB.FormSincronizzaPratiche_NumeroMesiScadenze:
                    return "FormSincronizzaPratiche: RadioButton NumeroMesiScadenze";
                case ParametriDB.FormSincronizzaPratiche_PeriodoAgenda:
                    return "FormSincronizzaPratiche: RadioButton PeriodoAgenda";
                case ParametriDB.FormSincronizzaPratiche_ScaricaDocumenti:
                    return "FormSincronizzaPratiche: CheckBox ScaricaDocumenti";
                case ParametriDB.FormSincronizzaPratiche_ImportaPraticheNuove:
                    return "FormSincronizzaPratiche: CheckBox ImportaPraticheNuove";
                case ParametriDB.MailFiltroInviate_InviateDal:
                    return "Nell'elenco delle PEC inviate compaiono solo i messaggi inviati a partire da questa data";
                case ParametriDB.MailFiltroInviate_OggettoContiene:
                    return "Nell'elenco delle PEC inviate compaiono solo i messaggi che contengono questo testo nell'oggetto";
                case ParametriDB.MailFiltroInviate_MostraCollegate:
                    return "Nell'elenco delle PEC inviate compaiono i messaggi collegati a una pratica";
                case ParametriDB.MailFiltroInviate_MostraScollegate:
                    return "Nell'elenco delle PEC inviate compaiono i messaggi non collegati a una pratica";
                case ParametriDB.UsaFirmaPadesPerFirmarePDF:
                    return "Se true, per firmare i file Pdf verrà usata la nuova firma PADES introdotta con la 3.3.5";
                case ParametriDB.IsFirmaPadesVisibile:
                    return "Se true, firmando i file Pdf mediante firma PADES verrà prodotta una firma VISIBILE (Introdotta con la 3.3.9)";
                case ParametriDB.FormTutorial_QuandoCompletareTutorial:
                    return "Riflette l'impostazione scelta dall'utente nel formTutorial su QUANDO segnare come Guardato un tutorial";
                case ParametriDB.LastVersioneTutorialAvviata:
                    return "L'ultima versione di Agenda di cui sono stati PROPOSTI i tutorial";
                case ParametriDB.ControllaPresenzaBit4id:
                    return "Flag che indica se all'avvio di Agenda va controllata la presenza di Bit4id";
                case ParametriDB.QueryMonousoImportAumentiRiduzioni_FromPastTo342:
                    return "Indica se la query che importa i settaggi di aumenti/riduzioni dalle versioni precedenti alla 342 è già stata eseguita";
                case ParametriDB.QueryMonousoCorrezioneBugAcconti342:
                    return "Query che corregge un bug introdotto con la 3.4.2";
                case ParametriDB.FirmaDigitale_SistemaDiFirma:
                    return "Sistema di firma da utilizzare (Nuova 'Pkcs11' / Vecchia 'Crpyto')";
                case ParametriDB.FirmaDigitale_VersioneBit4id:
                    return "Versione di bit4id da utilizzare con il nuovo sistema di firma 'Pkcs11'";
                case ParametriDB.UltimoControlloSegnalazioneInterruzioni:
                    return "Data e ora dell'ultimo controllo Segnalazione interruzioni lanciato su questo db";
                case ParametriDB.QueryMonousoImportaPec_Pre349:
                    return "Query monouso che importa i dati della PEC dalle versioni precedenti alla 349";
                case ParametriDB.MailFiltroRicevuteIndirizzoMail:
                    return "Nell'elenco delle mail ricevute compaiono SOLO i messaggi collegati a questo account. Se vuoto: tutti gli account";
                case ParametriDB.MailFiltroInviateIndirizzoMail:
                    return "Nell'elenco delle mail INVIATE compaiono SOLO i messaggi collegati a questo account. Se vuoto: tutti gli account";
                case ParametriDB.AvvisoMailGenerica_PecNonPec_Disattivato:
                    return "Se true, non devo più mostrare l'avviso MailGenerica_PecNonPec";
                case ParametriDB.OpzioniBackup_ProponiIncrementale:
                    return "Boolean: Se true verrà proposto il backup incrementale quando possibile";
                case ParametriDB.OpzioniBackup_LivelloCompressione:
                    return "Short: Livello di compressione (1: BestSpeed, 2: BestCompression)";
                case ParametriDB.OpzioniBackup_OgniTotGiorniBakCompleto:
                    return "Short: Ogni X giorni proponi un backup completo";
                case ParametriDB.OpzioniBackup_OgniTotGiorniEseguiBak:
                    return "Short: Ogni X giorni proponi un backup";
                case ParametriDB.DataUltimoBackup:
                    return "DataUltimoBackup";
                case ParametriDB.ConversioneOneTime_IdAllegatoPct:
                    return "Indica se la conversione del sistema di gestione IdAllegatoPCT è già stata eseguita";
                case ParametriDB.PopupAvvisoDocumentiPoliswebConAllegati:
                    return "Boolean: True se il popup di avviso presenza allegati Polisweb non va più visualizzato - PARAMETRO UTENTE";
                case ParametriDB.SezioneDocumentiDefault:
                    return "Sezione documenti pratica che si apre di default";
                case ParametriDB.PopupPswDisattivato:
                    return "True se il popup sicurezza Password non va visualizzato";
                case ParametriDB.QueryCorreggiEmailBozze:
                    return "Query correttiva che risolve il problema di ID resettabile della tabella EmailBozze";
                default:
                    // As in GetNomeParametro, only values outside the named members reach this
                    // branch.
                    throw new Exception("GetCommentoParametro non ha trovato una corrispondenza per questo parametro: " + Param.ToString());
            }
        }

        #endregion

        /// <summary>
        /// Built from a row with the columns IdFirma, CodUtente, NomeFirma and Firma. CodUtente is
        /// declared long but read with Convert.ToInt32, so the column value must fit in an int or
        /// OverflowException is thrown. Numeric DBNull values throw InvalidCastException, while
        /// text DBNull values become empty strings through Convert.ToString.
        /// </summary>
        public class FirmaEmail
        {
            public int idDbFirma;
            public long CodUtente;
            public string NomeFirma;
            public string Firma;

            public FirmaEmail(DataRow RecordDb)
            {
                this.idDbFirma = System.Convert.ToInt32(RecordDb["IdFirma"]); this.CodUtente = System.Convert.ToInt32(RecordDb["CodUtente"]);
                this.NomeFirma = System.Convert.ToString(RecordDb["NomeFirma"]); this.Firma = System.Convert.ToString(RecordDb["Firma"]);
            }
        }

        #region Icons

        /// <summary>
        /// Three IconReader instances, one per IconReader.IconSize, created once during static
        /// initialisation and shared. Readonly only stops the fields from being pointed at other
        /// readers.
        /// </summary>
        public static readonly IconReader IconHelperXLarge = new IconReader(IconReader.IconSize.XLarge);
        public static readonly IconReader IconHelperLarge = new IconReader(IconReader.IconSize.Large);
        public static readonly IconReader IconHelperSmall = new IconReader(IconReader.IconSize.Small);
        public static ImageList IconeSmall = new ImageList(); // Da riempire nel boot con i soli formati che uso nel ribbon
        public static ImageList IconeLarge = new ImageList();
        public static ImageList IconeXLarge = new ImageList(); // Ho 2 liste sennò dovrei rifare il ribbon ogni volta che cambio modalitá icone grandi

        #endregion

        #region Windows Version

        /// <summary>
        /// Values are explicit, from 0 to 15, so they do not depend on member order. Each member
        /// carries a System.ComponentModel.Description text that can be read through reflection:
        /// Win8_1 carries "Windows 8.1" and UnKnown carries "Sconosciuta". default(WindowsVersions)
        /// is UnKnown.
        /// </summary>
        public enum WindowsVersions
        {
            [System.ComponentModel.Description("Sconosciuta")] UnKnown = 0, [System.ComponentModel.Description("Windows 95")] Win95 = 1,
            [System.ComponentModel.Description("Windows 98")] Win98 = 2, [System.ComponentModel.Description("Windows ME")] WinMe = 3,
            [System.ComponentModel.Description("Windows NT")] WinNT3or4 = 4, [System.ComponentModel.Description("Windows 2000")] Win2000 = 5,
            [System.ComponentModel.Description("Windows XP")] WinXP = 6, [System.ComponentModel.Description("Windows Server 2003")] WinServer2003 = 7,
            [System.ComponentModel.Description("Windows Vista")] WinVista = 8, [System.ComponentModel.Description("Windows 7")] Win7 = 9,
            [System.ComponentModel.Description("Windows 8")] Win8 = 10, [System.ComponentModel.Description("Windows 8.1")] Win8_1 = 11,
            [System.ComponentModel.Description("Windows 10")] Win10 = 12, [System.ComponentModel.Description("Mac OS X")] MacOSX = 13,
            [System.ComponentModel.Description("Unix")] Unix = 14, [System.ComponentModel.Description("Xbox")] Xbox = 15
        }

        #endregion

        #region Tutorial

        /// <summary>
        /// A mutable static string, not a const, so code may reassign it at run time. It is
        /// separate from the ParametriDB member of the same name, for which GetNomeParametro
        /// returns LastVersioneTutorialAvviata.
        /// </summary>
        public static string LastVersioneTutorialAvviata = "3.3.5";

        #endregion

        #region Scadenze

        /// <summary>
        /// Backed by short and numbered from 1, so default(PrioritàScadenza), which is 0, matches
        /// no named member; the same holds for StatoScadenza and TipoAnnullamentoScadenza. Casting
        /// a stored short to these enums does not check that the value is defined.
        /// </summary>
        public enum PrioritàScadenza : short { Alta = 1, Media = 2, Bassa = 3 }
        public enum StatoScadenza : short { DaEvadere = 1, Evasa = 2, Annullata = 3 }
        public enum TipoAnnullamentoScadenza : short { AnnullamentoManualeByUtente = 1, AnnullamentoAutomatico_PoichèPassata = 2 }

        #endregion

        /// <summary>
        /// Implicit values 0 to 3 in declaration order, so Maggiore is 0 and is also the default of
        /// an unassigned RisultatoConfronto; Errore is 3.
        /// </summary>
        public enum RisultatoConfronto { Maggiore, Minore, Uguale, Errore }

        #region Nazioni

        /// <summary>
        /// Filled by ComuniEStati.getNazioni(true) during static initialisation of VarUtilities. If
        /// that call throws, the whole class becomes unusable through TypeInitializationException.
        /// </summary>
        public static List<Comune> NazioniConItaliaFirst = ComuniEStati.getNazioni(true);

        #endregion

        #region Firma per Parcella

        /// <summary>
        /// Built from the row's IdTipologiaAtto and Descrizione columns. The int column throws
        /// InvalidCastException on DBNull, and a DBNull description becomes an empty string. Public
        /// setters let callers change both afterwards.
        /// </summary>
        public class TipologiaAtto {
            public int idTipologiaAtto { get; set; }
            public string Descrizione { get; set; }

            public TipologiaAtto(DataRow RecordDb)
            {
                this.idTipologiaAtto = System.Convert.ToInt32(RecordDb["IdTipologiaAtto"]); this.Descrizione = System.Convert.ToString(RecordDb["Descrizione"]);
            }
        }

        #endregion

        #region Pratiche Successive

        /// <summary>
        /// NumRiferimento is filled from the RifInterno column, not from a column named after the
        /// property; CodPratica comes from the CodPratica column and must convert to int.
        /// </summary>
        public class PraticheSuccessive
        {
            public int CodPratica { get; set; }
            public string NumRiferimento { get; set; }

            public PraticheSuccessive(DataRow RecordDb)
            {
                this.CodPratica = System.Convert.ToInt32(RecordDb["CodPratica"]); this.NumRiferimento = System.Convert.ToString(RecordDb["RifInterno"]);
            }
        }

        #endregion

        #region Rubrica

        /// <summary>
        /// Mutable struct: assigning it or passing it by value copies every field, so changing a
        /// copy leaves the original untouched. IdRegistroPEC and DataVerificaPEC are nullable and
        /// default to null. TipoUtente is text while CodTipoUtente holds a numeric code, and
        /// nothing in the struct keeps the two consistent.
        /// </summary>
        public struct PersonaRubrica {
            public long CodUtente;
            public string Nome;
            public string Cognome;
            public string CodiceFiscale;
            public string PIva;
            public string TipoUtente;
            public string EmailPEC;
            public string CodNaturaGiuridica;
            public long? IdRegistroPEC;
            public DateTime? DataVerificaPEC;
            public int CodTipoUtente;
        }
        #endregion
        /// <summary>
        /// default(FormNextAction) has AzioneDaFare = Nessuna, because Nessuna is 0, and Parametro
        /// = 0.
        /// </summary>
        public struct FormNextAction {
            public ActionToDo AzioneDaFare;
            public long Parametro;
        }

        #region Tutorial Proposte

        /// <summary>
        /// Explicit values, so Nessuna is both 0 and the value of any unassigned ActionToDo field.
        /// </summary>
        public enum ActionToDo {
            Nessuna = 0,
            ApriPratica = 1
        }

        /// <summary>
        /// Static and null until code assigns a form instance; one reference is shared by the whole
        /// process, so readers must handle null.
        /// </summary>
        public static FormCorrezioneForoCustom frmCorrezioneForo = null;
        /// <summary>
        /// Backed by byte with values 0 to 2; NonTrovato is 0 and therefore the default.
        /// </summary>
        public enum ForoTrovato : byte
        {
            NonTrovato = 0,
            TrovatoDalComputer = 1,
            TrovatoDalloUtente = 2
        }

        /// <summary>
        /// Static flag that starts as false and holds a single value for the whole process.
        /// </summary>
        public static bool CiSonoForiDaCompletare = false;

        #endregion
    }
}
