/*
 * Writable service registration repository that adds no members and reuses every query and
 * constructor of the read-only repository.
 */
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    internal class ServiceRegistrationRepository : ReadOnlyServiceRegistrationRepository, IServiceRegistrationRepository
	{
        /// <summary>
        /// Both constructors pass their argument straight through to the read-only base.
        /// </summary>
        internal ServiceRegistrationRepository(IDatabaseContext dbContext) : base(dbContext)
        {
        }

        internal ServiceRegistrationRepository(IBaseRepositories baseRepositories) : base(baseRepositories)
        {
        }
    }
}
