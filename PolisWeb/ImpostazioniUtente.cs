/*
 * Holds one user's download, agenda and certificate settings and moves them to and from a per-user
 * key-value configuration store through WebServicesUtils.getConfig and salvaConfig. The
 * constructor sets defaults, and each load overwrites a default only when its stored key has a
 * non-empty value. Settings can be loaded two ways: CaricaImpostazioniUtente fills an existing
 * instance whose impersonated code must already be set, and GetImpostazioniUtente builds a new
 * instance for a given code. SalvaImpostazioniUtente writes every setting back. Each of the three
 * opens and closes the database connection itself unless the caller passes true to say it is
 * already open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using static PolisWeb.formPolisWeb;
using System.Windows.Forms;
using static Utilities.VarUtilities;

namespace PolisWeb
{
    /// <summary>
    /// Every setting except the impersonated code is stored under _CodUtenteImpersonato, so
    /// reloading for a different code gives a different set of values.
    /// </summary>
    public class ImpostazioniUtente
    {

        /// <summary>
        /// Format used, with the invariant culture, when saving and loading the agenda dates.
        /// </summary>
        public const string DateFormat = "dd/MM/yyyy";


        /// <summary>
        /// Static, so it is shared by all instances, and it is used only as the owner key of the
        /// "UtenteImpersonato" record. It must hold the logged user's code before
        /// SalvaImpostazioniUtente or SalvaUtenteImpersonato run, or the record is written under
        /// whatever value it has, 0 by default.
        /// </summary>
        public static int utenteLoggato;

        /// <summary>
        /// Stays 0 until set through the property or by GetImpostazioniUtente, and
        /// CaricaImpostazioniUtente does nothing while it is zero or negative.
        /// </summary>
        private int _CodUtenteImpersonato;

        /// <summary>
        /// These defaults stay in place for any key that is missing or empty in the store. _Nome,
        /// _Cognome and _IdPolisqueryPolisweb are not set here, so they remain null, null and 0
        /// until a load fills them.
        /// </summary>
        public ImpostazioniUtente()
        {
            _SerialeCertificato     = "";
            _CodiceFiscale          = "";
            _ScaricaBeniMobili      = true;
            _ScaricaBeniImmobili    = true;
            _ScaricaIncarichi       = true;
            _ScaricaInsinuazioni    = true;
            _ScaricaLibretti        = true;
            _ScaricaLotti           = true;
            _ScaricaPendenze        = true;
            _ScaricaSpese           = false;
            _ScaricaStatoPassivo    = true;

            _RichiediDatiClienti    = true;
            _RichiediDatiControparti = false;
            _GiorniPreavvisoScadenze = 20;

            _OpzioniDocumenti           = OpzioniDownloadDocumenti.CopieAndDuplicati;
            // The agenda window defaults to the last month up to today. AddMonths clamps the day,
            // so on the 31st of a month that follows a 30-day month, the start is the 30th of that
            // month.
            _PeriodoAgendaDal = DateTime.Today.AddMonths(-1);
            _PeriodoAgendaAl = DateTime.Today;


            _DecidiManualmenteInCasoDiNuovePraticheTrovateSulPw = true;
        }


        /// <summary>
        /// Picks the lawyer record in priority order: the one matching the impersonated code, else
        /// the one matching the logged user, else the first in the list. For example, with codes
        /// {3, 5}, impersonated 7 and logged 3, the result is 3. If codes repeat, the first match
        /// wins.
        /// </summary>
        private UtenteAgenda GetAvvocato(List<UtenteAgenda> Avvocati, int CodUtenteImpersonato, int CodUtenteLoggato)
        {
            UtenteAgenda Av = null;
            foreach (UtenteAgenda av in Avvocati)
            {
                if (av.CodUtente == CodUtenteImpersonato)
                {
                    Av = av;
                    break;
                }
            }
            // Reached only when no entry has the impersonated code.
            if (Av == null)
            {
                foreach (UtenteAgenda av in Avvocati)
                {
                    if (av.CodUtente == CodUtenteLoggato)
                    {
                        Av = av;
                        break;
                    }
                }
            }
            if (Av == null)
            {
                // An empty list makes this indexer throw ArgumentOutOfRangeException, so callers
                // must pass at least one lawyer.
                Av = Avvocati[0];
            }
            return Av;
        }

        /// <summary>
        /// Writes only the "UtenteImpersonato" key, under utenteLoggato. It opens the connection
        /// first when the caller has none and returns false if that fails.
        /// </summary>
        private bool SalvaUtenteImpersonato(bool ConnessioneGiaAperta)
        {
            if (!ConnessioneGiaAperta)
            {
                if (!DBManager.ConnectToDatabase())
                {
                    return false;
                }
            }
            return WebServicesUtils.salvaConfig(utenteLoggato, "UtenteImpersonato", _CodUtenteImpersonato.ToString(), "Utente impersonato");
        }

        /// <summary>
        /// Needs _CodUtenteImpersonato already set to a positive code. It resolves the lawyer with
        /// GetAvvocato, and if the fallback picked someone else it adopts and saves that code
        /// before reading. All later reads use the adopted code. For example, impersonated 7 with
        /// only 3 and 5 in the list and logged 3 switches to 3, saves it, and loads the settings
        /// stored under 3.
        /// </summary>
        public void CaricaImpostazioniUtente(bool ConnessioneGiaAperta, List<UtenteAgenda> Avvocati, int CodUtenteLoggato)
        {

            // Shows an error box and leaves every field at its constructor default rather than
            // reading settings under an invalid code.
            if (_CodUtenteImpersonato <= 0) {
                System.Windows.Forms.MessageBox.Show("Errore durante l'inizializzazione delle impostazioni utente", "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Error);
                return;
            }

            UtenteAgenda Av = GetAvvocato(Avvocati, _CodUtenteImpersonato, CodUtenteLoggato);

            // True only when GetAvvocato fell back to the logged user or to the first entry,
            // because the impersonated code was not in the list.
            if (_CodUtenteImpersonato > 0 && Av.CodUtente != _CodUtenteImpersonato)
            {
                _CodUtenteImpersonato = Av.CodUtente;
                SalvaUtenteImpersonato(ConnessioneGiaAperta);
            }

            try {
                // The || short-circuits, so no new connection is opened when the caller already
                // has one. If connecting fails, nothing is loaded, but the finally block still
                // calls DisconnectFromDatabase.
                if (ConnessioneGiaAperta || DBManager.ConnectToDatabase())
                {
                    // CodiceFiscale has no setter, so it changes only here and in
                    // GetImpostazioniUtente, always from the lawyer record and never from the
                    // store.
                    _CodiceFiscale   = Av.CodiceFiscale;
                    _Nome               = WebServicesUtils.PulisciStringaNominativo(Av.Nome, true, true);
                    _Cognome            = WebServicesUtils.PulisciStringaNominativo(Av.Cognome, true, true);

                    // Unlike the Carica helpers, this assigns whatever getConfig returns, with no
                    // empty-value check, so the constructor's "" is replaced even when nothing is
                    // stored.
                    _SerialeCertificato = WebServicesUtils.getConfig(CodUtenteImpersonato, "CertificateSerial");

                    ///--- CARICA Parametri PW
                    CaricaBoolFromConfig(CodUtenteImpersonato, ref _ScaricaBeniMobili,          "ImportBeniMobili");
                    // Each helper call touches only its own field, so their order does not matter.
                    // A stored value that fails to parse throws out of this method after the
                    // finally block has run.
                    CaricaBoolFromConfig(CodUtenteImpersonato, ref _ScaricaBeniImmobili,        "ImportBeniImmobili");
                    CaricaBoolFromConfig(CodUtenteImpersonato, ref _ScaricaIncarichi,           "ImportIncarichi");
                    CaricaBoolFromConfig(CodUtenteImpersonato, ref _ScaricaInsinuazioni,        "ImportInsinuazioni");
                    CaricaBoolFromConfig(CodUtenteImpersonato, ref _ScaricaLibretti,            "ImportLibretti");
                    CaricaBoolFromConfig(CodUtenteImpersonato, ref _ScaricaLotti,               "ImportLotti");
                    CaricaBoolFromConfig(CodUtenteImpersonato, ref _ScaricaPendenze,            "ImportPendenze");
                    CaricaBoolFromConfig(CodUtenteImpersonato, ref _ScaricaSpese,               "ImportSpese");
                    CaricaBoolFromConfig(CodUtenteImpersonato, ref _ScaricaStatoPassivo,        "ImportStatoPassivo");
                    CaricaBoolFromConfig(CodUtenteImpersonato, ref _RichiediDatiClienti,        "RichiediDatiClienti");
                    CaricaBoolFromConfig(CodUtenteImpersonato, ref _RichiediDatiControparti,    "RichiediDatiControparti");

                    // Int16.Parse throws OverflowException for stored values outside
                    // -32768..32767, so a count of days that large cannot be loaded.
                    CaricaShortFromConfig(CodUtenteImpersonato, ref _GiorniPreavvisoScadenze,   "GiorniPreavvisoScadenze");
                    CaricaIntFromConfig(CodUtenteImpersonato, ref _IdPolisqueryPolisweb,        "InterrogazioneSelezionataFormPolisweb");

                    // Both bounds are read independently. If only one key is stored, the other
                    // keeps its constructor default.
                    CaricaDatetimeFromConfig(CodUtenteImpersonato, ref _PeriodoAgendaDal,       "PeriodoAgendaDal");
                    CaricaDatetimeFromConfig(CodUtenteImpersonato, ref _PeriodoAgendaAl,        "PeriodoAgendaAl");

                    CaricaOpzioniDocumentiFromConfig(CodUtenteImpersonato,  ref _OpzioniDocumenti,"OpzioniDocumenti");
                    CaricaBoolFromConfig(CodUtenteImpersonato, ref _DecidiManualmenteInCasoDiNuovePraticheTrovateSulPw, "DecisioneManualeNuoviFascicoliPw");
                }
            }
            finally
            {
                // Closes the connection only when this method was the one to open it, so a caller
                // that shares a connection keeps it open.
                if (!ConnessioneGiaAperta) { 
                    DBManager.DisconnectFromDatabase();
                }
            }
        }

        /// <summary>
        /// Stored by its integer value, so renumbering these members would change how existing
        /// saved settings load.
        /// </summary>
        public enum OpzioniDownloadDocumenti
        {
            CopieAndDuplicati       = 0,
            SoloDuplicati           = 1,
            SoloCopie               = 2
        }

        /// <summary>
        /// Unlike CaricaImpostazioniUtente, this sets the code directly, with no positive check, no
        /// fallback to another lawyer and no write of "UtenteImpersonato". If the connection cannot
        /// be opened, it returns a defaults-only instance whose impersonated code is still 0.
        /// </summary>
        public static ImpostazioniUtente GetImpostazioniUtente(bool ConnessioneGiaAperta, int CodUtente, List<UtenteAgenda> Avvocati)
        {
            ImpostazioniUtente impostazioni = new ImpostazioniUtente();
            try {
                if (ConnessioneGiaAperta || DBManager.ConnectToDatabase())
                {
                    impostazioni._CodUtenteImpersonato  = CodUtente;
                    // First throws InvalidOperationException when no lawyer has CodUtente, and it
                    // happens before any setting is read.
                    UtenteAgenda Av                 = Avvocati.First(a => a.CodUtente == CodUtente);

                    impostazioni._CodiceFiscale         = Av.CodiceFiscale;
                    impostazioni._Nome                  = WebServicesUtils.PulisciStringaNominativo(Av.Nome, true, true);
                    impostazioni._Cognome               = WebServicesUtils.PulisciStringaNominativo(Av.Cognome, true, true);
                    impostazioni._SerialeCertificato    = WebServicesUtils.getConfig(CodUtente, "CertificateSerial");

                    ///--- CARICA Parametri PW
                    CaricaOpzioniDocumentiFromConfig(CodUtente, ref impostazioni._OpzioniDocumenti, "OpzioniDocumenti");
                    CaricaShortFromConfig(CodUtente, ref impostazioni._GiorniPreavvisoScadenze, "GiorniPreavvisoScadenze");
                    CaricaIntFromConfig(CodUtente, ref impostazioni._IdPolisqueryPolisweb, "InterrogazioneSelezionataFormPolisweb");
                    CaricaBoolFromConfig(CodUtente, ref impostazioni._ScaricaBeniMobili, "ImportBeniMobili");
                    CaricaBoolFromConfig(CodUtente, ref impostazioni._ScaricaBeniImmobili, "ImportBeniImmobili");
                    CaricaBoolFromConfig(CodUtente, ref impostazioni._ScaricaIncarichi, "ImportIncarichi");
                    CaricaBoolFromConfig(CodUtente, ref impostazioni._ScaricaInsinuazioni, "ImportInsinuazioni");
                    CaricaBoolFromConfig(CodUtente, ref impostazioni._ScaricaLibretti, "ImportLibretti");
                    CaricaBoolFromConfig(CodUtente, ref impostazioni._ScaricaLotti, "ImportLotti");
                    CaricaBoolFromConfig(CodUtente, ref impostazioni._ScaricaPendenze, "ImportPendenze");
                    CaricaBoolFromConfig(CodUtente, ref impostazioni._ScaricaSpese, "ImportSpese");
                    CaricaBoolFromConfig(CodUtente, ref impostazioni._ScaricaStatoPassivo, "ImportStatoPassivo");
                    CaricaBoolFromConfig(CodUtente, ref impostazioni._RichiediDatiClienti, "RichiediDatiClienti");
                    CaricaBoolFromConfig(CodUtente, ref impostazioni._RichiediDatiControparti, "RichiediDatiControparti");
                    CaricaDatetimeFromConfig(CodUtente, ref impostazioni._PeriodoAgendaDal, "PeriodoAgendaDal");
                    CaricaDatetimeFromConfig(CodUtente, ref impostazioni._PeriodoAgendaAl, "PeriodoAgendaAl");
                    CaricaBoolFromConfig(CodUtente, ref impostazioni._DecidiManualmenteInCasoDiNuovePraticheTrovateSulPw, "DecisioneManualeNuoviFascicoliPw");
                }
            }
            finally
            {
                if (!ConnessioneGiaAperta)
                {
                    DBManager.DisconnectFromDatabase();
                }
            }
            return impostazioni;
        }

        /// <summary>
        /// Boolean.Parse accepts "True" or "False" in any letter case, with surrounding whitespace,
        /// which matches what bool.ToString writes on save. Any other non-empty text throws
        /// FormatException, and an empty or null value leaves the field at its current value.
        /// </summary>
        private static void CaricaBoolFromConfig(int codUtente, ref bool booleanoDaRiempire, string NomeParametroDB) {
            string Actualvalue = WebServicesUtils.getConfig(codUtente, NomeParametroDB);
            if (!String.IsNullOrEmpty(Actualvalue))
            {
                booleanoDaRiempire  = Boolean.Parse(Actualvalue);
            }
        }

        /// <summary>
        /// Dates are written and read with DateFormat (dd/MM/yyyy), so "05/03/2024" is 5 March
        /// whatever the culture.
        /// </summary>
        private static void CaricaDatetimeFromConfig(int codUtente, ref DateTime ValoreDaRiempire, string NomeParametroDB)
        {
            string strDateVal = WebServicesUtils.getConfig(codUtente, NomeParametroDB);
            if (!String.IsNullOrEmpty(strDateVal)) {
                // The stored text has no time part, so the parsed value is midnight of that day.
                // Text not in dd/MM/yyyy form throws FormatException.
                ValoreDaRiempire = DateTime.ParseExact(strDateVal, DateFormat, CultureInfo.InvariantCulture);
            }
        }
        

        /// <summary>
        /// Empty or null leaves the field unchanged, and non-numeric or out-of-range text throws
        /// from Int32.Parse.
        /// </summary>
        private static void CaricaIntFromConfig(int codUtente, ref int interoDaRiempire, string NomeParametroDB)
        {
            string Actualvalue = WebServicesUtils.getConfig(codUtente, NomeParametroDB);
            if (!String.IsNullOrEmpty(Actualvalue))
            {
                interoDaRiempire = Int32.Parse(Actualvalue);
            }
        }

        private static void CaricaShortFromConfig(int codUtente, ref short shortDaRiempire, string NomeParametroDB)
        {
            string Actualvalue = WebServicesUtils.getConfig(codUtente, NomeParametroDB);
            if (!String.IsNullOrEmpty(Actualvalue))
            {
                // Overwrites the field only for a non-empty value. Its round trip works because
                // SalvaImpostazioniUtente writes the short with ToString.
                shortDaRiempire = Int16.Parse(Actualvalue);
            }
        }

        private static void CaricaOpzioniDocumentiFromConfig(int codUtente, ref OpzioniDownloadDocumenti opzioniDaRiempire, string NomeParametroDB)
        {
            string Actualvalue = WebServicesUtils.getConfig(codUtente, NomeParametroDB);
            if (!String.IsNullOrEmpty(Actualvalue))
            {
                // The cast accepts any integer without a range check, so a stored "5" yields an
                // OpzioniDownloadDocumenti value that has no named member.
                opzioniDaRiempire = (OpzioniDownloadDocumenti)Int32.Parse(Actualvalue);
            }
        }

        /// <summary>
        /// Writes every setting, and a failed write does not stop the ones after it. The result is
        /// false if the connection could not be opened or at least one salvaConfig call failed.
        /// The impersonated code goes under utenteLoggato, while all other keys go under
        /// _CodUtenteImpersonato, matching how the two loading paths read them back.
        /// </summary>
        public bool SalvaImpostazioniUtente(bool ConnessioneGiaAperta)
        {
            // Successo starts false only when a needed connection cannot be opened, and in that
            // case no write is tried.
            bool Successo = ConnessioneGiaAperta || DBManager.ConnectToDatabase();
            if (Successo)
            {
                // This key is owned by the logged user, not the impersonated one, so the next
                // session can read back which lawyer was being impersonated.
                if (!WebServicesUtils.salvaConfig(utenteLoggato, "UtenteImpersonato", _CodUtenteImpersonato.ToString(), "Utente impersonato"))
                {
                    Successo = false;
                }
                // Every write runs even after an earlier one fails, and each failure only clears
                // Successo, so a partial save is possible and is reported just as false.
                if (!WebServicesUtils.salvaConfig(_CodUtenteImpersonato, "CertificateSerial", _SerialeCertificato, "Seriale Certificato Avvocato"))
                {
                    Successo = false;
                }

                if (!WebServicesUtils.salvaConfig(_CodUtenteImpersonato, "ImportBeniMobili", _ScaricaBeniMobili.ToString(), "Scarica Beni Mobili"))
                {
                    Successo = false;
                }
                if (!WebServicesUtils.salvaConfig(_CodUtenteImpersonato, "ImportBeniImmobili", _ScaricaBeniImmobili.ToString(), "Scarica Beni Immobili"))
                {
                    Successo = false;
                }
                if (!WebServicesUtils.salvaConfig(_CodUtenteImpersonato, "ImportIncarichi", _ScaricaIncarichi.ToString(), "Scarica Incarichi"))
                {
                    Successo = false;
                }
                if (!WebServicesUtils.salvaConfig(_CodUtenteImpersonato, "ImportInsinuazioni", _ScaricaInsinuazioni.ToString(), "Scarica Insinuazioni"))
                {
                    Successo = false;
                }
                if (!WebServicesUtils.salvaConfig(_CodUtenteImpersonato, "ImportLibretti", _ScaricaLibretti.ToString(), "Scarica Libretti"))
                {
                    Successo = false;
                }
                if (!WebServicesUtils.salvaConfig(_CodUtenteImpersonato, "ImportLotti", _ScaricaLotti.ToString(), "Scarica Lotti"))
                {
                    Successo = false;
                }
                if (!WebServicesUtils.salvaConfig(_CodUtenteImpersonato, "ImportPendenze", _ScaricaPendenze.ToString(), "Scarica Pendenze"))
                {
                    Successo = false;
                }
                if (!WebServicesUtils.salvaConfig(_CodUtenteImpersonato, "ImportSpese", _ScaricaSpese.ToString(), "Scarica Spese"))
                {
                    Successo = false;
                }
                if (!WebServicesUtils.salvaConfig(_CodUtenteImpersonato, "ImportStatoPassivo", _ScaricaStatoPassivo.ToString(), "Scarica Stato Passivo"))
                {
                    Successo = false;
                }
                if (!WebServicesUtils.salvaConfig(_CodUtenteImpersonato, "RichiediDatiClienti", _RichiediDatiClienti.ToString(), "Richiedi completamento dati Clienti"))
                {
                    Successo = false;
                }
                if (!WebServicesUtils.salvaConfig(_CodUtenteImpersonato, "RichiediDatiControparti", _RichiediDatiControparti.ToString(), "Richiedi completamento dati Controparti"))
                {
                    Successo = false;
                }
                // Written as its integer, so SoloCopie is stored as "2", which is what
                // CaricaOpzioniDocumentiFromConfig parses back.
                if (!WebServicesUtils.salvaConfig(_CodUtenteImpersonato, "OpzioniDocumenti", ((int)_OpzioniDocumenti).ToString(), "Richiedi originale documento"))
                {
                    Successo = false;
                }

                if (!WebServicesUtils.salvaConfig(_CodUtenteImpersonato, "GiorniPreavvisoScadenze", _GiorniPreavvisoScadenze.ToString(), "Un allarme suonerà questo numero di giorni prima che una scadenza importata scada."))
                {
                    Successo = false;
                }
                if (!WebServicesUtils.salvaConfig(_CodUtenteImpersonato, "InterrogazioneSelezionataFormPolisweb", _IdPolisqueryPolisweb.ToString(), "L'ID dell'ultima query selezionata dall'utente nella finestra del Polisweb."))
                {
                    Successo = false;
                }
                // Only the date is written, in the invariant culture, so any time of day is lost
                // and the value reloads as midnight.
                if (!WebServicesUtils.salvaConfig(_CodUtenteImpersonato, "PeriodoAgendaDal", _PeriodoAgendaDal.ToString(DateFormat, CultureInfo.InvariantCulture), "Data da cui deve partire il range col quale sarà effettuata la ricerca Agenda"))
                {
                    Successo = false;
                }
                if (!WebServicesUtils.salvaConfig(_CodUtenteImpersonato, "PeriodoAgendaAl", _PeriodoAgendaAl.ToString(DateFormat, CultureInfo.InvariantCulture), "Limite superiore del range col quale sarà effettuata la ricerca Agenda"))
                {
                    Successo = false;
                }
                if (!WebServicesUtils.salvaConfig(_CodUtenteImpersonato, "DecisioneManualeNuoviFascicoliPw", _DecidiManualmenteInCasoDiNuovePraticheTrovateSulPw.ToString(), "Se true compare il form di decisione"))
                {
                    Successo = false;
                }

            }
            // Closes the connection only when this method was responsible for opening it, whether
            // or not opening succeeded.
            if (!ConnessioneGiaAperta)
            {
                DBManager.DisconnectFromDatabase();
            }
            return Successo;
        }

        /// <summary>
        /// Setting this does not reload anything. The new code takes effect at the next load or
        /// save.
        /// </summary>
        public int CodUtenteImpersonato
        {
            get { return _CodUtenteImpersonato; }
            set { _CodUtenteImpersonato = value; }
        }
        private string _SerialeCertificato;
        /// <summary>
        /// Saved under "CertificateSerial" and loaded back exactly as stored.
        /// </summary>
        public string   SerialeCertificato
        {
            get { return _SerialeCertificato; }
            set { _SerialeCertificato = value; }
        }
        private string _CodiceFiscale;
        /// <summary>
        /// Read-only, and filled only from the lawyer list during a load. It is never written to
        /// the store.
        /// </summary>
        public string CodiceFiscale
        {
            get { return _CodiceFiscale; }
        }

        private string _Nome;
        /// <summary>
        /// A load fills it with the name after PulisciStringaNominativo. The setter stores the
        /// value as given, and SalvaImpostazioniUtente does not persist Nome or Cognome.
        /// </summary>
        public string Nome
        {
            get { return _Nome; }
            set { _Nome = value; }
        }

        private string _Cognome;
        public string Cognome
        {
            get { return _Cognome; }
            set { _Cognome = value; }
        }
        private bool _ScaricaBeniMobili;
        public bool ScaricaBeniMobili
        {
            get { return _ScaricaBeniMobili; }
            set { _ScaricaBeniMobili = value; }
        }

        private bool _ScaricaBeniImmobili;
        public bool ScaricaBeniImmobili
        {
            get { return _ScaricaBeniImmobili; }
            set { _ScaricaBeniImmobili = value; }
        }

        private bool _ScaricaIncarichi;
        public bool ScaricaIncarichi
        {
            get { return _ScaricaIncarichi; }
            set { _ScaricaIncarichi = value; }
        }

        private bool _ScaricaInsinuazioni;
        public bool ScaricaInsinuazioni
        {
            get { return _ScaricaInsinuazioni; }
            set { _ScaricaInsinuazioni = value; }
        }

        private bool _ScaricaLibretti;
        public bool ScaricaLibretti
        {
            get { return _ScaricaLibretti; }
            set { _ScaricaLibretti = value; }
        }

        private bool _ScaricaLotti;
        public bool ScaricaLotti
        {
            get { return _ScaricaLotti; }
            set { _ScaricaLotti = value; }
        }

        private bool _ScaricaPendenze;
        public bool ScaricaPendenze
        {
            get { return _ScaricaPendenze; }
            set { _ScaricaPendenze = value; }
        }

        private bool _ScaricaSpese;
        public bool ScaricaSpese
        {
            get { return _ScaricaSpese; }
            set { _ScaricaSpese = value; }
        }

        private bool _ScaricaStatoPassivo;
        public bool ScaricaStatoPassivo
        {
            get { return _ScaricaStatoPassivo; }
            set { _ScaricaStatoPassivo = value; }
        }

        private bool _RichiediDatiClienti;
        public bool RichiediDatiClienti
        {
            get { return _RichiediDatiClienti; }
            set { _RichiediDatiClienti = value; }
        }

        private bool _RichiediDatiControparti;
        public bool RichiediDatiControparti
        {
            get { return _RichiediDatiControparti; }
            set { _RichiediDatiControparti = value; }
        }

        /// <summary>
        /// Defaults to 20, and a load replaces that only when "GiorniPreavvisoScadenze" holds a
        /// value.
        /// </summary>
        private short _GiorniPreavvisoScadenze;
        public short GiorniPreavvisoScadenze
        {
            get { return _GiorniPreavvisoScadenze; }
            set { _GiorniPreavvisoScadenze = value; }
        }

        private OpzioniDownloadDocumenti _OpzioniDocumenti;
        public OpzioniDownloadDocumenti OpzioniDocumenti
        {
            get { return _OpzioniDocumenti; }
            set { _OpzioniDocumenti = value; }
        }

        private int _IdPolisqueryPolisweb;
        /// <summary>
        /// Stays 0 unless "InterrogazioneSelezionataFormPolisweb" holds a value. It is saved back
        /// under that same key.
        /// </summary>
        public int IdPolisqueryPolisweb
        {
            get { return _IdPolisqueryPolisweb; }
            set { _IdPolisqueryPolisweb = value; }
        }
        
        
        private DateTime _PeriodoAgendaDal;
        /// <summary>
        /// Together with PeriodoAgendaAl, this bounds the agenda search. The two are saved and
        /// loaded separately, each with only its date part.
        /// </summary>
        public DateTime PeriodoAgendaDal
        {
            get { return _PeriodoAgendaDal; }
            set { _PeriodoAgendaDal = value; }
        }
        
        private DateTime _PeriodoAgendaAl;
        public DateTime PeriodoAgendaAl
        {
            get { return _PeriodoAgendaAl; }
            set { _PeriodoAgendaAl = value; }
        }

        private bool _DecidiManualmenteInCasoDiNuovePraticheTrovateSulPw;
        /// <summary>
        /// Defaults to true and is stored under "DecisioneManualeNuoviFascicoliPw", a key whose
        /// name differs from the property's.
        /// </summary>
        public bool DecidiManualmenteInCasoDiNuovePraticheTrovateSulPw
        {
            get { return _DecidiManualmenteInCasoDiNuovePraticheTrovateSulPw; }
            set { _DecidiManualmenteInCasoDiNuovePraticheTrovateSulPw = value; }
        }
    }


}
