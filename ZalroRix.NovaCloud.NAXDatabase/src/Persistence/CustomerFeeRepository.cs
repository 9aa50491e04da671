/*
 * Repository for CustomerFee entities that adds nothing to the generic Access repository base; it
 * binds either to a database context directly or to an IBaseRepositories owner such as the unit of
 * work.
 */
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    class CustomerFeeRepository : AccessDatabaseRepository<CustomerFee>, ICustomerFeeRepository
    {
        #region Constructor
        internal CustomerFeeRepository(IDatabaseContext dbContext) : base(dbContext)
        {
        }

        internal CustomerFeeRepository(IBaseRepositories baseRepositories) : base(baseRepositories)
        {
        }
        #endregion
    }
}
