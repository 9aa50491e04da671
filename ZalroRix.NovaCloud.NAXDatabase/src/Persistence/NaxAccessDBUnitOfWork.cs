/*
 * Groups the customer repositories over one database context so they share a save and a
 * transaction. Each repository property resolves its repository from the persistence service on
 * first use, passing the unit of work itself and its AutoDetectChanges setting, then caches it.
 * Save, BeginTransaction, CommitTransaction and RollbackTransaction all act on the shared
 * DBContext, and at most one transaction is open at a time. Disposing rolls back any open
 * transaction, disposes the cached repositories and then the base.
 */
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.Core.Log;
using System;
using System.Data.Entity;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    class NaxAccessDBUnitOfWork : BaseRepositories, INaxAccessDBUnitOfWork
    {
        #region Constructor
        public NaxAccessDBUnitOfWork(IPersistenceService factory, IDatabaseContext databaseContext) :
            base(factory, databaseContext, true)
        {
        }
        #endregion

        #region INaxAccessDBUnitOfWork Members

        public ICustomerCloudDirtyRepository CustomerCloudDirties
        {
            get
            {
                if(_customerCloudDirties == null)
                {
                    // Passing this hands the repository the unit of work through its
                    // IBaseRepositories constructor, so every repository from these properties
                    // works against the same context and is saved by the same Save call.
                    _customerCloudDirties = PersistenceService.Resolve<ICustomerCloudDirtyRepository>(AutoDetectChanges, this);
                }
                return _customerCloudDirties;
            }
        }
        /// <summary>
        /// Stays null until the first read of CustomerCloudDirties and is set back to null on
        /// Dispose; the other repository fields follow the same pattern.
        /// </summary>
        private ICustomerCloudDirtyRepository _customerCloudDirties;

        public ICustomerRepository Customers
        {
            get
            {
                if (_customers == null)
                {
                    _customers = PersistenceService.Resolve<ICustomerRepository>(AutoDetectChanges, this);
                }
                return _customers;
            }
        }
        private ICustomerRepository _customers;

        public ICustomerFeeRepository Fees
        {
            get
            {
                if (_fees == null)
                {
                    _fees = PersistenceService.Resolve<ICustomerFeeRepository>(AutoDetectChanges, this);
                }
                return _fees;
            }
        }
        private ICustomerFeeRepository _fees;

        public ICustomerFunctionRepository Functions
        {
            get
            {
                if (_functions == null)
                {
                    _functions = PersistenceService.Resolve<ICustomerFunctionRepository>(AutoDetectChanges, this);
                }
                return _functions;
            }
        }
        private ICustomerFunctionRepository _functions;

        public ICustomerOptionRepository Options
        {
            get
            {
                if (_options == null)
                {
                    _options = PersistenceService.Resolve<ICustomerOptionRepository>(AutoDetectChanges, this);
                }
                return _options;
            }
        }
        private ICustomerOptionRepository _options;

        public ICustomerTypeRepository Types
        {
            get
            {
                if (_types == null)
                {
                    _types = PersistenceService.Resolve<ICustomerTypeRepository>(AutoDetectChanges, this);
                }
                return _types;
            }
        }
        private ICustomerTypeRepository _types;

        public ICustomerSalutationRepository Salutations
        {
            get
            {
                if (_salutations == null)
                {
                    _salutations = PersistenceService.Resolve<ICustomerSalutationRepository>(AutoDetectChanges, this);
                }
                return _salutations;
            }
        }
        private ICustomerSalutationRepository _salutations;

        public void Save()
        {
            try
            {
                // Writes pending changes from all repositories at once; an error is logged and
                // rethrown so the caller can still roll back an open transaction.
                DBContext.Save();
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.DB, "Could not save AccessDBUnitOfWork", ex);
                throw;
            }
        }

        /// <summary>
        /// Null means no transaction is open; Commit and Rollback both dispose it and reset this to
        /// null.
        /// </summary>
        private DbContextTransaction _transaction = null;

        public void BeginTransaction()
        {
            // A BeginTransaction while one is open is ignored, so nested callers join the outer
            // transaction: Begin, Begin, Commit commits everything on the first Commit, and the
            // second Commit does nothing.
            if (_transaction == null)
            {
                _transaction = DBContext.BeginTransaction();
            }
        }

        public void CommitTransaction()
        {
            // Committing with no open transaction is a no-op rather than an error.
            if (_transaction != null)
            {
                _transaction.Commit();
                _transaction.Dispose();
                // Clearing the field lets a later BeginTransaction start a fresh transaction.
                _transaction = null;
            }
        }

        public void RollbackTransaction()
        {
            // Rollback is likewise a no-op without an open transaction, which lets Dispose call it
            // unconditionally.
            if (_transaction != null)
            {
                _transaction.Rollback();
                _transaction.Dispose();
                _transaction = null;
            }
        }
        #endregion

        #region IDisposableMembers

        protected override void Dispose(bool disposing)
        {
            // Managed cleanup runs only once and only when disposing is true; rolling back first
            // discards any work not committed before disposal.
            if (!_isDisposed && disposing)
            {
                // Dispose transaction
                RollbackTransaction();

                // Dispose repositories
                if (_customerCloudDirties != null)
                {
                    // Each repository is disposed and cleared, so a property read after this would
                    // resolve a new one instead of returning a disposed instance.
                    _customerCloudDirties.Dispose();
                    _customerCloudDirties = null;
                }

                if (_customers != null)
                {
                    _customers.Dispose();
                    _customers = null;
                }
                if (_fees != null)
                {
                    _fees.Dispose();
                    _fees = null;
                }
                if (_functions != null)
                {
                    _functions.Dispose();
                    _functions = null;
                }
                if (_options != null)
                {
                    _options.Dispose();
                    _options = null;
                }
                if(_types != null)
                {
                    _types.Dispose();
                    _types = null;
                }
                if (_salutations != null)
                {
                    _salutations.Dispose();
                    _salutations = null;
                }
            }

            // The base disposal runs on every call, including when disposing is false or the
            // object is already disposed.
            base.Dispose(disposing);
        }
        #endregion
    }
}
