// Stand-in for BrightIdeasSoftware.ObjectListView and FastObjectListView (ObjectListView library):
// a details ListView whose rows are plain objects. Columns (OLVColumn) show their aspects; the list
// sorts, filters (ModelFilter), groups, keeps check boxes on a bool property (CheckedAspectName),
// edits cells and raises the formatting, tool tip and hyperlink events on those objects.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using System.Windows.Forms.VisualStyles;

namespace BrightIdeasSoftware
{
    public class ObjectListView : ListView, System.ComponentModel.ISupportInitialize
    {
        // The designers wrap their settings in BeginInit/EndInit; nothing needs deferring here.
        public void BeginInit() { }
        public void EndInit() { }
        public enum CellEditActivateMode { None = 0, SingleClick = 1, DoubleClick = 2, F2Only = 3, SingleClickAlways = 4 }
        public enum ColumnSelectBehaviour { None, InlineMenu, Submenu, ModelDialog }

        private IEnumerable oggetti;
        private ArrayList modelli = new ArrayList();
        private ArrayList filtrati = new ArrayList();
        private List<OLVColumn> tutteLeColonne = new List<OLVColumn>();
        private readonly Hashtable spunte = new Hashtable();
        private IModelFilter filtro;
        private OLVColumn colonnaGruppi;
        private SortOrder ordineGruppi;
        private bool costruendo, adattando, selezioneInSospeso;
        private Control editor;
        private Label listaVuota;
        private KeyValuePair<int, bool>? checkBloccato;
        private MouseButtons tastoIntestazione;
        private readonly Control intestazione;
        private CellEditEventArgs modifica;
        private readonly ToolTip suggerimento = new ToolTip();
        private OLVListItem rigaSuggerimento;
        private OLVColumn colonnaSuggerimento;

        public ObjectListView()
        {
            View = View.Details;
            // Mono's ListView raises ColumnClick for any button on its header control; its right
            // button opens the column menu instead, as in the real control.
            intestazione = typeof(ListView).GetField("header_control", BindingFlags.Instance | BindingFlags.NonPublic)?.GetValue(this) as Control;
            if (intestazione != null)
                intestazione.MouseDown += (s, e) =>
                {
                    tastoIntestazione = e.Button;
                    // Any behaviour other than None shows the same plain show-or-hide column menu
                    // in this stub, whereas the library builds an inline menu, a submenu or a
                    // dialog depending on SelectColumnsOnRightClickBehaviour.
                    if (e.Button == MouseButtons.Right && SelectColumnsOnRightClick && SelectColumnsOnRightClickBehaviour != ColumnSelectBehaviour.None)
                        MenuColonne().Show(intestazione, e.Location);
                };
            // The column's ToolTipText is the tool tip of its header.
            PropertyInfo entrata = typeof(ListView).GetProperty("EnteredColumnHeader", BindingFlags.Instance | BindingFlags.NonPublic);
            if (intestazione == null || entrata == null) return;
            intestazione.MouseMove += (s, e) =>
            {
                OLVColumn colonna = entrata.GetValue(this, null) as OLVColumn;
                if (colonna == colonnaSuggerimento && rigaSuggerimento == null) return;
                rigaSuggerimento = null;
                colonnaSuggerimento = colonna;
                suggerimento.Hide(intestazione);
                if (colonna == null || string.IsNullOrEmpty(colonna.ToolTipText)) return;
                suggerimento.IsBalloon = false;
                suggerimento.ToolTipTitle = "";
                suggerimento.Show(colonna.ToolTipText, intestazione, e.X + 12, e.Y + 20, 5000);
            };
            intestazione.MouseLeave += (s, e) => { colonnaSuggerimento = null; suggerimento.Hide(intestazione); };
        }

        /// <summary>A menu to show or hide each column (IsVisible), as the real control's header menu.</summary>
        private ContextMenuStrip MenuColonne()
        {
            ContextMenuStrip menu = new ContextMenuStrip();
            foreach (OLVColumn colonna in AllColumns)
            {
                OLVColumn c = colonna;
                ToolStripMenuItem voce = new ToolStripMenuItem(c.Text) { Checked = c.IsVisible, Enabled = c.Hideable && !(c.IsVisible && Columns.Count == 1) };
                voce.Click += (s, e) => { c.IsVisible = !c.IsVisible; RebuildColumns(); };
                menu.Items.Add(voce);
            }
            return menu;
        }

        #region Events
        public event CellEditEventHandler CellEditStarting;
        public event CellEditEventHandler CellEditFinishing;
        public event EventHandler<FormatRowEventArgs> FormatRow;
        public event EventHandler<FormatCellEventArgs> FormatCell;
        public event EventHandler<ToolTipShowingEventArgs> CellToolTipShowing;
        public event EventHandler<HyperlinkClickedEventArgs> HyperlinkClicked;
        public event EventHandler SelectionChanged;
        #endregion

