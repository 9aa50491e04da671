/*
 * Wraps an Entity Framework DbContext over a Jet database connection and exposes it through
 * IDatabaseContext by forwarding Set, Entry, Save and BeginTransaction to the base context.
 * Callers go through GetContext, which gets an opened connection from the factory and passes it to
 * the protected constructor. The constructor turns off proxies and lazy loading, then fills a
 * mapping view cache. Failures are logged through LogManager and rethrown.
 */
using System;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using System.Data.Common;
using System.Data.Entity;
using System.Data.Entity.Infrastructure;
using System.Data.SQLite;

namespace ZalroRix.Shared.DAL.Database.Infrastructure.Implementation
{
    public class AccessDbContext : DbContext, IDatabaseContext
    {
        #region IDatabaseContext

        /// <summary>
        /// Hides DbContext.Set with a version limited to IEntity types, which is what
        /// IDatabaseContext asks for.
        /// </summary>
        public new IDbSet<T> Set<T>() where T : class, IEntity
        {
            return base.Set<T>();
        }

        public new DbEntityEntry<T> Entry<T>(T entry) where T : class, IEntity
        {
            return base.Entry(entry);
        }

        /// <summary>
        /// The row count returned by SaveChanges is dropped, but its exceptions still propagate.
        /// </summary>
        public new void Save()
        {
            base.SaveChanges();
        }

        public new System.Data.Entity.DbContextTransaction BeginTransaction()
        {
            return Database.BeginTransaction();
        }

        #endregion

        internal static AccessDbContext GetContext(IConnectionFactory conFactory, string databasePath)
        {
            if (conFactory == null)
                throw new ArgumentNullException("conFactory");

            try
            {
                return new AccessDbContext(conFactory.GetJetConnection(databasePath));
            }
            catch (JetProviderNotInstalledException)
            {
                // JetProviderNotInstalledException is rethrown without logging here because
                // DatabaseConnectionFactory has already logged it.
                throw;
            }
            catch (Exception ex)
            {
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Database, "Could not create AccessDbContext", ex);
                }
                catch { }

                throw;
            }
        }

        /// <summary>
        /// Passing true makes the context own the connection, so disposing the context also
        /// disposes the Jet connection from the factory.
        /// </summary>
        protected AccessDbContext(DbConnection connection)
            : base(connection, true)
        {
            try
            {
                Configure();
                AccessDatabaseContextMappingViewCache.SetCacheIfNotAlreadySet(this);
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Database, "Could not create AccessDbContext", ex);
                throw;
            }
        }

        private void Configure()
        {
            // With these off, queried entities are plain instances and their navigation properties
            // stay unloaded unless they are loaded explicitly.
            Configuration.ProxyCreationEnabled = false;
            Configuration.LazyLoadingEnabled = false;
        }
    }
}
