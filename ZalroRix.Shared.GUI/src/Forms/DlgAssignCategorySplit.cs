/*
 * Lets the user split an amount over several grid rows, each with a category, amount, cost center
 * and comment, and writes the accepted rows back into the DataTable passed to the constructor. The
 * constructor keeps the signed amount and its absolute value. Load builds the category and cost
 * center lookup tables, copies the incoming split rows into the grid, and only then sets
 * initialized, so auto-filling starts after the initial rows. Sums are compared against the
 * absolute amount, and a row whose category is outside PositiveCategoryIds counts negatively.
 * Value commits in the category and amount cells fill the remaining amount into an incomplete row
 * and refresh the italic marking of negative rows.
 */
using ZalroRix.Shared.GUI.Controls;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.Core;

namespace ZalroRix.Shared.GUI.Forms
{
    public partial class DlgAssignCategorySplit : DlgParent
    {
        /// <summary>
        /// Grid column names used to index cells; they must match the Name values the designer
        /// gives these columns.
        /// </summary>
        private const string COLUMN_NAME_CATEGORY = "ColCategory";
        private const string COLUMN_NAME_AMOUNT = "ColAmount";
        /// <summary>
        /// amount keeps the sign for the label and for choosing category types; amountPositive is
        /// its absolute value and is the total the rows must reach. For example, -120.50 gives
        /// amountPositive 120.50.
        /// </summary>
        private decimal amount;
        private decimal amountPositive;
        /// <summary>
        /// Caller's table, expected to have the CategoryId, Amount, CostCenterId and Comment
        /// columns; Load reads it and btnOk_Click clears and refills it.
        /// </summary>
        private DataTable splitTable;
        /// <summary>
        /// Stays false while Load adds the initial rows, so RowsAdded does not overwrite their
        /// stored amounts.
        /// </summary>
        private bool initialized = false;
        private Font _italicFont;
        /// <summary>
        /// Guard against re-entry, because the CheckedChanged handler can set Checked itself.
        /// </summary>
        private bool _ignoreChekedChanged = false;

        /// <summary>
        /// Category ids whose amounts count positively; a positive amount on any other non-empty id
        /// is negated by GetAmountWithSign.
        /// </summary>
        private HashSet<Guid> PositiveCategoryIds { get; set; } = new HashSet<Guid>();
        /// <summary>
        /// Restricted category list, bound to ColCategory while the checkbox is unchecked and
        /// restored from here when it is unchecked again.
        /// </summary>
        private DataTable DataTable { get; } = new DataTable();

        public DlgAssignCategorySplit(decimal amount, DataTable data)
        {
            InitializeComponent();

            // Created once and assigned to amount cells by MarkCellsWithNegativeAmounts.
            _italicFont = new Font(dataGridView1.Font, FontStyle.Italic);
            checkBoxAllowAllCategory.Text = Strings.AllowAllCategories;

            this.amount = this.amountPositive = amount;
            if (amountPositive < 0)
            {
                amountPositive *= -1;
            }
            splitTable = data;
        }

