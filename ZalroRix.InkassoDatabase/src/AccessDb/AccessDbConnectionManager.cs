/*
 * Opens a connection to an Access database file through the Jet OLE DB provider and returns it
 * already open; InkassoAccessDbContext passes it to its base context with ownership, so the
 * context disposes it. If opening fails because the provider is absent, install guidance is logged
 * before the error propagates.
 */
namespace ZalroRix.InkassoDatabase.AccessDb
{
    using System;
    using System.Data.Common;
    using System.Text;

    using ZalroRix.InkassoDatabase.Interfaces.AccessDb;
    using ZalroRix.Shared.Core.Log;

    using JetEntityFrameworkProvider;

    /// <summary>
    /// Manage access database connections
    /// </summary>
    public class AccessDbConnectionManager : IAccessDbConnectionManager
    {
        /// <summary>
        /// Gets the connection string.
        /// </summary>
        /// <param name="databasePath">The database path.</param>
        /// <returns>JetEntityFrameworkProvider.JetConnection.</returns>
        /// <exception cref="ArgumentNullException">databasePath</exception>
        public JetConnection GetConnectionString(string databasePath)
        {
            try
            {
                // Null or empty paths are rejected, but a whitespace-only path still reaches Open
                // and fails there.
                if (string.IsNullOrEmpty(databasePath))
                {
                    throw new ArgumentNullException("databasePath");
                }

                JetConnection conn = new JetConnection(
                   $"Provider={"Microsoft.Jet.OLEDB.4.0"};Data Source={databasePath};");

                // Opening here makes a missing provider fail inside this try, where it is
                // recognised.
                conn.Open();
                return conn;
            }
            catch (Exception ex)
            {
                // The provider name is matched case-insensitively in the message; any other
                // failure is rethrown without logging.
                if (ex.Message.ToLower().Contains("Microsoft.Jet.OLEDB.4.0".ToLower()))
                {
                    StringBuilder msg = new StringBuilder();
                    msg.AppendFormat("The software component {0} is not installed on the local computer.", "Microsoft.Jet.OLEDB.4.0");
                    msg.AppendLine();
                    msg.AppendLine("Please download it from https://www.microsoft.com/en-us/download/details.aspx?id=13255 .");
                    msg.AppendLine(
                        "Then go to the download folder and install it using the following command: AccessDatabaseEngine.exe /passive");

                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.FILE, msg.ToString(), ex);
                }

                // A bare throw keeps the original exception and stack trace for the caller.
                throw;
            }
        }
    }
}
