/*
 * Repository for CustomerType entities with no logic beyond the generic Access base; it attaches
 * either to a database context or to an IBaseRepositories owner.
 */
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    class CustomerTypeRepository : AccessDatabaseRepository<CustomerType>, ICustomerTypeRepository
    {
        #region Constructor
        internal CustomerTypeRepository(IDatabaseContext dbContext) : base(dbContext)
        {
        }

        internal CustomerTypeRepository(IBaseRepositories baseRepositories) : base(baseRepositories)
        {
        }
        #endregion
    }
}