        private void DlgAssignCategorySplit_Load(object sender, EventArgs e)
        {
            lblAmount.Text = amount.ToString("#,##0.00");

            DataTable.Columns.Add("CategoryId", typeof(Guid));
            DataTable.Columns.Add("Type", typeof(int));
            DataTable.Columns.Add("Category", typeof(string));

            // Shows only categories that the amount can be assigned to
            if (amount < 0)
                PositiveCategoryIds = VWCategory.FillDataTable(DataTable, MainCategory.MainCategoryType.Auszahlungen, MainCategory.MainCategoryType.Ausgaben);
            else
                PositiveCategoryIds = VWCategory.FillDataTable(DataTable, MainCategory.MainCategoryType.Einzahlungen, MainCategory.MainCategoryType.Einnahmen);

            ColCategory.DataSource = DataTable;
            ColCategory.HeaderText = Strings.String173;
            ColCategory.DataPropertyName = "Category";
            ColCategory.DisplayMember = "Category";
            ColCategory.ValueMember = "CategoryId";
            ColCategory.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

            DataTable costCenterTable = new DataTable();
            costCenterTable.Columns.Add("CostCenterId", typeof(Guid));
            costCenterTable.Columns.Add("CostCenter", typeof(string));
            CostCenter.FillDataTable(costCenterTable, Strings.String115);
            ColCostCenter.DataSource = costCenterTable;
            ColCostCenter.HeaderText = Strings.String172;
            ColCostCenter.DataPropertyName = "CostCenter";
            ColCostCenter.DisplayMember = "CostCenter";
            ColCostCenter.ValueMember = "CostCenterId";
            ColCostCenter.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;

            ColComment.AutoSizeMode = DataGridViewAutoSizeColumnMode.Fill;

            int index;

            // Setting Checked here raises CheckedChanged, which binds the full category list
            // before the rows below are filled, so a stored id outside the restricted list still
            // has an entry in the combo column.
            if (splitTable.Rows != null)
            {
                //sets "checkBoxAllowAllCategory" if one of the splits uses a category that can later be off the list 
                //this prevents saving a category that was also selected to be off the list
                foreach (DataRow row in splitTable.Rows)
                {
                    if (row["CategoryId"] != null)
                    {

                        Guid categoryId = (Guid)row["CategoryId"];

                        if (categoryId != Guid.Empty && !PositiveCategoryIds.Contains(categoryId))
                        {
                            checkBoxAllowAllCategory.Checked = true;
                        }
                    }
                }
            }

            // Each split row becomes one grid row; the ids go straight into the combo cells
            // because the combo columns use them as ValueMember. initialized is still false, so
            // RowsAdded only hooks handlers here.
            foreach (DataRow row in splitTable.Rows)
            {
                index = dataGridView1.Rows.Add();
                dataGridView1.Rows[index].Cells[COLUMN_NAME_CATEGORY].Value = row["CategoryId"];
                dataGridView1.Rows[index].Cells[COLUMN_NAME_AMOUNT].Value = row["Amount"];
                dataGridView1.Rows[index].Cells["ColCostCenter"].Value = row["CostCenterId"];
                dataGridView1.Rows[index].Cells["ColComment"].Value = row["Comment"];
            }

            HookupEventHandler(this.dataGridView1);

            // Show negative amounts in italics
            MarkCellsWithNegativeAmounts();

            initialized = true;
        }

        /// <summary>
        /// Stops at the first row with a non-empty category outside PositiveCategoryIds; the
        /// checkbox handler uses the result to refuse switching back to the restricted list.
        /// </summary>
        private bool ContainsNegativeCategoryId()
        {
            var hasNegativeId = false;

            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (row.Cells[COLUMN_NAME_CATEGORY].Value != null)
                {
                    var guid = (Guid)row.Cells[COLUMN_NAME_CATEGORY].Value;

                    if (guid != Guid.Empty && !PositiveCategoryIds.Contains(guid))
                    {
                        hasNegativeId = true;
                        break;
                    }
                }
            }

            return hasNegativeId;
        }

        /// <summary>
        /// Cell handlers are hooked for every added row, but auto-filling waits for Load to finish
        /// and needs a current row. For example, with amountPositive 100 and existing rows summing
        /// to 70, the current row gets 30; at a sum of 100 or more nothing is written.
        /// </summary>
        private void dataGridView1_RowsAdded(object sender, DataGridViewRowsAddedEventArgs e)
        {
             HookupEventHandler(e);

            if (!initialized)
                return;

            if (dataGridView1.CurrentRow == null) return;

            decimal sum = SumOfAmounts();
            if (sum < amountPositive)
                dataGridView1.CurrentRow.Cells[COLUMN_NAME_AMOUNT].Value = amountPositive - sum;
        }

        /// <summary>
        /// Parses the cell's text form; a null row, a null value or text that does not parse gives
        /// zero, so empty rows add nothing to sums.
        /// </summary>
        private decimal GetAmount(DataGridViewRow row)
        {
            decimal amount;
            if (row != null && row.Cells[COLUMN_NAME_AMOUNT].Value != null
                && decimal.TryParse(row.Cells[COLUMN_NAME_AMOUNT].Value.ToString(), out amount))
            {
                return amount;
            }
            return decimal.Zero;
        }

