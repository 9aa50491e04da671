// Stand-in for VistaDB.DDA: the direct data access of the VistaDB engine, handing the storage on to SQLite.
using System;
using System.Data.SQLite;

namespace VistaDB.DDA
{
    public enum VistaDBDatabaseOpenMode
    {
        NonexclusiveReadWrite,
        NonexclusiveReadOnly,
        ExclusiveReadWrite,
        ExclusiveReadOnly,
        SharedReadOnly
    }

    public class OperationCallbackInfo
    {
        public OperationCallbackInfo(int progress) { Progress = progress; }

        public int Progress { get; }
    }

    public delegate void OperationCallbackDelegate(OperationCallbackInfo hookInfo);

    public interface IVistaDBDatabase : IDisposable
    {
        void BeginTransaction();
        void CommitTransaction();
        void RollbackTransaction();
        void Close();
    }

    public interface IVistaDBDDA
    {
        IVistaDBDatabase OpenDatabase(string fileName, VistaDBDatabaseOpenMode mode, string encryptionKey);

        /// <summary>Packs a database and sets its new password (null: none).</summary>
        void PackDatabase(string fileName, string oldEncryptionKey, string newEncryptionKey, int pageSize, int lcid, bool caseSensitive, bool backup, OperationCallbackDelegate callback);
    }

    public static class VistaDBEngine
    {
        public static readonly VistaDBConnections Connections = new VistaDBConnections();
    }

    public class VistaDBConnections
    {
        public IVistaDBDDA OpenDDA() => new VistaDBDDA();

        public void Clear() => SQLiteConnection.ClearAllPools();
    }

    internal class VistaDBDDA : IVistaDBDDA
    {
        public IVistaDBDatabase OpenDatabase(string fileName, VistaDBDatabaseOpenMode mode, string encryptionKey)
        {
            var builder = new SQLiteConnectionStringBuilder { DataSource = fileName, FailIfMissing = true };
            if (!string.IsNullOrEmpty(encryptionKey)) builder.Password = encryptionKey;
            builder.ReadOnly = mode.ToString().EndsWith("ReadOnly");
            var connection = new SQLiteConnection(builder.ConnectionString);
            connection.Open();
            return new VistaDBDatabase(connection);
        }

        public void PackDatabase(string fileName, string oldEncryptionKey, string newEncryptionKey, int pageSize, int lcid, bool caseSensitive, bool backup, OperationCallbackDelegate callback)
        {
            using (var db = (VistaDBDatabase)OpenDatabase(fileName, VistaDBDatabaseOpenMode.ExclusiveReadWrite, oldEncryptionKey))
            {
                callback?.Invoke(new OperationCallbackInfo(0));
                db.Execute("VACUUM");
                db.Connection.ChangePassword(newEncryptionKey);
            }
            callback?.Invoke(new OperationCallbackInfo(100));
        }
    }

    internal class VistaDBDatabase : IVistaDBDatabase
    {
        public VistaDBDatabase(SQLiteConnection connection) { Connection = connection; }

        public SQLiteConnection Connection { get; }

        internal void Execute(string sql)
        {
            using (var command = new SQLiteCommand(sql, Connection)) command.ExecuteNonQuery();
        }

        public void BeginTransaction() => Execute("BEGIN");

        public void CommitTransaction() => Execute("COMMIT");

        public void RollbackTransaction() => Execute("ROLLBACK");

        public void Close() => Connection.Close();

        public void Dispose() => Connection.Dispose();
    }
}
