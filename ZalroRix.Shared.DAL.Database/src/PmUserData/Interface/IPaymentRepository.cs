using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Interface
{
    /// <summary>
    /// The Payment repository of the unit of work: the read-only queries plus adding, changing and deleting.
    /// </summary>
    public interface IPaymentRepository : IReadOnlyPaymentRepository, IRepository<Payment>
    {
    }
}
