// Stand-in for LiveSwitch.TextControl.Editor (LiveSwitch HTML editor control): an HTML document
// whose body the user edits as text in a RichTextBox (Mono has no working WebBrowser). The document
// given is kept as is until the user edits the text; then the body is rewritten from the text.
using System;
using System.Drawing;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;

namespace LiveSwitch.TextControl
{
    public enum FontSize { NA = 0, One, Two, Three, Four, Five, Six, Seven }

    /// <summary>The editor's document, as far as the program writes into it.</summary>
    public class EditorDocument
    {
        private readonly Editor editor;
        internal EditorDocument(Editor editor) { this.editor = editor; }

        /// <summary>Writing into the loaded document replaces it, as document.write does.</summary>
        public void Write(string text) { editor.DocumentText = text ?? ""; }
    }

    public class Editor : UserControl
    {
        private static readonly Regex Corpo = new Regex(@"(<body[^>]*>)(.*)(</body>)", RegexOptions.IgnoreCase | RegexOptions.Singleline);
        private static readonly float[] Punti = { 10f, 7.5f, 10f, 12f, 13.5f, 18f, 24f, 36f };
        private readonly RichTextBox testo = new RichTextBox { Dock = DockStyle.Fill, BorderStyle = BorderStyle.None, DetectUrls = false };
        private string documento = "<html><body></body></html>";
        private bool caricando;
        private bool modificato;
        private FontSize dimensione = FontSize.Three;

        public Editor()
        {
            Controls.Add(testo);
            testo.TextChanged += (s, e) => { if (!caricando) modificato = true; };
        }

        /// <summary>The control the user types in (the real editor's WebBrowser).</summary>
        public Control WebBrowser { get { return testo; } }

        public EditorDocument Document { get { return new EditorDocument(this); } }

        /// <summary>The whole HTML document. Null (as the designer writes) leaves it unchanged.</summary>
        public string DocumentText
        {
            get
            {
                if (modificato)
                {
                    documento = SostituisciCorpo(documento, HtmlDaTesto(testo.Text));
                    modificato = false;
                }
                return documento;
            }
            set
            {
                if (value == null) return;
                documento = value;
                caricando = true;
                testo.Text = TestoDaHtml(CorpoDi(value));
                caricando = false;
                modificato = false;
            }
        }

        public string Html
        {
            get { return DocumentText; }
            set { DocumentText = value; }
        }

        /// <summary>The inner HTML of the body.</summary>
        public string BodyHtml
        {
            get { return CorpoDi(DocumentText); }
            set { if (value != null) DocumentText = SostituisciCorpo(DocumentText, value); }
        }

        /// <summary>The text of the body.</summary>
        public string BodyText
        {
            get { return testo.Text; }
            set { if (value != null) BodyHtml = HtmlDaTesto(value); }
        }

        public Color BodyBackgroundColor { get; set; } = Color.White;

        public Color EditorBackColor
        {
            get { return testo.BackColor; }
            set { testo.BackColor = value; }
        }

        public Color EditorForeColor
        {
            get { return testo.ForeColor; }
            set { testo.ForeColor = value; }
        }

        public FontSize FontSize
        {
            get { return dimensione; }
            set
            {
                dimensione = value;
                testo.Font = new Font(testo.Font.FontFamily, Punti[(int)value]);
            }
        }

        private static string CorpoDi(string html)
        {
            Match m = Corpo.Match(html ?? "");
            return m.Success ? m.Groups[2].Value : html ?? "";
        }

        private static string SostituisciCorpo(string html, string corpo)
        {
            if (!Corpo.IsMatch(html ?? "")) return "<html><body>" + corpo + "</body></html>";
            return Corpo.Replace(html, m => m.Groups[1].Value + corpo + m.Groups[3].Value, 1);
        }

        private static string TestoDaHtml(string html)
        {
            string s = Regex.Replace(html, @"\s+", " ");
            s = Regex.Replace(s, @"<(head|style|script)[^>]*>.*?</\1>", "", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<br\s*/?>|</p>|</div>|</li>|</tr>|</h\d>", "\n", RegexOptions.IgnoreCase);
            s = Regex.Replace(s, @"<[^>]*>", "");
            s = Regex.Replace(s, @" *\n *", "\n");
            return WebUtility.HtmlDecode(s).Trim();
        }

        private static string HtmlDaTesto(string text)
        {
            return WebUtility.HtmlEncode(text ?? "").Replace("\r\n", "\n").Replace("\n", "<br>");
        }
    }
}
