/*
 * A picker that fills a drop-down with every value of AllegatoNotificazione.TipoFileAllegato, each
 * labelled by GetNomeTipoAllegato. On confirmation it stores the chosen value in TipoDiFile and
 * closes, and the caller then reads TipoDiFile.
 */
using System;
using System.Windows.Forms;

namespace Utilities
{
    public partial class FormTipoAllegato : Form
    {
        /// <summary>
        /// Holds the confirmed type only after BtnConferma is clicked; until then it keeps the
        /// enum's default value.
        /// </summary>
        public AllegatoNotificazione.TipoFileAllegato TipoDiFile;

        public FormTipoAllegato(bool SingoloAllegato)
        {
            InitializeComponent();

            if (SingoloAllegato)
                LblSelezionare.Text = "Selezionare la tipologia da impostare all'allegato appena scelto.";
            else
                LblSelezionare.Text = "Selezionare la tipologia da impostare a tutti gli allegati appena scelti.";

            foreach (AllegatoNotificazione.TipoFileAllegato tipologia in Enum.GetValues(typeof(AllegatoNotificazione.TipoFileAllegato)))
                CmbTipoFile.Items.Add(new BrightIdeasSoftware.ComboBoxItem(tipologia, AllegatoNotificazione.GetNomeTipoAllegato(tipologia)));

            // TipoDiFile is still unassigned here, so this preselects the item whose key equals
            // the enum's default value; if no member has that value, nothing is preselected.
            for (int i = 0; i < CmbTipoFile.Items.Count; i++)
                if ((AllegatoNotificazione.TipoFileAllegato)((BrightIdeasSoftware.ComboBoxItem)CmbTipoFile.Items[i]).Key == TipoDiFile)
                {
                    CmbTipoFile.SelectedItem = CmbTipoFile.Items[i];
                    break;
                }
        }

        private void BtnConferma_Click(object sender, EventArgs e)
        {
            TipoDiFile = (AllegatoNotificazione.TipoFileAllegato)((BrightIdeasSoftware.ComboBoxItem)CmbTipoFile.SelectedItem).Key;
            this.Close();
        }
    }

}