        #region Properties
        public string CheckedAspectName { get; set; }
        public CellEditActivateMode CellEditActivation { get; set; }
        public OLVColumn PrimarySortColumn { get; set; }
        public SortOrder PrimarySortOrder { get; set; }
        public bool UseFiltering { get; set; }
        public bool UseCellFormatEvents { get; set; }
        public bool UseHyperlinks { get; set; }
        public bool UseAlternatingBackColors { get; set; }
        public Color AlternateRowBackColor { get; set; } = Color.Empty;
        public bool ShowItemCountOnGroups { get; set; }
        public bool SortGroupItemsByPrimaryColumn { get; set; } = true;
        public string EmptyListMsg { get; set; }
        public bool SelectColumnsOnRightClick { get; set; } = true;
        public ColumnSelectBehaviour SelectColumnsOnRightClickBehaviour { get; set; } = ColumnSelectBehaviour.InlineMenu;
        // Pure styling of the real control: kept, not drawn.
        public new bool VirtualMode { get; set; }
        /// <summary>
        /// Setting OwnerDraw here only stores the value and does not change drawing: base.OwnerDraw
        /// is switched on by AggiornaDisegno only for sub-item images or header check boxes,
        /// whereas in the library OwnerDraw is what lets its renderers draw the cells.
        /// </summary>
        public new bool OwnerDraw { get; set; }
        public int RowHeight { get; set; } = -1;
        public bool ShowSortIndicators { get; set; } = true;
        public bool ShowImagesOnSubItems { get; set; }
        /// <summary>
        /// This stub only stores ShowCommandMenuOnRightClick and ShowFilterMenuOnRightClick, and
        /// its right-click header menu lists only the columns, while the library adds sorting,
        /// grouping and filtering commands to that menu when these are on.
        /// </summary>
        public bool ShowCommandMenuOnRightClick { get; set; }
        public bool ShowFilterMenuOnRightClick { get; set; }
        public bool ShowHeaderInAllViews { get; set; } = true;
        public bool UseFilterIndicator { get; set; }
        public bool UseHotItem { get; set; }
        public bool HeaderUsesThemes { get; set; }
        public bool CopySelectionOnControlCUsesDragSource { get; set; }
        public int SpaceBetweenGroups { get; set; }
        public Color HighlightBackgroundColor { get; set; }
        public Color HighlightForegroundColor { get; set; }
        public Color UnfocusedHighlightBackgroundColor { get; set; }

        /// <summary>Every column, shown or hidden (IsVisible); Columns holds the shown ones.</summary>
        public List<OLVColumn> AllColumns
        {
            get
            {
                if (tutteLeColonne.Count == 0)
                    tutteLeColonne.AddRange(Columns.OfType<OLVColumn>());
                return tutteLeColonne;
            }
            set { tutteLeColonne = value ?? new List<OLVColumn>(); }
        }

        public IModelFilter ModelFilter
        {
            get { return filtro; }
            set
            {
                filtro = value;
                if (value != null) UseFiltering = true;
                BuildList(true);
            }
        }

        /// <summary>The collection given to SetObjects (an ArrayList once rows were added or removed).</summary>
        public IEnumerable Objects
        {
            get { return oggetti ?? modelli; }
            set { SetObjects(value); }
        }

        /// <summary>The rows that pass the filter, in the order shown.</summary>
        public IEnumerable FilteredObjects { get { return filtrati; } }
        #endregion

        #region Rows
        public void SetObjects(IEnumerable collection) { SetObjects(collection, false); }

        public void SetObjects(IEnumerable collection, bool preserveState)
        {
            oggetti = collection;
            modelli = new ArrayList();
            if (collection != null)
                foreach (object o in collection) modelli.Add(o);
            if (!preserveState) spunte.Clear();
            BuildList(preserveState);
        }

        public void ClearObjects() { SetObjects(null); }

        public void AddObject(object modelObject) { AddObjects(new[] { modelObject }); }

        public void AddObjects(ICollection modelObjects)
        {
            modelli.AddRange(modelObjects);
            oggetti = modelli;
            BuildList(true);
        }

        public void RemoveObject(object modelObject) { RemoveObjects(new[] { modelObject }); }

        public void RemoveObjects(ICollection modelObjects)
        {
            foreach (object o in new ArrayList(modelObjects))
            {
                modelli.Remove(o);
                spunte.Remove(o);
            }
            oggetti = modelli;
            BuildList(true);
        }

