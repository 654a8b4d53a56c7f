/*
 * Lets the user pick saved queries and options, then synchronises pratiche found on the remote
 * service with the local database, all on the UI thread. btnSincronizza_Click searches every
 * checked query through the parent formPolisWeb and keeps the results in DatiPolisquery records.
 * ControllaEsistenzaPraticheSulDB and the optional matching dialog then attach DB rows to those
 * records, and AvviaSincronizzazione with SincronizzaPratiche updates, imports or skips each
 * pratica. The parent form's search controls, its queryCorrente and the shared DBManager.Command
 * carry state from call to call, so the query and fascicolo parameters must be set before each
 * service call. Option controls write per-user configuration as they change, except while
 * CaricamentoFormInCorso is true.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Linq;
using System.Windows.Forms;
using System.Drawing;
using System.IO;
using System.Diagnostics;
using BrightIdeasSoftware;
using PolisWeb.Forms;
using PolisWeb.Interrogazioni;
using Utilities;
using Utilities.ConfigPolisweb;
using Utilities.StoricoPw;
using static Utilities.StoricoPw.Commons;
using static Utilities.VarUtilities;
using WebServicesTypes;
using LayoutListView = Utilities.LayoutListView;

namespace PolisWeb
{
    /// <summary>
    /// Runs a two-phase sync. First every checked query is searched on the service, for the agenda
    /// and optionally the scadenze. Then the found pratiche are matched with the DB and updated or
    /// imported one by one. Service calls go through the parent formPolisWeb and its controls, on
    /// the UI thread.
    /// </summary>
    public class FormSincronizzaPratiche : Form
    {
        /// <summary>
        /// Public. It is replaced by the history window's own value when that window closes.
        /// </summary>
        public FormNextAction DaFareAllaChisura;

        /// <summary>
        /// Set once in the constructor. Every search, profile, storico and download call goes
        /// through this form. Its controls and public fields carry both the inputs (anno, numero,
        /// sub-procedure, IdDfa, queryCorrente) and the results (infoFascicolo, the profile
        /// objects, GetRecordDati) between calls.
        /// </summary>
        private readonly formPolisWeb ParentFormPolisweb;
        /// <summary>
        /// Only the constructor sets and clears it. Every handler that writes to SettingsDB reads
        /// it first, so values assigned while loading are not written straight back.
        /// </summary>
        private bool CaricamentoFormInCorso;

        #region CostantiPeriodoAgenda

        /// <summary>
        /// These codes are what the configuration stores for the agenda period. Changing one
        /// orphans values already saved.
        /// </summary>
        private const string PeriodoAgenda1giorno = "1d";
        private const string PeriodoAgenda3giorni = "3d";
        private const string PeriodoAgenda1settimana = "1w";
        private const string PeriodoAgenda1mese = "1m";
        private const string PeriodoAgenda3mesi = "3m";
        private const string PeriodoAgenda6mesi = "6m";
        private const string PeriodoAgenda1anno = "1y";
        private const string PeriodoAgenda3anni = "3y";
        private const string PeriodoAgenda5anni = "5y";
        private const string PeriodoAgenda10anni = "10y";
        private const string PeriodoAgenda20anni = "20y";
        /// <summary>
        /// Only this code makes GetDataInizioAgenda and GetDataFineAgenda read the two date
        /// pickers. The pickers' own dates are saved separately, under PeriodoAgendaDal and
        /// PeriodoAgendaAl, by their ValueChanged handlers.
        /// </summary>
        private const string PeriodoAgendaCustom = "custom";

        #endregion

        /// <summary>
        /// Maps each listed column to a fixed short id for storing and restoring the list layout.
        /// InizializzaListViewLayout fills it before SetLayout reads it.
        /// ColDataUltimaSincronizzazione has no entry in it.
        /// </summary>
        private Dictionary<ColumnHeader, short> IdColonneLv;

        #region Controlli

        /// <summary>
        /// Owns the Tooltip component created in InitializeComponent, and is disposed in Dispose.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Panel pnlOpzioniSincronizzazione;
        private System.Windows.Forms.CheckBox chkScaricaDocumenti;
        private System.Windows.Forms.CheckBox chkImportaPraticheNuove;
        private System.Windows.Forms.Panel pnlPulsantiBottom;
        private System.Windows.Forms.Button btnSincronizza;
        private System.Windows.Forms.Label lblStatoSincronizzazione;
        private System.Windows.Forms.RadioButton rb3MesiSuccessivi;
        private System.Windows.Forms.CheckBox chkAggiornaScadenze;
        private System.Windows.Forms.RadioButton rb12MesiSuccessivi;
        private System.Windows.Forms.RadioButton rb6MesiSuccessivi;
        private System.Windows.Forms.RadioButton rbUltimi10Anni;
        private System.Windows.Forms.RadioButton rb1MeseSuccessivo;
        private System.Windows.Forms.GroupBox gbAgenda;
        private System.Windows.Forms.RadioButton rbUltimi5Anni;
        private System.Windows.Forms.RadioButton rbUltimoAnno;
        private System.Windows.Forms.RadioButton rbUltimi3Anni;
        private System.Windows.Forms.GroupBox gbScadenze;
        private System.Windows.Forms.CheckBox chkSincronizzaPraticheEsistenti;
        private System.Windows.Forms.RadioButton rbUltimi20Anni;
        private System.Windows.Forms.Label lblPeriodoAgenda;
        private System.Windows.Forms.RadioButton rbUltimi6Mesi;
        private System.Windows.Forms.RadioButton rbUltimi3Mesi;
        private System.Windows.Forms.RadioButton rbUltimoMese;
        private System.Windows.Forms.RadioButton rb24MesiSuccessivi;
        private System.Windows.Forms.RadioButton rb18MesiSuccessivi;
        private System.Windows.Forms.RadioButton rb60MesiSuccessivi;
        private System.Windows.Forms.RadioButton rb48MesiSuccessivi;
        private System.Windows.Forms.RadioButton rb36MesiSuccessivi;
        private System.Windows.Forms.GroupBox gbRisultati;
        private System.Windows.Forms.Label lblNrAllegatiGiaPresenti;
        private System.Windows.Forms.Label lblAllegatiGiaPresenti;
        private System.Windows.Forms.Label lblNrAllegatiScaricati;
        private System.Windows.Forms.Label lblAllegatiScaricati;
        private System.Windows.Forms.Label lblNrDocumentiGiaPresenti;
        private System.Windows.Forms.Label lblDocumentiGiaPresenti;
        private System.Windows.Forms.Label lblNrDocumentiScaricati;
        private System.Windows.Forms.Label lblNrPraticheSincronizzate;
        private System.Windows.Forms.Label lblNrPraticheImportateOppureNo;
        private System.Windows.Forms.Label lblDocumentiScaricati;
        private System.Windows.Forms.Label lblPraticheSincronizzate;
        private System.Windows.Forms.Label lblPraticheImportateOppureNo;
        private System.Windows.Forms.RadioButton rb3GiorniPrima;
        private System.Windows.Forms.RadioButton rb1GiornoPrima;
        private System.Windows.Forms.RadioButton rbUltimaSettimana;
        private BrightIdeasSoftware.OLVColumn colRegistro;
        private BrightIdeasSoftware.OLVColumn colSettore;
        private BrightIdeasSoftware.OLVColumn colRuolo;
        private BrightIdeasSoftware.OLVColumn colEnte;
        private System.Windows.Forms.Button btnEliminaInterr;
        private System.Windows.Forms.Button btnAggiungiInterr;
        private System.Windows.Forms.Label LblPeriodoScadenze;
        /// <summary>
        /// Shows one Polisquery per row. Its check boxes are bound to SelezionatoInAggiornaTutto in
        /// the designer, so CheckedObjects is the set of queries a run processes, in list order.
        /// </summary>
        private BrightIdeasSoftware.FastObjectListView olvInterrogazioni;
        private System.Windows.Forms.Label lblPolisqueryCorrente;
        private System.Windows.Forms.TableLayoutPanel TlpLabelQueryCorrente;
        private System.Windows.Forms.Label lblInterrogazioneCorrente;
        private System.Windows.Forms.Panel pnlPulsantiTop;
        private System.Windows.Forms.Label lblAvvisoRichiediOriginale;
        /// <summary>
        /// Bound to UltimaEsecuzione, the value AggiornaDataUltimaEsecuzione writes after each
        /// query's second phase. Its cells are coloured in olvInterrogazioni_FormatCell.
        /// </summary>
        private BrightIdeasSoftware.OLVColumn ColDataUltimaSincronizzazione;
        private System.Windows.Forms.Panel legendaAgenda;
        private System.Windows.Forms.Label LblLegendaRosso;
        private System.Windows.Forms.Label LblLegendaGiallo;
        private System.Windows.Forms.Label LblLegendaVerde;
        private System.Windows.Forms.Panel PnlLegendaRosso;
        private System.Windows.Forms.Panel PnlLegendaGiallo;
        private System.Windows.Forms.Panel PnlLegendaVerde;
        private System.Windows.Forms.RadioButton rbPeriodoCustomAgenda;
        private System.Windows.Forms.DateTimePicker datePickerAlAgenda;
        private System.Windows.Forms.DateTimePicker datePickerDalAgenda;
        private System.Windows.Forms.Label LblAlAgenda;
        private System.Windows.Forms.Label LblDalAgenda;
        private System.Windows.Forms.ToolTip Tooltip;
        private System.Windows.Forms.RadioButton RbDocDuplicatiAndCopie;
        private System.Windows.Forms.RadioButton RbDocSoloDuplicati;
        private System.Windows.Forms.RadioButton RbDocSoloCopie;
        private System.Windows.Forms.Panel PnlRadioButtonPeriodo;
        private System.Windows.Forms.Button btnStoricoModifiche;
        private System.Windows.Forms.Button BtnChiudi;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Panel PnlConsultazioni;
        private System.Windows.Forms.Label LblUfficiSelezionati;

        #endregion

        #region Constructors

        /// <summary>
        /// Order matters. Settings are loaded before the label that depends on
        /// chkImportaPraticheNuove, and the list is filled after SetLayout, so a saved sort
        /// overrides the default one.
        /// </summary>
        public FormSincronizzaPratiche(formPolisWeb parentForm)
        {
            // The designer checks rbUltimaSettimana, rb36MesiSuccessivi and the three option
            // boxes. Each handler is attached after its default is set, so none runs here, and the
            // radio defaults stay in force when the matching setting is blank.
            InitializeComponent();
            // While this is true, the handlers that check it skip writing settings back, so
            // loading saved values does not re-save them.
            CaricamentoFormInCorso = true;
            // Starts as Nessuna, so a caller reading it after an ordinary close sees no request.
            // Only btnStoricoModifiche_Click replaces it.
            DaFareAllaChisura = new FormNextAction() {AzioneDaFare = ActionToDo.Nessuna, Parametro = 0};
            // Must come before SetLayout on the next line, which reads IdColonneLv.
            InizializzaListViewLayout();
            // Applies any saved column order and width before the list has rows. A saved sort set
            // here is what the later AggiornaOlvInterrogazioni(true) checks for.
            Utilities.LayoutListView.SetLayout(Utilities.LayoutListView.Liste.Pol_FormSincronizzaPratiche, olvInterrogazioni, IdColonneLv);

            ParentFormPolisweb = parentForm;
            // The designer text is a sample status message. It is blanked so nothing shows until a
            // run starts.
            lblStatoSincronizzazione.Text = "";

            CaricaSettaggiForm();
            AggiornaLabelPraticheImportateOppureNo();
            // The same function also builds the progress label text.
            colRuolo.AspectToStringConverter = WebServicesUtils.RuoloToStringOlv;
            // Passing true asks for the default Ente sort, which AggiornaOlvInterrogazioni applies
            // only when no sort layout was saved.
            AggiornaOlvInterrogazioni(true);

            // From here on, every option change is written to configuration at once.
            CaricamentoFormInCorso = false;
        }

        #endregion

        #region Gestione principale

        /// <summary>
        /// Loads saved options into the controls. Handlers that save straight to configuration
        /// without checking CaricamentoFormInCorso are detached around each assignment.
        /// </summary>
        private void CaricaSettaggiForm()
        {
            //// Disabilito eventuali eventi
            RbDocDuplicatiAndCopie.CheckedChanged -= RbDocDuplicatiAndCopie_CheckedChanged;
            // All three buttons share one handler, and each is detached. Otherwise checking one
            // here would open a DB connection and save OpzioniDocumenti again through salvaConfig.
            RbDocSoloCopie.CheckedChanged -= RbDocDuplicatiAndCopie_CheckedChanged;
            RbDocSoloDuplicati.CheckedChanged -= RbDocDuplicatiAndCopie_CheckedChanged;

            //// Setto i valori necessari

            // OpzioniDocumenti
            if (formPolisWeb.SettingsUtente.OpzioniDocumenti == ImpostazioniUtente.OpzioniDownloadDocumenti.CopieAndDuplicati)
            {
                // The designer checks none of the three document buttons. If OpzioniDocumenti
                // matches no branch, all three stay unchecked.
                RbDocDuplicatiAndCopie.Checked = true;
            }
            else if (formPolisWeb.SettingsUtente.OpzioniDocumenti == ImpostazioniUtente.OpzioniDownloadDocumenti.SoloCopie)
            {
                RbDocSoloCopie.Checked = true;
            }
            else if (formPolisWeb.SettingsUtente.OpzioniDocumenti == ImpostazioniUtente.OpzioniDownloadDocumenti.SoloDuplicati)
            {
                RbDocSoloDuplicati.Checked = true;
            }

            //// Reinserisco eventuali eventi
            RbDocDuplicatiAndCopie.CheckedChanged += RbDocDuplicatiAndCopie_CheckedChanged;
            RbDocSoloCopie.CheckedChanged += RbDocDuplicatiAndCopie_CheckedChanged;
            // Reattached only after the value is set, so later user clicks save as usual.
            RbDocSoloDuplicati.CheckedChanged += RbDocDuplicatiAndCopie_CheckedChanged;

            //// Disabilito eventuali eventi
            datePickerDalAgenda.ValueChanged -= datePickerDalAgenda_ValueChanged;

            //// Setto i valori necessari

            // PeriodoAgenda
            datePickerDalAgenda.Value = formPolisWeb.SettingsUtente.PeriodoAgendaDal;

            //// Reinserisco eventuali eventi
            datePickerDalAgenda.ValueChanged += datePickerDalAgenda_ValueChanged;

            //// Disabilito eventuali eventi
            datePickerAlAgenda.ValueChanged -= datePickerAlAgenda_ValueChanged;

            //// Setto i valori necessari

            // PeriodoAgenda
            datePickerAlAgenda.Value = formPolisWeb.SettingsUtente.PeriodoAgendaAl;

            //// Reinserisco eventuali eventi
            datePickerAlAgenda.ValueChanged += datePickerAlAgenda_ValueChanged;

            //// Setto i valori necessari

            Int64 CodUtente = Utilities.VariabiliGlobali.CodUtenteLoggato;

            // The current checkbox state is passed by ref, and whatever GetParamConfig_Boolean
            // leaves in it becomes the new state.
            bool importaPraticheNuoveChecked = chkImportaPraticheNuove.Checked;
            // The ref argument starts as the designer value, true, and may be changed by the call.
            SettingsDB.GetParamConfig_Boolean(ref importaPraticheNuoveChecked, ParametriDB.FormSincronizzaPratiche_ImportaPraticheNuove, CodUtente);
            // If the value differs from the designer's checked state,
            // chkImportaPraticheNuove_CheckedChanged fires and, seeing CaricamentoFormInCorso,
            // does not save.
            chkImportaPraticheNuove.Checked = importaPraticheNuoveChecked;

            bool scaricaDocumentiChecked = chkScaricaDocumenti.Checked;
            SettingsDB.GetParamConfig_Boolean(ref scaricaDocumentiChecked, ParametriDB.FormSincronizzaPratiche_ScaricaDocumenti, CodUtente);
            // A change here runs chkScaricaDocumenti_CheckedChanged, which enables or disables the
            // three document buttons and the notice label. The save inside it is skipped.
            chkScaricaDocumenti.Checked = scaricaDocumentiChecked;

            bool aggiornaScadenzeChecked = chkAggiornaScadenze.Checked;
            SettingsDB.GetParamConfig_Boolean(ref aggiornaScadenzeChecked, ParametriDB.FormSincronizzaPratiche_AggiornaScadenze, CodUtente);
            // A change here runs chkAggiornaScadenze_CheckedChanged, which enables or disables the
            // nine month buttons without saving.
            chkAggiornaScadenze.Checked = aggiornaScadenzeChecked;

            // The radio buttons are set last. Their handlers see CaricamentoFormInCorso and do not
            // save.
            ImpostaRadioButtonAgenda();
            // Neither call is guarded. A non-numeric month count or an unknown agenda code throws
            // out of the constructor, and the form is not created.
            ImpostaRadioButtonScadenze();
        }

        /// <summary>
        /// Checks run in order: date range, then at least one checked query, then the service
        /// interruption notice. The first failure stops the run.
        /// </summary>
        private bool ControllaFiltro()
        {
            // This validates the range the run will actually use, so preset periods are checked as
            // well as the custom one.
            if (!WebServicesUtils.IsIntervalloTempoValido(GetDataInizioAgenda(), GetDataFineAgenda()))
            {
                datePickerDalAgenda.Focus();
                return false;
            }
            // CheckedObjects follows the SelezionatoInAggiornaTutto binding, so queries checked in
            // an earlier session count here as well.
            if (olvInterrogazioni.CheckedObjects.Count == 0)
            {
                MessageBox.Show("Mettere il segno di spunta a una o più interrogazioni nella lista in alto",
                                "ATTENZIONE", MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
                return false;
            }
            // The checked queries go in as a new list. A false result ends the run before anything
            // is disabled or written, and no message is shown from this method.
            if (!SegnalazioneInterruzioniPolisweb.VerificaSegnalazioneInterruzioni(olvInterrogazioni.CheckedObjects.Cast<Polisquery>().ToList()))
            {
                return false;
            }
            return true;
        }

        #region Scadenze periodo

        /// <summary>
        /// Reads the month count stored as text by rbScadenze_CheckedChanged from
        /// GetNrMesiScadenze. Any new period needs a case here and a branch there.
        /// </summary>
        private void ImpostaRadioButtonScadenze()
        {
            string Config = SettingsDB.GetParamConfig(ParametriDB.FormSincronizzaPratiche_NumeroMesiScadenze, VariabiliGlobali.CodUtenteLoggato);
            // A blank or missing setting leaves whichever month button is already checked, the
            // designer's 36 months when loading.
            if (!String.IsNullOrWhiteSpace(Config))
            {
                // Convert.ToInt16 throws on non-numeric text. A number not in the list leaves the
                // starting default, 36 months, checked.
                switch (Convert.ToInt16(Config))
                {
                    case 1:
                        // Checking a button fires rbScadenze_CheckedChanged for both the new and
                        // the old button. During loading neither of them saves.
                        rb1MeseSuccessivo.Checked = true;
                        break;

                    case 3:
                        rb3MesiSuccessivi.Checked = true;
                        break;

                    case 6:
                        rb6MesiSuccessivi.Checked = true;
                        break;

                    case 12:
                        rb12MesiSuccessivi.Checked = true;
                        break;

                    case 18:
                        rb18MesiSuccessivi.Checked = true;
                        break;

                    case 24:
                        rb24MesiSuccessivi.Checked = true;
                        break;

                    case 36:
                        rb36MesiSuccessivi.Checked = true;
                        break;

                    case 48:
                        rb48MesiSuccessivi.Checked = true;
                        break;

                    case 60:
                        rb60MesiSuccessivi.Checked = true;
                        break;
                }
            }
        }

        /// <summary>
        /// The returned month count is also stored as text and read back by
        /// ImpostaRadioButtonScadenze, so both lists must stay in step.
        /// </summary>
        private Int32 GetNrMesiScadenze()
        {
            // All nine buttons sit in gbScadenze, so at most one is checked and the order of the
            // tests does not change the result.
            if (rb1MeseSuccessivo.Checked)
            {
                return 1;
            }
            else if (rb3MesiSuccessivi.Checked)
            {
                return 3;
            }
            else if (rb6MesiSuccessivi.Checked)
            {
                return 6;
            }
            else if (rb12MesiSuccessivi.Checked)
            {
                return 12;
            }
            else if (rb18MesiSuccessivi.Checked)
            {
                return 18;
            }
            else if (rb24MesiSuccessivi.Checked)
            {
                return 24;
            }
            else if (rb36MesiSuccessivi.Checked)
            {
                return 36;
            }
            else if (rb48MesiSuccessivi.Checked)
            {
                return 48;
            }
            else if (rb60MesiSuccessivi.Checked)
            {
                return 60;
            }
            else
            {
                // Reached only if none of the nine buttons is checked. The group starts with
                // rb36MesiSuccessivi checked.
                throw new Exception("Caso non gestito GetValueRadioButtonAgenda");
            }
        }

        #endregion

        #region Agenda periodo

        /// <summary>
        /// Maps the stored code back to a button. The switch compares strings exactly, so the codes
        /// must match GetValueRadioButtonAgenda character for character.
        /// </summary>
        private void ImpostaRadioButtonAgenda()
        {
            string Config = SettingsDB.GetParamConfig(ParametriDB.FormSincronizzaPratiche_PeriodoAgenda, VariabiliGlobali.CodUtenteLoggato);
            if (!String.IsNullOrWhiteSpace(Config))
            {
                switch (Config)
                {
                    case PeriodoAgenda1giorno:
                        rb1GiornoPrima.Checked = true;
                        break;

                    case PeriodoAgenda3giorni:
                        rb3GiorniPrima.Checked = true;
                        break;

                    case PeriodoAgenda1settimana:
                        // When the stored code is the designer's default, this assignment changes
                        // nothing, no handler fires, and the pickers keep their designer state,
                        // disabled.
                        rbUltimaSettimana.Checked = true;
                        break;

                    case PeriodoAgenda1mese:
                        rbUltimoMese.Checked = true;
                        break;

                    case PeriodoAgenda3mesi:
                        rbUltimi3Mesi.Checked = true;
                        break;

                    case PeriodoAgenda6mesi:
                        rbUltimi6Mesi.Checked = true;
                        break;

                    case PeriodoAgenda1anno:
                        rbUltimoAnno.Checked = true;
                        break;

                    case PeriodoAgenda3anni:
                        rbUltimi3Anni.Checked = true;
                        break;

                    case PeriodoAgenda5anni:
                        rbUltimi5Anni.Checked = true;
                        break;

                    case PeriodoAgenda10anni:
                        rbUltimi10Anni.Checked = true;
                        break;

                    case PeriodoAgenda20anni:
                        rbUltimi20Anni.Checked = true;
                        break;

                    case PeriodoAgendaCustom:
                        // This assignment runs rbPeriodoAgenda_CheckedChanged, which enables the
                        // two pickers and their labels even though the save is skipped during
                        // loading.
                        rbPeriodoCustomAgenda.Checked = true;
                        break;

                    // An unknown stored value throws here, unlike the scadenze setting, which
                    // ignores numbers it does not know.
                    default:
                        // This escapes CaricaSettaggiForm and the constructor, so a stored code
                        // this switch does not know stops the form from opening.
                        throw new Exception("Caso non gestito GetValueRadioButtonAgenda");
                }
            }
        }

        /// <summary>
        /// Returns the code stored in configuration. Each code needs a matching case in
        /// ImpostaRadioButtonAgenda, or loading the form throws.
        /// </summary>
        private String GetValueRadioButtonAgenda()
        {
            // All twelve agenda buttons sit in PnlRadioButtonPeriodo, so at most one is checked
            // and the order of the tests does not matter.
            if (rb1GiornoPrima.Checked)
            {
                return PeriodoAgenda1giorno;
            }
            else if (rb3GiorniPrima.Checked)
            {
                return PeriodoAgenda3giorni;
            }
            else if (rbUltimaSettimana.Checked)
            {
                return PeriodoAgenda1settimana;
            }
            else if (rbUltimoMese.Checked)
            {
                return PeriodoAgenda1mese;
            }
            else if (rbUltimi3Mesi.Checked)
            {
                return PeriodoAgenda3mesi;
            }
            else if (rbUltimi6Mesi.Checked)
            {
                return PeriodoAgenda6mesi;
            }
            else if (rbUltimoAnno.Checked)
            {
                return PeriodoAgenda1anno;
            }
            else if (rbUltimi3Anni.Checked)
            {
                return PeriodoAgenda3anni;
            }
            else if (rbUltimi5Anni.Checked)
            {
                return PeriodoAgenda5anni;
            }
            else if (rbUltimi10Anni.Checked)
            {
                return PeriodoAgenda10anni;
            }
            else if (rbUltimi20Anni.Checked)
            {
                return PeriodoAgenda20anni;
            }
            else if (rbPeriodoCustomAgenda.Checked)
            {
                return PeriodoAgendaCustom;
            }
            else
            {
                // rbPeriodoAgenda_CheckedChanged calls this only after a button has become
                // checked, so this branch is not reached from there.
                throw new Exception("Caso non gestito GetValueRadioButtonAgenda");
            }
        }

        #endregion

        #region Chiudi

        /// <summary>
        /// Close raises FormClosing, which saves the list layout through
        /// FormSincronizzaPratiche_FormClosing.
        /// </summary>
        private void btnChiudi_Click(object sender, EventArgs e)
        {
            Close();
        }

        #endregion

        #region Sincronizzazione

        #region Sincronizza

        /// <summary>
        /// Disabling pnlPulsantiBottom also makes BtnChiudi report itself disabled, which
        /// CloseFormIfPossible relies on.
        /// </summary>
        private void SetEnableFormSincronizza(bool enabled)
        {
            // pnlPulsantiTop holds the add and delete buttons, so the set of queries cannot change
            // mid-run.
            pnlPulsantiTop.Enabled = enabled;
            // A disabled list also blocks check changes, so CheckedObjects, read on every pass of
            // the first phase, stays fixed.
            olvInterrogazioni.Enabled = enabled;
            // gbAgenda holds the period buttons, date pickers and the import, download and
            // document options. None of these can change or save settings while a run reads them.
            gbAgenda.Enabled = enabled;
            // gbScadenze holds chkAggiornaScadenze and the month buttons, which the first phase
            // reads for each query.
            gbScadenze.Enabled = enabled;
            // This panel holds Sincronizza, Storico modifiche and Chiudi. Disabling it blocks a
            // second run and a manual close.
            pnlPulsantiBottom.Enabled = enabled;
            Cursor = enabled ? Cursors.Default : Cursors.WaitCursor;
        }

        /// <summary>
        /// Returns at once, leaving the form as it is, when ControllaFiltro fails. Otherwise the
        /// form stays disabled until the end of this method, and the finally block closes the DB
        /// connection whether the run succeeds, is cancelled or throws.
        /// </summary>
        private void btnSincronizza_Click(object sender, EventArgs e)
        {
            // Controllo date e domande
            if (!ControllaFiltro())
            {
                return;
            }

            // The first phase fills this from RicercaScadenze. Only when the second phase starts
            // is it cleared and refilled by AvviaSincronizzazione. After a cancel in the matching
            // dialog, or an exception before the second phase, the first-phase entries are what
            // the closing message counts.
            List<VarPolisWeb.ScadenzaDB> ScadenzeSaltate = new List<VarPolisWeb.ScadenzaDB>(500);

            // Disabilito aggiornamento GUI
            SetEnableFormSincronizza(false);

            // Set only from EliminaSeVuota in finally. It stays false when the DB connection or
            // authentication fails, because the history record then never exists.
            Boolean bHoSalvatoSenzaModifiche = false;
            // Becomes true only from the matching dialog's result.
            Boolean DecisioneAbbandonoSincronizzazione = false;

            // The error collection is emptied before each run. ContieneErrori at the end reports
            // only this run.
            formPolisWeb.ErrorManager.AttivaESvuota();
            // Blanks the counters before any connection attempt, so a failed run shows zeros, not
            // the previous run's figures.
            ResetValoriLabelSincronizzazione();
            VarPolisWeb.RisultatoAutenticazione ResTestAutenticazione = VarPolisWeb.RisultatoAutenticazione.Sconosciuto;
            // Stays null unless authentication succeeds, which the null test in finally depends
            // on.
            Sincronizzazione ModificheSincronizzazione = null;
            try
            {
                // Se la connessione al DB ha successo inizia a ciclare su tutte le interrogazioni
                if (formPolisWeb.DBManager.ConnectToDatabase())
                {
                    // Passed by ref so the helper can update and repaint the label before the next
                    // blocking call.
                    WebServicesUtils.AggiornaLabelText(ref lblStatoSincronizzazione, "Attendere prego. Autenticazione in corso...");
                    // This stays true for the whole run and is cleared below.
                    // AvviaSincronizzazione checks it to decide whether to change the status
                    // label.
                    formPolisWeb.AggiornaTuttoRunning = true;

                    // Uses the certificate serial and tax code from the user settings. Any result
                    // other than Riuscita skips both phases and shows GetMessaggioAutenticazione
                    // with a matching icon.
                    ResTestAutenticazione = WebServicesUtils.TestAutenticazione(formPolisWeb.SettingsUtente.SerialeCertificato, formPolisWeb.SettingsUtente.CodiceFiscale);
                    if (ResTestAutenticazione == VarPolisWeb.RisultatoAutenticazione.Riuscita)
                    {
                        // Two phases feed the progress formula in SetLabelOperazioneCorrente. With
                        // 4 queries the label counts to 8.
                        short NrFasiTotali = 2; // La prima è per la ricerca fascicoli; la seconda per la scarica fascicoli
                        // Loaded once per run and shared by every query and pratica.
                        List<UtenteAgenda> AvvocatiDomiciliatariAndCongiunti = DBUtils.GetAvvocatiDomiciliatariAndCongiunti();
                        // Loaded once per run and passed down to GetConfigPratica as the fallback
                        // for pratiche without their own configuration.
                        ConfigPolisweb.ConfigPratica ConfigDefault = ConfigPolisweb.GetConfigPoliswebGeneriche(VarPolisWeb.PathDatabaseServer, formPolisWeb.SettingsUtente.CodUtenteImpersonato);
                        // Both ends are computed once, so every query in the first phase searches
                        // the same range even if the run goes past midnight.
                        DateTime DataInizioAgenda = GetDataInizioAgenda();
                        DateTime DataFineAgenda = GetDataFineAgenda();

                        // Inserisco il nuovo record nella sincronizzazione
                        long CodSincronizzazione = StoricoPolisweb.GetPrimoIdSincronizzazioneLibero();
                        // The history record is inserted before any search, so it exists even if
                        // the run fails or is abandoned. The finally block hands it to
                        // EliminaSeVuota together with the abandonment flag.
                        ModificheSincronizzazione = StoricoPolisweb.InsertSincronizzazioneNelDb(CodSincronizzazione, olvInterrogazioni.CheckedObjects.Cast<Polisquery>().ToList());
                        // DataInizio is stamped on the record after its insertion, before any
                        // search.
                        ModificheSincronizzazione.DataInizio = DateTime.Now;
                        // The SIECIC extras of a case already in the diary are saved before its documents are downloaded.
                        ParentFormPolisweb._DataImportPW = DateTime.Now;

                        // Sized to the checked count. One entry is added per query, in
                        // CheckedObjects order, so the second phase follows the same order.
                        List<VarPolisWeb.DatiPolisquery> DatiInterrogazioni = new List<VarPolisWeb.DatiPolisquery>(olvInterrogazioni.CheckedObjects.Count);

                        // The text is fixed for the whole first phase. For example, with
                        // chkAggiornaScadenze checked it reads "Ricerca fascicoli e Scadenze in
                        // corso...".
                        WebServicesUtils.AggiornaLabelText(ref lblStatoSincronizzazione, "Attendere prego. Ricerca fascicoli " + (chkAggiornaScadenze.Checked ? "e Scadenze " : "") + "in corso...");
                        List<DataRow> NumeriUno;
                        // CheckedObjects is read on every pass. The list was disabled by
                        // SetEnableFormSincronizza, so the checked set cannot change during the
                        // run.
                        for (int NumInterrogazione = 0; NumInterrogazione < olvInterrogazioni.CheckedObjects.Count; NumInterrogazione++)
                        {
                            // CheckedObjects holds plain objects, so each one is cast back to
                            // Polisquery.
                            Polisquery PolisqueryCorrente = (Polisquery) olvInterrogazioni.CheckedObjects[NumInterrogazione];

                            // Preparo l'interrogazione Corrente nella variabile globale della classe
                            ImpostaPolisQueryCorrente(PolisqueryCorrente);

                            // Mostro nuova operazione corrente in GUI
                            SetLabelOperazioneCorrente(PolisqueryCorrente, NumInterrogazione + 1, olvInterrogazioni.CheckedObjects.Count, 1, NrFasiTotali);

                            // The parent form's search controls and grids still hold the previous
                            // query's data. They must be cleared before RicercaAgenda fills them
                            // again.
                            ParentFormPolisweb.PulisciTuttiControlli();

                            // Ricerco in agenda le pratiche del periodo scelto
                            ParentFormPolisweb.RicercaAgenda(DataInizioAgenda, DataFineAgenda);

                            // All work runs on the UI thread, so these Refresh calls are the only
                            // points where the window repaints during the search.
                            Refresh();
                            // Recupero i risultati della ricerca e li salvo nella lista
                            List<VarPolisWeb.Pratica> PraticheTrovate = ParentFormPolisweb.GetElencoPratiche();
                            // Starts empty so a query searched without scadenze still carries a
                            // list. When scadenze are searched, the out argument of
                            // RicercaScadenze replaces it.
                            List<Parametri> ScadenzeTrovate = new List<Parametri>();
                            if (chkAggiornaScadenze.Checked)
                            {
                                // The scadenze window starts at
                                // VarPolisWeb.DefaultDataDalScadenze, not at the agenda range.
                                // With 36 months it runs from that date to 36 months later.
                                // Skipped scadenze from all queries collect in one list.
                                ScadenzeSaltate.AddRange(ParentFormPolisweb.RicercaScadenze(VarPolisWeb.DefaultDataDalScadenze, VarPolisWeb.DefaultDataDalScadenze.AddMonths(GetNrMesiScadenze()), ref lblStatoSincronizzazione, out ScadenzeTrovate));
                                // Repaints after the scadenze search, which can take long on wide
                                // month ranges.
                                Refresh();
                            }

                            // Aggiungo le pratiche salvate nelle scadenze
                            if (ScadenzeTrovate != null && ScadenzeTrovate.Count > 0)
                            {
                                // Pratiche known only through a scadenza are appended before the
                                // SIECIC expansion and the duplicate removal, so they go through
                                // both.
                                PraticheTrovate.AddRange(AggiungiPraticheDaScadenze(PraticheTrovate, ScadenzeTrovate, PolisqueryCorrente.settore.Jpw));
                            }

                            // The SIECIC step replaces the list. Each fascicolo becomes one entry
                            // per sub-procedure the service returns, and a fascicolo with none
                            // returned drops out.
                            if (PolisqueryCorrente.settore.Jpw == "JPW_SIECIC")
                            {
                                // Se ci sono pratiche che sono su più SubProcedimenti occorre andarli a recuperare qui
                                PraticheTrovate = AggiungiEventualiSubProcedimentiSIECIC(PraticheTrovate);
                            }

                            // Duplicates are removed per query with IsUguale for this sector,
                            // keeping the first occurrence.
                            PraticheTrovate = GetPraticheSenzaDoppioni(PraticheTrovate, PolisqueryCorrente.settore.Jpw);

                            // The same lists are later changed in place by
                            // ControllaEsistenzaPraticheSulDB and read by the matching dialog and
                            // by the second phase.
                            DatiInterrogazioni.Add(new VarPolisWeb.DatiPolisquery(PolisqueryCorrente, PraticheTrovate, ScadenzeTrovate));
                        }

                        // Controllo se nel DB ci sono le pratiche recuperate su PW o se sono da inserire
                        NumeriUno = ControllaEsistenzaPraticheSulDB(DatiInterrogazioni);

                        // Scelgo gli abbinamenti delle nuove pratiche
                        DecisioneAbbandonoSincronizzazione = ChiediAbbinamentiNuovePraticheSeNecessario(NumeriUno, DatiInterrogazioni);

                        // Pulisco tutto per fare spazio alle pratiche da sincronizzare
                        ParentFormPolisweb.PulisciTutteLeGriglie(true);

                        // If the user cancels in the matching dialog, no pratica is written. The
                        // history record and the grid clearing above have already happened.
                        if (!DecisioneAbbandonoSincronizzazione)
                        {
                            // Inizializzo i contatori per mostrare l'avanzamento all'utente
                            ContatorePratiche ConteggioPratiche =
                                    new ContatorePratiche(DatiInterrogazioni.Sum(item => item.PraticheTrovate.Count));
                            // One counter object is shared by every query and pratica, so the
                            // document and attachment figures add up over the whole run.
                            ContatoreDocumenti ConteggioDocumenti = new ContatoreDocumenti();

                            // Replaces the plain "0" set by ResetValoriLabelSincronizzazione with
                            // count/total figures. The total is the sum of pratiche over all
                            // queries.
                            AggiornaLabelConteggi(ConteggioPratiche);

                            // Le scadenze saltate sono quelle che la seconda fase, dopo l'importazione, non può registrare
                            ScadenzeSaltate.Clear();

                            // The second phase walks the data collected in the first phase, not
                            // the checked list, so the matching done in between is what gets
                            // applied.
                            for (int NumInterrogazione = 0; NumInterrogazione < DatiInterrogazioni.Count; NumInterrogazione++)
                            {
                                // The same Polisquery object searched in the first phase, so
                                // StoricoInterrogazione is the one attached to it there.
                                Polisquery PolisqueryCorrente = DatiInterrogazioni[NumInterrogazione].polisQuery;
                                // Informo il gestore degli errori sul fascicolo/polisquery corrente
                                formPolisWeb.InterrogazioneCorrente = PolisqueryCorrente;

                                // SegnaInizio and SegnaFine bracket only the second phase for this
                                // query. The first-phase search is not timed inside them.
                                PolisqueryCorrente.StoricoInterrogazione.SegnaInizio();

                                // Mostro nuova operazione corrente in GUI
                                SetLabelOperazioneCorrente(PolisqueryCorrente, NumInterrogazione + 1, DatiInterrogazioni.Count, 2, NrFasiTotali);

                                // Every call gets the same shared counters and ScadenzeSaltate
                                // list, so figures and skipped scadenze build up across queries.
                                AvviaSincronizzazione(ConteggioPratiche, ConteggioDocumenti, DatiInterrogazioni[NumInterrogazione], AvvocatiDomiciliatariAndCongiunti, ConfigDefault, ScadenzeSaltate);

                                // If AvviaSincronizzazione throws, this call is skipped for the
                                // current query, the loop ends, and control goes to the catch.
                                PolisqueryCorrente.StoricoInterrogazione.SegnaFine();

                                GC.Collect();
                            }
                        }
                    }
                    else
                    {
                        // Shown while the form is still disabled. The finally block then closes
                        // the connection, and the status label gets "Autenticazione non riuscita."
                        MessageBox.Show(WebServicesUtils.GetMessaggioAutenticazione(ResTestAutenticazione), "Autenticazione",
                                        MessageBoxButtons.OK, WebServicesUtils.GetIconaAutenticazione(ResTestAutenticazione));
                    }

                    formPolisWeb.AggiornaTuttoRunning = false;
                    formPolisWeb.InterrogazioneCorrente = null;
                }
            }
            catch (Exception ex)
            {
                // Any exception from either phase ends the whole run here. The loops do not
                // resume, and the status label is still chosen afterwards from the authentication
                // result, the cancel flag and ErrorManager.
                GestioneErrori.WriteLogError(LogType.Polisweb_Generic, ex);
                MessageBox.Show("Errore durante la sincronizzazione." +
                                "\n\nDettaglio errore: " + ex.Message,
                                "ERRORE",
                                MessageBoxButtons.OK,
                                MessageBoxIcon.Exclamation);
            }
            finally
            {
                // Ripristino lo stato della GUI
                formPolisWeb.DBManager.DisconnectFromDatabase();

                // ModificheSincronizzazione is assigned before DecisioneAbbandonoSincronizzazione
                // can become true, so the record is never null here. The returned flag drives the
                // "no fascicolo touched" notice at the end.
                if (DecisioneAbbandonoSincronizzazione || ModificheSincronizzazione != null)
                {
                    bHoSalvatoSenzaModifiche = ModificheSincronizzazione.EliminaSeVuota(DecisioneAbbandonoSincronizzazione);
                }
            }
            // This runs after finally so both this list and the parent's show the new
            // UltimaEsecuzione values.
            AggiornaOlvInterrogazioni(false);
            // Flaggo anche la tabella in controller esterno
            ParentFormPolisweb.AggiornaOlvInterrogazioni(false);
            // Clears the parent's search controls and grids again. They still hold the last
            // pratica or query this run processed.
            ParentFormPolisweb.PulisciTuttiControlli();

            // The checks below run in priority order: authentication, then cancel, then collected
            // errors, then success. Only one message is shown.
            string MessageLabelStatoAgenda = "";
            // This is checked first. If the database connection fails, the test never runs and the
            // result stays Sconosciuto, so that case also reports an authentication failure.
            if (ResTestAutenticazione != VarPolisWeb.RisultatoAutenticazione.Riuscita)
            {
                MessageLabelStatoAgenda = "Autenticazione non riuscita.";
            }
            else if (DecisioneAbbandonoSincronizzazione)
            {
                MessageLabelStatoAgenda = "Sincronizzazione annullata.";
            }
            else if (formPolisWeb.ErrorManager.ContieneErrori())
            {
                MessageLabelStatoAgenda = "Sincronizzazione completata con errori.";
                // LanciaPopup shows what ErrorManager collected since AttivaESvuota at the start
                // of this run.
                formPolisWeb.ErrorManager.LanciaPopup();
            }
            else
            {
                MessageLabelStatoAgenda = "Sincronizzazione completata.";
            }

            // Queste due operazioni le ho messe dopo il blocco finally in modo tale che gli errori cattuarti
            // possano essere stampati all'utente senza finire nel blocco finally precedente
            WebServicesUtils.AggiornaLabelText(ref lblStatoSincronizzazione, MessageLabelStatoAgenda);
            // Se ci sono ScadenzeSaltate che non sono diventate pratiche perchè non hanno potuto trovare il link tra
            // Fascicolo ed Ufficio fornisco la lista all'utente per eventuali azioni.
            if (ScadenzeSaltate != null && ScadenzeSaltate.Count > 0)
            {
                if (MessageBox.Show("Sul server erano presenti " + ScadenzeSaltate.Count + " scadenze che" +
                                    " non sono state importate in quanto afferenti a pratiche non inserite" +
                                    " nel database.\n\nSi desidera visualizzarle?",
                                    "Ricerca scadenze",
                                    MessageBoxButtons.YesNo, MessageBoxIcon.Asterisk) == DialogResult.Yes)
                {
                    // Shown modally with this form as owner, while this form is still disabled.
                    FormScadenzeSaltate FormDatiScadenzeSaltate = new FormScadenzeSaltate(ScadenzeSaltate);
                    FormDatiScadenzeSaltate.ShowDialog(this);
                }
            }

            FormAvvisoUdienzeMultiple.ShowFormSeServe();

            // Also re-enables BtnChiudi, so CloseFormIfPossible can close the window again.
            SetEnableFormSincronizza(true);
            // A null query hides both progress labels.
            SetLabelOperazioneCorrente(null, 0, 0, 1, 1);

            // When the run was cancelled, EliminaSeVuota received true and its result is not
            // reported, so this notice is only for completed runs.
            if (!DecisioneAbbandonoSincronizzazione && bHoSalvatoSenzaModifiche)
            {
                // Avviso che nessuna pratica è stata interessata dalle modifiche. Quindi non comparirà tra lo storico modifiche.
                MessageBox.Show("La sincronizzazione è stata completata, ma non ha interessato nessun fascicolo, quindi non " +
                                "comparirà nello Storico Modifiche.\n\nControllare il periodo temporale scelto.",
                                "", MessageBoxButtons.OK, MessageBoxIcon.Asterisk);
            }
        }

        /// <summary>
        /// The defaults are for the hiding call at the end of a run, where only the null query
        /// matters.
        /// </summary>
        private void SetLabelOperazioneCorrente(Polisquery QueryCorrente, int NumQueryAttuale = 0, int NumQueryTotali = 0,
                                                Int16 NumeroFase = 1, Int16 NumeroFasiTotali = 1)
        {
            if (QueryCorrente != null)
            {
                // Two lines: the office name, then "Settore - Registro - Ruolo", the same layout
                // as the designer placeholder.
                lblPolisqueryCorrente.Text = QueryCorrente.ufficioNome +
                                             " \n" + QueryCorrente.settoreNome +
                                             " - " + QueryCorrente.registroDescrizione +
                                             " - " + WebServicesUtils.RuoloToStringOlv(QueryCorrente.ruolo);

                // Phases are numbered one after the other. With 5 queries and 2 phases, query 3 of
                // phase 2 shows 3 + (2-1)*5 = 8 out of 5*2 = 10, giving "8/10".
                lblInterrogazioneCorrente.Text = "Operazione corrente: " +
                                                 (NumQueryAttuale + (NumeroFase > 1 ? ((NumeroFase - 1) * NumQueryTotali) : 0)).ToString() +
                                                 "/" +
                                                 (NumQueryTotali * NumeroFasiTotali).ToString();

                lblPolisqueryCorrente.Visible = true;
                lblInterrogazioneCorrente.Visible = true;
            }
            else
            {
                lblPolisqueryCorrente.Visible = false;
                lblInterrogazioneCorrente.Visible = false;
            }

            // Each label and then the whole form are repainted at once, because after this returns
            // the UI thread stays busy with service calls.
            lblPolisqueryCorrente.Refresh();
            lblInterrogazioneCorrente.Refresh();
            Refresh();
        }

        /// <summary>
        /// Second phase for one query: clear the parent, point it at the query, process its
        /// pratiche, write its scadenze, save the scadenze log, stamp UltimaEsecuzione and check
        /// duplicate sentences. The steps depend on one another, so their order must be kept.
        /// </summary>
        private void AvviaSincronizzazione(ContatorePratiche ConteggioPratiche,
                                            ContatoreDocumenti ConteggioDocumenti,
                                            VarPolisWeb.DatiPolisquery DatiPolisqueryCorrente,
                                            List<UtenteAgenda> AvvocatiDomiciliatariAndCongiunti,
                                            ConfigPolisweb.ConfigPratica ConfigDefault,
                                            List<VarPolisWeb.ScadenzaDB> ScadenzeSaltate)
        {
            // Pulisco le griglie da pratiche precedenti se ce ne fossero
            ParentFormPolisweb.PulisciTuttiControlli();
            // The parent's queryCorrente is set again because the first phase left it on the last
            // query searched.
            ParentFormPolisweb.queryCorrente = DatiPolisqueryCorrente.polisQuery;

            // Sets the status text for all of this query's pratiche. SincronizzaPratiche changes
            // only the counter labels.
            WebServicesUtils.AggiornaLabelText(ref lblStatoSincronizzazione, "Sincronizzazione delle pratiche in corso...");
            SincronizzaPratiche(ConteggioPratiche, ConteggioDocumenti, AvvocatiDomiciliatariAndCongiunti, ConfigDefault, DatiPolisqueryCorrente.PraticheTrovate);
            Refresh();

            // ScadenzeTrovate comes from this same query's first phase. When chkAggiornaScadenze
            // was off, it is the empty list created there, and this block is skipped.
            if (DatiPolisqueryCorrente.ScadenzeTrovate.Count > 0)
            {
                // AggiornaTuttoRunning is always true when this is reached from
                // btnSincronizza_Click, so during a full run the label keeps the text set above.
                if (!formPolisWeb.AggiornaTuttoRunning)
                {
                    WebServicesUtils.AggiornaLabelText(ref lblStatoSincronizzazione, "Aggiornamento scadenze sul database in corso...");
                }
                // Runs after SincronizzaPratiche, so pratiche imported for this query already
                // exist when their scadenze are written. Those still without a pratica come back
                // and join ScadenzeSaltate.
                ScadenzeSaltate.AddRange(ParentFormPolisweb.AggiornaDatiLocaliScadenze(DatiPolisqueryCorrente.polisQuery, DatiPolisqueryCorrente.ScadenzeTrovate));
            }

            // Salvo nel DB il log delle Scadenze interessate da questa Polisquery
            DatiPolisqueryCorrente.polisQuery.StoricoInterrogazione.SalvaNelDbStoricoScadenze();

            // Dopo la sincronizzazione aggiorno il campo "Ultima esecuzione"
            AggiornaDataUltimaEsecuzione(DatiPolisqueryCorrente.polisQuery);

            // This is called after every query, so the duplicate-sentence file, message and viewer
            // may appear once per query.
            ControllaSentenzaDuplicata();
        }

        /// <summary>
        /// Uses the connection opened in btnSincronizza_Click. Returns whether a row with this
        /// query's ID was updated, and the caller discards the value.
        /// </summary>
        private bool AggiornaDataUltimaEsecuzione(Polisquery QueryCorrente)
        {
            // Salvo nel DB la data dell'ultima esecuzione
            formPolisWeb.DBManager.Command.CommandText =
                    "UPDATE InterrogazioniPolisweb " +
                    "SET UltimaEsecuzione = @UltimaEsecuzione " +
                    "WHERE ID = @ID";

            // DBManager.Command is shared by the other statements in this form, so the previous
            // parameters must be removed first.
            formPolisWeb.DBManager.Command.Parameters.Clear();

            // Milliseconds are dropped before the value is stored.
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@UltimaEsecuzione", Utilities.DbUtils.GetDateWithoutMilliseconds(DateTime.Now));
            // ID is the key of the query's row in InterrogazioniPolisweb.
            formPolisWeb.DBManager.Command.Parameters.AddWithValue("@ID", QueryCorrente.ID);

            // ExecuteNonQuery returns the number of rows changed, so an ID that matches no row
            // gives false.
            return (formPolisWeb.DBManager.Command.ExecuteNonQuery() > 0);
        }

        /// <summary>
        /// Controlla se nel DB sono presenti le pratiche della polisquery corrente.
        /// Se sono presenti, le setta nel record FascicoloDB.
        /// Le pratiche del DB senza corrispondenza vengono restituite in una lista
        /// </summary>
        private List<DataRow> ControllaEsistenzaPraticheSulDB(List<VarPolisWeb.DatiPolisquery> DatiInterrogazioni)
        {
            // This runs once, after every checked query has been searched, because one DB row may
            // match a pratica found by any query with the same office and registry.
            List<DataRow> ListaFascicoliSenzaCorrispondenzaDB = new List<DataRow>();

            // Carico tutte le pratiche con il siecicSubProcedimento in modo tale da scegliere le pratiche che mi mancano
            // solo dal punto di vista del siecicSubProcedimento
            formPolisWeb.DBManager.Command.CommandText =
                            "SELECT Pratica.CodPratica, Pratica.Registro, Pratica.CodStatoPratica, " +
                                   "Pratica.CodTitolare, (au3.Cognome+' '+au3.Nome) as NominativoTitolare, " +
                                   "ForoPratica.Foro, ForoPratica.CodForo, ForoPratica.NumeroRuolo, " +
                                   "ForoPratica.SubProcedimento, Pratica.RifInterno, Pratica.Oggetto, " +
                                   "PraticaDati.CodTipologia, (" +
                                        "IIf(ISNull(au1.Cognome+au1.Nome), '', au1.Cognome+' '+au1.Nome) " +
                                        "+ IIf(NOT ISNull(au1.Cognome+au1.Nome) AND NOT ISNull(au2.Cognome+au2.Nome), ' / ', '') " +
                                        "+ IIf(ISNull(au2.Cognome+au2.Nome), '', au2.Cognome+' '+au2.Nome)" +
                                     ") AS Parti " +
                            "FROM ((((((Pratica " +
                            "LEFT JOIN ForoPratica ON (ForoPratica.CodPratica = Pratica.CodPratica AND ForoPratica.Attivo = 1)) " +
                            "LEFT JOIN LinkParti AS lp1 ON (Pratica.CodPratica=lp1.CodPratica AND lp1.CodTipoUtente=1 AND lp1.IntestatarioPratica=1)) " +
                            "LEFT JOIN LinkParti AS lp2 ON (Pratica.CodPratica=lp2.CodPratica AND lp2.CodTipoUtente=2 AND lp2.IntestatarioPratica=1)) " +
                            "LEFT JOIN AnagraficaUtente AS au1 ON (lp1.CodUtente=au1.CodUtente)) " +
                            "LEFT JOIN AnagraficaUtente AS au2 ON (lp2.CodUtente=au2.CodUtente)) " +
                            "LEFT JOIN AnagraficaUtente AS au3 ON (Pratica.CodTitolare=au3.CodUtente)) " +
                            "LEFT JOIN PraticaDati ON (Pratica.CodPratica=PraticaDati.CodPratica AND PraticaDati.Attivo = 1) " +
                            "ORDER BY ForoPratica.CodForo DESC, Pratica.Registro DESC";
            // Reads every pratica in the database, not only those of the checked offices. The LEFT
            // JOINs can give more than one row for a pratica when several matching ForoPratica,
            // LinkParti or PraticaDati rows exist. Parti joins the two parties as "surname name /
            // surname name", or shows just one when the other is missing.
            DataTable dt = formPolisWeb.DBManager.RiempiDataTable(true);

            // Rows are visited in the ORDER BY sequence, which decides which duplicate DB row
            // claims a pratica first.
            for (int i = 0; i < dt.Rows.Count; i++)
            {
                bool esisteMatch = false;
                // Non considero i fascicoli di cui non posso sapere il CodForo, il Registro o il NumeroRuolo
                if (dt.Rows[i]["CodForo"] != DBNull.Value &&
                    dt.Rows[i]["Registro"] != DBNull.Value &&
                    dt.Rows[i]["NumeroRuolo"] != DBNull.Value)
                {
                    // NumeroRuolo is compared as text with the value rebuilt from the service's
                    // Anno and Numero, so any change in its stored format stops matches.
                    string NumeroRuoloStr = dt.Rows[i]["NumeroRuolo"].ToString();
                    // A stored NumeroRuolo of five characters or fewer is treated as malformed.
                    // esisteMatch stays false, so the row is returned like a row missing CodForo,
                    // Registro or NumeroRuolo.
                    if (NumeroRuoloStr.Length > 5) // Accetto solo i fascicoli corretti
                    {
                        // Once a row passes these checks it counts as matched even if no Polisweb
                        // pratica takes it below. The returned list therefore only ever holds rows
                        // with missing or short identifiers.
                        esisteMatch = true;

                        // CodForo is compared with the query's ufficio.ID, so both must refer to
                        // the same office numbering.
                        int CodForo = Convert.ToInt32(dt.Rows[i]["CodForo"]);
                        string Registro = dt.Rows[i]["Registro"].ToString();

                        // Registro is matched with String.Equals, so case and spacing must agree
                        // exactly with the registro's CodiceImport.
                        List<VarPolisWeb.DatiPolisquery> DatiQuery = DatiInterrogazioni.Where(queryPw => queryPw.polisQuery.ufficio.ID == CodForo && queryPw.polisQuery.registro.CodiceImport.Equals(Registro)).ToList();

                        // A row whose office and registry belong to no checked query is passed
                        // over here, but still counts as matched.
                        if (DatiQuery.Count > 0)
                        {
                            // Cerco la pratica con lo stesso numero di ruolo e lo stesso SubProcedimento
                            string subProcedimento = dt.Rows[i]["SubProcedimento"].ToString();
                            // Set when this row claims a pratica. It breaks the outer foreach
                            // after the inner for has already broken.
                            bool eseguitaSecondaIterazione = false;
                            foreach (VarPolisWeb.DatiPolisquery Query in DatiQuery)
                            {
                                for (int j = 0; j < Query.PraticheTrovate.Count; j++)
                                {
                                    // Only unclaimed pratiche are compared, so each Polisweb
                                    // pratica gets at most one DB row. With duplicate rows in the
                                    // DB, the first in ORDER BY CodForo DESC, Registro DESC wins.
                                    if (Query.PraticheTrovate[j].DbRecord == null)
                                    {
                                        // The stored NumeroRuolo is compared with the number
                                        // rebuilt from Anno and Numero without sub-procedure. The
                                        // sub-procedure is compared separately, with null and
                                        // blank counted as equal.
                                        if (WebServicesUtils.GetNumeroRuoloAccorpatoSenzaSubProcedimento(Query.PraticheTrovate[j].Anno, Query.PraticheTrovate[j].Numero).
                                            Equals(NumeroRuoloStr) && EqualsNullSafe(subProcedimento, Query.PraticheTrovate[j].SubProcedimento))
                                        {
                                            // SetDbRecord's result is written back at index j, so
                                            // the matching dialog and SincronizzaPratiche see the
                                            // match through PraticheTrovate[j].DbRecord.
                                            // CorrispondenzaDb is built from the whole DataRow,
                                            // Parti and titolare included.
                                            Query.PraticheTrovate[j] = VarPolisWeb.SetDbRecord(Query.PraticheTrovate[j],
                                                                                    new VarPolisWeb.Pratica.CorrispondenzaDb(dt.Rows[i]));
                                            // The flag and the two breaks mean one DB row claims
                                            // at most one pratica, across all queries sharing its
                                            // office and registry.
                                            eseguitaSecondaIterazione = true;
                                            break;
                                        }
                                    }
                                }
                                if (eseguitaSecondaIterazione)
                                {
                                    break;
                                }
                            }
                        }
                    }
                }

                // Se non esiste nessun match salvo la pratica nella lista dei fascicoli senza corrispondenza
                if (!esisteMatch)
                {
                    ListaFascicoliSenzaCorrispondenzaDB.Add(dt.Rows[i]);
                }
            }

            return ListaFascicoliSenzaCorrispondenzaDB;
        }

        /// <summary>
        /// Reads the whole pratica table after every query, so the file, message and viewer cover
        /// all of the DB, not just the pratiche this query touched.
        /// </summary>
        private void ControllaSentenzaDuplicata()
        {
            // Carico le pratiche per cui ho già la presenza di una SentenzaDuplicata
            formPolisWeb.DBManager.Command.CommandText = "select NumeroSentenza, RifInterno from pratica where numerosentenza in " +
                            "(SELECT numerosentenza from pratica " +
                            "where registro = 'GP' and " +
                            "numerosentenza <> '' " +
                            "group by numerosentenza, EnteImportPW " +
                            "having count(*) > 1) order by numerosentenza";
            // Duplicates are sentence numbers on registro 'GP' that occur more than once for the
            // same EnteImportPW. The outer query then lists every pratica with one of those
            // numbers, from any registro.
            DataTable dt = formPolisWeb.DBManager.RiempiDataTable(true);
            // Becomes true on the first row, so a single row is enough to show the warning.
            bool isNumSentenzaPresent = false;

            // Salvo il file
            string path = VarPolisWeb.directoryPathPolisweb + @"\SentenzeDuplicate.txt";
            // The file is recreated on each check so it never holds lines from an earlier one. It
            // is deleted again when no duplicates are found.
            if (File.Exists(path))
            {
                File.Delete(path);
            }

            // Written under directoryPathPolisweb with two header lines before the rows.
            using (StreamWriter sw = File.CreateText(path))
            {
                sw.WriteLine("Num.Sentenza      Rif Pratica");
                sw.WriteLine("------------   ------------------");

                foreach (DataRow row in dt.Rows)
                {
                    isNumSentenzaPresent = true;
                    // Each line reads " <NumeroSentenza> -  <RifInterno>". Every pratica sharing a
                    // duplicated number gets its own line.
                    sw.WriteLine(" " + row["NumeroSentenza"].ToString() + " -  " + row["RifInterno"].ToString());
                }
            }
            // Checked after the using block, so the file is closed and flushed before
            // Process.Start opens it.
            if (isNumSentenzaPresent)
            {
                MessageBox.Show("Alcune Sentenze sono associate a più Pratiche. " +
                 "\n\nVerificare la correttezza dei dati presenti nella sezione InfoProvvedimenti delle singole Pratiche",
                 "ATTENZIONE", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                // Opens the file with the program associated with .txt files.
                Process.Start(path);
            }
            else
            {
                // Removes the file that holds only the two header lines.
                File.Delete(path);
            }
        }

        /// <summary>
        /// Blank means null, empty or whitespace, so null and "  " compare equal. A non-blank value
        /// must match exactly, so "12" differs from "12 ".
        /// </summary>
        private bool EqualsNullSafe(string prima, string seconda)
        {
            if (!String.IsNullOrWhiteSpace(prima))
            {
                // string.Equals is ordinal and case-sensitive, and a null seconda gives false.
                return prima.Equals(seconda);
            }
            else
            {
                // Reached only when prima is blank, so the result is true just when seconda is
                // blank too.
                return String.IsNullOrWhiteSpace(seconda);
            }
        }

        /// <summary>
        /// Both callers, ControllaFiltro and btnSincronizza_Click, pair this with
        /// GetDataInizioAgenda, so both ends follow the same checked button.
        /// </summary>
        private DateTime GetDataFineAgenda()
        {
            // The preset ranges always end today. Only the custom range reads its end date from
            // the picker.
            if (rbPeriodoCustomAgenda.Checked)
            {
                // The custom end is the picker's value at the moment of the call, even when the
                // save in datePickerAlAgenda_ValueChanged failed.
                return datePickerAlAgenda.Value;
            }
            else
            {
                return DateTime.Today;
            }
        }

        /// <summary>
        /// Each preset subtracts from DateTime.Today, which is midnight. For example, "Ultima
        /// settimana" on the 10th of a month gives a range from the 3rd to the 10th.
        /// </summary>
        private DateTime GetDataInizioAgenda()
        {
            if (rb1GiornoPrima.Checked)
            {
                // "Da ieri" starts at midnight yesterday and, through GetDataFineAgenda, ends at
                // midnight today.
                return DateTime.Today.AddDays(-1);
            }
            else if (rb3GiorniPrima.Checked)
            {
                return DateTime.Today.AddDays(-3);
            }
            else if (rbUltimaSettimana.Checked)
            {
                // Seven days back gives the same weekday one week earlier.
                return DateTime.Today.AddDays(-7);
            }
            else if (rbUltimoMese.Checked)
            {
                // AddMonths and AddYears clamp to the last valid day. From 31 March, "Ultimo mese"
                // starts on 28 or 29 February; from 29 February, AddYears(-1) gives 28 February.
                return DateTime.Today.AddMonths(-1);
            }
            else if (rbUltimi3Mesi.Checked)
            {
                return DateTime.Today.AddMonths(-3);
            }
            else if (rbUltimi6Mesi.Checked)
            {
                return DateTime.Today.AddMonths(-6);
            }
            else if (rbUltimoAnno.Checked)
            {
                return DateTime.Today.AddYears(-1);
            }
            else if (rbUltimi3Anni.Checked)
            {
                return DateTime.Today.AddYears(-3);
            }
            else if (rbUltimi5Anni.Checked)
            {
                return DateTime.Today.AddYears(-5);
            }
            else if (rbUltimi10Anni.Checked)
            {
                return DateTime.Today.AddYears(-10);
            }
            else if (rbUltimi20Anni.Checked)
            {
                return DateTime.Today.AddYears(-20);
            }
            else if (rbPeriodoCustomAgenda.Checked)
            {
                return datePickerDalAgenda.Value;
            }
            else
            {
                // With no radio checked, an error is shown and today is returned, so the range
                // starts and ends today instead of throwing.
                MessageBox.Show("Errore: Caso non gestito in GetDataInizioAgenda ", "ERRORE",
                                MessageBoxButtons.OK, MessageBoxIcon.Error);
                return DateTime.Today;
            }
        }

        /// <summary>
        /// Toglie eventuali doppioni delle pratiche
        /// </summary>
        private List<VarPolisWeb.Pratica> GetPraticheSenzaDoppioni(List<VarPolisWeb.Pratica> ElencoOriginale, string SettoreCorrente)
        {
            // Each pratica is compared with every one already kept, in the original order, so the
            // cost grows with the square of the list size.
            List<VarPolisWeb.Pratica> ElencoDestinazione = new List<VarPolisWeb.Pratica>(ElencoOriginale.Count);
            // For [A, B, A2, C] where A2 IsUguale A, the result is [A, B, C]. Order is kept, and
            // the later copy is dropped.
            foreach (VarPolisWeb.Pratica PraticaCorrente in ElencoOriginale)
            {
                bool isDoppio = false;
                // Controllo se è già presente nei doppioni
                foreach (VarPolisWeb.Pratica DoppioTrovato in ElencoDestinazione)
                {
                    // The incoming pratica is the receiver of IsUguale. The kept one and the
                    // query's Jpw are its arguments.
                    if (PraticaCorrente.IsUguale(DoppioTrovato, SettoreCorrente))
                    {
                        isDoppio = true;
                        break;
                    }
                }

                // Se non esiste lo aggiungo....
                if (!isDoppio)
                {
                    // Only the first of a group of equal pratiche is kept, along with its
                    // SubProcedimento and any other fields it carries.
                    ElencoDestinazione.Add(PraticaCorrente);
                }
            }

            return ElencoDestinazione;
        }

        /// <summary>
        /// Converte le scadenze recuperate da PW in Fascicoli.
        /// </summary>
        private List<VarPolisWeb.Pratica> GetDatiFascicoliSenzaDoppioni(List<Parametri> ScadenzeTrovateOnline, string SettoreCorrente)
        {
            // Salvo tutti i fascicoli delle scadenze in una lista temporanea
            List<VarPolisWeb.Pratica> ListaFascicoliTrovatiOnline = new List<VarPolisWeb.Pratica>();
            // Several scadenze of the same fascicolo collapse into the first one, as judged by
            // IsUguale.
            foreach (Parametri ScadenzaDaServiziPw in ScadenzeTrovateOnline)
            {
                // Recupero dati raw fascicolo dalla scadenza PW
                VarPolisWeb.Pratica FascicoloCorrente = ScadenzaDaServiziPw.GetDatiFascicolo();

                // Salvo una lista trovata online togliendo eventuali doppioni.
                bool esiste = false;

                // The same quadratic scan as GetPraticheSenzaDoppioni, run over pratiche built
                // from scadenze.
                foreach (VarPolisWeb.Pratica FascicoloEsistente in ListaFascicoliTrovatiOnline)
                {
                    if (FascicoloCorrente.IsUguale(FascicoloEsistente, SettoreCorrente))
                    {
                        esiste = true;
                        break;
                    }
                }

                if (!esiste)
                {
                    // The kept pratica is the one built from the first scadenza of its fascicolo.
                    ListaFascicoliTrovatiOnline.Add(FascicoloCorrente);
                }
            }

            return ListaFascicoliTrovatiOnline;
        }

        /// <summary>
        /// Returns only the pratiche from scadenze that are not already in ListaVecchia. The caller
        /// appends them, and the list passed in is not modified.
        /// </summary>
        private List<VarPolisWeb.Pratica> AggiungiPraticheDaScadenze(List<VarPolisWeb.Pratica> ListaVecchia,
                                                         List<Parametri> ScadenzeTrovateOnline, 
                                                         string SettoreCorrente)
        {
            // Filled only with scadenze pratiche that are missing from ListaVecchia. Nothing is
            // returned when every one is already there.
            List<VarPolisWeb.Pratica> ListaNuovePratiche = new List<VarPolisWeb.Pratica>();

            // Converte le scadenze in ingresso in fascicoli.
            List<VarPolisWeb.Pratica> ListaFascicoliTrovatiOnline = GetDatiFascicoliSenzaDoppioni(ScadenzeTrovateOnline, SettoreCorrente);

            // Salvo tutti i fascicoli delle scadenze nella lista delle Pratiche
            foreach (VarPolisWeb.Pratica FascicoloCorrente in ListaFascicoliTrovatiOnline)
            {
                bool esiste = false;

                // ListaVecchia is the agenda result for the same query. The comparison uses the
                // sector passed in.
                foreach (VarPolisWeb.Pratica FascicoloEsistente in ListaVecchia)
                {
                    // Here the existing pratica is the receiver of IsUguale, the reverse of the
                    // other two scans in this file.
                    if (FascicoloEsistente.IsUguale(FascicoloCorrente, SettoreCorrente))
                    {
                        esiste = true;
                        break;
                    }
                }

                if (!esiste)
                {
                    // The returned pratiche come from GetDatiFascicolo and carry no DbRecord yet.
                    ListaNuovePratiche.Add(FascicoloCorrente);
                }
            }

            return ListaNuovePratiche;
        }

        /// <summary>
        /// The input pratiche are not copied. Each output entry is built fresh by CreaPratica from
        /// the service result, so a fascicolo with three sub-procedures gives three entries sharing
        /// Anno and Numero.
        /// </summary>
        private List<VarPolisWeb.Pratica> AggiungiEventualiSubProcedimentiSIECIC(List<VarPolisWeb.Pratica> ListaVecchia)
        {
            List<VarPolisWeb.Pratica> ListaNuovePratiche = new List<VarPolisWeb.Pratica>();

            // Per ogni fascicolo recupero tutti i suoi SubProcedimenti
            foreach (VarPolisWeb.Pratica FascicoloCorrente in ListaVecchia)
            {
                // Each fascicolo costs one service call through the parent form's search controls.
                // The controls are left holding the last fascicolo.
                ParentFormPolisweb.SetAnnoRuoloControls(FascicoloCorrente.Anno);
                ParentFormPolisweb.SetNumeroRuoloControls(FascicoloCorrente.Numero);
                // Its result lands in ParentFormPolisweb.infoFascicolo, which the loop below reads
                // right after.
                ParentFormPolisweb.ExecuteRicercaFascicoloPerNumero();

                // Each entry supplies its own subProcedimento, idDfa, creditori and debitori for
                // the new pratica.
                foreach (WebServicesTypes.InfoFascicoloEsecuzioniCivili InfoFascicoloItem in ParentFormPolisweb.infoFascicolo)
                {
                    // Creditori and debitori come from the service entry for each sub-procedure,
                    // not from the original pratica.
                    VarPolisWeb.Pratica FascicoloSiecic = VarPolisWeb.CreaPratica(FascicoloCorrente.Anno,
                                                          FascicoloCorrente.Numero,
                                                          InfoFascicoloItem.subProcedimento,
                                                          Utilities.Utilita.GetNumeroRuoloAccorpato(FascicoloCorrente.Anno,
                                                                                                   FascicoloCorrente.Numero,
                                                                                                   InfoFascicoloItem.subProcedimento),
                                                          InfoFascicoloItem.idDfa,
                                                          InfoFascicoloItem.creditori,
                                                          InfoFascicoloItem.debitori,
                                                          null);

                    // The accorpato number built above combines Anno, Numero and the
                    // sub-procedure, so entries of the same fascicolo stay apart.
                    ListaNuovePratiche.Add(FascicoloSiecic);
                }
            }

            return ListaNuovePratiche;
        }

        /// <summary>
        /// The four counter labels go to the parent form so ScaricaDocumentiAndAllegatiPratica can
        /// update them directly as it downloads.
        /// </summary>
        private VarPolisWeb.LabelsConteggiDoc GetLabelsNrDocAndAllegati()
        {
            return
                    new VarPolisWeb.LabelsConteggiDoc
                    {
                        DocGiaPresenti = lblNrDocumentiGiaPresenti,
                        DocScaricati = lblNrDocumentiScaricati,
                        AllegatiGiaPresenti = lblNrAllegatiGiaPresenti,
                        AllegatiScaricati = lblNrAllegatiScaricati
                    };
        }

        /// <summary>
        /// This must run before the parent form's Execute* calls for a pratica, since those calls
        /// take no fascicolo arguments.
        /// </summary>
        private void ImpostaParametriFascicoloPerInterrogazione(VarPolisWeb.Pratica FascicoloCorrente)
        {
            // Anno and Numero together select the fascicolo for the next profile, storico or
            // document call.
            ParentFormPolisweb.SetAnnoRuoloControls(FascicoloCorrente.Anno);
            ParentFormPolisweb.SetNumeroRuoloControls(FascicoloCorrente.Numero);
            // The sub-procedure is set as well, so SIECIC entries produced by
            // AggiungiEventualiSubProcedimentiSIECIC reach the right one.
            ParentFormPolisweb.SetSubProcedimentiControls(FascicoloCorrente.SubProcedimento);
            // IdDfa comes from the service entry for SIECIC pratiche. For others it is whatever
            // the pratica carries.
            ParentFormPolisweb.SetIdDfa(FascicoloCorrente.IdDfa);
        }

        #endregion

        private void ImpostaPolisQueryCorrente(Polisquery polisqueryCorrente)
        {
            // Informo il gestore degli errori sul fascicolo/polisquery corrente
            formPolisWeb.InterrogazioneCorrente = polisqueryCorrente;
            // The Execute* calls on the parent form take no query argument, so the current query
            // has to be set here for both the error manager and the parent form.
            ParentFormPolisweb.queryCorrente = polisqueryCorrente;
        }

        /// <summary>
        /// For each pratica of one query, in list order: set the fascicolo parameters, record a
        /// ModificheFascicolo entry, then skip, update or import it, and download documents when
        /// asked. The history entry is saved at the end of each pass.
        /// </summary>
        private void SincronizzaPratiche(ContatorePratiche ConteggioPratiche,
                                         ContatoreDocumenti ConteggioDocumentiAndAllegati,
                                         List<UtenteAgenda> AvvocatiDomiciliatariAndCongiunti,
                                         ConfigPolisweb.ConfigPratica ConfigDefault,
                                         List<VarPolisWeb.Pratica> PraticheTrovate)
        {
            // Configurazioni salvate per tutte le pratiche
            List<ConfigPolisweb.ConfigPratica> ConfigPratiche = ConfigPolisweb.GetConfigPoliswebAllPratiche(VarPolisWeb.PathDatabaseServer);

            // Label dei conteggi di documenti e allegati
            VarPolisWeb.LabelsConteggiDoc LabelsConteggiDocAndAllegati = GetLabelsNrDocAndAllegati();

            // Cleared at the end of the loop below and set for the whole processing of the query's
            // pratiche.
            formPolisWeb.SincronizzazionePraticheRunning = true;

            // Inizializzo la lista dei fascicoli trovati e modificati con successo.
            ParentFormPolisweb.queryCorrente.StoricoInterrogazione.FascicoliInteressati = new List<ModificheFascicolo>();

            // Per ogni pratica specifico gli attributi (Fascicolo, Soggetti interessati,
            // Documenti, Allegati e Scadenze) 
            for (int NumPratica = 0; NumPratica < PraticheTrovate.Count; NumPratica++)
            {
                // Procedo con la specifica del nuovo fascicolo
                VarPolisWeb.Pratica FascicoloCorrente = PraticheTrovate[NumPratica];

                // Null when no DB row was attached to this pratica before the second phase.
                VarPolisWeb.Pratica.CorrispondenzaDb Corrispondente = FascicoloCorrente.DbRecord;

                // Imposto i parametri nel fascicolo trovato
                ImpostaParametriFascicoloPerInterrogazione(FascicoloCorrente);

                // Anno must be numeric text. Otherwise Convert.ToInt32 throws and the whole run
                // ends in the catch of btnSincronizza_Click. CodPratica is 0 for pratiche without
                // a DB match.
                ModificheFascicolo NuovaEntry = new ModificheFascicolo(
                    ParentFormPolisweb.queryCorrente.StoricoInterrogazione.ID,
                    Corrispondente == null ? 0 : Corrispondente.CodPraticaInt,
                    FascicoloCorrente.Numero,
                    Convert.ToInt32(FascicoloCorrente.Anno),
                    FascicoloCorrente.SubProcedimento);
                // The list was reset just before the loop, so it holds only this query's pratiche.
                ParentFormPolisweb.queryCorrente.StoricoInterrogazione.FascicoliInteressati.Add(NuovaEntry);

                // When new pratiche are not imported, no profile is fetched from the service. The
                // entry is still marked NonImportataSuDB and saved at the end of the loop.
                if (Corrispondente == null && !chkImportaPraticheNuove.Checked)
                {
                    // The skip happens before any service call for this pratica, so skipped new
                    // pratiche cost no profile request.
                    NuovaEntry.OperazioneEffettuata = OperazioneFascicolo.SaltataPerchèNuova;
                    ConteggioPratiche.NonImportatePerchèNuove++;
                    AggiornaLabelConteggi(ConteggioPratiche);
                }
                else
                {
                    // Prima fase: Popolo la sezione fascicolo del form principale mentre preparo la form Elenco Pratiche
                    bool datiImportatiPresenti = (Corrispondente != null && Corrispondente.IsDefinita);
                    // When a DB pratica is IsDefinita, both profile calls get false, and its
                    // stored data is not overwritten from the profile.
                    if (ParentFormPolisweb.queryCorrente.settore.Jpw == "JPW_SIGP")
                    {
                        // JPW_SIGP fetches profile and documents in one call. Its first and third
                        // flags are passed as false here.
                        ParentFormPolisweb.ExecuteProfiloAndDocumentiFascicoloSIGP(false, !datiImportatiPresenti, false);
                    }
                    else
                    {
                        ParentFormPolisweb.ExecuteProfiloFascicolo(!datiImportatiPresenti);
                    }

                    // GetRecordDati reads what the profile call just left in the parent form, so
                    // it must follow that call.
                    VarPolisWeb.DatiPratica DatiPraticaCorrente = ParentFormPolisweb.GetRecordDati();

                    // Senza l'ufficio del fascicolo non c'è nulla da procedere
                    if (DatiPraticaCorrente.PF_idUfficio == null)
                    {
                        // Without an office id the rest is skipped. The counters stay as they are,
                        // and the entry already added to FascicoliInteressati is not saved to the
                        // DB.
                        continue;
                    }

                    // A new FormElencoPratiche is built for each pratica from the parent form and
                    // the record just read, and its methods do the DB writes.
                    FormElencoPratiche FormElencoPraticheCorrente = new FormElencoPratiche(ParentFormPolisweb, DatiPraticaCorrente);

                    // Existing pratiche are updated. New ones reach the else branch only when
                    // chkImportaPraticheNuove is checked.
                    if (Corrispondente != null)
                    {
                        // A per-pratica configuration falls back to ConfigDefault, which is loaded
                        // once per run.
                        ConfigPolisweb.ConfigPratica DatiConfigPratica = ConfigPolisweb.GetConfigPratica(Corrispondente.CodPraticaInt, ref ConfigPratiche, ConfigDefault);

                        // Aggiona dati pratica
                        FormElencoPraticheCorrente.AggiornaDatiPratica(Corrispondente.CodPraticaInt, DatiConfigPratica);

                        // IsDefinita pratiche skip AbbinaPartiPratica, matching label4's note that
                        // parties are not updated for them. They are still counted as
                        // synchronised.
                        if (datiImportatiPresenti)
                        {
                            ConteggioPratiche.AggiornateParzialmentePerchèDefinite++;
                            NuovaEntry.OperazioneEffettuata = OperazioneFascicolo.UpdateParzialePerchèDefinita;
                        }
                        else
                        {
                            // Salvo le parti nel DB locale
                            FormElencoPraticheCorrente.AbbinaPartiPratica(Corrispondente.CodPraticaInt,
                                                                          AvvocatiDomiciliatariAndCongiunti, DatiConfigPratica);

                            // Aggiornate and AggiornateParzialmentePerchèDefinite are summed in
                            // the "sincronizzate" label.
                            ConteggioPratiche.Aggiornate++;
                            NuovaEntry.OperazioneEffettuata = OperazioneFascicolo.Update;
                        }

                        // Storico and the extra SIECIC services run only for pratiche that already
                        // existed, not for the ones imported in this run.
                        ParentFormPolisweb.ExecuteStoricoFascicolo(false);
                        // PF_IdDfa comes from the profile read just above, not from the pratica in
                        // the list.
                        ParentFormPolisweb.ExecuteServiziSiecicAggiuntivi(Corrispondente.CodPraticaInt, DatiPraticaCorrente.PF_IdDfa);
                    }
                    else
                    {
                        // Corrispondente is replaced with the new record so the document download
                        // below has a CodPratica for the pratica just imported.
                        Corrispondente = FormElencoPraticheCorrente.SalvaNuovaPratica(AvvocatiDomiciliatariAndCongiunti);

                        // Counted as imported, and shown in the same label that shows skipped
                        // pratiche when the checkbox is off.
                        ConteggioPratiche.Importate++;
                        NuovaEntry.OperazioneEffettuata = OperazioneFascicolo.Insert;
                    }

                    // Refresh della GUI di ParentFormPolisweb
                    AggiornaLabelConteggi(ConteggioPratiche);

                    // Avvio l'elaborazione degli allegati e dei documenti
                    if (chkScaricaDocumenti.Checked && Corrispondente != null)
                    {
                        // Recupero il CodPraticaInterno della pratica corrente perchè mi serve in sede di salvataggio del
                        // documento in locale.
                        ParentFormPolisweb.ScaricaDocumentiAndAllegatiPratica(Corrispondente.CodPratica,
                                                                              DatiPraticaCorrente.PF_anno,
                                                                              DatiPraticaCorrente.PF_numero,
                                                                              DatiPraticaCorrente.PF_subprocedimento,
                                                                              ConteggioDocumentiAndAllegati,
                                                                              LabelsConteggiDocAndAllegati);
                    }
                }

                // This is reached by every pratica except those skipped for a missing office, and
                // always after OperazioneEffettuata has been set.
                NuovaEntry.RiferimentoInterno = DBUtils.GetRiferimentoInterno(NuovaEntry.CodPratica);
                // Looked up from the DB by the entry's CodPratica right before the entry is saved.
                NuovaEntry.SalvaNelDb();
                // Called after SalvaNelDb with the same entry, so it sees the saved data.
                DBUtils.SegnaOperazioneEffettuata(NuovaEntry);
                // Both windows repaint after each pratica, so counters and the parent's grids
                // advance while the loop keeps the UI thread busy.
                Refresh();
                ParentFormPolisweb.Refresh();
            }

            // Cleared after every pratica of this query has been processed.
            formPolisWeb.SincronizzazionePraticheRunning = false;
        }

        /// <summary>
        /// This is not called when the checkbox changes. The label title follows the checkbox at
        /// the next run, through ResetValoriLabelSincronizzazione.
        /// </summary>
        private void AggiornaLabelPraticheImportateOppureNo()
        {
            // Called from the constructor and from ResetValoriLabelSincronizzazione, so the title
            // follows the checkbox at those two moments.
            if (chkImportaPraticheNuove.Checked)
            {
                lblPraticheImportateOppureNo.Text = "Pratiche importate:";
                Tooltip.SetToolTip(lblPraticheImportateOppureNo, "Pratiche nuove inserite nel database");
            }
            else
            {
                // The tooltip changes together with the title, so the hover text always matches
                // the label shown.
                lblPraticheImportateOppureNo.Text = "Pratiche non importate:";
                Tooltip.SetToolTip(lblPraticheImportateOppureNo, "Pratiche nuove che non sono state importate in locale");
            }
        }

        private void AggiornaLabelConteggi(ContatorePratiche ConteggioPratiche)
        {
            // Full and partial updates are counted together over the total found by all queries.
            // For example, 6 updated plus 2 definite out of 10 shows "8/10".
            lblNrPraticheSincronizzate.Text = (ConteggioPratiche.Aggiornate + ConteggioPratiche.AggiornateParzialmentePerchèDefinite) + "/" + ConteggioPratiche.Totali;
            // One label serves both imported and not-imported pratiche, chosen by the checkbox.
            // Only one of the two counters grows in a run, because the checkbox sits in gbAgenda,
            // which is disabled while the run goes on.
            lblNrPraticheImportateOppureNo.Text = (chkImportaPraticheNuove.Checked ? ConteggioPratiche.Importate : ConteggioPratiche.NonImportatePerchèNuove) + "/" + ConteggioPratiche.Totali;
            Refresh();
        }

        private void ResetValoriLabelSincronizzazione()
        {
            // A plain 0 until AggiornaLabelConteggi writes "done/total" at the start of the second
            // phase.
            lblNrPraticheSincronizzate.Text = "0";

            // The title is refreshed first so it matches the checkbox state at the start of this
            // run.
            AggiornaLabelPraticheImportateOppureNo();
            // Stays 0 for a run that ends before the second phase.
            lblNrPraticheImportateOppureNo.Text = "0";

            lblNrDocumentiScaricati.Text = "0";
            lblNrDocumentiGiaPresenti.Text = "0";
            lblNrAllegatiScaricati.Text = "0";
            lblNrAllegatiGiaPresenti.Text = "0";
            Refresh();
        }

        #endregion

        #endregion

        #region GestScadenze

        /// <summary>
        /// Disabling the month buttons does not uncheck them, so GetNrMesiScadenze still finds one
        /// if the box is checked again.
        /// </summary>
        private void chkAggiornaScadenze_CheckedChanged(object sender, EventArgs e)
        {
            rb1MeseSuccessivo.Enabled = chkAggiornaScadenze.Checked;
            rb3MesiSuccessivi.Enabled = chkAggiornaScadenze.Checked;
            rb6MesiSuccessivi.Enabled = chkAggiornaScadenze.Checked;
            rb12MesiSuccessivi.Enabled = chkAggiornaScadenze.Checked;
            rb18MesiSuccessivi.Enabled = chkAggiornaScadenze.Checked;
            rb24MesiSuccessivi.Enabled = chkAggiornaScadenze.Checked;
            rb36MesiSuccessivi.Enabled = chkAggiornaScadenze.Checked;
            rb48MesiSuccessivi.Enabled = chkAggiornaScadenze.Checked;
            rb60MesiSuccessivi.Enabled = chkAggiornaScadenze.Checked;

            // Runs for user clicks only. The constructor's assignment also runs this handler, but
            // the save is skipped.
            if (!CaricamentoFormInCorso)
            {
                SettingsDB.SetParamConfig(ParametriDB.FormSincronizzaPratiche_AggiornaScadenze, chkAggiornaScadenze.Checked.ToString(), VariabiliGlobali.CodUtenteLoggato);
            }
        }

        #endregion

        #region GestInterrogazioni
        /// <summary>
        /// NuovaPolisquery saves the new query itself. This form only reloads its list when the
        /// dialog returns OK.
        /// </summary>
        private void btnAggiungiInterr_Click(object sender, EventArgs e)
        {
            // Apro la FORM in maniera modale (non posso fare operazioni dall'altra parte :-S )
            using (PolisWeb.Forms.NuovaPolisquery form = new PolisWeb.Forms.NuovaPolisquery(formPolisWeb.SettingsUtente.CodUtenteImpersonato, true))
            {
                // Shown without an owner, and modal, so this form cannot be used until the dialog
                // closes.
                DialogResult ris = form.ShowDialog();

                if (ris == DialogResult.OK)
                {
                    // Aggiorno il contenuto della lista delle interrogazioni nella form corrente e poi in quella easy
                    AggiornaOlvInterrogazioni(false);
                    // The parent keeps its own list of queries, which is reloaded separately.
                    ParentFormPolisweb.AggiornaOlvInterrogazioni(false);
                    // Lets the parent pick its current query again from the updated list.
                    ParentFormPolisweb.AggiornaQueryCorrente();
                }
            }
        }

        /// <summary>
        /// Reloads every query for the impersonated user from the DB each time, so UltimaEsecuzione
        /// values written during a run show up after it.
        /// </summary>
        private void AggiornaOlvInterrogazioni(Boolean UseDefaultSorting)
        {
            // Recupero gli elementi dal db
            List<Polisquery> AllPolisQuery = Polisquery.GetInterrogazioniPolisweb(formPolisWeb.SettingsUtente.CodUtenteImpersonato, false);

            // Li metto nella lista
            olvInterrogazioni.SetObjects(AllPolisQuery);
            
            // UseDefaultSorting viene utilizzato solo all'avvio della finestra
            // In seguito all'aggiunta di nuove interrogazioni in elenco il loro comportamento va configurato
            if (UseDefaultSorting && !LayoutListView.HasSortingLayout(Utilities.LayoutListView.Liste.Pol_FormSincronizzaPratiche))
            {
                // The default sort by Ente applies only on first load, and only when no sort was
                // saved for this list.
                olvInterrogazioni.Sort(colEnte, SortOrder.Ascending);
            }

            // Porto in vista la prima interrogazione spuntata
            if (olvInterrogazioni.CheckedObjects.Count > 0)
            {
                // Checks come from SelezionatoInAggiornaTutto on each Polisquery. This scrolls to
                // the first checked one.
                olvInterrogazioni.EnsureModelVisible(olvInterrogazioni.CheckedObjects[0] as Polisquery);
            }

            // The count follows the check states just loaded.
            AggiornaNumeroUfficiSelezionati();
        }

        /// <summary>
        /// Counts checked queries, not distinct offices: two checked queries for the same office
        /// show 2.
        /// </summary>
        private void AggiornaNumeroUfficiSelezionati()
        {
            LblUfficiSelezionati.Text = "Uffici selezionati: " + olvInterrogazioni.CheckedObjects.Count;
        }

        /// <summary>
        /// Reached from the button and from the Delete key. The button is enabled only with a
        /// selection.
        /// </summary>
        private void btnEliminaInterr_Click(object sender, EventArgs e)
        {
            string Mess = olvInterrogazioni.SelectedObjects.Count > 1 ? "Eliminare le interrogazioni selezionate?" : "Eliminare l'interrogazione selezionata?";

            // Any answer other than Yes leaves the queries in place.
            if (MessageBox.Show(Mess, "Conferma richiesta", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.No)
            {
                return;
            }

            // Manda in elenco gli elementi selezionati e lancia la loro cancellazione dal db
            formPolisWeb.EliminaInterrogazioni(olvInterrogazioni);

            // The confirmation is shown once EliminaInterrogazioni returns, before the lists
            // reload.
            MessageBox.Show("Le interrogazioni selezionate sono state eliminate", "Eliminazione completata", MessageBoxButtons.OK, MessageBoxIcon.Information);

            // Dopo aver cancellato l'elemento aggiorno la lista
            AggiornaOlvInterrogazioni(false);
            // Flaggo anche la tabella in controller esterno
            ParentFormPolisweb.AggiornaOlvInterrogazioni(false);
            ParentFormPolisweb.AggiornaQueryCorrente();
        }

        private void AggiornaAbilitazioneTasti()
        {
            // Enabled only with at least one selected row, which also makes the Delete key a no-op
            // without a selection.
            btnEliminaInterr.Enabled = olvInterrogazioni.SelectedObjects.Count > 0;
        }

        private void olvInterrogazioni_SelectionChanged(object sender, EventArgs e)
        {
            // Keeps the delete button in step with the selection on every change.
            AggiornaAbilitazioneTasti();
        }

        void olvInterrogazioni_KeyDown(object sender, KeyEventArgs e)
        {
            // Only the Delete key is handled, and any other key passes on unchanged.
            if (e.KeyCode == Keys.Delete)
            {
                // PerformClick does nothing while the button is disabled, so Delete with no
                // selection is ignored.
                btnEliminaInterr.PerformClick();
            }
        }

        /// <summary>
        /// RowObject is the Polisquery behind the row, whose check state is bound to
        /// SelezionatoInAggiornaTutto.
        /// </summary>
        private void olvInterrogazioni_ItemChecked(object sender, ItemCheckedEventArgs e)
        {
            // Each check change is written to the DB at once, one write per item changed.
            Polisquery pq = (Polisquery)((OLVListItem)e.Item).RowObject;

            // Salvo il flag di ultimo utilizzo direttamente in tempo reale. Questa preferenza verrà utilizzata per far
            // comparire direttamente queste interrogazioni selezionate nei casi successivi.
            pq.SalvaFlagUsato(formPolisWeb.SettingsUtente.CodUtenteImpersonato);

            // Keeps the label in step with each check change.
            AggiornaNumeroUfficiSelezionati();
        }

        private void InizializzaListViewLayout()
        {
            // The same map is used when the layout is applied in the constructor and when it is
            // saved on closing. Keep these ids unchanged between the two.
            IdColonneLv = new Dictionary<ColumnHeader, short>
            {
                {colSettore, 0 },
                {colRegistro, 1 },
                {colRuolo, 2 },
                {colEnte, 3 }
            };
        }

        /// <summary>
        /// Runs on every close path, including btnChiudi_Click, btnStoricoModifiche_Click and
        /// CloseFormIfPossible, with the same IdColonneLv used to load the layout.
        /// </summary>
        private void FormSincronizzaPratiche_FormClosing(object sender, FormClosingEventArgs e)
        {
            LayoutListView.SaveLayout(Utilities.LayoutListView.Liste.Pol_FormSincronizzaPratiche, olvInterrogazioni, IdColonneLv);
        }

        #endregion        

        #region Scarica Documenti

        // Abilita/Disabilita le opzioni di download dei documenti
        private void chkScaricaDocumenti_CheckedChanged(object sender, EventArgs e)
        {
            // Only enabled states change. The stored document option stays as it was and still
            // applies when the box is checked again.
            RbDocDuplicatiAndCopie.Enabled = chkScaricaDocumenti.Checked;
            RbDocSoloCopie.Enabled = chkScaricaDocumenti.Checked;
            RbDocSoloDuplicati.Enabled = chkScaricaDocumenti.Checked;
            // The notice label is greyed with the buttons it explains.
            lblAvvisoRichiediOriginale.Enabled = chkScaricaDocumenti.Checked;

            // Salvo in configurazione se il download dei documenti è attivo o meno
            if (!CaricamentoFormInCorso)
            {
                // Stored as the text of a bool and read back by GetParamConfig_Boolean when the
                // form loads.
                SettingsDB.SetParamConfig(ParametriDB.FormSincronizzaPratiche_ScaricaDocumenti, chkScaricaDocumenti.Checked.ToString(), VariabiliGlobali.CodUtenteLoggato);
            }
        }

        #endregion

        #region Eventi Olv in Query Corrente - Dati fascicoli aggiornati

        void olvInterrogazioni_FormatCell(object sender, FormatCellEventArgs e)
        {
            // Column indexes follow the current column order, so the test compares with the
            // column's Index, not with a fixed number.
            if (e.ColumnIndex == ColDataUltimaSincronizzazione.Index)
            {
                // Only the last-sync column is coloured. The legend panel's green, yellow and
                // orange-red entries must match the colours ColoraCelleDataUltimaEsecuzione picks.
                formPolisWeb.ColoraCelleDataUltimaEsecuzione(e);
            }
        }

        void olvInterrogazioni_CellToolTipShowing(object sender, ToolTipShowingEventArgs e)
        {
            // Only the last-sync column gets this tooltip. Other cells keep the list's own tooltip
            // handling.
            if (e.ColumnIndex == ColDataUltimaSincronizzazione.Index)
            {
                e.Text = ColDataUltimaSincronizzazione.ToolTipText;
            }
        }

        #endregion

        /// <summary>
        /// Wired to all twelve agenda buttons. It also runs while loading, so the pickers' enabled
        /// state follows the loaded period even though the save is skipped.
        /// </summary>
        private void rbPeriodoAgenda_CheckedChanged(object sender, EventArgs e)
        {

            // Se non sono qui perchè questo evento è scaturito dal reale cambiamento
            // di stato del radiobtn, ma da un suo deseleziona da parte di un altro
            if (!(sender as RadioButton).Checked)
            {
                // Each period change fires this twice, once for the button losing its check and
                // once for the one gaining it. Only the second does any work.
                return;
            }

            // Abilito i picker solo se il radio è il custom
            LblDalAgenda.Enabled = rbPeriodoCustomAgenda.Checked;
            // Labels and pickers are enabled only for the custom range, and disabled again for any
            // preset.
            LblAlAgenda.Enabled = rbPeriodoCustomAgenda.Checked;
            datePickerDalAgenda.Enabled = rbPeriodoCustomAgenda.Checked;
            datePickerAlAgenda.Enabled = rbPeriodoCustomAgenda.Checked;

            // Each change writes the new code at once, with no DB connect or disconnect around it
            // here.
            if (!CaricamentoFormInCorso)
            {
                // Aggiorno in configurazione il valore che c'è nel radiobtn
                SettingsDB.SetParamConfig(ParametriDB.FormSincronizzaPratiche_PeriodoAgenda, GetValueRadioButtonAgenda(), VariabiliGlobali.CodUtenteLoggato);
            }
        }

        // Disponibili dopo il lancio del costruttore della classe
        private void datePickerDalAgenda_ValueChanged(object sender, EventArgs e)
        {
            // These handlers open and close their own connection. The pickers cannot fire during a
            // run, because gbAgenda contains them and is disabled.
            formPolisWeb.DBManager.ConnectToDatabase();
            // The date is stored as dd/MM/yyyy text. The in-memory setting changes only if the
            // save succeeds.
            if (WebServicesUtils.salvaConfig(formPolisWeb.SettingsUtente.CodUtenteImpersonato, "PeriodoAgendaDal", datePickerDalAgenda.Value.ToString(ImpostazioniUtente.DateFormat, System.Globalization.CultureInfo.InvariantCulture),
                                             "Data da cui deve partire il range col quale sarà effettuata la ricerca Agenda"))
            {
                // SettingsUtente changes only after a successful save. The picker keeps the new
                // value either way, and GetDataInizioAgenda reads the picker, not the setting.
                formPolisWeb.SettingsUtente.PeriodoAgendaDal = datePickerDalAgenda.Value;
            }
            // Disconnects even after a failed save, so no connection stays open between edits.
            formPolisWeb.DBManager.DisconnectFromDatabase();
        }

        /// <summary>
        /// Same pattern as the start picker, under the PeriodoAgendaAl key and with its own
        /// description text.
        /// </summary>
        private void datePickerAlAgenda_ValueChanged(object sender, EventArgs e)
        {
            formPolisWeb.DBManager.ConnectToDatabase();
            // The date is saved as text in ImpostazioniUtente.DateFormat with invariant culture,
            // so it reads back the same on any locale.
            if (WebServicesUtils.salvaConfig(formPolisWeb.SettingsUtente.CodUtenteImpersonato, "PeriodoAgendaAl", datePickerAlAgenda.Value.ToString(ImpostazioniUtente.DateFormat, System.Globalization.CultureInfo.InvariantCulture),
                                             "Limite superiore del range col quale sarà effettuata la ricerca Agenda"))
            {
                // The in-memory end date changes only if salvaConfig returns true.
                formPolisWeb.SettingsUtente.PeriodoAgendaAl = datePickerAlAgenda.Value;
            }
            formPolisWeb.DBManager.DisconnectFromDatabase();
        }

        /// <summary>
        /// Called only when one of the three buttons has just become checked.
        /// </summary>
        private ImpostazioniUtente.OpzioniDownloadDocumenti GetOpzioniDocumentiForm()
        {
            // For a JPW_SIGP current query the option is always SoloCopie, whichever radio is
            // checked. queryCorrente is whatever query the parent form holds at that moment.
            if ((ParentFormPolisweb.queryCorrente != null && ParentFormPolisweb.queryCorrente.settore.Jpw == "JPW_SIGP") || RbDocSoloCopie.Checked)
            {
                return ImpostazioniUtente.OpzioniDownloadDocumenti.SoloCopie;
            }
            // Reached only when the current query is not JPW_SIGP and RbDocSoloCopie is not
            // checked.
            if (RbDocDuplicatiAndCopie.Checked)
            {
                return ImpostazioniUtente.OpzioniDownloadDocumenti.CopieAndDuplicati;
            }
            else
            {
                // Also the result when none of the three buttons is checked.
                return ImpostazioniUtente.OpzioniDownloadDocumenti.SoloDuplicati;
            }
        }

        /// <summary>
        /// Shared by all three document buttons and detached by CaricaSettaggiForm while loading.
        /// </summary>
        private void RbDocDuplicatiAndCopie_CheckedChanged(object sender, EventArgs e)
        {
            // Only the newly checked button saves. The one being unchecked fires the same handler.
            if ((sender as RadioButton).Checked)
            {
                // Computed before connecting. For example, with a JPW_SIGP current query, clicking
                // RbDocSoloDuplicati still stores SoloCopie.
                ImpostazioniUtente.OpzioniDownloadDocumenti opzione = GetOpzioniDocumentiForm();
                // Opens its own connection, as the date pickers do, since no run is active while
                // the options can be clicked.
                formPolisWeb.DBManager.ConnectToDatabase();

                // Stored as the enum's integer value.
                bool risultato = WebServicesUtils.salvaConfig(formPolisWeb.SettingsUtente.CodUtenteImpersonato, "OpzioniDocumenti", ((int)opzione).ToString(), "Richiedi originale documento");

                formPolisWeb.DBManager.DisconnectFromDatabase();

                if (risultato)
                {
                    // Updated only after a successful save. A failed save leaves the button
                    // checked while the old option stays in memory.
                    formPolisWeb.SettingsUtente.OpzioniDocumenti = opzione;

                    // Aggiorno la flag della ParentForm che terrà conto delle scelte effettuate
                    ParentFormPolisweb.UpdateCheckRichiediOriginaleFromSettings();
                }
            }
        }

        /// <summary>
        /// Opens the change history window modally and reads back what it asks this form to do.
        /// </summary>
        private void btnStoricoModifiche_Click(object sender, EventArgs e)
        {
            // The wait cursor covers only the FormRiepilogoPW constructor and is reset before the
            // dialog shows.
            Cursor = Cursors.WaitCursor;
            using (FormRiepilogoPW formRiepilogoPW = new FormRiepilogoPW())
            {
                Cursor = Cursors.Default;
                // Shown without an owner, and disposed by the using block once the request has
                // been copied.
                formRiepilogoPW.ShowDialog();
                // DaFareAllaChisura is public and is overwritten with the history window's
                // request. This form closes only when that request is Chiudi.
                DaFareAllaChisura = formRiepilogoPW.DaFareAllaChisura;
            }
            // Only ApriPratica closes the form. Any other request, Nessuna included, leaves it
            // open with DaFareAllaChisura holding that request.
            if (DaFareAllaChisura.AzioneDaFare == ActionToDo.ApriPratica)
            {
                Close();
            }
        }

        /// <summary>
        /// Wired to all nine month buttons, so each change fires it twice.
        /// </summary>
        private void rbScadenze_CheckedChanged(object sender, EventArgs e)
        {
            // Se non sono qui perchè questo evento è scaturito dal reale cambiamento
            // di stato del radiobtn, ma da un suo deseleziona da parte di un altro
            if (!(sender as RadioButton).Checked)
            {
                // Same rule as rbPeriodoAgenda_CheckedChanged: only the button that became checked
                // saves its value.
                return;
            }

            // The month count is stored as text, for example "36", which
            // ImpostaRadioButtonScadenze converts back with Convert.ToInt16.
            if (!CaricamentoFormInCorso)
            {
                // Aggiorno in configurazione il valore che c'è nel radiobtn
                SettingsDB.SetParamConfig(ParametriDB.FormSincronizzaPratiche_NumeroMesiScadenze, GetNrMesiScadenze().ToString(), VariabiliGlobali.CodUtenteLoggato);
            }
        }

        /// <summary>
        /// Saves the choice but does not change the results label title, which updates only at the
        /// next run.
        /// </summary>
        private void chkImportaPraticheNuove_CheckedChanged(object sender, EventArgs e)
        {
            if (!CaricamentoFormInCorso)
            {
                // Stored as the text of a bool, the same way as the other two option boxes.
                SettingsDB.SetParamConfig(ParametriDB.FormSincronizzaPratiche_ImportaPraticheNuove, chkImportaPraticheNuove.Checked.ToString(), VariabiliGlobali.CodUtenteLoggato);
            }
        }

        #region Conciliazione Manuale

        /// <summary>
        /// Se ci sono pratiche nuove trovate su Polisweb e pratiche del DB non identificabili, lascia che l'utente
        /// scelga come abbinarle.
        /// </summary>
        /// <param name="PraticheDbNonIdentificabili">Pratiche del DB senza corrispondenza su Polisweb</param>
        /// <param name="ElencoDatiInterrogazioni">Dati delle interrogazioni con le pratiche trovate</param>
        /// <returns>True se l'utente ha annullato la sincronizzazione</returns>
        private bool ChiediAbbinamentiNuovePraticheSeNecessario(List<DataRow> PraticheDbNonIdentificabili, List<VarPolisWeb.DatiPolisquery> ElencoDatiInterrogazioni)
        {
            // Se l'utente non ha scelto di essere avvisato, evito anche l'enumerazione
            if (formPolisWeb.SettingsUtente.DecidiManualmenteInCasoDiNuovePraticheTrovateSulPw && PraticheDbNonIdentificabili.Count > 0)
            {
                // Procedo solo se ci sono pratiche Polisweb senza corrispondenza nel DB
                if (ElencoDatiInterrogazioni.Any(Interr => Interr.PraticheTrovate.Any(Prat => Prat.DbRecord == null)))
                {
                    // Reached only with the user option on, at least one unusable DB row, and at
                    // least one pratica without a DbRecord.
                    try
                    {
                        // Preparo tutti i dati utili alla query di ricerca delle parti
                        List<FormDecisioneNuovePratichePw.FascicoloPolisweb> FascicoliPolisweb =
                                new List<FormDecisioneNuovePratichePw.FascicoloPolisweb>(30);

                        // Riempio la lista di Fascicoli di base
                        foreach (VarPolisWeb.DatiPolisquery Interr in ElencoDatiInterrogazioni)
                        {
                            // Every query is scanned, so the dialog lists unmatched pratiche from
                            // all checked queries together.
                            for (int i = 0; i < Interr.PraticheTrovate.Count; i++)
                            {
                                // Pratiche already matched by ControllaEsistenzaPraticheSulDB are
                                // left out of the dialog.
                                if (Interr.PraticheTrovate[i].DbRecord == null)
                                {
                                    // The position i in PraticheTrovate is passed along with the
                                    // pratica and its query.
                                    FascicoliPolisweb.Add(new FormDecisioneNuovePratichePw.FascicoloPolisweb(
                                                              Interr.PraticheTrovate[i], Interr.polisQuery, i));
                                }
                            }
                        }

                        // Esegui le interrogazioni per ottenere le parti
                        EseguiInterrogazioniPerOttenereLeParti(FascicoliPolisweb);

                        // Mostro il risultato
                        FormDecisioneNuovePratichePw FormDecisioni = new FormDecisioneNuovePratichePw(PraticheDbNonIdentificabili, ElencoDatiInterrogazioni, FascicoliPolisweb);
                        // Modal. The dialog receives the same DatiInterrogazioni lists that the
                        // second phase will process.
                        FormDecisioni.ShowDialog();

                        // Only this flag decides whether the second phase runs. The matching
                        // choices themselves reach the second phase through
                        // ElencoDatiInterrogazioni.
                        return FormDecisioni.SincronizzazioneAnnullata;
                    }
                    catch (Exception ex)
                    {
                        // Any exception while preparing the dialog is logged and shown, then the
                        // method returns false, so the run continues as if not cancelled.
                        GestioneErrori.WriteLogError(LogType.Polisweb_PianificazioneOperazioni, ex);
                        MessageBox.Show("Errore durante la pianificazione delle operazioni." +
                                        "\n\nDettaglio errore: " + ex.Message,
                                        "ERRORE",
                                        MessageBoxButtons.OK,
                                        MessageBoxIcon.Exclamation);
                    }
                }
            }

            // Also returned when the option is off or nothing needs matching, so the run goes on
            // as normal.
            return false;
        }

        /// <summary>
        /// As a side effect it changes formPolisWeb.InterrogazioneCorrente, the parent's
        /// queryCorrente and its fascicolo controls. The second phase sets them again for each
        /// query.
        /// </summary>
        private void EseguiInterrogazioniPerOttenereLeParti(List<FormDecisioneNuovePratichePw.FascicoloPolisweb> FascicoliPolisweb)
        {
            // The try wraps the whole loop, so one exception ends it. The remaining fascicoli stay
            // without parties, and the caller carries on.
            try
            {
                // Only fascicoli with blank Parti are queried, one service call each, through the
                // parent form's controls.
                foreach (FormDecisioneNuovePratichePw.FascicoloPolisweb FascicoloCorrente in FascicoliPolisweb.Where(Fascicolo => String.IsNullOrWhiteSpace(Fascicolo.Parti)))
                {
                    // The pratica held in the dialog entry, whose party fields are filled in
                    // below.
                    VarPolisWeb.Pratica Fascicolo = FascicoloCorrente.Fascicolo;
                    // Preparo i controlli per l'interrogazione
                    ImpostaPolisQueryCorrente(FascicoloCorrente.polisQuery);
                    // Anno, Numero, sub-procedure and IdDfa come from the pratica found on the
                    // service.
                    ImpostaParametriFascicoloPerInterrogazione(Fascicolo);

                    // Sectors other than JPW_SICID and JPW_SIECIC are left as they are after the
                    // parameters are set, and their Parti stay blank.
                    switch (FascicoloCorrente.polisQuery.settore.Jpw)
                    {
                        #region SICID
                        // SICID parties come from the profile's listInfoParte through
                        // CercaAttoreAndConvenuto.
                        case "JPW_SICID":
                            {
                                // Passing false here, unlike the second phase, which passes
                                // !datiImportatiPresenti.
                                ParentFormPolisweb.ExecuteProfiloFascicolo(false);
                                // A missing profile leaves this fascicolo's parties blank in the
                                // dialog.
                                if (ParentFormPolisweb.infoProfiloFascicoloSicid == null)
                                {
                                    // This continue moves to the next fascicolo, not just out of
                                    // the switch.
                                    continue;
                                }
                                WebServicesTypes.ProfiloFascicolo infoProfiloFascicoloSicid = ParentFormPolisweb.infoProfiloFascicoloSicid;

                                CercaAttoreAndConvenuto(infoProfiloFascicoloSicid, FascicoloCorrente);
                                break;
                            }
                        #endregion
                        #region SIECIC
                        // SIECIC parties come straight from the profile's creditori and debitori.
                        case "JPW_SIECIC":
                            {
                                // The profile call for SIECIC reads the sub-procedure and IdDfa
                                // set just above.
                                ParentFormPolisweb.ExecuteProfiloFascicolo(false);
                                WebServicesTypes.ProfiloFascicoloSiecic infoProfiloFascicoloSiecic = ParentFormPolisweb.infoProfiloFascicoloSiecic;
                                // When the profile is null, the party fields are left unchanged.
                                if (infoProfiloFascicoloSiecic != null)
                                {
                                    FascicoloCorrente.Fascicolo.AttorePrincipale = infoProfiloFascicoloSiecic.creditori;
                                    FascicoloCorrente.Fascicolo.ConvenutoPrincipale = infoProfiloFascicoloSiecic.debitori;
                                }
                                break;
                            }
                            #endregion
                    }
                }
            }
            catch (Exception ex)
            {
                GestioneErrori.WriteLogError(LogType.Polisweb_Generic, ex);
                // Leggo comunque i dati, se ho eccezioni qui posso tranquillamente proseguire
                // in quanto sto recuperando queste info solo per informare l'utente.
            }
        }

        /// <summary>
        /// Only the first party of each kind is kept. For parties with codes 4, 1, 1, the first
        /// becomes convenuto, the second attore, and the loop stops there.
        /// </summary>
        private void CercaAttoreAndConvenuto(WebServicesTypes.ProfiloFascicolo ProfiloSicid, FormDecisioneNuovePratichePw.FascicoloPolisweb FascicoloPolisweb)
        {
            // The two flags let each field be set once and end the loop early.
            var attoreTrovato = false;
            var convenutoTrovato = false;

            foreach (InfoParte infoParte in ProfiloSicid.listInfoParte)
            {
                // Codes 1 and 4 from GetCodPosizioneProcessuale are taken as attore and convenuto.
                // Only the first party found for each is kept.
                short codPoszioneProcessuale = WebServicesUtils.GetCodPosizioneProcessuale(infoParte.tipo);

                // Code 1 from GetCodPosizioneProcessuale is taken as attore.
                if (!attoreTrovato && codPoszioneProcessuale == 1) // Attore
                {
                    // Trim removes the space left when cognome or nome is empty.
                    FascicoloPolisweb.Fascicolo.AttorePrincipale = (infoParte.cognome + " " + infoParte.nome).Trim();
                    attoreTrovato = true;
                }

                // Code 4 is taken as convenuto. Any other code is ignored.
                if (!convenutoTrovato && codPoszioneProcessuale == 4) // Convenuto
                {
                    FascicoloPolisweb.Fascicolo.ConvenutoPrincipale = (infoParte.cognome + " " + infoParte.nome).Trim();
                    convenutoTrovato = true;
                }

                // Se ho riempito entrambi i valori posso interrompere la ricerca
                if (attoreTrovato & convenutoTrovato)
                {
                    // Stops once both are found, without reading the rest of the list.
                    break;
                }
            }
        }

        #endregion

        #region Funzioni pubbliche

        /// <summary>
        /// Funzione da richiamare nella ParentForm per verificare se la finestra di Sincronizza Pratiche è chiudibile o meno
        /// </summary>
        /// <returns>True se la finestra è stata chiusa, false se non può essere chiusa</returns>
        public bool CloseFormIfPossible()
        {
            // BtnChiudi reads as disabled while its panel is disabled during a run, so a caller
            // cannot close the window mid-run through this method.
            if (BtnChiudi.Enabled)
            {
                // Close raises FormClosing, so the layout is saved on this path too.
                Close();
                return true;
            }
            // The window stays open, and the caller learns that a run is in progress.
            return false;
        }
        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Disposes the components container, which holds Tooltip. Child controls are disposed by
        /// base.Dispose.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            // Always called, whether or not disposing is true.
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the controls and sets the defaults the code relies on: rbUltimaSettimana and
        /// rb36MesiSuccessivi checked, the three option boxes checked, the date pickers and their
        /// labels disabled, and btnEliminaInterr disabled. Each default is set before its handler
        /// is attached, so no handler runs while the form is being built.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.Label lblConsultazioni;
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSincronizzaPratiche));
            this.pnlOpzioniSincronizzazione = new System.Windows.Forms.Panel();
            this.gbAgenda = new System.Windows.Forms.GroupBox();
            this.label1 = new System.Windows.Forms.Label();
            this.PnlRadioButtonPeriodo = new System.Windows.Forms.Panel();
            this.rbUltimi3Anni = new System.Windows.Forms.RadioButton();
            this.rbUltimi5Anni = new System.Windows.Forms.RadioButton();
            this.rbUltimi10Anni = new System.Windows.Forms.RadioButton();
            this.LblAlAgenda = new System.Windows.Forms.Label();
            this.rbUltimi20Anni = new System.Windows.Forms.RadioButton();
            this.LblDalAgenda = new System.Windows.Forms.Label();
            this.rbUltimoAnno = new System.Windows.Forms.RadioButton();
            this.datePickerAlAgenda = new System.Windows.Forms.DateTimePicker();
            this.lblPeriodoAgenda = new System.Windows.Forms.Label();
            this.datePickerDalAgenda = new System.Windows.Forms.DateTimePicker();
            this.rbUltimoMese = new System.Windows.Forms.RadioButton();
            this.rbPeriodoCustomAgenda = new System.Windows.Forms.RadioButton();
            this.rbUltimi3Mesi = new System.Windows.Forms.RadioButton();
            this.rbUltimi6Mesi = new System.Windows.Forms.RadioButton();
            this.rbUltimaSettimana = new System.Windows.Forms.RadioButton();
            this.rb3GiorniPrima = new System.Windows.Forms.RadioButton();
            this.rb1GiornoPrima = new System.Windows.Forms.RadioButton();
            this.RbDocDuplicatiAndCopie = new System.Windows.Forms.RadioButton();
            this.RbDocSoloDuplicati = new System.Windows.Forms.RadioButton();
            this.RbDocSoloCopie = new System.Windows.Forms.RadioButton();
            this.lblAvvisoRichiediOriginale = new System.Windows.Forms.Label();
            this.chkSincronizzaPraticheEsistenti = new System.Windows.Forms.CheckBox();
            this.chkScaricaDocumenti = new System.Windows.Forms.CheckBox();
            this.chkImportaPraticheNuove = new System.Windows.Forms.CheckBox();
            this.label4 = new System.Windows.Forms.Label();
            this.gbRisultati = new System.Windows.Forms.GroupBox();
            this.label3 = new System.Windows.Forms.Label();
            this.lblNrAllegatiGiaPresenti = new System.Windows.Forms.Label();
            this.lblAllegatiGiaPresenti = new System.Windows.Forms.Label();
            this.lblNrAllegatiScaricati = new System.Windows.Forms.Label();
            this.lblAllegatiScaricati = new System.Windows.Forms.Label();
            this.lblNrDocumentiGiaPresenti = new System.Windows.Forms.Label();
            this.lblDocumentiGiaPresenti = new System.Windows.Forms.Label();
            this.lblNrDocumentiScaricati = new System.Windows.Forms.Label();
            this.lblNrPraticheSincronizzate = new System.Windows.Forms.Label();
            this.lblNrPraticheImportateOppureNo = new System.Windows.Forms.Label();
            this.lblDocumentiScaricati = new System.Windows.Forms.Label();
            this.lblPraticheSincronizzate = new System.Windows.Forms.Label();
            this.lblPraticheImportateOppureNo = new System.Windows.Forms.Label();
            this.lblStatoSincronizzazione = new System.Windows.Forms.Label();
            this.legendaAgenda = new System.Windows.Forms.Panel();
            this.LblLegendaRosso = new System.Windows.Forms.Label();
            this.LblLegendaGiallo = new System.Windows.Forms.Label();
            this.LblLegendaVerde = new System.Windows.Forms.Label();
            this.PnlLegendaRosso = new System.Windows.Forms.Panel();
            this.PnlLegendaGiallo = new System.Windows.Forms.Panel();
            this.PnlLegendaVerde = new System.Windows.Forms.Panel();
            this.TlpLabelQueryCorrente = new System.Windows.Forms.TableLayoutPanel();
            this.lblInterrogazioneCorrente = new System.Windows.Forms.Label();
            this.lblPolisqueryCorrente = new System.Windows.Forms.Label();
            this.gbScadenze = new System.Windows.Forms.GroupBox();
            this.label2 = new System.Windows.Forms.Label();
            this.LblPeriodoScadenze = new System.Windows.Forms.Label();
            this.rb60MesiSuccessivi = new System.Windows.Forms.RadioButton();
            this.rb48MesiSuccessivi = new System.Windows.Forms.RadioButton();
            this.rb36MesiSuccessivi = new System.Windows.Forms.RadioButton();
            this.rb24MesiSuccessivi = new System.Windows.Forms.RadioButton();
            this.rb18MesiSuccessivi = new System.Windows.Forms.RadioButton();
            this.rb12MesiSuccessivi = new System.Windows.Forms.RadioButton();
            this.rb6MesiSuccessivi = new System.Windows.Forms.RadioButton();
            this.rb3MesiSuccessivi = new System.Windows.Forms.RadioButton();
            this.rb1MeseSuccessivo = new System.Windows.Forms.RadioButton();
            this.chkAggiornaScadenze = new System.Windows.Forms.CheckBox();
            this.olvInterrogazioni = new BrightIdeasSoftware.FastObjectListView();
            this.ColDataUltimaSincronizzazione = new BrightIdeasSoftware.OLVColumn();
            this.colSettore = new BrightIdeasSoftware.OLVColumn();
            this.colRegistro = new BrightIdeasSoftware.OLVColumn();
            this.colRuolo = new BrightIdeasSoftware.OLVColumn();
            this.colEnte = new BrightIdeasSoftware.OLVColumn();
            this.pnlPulsantiTop = new System.Windows.Forms.Panel();
            this.LblUfficiSelezionati = new System.Windows.Forms.Label();
            this.btnAggiungiInterr = new System.Windows.Forms.Button();
            this.btnEliminaInterr = new System.Windows.Forms.Button();
            this.btnStoricoModifiche = new System.Windows.Forms.Button();
            this.pnlPulsantiBottom = new System.Windows.Forms.Panel();
            this.BtnChiudi = new System.Windows.Forms.Button();
            this.btnSincronizza = new System.Windows.Forms.Button();
            this.Tooltip = new System.Windows.Forms.ToolTip(this.components);
            this.PnlConsultazioni = new System.Windows.Forms.Panel();
            lblConsultazioni = new System.Windows.Forms.Label();
            this.pnlOpzioniSincronizzazione.SuspendLayout();
            this.gbAgenda.SuspendLayout();
            this.PnlRadioButtonPeriodo.SuspendLayout();
            this.gbRisultati.SuspendLayout();
            this.legendaAgenda.SuspendLayout();
            this.TlpLabelQueryCorrente.SuspendLayout();
            this.gbScadenze.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvInterrogazioni)).BeginInit();
            this.pnlPulsantiTop.SuspendLayout();
            this.pnlPulsantiBottom.SuspendLayout();
            this.PnlConsultazioni.SuspendLayout();
            this.SuspendLayout();
            // 
            // lblConsultazioni
            // 
            lblConsultazioni.Dock = System.Windows.Forms.DockStyle.Fill;
            lblConsultazioni.Font = new System.Drawing.Font("Tahoma", 12.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            lblConsultazioni.ForeColor = System.Drawing.Color.Red;
            lblConsultazioni.Location = new System.Drawing.Point(0, 0);
            lblConsultazioni.Name = "lblConsultazioni";
            lblConsultazioni.Size = new System.Drawing.Size(884, 32);
            lblConsultazioni.TabIndex = 120;
            lblConsultazioni.Text = "CONSULTAZIONI";
            lblConsultazioni.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // pnlOpzioniSincronizzazione
            // 
            this.pnlOpzioniSincronizzazione.Controls.Add(this.gbAgenda);
            this.pnlOpzioniSincronizzazione.Controls.Add(this.gbRisultati);
            this.pnlOpzioniSincronizzazione.Controls.Add(this.lblStatoSincronizzazione);
            this.pnlOpzioniSincronizzazione.Controls.Add(this.legendaAgenda);
            this.pnlOpzioniSincronizzazione.Controls.Add(this.TlpLabelQueryCorrente);
            this.pnlOpzioniSincronizzazione.Controls.Add(this.gbScadenze);
            this.pnlOpzioniSincronizzazione.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlOpzioniSincronizzazione.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.pnlOpzioniSincronizzazione.Location = new System.Drawing.Point(0, 200);
            this.pnlOpzioniSincronizzazione.Name = "pnlOpzioniSincronizzazione";
            this.pnlOpzioniSincronizzazione.Size = new System.Drawing.Size(884, 442);
            this.pnlOpzioniSincronizzazione.TabIndex = 0;
            // 
            // gbAgenda
            // 
            this.gbAgenda.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.gbAgenda.Controls.Add(this.label1);
            this.gbAgenda.Controls.Add(this.PnlRadioButtonPeriodo);
            this.gbAgenda.Controls.Add(this.RbDocDuplicatiAndCopie);
            this.gbAgenda.Controls.Add(this.RbDocSoloDuplicati);
            this.gbAgenda.Controls.Add(this.RbDocSoloCopie);
            this.gbAgenda.Controls.Add(this.lblAvvisoRichiediOriginale);
            this.gbAgenda.Controls.Add(this.chkSincronizzaPraticheEsistenti);
            this.gbAgenda.Controls.Add(this.chkScaricaDocumenti);
            this.gbAgenda.Controls.Add(this.chkImportaPraticheNuove);
            this.gbAgenda.Controls.Add(this.label4);
            this.gbAgenda.Location = new System.Drawing.Point(4, 36);
            this.gbAgenda.Name = "gbAgenda";
            this.gbAgenda.Size = new System.Drawing.Size(550, 265);
            this.gbAgenda.TabIndex = 48;
            this.gbAgenda.TabStop = false;
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(213, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(105, 15);
            this.label1.TabIndex = 343;
            this.label1.Text = "Opzioni pratiche";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // PnlRadioButtonPeriodo
            // 
            this.PnlRadioButtonPeriodo.Controls.Add(this.rbUltimi3Anni);
            this.PnlRadioButtonPeriodo.Controls.Add(this.rbUltimi5Anni);
            this.PnlRadioButtonPeriodo.Controls.Add(this.rbUltimi10Anni);
            this.PnlRadioButtonPeriodo.Controls.Add(this.LblAlAgenda);
            this.PnlRadioButtonPeriodo.Controls.Add(this.rbUltimi20Anni);
            this.PnlRadioButtonPeriodo.Controls.Add(this.LblDalAgenda);
            this.PnlRadioButtonPeriodo.Controls.Add(this.rbUltimoAnno);
            this.PnlRadioButtonPeriodo.Controls.Add(this.datePickerAlAgenda);
            this.PnlRadioButtonPeriodo.Controls.Add(this.lblPeriodoAgenda);
            this.PnlRadioButtonPeriodo.Controls.Add(this.datePickerDalAgenda);
            this.PnlRadioButtonPeriodo.Controls.Add(this.rbUltimoMese);
            this.PnlRadioButtonPeriodo.Controls.Add(this.rbPeriodoCustomAgenda);
            this.PnlRadioButtonPeriodo.Controls.Add(this.rbUltimi3Mesi);
            this.PnlRadioButtonPeriodo.Controls.Add(this.rbUltimi6Mesi);
            this.PnlRadioButtonPeriodo.Controls.Add(this.rbUltimaSettimana);
            this.PnlRadioButtonPeriodo.Controls.Add(this.rb3GiorniPrima);
            this.PnlRadioButtonPeriodo.Controls.Add(this.rb1GiornoPrima);
            this.PnlRadioButtonPeriodo.Location = new System.Drawing.Point(262, 10);
            this.PnlRadioButtonPeriodo.Name = "PnlRadioButtonPeriodo";
            this.PnlRadioButtonPeriodo.Size = new System.Drawing.Size(274, 225);
            this.PnlRadioButtonPeriodo.TabIndex = 342;
            // 
            // rbUltimi3Anni
            // 
            this.rbUltimi3Anni.AutoSize = true;
            this.rbUltimi3Anni.Location = new System.Drawing.Point(155, 58);
            this.rbUltimi3Anni.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.rbUltimi3Anni.Name = "rbUltimi3Anni";
            this.rbUltimi3Anni.Size = new System.Drawing.Size(91, 18);
            this.rbUltimi3Anni.TabIndex = 12;
            this.rbUltimi3Anni.Text = "Ultimi 3 anni";
            this.rbUltimi3Anni.UseVisualStyleBackColor = true;
            this.rbUltimi3Anni.CheckedChanged += new System.EventHandler(this.rbPeriodoAgenda_CheckedChanged);
            // 
            // rbUltimi5Anni
            // 
            this.rbUltimi5Anni.AutoSize = true;
            this.rbUltimi5Anni.Location = new System.Drawing.Point(155, 81);
            this.rbUltimi5Anni.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.rbUltimi5Anni.Name = "rbUltimi5Anni";
            this.rbUltimi5Anni.Size = new System.Drawing.Size(91, 18);
            this.rbUltimi5Anni.TabIndex = 14;
            this.rbUltimi5Anni.Text = "Ultimi 5 anni";
            this.rbUltimi5Anni.UseVisualStyleBackColor = true;
            this.rbUltimi5Anni.CheckedChanged += new System.EventHandler(this.rbPeriodoAgenda_CheckedChanged);
            // 
            // rbUltimi10Anni
            // 
            this.rbUltimi10Anni.AutoSize = true;
            this.rbUltimi10Anni.Location = new System.Drawing.Point(155, 104);
            this.rbUltimi10Anni.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.rbUltimi10Anni.Name = "rbUltimi10Anni";
            this.rbUltimi10Anni.Size = new System.Drawing.Size(98, 18);
            this.rbUltimi10Anni.TabIndex = 16;
            this.rbUltimi10Anni.Text = "Ultimi 10 anni";
            this.rbUltimi10Anni.UseVisualStyleBackColor = true;
            this.rbUltimi10Anni.CheckedChanged += new System.EventHandler(this.rbPeriodoAgenda_CheckedChanged);
            // 
            // LblAlAgenda
            // 
            this.LblAlAgenda.AutoSize = true;
            this.LblAlAgenda.Enabled = false;
            this.LblAlAgenda.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblAlAgenda.Location = new System.Drawing.Point(109, 203);
            this.LblAlAgenda.Name = "LblAlAgenda";
            this.LblAlAgenda.Size = new System.Drawing.Size(15, 14);
            this.LblAlAgenda.TabIndex = 338;
            this.LblAlAgenda.Text = "al";
            // 
            // rbUltimi20Anni
            // 
            this.rbUltimi20Anni.AutoSize = true;
            this.rbUltimi20Anni.Location = new System.Drawing.Point(155, 127);
            this.rbUltimi20Anni.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.rbUltimi20Anni.Name = "rbUltimi20Anni";
            this.rbUltimi20Anni.Size = new System.Drawing.Size(98, 18);
            this.rbUltimi20Anni.TabIndex = 18;
            this.rbUltimi20Anni.Text = "Ultimi 20 anni";
            this.rbUltimi20Anni.UseVisualStyleBackColor = true;
            this.rbUltimi20Anni.CheckedChanged += new System.EventHandler(this.rbPeriodoAgenda_CheckedChanged);
            // 
            // LblDalAgenda
            // 
            this.LblDalAgenda.AutoSize = true;
            this.LblDalAgenda.Enabled = false;
            this.LblDalAgenda.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblDalAgenda.Location = new System.Drawing.Point(102, 177);
            this.LblDalAgenda.Name = "LblDalAgenda";
            this.LblDalAgenda.Size = new System.Drawing.Size(22, 14);
            this.LblDalAgenda.TabIndex = 337;
            this.LblDalAgenda.Text = "dal";
            // 
            // rbUltimoAnno
            // 
            this.rbUltimoAnno.AutoSize = true;
            this.rbUltimoAnno.Location = new System.Drawing.Point(155, 36);
            this.rbUltimoAnno.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.rbUltimoAnno.Name = "rbUltimoAnno";
            this.rbUltimoAnno.Size = new System.Drawing.Size(90, 18);
            this.rbUltimoAnno.TabIndex = 10;
            this.rbUltimoAnno.Text = "Ultimo anno";
            this.rbUltimoAnno.UseVisualStyleBackColor = true;
            this.rbUltimoAnno.CheckedChanged += new System.EventHandler(this.rbPeriodoAgenda_CheckedChanged);
            // 
            // datePickerAlAgenda
            // 
            this.datePickerAlAgenda.CustomFormat = "  dd  MMM  yyyy";
            this.datePickerAlAgenda.Enabled = false;
            this.datePickerAlAgenda.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.datePickerAlAgenda.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datePickerAlAgenda.Location = new System.Drawing.Point(128, 198);
            this.datePickerAlAgenda.Name = "datePickerAlAgenda";
            this.datePickerAlAgenda.Size = new System.Drawing.Size(138, 22);
            this.datePickerAlAgenda.TabIndex = 336;
            this.datePickerAlAgenda.Value = new System.DateTime(2013, 1, 24, 0, 0, 0, 0);
            this.datePickerAlAgenda.ValueChanged += new System.EventHandler(this.datePickerAlAgenda_ValueChanged);
            // 
            // lblPeriodoAgenda
            // 
            this.lblPeriodoAgenda.AutoSize = true;
            this.lblPeriodoAgenda.Location = new System.Drawing.Point(11, 14);
            this.lblPeriodoAgenda.Name = "lblPeriodoAgenda";
            this.lblPeriodoAgenda.Size = new System.Drawing.Size(247, 14);
            this.lblPeriodoAgenda.TabIndex = 48;
            this.lblPeriodoAgenda.Text = "Periodo su cui effettuare la sincronizzazione:";
            // 
            // datePickerDalAgenda
            // 
            this.datePickerDalAgenda.CustomFormat = "  dd  MMM  yyyy";
            this.datePickerDalAgenda.Enabled = false;
            this.datePickerDalAgenda.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.datePickerDalAgenda.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.datePickerDalAgenda.Location = new System.Drawing.Point(128, 172);
            this.datePickerDalAgenda.Name = "datePickerDalAgenda";
            this.datePickerDalAgenda.Size = new System.Drawing.Size(138, 22);
            this.datePickerDalAgenda.TabIndex = 335;
            this.datePickerDalAgenda.Value = new System.DateTime(2013, 1, 24, 0, 0, 0, 0);
            this.datePickerDalAgenda.ValueChanged += new System.EventHandler(this.datePickerDalAgenda_ValueChanged);
            // 
            // rbUltimoMese
            // 
            this.rbUltimoMese.AutoSize = true;
            this.rbUltimoMese.Location = new System.Drawing.Point(17, 104);
            this.rbUltimoMese.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.rbUltimoMese.Name = "rbUltimoMese";
            this.rbUltimoMese.Size = new System.Drawing.Size(92, 18);
            this.rbUltimoMese.TabIndex = 4;
            this.rbUltimoMese.Text = "Ultimo mese";
            this.rbUltimoMese.UseVisualStyleBackColor = true;
            this.rbUltimoMese.CheckedChanged += new System.EventHandler(this.rbPeriodoAgenda_CheckedChanged);
            // 
            // rbPeriodoCustomAgenda
            // 
            this.rbPeriodoCustomAgenda.AutoSize = true;
            this.rbPeriodoCustomAgenda.Location = new System.Drawing.Point(17, 187);
            this.rbPeriodoCustomAgenda.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.rbPeriodoCustomAgenda.Name = "rbPeriodoCustomAgenda";
            this.rbPeriodoCustomAgenda.Size = new System.Drawing.Size(79, 18);
            this.rbPeriodoCustomAgenda.TabIndex = 334;
            this.rbPeriodoCustomAgenda.Text = "Intervallo:";
            this.rbPeriodoCustomAgenda.UseVisualStyleBackColor = true;
            this.rbPeriodoCustomAgenda.CheckedChanged += new System.EventHandler(this.rbPeriodoAgenda_CheckedChanged);
            // 
            // rbUltimi3Mesi
            // 
            this.rbUltimi3Mesi.AutoSize = true;
            this.rbUltimi3Mesi.Location = new System.Drawing.Point(17, 127);
            this.rbUltimi3Mesi.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.rbUltimi3Mesi.Name = "rbUltimi3Mesi";
            this.rbUltimi3Mesi.Size = new System.Drawing.Size(93, 18);
            this.rbUltimi3Mesi.TabIndex = 6;
            this.rbUltimi3Mesi.Text = "Ultimi 3 mesi";
            this.rbUltimi3Mesi.UseVisualStyleBackColor = true;
            this.rbUltimi3Mesi.CheckedChanged += new System.EventHandler(this.rbPeriodoAgenda_CheckedChanged);
            // 
            // rbUltimi6Mesi
            // 
            this.rbUltimi6Mesi.AutoSize = true;
            this.rbUltimi6Mesi.Location = new System.Drawing.Point(17, 149);
            this.rbUltimi6Mesi.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.rbUltimi6Mesi.Name = "rbUltimi6Mesi";
            this.rbUltimi6Mesi.Size = new System.Drawing.Size(93, 18);
            this.rbUltimi6Mesi.TabIndex = 8;
            this.rbUltimi6Mesi.Text = "Ultimi 6 mesi";
            this.rbUltimi6Mesi.UseVisualStyleBackColor = true;
            this.rbUltimi6Mesi.CheckedChanged += new System.EventHandler(this.rbPeriodoAgenda_CheckedChanged);
            // 
            // rbUltimaSettimana
            // 
            this.rbUltimaSettimana.AutoSize = true;
            this.rbUltimaSettimana.Checked = true;
            this.rbUltimaSettimana.Location = new System.Drawing.Point(17, 81);
            this.rbUltimaSettimana.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.rbUltimaSettimana.Name = "rbUltimaSettimana";
            this.rbUltimaSettimana.Size = new System.Drawing.Size(115, 18);
            this.rbUltimaSettimana.TabIndex = 49;
            this.rbUltimaSettimana.TabStop = true;
            this.rbUltimaSettimana.Text = "Ultima settimana";
            this.rbUltimaSettimana.UseVisualStyleBackColor = true;
            this.rbUltimaSettimana.CheckedChanged += new System.EventHandler(this.rbPeriodoAgenda_CheckedChanged);
            // 
            // rb3GiorniPrima
            // 
            this.rb3GiorniPrima.AutoSize = true;
            this.rb3GiorniPrima.Location = new System.Drawing.Point(17, 58);
            this.rb3GiorniPrima.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.rb3GiorniPrima.Name = "rb3GiorniPrima";
            this.rb3GiorniPrima.Size = new System.Drawing.Size(98, 18);
            this.rb3GiorniPrima.TabIndex = 51;
            this.rb3GiorniPrima.Text = "Ultimi 3 giorni";
            this.rb3GiorniPrima.UseVisualStyleBackColor = true;
            this.rb3GiorniPrima.CheckedChanged += new System.EventHandler(this.rbPeriodoAgenda_CheckedChanged);
            // 
            // rb1GiornoPrima
            // 
            this.rb1GiornoPrima.AutoSize = true;
            this.rb1GiornoPrima.Location = new System.Drawing.Point(17, 35);
            this.rb1GiornoPrima.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.rb1GiornoPrima.Name = "rb1GiornoPrima";
            this.rb1GiornoPrima.Size = new System.Drawing.Size(58, 18);
            this.rb1GiornoPrima.TabIndex = 50;
            this.rb1GiornoPrima.Text = "Da ieri";
            this.rb1GiornoPrima.UseVisualStyleBackColor = true;
            this.rb1GiornoPrima.CheckedChanged += new System.EventHandler(this.rbPeriodoAgenda_CheckedChanged);
            // 
            // RbDocDuplicatiAndCopie
            // 
            this.RbDocDuplicatiAndCopie.AutoSize = true;
            this.RbDocDuplicatiAndCopie.Location = new System.Drawing.Point(15, 134);
            this.RbDocDuplicatiAndCopie.Name = "RbDocDuplicatiAndCopie";
            this.RbDocDuplicatiAndCopie.Size = new System.Drawing.Size(239, 18);
            this.RbDocDuplicatiAndCopie.TabIndex = 341;
            this.RbDocDuplicatiAndCopie.Text = "Scarica le copie e i duplicati informatici*";
            this.RbDocDuplicatiAndCopie.UseVisualStyleBackColor = true;
            this.RbDocDuplicatiAndCopie.CheckedChanged += new System.EventHandler(this.RbDocDuplicatiAndCopie_CheckedChanged);
            // 
            // RbDocSoloDuplicati
            // 
            this.RbDocSoloDuplicati.AutoSize = true;
            this.RbDocSoloDuplicati.Location = new System.Drawing.Point(15, 180);
            this.RbDocSoloDuplicati.Name = "RbDocSoloDuplicati";
            this.RbDocSoloDuplicati.Size = new System.Drawing.Size(207, 18);
            this.RbDocSoloDuplicati.TabIndex = 340;
            this.RbDocSoloDuplicati.Text = "Scarica solo i duplicati informatici*";
            this.RbDocSoloDuplicati.UseVisualStyleBackColor = true;
            this.RbDocSoloDuplicati.CheckedChanged += new System.EventHandler(this.RbDocDuplicatiAndCopie_CheckedChanged);
            // 
            // RbDocSoloCopie
            // 
            this.RbDocSoloCopie.AutoSize = true;
            this.RbDocSoloCopie.Location = new System.Drawing.Point(15, 157);
            this.RbDocSoloCopie.Name = "RbDocSoloCopie";
            this.RbDocSoloCopie.Size = new System.Drawing.Size(204, 18);
            this.RbDocSoloCopie.TabIndex = 339;
            this.RbDocSoloCopie.Text = "Scarica solo le copie informatiche";
            this.RbDocSoloCopie.UseVisualStyleBackColor = true;
            this.RbDocSoloCopie.CheckedChanged += new System.EventHandler(this.RbDocDuplicatiAndCopie_CheckedChanged);
            // 
            // lblAvvisoRichiediOriginale
            // 
            this.lblAvvisoRichiediOriginale.AutoSize = true;
            this.lblAvvisoRichiediOriginale.Font = new System.Drawing.Font("Tahoma", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblAvvisoRichiediOriginale.ForeColor = System.Drawing.Color.Black;
            this.lblAvvisoRichiediOriginale.Location = new System.Drawing.Point(12, 206);
            this.lblAvvisoRichiediOriginale.Name = "lblAvvisoRichiediOriginale";
            this.lblAvvisoRichiediOriginale.Size = new System.Drawing.Size(141, 13);
            this.lblAvvisoRichiediOriginale.TabIndex = 333;
            this.lblAvvisoRichiediOriginale.Text = "*Presenti solo per i Tribunali";
            // 
            // chkSincronizzaPraticheEsistenti
            // 
            this.chkSincronizzaPraticheEsistenti.AutoSize = true;
            this.chkSincronizzaPraticheEsistenti.Checked = true;
            this.chkSincronizzaPraticheEsistenti.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkSincronizzaPraticheEsistenti.Enabled = false;
            this.chkSincronizzaPraticheEsistenti.Location = new System.Drawing.Point(15, 24);
            this.chkSincronizzaPraticheEsistenti.Name = "chkSincronizzaPraticheEsistenti";
            this.chkSincronizzaPraticheEsistenti.Size = new System.Drawing.Size(213, 18);
            this.chkSincronizzaPraticheEsistenti.TabIndex = 0;
            this.chkSincronizzaPraticheEsistenti.Text = "Sincronizza le pratiche già esistenti";
            this.chkSincronizzaPraticheEsistenti.UseVisualStyleBackColor = true;
            // 
            // chkScaricaDocumenti
            // 
            this.chkScaricaDocumenti.AutoSize = true;
            this.chkScaricaDocumenti.Checked = true;
            this.chkScaricaDocumenti.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkScaricaDocumenti.Location = new System.Drawing.Point(15, 110);
            this.chkScaricaDocumenti.Name = "chkScaricaDocumenti";
            this.chkScaricaDocumenti.Size = new System.Drawing.Size(173, 18);
            this.chkScaricaDocumenti.TabIndex = 2;
            this.chkScaricaDocumenti.Text = "Scarica documenti pratiche\r\n";
            this.chkScaricaDocumenti.UseVisualStyleBackColor = true;
            this.chkScaricaDocumenti.CheckedChanged += new System.EventHandler(this.chkScaricaDocumenti_CheckedChanged);
            // 
            // chkImportaPraticheNuove
            // 
            this.chkImportaPraticheNuove.AutoSize = true;
            this.chkImportaPraticheNuove.Checked = true;
            this.chkImportaPraticheNuove.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkImportaPraticheNuove.Location = new System.Drawing.Point(15, 46);
            this.chkImportaPraticheNuove.Name = "chkImportaPraticheNuove";
            this.chkImportaPraticheNuove.Size = new System.Drawing.Size(155, 18);
            this.chkImportaPraticheNuove.TabIndex = 1;
            this.chkImportaPraticheNuove.Text = "Importa pratiche nuove";
            this.chkImportaPraticheNuove.UseVisualStyleBackColor = true;
            this.chkImportaPraticheNuove.CheckedChanged += new System.EventHandler(this.chkImportaPraticheNuove_CheckedChanged);
            // 
            // label4
            // 
            this.label4.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.label4.AutoSize = true;
            this.label4.Font = new System.Drawing.Font("Tahoma", 9F);
            this.label4.ForeColor = System.Drawing.Color.Black;
            this.label4.Location = new System.Drawing.Point(12, 243);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(420, 14);
            this.label4.TabIndex = 344;
            this.label4.Text = "Nota bene: nelle pratiche DEFINITE non avviene l'aggiornamento delle parti\r\n";
            // 
            // gbRisultati
            // 
            this.gbRisultati.Anchor = System.Windows.Forms.AnchorStyles.None;
            this.gbRisultati.Controls.Add(this.label3);
            this.gbRisultati.Controls.Add(this.lblNrAllegatiGiaPresenti);
            this.gbRisultati.Controls.Add(this.lblAllegatiGiaPresenti);
            this.gbRisultati.Controls.Add(this.lblNrAllegatiScaricati);
            this.gbRisultati.Controls.Add(this.lblAllegatiScaricati);
            this.gbRisultati.Controls.Add(this.lblNrDocumentiGiaPresenti);
            this.gbRisultati.Controls.Add(this.lblDocumentiGiaPresenti);
            this.gbRisultati.Controls.Add(this.lblNrDocumentiScaricati);
            this.gbRisultati.Controls.Add(this.lblNrPraticheSincronizzate);
            this.gbRisultati.Controls.Add(this.lblNrPraticheImportateOppureNo);
            this.gbRisultati.Controls.Add(this.lblDocumentiScaricati);
            this.gbRisultati.Controls.Add(this.lblPraticheSincronizzate);
            this.gbRisultati.Controls.Add(this.lblPraticheImportateOppureNo);
            this.gbRisultati.Location = new System.Drawing.Point(3, 304);
            this.gbRisultati.Name = "gbRisultati";
            this.gbRisultati.Size = new System.Drawing.Size(878, 73);
            this.gbRisultati.TabIndex = 61;
            this.gbRisultati.TabStop = false;
            // 
            // label3
            // 
            this.label3.Location = new System.Drawing.Point(415, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(57, 15);
            this.label3.TabIndex = 345;
            this.label3.Text = "Risultati";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // lblNrAllegatiGiaPresenti
            // 
            this.lblNrAllegatiGiaPresenti.ForeColor = System.Drawing.Color.Red;
            this.lblNrAllegatiGiaPresenti.Location = new System.Drawing.Point(784, 47);
            this.lblNrAllegatiGiaPresenti.Name = "lblNrAllegatiGiaPresenti";
            this.lblNrAllegatiGiaPresenti.Size = new System.Drawing.Size(84, 14);
            this.lblNrAllegatiGiaPresenti.TabIndex = 72;
            this.lblNrAllegatiGiaPresenti.Text = "0";
            this.lblNrAllegatiGiaPresenti.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblAllegatiGiaPresenti
            // 
            this.lblAllegatiGiaPresenti.AutoSize = true;
            this.lblAllegatiGiaPresenti.ForeColor = System.Drawing.Color.Red;
            this.lblAllegatiGiaPresenti.Location = new System.Drawing.Point(660, 47);
            this.lblAllegatiGiaPresenti.Name = "lblAllegatiGiaPresenti";
            this.lblAllegatiGiaPresenti.Size = new System.Drawing.Size(117, 14);
            this.lblAllegatiGiaPresenti.TabIndex = 71;
            this.lblAllegatiGiaPresenti.Text = "Allegati già presenti:";
            // 
            // lblNrAllegatiScaricati
            // 
            this.lblNrAllegatiScaricati.ForeColor = System.Drawing.Color.Red;
            this.lblNrAllegatiScaricati.Location = new System.Drawing.Point(784, 24);
            this.lblNrAllegatiScaricati.Name = "lblNrAllegatiScaricati";
            this.lblNrAllegatiScaricati.Size = new System.Drawing.Size(84, 14);
            this.lblNrAllegatiScaricati.TabIndex = 70;
            this.lblNrAllegatiScaricati.Text = "0";
            this.lblNrAllegatiScaricati.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblAllegatiScaricati
            // 
            this.lblAllegatiScaricati.AutoSize = true;
            this.lblAllegatiScaricati.ForeColor = System.Drawing.Color.Red;
            this.lblAllegatiScaricati.Location = new System.Drawing.Point(661, 24);
            this.lblAllegatiScaricati.Name = "lblAllegatiScaricati";
            this.lblAllegatiScaricati.Size = new System.Drawing.Size(96, 14);
            this.lblAllegatiScaricati.TabIndex = 69;
            this.lblAllegatiScaricati.Text = "Allegati scaricati:";
            // 
            // lblNrDocumentiGiaPresenti
            // 
            this.lblNrDocumentiGiaPresenti.ForeColor = System.Drawing.Color.Red;
            this.lblNrDocumentiGiaPresenti.Location = new System.Drawing.Point(495, 47);
            this.lblNrDocumentiGiaPresenti.Name = "lblNrDocumentiGiaPresenti";
            this.lblNrDocumentiGiaPresenti.Size = new System.Drawing.Size(84, 14);
            this.lblNrDocumentiGiaPresenti.TabIndex = 68;
            this.lblNrDocumentiGiaPresenti.Text = "0";
            this.lblNrDocumentiGiaPresenti.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblDocumentiGiaPresenti
            // 
            this.lblDocumentiGiaPresenti.AutoSize = true;
            this.lblDocumentiGiaPresenti.ForeColor = System.Drawing.Color.Red;
            this.lblDocumentiGiaPresenti.Location = new System.Drawing.Point(356, 47);
            this.lblDocumentiGiaPresenti.Name = "lblDocumentiGiaPresenti";
            this.lblDocumentiGiaPresenti.Size = new System.Drawing.Size(137, 14);
            this.lblDocumentiGiaPresenti.TabIndex = 67;
            this.lblDocumentiGiaPresenti.Text = "Documenti già presenti:";
            // 
            // lblNrDocumentiScaricati
            // 
            this.lblNrDocumentiScaricati.ForeColor = System.Drawing.Color.Red;
            this.lblNrDocumentiScaricati.Location = new System.Drawing.Point(495, 24);
            this.lblNrDocumentiScaricati.Name = "lblNrDocumentiScaricati";
            this.lblNrDocumentiScaricati.Size = new System.Drawing.Size(84, 14);
            this.lblNrDocumentiScaricati.TabIndex = 66;
            this.lblNrDocumentiScaricati.Text = "0";
            this.lblNrDocumentiScaricati.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblNrPraticheSincronizzate
            // 
            this.lblNrPraticheSincronizzate.ForeColor = System.Drawing.Color.Red;
            this.lblNrPraticheSincronizzate.Location = new System.Drawing.Point(155, 47);
            this.lblNrPraticheSincronizzate.Name = "lblNrPraticheSincronizzate";
            this.lblNrPraticheSincronizzate.Size = new System.Drawing.Size(84, 14);
            this.lblNrPraticheSincronizzate.TabIndex = 65;
            this.lblNrPraticheSincronizzate.Text = "0";
            this.lblNrPraticheSincronizzate.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblNrPraticheImportateOppureNo
            // 
            this.lblNrPraticheImportateOppureNo.ForeColor = System.Drawing.Color.Red;
            this.lblNrPraticheImportateOppureNo.Location = new System.Drawing.Point(155, 24);
            this.lblNrPraticheImportateOppureNo.Name = "lblNrPraticheImportateOppureNo";
            this.lblNrPraticheImportateOppureNo.Size = new System.Drawing.Size(84, 14);
            this.lblNrPraticheImportateOppureNo.TabIndex = 64;
            this.lblNrPraticheImportateOppureNo.Text = "0";
            this.lblNrPraticheImportateOppureNo.TextAlign = System.Drawing.ContentAlignment.TopRight;
            // 
            // lblDocumentiScaricati
            // 
            this.lblDocumentiScaricati.AutoSize = true;
            this.lblDocumentiScaricati.ForeColor = System.Drawing.Color.Red;
            this.lblDocumentiScaricati.Location = new System.Drawing.Point(356, 24);
            this.lblDocumentiScaricati.Name = "lblDocumentiScaricati";
            this.lblDocumentiScaricati.Size = new System.Drawing.Size(116, 14);
            this.lblDocumentiScaricati.TabIndex = 63;
            this.lblDocumentiScaricati.Text = "Documenti scaricati:";
            // 
            // lblPraticheSincronizzate
            // 
            this.lblPraticheSincronizzate.AutoSize = true;
            this.lblPraticheSincronizzate.ForeColor = System.Drawing.Color.Red;
            this.lblPraticheSincronizzate.Location = new System.Drawing.Point(7, 47);
            this.lblPraticheSincronizzate.Name = "lblPraticheSincronizzate";
            this.lblPraticheSincronizzate.Size = new System.Drawing.Size(127, 14);
            this.lblPraticheSincronizzate.TabIndex = 62;
            this.lblPraticheSincronizzate.Text = "Pratiche sincronizzate:";
            this.Tooltip.SetToolTip(this.lblPraticheSincronizzate, "Numero di pratiche aggiornate (Se necessario)");
            // 
            // lblPraticheImportateOppureNo
            // 
            this.lblPraticheImportateOppureNo.AutoSize = true;
            this.lblPraticheImportateOppureNo.ForeColor = System.Drawing.Color.Red;
            this.lblPraticheImportateOppureNo.Location = new System.Drawing.Point(7, 24);
            this.lblPraticheImportateOppureNo.Name = "lblPraticheImportateOppureNo";
            this.lblPraticheImportateOppureNo.Size = new System.Drawing.Size(137, 14);
            this.lblPraticheImportateOppureNo.TabIndex = 61;
            this.lblPraticheImportateOppureNo.Text = "Pratiche non importate:";
            this.Tooltip.SetToolTip(this.lblPraticheImportateOppureNo, "Questo tooltip viene settato via codice");
            // 
            // lblStatoSincronizzazione
            // 
            this.lblStatoSincronizzazione.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.lblStatoSincronizzazione.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblStatoSincronizzazione.ForeColor = System.Drawing.Color.Green;
            this.lblStatoSincronizzazione.Location = new System.Drawing.Point(0, 381);
            this.lblStatoSincronizzazione.Name = "lblStatoSincronizzazione";
            this.lblStatoSincronizzazione.Size = new System.Drawing.Size(884, 26);
            this.lblStatoSincronizzazione.TabIndex = 6;
            this.lblStatoSincronizzazione.Text = "Attendere prego. Ricerca fascicoli e Scadenze in corso...";
            this.lblStatoSincronizzazione.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // legendaAgenda
            // 
            this.legendaAgenda.Controls.Add(this.LblLegendaRosso);
            this.legendaAgenda.Controls.Add(this.LblLegendaGiallo);
            this.legendaAgenda.Controls.Add(this.LblLegendaVerde);
            this.legendaAgenda.Controls.Add(this.PnlLegendaRosso);
            this.legendaAgenda.Controls.Add(this.PnlLegendaGiallo);
            this.legendaAgenda.Controls.Add(this.PnlLegendaVerde);
            this.legendaAgenda.Dock = System.Windows.Forms.DockStyle.Top;
            this.legendaAgenda.Location = new System.Drawing.Point(0, 0);
            this.legendaAgenda.Margin = new System.Windows.Forms.Padding(0);
            this.legendaAgenda.Name = "legendaAgenda";
            this.legendaAgenda.Size = new System.Drawing.Size(884, 30);
            this.legendaAgenda.TabIndex = 124;
            // 
            // LblLegendaRosso
            // 
            this.LblLegendaRosso.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.LblLegendaRosso.AutoSize = true;
            this.LblLegendaRosso.Location = new System.Drawing.Point(653, 8);
            this.LblLegendaRosso.Name = "LblLegendaRosso";
            this.LblLegendaRosso.Size = new System.Drawing.Size(186, 14);
            this.LblLegendaRosso.TabIndex = 99;
            this.LblLegendaRosso.Text = "Sincronizzato negli ultimi tre mesi";
            // 
            // LblLegendaGiallo
            // 
            this.LblLegendaGiallo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.LblLegendaGiallo.AutoSize = true;
            this.LblLegendaGiallo.Location = new System.Drawing.Point(364, 8);
            this.LblLegendaGiallo.Name = "LblLegendaGiallo";
            this.LblLegendaGiallo.Size = new System.Drawing.Size(168, 14);
            this.LblLegendaGiallo.TabIndex = 99;
            this.LblLegendaGiallo.Text = "Sincronizzato nell'ultimo mese";
            // 
            // LblLegendaVerde
            // 
            this.LblLegendaVerde.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.LblLegendaVerde.AutoSize = true;
            this.LblLegendaVerde.Location = new System.Drawing.Point(49, 8);
            this.LblLegendaVerde.Name = "LblLegendaVerde";
            this.LblLegendaVerde.Size = new System.Drawing.Size(191, 14);
            this.LblLegendaVerde.TabIndex = 99;
            this.LblLegendaVerde.Text = "Sincronizzato nell'ultima settimana";
            // 
            // PnlLegendaRosso
            // 
            this.PnlLegendaRosso.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.PnlLegendaRosso.BackColor = System.Drawing.Color.OrangeRed;
            this.PnlLegendaRosso.ForeColor = System.Drawing.SystemColors.Desktop;
            this.PnlLegendaRosso.Location = new System.Drawing.Point(621, 7);
            this.PnlLegendaRosso.Name = "PnlLegendaRosso";
            this.PnlLegendaRosso.Size = new System.Drawing.Size(24, 17);
            this.PnlLegendaRosso.TabIndex = 99;
            // 
            // PnlLegendaGiallo
            // 
            this.PnlLegendaGiallo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.PnlLegendaGiallo.BackColor = System.Drawing.Color.Yellow;
            this.PnlLegendaGiallo.ForeColor = System.Drawing.SystemColors.Desktop;
            this.PnlLegendaGiallo.Location = new System.Drawing.Point(333, 7);
            this.PnlLegendaGiallo.Name = "PnlLegendaGiallo";
            this.PnlLegendaGiallo.Size = new System.Drawing.Size(24, 17);
            this.PnlLegendaGiallo.TabIndex = 99;
            // 
            // PnlLegendaVerde
            // 
            this.PnlLegendaVerde.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.PnlLegendaVerde.BackColor = System.Drawing.Color.LightGreen;
            this.PnlLegendaVerde.ForeColor = System.Drawing.SystemColors.Desktop;
            this.PnlLegendaVerde.Location = new System.Drawing.Point(17, 7);
            this.PnlLegendaVerde.Name = "PnlLegendaVerde";
            this.PnlLegendaVerde.Size = new System.Drawing.Size(24, 17);
            this.PnlLegendaVerde.TabIndex = 99;
            // 
            // TlpLabelQueryCorrente
            // 
            this.TlpLabelQueryCorrente.ColumnCount = 3;
            this.TlpLabelQueryCorrente.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 20F));
            this.TlpLabelQueryCorrente.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Absolute, 240F));
            this.TlpLabelQueryCorrente.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle());
            this.TlpLabelQueryCorrente.Controls.Add(this.lblInterrogazioneCorrente, 1, 0);
            this.TlpLabelQueryCorrente.Controls.Add(this.lblPolisqueryCorrente, 2, 0);
            this.TlpLabelQueryCorrente.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.TlpLabelQueryCorrente.Location = new System.Drawing.Point(0, 407);
            this.TlpLabelQueryCorrente.Name = "TlpLabelQueryCorrente";
            this.TlpLabelQueryCorrente.RowCount = 1;
            this.TlpLabelQueryCorrente.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 100F));
            this.TlpLabelQueryCorrente.Size = new System.Drawing.Size(884, 35);
            this.TlpLabelQueryCorrente.TabIndex = 122;
            // 
            // lblInterrogazioneCorrente
            // 
            this.lblInterrogazioneCorrente.AutoSize = true;
            this.lblInterrogazioneCorrente.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblInterrogazioneCorrente.Font = new System.Drawing.Font("Tahoma", 11.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblInterrogazioneCorrente.ForeColor = System.Drawing.Color.Red;
            this.lblInterrogazioneCorrente.Location = new System.Drawing.Point(23, 0);
            this.lblInterrogazioneCorrente.Name = "lblInterrogazioneCorrente";
            this.lblInterrogazioneCorrente.Size = new System.Drawing.Size(234, 35);
            this.lblInterrogazioneCorrente.TabIndex = 122;
            this.lblInterrogazioneCorrente.Text = "Operazione corrente (12/55):";
            this.lblInterrogazioneCorrente.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblInterrogazioneCorrente.Visible = false;
            // 
            // lblPolisqueryCorrente
            // 
            this.lblPolisqueryCorrente.AutoSize = true;
            this.lblPolisqueryCorrente.Dock = System.Windows.Forms.DockStyle.Fill;
            this.lblPolisqueryCorrente.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblPolisqueryCorrente.ForeColor = System.Drawing.Color.Red;
            this.lblPolisqueryCorrente.Location = new System.Drawing.Point(263, 0);
            this.lblPolisqueryCorrente.Name = "lblPolisqueryCorrente";
            this.lblPolisqueryCorrente.Size = new System.Drawing.Size(618, 35);
            this.lblPolisqueryCorrente.TabIndex = 121;
            this.lblPolisqueryCorrente.Text = "Ente\r\nSettore - Registro - Ruolo";
            this.lblPolisqueryCorrente.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.lblPolisqueryCorrente.Visible = false;
            // 
            // gbScadenze
            // 
            this.gbScadenze.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.gbScadenze.Controls.Add(this.label2);
            this.gbScadenze.Controls.Add(this.LblPeriodoScadenze);
            this.gbScadenze.Controls.Add(this.rb60MesiSuccessivi);
            this.gbScadenze.Controls.Add(this.rb48MesiSuccessivi);
            this.gbScadenze.Controls.Add(this.rb36MesiSuccessivi);
            this.gbScadenze.Controls.Add(this.rb24MesiSuccessivi);
            this.gbScadenze.Controls.Add(this.rb18MesiSuccessivi);
            this.gbScadenze.Controls.Add(this.rb12MesiSuccessivi);
            this.gbScadenze.Controls.Add(this.rb6MesiSuccessivi);
            this.gbScadenze.Controls.Add(this.rb3MesiSuccessivi);
            this.gbScadenze.Controls.Add(this.rb1MeseSuccessivo);
            this.gbScadenze.Controls.Add(this.chkAggiornaScadenze);
            this.gbScadenze.Location = new System.Drawing.Point(573, 36);
            this.gbScadenze.Name = "gbScadenze";
            this.gbScadenze.Size = new System.Drawing.Size(308, 265);
            this.gbScadenze.TabIndex = 47;
            this.gbScadenze.TabStop = false;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(100, 0);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(110, 15);
            this.label2.TabIndex = 344;
            this.label2.Text = "Opzioni scadenze";
            this.label2.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // LblPeriodoScadenze
            // 
            this.LblPeriodoScadenze.AutoSize = true;
            this.LblPeriodoScadenze.Location = new System.Drawing.Point(22, 67);
            this.LblPeriodoScadenze.Name = "LblPeriodoScadenze";
            this.LblPeriodoScadenze.Size = new System.Drawing.Size(247, 14);
            this.LblPeriodoScadenze.TabIndex = 52;
            this.LblPeriodoScadenze.Text = "Periodo su cui effettuare la sincronizzazione:";
            // 
            // rb60MesiSuccessivi
            // 
            this.rb60MesiSuccessivi.AutoSize = true;
            this.rb60MesiSuccessivi.Location = new System.Drawing.Point(174, 157);
            this.rb60MesiSuccessivi.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.rb60MesiSuccessivi.Name = "rb60MesiSuccessivi";
            this.rb60MesiSuccessivi.Size = new System.Drawing.Size(113, 18);
            this.rb60MesiSuccessivi.TabIndex = 35;
            this.rb60MesiSuccessivi.Text = "5 anni successivi";
            this.rb60MesiSuccessivi.UseVisualStyleBackColor = true;
            this.rb60MesiSuccessivi.CheckedChanged += new System.EventHandler(this.rbScadenze_CheckedChanged);
            // 
            // rb48MesiSuccessivi
            // 
            this.rb48MesiSuccessivi.AutoSize = true;
            this.rb48MesiSuccessivi.Location = new System.Drawing.Point(174, 134);
            this.rb48MesiSuccessivi.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.rb48MesiSuccessivi.Name = "rb48MesiSuccessivi";
            this.rb48MesiSuccessivi.Size = new System.Drawing.Size(113, 18);
            this.rb48MesiSuccessivi.TabIndex = 34;
            this.rb48MesiSuccessivi.Text = "4 anni successivi";
            this.rb48MesiSuccessivi.UseVisualStyleBackColor = true;
            this.rb48MesiSuccessivi.CheckedChanged += new System.EventHandler(this.rbScadenze_CheckedChanged);
            // 
            // rb36MesiSuccessivi
            // 
            this.rb36MesiSuccessivi.AutoSize = true;
            this.rb36MesiSuccessivi.Checked = true;
            this.rb36MesiSuccessivi.Location = new System.Drawing.Point(174, 111);
            this.rb36MesiSuccessivi.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.rb36MesiSuccessivi.Name = "rb36MesiSuccessivi";
            this.rb36MesiSuccessivi.Size = new System.Drawing.Size(113, 18);
            this.rb36MesiSuccessivi.TabIndex = 33;
            this.rb36MesiSuccessivi.TabStop = true;
            this.rb36MesiSuccessivi.Text = "3 anni successivi";
            this.rb36MesiSuccessivi.UseVisualStyleBackColor = true;
            this.rb36MesiSuccessivi.CheckedChanged += new System.EventHandler(this.rbScadenze_CheckedChanged);
            // 
            // rb24MesiSuccessivi
            // 
            this.rb24MesiSuccessivi.AutoSize = true;
            this.rb24MesiSuccessivi.Location = new System.Drawing.Point(174, 88);
            this.rb24MesiSuccessivi.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.rb24MesiSuccessivi.Name = "rb24MesiSuccessivi";
            this.rb24MesiSuccessivi.Size = new System.Drawing.Size(113, 18);
            this.rb24MesiSuccessivi.TabIndex = 32;
            this.rb24MesiSuccessivi.Text = "2 anni successivi";
            this.rb24MesiSuccessivi.UseVisualStyleBackColor = true;
            this.rb24MesiSuccessivi.CheckedChanged += new System.EventHandler(this.rbScadenze_CheckedChanged);
            // 
            // rb18MesiSuccessivi
            // 
            this.rb18MesiSuccessivi.AutoSize = true;
            this.rb18MesiSuccessivi.Location = new System.Drawing.Point(25, 180);
            this.rb18MesiSuccessivi.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.rb18MesiSuccessivi.Name = "rb18MesiSuccessivi";
            this.rb18MesiSuccessivi.Size = new System.Drawing.Size(122, 18);
            this.rb18MesiSuccessivi.TabIndex = 30;
            this.rb18MesiSuccessivi.Text = "18 mesi successivi";
            this.rb18MesiSuccessivi.UseVisualStyleBackColor = true;
            this.rb18MesiSuccessivi.CheckedChanged += new System.EventHandler(this.rbScadenze_CheckedChanged);
            // 
            // rb12MesiSuccessivi
            // 
            this.rb12MesiSuccessivi.AutoSize = true;
            this.rb12MesiSuccessivi.Location = new System.Drawing.Point(25, 157);
            this.rb12MesiSuccessivi.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.rb12MesiSuccessivi.Name = "rb12MesiSuccessivi";
            this.rb12MesiSuccessivi.Size = new System.Drawing.Size(122, 18);
            this.rb12MesiSuccessivi.TabIndex = 28;
            this.rb12MesiSuccessivi.Text = "12 mesi successivi";
            this.rb12MesiSuccessivi.UseVisualStyleBackColor = true;
            this.rb12MesiSuccessivi.CheckedChanged += new System.EventHandler(this.rbScadenze_CheckedChanged);
            // 
            // rb6MesiSuccessivi
            // 
            this.rb6MesiSuccessivi.AutoSize = true;
            this.rb6MesiSuccessivi.Location = new System.Drawing.Point(25, 134);
            this.rb6MesiSuccessivi.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.rb6MesiSuccessivi.Name = "rb6MesiSuccessivi";
            this.rb6MesiSuccessivi.Size = new System.Drawing.Size(115, 18);
            this.rb6MesiSuccessivi.TabIndex = 26;
            this.rb6MesiSuccessivi.Text = "6 mesi successivi";
            this.rb6MesiSuccessivi.UseVisualStyleBackColor = true;
            this.rb6MesiSuccessivi.CheckedChanged += new System.EventHandler(this.rbScadenze_CheckedChanged);
            // 
            // rb3MesiSuccessivi
            // 
            this.rb3MesiSuccessivi.AutoSize = true;
            this.rb3MesiSuccessivi.Location = new System.Drawing.Point(25, 111);
            this.rb3MesiSuccessivi.Margin = new System.Windows.Forms.Padding(6, 2, 6, 2);
            this.rb3MesiSuccessivi.Name = "rb3MesiSuccessivi";
            this.rb3MesiSuccessivi.Size = new System.Drawing.Size(115, 18);
            this.rb3MesiSuccessivi.TabIndex = 24;
            this.rb3MesiSuccessivi.Text = "3 mesi successivi";
            this.rb3MesiSuccessivi.UseVisualStyleBackColor = true;
            this.rb3MesiSuccessivi.CheckedChanged += new System.EventHandler(this.rbScadenze_CheckedChanged);
            // 
            // rb1MeseSuccessivo
            // 
            this.rb1MeseSuccessivo.AutoSize = true;
            this.rb1MeseSuccessivo.Location = new System.Drawing.Point(25, 88);
            this.rb1MeseSuccessivo.Margin = new System.Windows.Forms.Padding(6, 0, 6, 0);
            this.rb1MeseSuccessivo.Name = "rb1MeseSuccessivo";
            this.rb1MeseSuccessivo.Size = new System.Drawing.Size(125, 18);
            this.rb1MeseSuccessivo.TabIndex = 22;
            this.rb1MeseSuccessivo.Text = "1 mese successivo";
            this.rb1MeseSuccessivo.UseVisualStyleBackColor = true;
            this.rb1MeseSuccessivo.CheckedChanged += new System.EventHandler(this.rbScadenze_CheckedChanged);
            // 
            // chkAggiornaScadenze
            // 
            this.chkAggiornaScadenze.AutoSize = true;
            this.chkAggiornaScadenze.Checked = true;
            this.chkAggiornaScadenze.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkAggiornaScadenze.Location = new System.Drawing.Point(25, 24);
            this.chkAggiornaScadenze.Name = "chkAggiornaScadenze";
            this.chkAggiornaScadenze.Size = new System.Drawing.Size(179, 18);
            this.chkAggiornaScadenze.TabIndex = 20;
            this.chkAggiornaScadenze.Text = "Aggiorna le scadenze future";
            this.chkAggiornaScadenze.UseVisualStyleBackColor = true;
            this.chkAggiornaScadenze.CheckedChanged += new System.EventHandler(this.chkAggiornaScadenze_CheckedChanged);
            // 
            // olvInterrogazioni
            // 
            this.olvInterrogazioni.AllColumns.Add(this.ColDataUltimaSincronizzazione);
            this.olvInterrogazioni.AllColumns.Add(this.colSettore);
            this.olvInterrogazioni.AllColumns.Add(this.colRegistro);
            this.olvInterrogazioni.AllColumns.Add(this.colRuolo);
            this.olvInterrogazioni.AllColumns.Add(this.colEnte);
            this.olvInterrogazioni.AllowColumnReorder = true;
            this.olvInterrogazioni.CheckBoxes = true;
            this.olvInterrogazioni.CheckedAspectName = "SelezionatoInAggiornaTutto";
            this.olvInterrogazioni.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColDataUltimaSincronizzazione,
            this.colSettore,
            this.colRegistro,
            this.colRuolo,
            this.colEnte});
            this.olvInterrogazioni.Cursor = System.Windows.Forms.Cursors.Default;
            this.olvInterrogazioni.Dock = System.Windows.Forms.DockStyle.Fill;
            this.olvInterrogazioni.EmptyListMsg = "Per iniziare, inserire una o più interrogazioni premendo il tasto +";
            this.olvInterrogazioni.FullRowSelect = true;
            this.olvInterrogazioni.GridLines = true;
            this.olvInterrogazioni.HideSelection = false;
            this.olvInterrogazioni.Location = new System.Drawing.Point(0, 32);
            this.olvInterrogazioni.Name = "olvInterrogazioni";
            this.olvInterrogazioni.RowHeight = 18;
            this.olvInterrogazioni.ShowCommandMenuOnRightClick = true;
            this.olvInterrogazioni.ShowGroups = false;
            this.olvInterrogazioni.ShowImagesOnSubItems = true;
            this.olvInterrogazioni.ShowItemCountOnGroups = true;
            this.olvInterrogazioni.ShowItemToolTips = true;
            this.olvInterrogazioni.Size = new System.Drawing.Size(884, 168);
            this.olvInterrogazioni.SortGroupItemsByPrimaryColumn = false;
            this.olvInterrogazioni.TabIndex = 118;
            this.olvInterrogazioni.UseAlternatingBackColors = true;
            this.olvInterrogazioni.UseCellFormatEvents = true;
            this.olvInterrogazioni.UseCompatibleStateImageBehavior = false;
            this.olvInterrogazioni.UseFilterIndicator = true;
            this.olvInterrogazioni.UseFiltering = true;
            this.olvInterrogazioni.UseHotItem = true;
            this.olvInterrogazioni.View = System.Windows.Forms.View.Details;
            this.olvInterrogazioni.VirtualMode = true;
            this.olvInterrogazioni.CellToolTipShowing += new System.EventHandler<BrightIdeasSoftware.ToolTipShowingEventArgs>(this.olvInterrogazioni_CellToolTipShowing);
            this.olvInterrogazioni.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(this.olvInterrogazioni_FormatCell);
            this.olvInterrogazioni.SelectionChanged += new System.EventHandler(this.olvInterrogazioni_SelectionChanged);
            this.olvInterrogazioni.ItemChecked += new System.Windows.Forms.ItemCheckedEventHandler(this.olvInterrogazioni_ItemChecked);
            this.olvInterrogazioni.KeyDown += new System.Windows.Forms.KeyEventHandler(this.olvInterrogazioni_KeyDown);
            // 
            // ColDataUltimaSincronizzazione
            // 
            this.ColDataUltimaSincronizzazione.AspectName = "UltimaEsecuzione";
            this.ColDataUltimaSincronizzazione.HeaderCheckBox = true;
            this.ColDataUltimaSincronizzazione.Text = "Ultima sincronizzazione";
            this.ColDataUltimaSincronizzazione.ToolTipText = "";
            this.ColDataUltimaSincronizzazione.Width = 153;
            // 
            // colSettore
            // 
            this.colSettore.AspectName = "settoreNome";
            this.colSettore.Text = "Settore";
            this.colSettore.Width = 122;
            // 
            // colRegistro
            // 
            this.colRegistro.AspectName = "registroDescrizione";
            this.colRegistro.Text = "Registro";
            this.colRegistro.Width = 224;
            // 
            // colRuolo
            // 
            this.colRuolo.AspectName = "ruolo";
            this.colRuolo.Text = "Ruolo";
            this.colRuolo.Width = 125;
            // 
            // colEnte
            // 
            this.colEnte.AspectName = "ufficioNome";
            this.colEnte.MinimumWidth = 200;
            this.colEnte.Text = "Ente";
            this.colEnte.Width = 410;
            // 
            // pnlPulsantiTop
            // 
            this.pnlPulsantiTop.Controls.Add(this.LblUfficiSelezionati);
            this.pnlPulsantiTop.Controls.Add(this.btnAggiungiInterr);
            this.pnlPulsantiTop.Controls.Add(this.btnEliminaInterr);
            this.pnlPulsantiTop.Controls.Add(lblConsultazioni);
            this.pnlPulsantiTop.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlPulsantiTop.Location = new System.Drawing.Point(0, 0);
            this.pnlPulsantiTop.Name = "pnlPulsantiTop";
            this.pnlPulsantiTop.Size = new System.Drawing.Size(884, 32);
            this.pnlPulsantiTop.TabIndex = 123;
            // 
            // LblUfficiSelezionati
            // 
            this.LblUfficiSelezionati.Dock = System.Windows.Forms.DockStyle.Left;
            this.LblUfficiSelezionati.ForeColor = System.Drawing.Color.Black;
            this.LblUfficiSelezionati.Location = new System.Drawing.Point(0, 0);
            this.LblUfficiSelezionati.Name = "LblUfficiSelezionati";
            this.LblUfficiSelezionati.Padding = new System.Windows.Forms.Padding(5, 0, 0, 0);
            this.LblUfficiSelezionati.Size = new System.Drawing.Size(157, 32);
            this.LblUfficiSelezionati.TabIndex = 121;
            this.LblUfficiSelezionati.Text = "Uffici selezionati: 0";
            this.LblUfficiSelezionati.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // btnAggiungiInterr
            // 
            this.btnAggiungiInterr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnAggiungiInterr.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnAggiungiInterr.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(0)))), ((int)(((byte)(180)))), ((int)(((byte)(0)))));
            this.btnAggiungiInterr.Location = new System.Drawing.Point(808, 1);
            this.btnAggiungiInterr.Name = "btnAggiungiInterr";
            this.btnAggiungiInterr.Size = new System.Drawing.Size(36, 30);
            this.btnAggiungiInterr.TabIndex = 116;
            this.btnAggiungiInterr.Text = "+";
            this.btnAggiungiInterr.UseVisualStyleBackColor = true;
            this.btnAggiungiInterr.Click += new System.EventHandler(this.btnAggiungiInterr_Click);
            // 
            // btnEliminaInterr
            // 
            this.btnEliminaInterr.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btnEliminaInterr.Enabled = false;
            this.btnEliminaInterr.Font = new System.Drawing.Font("Arial", 14.25F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnEliminaInterr.ForeColor = System.Drawing.Color.FromArgb(((int)(((byte)(180)))), ((int)(((byte)(0)))), ((int)(((byte)(0)))));
            this.btnEliminaInterr.Location = new System.Drawing.Point(845, 1);
            this.btnEliminaInterr.Name = "btnEliminaInterr";
            this.btnEliminaInterr.Size = new System.Drawing.Size(36, 30);
            this.btnEliminaInterr.TabIndex = 117;
            this.btnEliminaInterr.Text = "−";
            this.btnEliminaInterr.UseVisualStyleBackColor = true;
            this.btnEliminaInterr.Click += new System.EventHandler(this.btnEliminaInterr_Click);
            // 
            // btnStoricoModifiche
            // 
            this.btnStoricoModifiche.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnStoricoModifiche.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.btnStoricoModifiche.Image = ((System.Drawing.Image)(resources.GetObject("btnStoricoModifiche.Image")));
            this.btnStoricoModifiche.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnStoricoModifiche.Location = new System.Drawing.Point(447, 2);
            this.btnStoricoModifiche.Name = "btnStoricoModifiche";
            this.btnStoricoModifiche.Size = new System.Drawing.Size(137, 30);
            this.btnStoricoModifiche.TabIndex = 121;
            this.btnStoricoModifiche.Text = "Storico modifiche";
            this.btnStoricoModifiche.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.Tooltip.SetToolTip(this.btnStoricoModifiche, "Mostra lo storico delle modifiche apportate durante le sincronizzazioni");
            this.btnStoricoModifiche.UseVisualStyleBackColor = true;
            this.btnStoricoModifiche.Click += new System.EventHandler(this.btnStoricoModifiche_Click);
            // 
            // pnlPulsantiBottom
            // 
            this.pnlPulsantiBottom.Controls.Add(this.BtnChiudi);
            this.pnlPulsantiBottom.Controls.Add(this.btnStoricoModifiche);
            this.pnlPulsantiBottom.Controls.Add(this.btnSincronizza);
            this.pnlPulsantiBottom.Dock = System.Windows.Forms.DockStyle.Bottom;
            this.pnlPulsantiBottom.Location = new System.Drawing.Point(0, 642);
            this.pnlPulsantiBottom.Name = "pnlPulsantiBottom";
            this.pnlPulsantiBottom.Size = new System.Drawing.Size(884, 35);
            this.pnlPulsantiBottom.TabIndex = 2;
            // 
            // BtnChiudi
            // 
            this.BtnChiudi.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Right)));
            this.BtnChiudi.Image = ((System.Drawing.Image)(resources.GetObject("BtnChiudi.Image")));
            this.BtnChiudi.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnChiudi.Location = new System.Drawing.Point(797, 2);
            this.BtnChiudi.Name = "BtnChiudi";
            this.BtnChiudi.Size = new System.Drawing.Size(84, 30);
            this.BtnChiudi.TabIndex = 122;
            this.BtnChiudi.Text = "Chiudi";
            this.BtnChiudi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnChiudi.UseVisualStyleBackColor = true;
            this.BtnChiudi.Click += new System.EventHandler(this.btnChiudi_Click);
            // 
            // btnSincronizza
            // 
            this.btnSincronizza.Anchor = System.Windows.Forms.AnchorStyles.Bottom;
            this.btnSincronizza.Image = ((System.Drawing.Image)(resources.GetObject("btnSincronizza.Image")));
            this.btnSincronizza.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.btnSincronizza.Location = new System.Drawing.Point(327, 2);
            this.btnSincronizza.Name = "btnSincronizza";
            this.btnSincronizza.Size = new System.Drawing.Size(112, 30);
            this.btnSincronizza.TabIndex = 1;
            this.btnSincronizza.Text = "Sincronizza";
            this.btnSincronizza.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.btnSincronizza.UseVisualStyleBackColor = true;
            this.btnSincronizza.Click += new System.EventHandler(this.btnSincronizza_Click);
            // 
            // PnlConsultazioni
            // 
            this.PnlConsultazioni.Controls.Add(this.olvInterrogazioni);
            this.PnlConsultazioni.Controls.Add(this.pnlPulsantiTop);
            this.PnlConsultazioni.Dock = System.Windows.Forms.DockStyle.Fill;
            this.PnlConsultazioni.Location = new System.Drawing.Point(0, 0);
            this.PnlConsultazioni.Name = "PnlConsultazioni";
            this.PnlConsultazioni.Size = new System.Drawing.Size(884, 200);
            this.PnlConsultazioni.TabIndex = 3;
            // 
            // FormSincronizzaPratiche
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(7F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(884, 677);
            this.Controls.Add(this.PnlConsultazioni);
            this.Controls.Add(this.pnlOpzioniSincronizzazione);
            this.Controls.Add(this.pnlPulsantiBottom);
            this.Font = new System.Drawing.Font("Tahoma", 9F);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimizeBox = false;
            this.MinimumSize = new System.Drawing.Size(900, 715);
            this.Name = "FormSincronizzaPratiche";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Sincronizza Pratiche";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSincronizzaPratiche_FormClosing);
            this.pnlOpzioniSincronizzazione.ResumeLayout(false);
            this.gbAgenda.ResumeLayout(false);
            this.gbAgenda.PerformLayout();
            this.PnlRadioButtonPeriodo.ResumeLayout(false);
            this.PnlRadioButtonPeriodo.PerformLayout();
            this.gbRisultati.ResumeLayout(false);
            this.gbRisultati.PerformLayout();
            this.legendaAgenda.ResumeLayout(false);
            this.legendaAgenda.PerformLayout();
            this.TlpLabelQueryCorrente.ResumeLayout(false);
            this.TlpLabelQueryCorrente.PerformLayout();
            this.gbScadenze.ResumeLayout(false);
            this.gbScadenze.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.olvInterrogazioni)).EndInit();
            this.pnlPulsantiTop.ResumeLayout(false);
            this.pnlPulsantiBottom.ResumeLayout(false);
            this.PnlConsultazioni.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
