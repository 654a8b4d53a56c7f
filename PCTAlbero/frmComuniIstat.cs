/*
 * Lets the user search a list of towns by name and pick one, exposing its ISTAT code. Typing in
 * the filter box restarts a 350 ms timer, so the name filter is applied once typing pauses. A
 * selection hidden by the new filter is cleared. Importa stores the selected town in ComuneScelto
 * and closes the form, and Annulla clears it.
 */
#region Using directives

using System;
using System.Windows.Forms;
using BrightIdeasSoftware;
using PCTAlbero;
using System.Linq;
using Utilities;
#endregion

namespace PCTAlbero
{
    public partial class frmComuniIstat : Form
    {
        /// <summary>
        /// Read by the caller after the form closes; null after Annulla.
        /// </summary>
        public ComuneIstat ComuneScelto;

        public frmComuniIstat()
        {
            InitializeComponent();
            
            Utilita.CaricaOlv(FLV_Comuni, VarUtilities.ComuniIstat, false);
            FLV_Comuni.Sort(ColNome, SortOrder.Ascending);
        }

        private void btnAnnulla_Click(object sender, EventArgs e)
        {
            ComuneScelto = null;
            Close();
        }

        private void FLV_Comuni_SelectionChanged(object sender, EventArgs e)
        {
            // Import and code display need exactly one selected row.
            bool comuneSelezionato = FLV_Comuni.SelectedObjects.Count == 1;

            btnImporta.Enabled = comuneSelezionato;
            txtCodice.Text = comuneSelezionato
                                ? (FLV_Comuni.SelectedObject as ComuneIstat).CodiceIstat
                                : "";
        }

        private void btnImporta_Click(object sender, EventArgs e)
        {
            ComuneScelto = FLV_Comuni.SelectedObject as ComuneIstat;
            Close();
        }

        private void txtFiltro_TextChanged(object sender, EventArgs e)
        {
            // Each keystroke restarts the countdown, so the filter runs once, after 350 ms without
            // typing.
            if (TimerFiltro.Enabled)
            {
                TimerFiltro.Stop();
            }
            TimerFiltro.Start();

        }

        private void TimerFiltro_Tick(object sender, EventArgs e)
        {
            // Stopping first makes each pause produce a single filter pass.
            TimerFiltro.Stop();
            if (txtFiltro.Text.Length == 0)
            {
                FLV_Comuni.ModelFilter = null;
                return;
            }

            // Remembers the selected town by ID so it can be checked against the filtered rows.
            long? IDComuneSelezionato = FLV_Comuni.SelectedObjects.Count == 1
                                      ? ((ComuneIstat)FLV_Comuni.SelectedObject).ID
                                      : (long?)null;

            // Case-insensitive substring match on the trimmed text, so "ros" matches any name
            // containing "ROS".
            FLV_Comuni.ModelFilter = new ModelFilter(x => ((ComuneIstat)x).Nome.ToLower().Contains(txtFiltro.Text.Trim().ToLower()));
            if (IDComuneSelezionato.HasValue)
            {
                bool visibile = false;
                foreach(ComuneIstat comune in FLV_Comuni.FilteredObjects){
                    if(comune.ID == IDComuneSelezionato.Value){
                        visibile = true;
                        break;
                    }
                }
                if(!visibile){
                    // Drops a selection the filter has hidden, so it cannot be imported unseen.
                    FLV_Comuni.SelectedObjects = null;
                }
            }    
        }


        private void FLV_Comuni_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (FLV_Comuni.SelectedObjects.Count == 1)
            {
                // Reuses the import path so a double-click behaves like pressing Importa.
                btnImporta.PerformClick();
            }
        }
    }
}
