// Stand-in for DevComponents DotNetBar: ComboBoxEx, a System.Windows.Forms.ComboBox that draws its
// own items (the designers set DrawMode.OwnerDrawFixed), in the drop-down as columns when
// DropDownColumns names the items' properties to show; style settings are kept as set.
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DevComponents.DotNetBar.Controls
{
    public class ComboBoxEx : ComboBox
    {
        public eDotNetBarStyle Style { get; set; }
        public bool FocusCuesEnabled { get; set; } = true;
        public bool EnablePopupResize { get; set; } = true;
        public bool PopupCloseButtonVisible { get; set; } = true;
        public string WatermarkText { get; set; }
        /// <summary>Comma-separated names of the items' properties shown as columns in the drop-down.</summary>
        public string DropDownColumns { get; set; }
        /// <summary>The columns' headers, one a line.</summary>
        public string DropDownColumnsHeaders { get; set; }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            e.DrawBackground();
            if (e.Index >= 0)
            {
                bool selected = (e.State & DrawItemState.Selected) != 0;
                object item = Items[e.Index];
                string[] columns = string.IsNullOrEmpty(DropDownColumns) || (e.State & DrawItemState.ComboBoxEdit) != 0
                    ? new[] { GetItemText(item) } : Array.ConvertAll(DropDownColumns.Split(','), c => ColumnText(item, c.Trim()));
                int width = e.Bounds.Width / columns.Length;
                for (int i = 0; i < columns.Length; i++)
                    TextRenderer.DrawText(e.Graphics, columns[i], e.Font ?? Font, new Rectangle(e.Bounds.X + i * width, e.Bounds.Y, width, e.Bounds.Height),
                        selected ? SystemColors.HighlightText : ForeColor,
                        TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
            if (FocusCuesEnabled) e.DrawFocusRectangle();
            base.OnDrawItem(e);
        }

        static string ColumnText(object item, string property)
        {
            PropertyDescriptor p = TypeDescriptor.GetProperties(item)[property];
            return p == null ? "" : Convert.ToString(p.GetValue(item));
        }
    }
}
