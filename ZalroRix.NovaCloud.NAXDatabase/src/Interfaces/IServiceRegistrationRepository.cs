using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.NovaCloud.NAXDatabase.Interfaces
{
    /// <summary>
    /// Adds the writes to the read-only ServiceRegistration queries.
    /// </summary>
    public interface IServiceRegistrationRepository : IRepository<ServiceRegistration>, IReadOnlyServiceRegistrationRepository
    {
    }
}
