using System;
using System.ComponentModel;
using System.Globalization;
using System.Windows.Forms;
using ZalroRix.Shared.GUI.Controls.TextBoxes;

namespace ZalroRix.Shared.GUI.Controls
{
    #region Calendar column

    /// <summary>Grid column whose cells are edited with a date picker.</summary>
    public class CalendarColumn : DataGridViewColumn
    {
        public CalendarColumn() : base(new CalendarCell())
        {
        }

        public override DataGridViewCell CellTemplate
        {
            get { return base.CellTemplate; }
            set
            {
                if (value != null && !(value is CalendarCell))
                {
                    throw new InvalidCastException("CalendarCell expected");
                }
                base.CellTemplate = value;
            }
        }
    }

    public class CalendarCell : DataGridViewTextBoxCell
    {
        public CalendarCell()
        {
            Style.Format = "d";
        }

        public override Type EditType { get { return typeof(CalendarEditingControl); } }

        public override Type ValueType { get { return typeof(DateTime); } }

        public override object DefaultNewRowValue { get { return DateTime.Today; } }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            CalendarEditingControl control = DataGridView.EditingControl as CalendarEditingControl;
            if (control != null)
            {
                object value = Value;
                control.Value = value is DateTime && (DateTime)value >= control.MinDate && (DateTime)value <= control.MaxDate ? (DateTime)value : DateTime.Today;
            }
        }
    }

    public class CalendarEditingControl : DateTimePicker, IDataGridViewEditingControl
    {
        private bool valueChanged;

        public CalendarEditingControl()
        {
            Format = DateTimePickerFormat.Short;
        }

        public DataGridView EditingControlDataGridView { get; set; }

        public object EditingControlFormattedValue
        {
            get { return Value.ToString("d", CultureInfo.CurrentCulture); }
            set
            {
                DateTime date;
                if (value is string && DateTime.TryParse((string)value, CultureInfo.CurrentCulture, DateTimeStyles.None, out date))
                {
                    Value = date;
                }
            }
        }

        public int EditingControlRowIndex { get; set; }

        public bool EditingControlValueChanged
        {
            get { return valueChanged; }
            set { valueChanged = value; }
        }

        public Cursor EditingPanelCursor { get { return base.Cursor; } }

        public bool RepositionEditingControlOnValueChange { get { return false; } }

        public object GetEditingControlFormattedValue(DataGridViewDataErrorContexts context)
        {
            return EditingControlFormattedValue;
        }

        public void ApplyCellStyleToEditingControl(DataGridViewCellStyle dataGridViewCellStyle)
        {
            Font = dataGridViewCellStyle.Font;
            CalendarForeColor = dataGridViewCellStyle.ForeColor;
            CalendarMonthBackground = dataGridViewCellStyle.BackColor;
        }

        public bool EditingControlWantsInputKey(Keys keyData, bool dataGridViewWantsInputKey)
        {
            switch (keyData & Keys.KeyCode)
            {
                case Keys.Left:
                case Keys.Up:
                case Keys.Down:
                case Keys.Right:
                case Keys.Home:
                case Keys.End:
                case Keys.PageDown:
                case Keys.PageUp:
                    return true;
                default:
                    return !dataGridViewWantsInputKey;
            }
        }

        public void PrepareEditingControlForEdit(bool selectAll)
        {
        }

        protected override void OnValueChanged(EventArgs eventargs)
        {
            valueChanged = true;
            EditingControlDataGridView?.NotifyCurrentCellDirty(true);
            base.OnValueChanged(eventargs);
        }
    }

    #endregion

    #region Numeric column

    /// <summary>Grid column for amounts: DecimalLength decimals, negative values only with AllowNegative.</summary>
    public class TNumEditDataGridViewColumn : DataGridViewColumn
    {
        public TNumEditDataGridViewColumn() : base(new TNumEditDataGridViewCell())
        {
            DecimalLength = 2;
        }

        [DefaultValue(false)]
        public bool AllowNegative { get; set; }

        [DefaultValue(2)]
        public int DecimalLength { get; set; }

        public override object Clone()
        {
            TNumEditDataGridViewColumn column = (TNumEditDataGridViewColumn)base.Clone();
            column.AllowNegative = AllowNegative;
            column.DecimalLength = DecimalLength;
            return column;
        }
    }

    public class TNumEditDataGridViewCell : DataGridViewTextBoxCell
    {
        public delegate void ValueCommitedEventHandler(int rowIndex, int columnIndex);

        /// <summary>Raised when an edit of the cell has been finished.</summary>
        public event ValueCommitedEventHandler OnValueChommited;

        public override Type EditType { get { return typeof(TNumEditEditingControl); } }

        public override Type ValueType { get { return typeof(decimal); } }

        internal TNumEditDataGridViewColumn NumColumn { get { return OwningColumn as TNumEditDataGridViewColumn; } }

        protected override object GetFormattedValue(object value, int rowIndex, ref DataGridViewCellStyle cellStyle, TypeConverter valueTypeConverter, TypeConverter formattedValueTypeConverter, DataGridViewDataErrorContexts context)
        {
            if (value is decimal || value is double || value is int)
            {
                int decimals = NumColumn != null ? NumColumn.DecimalLength : 2;
                return Convert.ToDecimal(value).ToString("N" + decimals, CultureInfo.CurrentCulture);
            }
            return base.GetFormattedValue(value, rowIndex, ref cellStyle, valueTypeConverter, formattedValueTypeConverter, context);
        }

        public override object ParseFormattedValue(object formattedValue, DataGridViewCellStyle cellStyle, TypeConverter formattedValueTypeConverter, TypeConverter valueTypeConverter)
        {
            decimal value;
            if (formattedValue is string && TBBetrag.TryParse((string)formattedValue, out value))
            {
                TNumEditDataGridViewColumn column = NumColumn;
                if (column != null && !column.AllowNegative)
                {
                    value = Math.Abs(value);
                }
                return Math.Round(value, column != null ? column.DecimalLength : 2, MidpointRounding.AwayFromZero);
            }
            return base.ParseFormattedValue(formattedValue, cellStyle, formattedValueTypeConverter, valueTypeConverter);
        }

        public override void DetachEditingControl()
        {
            base.DetachEditingControl();
            if (RowIndex >= 0)
            {
                OnValueChommited?.Invoke(RowIndex, ColumnIndex);
            }
        }

        public override object Clone()
        {
            TNumEditDataGridViewCell cell = (TNumEditDataGridViewCell)base.Clone();
            cell.OnValueChommited = OnValueChommited;
            return cell;
        }
    }

    public class TNumEditEditingControl : DataGridViewTextBoxEditingControl
    {
        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            base.OnKeyPress(e);
            if (e.Handled || char.IsControl(e.KeyChar) || char.IsDigit(e.KeyChar))
            {
                return;
            }
            DataGridView grid = EditingControlDataGridView;
            TNumEditDataGridViewColumn column = grid != null && grid.CurrentCell != null ? grid.CurrentCell.OwningColumn as TNumEditDataGridViewColumn : null;
            bool allowNegative = column != null && column.AllowNegative;
            int decimals = column != null ? column.DecimalLength : 2;
            if (e.KeyChar == '-')
            {
                e.Handled = !allowNegative || SelectionStart != 0 || Text.Contains("-");
            }
            else if (e.KeyChar == '.' || e.KeyChar == ',')
            {
                e.Handled = decimals == 0 || Text.IndexOfAny(new[] { '.', ',' }) >= 0 && SelectionLength == 0;
            }
            else
            {
                e.Handled = e.KeyChar != '\'';
            }
        }
    }

    #endregion

    #region Combo cells of the account, category and cost centre columns

    /// <summary>
    /// Combo cell that commits its value as soon as its drop-down selection changes and reports
    /// the commit (the split dialog then distributes the rest amount).
    /// </summary>
    public abstract class DataGridViewCommitComboCell : DataGridViewComboBoxCell
    {
        public delegate void ValueCommitedEventHandler(int rowIndex, int columnIndex);

        public event ValueCommitedEventHandler OnValueChommited;

        /// <summary>Writes the editing control's value into the cell and raises OnValueChommited.</summary>
        public void CommitValue()
        {
            DataGridView grid = DataGridView;
            if (grid == null || grid.CurrentCell != this || !grid.IsCurrentCellInEditMode)
            {
                return;
            }
            grid.NotifyCurrentCellDirty(true);
            grid.CommitEdit(DataGridViewDataErrorContexts.Commit);
            OnValueChommited?.Invoke(RowIndex, ColumnIndex);
        }

        public override object Clone()
        {
            DataGridViewCommitComboCell cell = (DataGridViewCommitComboCell)base.Clone();
            cell.OnValueChommited = OnValueChommited;
            return cell;
        }
    }

    public class DataGridViewAccountComboCell : DataGridViewCommitComboCell
    {
        public override Type EditType { get { return typeof(DataGridViewAccountComboEditingControl); } }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            DataGridViewAccountComboEditingControl control = DataGridView.EditingControl as DataGridViewAccountComboEditingControl;
            if (control != null)
            {
                control.ownerCell = this;
            }
        }
    }

    public class DataGridViewCategoryComboCell : DataGridViewCommitComboCell
    {
        public override Type EditType { get { return typeof(DataGridViewCategoryComboEditingControl); } }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            DataGridViewCategoryComboEditingControl control = DataGridView.EditingControl as DataGridViewCategoryComboEditingControl;
            if (control != null)
            {
                control.ownerCell = this;
            }
        }
    }

    public class DataGridViewCostCenterComboCell : DataGridViewCommitComboCell
    {
        public override Type EditType { get { return typeof(DataGridViewCostCenterComboEditingControl); } }

        public override void InitializeEditingControl(int rowIndex, object initialFormattedValue, DataGridViewCellStyle dataGridViewCellStyle)
        {
            base.InitializeEditingControl(rowIndex, initialFormattedValue, dataGridViewCellStyle);
            DataGridViewCostCenterComboEditingControl control = DataGridView.EditingControl as DataGridViewCostCenterComboEditingControl;
            if (control != null)
            {
                control.ownerCell = this;
            }
        }
    }

    #endregion
}
