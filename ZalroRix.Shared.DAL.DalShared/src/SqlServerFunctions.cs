/*
 * Builds SQL Server connection strings from the user's server settings, tests whether a connection
 * string can open, and runs scripts inside a caller's transaction. ExecuteSqlServerScript cuts a
 * script into batches at lines that read exactly GO and hands each batch to CallSqlServer, which
 * runs it on the given connection and transaction. A failing batch rolls the transaction back and
 * surfaces as an InvalidOperationException carrying the database kind and the command text.
 */
using System;
using System.Text;
using System.Data.SqlClient;
using System.IO;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.Shared.DAL.DalShared
{
    /// <summary>
    /// This static class provides some helping function to work with SQLServer
    /// </summary>
    public static class SqlServerFunctions
    {
        /// <summary>
        /// Builds a connection string
        /// </summary>
        /// <param name="kindOfDB">Which physical database (PmShared, PmWelletro, ...)</param>
        /// <returns>a connection string</returns>
        public static string BuildConnectionString(KindOfDB kindOfDB)
        {
            // Without a server configuration only the application name is set, so the string names
            // no server or catalog.
            var dbConfiguration = UserContext.Instance.DBServerConfig;
            var builder = new SqlConnectionStringBuilder();

            builder.ApplicationName = AppDomain.CurrentDomain.FriendlyName;
            if (dbConfiguration != null)
            {
                builder.DataSource = dbConfiguration.ServerName;
                builder.Pooling = true;
                builder.IntegratedSecurity = dbConfiguration.IntegratedSecurity;
                builder.WorkstationID = Environment.MachineName;
                var userid = dbConfiguration.UserID;
                // User and password are set only when present; otherwise the builder keeps its
                // defaults, which fits integrated security.
                if (!string.IsNullOrEmpty(userid)) builder.UserID = userid;
                var password = dbConfiguration.Password;
                if (!string.IsNullOrEmpty(password)) builder.Password = password;
                // Keeps the password out of the ConnectionString property of an opened connection.
                builder.PersistSecurityInfo = false;
                // A kind not listed here leaves InitialCatalog unset, so the login's default
                // database is used.
                switch (kindOfDB)
                {
                    case KindOfDB.PmWelletro:
                        builder.InitialCatalog = dbConfiguration.PmWelletroName;
                        break;
                    case KindOfDB.PmConfiguration:
                        builder.InitialCatalog = dbConfiguration.PmConfigurationName;
                        break;
                    case KindOfDB.PmMandator:
                        builder.InitialCatalog = dbConfiguration.PmMandatorName;
                        break;
                    case KindOfDB.PmUserData:
                        builder.InitialCatalog = dbConfiguration.PmUserDataName;
                        break;
                    case KindOfDB.PmShared:
                        builder.InitialCatalog = dbConfiguration.PmSharedName;
                        break;
                }
            }

            return builder.ConnectionString;
        }

        /// <summary>
        /// Checks if a connection can be opened with the provided connection string
        /// </summary>
        /// <param name="strConnection">the connection string to check</param>
        /// <param name="errorMsg">the error message if the connection failed</param>
        /// <returns>true if the connection could be opened</returns>
        public static bool CheckConnectionString(string strConnection, out string errorMsg)
        {
            // The connection is opened and closed only to prove that the string works; both
            // exception branches return the message.
            errorMsg = string.Empty;
            try
            {
                var openedConnection = new SqlConnection(strConnection);
                openedConnection.Open();
                openedConnection.Close();
            }
            catch (SqlException ex)
            {
                errorMsg = ex.Message;
                return false;
            }
            catch (Exception ex)
            {
                errorMsg = ex.Message;
                return false;
            }

            return true;
        }

        /// <summary>
        /// Example: the lines "A", "GO", "B" run as two batches, "A" and then "B"; a line such as
        /// "go" or " GO" is not a separator and stays in the batch text.
        /// </summary>
        public static void ExecuteSqlServerScript(string version, string sqlServerScript, SqlTransaction transaction, SqlConnection connection, KindOfDB DalDB)
        {
            string line;
            var command = new StringBuilder();

            var strReader = new StringReader(sqlServerScript);
            while ((line = strReader.ReadLine()) != null)
            {
                if (line == "GO")
                {
                    CallSqlServer(version, transaction, connection, DalDB, command.ToString());
                    command = new StringBuilder();
                }
                else
                    command.AppendLine(line);
            }

            // The text after the last GO line is sent as the final batch.
            CallSqlServer(version, transaction, connection, DalDB, command.ToString());
        }

        public static void CallSqlServer(string version, SqlTransaction transaction, SqlConnection connection, KindOfDB kindOfDb, string command)
        {
            // Batches for which IsInvisible returns true are not sent to the server.
            if (command.IsInvisible())
                return;

            using (var sqlSrvCmd = new SqlCommand(command, connection))
            {
                sqlSrvCmd.Transaction = transaction;
                try
                {
                    sqlSrvCmd.ExecuteNonQuery();
                    // A success message is logged after every batch.
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, String.Format(Strings.String21, kindOfDb, version));
                }
                catch (SqlException sqEx)
                {
                    // The transaction is rolled back before the rethrow, so the caller must not
                    // commit it afterwards; exceptions other than SqlException pass up without a
                    // rollback.
                    transaction.Rollback();
                    sqEx.AddData("kindOfDb", kindOfDb);
                    sqEx.AddData("command", command);
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Information, LogManager.LogType.File, String.Format(Strings.String20, version), sqEx);
                    throw new InvalidOperationException(String.Format(Strings.String20, version), sqEx);
                }
            }
        }
    }
}
