using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls.ComboBoxes
{
    /// <summary>Lets the owner change the text shown for column index of a row.</summary>
    public delegate void FormatItem(ref string item, int index, DataRowView row);

    /// <summary>
    /// Combo box whose drop-down shows the columns ColumnNames (all columns when empty) of its
    /// DataRowView items side by side, ColumnWidths wide, in alternating BackColorEven/Odd rows.
    /// The LinkedTextBox shows the raw value of column LinkedColumnIndex of the selected row.
    /// </summary>
    public class MultiColumnComboBox : ComboBox
    {
        public event FormatItem FormatItem;

        private string columnNames = string.Empty;
        private string columnWidths = string.Empty;
        private int columnWidthDefault = 75;
        private TextBox linkedTextBox;

        public MultiColumnComboBox()
        {
            DrawMode = DrawMode.OwnerDrawVariable;
            BackColorEven = Color.White;
            BackColorOdd = Color.White;
            AutoComplete = true;
        }

        [DefaultValue(true)]
        public bool AutoComplete { get; set; }

        /// <summary>Opens the list as soon as the user types.</summary>
        [DefaultValue(false)]
        public bool AutoDropdown { get; set; }

        public Color BackColorEven { get; set; }

        public Color BackColorOdd { get; set; }

        /// <summary>Names of the shown columns, separated by ';'.</summary>
        [DefaultValue("")]
        public string ColumnNames
        {
            get { return columnNames; }
            set { columnNames = value ?? string.Empty; }
        }

        /// <summary>Widths of the shown columns, separated by ';'; missing ones get ColumnWidthDefault.</summary>
        [DefaultValue("")]
        public string ColumnWidths
        {
            get { return columnWidths; }
            set { columnWidths = value ?? string.Empty; DropDownWidth = Math.Max(Width, TotalWidth()); }
        }

        [DefaultValue(75)]
        public int ColumnWidthDefault
        {
            get { return columnWidthDefault; }
            set { columnWidthDefault = value; }
        }

        [DefaultValue(0)]
        public int LinkedColumnIndex { get; set; }

        public TextBox LinkedTextBox
        {
            get { return linkedTextBox; }
            set { linkedTextBox = value; UpdateLinkedTextBox(); }
        }

        private List<string> ShownColumns(DataRowView row)
        {
            List<string> names = new List<string>();
            foreach (string name in columnNames.Split(';'))
            {
                if (name.Trim().Length > 0)
                {
                    names.Add(name.Trim());
                }
            }
            if (names.Count == 0 && row != null)
            {
                foreach (DataColumn column in row.DataView.Table.Columns)
                {
                    names.Add(column.ColumnName);
                }
            }
            return names;
        }

        private int ColumnWidth(int index)
        {
            string[] widths = columnWidths.Split(';');
            int width;
            return index < widths.Length && int.TryParse(widths[index].Trim(), out width) ? width : columnWidthDefault;
        }

        private int TotalWidth()
        {
            int total = 0;
            int count = Math.Max(columnNames.Split(';').Length, columnWidths.Split(';').Length);
            for (int i = 0; i < count; i++)
            {
                total += ColumnWidth(i);
            }
            return total + SystemInformation.VerticalScrollBarWidth;
        }

        /// <summary>Text of column index of the row after FormatItem.</summary>
        public string GetColumnText(DataRowView row, int index)
        {
            List<string> names = ShownColumns(row);
            if (row == null || index < 0 || index >= names.Count || !row.DataView.Table.Columns.Contains(names[index]))
            {
                return string.Empty;
            }
            string text = Convert.ToString(row[names[index]]);
            FormatItem?.Invoke(ref text, index, row);
            return text;
        }

        protected override void OnMeasureItem(MeasureItemEventArgs e)
        {
            base.OnMeasureItem(e);
            e.ItemHeight = Font.Height + 3;
            e.ItemWidth = TotalWidth();
        }

        protected override void OnDropDown(EventArgs e)
        {
            DropDownWidth = Math.Max(Width, TotalWidth());
            base.OnDropDown(e);
        }

        protected override void OnDrawItem(DrawItemEventArgs e)
        {
            if (e.Index < 0 || e.Index >= Items.Count)
            {
                e.DrawBackground();
                return;
            }
            DataRowView row = Items[e.Index] as DataRowView;
            bool selected = (e.State & DrawItemState.Selected) == DrawItemState.Selected;
            bool editPart = (e.State & DrawItemState.ComboBoxEdit) == DrawItemState.ComboBoxEdit;
            Color back = selected ? SystemColors.Highlight : (e.Index % 2 == 0 ? BackColorEven : BackColorOdd);
            Color fore = selected ? SystemColors.HighlightText : ForeColor;
            using (SolidBrush brush = new SolidBrush(back))
            {
                e.Graphics.FillRectangle(brush, e.Bounds);
            }
            if (row == null)
            {
                TextRenderer.DrawText(e.Graphics, GetItemText(Items[e.Index]), Font, e.Bounds, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.NoPrefix);
                return;
            }
            int count = editPart ? 1 : ShownColumns(row).Count;
            int x = e.Bounds.X;
            for (int i = 0; i < count; i++)
            {
                int width = editPart ? e.Bounds.Width : ColumnWidth(i);
                Rectangle cell = new Rectangle(x + 2, e.Bounds.Y, Math.Max(0, width - 4), e.Bounds.Height);
                TextRenderer.DrawText(e.Graphics, GetColumnText(row, i), Font, cell, fore, TextFormatFlags.VerticalCenter | TextFormatFlags.EndEllipsis | TextFormatFlags.NoPrefix);
                x += width;
                if (!editPart && i < count - 1)
                {
                    using (Pen pen = new Pen(SystemColors.ControlLight))
                    {
                        e.Graphics.DrawLine(pen, x - 1, e.Bounds.Y, x - 1, e.Bounds.Bottom);
                    }
                }
            }
            e.DrawFocusRectangle();
        }

        protected override void OnSelectedIndexChanged(EventArgs e)
        {
            UpdateLinkedTextBox();
            base.OnSelectedIndexChanged(e);
        }

        private void UpdateLinkedTextBox()
        {
            if (linkedTextBox == null)
            {
                return;
            }
            DataRowView row = SelectedIndex >= 0 && SelectedIndex < Items.Count ? Items[SelectedIndex] as DataRowView : null;
            List<string> names = ShownColumns(row);
            linkedTextBox.Text = row != null && LinkedColumnIndex < names.Count && row.DataView.Table.Columns.Contains(names[LinkedColumnIndex])
                ? Convert.ToString(row[names[LinkedColumnIndex]])
                : string.Empty;
        }

        protected override void OnKeyPress(KeyPressEventArgs e)
        {
            if (AutoDropdown && !DroppedDown && !char.IsControl(e.KeyChar) && DropDownStyle != ComboBoxStyle.Simple)
            {
                DroppedDown = true;
            }
            base.OnKeyPress(e);
            if (!AutoComplete || e.Handled || char.IsControl(e.KeyChar) || DropDownStyle == ComboBoxStyle.DropDownList)
            {
                return;
            }
            string typed = Text.Substring(0, Math.Min(SelectionStart, Text.Length)) + e.KeyChar;
            int index = FindString(typed);
            if (index >= 0)
            {
                SelectedIndex = index;
                SelectionStart = typed.Length;
                SelectionLength = Math.Max(0, Text.Length - typed.Length);
                e.Handled = true;
            }
        }
    }
}
