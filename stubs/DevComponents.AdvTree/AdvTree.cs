// Stand-in for DevComponents AdvTree: AdvTree, a tree control drawn on a scrollable Windows Forms
// control. It shows its nodes with their cells under the tree's columns (or a node's NodesColumns),
// expand buttons and checkboxes; the mouse and keyboard expand, check and select nodes (several
// with MultiSelect), a click on a column header sorts by it, and it raises the node events.
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using DevComponents.DotNetBar;

namespace DevComponents.AdvTree
{
    /// <summary>
    /// Draws and drives a tree of nodes shown in columns. EnsureLayout rebuilds a flat list of rows
    /// whenever InvalidateLayout has marked it stale. The rows are the expanded nodes plus a header
    /// row for each node with its own NodesColumns. It measures each cell, sizes each set of
    /// columns, then stacks the rows top to bottom and sets the scroll size. Hit testing, keyboard
    /// navigation, EnsureVisible and painting all read that row list. The mouse and key handlers
    /// route into selection (SelectNode, ClickSelect), expansion, checking and column sorting, and
    /// these mark the layout stale again or repaint. The BeginUpdate and BeginInit counters hold
    /// back repainting until their matching End calls bring the count to zero.
    /// </summary>
    public class AdvTree : ScrollableControl, ISupportInitialize
    {
        /// <summary>A line of the tree: a node, or the header of a set of columns.</summary>
        class Row
        {
            public Node Node;
            public ColumnHeaderCollection Columns;
            public int ColumnOrigin;
            public NodeCollection HeaderOf;
            public int Y, Height, Left, Right;
            public Rectangle Expander, CheckBox;
            public Rectangle[] Cells;
            public Size[] CellSizes;
        }

        const int CellGap = 10, ImageGap = 3, CheckSize = 13;
        readonly List<Row> rows = new List<Row>();
        readonly Dictionary<ColumnHeaderCollection, int[]> columnWidths = new Dictionary<ColumnHeaderCollection, int[]>();
        readonly ToolTip toolTip = new ToolTip();
        string currentTip;
        bool layoutValid;
        int updating, headerHeight;
        Node anchor;

        public AdvTree()
        {
            SetStyle(ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer | ControlStyles.ResizeRedraw
                   | ControlStyles.UserPaint | ControlStyles.Selectable, true);
            Nodes = new NodeCollection(this);
            Columns = new ColumnHeaderCollection(this);
            SelectedNodes = new NodeCollection();
            BackColor = SystemColors.Window;
            AutoScroll = true;
            TabStop = true;
        }

        public NodeCollection Nodes { get; }
        public ColumnHeaderCollection Columns { get; }
        public NodeCollection SelectedNodes { get; }
        public bool MultiSelect { get; set; }
        public eMultiSelectRule MultiSelectRule { get; set; }
        /// <summary>Sorting by a column sorts the child nodes too.</summary>
        public bool DeepSort { get; set; }
        /// <summary>
        /// Nothing in this stub reads BackgroundStyle: painting clears to BackColor and draws a
        /// fixed ControlDark border. In DotNetBar's AdvTree, the style set here gives the control
        /// its background and border.
        /// </summary>
        public ElementStyle BackgroundStyle { get; } = new ElementStyle();
        public eExpandButtonType ExpandButtonType { get; set; }
        public int ExpandWidth { get; set; } = 12;
        public bool GridColumnLines { get; set; } = true;
        /// <summary>
        /// HotTracking is stored but never read here, so the node under the mouse is not
        /// highlighted, unlike AdvTree, where this setting turns such highlighting on.
        /// </summary>
        public bool HotTracking { get; set; }
        public string LicenseKey { get; set; }
        /// <summary>
        /// NodesConnector is stored but never read here, and no lines are drawn between parent and
        /// child nodes, unlike AdvTree, which draws node connector lines from this setting.
        /// </summary>
        public NodeConnector NodesConnector { get; set; }
        public ElementStyle NodeStyle { get; set; }
        public string PathSeparator { get; set; } = "\\";
        public eSelectionStyle SelectionBoxStyle { get; set; }
        public ElementStyleCollection Styles { get; } = new ElementStyleCollection();
        public int Indent { get; set; } = 16;

        public event TreeNodeMouseEventHandler NodeClick;
        public event TreeNodeMouseEventHandler NodeDoubleClick;
        public event AdvTreeNodeCancelEventHandler BeforeNodeSelect;
        public event AdvTreeNodeEventHandler AfterNodeSelect;
        public event AdvTreeCellEventHandler AfterCheck;

