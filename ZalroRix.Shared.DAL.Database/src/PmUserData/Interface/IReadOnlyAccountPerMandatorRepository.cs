/*
 * Declares read-only queries for links between accounts and mandators, looked up by an int
 * mandator id or a Guid account id, plus a set of active account Guids.
 */
using System;
using System.Collections.Generic;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Interface
{
    public interface IReadOnlyAccountPerMandatorRepository : IReadOnlyRepository<AccountPerMandator>, IDisposable
    {
        IEnumerable<AccountPerMandator> GetByMandatorId(int mandatorId);
        IEnumerable<AccountPerMandator> GetByAccountId(Guid accountId);
        /// <summary>
        /// Returns a HashSet, so each account Guid appears at most once; mandatorId is optional and
        /// is -1 when the caller omits it.
        /// </summary>
        HashSet<Guid> GetActiveAccountIds(int mandatorId = -1);
    }
}
