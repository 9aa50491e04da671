/*
 * Shows merge items in a grid where the user reviews each change and picks a merge operation,
 * either in a row's combo box cell or, for all selected rows at once, from a context menu. The
 * constructor builds the columns first, and that step also fills the list of allowed operations
 * from which the context menu is then built. Assigning MergeDtos orders the items by state, binds
 * them and composes a summary text. Header clicks bind new sorted lists while the field keeps the
 * setter's order. Edits write back into the bound items by matching the hidden Id column, then
 * refresh the state icon, and double-clicking a row shows that item's differences in a dialog.
 */
namespace ZalroRix.NovaCloud.NAXGUI.UserControls
{
    using System;
    using System.Collections.Generic;
    using System.ComponentModel;
    using System.Drawing;
    using System.Linq;
    using System.Text;
    using System.Windows.Forms;

    using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
    using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
    using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
    using ZalroRix.NovaCloud.NAXGUI.Forms;
    using Sellaza.Welletro.MakerConnector.Service.DataContracts;

    public class MergeControl : UserControl
    {
        /// <summary>Id column index.</summary>
        protected const int COLUMN_INDEX_ID = 0;
        /// <summary>
        /// Column positions: CreateHeaders inserts columns at these indexes and the handlers read
        /// cells by them, so both must stay in step. Indexes 2 to 6 form the sortable range checked
        /// by the header click handler and by UpdateSortingPropertiesAndGetSortedList.
        /// </summary>
        private const int COLUMN_INDEX_NOVAID = 1;
        private const int COLUMN_INDEX_OBJECTTYPE = 2;
        private const int COLUMN_INDEX_DISPLAYTEXT = 3;
        private const int COLUMN_INDEX_CHANGETYPEASTEXT = 4;
        private const int COLUMN_INDEX_STATEICON = 5;
        private const int COLUMN_INDEX_MERGEOPERATIONASTEXT = 6;

        /// <summary>Holds the sort order per column.</summary>
        private readonly Dictionary<int, SortOrder> _sortOrderByIndex = new Dictionary<int, SortOrder>();

        /// <summary>Stores the sort direction, initially ascending.</summary>
        private SortOrder _sortDirection = SortOrder.Ascending;

        /// <summary>Stores the MergeDtos for datagridview.DataSource.</summary>
        protected List<MergeDto> _mergeDtos;

        /// <summary>Current sort column index.</summary>
        private int? _sortColumnIndex;

        /// <summary>List of allowed merge operations.</summary>
        private List<MergeOperations> _allowedMergeOperations;

        /// <summary>Required designer variable.</summary>
        private IContainer components;

        /// <summary>The merge grid.</summary>
        protected DataGridView dataGridViewMerge;

        /// <summary>
        /// Initializes a new instance of the <see cref="MergeControl" /> class.
        /// </summary>
        public MergeControl()
            : this(false)
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="MergeControl" /> class.
        /// </summary>
        /// <param name="isLocalDBMergeOperation">
        /// The is LocalDB merge operation.
        /// </param>
        public MergeControl(bool isLocalDBMergeOperation)
        {
            // Creates dataGridViewMerge, which every later step in the constructor uses, so it
            // must run first.
            this.InitializeComponent();
            this.Message = string.Empty;
            this.DisplayText = string.Empty;
            // With automatic columns off, binding a list shows only the columns built in
            // CreateHeaders, each filled from the property named in its DataPropertyName.
            this.dataGridViewMerge.AutoGenerateColumns = false;
            // The grid reuses its editing control, so the handler is removed before it is added
            // again; otherwise each edit would attach another MergeOperationChanged and run it
            // several times per change.
            this.dataGridViewMerge.EditingControlShowing += (s, e1) =>
                {
                    var c = e1.Control as ComboBox;
                    if (c != null)
                    {
                        c.SelectedIndexChanged -= this.MergeOperationChanged;
                        c.SelectedIndexChanged += this.MergeOperationChanged;
                    }
                };
            // CreateHeaders must run before CreateContextMenu: building the combo column fills
            // _allowedMergeOperations, and CreateContextMenu adds no items while that list is null
            // or empty.
            this.CreateHeaders(isLocalDBMergeOperation);
            this.CreateContextMenu();
            this.dataGridViewMerge.ColumnHeaderMouseClick += (s, arg) =>
                {
                    var sortToCol = arg.ColumnIndex;
                    // -1 stands for no column sorted yet.
                    var lastSortedCol = this._sortColumnIndex == null ? -1 : this._sortColumnIndex.Value;
                    // The glyph is cleared from the previously sorted header whenever another
                    // header is clicked, even one outside the sortable range, while
                    // _sortColumnIndex then stays unchanged.
                    if (sortToCol != lastSortedCol && lastSortedCol >= 0)
                    {
                        this.dataGridViewMerge.Columns[lastSortedCol].HeaderCell.SortGlyphDirection =
                            SortOrder.None;
                    }

                    // Example: clicking ChangeTypeAsText (4) twice binds an ascending and then a
                    // descending list; clicking ObjectType (2) next starts again with ascending.
                    if (sortToCol >= COLUMN_INDEX_OBJECTTYPE && sortToCol <= COLUMN_INDEX_MERGEOPERATIONASTEXT)
                    {
                        var sortedList = this.UpdateSortingPropertiesAndGetSortedList(arg.ColumnIndex);
                        // Binds the newly built list, while _mergeDtos keeps the order from the
                        // setter, so lookups by Id in the handlers do not depend on the displayed
                        // order.
                        this.dataGridViewMerge.DataSource = sortedList;
                        this.dataGridViewMerge.Columns[sortToCol].HeaderCell.SortGlyphDirection =
                            this._sortDirection == SortOrder.Ascending
                                ? SortOrder.Ascending
                                : SortOrder.Descending;
                    }
                };
            this.dataGridViewMerge.CellDoubleClick += this.OnRowDoubleClick;
        }