        public Node SelectedNode
        {
            get { return SelectedNodes.Count > 0 ? SelectedNodes[0] : null; }
            set { SelectNode(value, eTreeAction.Code, false); }
        }

        public void BeginInit() => updating++;
        public void EndInit() { if (updating > 0) updating--; InvalidateLayout(); }
        public void BeginUpdate() => updating++;
        public void EndUpdate() { if (updating > 0) updating--; InvalidateLayout(); }

        /// <summary>The node shown at the point (client coordinates), or null.</summary>
        public Node GetNodeAt(Point p) => GetNodeAt(p.X, p.Y);

        public Node GetNodeAt(int x, int y)
        {
            Row r = RowAt(y);
            return r?.Node;
        }

        internal void RaiseAfterCheck(Cell cell, eTreeAction action) => AfterCheck?.Invoke(this, new AdvTreeCellEventArgs(action, cell));

        internal void NodesChanged()
        {
            // Nodes taken out of the tree are no longer selected.
            for (int i = SelectedNodes.Count - 1; i >= 0; i--)
                if (SelectedNodes[i].TreeControl != this) SelectedNodes.RemoveAt(i);
            InvalidateLayout();
        }

        internal void InvalidateLayout()
        {
            layoutValid = false;
            if (updating == 0) Invalidate();
        }

        #region Selection

        bool SelectNode(Node node, eTreeAction action, bool add)
        {
            if (node != null)
            {
                var args = new AdvTreeNodeCancelEventArgs(action, node);
                BeforeNodeSelect?.Invoke(this, args);
                if (args.Cancel) return false;
            }
            if (add && MultiSelectRule == eMultiSelectRule.SameParent && SelectedNodes.Count > 0 && node != null && SelectedNodes[0].Parent != node.Parent)
                add = false;
            if (!add) SelectedNodes.Clear();
            if (node != null && !SelectedNodes.Contains(node)) SelectedNodes.Add(node);
            anchor = node;
            Invalidate();
            AfterNodeSelect?.Invoke(this, new AdvTreeNodeEventArgs(action, node));
            return true;
        }

        void ClickSelect(Node node, eTreeAction action)
        {
            if (MultiSelect && (ModifierKeys & Keys.Control) != 0)
            {
                if (SelectedNodes.Contains(node))
                {
                    SelectedNodes.Remove(node);
                    Invalidate();
                    AfterNodeSelect?.Invoke(this, new AdvTreeNodeEventArgs(action, node));
                }
                else SelectNode(node, action, true);
            }
            else if (MultiSelect && (ModifierKeys & Keys.Shift) != 0 && anchor != null)
            {
                List<Node> visible = VisibleNodes();
                int a = visible.IndexOf(anchor), b = visible.IndexOf(node);
                if (a < 0 || b < 0) { SelectNode(node, action, false); return; }
                Node keep = anchor;
                SelectedNodes.Clear();
                for (int i = Math.Min(a, b); i <= Math.Max(a, b); i++) SelectNode(visible[i], action, true);
                anchor = keep;
            }
            else SelectNode(node, action, false);
        }

        List<Node> VisibleNodes()
        {
            EnsureLayout();
            var list = new List<Node>();
            foreach (Row r in rows) if (r.Node != null) list.Add(r.Node);
            return list;
        }

        #endregion

        #region Sorting

        void SortBy(ColumnHeaderCollection columns, int index, NodeCollection nodes)
        {
            ColumnHeader col = columns[index];
            if (!col.Sortable) return;
            col.SortedAscending = !col.SortedAscending;
            IComparer comparer = col.SortedAscending ? col.SortComparer : col.SortComparerReverse;
            if (comparer == null) comparer = new CellTextComparer(index, col.SortedAscending);
            nodes.Sort(comparer, DeepSort);
            InvalidateLayout();
        }

        class CellTextComparer : IComparer
        {
            readonly int cell;
            readonly bool ascending;
            public CellTextComparer(int cell, bool ascending) { this.cell = cell; this.ascending = ascending; }
            public int Compare(object x, object y)
            {
                string a = CellText((Node)x), b = CellText((Node)y);
                int c = string.Compare(a, b, StringComparison.CurrentCultureIgnoreCase);
                return ascending ? c : -c;
            }
            string CellText(Node n) => n.Cells.Count > cell ? Markup.PlainText(n.Cells[cell].Text) : "";
        }

