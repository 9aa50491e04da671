// Stand-in for VistaDB.Provider: ADO.NET classes of the VistaDB engine, handing the storage on to SQLite.
using System;
using System.Data;
using System.Data.Common;
using System.Data.SQLite;
using VistaDB.DDA;

namespace VistaDB.Provider
{
    public class VistaDBConnection : DbConnection
    {
        private string connectionString;
        private readonly bool ownsInner = true;

        internal SQLiteConnection Inner { get; private set; }

        public VistaDBConnection() { }

        public VistaDBConnection(string connectionString) { ConnectionString = connectionString; }

        /// <summary>A connection over a database opened through DDA shares its SQLite connection.</summary>
        public VistaDBConnection(IVistaDBDatabase database)
        {
            Inner = ((VistaDBDatabase)database).Connection;
            connectionString = Inner.ConnectionString;
            ownsInner = false;
        }

        /// <summary>
        /// Takes the VistaDB form "Data Source=..;Password=..;Open Mode=NONEXCLUSIVEREADONLY" and keeps
        /// the same file, password and read-only mode for SQLite.
        /// </summary>
        public override string ConnectionString
        {
            get => connectionString;
            set
            {
                connectionString = value;
                var vista = new DbConnectionStringBuilder { ConnectionString = value ?? string.Empty };
                Inner = new SQLiteConnection(ToSQLite(vista));
            }
        }

        internal static string ToSQLite(DbConnectionStringBuilder vista)
        {
            var sqlite = new SQLiteConnectionStringBuilder { FailIfMissing = true };
            if (vista.TryGetValue("Data Source", out var dataSource)) sqlite.DataSource = (string)dataSource;
            if (vista.TryGetValue("Password", out var password) && !string.IsNullOrEmpty((string)password)) sqlite.Password = (string)password;
            if (vista.TryGetValue("Open Mode", out var openMode)) sqlite.ReadOnly = ((string)openMode).ToUpperInvariant().EndsWith("READONLY");
            return sqlite.ConnectionString;
        }

        public override string Database => string.Empty;
        public override string DataSource => Inner?.DataSource;
        public override string ServerVersion => Inner?.ServerVersion;
        public override ConnectionState State => Inner?.State ?? ConnectionState.Closed;
        public override void ChangeDatabase(string databaseName) => Inner.ChangeDatabase(databaseName);
        public override void Close() => Inner?.Close();

        public override void Open()
        {
            try
            {
                Inner.Open();
                // SQLCipher only notices a wrong password at the first read.
                using (var check = new SQLiteCommand("SELECT count(*) FROM sqlite_master", Inner)) check.ExecuteScalar();
            }
            catch (SQLiteException ex) when (ex.ResultCode == SQLiteErrorCode.NotADb)
            {
                Inner.Close();
                throw new VistaDB.Diagnostic.VistaDBException(117, "Invalid password or not a database", ex);
            }
        }

        public VistaDBTransaction BeginTransaction(string transactionName) => new VistaDBTransaction(this, Inner.BeginTransaction());

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel) => new VistaDBTransaction(this, Inner.BeginTransaction(isolationLevel));

        protected override DbCommand CreateDbCommand() => new VistaDBCommand { Connection = this };

        public static void ClearAllPools() => SQLiteConnection.ClearAllPools();

