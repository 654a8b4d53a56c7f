/*
 * Shows a modal dialog where the user picks one FileAttestazione.TipoFileAllegato value for newly
 * chosen files. PermettiSceltaTipoFile builds the form, blocks on ShowDialog and returns the
 * TipoDiFile field, which only the confirm button writes.
 */
using System;
using System.Windows.Forms;

using System.Security.Principal;
using System.Security.Cryptography;
using BrightIdeasSoftware;
using Microsoft.Win32;
using Microsoft.VisualBasic;

using Utilities;

namespace Utilities
{
    public partial class FormTipoFileAttestazione : Form
    {
        /// <summary>
        /// Holds the enum default (0) until BtnConferma is clicked, so a dialog closed any other
        /// way returns that default.
        /// </summary>
        private FileAttestazione.TipoFileAllegato TipoDiFile;

        public static FileAttestazione.TipoFileAllegato PermettiSceltaTipoFile(bool SingoloAllegato)
        {
            FormTipoFileAttestazione Finestra = new FormTipoFileAttestazione(SingoloAllegato);
            Finestra.ShowDialog();
            return Finestra.TipoDiFile;
        }

        public FormTipoFileAttestazione(bool SingoloAllegato)
        {
            InitializeComponent();

            // Replaces the designer's label text with a singular or plural wording.
            if (SingoloAllegato)
                LblSelezionare.Text = "Selezionare la tipologia da impostare al file appena scelto.";
            else
                LblSelezionare.Text = "Selezionare la tipologia da impostare ai file appena scelti.";

            //Scorro i tipi di file possibili
            foreach (FileAttestazione.TipoFileAllegato Tipo in Enum.GetValues(typeof(FileAttestazione.TipoFileAllegato)))
            {
                //Aggiungo al Combo
                CmbTipoFile.Items.Add(new ComboBoxItem(Tipo, Utilita.GetDescription(Tipo)));
            }
            //Imposto il tipo di file scelto in precedenza
            for (int i = 0; i < CmbTipoFile.Items.Count; i++)
            {
                // TipoDiFile is still unassigned here, so this preselects the item whose value is
                // the enum default (0), if the enum has such a member.
                if ((FileAttestazione.TipoFileAllegato)((ComboBoxItem)CmbTipoFile.Items[i]).Key == TipoDiFile)
                {
                    CmbTipoFile.SelectedItem = CmbTipoFile.Items[i];
                    break;
                }
            }
        }

        private void BtnConferma_Click(object sender, EventArgs e)
        {
            // Reads the enum value back from the Key of the selected ComboBoxItem before closing,
            // so PermettiSceltaTipoFile can return it.
            TipoDiFile = (FileAttestazione.TipoFileAllegato)((ComboBoxItem)CmbTipoFile.SelectedItem).Key;
            Close();
        }
    }
}
