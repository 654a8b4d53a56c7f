// Stand-in for DevComponents AdvTree: the e* enums the program sets and passes.
namespace DevComponents.AdvTree
{
    /// <summary>What caused a change: code, the mouse or the keyboard.</summary>
    public enum eTreeAction { Code, Mouse, Keyboard, Expand, Collapse }
    public enum eExpandButtonType { Rectangle, Ellipse, Triangle, Image }
    public enum eMultiSelectRule { SameParent, AnyNode }
    public enum eSelectionStyle { HighlightCells, FullRowSelect, NodeMarker }
    public enum eColumnImageAlignment { Default, Left, Right }
    public enum eCellLayout { Default, Horizontal, Vertical }
    public enum eHorizontalAlign { Left, Center, Right }
}
