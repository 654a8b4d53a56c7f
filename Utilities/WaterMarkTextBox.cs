/*
 * A TextBox that, while it is empty, unfocused and has a non-empty WaterMarkText, draws that text
 * in WaterMarkColor over its client area. The watermark is drawn after each WM_PAINT message and
 * in OnPaint. Changes to the text, the focus or either property invalidate the control, so the
 * watermark appears or vanishes at once.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace Utilities
{
    /// <summary>TextBox che, vuota e senza fuoco, mostra un testo guida (WaterMarkText) nel colore WaterMarkColor.</summary>
    public class WaterMarkTextBox : TextBox
    {
        private string _WaterMarkText = "";
        private Color _WaterMarkColor = Color.Gray;

        public string WaterMarkText
        {
            get { return _WaterMarkText; }
            // Null is stored as "", so MostraWaterMark can read Length safely; an empty text turns
            // the watermark off.
            set { _WaterMarkText = value ?? ""; Invalidate(); }
        }

        public Color WaterMarkColor
        {
            get { return _WaterMarkColor; }
            set { _WaterMarkColor = value; Invalidate(); }
        }

        private bool MostraWaterMark { get { return TextLength == 0 && !Focused && _WaterMarkText.Length > 0; } }

        protected override void WndProc(ref Message m)
        {
            // The native TextBox paints first, so the watermark drawn next lands on top instead of
            // being painted over.
            base.WndProc(ref m);
            const int WM_PAINT = 0x000F;
            if (m.Msg == WM_PAINT && MostraWaterMark)
                using (Graphics g = CreateGraphics())
                    DisegnaWaterMark(g);
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            if (MostraWaterMark) DisegnaWaterMark(e.Graphics);
        }

        private void DisegnaWaterMark(Graphics g)
        {
            // The text area is inset one pixel on each side, and BackColor fills behind the text;
            // a text too long for the width ends in an ellipsis.
            TextRenderer.DrawText(g, _WaterMarkText, Font, new Rectangle(1, 1, ClientSize.Width - 2, ClientSize.Height - 2),
                _WaterMarkColor, BackColor, TextFormatFlags.Left | TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis);
        }

        /// <summary>
        /// Each of these events can change the result of MostraWaterMark, so the control is
        /// repainted.
        /// </summary>
        protected override void OnTextChanged(EventArgs e) { base.OnTextChanged(e); Invalidate(); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }
    }
}
