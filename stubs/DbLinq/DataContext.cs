// Stand-in for DbLinq's DataContext (DbLinq.Data.Linq), written from the callers in SELLAZA.DataMigration and ZalmeRo. It reads
// and writes the tables named by the System.Data.Linq.Mapping attributes through the connection given.
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.Linq.Mapping;
using System.Linq;
using System.Runtime.CompilerServices;
using DbLinq.Sqlite;
using DbLinq.Vendor;

namespace DbLinq.Data.Linq
{
    /// <summary>
    /// Loads rows into entities, remembers each loaded entity with its column values, and on
    /// SubmitChanges writes the pending deletes, the pending inserts and the changed columns of
    /// the loaded entities in one transaction. A row read twice gives the same entity.
    /// </summary>
    public class DataContext : IDisposable
    {
        private readonly IDbConnection connection;
        private readonly IVendor vendor;
        private readonly bool ownsConnection;
        private bool openedConnection;

        private readonly Dictionary<Type, object> tables = new Dictionary<Type, object>();
        private readonly Dictionary<object, object[]> originals = new Dictionary<object, object[]>(new ReferenceComparer());
        private readonly Dictionary<string, object> identities = new Dictionary<string, object>();
        private readonly List<object> inserts = new List<object>();
        private readonly List<object> deletes = new List<object>();

        public DataContext(IDbConnection connection, IVendor vendor)
        {
            this.connection = connection;
            this.vendor = vendor;
        }

        public DataContext(IDbConnection connection, MappingSource mappingSource, IVendor vendor)
            : this(connection, vendor)
        {
        }

        public DataContext(IDbConnection connection, MappingSource mappingSource)
            : this(connection, new SqliteVendor())
        {
        }

        public DataContext(string connectionString)
            : this(new SqliteVendor().CreateConnection(connectionString), new SqliteVendor())
        {
            ownsConnection = true;
        }

        public DataContext(string connectionString, MappingSource mappingSource)
            : this(connectionString)
        {
        }

        public Table<TEntity> GetTable<TEntity>() where TEntity : class
        {
            object table;
            if (!tables.TryGetValue(typeof(TEntity), out table))
            {
                table = new Table<TEntity>(this);
                tables.Add(typeof(TEntity), table);
            }
            return (Table<TEntity>)table;
        }

        internal List<TEntity> Load<TEntity>() where TEntity : class
        {
            MetaTable meta = MetaTable.Get(typeof(TEntity));
            var result = new List<TEntity>();
            using (IDbCommand command = CreateCommand())
            {
                command.CommandText = "SELECT " + string.Join(", ", meta.Columns.Select(c => vendor.GetSqlFieldSafeName(c.Name)))
                    + " FROM " + TableName(meta);
                using (IDataReader reader = command.ExecuteReader())
                {
                    while (reader.Read())
                    {
                        var entity = (TEntity)Activator.CreateInstance(typeof(TEntity), true);
                        for (int i = 0; i < meta.Columns.Count; i++)
                        {
                            meta.Columns[i].SetValue(entity, reader.IsDBNull(i) ? null : reader.GetValue(i));
                        }
                        string key = meta.IdentityKey(entity);
                        object known;
                        if (key != null && identities.TryGetValue(key, out known))
                        {
                            result.Add((TEntity)known);
                            continue;
                        }
                        Track(meta, entity);
                        result.Add(entity);
                    }
                }
            }
            return result;
        }

        internal void InsertOnSubmit(object entity)
        {
            if (!inserts.Contains(entity))
            {
                inserts.Add(entity);
            }
        }

        internal void DeleteOnSubmit(object entity)
        {
            if (!inserts.Remove(entity) && !deletes.Contains(entity))
            {
                deletes.Add(entity);
            }
        }

