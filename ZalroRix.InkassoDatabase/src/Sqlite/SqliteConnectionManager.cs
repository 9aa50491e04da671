#region namespaces

using System.Data.SQLite;
using ZalroRix.InkassoDatabase.Interfaces.Sqlite;
using ZalroRix.Shared.Core;

#endregion

namespace ZalroRix.InkassoDatabase.Sqlite
{
    /// <summary>
    /// Connection manager for sqlite databases.
    /// </summary>
    public class SqliteConnectionManager : ISqliteConnectionManager
    {
        public SQLiteConnection GetConnectionString(string fileName)
        {
            var builder = new SQLiteConnectionStringBuilder
            {
                ReadOnly = false
            };
            // In case it's UNC path, there should be two \ in front.
            if (Constants.UNC_REG.IsMatch(fileName)) fileName = @"\\" + fileName;
            builder.DataSource = fileName;
            builder.BinaryGUID = false;
            // Opening a missing file fails instead of quietly creating an empty database; files
            // are created only through the creator.
            builder.FailIfMissing = true;
            builder.UseUTF16Encoding = false;
            builder.PageSize = 4096;
            // Foreign key enforcement is off by default in SQLite and is set for each connection
            // here.
            builder.ForeignKeys = true;

            // System.Data.SQLite sends the pragma only to switch the keys off, so it is sent at each open (the
            // list and payer entries are deleted with their list or payer).
            var connection = new SQLiteConnection(builder.ConnectionString);
            connection.StateChange += (sender, e) =>
            {
                if (e.CurrentState == System.Data.ConnectionState.Open)
                    using (var command = new SQLiteCommand("PRAGMA foreign_keys = ON", connection))
                        command.ExecuteNonQuery();
            };
            return connection;
        }
    }
}