        /// <summary>
        /// Gets or sets the display text.
        /// </summary>
        public string DisplayText { get; set; }

        /// <summary>
        /// Setting the list replaces the summary in DisplayText and, when there are items, rebinds
        /// the grid. The getter returns the list in the setter's order, not the order shown after a
        /// header click.
        /// </summary>
        public List<MergeDto> MergeDtos
        {
            get => this._mergeDtos;

            set
            {
                this.DisplayText = string.Empty;
                this._mergeDtos = value;
                if (this._mergeDtos != null)
                {
                    try
                    {
                        // Items with the highest State come first; if ordering throws, the list
                        // stays as it was given.
                        var orderedList = this._mergeDtos.OrderByDescending(m => m.State).ToList();
                        this._mergeDtos = orderedList;
                    }
                    catch
                    {
                        // NOP
                    }
                }

                var displayStringBuilder = new StringBuilder();
                // Message forms the first line of DisplayText, so it has to be set before
                // MergeDtos is assigned for it to appear.
                displayStringBuilder.AppendLine(this.Message);
                if (this._mergeDtos != null && this._mergeDtos.Any())
                {
                    // Counts items per change type text, ordered by that text. Example: three
                    // items with texts B, A and B give "A: 1, B: 2".
                    var changesPerType = this._mergeDtos.GroupBy(r => r.ChangeTypeAsText)
                        .Select(g => new { ChangeType = g.Key, NumberOfChanges = g.Count() }).OrderBy(c => c.ChangeType)
                        .ToList();
                    var displayChanges = string.Join(", ", changesPerType.Select(c => $"{c.ChangeType}: {c.NumberOfChanges}"));
                    
                    displayStringBuilder.Append(displayChanges);

                    // A null or empty list does not touch the binding, so the grid keeps whatever
                    // it showed before, and only DisplayText changes to the Message line plus "No
                    // changes".
                    this.dataGridViewMerge.DataSource = this._mergeDtos;
                }
                else
                {
                    displayStringBuilder.AppendLine("No changes");
                }

                this.DisplayText = displayStringBuilder.ToString();
            }
        }

        /// <summary>
        /// Gets a value indicating whether this instance is valid.
        /// </summary>
        public bool IsValid
        {
            // Three cases: a null list gives true, an empty list gives false, and otherwise the
            // result is true only if every item's IsValid is true.
            get
            {
                if (this._mergeDtos != null)
                {
                    if (this._mergeDtos.Any())
                    {
                        return this._mergeDtos.All(m => m.IsValid);
                    }
                    else
                    {
                        return false;
                    }
                }

                // _mergeDtos == null => merge is not possible, do not disable the next button from wizard
                // set it to true to avoid blocking the user.
                return true;
            }
        }

        /// <summary>Gets or sets the message.</summary>
        /// <value>The message.</value>
        protected string Message { get; set; }

