/*
 * Entity Framework DbContext that implements IDatabaseContext. Its Set and Entry hide the base
 * methods so that they only accept IEntity types. The constructor turns off proxy creation and
 * lazy loading, then calls DatabaseContextMappingViewCache.SetCacheIfNotAlreadySet with itself. A
 * failure in either step is logged and rethrown, so no half-configured context is returned.
 */
using ZalroRix.Shared.Core.Log;
using System;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.Shared.DAL.Database.Infrastructure.Implementation
{
    public class EFDatabaseContext : DbContext, IDatabaseContext
    {
        #region Methods

        public new IDbSet<T> Set<T>() where T : class, IEntity
        {
            return base.Set<T>();
        }

        public new DbEntityEntry<T> Entry<T>(T entry) where T : class, IEntity
        {
            return base.Entry<T>(entry);
        }

        public void Save()
        {
            // Repository methods only stage changes in the context. Nothing is written to the
            // database until this is called.
            SaveChanges();
        }

        public DbContextTransaction BeginTransaction()
        {
            return Database.BeginTransaction();
        }

        #endregion

        #region  Constructors

        protected EFDatabaseContext(DbConnection connection, bool contextOwnsConnection)
          : base(connection, contextOwnsConnection)
        {
            try
            {
                Configure();
                DatabaseContextMappingViewCache.SetCacheIfNotAlreadySet(this);
            }
            catch (Exception exc)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Message, "Could not create DatabaseContext", exc);
                throw;
            }
        }

        private void Configure()
        {
            // With proxies and lazy loading off, entities are plain instances, and navigation
            // properties stay empty unless they are loaded explicitly.
            this.Configuration.ProxyCreationEnabled = false;
            this.Configuration.LazyLoadingEnabled = false;
        }

        #endregion
    }
}
