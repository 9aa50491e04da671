/*
 * Contract that turns an Access database path into a JetConnection.
 */
using JetEntityFrameworkProvider;

namespace ZalroRix.InkassoDatabase.Interfaces.AccessDb
{
    public interface IAccessDbConnectionManager
    {
        JetConnection GetConnectionString(string databasePath);
    }
}