        /// <summary>
        /// The update sorting properties and get sorted list.
        /// </summary>
        /// <param name="columnIndex">
        /// The column index.
        /// </param>
        /// <returns>
        /// The <see cref="List{MergeDto}"/>.
        /// </returns>
        private List<MergeDto> UpdateSortingPropertiesAndGetSortedList(int columnIndex)
        {
            // For a column outside 2 to 6 or a null list, the sort state is left untouched and an
            // empty list is returned.
            if (columnIndex >= COLUMN_INDEX_OBJECTTYPE && columnIndex <= COLUMN_INDEX_MERGEOPERATIONASTEXT
                                                      && this._mergeDtos != null)
            {
                // Clicking the same column again flips the direction; a different column always
                // starts ascending.
                if (this._sortColumnIndex != null && this._sortColumnIndex.Value == columnIndex)
                {
                    this._sortDirection = this._sortDirection == SortOrder.Ascending
                        ? SortOrder.Descending
                        : SortOrder.Ascending;
                }
                else
                {
                    this._sortDirection = SortOrder.Ascending;
                }

                var descending = this._sortDirection == SortOrder.Descending;

                // Stored before the switch so the next click on the same header is recognised and
                // toggles.
                this._sortColumnIndex = columnIndex;
                // Every case uses LINQ OrderBy or OrderByDescending, which are stable, so items
                // with equal keys keep their relative order from _mergeDtos, which is the state
                // order set by the setter.
                switch (this._sortColumnIndex)
                {
                    case COLUMN_INDEX_CHANGETYPEASTEXT:
                        {
                            if (!descending)
                            {
                                return
                                    this._mergeDtos.OrderBy(dto => dto.ChangeTypeAsText)
                                        .ToList();
                            }

                            return
                                this._mergeDtos.OrderByDescending(dto => dto.ChangeTypeAsText)
                                    .ToList();
                        }

                    case COLUMN_INDEX_MERGEOPERATIONASTEXT:
                        {
                            if (!descending)
                            {
                                return
                                    this._mergeDtos.OrderBy(dto => dto.MergeOperationAsText)
                                        .ToList();
                            }

                            return
                                this._mergeDtos.OrderByDescending(dto => dto.MergeOperationAsText)
                                    .ToList();
                        }

                    case COLUMN_INDEX_OBJECTTYPE:
                        {
                            if (!descending)
                            {
                                return
                                    this._mergeDtos.OrderBy(dto => dto.ObjectType)
                                        .ToList();
                            }

                            return this._mergeDtos.OrderByDescending(dto => dto.ObjectType).ToList();
                        }

                    // The icon column is sorted by the underlying State value, not by the image.
                    case COLUMN_INDEX_STATEICON:
                        {
                            if (!descending)
                            {
                                return
                                    this._mergeDtos.OrderBy(dto => dto.State)
                                        .ToList();
                            }

                            return
                                this._mergeDtos.OrderByDescending(dto => dto.State)
                                    .ToList();
                        }
                    case COLUMN_INDEX_DISPLAYTEXT:
                        {
                            if (!descending)
                            {
                                return
                                    this._mergeDtos.OrderBy(dto => dto.DisplayText)
                                        .ToList();
                            }

                            return
                                this._mergeDtos.OrderByDescending(dto => dto.DisplayText)
                                    .ToList();
                        }
                }
            }

            // All columns 2 to 6 have a case, so this is reached only for an out-of-range column
            // or a null list; the header handler then binds this empty list.
            return new List<MergeDto>();
        }