        /// <summary>Shows again the texts, check and formatting of the row of this object.</summary>
        public void RefreshObject(object modelObject)
        {
            OLVListItem item = ModelToItem(modelObject);
            if (item == null) return;
            costruendo = true;
            try { RiempiRiga(item, item.Index); }
            finally { costruendo = false; }
        }

        public void RefreshObjects(IList modelObjects)
        {
            foreach (object o in modelObjects) RefreshObject(o);
        }

        public OLVListItem GetItem(int index)
        {
            return index >= 0 && index < Items.Count ? Items[index] as OLVListItem : null;
        }

        public object GetModelObject(int index)
        {
            OLVListItem item = GetItem(index);
            return item == null ? null : item.RowObject;
        }

        public OLVListItem ModelToItem(object modelObject)
        {
            foreach (OLVListItem item in Items)
                if (Equals(item.RowObject, modelObject)) return item;
            return null;
        }

        public int IndexOf(object modelObject)
        {
            OLVListItem item = ModelToItem(modelObject);
            return item == null ? -1 : item.Index;
        }

        public void EnsureModelVisible(object modelObject)
        {
            OLVListItem item = ModelToItem(modelObject);
            if (item != null) item.EnsureVisible();
        }
        #endregion

        #region Selection
        public object SelectedObject
        {
            get { return SelectedIndices.Count == 1 ? GetModelObject(SelectedIndices[0]) : null; }
            set { SelectedObjects = value == null ? new ArrayList() : new ArrayList { value }; }
        }

        public IList SelectedObjects
        {
            get
            {
                ArrayList sel = new ArrayList();
                foreach (int i in SelectedIndices) sel.Add(GetModelObject(i));
                return sel;
            }
            set
            {
                SelectedIndices.Clear();
                if (value == null) return;
                foreach (object o in value)
                {
                    OLVListItem item = ModelToItem(o);
                    if (item != null) item.Selected = true;
                }
            }
        }

        public int SelectedIndex
        {
            get { return SelectedIndices.Count == 1 ? SelectedIndices[0] : -1; }
            set
            {
                SelectedIndices.Clear();
                if (value >= 0 && value < Items.Count) SelectedIndices.Add(value);
            }
        }

        public void SelectObject(object modelObject) { SelectObject(modelObject, false); }

        public void SelectObject(object modelObject, bool setFocus)
        {
            OLVListItem item = ModelToItem(modelObject);
            if (item == null) return;
            item.Selected = true;
            if (setFocus) item.Focused = true;
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            // Like the real control: one SelectionChanged for a burst of selection changes.
            if (selezioneInSospeso) return;
            selezioneInSospeso = true;
            if (IsHandleCreated) BeginInvoke(new MethodInvoker(AvvisaSelezione));
            else AvvisaSelezione();
        }

        private void AvvisaSelezione()
        {
            selezioneInSospeso = false;
            if (SelectionChanged != null) SelectionChanged(this, EventArgs.Empty);
        }
        #endregion

        #region Check boxes
        /// <summary>Turned on with rows already shown, the rows show their objects' checks.</summary>
        public new bool CheckBoxes
        {
            get { return base.CheckBoxes; }
            set
            {
                if (base.CheckBoxes == value) return;
                base.CheckBoxes = value;
                if (Items.Count > 0) BuildList(true);
            }
        }

        /// <summary>The checked rows: those shown, in their order, then the filtered-out ones.</summary>
        public IList CheckedObjects
        {
            get
            {
                ArrayList spuntati = new ArrayList();
                HashSet<object> mostrati = new HashSet<object>();
                foreach (OLVListItem item in Items)
                {
                    mostrati.Add(item.RowObject);
                    if (IsChecked(item.RowObject)) spuntati.Add(item.RowObject);
                }
                foreach (object o in modelli)
                    if (!mostrati.Contains(o) && IsChecked(o)) spuntati.Add(o);
                return spuntati;
            }
            set
            {
                ArrayList nuovi = value == null ? new ArrayList() : new ArrayList(value);
                foreach (object o in modelli) ImpostaSpunta(o, nuovi.Contains(o));
            }
        }

        public object CheckedObject
        {
            get { IList c = CheckedObjects; return c.Count == 1 ? c[0] : null; }
            set { CheckedObjects = value == null ? null : new ArrayList { value }; }
        }

        public void CheckObjects(IEnumerable modelObjects)
        {
            foreach (object o in modelObjects) ImpostaSpunta(o, true);
        }

        public void UncheckObjects(IEnumerable modelObjects)
        {
            foreach (object o in modelObjects) ImpostaSpunta(o, false);
        }

        public void CheckObject(object modelObject) { ImpostaSpunta(modelObject, true); }