        #endregion

        #region Layout

        Font NodeFont(Node n) => n.Style?.Font ?? NodeStyle?.Font ?? Font;

        void EnsureLayout()
        {
            if (layoutValid) return;
            layoutValid = true;
            rows.Clear();
            columnWidths.Clear();
            headerHeight = Columns.Count > 0 ? Font.Height + 8 : 0;
            AddRows(Nodes, 0, Columns.Count > 0 ? Columns : null, 0);

            // Sizes of the cells' contents, then the widths of the columns, then the positions.
            foreach (Row r in rows)
            {
                if (r.Node == null) continue;
                Font f = NodeFont(r.Node);
                r.CellSizes = new Size[r.Node.Cells.Count];
                for (int i = 0; i < r.Node.Cells.Count; i++)
                {
                    Cell c = r.Node.Cells[i];
                    Size t = Markup.Measure(c.Text, f);
                    Image img = c.Images.Image;
                    r.CellSizes[i] = img == null ? t : new Size(img.Width + ImageGap + t.Width, Math.Max(img.Height, t.Height));
                }
            }
            ColumnsWidths(Columns, 0);
            int y = 0, width = 0;
            foreach (Row r in rows)
            {
                r.Y = y;
                if (r.Node == null) PlaceHeader(r);
                else PlaceNode(r);
                y += r.Height;
                width = Math.Max(width, r.Right);
            }
            foreach (var cw in columnWidths)
                if (cw.Key == Columns) { int w = 0; foreach (int x in cw.Value) w += x; width = Math.Max(width, w); }
            Size min = new Size(width + 2, y + headerHeight + 2);
            if (AutoScrollMinSize != min) AutoScrollMinSize = min;
        }

        void AddRows(NodeCollection nodes, int level, ColumnHeaderCollection columns, int origin)
        {
            foreach (Node n in nodes)
            {
                rows.Add(new Row { Node = n, Columns = columns, ColumnOrigin = origin });
                if (!n.Expanded || n.Nodes.Count == 0) continue;
                if (n.NodesColumns.Count > 0)
                {
                    int childOrigin = (level + 1) * Indent;
                    rows.Add(new Row { Columns = n.NodesColumns, ColumnOrigin = childOrigin, HeaderOf = n.Nodes });
                    AddRows(n.Nodes, level + 1, n.NodesColumns, childOrigin);
                }
                else AddRows(n.Nodes, level + 1, columns, origin);
            }
        }

        int ContentStart(Node n)
        {
            int x = n.Level * Indent + ExpandWidth + 4;
            return n.CheckBoxVisible ? x + CheckSize + 4 : x;
        }

        /// <summary>Fixed or content-sized widths of a set of columns.</summary>
        int[] ColumnsWidths(ColumnHeaderCollection columns, int origin)
        {
            if (columns == null || columns.Count == 0) return null;
            int[] known;
            if (columnWidths.TryGetValue(columns, out known)) return known;
            int[] w = new int[columns.Count];
            for (int i = 0; i < columns.Count; i++)
            {
                ColumnHeader c = columns[i];
                if (!c.Width.AutoSize) { w[i] = c.Width.Absolute; continue; }
                int max = c.Width.AutoSizeMinHeader ? TextRenderer.MeasureText(c.Text, Font).Width + 8 : 20;
                foreach (Row r in rows)
                {
                    if (r.Node == null || r.Columns != columns || i >= r.CellSizes.Length) continue;
                    int need = r.CellSizes[i].Width + 6 + (i == 0 ? ContentStart(r.Node) - origin : 0);
                    max = Math.Max(max, need);
                }
                w[i] = max;
            }
            columnWidths[columns] = w;
            return w;
        }

        void PlaceHeader(Row r)
        {
            int[] w = ColumnsWidths(r.Columns, r.ColumnOrigin);
            r.Height = Font.Height + 8;
            r.Left = r.ColumnOrigin;
            r.Cells = new Rectangle[w.Length];
            int x = r.ColumnOrigin;
            for (int i = 0; i < w.Length; i++) { r.Cells[i] = new Rectangle(x, r.Y, w[i], r.Height); x += w[i]; }
            r.Right = x;
        }