        /// <summary>
        /// Create datagridview columns and sets column properties.
        /// </summary>
        /// <param name="isLocalDBMergeOperation"> Is Local Database Merge Dialog or Catalog Export Dialog </param>
        private void CreateHeaders(bool isLocalDBMergeOperation)
        {
            // Columns are added only to an empty grid. If columns already exist, the combo column
            // is not built and _allowedMergeOperations stays null, which also leaves the context
            // menu without items.
            if (this.dataGridViewMerge.Columns.Count == 0)
            {
                // Id and NovaId get a minimum width of 0, so CreateTextColumn hides them. The Id
                // column still holds the Guid that the handlers use to find an item.
                this.dataGridViewMerge.Columns.Insert(COLUMN_INDEX_ID, this.CreateTextColumn("Id", 0, DataGridViewAutoSizeColumnMode.AllCells));
                this.dataGridViewMerge.Columns.Insert(
                    COLUMN_INDEX_NOVAID,
                    this.CreateTextColumn("NovaId", 0, DataGridViewAutoSizeColumnMode.AllCells));

                // nameof yields the text ObjectType, which names the bound property.
                this.dataGridViewMerge.Columns.Insert(COLUMN_INDEX_OBJECTTYPE, this.CreateTextColumn(nameof(ObjectType)));
                this.dataGridViewMerge.Columns.Insert(
                    COLUMN_INDEX_DISPLAYTEXT,
                    this.CreateTextColumn("DisplayText", 120, DataGridViewAutoSizeColumnMode.Fill));
                this.dataGridViewMerge.Columns.Insert(
                    COLUMN_INDEX_CHANGETYPEASTEXT,
                    this.CreateTextColumn("ChangeTypeAsText"));
                this.dataGridViewMerge.Columns.Insert(
                    COLUMN_INDEX_STATEICON,
                    this.CreateImageColumn("StateIcon"));
                // The last column is the only one the user can edit, because the text and image
                // columns are created read-only.
                this.dataGridViewMerge.Columns.Insert(
                    COLUMN_INDEX_MERGEOPERATIONASTEXT,
                    this.CreateComboBoxWithEnums("MergeOperationAsText", isLocalDBMergeOperation));
            }
        }

        /// <summary>
        /// Create column with combobox items.
        /// </summary>
        /// <param name="name"> Column name </param>
        /// <param name="isLocalDBMergeOperation"> Is Local Database Merge Dialog or Catalog Export Dialog </param>
        /// <returns>
        /// The <see cref="DataGridViewComboBoxColumn"/>.
        /// </returns>
        private DataGridViewComboBoxColumn CreateComboBoxWithEnums(string name, bool isLocalDBMergeOperation)
        {
            // The column is not read-only; with EditOnEnter, entering one of its cells starts
            // editing and raises EditingControlShowing, which wires MergeOperationChanged.
            var c = new DataGridViewComboBoxColumn
                        {
                            DataPropertyName = name,
                            Name = name,
                            MinimumWidth = 150,
                            AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells,
                            SortMode = DataGridViewColumnSortMode.Automatic
                        };

            // The flag picks which set of operations both the combo cells and the context menu
            // offer.
            if (isLocalDBMergeOperation)
            {
                this._allowedMergeOperations = MergeOperationsExtensions.GetLocalDBMergeOperations();
            }
            else
            {
                this._allowedMergeOperations = MergeOperationsExtensions.GetRemoteDBMergeOperations();
            }

            // The combo lists translated text, so cell values and MergeOperationAsText are
            // exchanged as these strings.
            var translatedMergeOperations =
                this._allowedMergeOperations.Select(r => TranslationExtensions.GetTranslation(r)).ToList();
            c.DataSource = translatedMergeOperations;
            return c;
        }

        /// <summary>
        /// Context menu elements are set with the allowed merge operations.
        /// </summary>
        private void CreateContextMenu()
        {
            if (this._allowedMergeOperations != null && this._allowedMergeOperations.Count > 0)
            {
                // An existing strip is reused and the items are appended to it; otherwise a new
                // one is created and attached.
                var contextMenu = this.dataGridViewMerge.ContextMenuStrip ?? (this.dataGridViewMerge.ContextMenuStrip = new ContextMenuStrip());

                var translatedMergeOperations = this._allowedMergeOperations.Select(r => r.GetTranslation()).ToList();

                // Empty translations are skipped so no blank menu items appear. Each item's Tag
                // holds the operation converted back from its text, and Menu_Click checks that Tag
                // for the MergeOperations type.
                foreach (var name in translatedMergeOperations.Where(name => name != string.Empty))
                {
                    var menuItem = new ToolStripMenuItem(name)
                    { Tag = name.ToMergeOperation(), Enabled = true };
                    contextMenu.Items.Add(menuItem);
                    menuItem.Click += this.Menu_Click;
                }

                contextMenu.Enabled = true;
            }
        }

