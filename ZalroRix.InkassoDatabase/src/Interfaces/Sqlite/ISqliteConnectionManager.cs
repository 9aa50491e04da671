/*
 * Contract that builds a SQLiteConnection from a database file name.
 */
using System.Data.SQLite;


namespace ZalroRix.InkassoDatabase.Interfaces.Sqlite
{
    public interface ISqliteConnectionManager
    {
        SQLiteConnection GetConnectionString(string fileName);
    }
}
