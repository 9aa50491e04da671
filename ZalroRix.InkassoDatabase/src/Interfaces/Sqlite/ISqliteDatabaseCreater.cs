/*
 * Contract that asynchronously creates an initial database for a file name and returns a bool.
 */
using System.Threading.Tasks;

namespace ZalroRix.InkassoDatabase.Interfaces.Sqlite
{
    public interface ISqliteDatabaseCreater
    {
        Task<bool> CreateInitialDbIfItDoesntExitAsync(string databaseFileName);
    }
}
