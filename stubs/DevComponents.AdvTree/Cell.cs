// Stand-in for DevComponents AdvTree: Cell, one text (with its image and tooltip) of a node; cell 0
// is the node's own text, further cells fill the further columns.
using System.Collections.ObjectModel;
using System.Drawing;

namespace DevComponents.AdvTree
{
    public class Cell
    {
        string text = "";

        public Cell() { Images = new CellImages(this); }
        public Cell(string text) : this() { Text = text; }

        public string Text
        {
            get { return text; }
            set { text = value ?? ""; Changed(); }
        }

        public CellImages Images { get; }
        public string Tooltip { get; set; }
        public object Tag { get; set; }
        public Node Parent { get; internal set; }

        internal void Changed() => Parent?.Changed();

        public override string ToString() => Text;
    }

    public class CellImages
    {
        readonly Cell cell;
        Image image;

        internal CellImages(Cell cell) { this.cell = cell; }

        public Image Image
        {
            get { return image; }
            set { image = value; cell.Changed(); }
        }
    }

    public class CellCollection : Collection<Cell>
    {
        readonly Node owner;

        internal CellCollection(Node owner) { this.owner = owner; }

        protected override void InsertItem(int index, Cell item)
        {
            base.InsertItem(index, item);
            item.Parent = owner;
            owner.Changed();
        }

        protected override void SetItem(int index, Cell item)
        {
            base.SetItem(index, item);
            item.Parent = owner;
            owner.Changed();
        }

        protected override void RemoveItem(int index)
        {
            this[index].Parent = null;
            base.RemoveItem(index);
            owner.Changed();
        }

        protected override void ClearItems()
        {
            foreach (Cell c in this) c.Parent = null;
            base.ClearItems();
            owner.Changed();
        }
    }
}