        public void UncheckObject(object modelObject) { ImpostaSpunta(modelObject, false); }

        public bool IsChecked(object modelObject)
        {
            if (string.IsNullOrEmpty(CheckedAspectName)) return spunte.ContainsKey(modelObject);
            object v = new OLVColumn { AspectName = CheckedAspectName }.GetValue(modelObject);
            return v is bool && (bool)v;
        }

        private void ScriviSpunta(object modelObject, bool valore)
        {
            if (!string.IsNullOrEmpty(CheckedAspectName))
                new OLVColumn { AspectName = CheckedAspectName }.PutValue(modelObject, valore);
            else if (valore) spunte[modelObject] = true;
            else spunte.Remove(modelObject);
        }

        private void ImpostaSpunta(object modelObject, bool valore)
        {
            OLVListItem item = ModelToItem(modelObject);
            if (item != null && CheckBoxes && item.Checked != valore) item.Checked = valore; // OnItemChecked writes it
            else ScriviSpunta(modelObject, valore);
        }

        protected override void OnItemCheck(ItemCheckEventArgs ice)
        {
            if (costruendo) return;
            CheckState richiesto = ice.NewValue;
            base.OnItemCheck(ice);
            // A handler that changes NewValue decides the state, as in .NET (Mono's ListView ignores it).
            if (ice.NewValue != richiesto) checkBloccato = new KeyValuePair<int, bool>(ice.Index, ice.NewValue == CheckState.Checked);
        }

        protected override void OnItemChecked(ItemCheckedEventArgs e)
        {
            if (costruendo) return;
            if (checkBloccato.HasValue && checkBloccato.Value.Key == e.Item.Index)
            {
                bool valore = checkBloccato.Value.Value;
                checkBloccato = null;
                costruendo = true;
                e.Item.Checked = valore;
                costruendo = false;
                if (valore == IsChecked(((OLVListItem)e.Item).RowObject)) return;
            }
            OLVListItem item = e.Item as OLVListItem;
            if (item != null) ScriviSpunta(item.RowObject, item.Checked);
            if (intestazione != null && base.OwnerDraw) intestazione.Invalidate();
            base.OnItemChecked(e);
        }
        #endregion

        #region Sorting, filtering, grouping, building
        public new void Sort() { Sort(PrimarySortColumn, PrimarySortOrder); }

        public void Sort(OLVColumn columnToSort) { Sort(columnToSort, SortOrder.Ascending); }

        public void Sort(OLVColumn columnToSort, SortOrder order)
        {
            PrimarySortColumn = columnToSort;
            PrimarySortOrder = order;
            // A groupable column regroups the rows; any other keeps the groups there are.
            if (columnToSort != null && columnToSort.Groupable) colonnaGruppi = null;
            BuildList(true);
        }

        /// <summary>Groups the rows by the column's group key; rows keep the primary sort inside groups.</summary>
        public void BuildGroups(OLVColumn column, SortOrder order)
        {
            colonnaGruppi = column;
            ordineGruppi = order;
            BuildList(true);
        }

        public void BuildList() { BuildList(true); }

        public void BuildList(bool shouldPreserveState)
        {
            IList selezionati = shouldPreserveState ? SelectedObjects : null;

            IEnumerable<object> righe = modelli.Cast<object>();
            if (UseFiltering && filtro != null) righe = righe.Where(filtro.Filter);
            OLVColumn ordina = PrimarySortColumn;
            if (ordina != null && PrimarySortOrder != SortOrder.None)
                righe = PrimarySortOrder == SortOrder.Descending
                    ? righe.OrderByDescending(o => ordina.GetValue(o), Comparatore.Istanza)
                    : righe.OrderBy(o => ordina.GetValue(o), Comparatore.Istanza);
            filtrati = new ArrayList(righe.ToList());

            costruendo = true;
            BeginUpdate();
            try
            {
                Items.Clear();
                Groups.Clear();
                OLVListItem[] nuove = new OLVListItem[filtrati.Count];
                for (int i = 0; i < nuove.Length; i++)
                {
                    nuove[i] = new OLVListItem(filtrati[i]);
                    RiempiRiga(nuove[i], i);
                }
                CreaGruppi(nuove);
                Items.AddRange(nuove);
                if (selezionati != null) SelectedObjects = selezionati;
            }
            finally
            {
                EndUpdate();
                costruendo = false;
            }
            AdattaColonne();
            MostraListaVuota();
            AggiornaDisegno();
        }

