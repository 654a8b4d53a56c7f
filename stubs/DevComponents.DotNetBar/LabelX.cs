// Stand-in for DevComponents DotNetBar: LabelX, a label that shows its text markup (<b> bold,
// other tags dropped) aligned as TextAlignment says.
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class LabelX : Control
    {
        StringAlignment textAlignment = StringAlignment.Near;

        public LabelX()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor, true);
            TabStop = false;
        }

        public ElementStyle BackgroundStyle { get; } = new ElementStyle();

        public StringAlignment TextAlignment
        {
            get { return textAlignment; }
            set { textAlignment = value; Invalidate(); }
        }

        protected override Size DefaultSize => new Size(75, 23);

        protected override void OnTextChanged(System.EventArgs e)
        {
            base.OnTextChanged(e);
            Invalidate();
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            base.OnPaint(e);
            Markup.Draw(e.Graphics, Text, Font, Enabled ? ForeColor : SystemColors.GrayText, ClientRectangle, textAlignment);
        }
    }
}
