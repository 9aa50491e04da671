/*
 * Creates and opens database connections: Jet connections for Access files, and SQLite connections
 * for the user data and shared databases. Every call builds a new connection and opens it before
 * returning it, so setup errors surface here and the caller must dispose the connection. Errors
 * are logged before being rethrown. A missing Jet provider is turned into
 * JetProviderNotInstalledException with an install hint.
 */
using System;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using JetEntityFrameworkProvider;
using ZalroRix.Shared.DAL.DalShared;
using System.Data.SQLite;

namespace ZalroRix.Shared.DAL.Database.Infrastructure.Implementation
{
    public class DatabaseConnectionFactory : IConnectionFactory
    {
        /// <summary>
        /// A null or empty path throws ArgumentNullException inside the try. Its message does not
        /// contain the provider name, so the catch rethrows it unchanged.
        /// </summary>
        public JetConnection GetJetConnection(string databasePath)
        {
            try
            {
                if (string.IsNullOrEmpty(databasePath))
                    throw new ArgumentNullException("databasePath");

                // For example, "db.mdb" gives "Provider=Microsoft.Jet.OLEDB.4.0;Data
                // Source=db.mdb;".
                string strConn = string.Format("Provider={0};Data Source={1};", "Microsoft.Jet.OLEDB.4.0", databasePath);
                var con = new JetConnection(strConn);
                // Opening here means a missing provider or an unreadable file fails in this
                // method, where the catch below can classify the error.
                con.Open();
                return con;
            }
            catch (Exception ex)
            {
                // The missing provider is detected only by a case-insensitive search for the
                // provider name in the exception message.
                if (ex.Message.ToLower().Contains("Microsoft.Jet.OLEDB.4.0".ToLower()))
                {
                    //typically something like:
                    //The 'Microsoft.Jet.OLEDB.4.0' provider is not registered on the local machine.
                    System.Text.StringBuilder msg = new System.Text.StringBuilder();
                    msg.AppendFormat("The software component {0} is not installed on the local computer.", "Microsoft.Jet.OLEDB.4.0");
                    msg.AppendLine();
                    msg.AppendLine("Please download it from https://www.microsoft.com/en-us/download/details.aspx?id=13255 .");
                    msg.AppendLine("Then go to the download folder and install it using the following command: AccessDatabaseEngine.exe /passive");
                    ZalroRix.Shared.Core.Log.LogManager.Instance.WriteLogMsg(Core.Log.LogManager.LogLevel.Error, Core.Log.LogManager.LogType.Database, msg.ToString(), ex);
                    // Logged once here and wrapped, so AccessDbContext.GetContext can let it pass
                    // without logging it again.
                    throw new JetProviderNotInstalledException(msg.ToString(), ex);
                }
                else
                    throw;
            }
        }

        /// <summary>
        /// Each read of this property opens a new read-write connection that the caller owns.
        /// </summary>
        public SQLiteConnection PmUserDataSQLiteConnection
        {
            get
            {
                return this.GetSQLiteConnection(Core.KindOfDB.PmUserData, false);
            }
        }

        /// <summary>
        /// Same as above, but the connection string is built with DbOpenMode.ReadOnly.
        /// </summary>
        public SQLiteConnection ReadOnlyPmUserDataSQLiteConnection
        {
            get
            {
                return this.GetSQLiteConnection(Core.KindOfDB.PmUserData, true);
            }
        }

        private SQLiteConnection GetSQLiteConnection(Core.KindOfDB dbKind, bool readOnly)
        {
            try
            {
                // Any other KindOfDB throws ArgumentedException, which the catch below logs and
                // rethrows.
                if ((dbKind != Core.KindOfDB.PmUserData) && (dbKind != Core.KindOfDB.Shared))
                    throw new Core.ArgumentedException("Unsupported database. Only PmUserData or PmShared are supported");

                // GUIDs as binary, as the entities of DalUserData write them.
                var con = new SQLiteConnection(DalDBManager.GetConnectionString(dbKind, readOnly ? Core.DbOpenMode.ReadOnly : Core.DbOpenMode.ReadWrite, true, true));
                // Registered before Open, on every call, so the collation and NEWID function are
                // there for queries on this connection.
                UnaccentedCollation.Register();
                NEWID.Register();
                con.Open();
                return con;
            }
            catch (Exception ex)
            {
                // Covers failures from the kind check, from building the connection string, from
                // registration and from Open alike.
                ZalroRix.Shared.Core.Log.LogManager.Instance.WriteLogMsg(Core.Log.LogManager.LogLevel.Error, Core.Log.LogManager.LogType.Database, "Could not create SQLiteConnection", ex);
                throw;
            }
        }
    }
}
