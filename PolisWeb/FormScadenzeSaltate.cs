using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Utilities;
using static PolisWeb.VarPolisWeb;
using Utilities.UI;

namespace PolisWeb
{
    public partial class FormScadenzeSaltate : Form
    {
        
        /// <summary>
        /// Fixed ids stand for each column in the saved layout, independent of the order the
        /// columns are shown in.
        /// </summary>
        private Dictionary<ColumnHeader, short> IdColonneLv;

        public FormScadenzeSaltate(IEnumerable<ScadenzaDB> ScadenzeSaltate)
        {
            InitializeComponent();
            this.FlvScadenze.SetObjects(ScadenzeSaltate);
            // Must run before SetLayout, which is passed IdColonneLv; called later, SetLayout
            // would receive null.
            InizializzaListViewLayout();
            LayoutListView.SetLayout(LayoutListView.Liste.Pol_FormScadenzeSaltate, this.FlvScadenze, IdColonneLv);
            // The newest-first default applies only when no sort was saved, so it never overrides
            // the user's stored choice.
            if (!LayoutListView.HasSortingLayout(LayoutListView.Liste.Pol_FormScadenzeSaltate))
                this.FlvScadenze.Sort(this.ColData, SortOrder.Descending);
        }

        private void InizializzaListViewLayout()
        {
            IdColonneLv = new Dictionary<ColumnHeader, short>()
            {
                { ColData, 0 },
                { ColNumRuolo, 1 },
                { ColDescrizione, 2 },
                { ColGiudice, 3 },
                { ColRegistro, 4 },
                { ColUfficio, 5 }
            };
        }

        private void ScadenzeSaltate_FormClosing(object sender, FormClosingEventArgs e)
        {
            LayoutListView.SaveLayout(LayoutListView.Liste.Pol_FormScadenzeSaltate, this.FlvScadenze,  this.IdColonneLv);
        }

        private void btnChiudi_Click(object sender, EventArgs e)
        {
            this.Close();
        }

        private void btnPreview_Click(object sender, EventArgs e)
        {
            this.ListViewPrinter.PrintPreview();
        }

        private void btnStampa_Click(object sender, EventArgs e)
        {
            FormStampaLista.ShowDialogPrintList(this.FlvScadenze, "Scadenze", "Elenco scadenze", "Agenda Legale Elettronica - " + DateTime.Now.ToString());
        }


    }

}
