/*
 * Creates a SQLite database file from the initial script when the file does not exist yet. The
 * file is first created empty, then the injected command object is pointed at it and runs each
 * given script, which the command splits into statements.
 */
#region namespaces

using System;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ZalroRix.InkassoDatabase.Interfaces.Sqlite;
using ZalroRix.InkassoDatabase.Sqlite.Sql;

#endregion

namespace ZalroRix.InkassoDatabase.Sqlite
{
    /// <summary>
    /// A creator for sqlite database (regardless it is a master db or a user db)
    /// </summary>
    public class SqliteDatabaseCreater : ISqliteDatabaseCreater
    {
        private ISqliteDatabaseCommand _sqliteCommand;

        public SqliteDatabaseCreater(ISqliteDatabaseCommand sqliteCommand)
        {
            if (sqliteCommand == null) throw new ArgumentNullException(nameof(sqliteCommand));

            _sqliteCommand = sqliteCommand;
        }

        /// <summary>
        /// Throws if no scripts are given or any script is blank; CreateFile overwrites an existing
        /// file, so the public method checks for existence first.
        /// </summary>
        private async Task<bool> CreateAsync(string databaseFileName, params string[] sqlCommands)
        {
            if ((sqlCommands == null) || !sqlCommands.Any() || sqlCommands.Any(s => string.IsNullOrWhiteSpace(s)))
                throw new ArgumentException(nameof(sqlCommands));

            // Create data file
            System.Data.SQLite.SQLiteConnection.CreateFile(databaseFileName);

            // Create sqlite empty database
            _sqliteCommand.DatabaseFileName = databaseFileName;

            // Create all tables
            foreach (var c in sqlCommands) await _sqliteCommand.ExecuteAsync(c);
            return true;
        }

        /// <summary>
        /// Returns true only when this call created the file and the file exists afterwards; an
        /// existing file gives false and is left untouched. A failing script propagates its
        /// exception and leaves the partly built file in place.
        /// </summary>
        public async Task<bool> CreateInitialDbIfItDoesntExitAsync(string databaseFileName)
        {
            if (string.IsNullOrWhiteSpace(databaseFileName)) throw new ArgumentNullException(nameof(databaseFileName));

            // Create only when the database file doesn't exist
            if (!File.Exists(databaseFileName))
                if (await CreateAsync(databaseFileName,
                    SqlScripts.GetCreateInitialDatabaseSqlStatements()))
                    return File.Exists(databaseFileName);
            return false;
        }
    }
}
