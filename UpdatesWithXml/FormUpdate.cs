using System;
using System.Windows.Forms;

namespace UpdatesWithXml
{
    public partial class FormUpdate
    {
        public FormUpdate()
        {
            InitializeComponent();
            // The form is shown before the update starts so progress is visible. The update runs
            // to completion before the constructor returns.
            Show();
            this.Cursor = Cursors.WaitCursor;
            MD_Main.AvviaAggiornamento(this);
            this.Cursor = Cursors.Default;
        }

        // Metodo per centrare la scritta nella barra del titolo
        private void CentraTitoloForm()
        {
            System.Drawing.Graphics g = CreateGraphics();

            // Ottiene la metà della larghezza del form
            double formWidthComp = Width / 2d;

            // Ottiene la metà della larghezza della scritta da centrare
            double txtWidthComp = g.MeasureString(Text.Trim(), Font).Width / 2f;

            // Ottiene la larghezza di un carattere spaziatore
            double spaceWidthComp = g.MeasureString(" ", Font).Width;

            string txtToAdd = " ";

            double tempTotal = 0;

            for (tempTotal = 0d; tempTotal + spaceWidthComp < (formWidthComp - txtWidthComp); tempTotal += spaceWidthComp)
            {
                txtToAdd += " ";
            }

            // Aggiornamento del testo con la scritta centrata
            Text = txtToAdd + Text.Trim();
        }

        public void Aggiorna(int Percentuale, string DescrizioneFase)
        {
            // Percentuale must lie within the bar's default 0 to 100 range, otherwise the setter
            // throws.
            ProgressBar.Value = Percentuale;
            ProgressBar.Update();
            ProgressBar.Refresh();
            LblFaseCorrente.Text = DescrizioneFase;
            LblFaseCorrente.Refresh();
            // The update runs on this UI thread, so pending messages are pumped here to keep the
            // window painted.
            Application.DoEvents();
            Refresh();
        }
    }
}