        /// <summary>The list draws itself where plain ListView can't: images of other cells, header check boxes.</summary>
        internal void AggiornaDisegno()
        {
            List<OLVColumn> colonne = Columns.OfType<OLVColumn>().ToList();
            base.OwnerDraw = (ShowImagesOnSubItems && colonne.Skip(1).Any(c => c.ImageGetter != null)) || (CheckBoxes && colonne.Any(c => c.HeaderCheckBox));
            if (intestazione != null) intestazione.Invalidate();
        }

        /// <summary>EmptyListMsg, written over the list while it has no rows.</summary>
        private void MostraListaVuota()
        {
            bool mostra = Items.Count == 0 && !string.IsNullOrEmpty(EmptyListMsg);
            if (listaVuota == null)
            {
                if (!mostra) return;
                listaVuota = new Label { AutoSize = true, ForeColor = Color.Gray, Location = new Point(10, 30) };
                Controls.Add(listaVuota);
            }
            listaVuota.Text = EmptyListMsg;
            listaVuota.BackColor = BackColor;
            listaVuota.Visible = mostra;
            if (mostra) listaVuota.BringToFront();
        }

        private void CreaGruppi(OLVListItem[] righe)
        {
            OLVColumn colonna = colonnaGruppi ?? PrimarySortColumn;
            SortOrder ordine = colonnaGruppi != null ? ordineGruppi : PrimarySortOrder;
            if (!ShowGroups || colonna == null || !colonna.Groupable || View != View.Details) return;
            var gruppi = righe.GroupBy(r => colonna.GetGroupKey(r.RowObject)).ToList();
            gruppi = (ordine == SortOrder.Descending
                ? gruppi.OrderByDescending(g => g.Key, Comparatore.Istanza)
                : gruppi.OrderBy(g => g.Key, Comparatore.Istanza)).ToList();
            foreach (var g in gruppi)
            {
                string titolo = colonna.ConvertGroupKeyToTitle(g.Key);
                if (ShowItemCountOnGroups) titolo = string.Format(g.Count() == 1 ? "{0} [{1} item]" : "{0} [{1} items]", titolo, g.Count());
                ListViewGroup gruppo = new ListViewGroup(titolo);
                Groups.Add(gruppo);
                foreach (OLVListItem r in g) r.Group = gruppo;
            }
        }

        /// <summary>Fills one row from its object: cell texts, image, check, then FormatRow/FormatCell.</summary>
        private void RiempiRiga(OLVListItem item, int indice)
        {
            object riga = item.RowObject;
            List<OLVColumn> colonne = Columns.OfType<OLVColumn>().ToList();
            item.SubItems.Clear();
            item.UseItemStyleForSubItems = true;
            item.BackColor = !UseAlternatingBackColors || indice % 2 == 0 ? BackColor : AlternateRowBackColor.IsEmpty ? Color.LemonChiffon : AlternateRowBackColor;
            item.ForeColor = ForeColor;
            for (int c = 0; c < colonne.Count; c++)
            {
                string testo = colonne[c].GetStringValue(riga);
                if (c == 0) item.Text = testo;
                else item.SubItems.Add(testo);
            }
            if (colonne.Count > 0) ImpostaImmagine(item, colonne[0].GetImage(riga));
            item.ImmaginiCelle = ShowImagesOnSubItems ? colonne.Select(c => c.GetImage(riga)).ToArray() : null;
            if (CheckBoxes) item.Checked = IsChecked(riga);

            FormatRowEventArgs args = new FormatRowEventArgs { ListView = this, Item = item, RowIndex = indice, DisplayIndex = indice, UseCellFormatEvents = UseCellFormatEvents };
            if (FormatRow != null) FormatRow(this, args);
            if (!args.UseCellFormatEvents) return;
            item.UseItemStyleForSubItems = false;
            for (int c = 0; c < colonne.Count; c++)
            {
                FormatCellEventArgs cella = new FormatCellEventArgs
                {
                    ListView = this, Item = item, RowIndex = indice, DisplayIndex = indice, UseCellFormatEvents = true,
                    Column = colonne[c], ColumnIndex = c, SubItem = item.SubItems[c], CellValue = colonne[c].GetValue(riga)
                };
                if (FormatCell != null) FormatCell(this, cella);
            }
        }

        private void ImpostaImmagine(OLVListItem item, object immagine)
        {
            if (immagine is int) item.ImageIndex = (int)immagine;
            else if (immagine is string) item.ImageKey = (string)immagine;
            else if (immagine is Image)
            {
                if (SmallImageList == null) SmallImageList = new ImageList();
                string chiave = "olv" + immagine.GetHashCode();
                if (!SmallImageList.Images.ContainsKey(chiave)) SmallImageList.Images.Add(chiave, (Image)immagine);
                item.ImageKey = chiave;
            }
        }

