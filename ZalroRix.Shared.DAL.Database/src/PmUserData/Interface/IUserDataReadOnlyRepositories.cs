/*
 * Groups six read-only repositories behind one disposable object, so callers can query mandators,
 * users, accounts, account-mandator links, payments and account transactions through a single
 * handle. It also carries the members of IBaseRepositories.
 */
using System;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Interface
{
    public interface IUserDataReadOnlyRepositories : IBaseRepositories, IDisposable
    {
        IReadOnlyMandatorRepository Mandators { get; }
        IReadOnlyUserRepository Users { get; }
        IReadOnlyAccountRepository Accounts { get; }
        IReadOnlyAccountPerMandatorRepository AccountPerMandators { get; }
        IReadOnlyPaymentRepository Payments { get; }
        IReadOnlyAccountTransactionRepository AccountTransactions { get; }
    }
}
