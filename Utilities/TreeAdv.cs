/*
 * Helpers for DevComponents AdvTree controls: setting check states recursively, gathering checked
 * nodes, creating column headers, a pair of date comparers for column sorting, and node factories
 * with text, cells, images and text colour. Both recursive walks go depth first, visiting each
 * node before its children and the root nodes in order.
 */
using DevComponents.AdvTree;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using Utilities.Properties;
using ElementStyle = DevComponents.DotNetBar.ElementStyle;

namespace Utilities
{
    public static class TreeAdv
    {
        /// <summary>
        /// Sets every node in the tree, at any depth, to the same checked state, and passes
        /// actionSource down to each SetChecked call.
        /// </summary>
        public static void SetNodesChecked(AdvTree Albero, bool Checked, DevComponents.AdvTree.eTreeAction actionSource)
        {
            for (var a = 0; a < Albero.Nodes.Count; a++)
                SetNodesChecked(Albero.Nodes[a], Checked, actionSource);
        }

        public static void SetNodesChecked(Node Nodo, bool Checked, DevComponents.AdvTree.eTreeAction actionSource)
        {
            Nodo.SetChecked(Checked, actionSource);
            for (var a = 0; a < Nodo.Nodes.Count; a++)
                SetNodesChecked(Nodo.Nodes[a], Checked, actionSource);
        }

        public static ColumnHeader CreaColonna(string TextHeader, int width)
        {
            var a = new ColumnHeader(TextHeader);
            a.Width.Absolute = width;
            return a;
        }

        public static ColumnHeader CreaColonna(string TextHeader, bool AutoSize)
        {
            var a = new ColumnHeader(TextHeader);
            a.Width.AutoSize = AutoSize;
            a.Width.AutoSizeMinHeader = true;
            return a;
        }

        public static void AgganciaOrdinatoreData(ColumnHeader Colonna)
        {
            // Only a column with no comparer gets the date comparers, so a comparer already
            // attached stays in place. The ascending and reverse comparers are always attached
            // together.
            if (Colonna.SortComparer == null)
            {
                Colonna.SortComparer = new sortDateHelper();
                Colonna.SortComparerReverse = new sortDateHelper_Reverse();
            }
        }

        public class sortDateHelper : IComparer
        {
#region IComparer Members

            /// <summary>
            /// Nodes whose DataKey is a StoricoPw.Documento or a DocumentoPratica are ordered by
            /// their Data, earlier first. The kind is decided from the first argument alone, so
            /// both nodes are expected to carry the same DataKey type. Anything else is compared by
            /// its ToString text.
            /// </summary>
            int IComparer.Compare(object a, object b)
            {
                if (a is Node)
                {
                    var a1 = (Node) a;
                    var b1 = (Node) b;
                    if ((a as Node).DataKey is StoricoPw.Documento)
                        return DateTime.Compare((a1.DataKey as StoricoPw.Documento).Data, (b1.DataKey as StoricoPw.Documento).Data);
                    else if ((a as Node).DataKey is DocumentoPratica)
                        return DateTime.Compare((a1.DataKey as DocumentoPratica).Data, (b1.DataKey as DocumentoPratica).Data);
                }

                return a.ToString().CompareTo(b.ToString());
            }

#endregion
        }

        public class sortDateHelper_Reverse : IComparer
        {
#region IComparer Members

            /// <summary>
            /// Follows the same rules as sortDateHelper with the operands swapped, so a later Data
            /// sorts first and text sorts descending.
            /// </summary>
            int IComparer.Compare(object a, object b)
            {
                if (a is Node)
                {
                    var a1 = (Node) a;
                    var b1 = (Node) b;
                    if ((a as Node).DataKey is StoricoPw.Documento)
                        return DateTime.Compare((b1.DataKey as StoricoPw.Documento).Data, (a1.DataKey as StoricoPw.Documento).Data);
                    else if ((a as Node).DataKey is DocumentoPratica)
                        return DateTime.Compare((b1.DataKey as DocumentoPratica).Data, (a1.DataKey as DocumentoPratica).Data);
                }

                return b.ToString().CompareTo(a.ToString());
            }

#endregion
        }

