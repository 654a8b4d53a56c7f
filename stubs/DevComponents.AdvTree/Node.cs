// Stand-in for DevComponents AdvTree: Node (text, image, cells, child nodes, data key, expanded and
// checked state) and NodeCollection.
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Drawing;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    public class Node
    {
        bool expanded, isChecked, checkBoxVisible;
        ElementStyle style;

        public Node()
        {
            Cells = new CellCollection(this);
            Cells.Add(new Cell());
            Nodes = new NodeCollection(this);
            NodesColumns = new ColumnHeaderCollection(this);
        }

        public Node(string text) : this() { Text = text; }
        public Node(string text, ElementStyle style) : this(text) { Style = style; }

        public string Name { get; set; }
        /// <summary>The text of the node's first cell.</summary>
        public string Text
        {
            get { return Cells.Count > 0 ? Cells[0].Text : ""; }
            set { if (Cells.Count > 0) Cells[0].Text = value; }
        }
        /// <summary>The image of the node's first cell.</summary>
        public Image Image
        {
            get { return Cells.Count > 0 ? Cells[0].Images.Image : null; }
            set { if (Cells.Count > 0) Cells[0].Images.Image = value; }
        }
        public string Tooltip { get; set; }
        public object DataKey { get; set; }
        public object Tag { get; set; }

        public CellCollection Cells { get; }
        public NodeCollection Nodes { get; }
        /// <summary>Columns of the child nodes; empty, they use the tree's columns.</summary>
        public ColumnHeaderCollection NodesColumns { get; }

        public Node Parent { get; internal set; }
        internal NodeCollection Owner;

        /// <summary>The tree the node is in, or null.</summary>
        public AdvTree TreeControl
        {
            get
            {
                Node n = this;
                while (n.Parent != null) n = n.Parent;
                return n.Owner?.Tree;
            }
        }

        public int Level
        {
            get { int l = 0; for (Node p = Parent; p != null; p = p.Parent) l++; return l; }
        }

        public ElementStyle Style
        {
            get { return style; }
            set { style = value; Changed(); }
        }
        public eCellLayout CellLayout { get; set; }
        public eHorizontalAlign VerticalCellLayoutAlignment { get; set; }

        public bool Expanded
        {
            get { return expanded; }
            set
            {
                if (expanded == value) return;
                expanded = value;
                Changed();
            }
        }

        public void Expand() => Expanded = true;
        public void Collapse() => Expanded = false;
        public void Toggle() => Expanded = !Expanded;

        public bool CheckBoxVisible
        {
            get { return checkBoxVisible; }
            set { checkBoxVisible = value; Changed(); }
        }

        public bool Checked
        {
            get { return isChecked; }
            set { SetChecked(value, eTreeAction.Code); }
        }

        /// <summary>Sets the checked state, telling the tree what caused the change.</summary>
        public void SetChecked(bool value, eTreeAction actionSource)
        {
            if (isChecked == value) return;
            isChecked = value;
            Changed();
            TreeControl?.RaiseAfterCheck(Cells[0], actionSource);
        }

        public bool IsSelected
        {
            get { AdvTree t = TreeControl; return t != null && t.SelectedNodes.Contains(this); }
        }

        public string FullPath
        {
            get
            {
                AdvTree t = TreeControl;
                string sep = t != null ? t.PathSeparator : "\\";
                return Parent == null ? Text : Parent.FullPath + sep + Text;
            }
        }

        internal void Changed() => TreeControl?.InvalidateLayout();

        public override string ToString() => Text;
    }

    public class NodeCollection : Collection<Node>
    {
        readonly Node ownerNode;
        readonly bool owning;

        /// <summary>A plain list of nodes (e.g. the selected ones) that does not own them.</summary>
        public NodeCollection() { }
        internal NodeCollection(Node owner) { ownerNode = owner; owning = true; }
        internal NodeCollection(AdvTree tree) { Tree = tree; owning = true; }

        internal AdvTree Tree { get; }

        public void AddRange(Node[] nodes)
        {
            foreach (Node n in nodes) Add(n);
        }

        void Changed()
        {
            if (!owning) return;
            AdvTree t = Tree ?? ownerNode?.TreeControl;
            t?.NodesChanged();
        }

        protected override void InsertItem(int index, Node item)
        {
            if (owning)
            {
                // A node lives in one collection only: adding it elsewhere moves it.
                if (item.Owner != null && item.Owner != this) item.Owner.Remove(item);
                item.Owner = this;
                item.Parent = ownerNode;
            }
            base.InsertItem(index, item);
            Changed();
        }

        protected override void SetItem(int index, Node item)
        {
            RemoveAt(index);
            InsertItem(index, item);
        }

        protected override void RemoveItem(int index)
        {
            Node n = this[index];
            AdvTree t = owning ? n.TreeControl : null;
            if (owning) { n.Owner = null; n.Parent = null; }
            base.RemoveItem(index);
            if (owning) t?.NodesChanged();
        }

        protected override void ClearItems()
        {
            AdvTree t = owning ? Tree ?? ownerNode?.TreeControl : null;
            if (owning)
                foreach (Node n in this) { n.Owner = null; n.Parent = null; }
            base.ClearItems();
            t?.NodesChanged();
        }

        /// <summary>Sorts the nodes in place (and, deep, their children too).</summary>
        internal void Sort(IComparer comparer, bool deep)
        {
            var list = new List<Node>(Items);
            var sorted = new List<Node>(list.Count);
            // Stable: ties keep their order.
            var order = new Dictionary<Node, int>();
            for (int i = 0; i < list.Count; i++) order[list[i]] = i;
            list.Sort((a, b) => { int c = comparer.Compare(a, b); return c != 0 ? c : order[a].CompareTo(order[b]); });
            for (int i = 0; i < list.Count; i++) Items[i] = list[i];
            if (deep)
                foreach (Node n in list) n.Nodes.Sort(comparer, true);
        }
    }
}
