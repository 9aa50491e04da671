/*
 * Inserts collections of attribute-mapped objects into a SQLite database, running one
 * parameterized INSERT per record inside a single transaction. The table name is read by
 * reflection from the first named argument of the type's first custom attribute. Each column name
 * comes from the Name argument of a property's first attribute. CreateParameters builds the
 * matching parameters for every record, and each call opens and closes its own connection from the
 * stored string.
 */
namespace SELLAZA.DataMigration.DB.AccessDb.Finance.SQliteDb {
	using System;
	using System.Collections.Generic;
	using System.Data.SQLite;
	using System.Linq;
	using System.Reflection;
	using System.Threading.Tasks;

	public sealed class SqliteImportHandler : ISqliteImportHandler {
		private readonly string connectionString;

		public SqliteImportHandler(string connectionString) {
			// Whitespace-only strings are rejected too, with a plain Exception.
			if (string.IsNullOrWhiteSpace(connectionString)) {
				throw new Exception("Connection String is empty!");
			}

			this.connectionString = connectionString;
		}

		/// <summary>
		/// Perform a asynchron insert to the sqlite database.
		/// </summary>
		public async Task<int> InsertAsync<T>(IEnumerable<T> recrods) {
			int itemsInserted = 0;
			Type dbItemType = typeof(T);

			// Takes the first named argument of T's first attribute, whatever that argument is
			// called. For example, a table attribute with Name="main.MemberTypeSTVLink" yields
			// main.MemberTypeSTVLink. A type without attributes throws here.
			var tblName = dbItemType.CustomAttributes.FirstOrDefault().NamedArguments.FirstOrDefault().TypedValue.Value;
			// Only properties carrying at least one attribute become columns, in GetProperties
			// order, and names are not bracketed here. For example, columns DSN and EINTRITT give
			// "DSN, EINTRITT" and "@DSN, @EINTRITT".
			var colNames = string.Join(", ", dbItemType.GetProperties().Where(pr => pr.CustomAttributes.Any()).Select(pr => pr.CustomAttributes.FirstOrDefault().NamedArguments.FirstOrDefault(na => na.MemberName == "Name").TypedValue.Value));
			var colParameters = "@" + string.Join(", @", dbItemType.GetProperties().Where(pr => pr.CustomAttributes.Any()).Select(pr => pr.CustomAttributes.FirstOrDefault().NamedArguments.FirstOrDefault(na => na.MemberName == "Name").TypedValue.Value));

			using (var cnn = CreateDbConnection(connectionString)) {
				try {
					cnn.Open();
					// Every insert runs in this transaction, which is committed only after the
					// whole loop finishes.
					SQLiteTransaction transaction = cnn.BeginTransaction();

					var sqlStatment = $"INSERT INTO {tblName}({colNames}) Values({colParameters})";

					var cmd = cnn.CreateCommand();
					cmd.CommandText = sqlStatment;

					foreach (T record in recrods) {
						// Properties are read from the record's runtime type, so a subclass adds
						// parameters for its own attributed properties as well.
						var properties = record.GetType().GetProperties();
						var parameters = CreateParameters(record, properties);

						// The command text stays fixed, while the parameter set is rebuilt for
						// each record.
						cmd.Parameters.Clear();
						cmd.Parameters.AddRange(parameters.ToArray());
						cmd.Prepare();

						// Each row's affected count is summed into the returned total.
						itemsInserted += await cmd.ExecuteNonQueryAsync();
					}

					transaction.Commit();
				} finally {
					// This runs in finally, so the connection is closed even when an insert throws
					// before Commit.
					cnn.Close();
					GC.Collect();
					GC.WaitForPendingFinalizers();
				}
			}

			return itemsInserted;
		}

		/// <summary>
		/// Perform a synchron insert to the sqlite database.
		/// </summary>
		public int Insert<T>(IEnumerable<T> recrods) {
			int itemsInserted = 0;
			Type dbItemType = typeof(T);

			var tblName = dbItemType.CustomAttributes.FirstOrDefault().NamedArguments.FirstOrDefault().TypedValue.Value;
			var cols = dbItemType.GetProperties();
			var colNames = string.Empty;
			var colParameters = string.Empty;
			// Builds "[A], [B], " and "@A, @B, ", and the trailing separator is then trimmed,
			// giving for example "[DSN], [EINTRITT]".
			foreach (PropertyInfo col in cols) {
				var propertyConfig = col.CustomAttributes.FirstOrDefault();
				if (propertyConfig != null) {
					var columnName = propertyConfig.NamedArguments.FirstOrDefault(na => na.MemberName == "Name").TypedValue.Value;
					colNames += $"[{columnName}], ";
					colParameters += $"@{columnName}, ";
				}
			}
			var colNamesStatment = colNames.TrimEnd(',', ' ');
			var colParametersStatment = colParameters.TrimEnd(',', ' ');

			using (var cnn = CreateDbConnection(connectionString)) {
				try {
					cnn.Open();
					SQLiteTransaction transaction = cnn.BeginTransaction();

					var sqlStatment = $"INSERT INTO {tblName}({colNamesStatment}) Values({colParametersStatment})";

					var cmd = cnn.CreateCommand();
					cmd.CommandText = sqlStatment;

					foreach (T record in recrods) {
						var properties = record.GetType().GetProperties();
						var parameters = CreateParameters(record, properties);

						cmd.Parameters.Clear();
						cmd.Parameters.AddRange(parameters.ToArray());
						cmd.Prepare();

						itemsInserted += cmd.ExecuteNonQuery();
					}

					transaction.Commit();
				} finally {
					cnn.Close();
					GC.Collect();
					GC.WaitForPendingFinalizers();
				}
			}

			return itemsInserted;
		}

		public void Dispose() {
			Dispose(true);
			GC.SuppressFinalize(this);
		}

		/// <summary>
		/// Pairs each attributed property's Name argument with that property's value on the record.
		/// Parameter names are used without an @ prefix.
		/// </summary>
		private static IEnumerable<SQLiteParameter> CreateParameters<T>(T record, PropertyInfo[] properties) {
			List<SQLiteParameter> parameters = new List<SQLiteParameter>();

			foreach (PropertyInfo col in properties) {
				var propertyConfig = col.CustomAttributes.FirstOrDefault();
				if (propertyConfig != null) {
					parameters.Add(new SQLiteParameter(
						propertyConfig.NamedArguments.FirstOrDefault(na => na.MemberName == "Name").TypedValue.Value.ToString(), 
						col.GetValue(record)));
				}
			}

			return parameters;
		}

		private SQLiteConnection CreateDbConnection(string connectionString) {
			return new SQLiteConnection(connectionString);
		}

		#region IDisposable Support

		private bool disposedValue = false;

		/// <summary>
		/// This only records that disposal happened. The instance holds just the connection string,
		/// because connections live within each call.
		/// </summary>
		private void Dispose(bool disposing) {
			if (!disposedValue) {
				disposedValue = true;
			}
		}
		#endregion
	}
}
