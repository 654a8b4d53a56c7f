using System;
using System.Drawing;
using System.Windows.Forms;

namespace Utilities.UI
{
    /// <summary>
    /// Finestrella di attesa mostrata durante le consultazioni dei registri: non modale, sopra la
    /// finestra che la apre; con Annullabile ha un tasto che imposta Cancelled.
    /// </summary>
    public class SimpleWait : Form
    {
        public bool Cancelled { get; private set; }

        private SimpleWait(string Messaggio, bool Annullabile)
        {
            FormBorderStyle = FormBorderStyle.FixedDialog;
            ControlBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            ClientSize = new Size(380, Annullabile ? 120 : 90);
            Text = "Attendere prego";
            Controls.Add(new Label { Text = Messaggio, Dock = DockStyle.Fill, TextAlign = ContentAlignment.MiddleCenter });
            if (Annullabile)
            {
                Button Annulla = new Button { Text = "Annulla", Dock = DockStyle.Bottom };
                Annulla.Click += (s, e) => { Cancelled = true; Annulla.Enabled = false; };
                Controls.Add(Annulla);
            }
        }

        public static SimpleWait startWaitingForm(Form Chiamante, string Messaggio, bool Annullabile = false)
        {
            SimpleWait Attesa = new SimpleWait(Messaggio, Annullabile);
            if (Chiamante != null && Chiamante.Visible)
            {
                Attesa.StartPosition = FormStartPosition.Manual;
                Attesa.Location = new Point(Chiamante.Left + (Chiamante.Width - Attesa.Width) / 2, Chiamante.Top + (Chiamante.Height - Attesa.Height) / 2);
                Attesa.Show(Chiamante);
            }
            else
                Attesa.Show();
            Attesa.Refresh();
            Application.DoEvents();
            return Attesa;
        }

        public static void closeWaitingForm(Form Chiamante, SimpleWait Attesa)
        {
            Application.UseWaitCursor = false;
            if (Attesa != null && !Attesa.IsDisposed)
                Attesa.Close();
            if (Chiamante != null && !Chiamante.IsDisposed && Chiamante.Visible)
                Chiamante.Activate();
        }
    }
}
