/*
 * Adds write operations to ReadOnlyRepository. Every write only stages changes in the shared
 * context, and IDatabaseContext.Save persists them. Each method except the id-based Deletes
 * validates the entity first. Existing rows are located by Id through Get, so removals and updates
 * act on the tracked instance instead of the argument. Failures are logged and rethrown with the
 * original exception.
 */
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace ZalroRix.Shared.DAL.Database.Infrastructure.Implementation
{
    public class Repository<T> : ReadOnlyRepository<T>, IRepository<T> where T : class, IEntity
    {
        protected Repository(IDatabaseContext dbContext, bool ownsDBContext = true) : base(dbContext, ownsDBContext)
        {
        }

        protected Repository(IBaseRepositories readOnlyRepositories) : base(readOnlyRepositories)
        {
        }

        /// <summary>
        /// Virtual so that a subclass can prepare the entity first, as AccessDatabaseRepository
        /// does with DSN. Validation runs before the entity is staged, so an entity that fails it
        /// is never added to the set.
        /// </summary>
        public virtual void Add(T entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");
            try
            {
                entity.Validate();
                _dbContext.Set<T>().Add(entity);
            }
            catch (Exception exc)
            {
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Message, "Could add entity", exc);
                }
                catch { }
                throw;
            }
        }

        /// <summary>
        /// Only the entity's Id is used to find the stored row. If no row matches, the call does
        /// nothing and does not throw. The whole entity is still validated first, so an invalid
        /// entity cannot be removed this way.
        /// </summary>
        public void Remove(T entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");
            try
            {
                entity.Validate();
                var entityRes = Get(entity.Id);
                if (entityRes != null)
                {
                    _dbContext.Set<T>().Remove(entityRes);
                }
            }
            catch (Exception exc)
            {
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Message, "Could remove entity", exc);
                }
                catch { }
                throw;
            }
        }

        /// <summary>
        /// An unknown id is ignored without error.
        /// </summary>
        public void Delete(Guid id)
        {
            try
            {
                var entityRes = Get(id);
                if (entityRes != null)
                {
                    _dbContext.Set<T>().Remove(entityRes);
                }
            }
            catch (Exception exc)
            {
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Message, string.Format("Could remove entity with the Id = {0}", id), exc);
                }
                catch { }
                throw;
            }
        }

        /// <summary>
        /// Uses the batched Get(ids) lookup. Null or empty input and ids without a stored row are
        /// all ignored.
        /// </summary>
        public void Delete(IEnumerable<Guid> ids)
        {
            try
            {
                if (ids != null && ids.Any())
                {
                    var entities = Get(ids);
                    if (entities != null)
                    {
                        foreach (var en in entities)
                        {
                            _dbContext.Set<T>().Remove(en);
                        }
                    }
                }
            }
            catch (Exception exc)
            {
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Message, string.Format("Could remove entity with the Id = {0}", string.Join(", ", ids.Select(i => i.ToString()))), exc);
                }
                catch { }
                throw;
            }
        }

        /// <summary>
        /// Copies the incoming values onto the tracked row found by Id and returns that row. A
        /// missing row raises InvalidOperationException, which is logged and rethrown like any
        /// other failure.
        /// </summary>
        public virtual T Update(T entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");
            try
            {
                entity.Validate();
                var entityRes = Get(entity.Id);

                if (entityRes != null)
                {
                    _dbContext.Entry(entityRes).CurrentValues.SetValues(entity);
                    return entityRes;
                }
                else
                {
                    throw new InvalidOperationException("Please use Add or AddOrUpdate");
                }
            }
            catch (Exception exc)
            {
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Message, "Could remove entity", exc);
                }
                catch { }
                throw;
            }
        }

        /// <summary>
        /// The update branch behaves like Update. The insert branch calls the virtual Add, which
        /// validates the entity a second time before staging it.
        /// </summary>
        public virtual T AddOrUpdate(T entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");
            try
            {
                entity.Validate();

                var entityRes = Get(entity.Id);

                if (entityRes != null)
                {
                    _dbContext.Entry(entityRes).CurrentValues.SetValues(entity);
                    return entityRes;
                }
                else
                {
                    Add(entity);
                    return entity;
                }
            }
            catch (Exception exc)
            {
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Message, "Could remove entity", exc);
                }
                catch { }
                throw;
            }
        }
    }
}
