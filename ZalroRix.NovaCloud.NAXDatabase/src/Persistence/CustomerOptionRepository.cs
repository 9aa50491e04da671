/*
 * Repository for CustomerOption entities relying wholly on the generic Access repository base; the
 * two constructors bind it to a database context or to an IBaseRepositories owner.
 */
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    class CustomerOptionRepository : AccessDatabaseRepository<CustomerOption>, ICustomerOptionRepository
    {
        #region Constructor
        internal CustomerOptionRepository(IDatabaseContext dbContext) : base(dbContext)
        {
        }

        internal CustomerOptionRepository(IBaseRepositories baseRepositories) : base(baseRepositories)
        {
        }
        #endregion
    }
}
