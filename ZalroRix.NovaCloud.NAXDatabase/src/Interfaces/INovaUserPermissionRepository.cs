using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.NovaCloud.NAXDatabase.Interfaces
{
    /// <summary>
    /// Adds the writes to the read-only NovaUserPermission queries.
    /// </summary>
    public interface INovaUserPermissionRepository : IRepository<NovaUserPermission>, IReadOnlyNovaUserPermissionRepository
    {
    }
}
