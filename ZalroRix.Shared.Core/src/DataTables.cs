using System;
using System.Text;
using System.Data;

namespace ZalroRix.Shared.Core
{
	public static class DataTables
	{
		public static DataRow Find(this DataTable dataTable, DataColumn column, object value)
		{
			foreach (DataRow dataRow in dataTable.Rows)
			{
				if ( dataRow[column].Equals(value))
				{
					return dataRow;
				}
			}
			return null;
		}

		public static DataRow Find(this DataTable dataTable, string columnName, object value)
		{
			var column = dataTable.Columns[columnName];
			return Find(dataTable, column, value);
		}

		public static string ToText(this DataTable dataTable)
		{
			var sb = new StringBuilder();
			foreach(DataRow row in dataTable.Rows)
			{
				if (sb.Length > 0)
					sb.AppendLine();
				var textDataRow = row.ToText();
				sb.AppendLine(textDataRow);
			}
			return sb.ToString();
		}
	}
}
