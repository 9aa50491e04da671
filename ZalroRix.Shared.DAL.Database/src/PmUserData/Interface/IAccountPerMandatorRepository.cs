using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Interface
{
    /// <summary>
    /// The AccountPerMandator repository of the unit of work: the read-only queries plus adding, changing and deleting.
    /// </summary>
    public interface IAccountPerMandatorRepository : IReadOnlyAccountPerMandatorRepository, IRepository<AccountPerMandator>
    {
    }
}