        /// <summary>Repair: SQLite rebuilds its indexes and compacts the file.</summary>
        public static void RepairDatabase(string fileName, string encryptionKey, OperationCallbackDelegate callback)
        {
            using (var db = (VistaDBDatabase)VistaDBEngine.Connections.OpenDDA().OpenDatabase(fileName, VistaDBDatabaseOpenMode.ExclusiveReadWrite, encryptionKey))
            {
                db.Execute("REINDEX");
                db.Execute("VACUUM");
            }
            callback?.Invoke(new OperationCallbackInfo(100));
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && ownsInner) Inner?.Dispose();
            base.Dispose(disposing);
        }
    }

    public class VistaDBTransaction : DbTransaction
    {
        private readonly VistaDBConnection connection;
        internal SQLiteTransaction Inner { get; }

        internal VistaDBTransaction(VistaDBConnection connection, SQLiteTransaction inner) { this.connection = connection; Inner = inner; }

        public override IsolationLevel IsolationLevel => Inner.IsolationLevel;
        protected override DbConnection DbConnection => connection;
        public override void Commit() => Inner.Commit();
        public override void Rollback() => Inner.Rollback();
        protected override void Dispose(bool disposing) { if (disposing) Inner.Dispose(); base.Dispose(disposing); }
    }

    public class VistaDBCommand : DbCommand
    {
        private VistaDBConnection connection;
        private VistaDBTransaction transaction;
        internal SQLiteCommand Inner { get; } = new SQLiteCommand();

        public VistaDBCommand() { }

        public VistaDBCommand(string commandText, VistaDBConnection connection)
        {
            CommandText = commandText;
            Connection = connection;
        }

        public override string CommandText { get => Inner.CommandText; set => Inner.CommandText = value; }
        public override int CommandTimeout { get => Inner.CommandTimeout; set => Inner.CommandTimeout = value; }
        public override CommandType CommandType { get => Inner.CommandType; set => Inner.CommandType = value; }
        public override bool DesignTimeVisible { get; set; }
        public override UpdateRowSource UpdatedRowSource { get => Inner.UpdatedRowSource; set => Inner.UpdatedRowSource = value; }

        public new VistaDBConnection Connection
        {
            get => connection;
            set { connection = value; Inner.Connection = value?.Inner; }
        }

        protected override DbConnection DbConnection
        {
            get => connection;
            set => Connection = (VistaDBConnection)value;
        }

        protected override DbParameterCollection DbParameterCollection => Inner.Parameters;

        protected override DbTransaction DbTransaction
        {
            get => transaction;
            set { transaction = (VistaDBTransaction)value; Inner.Transaction = transaction?.Inner; }
        }

        public override void Cancel() => Inner.Cancel();
        public override int ExecuteNonQuery() => Inner.ExecuteNonQuery();
        public override object ExecuteScalar() => Inner.ExecuteScalar();
        public override void Prepare() => Inner.Prepare();
        protected override DbParameter CreateDbParameter() => Inner.CreateParameter();
        protected override DbDataReader ExecuteDbDataReader(CommandBehavior behavior) => Inner.ExecuteReader(behavior);
    }

    public sealed class VistaDBRowUpdatedEventArgs : RowUpdatedEventArgs
    {
        public VistaDBRowUpdatedEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
            : base(row, command, statementType, tableMapping) { }
    }

    public sealed class VistaDBRowUpdatingEventArgs : RowUpdatingEventArgs
    {
        public VistaDBRowUpdatingEventArgs(DataRow row, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
            : base(row, command, statementType, tableMapping) { }
    }

    public class VistaDBDataAdapter : DbDataAdapter
    {
        public event EventHandler<VistaDBRowUpdatedEventArgs> RowUpdated;
        public event EventHandler<VistaDBRowUpdatingEventArgs> RowUpdating;

        public VistaDBDataAdapter() { }

        public VistaDBDataAdapter(string selectCommandText, VistaDBConnection connection)
        {
            SelectCommand = new VistaDBCommand(selectCommandText, connection);
        }

        protected override RowUpdatedEventArgs CreateRowUpdatedEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
            => new VistaDBRowUpdatedEventArgs(dataRow, command, statementType, tableMapping);

        protected override RowUpdatingEventArgs CreateRowUpdatingEvent(DataRow dataRow, IDbCommand command, StatementType statementType, DataTableMapping tableMapping)
            => new VistaDBRowUpdatingEventArgs(dataRow, command, statementType, tableMapping);

        protected override void OnRowUpdated(RowUpdatedEventArgs value) => RowUpdated?.Invoke(this, (VistaDBRowUpdatedEventArgs)value);

        protected override void OnRowUpdating(RowUpdatingEventArgs value) => RowUpdating?.Invoke(this, (VistaDBRowUpdatingEventArgs)value);
    }

    /// <summary>Builds the INSERT/UPDATE/DELETE commands of a VistaDBDataAdapter from its select (SQLite naming).</summary>
    public sealed class VistaDBCommandBuilder : DbCommandBuilder
    {
        public VistaDBCommandBuilder(VistaDBDataAdapter adapter)
        {
            QuotePrefix = "[";
            QuoteSuffix = "]";
            DataAdapter = adapter;
        }

        protected override void ApplyParameterInfo(DbParameter parameter, DataRow row, StatementType statementType, bool whereClause)
        {
            ((SQLiteParameter)parameter).DbType = (DbType)row[SchemaTableColumn.ProviderType];
        }

        protected override string GetParameterName(int parameterOrdinal) => "@param" + parameterOrdinal;
        protected override string GetParameterName(string parameterName) => "@" + parameterName;
        protected override string GetParameterPlaceholder(int parameterOrdinal) => "@param" + parameterOrdinal;

        protected override void SetRowUpdatingHandler(DbDataAdapter adapter)
        {
            var vistaAdapter = (VistaDBDataAdapter)adapter;
            if (adapter == DataAdapter) vistaAdapter.RowUpdating -= OnRowUpdating;
            else vistaAdapter.RowUpdating += OnRowUpdating;
        }

        private void OnRowUpdating(object sender, VistaDBRowUpdatingEventArgs e) => RowUpdatingHandler(e);
    }
}
