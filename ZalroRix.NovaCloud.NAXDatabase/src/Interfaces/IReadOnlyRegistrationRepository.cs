using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.NovaCloud.NAXDatabase.Interfaces
{
    /// <summary>
    /// Read only repository
    /// </summary>
    public interface IReadOnlyRegistrationRepository : IReadOnlyRepository<Registration>
    {
        /// <summary>
        /// True if there is a registration entity
        /// </summary>
        bool HasRegistration { get; }

        /// <summary>
        /// Returns the first & only existing registration entity
        /// </summary>
        Registration GetFirst();
    }
}
