using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.NovaCloud.NAXDatabase.Interfaces
{
    /// <summary>
    /// Adds the writes to the read-only NovaUser queries.
    /// </summary>
    public interface INovaUserRepository : IRepository<NovaUser>, IReadOnlyNovaUserRepository
    {
    }
}
