/*
 * Writable unit of work over user data. Account, transaction, payment and account-per-mandator
 * repositories are created lazily and resolved through the persistence service with this object as
 * their set. Save calls the context's Save, and logs then rethrows any failure. An optional
 * explicit transaction can span several Save calls: BeginTransaction opens at most one, and
 * CommitTransaction or RollbackTransaction ends it. Dispose rolls back any transaction still open
 * before releasing the repositories.
 */
using System.Data.Entity;

using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

using ZalroRix.Shared.DAL.Database.PmUserData.Interface;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Implementation
{
    public class UserDataUnitOfWork : BaseRepositories, IUserDataUnitOfWork
    {
        private IAccountRepository _accountRepo = null;
        private IAccountTransactionRepository _accountTransactionRepo = null;
        private IPaymentRepository _paymentRepo = null;
        private IAccountPerMandatorRepository _accountPerMandatorRepo = null;
        /// <summary>
        /// Non-null only between BeginTransaction and the next commit or rollback, so at most one
        /// transaction exists at a time.
        /// </summary>
        private DbContextTransaction _transaction = null;

        public UserDataUnitOfWork(IPersistenceService persistenceService, IDatabaseContext databaseContext) : base(persistenceService, databaseContext, true) { }

        public IAccountRepository Accounts
        {
            get
            {
                // Resolving with this unit as the set builds the repository on the unit's writable
                // context instead of a separate read-only one.
                if (_accountRepo == null)
                {
                    _accountRepo = PersistenceService.Resolve<IAccountRepository>(AutoDetectChanges, this);
                }
                return _accountRepo;
            }
        }

        public IAccountTransactionRepository AccountTransactions
        {
            get
            {
                if (_accountTransactionRepo == null)
                {
                    _accountTransactionRepo = PersistenceService.Resolve<IAccountTransactionRepository>(AutoDetectChanges, this);
                }
                return _accountTransactionRepo;
            }
        }

        public IPaymentRepository Payments
        {
            get
            {
                if (_paymentRepo == null)
                {
                    _paymentRepo = PersistenceService.Resolve<IPaymentRepository>(AutoDetectChanges, this);
                }
                return _paymentRepo;
            }
        }

        public IAccountPerMandatorRepository AccountPerMandators
        {
            get
            {
                if (_accountPerMandatorRepo == null)
                {
                    _accountPerMandatorRepo = PersistenceService.Resolve<IAccountPerMandatorRepository>(AutoDetectChanges, this);
                }
                return _accountPerMandatorRepo;
            }
        }

        /// <summary>
        /// Persists through the one context these repositories were resolved against, so their
        /// changes are saved together.
        /// </summary>
        public void Save()
        {
            try
            {
                DBContext.Save();
            }
            catch (System.Exception e)
            {
                // Logged as a database-access error, then rethrown with its original stack trace.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.AccessToDatabase, "Could not save unit of work", e);
                throw;
            }
        }

        /// <summary>
        /// A second call while a transaction is open does nothing, so nested begins share the outer
        /// transaction, and the first commit or rollback ends it.
        /// </summary>
        public void BeginTransaction()
        {
            if (_transaction == null)
            {
                _transaction = DBContext.BeginTransaction();
            }
        }

        /// <summary>
        /// Does nothing when no transaction is open. After a commit the field is cleared, so a
        /// later BeginTransaction can start another.
        /// </summary>
        public void CommitTransaction()
        {
            if (_transaction != null)
            {
                // If Commit throws, the field stays set, so a later RollbackTransaction or Dispose
                // still sees the transaction.
                _transaction.Commit();
                _transaction.Dispose();
                _transaction = null;
            }
        }

        public void RollbackTransaction()
        {
            if (_transaction != null)
            {
                _transaction.Rollback();
                _transaction.Dispose();
                _transaction = null;
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (!_isDisposed & disposing)
            {
                // Rolls back first, so work in a still-open transaction is discarded before the
                // repositories are released; this does nothing when no transaction is open.
                RollbackTransaction();

                if (_accountRepo != null)
                {
                    _accountRepo.Dispose();
                    _accountRepo = null;
                }
                if (_accountTransactionRepo != null)
                {
                    _accountTransactionRepo.Dispose();
                    _accountTransactionRepo = null;
                }
                if (_paymentRepo != null)
                {
                    _paymentRepo.Dispose();
                    _paymentRepo = null;
                }
                if (_accountPerMandatorRepo != null)
                {
                    _accountPerMandatorRepo.Dispose();
                    _accountPerMandatorRepo = null;
                }
            }
            // Runs whether or not the cleanup above did, after the repositories sharing this
            // context are gone.
            base.Dispose(disposing);
        }
    }
}
