// Stand-in for DevComponents DotNetBar: ExpandablePanel, a PanelEx with a title bar (TitleText,
// TitleStyle) and a button that collapses the panel to its title and expands it again.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar
{
    public class ExpandablePanel : PanelEx
    {
        bool expanded = true;
        int expandedExtent;
        string titleText = "";

        public ExpandablePanel()
        {
            Padding = new Padding(0, TitleHeight, 0, 0);
        }

        public ItemStyle TitleStyle { get; } = new ItemStyle();
        public int AnimationTime { get; set; }
        public eCollapseDirection CollapseDirection { get; set; } = eCollapseDirection.BottomToTop;
        public bool ExpandOnTitleClick { get; set; }
        public bool HideControlsWhenCollapsed { get; set; }
        public int TitleHeight { get; set; } = 26;

        public event EventHandler ExpandedChanged;

        public string TitleText
        {
            get { return titleText; }
            set { titleText = value ?? ""; Invalidate(); }
        }

        // Docked to a side, the panel can only give up its width; docked top or bottom, its height.
        bool Horizontal => Dock == DockStyle.Left || Dock == DockStyle.Right
            || (Dock != DockStyle.Top && Dock != DockStyle.Bottom
                && (CollapseDirection == eCollapseDirection.LeftToRight || CollapseDirection == eCollapseDirection.RightToLeft));

        /// <summary>Collapsed, the panel shrinks to its title bar; expanded, it gets its size back.</summary>
        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (value == expanded) return;
                expanded = value;
                if (!value)
                {
                    expandedExtent = Horizontal ? Width : Height;
                    if (Horizontal) Width = TitleHeight; else Height = TitleHeight;
                }
                else if (Horizontal) Width = expandedExtent;
                else Height = expandedExtent;
                if (HideControlsWhenCollapsed)
                    foreach (Control c in Controls) c.Visible = value;
                Invalidate();
                ExpandedChanged?.Invoke(this, EventArgs.Empty);
            }
        }

        Rectangle TitleBounds => new Rectangle(0, 0, Width, TitleHeight);
        Rectangle ButtonBounds => new Rectangle(Width - TitleHeight, 0, TitleHeight, TitleHeight);

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            if (e.Button != MouseButtons.Left) return;
            if (ButtonBounds.Contains(e.Location) || (ExpandOnTitleClick && TitleBounds.Contains(e.Location)))
                Expanded = !Expanded;
        }

        protected override void OnPaint(PaintEventArgs e)
        {
            PaintStyle(e.Graphics, TitleBounds, TitleStyle, SystemColors.ControlLight);
            var textBounds = new Rectangle(4, 0, Math.Max(0, Width - TitleHeight - 4), TitleHeight);
            Markup.Draw(e.Graphics, titleText, Font, TitleStyle.ForeColor.Resolve(ForeColor), textBounds, TitleStyle.Alignment);
            string glyph = Horizontal ? (expanded == (CollapseDirection == eCollapseDirection.RightToLeft) ? "»" : "«")
                                      : (expanded == (CollapseDirection == eCollapseDirection.BottomToTop) ? "▲" : "▼");
            TextRenderer.DrawText(e.Graphics, glyph, Font, ButtonBounds, TitleStyle.ForeColor.Resolve(ForeColor),
                TextFormatFlags.HorizontalCenter | TextFormatFlags.VerticalCenter);
        }
    }
}
