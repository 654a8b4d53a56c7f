using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using DevComponents.AdvTree;
using DevComponents.DotNetBar.Controls;
using Utilities;
using Xunit;

namespace Agenda.Tests
{
    /// <summary>The DotNetBar and AdvTree stand-ins, used as the program's forms use them.</summary>
    public class DotNetBarTests
    {
        static void Call(Control c, string method, object args) =>
            c.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.NonPublic).Invoke(c, new[] { args });

        static IEnumerable<int> Ys(AdvTree tree) => Enumerable.Range(0, tree.ClientSize.Height);

        static int RowY(AdvTree tree, Node node) => Ys(tree).Where(y => tree.GetNodeAt(5, y) == node).DefaultIfEmpty(-1).First();

        [Fact]
        public void AdvTree_ExpandsSelectsChecksAndDoubleClicksAsTheNotificationPickerExpects()
        {
            // As FormSelezioneNotificazioni: a folder node with file nodes, only files selectable.
            using (var form = new Form { Width = 400, Height = 300 })
            {
                var tree = new AdvTree { Dock = DockStyle.Fill, MultiSelect = false };
                tree.Columns.Add(TreeAdv.CreaColonna("Nome file", 200));
                Node folder = TreeAdv.CreaNodo("<b>Notifica</b>");
                Node file = TreeAdv.CreaNodo("atto.pdf", null);
                file.DataKey = new FileInfo("atto.pdf");
                file.CheckBoxVisible = true;
                folder.Nodes.Add(file);
                tree.Nodes.Add(folder);
                tree.BeforeNodeSelect += (s, e) => e.Cancel = !(e.Node.DataKey is FileInfo);
                Node doubleClicked = null;
                tree.NodeDoubleClick += (s, e) => doubleClicked = e.Node;
                form.Controls.Add(tree);
                form.Show();
                Application.DoEvents();

                Assert.Equal(-1, RowY(tree, file));
                folder.EspandiRecursively(true, false);
                int yFile = RowY(tree, file);
                Assert.True(yFile > RowY(tree, folder));

                Call(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 300, RowY(tree, folder), 0));
                Assert.Empty(tree.SelectedNodes);
                Call(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 300, yFile, 0));
                Assert.Same(file, tree.SelectedNodes[0]);
                Call(tree, "OnKeyDown", new KeyEventArgs(Keys.Space));
                Assert.Equal(new[] { file }, TreeAdv.GetNodiChecckati(tree));
                Call(tree, "OnMouseDoubleClick", new MouseEventArgs(MouseButtons.Left, 2, 300, yFile, 0));
                Assert.Same(file, doubleClicked);

                tree.Nodes.Clear();
                Assert.Empty(tree.SelectedNodes);
            }
        }

        [Fact]
        public void AdvTree_ClickOnTheDocumentsDateHeaderSortsByDate()
        {
            // As FormRiepilogoPW.CreaNodoDocumenti: the children's "Data" column sorts through the
            // comparers of TreeAdv.AgganciaOrdinatoreData, first ascending, then descending.
            using (var form = new Form { Width = 400, Height = 300 })
            {
                var tree = new AdvTree { Dock = DockStyle.Fill, DeepSort = true };
                Node padre = TreeAdv.CreaNodo("<b>Documenti inseriti</b>");
                DevComponents.AdvTree.ColumnHeader colonna = TreeAdv.CreaColonna("Data", true);
                TreeAdv.AgganciaOrdinatoreData(colonna);
                padre.NodesColumns.Add(colonna);
                padre.NodesColumns.Add(TreeAdv.CreaColonna("Nome file", true));
                foreach (int giorno in new[] { 20, 3, 11 })
                {
                    var doc = new Utilities.StoricoPw.Documento(1, Utilities.StoricoPw.Commons.Operazione.Insert, 1, 1, "atto " + giorno,
                        new DateTime(2023, 12, giorno), "atto.pdf", Utilities.StoricoPw.Documento.Tipologia.Documento, "", "", "", true, true);
                    Node nodo = TreeAdv.CreaNodo(doc.GetRiassunto(), true, null, 1);
                    nodo.DataKey = doc;
                    padre.Nodes.Add(nodo);
                }
                padre.Expanded = true;
                tree.Nodes.Add(padre);
                form.Controls.Add(tree);
                form.Show();
                Func<IEnumerable<int>> giorni = () => padre.Nodes.Select(n => ((Utilities.StoricoPw.Documento)n.DataKey).Data.Day);

                // The header row of the children: the first line after the parent with no node.
                int yHeader = Ys(tree).First(y => y > RowY(tree, padre) && tree.GetNodeAt(5, y) == null);
                Call(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 20, yHeader, 0));
                Assert.Equal(new[] { 3, 11, 20 }, giorni());
                Call(tree, "OnMouseDown", new MouseEventArgs(MouseButtons.Left, 1, 20, yHeader, 0));
                Assert.Equal(new[] { 20, 11, 3 }, giorni());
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
