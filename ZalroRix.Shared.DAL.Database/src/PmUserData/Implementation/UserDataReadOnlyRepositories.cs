/*
 * Groups the read-only user-data repositories behind one database context. Each property creates
 * its repository on first access by asking the persistence service to resolve it with this object
 * as the repository set, so the repository reuses this object's context, and caches it for later
 * calls. Dispose releases only the repositories that were created and clears their fields, then
 * lets the base class finish.
 */
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Interface;

namespace ZalroRix.Shared.DAL.Database.PmUserData.Implementation
{
    /// <summary>
    /// Passes false as the base's third argument, where UserDataUnitOfWork passes true.
    /// </summary>
    public class UserDataReadOnlyRepositories : BaseRepositories, IUserDataReadOnlyRepositories
    {
        /// <summary>
        /// Each field stays null until its property is first read, and is reset to null on dispose.
        /// </summary>
        private IReadOnlyMandatorRepository _mandatorRepo = null;
        private IReadOnlyUserRepository _userRepo = null;
        private IReadOnlyAccountRepository _accountRepo = null;
        private IReadOnlyAccountPerMandatorRepository _accountPerMandatorRepo = null;
        private IReadOnlyAccountTransactionRepository _accountTransactionRepo = null;
        private IReadOnlyPaymentRepository _paymentRepo = null;

        public UserDataReadOnlyRepositories(IPersistenceService factory, IDatabaseContext databaseContext) : base(factory, databaseContext, false) { }

        public IReadOnlyMandatorRepository Mandators
        {
            get
            {
                // Passing this object as the set makes the registered creator take the branch that
                // reuses it instead of opening a ReadOnlyDatabaseContext.
                if (_mandatorRepo == null)
                {
                    // AutoDetectChanges comes from the base class; the service's repository
                    // creators ignore it.
                    _mandatorRepo = PersistenceService.Resolve<IReadOnlyMandatorRepository>(AutoDetectChanges, this);
                }
                return _mandatorRepo;
            }
        }

        public IReadOnlyUserRepository Users
        {
            get
            {
                if (_userRepo == null)
                {
                    _userRepo = PersistenceService.Resolve<IReadOnlyUserRepository>(AutoDetectChanges, this);
                }
                return _userRepo;
            }
        }

        public IReadOnlyAccountRepository Accounts
        {
            get
            {
                if (_accountRepo == null)
                {
                    _accountRepo = PersistenceService.Resolve<IReadOnlyAccountRepository>(AutoDetectChanges, this);
                }
                return _accountRepo;
            }
        }

        public IReadOnlyAccountPerMandatorRepository AccountPerMandators
        {
            get
            {
                if (_accountPerMandatorRepo == null)
                {
                    _accountPerMandatorRepo = PersistenceService.Resolve<IReadOnlyAccountPerMandatorRepository>(AutoDetectChanges, this);
                }
                return _accountPerMandatorRepo;
            }
        }

        public IReadOnlyPaymentRepository Payments
        {
            get
            {
                if (_paymentRepo == null)
                {
                    _paymentRepo = PersistenceService.Resolve<IReadOnlyPaymentRepository>(AutoDetectChanges, this);
                }
                return _paymentRepo;
            }
        }

        public IReadOnlyAccountTransactionRepository AccountTransactions
        {
            get
            {
                if (_accountTransactionRepo == null)
                {
                    _accountTransactionRepo = PersistenceService.Resolve<IReadOnlyAccountTransactionRepository>(AutoDetectChanges, this);
                }
                return _accountTransactionRepo;
            }
        }

        /// <summary>
        /// Cleanup runs only when the object is not yet disposed and disposing is true;
        /// base.Dispose is called in every case.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (!_isDisposed & disposing)
            {
                // Repositories never read were never created, so the null checks skip them.
                if (_mandatorRepo != null)
                {
                    _mandatorRepo.Dispose();
                    _mandatorRepo = null;
                }
                if (_userRepo != null)
                {
                    _userRepo.Dispose();
                    _userRepo = null;
                }
                if (_accountRepo != null)
                {
                    _accountRepo.Dispose();
                    _accountRepo = null;
                }
                if (_accountPerMandatorRepo != null)
                {
                    _accountPerMandatorRepo.Dispose();
                    _accountPerMandatorRepo = null;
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
            }
            // Runs last, after the repositories that share this object's context have been
            // released.
            base.Dispose(disposing);
        }
    }
}
