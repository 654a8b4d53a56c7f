/*
 * Decides at startup which tutorial, if any, to offer, and asks the user through a modal dialog.
 * ShowDialogIfNecessary picks a candidate, builds the form with it, shows it, and returns whatever
 * TutorialDaAprire holds once the dialog closes. The click handlers report the user's choice by
 * leaving that field set or clearing it. Starting a generic tutorial also stores its version in
 * the database, and later runs compare against that stored version.
 */
using DevComponents.DotNetBar.Metro;
using System;
using System.Linq;
using System.Windows.Forms;
using Utilities;

namespace Tutorial {
    public partial class FormProponiTutorial : MetroForm {
        // Il tutorial da aprire dopo la chiusura della form
        public Tutorial TutorialDaAprire;

        /// <summary>
        /// When the dialog is mandatory the postpone button is hidden. Since the designer turns
        /// ControlBox off, the start button is then the only way to close the form.
        /// </summary>
        private FormProponiTutorial(Tutorial TutorialDaAprire, bool ObbligaAdAprireTutorial) : base() {
            this.InitializeComponent();

            if (ObbligaAdAprireTutorial)
                this.NascondiPulsanteNonOra();

            this.TutorialDaAprire = TutorialDaAprire;
        }

        private void NascondiPulsanteNonOra() {
            this.BtnRimandaTutorial.Visible = false;
            // Recenters the remaining button horizontally, using the outer form width.
            this.BtnAvviaTutorial.Left = this.Width / 2 - this.BtnAvviaTutorial.Width / 2;
        }

        #region Mostra la Form
        public static Tutorial ShowDialogIfNecessary() {
            Tutorial TutorialDaRitornare = null;
            bool ObbligaAdAprireTutorial = false;

            // Mostro la Form solo se non è il primo accesso
            if (!VariabiliGlobali.IsPrimoAccessoAgenda) {
                // Per prima cosa controllo se c'è il tutorial dell'udienza primo grado da lanciare
                Tutorial TutUdienzaPrimoGrado = VarUtilities.ListaTutorial.FirstOrDefault(Tut => Tut.ID == "Tutorial" && Tut.VersioneSoftware.Versione == VersioneAgenda.ReleasePubblicata.V_335);
                // The tutorial with ID "Tutorial" for release V_335 comes before every other one.
                // If it is unwatched, it is shown with no option to postpone.
                if (TutUdienzaPrimoGrado != null && !TutUdienzaPrimoGrado.Guardato) {
                    TutorialDaRitornare = TutUdienzaPrimoGrado;
                    ObbligaAdAprireTutorial = true;
                }
                else {
                    // Cerco il tutorial non guardato più recente, lo faccio partire
                    VersioneAgenda.ReleasePubblicata LastVersioneTutorialLanciata = DbUtils.GetLastVersioneTutorialAvviata();
                    // Among unwatched tutorials newer than the last version started, picks the one
                    // with the highest version. For example, if the last started version is 5 and
                    // unwatched tutorials are at 3, 6 and 8, it picks 8. Gives null if none
                    // qualifies.
                    Tutorial UltimoTutorial = VarUtilities.ListaTutorial
                        .Where(Tut => !Tut.Guardato)
                        .OrderByDescending(Tut => (short)Tut.VersioneSoftware.Versione)
                        .FirstOrDefault(Tut => (short)Tut.VersioneSoftware.Versione > (short)LastVersioneTutorialLanciata);

                    if (UltimoTutorial != null)
                        TutorialDaRitornare = UltimoTutorial;
                }

                if (TutorialDaRitornare != null) {
                    FormProponiTutorial f = new FormProponiTutorial(TutorialDaRitornare, ObbligaAdAprireTutorial);
                    f.ShowDialog();

                    // Null here means the user chose "Non ora".
                    TutorialDaRitornare = f.TutorialDaAprire;
                }
            }

            return TutorialDaRitornare;
        }
        #endregion

        #region Events
        private void BtnRimandaTutorial_Click(object sender, EventArgs e) {
            this.TutorialDaAprire = null;
            this.Close();
        }

        private void BtnAvviaTutorial_Click(object sender, EventArgs e) {
            // Aggiorno la versione se il tutorial è generico (non è il tutorial delle udienze)
            if (this.TutorialDaAprire != null && this.TutorialDaAprire.ID != "Tutorial") {
                VersioneAgenda.ReleasePubblicata LastVersioneTutorialLanciata = DbUtils.GetLastVersioneTutorialAvviata();
                if ((short)this.TutorialDaAprire.VersioneSoftware.Versione > (short)LastVersioneTutorialLanciata)
                    DbUtils.SetLastVersioneTutorialAvviata(this.TutorialDaAprire.VersioneSoftware);
            }
            this.Close();
        }
        #endregion
    }
}
