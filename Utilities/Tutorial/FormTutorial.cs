/*
 * Shows a list of tutorials on the left and, on the right, one screen of the chosen tutorial at a
 * time: an image, a caption and a page counter, with back and forward buttons or the arrow keys.
 * The constructor fills the grid from VarUtilities.ListaTutorial. Load first restores the saved
 * "mark as watched" preference, then calls CaricaTutorial. CaricaTutorial sets TutorialCorrente
 * and opens screen 1 through CaricaPaginaTutorial, which updates NumeroSchermataCorrente, the
 * counter, the watched flag and the buttons. When the user closes the window it is only hidden, so
 * the same instance and its state can be shown again.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Utilities;
using BrightIdeasSoftware;

namespace Tutorial
{
    public partial class FormTutorial : Form
    {
        /// <summary>
        /// 1-based position in TutorialCorrente.Schermate of the screen on show; only
        /// CaricaPaginaTutorial sets it.
        /// </summary>
        private int NumeroSchermataCorrente;
        /// <summary>
        /// Tutorial on show, or null. It is set from the constructor argument and replaced by
        /// CaricaTutorial when that method gets a tutorial that has screens.
        /// </summary>
        private Tutorial TutorialCorrente;

        /// <summary>
        /// Values stored in the per-user setting; any non-empty stored value other than this one
        /// reads back as the "iniziati" choice.
        /// </summary>
        private const string ConstFinoAllaFineRadioButton = "FinoAllaFine";
        private const string ConstBastaIniziarliRadioButton = "BastaIniziarli";

        /// <summary>
        /// The tutorial passed in is only stored here; it is displayed in Load, after the saved
        /// preference has been applied.
        /// </summary>
        public FormTutorial(Tutorial TutorialDaAprire = null)
        {
            InitializeComponent();
            Utilita.DevComponentsStyle_BugFIX(this);

            TutorialCorrente = TutorialDaAprire;
            const string TipToVisualizza = "E' possibile spostarsi con le frecce Sinistra e Destra della tastiera";

            ToolTip.SetToolTip(BtnIndietro, TipToVisualizza);
            ToolTip.SetToolTip(BtnAvanti, TipToVisualizza);
            ToolTip.SetToolTip(ImageViewer, TipToVisualizza);

            // Cells of the version column hold VersioneAgenda.Release objects, and this converter
            // displays their Stringa.
            ColVersioneTutorial.AspectToStringConverter = FormattaVersioneSoftware;
            Utilita.CaricaOlv(FLV_Tutorial, VarUtilities.ListaTutorial, false);
            ImageViewer.ImageSizeMode = PictureViewer.SizeMode.RatioStretch;
        }

        private string FormattaVersioneSoftware(object CellValue)
        {
            // Expects a Release; for any other value `as` yields null and reading Stringa throws.
            return (CellValue as VersioneAgenda.Release).Stringa;
        }

        private void FormTutorial_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Only a close by the user becomes a hide; other close reasons, such as Windows
            // shutdown, let the form close.
            if (e.CloseReason == CloseReason.UserClosing)
            {
                e.Cancel = true;
                Hide();
            }
        }

        private void BtnIndietro_Click(object sender, EventArgs e)
        {
            // Never runs on screen 1, because the button is disabled there.
            CaricaPaginaTutorial(NumeroSchermataCorrente - 1);
        }

        private void BtnAvanti_Click(object sender, EventArgs e)
        {
            // CaricaPaginaTutorial ignores numbers past the last screen.
            CaricaPaginaTutorial(NumeroSchermataCorrente + 1);
        }

        private void TxtFiltro_TextChanged(object sender, EventArgs e)
        {
            // Stopping and restarting resets the 350 ms interval, so the filter runs only once
            // typing has paused that long.
            if (TimerFiltro.Enabled)
                TimerFiltro.Stop();

            TimerFiltro.Start();
        }

        private void TimerFiltro_Tick(object sender, EventArgs e)
        {
            ApplicaFiltroGriglia();
        }

        private void ApplicaFiltroGriglia()
        {
            // Stopped first so the filter is applied once per pause rather than on every tick.
            TimerFiltro.Stop();

            // Blank or whitespace-only text removes the filter; otherwise a row matches when its
            // description or section contains the untrimmed text, ignoring case.
            if (TxtFiltro.Text.Trim().Length == 0)
                FLV_Tutorial.ModelFilter = null;
            else
                FLV_Tutorial.ModelFilter = new ModelFilter(delegate(object x) 
                { return ((Tutorial)x).Descrizione.ContainsIgnoreCase(TxtFiltro.Text)
                        || ((Tutorial)x).Sezione.ContainsIgnoreCase(TxtFiltro.Text); });
        }

        /// <summary>
        /// ChiamataInternaAlForm is true when the request comes from the list or the close button,
        /// so the grid selection is left alone.
        /// </summary>
        public void CaricaTutorial(Tutorial TutorialDaMostrare, bool ChiamataInternaAlForm)
        {
            // A null tutorial expands the list, shows the placeholder, hides the bottom bar and
            // lets the image panel span both table rows.
            ExpandablePanel.Expanded = TutorialDaMostrare == null;
            LblNessunTutorial.Visible = TutorialDaMostrare == null;
            PnlBottom.Visible = TutorialDaMostrare != null;
            TlpTutorial.SetRowSpan(PnlImmagine, TutorialDaMostrare == null ? 2 : 1);
            if(TutorialDaMostrare == null)
            {
                AdvRtbDidascalia.Text = "";
                LblTitoloTutorial.Text = "";
            }
            else if(TutorialDaMostrare.Schermate.Count == 0)
                MessageBox.Show("Si è verificato un errore durante il caricamento del tutorial selezionato: \n'" + TutorialDaMostrare.Descrizione + "'\n\nContattare l'assistenza",
                    "Errore tutorial", MessageBoxButtons.OK, MessageBoxIcon.Error);
            else
            {
                // For outside callers the matching row is selected; IndexOf gives -1 when the
                // tutorial is filtered out or missing, and then nothing is selected.
                if(!ChiamataInternaAlForm)
                {
                    FLV_Tutorial.SelectedIndices.Clear();
                    int IndiceTutorial = FLV_Tutorial.IndexOf(TutorialDaMostrare);
                    if (IndiceTutorial >= 0)
                        FLV_Tutorial.SelectedIndices.Add(IndiceTutorial);
                }

                TutorialCorrente = TutorialDaMostrare;

                LblTitoloTutorial.Text = TutorialCorrente.Descrizione;
                CaricaPaginaTutorial(1);
            }

            // Also runs in the null and error branches, so the buttons match whatever state is
            // left.
            AggiornaAbilitazioneBtnAvantiIndietro();
        }

        private void CaricaPaginaTutorial(int NumeroSchermata)
        {
            // Only the upper bound is checked; callers must pass 1 or more, which the disabled
            // back button on screen 1 ensures.
            if (TutorialCorrente.Schermate.Count < NumeroSchermata)
                return;

            NumeroSchermataCorrente = NumeroSchermata;
            // Screens are numbered from 1 while the list starts at 0: screen 3 of 5 is
            // Schermate[2].
            Schermata SchermataSelezionata = TutorialCorrente.Schermate[NumeroSchermata - 1];

            AdvRtbDidascalia.Text = SchermataSelezionata.Didascalia;
            ImageViewer.Image = SchermataSelezionata.Immagine;

            AggiornaNumeroPagina();
            // Must run after NumeroSchermataCorrente is updated, because the first-screen and
            // last-screen checks read it.
            ImpostaTutorialGuardatoSeServe();
            AggiornaAbilitazioneBtnAvantiIndietro();
        }

        private void AggiornaNumeroPagina()
        {
            if(TutorialCorrente != null)
                LblNumeroPagina.Text = NumeroSchermataCorrente.ToString() + " / " + TutorialCorrente.Schermate.Count.ToString();
            else
                LblNumeroPagina.Text = "";
        }

        private void AggiornaAbilitazioneBtnAvantiIndietro()
        {
            // For a tutorial with one screen, both checks are true and both buttons are disabled.
            BtnIndietro.Enabled = !IsPrimaSchermata();
            BtnAvanti.Enabled = !IsUltimaSchermata();
        }

        private void FormTutorial_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview routes keys to the form first; PerformClick does nothing on a disabled or
            // hidden button, so the arrows stop at either end and do nothing while no tutorial is
            // open.
            if (e.KeyCode == Keys.Right)
                BtnAvanti.PerformClick();
            else if (e.KeyCode == Keys.Left)
                BtnIndietro.PerformClick();
        }

        private void FLV_Tutorial_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            // Selection is single, so this skips double-clicks that leave no row selected.
            if (FLV_Tutorial.SelectedObjects.Count == 1)
                CaricaTutorial(FLV_Tutorial.SelectedObject as Tutorial, true);
        }

        private void FormTutorial_Load(object sender, EventArgs e)
        {
            // Read before any page loads, so the first page is judged against the saved choice.
            LeggiDaDbOpzioneRadioButtonGuardato();

            //se sta caricando il tutorial speciale prima di ogni altra cosa me lo segna come guardato
            if (TutorialCorrente != null && TutorialCorrente.ID == "Tutorial")
                ImpostaFlagGuardato(TutorialCorrente, true);

            // With no tutorial given, this shows the expanded list and the placeholder.
            CaricaTutorial(TutorialCorrente, false);
        }

        private void LeggiDaDbOpzioneRadioButtonGuardato()
        {
            // Handlers are detached so that setting Checked from the stored value does not write
            // it straight back to the database.
            RbIniziati.CheckedChanged -= RbQuandoImpostareComeGuardato_CheckedChanged;
            RbFinoAllaFine.CheckedChanged -= RbQuandoImpostareComeGuardato_CheckedChanged;

            bool RbTutorialFinoAllaFineChecked = true;

            string OpzioneSalvataRbCompletamento = SettingsDB.GetParamConfig(VarUtilities.ParametriDB.FormTutorial_QuandoCompletareTutorial,
                VariabiliGlobali.CodUtenteLoggato);

            // A missing or empty setting keeps the "fino alla fine" default.
            if (!String.IsNullOrEmpty(OpzioneSalvataRbCompletamento))
                RbTutorialFinoAllaFineChecked = OpzioneSalvataRbCompletamento == ConstFinoAllaFineRadioButton;

            if (RbTutorialFinoAllaFineChecked) 
                RbFinoAllaFine.Checked = true;
            else
                RbIniziati.Checked = true;

            RbIniziati.CheckedChanged += RbQuandoImpostareComeGuardato_CheckedChanged;
            RbFinoAllaFine.CheckedChanged += RbQuandoImpostareComeGuardato_CheckedChanged;
        }

        private void SalvaNelDbOpzioneRadioButtonGuardato()
        {
            string DaSalvare = RbFinoAllaFine.Checked ? ConstFinoAllaFineRadioButton : ConstBastaIniziarliRadioButton;
            SettingsDB.SetParamConfig(VarUtilities.ParametriDB.FormTutorial_QuandoCompletareTutorial, DaSalvare, VariabiliGlobali.CodUtenteLoggato);
        }

        private void BtnChiudiTutorial_Click(object sender, EventArgs e)
        {
            CaricaTutorial(null, true);
        }

        private void FLV_Tutorial_FormatRow(object sender, FormatRowEventArgs e)
        {
            // White for watched rows and light green for unwatched rows, matching the two legend
            // swatches.
            e.Item.BackColor = (e.Model as Tutorial).Guardato ? Color.White : Color.LightGreen;
        }

        private void Cms_ListaTutorial_Opening(object sender, System.ComponentModel.CancelEventArgs e)
        {
            // With no single row selected, the menu is cancelled and does not open.
            if (FLV_Tutorial.SelectedObjects.Count == 1)
            {
                TsM_ImpostaFlagGuardato.Text =
                    (FLV_Tutorial.SelectedObject as Tutorial).Guardato ? "Segna come 'Da guardare'" : "Segna come 'Guardato'";
            }
            else
                e.Cancel = true;
        }

        private void TsM_ImpostaFlagGuardato_Click(object sender, EventArgs e)
        {
            if (FLV_Tutorial.SelectedObjects.Count == 1)
            {
                Tutorial TutorialSelezionato = FLV_Tutorial.SelectedObject as Tutorial;
                ImpostaFlagGuardato(TutorialSelezionato, !TutorialSelezionato.Guardato);
            }
        }

        private void TxtFiltro_ButtonCustomClick(object sender, EventArgs e)
        {
            TxtFiltro.Clear();
            // Moves focus away from the text box after clearing it.
            label2.Focus();
            // Applied directly, so the list updates without waiting for the timer.
            ApplicaFiltroGriglia();
        }

        #region FLAG GUARDATO

        /// <summary>
        /// Called on every page load. With "iniziati", opening screen 1 marks the tutorial; with
        /// "fino alla fine", reaching screen 5 of 5 does.
        /// </summary>
        private void ImpostaTutorialGuardatoSeServe()
        {
            //nessun tutorial aperto!
            if (TutorialCorrente == null)
                return;
            //Se è già segnato come guardato, non fare nulla
            if (TutorialCorrente.Guardato)
                return;

            //Se ho le impostazioni a 'basta iniziarli' e sono alla prima slide
            //oppure se ho impostato 'fino alla fine' e sono all'ultimissima slide, segna come guardato
            if ((RbIniziati.Checked && IsPrimaSchermata()) || (RbFinoAllaFine.Checked && IsUltimaSchermata()))
                ImpostaFlagGuardato(TutorialCorrente, true);
            //Tutorial ancora in parte da guardare
        }

        private bool IsPrimaSchermata()
        {
            return TutorialCorrente != null && NumeroSchermataCorrente == 1;
        }

        private bool IsUltimaSchermata()
        {
            return TutorialCorrente != null && NumeroSchermataCorrente == TutorialCorrente.Schermate.Count;
        }

        private void ImpostaFlagGuardato(Tutorial TutorialAcuiCambiareIlFlag, bool Guardato)
        {
            TutorialAcuiCambiareIlFlag.ImpostaFlagGuardato(Guardato);

            // Refresh redraws the rows so FormatRow repaints them with the new colour.
            FLV_Tutorial.SelectedIndices.Clear();
            FLV_Tutorial.Refresh();
        }

        #endregion FLAG GUARDATO

        private void RbQuandoImpostareComeGuardato_CheckedChanged(object sender, EventArgs e)
        {
            // Switching options raises CheckedChanged on both buttons, one of them unchecking;
            // acting only on the checked one saves once.
            if ((sender as RadioButton).Checked)
                SalvaNelDbOpzioneRadioButtonGuardato();
        }
    }
}
