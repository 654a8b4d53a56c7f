using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar.Controls;
using Xunit;

namespace Agenda.Tests
{
    /// <summary>The DotNetBar and AdvTree stand-ins, used as the program's forms use them.</summary>
    public class DotNetBarTests
    {
        static void Call(Control c, string method, object args) =>
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new[] { args });

        static int RowY(AdvTree tree, Node node) =>
            Enumerable.Range(0, tree.ClientSize.Height).Where(y => tree.GetNodeAt(5, y) == node).DefaultIfEmpty(-1).First();

        [Fact]
        public void AdvTree_ExpandsSelectsChecksAndDoubleClicksAsTheNotificationPickerExpects()
        {
            // As FormSelezioneNotificazioni: a folder node with file nodes, only files selectable.
            using (var form = new Form { Width = 400, Height = 300 })
            {
                var tree = new AdvTree { Dock = DockStyle.Fill, MultiSelect = false };
                tree.Columns.Add(new DevComponents.AdvTree.ColumnHeader("Nome file"));
                var folder = new Node("<b>Notifica</b>") { DataKey = "cartella" };
                var file = new Node("atto.pdf") { DataKey = new FileInfo("atto.pdf"), CheckBoxVisible = true };
                folder.Nodes.Add(file);
                tree.Nodes.Add(folder);
                tree.BeforeNodeSelect += (s, e) => e.Cancel = !(e.Node.DataKey is FileInfo);
                Node doubleClicked = null;
                tree.NodeDoubleClick += (s, e) => doubleClicked = e.Node;
                form.Controls.Add(tree);
                form.Show();
                Application.DoEvents();

                Assert.Equal(-1, RowY(tree, file));
                folder.Expanded = true;
                int yFile = RowY(tree, file);
                Assert.True(yFile > RowY(tree, folder));

                Call(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 300, RowY(tree, folder), 0));
                Assert.Empty(tree.SelectedNodes);
                Call(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 300, yFile, 0));
                Assert.Same(file, tree.SelectedNodes[0]);
                Call(tree, "OnKeyDown", new KeyEventArgs(Keys.Space));
                Assert.True(file.Checked);
                Call(tree, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 300, yFile, 0));
                Assert.Same(file, doubleClicked);

                tree.Nodes.Clear();
                Assert.Empty(tree.SelectedNodes);
            }
        }

        class ByDate : System.Collections.IComparer
        {
            readonly int sign;
            public ByDate(int sign) { this.sign = sign; }
            public int Compare(object a, object b) => sign * System.DateTime.Compare((System.DateTime)((Node)a).DataKey, (System.DateTime)((Node)b).DataKey);
        }

        [Fact]
        public void AdvTree_HeaderClickSortsWithTheColumnsComparers_DeepSortAlsoTheChildren()
        {
            // As FormRiepilogoPW: DeepSort on, the date column's SortComparer/SortComparerReverse
            // (TreeAdv.AgganciaOrdinatoreData) order the nodes by the date in their DataKey.
            using (var form = new Form { Width = 300, Height = 200 })
            {
                var tree = new AdvTree { Dock = DockStyle.Fill, DeepSort = true };
                var data = new DevComponents.AdvTree.ColumnHeader("Data") { SortComparer = new ByDate(1), SortComparerReverse = new ByDate(-1) };
                tree.Columns.Add(data);
                System.Func<int, Node> nodo = d => new Node("n" + d) { DataKey = new System.DateTime(2024, 1, d) };
                Node padre = nodo(20);
                padre.Nodes.AddRange(new[] { nodo(9), nodo(3) });
                tree.Nodes.AddRange(new[] { padre, nodo(5) });
                form.Controls.Add(tree);
                form.Show();

                Call(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 2, 0));
                Assert.Equal(new[] { "n5", "n20" }, tree.Nodes.Select(n => n.Text));
                Assert.Equal(new[] { "n3", "n9" }, padre.Nodes.Select(n => n.Text));
                Call(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 5, 2, 0));
                Assert.Equal(new[] { "n20", "n5" }, tree.Nodes.Select(n => n.Text));
                Assert.Equal(new[] { "n9", "n3" }, padre.Nodes.Select(n => n.Text));
            }
        }

        [Fact]
        public void TextBoxX_CustomButtonRaisesButtonCustomClick()
        {
            // As FormSegnalazioneInterruzioni's filter box: its clear button empties the filter.
            using (var form = new Form())
            {
                var txtFiltroEnti = new TextBoxX { WatermarkText = "Cerca un ufficio giudiziario..." };
                txtFiltroEnti.ButtonCustom.Symbol = "\uF00D";
                txtFiltroEnti.ButtonCustom.Visible = true;
                txtFiltroEnti.ButtonCustomClick += (s, e) => txtFiltroEnti.Clear();
                form.Controls.Add(txtFiltroEnti);
                form.Show();
                txtFiltroEnti.Text = "Tribunale";

                txtFiltroEnti.Controls.OfType<Button>().Single().PerformClick();
                Assert.Equal("", txtFiltroEnti.Text);
            }
        }
    }
}