        void PlaceNode(Row r)
        {
            Node n = r.Node;
            bool vertical = n.CellLayout == eCellLayout.Vertical;
            int fh = NodeFont(n).Height;
            int h = fh + 6;
            if (vertical) { h = 2; foreach (Size s in r.CellSizes) h += Math.Max(s.Height, fh) + 2; }
            else foreach (Size s in r.CellSizes) h = Math.Max(h, s.Height + 4);
            r.Height = h;

            int x0 = n.Level * Indent;
            r.Expander = new Rectangle(x0 + 2, r.Y + (h - ExpandWidth) / 2, ExpandWidth, ExpandWidth);
            int x = x0 + ExpandWidth + 4;
            if (n.CheckBoxVisible)
            {
                r.CheckBox = new Rectangle(x, r.Y + (h - CheckSize) / 2, CheckSize, CheckSize);
                x += CheckSize + 4;
            }
            else r.CheckBox = Rectangle.Empty;
            r.Left = x;
            r.Cells = new Rectangle[r.CellSizes.Length];
            int[] w = vertical ? null : ColumnsWidths(r.Columns, r.ColumnOrigin);
            int y = r.Y + 2;
            for (int i = 0; i < r.Cells.Length; i++)
            {
                Size s = r.CellSizes[i];
                if (vertical)
                {
                    int ch = Math.Max(s.Height, fh);
                    r.Cells[i] = new Rectangle(x, y, s.Width, ch);
                    y += ch + 2;
                }
                else if (w != null)
                {
                    if (i >= w.Length) { r.Cells[i] = Rectangle.Empty; continue; }
                    int colLeft = r.ColumnOrigin;
                    for (int j = 0; j < i; j++) colLeft += w[j];
                    int left = i == 0 ? x : colLeft + 3;
                    r.Cells[i] = new Rectangle(left, r.Y, Math.Max(0, colLeft + w[i] - left - 3), h);
                }
                else
                {
                    r.Cells[i] = new Rectangle(x, r.Y, s.Width, h);
                    x += s.Width + CellGap;
                }
            }
            int right = r.Left;
            foreach (Rectangle c in r.Cells) right = Math.Max(right, c.Right);
            r.Right = right + 2;
        }

        #endregion

        #region Hit testing

        enum Part { None, Expander, CheckBox, Cell, Header }

        Point ContentPoint(Point client) => new Point(client.X - AutoScrollPosition.X, client.Y - AutoScrollPosition.Y - headerHeight);

        Row RowAt(int clientY)
        {
            EnsureLayout();
            if (clientY < headerHeight) return null;
            int y = clientY - AutoScrollPosition.Y - headerHeight;
            foreach (Row r in rows)
                if (y >= r.Y && y < r.Y + r.Height) return r;
            return null;
        }

        Part HitTest(Point client, out Row row, out int index)
        {
            EnsureLayout();
            index = -1;
            row = null;
            if (client.Y < headerHeight)
            {
                int x = client.X - AutoScrollPosition.X, left = 0;
                int[] w = ColumnsWidths(Columns, 0);
                for (int i = 0; w != null && i < w.Length; i++, left += w[i - 1])
                    if (x >= left && x < left + w[i]) { index = i; return Part.Header; }
                return Part.None;
            }
            row = RowAt(client.Y);
            if (row == null) return Part.None;
            Point p = ContentPoint(client);
            if (row.Node == null)
            {
                for (int i = 0; i < row.Cells.Length; i++) if (row.Cells[i].Contains(p)) { index = i; return Part.Header; }
                return Part.None;
            }
            if (row.Node.Nodes.Count > 0 && Rectangle.Inflate(row.Expander, 2, 2).Contains(p)) return Part.Expander;
            if (row.Node.CheckBoxVisible && Rectangle.Inflate(row.CheckBox, 1, 1).Contains(p)) return Part.CheckBox;
            for (int i = 0; i < row.Cells.Length; i++)
                if (row.Cells[i].Contains(p)) { index = i; return Part.Cell; }
            return Part.Cell;
        }

        #endregion

        #region Mouse and keyboard

