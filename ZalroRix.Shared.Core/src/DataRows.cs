using System;
using System.Text;
using System.Data;

namespace ZalroRix.Shared.Core
{
	public static class DataRows
	{
		public static string ToText(this DataRow dataRow)
		{
			var sb = new StringBuilder();
			foreach ( DataColumn column in dataRow.Table.Columns)
			{
				string value = StringEx.ToSymbolString(dataRow[column]);
				if (column.ColumnName.StartsWith("Pass"))
					value = "***";
				sb.AppendLine(column.ColumnName + ": " + StringEx.Left(value, 100));
			}
			return sb.ToString();
		}
	}
}