        /// <summary>
        /// True only for a non-null row whose category cell holds a non-empty Guid.
        /// </summary>
        private bool HasCategoryAssignment(DataGridViewRow row)
        {
            return row != null
                && row.Cells[COLUMN_NAME_CATEGORY].Value != null
                && (Guid)row.Cells[COLUMN_NAME_CATEGORY].Value != Guid.Empty;
        }

        /// <summary>
        /// Only a positive amount with a category outside PositiveCategoryIds is negated: 40 on
        /// such a category returns -40 and lowers the sum. Zero, negative and uncategorized amounts
        /// pass through unchanged.
        /// </summary>
        private decimal GetAmountWithSign(DataGridViewRow row)
        {
            var amount = GetAmount(row);
            if (amount > decimal.Zero && HasCategoryAssignment(row))
            {
                var categoryId = (Guid)row.Cells[COLUMN_NAME_CATEGORY].Value;
                if (PositiveCategoryIds != null && !PositiveCategoryIds.Contains(categoryId))
                {
                    return -1.0m * amount;
                }
            }
            return amount;
        }

        /// <summary>
        /// Signed total of all rows, optionally skipping one so a caller can compute what that row
        /// should hold. For example, rows of 60, 25 and a negated 10 give 75.
        /// </summary>
        private decimal SumOfAmounts(DataGridViewRow excludedRow = null)
        {
            decimal sum = 0;
            foreach (DataGridViewRow row in dataGridView1.Rows)
            {
                if (excludedRow == null || row != excludedRow)
                {
                    sum += GetAmountWithSign(row);
                }
            }
            return sum;
        }

        private void btnOk_Click(object sender, EventArgs e)
        {
            this.ClearErrors();
            // The signed sum must equal the absolute amount exactly; this error sets VetoClosing
            // but validation continues to the category check.
            if (SumOfAmounts() != amountPositive)
            {
                SetError(Strings.String24, lblAmount);
                VetoClosing = true;
            }

            // Every row is checked before splitTable is cleared, so a row with an amount but no
            // category leaves the caller's rows untouched.
            foreach (DataGridViewRow gridRow in dataGridView1.Rows)
            {
                if (GetAmount(gridRow) != decimal.Zero && gridRow.Cells[COLUMN_NAME_CATEGORY].Value == null)
                {
                    SetError(Strings.String25, this.label2);
                    VetoClosing = true;
                    return;
                }
            }

            // The table is rebuilt from scratch with one row per grid row with a non-zero amount;
            // the stored amount is the unsigned cell value, not the signed one used for the sum.
            splitTable.Rows.Clear();

            DataRow row;
            decimal amount;
            foreach (DataGridViewRow gridRow in dataGridView1.Rows)
            {
                amount = GetAmount(gridRow);
                if (amount == decimal.Zero)
                    continue;

                if (gridRow.Cells[COLUMN_NAME_CATEGORY].Value == null)
                {
                    SetError(Strings.String25, this.label2);
                    VetoClosing = true;
                    return;
                }

                row = splitTable.NewRow();
                row["Amount"] = amount;
                row["CategoryId"] = gridRow.Cells[COLUMN_NAME_CATEGORY].Value;

                // A cost center cell without a Guid value is stored as DBNull.
                Guid? cost_center_id = gridRow.Cells["ColCostCenter"].Value as Guid?;

                if (!cost_center_id.HasValue)
                    row["CostCenterId"] = DBNull.Value;
                else
                    row["CostCenterId"] = cost_center_id.Value;

                row["Comment"] = gridRow.Cells["ColComment"].Value;

                splitTable.Rows.Add(row);
            }
        }

