using System;

using ZalroRix.InkassoDatabase.Interfaces.Sqlite;
using ZalroRix.InkassoDatabase.Sqlite.Entities;
using ZalroRix.InkassoDatabase.Sqlite.Sql;

namespace ZalroRix.InkassoDatabase
{
    public partial class DatabaseMigrationManager
    {
        /// <summary>
        /// Führt die Update-Scripte aller Versionen nach der aktuellen bis zur erwarteten Version aus
        /// und trägt jede ausgeführte Version in der Version-Tabelle ein.
        /// </summary>
        private bool MigrateDatabase()
        {
            using (IInkassoSqliteDbRepository sqlRepo = IoCContainer.Resolve<IInkassoSqliteDbRepository, string>(_sqlDatabaseFileName))
            {
                var sqlCommand = IoCContainer.Resolve<ISqliteDatabaseCommand>();
                sqlCommand.DatabaseFileName = _sqlDatabaseFileName;

                for (int version = sqlRepo.GetCurrentDatabaseVersionAsync().GetAwaiter().GetResult() + 1; version <= EXPECTED_DATABASE_VERSION; version++)
                {
                    var sqlStatements = SqlScripts.GetUpdateSqlStatements(version);
                    sqlCommand.ExecuteAsync(sqlStatements).GetAwaiter().GetResult();

                    sqlRepo.Add(new DatabaseVersion()
                    {
                        Version = version,
                        MigrationDate = DateTime.Now,
                        Comment = SqlScripts.GetCommentFromSqlStatements(sqlStatements)
                    });
                }

                sqlRepo.SaveAsync().GetAwaiter().GetResult();
            }

            return true;
        }
    }
}
