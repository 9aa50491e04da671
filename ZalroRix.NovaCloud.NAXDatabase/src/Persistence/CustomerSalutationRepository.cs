/*
 * Public repository for CustomerSalutation entities that only inherits the generic Access
 * repository behaviour, built either from a database context or from an IBaseRepositories owner it
 * shares.
 */
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    public class CustomerSalutationRepository : AccessDatabaseRepository<CustomerSalutation>, ICustomerSalutationRepository
    {
        #region Constructor
        internal CustomerSalutationRepository(IDatabaseContext dbContext) : base(dbContext)
        {
        }

        internal CustomerSalutationRepository(IBaseRepositories baseRepositories) : base(baseRepositories)
        {
        }
        #endregion
    }
}
