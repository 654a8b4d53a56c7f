// Stand-in for BrightIdeasSoftware.ListViewPrinter (ObjectListView library): a PrintDocument that
// prints the rows of a ListView as a table, with a page header and the column titles; its preview
// is the CoolPrintPreview stand-in's.
using System;
using System.Drawing;
using System.Drawing.Printing;
using System.Linq;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>How a block of the printout is written.</summary>
    public class BlockFormat
    {
        public Font Font { get; set; }
        public Color TextColor { get; set; } = Color.Black;
        public bool CanWrap { get; set; }
    }

    public class ListViewPrinter : PrintDocument
    {
        private int riga;

        public ListView ListView { get; set; }
        public string Header { get; set; }
        public string Footer { get; set; }
        public BlockFormat HeaderFormat { get; set; } = new BlockFormat { Font = new Font("Verdana", 24F) };
        public BlockFormat FooterFormat { get; set; } = new BlockFormat { Font = new Font("Verdana", 10F, FontStyle.Italic) };
        public BlockFormat ListHeaderFormat { get; set; } = new BlockFormat { Font = new Font("Verdana", 12F) };
        public BlockFormat GroupHeaderFormat { get; set; } = new BlockFormat { Font = new Font("Verdana", 10F, FontStyle.Bold) };
        public BlockFormat CellFormat { get; set; } = new BlockFormat { Font = new Font("Microsoft Sans Serif", 9F) };

        public void PrintPreview()
        {
            using (CoolPrintPreview.CoolPrintPreviewDialog anteprima = new CoolPrintPreview.CoolPrintPreviewDialog(ListView, FormWindowState.Maximized))
            {
                anteprima.Document = this;
                anteprima.ShowDialog();
            }
        }

        protected override void OnBeginPrint(PrintEventArgs e)
        {
            base.OnBeginPrint(e);
            riga = 0;
        }

        protected override void OnPrintPage(PrintPageEventArgs e)
        {
            base.OnPrintPage(e);
            Rectangle area = e.MarginBounds;
            float y = area.Top;
            // This stub draws the header and the footer in black whatever TextColor their formats
            // hold, never uses GroupHeaderFormat and prints no groups, unlike ObjectListView's
            // printer, which uses each format's colour and prints group headers.
            if (!string.IsNullOrEmpty(Header))
            {
                e.Graphics.DrawString(Header, HeaderFormat.Font, Brushes.Black, area.Left, y);
                y += HeaderFormat.Font.GetHeight(e.Graphics) + 10;
            }
            ColumnHeader[] colonne = ListView == null ? new ColumnHeader[0] : ListView.Columns.Cast<ColumnHeader>().OrderBy(c => c.DisplayIndex).ToArray();
            float scala = Math.Min(1f, area.Width / (float)Math.Max(1, colonne.Sum(c => c.Width)));
            y = Riga(e.Graphics, colonne.Select(c => c.Text).ToArray(), colonne, scala, area.Left, y, ListHeaderFormat);
            e.Graphics.DrawLine(Pens.Black, area.Left, y, area.Right, y);
            while (ListView != null && riga < ListView.Items.Count && y < area.Bottom - CellFormat.Font.GetHeight(e.Graphics) * 3)
            {
                ListViewItem item = ListView.Items[riga++];
                y = Riga(e.Graphics, colonne.Select(c => c.Index < item.SubItems.Count ? item.SubItems[c.Index].Text : "").ToArray(), colonne, scala, area.Left, y, CellFormat);
            }
            if (!string.IsNullOrEmpty(Footer))
                e.Graphics.DrawString(Footer, FooterFormat.Font, Brushes.Black, area.Left, area.Bottom);
            e.HasMorePages = ListView != null && riga < ListView.Items.Count;
        }

        private static float Riga(Graphics g, string[] testi, ColumnHeader[] colonne, float scala, float x, float y, BlockFormat formato)
        {
            float altezza = formato.Font.GetHeight(g);
            for (int i = 0; i < testi.Length; i++)
            {
                float larghezza = colonne[i].Width * scala;
                StringFormat sf = new StringFormat { Trimming = StringTrimming.EllipsisCharacter };
                if (!formato.CanWrap) sf.FormatFlags = StringFormatFlags.NoWrap;
                SizeF misura = g.MeasureString(testi[i], formato.Font, (int)larghezza, sf);
                RectangleF cella = new RectangleF(x, y, larghezza, formato.CanWrap ? misura.Height : altezza);
                g.SetClip(cella);
                using (Brush pennello = new SolidBrush(formato.TextColor))
                    g.DrawString(testi[i], formato.Font, pennello, cella, sf);
                g.ResetClip();
                altezza = Math.Max(altezza, cella.Height);
                x += larghezza;
            }
            return y + altezza + 2;
        }
    }
}
