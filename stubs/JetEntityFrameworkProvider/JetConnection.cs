// Stand-in for JetEntityFrameworkProvider.JetConnection: the Access (.mdb) connection of the Jet provider for Entity Framework 6.
// The Jet/ACE OLE DB engine ("Microsoft.Jet.OLEDB.4.0") exists only on Windows; this connection keeps its connection string and
// state, and refuses to open with an error that names the missing engine, so that callers report it the way they already do.
using System;
using System.Data;
using System.Data.Common;

namespace JetEntityFrameworkProvider
{
    public class JetConnection : DbConnection
    {
        private ConnectionState _state = ConnectionState.Closed;

        public JetConnection()
        {
        }

        public JetConnection(string connectionString)
        {
            ConnectionString = connectionString;
        }

        public override string ConnectionString { get; set; }

        public override string Database => string.Empty;

        public override string DataSource
        {
            get
            {
                var builder = new DbConnectionStringBuilder { ConnectionString = ConnectionString ?? string.Empty };
                return builder.TryGetValue("Data Source", out object dataSource) ? dataSource as string : null;
            }
        }

        public override string ServerVersion => string.Empty;

        public override ConnectionState State => _state;

        public override void Open()
        {
            throw new NotSupportedException($"The OLE DB provider Microsoft.Jet.OLEDB.4.0 is not available on this platform; '{DataSource}' cannot be opened.");
        }

        public override void Close()
        {
            _state = ConnectionState.Closed;
        }

        public override void ChangeDatabase(string databaseName)
        {
            throw new NotSupportedException("An Access database has no other database to change to.");
        }

        protected override DbTransaction BeginDbTransaction(IsolationLevel isolationLevel)
        {
            throw new InvalidOperationException("The connection is not open.");
        }

        protected override DbCommand CreateDbCommand()
        {
            throw new InvalidOperationException("The connection is not open.");
        }
    }
}