        /// <summary>
        /// The first string becomes the node text (cell 0) and each further string an extra cell,
        /// so the list must not be empty. In horizontal mode the image goes on the cell at
        /// IndexColonnaImmagineIfOrizzontale, which must exist. In vertical mode the cells are
        /// stacked and left-aligned, the image goes on cell 0 and cell 1 gets the Transparent_16
        /// resource, so vertical mode needs at least two strings, for example Doc and Note.
        /// </summary>
        public static Node CreaNodo(List<string> TestoCelle, bool Orizzontale, Image Immagine, int IndexColonnaImmagineIfOrizzontale = 0)
        {
            if (TestoCelle.Count == 0)
                throw new Exception("Non è stato specificato il testo da inserire nel nodo!");
            Node Nodo;
            Cell Riga;
            Nodo = CreaNodo(TestoCelle[0]);
            if (!Orizzontale)
            {
                Nodo.CellLayout = eCellLayout.Vertical;
                Nodo.VerticalCellLayoutAlignment = eHorizontalAlign.Left;
            }

            for (var a = 1; a < TestoCelle.Count; a++)
            {
                Riga = new Cell(TestoCelle[a]);
                Nodo.Cells.Add(Riga);
            }

            if (Orizzontale)
                Nodo.Cells[IndexColonnaImmagineIfOrizzontale].Images.Image = Immagine;
            else
            {
                Nodo.Cells[0].Images.Image = Immagine;
                Nodo.Cells[1].Images.Image = Resources.Transparent_16;
            }

            return Nodo;
        }

        public static Node[] CreaNodi(List<string> TestoNodi)
        {
            return CreaNodi(TestoNodi.ToArray());
        }

        /// <summary>
        /// Returns one plain node per string, in the same order and without images; an empty array
        /// gives an empty result.
        /// </summary>
        public static Node[] CreaNodi(string[] TestoNodi)
        {
            var Nodi = new Node[TestoNodi.Length];
            for (var a = 0; a < TestoNodi.Length; a++)
                Nodi[a] = CreaNodo(TestoNodi[a]);
            return Nodi;
        }

        public static Node CreaNodo(string TestoNodo, Image Immagine)
        {
            var Nodo = CreaNodo(TestoNodo);
            Nodo.Image = Immagine;
            return Nodo;
        }

        public static Node CreaNodo(string TestoNodo)
        {
            return new Node(TestoNodo);
        }

        public static Node CreaNodo(string TestoNodo, Image Immagine, Color ColoreTesto)
        {
            return CreaNodo(TestoNodo, Immagine, new ElementStyle(ColoreTesto));
        }

        private static Node CreaNodo(string TestoNodo, Image Immagine, ElementStyle Stile)
        {
            var Nodo = new Node(TestoNodo,Stile);
            Nodo.Image = Immagine;
            return Nodo;
        }
        
        public static void SetColoreTesto(Node NodoDaColorare,Color ColoreTesto)
        {
            // Replaces the node's whole Style with a new one built only from the colour, so any
            // other style settings the node had are no longer used.
            NodoDaColorare.Style = new ElementStyle(ColoreTesto);
        }
        /// <summary>
        /// Unchecked nodes are still searched, so checked descendants of an unchecked parent are
        /// included, and parents come before their descendants in the result.
        /// </summary>
        public static List<Node> GetNodiChecckati(AdvTree Albero)
        {
            List<Node> listaNodiChecked = new List<Node>();
            foreach (Node nodoFratello in Albero.Nodes)
                listaNodiChecked.AddRange(GetNodiChecckati(nodoFratello));
            return listaNodiChecked;
        }
        private static List<Node> GetNodiChecckati(Node Nodo)
        {
            List<Node> lista = new List<Node>();
            if (Nodo.Checked) lista.Add( Nodo);
            foreach (Node nodoFiglio in Nodo.Nodes)
                lista.AddRange(GetNodiChecckati(nodoFiglio));
            return lista;
        }
    }
}
