/*
 * Exposes writable repositories for accounts, payments, account transactions and account-mandator
 * links, together with Save and explicit begin, commit and rollback transaction calls. Unlike the
 * read-only group, it has no mandator or user repositories.
 */
using System;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Interface
{
    public interface IUserDataUnitOfWork : IBaseRepositories, IDisposable
    {
        IAccountRepository Accounts { get; }
        IPaymentRepository Payments { get; }
        IAccountTransactionRepository AccountTransactions { get; }
        IAccountPerMandatorRepository AccountPerMandators { get; }

        void Save();

        void BeginTransaction();
        void CommitTransaction();
        void RollbackTransaction();
    }
}
