/*
 * Declares a read-only account repository that adds one lookup by account number to the generic
 * read-only operations, and must be disposable.
 */
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using System;
using System.Collections.Generic;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Interface
{
    public interface IReadOnlyAccountRepository : IReadOnlyRepository<Account>, IDisposable
    {
        /// <summary>
        /// Returns a List because one number can match several accounts; by default, accounts with
        /// ignored BC are included and inactive accounts are not filtered out.
        /// </summary>
        List<Account> GetAccountsByNr(string accountNr, bool includeAccountsWithIgnoredBC = true, bool includeActiveAccountsOnly = false);
    }
}