        #region Images of the other cells (ShowImagesOnSubItems), drawn by the list
        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            base.OnDrawColumnHeader(e);
            OLVColumn colonna = e.Header as OLVColumn;
            if (colonna == null || !colonna.HeaderCheckBox || !CheckBoxes)
            {
                e.DrawDefault = true;
                return;
            }
            // The header check box: checked when every row shown is checked, mixed when some are.
            int spuntati = filtrati.Cast<object>().Count(IsChecked);
            CheckBoxState stato = spuntati == 0 ? CheckBoxState.UncheckedNormal : spuntati == filtrati.Count ? CheckBoxState.CheckedNormal : CheckBoxState.MixedNormal;
            e.DrawBackground();
            CheckBoxRenderer.DrawCheckBox(e.Graphics, new Point(e.Bounds.X + 4, e.Bounds.Y + (e.Bounds.Height - 13) / 2), stato);
            Rectangle testo = new Rectangle(e.Bounds.X + 20, e.Bounds.Y, Math.Max(0, e.Bounds.Width - 22), e.Bounds.Height);
            TextRenderer.DrawText(e.Graphics, colonna.Text, e.Font ?? Font, testo, e.ForeColor, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            e.DrawDefault = false;
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);
            OLVListItem item = e.Item as OLVListItem;
            object immagine = item == null || item.ImmaginiCelle == null || e.ColumnIndex >= item.ImmaginiCelle.Length ? null : item.ImmaginiCelle[e.ColumnIndex];
            if (immagine is int && SmallImageList != null && (int)immagine >= 0 && (int)immagine < SmallImageList.Images.Count) immagine = SmallImageList.Images[(int)immagine];
            else if (immagine is string && SmallImageList != null) immagine = SmallImageList.Images[(string)immagine];
            Image figura = immagine as Image;
            if (e.ColumnIndex == 0 || figura == null)
            {
                e.DrawDefault = true;
                return;
            }
            bool selezionata = item.Selected && (FullRowSelect || e.ColumnIndex == 0);
            using (Brush sfondo = new SolidBrush(selezionata ? SystemColors.Highlight : e.SubItem.BackColor))
                e.Graphics.FillRectangle(sfondo, e.Bounds);
            Size lato = SmallImageList != null ? SmallImageList.ImageSize : new Size(16, 16);
            int x = string.IsNullOrEmpty(e.SubItem.Text) ? e.Bounds.X + (e.Bounds.Width - lato.Width) / 2 : e.Bounds.X + 2;
            e.Graphics.DrawImage(figura, new Rectangle(x, e.Bounds.Y + (e.Bounds.Height - lato.Height) / 2, lato.Width, lato.Height));
            Rectangle testo = new Rectangle(e.Bounds.X + lato.Width + 4, e.Bounds.Y, Math.Max(0, e.Bounds.Width - lato.Width - 4), e.Bounds.Height);
            TextRenderer.DrawText(e.Graphics, e.SubItem.Text, e.SubItem.Font, testo, selezionata ? SystemColors.HighlightText : e.SubItem.ForeColor,
                TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.SingleLine);
        }
        #endregion

        /// <summary>Puts back in Columns the columns of AllColumns that are IsVisible, keeping their display order.</summary>
        public void RebuildColumns()
        {
            List<OLVColumn> visibili = AllColumns.Where(c => c.IsVisible).ToList();
            Dictionary<OLVColumn, int> posizioni = visibili.ToDictionary(c => c, c => c.DisplayIndex);
            Columns.Clear();
            Columns.AddRange(visibili.ToArray());
            int n = 0;
            foreach (OLVColumn c in visibili.OrderBy(c => posizioni[c]))
                c.DisplayIndex = n++;
            BuildList(true);
        }

        private sealed class Comparatore : IComparer<object>
        {
            public static readonly Comparatore Istanza = new Comparatore();
            public int Compare(object x, object y)
            {
                if (x == null || x == DBNull.Value) return y == null || y == DBNull.Value ? 0 : -1;
                if (y == null || y == DBNull.Value) return 1;
                if (x is string && y is string) return string.Compare((string)x, (string)y, StringComparison.CurrentCultureIgnoreCase);
                if (x.GetType() == y.GetType() && x is IComparable) return ((IComparable)x).CompareTo(y);
                return string.Compare(x.ToString(), y.ToString(), StringComparison.CurrentCultureIgnoreCase);
            }
        }
        #endregion

