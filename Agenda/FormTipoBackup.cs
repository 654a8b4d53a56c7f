/*
 * Modal dialog that asks which backup to run and returns it through ChiediTipoBackup. The two
 * radio buttons have AutoCheck off, so the click handlers set both states by hand, keeping exactly
 * one checked. The highlighted panel follows from that state. The chosen type is stored in
 * TipoDiBackupScelto before Close, and the caller reads it after ShowDialog returns.
 */
using Utilities;
using System;
using System.Windows.Forms;

namespace Agenda
{
    public partial class FormTipoBackup : System.Windows.Forms.Form
    {
        public enum TipologiaBackupScelta
        {
            Completo = 0,
            Incrementale = 1,
            Annullato=2
        }

        /// <summary>
        /// Starts as Completo (0) until a button handler assigns it; Annulla sets Annullato.
        /// </summary>
        public FormTipoBackup.TipologiaBackupScelta TipoDiBackupScelto { get; set; }

        public FormTipoBackup()
        {
            InitializeComponent();
            this.StartPosition = FormStartPosition.CenterParent;
        }

        /// <summary>
        /// Called only from the incremental button's CheckedChanged; that is enough because the
        /// click handlers keep the two states opposite. The selected panel turns white (255) and
        /// the other light grey (240).
        /// </summary>
        private void AccendiPannelloBackupSelezionato()
        {
            if (RbBackupIncrementale.Checked)
            {
                pnlIncrementale.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
                pnlCompleto.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);
            }
            else
            {
                pnlCompleto.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
                pnlIncrementale.BackColor = System.Drawing.Color.FromArgb(240, 240, 240);

            }
        }



        private void BtnAnnulla_Click(object sender, EventArgs e)
        {
            this.TipoDiBackupScelto = TipologiaBackupScelta.Annullato;
            Close();
        }

        /// <summary>
        /// If neither button were checked, the property would keep its previous value.
        /// </summary>
        private void BtnConferma_Click(object sender, EventArgs e)
        {
            if (RbBackupCompleto.Checked) { this.TipoDiBackupScelto = TipologiaBackupScelta.Completo; }
            else if (RbBackupIncrementale.Checked) { this.TipoDiBackupScelto = TipologiaBackupScelta.Incrementale; }

            Close();
        }

        /// <summary>
        /// ShowDialog blocks until a button handler calls Close, so the property already holds the
        /// choice when it is returned.
        /// </summary>
        public static TipologiaBackupScelta ChiediTipoBackup()
        {
            FormTipoBackup FormSelezione = new FormTipoBackup();
            FormSelezione.ShowDialog();
            return FormSelezione.TipoDiBackupScelto;

        }

        private void FormTipoBackup_Load(object sender, EventArgs e)
        {
        }

        /// <summary>
        /// With AutoCheck off, clicking does not change the state, so the handler sets it and
        /// clears the other button.
        /// </summary>
        private void RbBackupCompleto_Click(object sender, EventArgs e)
        {
            RbBackupCompleto.Checked = true;
            RbBackupIncrementale.Checked = !RbBackupCompleto.Checked;

        }

        private void RbBackupIncrementale_Click(object sender, EventArgs e)
        {
            RbBackupIncrementale.Checked = true;
            RbBackupCompleto.Checked = !RbBackupIncrementale.Checked;

        }

        /// <summary>
        /// Runs after Load, so the dialog always opens with the incremental option selected,
        /// whatever the designer set.
        /// </summary>
        private void FormTipoBackup_Shown(object sender, EventArgs e)
        {
            this.RbBackupIncrementale.Checked = true;
            this.RbBackupCompleto.Checked = false;


        }

        private void RbBackupIncrementale_CheckedChanged(object sender, EventArgs e)
        {
            AccendiPannelloBackupSelezionato();
        }
    }
}
