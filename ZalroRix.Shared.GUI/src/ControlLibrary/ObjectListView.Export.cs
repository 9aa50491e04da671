using System;
using System.Collections.Generic;
using System.Data;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Text;
using System.Windows.Forms;

namespace ZalroRix.Shared.GUI.Controls
{
    public partial class ObjectListView
    {
        /// <summary>Asks for a file and writes the list (as shown) to it as CSV.</summary>
        public void OnClickCsv(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.Filter = "CSV (*.csv)|*.csv";
                dlg.DefaultExt = "csv";
                dlg.FileName = (Tag as string ?? Name) + ".csv";
                if (dlg.ShowDialog(FindForm()) != DialogResult.OK)
                {
                    return;
                }
                WriteExport(dlg.FileName, false);
            }
        }

        /// <summary>Writes the list to a temporary file and opens it with the spreadsheet program.</summary>
        public void OnClickExcel(object sender, EventArgs e)
        {
            string file = Path.Combine(Path.GetTempPath(), string.Format("{0}_{1:yyyyMMddHHmmss}.csv", Tag as string ?? Name, DateTime.Now));
            if (WriteExport(file, true))
            {
                try
                {
                    Process.Start(new ProcessStartInfo(file) { UseShellExecute = true });
                }
                catch (Exception ex)
                {
                    MessageBox.Show(FindForm(), ex.Message, Strings.ExportFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                }
            }
        }

        private bool WriteExport(string fileName, bool forExcel)
        {
            try
            {
                DataTable table = ExportTable();
                string separator = CultureInfo.CurrentCulture.TextInfo.ListSeparator;
                StringBuilder sb = new StringBuilder();
                List<string> cells = new List<string>();
                foreach (DataColumn column in table.Columns)
                {
                    cells.Add(CsvField(column.Caption, separator));
                }
                sb.AppendLine(string.Join(separator, cells));
                foreach (DataRow row in table.Rows)
                {
                    cells.Clear();
                    foreach (DataColumn column in table.Columns)
                    {
                        object value = row[column];
                        cells.Add(CsvField(value is IFormattable ? ((IFormattable)value).ToString(null, CultureInfo.CurrentCulture) : Convert.ToString(value, CultureInfo.CurrentCulture), separator));
                    }
                    sb.AppendLine(string.Join(separator, cells));
                }
                // a BOM lets spreadsheet programs read the umlauts
                File.WriteAllText(fileName, sb.ToString(), new UTF8Encoding(forExcel));
                return true;
            }
            catch (Exception ex) when (ex is IOException || ex is UnauthorizedAccessException)
            {
                MessageBox.Show(FindForm(), ex.Message, Strings.ExportFailed, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                return false;
            }
        }

        /// <summary>The owner's table when it supplies one, else the shown columns and rows as text.</summary>
        private DataTable ExportTable()
        {
            if (ListViewToDataTable != null)
            {
                int[] widths;
                DataTable supplied = ListViewToDataTable(Tag as string ?? Name, out widths);
                if (supplied != null)
                {
                    return supplied;
                }
            }
            DataTable table = new DataTable(Tag as string ?? Name);
            List<OLVColumn> columns = ShownColumns();
            columns.Sort((a, b) => a.DisplayIndex.CompareTo(b.DisplayIndex));
            foreach (OLVColumn column in columns)
            {
                DataColumn dc = table.Columns.Add("C" + table.Columns.Count, typeof(string));
                dc.Caption = column.Text;
            }
            foreach (ListViewItem item in Items)
            {
                DataRow row = table.NewRow();
                for (int i = 0; i < columns.Count; i++)
                {
                    int index = columns[i].Index;
                    row[i] = index >= 0 && index < item.SubItems.Count ? item.SubItems[index].Text : string.Empty;
                }
                table.Rows.Add(row);
            }
            return table;
        }

        private static string CsvField(string text, string separator)
        {
            text = text ?? string.Empty;
            if (text.Contains(separator) || text.Contains("\"") || text.Contains("\n") || text.Contains("\r"))
            {
                return "\"" + text.Replace("\"", "\"\"") + "\"";
            }
            return text;
        }
    }
}
