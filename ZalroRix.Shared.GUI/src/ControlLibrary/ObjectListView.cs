using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls
{
    /// <summary>
    /// ListView that shows a list of objects through OLVColumns: it builds the rows, sorts them by
    /// a column (header click toggles the order), groups them by the sort column with item counts,
    /// colours alternate rows, shows a message while empty, paints cells through the columns'
    /// renderers when owner-drawn, and exports what it shows as CSV.
    /// </summary>
    public partial class ObjectListView : ListView, ISupportInitialize
    {
        public delegate void DeletePressedHandler(object sender, KeyEventArgs e);

        public delegate void PopulateListViewHandler(object sender, EventArgs e);

        public delegate DataTable ListViewToDataTableHandler(string tableName, out int[] colWidths);

        public delegate void SortColumnChangedHandler(OLVColumn sortColumn, SortOrder sortOrder);

        /// <summary>Delete was pressed in the list.</summary>
        public event DeletePressedHandler DeletePressed;

        /// <summary>The list must be filled again (e.g. after the column choice changed).</summary>
        public event PopulateListViewHandler PopulateListView;

        /// <summary>Lets the owner supply the table the CSV/Excel export writes.</summary>
        public event ListViewToDataTableHandler ListViewToDataTable;

        public event SortColumnChangedHandler SortColumnChanged;

        /// <summary>Raised once after the selection has changed, however many items changed.</summary>
        public event EventHandler SelectionChanged;

        private List<object> objects = new List<object>();
        private OLVColumn lastSortColumn;
        private SortOrder lastSortOrder = SortOrder.None;
        private Color alternateRowBackColor = Color.Empty;
        private string emptyListMsg = string.Empty;
        private Font emptyListMsgFont;
        private bool selectionChangedPending;
        private int usedInsideListAndLabel;
        private bool rebuildPending;
        private bool initializing;
        private string quickSearchText = string.Empty;
        private DateTime lastQuickSearchKey = DateTime.MinValue;
        private ToolTip cellToolTip;
        private int rowHeight = -1;
        private ImageList rowHeightImageList;
        private Label emptyListLabel;

        public ObjectListView()
        {
            View = View.Details;
            FullRowSelect = true;
            SortChangeAllowed = true;
            EnableQuickSearch = true;
            DefaultSortOrder = SortOrder.Ascending;
            ShowItemCountOnGroups = true;
            SortGroupItemsByPrimaryColumn = true;
            GroupWithItemCountFormat = "{0} ({1})";
            GroupWithItemCountSingularFormat = "{0} ({1})";
            SortableColumnAspectNames = new List<string>();
            InitialConfiguration = new List<OLVColumnConfiguration>();
        }

        #region Properties

        public Color AlternateRowBackColor
        {
            get { return alternateRowBackColor; }
            set { alternateRowBackColor = value; ApplyAlternateColors(); }
        }

        [DefaultValue(false)]
        public bool UseAlternatingBackColors { get; set; }

        [DefaultValue("")]
        public string EmptyListMsg
        {
            get { return emptyListMsg; }
            set { emptyListMsg = value ?? string.Empty; UpdateEmptyListMsg(); }
        }

        public Font EmptyListMsgFont
        {
            get { return emptyListMsgFont ?? Font; }
            set { emptyListMsgFont = value; UpdateEmptyListMsg(); }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public RowFormatterDelegate RowFormatter { get; set; }

        [DefaultValue(false)]
        public bool ShowImagesOnSubItems { get; set; }

        [DefaultValue(true)]
        public bool ShowItemCountOnGroups { get; set; }

        /// <summary>Group header with count: {0} title, {1} count.</summary>
        public string GroupWithItemCountFormat { get; set; }

        public string GroupWithItemCountSingularFormat { get; set; }

        /// <summary>Within a group, sort by the first column rather than the grouping column.</summary>
        [DefaultValue(true)]
        public bool SortGroupItemsByPrimaryColumn { get; set; }

        /// <summary>Breaks ties of the sort column.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OLVColumn SecondarySortColumn { get; set; }

        [DefaultValue(true)]
        public bool SortChangeAllowed { get; set; }

        /// <summary>The order a column is first sorted in when its header is clicked.</summary>
        public SortOrder DefaultSortOrder { get; set; }

        /// <summary>
        /// Aspect names of the columns that are sorted by CustomerListViewItemAscendingSorter /
        /// DescendingSorter instead of their cell values.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<string> SortableColumnAspectNames { get; private set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IComparer CustomerListViewItemAscendingSorter { get; set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IComparer CustomerListViewItemDescendingSorter { get; set; }

        /// <summary>Typing selects the first row whose sort-column text starts with the typed letters.</summary>
        [DefaultValue(true)]
        public bool EnableQuickSearch { get; set; }

        [Browsable(false)]
        public OLVColumn LastSortColumn { get { return lastSortColumn; } }

        /// <summary>Index of the sort column in Columns, -1 when unsorted.</summary>
        [Browsable(false)]
        public int SortColumnIndex
        {
            get { return lastSortColumn != null ? lastSortColumn.Index : -1; }
        }

        /// <summary>The current sort order (not the ListView's own text sort).</summary>
        public new SortOrder Sorting
        {
            get { return lastSortOrder; }
            set { lastSortOrder = value; }
        }

        [DefaultValue(-1)]
        public int RowHeight
        {
            get { return rowHeight; }
            set
            {
                rowHeight = value;
                if (value > 0 && SmallImageList == null)
                {
                    rowHeightImageList = rowHeightImageList ?? new ImageList();
                    rowHeightImageList.ImageSize = new Size(1, Math.Min(256, value));
                    base.SmallImageList = rowHeightImageList;
                }
            }
        }

        /// <summary>Columns as designed, including those hidden now.</summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public List<OLVColumnConfiguration> InitialConfiguration { get; private set; }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public IEnumerable Objects
        {
            get { return objects; }
            set { SetObjects(value); }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public OLVListItem SelectedItem
        {
            get
            {
                if (SelectedItems.Count == 0)
                {
                    return null;
                }
                if (FocusedItem != null && FocusedItem.Selected)
                {
                    return FocusedItem as OLVListItem;
                }
                return SelectedItems[0] as OLVListItem;
            }
            set
            {
                SelectedIndices.Clear();
                if (value != null)
                {
                    value.Selected = true;
                    value.Focused = true;
                    value.EnsureVisible();
                }
            }
        }

        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public object SelectedObject
        {
            get
            {
                OLVListItem item = SelectedItem;
                return item != null ? item.RowObject : null;
            }
            set
            {
                SelectedItem = FindItem(value);
            }
        }

        [Browsable(false)]
        public List<object> SelectedObjects
        {
            get
            {
                List<object> list = new List<object>();
                foreach (ListViewItem item in SelectedItems)
                {
                    OLVListItem olvi = item as OLVListItem;
                    if (olvi != null)
                    {
                        list.Add(olvi.RowObject);
                    }
                }
                return list;
            }
        }

        /// <summary>The Tags of the selected rows (RowFormatters put the row's id there).</summary>
        [Browsable(false)]
        public List<object> SelectedTags
        {
            get
            {
                List<object> list = new List<object>();
                foreach (ListViewItem item in SelectedItems)
                {
                    if (item.Tag != null)
                    {
                        list.Add(item.Tag);
                    }
                }
                return list;
            }
        }

        /// <summary>The ids (Guid Tags) of the selected rows.</summary>
        [Browsable(false)]
        public Guid[] SelectedDSNs
        {
            get
            {
                List<Guid> ids = new List<Guid>();
                foreach (object tag in SelectedTags)
                {
                    Guid id;
                    if (tag is Guid)
                    {
                        ids.Add((Guid)tag);
                    }
                    else if (Guid.TryParse(Convert.ToString(tag), out id))
                    {
                        ids.Add(id);
                    }
                }
                return ids.ToArray();
            }
        }

        #endregion

        #region Objects and building

        public void SetObjects(IEnumerable collection)
        {
            SetObjects(collection, false);
        }

        /// <summary>Shows these objects; with preserveState the selected rows stay selected.</summary>
        public virtual void SetObjects(IEnumerable collection, bool preserveState)
        {
            objects = collection == null ? new List<object>() : collection.Cast<object>().ToList();
            BuildList(preserveState);
        }

        public void BuildList()
        {
            BuildList(true);
        }

        /// <summary>Rebuilds all rows from the objects; with shouldPreserveState the selection stays.</summary>
        public virtual void BuildList(bool shouldPreserveState)
        {
            if (usedInsideListAndLabel > 0 || initializing)
            {
                rebuildPending = true;
                return;
            }
            List<object> selected = shouldPreserveState ? SelectedObjects : null;
            object focused = shouldPreserveState && FocusedItem is OLVListItem ? ((OLVListItem)FocusedItem).RowObject : null;

            List<OLVListItem> items = new List<OLVListItem>(objects.Count);
            foreach (object row in objects)
            {
                items.Add(MakeListItem(row));
            }
            SortItems(items);

            BeginUpdate();
            try
            {
                Items.Clear();
                Groups.Clear();
                if (ShowGroups && View != View.List && Columns.Count > 0)
                {
                    items = MakeGroups(items);
                }
                Items.AddRange(items.ToArray());
                ApplyAlternateColors();
                if (selected != null)
                {
                    foreach (OLVListItem item in items)
                    {
                        if (selected.Contains(item.RowObject))
                        {
                            item.Selected = true;
                        }
                        if (focused != null && Equals(item.RowObject, focused))
                        {
                            item.Focused = true;
                        }
                    }
                }
            }
            finally
            {
                EndUpdate();
            }
            UpdateEmptyListMsg();
            Invalidate();
        }

        protected virtual OLVListItem MakeListItem(object row)
        {
            OLVListItem item = new OLVListItem(row);
            List<OLVColumn> columns = ShownColumns();
            object[] images = new object[columns.Count];
            for (int i = 0; i < columns.Count; i++)
            {
                string text = columns[i].GetStringValue(row);
                if (i == 0)
                {
                    item.Text = text;
                }
                else
                {
                    item.SubItems.Add(text);
                }
                images[i] = columns[i].GetImage(row);
            }
            if (images.Length > 0)
            {
                if (images[0] is int)
                {
                    item.ImageIndex = (int)images[0];
                }
                else if (images[0] is string)
                {
                    item.ImageKey = (string)images[0];
                }
            }
            item.CellImages = images;
            if (columns.Count > 0)
            {
                string tip = columns[0].GetToolTip(row);
                if (tip != null)
                {
                    item.ToolTipText = tip;
                }
            }
            RowFormatter?.Invoke(item);
            return item;
        }

        /// <summary>The OLVColumns now in Columns, by their index.</summary>
        protected List<OLVColumn> ShownColumns()
        {
            List<OLVColumn> list = new List<OLVColumn>();
            foreach (ColumnHeader header in Columns)
            {
                list.Add(header as OLVColumn ?? new OLVColumn(header.Text, header.Text));
            }
            return list;
        }

        public OLVColumn GetColumn(int index)
        {
            return index >= 0 && index < Columns.Count ? Columns[index] as OLVColumn : null;
        }

        /// <summary>The list item showing this row object, or null.</summary>
        public OLVListItem FindItem(object rowObject)
        {
            if (rowObject == null)
            {
                return null;
            }
            foreach (ListViewItem item in Items)
            {
                OLVListItem olvi = item as OLVListItem;
                if (olvi != null && Equals(olvi.RowObject, rowObject))
                {
                    return olvi;
                }
            }
            return null;
        }

        private void ApplyAlternateColors()
        {
            if (!UseAlternatingBackColors || alternateRowBackColor.IsEmpty)
            {
                return;
            }
            // the visible order: group by group when grouped
            IEnumerable<ListViewItem> ordered = ShowGroups && Groups.Count > 0
                ? Groups.Cast<ListViewGroup>().SelectMany(g => g.Items.Cast<ListViewItem>())
                : Items.Cast<ListViewItem>();
            int i = 0;
            foreach (ListViewItem item in ordered)
            {
                item.BackColor = i++ % 2 == 1 ? alternateRowBackColor : BackColor;
            }
        }

        #endregion

        #region Sorting and grouping

        public new void Sort()
        {
            BuildList(true);
        }

        /// <summary>Sorts by the column at this index in the current order; -1 rebuilds unsorted.</summary>
        public void Sort(int columnIndex)
        {
            Sort(GetColumn(columnIndex));
        }

        public void Sort(OLVColumn column)
        {
            Sort(column, lastSortOrder == SortOrder.None ? DefaultSortOrder : lastSortOrder);
        }

        public virtual void Sort(OLVColumn column, SortOrder order)
        {
            bool changed = column != lastSortColumn || order != lastSortOrder;
            lastSortColumn = column;
            lastSortOrder = column == null ? SortOrder.None : order;
            BuildList(true);
            if (changed)
            {
                SortColumnChanged?.Invoke(lastSortColumn, lastSortOrder);
            }
        }

        protected override void OnColumnClick(ColumnClickEventArgs e)
        {
            base.OnColumnClick(e);
            if (!SortChangeAllowed)
            {
                return;
            }
            OLVColumn column = GetColumn(e.Column);
            SortOrder order = DefaultSortOrder == SortOrder.None ? SortOrder.Ascending : DefaultSortOrder;
            if (column == lastSortColumn && lastSortOrder != SortOrder.None)
            {
                order = lastSortOrder == SortOrder.Ascending ? SortOrder.Descending : SortOrder.Ascending;
            }
            Sort(column, order);
        }

        private void SortItems(List<OLVListItem> items)
        {
            if (lastSortColumn == null || lastSortOrder == SortOrder.None)
            {
                return;
            }
            IComparer custom = null;
            if (lastSortColumn.AspectName != null && SortableColumnAspectNames.Contains(lastSortColumn.AspectName))
            {
                custom = lastSortOrder == SortOrder.Descending ? CustomerListViewItemDescendingSorter : CustomerListViewItemAscendingSorter;
            }
            Comparison<OLVListItem> comparison;
            if (custom != null)
            {
                comparison = (a, b) => custom.Compare(a, b);
            }
            else
            {
                comparison = MakeComparison(lastSortColumn, lastSortOrder);
            }
            StableSort(items, comparison);
        }

        private Comparison<OLVListItem> MakeComparison(OLVColumn column, SortOrder order)
        {
            OLVColumn secondary = SecondarySortColumn;
            int sign = order == SortOrder.Descending ? -1 : 1;
            return (a, b) =>
            {
                int result = OLVColumn.CompareValues(column.GetValue(a.RowObject), column.GetValue(b.RowObject));
                if (result == 0 && secondary != null && secondary != column)
                {
                    result = OLVColumn.CompareValues(secondary.GetValue(a.RowObject), secondary.GetValue(b.RowObject));
                }
                return sign * result;
            };
        }

        private static void StableSort(List<OLVListItem> items, Comparison<OLVListItem> comparison)
        {
            List<KeyValuePair<OLVListItem, int>> indexed = items.Select((item, index) => new KeyValuePair<OLVListItem, int>(item, index)).ToList();
            indexed.Sort((x, y) =>
            {
                int c = comparison(x.Key, y.Key);
                return c != 0 ? c : x.Value.CompareTo(y.Value);
            });
            items.Clear();
            items.AddRange(indexed.Select(x => x.Key));
        }

        /// <summary>
        /// Puts the rows into groups by the sort column (the first column when unsorted), ordered
        /// like the sort, titled with their row count; returns the rows in group order.
        /// </summary>
        private List<OLVListItem> MakeGroups(List<OLVListItem> items)
        {
            OLVColumn groupColumn = lastSortColumn ?? GetColumn(0);
            if (groupColumn == null)
            {
                return items;
            }
            SortOrder order = lastSortOrder == SortOrder.None ? SortOrder.Ascending : lastSortOrder;
            List<object> keys = new List<object>();
            Dictionary<object, List<OLVListItem>> byKey = new Dictionary<object, List<OLVListItem>>();
            List<OLVListItem> nullKey = new List<OLVListItem>();
            foreach (OLVListItem item in items)
            {
                object key = groupColumn.GetGroupKey(item.RowObject);
                if (key == null)
                {
                    nullKey.Add(item);
                    continue;
                }
                List<OLVListItem> list;
                if (!byKey.TryGetValue(key, out list))
                {
                    list = new List<OLVListItem>();
                    byKey.Add(key, list);
                    keys.Add(key);
                }
                list.Add(item);
            }
            keys.Sort(OLVColumn.CompareValues);
            if (order == SortOrder.Descending)
            {
                keys.Reverse();
            }
            List<KeyValuePair<object, List<OLVListItem>>> groups = keys.Select(k => new KeyValuePair<object, List<OLVListItem>>(k, byKey[k])).ToList();
            if (nullKey.Count > 0)
            {
                groups.Insert(order == SortOrder.Descending ? groups.Count : 0, new KeyValuePair<object, List<OLVListItem>>(null, nullKey));
            }

            List<OLVListItem> result = new List<OLVListItem>(items.Count);
            OLVColumn primary = GetColumn(0);
            foreach (KeyValuePair<object, List<OLVListItem>> pair in groups)
            {
                List<OLVListItem> members = pair.Value;
                if (SortGroupItemsByPrimaryColumn && primary != null && primary != groupColumn)
                {
                    StableSort(members, MakeComparison(primary, order));
                }
                string title = groupColumn.ConvertGroupKeyToTitle(pair.Key);
                if (ShowItemCountOnGroups)
                {
                    string format = members.Count == 1 ? GroupWithItemCountSingularFormat : GroupWithItemCountFormat;
                    if (!string.IsNullOrEmpty(format))
                    {
                        title = string.Format(format, title, members.Count);
                    }
                }
                ListViewGroup group = new ListViewGroup(title);
                Groups.Add(group);
                foreach (OLVListItem item in members)
                {
                    item.Group = group;
                    result.Add(item);
                }
            }
            return result;
        }

        #endregion

        #region Columns

        /// <summary>
        /// Records the designed columns as InitialConfiguration and leaves out those marked
        /// invisible. Called once after InitializeComponent.
        /// </summary>
        public void InitializeColumns()
        {
            InitialConfiguration.Clear();
            foreach (ColumnHeader header in Columns)
            {
                OLVColumn column = header as OLVColumn;
                if (column != null)
                {
                    InitialConfiguration.Add(new OLVColumnConfiguration(column));
                }
            }
            RefreshColumns();
            AddColumnChooserToContextMenu();
        }

        /// <summary>Puts Columns in step with the columns' IsVisible, keeping the designed order.</summary>
        public void RefreshColumns()
        {
            if (InitialConfiguration.Count == 0)
            {
                return;
            }
            List<OLVColumn> visible = InitialConfiguration.Select(c => c.Column).Where(c => c.IsVisible).ToList();
            bool same = visible.Count == Columns.Count && visible.All(c => Columns.Contains(c));
            if (same)
            {
                return;
            }
            List<OLVColumn> ordered = visible.OrderBy(c => Columns.Contains(c) ? c.DisplayIndex : int.MaxValue).ToList();
            BeginUpdate();
            try
            {
                Columns.Clear();
                Columns.AddRange(visible.ToArray());
                for (int i = 0; i < ordered.Count; i++)
                {
                    ordered[i].DisplayIndex = i;
                }
                if (lastSortColumn != null && !Columns.Contains(lastSortColumn))
                {
                    lastSortColumn = null;
                    lastSortOrder = SortOrder.None;
                }
            }
            finally
            {
                EndUpdate();
            }
            if (objects.Count > 0)
            {
                BuildList(true);
            }
        }

        /// <summary>A point outside the client area hits nothing, as on .NET (Mono's ListView throws for a negative one).</summary>
        public new ListViewHitTestInfo HitTest(Point point)
        {
            return ClientRectangle.Contains(point) ? base.HitTest(point) : new ListViewHitTestInfo(null, null, ListViewHitTestLocations.None);
        }

        /// <summary>The column under the point (client coordinates; the mouse's screen position is converted).</summary>
        public OLVColumn GetHitColumn(Point location)
        {
            if (location == MousePosition)
            {
                location = PointToClient(location);
            }
            ListViewHitTestInfo hit = HitTest(location);
            if (hit.Item != null && hit.SubItem != null)
            {
                return GetColumn(hit.Item.SubItems.IndexOf(hit.SubItem));
            }
            // between rows or below them: find the column by x
            int x = 0;
            foreach (ColumnHeader header in Columns.Cast<ColumnHeader>().OrderBy(h => h.DisplayIndex))
            {
                if (location.X >= x && location.X < x + header.Width)
                {
                    return header as OLVColumn;
                }
                x += header.Width;
            }
            return null;
        }

        public int GetAllColumnWidth()
        {
            int width = 0;
            foreach (ColumnHeader header in Columns)
            {
                width += header.Width;
            }
            return width;
        }

        protected void RaisePopulateListView()
        {
            PopulateListView?.Invoke(this, EventArgs.Empty);
        }

        #endregion

        #region Printing

        /// <summary>While the report engine reads the rows, rebuilds wait until Finish....</summary>
        public void BeginUsingThisInsideListAndLabel()
        {
            usedInsideListAndLabel++;
        }

        public void FinishUsingThisInsideListAndLabel()
        {
            if (usedInsideListAndLabel > 0 && --usedInsideListAndLabel == 0 && rebuildPending)
            {
                rebuildPending = false;
                BuildList(true);
            }
        }

        #endregion

        #region ISupportInitialize

        public void BeginInit()
        {
            initializing = true;
        }

        public void EndInit()
        {
            initializing = false;
            if (rebuildPending)
            {
                rebuildPending = false;
                BuildList(true);
            }
        }

        #endregion

        #region Keys, selection, tooltips

        public void SelectAll()
        {
            BeginUpdate();
            foreach (ListViewItem item in Items)
            {
                item.Selected = true;
            }
            EndUpdate();
        }

        protected override void OnKeyDown(KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Delete && !e.Control && !e.Alt)
            {
                DeletePressed?.Invoke(this, e);
            }
            else if (e.KeyCode == Keys.A && e.Control && MultiSelect)
            {
                SelectAll();
                e.Handled = true;
            }
            base.OnKeyDown(e);
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || !EnableQuickSearch || char.IsControl(e.KeyChar) || Items.Count == 0)
            {
                return;
            }
            DateTime now = DateTime.Now;
            quickSearchText = (now - lastQuickSearchKey).TotalMilliseconds > 1000 ? e.KeyChar.ToString() : quickSearchText + e.KeyChar;
            lastQuickSearchKey = now;
            OLVColumn column = lastSortColumn ?? GetColumn(0);
            if (column == null)
            {
                return;
            }
            foreach (ListViewItem item in Items)
            {
                OLVListItem olvi = item as OLVListItem;
                if (olvi != null && column.GetStringValue(olvi.RowObject).StartsWith(quickSearchText, StringComparison.CurrentCultureIgnoreCase))
                {
                    SelectedItem = olvi;
                    e.Handled = true;
                    return;
                }
            }
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            base.OnSelectedIndexChanged(e);
            if (!IsHandleCreated)
            {
                SelectionChanged?.Invoke(this, EventArgs.Empty);
                return;
            }
            if (!selectionChangedPending)
            {
                selectionChangedPending = true;
                BeginInvoke((MethodInvoker)delegate
                {
                    selectionChangedPending = false;
                    SelectionChanged?.Invoke(this, EventArgs.Empty);
                });
            }
        }

        protected override void OnMouseMove(MouseEventArgs e)
        {
            base.OnMouseMove(e);
            ListViewHitTestInfo hit = HitTest(e.Location);
            OLVListItem item = hit.Item as OLVListItem;
            OLVColumn column = item != null && hit.SubItem != null ? GetColumn(item.SubItems.IndexOf(hit.SubItem)) : null;
            if (column == null || column.ToolTipGetter == null)
            {
                if (cellToolTip != null && cellToolTip.GetToolTip(this).Length > 0)
                {
                    cellToolTip.SetToolTip(this, string.Empty);
                }
                return;
            }
            string tip = column.GetToolTip(item.RowObject) ?? string.Empty;
            cellToolTip = cellToolTip ?? new ToolTip();
            if (cellToolTip.GetToolTip(this) != tip)
            {
                cellToolTip.SetToolTip(this, tip);
            }
        }

        #endregion

        #region Painting

        protected override void OnDrawColumnHeader(DrawListViewColumnHeaderEventArgs e)
        {
            e.DrawDefault = true;
            base.OnDrawColumnHeader(e);
        }

        protected override void OnDrawItem(DrawListViewItemEventArgs e)
        {
            e.DrawDefault = View != View.Details;
            base.OnDrawItem(e);
        }

        protected override void OnDrawSubItem(DrawListViewSubItemEventArgs e)
        {
            base.OnDrawSubItem(e);
            OLVListItem item = e.Item as OLVListItem;
            OLVColumn column = GetColumn(e.ColumnIndex);
            if (item == null || column == null)
            {
                e.DrawDefault = true;
                return;
            }
            Graphics g = e.Graphics;
            Rectangle r = e.Bounds;
            if (column.RendererDelegate != null)
            {
                column.RendererDelegate(e, g, r, item.RowObject);
                return;
            }
            bool selected = item.Selected && (Focused || !HideSelection);
            Color back = selected ? SystemColors.Highlight : (item.UseItemStyleForSubItems ? item.BackColor : e.SubItem.BackColor);
            Color fore = selected ? SystemColors.HighlightText : (item.UseItemStyleForSubItems ? item.ForeColor : e.SubItem.ForeColor);
            Font font = item.UseItemStyleForSubItems ? item.Font : e.SubItem.Font;
            using (SolidBrush brush = new SolidBrush(back))
            {
                g.FillRectangle(brush, r);
            }
            if (column.Renderer != null)
            {
                column.Renderer.Render(g, r, item.RowObject, column);
                return;
            }
            Rectangle textRect = r;
            if (e.ColumnIndex == 0 || ShowImagesOnSubItems)
            {
                Image image = CellImage(item, e.ColumnIndex);
                if (image != null)
                {
                    g.DrawImage(image, r.X + 2, r.Y + (r.Height - image.Height) / 2, image.Width, image.Height);
                    textRect = new Rectangle(r.X + image.Width + 4, r.Y, Math.Max(0, r.Width - image.Width - 4), r.Height);
                }
            }
            TextFormatFlags flags = TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix | TextFormatFlags.SingleLine;
            if (column.TextAlign == HorizontalAlignment.Right)
            {
                flags |= TextFormatFlags.Right;
            }
            else if (column.TextAlign == HorizontalAlignment.Center)
            {
                flags |= TextFormatFlags.HorizontalCenter;
            }
            TextRenderer.DrawText(g, e.SubItem.Text, font, Rectangle.Inflate(textRect, -2, 0), fore, flags);
        }

        private Image CellImage(OLVListItem item, int columnIndex)
        {
            object image = item.CellImages != null && columnIndex < item.CellImages.Length ? item.CellImages[columnIndex] : null;
            if (image is Image)
            {
                return (Image)image;
            }
            ImageList list = SmallImageList != rowHeightImageList ? SmallImageList : null;
            if (list == null)
            {
                return null;
            }
            if (image is int && (int)image >= 0 && (int)image < list.Images.Count)
            {
                return list.Images[(int)image];
            }
            if (image is string && list.Images.ContainsKey((string)image))
            {
                return list.Images[(string)image];
            }
            return null;
        }

        protected override void WndProc(ref Message m)
        {
            base.WndProc(ref m);
            const int WM_CONTEXTMENU = 0x007B;
            if (m.Msg == WM_CONTEXTMENU)
            {
                HandleHeaderContextMenu(m.LParam);
            }
        }

        /// <summary>The EmptyListMsg is a label laid over the rows while the list has none.</summary>
        private void UpdateEmptyListMsg()
        {
            bool show = Items.Count == 0 && !string.IsNullOrEmpty(emptyListMsg);
            if (!show)
            {
                if (emptyListLabel != null)
                {
                    emptyListLabel.Visible = false;
                }
                return;
            }
            if (emptyListLabel == null)
            {
                emptyListLabel = new Label { AutoSize = false, TextAlign = ContentAlignment.TopCenter, ForeColor = SystemColors.GrayText };
                emptyListLabel.MouseUp += (s, e) => OnMouseUp(e);
                Controls.Add(emptyListLabel);
            }
            int top = View == View.Details && HeaderStyle != ColumnHeaderStyle.None ? Font.Height + 16 : 8;
            emptyListLabel.Font = EmptyListMsgFont;
            emptyListLabel.BackColor = BackColor;
            emptyListLabel.Text = emptyListMsg;
            emptyListLabel.Bounds = new Rectangle(4, top, Math.Max(0, ClientSize.Width - 8), Math.Max(0, Math.Min(ClientSize.Height - top - 4, EmptyListMsgFont.Height * 3)));
            emptyListLabel.Visible = true;
        }

        protected override void OnResize(EventArgs e)
        {
            base.OnResize(e);
            if (emptyListLabel != null && emptyListLabel.Visible)
            {
                UpdateEmptyListMsg();
            }
        }

        #endregion

        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                cellToolTip?.Dispose();
                rowHeightImageList?.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
