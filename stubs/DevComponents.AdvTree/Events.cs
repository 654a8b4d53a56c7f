// Stand-in for DevComponents AdvTree: the event arguments and handlers of its node events.
using System;
using System.ComponentModel;
using System.Windows.Forms;

namespace DevComponents.AdvTree
{
    public class TreeNodeMouseEventArgs : EventArgs
    {
        public TreeNodeMouseEventArgs(Node node, MouseButtons button, int clicks, int delta, int x, int y)
        {
            Node = node; Button = button; Clicks = clicks; Delta = delta; X = x; Y = y;
        }
        public Node Node { get; }
        public MouseButtons Button { get; }
        public int Clicks { get; }
        public int Delta { get; }
        public int X { get; }
        public int Y { get; }
    }
    public delegate void TreeNodeMouseEventHandler(object sender, TreeNodeMouseEventArgs e);

    public class AdvTreeNodeEventArgs : EventArgs
    {
        public AdvTreeNodeEventArgs(eTreeAction action, Node node) { Action = action; Node = node; }
        public eTreeAction Action { get; }
        public Node Node { get; }
    }
    public delegate void AdvTreeNodeEventHandler(object sender, AdvTreeNodeEventArgs e);

    /// <summary>Setting Cancel stops the change (e.g. the selection of the node).</summary>
    public class AdvTreeNodeCancelEventArgs : CancelEventArgs
    {
        public AdvTreeNodeCancelEventArgs(eTreeAction action, Node node) { Action = action; Node = node; }
        public eTreeAction Action { get; }
        public Node Node { get; }
    }
    public delegate void AdvTreeNodeCancelEventHandler(object sender, AdvTreeNodeCancelEventArgs e);

    public class AdvTreeCellEventArgs : EventArgs
    {
        public AdvTreeCellEventArgs(eTreeAction action, Cell cell) { Action = action; Cell = cell; }
        public eTreeAction Action { get; }
        public Cell Cell { get; }
    }
    public delegate void AdvTreeCellEventHandler(object sender, AdvTreeCellEventArgs e);
}
