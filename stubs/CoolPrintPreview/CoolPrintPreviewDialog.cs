// Stand-in for CoolPrintPreview.CoolPrintPreviewDialog (CoolPrintPreview library): a window that
// shows the pages of a PrintDocument, page by page with zoom, and prints it. The pages are drawn on
// A4 bitmaps by the document's own printing code, so the preview works with no printer installed
// (Mono's PrintPreviewControl needs one).
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.Reflection;
using System.Windows.Forms;

namespace CoolPrintPreview
{
    public class CoolPrintPreviewDialog : Form
    {
        // A4 in hundredths of an inch, with one-inch margins (the units of printing code).
        private static readonly Rectangle Pagina = new Rectangle(0, 0, 827, 1169);
        private static readonly Rectangle Margini = new Rectangle(100, 100, 627, 969);
        private readonly List<Image> pagine = new List<Image>();
        private readonly Panel sfondo = new Panel { Dock = DockStyle.Fill, AutoScroll = true, BackColor = Color.Gray };
        private readonly PictureBox foglio = new PictureBox { SizeMode = PictureBoxSizeMode.Zoom, BackColor = Color.White };
        private readonly ToolStripLabel numero = new ToolStripLabel();
        private int corrente;
        private float zoom;

        public CoolPrintPreviewDialog() : this(null) { }

        public CoolPrintPreviewDialog(Control parentForm) : this(parentForm, FormWindowState.Normal) { }

        public CoolPrintPreviewDialog(Control parentForm, FormWindowState windowState)
        {
            Text = "Anteprima di stampa";
            Size = new Size(800, 700);
            StartPosition = parentForm == null ? FormStartPosition.CenterScreen : FormStartPosition.CenterParent;
            WindowState = windowState;
            ShowInTaskbar = false;
            ToolStrip barra = new ToolStrip { Dock = DockStyle.Top, GripStyle = ToolStripGripStyle.Hidden };
            barra.Items.Add(new ToolStripButton("Stampa", null, (s, e) => Stampa()));
            barra.Items.Add(new ToolStripSeparator());
            barra.Items.Add(new ToolStripButton("<", null, (s, e) => Mostra(corrente - 1)) { ToolTipText = "Pagina precedente" });
            barra.Items.Add(numero);
            barra.Items.Add(new ToolStripButton(">", null, (s, e) => Mostra(corrente + 1)) { ToolTipText = "Pagina successiva" });
            barra.Items.Add(new ToolStripSeparator());
            barra.Items.Add(new ToolStripButton("Zoom +", null, (s, e) => { zoom = (zoom == 0 ? Adatta() : zoom) * 1.25f; Mostra(corrente); }));
            barra.Items.Add(new ToolStripButton("Zoom -", null, (s, e) => { zoom = (zoom == 0 ? Adatta() : zoom) / 1.25f; Mostra(corrente); }));
            barra.Items.Add(new ToolStripButton("Pagina intera", null, (s, e) => { zoom = 0; Mostra(corrente); }));
            barra.Items.Add(new ToolStripSeparator());
            barra.Items.Add(new ToolStripButton("Chiudi", null, (s, e) => Close()));
            sfondo.Controls.Add(foglio);
            sfondo.Resize += (s, e) => Mostra(corrente);
            Controls.Add(sfondo);
            Controls.Add(barra);
        }

        public PrintDocument Document { get; set; }

        protected override void OnShown(EventArgs e)
        {
            base.OnShown(e);
            GeneraPagine();
            Mostra(0);
        }

        /// <summary>Runs the document's BeginPrint, PrintPage (while HasMorePages) and EndPrint on page bitmaps.</summary>
        private void GeneraPagine()
        {
            pagine.Clear();
            if (Document == null) return;
            Evento("OnBeginPrint", new PrintEventArgs());
            PrintPageEventArgs args;
            do
            {
                // Every page is an A4 bitmap at 100 dpi with one-inch margins, whatever paper size
                // and margins the document's page settings give. A real print preview lays pages
                // out from the document's own page settings.
                Bitmap foglioPagina = new Bitmap(Pagina.Width, Pagina.Height);
                foglioPagina.SetResolution(100, 100);
                using (Graphics g = Graphics.FromImage(foglioPagina))
                {
                    g.Clear(Color.White);
                    g.PageUnit = GraphicsUnit.Display;
                    args = new PrintPageEventArgs(g, Margini, Pagina, Document.DefaultPageSettings);
                    Evento("OnPrintPage", args);
                }
                // A page whose PrintPage handler sets Cancel is dropped, and no further pages are
                // generated.
                if (!args.Cancel) pagine.Add(foglioPagina);
            } while (args.HasMorePages && !args.Cancel);
            Evento("OnEndPrint", new PrintEventArgs());
        }

        private void Evento(string metodo, EventArgs args)
        {
            try
            {
                typeof(PrintDocument).GetMethod(metodo, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(Document, new object[] { args });
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        private float Adatta()
        {
            return Math.Max(0.05f, (sfondo.ClientSize.Height - 20) / (float)Pagina.Height);
        }

        private void Mostra(int indice)
        {
            if (pagine.Count == 0) return;
            corrente = Math.Max(0, Math.Min(indice, pagine.Count - 1));
            foglio.Image = pagine[corrente];
            float z = zoom == 0 ? Adatta() : zoom;
            Size dimensione = new Size((int)(Pagina.Width * z), (int)(Pagina.Height * z));
            foglio.Bounds = new Rectangle(new Point(Math.Max(10, (sfondo.ClientSize.Width - dimensione.Width) / 2) + sfondo.AutoScrollPosition.X, 10 + sfondo.AutoScrollPosition.Y), dimensione);
            numero.Text = "Pagina " + (corrente + 1) + " di " + pagine.Count;
        }

        /// <summary>Prints the document on the printer the user picks.</summary>
        private void Stampa()
        {
            if (Document == null) return;
            using (PrintDialog dialogo = new PrintDialog { Document = Document, UseEXDialog = true })
                if (dialogo.ShowDialog(this) == DialogResult.OK)
                    Document.Print();
        }
    }
}
