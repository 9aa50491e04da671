/*
 * Lays out and fills a ten-column search-results grid and reads its contents back out as
 * dictionaries and as a string table. SetupDataGridView styles the columns and wires the mouse
 * handlers, Add appends one SearchResult per row, and the readers use the same cell layout: 0 Id,
 * 1 Image, 2 ObjectName, 3 ObjectSubTypeName, 4 Amount, 5 Date, and 6–9 Text1–Text4. Column 0
 * holds the row's Guid, which the double-click, context-menu, selection and export code all use to
 * identify a row. Amount is stored twice: as a formatted string in the cell value and as the raw
 * decimal? in the cell Tag.
 */
namespace ZalroRix.PaymentComponents.PCSearch.Extensions
{
    using ZalroRix.PaymentComponents.PCSearch.Managers;
    using ZalroRix.Shared.Core;
    using System;
    using System.Collections.Generic;
    using System.Data;
    using System.Drawing;
    using System.Linq;
    using System.Windows.Forms;

    /// <summary>
    /// View extension methods for writing the properties of the Search results to the <see cref="DataGridView"/>
    /// </summary>
    internal static class ViewExtensions
    {
        /// <summary>
        /// Minimum pixel width for the four free-text columns 6–9, so that they stay readable when
        /// their contents are short or empty.
        /// </summary>
        private const int FOUND_TEXT_FIELD_MIN_WIDTH = 160;
        private const string VIEW_NAME = "searchDataGridView";

