using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.NovaCloud.NAXDatabase.Interfaces
{
    /// <summary>
    /// Repository over the CustomerOption rows of the address service Access database.
    /// </summary>
    public interface ICustomerOptionRepository : IAccessDbRepository<CustomerOption>
    {
    }
}