        private void Menu_Click(object sender, EventArgs e)
        {
            var menuItem = sender as ToolStripMenuItem;
            // Does nothing unless the sender is a menu item tagged with an operation and items are
            // loaded.
            if (menuItem != null && menuItem.Tag is MergeOperations && this._mergeDtos != null && this._mergeDtos.Any())
            {
                var selectedMergeOption = (MergeOperations)menuItem.Tag;
                if (this.dataGridViewMerge.SelectedRows != null && this.dataGridViewMerge.SelectedRows.Count > 0)
                {
                    // Keyed by item Id, so each item is updated at most once; if two selected rows
                    // carry the same Guid, the later row's cells are kept.
                    var modifiedDic = new Dictionary<Guid, Tuple<DataGridViewComboBoxCell, DataGridViewImageCell>>();
                    foreach (DataGridViewRow row in this.dataGridViewMerge.SelectedRows)
                    {
                        var idCell = row.Cells[COLUMN_INDEX_ID] as DataGridViewTextBoxCell;
                        if (idCell != null)
                        {
                            // Rows without a Guid in the hidden Id column are skipped.
                            if (idCell.Value is Guid)
                            {
                                var selectedMergeOptionCell = row.Cells[COLUMN_INDEX_MERGEOPERATIONASTEXT] as DataGridViewComboBoxCell;
                                var selectedStateIconCell = row.Cells[COLUMN_INDEX_STATEICON] as DataGridViewImageCell;
                                if (selectedMergeOptionCell != null && selectedStateIconCell != null)
                                {
                                    modifiedDic[(Guid)idCell.Value] =
                                        new Tuple<DataGridViewComboBoxCell, DataGridViewImageCell>(
                                            selectedMergeOptionCell, selectedStateIconCell);
                                }
                            }
                        }
                    }

                    // Walks the item list rather than the rows. It sets the operation on each
                    // matching item and copies the resulting text and icon into that row's cells,
                    // so the grid shows the new values without rebinding.
                    foreach (var item in this._mergeDtos.Where(r => modifiedDic.ContainsKey(r.Id)))
                    {
                        var tup = modifiedDic[item.Id];

                        item.MergeOperation = selectedMergeOption;
                        tup.Item1.Value = item.MergeOperationAsText;
                        tup.Item2.Value = item.StateIcon;
                    }

                    // A method must be called, otherwise the image is not visible.
                    this.dataGridViewMerge.Invalidate();
                }
            }
        }

        /// <summary>
        /// Create a text column.
        /// </summary>
        /// <param name="name"> Column name </param>
        /// <param name="minWidth"> Column minimum width </param>
        /// <param name="autoSizeMode"> Autosize Mode, depending on context.</param>
        /// <returns>
        /// The <see cref="DataGridViewTextBoxColumn"/>.
        /// </returns>
        private DataGridViewTextBoxColumn CreateTextColumn(string name, int minWidth = 120, DataGridViewAutoSizeColumnMode autoSizeMode = DataGridViewAutoSizeColumnMode.AllCells)
        {
            // Both the column name and the bound property come from the same string, so cells can
            // be looked up by it too.
            var c = new DataGridViewTextBoxColumn();
            c.DataPropertyName = name;
            c.Name = name;
            // A minWidth of 0 means the column is hidden at its narrowest width and no autosizing.
            // Any other value becomes the minimum width.
            if (minWidth == 0)
            {
                c.Visible = false;
                // The narrowest width a column takes (.NET raises a smaller one to it; Mono refuses it).
                c.Width = c.MinimumWidth;
                c.AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
            }
            else
            {
                c.MinimumWidth = minWidth;
                c.AutoSizeMode = autoSizeMode;
            }

            // Text columns are read-only, so their values change only through binding or code.
            c.ReadOnly = true;
            c.SortMode = DataGridViewColumnSortMode.Automatic;
            return c;
        }

        /// <summary>
        /// Creates a column of images.
        /// </summary>
        /// <param name="name">
        /// The name.
        /// </param>
        /// <param name="minWidth">
        /// The min width.
        /// </param>
        /// <returns>
        /// The <see cref="DataGridViewImageColumn"/>.
        /// </returns>
        private DataGridViewImageColumn CreateImageColumn(
            string name,
            int minWidth = 30,
            DataGridViewAutoSizeColumnMode autoSizeMode =
                DataGridViewAutoSizeColumnMode.AllCells)
        {
            // Read-only image column whose cells show the bound item's property of the same name.
            return new DataGridViewImageColumn
            {
                DataPropertyName = name,
                Name = name,
                MinimumWidth = minWidth,
                AutoSizeMode = autoSizeMode,
                ReadOnly = true,
                SortMode = DataGridViewColumnSortMode.Automatic
            };
        }