        protected override void OnMouseDown(MouseEventArgs e)
        {
            base.OnMouseDown(e);
            Focus();
            Row row;
            int index;
            switch (HitTest(e.Location, out row, out index))
            {
                case Part.Header:
                    if (e.Button == MouseButtons.Left)
                        SortBy(row == null ? Columns : row.Columns, index, row == null ? Nodes : row.HeaderOf);
                    break;
                case Part.Expander:
                    if (e.Button == MouseButtons.Left) row.Node.Expanded = !row.Node.Expanded;
                    break;
                case Part.CheckBox:
                    if (e.Button == MouseButtons.Left) row.Node.SetChecked(!row.Node.Checked, eTreeAction.Mouse);
                    break;
                case Part.Cell:
                    if (e.Button == MouseButtons.Left || !row.Node.IsSelected) ClickSelect(row.Node, eTreeAction.Mouse);
                    break;
            }
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            Row row;
            int index;
            if (HitTest(e.Location, out row, out index) == Part.Cell)
                NodeClick?.Invoke(this, new TreeNodeMouseEventArgs(row.Node, e.Button, e.Clicks, e.Delta, e.X, e.Y));
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            Row row;
            int index;
            if (HitTest(e.Location, out row, out index) == Part.Cell)
                NodeDoubleClick?.Invoke(this, new TreeNodeMouseEventArgs(row.Node, e.Button, e.Clicks, e.Delta, e.X, e.Y));
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            Row row;
            int index;
            string tip = null;
            if (HitTest(e.Location, out row, out index) == Part.Cell)
                tip = (index >= 0 ? row.Node.Cells[index].Tooltip : null) ?? row.Node.Tooltip;
            if (tip != currentTip)
            {
                currentTip = tip;
                toolTip.SetToolTip(this, tip);
            }
        }

