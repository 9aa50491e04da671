// Stand-in for EntitySpaces (EntitySpaces.LoaderMT), written from its callers in this tree:
// maps the provider the connection config names to a data provider. Only SQLite is offered.
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using EntitySpaces.Interfaces;

namespace EntitySpaces.LoaderMT
{
    public class esDataProviderFactory : IDataProviderFactory
    {
        public IDataProvider GetDataProvider(string provider, string providerMetadataKey)
        {
            if (providerMetadataKey == "SQLITE" || (provider != null && provider.IndexOf("SQLite", StringComparison.OrdinalIgnoreCase) >= 0))
                return esSQLiteDataProvider.Instance;
            throw new NotSupportedException("The EntitySpaces stand-in only runs on SQLite; provider '" + provider + "' (" + providerMetadataKey + ") is not available.");
        }
    }

    /// <summary>Runs SQL on SQLite, inside the thread's esTransactionScope when one is open. Errors stay SQLiteExceptions.</summary>
    internal class esSQLiteDataProvider : IDataProvider
    {
        public static readonly esSQLiteDataProvider Instance = new esSQLiteDataProvider();

        public DataTable FillDataTable(esConnection connection, string sql, esParameters parameters)
        {
            return Run(connection, sql, parameters, false, command =>
            {
                var table = new DataTable();
                using (var reader = command.ExecuteReader())
                {
                    for (int i = 0; i < reader.FieldCount; i++)
                        table.Columns.Add(UniqueName(table, reader.GetName(i)), typeof(object));
                    while (reader.Read())
                    {
                        var values = new object[reader.FieldCount];
                        reader.GetValues(values);
                        table.Rows.Add(values);
                    }
                }
                return table;
            });
        }

        public object ExecuteScalar(esConnection connection, string sql, esParameters parameters)
        {
            return Run(connection, sql, parameters, false, command => command.ExecuteScalar());
        }

        public int ExecuteNonQuery(esConnection connection, string sql, esParameters parameters)
        {
            return Run(connection, sql, parameters, true, command => command.ExecuteNonQuery());
        }

        private static string UniqueName(DataTable table, string name)
        {
            var unique = name;
            for (int n = 1; table.Columns.Contains(unique); n++)
                unique = name + n;
            return unique;
        }

        private static T Run<T>(esConnection connection, string sql, esParameters parameters, bool writes, Func<SQLiteCommand, T> action)
        {
            var connectionString = connection.ConnectionString ?? string.Empty;
            var transaction = esTransactionScope.Enlist(connectionString, () => new SQLiteConnection(connectionString), writes);
            if (transaction != null)
                return Execute((SQLiteConnection)transaction.Connection, (SQLiteTransaction)transaction, sql, parameters, action);
            using (var own = new SQLiteConnection(connectionString))
            {
                own.Open();
                return Execute(own, null, sql, parameters, action);
            }
        }

        private static T Execute<T>(SQLiteConnection connection, SQLiteTransaction transaction, string sql, esParameters parameters, Func<SQLiteCommand, T> action)
        {
            using (var command = connection.CreateCommand())
            {
                command.CommandText = sql;
                command.Transaction = transaction;
                if (parameters != null)
                {
                    foreach (var parameter in parameters)
                        command.Parameters.AddWithValue(parameter.Name.StartsWith("@") ? parameter.Name : "@" + parameter.Name, parameter.Value ?? DBNull.Value);
                }
                return action(command);
            }
        }
    }
}
