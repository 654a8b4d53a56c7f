/*
 * Shows a modal dialog in which the user picks a signature type and a file type, and returns both
 * choices. The static ChiediTipoFirmaAndTipoFile builds the form, shows it and returns a tuple of
 * the dialog result and the two chosen values. The constructor fills both combos. Conferma runs
 * InputValido, then copies the selected keys into the fields and sets DialogResult to OK. Annulla
 * only sets Cancel, so the fields keep their initial values.
 */
using BrightIdeasSoftware;
using System;
using System.Windows.Forms;

namespace Utilities
{
    public partial class FormTipoFirma : Form
    {
        /// <summary>
        /// Written only on confirmation; after a cancel it still holds the enum's zero value.
        /// </summary>
        FirmaDigitale.TipoFirma TipoFirmaScelta;
        /// <summary>
        /// Both values come from the constructor and are read only by InputValido for the check
        /// against the prescribed signature type.
        /// </summary>
        ProcessoTelematico.TipologiaPT TipologiaAtto;
        bool ProponiFirmaPades;

        /// <summary>
        /// ShowDialog blocks until a button sets DialogResult, since the form has no control box.
        /// Check Item1 before using Item2 and Item3, because on Cancel they hold the field
        /// defaults.
        /// </summary>
        public static Tuple<DialogResult, FirmaDigitale.TipoFirma, ProcessoTelematico.Allegato.TipoFileAllegato> ChiediTipoFirmaAndTipoFile(bool ProponiFirmaPades, ProcessoTelematico.TipologiaPT TipologiaAtto)
        {
            FormTipoFirma f = new FormTipoFirma(ProponiFirmaPades, TipologiaAtto);
            f.ShowDialog();

            return new Tuple<DialogResult, FirmaDigitale.TipoFirma, ProcessoTelematico.Allegato.TipoFileAllegato>(f.DialogResult, f.TipoFirmaScelta, f.TipoFileScelto);
        }
        /// <summary>
        /// Returned as is when the dialog is cancelled.
        /// </summary>
        private ProcessoTelematico.Allegato.TipoFileAllegato TipoFileScelto = ProcessoTelematico.Allegato.TipoFileAllegato.Altro;

        /// <summary>
        /// The constructor is private, so the form can only be created through
        /// ChiediTipoFirmaAndTipoFile. The combos are filled after InitializeComponent has created
        /// them, and the signature combo starts on Nessuna.
        /// </summary>
        private FormTipoFirma(bool ProponiFirmaPades, ProcessoTelematico.TipologiaPT TipologiaAtto)
        {
            InitializeComponent();
            this.TipologiaAtto = TipologiaAtto;
            this.ProponiFirmaPades = ProponiFirmaPades;
            ProcessoTelematico.CaricaComboTipoFirma(CmbTipoFirma, true, true, ProponiFirmaPades);
            ProcessoTelematico.SelezionaTipoFirma(CmbTipoFirma, FirmaDigitale.TipoFirma.Nessuna);
            CaricaComboTipoFile();
        }

        /// <summary>
        /// Adds one item for each enum value, with the value as key and its description as text.
        /// The index is then set to -1, so the user must choose explicitly, and InputValido rejects
        /// a missing choice.
        /// </summary>
        private void CaricaComboTipoFile()
        {
            CmbTipoFile.Items.Clear();
            foreach (ProcessoTelematico.Allegato.TipoFileAllegato TipoFile in Enum.GetValues(typeof(ProcessoTelematico.Allegato.TipoFileAllegato)))
            {
                CmbTipoFile.Items.Add(new ComboBoxItem(TipoFile, Utilita.GetDescription(TipoFile)));
            }
            CmbTipoFile.SelectedIndex = -1;
        }

        /// <summary>
        /// Checks run in order and the first failure marks its combo and returns false. The check
        /// against the prescribed type runs unless that type is PADES and PADES is not offered. It
        /// warns only for a choice other than Nessuna that differs from the prescribed type, and
        /// Cancel on the warning blocks confirmation.
        /// </summary>
        private bool InputValido()
        {
            // Clears earlier errors so only the current one is shown.
            this.ErrorProvider.Clear();
            if (CmbTipoFirma.SelectedIndex == -1)
            {
                this.ErrorProvider.SetError(CmbTipoFirma, "Selezionare il tipo di firma");
                return false;
            }

            if (CmbTipoFile.SelectedIndex == -1)
            {
                this.ErrorProvider.SetError(CmbTipoFile, "Selezionare il tipo di file");
                return false;
            }

            FirmaDigitale.TipoFirma TipoFirmaDaNormativa = ProcessoTelematico.GetTipoFirmaPrevistoDallaNormativa(this.TipologiaAtto);

            if (TipoFirmaDaNormativa != FirmaDigitale.TipoFirma.PADES || ProponiFirmaPades)
            {
                // The cast relies on the items loaded by CaricaComboTipoFirma having TipoFirma
                // keys.
                FirmaDigitale.TipoFirma TipoFirmaScelto = (FirmaDigitale.TipoFirma)((ComboBoxItem)CmbTipoFirma.SelectedItem).Key;
                if (TipoFirmaScelto != FirmaDigitale.TipoFirma.Nessuna && TipoFirmaScelto != TipoFirmaDaNormativa && ProcessoTelematico.AvvisaTipoFirmaDiversoDaNormativa(TipoFirmaDaNormativa) == DialogResult.Cancel)
                    return false;
            }

            return true;
        }

        private void BtnConferma_Click(object sender, EventArgs e)
        {
            if (!this.InputValido())
                return;

            // Reached only after validation, so both combos have a selected item.
            this.TipoFileScelto = (ProcessoTelematico.Allegato.TipoFileAllegato) ((ComboBoxItem)CmbTipoFile.SelectedItem).Key ;
            this.TipoFirmaScelta = (FirmaDigitale.TipoFirma)((ComboBoxItem)CmbTipoFirma.SelectedItem).Key;
            // Setting DialogResult on a modal form closes it.
            this.DialogResult = DialogResult.OK;
        }

        private void BtnAnnulla_Click(object sender, EventArgs e)
        {
            this.DialogResult = DialogResult.Cancel;
        }

        private void CmbTipoFirma_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Removes the error icon once the user commits a signature choice.
            this.ErrorProvider.Clear();
        }
    }
}
