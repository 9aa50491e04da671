/*
 * Write-capable NovaUser repository that adds no members of its own. All lookups come from
 * ReadOnlyNovaUserRepository, and both constructors simply forward to it.
 */
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    #region NovaUserRepository

    /// <summary>
    /// NovaUser repository
    /// </summary>
    internal class NovaUserRepository : ReadOnlyNovaUserRepository,
        INovaUserRepository
    {
        /// <summary>
        /// The read-only base passes this context on to Repository with ownsDBContext set to true.
        /// </summary>
        internal NovaUserRepository(IDatabaseContext dbContext) : base(dbContext)
        {
        }

        internal NovaUserRepository(IBaseRepositories baseRepositories) : base(baseRepositories) { }
    }

    #endregion
}
