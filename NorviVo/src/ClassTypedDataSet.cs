using System;
using System.Data;

namespace NorviVo
{
	/// <summary>
	/// Common part of the typed tables of this assembly's DataSets: the columns are declared once by
	/// name and type, and rows are created as TRow.
	/// </summary>
	internal class ClassTypedTable<TRow> : TypedTableBase<TRow> where TRow : ClassTypedRow
	{
		private readonly Func<DataRowBuilder, TRow> createRow;

		internal ClassTypedTable(string tableName, string nameSpace, Func<DataRowBuilder, TRow> createRow, params object[] columns)
		{
			this.createRow = createRow;
			TableName = tableName;
			Namespace = nameSpace;
			for (int i = 0; i < columns.Length; i += 2)
				Columns.Add((string)columns[i], (Type)columns[i + 1]);
		}

		protected override Type GetRowType()
		{
			return typeof(TRow);
		}

		protected override DataRow NewRowFromBuilder(DataRowBuilder builder)
		{
			return createRow(builder);
		}

		protected TRow NewTypedRow()
		{
			return (TRow)NewRow();
		}

		protected void AddTypedRow(TRow row)
		{
			Rows.Add(row);
		}
	}

	/// <summary>
	/// A typed row: reading a column that holds DBNull throws StrongTypingException, as generated
	/// typed DataSets do; IsNull/SetNull tell and set the null state.
	/// </summary>
	internal class ClassTypedRow : DataRow
	{
		internal ClassTypedRow(DataRowBuilder builder) : base(builder)
		{
		}

		protected T Get<T>(string column)
		{
			object value = this[column];
			if (value is DBNull)
				throw new StrongTypingException(string.Format("The value for column '{0}' in table '{1}' is DBNull.", column, Table.TableName), null);
			return (T)value;
		}

		protected void SetNull(string column)
		{
			this[column] = Convert.DBNull;
		}
	}
}
