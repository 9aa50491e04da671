/*
 * Repository for CustomerFunction entities with no members of its own; one constructor takes a
 * database context, the other an IBaseRepositories owner whose context it shares.
 */
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    class CustomerFunctionRepository : AccessDatabaseRepository<CustomerFunction>, ICustomerFunctionRepository
    {
        #region Constructor
        internal CustomerFunctionRepository(IDatabaseContext dbContext) : base(dbContext)
        {
        }

        internal CustomerFunctionRepository(IBaseRepositories baseRepositories) : base(baseRepositories)
        {
        }
        #endregion
    }
}
