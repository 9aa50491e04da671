/*
 * Runs SQL against Jet 4.0 (.mdb) databases over OLE DB and compacts .mdb files through the
 * JRO.JetEngine COM object. Each query method builds its own connection from a file path and opens
 * and disposes it within the call. Failures are logged and returned as -1 or false instead of
 * being thrown. Compacting first probes that the COM object can be created and finds every .mdb
 * below a folder. It then asks the caller's callback, compacts each file into a temporary copy,
 * swaps that copy in and stops at the first failure.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.OleDb;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.DAL.DalShared
{
	public class AccessDatabaseHelper
	{
		private const string JROJETENGINE = "JRO.JetEngine";
		/// <summary>
		/// A compacted result of this size or smaller is not swapped in, so the original file stays
		/// in place.
		/// </summary>
		private const long MIN_ACCESS_DB_FILE_SIZE_IN_BYTES = 4096;

		/// <summary>
		/// Executes a given scalar <see><cref>sqlScalarStatement</cref></see>
		/// on a given <see><cref>databasePath</cref></see>.
		/// </summary>
		/// <param name="databasePath"> The database to launch the statement on</param>
		/// <param name="sqlScalarStatement">The scalar query to execute</param>
		/// <returns>The result of the scalar query</returns>
		public static int ExecuteScalarSqlStatementReturningInt(string databasePath, string sqlScalarStatement)
		{
			// Stays -1 when an exception is thrown or the scalar is not a boxed int.
			int retVal = -1;

			try
			{
				using (OleDbConnection conn = CreateConnection(databasePath))
				{
					conn.Open();
					var result = new OleDbCommand(sqlScalarStatement, conn).ExecuteScalar();
					conn.Close();

					// ExecuteScalar gives null when no row comes back; the `is int` test also
					// turns away DBNull, long or decimal results.
					if ((result != null) && (result is int))
					{
						retVal = (int)result;
					}
				}
			}
			catch (Exception ex)
			{
				string msg = string.Format("Executing \"{0}\" on \"{1}\" caused an exception: {2}", sqlScalarStatement, databasePath, ex);
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.DB, msg);
			}

			return retVal;
		}

		/// <summary>
		/// Executes a given <see><cref>sqlUpdateStatement</cref></see>
		/// on a given <see><cref>databasePath</cref></see>.
		/// </summary>
		/// <param name="databasePath">The database to launch the statement on</param>
		/// <param name="sqlUpdateStatements">The updates to execute</param>
		/// <returns> True if the updates succeed</returns>
		public static bool ExecuteSqlUpdateStatements(string databasePath, List<string> sqlUpdateStatements)
		{
			// Holds the statement being run so the log names the one that failed; it is still
			// empty if opening the connection throws.
			var executed = string.Empty;
			try
			{
				using (OleDbConnection conn = CreateConnection(databasePath))
				{
					conn.Open();
					// Null or empty entries are skipped. Statements run in list order with no
					// transaction, so those before a failing one stay applied.
					foreach (string act in sqlUpdateStatements.Where(r => !string.IsNullOrEmpty(r)))
					{
						executed = act;
						new OleDbCommand(act, conn).ExecuteNonQuery();
					}
					conn.Close();
				}
				return true;
			}
			catch (Exception ex)
			{
				string msg = string.Format("Executing \"{0}\" on \"{1}\" caused an exception: {2}", executed, databasePath, ex);
				LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.DB, msg);
			}

			return false;
		}

		public static string CreateColumnValueUpdateStatement(string tableName, string columnName, string newValue, string oldValue)
		{
			if (string.IsNullOrEmpty(newValue))
			{
				// newValue is passed but not used by this format. A null oldValue stays null after
				// escaping and formats as empty, giving WHERE col = ''.
				return string.Format("UPDATE {0} SET {1} = NULL WHERE {1} = '{3}'", tableName, columnName, newValue, EscapeSqlValue(oldValue));
			}
			// Both values are quoted after doubling single quotes, e.g. O'Neil becomes 'O''Neil'.
			return string.Format("UPDATE {0} SET {1} = '{2}' WHERE {1} = '{3}'", tableName, columnName, EscapeSqlValue(newValue), EscapeSqlValue(oldValue));
		}

		public static bool TryCompactAllAccessDB(string dataPath, Func<bool> shouldCompactAllAccessDb)
		{
			bool retVal = false;
			if (HasInstalledMicrosoftAccess)
			{
				if (shouldCompactAllAccessDb != null)
				{
					if (!string.IsNullOrWhiteSpace(dataPath) && Directory.Exists(dataPath))
					{
						string[] fileNames = Directory.GetFiles(dataPath, "*.mdb", SearchOption.AllDirectories);
						if (fileNames != null)
						{
							if (fileNames.Any())
							{
								// The callback is only asked once at least one .mdb exists. It
								// returns true only if every file compacts; the loop stops at the
								// first failure.
								if (shouldCompactAllAccessDb())
								{
									retVal = true;
									foreach (var fileName in fileNames)
									{
										if (!TryCompactAccessDB(fileName))
										{
											retVal = false;
											break;
										}
									}
								}
							}
						}
					}
				}
			}
			return retVal;
		}

		private static string EscapeSqlValue(string value)
		{
			return value?.Replace("'", "''");
		}

		private static string CreateConnectionString(string accessDatabasePath)
		{
			return string.Format(@"Provider=Microsoft.Jet.OLEDB.4.0;Data source={0}", accessDatabasePath);
		}

		private static OleDbConnection CreateConnection(string accessDatabasePath)
		{
			return new OleDbConnection
			{
				ConnectionString = CreateConnectionString(accessDatabasePath)
			};
		}

		private static object CreateJetEngineInstance()
		{
			// GetTypeFromProgID gives null when the ProgID is not registered, so CreateInstance
			// throws; callers catch this.
			return Activator.CreateInstance(Type.GetTypeFromProgID(JROJETENGINE));
		}

		private static bool HasInstalledMicrosoftAccess
		{
			get
			{
				object o = null;
				try
				{
					// Only a probe: any failure to create the object counts as not installed, and
					// the instance is released at once.
					o = CreateJetEngineInstance();
					return true;
				}
				catch { }
				finally
				{
					if (o != null)
					{
						try { Marshal.ReleaseComObject(o); } catch { }
						o = null;
					}
				}

				return false;
			}
		}

		private static bool TryCompactAccessDB(string dbFileName)
		{
			if (!string.IsNullOrWhiteSpace(dbFileName))
			{
				if (dbFileName.ToLower().EndsWith(".mdb"))
				{
					if (File.Exists(dbFileName))
					{
						// The temporary file goes in the database's own folder with a 32-hex-digit
						// GUID name, so it cannot clash with an existing file.
						string tmpFileName = Path.Combine(Path.GetDirectoryName(dbFileName), Guid.NewGuid().ToString("N") + ".mdb");
						object o = null;
						try
						{
							o = CreateJetEngineInstance();

							object[] paramArray = new object[2]
							{
								CreateConnectionString(dbFileName),
								CreateConnectionString(tmpFileName)
							};
							// Late-bound call to CompactDatabase(sourceConnectionString,
							// destinationConnectionString).
							o.GetType().InvokeMember("CompactDatabase", BindingFlags.InvokeMethod, null, o, paramArray);

							if (File.Exists(tmpFileName))
							{
								FileInfo fi = new FileInfo(tmpFileName);
								if (fi.Length > MIN_ACCESS_DB_FILE_SIZE_IN_BYTES)
								{
									// Cuts the four-character ".mdb" and appends the local
									// timestamp pattern plus ".mdb".
									string backupFile = dbFileName.Substring(0, dbFileName.Length - 4) + DateTime.Now.ToString("yyyyMMdd_hhmmss.mdb");

									// The original is moved aside first so the compacted file can
									// take its name. The backup is deleted only after that second
									// move succeeds.
									File.Move(dbFileName, backupFile);
									File.Move(tmpFileName, dbFileName);

									// Logging failures are swallowed so they cannot turn a
									// finished swap into a false result.
									try
									{
										LogManager.Instance.WriteLogMsg(LogManager.LogLevel.INFO, LogManager.LogType.DB, "Successfully compacted " + dbFileName);
										FileInfo bakFi = new FileInfo(backupFile);
										LogManager.Instance.WriteLogMsg(LogManager.LogLevel.INFO, LogManager.LogType.DB, string.Format("Access database {0} size before compact: {1}, size after compact {2}", dbFileName, bakFi.Length, fi.Length));
									}
									catch { }

									File.Delete(backupFile);

									return true;
								}
							}
						}
						catch (Exception)
						{
							// Any COM, file-size or move failure ends here as a warning and a
							// false result.
							LogManager.Instance.WriteLogMsg(LogManager.LogLevel.WARN, LogManager.LogType.DB, "Could not compact " + dbFileName);
						}
						finally
						{
							if (o != null)
							{
								try { Marshal.ReleaseComObject(o); } catch { }
								o = null;
							}

							// Clears the temporary file on every path; after a successful swap it
							// has already been renamed away.
							if (File.Exists(tmpFileName))
							{
								try { File.Delete(tmpFileName); } catch { }
							}
						}
					}
				}
			}
			return false;
		}


	}
}