        /// <summary>
        /// Removes the selected row; nothing is refilled or re-marked here.
        /// </summary>
        private void btnDelete_Click(object sender, EventArgs e)
        {
            try
            {
                if (dataGridView1.CurrentRow != null)
                {
                    this.dataGridView1.Rows.Remove(dataGridView1.CurrentRow);
                }
            }
            catch
            {
            }
        }

        /// <summary>
        /// Builds an empty table with the four columns this dialog reads in Load and writes in
        /// btnOk_Click, for a caller to pass to the constructor.
        /// </summary>
        public static void CreateSplitTable(out DataTable splitTable)
        {
            splitTable = new DataTable();
            splitTable.Columns.Add("CategoryId", typeof(Guid));
            splitTable.Columns.Add("Amount", typeof(decimal));
            splitTable.Columns.Add("CostCenterId", typeof(Guid));
            splitTable.Columns.Add("Comment", typeof(string));
        }

        /// <summary>
        /// Hooks the commit handlers on every row currently in the view.
        /// </summary>
        private void HookupEventHandler(DataGridView view)
        {
            if (view != null && view.Rows != null && view.Rows.Count > 0)
            {
                foreach (var row in view.Rows)
                {
                    HookupEventHandler(row as DataGridViewRow);
                }
            }
        }

        /// <summary>
        /// Shows the amount cells of rows with a negative signed amount in italics
        /// </summary>
        private void MarkCellsWithNegativeAmounts()
        {
            if (this.dataGridView1 != null && this.dataGridView1.Rows != null
                            && this.dataGridView1.Rows.Count > 0)
            {
                foreach (DataGridViewRow row in this.dataGridView1.Rows)
                {
                    if (this.GetAmountWithSign(row) < decimal.Zero)
                    {
                        if (this._italicFont != null)
                        {
                            row.Cells[COLUMN_NAME_AMOUNT].Style.Font = this._italicFont;
                        }
                    }
                    else
                    {
                        row.Cells[COLUMN_NAME_AMOUNT].Style.Font = null;
                    }
                }
            }
        }

        /// <summary>
        /// Hooks only when the reported row index exists in the grid.
        /// </summary>
        private void HookupEventHandler(DataGridViewRowsAddedEventArgs e)
        {
            if (e != null && this.dataGridView1 != null && this.dataGridView1.Rows != null
                && this.dataGridView1.Rows.Count > e.RowIndex)
            {
                this.HookupEventHandler(this.dataGridView1.Rows[e.RowIndex] as DataGridViewRow);
            }
        }

        /// <summary>
        /// Subscribes to commits from both the category and the amount cell; a cell of another type
        /// becomes null through the casts below and is skipped.
        /// </summary>
        private void HookupEventHandler(DataGridViewRow row)
        {
            if (row != null)
            {
                this.HookupOnValueChommitedEventHandlerForCategoryControl(row);
                this.HookupOnValueChommitedEventHandlerForAmountControl(row);
            }
        }

        private void HookupOnValueChommitedEventHandlerForCategoryControl(DataGridViewRow row)
        {
            if (row != null)
            {
                this.HookupOnValueChommitedEventHandler(row.Cells[COLUMN_NAME_CATEGORY]
                            as DataGridViewCategoryComboCell);
            }
        }

        private void HookupOnValueChommitedEventHandlerForAmountControl(DataGridViewRow row)
        {
            if (row != null)
            {
                this.HookupOnValueChommitedEventHandler(row.Cells[COLUMN_NAME_AMOUNT]
                            as TNumEditDataGridViewCell);
            }
        }

        private void HookupOnValueChommitedEventHandler(DataGridViewCategoryComboCell categoryControl)
        {
            if (categoryControl != null)
            {
                categoryControl.OnValueChommited
                            += new DataGridViewCategoryComboCell.ValueCommitedEventHandler(
                                       this.EditControl_OnValueChommited);
            }
        }

        private void HookupOnValueChommitedEventHandler(TNumEditDataGridViewCell editControl)
        {
            if (editControl != null)
            {
                editControl.OnValueChommited
                            += new TNumEditDataGridViewCell.ValueCommitedEventHandler(
                                       this.EditControl_OnValueChommited);
            }
        }

