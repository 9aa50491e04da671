/*
 * Opens a Jet OLE DB connection to an Access database file and keeps it as the manager's single
 * current connection. If an earlier connection is still open, it is closed first. When opening
 * fails with a message that names the provider, install guidance is logged and the exception is
 * rethrown. Close and Dispose close and dispose the connection, clear the OLE DB pool, force a
 * garbage collection and wait for finalizers.
 */
namespace SELLAZA.DataMigration.DB.AccessDb {
	using ZalroRix.Shared.Core.Log;
	using SELLAZA.DataMigration.DB.Interfaces.AccessDb;
	using JetEntityFrameworkProvider;
	using System;
	using System.Data;
	using System.Data.OleDb;
	using System.Text;

	public class AccessDbConnectionManager : IAccessDbConnectionManager, IDisposable {
		/// <summary>
		/// The connection this manager holds. It is replaced on each GetConnectionString call and
		/// set to null by Close.
		/// </summary>
		private JetConnection connection;

		public JetConnection GetConnectionString(string databasePath) {
			const string providerName = "Microsoft.Jet.OLEDB.4.0";
			try {
				if (string.IsNullOrEmpty(databasePath)) {
					throw new ArgumentNullException(nameof(databasePath));
				}

				string connectionString = "Provider={0};Data Source={1};";
				// Only an open previous connection goes through Close before the field is
				// replaced.
				if (connection != null && connection.State == ConnectionState.Open) {
					Close();
				}

				connection = new JetConnection(
					string.Format(connectionString, 
					providerName,
					databasePath));
				connection.Open();

				return connection;
			} catch (Exception ex) {
				// The provider name is matched case-insensitively in the message. Other failures,
				// including the empty-path ArgumentNullException, are rethrown without logging.
				if (ex.Message.ToLower().Contains(providerName.ToLower())) {
					var sb = new StringBuilder();
					sb.AppendFormat("The software component {0} is not installed on the local computer.", providerName);
					sb.AppendLine();
					sb.AppendLine("Please download it from https://www.microsoft.com/en-us/download/details.aspx?id=13255 .");
					sb.AppendLine("Then go to the download folder and install it using the following command: AccessDatabaseEngine.exe /passive");

					LogManager.Instance.WriteLogMsg(
						LogManager.LogLevel.Error,
						LogManager.LogType.Application,
						sb.ToString(),
						ex);
				}

				// re-throw exception
				throw;
			}
		}

		public void Close() {
			if (connection == null) {
				return;
			}

			connection.Close();
			connection.Dispose();
			connection = null;
			// Runs after the field is nulled, so a second Close returns early at the null check.
			OleDbConnection.ReleaseObjectPool();
			GC.Collect();
			GC.WaitForPendingFinalizers();
		}

		public void Dispose() {
			Close();
		}
	}
}
