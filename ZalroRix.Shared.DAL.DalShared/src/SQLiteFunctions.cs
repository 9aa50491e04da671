using System;
using System.Collections;
using System.Data;
using System.Data.SQLite;
using System.IO;
using System.Text;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.DAL.DalShared
{
	/// <summary>
	/// Connection string, maintenance and script helpers for SQLite databases.
	/// </summary>
	public static class SQLiteFunctions
	{
		/// <summary>
		/// BuildConnectionString used with SQLite
		/// as well as sqlite full text search
		/// </summary>
		public static string BuildConnectionString(
			DbOpenMode dbOpenMode,
			string directory,
			string fileName,
			string password,
			bool checkForeignKeys = true,
			bool binaryGUID = true)
		{
			string path = Path.Combine(directory, fileName);
			return BuildConnectionString(dbOpenMode, path, password, checkForeignKeys, binaryGUID);
		}
		public static string BuildConnectionString(
			DbOpenMode dbOpenMode,
			string path,
			string password,
			bool checkForeignKeys = true,
			bool binaryGUID = true)
		{
			SQLiteConnectionStringBuilder csb = new SQLiteConnectionStringBuilder();

			switch (dbOpenMode)
			{
				case DbOpenMode.ReadWrite:
					csb.ReadOnly = false;
					break;

				case DbOpenMode.ReadOnly:
					// ReadOnly mode still opens read-write so other programs are not blocked from
					// writing. Use MakeReadOnlyConnectionString for a truly read-only connection.
					csb.ReadOnly = false; // wie bei Access wollen wir in diesem Modus andere nicht andere Programme am Schreiben hindern
					break;

				default:
					throw new InvalidEnumValueException("dbOpenMode", dbOpenMode);
			}


			// Paths matching the UNC pattern get a second leading pair of backslashes, which
			// SQLite needs to open network shares.
			if (Constants.UNC_REG.IsMatch(path))
			{
				path = @"\\" + path;
			}
			csb.DataSource = path;
			// A password is set only when IsVisible holds, so an empty or blank one leaves the
			// database unencrypted.
			if (password.IsVisible())
			{
				csb.Password = password;
			}
			if (!binaryGUID)
			{
				// use with caution!
				// Disabled per default because of possible side effects using GUIDs on other System/OS
				// Differs to SQL Server Behaviour
				csb.BinaryGUID = false;
			}
			// A missing file raises an error rather than being silently created empty.
			csb.FailIfMissing = true;
			csb.UseUTF16Encoding = false;
			csb.PageSize = 4096; // Vista needs a higher page size than XP to achieve good performance
			csb.ForeignKeys = checkForeignKeys;
			return csb.ConnectionString;
		}

		/// <summary>
		/// Creates a read only connection string. Can be reused if constant for performance reasons
		/// because no modifications are planned on the connection string any more
		/// </summary>
		/// <returns>String in read-only mode</returns>
		public static string MakeReadOnlyConnectionString(string connectionString)
		{
			// simply take builder handling the string and mark as read-only and return as new string
			return new SQLiteConnectionStringBuilder(connectionString) { ReadOnly = true }.ToString();
		}

		/// <summary>
		/// VACUUM rebuilds the file, needs an exclusive lock and may temporarily double disk use.
		/// </summary>
		public static void PackDatabase(string connectionString)
		{
			// mark all parameters strings fixed as we assume it can not happen that a (possibly malicious) user changes the settings
			// (as per https://support.microsoft.com/en-us/kb/2386485 fixed>dynamic string builds)
			using (SQLiteConnection connection = new SQLiteConnection(connectionString))
			{
				connection.Open();

				using (SQLiteCommand command = connection.CreateCommand())
				{
					command.CommandText = "VACUUM";
					command.ExecuteNonQuery();
				}
			}
		}

		/// <summary>
		/// Throws InvalidDataException when integrity or foreign key checks fail. Cancellation is
		/// checked before work begins.
		/// </summary>
		public static void CheckDatabase(string connectionString, ICancelableWorker worker)
		{
			// throws InvalidDataException on failure
			// mark all parameters strings fixed as we assume it can not happen that a (possibly malicious) user changes the settings
			// (as per https://support.microsoft.com/en-us/kb/2386485 fixed>dynamic string builds)
			worker.CheckCancellationPending();
			using (SQLiteConnection connection = new SQLiteConnection(connectionString))
			{
				connection.Open();

				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.INFO, LogManager.LogType.DB, "Checking database integrity");

				using (SQLiteCommand command = connection.CreateCommand())
				{
					StringBuilder errors = new StringBuilder();
					// Reports at most 100 problems. A healthy database yields the single row "ok".
					command.CommandText = "PRAGMA integrity_check(100)";
					using (SQLiteDataReader reader = command.ExecuteReader())
					{
						while (reader.Read())
						{
							errors.AppendLine((string)reader[0]);
						}
					}
					var tmpString = errors.ToString();
					if (tmpString != "ok" + Environment.NewLine)
					{
						throw new InvalidDataException(tmpString);
					}
					LogManager.Instance.WriteLogMsg(LogManager.LogLevel.INFO, LogManager.LogType.DB, "Database integrity ok");
				}
				CheckForeignKeys(connection, worker);
			}
		}

		/// <summary>
		/// Checks each foreign key by hand, loading every parent value into memory and searching it
		/// linearly for each child value. The cost grows with rows times parent rows.
		/// </summary>
		private static void CheckForeignKeys(SQLiteConnection connection, ICancelableWorker worker)
		{
			// throws InvalidDataException on failure
			// mark all parameters strings fixed as we assume it can not happen that a (possibly malicious) user changes the settings
			// (as per https://support.microsoft.com/en-us/kb/2386485 fixed>dynamic string builds)
			worker.CheckCancellationPending();

			LogManager.Instance.WriteLogMsg(LogManager.LogLevel.INFO, LogManager.LogType.DB, "Checking foreign key integrity");

			StringBuilder errors = new StringBuilder();

			SQLiteCommand tablesCommand = connection.CreateCommand();
			// Skips sqlite_sequence, SQLite's internal autoincrement table, which has no foreign
			// keys.
			tablesCommand.CommandText = "SELECT name FROM sqlite_master WHERE type = 'table' AND name <> 'sqlite_sequence'";
			using (SQLiteDataReader tablesReader = tablesCommand.ExecuteReader())
			{
				while (tablesReader.Read())
				{
					worker.CheckCancellationPending();
					string tableName = (string)tablesReader[0];
					using (SQLiteCommand foreignKeyCommand = connection.CreateCommand())
					{
						foreignKeyCommand.CommandText = string.Format("PRAGMA foreign_key_list('{0}')", tableName);
						using (SQLiteDataReader foreignKeyReader = foreignKeyCommand.ExecuteReader())
						{
							while (foreignKeyReader.Read())
							{
								worker.CheckCancellationPending();
								string parentTableName = (string)foreignKeyReader["table"];
								string parentIdColumn = (string)foreignKeyReader["to"];
								string idColumn = (string)foreignKeyReader["from"];
								ArrayList parentIds = new ArrayList();
								SQLiteCommand parentIdCommand = connection.CreateCommand();
								parentIdCommand.CommandText = string.Format("SELECT \"{0}\" FROM \"{1}\"", parentIdColumn, parentTableName);

								using (SQLiteDataReader parentIdReader = parentIdCommand.ExecuteReader())
								{
									while (parentIdReader.Read())
									{
										worker.CheckCancellationPending();

										if (!parentIdReader.IsDBNull(0))
										{
											parentIds.Add(parentIdReader[0]);
										}
									}
								}
								Type type = null;
								if (parentIds.Count > 0)
								{
									// Child values are converted to the type of the first parent
									// value so Contains compares like types, e.g. long against
									// long. Mixed parent types may still miss.
									type = parentIds[0].GetType();
								}

								SQLiteCommand idCommand = connection.CreateCommand();
								idCommand.CommandText = string.Format("SELECT \"{0}\" FROM \"{1}\"", idColumn, tableName);

								using (SQLiteDataReader idReader = idCommand.ExecuteReader())
								{
									while (idReader.Read())
									{
										worker.CheckCancellationPending();
										object id = idReader[0];

										// NULL child values are allowed and never reported.
										if (id != DBNull.Value)
										{
											if (type != null)
											{
												id = Convert.ChangeType(id, type);
											}

											if (!parentIds.Contains(id))
											{
												string error = string.Format(
													"Column '{0}.{1}': The foreign key with value {2} doesn't exist in parent column '{3}.{4}'",
													tableName,
													idColumn,
													id.ToSymbolString(),
													parentTableName,
													parentIdColumn);
												if (parentIds.Count == 0)
												{
													error += ". The parent table doesn't even contain a single id.";
												}
												errors.AppendLine(error);
											}
										}
									}
								}
							}
						}
					}
				}
			}
			// All violations are collected and thrown at once rather than stopping at the first.
			if (errors.Length > 0)
			{
				throw new InvalidDataException(errors.ToString());
			}

			LogManager.Instance.WriteLogMsg(LogManager.LogLevel.INFO, LogManager.LogType.DB, "Foreign key integrity ok");
		}

		public static void CipherDatabase(
			string databaseFilePath,
			string oldPassword,
			string newPassword)
		{
			// Empty passwords become null, which means no encryption. A null newPassword therefore
			// decrypts the database.
			if (oldPassword != null && oldPassword.Length == 0)
			{
				oldPassword = null;
			}
			if (newPassword != null && newPassword.Length == 0)
			{
				newPassword = null;
			}

			// Pooled connections are cleared first, because open handles keep the file in use
			// while it is rekeyed.
			CloseAllConnections();

			using (SQLiteConnection connection = new SQLiteConnection(BuildConnectionString(DbOpenMode.ReadOnly, databaseFilePath, oldPassword)))
			{
				connection.Open();

				connection.ChangePassword(newPassword);
			}

			LogManager.Instance.WriteLogMsg(LogManager.LogLevel.INFO, LogManager.LogType.DB, string.Format(Strings.String4, databaseFilePath), string.Empty);
		}

		public static void CloseAllConnections()
		{
			SQLiteConnection.ClearAllPools();
		}

		/// <summary>
		/// Statements are split on blank lines only. A blank line inside a statement would
		/// therefore split it.
		/// </summary>
		public static void ExecuteSqLiteScript(string identifier, string script, SQLiteConnection connection, KindOfDB kindOfDb, SQLiteTransaction transaction = null)
		{
			string line;
			StringBuilder buffer = new StringBuilder();

			StringReader sql = new StringReader(script);

			while ((line = sql.ReadLine()) != null)
			{
				if (line.IsInvisible())
				{
					// empty newline
					CallSqLite(identifier, connection, kindOfDb, buffer.ToString(), transaction);
					buffer.Length = 0;
				}
				else
				{
					buffer.AppendLine(line);
				}
			}
			// call final SQL command
			CallSqLite(identifier, connection, kindOfDb, buffer.ToString());
		}

		/// <summary>
		/// runs a single SQLite statement
		/// </summary>
		/// <param name="identifier">identifies operation performed to make debugging easier, e.g. "ShowPatDetails"</param>
		/// <param name="sqlCommand">Description of the sql command</param>
		/// <param name="connection">Established SQLite connection</param>
		/// <param name="kindOfDb">connected database</param>
		public static void CallSqLite(string identifier, SQLiteConnection connection, KindOfDB kindOfDb, string sqlCommand, SQLiteTransaction transaction = null, object[] paramValues = null)
		{
			// Blank statements, such as those produced by consecutive empty lines, are ignored.
			if (sqlCommand.IsInvisible())
			{
				return;
			}

			try
			{
				using (SQLiteCommand command = new SQLiteCommand(sqlCommand, connection))
				{
					if (transaction != null)
					{
						command.Transaction = transaction;
					}

					if (paramValues != null)
					{
						foreach (var paramValue in paramValues)
						{
							// Parameters are added unnamed and bind by position to the ?
							// placeholders in order.
							command.Parameters.AddWithValue(null, paramValue);
						}
					}

					command.ExecuteNonQuery();
				}
			}
			catch (Exception ex)
			{
				// The database kind and statement are attached to the exception before it is
				// logged and rethrown.
				Exceptions.AddData(ex, "kindOfDb", kindOfDb);
				Exceptions.AddData(ex, "sqlCommand", sqlCommand);

				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.INFO, LogManager.LogType.DB, string.Format(Strings.String20, identifier), ex);
				throw;
			}
		}
	}
}
