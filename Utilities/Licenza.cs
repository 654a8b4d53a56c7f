/*
 * Maps the product name in NOME_PRODOTTO to a product tier and decides from that tier which agenda
 * features are enabled. It also keeps a local database table of invalidated license serials.
 * AggiornaLicenzeInvalidate stores the database path in pathDbgenda, then starts a background
 * worker. The worker downloads a text list, checks its header line and rewrites the table. When
 * the worker finishes, the completion handler checks the current serial against that table.
 * GetUrlRegistrazione builds the web address for a first registration or a renewal.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Security;

using System.IO;
using DevComponents.DotNetBar;
using System.Data;
using System.Security.Cryptography;

namespace Utilities
{
public static class Licenza
    
{

    public const bool EquiparaAgendaRomaAdAgendaCompleta = true;

    /// <summary>
    /// Each name is a case label in GetTipoProdotto. APPNAME_10PCT and APPNAME_Completa both
    /// resolve to AgendaCompleta.
    /// </summary>
    public const string APPNAME_10PCT = "Agenda";
    public const string APPNAME_Completa = "AgendaPCT";
    public const string APPNAME_BASE = "AgendaBASE";
    public const string APPNAME_FREE = "AgendaFREE";
    public const string APPNAME_LantaTo = "AgendaOAR";
    public const string APPNAME_LITE = "AgendaLITE";

    /// <summary>
    /// While this is null or matches none of the names, GetTipoProdotto logs the value and falls
    /// back to AgendaFREE.
    /// </summary>
    public static string NOME_PRODOTTO; // Variabile da riempire nel codice con una dei nomi sopra.

    /// <summary>
    /// Nothing is cached, so the tier is recomputed on every call and follows any later change to
    /// NOME_PRODOTTO.
    /// </summary>
    public static Prodotto GetTipoProdotto()
    {
        switch (NOME_PRODOTTO)
        {
            case APPNAME_10PCT:
            case APPNAME_Completa:
                return Prodotto.AgendaCompleta;
            case APPNAME_BASE:
                return Prodotto.AgendaBase;
            case APPNAME_LantaTo:
                return Prodotto.AgendaLantaTo;
            case APPNAME_FREE:
                    return Prodotto.AgendaFREE;
            case APPNAME_LITE:
                return Prodotto.AgendaLite;
            default:
                // An unknown name is downgraded to FREE, the tier for which IsFunctionAvailable
                // returns false for every feature.
                GestioneErrori.WriteMessageToLog(VarUtilities.LogType.Licenza, "GetTipoProdotto() non ha trovato nessuna corrispondenza. NOME_PRODOTTO: " + NOME_PRODOTTO, false);
                return Prodotto.AgendaFREE;
        }
    }

    #region Prodotto

    /// <summary>
    /// The values are explicit and skip 2, so casting 2 to Prodotto gives a value that
    /// ToStringCustom rejects with an exception.
    /// </summary>
    public enum Prodotto : short
    {
        AgendaCompleta = 1,
        AgendaFREE = 3,
        AgendaLantaTo = 4,
        AgendaBase = 5,
        AgendaLite = 6
    }
        
    /// <summary>
    /// Returns the short label for a tier; AgendaLantaTo is labelled ROMA, and any value outside
    /// the enum throws.
    /// </summary>
    public static string ToStringCustom(this Prodotto self)
    {
        switch (self)
        {
            case Prodotto.AgendaCompleta: return "FULL";
            case Prodotto.AgendaBase: return "BASE";
            case Prodotto.AgendaLantaTo: return "ROMA";
            case Prodotto.AgendaFREE: return "FREE";
            case Prodotto.AgendaLite: return "LITE";
            default: throw new Exception("Prodotto.ToString: Tipo di prodotto non riconosciuto");
        }
    }

    #endregion

    #region Funzionalità

    /// <summary>
    /// Each member needs its own case in IsFunctionAvailable; a member without one reaches the
    /// default branch there and throws.
    /// </summary>
    public enum FunzionalitàAgenda
    {
        Agenda,
        Email,
        GestionePratiche,
        GoogleSync,
        Notificazioni,        
        OpzioniAvanzate,
        Polisweb,
        RubricaCompleta, // Al posto di tabExtra
        RubricaDelegaCongiunta,
        UtilitaTabExtra,
        Fatturazione
    }

    /// <summary>
    /// Controlla se la funzionalità "Funzione" è disponibile per il prodotto registrato.
    /// </summary>
    /// <param name="Funzione"></param>
    /// <returns></returns>
    public static bool IsFunctionAvailable(FunzionalitàAgenda Funzione)
    {
        // The tier is read fresh here, so a change to NOME_PRODOTTO affects the very next check.
        Prodotto prodottoRiconosciuto = GetTipoProdotto();

        // EquiparaAgendaRomaAdAgendaCompleta is true, so ROMA is always checked as FULL. The
        // AgendaLantaTo labels below only matter if that constant becomes false.
        if (prodottoRiconosciuto == Prodotto.AgendaLantaTo && EquiparaAgendaRomaAdAgendaCompleta)
        // Condizione per attivare la versione ROMA come se fosse una FULL.
        {
            prodottoRiconosciuto = Prodotto.AgendaCompleta;
        }
        
        // There are two rules: Email, GestionePratiche, Notificazioni and RubricaCompleta are on
        // for FULL, ROMA and BASE, and every other feature is FULL only. LITE and FREE get
        // nothing. For example, BASE asking for Email gets true, and BASE asking for Fatturazione
        // gets false.
        switch (Funzione)
        {
            case FunzionalitàAgenda.Agenda:
                if (prodottoRiconosciuto == Prodotto.AgendaCompleta) { return true; }
                else { return false; }

            case FunzionalitàAgenda.Email:

                switch (prodottoRiconosciuto)
                {
                    case Prodotto.AgendaCompleta:
                    case Prodotto.AgendaLantaTo:
                    case Prodotto.AgendaBase:
                        return true;
                }

                return false;
            
            case FunzionalitàAgenda.GestionePratiche:
                
                switch (prodottoRiconosciuto)
                {
                    case Prodotto.AgendaCompleta:
                    case Prodotto.AgendaLantaTo:
                    case Prodotto.AgendaBase:
                        return true;
                }

                return false;
            
            case FunzionalitàAgenda.GoogleSync:
                if (prodottoRiconosciuto == Prodotto.AgendaCompleta) { return true; }
                else { return false; }

            case FunzionalitàAgenda.Notificazioni:

                switch (prodottoRiconosciuto)
                {
                    case Prodotto.AgendaCompleta:
                    case Prodotto.AgendaLantaTo:
                    case Prodotto.AgendaBase:
                        return true;
                }

                return false;


            case FunzionalitàAgenda.OpzioniAvanzate:
                if (prodottoRiconosciuto == Prodotto.AgendaCompleta)  { return true; }
                else { return false; }
            case FunzionalitàAgenda.Polisweb:
                if (prodottoRiconosciuto == Prodotto.AgendaCompleta)  { return true; }
                else { return false; }
            case FunzionalitàAgenda.UtilitaTabExtra:
                if (prodottoRiconosciuto == Prodotto.AgendaCompleta) { return true; }
                else { return false; }
            case FunzionalitàAgenda.RubricaCompleta:
                switch (prodottoRiconosciuto)
                {
                    case Prodotto.AgendaCompleta:
                    case Prodotto.AgendaLantaTo:
                    case Prodotto.AgendaBase:
                        return true;
                }

                return false;
            case FunzionalitàAgenda.RubricaDelegaCongiunta:

                if (prodottoRiconosciuto == Prodotto.AgendaCompleta) { return true; }
                else { return false; }
                
            case FunzionalitàAgenda.Fatturazione:

                if (prodottoRiconosciuto == Prodotto.AgendaCompleta) { return true; }
                else { return false; }
                
            default:
                // Reached only for a value outside the enum, such as a cast integer.
                throw new Exception("IsFunctionAvailable: Funzionalità non trovata");
        }

    }
    #endregion

    #region Gestione invalidazioni

    public static readonly string NomeFileLicenzeInvalidate = "LicenzeInvalidate.txt";
    /// <summary>
    /// The path is built once, when the class is first initialized, so a later change to
    /// strPathFileAusiliari is not seen here.
    /// </summary>
    static string pathFileLicenzeInvalidate = Path.Combine(VariabiliGlobali.strPathFileAusiliari, NomeFileLicenzeInvalidate);
    /// <summary>
    /// Written by AggiornaLicenzeInvalidate and read by both the worker and the completion handler,
    /// so both use the path from the most recent call.
    /// </summary>
    static string pathDbgenda = "";

    public static void AggiornaLicenzeInvalidate(string PathDatabases)
    {

        // Crea lista su DB per la verifica
        pathDbgenda = PathDatabases;
        // Fai partire il thread di aggiornamento
        System.ComponentModel.BackgroundWorker bgWorker = new System.ComponentModel.BackgroundWorker();
        // RunWorkerCompleted is raised only after DoWork returns. The serial check therefore sees
        // the table as the update left it, or unchanged if no update was made.
        bgWorker.DoWork += new System.ComponentModel.DoWorkEventHandler(bgWorker_LicenzeInvalidate_DoWork);
        bgWorker.RunWorkerCompleted += new System.ComponentModel.RunWorkerCompletedEventHandler(bgWorker_LicenzeInvalidate_RunWorkerCompleted);
        bgWorker.RunWorkerAsync();
    }

    private static void bgWorker_LicenzeInvalidate_DoWork(object sender, System.ComponentModel.DoWorkEventArgs e)
    {
        // The downloaded file must start with exactly this line, with no trimming; otherwise the
        // whole list is rejected.
        const string preambolo = "<!-- LICENZE -->";        

        try
        {
            List<string> ListaLicenzeRecuperate = new List<string>();

            bool AllDataDownloaded = UtilitaInternet.DownloadFileSilent(LinkWeb.LinkLicenzeInvalideTxt, pathFileLicenzeInvalidate, true);

            if (AllDataDownloaded && File.Exists(pathFileLicenzeInvalidate))
            {
                try
                {
                    // Importa i dati
                    List<string> righe = File.ReadLines(pathFileLicenzeInvalidate).ToList();
                    // An empty file, or a first line other than the header, clears
                    // AllDataDownloaded so the database table is left untouched.
                    if (righe.Count == 0 || righe[0] != preambolo)
                    {
                        AllDataDownloaded = false;
                    }
                    else
                    {
                        // Lines are trimmed and blank ones dropped before duplicates are removed.
                        // For example, header, " ABC ", "" and "ABC" yield the single entry "ABC".
                        for (int i = 1 /* va saltato il preambolo */; i < righe.Count; i++)
                        {
                            righe[i] = righe[i].Trim();

                            // e li aggiunge alla lista
                            if (!string.IsNullOrEmpty(righe[i]))
                            {
                                ListaLicenzeRecuperate.Add(righe[i]);
                            }

                        }

                        // Toglie i duplicati
                        ListaLicenzeRecuperate = ListaLicenzeRecuperate.Distinct().ToList();

                    }

                }
                catch
                {
                    // In debug the exception is rethrown to the outer empty catch, which skips
                    // both the file delete and the save. Otherwise execution continues to those
                    // steps.
                    if (Utilita.sonoInDebug()) { throw; }
                }
            }

            // Elimina SEMPRE il vecchio file (che non può non esistere). Così garantisco che se non è riuscito a controllare i nuovi dati, non utilizzerà quelli vecchi
            File.Delete(pathFileLicenzeInvalidate);

            // Salva su DB
            if (AllDataDownloaded)
            {
                // A file that has a valid header but no serials still empties the table, because
                // AggiornaLicenzeInvalideNelDB deletes every row first.
                AggiornaLicenzeInvalideNelDB(ListaLicenzeRecuperate);
            }
        }
        catch { }
    }

    /// <summary>
    /// Runs whether or not the download succeeded, so the current serial is always checked against
    /// whatever the table holds.
    /// </summary>
    private static void bgWorker_LicenzeInvalidate_RunWorkerCompleted(object sender, System.ComponentModel.RunWorkerCompletedEventArgs e)
    {
        // Controlla se la licenza attuale è invalidata
        ControllaLicenzeInvalidate(pathDbgenda);
    }
    
    /// <summary>
    /// Verifica se la licenza attuale è invalidata.
    /// </summary>
    /// <param name="PathDatabase"></param>
    public static void ControllaLicenzeInvalidate(string PathDatabase)
    {
        try
        {
            // A null serial becomes an empty string, and single quotes are doubled to stay inside
            // the SQL literal. For example, O'X becomes 'O''X'.
            string sql = "SELECT ID FROM LicenzeINVALIDATE WHERE Seriale = '" + (VariabiliGlobali.SerialeLicenza ?? "").Replace("'", "''") + "'";
            DataTable dt = DbUtils.RiempiDataTable(PathDatabase, sql, null, false);

            // Any matching row marks the registration as expired and invalidated. No match leaves
            // both values as they were; they are never reset to valid here.
            if (dt.Rows.Count > 0)
            {
                VariabiliGlobali.StatoLicenza = VariabiliGlobali.StatoRegistrazione.RegistrazioneScaduta;
                VariabiliGlobali.RegistrazioneInvalidata = true;

            }
        }
        catch (Exception ex)
        {
            // Errors are logged rather than thrown, so a missing table or database leaves the
            // license state unchanged.
            GestioneErrori.WriteLogError(VarUtilities.LogType.Database_Generico, ex, false);
        }

    }

    /// <summary>
    /// Aggiorna la tabella LicenzeINVALIDATE con i dati in arrivo da Internet.
    /// </summary>
    /// <param name="ElencoLicenze"></param>
    /// <returns></returns>
    private static bool AggiornaLicenzeInvalideNelDB(List<string> ElencoLicenze)
    {
        // Stays true when the list is empty, because no inserts are then run.
        bool RiuscitoAggiornamento = true;

        // Cancella i dati in tabella cosi' da aggiornarli
        DbUtils.EseguiQuery(pathDbgenda, "DELETE * FROM LicenzeINVALIDATE", null, null, false);


        // The table has already been emptied, so an empty list leaves it empty.
        if (ElencoLicenze.Count > 0)
        {
            List<string> queries = new List<string>();
            foreach (string lic in ElencoLicenze)
            {
                if (Utilita.sonoInDebug())
                {
                    // This format check runs only in debug builds, where a serial that is not 21
                    // characters long or has no hyphen is shown and skipped. Other builds insert
                    // every entry.
                    if (lic.Length != 21 || !lic.Contains("-"))
                    {
                        MessageBox.Show("Messaggio per programmatori: AggiornaLicenzeInvalideNelDB\n"
                            + "Licenza da invalidare con formato anomalo: " + lic, "ATTENZIONE PROGRAMMATORE", MessageBoxButtons.OK, MessageBoxIcon.Stop);
                        continue;
                    }
                }

                // Altrimenti inserisce il record nella tabella
                queries.Add("INSERT INTO LicenzeINVALIDATE (Seriale) VALUES ('" + lic.Replace("'", "''") + "')");
            }

            // Esegui le query
            RiuscitoAggiornamento = DbUtils.EseguiQueryMultiple(pathDbgenda, queries, null, true, null, false, false);

        }

        // Reports the result of the batch insert, or true when nothing was inserted.
        return RiuscitoAggiornamento;
    }

    #endregion

    #region Varie


        /// <summary>
        /// The base address is always Registrazione_AgendaROMA, whatever the product, and the codes
        /// are added without URL encoding. For example, code ABC for a first registration gives
        /// base?activationCode=ABC&amp;modalita=registrazione. Renewing with current code XYZ
        /// instead ends in modalita=rinnovo&amp;CodiceAttuale=XYZ.
        /// </summary>
        public static string GetUrlRegistrazione(string CodiceRinnovo, bool IsRinnovo, string AttualeCodiceAttivazioneIfIsRinnovo)
        {
            string urlReg = "";
            urlReg = LinkWeb.Registrazione_AgendaROMA + "?activationCode=" + CodiceRinnovo + "&modalita=";
            
            if (IsRinnovo)
            {
                // A renewal must carry the current activation code; an empty or whitespace value
                // throws instead of building the address.
                if (string.IsNullOrWhiteSpace(AttualeCodiceAttivazioneIfIsRinnovo)) { throw new Exception("GetUrlRegistrazione: CodiceSeriale non passato al metodo!!!"); }
                urlReg += @"rinnovo&CodiceAttuale=" + AttualeCodiceAttivazioneIfIsRinnovo;
            }
            else
            { urlReg += @"registrazione"; }

            return urlReg;
        }


    #endregion


    
}

}