        /// <summary>
        /// Needs the grid to have at least ten columns already, because it indexes Columns[0] to
        /// Columns[9] directly. Does nothing on null. Every call attaches another double-click
        /// handler and another mouse-down handler.
        /// </summary>
        internal static void SetupDataGridView(this DataGridView dataGridView)
        {
            if (dataGridView != null)
            {
                dataGridView.GridColor = Color.Black;
                dataGridView.ForeColor = ColorSettings.GlobalTextColor;
                dataGridView.ColumnHeadersDefaultCellStyle.BackColor = ColorSettings.GlobalPanelBackColor;
                dataGridView.ColumnHeadersDefaultCellStyle.ForeColor = ColorSettings.GlobalTextColor;
                dataGridView.Name = VIEW_NAME;
                dataGridView.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.DisplayedCellsExceptHeaders;
                dataGridView.ColumnHeadersBorderStyle = DataGridViewHeaderBorderStyle.Single;
                dataGridView.CellBorderStyle = DataGridViewCellBorderStyle.Single;
                dataGridView.RowHeadersVisible = false;
                dataGridView.Dock = DockStyle.Fill;
                dataGridView.SelectionMode = DataGridViewSelectionMode.FullRowSelect;
                // Column 0 carries the row's Guid, which the handlers and readers cast from
                // Cells[0]. It is hidden and not auto-sized.
                dataGridView.Columns[0].Visible = false;
                dataGridView.Columns[0].AutoSizeMode = DataGridViewAutoSizeColumnMode.None;
                dataGridView.Columns[1].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dataGridView.Columns[2].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dataGridView.Columns[3].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dataGridView.Columns[4].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                // Sets the display format and value type of the amount column, although Add stores
                // a pre-formatted string in the cell value.
                dataGridView.Columns[4].DefaultCellStyle.Format = "#,##0.00";
                dataGridView.Columns[4].ValueType = typeof(decimal);
                dataGridView.Columns[5].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dataGridView.Columns[6].MinimumWidth = FOUND_TEXT_FIELD_MIN_WIDTH;
                dataGridView.Columns[6].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dataGridView.Columns[7].MinimumWidth = FOUND_TEXT_FIELD_MIN_WIDTH;
                dataGridView.Columns[7].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dataGridView.Columns[8].MinimumWidth = FOUND_TEXT_FIELD_MIN_WIDTH;
                dataGridView.Columns[8].AutoSizeMode = DataGridViewAutoSizeColumnMode.AllCells;
                dataGridView.Columns[9].MinimumWidth = FOUND_TEXT_FIELD_MIN_WIDTH;
                // Only the last text column fills the leftover width; all earlier columns size to
                // their contents.
                dataGridView.Columns[9].AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;
                dataGridView.DoubleClick += (sender, e) =>
                {
                    // The cast assumes the double-click arrives with MouseEventArgs so that the
                    // click position can be hit-tested.
                    MouseEventArgs mouseEventsArgs = (MouseEventArgs)e;
                    DataGridView.HitTestInfo hit = dataGridView.HitTest(mouseEventsArgs.X, mouseEventsArgs.Y);
                    // A negative RowIndex means the click hit the column header or empty space, so
                    // only real data rows open the detail view.
                    if ((hit != null) && (hit.RowIndex >= 0))
                    {
                        Guid id = (Guid)dataGridView.Rows[hit.RowIndex].Cells[0].Value;
                        DoubleClickManager.Show(dataGridView, id);
                    }
                };
                // Right-clicking selects just the row under the pointer before the menu is built,
                // so the menu refers to that row and not to an earlier selection.
                dataGridView.MouseDown += (sender, e) =>
                {
                    if (e.Button == MouseButtons.Right)
                    {
                        DataGridView.HitTestInfo hit = dataGridView.HitTest(e.X, e.Y);
                        if ((hit != null) && (hit.RowIndex >= 0))
                        {
                            dataGridView.ClearSelection();
                            DataGridViewRow row = dataGridView.Rows[hit.RowIndex];
                            dataGridView.Rows[hit.RowIndex].Selected = true;

                            // The context menu strip is created only on the first right-click and
                            // is reused after that; PopupMenuManager reconfigures it for each row.
                            if (dataGridView.ContextMenuStrip == null)
                            {
                                dataGridView.ContextMenuStrip = new ContextMenuStrip();
                            }
                            Guid id = (Guid)dataGridView.Rows[hit.RowIndex].Cells[0].Value;
                            PopupMenuManager.ConfigurePopupMenu(dataGridView.ContextMenuStrip, id, dataGridView, row);
                            dataGridView.ContextMenuStrip.Visible = true;
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Returns the ObjectName cell (index 2) as a string. Returns an empty string for a null
        /// row or one with four cells or fewer, and null if the cell holds something other than a
        /// string.
        /// </summary>
        internal static string GetObjectType(this DataGridViewRow row)
        {
            if ((row != null) && (row.Cells != null) && (row.Cells.Count > 3))
            {
                return row.Cells[2].Value as string;
            }
            return string.Empty;
        }

        /// <summary>
        /// Builds one row in the column layout SetupDataGridView expects and appends it. A null
        /// grid or null result adds nothing.
        /// </summary>
        internal static void Add(this DataGridView dataGridView, SearchResult result)
        {
            if ((dataGridView != null) && (result != null))
            {
                var row = new DataGridViewRow();
                row.CreateCells(dataGridView);
                row.Cells[0].Value = result.Id;
                row.Cells[1].Value = result.Image;
                // A result without an image gets the blank 16-pixel image, so the image cell never
                // stays empty.
                if (row.Cells[1].Value == null)
                {
                    row.Cells[1].Value = Images.Blanc16;
                }
                row.Cells[2].Value = result.ObjectName;
                row.Cells[3].Value = result.ObjectSubTypeName;
                // The visible value is text, e.g. 1234.5 shows as 1,234.50 under en-US separators,
                // and a null amount shows as empty. The Tag keeps the decimal? so that readers get
                // the number and not the text.
                row.Cells[4].Value = result.Amount.HasValue ? result.Amount.Value.ToString("#,##0.00") : string.Empty;
                row.Cells[4].Tag = result.Amount;
                row.Cells[5].Value = result.Date;
                row.Cells[6].Value = result.Text1;
                // Each text cell's tooltip names the field it came from. Text1 and ColumnName1 are
                // stored as given, while columns 7–9 turn null or whitespace into an empty string.
                row.Cells[6].ToolTipText = result.ColumnName1;
                row.Cells[7].Value = string.IsNullOrWhiteSpace(result.Text2) ? string.Empty : result.Text2;
                row.Cells[7].ToolTipText = string.IsNullOrWhiteSpace(result.ColumnName2) ? string.Empty : result.ColumnName2;
                row.Cells[8].Value = string.IsNullOrWhiteSpace(result.Text3) ? string.Empty : result.Text3;
                row.Cells[8].ToolTipText = string.IsNullOrWhiteSpace(result.ColumnName3) ? string.Empty : result.ColumnName3;
                row.Cells[9].Value = string.IsNullOrWhiteSpace(result.Text4) ? string.Empty : result.Text4;
                row.Cells[9].ToolTipText = string.IsNullOrWhiteSpace(result.ColumnName4) ? string.Empty : result.ColumnName4;
                dataGridView.Rows.Add(row);
            }
        }

        /// <summary>
        /// Returns the values of the next row that qualifies, starting at rowIndex, and leaves
        /// rowIndex just past the last row it examined, so that repeated calls walk the grid.
        /// Returns an empty dictionary if the grid does not have exactly ten columns, if rowIndex
        /// is out of range, or if no row qualifies before the end.
        /// </summary>
        internal static Dictionary<string, object> GetRowValuesKeyValuePairs(this DataGridView dataGridView, ref int rowIndex, HashSet<Guid> selectedIds)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            if ((rowIndex >= 0) && (dataGridView != null) && (dataGridView.Rows != null) && (dataGridView.Rows.Count > 0) && (dataGridView.Rows.Count > rowIndex) && (dataGridView.Columns != null) && (dataGridView.Columns.Count == 10))
            {
                DataGridViewRow row = null;
                // Skips hidden rows. While selectedIds has entries, a row also qualifies only if
                // its Guid is in the set, and that Guid is removed from the set on a match.
                // Example: rowIndex 0; row 0 is visible but not selected, row 1 is hidden and row
                // 2 is selected; the call returns row 2 and sets rowIndex to 3.
                do
                {
                    row = dataGridView.Rows[rowIndex++];
                    if (!row.Visible)
                    {
                        row = null;
                    }
                    if ((row != null) && (selectedIds != null) && (selectedIds.Any()))
                    {
                        Guid id = (Guid)row.Cells[0].Value;
                        if (selectedIds.Contains(id))
                        {
                            selectedIds.Remove(id);
                        }
                        else
                        {
                            row = null;
                        }
                    }
                }
                while ((row == null) && (rowIndex < dataGridView.Rows.Count));

                if (row != null)
                {
                    result["Id"] = row.Cells[0].Value ?? Guid.Empty;
                    result["Image"] = row.Cells[1].Value ?? Images.Blanc16;
                    result["ObjectName"] = row.Cells[2].Value ?? string.Empty;
                    result["ObjectSubTypeName"] = row.Cells[3].Value ?? string.Empty;
                    // Amount comes from the Tag, not the formatted cell text, so callers get a
                    // decimal? that may be null.
                    var AmountTag = (decimal?)row.Cells[4].Tag;
                    result["Amount"] = AmountTag;
                    var Date = (DateTime?)row.Cells[5].Value;
                    result["Date"] = Date;
                    result["Text1"] = row.Cells[6].Value ?? string.Empty;
                    result["Text2"] = row.Cells[7].Value ?? string.Empty;
                    result["Text3"] = row.Cells[8].Value ?? string.Empty;
                    result["Text4"] = row.Cells[9].Value ?? string.Empty;
                }
            }
            return result;
        }

        /// <summary>
        /// Maps each of the ten column headers to a key ending in "ColumnHeader", with a null
        /// header becoming an empty string. Returns an empty dictionary unless the grid has exactly
        /// ten columns.
        /// </summary>
        internal static Dictionary<string, object> GetColumnHeadersAsVariables(this DataGridView dataGridView)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            if ((dataGridView != null) && (dataGridView.Columns != null) && (dataGridView.Columns.Count == 10))
            {
                result["IdColumnHeader"] = dataGridView.Columns[0].HeaderText ?? string.Empty;
                result["ImageColumnHeader"] = dataGridView.Columns[1].HeaderText ?? string.Empty;
                result["ObjectNameColumnHeader"] = dataGridView.Columns[2].HeaderText ?? string.Empty;
                result["ObjectSubTypeNameColumnHeader"] = dataGridView.Columns[3].HeaderText ?? string.Empty;
                result["AmountColumnHeader"] = dataGridView.Columns[4].HeaderText ?? string.Empty;
                result["DateColumnHeader"] = dataGridView.Columns[5].HeaderText ?? string.Empty;
                result["Text1ColumnHeader"] = dataGridView.Columns[6].HeaderText ?? string.Empty;
                result["Text2ColumnHeader"] = dataGridView.Columns[7].HeaderText ?? string.Empty;
                result["Text3ColumnHeader"] = dataGridView.Columns[8].HeaderText ?? string.Empty;
                result["Text4ColumnHeader"] = dataGridView.Columns[9].HeaderText ?? string.Empty;
            }
            return result;
        }

        /// <summary>
        /// Returns the same ten keys as GetRowValuesKeyValuePairs, filled with fixed sample values
        /// of the matching types instead of row data. Date is the current time on each call.
        /// Returns an empty dictionary unless the grid has exactly ten columns.
        /// </summary>
        internal static Dictionary<string, object> GetColumnHeadersAsFieldNames(this DataGridView dataGridView)
        {
            Dictionary<string, object> result = new Dictionary<string, object>();
            if ((dataGridView != null) && (dataGridView.Columns != null) && (dataGridView.Columns.Count == 10))
            {
                result["Id"] = Guid.Empty;
                result["Image"] = Images.bc;
                result["ObjectName"] = "ObjectName";
                result["ObjectSubTypeName"] = "ObjectSubTypeName";
                result["Amount"] = 0.00m;
                result["Date"] = DateTime.Now;
                result["Text1"] ="Text1";
                result["Text2"] = "Text2";
                result["Text3"] = "Text3";
                result["Text4"] = "Text4";
            }
            return result;
        }

        /// <summary>
        /// Copies visible rows into a DataTable named title, with every value as a string.
        /// colWidths gets one entry per exported column: the character length of its longest header
        /// or value. Returns null, with colWidths null, when the grid has no columns or rows or the
        /// title is empty.
        /// </summary>
        internal static DataTable ToDataTable(this DataGridView dataGridView, string title, out int[] colWidths)
        {
            DataTable result = null;
            colWidths = null;
            if ((dataGridView != null) && (dataGridView.Columns != null) && (dataGridView.Columns.Count > 0) && (!string.IsNullOrEmpty(title)) && (dataGridView.Rows != null) && (dataGridView.Rows.Count > 0))
            {
                HashSet<Guid> selectedIds = new HashSet<Guid>();
                // Rows are filtered by selection only when more than one row is selected. With
                // zero or one row selected, selectedIds stays empty and every visible row is
                // exported.
                if ((dataGridView.SelectedRows != null) && (dataGridView.SelectedRows.Count > 1))
                {
                    foreach (DataGridViewRow row in dataGridView.SelectedRows)
                    {
                        if ((row.Cells != null) && (row.Cells[0] != null) && (row.Cells[0].Value is Guid))
                        {
                            selectedIds.Add((Guid)row.Cells[0].Value);
                        }
                    }
                }
                result = new DataTable(title);
                List<int> colWidthList = new List<int>(); // collect the col width of the column headers
                int col = 0;
                List<int> colsNrsToExport = new List<int>(); // collect col nrs to export - columns without header text are not exported
                foreach (DataGridViewColumn column in dataGridView.Columns)
                {
                    // Columns with a blank header are left out of the table. colsNrsToExport
                    // remembers the grid index of each exported column, so that nr (the table
                    // position) and i (the grid position) can differ.
                    if (!string.IsNullOrWhiteSpace(column.HeaderText))
                    {
                        result.Columns.Add(column.HeaderText, typeof(string));
                        colWidthList.Add(column.HeaderText.Length);
                        colsNrsToExport.Add(col);
                    }
                    col++;
                }
                colWidths = colWidthList.ToArray();
                // Holds the total row count. If every row is selected, the filter below lets all
                // rows through.
                int numberRowsSelected = dataGridView.Rows.Count;
                foreach (DataGridViewRow gridRow in dataGridView.Rows)
                {
                    if (gridRow.Visible)
                    {
                        Guid gridRowId = (Guid)gridRow.Cells[0].Value;
                        if ((selectedIds.Count == 0) || (numberRowsSelected == selectedIds.Count) || ((selectedIds.Count > 0) && (selectedIds.Contains(gridRowId))))
                        {
                            DataRow dataRow = result.NewRow();
                            int nr = 0;
                            foreach (int i in colsNrsToExport)
                            {
                                string value = string.Empty;
                                var gridCellValue = gridRow.Cells[i].Value;
                                if (gridCellValue != null)
                                {
                                    // Decimal values use the grid's number format, and DateTime
                                    // values use day.month.four-digit-year. Everything else,
                                    // including the Amount text that Add stored, goes through
                                    // ToString, and null becomes an empty string.
                                    if (gridCellValue is decimal?)
                                    {
                                        value = ((decimal?)gridCellValue).HasValue ? ((decimal?)gridCellValue).Value.ToString("#,##0.00") : string.Empty;
                                    }
                                    else if (gridCellValue is DateTime?)
                                    {
                                        value = ((DateTime?)gridCellValue).HasValue ? ((DateTime?)gridCellValue).Value.ToString("dd.MM.yyyy") : string.Empty;
                                    }
                                    else
                                    {
                                        value = gridCellValue.ToString();
                                    }
                                }
                                // Widens the column's entry when a value is longer than anything
                                // seen so far, e.g. a 6-character header followed by the value
                                // 1,234.50 gives a width of 8.
                                if (colWidths[nr] < value.Length)
                                {
                                    colWidths[nr] = value.Length;
                                }
                                dataRow[nr++] = value;
                            }
                            result.Rows.Add(dataRow);
                        }
                    }
                }
            }
            return result;
        }
    }
}