        public void SubmitChanges()
        {
            EnsureOpen();
            using (IDbTransaction transaction = connection.BeginTransaction())
            {
                foreach (object entity in deletes)
                {
                    MetaTable meta = MetaTable.Get(entity.GetType());
                    object[] original;
                    if (!originals.TryGetValue(entity, out original))
                    {
                        continue;
                    }
                    using (IDbCommand command = CreateCommand(transaction))
                    {
                        command.CommandText = "DELETE FROM " + TableName(meta) + Where(command, meta, original);
                        command.ExecuteNonQuery();
                    }
                    Untrack(meta, entity);
                }

                foreach (object entity in inserts)
                {
                    MetaTable meta = MetaTable.Get(entity.GetType());
                    MetaColumn generated = meta.Columns.FirstOrDefault(c => c.IsDbGenerated && c.IsDefault(entity));
                    var columns = meta.Columns.Where(c => c != generated).ToList();
                    using (IDbCommand command = CreateCommand(transaction))
                    {
                        command.CommandText = "INSERT INTO " + TableName(meta)
                            + " (" + string.Join(", ", columns.Select(c => vendor.GetSqlFieldSafeName(c.Name))) + ")"
                            + " VALUES (" + string.Join(", ", columns.Select(c => AddParameter(command, c.GetValue(entity)))) + ")";
                        command.ExecuteNonQuery();
                    }
                    if (generated != null)
                    {
                        using (IDbCommand command = CreateCommand(transaction))
                        {
                            command.CommandText = vendor.GetLastInsertIdSql();
                            generated.SetValue(entity, command.ExecuteScalar());
                        }
                    }
                    Track(meta, entity);
                }

                foreach (KeyValuePair<object, object[]> tracked in originals.ToList())
                {
                    MetaTable meta = MetaTable.Get(tracked.Key.GetType());
                    object[] current = meta.Columns.Select(c => c.GetValue(tracked.Key)).ToArray();
                    var changed = Enumerable.Range(0, current.Length).Where(i => !Equals(current[i], tracked.Value[i])).ToList();
                    if (changed.Count == 0)
                    {
                        continue;
                    }
                    using (IDbCommand command = CreateCommand(transaction))
                    {
                        command.CommandText = "UPDATE " + TableName(meta) + " SET "
                            + string.Join(", ", changed.Select(i => vendor.GetSqlFieldSafeName(meta.Columns[i].Name) + " = " + AddParameter(command, current[i])))
                            + Where(command, meta, tracked.Value);
                        command.ExecuteNonQuery();
                    }
                    originals[tracked.Key] = current;
                }

                transaction.Commit();
            }
            deletes.Clear();
            inserts.Clear();
        }

        public void Dispose()
        {
            if (ownsConnection)
            {
                connection.Dispose();
            }
            else if (openedConnection)
            {
                connection.Close();
            }
        }

        private void Track(MetaTable meta, object entity)
        {
            originals[entity] = meta.Columns.Select(c => c.GetValue(entity)).ToArray();
            string key = meta.IdentityKey(entity);
            if (key != null)
            {
                identities[key] = entity;
            }
        }

        private void Untrack(MetaTable meta, object entity)
        {
            originals.Remove(entity);
            string key = meta.IdentityKey(entity);
            if (key != null)
            {
                identities.Remove(key);
            }
        }

        /// <summary>
        /// Rows are found by their primary key as it was read; a table without one by all its
        /// columns.
        /// </summary>
        private string Where(IDbCommand command, MetaTable meta, object[] original)
        {
            var keys = meta.Columns.Any(c => c.IsPrimaryKey)
                ? Enumerable.Range(0, meta.Columns.Count).Where(i => meta.Columns[i].IsPrimaryKey)
                : Enumerable.Range(0, meta.Columns.Count);
            return " WHERE " + string.Join(" AND ", keys.Select(i => vendor.GetSqlFieldSafeName(meta.Columns[i].Name)
                + (original[i] == null ? " IS NULL" : " = " + AddParameter(command, original[i]))));
        }

        private static string AddParameter(IDbCommand command, object value)
        {
            IDbDataParameter parameter = command.CreateParameter();
            parameter.ParameterName = "@p" + command.Parameters.Count;
            parameter.Value = value ?? DBNull.Value;
            command.Parameters.Add(parameter);
            return parameter.ParameterName;
        }

        private string TableName(MetaTable meta)
        {
            return string.Join(".", meta.Name.Split('.').Select(vendor.GetSqlFieldSafeName));
        }

        private IDbCommand CreateCommand(IDbTransaction transaction = null)
        {
            EnsureOpen();
            IDbCommand command = connection.CreateCommand();
            command.Transaction = transaction;
            return command;
        }

        private void EnsureOpen()
        {
            if (connection.State != ConnectionState.Open)
            {
                connection.Open();
                openedConnection = true;
            }
        }

        private sealed class ReferenceComparer : IEqualityComparer<object>
        {
            public new bool Equals(object x, object y)
            {
                return ReferenceEquals(x, y);
            }

            public int GetHashCode(object obj)
            {
                return RuntimeHelpers.GetHashCode(obj);
            }
        }
    }
}
