/*
 * Handles tab switching and two toolbar buttons on the main form. A tab change reloads the query
 * list and the current query only when the user moves between the Cassazione tabs and the generic
 * tabs. The field tipoInterrogazione records which group was last selected. The toolbar handlers
 * open modal dialogs and act once they close, either opening a case or re-checking the saved
 * query.
 */
using System;
using System.Windows.Forms;
using BrightIdeasSoftware;
using Utilities;
using PolisWeb.Interrogazioni;

namespace PolisWeb
{
    /// <summary>
    /// FormPolisWeb: principale
    /// </summary>
    public partial class formPolisWeb :Form
    {
        /// <summary>
        /// Group of the last selected tab, compared on each tab change to decide whether a reload
        /// is needed.
        /// </summary>
        private enum TipiInterrogazione
        {
            Generico, Cassazione
        }

        #region adatta dimensioni e risposta a modifiche

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void TabServices_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Reload only on crossing groups: e.g. Agenda to Cassazione while the state is
            // Generico. Tabs in neither list never reload but still set Generico.
            bool aggiorna = false;
            if (tabServices.SelectedTab == tabCassazione || tabServices.SelectedTab == tabCassazioneRicorsi)
            {
                if (tipoInterrogazione == TipiInterrogazione.Generico)
                {
                    aggiorna = true;
                }
            }
            if (tabServices.SelectedTab == tabAgenda || tabServices.SelectedTab == tabRicercaScadenze || tabServices.SelectedTab == tabFascicolo || tabServices.SelectedTab == tabArchivio)
            {
                if (tipoInterrogazione == TipiInterrogazione.Cassazione)
                {
                    aggiorna = true;
                }
            }
            if (aggiorna)
            {
                AggiornaOlvInterrogazioni(true);
                AggiornaQueryCorrente();
            }
            // Updated after the check above, so that check compares against the previous group.
            if (tabServices.SelectedTab == tabCassazione || tabServices.SelectedTab == tabCassazioneRicorsi)
            {
                tipoInterrogazione = TipiInterrogazione.Cassazione;
            }
            else
            {
                tipoInterrogazione = TipiInterrogazione.Generico;
            }
        }

        #endregion adatta dimensioni e risposta a modifiche

        private void TsbStoricoModifiche_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            FormRiepilogoPW frm = new FormRiepilogoPW();
            this.Cursor = Cursors.Default;
            frm.ShowDialog();
            // Read once ShowDialog returns; the form is disposed only after its result is used.
            if (frm.DaFareAllaChisura.AzioneDaFare == VarUtilities.ActionToDo.ApriPratica)
            {
                ApriPraticaDelegate(frm.DaFareAllaChisura.Parametro);
            }
            frm.Dispose();
        }

        private void TsbImpostazioni_Click(object sender, EventArgs e)
        {
            this.Cursor = Cursors.WaitCursor;
            FormImpostazioni frm = new FormImpostazioni(this);
            frm.Activate();
            this.Cursor = Cursors.Default;

            frm.ShowDialog();

            // Checks the first listed query whose ID matches the saved setting; with no match the
            // checked item stays as it was.
            foreach (Polisquery polisquery in olvInterrogazioni.Objects)
            {
                if (polisquery.ID == formPolisWeb.SettingsUtente.IdPolisqueryPolisweb)
                {
                    olvInterrogazioni.CheckedObject = polisquery;
                    break;
                }
            }
            AggiornaQueryCorrente();
        }
    }
}
