/*
 * Runs SQL that returns no rows against the SQLite file named in DatabaseFileName, opening a fresh
 * connection from the connection manager for each call. Text containing semicolons is split into
 * separate statements that run in order on that one connection. The first failing statement is
 * logged and its exception rethrown, so later statements do not run while earlier ones stay
 * applied.
 */
#region namespaces

using System;
using System.Data.SQLite;
using System.Linq;
using System.Threading.Tasks;
using ZalroRix.InkassoDatabase.Interfaces.Sqlite;
using ZalroRix.Shared.Core.Log;

#endregion

namespace ZalroRix.InkassoDatabase.Sqlite
{
    /// <summary>
    /// Performs queries for a sqlite database via SqliteCommand
    /// See http://sqlite.org/c3ref/step.html
    /// </summary>
    public class SqliteDatabaseCmd : ISqliteDatabaseCommand
    {
        private ISqliteConnectionManager _connectionMgr;

        public SqliteDatabaseCmd(ISqliteConnectionManager connectionMgr)
        {
            if (connectionMgr == null) throw new ArgumentNullException(nameof(connectionMgr));

            _connectionMgr = connectionMgr;
        }

        /// <summary>
        /// Must be set before ExecuteAsync; SqliteDatabaseCreater sets it to the file it has just
        /// created.
        /// </summary>
        public string DatabaseFileName { get; set; }

        public async Task ExecuteAsync(string sql)
        {
            if (string.IsNullOrWhiteSpace(sql)) throw new ArgumentNullException(nameof(sql));

            if (string.IsNullOrWhiteSpace(DatabaseFileName))
                throw new InvalidOperationException("DatabaseFileName is not set!");

            if (sql.Contains(";"))
            {
                // Every semicolon splits, so a single statement must not contain one of its own,
                // for example inside a string literal; RemoveEmptyEntries drops the empty piece
                // after a trailing semicolon, so "A;B;" gives A and B.
                var sqlArray = sql.Split(new[] {';'}, StringSplitOptions.RemoveEmptyEntries);

                if (!sqlArray?.All(s => !string.IsNullOrEmpty(s)) ?? true)
                    throw new ArgumentException($"Invalid sql statements {sql}");

                await ExecuteHelperAsync(sqlArray);
            }
            else
            {
                await ExecuteHelperAsync(new[] {sql});
            }
        }

        private async Task ExecuteHelperAsync(params string[] sqls)
        {
            // The connection manager returns an unopened connection whose open handler switches
            // foreign keys on.
            using (var connection = _connectionMgr.GetConnectionString(DatabaseFileName))
            {
                connection.Open();

                foreach (var sql in sqls)
                    using (var command = new SQLiteCommand(sql, connection))
                    {
                        try
                        {
                            await command.ExecuteNonQueryAsync();
                        }
                        catch (Exception ex)
                        {
                            if (!string.IsNullOrWhiteSpace(sql))
                                LogManager.Instance.WriteLogMsg(
                                    LogManager.LogLevel.Error,
                                    LogManager.LogType.File,
                                    "Failed to execute SQL: " + sql,
                                    ex);
                            throw;
                        }
                    }

                connection.Close();
            }
        }
    }
}