        protected override bool IsInputKey(Keys keyData)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Up: case Keys.Down: case Keys.Left: case Keys.Right: case Keys.Space: return true;
            }
            return base.IsInputKey(keyData);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            List<Node> visible = VisibleNodes();
            Node cur = SelectedNode;
            int i = cur == null ? -1 : visible.IndexOf(cur);
            switch (e.KeyCode)
            {
                case Keys.Down:
                    if (i + 1 < visible.Count) SelectNode(visible[i + 1], eTreeAction.Keyboard, false);
                    break;
                case Keys.Up:
                    if (i > 0) SelectNode(visible[i - 1], eTreeAction.Keyboard, false);
                    break;
                case Keys.Right:
                    if (cur != null && cur.Nodes.Count > 0) cur.Expanded = true;
                    break;
                case Keys.Left:
                    if (cur != null && cur.Expanded && cur.Nodes.Count > 0) cur.Expanded = false;
                    else if (cur?.Parent != null) SelectNode(cur.Parent, eTreeAction.Keyboard, false);
                    break;
                case Keys.Space:
                    if (cur != null && cur.CheckBoxVisible) cur.SetChecked(!cur.Checked, eTreeAction.Keyboard);
                    break;
                default:
                    return;
            }
            e.Handled = true;
            EnsureVisible(SelectedNode);
        }

        void EnsureVisible(Node n)
        {
            EnsureLayout();
            foreach (Row r in rows)
            {
                if (r.Node != n) continue;
                int top = -AutoScrollPosition.Y, view = ClientSize.Height - headerHeight;
                if (r.Y < top) AutoScrollPosition = new Point(-AutoScrollPosition.X, r.Y);
                else if (r.Y + r.Height > top + view) AutoScrollPosition = new Point(-AutoScrollPosition.X, r.Y + r.Height - view);
                Invalidate();
                return;
            }
        }

        protected override void OnFontChanged(EventArgs e) { base.OnFontChanged(e); InvalidateLayout(); }
        protected override void OnGotFocus(EventArgs e) { base.OnGotFocus(e); Invalidate(); }
        protected override void OnLostFocus(EventArgs e) { base.OnLostFocus(e); Invalidate(); }

        #endregion

        #region Painting

        protected override void OnPaintBackground(PaintEventArgs e) { }

        protected override void OnPaint(PaintEventArgs e)
        {
            EnsureLayout();
            Graphics g = e.Graphics;
            g.Clear(BackColor);
            int dx = AutoScrollPosition.X, dy = AutoScrollPosition.Y + headerHeight;
            foreach (Row r in rows)
            {
                var bounds = new Rectangle(0, r.Y + dy, ClientSize.Width, r.Height);
                if (bounds.Bottom < headerHeight || bounds.Top > ClientSize.Height) continue;
                g.TranslateTransform(dx, dy);
                if (r.Node == null) PaintHeader(g, r.Columns, r.Cells);
                else PaintNode(g, r);
                g.ResetTransform();
            }
            if (GridColumnLines && Columns.Count > 0)
            {
                int x = dx;
                using (var p = new Pen(SystemColors.ControlLight))
                    foreach (int w in ColumnsWidths(Columns, 0)) { x += w; g.DrawLine(p, x - 1, headerHeight, x - 1, ClientSize.Height); }
            }
            if (headerHeight > 0)
            {
                int[] w = ColumnsWidths(Columns, 0);
                var cells = new Rectangle[w.Length];
                for (int i = 0, x = 0; i < w.Length; x += w[i], i++) cells[i] = new Rectangle(x, 0, w[i], headerHeight);
                g.TranslateTransform(dx, 0);
                PaintHeader(g, Columns, cells);
                g.ResetTransform();
            }
            using (var p = new Pen(SystemColors.ControlDark))
                g.DrawRectangle(p, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);
            base.OnPaint(e);
        }

        void PaintHeader(Graphics g, ColumnHeaderCollection columns, Rectangle[] cells)
        {
            for (int i = 0; i < cells.Length && i < columns.Count; i++)
            {
                Rectangle c = cells[i];
                g.FillRectangle(SystemBrushes.Control, c);
                ControlPaint.DrawBorder3D(g, c, Border3DStyle.RaisedInner);
                TextRenderer.DrawText(g, columns[i].Text, Font, Rectangle.Inflate(c, -4, 0), SystemColors.ControlText,
                    TextFormatFlags.VerticalCenter | TextFormatFlags.Left | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
            }
        }

        void PaintNode(Graphics g, Row r)
        {
            Node n = r.Node;
            bool selected = SelectedNodes.Contains(n);
            if (selected)
            {
                var sel = SelectionBoxStyle == eSelectionStyle.FullRowSelect
                    ? new Rectangle(0, r.Y, Math.Max(r.Right, ClientSize.Width - AutoScrollPosition.X), r.Height)
                    : new Rectangle(r.Left, r.Y, r.Right - r.Left, r.Height);
                g.FillRectangle(Focused ? SystemBrushes.Highlight : SystemBrushes.ControlLight, sel);
            }
            if (n.Nodes.Count > 0) PaintExpander(g, r.Expander, n.Expanded);
            if (n.CheckBoxVisible)
                ControlPaint.DrawCheckBox(g, r.CheckBox, (n.Checked ? ButtonState.Checked : ButtonState.Normal) | ButtonState.Flat);
            Font f = NodeFont(n);
            Color text = selected && Focused ? SystemColors.HighlightText
                       : n.Style != null && !n.Style.TextColor.IsEmpty ? n.Style.TextColor
                       : NodeStyle != null && !NodeStyle.TextColor.IsEmpty ? NodeStyle.TextColor : ForeColor;
            for (int i = 0; i < r.Cells.Length; i++)
            {
                Rectangle c = r.Cells[i];
                if (c.Width <= 0) continue;
                Image img = n.Cells[i].Images.Image;
                if (img != null)
                {
                    g.DrawImage(img, c.X, c.Y + (c.Height - img.Height) / 2, img.Width, img.Height);
                    c = new Rectangle(c.X + img.Width + ImageGap, c.Y, Math.Max(0, c.Width - img.Width - ImageGap), c.Height);
                }
                Markup.Draw(g, n.Cells[i].Text, f, text, c, StringAlignment.Near);
            }
        }

        void PaintExpander(Graphics g, Rectangle b, bool expanded)
        {
            if (ExpandButtonType == eExpandButtonType.Triangle)
            {
                Point[] tri = expanded
                    ? new[] { new Point(b.Left + 2, b.Top + 3), new Point(b.Right - 2, b.Top + 3), new Point(b.Left + b.Width / 2, b.Bottom - 3) }
                    : new[] { new Point(b.Left + 3, b.Top + 2), new Point(b.Right - 3, b.Top + b.Height / 2), new Point(b.Left + 3, b.Bottom - 2) };
                g.FillPolygon(SystemBrushes.ControlDarkDark, tri);
                return;
            }
            Rectangle box = Rectangle.Inflate(b, -1, -1);
            g.FillRectangle(SystemBrushes.Window, box);
            if (ExpandButtonType == eExpandButtonType.Ellipse) g.DrawEllipse(SystemPens.ControlDark, box);
            else g.DrawRectangle(SystemPens.ControlDark, box);
            int cx = box.Left + box.Width / 2, cy = box.Top + box.Height / 2;
            g.DrawLine(SystemPens.ControlText, box.Left + 3, cy, box.Right - 3, cy);
            if (!expanded) g.DrawLine(SystemPens.ControlText, cx, box.Top + 3, cx, box.Bottom - 3);
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing) toolTip.Dispose();
            base.Dispose(disposing);
        }
    }
}
