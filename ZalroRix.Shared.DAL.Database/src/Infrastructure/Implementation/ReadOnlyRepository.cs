/*
 * Read operations over the context's IDbSet<T>. Each public method logs failures through
 * LogManager and rethrows the original exception, ignoring errors raised by the logging itself.
 * The context is either passed in directly, in which case it is owned by default and disposed on
 * Dispose, or taken from an IBaseRepositories, in which case it is shared and never disposed here.
 * GetAll, Find and Get(ids) materialize lists, so the query runs inside the try block and its
 * errors are logged. GetQueryable hands subclasses the uncomposed set.
 */
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using SELLAZA.CoreLib;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace ZalroRix.Shared.DAL.Database.Infrastructure.Implementation
{
    public class ReadOnlyRepository<T> : IReadOnlyRepository<T> where T : class, IEntity
    {
        #region Constructors

        /// <summary>
        /// With the default ownsDBContext = true, disposing this repository also disposes the
        /// context. Pass false when other code keeps using the same context.
        /// </summary>
        protected ReadOnlyRepository(IDatabaseContext dbContext, bool ownsDBContext = true)
        {
            OwnsDBContext = ownsDBContext;
            _dbContext = dbContext;
        }

        /// <summary>
        /// Repositories built this way share the context of readOnlyRepositories and never dispose
        /// it.
        /// </summary>
        protected ReadOnlyRepository(IBaseRepositories readOnlyRepositories)
        {
            if (readOnlyRepositories == null)
            {
                throw new ArgumentNullException("uow");
            }
            if (readOnlyRepositories.GetContext() == null)
            {
                throw new ArgumentNullException("uow.DatabaseContext");
            }
            OwnsDBContext = false;
            _dbContext = readOnlyRepositories.GetContext();
        }

        #endregion

        #region IReadOnlyRepository<T> Members

        public IEnumerable<T> GetAll()
        {
            try
            {
                // ToList forces execution here. A deferred query would fail later, outside this
                // try block, and escape the logging.
                return GetQueryable().ToList();
            }
            catch (Exception exc)
            {
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Message, "Failed to call ReadOnlyRepository.GetAll()", exc);
                }
                catch { }
                throw;
            }
        }

        public int GetCount()
        {
            try
            {
                return GetQueryable().Count();
            }
            catch (Exception exc)
            {
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Message, "Failed to call ReadOnlyRepository.GetCount()", exc);
                }
                catch { }
                throw;
            }
        }

        public virtual T Get(Guid id)
        {
            try
            {
                // Returns null when no row has the id. SingleOrDefault throws if more than one row
                // has it.
                return _dbContext.Set<T>().SingleOrDefault(p => p.Id == id);
            }
            catch (Exception exc)
            {
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Message, string.Format("Failed to call ReadOnlyRepository.Get({0})", id), exc);
                }
                catch { }
                throw;
            }
        }

        /// <summary>
        /// Each batch produced by ids.Partition(200) becomes its own Contains query, and the
        /// results are appended batch by batch. Ids with no matching row are simply missing from
        /// the result, and the order follows the batches and the database rather than the input.
        /// </summary>
        public virtual IEnumerable<T> Get(IEnumerable<Guid> ids)
        {
            try
            {
                List<T> returnValues = new List<T>();
                // A null or empty ids argument returns an empty list without querying.
                if (ids != null && ids.Any())
                {
                    foreach (var idPartitions in ids.Partition(200))
                    {
                        var values = _dbContext.Set<T>().Where(p => idPartitions.Contains(p.Id)).ToList();
                        if (values != null && values.Any())
                        {
                            returnValues.AddRange(values);
                        }
                    }
                }

                return returnValues;
            }
            catch (Exception exc)
            {
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Message, string.Format("Failed to call ReadOnlyRepository.Get({0})", string.Join(",", ids.Select(r => r.ToString()))), exc);
                }
                catch { }
                throw;
            }
        }

        public T FindFirstOrDefault(Expression<Func<T, bool>> predicate)
        {
            // The check is outside the try block, so a null predicate throws without being logged.
            if (predicate == null)
            {
                throw new ArgumentNullException("predicate");
            }

            try
            {
                return GetQueryable().FirstOrDefault(predicate);
            }
            catch (Exception exc)
            {
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Message, "Failed to call not ReadOnlyRepository.FindSingleOrDefault(predicate)", exc);
                }
                catch { }
                throw;
            }
        }

        public IEnumerable<T> Find(Expression<Func<T, bool>> predicate)
        {
            if (predicate == null)
            {
                throw new ArgumentNullException("predicate");
            }

            try
            {
                return GetQueryable().Where(predicate).ToList();
            }
            catch (Exception exc)
            {
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Message, "Failed to call not ReadOnlyRepository.Find(predicate)", exc);
                }
                catch { }
                throw;
            }
        }

        public bool Any(Expression<Func<T, bool>> predicate = null)
        {
            try
            {
                if (predicate == null)
                {
                    // Only the first entity is fetched and tested for null, so the table is never
                    // counted.
                    return GetQueryable().FirstOrDefault() != null;
                }
                else
                {
                    return GetQueryable().FirstOrDefault(predicate) != null;
                }
            }
            catch (Exception exc)
            {
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Message, "Failed to call not ReadOnlyRepository.HasAny(predicate)", exc);
                }
                catch { }
                throw;
            }
        }

        #endregion

        #region Properties / Fields

        /// <summary>
        /// Protected so subclasses such as Repository stage their writes in the same context that
        /// these reads use.
        /// </summary>
        protected readonly IDatabaseContext _dbContext;

        private bool OwnsDBContext { get; set; }

        #endregion

        #region IDisposable Members

        private bool _isDisposed;

        /// <summary>
        /// The context is only disposed when it is owned and the call comes from Dispose().
        /// _isDisposed makes repeated calls harmless.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (!_isDisposed)
            {
                if (disposing && OwnsDBContext)
                {
                    _dbContext.Dispose();
                }
            }

            _isDisposed = true;
        }

        /// <summary>
        /// Returns the set without running a query. Errors in queries built on it appear when they
        /// are enumerated, in the caller's try block, not here.
        /// </summary>
        protected IQueryable<T> GetQueryable()
        {
            try
            {
                return _dbContext.Set<T>();
            }
            catch (Exception exc)
            {
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Message, "Failed to call ReadOnlyRepository.GetQueryable()", exc);
                }
                catch { }
                throw;
            }
        }

        #endregion

        #region IDisposable Members    

        /// <summary>
        /// Defined in this class because IReadOnlyRepository&lt;T&gt; extends IDisposable.
        /// </summary>
        public void Dispose()
        {
            Dispose(true);
        }

        #endregion
    }
}
