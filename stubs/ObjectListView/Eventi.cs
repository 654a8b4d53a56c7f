// Stand-in for the small types of BrightIdeasSoftware ObjectListView: the row item (OLVListItem),
// ComboBoxItem, ModelFilter and the event arguments of cell editing, formatting, tool tips and links.
using System;
using System.Drawing;
using System.Windows.Forms;

namespace BrightIdeasSoftware
{
    /// <summary>A ListView row that knows the object it shows.</summary>
    public class OLVListItem : ListViewItem
    {
        public OLVListItem(object rowObject) { RowObject = rowObject; }
        public object RowObject { get; set; }
        internal object[] ImmaginiCelle { get; set; }
    }

    /// <summary>An entry of a combo box used as cell editor: a key and the text shown.</summary>
    public class ComboBoxItem
    {
        public ComboBoxItem(object key, string description) { Key = key; Description = description; }
        public object Key { get; private set; }
        public string Description { get; private set; }
        public override string ToString() { return Description; }
    }

    public interface IModelFilter
    {
        bool Filter(object modelObject);
    }

    /// <summary>Keeps the rows for which the predicate is true.</summary>
    public class ModelFilter : IModelFilter
    {
        public ModelFilter(Predicate<object> predicate) { Predicate = predicate; }
        public Predicate<object> Predicate { get; set; }
        public virtual bool Filter(object modelObject) { return Predicate == null || Predicate(modelObject); }
    }

    public delegate void CellEditEventHandler(object sender, CellEditEventArgs e);

    public class CellEditEventArgs : EventArgs
    {
        public CellEditEventArgs(OLVColumn column, Control control, Rectangle cellBounds, OLVListItem item, int subItemIndex)
        {
            Column = column; Control = control; CellBounds = cellBounds; ListViewItem = item; SubItemIndex = subItemIndex;
            RowObject = item.RowObject;
            Value = column.GetValue(item.RowObject);
        }
        public bool Cancel { get; set; }
        public Control Control { get; set; }
        public OLVColumn Column { get; private set; }
        public object RowObject { get; private set; }
        public OLVListItem ListViewItem { get; private set; }
        public int SubItemIndex { get; private set; }
        public object Value { get; private set; }
        public object NewValue { get; set; }
        public Rectangle CellBounds { get; private set; }
    }

    public class FormatRowEventArgs : EventArgs
    {
        public ObjectListView ListView { get; internal set; }
        public OLVListItem Item { get; internal set; }
        public object Model { get { return Item == null ? null : Item.RowObject; } }
        public int RowIndex { get; internal set; }
        public int DisplayIndex { get; internal set; }
        public bool UseCellFormatEvents { get; set; }
    }

    public class FormatCellEventArgs : FormatRowEventArgs
    {
        public int ColumnIndex { get; internal set; }
        public OLVColumn Column { get; internal set; }
        public ListViewItem.ListViewSubItem SubItem { get; internal set; }
        public object CellValue { get; internal set; }
    }

    public class ToolTipShowingEventArgs : EventArgs
    {
        public ObjectListView ListView { get; internal set; }
        public OLVListItem Item { get; internal set; }
        public object Model { get { return Item == null ? null : Item.RowObject; } }
        public OLVColumn Column { get; internal set; }
        public int ColumnIndex { get; internal set; }
        public int RowIndex { get; internal set; }
        public string Text { get; set; }
        public string Title { get; set; }
        public bool? IsBalloon { get; set; }
        public ToolTipIcon? StandardIcon { get; set; }
    }

    public class HyperlinkClickedEventArgs : EventArgs
    {
        public ObjectListView ListView { get; internal set; }
        public OLVListItem Item { get; internal set; }
        public object Model { get { return Item == null ? null : Item.RowObject; } }
        public OLVColumn Column { get; internal set; }
        public ListViewItem.ListViewSubItem SubItem { get; internal set; }
        public string Url { get; set; }
        public bool Handled { get; set; }
    }
}
