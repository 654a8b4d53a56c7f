/*
 * Shows the service-interruption notices archived by SegnalazioneInterruzioni in a grid, lets the
 * user force a new check, and highlights notices belonging to the district of a chosen judicial
 * office. Load fills the grid, applies the expired-notice filter, fills the office combo, sets the
 * district panel and status labels, then starts TimerControllo, which refreshes the status labels
 * on every tick. The shared worker's RunWorkerCompleted, subscribed in the constructor, reloads
 * the grid when news was found. Picking an office sets _DistrettoCorrispondente, which
 * FlvAvvisi_FormatCell reads to colour cells, and the grid is reloaded whenever that district
 * changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using DevComponents.DotNetBar;

using Utilities;
using Utilities.Codifica;

namespace Agenda
{
    public class FormSegnalazioneInterruzioni : Form
    {
        #region ==================== PROPRIETÀ PRIVATE ====================

        /// <summary>
        /// Set after the first load that has rows, which sorts the grid by publication date
        /// descending; later reloads leave whatever order the user chose.
        /// </summary>
        private bool OrdinamentoInizialeFatto;
        /// <summary>
        /// While false, CaricaComboUffici clears the selection and sets it to true, so only later
        /// reloads try to restore the previous selection.
        /// </summary>
        private bool PrimoCaricamentoCombouffici;

        /// <summary>
        /// Used both for the district panel and for cells of notices in that district, so the two
        /// match visually.
        /// </summary>
        private Color COLORE_DISTRETTO = Color.Aqua;

        /// <summary>
        /// District of the office selected in CmbUffici; null when nothing is selected or no
        /// district has the office's code.
        /// </summary>
        private DistrettoGiudiziario _DistrettoCorrispondente;

        /// <summary>
        /// Semplice classe contenitore di un AvvisoDisservizio con in più informazioni del distretto corrispondente
        /// </summary>
        public class AvvisoDisservizioDistretto : AvvisoDisservizio
        {
            public string SiglaDistretto;
            public string NomeDistretto;
            public DateTime UltimaModifica;

            /// <summary>
            /// The base part is rebuilt from the notice's Sistema, DataInizio, DataFineDisservizio
            /// and Note; a blank district name falls back to the district code.
            /// </summary>
            public AvvisoDisservizioDistretto(DisservizioDistretto Distretto, AvvisoDisservizio Avviso, string NomeDistretto) : base(Avviso.Sistema, Avviso.DataInizio, Avviso.DataFineDisservizio, Avviso.Note)
            {
                this.SiglaDistretto = Distretto.SiglaDistretto;
                this.UltimaModifica = Distretto.UltimaModifica;
                this.NomeDistretto = string.IsNullOrWhiteSpace(NomeDistretto) ? SiglaDistretto : NomeDistretto;
            }

            public bool IsInCorsoOrFuturo(DateTime Oggi)
            {
                // Compared by date only: true if the start is today or later, or if the end is
                // missing or today or later. Example: start three days ago and end tomorrow gives
                // true; start and end both yesterday gives false. A notice with no end date always
                // counts as current.
                return this.DataInizio.Date >= Oggi.Date || ((this.DataFineDisservizio.HasValue) ? this.DataFineDisservizio.Value.Date >= Oggi.Date : true);
            }
        }

        #endregion ==================== PROPRIETÀ PRIVATE ====================

        #region ==================== METODI PUBBLICI ==================== 

        public FormSegnalazioneInterruzioni()
        {
            InitializeComponent();
            // The handler is attached to the worker held by SegnalazioneInterruzioni and detached
            // again in Dispose.
            SegnalazioneInterruzioni.AsyncBackgroundWorker.RunWorkerCompleted += AsyncBackgroundWorker_RunWorkerCompleted;
        }

        #endregion ==================== METODI PUBBLICI ==================== 

        #region ==================== METODI PRIVATI ====================


        /// <summary>
        /// Alla fine del controllo degli avvisi, ricarica l'elenco degli avvisi se nne sono trovati di nuovi
        /// </summary>
        void AsyncBackgroundWorker_RunWorkerCompleted(object sender, RunWorkerCompletedEventArgs e)
        {
            // Passing false lets ControlloInEsecuzione alone decide the status text, so the button
            // is re-enabled once the worker reports it has stopped.
            AggiornaLabelStato(ScriviControlloInCorso: false);

            // The grid is reloaded only when the check reported news; otherwise the current rows
            // and sort stay as they are.
            if (SegnalazioneInterruzioni.NovitàPresenti)
            {
                this.CaricaElencoAvvisi();
            }
        }

        /// <summary>
        /// Aggiorna le label del form a seconda se le scritture vadano "forzate" mentre il controllo è in esecuzione
        /// </summary>
        private void AggiornaLabelStato(bool ScriviControlloInCorso)
        {
            // Null means no check has run yet and is shown as "mai effettuato".
            DateTime? DataUltimoControllo = SegnalazioneInterruzioni.GetDataUltimoControlloEffettuato();
            Utilities.Utilita.AggiornaLabelTextThreadSafe(this.LblUltimoControlloEffettuato, "Data e ora ultimo controllo:  " + ((DataUltimoControllo == null) ? "mai effettuato" : DataUltimoControllo.Value.ToString("dd/MM/yyyy HH:mm:ss")));

            // Aggiorna le Label descrittive nello stato corrente
            string ProssimoControllo = "";
            Color ColoreTestoControllo = Color.Black;
            bool EnabledButton = false;

            // The parameter lets the click handler show the running state before the worker itself
            // reports it; either flag shows red "Controllo in corso..." and disables the button.
            if (ScriviControlloInCorso || SegnalazioneInterruzioni.ControlloInEsecuzione)
            {
                EnabledButton = false;
                ProssimoControllo = "Controllo in corso...";
                ColoreTestoControllo = Color.Red;
            }
            else
            {
                EnabledButton = true;

                ProssimoControllo = "Prossimo controllo automatico alle ore: ";

                DateTime? TempProssimoControllo = SegnalazioneInterruzioni.ProssimoControllo;
                // With no next check known, the label keeps only its prefix.
                if (TempProssimoControllo != null)
                {
                    ProssimoControllo += TempProssimoControllo.Value.ToString("HH:mm:ss");
                }
            }

            // The thread-safe helpers are used because this method also runs from the worker's
            // completion handler, not only from UI events.
            Utilities.Utilita.AggiornaLabelTextThreadSafe(LblProssimoControllo, ProssimoControllo);
            Utilities.Utilita.AggiornaLabelColorThreadSafe(LblProssimoControllo, ColoreTestoControllo);
            Utilities.Utilita.AggiornaButtonEnabledThreadSafe(BtnDownloadDisservizi, EnabledButton);
        }

        /// <summary>
        /// Ri-avvia il controllo da parte del form qualora questo non sia in esecuzione
        /// </summary>
        private void BtnDownloadDisservizi_Click(object sender, EventArgs e)
        {
            // Starting is guarded so a second run is never requested while one is active; in that
            // case only the labels are refreshed.
            if (!SegnalazioneInterruzioni.ControlloInEsecuzione)
            {
                SegnalazioneInterruzioni.ForzaEsecuzioneDownload = true;
                // The in-progress state is shown right away, before the worker starts.
                this.AggiornaLabelStato(ScriviControlloInCorso: true);
                SegnalazioneInterruzioni.AvviaBackGroundWorkerControlloInterruzioni();
            }
            else
            {
                this.AggiornaLabelStato(ScriviControlloInCorso: false);
            }
        }

        /// <summary>
        /// Carica avvisi, uffici e label di stato, quindi avvia il timer di aggiornamento
        /// </summary>
        private void FormSegnalazioneInterruzioni_Load(object sender, EventArgs e)
        {
            // The grid is filled before the filter is applied; with the checkbox checked by
            // default no filter is set.
            this.CaricaElencoAvvisi();
            this.AggiornaFiltriGriglia();

            // The first call clears the combo selection, so AggiornaLabelDistretto then shows
            // "Selezionare un ufficio" and no district highlight.
            this.CaricaComboUffici();

            this.AggiornaLabelDistretto();

            this.AggiornaLabelStato(ScriviControlloInCorso: false);

            // TimerControllo ticks every 300 ms and is stopped in FormClosing.
            if (!TimerControllo.Enabled)
            {
                TimerControllo.Start();
            }
        }

        private void TimerControllo_Tick(object sender, EventArgs e)
        {
            this.AggiornaLabelStato(ScriviControlloInCorso: false);
        }

        /// <summary>
        /// Carica l'elenco degli avvisi nel form
        /// </summary>
        private void CaricaElencoAvvisi()
        {
            // Reading the archive also clears NovitàDaSegnalareNelFormBase, marking the news as
            // shown.
            List<DisservizioDistretto> ElencoDisserizi = SegnalazioneInterruzioni.GetDisserviziArchiviati();
            SegnalazioneInterruzioni.NovitàDaSegnalareNelFormBase = false;

            // Capacity of three notices per district is only a size hint.
            List<AvvisoDisservizioDistretto> Lista = new List<AvvisoDisservizioDistretto>((ElencoDisserizi.Count * 3));

            //Nota: per alimentare la gride, creo una lista di OGGETTI TEMPORANEI non salvati su file, solo perchè ho
            //bisogno di aggiungere informazioni (distretto e "ultima modifica") che sono su DisservizioDistretto e non su AvvisoDisservizio, e non posso più modificare
            //la classe archiviata su file
            foreach (DisservizioDistretto Distretto in ElencoDisserizi)
            {
                // District codes are matched case-insensitively; an unknown code is shown as the
                // code itself.
                var RecordDistrettoTrovato = DistrettoGiudiziario.DistrettiGiudiziari.FirstOrDefault(distr => distr.Sigla.EqualsIgnoreCase(Distretto.SiglaDistretto));
                string NomeDistretto = (RecordDistrettoTrovato == null ? Distretto.SiglaDistretto : RecordDistrettoTrovato.Nome);

                foreach (AvvisoDisservizio Avviso in Distretto.Avvisi)
                {
                    Lista.Add(new AvvisoDisservizioDistretto(Distretto, Avviso, NomeDistretto));
                }
            }

            try
            {
                // This can run from the worker completion after the form has closed, which is why
                // one exception type is swallowed below.
                Utilita.CaricaOlv(this.FlvAvvisi, Lista, true);
            }
            catch (Exception ex)
            {
                if (ex is InvalidAsynchronousStateException)
                {
                    //Eccezione silenziosa derivata dalla perdita del contesto di sincornizzazione (il form è stato già "rilasciato")
                    //Vuol dire che il form è stato chiuso nel frattempo in cui era in corso il controllo asincrono
                    return;
                }
                // Any other failure is rethrown unchanged.
                throw;
            }

            // The initial sort happens once, and only when there is at least one row, so an empty
            // first load does not use it up.
            if (!OrdinamentoInizialeFatto && (Lista.Count > 0))
            {
                this.FlvAvvisi.Sort(ColDataUltimaModifica, SortOrder.Descending);
                OrdinamentoInizialeFatto = true;
            }
        }

        /// <summary>
        /// Aggiorna lo stato del filtro mostra/nascondi avvisi scaduti
        /// </summary>
        private void AggiornaFiltriGriglia()
        {
            // Today is captured when the filter is built, so the cut-off stays fixed until the
            // filter is rebuilt by Load or the checkbox.
            DateTime Oggi = DateTime.Today; ;
            if (!this.ChkMostraAvvisiScaduti.Checked)
            {
                // Hides notices for which IsInCorsoOrFuturo is false, that is, both started and
                // ended before today.
                this.FlvAvvisi.ModelFilter = new BrightIdeasSoftware.ModelFilter(x => (x as AvvisoDisservizioDistretto).IsInCorsoOrFuturo(Oggi));
            }
            else
            {
                // A null filter shows every notice, expired ones included.
                this.FlvAvvisi.ModelFilter = null;
            }
        }

        /// <summary>
        /// Alla modifica della checkbox "Mostra avvisi scaduti", aggiorno il filtro
        /// </summary>
        private void ChkMostraAvvisiScaduti_CheckedChanged(object sender, EventArgs e)
        {
            this.AggiornaFiltriGriglia();
        }

        /// <summary>
        /// Solo per la grafica, attacca gli sfondi alle colonne
        /// </summary>
        private void FlvAvvisi_FormatCell(object sender, BrightIdeasSoftware.FormatCellEventArgs e)
        {
            DateTime Oggi = DateTime.Today;

            var Avviso = e.Model as AvvisoDisservizioDistretto;
            // Current or future notices colour only their start and end cells with the legend
            // panel's colour; the early return keeps those two cells from getting the district
            // colour.
            if (Avviso.IsInCorsoOrFuturo(Oggi))
            {
                //Avviso "in corso" oppure futuro
                if (e.Column == this.colDataInizio || e.Column == this.colDataFine)
                {
                    //Qua è dove avviene lo "stacco" della cella
                    e.SubItem.BackColor = this.PnlColoreAvvisiImportanti.BackColor;
                    return;
                }

            }
            // Remaining cells get the district colour when the notice's district code matches the
            // selected office's district, case-insensitively, otherwise white.
            if (this._DistrettoCorrispondente != null && this._DistrettoCorrispondente.Sigla.EqualsIgnoreCase(Avviso.SiglaDistretto))
            {
                e.SubItem.BackColor = this.COLORE_DISTRETTO;
            }
            else
            {
                e.SubItem.BackColor = Color.White;
            }
        }

        #region ==================== FILTRO UFFICI ====================

        /// <summary>
        /// Debounce: each keystroke restarts the 300 ms TimerFiltro, so the combo is reloaded only
        /// after typing pauses for 300 ms.
        /// </summary>
        private void txtFiltroEnti_TextChanged(object sender, EventArgs e)
        {
            //Riavvia il timer, così il filtro viene applicato solo al termine della digitazione

            this.TimerFiltro.Stop();
            this.TimerFiltro.Start();
        }

        private void txtFiltroEnti_ButtonCustomClick(object sender, EventArgs e)
        {
            // TextChanged is unhooked while clearing so the clear does not start TimerFiltro; the
            // combo is reloaded directly with its selection cleared.
            this.txtFiltroEnti.TextChanged -= txtFiltroEnti_TextChanged;
            this.txtFiltroEnti.Clear();
            this.txtFiltroEnti.TextChanged += txtFiltroEnti_TextChanged;
            this.label2.Focus();
            CaricaComboUffici(ClearSelectedIndex: true);
        }

        private void TimerFiltro_Tick(object sender, EventArgs e)
        {
            // Stopped first so one pause in typing causes exactly one reload.
            this.TimerFiltro.Stop();
            CaricaComboUffici();
        }

        private void CaricaComboUffici(bool ClearSelectedIndex = false)
        {
            // The Certificato of the current selection is remembered so it can be restored after
            // the combo is rebound.
            string PreviouslySelectedValue = (this.CmbUffici.Items.Count > 0 && this.CmbUffici.SelectedIndex >= 0) ? this.CmbUffici.SelectedValue.ToString() : "";

            // Offices matching the filter text, ordered by Città then Nome.
            List<UfficioGiudiziario> UffFiltrati = UfficioGiudiziario.GetUfficioGiudiziario_Polisweb(txtFiltroEnti.Text)
                                                                                            .OrderBy(ug => ug.Città)
                                                                                            .ThenBy(ug => ug.Nome)
                                                                                            .ToList();

            this.CmbUffici.BeginUpdate();
            // Certificato is the value matched when restoring the selection.
            this.CmbUffici.ValueMember = "Certificato";
            this.CmbUffici.DisplayMember = "Nome";
            this.CmbUffici.DataSource = UffFiltrati;
            this.CmbUffici.EndUpdate();

            // A red background signals that no office matches the filter text.
            this.CmbUffici.BackColor = (CmbUffici.Items.Count == 0) ? Color.Red : Color.White;

            // Both operands are always evaluated; a first load or an explicit clear leaves no
            // office selected.
            if (!this.PrimoCaricamentoCombouffici | ClearSelectedIndex)
            {
                //Al primo caricamento (o alla pulizia del filtro) nessun ufficio risulta selezionato
                CmbUffici.SelectedIndex = -1;
                this.PrimoCaricamentoCombouffici = true;
            }
            else
            {
                //Provo a "ripristinare" l'eventuale selezione eseguita prima della ricerca dei nuovi elementi
                if ((!string.IsNullOrWhiteSpace(PreviouslySelectedValue)) && UffFiltrati.Any(uff => uff.Certificato.EqualsIgnoreCase(PreviouslySelectedValue)))
                {
                    try
                    {
                        CmbUffici.SelectedValue = PreviouslySelectedValue;
                    }
                    catch { }
                }
            }
        }

        /// <summary>
        /// In base all'ufficio selezionato nella combo, visualizza il distretto corrispondente
        /// e ricarica la griglia degli avvisi
        /// </summary>
        private void AggiornaLabelDistretto()
        {
            // The previous district is kept to detect whether the grid needs recolouring.
            DistrettoGiudiziario DistrettoPrecedentementeSelezionato = this._DistrettoCorrispondente;
            this._DistrettoCorrispondente = null;

            if (this.CmbUffici.SelectedIndex > -1)
            {
                UfficioGiudiziario UfficioSelezionato = (UfficioGiudiziario)this.CmbUffici.SelectedItem;
                // Lookup by the office's district code, case-insensitive; no match leaves null and
                // shows "Distretto non trovato".
                _DistrettoCorrispondente = DistrettoGiudiziario.DistrettiGiudiziari.FirstOrDefault(district => district.Sigla.EqualsIgnoreCase(UfficioSelezionato.Distretto));
            }
            this.AggiornaLayoutPanelDistretto();

            // Reference comparison; the reload is needed because cell colours in
            // FlvAvvisi_FormatCell depend on _DistrettoCorrispondente.
            if (this._DistrettoCorrispondente != DistrettoPrecedentementeSelezionato)
            {
                //Se è cambiato il Distretto, ricarica la griglia colorando di un azzurrino le righe corrispondenti agli avvisi
                this.CaricaElencoAvvisi();
            }
        }

        /// <summary>
        /// Ricarica il distretto visualizzato "sotto" la combo
        /// </summary>
        private void CmbUffici_SelectedIndexChanged(object sender, EventArgs e)
        {
            this.AggiornaLabelDistretto();
        }

        private void AggiornaLayoutPanelDistretto()
        {
            if (_DistrettoCorrispondente == null)
            {
                // Null district covers two cases: an office selected without a matching district,
                // or no office selected.
                this.LblDistretto.Text = (this.CmbUffici.SelectedIndex > -1) ? "Distretto non trovato" : "Selezionare un ufficio";
                this.PnlDistretto.BackColor = Color.White;
            }
            else
            {
                this.LblDistretto.Text = this._DistrettoCorrispondente.Nome;
                this.PnlDistretto.BackColor = COLORE_DISTRETTO;
            }
        }

        #endregion ==================== FILTRO UFFICI ====================



        private void FormSegnalazioneInterruzioni_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Stops the label refresh so no tick runs on a closing form.
            TimerControllo.Stop();
        }

        #endregion ==================== METODI PRIVATI ====================

        #region ==================== DESIGNER ====================

        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button BtnDownloadDisservizi;
        private System.Windows.Forms.Label LblProssimoControllo;
        private System.Windows.Forms.Label LblTitolo;
        private System.Windows.Forms.Timer TimerControllo;
        private System.Windows.Forms.CheckBox ChkMostraAvvisiScaduti;
        internal BrightIdeasSoftware.FastObjectListView FlvAvvisi;
        private BrightIdeasSoftware.OLVColumn ColDataUltimaModifica;
        private BrightIdeasSoftware.OLVColumn colDistretto;
        private BrightIdeasSoftware.OLVColumn colSistema;
        private BrightIdeasSoftware.OLVColumn colDataInizio;
        private BrightIdeasSoftware.OLVColumn colDataFine;
        private BrightIdeasSoftware.OLVColumn ColNote;
        private System.Windows.Forms.Label LblUltimoControlloEffettuato;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Panel PnlColoreAvvisiImportanti;
        private System.Windows.Forms.Panel PnlFiltroUffici;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox CmbUffici;
        private System.Windows.Forms.Timer TimerFiltro;
        private DevComponents.DotNetBar.Controls.TextBoxX txtFiltroEnti;
        private System.Windows.Forms.Panel PnlDistretto;
        private System.Windows.Forms.Label LblDistretto;
        private System.Windows.Forms.Label label3;

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                // The worker is shared, so without detaching it would keep a reference to this
                // form and call the handler after disposal.
                SegnalazioneInterruzioni.AsyncBackgroundWorker.RunWorkerCompleted -= AsyncBackgroundWorker_RunWorkerCompleted;
            }
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout: ChkMostraAvvisiScaduti starts checked, both timers use 300 ms, and
        /// FlvAvvisi runs in virtual mode with cell format events on, which FlvAvvisi_FormatCell
        /// needs. The column AspectNames bind to members of AvvisoDisservizioDistretto, so renaming
        /// those members breaks the grid columns.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FormSegnalazioneInterruzioni));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.PnlColoreAvvisiImportanti = new System.Windows.Forms.Panel();
            this.LblUltimoControlloEffettuato = new System.Windows.Forms.Label();
            this.ChkMostraAvvisiScaduti = new System.Windows.Forms.CheckBox();
            this.LblProssimoControllo = new System.Windows.Forms.Label();
            this.LblTitolo = new System.Windows.Forms.Label();
            this.BtnDownloadDisservizi = new System.Windows.Forms.Button();
            this.TimerControllo = new System.Windows.Forms.Timer(this.components);
            this.FlvAvvisi = new BrightIdeasSoftware.FastObjectListView();
            this.ColDataUltimaModifica = new BrightIdeasSoftware.OLVColumn();
            this.colDistretto = new BrightIdeasSoftware.OLVColumn();
            this.colSistema = new BrightIdeasSoftware.OLVColumn();
            this.colDataInizio = new BrightIdeasSoftware.OLVColumn();
            this.colDataFine = new BrightIdeasSoftware.OLVColumn();
            this.ColNote = new BrightIdeasSoftware.OLVColumn();
            this.PnlFiltroUffici = new System.Windows.Forms.Panel();
            this.PnlDistretto = new System.Windows.Forms.Panel();
            this.LblDistretto = new System.Windows.Forms.Label();
            this.label3 = new System.Windows.Forms.Label();
            this.txtFiltroEnti = new DevComponents.DotNetBar.Controls.TextBoxX();
            this.CmbUffici = new System.Windows.Forms.ComboBox();
            this.label2 = new System.Windows.Forms.Label();
            this.TimerFiltro = new System.Windows.Forms.Timer(this.components);
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FlvAvvisi)).BeginInit();
            this.PnlFiltroUffici.SuspendLayout();
            this.PnlDistretto.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel1
            // 
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.PnlColoreAvvisiImportanti);
            this.panel1.Controls.Add(this.LblUltimoControlloEffettuato);
            this.panel1.Controls.Add(this.ChkMostraAvvisiScaduti);
            this.panel1.Controls.Add(this.LblProssimoControllo);
            this.panel1.Controls.Add(this.LblTitolo);
            this.panel1.Controls.Add(this.BtnDownloadDisservizi);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(934, 94);
            this.panel1.TabIndex = 0;
            // 
            // label1
            // 
            this.label1.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(763, 39);
            this.label1.Margin = new System.Windows.Forms.Padding(40, 0, 3, 0);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(137, 13);
            this.label1.TabIndex = 101;
            this.label1.Text = "Interruzioni in corso o future";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // PnlColoreAvvisiImportanti
            // 
            this.PnlColoreAvvisiImportanti.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.PnlColoreAvvisiImportanti.BackColor = System.Drawing.Color.Yellow;
            this.PnlColoreAvvisiImportanti.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlColoreAvvisiImportanti.ForeColor = System.Drawing.SystemColors.Desktop;
            this.PnlColoreAvvisiImportanti.Location = new System.Drawing.Point(735, 37);
            this.PnlColoreAvvisiImportanti.Name = "PnlColoreAvvisiImportanti";
            this.PnlColoreAvvisiImportanti.Size = new System.Drawing.Size(24, 17);
            this.PnlColoreAvvisiImportanti.TabIndex = 100;
            // 
            // LblUltimoControlloEffettuato
            // 
            this.LblUltimoControlloEffettuato.Dock = System.Windows.Forms.DockStyle.Top;
            this.LblUltimoControlloEffettuato.Location = new System.Drawing.Point(0, 34);
            this.LblUltimoControlloEffettuato.Margin = new System.Windows.Forms.Padding(40, 0, 3, 0);
            this.LblUltimoControlloEffettuato.Name = "LblUltimoControlloEffettuato";
            this.LblUltimoControlloEffettuato.Size = new System.Drawing.Size(932, 13);
            this.LblUltimoControlloEffettuato.TabIndex = 39;
            this.LblUltimoControlloEffettuato.Text = "Data e ora ultimo controllo:  31/12/2055   24:55:55";
            this.LblUltimoControlloEffettuato.TextAlign = System.Drawing.ContentAlignment.BottomCenter;
            // 
            // ChkMostraAvvisiScaduti
            // 
            this.ChkMostraAvvisiScaduti.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.ChkMostraAvvisiScaduti.AutoSize = true;
            this.ChkMostraAvvisiScaduti.Checked = true;
            this.ChkMostraAvvisiScaduti.CheckState = System.Windows.Forms.CheckState.Checked;
            this.ChkMostraAvvisiScaduti.Location = new System.Drawing.Point(735, 60);
            this.ChkMostraAvvisiScaduti.Name = "ChkMostraAvvisiScaduti";
            this.ChkMostraAvvisiScaduti.Size = new System.Drawing.Size(142, 17);
            this.ChkMostraAvvisiScaduti.TabIndex = 38;
            this.ChkMostraAvvisiScaduti.Text = "Mostra gli avvisi 'scaduti'";
            this.ChkMostraAvvisiScaduti.UseVisualStyleBackColor = true;
            this.ChkMostraAvvisiScaduti.CheckedChanged += new System.EventHandler(this.ChkMostraAvvisiScaduti_CheckedChanged);
            // 
            // LblProssimoControllo
            // 
            this.LblProssimoControllo.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.LblProssimoControllo.AutoSize = true;
            this.LblProssimoControllo.Location = new System.Drawing.Point(64, 61);
            this.LblProssimoControllo.Margin = new System.Windows.Forms.Padding(40, 0, 3, 0);
            this.LblProssimoControllo.Name = "LblProssimoControllo";
            this.LblProssimoControllo.Size = new System.Drawing.Size(232, 13);
            this.LblProssimoControllo.TabIndex = 35;
            this.LblProssimoControllo.Text = "Prossimo controllo automatico alle ore: 24:55:55";
            this.LblProssimoControllo.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // LblTitolo
            // 
            this.LblTitolo.Dock = System.Windows.Forms.DockStyle.Top;
            this.LblTitolo.Font = new System.Drawing.Font("Verdana", 9.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblTitolo.ForeColor = System.Drawing.Color.Red;
            this.LblTitolo.Location = new System.Drawing.Point(0, 0);
            this.LblTitolo.Margin = new System.Windows.Forms.Padding(40, 0, 3, 0);
            this.LblTitolo.Name = "LblTitolo";
            this.LblTitolo.Size = new System.Drawing.Size(932, 34);
            this.LblTitolo.TabIndex = 37;
            this.LblTitolo.Text = "Elenco avvisi pubblicati dal ministero relativi alle interruzioni di servizio dei loro sistemi";
            this.LblTitolo.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // BtnDownloadDisservizi
            // 
            this.BtnDownloadDisservizi.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.BtnDownloadDisservizi.Image = ((System.Drawing.Image)(resources.GetObject("BtnDownloadDisservizi.Image")));
            this.BtnDownloadDisservizi.ImageAlign = System.Drawing.ContentAlignment.MiddleLeft;
            this.BtnDownloadDisservizi.Location = new System.Drawing.Point(333, 54);
            this.BtnDownloadDisservizi.Margin = new System.Windows.Forms.Padding(2);
            this.BtnDownloadDisservizi.Name = "BtnDownloadDisservizi";
            this.BtnDownloadDisservizi.Size = new System.Drawing.Size(267, 26);
            this.BtnDownloadDisservizi.TabIndex = 36;
            this.BtnDownloadDisservizi.Text = "Controlla adesso la presenza di nuovi avvisi";
            this.BtnDownloadDisservizi.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            this.BtnDownloadDisservizi.UseVisualStyleBackColor = true;
            this.BtnDownloadDisservizi.Click += new System.EventHandler(this.BtnDownloadDisservizi_Click);
            // 
            // TimerControllo
            // 
            this.TimerControllo.Interval = 300;
            this.TimerControllo.Tick += new System.EventHandler(this.TimerControllo_Tick);
            // 
            // FlvAvvisi
            // 
            this.FlvAvvisi.AllColumns.Add(this.ColDataUltimaModifica);
            this.FlvAvvisi.AllColumns.Add(this.colDistretto);
            this.FlvAvvisi.AllColumns.Add(this.colSistema);
            this.FlvAvvisi.AllColumns.Add(this.colDataInizio);
            this.FlvAvvisi.AllColumns.Add(this.colDataFine);
            this.FlvAvvisi.AllColumns.Add(this.ColNote);
            this.FlvAvvisi.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.ColDataUltimaModifica,
            this.colDistretto,
            this.colSistema,
            this.colDataInizio,
            this.colDataFine,
            this.ColNote});
            this.FlvAvvisi.Cursor = System.Windows.Forms.Cursors.Default;
            this.FlvAvvisi.Dock = System.Windows.Forms.DockStyle.Fill;
            this.FlvAvvisi.EmptyListMsg = "Nessun avviso";
            this.FlvAvvisi.FullRowSelect = true;
            this.FlvAvvisi.GridLines = true;
            this.FlvAvvisi.HideSelection = false;
            this.FlvAvvisi.Location = new System.Drawing.Point(0, 149);
            this.FlvAvvisi.Name = "FlvAvvisi";
            this.FlvAvvisi.RowHeight = 18;
            this.FlvAvvisi.ShowCommandMenuOnRightClick = true;
            this.FlvAvvisi.ShowGroups = false;
            this.FlvAvvisi.ShowImagesOnSubItems = true;
            this.FlvAvvisi.ShowItemCountOnGroups = true;
            this.FlvAvvisi.ShowItemToolTips = true;
            this.FlvAvvisi.Size = new System.Drawing.Size(934, 313);
            this.FlvAvvisi.TabIndex = 116;
            this.FlvAvvisi.UseCellFormatEvents = true;
            this.FlvAvvisi.UseCompatibleStateImageBehavior = false;
            this.FlvAvvisi.UseFilterIndicator = true;
            this.FlvAvvisi.UseFiltering = true;
            this.FlvAvvisi.UseHotItem = true;
            this.FlvAvvisi.View = System.Windows.Forms.View.Details;
            this.FlvAvvisi.VirtualMode = true;
            this.FlvAvvisi.FormatCell += new System.EventHandler<BrightIdeasSoftware.FormatCellEventArgs>(this.FlvAvvisi_FormatCell);
            // 
            // ColDataUltimaModifica
            // 
            this.ColDataUltimaModifica.AspectName = "UltimaModifica";
            this.ColDataUltimaModifica.AspectToStringFormat = "{0:dd/MM/yyyy  HH:mm}";
            this.ColDataUltimaModifica.Text = "Data pubblicazione avviso";
            this.ColDataUltimaModifica.ToolTipText = "Data di pubblicazione dell'avviso";
            this.ColDataUltimaModifica.Width = 139;
            // 
            // colDistretto
            // 
            this.colDistretto.AspectName = "NomeDistretto";
            this.colDistretto.Text = "Distretto";
            this.colDistretto.Width = 150;
            // 
            // colSistema
            // 
            this.colSistema.AspectName = "Sistema";
            this.colSistema.Text = "Sistema interessato";
            this.colSistema.Width = 110;
            // 
            // colDataInizio
            // 
            this.colDataInizio.AspectName = "DataInizio";
            this.colDataInizio.AspectToStringFormat = "{0:dd/MM/yyyy  HH:mm}";
            this.colDataInizio.Text = "Data inizio";
            this.colDataInizio.Width = 110;
            // 
            // colDataFine
            // 
            this.colDataFine.AspectName = "DataFineDisservizio";
            this.colDataFine.AspectToStringFormat = "{0:dd/MM/yyyy  HH:mm}";
            this.colDataFine.Text = "Data fine";
            this.colDataFine.Width = 110;
            // 
            // ColNote
            // 
            this.ColNote.AspectName = "Note";
            this.ColNote.FillsFreeSpace = true;
            this.ColNote.Text = "Note";
            this.ColNote.Width = 250;
            // 
            // PnlFiltroUffici
            // 
            this.PnlFiltroUffici.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlFiltroUffici.Controls.Add(this.PnlDistretto);
            this.PnlFiltroUffici.Controls.Add(this.txtFiltroEnti);
            this.PnlFiltroUffici.Controls.Add(this.CmbUffici);
            this.PnlFiltroUffici.Controls.Add(this.label2);
            this.PnlFiltroUffici.Dock = System.Windows.Forms.DockStyle.Top;
            this.PnlFiltroUffici.Location = new System.Drawing.Point(0, 94);
            this.PnlFiltroUffici.Name = "PnlFiltroUffici";
            this.PnlFiltroUffici.Size = new System.Drawing.Size(934, 55);
            this.PnlFiltroUffici.TabIndex = 117;
            // 
            // PnlDistretto
            // 
            this.PnlDistretto.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.PnlDistretto.BackColor = System.Drawing.Color.White;
            this.PnlDistretto.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.PnlDistretto.Controls.Add(this.LblDistretto);
            this.PnlDistretto.Controls.Add(this.label3);
            this.PnlDistretto.Location = new System.Drawing.Point(714, 4);
            this.PnlDistretto.Name = "PnlDistretto";
            this.PnlDistretto.Size = new System.Drawing.Size(208, 45);
            this.PnlDistretto.TabIndex = 117;
            // 
            // LblDistretto
            // 
            this.LblDistretto.Dock = System.Windows.Forms.DockStyle.Fill;
            this.LblDistretto.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LblDistretto.ForeColor = System.Drawing.Color.Red;
            this.LblDistretto.Location = new System.Drawing.Point(0, 16);
            this.LblDistretto.Name = "LblDistretto";
            this.LblDistretto.Size = new System.Drawing.Size(206, 27);
            this.LblDistretto.TabIndex = 116;
            this.LblDistretto.Text = "Distretto di Reggio Calabria";
            this.LblDistretto.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // label3
            // 
            this.label3.Dock = System.Windows.Forms.DockStyle.Top;
            this.label3.Location = new System.Drawing.Point(0, 0);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(206, 16);
            this.label3.TabIndex = 115;
            this.label3.Text = "Distretto corrispondente:";
            this.label3.TextAlign = System.Drawing.ContentAlignment.MiddleCenter;
            // 
            // txtFiltroEnti
            // 
            this.txtFiltroEnti.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.txtFiltroEnti.BackColor = System.Drawing.Color.White;
            this.txtFiltroEnti.Border.Class = "TextBoxBorder";
            this.txtFiltroEnti.Border.CornerType = DevComponents.DotNetBar.eCornerType.Square;
            this.txtFiltroEnti.ButtonCustom.Symbol = "\uF00D";
            this.txtFiltroEnti.ButtonCustom.SymbolColor = System.Drawing.Color.Red;
            this.txtFiltroEnti.ButtonCustom.Tooltip = "Pulisci filtro ";
            this.txtFiltroEnti.ButtonCustom.Visible = true;
            this.txtFiltroEnti.DisabledBackColor = System.Drawing.Color.White;
            this.txtFiltroEnti.Font = new System.Drawing.Font("Microsoft Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.txtFiltroEnti.ForeColor = System.Drawing.Color.Black;
            this.txtFiltroEnti.Location = new System.Drawing.Point(315, 6);
            this.txtFiltroEnti.Name = "txtFiltroEnti";
            this.txtFiltroEnti.PreventEnterBeep = true;
            this.txtFiltroEnti.Size = new System.Drawing.Size(232, 22);
            this.txtFiltroEnti.TabIndex = 114;
            this.txtFiltroEnti.WatermarkText = "Cerca un ufficio giudiziario...";
            this.txtFiltroEnti.ButtonCustomClick += new System.EventHandler(this.txtFiltroEnti_ButtonCustomClick);
            this.txtFiltroEnti.TextChanged += new System.EventHandler(this.txtFiltroEnti_TextChanged);
            // 
            // CmbUffici
            // 
            this.CmbUffici.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.CmbUffici.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CmbUffici.Location = new System.Drawing.Point(315, 29);
            this.CmbUffici.Name = "CmbUffici";
            this.CmbUffici.Size = new System.Drawing.Size(380, 21);
            this.CmbUffici.TabIndex = 112;
            this.CmbUffici.SelectedIndexChanged += new System.EventHandler(this.CmbUffici_SelectedIndexChanged);
            // 
            // label2
            // 
            this.label2.Anchor = System.Windows.Forms.AnchorStyles.Top;
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(11, 21);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(279, 13);
            this.label2.TabIndex = 0;
            this.label2.Text = "Cerca un ufficio per visualizzare il distretto corrispondente:";
            // 
            // TimerFiltro
            // 
            this.TimerFiltro.Interval = 300;
            this.TimerFiltro.Tick += new System.EventHandler(this.TimerFiltro_Tick);
            // 
            // FormSegnalazioneInterruzioni
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.ClientSize = new System.Drawing.Size(934, 462);
            this.Controls.Add(this.FlvAvvisi);
            this.Controls.Add(this.PnlFiltroUffici);
            this.Controls.Add(this.panel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(950, 300);
            this.Name = "FormSegnalazioneInterruzioni";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Avvisi disservizi sistemi ministeriali";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FormSegnalazioneInterruzioni_FormClosing);
            this.Load += new System.EventHandler(this.FormSegnalazioneInterruzioni_Load);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.FlvAvvisi)).EndInit();
            this.PnlFiltroUffici.ResumeLayout(false);
            this.PnlFiltroUffici.PerformLayout();
            this.PnlDistretto.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion ==================== DESIGNER ====================
    }
}
