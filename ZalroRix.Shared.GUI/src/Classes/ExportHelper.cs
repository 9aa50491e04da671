using System;
using System.Data;
using System.Globalization;
using System.IO;
using System.Text;
using System.Xml;

namespace ZalroRix.Shared.GUI.Classes
{
    /// <summary>
    /// Writes a table into the file the user chose: as a worksheet that Excel opens (SpreadsheetML)
    /// or as delimited text. The first row holds the column names.
    /// </summary>
    public static class ExportHelper
    {
        private const string SpreadsheetNamespace = "urn:schemas-microsoft-com:office:spreadsheet";

        public static void ExportDataTableToWorksheet(DataTable dataTable, string fileName)
        {
            ExportDataTableToWorksheet(dataTable, fileName, null);
        }

        /// <summary>
        /// columnWidths: the width of each column in characters (the PCSearch export), or null.
        /// </summary>
        public static void ExportDataTableToWorksheet(DataTable dataTable, string fileName, int[] columnWidths)
        {
            XmlWriterSettings settings = new XmlWriterSettings { Indent = true, Encoding = new UTF8Encoding(false) };
            using (XmlWriter writer = XmlWriter.Create(fileName, settings))
            {
                writer.WriteProcessingInstruction("mso-application", "progid=\"Excel.Sheet\"");
                writer.WriteStartElement("Workbook", SpreadsheetNamespace);
                writer.WriteAttributeString("xmlns", "ss", null, SpreadsheetNamespace);
                writer.WriteStartElement("Worksheet", SpreadsheetNamespace);
                writer.WriteAttributeString("Name", SpreadsheetNamespace, string.IsNullOrEmpty(dataTable.TableName) ? "Export" : dataTable.TableName);
                writer.WriteStartElement("Table", SpreadsheetNamespace);
                for (int i = 0; columnWidths != null && i < columnWidths.Length; i++)
                {
                    writer.WriteStartElement("Column", SpreadsheetNamespace);
                    writer.WriteAttributeString("Width", SpreadsheetNamespace, (Math.Max(columnWidths[i], 1) * 7).ToString(CultureInfo.InvariantCulture));
                    writer.WriteEndElement();
                }

                writer.WriteStartElement("Row", SpreadsheetNamespace);
                foreach (DataColumn column in dataTable.Columns)
                    WriteCell(writer, "String", column.ColumnName);
                writer.WriteEndElement();

                foreach (DataRow row in dataTable.Rows)
                {
                    writer.WriteStartElement("Row", SpreadsheetNamespace);
                    foreach (DataColumn column in dataTable.Columns)
                    {
                        object value = row[column];
                        if (value == null || value == DBNull.Value)
                            WriteCell(writer, "String", string.Empty);
                        else if (value is DateTime)
                            WriteCell(writer, "DateTime", ((DateTime)value).ToString("yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture));
                        else if (value is decimal || value is double || value is float || value is int || value is long || value is short)
                            WriteCell(writer, "Number", Convert.ToString(value, CultureInfo.InvariantCulture));
                        else
                            WriteCell(writer, "String", value.ToString());
                    }
                    writer.WriteEndElement();
                }

                writer.WriteEndElement();
                writer.WriteEndElement();
                writer.WriteEndElement();
            }
        }

        /// <summary>
        /// Values that hold the separator, a quote or a line break are quoted, quotes doubled.
        /// </summary>
        public static void WriteDataTable(DataTable dataTable, string fileName, char separator)
        {
            using (StreamWriter writer = new StreamWriter(fileName, false, new UTF8Encoding(true)))
            {
                string[] values = new string[dataTable.Columns.Count];
                for (int i = 0; i < values.Length; i++)
                    values[i] = Quote(dataTable.Columns[i].ColumnName, separator);
                writer.WriteLine(string.Join(separator.ToString(), values));

                foreach (DataRow row in dataTable.Rows)
                {
                    for (int i = 0; i < values.Length; i++)
                        values[i] = Quote(Convert.ToString(row[i], CultureInfo.CurrentCulture), separator);
                    writer.WriteLine(string.Join(separator.ToString(), values));
                }
            }
        }

        /// <summary>
        /// Opens the worksheet with the program the system has for it (Excel on Windows).
        /// </summary>
        public static void StartExcel(string fileName)
        {
            System.Diagnostics.Process.Start(fileName);
        }

        /// <summary>
        /// Opens an exported file with the program the system has for it.
        /// </summary>
        public static void OpenExportFile(string fileName)
        {
            System.Diagnostics.Process.Start(fileName);
        }

        private static void WriteCell(XmlWriter writer, string type, string value)
        {
            writer.WriteStartElement("Cell", SpreadsheetNamespace);
            writer.WriteStartElement("Data", SpreadsheetNamespace);
            writer.WriteAttributeString("Type", SpreadsheetNamespace, type);
            writer.WriteString(value);
            writer.WriteEndElement();
            writer.WriteEndElement();
        }

        private static string Quote(string value, char separator)
        {
            if (value.IndexOf(separator) < 0 && value.IndexOf('"') < 0 && value.IndexOf('\n') < 0 && value.IndexOf('\r') < 0)
                return value;
            return "\"" + value.Replace("\"", "\"\"") + "\"";
        }
    }
}
