// Stand-in for DevComponents DotNetBar: the text markup its controls show (<b>…</b> bold, other tags
// such as <div …/> dropped, <br/> a line break), drawn segment by segment.
using System.Collections.Generic;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

[assembly: System.Runtime.CompilerServices.InternalsVisibleTo("DevComponents.AdvTree")]

namespace DevComponents.DotNetBar
{
    internal static class Markup
    {
        static readonly Regex Tag = new Regex(@"<\s*(/?)\s*(\w+)[^>]*>");
        const TextFormatFlags Flags = TextFormatFlags.NoPadding | TextFormatFlags.SingleLine | TextFormatFlags.NoPrefix;

        /// <summary>Lines of (text, bold) segments.</summary>
        public static List<List<KeyValuePair<string, bool>>> Parse(string text)
        {
            var lines = new List<List<KeyValuePair<string, bool>>> { new List<KeyValuePair<string, bool>>() };
            if (string.IsNullOrEmpty(text)) return lines;
            bool bold = false;
            int pos = 0;
            foreach (Match m in Tag.Matches(text))
            {
                Add(lines, text.Substring(pos, m.Index - pos), bold);
                string name = m.Groups[2].Value.ToLowerInvariant();
                if (name == "b") bold = m.Groups[1].Value != "/";
                else if (name == "br") lines.Add(new List<KeyValuePair<string, bool>>());
                pos = m.Index + m.Length;
            }
            Add(lines, text.Substring(pos), bold);
            return lines;
        }

        static void Add(List<List<KeyValuePair<string, bool>>> lines, string s, bool bold)
        {
            string[] parts = WebUtility.HtmlDecode(s).Replace("\r\n", "\n").Split('\n');
            for (int i = 0; i < parts.Length; i++)
            {
                if (i > 0) lines.Add(new List<KeyValuePair<string, bool>>());
                if (parts[i].Length > 0) lines[lines.Count - 1].Add(new KeyValuePair<string, bool>(parts[i], bold));
            }
        }

        public static string PlainText(string text)
        {
            var sb = new System.Text.StringBuilder();
            foreach (var line in Parse(text))
            {
                if (sb.Length > 0) sb.Append('\n');
                foreach (var seg in line) sb.Append(seg.Key);
            }
            return sb.ToString();
        }

        /// <summary>Width of a segment, its trailing spaces included (measuring drops them).</summary>
        static int Width(string s, Font f)
        {
            if (s.Length == 0 || !char.IsWhiteSpace(s[s.Length - 1])) return TextRenderer.MeasureText(s, f, Size.Empty, Flags).Width;
            return TextRenderer.MeasureText(s + ".", f, Size.Empty, Flags).Width - TextRenderer.MeasureText(".", f, Size.Empty, Flags).Width;
        }

        public static Size Measure(string text, Font font)
        {
            int w = 0, h = 0;
            using (var boldFont = new Font(font, FontStyle.Bold))
                foreach (var line in Parse(text))
                {
                    int lw = 0;
                    foreach (var seg in line) lw += Width(seg.Key, seg.Value ? boldFont : font);
                    w = System.Math.Max(w, lw);
                    h += font.Height;
                }
            return new Size(w, h);
        }

        static readonly Regex DivAlign = new Regex(@"<div[^>]*align\s*=\s*""(\w+)""", RegexOptions.IgnoreCase);

        /// <summary>Draws the text in the bounds, vertically centred, aligned as asked or as its
        /// &lt;div align="…"&gt; says.</summary>
        public static void Draw(Graphics g, string text, Font font, Color color, Rectangle bounds, StringAlignment align)
        {
            Match div = DivAlign.Match(text ?? "");
            if (div.Success)
            {
                string a = div.Groups[1].Value.ToLowerInvariant();
                align = a == "center" ? StringAlignment.Center : a == "right" ? StringAlignment.Far : StringAlignment.Near;
            }
            var lines = Parse(text);
            int y = bounds.Top + (bounds.Height - lines.Count * font.Height) / 2;
            using (var boldFont = new Font(font, FontStyle.Bold))
                foreach (var line in lines)
                {
                    int lw = 0;
                    foreach (var seg in line) lw += Width(seg.Key, seg.Value ? boldFont : font);
                    int x = align == StringAlignment.Center ? bounds.Left + (bounds.Width - lw) / 2
                          : align == StringAlignment.Far ? bounds.Right - lw : bounds.Left;
                    foreach (var seg in line)
                    {
                        Font f = seg.Value ? boldFont : font;
                        int sw = Width(seg.Key, f);
                        TextRenderer.DrawText(g, seg.Key, f, new Rectangle(x, y, System.Math.Max(0, System.Math.Min(sw, bounds.Right - x)), font.Height), color, Flags | TextFormatFlags.EndEllipsis);
                        x += sw;
                        if (x >= bounds.Right) break;
                    }
                    y += font.Height;
                }
        }

        /// <summary>A symbol drawn on a small image (for the controls' little buttons).</summary>
        public static Image Glyph(string symbol, Color color)
        {
            var bmp = new Bitmap(12, 12);
            using (Graphics g = Graphics.FromImage(bmp))
            using (var f = new Font(FontFamily.GenericSansSerif, 11f, FontStyle.Bold, GraphicsUnit.Pixel))
            using (var b = new SolidBrush(color))
            using (var sf = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center })
                g.DrawString(symbol, f, b, new RectangleF(0, 0, 12, 12), sf);
            return bmp;
        }
    }
}
