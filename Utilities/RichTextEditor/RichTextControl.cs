/*
 * A user control that pairs a rich-text box with a toolbar for bold, italic, underline, alignment,
 * printing and PDF output. Printing and the PDF share one layout path: LeggiParagrafi reads the
 * text character by character into runs of equal font and colour, Impagina wraps those runs into
 * lines using a caller-supplied measuring function, and DisegnaPagina draws as many lines as fit
 * on one page through a caller-supplied drawing function. The print path measures with GDI+ and
 * keeps its progress across PrintPage events in two fields, while CreaPDF measures with PdfSharp
 * and loops over pages itself.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using PdfSharp.Drawing;
using PdfSharp.Fonts;
using PdfSharp.Pdf;

namespace RichTextEditor
{
    /// <summary>
    /// Editor di testo RTF con barra (grassetto, corsivo, sottolineato, allineamento, stampa, PDF). Stampa con
    /// PrintDocument1 e scrive il PDF (testo vero, A4) in OutputFolderPath\OutputFileNameWithoutExt.pdf.
    /// </summary>
    public class RichTextControl : UserControl
    {
        public RichTextBox rtbDoc;
        public PrintDocument PrintDocument1;
        public string OutputFolderPath { get; set; }
        public string OutputFileNameWithoutExt { get; set; }

        /// <summary>
        /// Filled in the constructor; the text box is added to Controls before this bar, so the bar
        /// docks at the top and the text box fills the space left below it.
        /// </summary>
        private readonly ToolStrip Barra = new ToolStrip();
        private readonly ToolStripButton BtnPdf;
        /// <summary>
        /// Print state across PrintPage events: the index of the next line to draw, and the wrapped
        /// lines computed on the first page of the job.
        /// </summary>
        private int PrimaRigaDaStampare;
        private List<Riga> RigheDaStampare;

        public RichTextControl()
        {
            // HideSelection false keeps the selection visible while the toolbar buttons have
            // focus.
            rtbDoc = new RichTextBox { Dock = DockStyle.Fill, AcceptsTab = true, HideSelection = false };
            PrintDocument1 = new PrintDocument();
            // Resetting here makes each print job lay out the text again, so edits made since the
            // last print are included.
            PrintDocument1.BeginPrint += (s, e) => { RigheDaStampare = null; PrimaRigaDaStampare = 0; };
            PrintDocument1.PrintPage += PrintDocument1_PrintPage;

            Barra.Items.Add(Pulsante("G", FontStyle.Bold, (s, e) => CambiaStile(FontStyle.Bold)));
            Barra.Items.Add(Pulsante("C", FontStyle.Italic, (s, e) => CambiaStile(FontStyle.Italic)));
            Barra.Items.Add(Pulsante("S", FontStyle.Underline, (s, e) => CambiaStile(FontStyle.Underline)));
            Barra.Items.Add(new ToolStripSeparator());
            Barra.Items.Add(Pulsante("Sx", FontStyle.Regular, (s, e) => rtbDoc.SelectionAlignment = HorizontalAlignment.Left));
            Barra.Items.Add(Pulsante("Centro", FontStyle.Regular, (s, e) => rtbDoc.SelectionAlignment = HorizontalAlignment.Center));
            Barra.Items.Add(Pulsante("Dx", FontStyle.Regular, (s, e) => rtbDoc.SelectionAlignment = HorizontalAlignment.Right));
            Barra.Items.Add(new ToolStripSeparator());
            Barra.Items.Add(Pulsante("Stampa", FontStyle.Regular, (s, e) => Stampa()));
            // Writes the PDF first, then passes its path to Utilita.ApriFile.
            BtnPdf = Pulsante("Crea PDF", FontStyle.Regular, (s, e) => { CreaPDF(); Utilities.Utilita.ApriFile(PathOutputFilePDF()); });
            BtnPdf.Visible = false;
            Barra.Items.Add(BtnPdf);

            Controls.Add(rtbDoc);
            Controls.Add(Barra);
            Size = new Size(400, 300);
        }

        private static ToolStripButton Pulsante(string Testo, FontStyle Stile, EventHandler Click)
        {
            ToolStripButton b = new ToolStripButton(Testo) { DisplayStyle = ToolStripItemDisplayStyle.Text };
            // The button's own font carries the style, so the G, C and S labels appear bold,
            // italic and underlined.
            b.Font = new Font(b.Font, Stile);
            b.Click += Click;
            return b;
        }

        private void CambiaStile(FontStyle Stile)
        {
            // SelectionFont is null when the selection mixes fonts; the control's font is used
            // instead, so a mixed selection becomes a single font.
            Font Attuale = rtbDoc.SelectionFont ?? rtbDoc.Font;
            // XOR toggles the style: on a bold selection, Bold ^ Bold clears bold, and on a
            // regular one it sets it.
            rtbDoc.SelectionFont = new Font(Attuale, Attuale.Style ^ Stile);
        }

        /// <summary>Mostra o nasconde il pulsante che crea il PDF.</summary>
        public void AbilitaPDF(bool Abilita)
        {
            BtnPdf.Visible = Abilita;
        }

        public string PathOutputFilePDF()
        {
            // Null parts get defaults: a folder of "Out" with no name gives Out\documento.pdf, and
            // a null folder gives a bare file name, resolved against the current directory.
            return Path.Combine(OutputFolderPath ?? "", (OutputFileNameWithoutExt ?? "documento") + ".pdf");
        }

        private void Stampa()
        {
            using (PrintDialog Dialogo = new PrintDialog { Document = PrintDocument1, UseEXDialog = true })
                if (Dialogo.ShowDialog(this) == DialogResult.OK)
                    PrintDocument1.Print();
        }

        #region Impaginazione

        /// <summary>
        /// A run of text drawn with one font and colour; a line made of these pieces, its
        /// horizontal alignment, and its height, which Impagina sets to the tallest font.
        /// </summary>
        private class Pezzo { public string Testo; public Font Carattere; public Color Colore; }
        private class Riga { public List<Pezzo> Pezzi = new List<Pezzo>(); public HorizontalAlignment Allineamento; public double Altezza; public bool FinePagina; }

        /// <summary>Il testo diviso in pezzi con lo stesso carattere, paragrafo per paragrafo.</summary>
        private List<KeyValuePair<HorizontalAlignment, List<Pezzo>>> LeggiParagrafi()
        {
            var Paragrafi = new List<KeyValuePair<HorizontalAlignment, List<Pezzo>>>();
            // Reading the formatting moves the selection one character at a time, so the user's
            // selection is saved here and restored before returning.
            int SelStart = rtbDoc.SelectionStart, SelLength = rtbDoc.SelectionLength;
            string Testo = rtbDoc.Text;
            int Inizio = 0;
            foreach (string Paragrafo in Testo.Split('\n'))
            {
                List<Pezzo> Pezzi = new List<Pezzo>();
                // The alignment is read at the paragraph's first character and applies to every
                // line the paragraph wraps into.
                rtbDoc.Select(Inizio, 0);
                HorizontalAlignment Allineamento = rtbDoc.SelectionAlignment;
                for (int i = 0; i < Paragrafo.Length; i++)
                {
                    rtbDoc.Select(Inizio + i, 1);
                    Font f = rtbDoc.SelectionFont ?? rtbDoc.Font;
                    Color c = rtbDoc.SelectionColor;
                    Pezzo Ultimo = Pezzi.LastOrDefault();
                    // Consecutive characters with the same font and colour are merged, so "ab" in
                    // one font followed by "c" in another gives two pieces.
                    if (Ultimo != null && Ultimo.Carattere.Equals(f) && Ultimo.Colore == c) Ultimo.Testo += Paragrafo[i];
                    else Pezzi.Add(new Pezzo { Testo = Paragrafo[i].ToString(), Carattere = f, Colore = c });
                }
                Paragrafi.Add(new KeyValuePair<HorizontalAlignment, List<Pezzo>>(Allineamento, Pezzi));
                // The +1 skips the '\n' removed by Split, keeping Inizio aligned with character
                // positions in the text box.
                Inizio += Paragrafo.Length + 1;
            }
            rtbDoc.Select(SelStart, SelLength);
            return Paragrafi;
        }

        /// <summary>Divide i paragrafi in righe larghe al più Larghezza, misurando con Misura (testo, carattere).</summary>
        private List<Riga> Impagina(double Larghezza, Func<string, Font, SizeF> Misura)
        {
            List<Riga> Righe = new List<Riga>();
            foreach (var Paragrafo in LeggiParagrafi())
            {
                Riga Corrente = new Riga { Allineamento = Paragrafo.Key };
                double Usata = 0;
                // Parole con lo spazio che le segue, ciascuna col suo carattere.
                foreach (Pezzo p in Paragrafo.Value)
                    foreach (string Parola in System.Text.RegularExpressions.Regex.Split(p.Testo, @"(?<=\s)"))
                    {
                        // Text ending in whitespace yields a trailing empty string from Split,
                        // which is skipped.
                        if (Parola.Length == 0) continue;
                        double w = Misura(Parola, p.Carattere).Width;
                        // Example with Larghezza 100: "Ciao " (30) and "mondo " (40) use 70, and
                        // "bello" (35) would reach 105, so it starts a new line. The Count check
                        // places a word wider than the whole area on a line of its own rather than
                        // leaving an empty line.
                        if (Usata + w > Larghezza && Corrente.Pezzi.Count > 0)
                        {
                            Righe.Add(Corrente);
                            Corrente = new Riga { Allineamento = Paragrafo.Key };
                            Usata = 0;
                        }
                        Corrente.Pezzi.Add(new Pezzo { Testo = Parola, Carattere = p.Carattere, Colore = p.Colore });
                        Usata += w;
                    }
                // Added even when empty, so a blank paragraph still takes up one line.
                Righe.Add(Corrente);
            }
            foreach (Riga r in Righe)
                r.Altezza = r.Pezzi.Count == 0 ? Misura("X", rtbDoc.Font).Height : r.Pezzi.Max(p => Misura("X", p.Carattere).Height);
            return Righe;
        }

        /// <summary>Disegna le righe da Prima in poi nell'area; restituisce la prima riga che non ci sta.</summary>
        private int DisegnaPagina(List<Riga> Righe, int Prima, RectangleF Area, Func<string, Font, SizeF> Misura, Action<string, Font, Color, double, double> Disegna)
        {
            double y = Area.Top;
            int i = Prima;
            for (; i < Righe.Count; i++)
            {
                Riga r = Righe[i];
                // The i > Prima check draws at least one line per page, so a line taller than the
                // area cannot stop the pages from advancing.
                if (y + r.Altezza > Area.Bottom && i > Prima) break;
                // Trailing whitespace is excluded from the width of the last piece only, so
                // centred and right-aligned lines are not shifted by a final space.
                double Larghezza = r.Pezzi.Sum(p => Misura(p.Testo.TrimEnd(), p.Carattere).Width + (p == r.Pezzi.Last() ? 0 : Misura(p.Testo, p.Carattere).Width - Misura(p.Testo.TrimEnd(), p.Carattere).Width));
                // Example: area width 400 and line width 100 start a centred line at Left + 150
                // and a right-aligned one at Left + 300.
                double x = Area.Left + (r.Allineamento == HorizontalAlignment.Center ? (Area.Width - Larghezza) / 2 : r.Allineamento == HorizontalAlignment.Right ? Area.Width - Larghezza : 0);
                foreach (Pezzo p in r.Pezzi)
                {
                    Disegna(p.Testo, p.Carattere, p.Colore, x, y);
                    x += Misura(p.Testo, p.Carattere).Width;
                }
                y += r.Altezza;
            }
            // The index of the first undrawn line; it equals Righe.Count once every line has been
            // drawn.
            return i;
        }

        private void PrintDocument1_PrintPage(object sender, PrintPageEventArgs e)
        {
            Graphics g = e.Graphics;
            // GenericTypographic measures without GDI+'s extra padding, so the widths added up in
            // DisegnaPagina match what DrawString draws.
            Func<string, Font, SizeF> Misura = (t, f) => g.MeasureString(t, f, PointF.Empty, StringFormat.GenericTypographic);
            if (RigheDaStampare == null) RigheDaStampare = Impagina(e.MarginBounds.Width, Misura);
            PrimaRigaDaStampare = DisegnaPagina(RigheDaStampare, PrimaRigaDaStampare, e.MarginBounds, Misura,
                (t, f, c, x, y) => { using (Brush b = new SolidBrush(c)) g.DrawString(t, f, b, (float)x, (float)y, StringFormat.GenericTypographic); });
            // Setting HasMorePages true makes PrintDocument raise PrintPage again, continuing from
            // PrimaRigaDaStampare.
            e.HasMorePages = PrimaRigaDaStampare < RigheDaStampare.Count;
        }

        #endregion

        #region PDF

        /// <summary>Scrive il testo in PathOutputFilePDF(): A4, margini di 2 cm, stessi caratteri e allineamenti.</summary>
        public void CreaPDF()
        {
            // Installs the font resolver before any XFont is created.
            RisolutoreCaratteri.Registra();
            using (PdfDocument Documento = new PdfDocument())
            {
                const double Margine = 56.7; // 2 cm in punti
                PdfPage Pagina = Documento.AddPage();
                Pagina.Size = PdfSharp.PageSize.A4;
                // An A4 page is about 595 by 842 points, so this area is about 482 by 728 points.
                RectangleF Area = new RectangleF((float)Margine, (float)Margine, (float)(Pagina.Width.Point - 2 * Margine), (float)(Pagina.Height.Point - 2 * Margine));
                // Equal Fonts share one XFont; the style is cast by its numeric value, keeping
                // only the bold, italic, underline and strikeout bits.
                Dictionary<Font, XFont> Caratteri = new Dictionary<Font, XFont>();
                Func<Font, XFont> ToXFont = f =>
                {
                    XFont x;
                    if (!Caratteri.TryGetValue(f, out x))
                        Caratteri[f] = x = new XFont(f.FontFamily.Name, f.SizeInPoints, (XFontStyleEx)(int)(f.Style & (FontStyle.Bold | FontStyle.Italic | FontStyle.Underline | FontStyle.Strikeout)));
                    return x;
                };
                XGraphics gx = XGraphics.FromPdfPage(Pagina);
                // Measures on gx, which the loop below points to the current page; the height is
                // the XFont's line height rather than the height of the text.
                Func<string, Font, SizeF> Misura = (t, f) =>
                {
                    XSize s = gx.MeasureString(t, ToXFont(f), XStringFormats.Default);
                    return new SizeF((float)s.Width, (float)ToXFont(f).GetHeight());
                };
                // The layout is measured on the first page's graphics before any page is drawn.
                List<Riga> Righe = Impagina(Area.Width, Misura);
                int Prossima = 0;
                while (true)
                {
                    // A fresh variable on each pass, so the drawing function writes to the
                    // graphics of the page being filled.
                    XGraphics g = gx;
                    Prossima = DisegnaPagina(Righe, Prossima, Area, Misura,
                        (t, f, c, x, y) => g.DrawString(t, ToXFont(f), new XSolidBrush(XColor.FromArgb(c.ToArgb())), x, y, XStringFormats.TopLeft));
                    // The page's graphics are disposed before the next page is added.
                    gx.Dispose();
                    if (Prossima >= Righe.Count) break;
                    Pagina = Documento.AddPage();
                    Pagina.Size = PdfSharp.PageSize.A4;
                    gx = XGraphics.FromPdfPage(Pagina);
                }
                // The folder is created only when one is set; otherwise the file is saved by name
                // alone.
                if (!string.IsNullOrEmpty(OutputFolderPath)) Directory.CreateDirectory(OutputFolderPath);
                Documento.Save(PathOutputFilePDF());
            }
        }

        /// <summary>
        /// I caratteri per il PDF: quelli di Windows se ci sono, altrimenti i DejaVu (Sans, Serif per i caratteri con grazie, Mono).
        /// </summary>
        private class RisolutoreCaratteri : IFontResolver
        {
            /// <summary>
            /// Searched in this order, so a Windows font file takes precedence over the DejaVu one
            /// when both exist.
            /// </summary>
            private static readonly string[] Cartelle = {
                Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Windows), "Fonts"), "/usr/share/fonts/truetype/dejavu" };

            public static void Registra()
            {
                // The resolver is a global PdfSharp setting, so an existing resolver is left in
                // place.
                if (GlobalFontSettings.FontResolver == null) GlobalFontSettings.FontResolver = new RisolutoreCaratteri();
            }

            private static string Cerca(params string[] Nomi)
            {
                foreach (string Cartella in Cartelle)
                    foreach (string Nome in Nomi)
                    {
                        string f = Path.Combine(Cartella, Nome);
                        // Tries every name in the first folder before moving to the next; returns
                        // null when no file exists anywhere.
                        if (File.Exists(f)) return f;
                    }
                return null;
            }

            public FontResolverInfo ResolveTypeface(string Famiglia, bool Grassetto, bool Corsivo)
            {
                string f = (Famiglia ?? "").ToLowerInvariant();
                // && binds tighter than ||, so "Microsoft Sans Serif" is not classed as serif,
                // while "Times New Roman" is.
                bool Serif = f.Contains("times") || f.Contains("serif") && !f.Contains("sans") || f.Contains("georgia") || f.Contains("garamond") || f.Contains("book");
                // Mono is checked first when the key is built, so "DejaVu Sans Mono" maps to mono
                // even though it contains "sans".
                bool Mono = f.Contains("courier") || f.Contains("mono") || f.Contains("consolas");
                string Suffisso = Grassetto && Corsivo ? "bi" : Grassetto ? "b" : Corsivo ? "i" : "";
                // The key has the form group|style, e.g. "serif|bi" for bold italic Times New
                // Roman; GetFont splits it back apart.
                string Nome = (Mono ? "mono" : Serif ? "serif" : "sans") + "|" + Suffisso;
                return new FontResolverInfo(Nome);
            }

            public byte[] GetFont(string Nome)
            {
                string[] p = Nome.Split('|');
                string s = p[1];
                string File_;
                if (p[0] == "serif")
                    File_ = Cerca("times" + (s == "" ? "" : s == "b" ? "bd" : s) + ".ttf", "DejaVuSerif" + DejaVu(s, "Italic") + ".ttf");
                else if (p[0] == "mono")
                    File_ = Cerca("cour" + (s == "" ? "" : s == "b" ? "bd" : s) + ".ttf", "DejaVuSansMono" + DejaVu(s, "Oblique") + ".ttf");
                else
                    File_ = Cerca("arial" + (s == "" ? "" : s == "b" ? "bd" : s) + ".ttf", "DejaVuSans" + DejaVu(s, "Oblique") + ".ttf");
                // Returns null when neither the Windows file nor the DejaVu file is found.
                return File_ == null ? null : File.ReadAllBytes(File_);
            }

            private static string DejaVu(string s, string NomeCorsivo)
            {
                // Builds the DejaVu file-name suffix: "bi" with "Oblique" gives "-BoldOblique",
                // and "" gives nothing, the regular face.
                return s == "bi" ? "-Bold" + NomeCorsivo : s == "b" ? "-Bold" : s == "i" ? "-" + NomeCorsivo : "";
            }
        }

        #endregion
    }
}