        /// <summary>
        /// Runs after a category or amount cell commits, and acts only when another row follows the
        /// committed one. If the committed row has an amount or category, the next row is refilled
        /// when it lacks either; if the next row is complete, the last row is refilled instead when
        /// it lacks either. For example, with amountPositive 100 and 60 committed in row 0, an
        /// empty row 1 gets 40.
        /// </summary>
        private void EditControl_OnValueChommited(int rowIndex, int columnIndex)
        {
            if (rowIndex >= 0 && columnIndex >= 0 && this.dataGridView1 != null
                        && this.dataGridView1.Rows != null
                        && this.dataGridView1.Rows.Count > rowIndex + 1)
            {
                var previousRow = this.dataGridView1.Rows[rowIndex] as DataGridViewRow;
                if (GetAmount(previousRow) > decimal.Zero || HasCategoryAssignment(previousRow))
                {
                    var currentRow = this.dataGridView1.Rows[rowIndex + 1] as DataGridViewRow;
                    if (GetAmount(currentRow) == decimal.Zero || !HasCategoryAssignment(currentRow))
                    {
                        var remain = this.amountPositive - SumOfAmounts(currentRow);
                        // A negative remainder sets the next row to 0 only when it is the last
                        // row; otherwise its amount is left as it was.
                        if (remain >= decimal.Zero)
                        {
                            currentRow.Cells[COLUMN_NAME_AMOUNT].Value = remain;
                        }
                        else if (rowIndex + 1 == this.dataGridView1.Rows.Count - 1)
                        {
                            remain = 0;
                            currentRow.Cells[COLUMN_NAME_AMOUNT].Value = remain;
                        }
                    }
                    else if (this.dataGridView1.Rows.Count >= rowIndex + 2)
                    {
                        var lastRow = this.dataGridView1.Rows[this.dataGridView1.Rows.Count - 1] as DataGridViewRow;
                        if (GetAmount(lastRow) == decimal.Zero || !HasCategoryAssignment(lastRow))
                        {
                            // Here a negative remainder always resets the last row to 0.
                            var remain = this.amountPositive - SumOfAmounts(lastRow);
                            if (remain >= decimal.Zero)
                            {
                                lastRow.Cells[COLUMN_NAME_AMOUNT].Value = remain;
                            }
                            else
                            {
                                remain = 0;
                                lastRow.Cells[COLUMN_NAME_AMOUNT].Value = remain;
                            }
                        }
                    }
                }

                // Show negative amounts in italics
                this.MarkCellsWithNegativeAmounts();
            }
        }

        /// <summary>
        /// Checking binds the full category list. Unchecking restores the restricted DataTable only
        /// if no row uses a category outside it; otherwise the box is checked again, with the guard
        /// keeping that change from re-entering, and a warning is shown.
        /// </summary>
        private void checkBoxAllowAllCategory_CheckedChanged(object sender, EventArgs e)
        {
            if (_ignoreChekedChanged) return;

            _ignoreChekedChanged = true;

            try
            {
                if (checkBoxAllowAllCategory.Checked)
                {

                    DataTable dt = new DataTable();
                    dt.Columns.Add("CategoryId", typeof(Guid));
                    dt.Columns.Add("Type", typeof(int));
                    dt.Columns.Add("Category", typeof(string));
                    // The returned set is discarded, so PositiveCategoryIds and thus the row signs
                    // keep following the restricted list.
                    VWCategory.FillDataTable(dt, MainCategory.MainCategoryType.Unknown, MainCategory.MainCategoryType.Unknown);
                    ColCategory.DataSource = dt;
                }
                else
                {
                    if (!ContainsNegativeCategoryId())
                    {
                        ColCategory.DataSource = DataTable;
                    }
                    else
                    {
                        checkBoxAllowAllCategory.Checked = true;

                        MessageBox.Show(this, Strings.CouldNotDisableAllowAllCategories, string.Empty, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                    }
                }
            }
            finally
            {
                _ignoreChekedChanged = false;
            }
        }
    }
}
