/*
 * Base for repository groups that share one IDatabaseContext and an IPersistenceService, both
 * required at construction. The context passed in becomes owned by this object: Dispose disposes
 * it. AutoDetectChanges is only stored here, for derived classes to read.
 */
using System;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using System.Data.Common;
using System.Data.Entity;

namespace ZalroRix.Shared.DAL.Database.Infrastructure.Implementation
{
    public class BaseRepositories : IBaseRepositories
    {
        protected BaseRepositories(IPersistenceService persistenceService, IDatabaseContext databaseContext, bool autoDetectChanges)
        {
            if (persistenceService == null)
                throw new ArgumentNullException("factory");
            if (databaseContext == null)
                throw new ArgumentNullException("databaseContext");

            this.PersistenceService = persistenceService;
            this.DBContext = databaseContext;
            this.AutoDetectChanges = autoDetectChanges;
        }

        protected IDatabaseContext DBContext { get; set; }

        protected IPersistenceService PersistenceService { get; set; }

        protected bool AutoDetectChanges { get; private set; }
        
        public IDatabaseContext GetContext()
        {
            return DBContext;
        }
        #region IDisposable Support
        /// <summary>
        /// Set once disposal has run, so a second Dispose call does nothing.
        /// </summary>
        protected bool _isDisposed;

        protected virtual void Dispose(bool disposing)
        {
            if (!this._isDisposed)
            {
                if (disposing)
                {
                    if (DBContext != null)
                    {
                        DBContext.Dispose();
                        // Clearing the reference makes GetContext return null after disposal
                        // instead of a disposed context.
                        DBContext = null;
                    }
                }
                this._isDisposed = true;
            }
        }

        /// <summary>
        /// Calls Dispose(true), so the context is released; overrides of Dispose(bool) run on this
        /// path too.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }
        #endregion
    }
}
