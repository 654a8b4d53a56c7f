// Stand-in for DevComponents AdvTree: ColumnHeader (a column of the tree or of a node's children),
// its width (absolute or sized to the content) and the comparers that sort the nodes when its
// header is clicked.
using System.Collections;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Drawing;

namespace DevComponents.AdvTree
{
    public class ColumnHeader : Component
    {
        string text = "";

        public ColumnHeader() { Width = new ColumnWidth(this); }
        public ColumnHeader(string text) : this() { Text = text; }

        public string Name { get; set; }
        public string Text
        {
            get { return text; }
            set { text = value ?? ""; Changed(); }
        }
        public ColumnWidth Width { get; }
        public bool Editable { get; set; } = true;
        public bool Sortable { get; set; } = true;
        public eColumnImageAlignment ImageAlignment { get; set; }
        public object Tag { get; set; }

        /// <summary>Compares two nodes for the ascending sort; SortComparerReverse for the descending one.</summary>
        public IComparer SortComparer { get; set; }
        public IComparer SortComparerReverse { get; set; }

        internal bool SortedAscending;
        internal ColumnHeaderCollection Owner;

        internal void Changed() => Owner?.Changed();

        public override string ToString() => Text;
    }

    public class ColumnWidth
    {
        readonly ColumnHeader column;
        int absolute = 100;
        bool autoSize, autoSizeMinHeader;

        internal ColumnWidth(ColumnHeader column) { this.column = column; }

        public int Absolute { get { return absolute; } set { absolute = value; column.Changed(); } }
        /// <summary>The column is as wide as its widest cell.</summary>
        public bool AutoSize { get { return autoSize; } set { autoSize = value; column.Changed(); } }
        /// <summary>With AutoSize, the column is at least as wide as its header text.</summary>
        public bool AutoSizeMinHeader { get { return autoSizeMinHeader; } set { autoSizeMinHeader = value; column.Changed(); } }
    }

    public class ColumnHeaderCollection : Collection<ColumnHeader>
    {
        readonly AdvTree tree;
        readonly Node node;

        internal ColumnHeaderCollection(AdvTree tree) { this.tree = tree; }
        internal ColumnHeaderCollection(Node node) { this.node = node; }

        internal void Changed()
        {
            if (tree != null) tree.InvalidateLayout();
            else node?.Changed();
        }

        protected override void InsertItem(int index, ColumnHeader item)
        {
            base.InsertItem(index, item);
            item.Owner = this;
            Changed();
        }

        protected override void SetItem(int index, ColumnHeader item)
        {
            base.SetItem(index, item);
            item.Owner = this;
            Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Owner = null;
            base.RemoveItem(index);
            Changed();
        }

        protected override void ClearItems()
        {
            foreach (ColumnHeader c in this) c.Owner = null;
            base.ClearItems();
            Changed();
        }
    }

    /// <summary>The lines that join nodes to their parents.</summary>
    public class NodeConnector : Component
    {
        public System.Drawing.Drawing2D.DashStyle DashStyle { get; set; } = System.Drawing.Drawing2D.DashStyle.Dot;
        public Color LineColor { get; set; } = SystemColors.GrayText;
        public int LineWidth { get; set; } = 1;
    }

    public class ElementStyleCollection : Collection<DevComponents.DotNetBar.ElementStyle>
    {
    }
}
