/*
 * Loads the invoices once and lets the user pick whose payments to report, the period and whether
 * to report by cash or by accrual. Any change to these filters rebuilds the report. The report
 * comes from an RTF template whose [?Name?] placeholders are replaced with the values from
 * Pagamento.CreaReport. When the period is invalid or no report is produced, a red message is
 * shown instead of the editor. The Fatture list feeds both the combo and every report call.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Windows.Forms;
using AgendaDatabase;
using Utilities;
using System.IO;

namespace Agenda
{
    public partial class FormReportPagamentiFatture : Form
    {
        /// <summary>
        /// Filled once in the constructor and never reloaded, so reports reflect the invoices as
        /// they were when the form opened.
        /// </summary>
        private List<Fattura> Fatture;
        /// <summary>
        /// Combo value that stands for invoices with no CodIntestatario; GeneraReport turns it back
        /// into null before calling CreaReport.
        /// </summary>
        private const long CodIntestatario_StudioLegale = 0;

        #region Costruttore
        public FormReportPagamentiFatture()
        {
            InitializeComponent();

            _rtc.AbilitaPDF(false);
            // This must run before CaricaComboIntestatari, which reads Fatture.Count and would
            // fail on a null list.
            Fatture = Fattura.GetFattureParcelle(true, null);
            CaricaComboIntestatari();
        }
        #endregion

        #region Methods
        private void CaricaComboIntestatari()
        {
            if (Fatture.Count == 0)
            {
                cmbIntestatario.Items.Clear();
                cmbIntestatario.Enabled = false;
                return;
            }

            cmbIntestatario.Enabled = true;

            // Remembers the current choice so a rebuild can restore it; it is null on the first
            // load, when the combo is still empty.
            long? IntestatarioPrecedentementeSelezionato = (cmbIntestatario.Items.Count > 0 && cmbIntestatario.SelectedValue != null ? (long?)((int)cmbIntestatario.SelectedValue) : null);

            // Detached while the items are replaced and selected, so that filling the combo does
            // not trigger a report for each intermediate selection.
            cmbIntestatario.SelectedIndexChanged -= new System.EventHandler(this.cmbIntestatario_SelectedIndexChanged);

            var DataSource = new List<KeyValuePair<string, long>>();
            // The "Studio Legale" entry comes first and appears only if at least one invoice has
            // no owner.
            if (Fatture.Any(Fatt => Fatt.CodIntestatario == null))
            {
                DataSource.Add(new KeyValuePair<string, long>("Studio Legale", CodIntestatario_StudioLegale));
            }
            // Owners are sorted by name and deduplicated by code, so three invoices for code 7
            // give a single entry.
            foreach (Fattura invoice in Fatture.Where(fatt => fatt.CodIntestatario != null).OrderBy(fatt => fatt.NominativoIntestatario))
            {
                if (!DataSource.Any(fatt => fatt.Value == invoice.CodIntestatario.Value))
                {
                    DataSource.Add(new KeyValuePair<string, long>(invoice.NominativoIntestatario, invoice.CodIntestatario.Value));
                }
            }
            Utilita.CaricaCombo(cmbIntestatario, DataSource, true);

            // Selection order: the previous choice, then the logged user's code, then the first
            // item. The list cannot be empty here, because Fatture has at least one invoice.
            if (IntestatarioPrecedentementeSelezionato != null && DataSource.Any(fatt => fatt.Value == IntestatarioPrecedentementeSelezionato.Value))
            {
                cmbIntestatario.SelectedValue = IntestatarioPrecedentementeSelezionato.Value;
            }
            else if (DataSource.Any(fatt => fatt.Value == VariabiliGlobali.CodUtenteLoggato))
            {
                cmbIntestatario.SelectedValue = (long)VariabiliGlobali.CodUtenteLoggato;
            }
            else
            {
                cmbIntestatario.SelectedIndex = 0;
            }

            cmbIntestatario.SelectedIndexChanged += new System.EventHandler(this.cmbIntestatario_SelectedIndexChanged);
        }

        private void GeneraReport()
        {
            Pagamento.ReportPagamenti.TipologiaReport tipologiaReport = RbCassa.Checked ? Agenda.Pagamento.ReportPagamenti.TipologiaReport.PerCassa : Pagamento.ReportPagamenti.TipologiaReport.PerCompetenza;
            // When the combo is empty, SelectedValue is null and Convert.ToInt64 gives 0, which is
            // then treated like the Studio Legale entry.
            long? CodIntestatario = Convert.ToInt64(cmbIntestatario.SelectedValue);
            if (CodIntestatario == CodIntestatario_StudioLegale)
            {
                CodIntestatario = null;
            }
            Pagamento.ReportPagamenti x = null;
            // An invalid period leaves x null, so the empty-report message is shown.
            if (PeriodoValido())
            {
                x = Pagamento.CreaReport(tipologiaReport, DtpDal.Value, DtpAl.Value, CodIntestatario, Fatture);
            }
            LblReportVuoto.Visible = (x == null);
            _rtc.Visible = !LblReportVuoto.Visible;
            if (x != null)
            {
                // The template is reloaded on every call, so the placeholders replaced last time
                // are present again.
                this._rtc.rtbDoc.LoadFile(Path.Combine(Application.StartupPath, @"Modelli\ReportPagamenti.rtf"));

                int B = 0;
                int E = 0;
                // B marks each "[?" and E its matching "?]". For "[?IVA?]" at B=10, E=15; the name
                // is selected from 12 with length 3, and the whole tag spans E-B+2 = 7 characters.
                B = this._rtc.rtbDoc.Text.IndexOf("[?");
                while (B != -1)
                {
                    E = this._rtc.rtbDoc.Text.IndexOf("?]", B);
                    this._rtc.rtbDoc.Select(B, E - B + 2);
                    this._rtc.rtbDoc.Select(B + 2, E - B - 2);
                    // Ensure displays highlighter
                    this._rtc.rtbDoc.ScrollToCaret();

                    string TextToBeInsert;
                    switch (this._rtc.rtbDoc.SelectedText)
                    {
                        case "RiepilogoFattureEmesse":
                            InserisciTesto(x.RiepilogoFattureEmesse, ref B, E);
                            break;
                        case "Intestatario":
                            // Prints the display name (Key) of the selected pair, not its code.
                            TextToBeInsert = ((KeyValuePair<string, long>)this.cmbIntestatario.SelectedItem).Key.ToString();
                            InserisciTesto(TextToBeInsert, ref B, E);
                            break;
                        case "Periodo":
                            TextToBeInsert = "dal " + DtpDal.Value.ToString("dd/MM/yyyy") + " al " + DtpAl.Value.ToString("dd/MM/yyyy");
                            InserisciTesto(TextToBeInsert, ref B, E);
                            break;
                        case "Imponibile":
                            // The taxable amount shown includes the general expenses.
                            InserisciTesto(Utilita.FormattaStringaEuro(x.ImportoImponibile + x.ImportoSpeseGenerali), ref B, E);
                            break;
                        case "SpeseEsenti":
                            InserisciTesto(Utilita.FormattaStringaEuro(x.ImportoSpeseEsenti), ref B, E);
                            break;
                        case "CassaAvvocati":
                            InserisciTesto(Utilita.FormattaStringaEuro(x.ImportoCassaAvvocati), ref B, E);
                            break;
                        case "IVA":
                            InserisciTesto(Utilita.FormattaStringaEuro(x.ImportoIVA), ref B, E);
                            break;
                        case "RitenutaAcconto":
                            InserisciTesto(Utilita.FormattaStringaEuro(x.ImportoRitenutaAcconto), ref B, E);
                            break;
                        default:
                            // An unknown placeholder is deleted, and the search restarts at B
                            // because the text after it has shifted left.
                            _rtc.rtbDoc.Select(B, E - B + 2);
                            _rtc.rtbDoc.SelectedText = "";
                            B = _rtc.rtbDoc.Text.IndexOf("[?", B);
                            break;
                    }




                }
            }
        }

        /// <summary>
        /// Questo metodo inserisce nel RichTextControl la parte di testo passata come parametro e incrementa "StartingPosition" della lunghezza del testo inserito
        /// </summary>
        /// <param name="Text"></param>
        /// <param name="StartingPosition"></param>
        /// <param name="EndPosition"></param>
        private void InserisciTesto(string Text, ref int StartingPosition, int EndPosition)
        {
            // Replaces the whole tag, markers included, with the text.
            this._rtc.rtbDoc.Select(StartingPosition, EndPosition - StartingPosition + 2);
            this._rtc.rtbDoc.SelectedText = Text;
            // Searching resumes after the inserted text, so an inserted "[?" is not treated as a
            // placeholder; -1 ends the caller's loop.
            StartingPosition = StartingPosition + Text.Length;
            StartingPosition = this._rtc.rtbDoc.Text.IndexOf("[?", StartingPosition);
        }

        private bool PeriodoValido()
        {
            // Clears any earlier error first, so a corrected period removes the warning. Equal
            // dates count as valid.
            ErrorProvider.Clear();
            if (DtpDal.Value <= DtpAl.Value)
            {
                return true;
            }
            ErrorProvider.SetError(DtpAl, "Periodo non valido!!");
            return false;
        }
        #endregion

        #region Eventi
        #region Bottoni
        private void BtnStampa_Click(object sender, EventArgs e)
        {
            // The using block disposes the preview dialog once its modal view closes.
            using (var ppd = new CoolPrintPreview.CoolPrintPreviewDialog(this, FormWindowState.Maximized))
            {
                // Previews whatever the editor currently holds.
                ppd.Document = _rtc.PrintDocument1;
                ppd.ShowDialog(this);
            }
        }

        private void BtnChiudi_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// questo evento scatta quando cambia lo stato di uno dei radio button che decidono la tipologia di movimmenti di fatture da visualizzare 
        /// </summary>
        private void RadioButton_CheckedChanged(object sender, EventArgs e)
        {
            // Switching options raises this event on both buttons; only the one being checked
            // regenerates, giving one report per switch.
            if ((sender as RadioButton).Checked)
            {
                GeneraReport();
            }
        }
        #endregion

        #region Campi
        /// <summary>
        /// questo evento scatta quando si modifica la data di "dal" o "al" elle ricerche di fatture.
        /// </summary>
        private void DatePicker_ValueChanged(object sender, EventArgs e)
        {
            // Setting both dates in Load raises this event, so a report can be generated more than
            // once while the form opens.
            GeneraReport();
        }

        private void cmbIntestatario_SelectedIndexChanged(object sender, EventArgs e)
        {
            GeneraReport();
        }
        #endregion

        #region Form
        private void FormReportPagamentiFatture_Load(object sender, EventArgs e)
        {
            this.DtpAl.Value = DateTime.Today;
            // The default period is the last month, for example 15 February to 15 March.
            this.DtpDal.Value = this.DtpAl.Value.AddMonths(-1);

            // Generates the report explicitly, in case setting the dates did not change their
            // values and raised no event.
            GeneraReport();

            // Puts the caret back at the start, since placeholder replacement scrolled the view
            // down through the document.
            _rtc.rtbDoc.Select(0, 0);
            _rtc.rtbDoc.ScrollToCaret();
        }
        #endregion
        #endregion
    }
}
