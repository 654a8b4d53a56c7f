/*
 * Holds the shared constants, file and folder paths, enums and plain data holders used by the
 * court-register consultation code, plus factory helpers for the Pratica struct. Each path
 * property is rebuilt on every read from Application.StartupPath or from the mutable static fields
 * BasePathServer and PathDatabaseServer, so those fields must be assigned before the dependent
 * properties are read. Pratica values are built through CreaPratica, which CopiaPratica and
 * SetDbRecord both call, so a field added to Pratica must also be added to that chain.
 * DocumentoDb, PraticaDatabase and CorrispondenzaDb fill themselves from DataRow columns looked up
 * by name, and a missing column or an unconvertible value makes their constructors throw.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using Utilities;
using System;
using System.Data;
using System.Drawing;
using PolisWeb.Interrogazioni;
using Utilities.Codifica;
using WebServicesTypes;

namespace PolisWeb

{
   /// <summary>
   /// Every member is static, a constant or a nested type, so callers use the class name directly
   /// and never need an instance.
   /// </summary>
   public class VarPolisWeb
    {
       public const string ruoloCUR = "CUR";
       public const string GENERIC_ERROR_MESSAGE = "ERRORE";

       /// <summary>
       /// Id delle colonne dell'elenco dei certificati (FormImpostazioni) per il layout salvato.
       /// </summary>
       public enum ColonneLv : short { CodiceFiscaleSoggetto, SocietaEmittente, DataEmissione, DataScadenza, NumeroDiSerie }
       /// <summary>
       /// Each sector code here also appears, paired with a readable label, in the settori
       /// property. A new sector needs an entry in both places.
       /// </summary>
       public const string settoreSICID = "JPW_SICID";
       public const string settoreSIECIC = "JPW_SIECIC";
       public const string settoreSIGP = "JPW_SIGP";
       public const string settoreCASS = "JPW_CASS";
       /// <summary>
       /// These are static fields rather than constants because Color is a struct and cannot be
       /// declared const. They can be reassigned at run time, and every later reader sees the new
       /// color.
       /// </summary>
       public static Color VerdeChiaro = Color.LightGreen;
       public static Color Arancione = Color.OrangeRed;
       public static Color Giallo = Color.Yellow;
       public static Color MarroneChiaro = Color.Khaki;
       public static Color Violetto = Color.Plum;
       public const string codRegistroFALL = "FALL";
       public const string codRegistroESM = "ESM";
       public const string codRegistroESIM = "ESIM";
       public const string codRegistroCC = "CC";
       public const string codRegistroLAV = "LAV";
       public const string codRegistroVG = "VG";
       public const string codRegistroKC = "KC";
       public const string codRegistroKP = "KP";

        public const string indirizzoIp = "89.119.251.100:8081";
        public const string baseUrl = "https://ext.processotelematico.giustizia.it/pda/pycons/";
        public const string website = "ext.processotelematico.giustizia.it";

        public const string urnDownloadDocSICID = @"urn:BEAFascicoloInformatico-distr";
        public const string urnDownloadDocSIECIC = "http://elsagdatamat.com/bea/pct/siecic/ws/fascicolo";
        public const string urnDownloadDocSIGP = @"urn:sigp-consultazioneDocumenti";
        public const string urnDownloadCassCivile = @"http://www.giustizia.it/gl/sgr/cassazione/consultazioneSentenzeCivili";
        public const string urnDownloadCassPenale = @"http://www.giustizia.it/gl/sgr/cassazione/consultazioneSentenzePenali";

        /// <summary>
        /// SIECIC, SIGP and CASS hold the same namespace string and only SICID differs, so choosing
        /// a namespace by sector gives one result for those three.
        /// </summary>
        public const string namespaceUriSICID = @"urn:qbuilder-types";
        public const string namespaceUriSIECIC = @"http://www.netserv.it/QBuilder/types";
        public const string namespaceUriSIGP = @"http://www.netserv.it/QBuilder/types";
        public const string namespaceUriCASS = @"http://www.netserv.it/QBuilder/types";
        /// <summary>
        /// Internal, unlike its neighbours, so only code in the same assembly can read it.
        /// </summary>
        internal const string namespaceREGINDE = @"http://www.giustizia.it/serviziTelematici/reginde/interrogazioniExt";
        public const int DefaultMinutiColoreGiallo = 10;

       public const int CodRetFormParte_NonImportare = -1;
       public const int CodRetFormParte_CreareNewParte = 0;
       public const byte ForoPraticaAttivo = 1;


       /// <summary>
       /// Rebuilt on each read as four "code|label" entries joined by tab characters, with no
       /// trailing tab. For example, splitting on '\t' and then on '|' gives "JPW_SIECIC" and
       /// "Esecuzioni civili individuali e concorsuali" as the first pair. Entry order follows the
       /// concatenation order, not the order of the constants above.
       /// </summary>
       public static string settori
       {
           get
           {
               return
        (settoreSIECIC + "|Esecuzioni civili individuali e concorsuali\t" +
         settoreSICID + "|Civile distrettuale\t" +
         settoreSIGP + "|Giudice di pace\t" +
         settoreCASS + "|Cassazione");
           }
       }

       /// <summary>
       /// If BasePathServer is still null, C# concatenation treats it as empty and the result is
       /// just "/_Documents", a path from the root of the current drive.
       /// </summary>
       public static string directoryPathDocuments
       {
           get { return BasePathServer + @"/_Documents"; }
       }

        /// <summary>
        /// Uses a forward slash and "Polisweb", while the file paths below use backslashes and
        /// "PolisWeb". Windows accepts both separators, and on a default case-insensitive file
        /// system both spellings name the same folder.
        /// </summary>
        public static string directoryPathPolisweb
        {
            get { return Application.StartupPath + @"/Polisweb"; }
        }
        
        /// <summary>
        /// Derived from directoryPathPolisweb, so moving that folder moves this one too.
        /// </summary>
        public static string directoryElencoParti
        {
            get
            {
                return directoryPathPolisweb + @"/ElencoParti";
            }
        }

        /// <summary>
        /// Also nested under directoryPathPolisweb and evaluated again on every read.
        /// </summary>
        public static string directoryRicercaScadenze
        {
            get { return directoryPathPolisweb + @"/RicercaScadenze"; }
        }

        /// <summary>
        /// A fixed file name under the startup folder. Every caller that reads or writes this
        /// property gets the same single file.
        /// </summary>
        public static string filePathSoapResponse
        {
            get { return Application.StartupPath + @"\PolisWeb\soapResponse.xml"; }
        }

       /// <summary>
       /// Sits in the same PolisWeb folder as the SOAP response file, so both move together if the
       /// startup folder changes.
       /// </summary>
       public static string filePathConfConnParam
       {
           get { return Application.StartupPath + @"\PolisWeb\connParam.config"; }
       }

       public const int DefaultValueAllarme = 1;
       public const int DefaultValueGiorniPrimaAllarme = 20;
       /// <summary>
       /// Public mutable fields with no initializer: both are null until startup code assigns them.
       /// directoryPathDocuments and connectionStringDBAgenda read them on every access.
       /// </summary>
       public static string BasePathServer;
       public static string PathDatabaseServer;
        /// <summary>
        /// Both XSD paths are rooted in the startup folder, not in BasePathServer, so they follow
        /// the installed program rather than the server share.
        /// </summary>
        public static string filePathElencoUfficioGiudiziario
        {
            get
            {
                return Application.StartupPath + @"\XSD\Uffici.xsd";
            }
        }

        public static string filePathElencoGestoriLocali
        {
            get
            {
                return Application.StartupPath + @"\XSD\GestoriLocali.xsd";
            }
        }

        /// <summary>
        /// The embedded \n splits the message onto two lines where it is displayed.
        /// </summary>
        public const string caricamentoInCorso =
            "Consultazione del Polisweb in corso.\nL'operazione potrebbe richiedere alcuni minuti. Attendere prego...";

        /// <summary>
        /// Uses the Jet OLE DB provider and is rebuilt on each read, so a later change to
        /// PathDatabaseServer takes effect straight away. If PathDatabaseServer is null, the data
        /// source becomes "\Agenda.mdb", which is the root of the current drive.
        /// </summary>
        public static string connectionStringDBAgenda
        {
            get
            {
                return "Provider=Microsoft.Jet.OLEDB.4.0;" +
                  "Jet OLEDB:Database Password=<DATABASE_PASSWORD>;" +
                  "Data Source=" + PathDatabaseServer + @"\Agenda.mdb";
            }
        }

       public const short CODICE_SETTORE_CIVILE = 4;
       public const short CODICE_SETTORE_PENALE = 2;
       public const short CODICE_SETTORE_LAVORO = 6;
       public const short CODICE_SETTORE_PROCEDIMENTI_SPECIALI = 7;
       public const short CODICE_SETTORE_PROCEDIMENTI_ESECUTIVI = 8;
       public const short CODICE_PROCEDIMENTO_ORDINARIO = 1;
       public const short CODICE_PROCEDIMENTO_ESECUTIVO = 2;
       public const short CODICE_PROCEDIMENTO_PROCEDURE_CONCORSUALI = 4;

        /// <summary>
        /// A null subPro is turned into an empty string. All other arguments are stored exactly as
        /// given, nulls included. This matters for IsUguale, which compares SubProcedimento with
        /// ordinary string equality: a Pratica built here with subPro null matches another with "",
        /// but one whose field was set to null directly does not. recordDb defaults to null,
        /// meaning no linked database record.
        /// </summary>
        public static Pratica CreaPratica(string anno, string numero, string subPro, string NumeroAnnoSubAccorpato, string idDfa, string AttorePrincipaleOrCreditori, string ConvenutoPrincipaleOrDebitori, Pratica.CorrispondenzaDb recordDb = null)
        {
            return new Pratica
            {
                Anno = anno,
                Numero = numero,
                SubProcedimento = subPro ?? "",
                NumeroAnnoSubAccorpato = NumeroAnnoSubAccorpato,
                IdDfa = idDfa,
                AttorePrincipale = AttorePrincipaleOrCreditori,
                ConvenutoPrincipale = ConvenutoPrincipaleOrDebitori,
                DbRecord = recordDb
            };
        }

        /// <summary>
        /// A plain struct assignment would already copy every field. Going through CreaPratica also
        /// turns a null SubProcedimento into "". DbRecord is a class reference, so the copy and the
        /// source share one CorrispondenzaDb object, and changes made through either are seen by
        /// both.
        /// </summary>
        public static Pratica CopiaPratica(Pratica DaCopiare)
        {
            return CreaPratica(DaCopiare.Anno, DaCopiare.Numero, DaCopiare.SubProcedimento,
                DaCopiare.NumeroAnnoSubAccorpato, DaCopiare.IdDfa, DaCopiare.AttorePrincipale,
                DaCopiare.ConvenutoPrincipale, DaCopiare.DbRecord);
        }

        /// <summary>
        /// Same copy as the one-argument overload, except that DbRecord is replaced by recordDb,
        /// which may be null to drop the link.
        /// </summary>
        public static Pratica CopiaPratica(Pratica DaCopiare, Pratica.CorrispondenzaDb recordDb)
        {
            return CreaPratica(DaCopiare.Anno, DaCopiare.Numero, DaCopiare.SubProcedimento,
                DaCopiare.NumeroAnnoSubAccorpato, DaCopiare.IdDfa, DaCopiare.AttorePrincipale,
                DaCopiare.ConvenutoPrincipale, recordDb);
        }

        /// <summary>
        /// Pratica is passed by value, so the caller's variable is not changed. The caller must
        /// keep the returned value, for example f = SetDbRecord(f, rec).
        /// </summary>
        public static Pratica SetDbRecord(Pratica Fascicolo, Pratica.CorrispondenzaDb NuovoRecordPratica)
        {
            return CopiaPratica(Fascicolo, NuovoRecordPratica);
        }

        /// <summary>
        /// Day first, then month, then four-digit year, with literal slashes.
        /// </summary>
        public const string ShortDatePattern = "dd/MM/yyyy";
        /// <summary>
        /// Names of configuration parameters. Most have a descriptive text among the
        /// CommentoConfig_ constants below, matched by meaning because the suffixes do not always
        /// agree.
        /// </summary>
        public const string ParConfig_UtenteImpersonato = "UtenteImpersonato";
       public const string ParConfig_DataDalAgenda = "DataDalAgenda";
       public const string ParConfig_DataAlAgenda = "DataAlAgenda";
       public const string ParConfig_DataDalScadenze = "DataDalScadenze";
       public const string ParConfig_CertificateSerial = "CertificateSerial";

        public const string ParConfig_ImportBeniMobili = "ImportBeniMobili";
        public const string ParConfig_ImportBeniImmobili = "ImportBeniImmobili";
        public const string ParConfig_ImportIncarichi = "ImportIncarichi";
        public const string ParConfig_ImportInsinuazioni = "ImportInsinuazioni";
        public const string ParConfig_ImportLibretti = "ImportLibretti";
        public const string ParConfig_ImportLotti = "ImportLotti";
        public const string ParConfig_ImportPendenze = "ImportPendenze";
        public const string ParConfig_ImportSpese = "ImportSpese";
        public const string ParConfig_ImportStatoPassivo = "ImportStatoPassivo";
       public const string ParConfig_RichiediDatiClienti = "RichiediDatiClienti";
       public const string ParConfig_RichiediDatiControparti = "RichiediDatiControparti";
       public const string ParConfig_OpzioniDocumenti = "OpzioniDocumenti";
       public const string ParConfig_GiorniPreavvisoScadenze = "GiorniPreavvisoScadenze";
       public const string ParConfig_IdPolisqueryPolisweb = "InterrogazioneSelezionataFormPolisweb";
       public const string ParConfig_PeriodoAgendaDal = "PeriodoAgendaDal";
       public const string ParConfig_PeriodoAgendaAl = "PeriodoAgendaAl";
        public const string ParConfig_DecisioneManualeNuoviFascicoliPw = "DecisioneManualeNuoviFascicoliPw";

        /// <summary>
        /// Descriptions shown alongside the ParConfig_ keys. For example,
        /// CommentoConfig_SerialeCertificato describes ParConfig_CertificateSerial, and
        /// CommentoConfig_DecisioneManualeNuovePratiche describes
        /// ParConfig_DecisioneManualeNuoviFascicoliPw.
        /// </summary>
        public const string CommentoConfig_SerialeCertificato = "Seriale Certificato Avvocato";
        public const string CommentoConfig_UtenteImpersonato = "Utente impersonato";
        public const string CommentoConfig_BeniMobili = "Scarica Beni Mobili";
        public const string CommentoConfig_BeniImmobili = "Scarica Beni Immobili";
        public const string CommentoConfig_Incarichi = "Scarica Incarichi";
        public const string CommentoConfig_Insinuazioni = "Scarica Insinuazioni";
        public const string CommentoConfig_Libretti = "Scarica Libretti";
        public const string CommentoConfig_Lotti = "Scarica Lotti";
        public const string CommentoConfig_Pendenze = "Scarica Pendenze";
        public const string CommentoConfig_Spese = "Scarica Spese";
        public const string CommentoConfig_StatoPassivo = "Scarica Stato Passivo";
        public const string CommentoConfig_RichiediDatiClienti = "Richiedi completamento dati Clienti";
        public const string CommentoConfig_RichiediDatiControparti = "Richiedi completamento dati Controparti";
        public const string CommentoConfig_RichiediOriginale = "Richiedi originale documento";
        public const string CommentoConfig_GiorniPreavvisoScadenze =
            "Un allarme suonerà questo numero di giorni prima che una scadenza importata scada.";
        public const string CommentoConfig_IdPolisqueryPolisweb = "L'ID dell'ultima query selezionata dall'utente nella finestra del Polisweb.";
        public const string CommentoConfig_PeriodoAgendaDal = "Data da cui deve partire il range col quale sarà effettuata la ricerca Agenda";
        public const string CommentoConfig_PeriodoAgendaAl = "Limite superiore del range col quale sarà effettuata la ricerca Agenda";
        public const string CommentoConfig_DecisioneManualeNuovePratiche = "Se true compare il form di decisione";

        /// <summary>
        /// Extension given without a leading dot.
        /// </summary>
        public const string TIPO_DOC_DEFAULT = "pdf";

        /// <summary>
        /// TIMEOUT is 0 and FormDiAvviso is null until something assigns them. Both are
        /// process-wide, so every caller shares the same value and the same form instance.
        /// </summary>
        public static int TIMEOUT;
        public static FormAvvisoUdienzeMultiple FormDiAvviso;

        /// <summary>
        /// CorrispondenzaDb compares a record's state code with this value to set IsDefinita.
        /// </summary>
        public const int STATOPRATICA_DEFINITA = 8;

        /// <summary>
        /// Marks "no date" where a non-nullable DateTime is required. It is static readonly because
        /// DateTime cannot be const, and it must be tested by equality with this field, not with
        /// default(DateTime), which is year 1.
        /// </summary>
        public static readonly DateTime DataVuota = new DateTime(1000, 1, 1);
        /// <summary>
        /// Evaluated on every read, so a long-running session that crosses midnight gets the new
        /// day.
        /// </summary>
        public static DateTime DefaultDataDalScadenze
        {
            get { return DateTime.Today; }
        }

        /// <summary>
        /// One code for parties and one for lawyers in each of three sectors. There is no CASS
        /// variant.
        /// </summary>
        public const string CodImport_ParteSicid = @"ParteSicid";
        public const string CodImport_ParteSiecic = @"ParteSiecic";
        public const string CodImport_ParteSigp = @"ParteSigp";
        public const string CodImport_AvvocatoSicid = @"AvvocatoSicid";
        public const string CodImport_AvvocatoSiecic = @"AvvocatoSiecic";
        public const string CodImport_AvvocatoSigp = @"AvvocatoSigp";

        /// <summary>
        /// Singular and plural label prefixes, each ending in a colon and a space, ready to be
        /// followed by names.
        /// </summary>
        public const string StringaAvvocato = "Avvocato: ";
        public const string StringaAvvocati = "Avvocati: ";

        /// <summary>
        /// Explicit values keep each member's number fixed even if members are reordered.
        /// </summary>
        public enum AzioneSuccessiva
        {
            InterrompiProcedura = 0,
            Riprova = 1,
            ProseguiNessunErrore = 2,
            ProseguiConErrori = 3
        }

        /// <summary>
        /// DocumentoGiàPresenteNelDb, with value 0, is also default(RisultatoDownload), so an unset
        /// variable reads as "already present".
        /// </summary>
        public enum RisultatoDownload
        {
            DocumentoGiàPresenteNelDb = 0,
            ErroreDownload = 1,
            ScaricatoConSuccesso = 2
        }

        /// <summary>
        /// The same names exist in StatoRecordDocumentoPw with different numbers: AppenaCopiato is
        /// 0 here but 4 there. Casting between the two enums through their numbers therefore mixes
        /// up states.
        /// </summary>
        public enum StatoRecord
        {
            AppenaCopiato = 0,
            NonPresenteDb = 1,
            PresenteDb = 2
        }

        /// <summary>
        /// Values 0 to 2 describe whether a copy, a duplicate or both exist. Values 3 to 5 mirror
        /// StatoRecord under different numbers.
        /// </summary>
        public enum StatoRecordDocumentoPw
        {
            SoloDuplicatoPresente = 0,
            SoloCopiaPresente = 1,
            CopiaAndDuplicatoPresenti = 2,

            PresenteDb = 3,
            AppenaCopiato = 4,
            NonPresenteDb = 5,
        }

        /// <summary>
        /// Numbering starts at 1, so default(TipologiaBene), which is 0, matches no named member.
        /// </summary>
        public enum TipologiaBene
        {
            BeneMobile = 1,
            BeneImmobile = 2,
        }

        /// <summary>
        /// These three id/name pairs have internal setters, so code outside this assembly can only
        /// read them. A default instance holds two null strings.
        /// </summary>
        public struct GestoreLocale
        {
            public string idGestoreLocale { get; internal set; }
            public string nomeGestoreLocale { get; internal set; }
        }

        public struct TipologiaPratica
        {
            public string idTipologiaPratica { get; internal set; }
            public string nomeTipologiaPratica { get; internal set; }
        }

        public struct PosizioneProcessuale
        {
            public string idPosizioneProcessuale { get; internal set; }
            public string nomePosizioneProcessuale { get; internal set; }
        }

        /// <summary>
        /// Built from one document row. The attachment id takes priority: if IdDAllegatoPolisweb is
        /// DBNull or empty, the document id is used and IsDocumento is true; otherwise the
        /// attachment id is used and IsDocumento is false. DataImportPW, OraImportPW and
        /// OriginalePW must be non-null, because Convert throws on DBNull for those types.
        /// </summary>
        public class DocumentoDb
        {
            public long IdDatabase;
            public string IdDocumentoPW;
            public bool IsDocumento;
            public DateTime DataImportPW;
            public bool OriginalePW;

            public DocumentoDb(DataRow RigaDb)
            {
                IdDatabase = Convert.ToInt32(RigaDb["ID_Documento"]);
                if (RigaDb["IdDAllegatoPolisweb"] == DBNull.Value || string.IsNullOrEmpty(RigaDb["IdDAllegatoPolisweb"].ToString()))
                {
                    IdDocumentoPW = RigaDb["IdDocumentoPolisweb"].ToString();
                    IsDocumento = true;
                }
                else
                {
                    IdDocumentoPW = RigaDb["IdDAllegatoPolisweb"].ToString();
                    IsDocumento = false;
                }

                // Takes the calendar day from one column and the time of day from another. For
                // example, a DataImportPW of day D at 00:00 and an OraImportPW of 14:05:30.250
                // give D at 14:05:30. Milliseconds are dropped.
                DateTime DataPresente = Convert.ToDateTime(RigaDb["DataImportPW"]);
                DateTime OraPresente = Convert.ToDateTime(RigaDb["OraImportPW"]);
                DataImportPW = new DateTime(DataPresente.Year, DataPresente.Month, DataPresente.Day,
                    OraPresente.Hour, OraPresente.Minute, OraPresente.Second);

                OriginalePW = Convert.ToBoolean(RigaDb["OriginalePW"]);
            }
        }
        /// <summary>
        /// A mutable value type. Copies are independent except for DbRecord, which is a shared
        /// class reference. A null DbRecord means the case is not linked to a database record.
        /// </summary>
        public struct Pratica
        {
            #region DEFINIZIONE

            public string Numero;
            public string Anno;
            public string SubProcedimento;
            public string NumeroAnnoSubAccorpato;
            public string IdDfa;
            public string AttorePrincipale;
            public string ConvenutoPrincipale;
            public CorrispondenzaDb DbRecord;
            /// <summary>
            /// All three constructors end in the first one. CodPratica must parse as an Int32, or
            /// Convert.ToInt32 throws. IsDefinita is true only when the state code equals
            /// STATOPRATICA_DEFINITA: ("42", 8) gives CodPraticaInt 42 and IsDefinita true, while
            /// ("42", 3) gives false.
            /// </summary>
            public class CorrispondenzaDb
            {
                public string CodPratica;
                public bool IsDefinita;
                public int CodPraticaInt;

                public CorrispondenzaDb(string CodPratica, short CodStatoPratica)
                {
                    this.CodPratica = CodPratica;
                    CodPraticaInt = Convert.ToInt32(this.CodPratica);
                    IsDefinita = CodStatoPratica == STATOPRATICA_DEFINITA;
                }

                /// <summary>
                /// Takes the code and state from an already loaded PraticaDatabase.
                /// </summary>
                public CorrispondenzaDb(PraticaDatabase RecordPratica) : this(RecordPratica.CodPratica, RecordPratica.CodStatoPratica) { }

                /// <summary>
                /// Reads the CodPratica and CodStatoPratica columns. A DBNull state throws in
                /// Convert.ToInt16.
                /// </summary>
                public CorrispondenzaDb(DataRow RecordPratica) : this(RecordPratica["CodPratica"].ToString(), Convert.ToInt16(RecordPratica["CodStatoPratica"])) { }
            }
            /// <summary>
            /// Ritorna true se la pratica sul DB è uguale a quella trovata
            /// </summary>
            public bool IsUguale(Pratica Fascicolo, string SettoreCorrente)
            {
                // Number and year must match exactly, using ordinal and case-sensitive string
                // equality, before the sector-specific check runs.
                if (Numero != Fascicolo.Numero || Anno != Fascicolo.Anno)
                    return false;

                // For SIECIC the IdDfa decides and SubProcedimento is ignored. If this side's
                // IdDfa is null or empty, the other side's must also be null or empty; otherwise
                // the two must be equal. For example, null against "" is equal, and "A" against
                // "a" is not.
                if (SettoreCorrente == settoreSIECIC)
                {
                    if (string.IsNullOrEmpty(IdDfa))
                    {
                        if (!string.IsNullOrEmpty(Fascicolo.IdDfa))
                            return false;
                    }
                    else if (IdDfa != Fascicolo.IdDfa) return false;
                }
                else if(SubProcedimento != Fascicolo.SubProcedimento) return false;

                return true;
            }
            #endregion
        }
        /// <summary>
        /// Stores the query and the two lists by reference without copying them, so later changes
        /// to the lists are visible through this object.
        /// </summary>
        public class DatiPolisquery
        {
            public Polisquery polisQuery;
            public List<Pratica> PraticheTrovate;
            public List<Parametri> ScadenzeTrovate;

            public DatiPolisquery(Polisquery polisQuery, List<Pratica> PraticheTrovate, List<Parametri> ScadenzeTrovate)
            {
                this.polisQuery = polisQuery;
                this.PraticheTrovate = PraticheTrovate;
                this.ScadenzeTrovate = ScadenzeTrovate;
            }
        }

        public class PraticaDatabase
        {
            public string CodPratica;
            public string RiferimentoInterno;
            public string Oggetto;
            public string Parti;
            public short CodStatoPratica;
            public VariabiliGlobali.TipologiaPraticaDb Tipologia;
            public long CodTitolare;
            public string NominativoTitolare;
            public string NumeroAnnoSubAccorpato;
            public string Registro;
            public string Ufficio;

            /// <summary>
            /// Reads one case row by column name. Every column except CodTipologia must exist, and
            /// CodStatoPratica and CodTitolare must convert to numbers, or the constructor throws.
            /// </summary>
            internal PraticaDatabase(DataRow RecordPratica)
            {
                CodPratica = RecordPratica["CodPratica"].ToString();
                RiferimentoInterno = RecordPratica["RifInterno"].ToString();
                Oggetto = RecordPratica["Oggetto"].ToString();
                Parti = RecordPratica["Parti"].ToString();
                CodStatoPratica = Convert.ToInt16(RecordPratica["CodStatoPratica"]);

                // Rows whose table has no CodTipologia column get Giudiziale instead of failing.
                if (RecordPratica.Table.Columns.Contains("CodTipologia"))
                    Tipologia = (VariabiliGlobali.TipologiaPraticaDb)Convert.ToInt16(RecordPratica["CodTipologia"]);
                else
                    Tipologia = VariabiliGlobali.TipologiaPraticaDb.Giudiziale;

                CodTitolare = Convert.ToInt64(RecordPratica["CodTitolare"]);
                NominativoTitolare = RecordPratica["NominativoTitolare"].ToString();

                // A blank or whitespace-only role number gives an empty combined value. Otherwise
                // the role number and the SubProcedimento column are passed to
                // WebServicesUtils.GetNumeroRuoloAccorpato.
                string NumeroRuolo = RecordPratica["NumeroRuolo"].ToString();
                NumeroAnnoSubAccorpato = (string.IsNullOrWhiteSpace(NumeroRuolo)) ? "" :
                    WebServicesUtils.GetNumeroRuoloAccorpato(NumeroRuolo, RecordPratica["SubProcedimento"].ToString());
                Registro = RecordPratica["Registro"].ToString();

                // A blank CodForo gives an empty Ufficio. A positive code looks up the office by
                // id and stores its abbreviated name. Zero or a negative code falls back to the
                // free-text Foro column. Text that is not a number makes Convert.ToInt32 throw.
                string DatabaseCodForo = RecordPratica["CodForo"].ToString();
                if (!string.IsNullOrWhiteSpace(DatabaseCodForo))
                {
                    var CodForo = Convert.ToInt32(DatabaseCodForo);
                    Ufficio = (CodForo > 0)
                        ? Utilita.AbbreviaForo(UfficioGiudiziario.getFromID(CodForo).Nome)
                        : RecordPratica["Foro"].ToString();
                }
                else
                    Ufficio = "";
            }
        }

        /// <summary>
        /// Stored as short. The values are not contiguous (there is a gap between 6 and 15), so
        /// code must not loop over a numeric range to visit every member.
        /// </summary>
        public enum TipoUtente : short
        {
            Cliente = 1,
            Controparte = 2,
            AvvStudio = 3,
            AvvControparte = 4,
            AvvDomiciliatario = 5,
            Collaboratore = 6,
            Codifensore = 15
        }

        /// <summary>
        /// The source date and the next date are nullable, so their absence is expressed as null.
        /// The main date is a plain DateTime.
        /// </summary>
        public struct DataScadenza
        {
            public int idScadenza;
            public DateTime data;
            public DateTime? dataProvenienza;
            public DateTime? dataSuccessiva;
        }
        /// <summary>
        /// Values are implicit and start at 0, so Riuscita is also the default. Adding a member
        /// anywhere but the end shifts the numbers of the members after it.
        /// </summary>
        public enum RisultatoAutenticazione
        {
            Riuscita,
            FallitaTimeout,
            FallitaSecureChannelFailure,
            FallitaAltriMotivi,
            FallitaUnauthorized,
            FallitaParametriNonSalvati,
            FallitaIdentitaUtente,
            FallitaProtocolError,
            FallitaCodiceFiscaleNonInRubrica,
            FallitaCertificatoNonTrovato,
            Sconosciuto
        }

        /// <summary>
        /// Every member of RisultatoAutenticazione whose name starts with Fallita has a message
        /// constant named Autenticazione_ followed by the same name. Riuscita and Sconosciuto have
        /// none.
        /// </summary>
        public const string Autenticazione_CertificatoUtilizzabile =
          "Questo certificato è utilizzabile per autenticarsi sul server.";
        public const string Autenticazione_FallitaParametriNonSalvati =
          "E' necessario impostare i parametri di connessione (Tasto Impostazioni) prima di poter proseguire";
        public const string Autenticazione_FallitaTimeout =
          "Timeout dell'operazione. Impossibile verificare la validità del certificato";
        public const string Autenticazione_FallitaSecureChannelFailure =
          "Autenticazione non riuscita, verificare che la smart card sia correttamente inserita";
        public const string Autenticazione_FallitaUnauthorized =
          "Autenticazione non riuscita. Utente non autorizzato. Verificare la smart card";
        public const string Autenticazione_FallitaProtocolError =
          "Il certificato non è utilizzabile per autenticarsi sul server. Errore di protocollo";
        public const string Autenticazione_FallitaAltriMotivi =
          "È impossibile comunicare col server. Ciò può essere dovuto a un problema temporaneo dello stesso o ad un problema locale di connettività.";
        public const string Autenticazione_FallitaIdentitaUtente =
            "Il codice fiscale inserito non corrisponde a quello dell'utente attualmente loggato.\nVerificare il codice fiscale inserito, o eseguire il login con l'utente corretto";
        public const string Autenticazione_FallitaCodiceFiscaleNonInRubrica =
            "Il codice fiscale inserito nelle impostazioni non è presente in Rubrica. \nAggiungere in rubrica l'utente o correggere il codice fiscale nelle impostazioni.";
        
        public const string Autenticazione_FallitaCertificatoNonTrovato =
          "Si è verificato un problema durante la ricerca dei certificati validi di Windows.\nVerificare che la smart card sia correttamente inserita";

        /// <summary>
        /// Holds references to four existing WinForms labels, so setting their Text through this
        /// struct updates the controls on screen.
        /// </summary>
        public struct LabelsConteggiDoc
        {
            public Label DocScaricati;
            public Label DocGiaPresenti;
            public Label AllegatiScaricati;
            public Label AllegatiGiaPresenti;
        }
        /// <summary>
        /// A plain bundle of request settings. Every field is null until it is assigned.
        /// </summary>
        public struct ParametriGeneraliSOAP
        {
            public string host;
            public string path;
            public string group;
            public string name;
            public string role;
            public string codiceFiscale;
            public string urnRegistroConsultazioni;
            public string paramRegistro;
            public string cert;
        }
        /// <summary>
        /// By default errorePresente is false and both texts are null, which is the "no error"
        /// state.
        /// </summary>
        public struct SendRequestErrorBox
        {
            public bool errorePresente;
            public string MessaggioErroreText;
            public string MessaggioErroreCaption;
        }
        /// <summary>
        /// ID, CodPratica and CodForo are long, while PraticaDb uses int for CodPratica. The
        /// Trovato field records the lookup result as a VarUtilities.ForoTrovato value.
        /// </summary>
        public struct ForoPraticaDb
        {
            public long ID;
            public long CodPratica;
            public string NumeroAnnoRuolo;
            public string SubProcedimento;
            public string NomeForo;
            public string Giudice;
            public string Sezione;
            public string DescRuolo;
            public string DescMateria;
            public string DescOggetto;
            public string Grado;
            public string Rito;
            public long CodForo;
            public VarUtilities.ForoTrovato Trovato;
        }
        /// <summary>
        /// Values that may be absent are nullable. DecorrenzaStato and DataInizio are not, so when
        /// they are unset they default to DateTime.MinValue rather than to the DataVuota marker.
        /// </summary>
        public struct PraticaDb
        {
            public int CodPratica;
            public DateTime DecorrenzaStato;
            public int CodTitolare;
            public string StatoPolisweb;
            public short CodStatoPratica;
            public string RiferimentoInterno;
            public string Oggetto;
            public string NumeroRuoloImport;
            public string AnnoRuoloImport;
            public string SubProcImport;
            public string IdDfaImport;
            public string SettoreImport;
            public string Registro;
            public string IdFascicoloImport;
            public string EnteImport;
            public DateTime? DataUltimaUdienzaPW;
            public double? ImportoSentenza;
            public string TipoSentenza;
            public string ProvvedimentoSentenza;
            public string EsitoSentenza;
            public string NumeroSentenza;
            public DateTime? DepositoSentenza;
            public VariabiliGlobali.TipologiaPraticaDb Tipologia;
            public short CodSettore;
            public int CodAutorita;
            public short CodProcedimento;
            public double? ContributoUnificato;
            public double? Valore;
            public short? ValoreIndeterminato;
            public DateTime DataInizio;
        }
        /// <summary>
        /// Documento is 0 and therefore the default, matching the IsDocumento true case in
        /// DocumentoDb.
        /// </summary>
        public enum TipoDatoDocumento
        {
            Documento, Allegato
        }
        /// <summary>
        /// IdDocumento and IdAllegato sit side by side, with IsDocumento telling which kind of item
        /// this is, as in DocumentoDb.
        /// </summary>
        public struct DatiDocumentoDb
        {
            public string IdDocumento;
            public string IdAllegato;
            public string AnnoRuolo;
            public string NumeroRuolo;
            public string SubProcedimento;
            public string Tipo;
            public DateTime DataDeposito;
            public string CodicePratica;
            public string NomeFile;
            public string NomeFileOriginalePW;
            public string NumeroAnnoSubpro;
            public string Descrizione;
            public bool IsDocumento;
            public string Autore;
            public string VeroNomeFileOriginalePW;
        }

        /// <summary>
        /// PF_ fields mirror the case data returned by the remote service. The fields without the
        /// prefix hold local case details. The PF_ dates are non-nullable and default to
        /// DateTime.MinValue, while the sentence date is nullable.
        /// </summary>
        public struct DatiPratica
        {
            public string PF_idUfficio;
            public string PF_idFascicolo;
            public int PF_anno;
            public string PF_numero;
            public string PF_subprocedimento;
            public string PF_attoIntroduttivo;
            public string PF_rito;
            public string PF_costituzione;
            public string PF_descRuolo;
            public string PF_descMateria;
            public string PF_descOggetto;
            public string PF_grado;
            public string PF_giudice;
            public string PF_descSezione;
            public DateTime PF_dataIscrizione;
            public DateTime PF_dataPrimaComparizione;
            public DateTime PF_dataUltimaUdienza;
            public string PF_descStato;
            public bool PF_conservatoria;
            public string PF_numeroSezionale;
            public string PF_annoSezionale;
            public DateTime PF_dataUltimaModifica;
            public string PF_idoggetto;
            public List<InfoParte> PF_listInfoParte;
            public NumeroCivile PF_numeroCivile;
            public string PF_IdDfa;
            public List<SubProcedimentiALL> PF_listSubProcedimentiAll;
            public List<WebServicesTypes.SubProcedimentiALL> PF_SubprocedimentiSiecic;

            public string RifInterno;
            public double? ValoreCausa;
            public double? ContributoUnificato;
            public double? ImportoSentenza;
            public string TipoSentenza;
            public string ProvvedimentoSentenza;
            public string EsitoSentenza;
            public string NumeroSentenza;
            public DateTime? DepositoSentenza;
        }

        /// <summary>
        /// DataOraInsertDbPW is separate from Data and DataRegistrazione, so an event's own dates
        /// are kept apart from the moment it was inserted.
        /// </summary>
        public struct EventoDB
        {
            public string CodPratica;
            public string SubProcedimento;
            public string Tipo;
            public string Descrizione;
            public DateTime Data;
            public DateTime DataRegistrazione;
            public string IDDocumento;
            public string AttorePrincipale;
            public string ConvenutoPrincipale;
            public DateTime DataOraInsertDbPW;
        }

        /// <summary>
        /// IdScadenza and CodPratica are long here, whereas DataScadenza uses an int id. Sector,
        /// register and office each keep both a name field and an imported-value field.
        /// </summary>
        public struct ScadenzaDB
        {
            public long IdScadenza;
            public long CodPratica;
            public DateTime DataOra;
            public string Descrizione;
            public short CodTipo;
            public string UfficioCompetente;
            public string Giudice;
            public DateTime DataOraInsertDbPW;
            public string settoreImportPW;
            public string RegistroNome;
            public string RegistroImportPW;
            public string EnteImportPW;
            public string EnteNome;
            public string NumeroRuoloAccorpato;
            public string NoteScadenza;
        }
    }
}
