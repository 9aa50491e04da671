/*
 * Declares a read-only repository for account transactions that adds a single bulk query by
 * account Guids to the generic read-only operations.
 */
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using System;
using System.Collections.Generic;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Interface
{
    public interface IReadOnlyAccountTransactionRepository : IReadOnlyRepository<AccountTransaction>, IDisposable
    {
        /// <summary>
        /// Takes any enumerable of account Guids, so callers can pass a list, a set or a lazy
        /// query.
        /// </summary>
        IEnumerable<AccountTransaction> GetByAccountIds(IEnumerable<Guid> ids);
    }
}