        #region Columns: click to sort, free space, width limits
        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            if (tastoIntestazione == MouseButtons.Right) return;
            base.OnColumnClick(e);
            OLVColumn colonna = Columns[e.Column] as OLVColumn;
            if (colonna == null) return;
            if (colonna.HeaderCheckBox && CheckBoxes)
            {
                // The header check box: checks every row, or unchecks all when all are checked.
                IList tutti = new ArrayList(filtrati);
                if (tutti.Cast<object>().All(IsChecked)) UncheckObjects(tutti);
                else CheckObjects(tutti);
            }
            else if (colonna.Sortable)
                Sort(colonna, colonna == PrimarySortColumn && PrimarySortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending);
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            AdattaColonne();
        }

        protected override void OnColumnWidthChanged(ColumnWidthChangedEventArgs e)
        {
            base.OnColumnWidthChanged(e);
            if (adattando) return;
            OLVColumn colonna = Columns[e.ColumnIndex] as OLVColumn;
            adattando = true;
            if (colonna != null && colonna.MinimumWidth > 0 && colonna.Width < colonna.MinimumWidth) colonna.Width = colonna.MinimumWidth;
            if (colonna != null && colonna.MaximumWidth > 0 && colonna.Width > colonna.MaximumWidth) colonna.Width = colonna.MaximumWidth;
            adattando = false;
            if (colonna != null && !colonna.FillsFreeSpace) AdattaColonne();
        }

        /// <summary>Gives the columns that FillsFreeSpace the width the others leave free.</summary>
        private void AdattaColonne()
        {
            List<OLVColumn> riempitive = Columns.OfType<OLVColumn>().Where(c => c.FillsFreeSpace).ToList();
            if (adattando || riempitive.Count == 0) return;
            adattando = true;
            int libero = ClientSize.Width - Columns.OfType<ColumnHeader>().Where(c => !riempitive.Contains(c)).Sum(c => c.Width);
            foreach (OLVColumn c in riempitive)
            {
                int larghezza = Math.Max(libero / riempitive.Count, Math.Max(c.MinimumWidth, 20));
                if (c.MaximumWidth > 0) larghezza = Math.Min(larghezza, c.MaximumWidth);
                c.Width = larghezza;
            }
            adattando = false;
        }
        #endregion

        #region Cells: hit test, editing, tool tips, hyperlinks
        /// <summary>The row and column under a point of the client area.</summary>
        private OLVListItem Cella(Point p, out OLVColumn colonna, out Rectangle bordi)
        {
            colonna = null;
            bordi = Rectangle.Empty;
            OLVListItem item = GetItemAt(p.X, p.Y) as OLVListItem;
            if (item == null) return null;
            int x = item.Bounds.X;
            foreach (ColumnHeader c in Columns.Cast<ColumnHeader>().OrderBy(c => c.DisplayIndex))
            {
                if (p.X >= x && p.X < x + c.Width)
                {
                    colonna = c as OLVColumn;
                    bordi = new Rectangle(x, item.Bounds.Y, c.Width, item.Bounds.Height);
                    return item;
                }
                x += c.Width;
            }
            return item;
        }

        protected override void OnMouseClick(MouseEventArgs e)
        {
            base.OnMouseClick(e);
            OLVColumn colonna;
            Rectangle bordi;
            OLVListItem item = Cella(e.Location, out colonna, out bordi);
            if (item == null || colonna == null || e.Button != MouseButtons.Left) return;
            if (UseHyperlinks && colonna.Hyperlink)
            {
                HyperlinkClickedEventArgs args = new HyperlinkClickedEventArgs
                {
                    ListView = this, Item = item, Column = colonna, SubItem = item.SubItems[colonna.Index], Url = item.SubItems[colonna.Index].Text
                };
                // In this stub the URL is never opened whether or not a handler is attached,
                // unlike the library, which opens the URL itself when no handler marks the event
                // as handled.
                if (HyperlinkClicked != null) HyperlinkClicked(this, args);
                return;
            }
            if (CellEditActivation == CellEditActivateMode.SingleClick || CellEditActivation == CellEditActivateMode.SingleClickAlways)
                StartCellEdit(item, colonna.Index);
        }

        protected override void OnMouseDoubleClick(MouseEventArgs e)
        {
            base.OnMouseDoubleClick(e);
            OLVColumn colonna;
            Rectangle bordi;
            OLVListItem item = Cella(e.Location, out colonna, out bordi);
            if (item != null && colonna != null && CellEditActivation == CellEditActivateMode.DoubleClick)
                StartCellEdit(item, colonna.Index);
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            base.OnKeyDown(e);
            if (e.KeyCode != Keys.F2 || CellEditActivation == CellEditActivateMode.None || SelectedIndices.Count == 0) return;
            OLVListItem item = GetItem(SelectedIndices[0]);
            OLVColumn colonna = Columns.OfType<OLVColumn>().FirstOrDefault(c => c.IsEditable && !string.IsNullOrEmpty(c.AspectName));
            if (colonna != null) StartCellEdit(item, colonna.Index);
        }

        /// <summary>Opens the editor of a cell: CellEditStarting may cancel it or give its own control.</summary>
        public void StartCellEdit(OLVListItem item, int subItemIndex)
        {
            OLVColumn colonna = subItemIndex >= 0 && subItemIndex < Columns.Count ? Columns[subItemIndex] as OLVColumn : null;
            if (item == null || colonna == null || !colonna.IsEditable || string.IsNullOrEmpty(colonna.AspectName)) return;
            if (editor != null) FineModifica(true);
            int x = item.Bounds.X + Columns.Cast<ColumnHeader>().Where(c => c.DisplayIndex < colonna.DisplayIndex).Sum(c => c.Width);
            Rectangle bordi = new Rectangle(x, item.Bounds.Y, colonna.Width, item.Bounds.Height);
            object valore = colonna.GetValue(item.RowObject);
            // This stub always offers a TextBox holding the value's ToString(), unlike the
            // library, whose editor registry picks the editor by the value's type, such as a date
            // picker for a DateTime or an up-down control for an int.
            TextBox testo = new TextBox { Bounds = bordi, Font = Font, Text = valore == null ? "" : valore.ToString() };
            CellEditEventArgs args = new CellEditEventArgs(colonna, testo, bordi, item, subItemIndex);
            if (CellEditStarting != null) CellEditStarting(this, args);
            if (args.Cancel || args.Control == null) return;
            modifica = args;
            editor = args.Control;
            Controls.Add(editor);
            editor.BringToFront();
            editor.Focus();
            editor.Leave += (s, ev) => FineModifica(false);
            editor.KeyDown += (s, ev) =>
            {
                if (ev.KeyCode == Keys.Enter) FineModifica(false);
                else if (ev.KeyCode == Keys.Escape) FineModifica(true);
            };
        }

        public bool IsCellEditing { get { return editor != null; } }

        public void FinishCellEdit() { FineModifica(false); }

        public void CancelCellEdit() { FineModifica(true); }

        /// <summary>Closes the editor: CellEditFinishing sees (and may change) NewValue, then it is written into the row.</summary>
        private void FineModifica(bool annulla)
        {
            if (editor == null) return;
            Control controllo = editor;
            CellEditEventArgs args = modifica;
            editor = null;
            modifica = null;
            args.Cancel = annulla;
            args.NewValue = ValoreDi(controllo);
            if (CellEditFinishing != null) CellEditFinishing(this, args);
            if (!args.Cancel)
            {
                try { args.Column.PutValue(args.RowObject, args.NewValue); }
                catch (Exception ex) when (ex is InvalidCastException || ex is FormatException || ex is ArgumentException) { }
            }
            Controls.Remove(controllo);
            controllo.Dispose();
            RefreshObject(args.RowObject);
            Focus();
        }

        private static object ValoreDi(Control controllo)
        {
            ComboBox combo = controllo as ComboBox;
            if (combo != null)
            {
                ComboBoxItem voce = combo.SelectedItem as ComboBoxItem;
                return voce != null ? voce.Key : combo.SelectedItem ?? combo.Text;
            }
            if (controllo is CheckBox) return ((CheckBox)controllo).Checked;
            if (controllo is NumericUpDown) return ((NumericUpDown)controllo).Value;
            if (controllo is DateTimePicker) return ((DateTimePicker)controllo).Value;
            return controllo.Text;
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            OLVColumn colonna;
            Rectangle bordi;
            OLVListItem item = Cella(e.Location, out colonna, out bordi);
            Cursor = UseHyperlinks && colonna != null && colonna.Hyperlink ? Cursors.Hand : Cursors.Default;
            if (item == rigaSuggerimento && colonna == colonnaSuggerimento) return;
            rigaSuggerimento = item;
            colonnaSuggerimento = colonna;
            suggerimento.Hide(this);
            if (item == null || colonna == null || CellToolTipShowing == null) return;
            ToolTipShowingEventArgs args = new ToolTipShowingEventArgs
            {
                ListView = this, Item = item, Column = colonna, ColumnIndex = colonna.Index, RowIndex = item.Index
            };
            CellToolTipShowing(this, args);
            if (string.IsNullOrEmpty(args.Text)) return;
            suggerimento.IsBalloon = args.IsBalloon ?? false;
            suggerimento.ToolTipTitle = args.Title ?? "";
            suggerimento.Show(args.Text, this, e.X + 12, e.Y + 20, 5000);
        }
        #endregion
    }

    /// <summary>The virtual-mode list of the real library; here the same list.</summary>
    public class FastObjectListView : ObjectListView
    {
    }
}
