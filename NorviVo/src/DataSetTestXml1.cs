using System.Data;

namespace NorviVo
{
	/// <summary>
	/// The XSD validation messages of one EBICS message, errors and warnings, each with its running
	/// number (ID).
	/// </summary>
	internal class DataSetTestXml1 : DataSet
	{
		internal DataSetTestXml1()
		{
			DataSetName = "DataSetTestXml1";
			TableValidationErrors = new TableValidationErrorsDataTable();
			TableValidationWarnings = new TableValidationWarningsDataTable();
			Tables.Add(TableValidationErrors);
			Tables.Add(TableValidationWarnings);
		}

		internal TableValidationErrorsDataTable TableValidationErrors { get; }

		internal TableValidationWarningsDataTable TableValidationWarnings { get; }

		internal class TableValidationErrorsDataTable : ClassTypedTable<TableValidationErrorsRow>
		{
			internal TableValidationErrorsDataTable() : base("DataTableValidationErrors", string.Empty, b => new TableValidationErrorsRow(b),
				"ID", typeof(int), "Message", typeof(string))
			{
			}

			internal TableValidationErrorsRow NewTableValidationErrorsRow() => NewTypedRow();

			internal void AddTableValidationErrorsRow(TableValidationErrorsRow row) => AddTypedRow(row);
		}

		internal class TableValidationErrorsRow : ClassTypedRow
		{
			internal TableValidationErrorsRow(DataRowBuilder builder) : base(builder) { }
			internal int ID { get => Get<int>("ID"); set => this["ID"] = value; }
			internal string Message { get => Get<string>("Message"); set => this["Message"] = value; }
		}

		internal class TableValidationWarningsDataTable : ClassTypedTable<TableValidationWarningsRow>
		{
			internal TableValidationWarningsDataTable() : base("DataTableValidationWarnings", string.Empty, b => new TableValidationWarningsRow(b),
				"ID", typeof(int), "Message", typeof(string))
			{
			}

			internal TableValidationWarningsRow NewTableValidationWarningsRow() => NewTypedRow();

			internal void AddTableValidationWarningsRow(TableValidationWarningsRow row) => AddTypedRow(row);
		}

		internal class TableValidationWarningsRow : ClassTypedRow
		{
			internal TableValidationWarningsRow(DataRowBuilder builder) : base(builder) { }
			internal int ID { get => Get<int>("ID"); set => this["ID"] = value; }
			internal string Message { get => Get<string>("Message"); set => this["Message"] = value; }
		}
	}
}
