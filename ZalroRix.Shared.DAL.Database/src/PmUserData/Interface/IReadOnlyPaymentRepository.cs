/*
 * Declares read-only payment queries filtered by a collection of account Guids, either alone or
 * together with an int mandator id.
 */
using System;
using System.Collections.Generic;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Interface
{
    public interface IReadOnlyPaymentRepository : IReadOnlyRepository<Payment>, IDisposable
    {
        IEnumerable<Payment> GetByAccountIds(IEnumerable<Guid> ids);
        /// <summary>
        /// Has the same parameter types as Get below; only the method name differs.
        /// </summary>
        IEnumerable<Payment> GetByAccountIds(int mandatorId, IEnumerable<Guid> ids);
        IEnumerable<Payment> Get(int mandatorId, IEnumerable<Guid> ids);
    }
}