        /// <summary>
        /// Raised by the combo editing control on each selection change while a merge operation
        /// cell is being edited.
        /// </summary>
        private void MergeOperationChanged(object sender, EventArgs e)
        {
            if (this._mergeDtos != null && this._mergeDtos.Any())
            {
                var combo = sender as DataGridViewComboBoxEditingControl;
                // The row is taken from the current cell, the one being edited; Cells[0] is the
                // hidden Id column.
                var idCell =
                    this.dataGridViewMerge.Rows[this.dataGridViewMerge.CurrentCellAddress.Y].Cells[0] as
                        DataGridViewTextBoxCell;
                var stateIconCell = this.dataGridViewMerge.Rows[this.dataGridViewMerge.CurrentCellAddress.Y].Cells[COLUMN_INDEX_STATEICON] as DataGridViewImageCell;
                if (combo != null && stateIconCell != null && idCell != null && idCell.Value is Guid)
                {
                    var id = (Guid)idCell.Value;

                    var item = this._mergeDtos.FirstOrDefault(r => r.Id == id);
                    if (item != null)
                    {
                        // SelectedValue is tried first and SelectedItem second. If neither is a
                        // string, the operation stays unchanged, but the icon is still refreshed.
                        if (combo.SelectedValue is string)
                        {
                            item.MergeOperationAsText = (string)combo.SelectedValue;
                        }
                        else if (combo.SelectedItem is string)
                        {
                            item.MergeOperationAsText = (string)combo.SelectedItem;
                        }

                        // The icon is read from the item after its operation text is set, so the
                        // shown state follows the new choice.
                        stateIconCell.Value = item.StateIcon;
                        this.dataGridViewMerge.InvalidateCell(stateIconCell);
                    }
                }
            }
        }

        private void OnRowDoubleClick(object sender, DataGridViewCellEventArgs e)
        {
            var roworindex = e.RowIndex;
            // e.RowIndex is -1 for a header double-click, which this check excludes, as it does
            // any index past the last row.
            if (roworindex >= 0 && this.dataGridViewMerge.Rows != null &&
                this.dataGridViewMerge.Rows.Count > roworindex && this._mergeDtos != null && this._mergeDtos.Any())
            {
                var idCell = this.dataGridViewMerge.Rows[roworindex].Cells[0] as DataGridViewTextBoxCell;
                if (idCell != null && idCell.Value is Guid)
                {
                    // The item is found by the Guid in the hidden Id column; no match gives null,
                    // which ShowConflictDialog ignores.
                    var mergedto = this._mergeDtos.FirstOrDefault(r => r.Id == (Guid)idCell.Value);
                    this.ShowConflictDialog(mergedto);
                }
            }
        }

        private void ShowConflictDialog(MergeDto mdto)
        {
            // The dialog opens only for an item with at least one difference. ShowDialog blocks
            // until it is closed, and the using block disposes it afterwards.
            if (mdto != null && mdto.Differences != null && mdto.Differences.Count > 0)
            {
                using (var w = new ConflictsDialog(mdto.Differences))
                {
                    w.ShowDialog();
                }
            }
        }

        /// <summary>Clean up any resources being used.</summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // Only container-held components are disposed here; the grid and other child controls
            // go through base.Dispose.
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }

            base.Dispose(disposing);
        }

        /// <summary>
        /// The initialize component.
        /// </summary>
        private void InitializeComponent()
        {
            this.dataGridViewMerge = new System.Windows.Forms.DataGridView();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMerge)).BeginInit();
            this.SuspendLayout();

            // dataGridViewMerge
            this.dataGridViewMerge.AllowUserToAddRows = false;
            this.dataGridViewMerge.AllowUserToDeleteRows = false;
            this.dataGridViewMerge.AllowUserToOrderColumns = true;
            this.dataGridViewMerge.BackgroundColor = System.Drawing.SystemColors.Control;
            this.dataGridViewMerge.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.dataGridViewMerge.ColumnHeadersHeightSizeMode =
                System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewMerge.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dataGridViewMerge.EditMode = System.Windows.Forms.DataGridViewEditMode.EditOnEnter;
            this.dataGridViewMerge.Location = new System.Drawing.Point(0, 0);
            this.dataGridViewMerge.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.dataGridViewMerge.Name = "dataGridViewMerge";
            this.dataGridViewMerge.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dataGridViewMerge.ShowEditingIcon = false;
            this.dataGridViewMerge.Size = new System.Drawing.Size(581, 411);
            this.dataGridViewMerge.TabIndex = 0;

            // MergeControl
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewMerge);
            this.DoubleBuffered = true;
            this.Margin = new System.Windows.Forms.Padding(3, 1, 3, 3);
            this.Name = "MergeControl";
            this.Size = new System.Drawing.Size(581, 411);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewMerge)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
