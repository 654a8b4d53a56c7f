// Stand-in for DevComponents DotNetBar: ElementStyle (the style of a tree node, of a control's
// background or border), ItemStyle and ColorEx (the style of PanelEx/ExpandablePanel). What colours
// or fonts text is read by the controls that draw; the rest is kept as set.
using System.ComponentModel;
using System.Drawing;

namespace DevComponents.DotNetBar
{
    public class ElementStyle : Component
    {
        public ElementStyle() { }
        public ElementStyle(Color textColor) { TextColor = textColor; }

        public string Name { get; set; }
        public string Class { get; set; }
        public eCornerType CornerType { get; set; }
        public Font Font { get; set; }
        public Color TextColor { get; set; } = Color.Empty;
        public Color BackColor { get; set; } = Color.Empty;
    }

    /// <summary>A colour given directly or as a part of the colour scheme.</summary>
    public class ColorEx
    {
        public Color Color { get; set; } = Color.Empty;
        public eColorSchemePart ColorSchemePart { get; set; }

        internal Color Resolve(Color fallback)
        {
            if (!Color.IsEmpty) return Color;
            switch (ColorSchemePart)
            {
                case eColorSchemePart.PanelBackground: return SystemColors.Control;
                case eColorSchemePart.PanelBackground2: return SystemColors.ControlLight;
                case eColorSchemePart.PanelBorder: return SystemColors.ControlDark;
                case eColorSchemePart.PanelText:
                case eColorSchemePart.ItemText: return SystemColors.ControlText;
                default: return fallback;
            }
        }
    }

    /// <summary>Style of PanelEx and of ExpandablePanel's body and title.</summary>
    public class ItemStyle
    {
        public StringAlignment Alignment { get; set; } = StringAlignment.Near;
        public ColorEx BackColor1 { get; } = new ColorEx();
        public ColorEx BackColor2 { get; } = new ColorEx();
        public ColorEx BorderColor { get; } = new ColorEx();
        public ColorEx ForeColor { get; } = new ColorEx();
        public eBorderType Border { get; set; }
        public int GradientAngle { get; set; }
    }
}
