/*
 * Contract with a settable DatabaseFileName and an asynchronous ExecuteAsync that takes SQL text.
 */
using System.Threading.Tasks;

namespace ZalroRix.InkassoDatabase.Interfaces.Sqlite
{
    public interface ISqliteDatabaseCommand
    {
        string DatabaseFileName { get; set; }

        Task ExecuteAsync(string sql);
    }
}
