/*
 * Write-capable NovaUserPermission repository that adds no members of its own. All lookups come
 * from ReadOnlyNovaUserPermissionRepository, and both constructors simply forward to it.
 */
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    #region NovaUserPermissionRepository

    /// <summary>
    /// NovaUserPermission repository
    /// </summary>
    internal class NovaUserPermissionRepository : ReadOnlyNovaUserPermissionRepository,
        INovaUserPermissionRepository
    {
        /// <summary>
        /// The read-only base passes this context on to Repository with ownsDBContext set to true.
        /// </summary>
        internal NovaUserPermissionRepository(IDatabaseContext dbContext) : base(dbContext)
        {
        }

        internal NovaUserPermissionRepository(IBaseRepositories baseRepositories) : base(baseRepositories) { }
    }

    #endregion
}
