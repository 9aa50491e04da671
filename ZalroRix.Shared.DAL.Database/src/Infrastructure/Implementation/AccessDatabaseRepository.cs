/*
 * Extends the generic repository for entities that carry a nullable integer DSN next to their Guid
 * Id. Add fills a missing DSN from GetNextDSN before the base class validates and stages the
 * entity. Update and AddOrUpdate find the stored row by DSN first and by Id second, then copy the
 * incoming values onto that tracked row. GetNextDSN keeps a counter per repository instance,
 * seeded from the table's highest DSN, so repeated calls hand out rising numbers even before
 * anything is saved. The two lookup methods read all rows into dictionaries that map DSN to Id and
 * Id to DSN.
 */
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;
using System.Linq.Expressions;

namespace ZalroRix.Shared.DAL.Database.Infrastructure.Implementation
{
    public class AccessDatabaseRepository<T> : Repository<T>, IAccessDbRepository<T> where T : class, IAccessDbEntity
    {
        #region Constructors

        protected AccessDatabaseRepository(IDatabaseContext dbContext)
          : base(dbContext)
        {
        }

        protected AccessDatabaseRepository(IBaseRepositories readOnlyRepositories)
          : base(readOnlyRepositories)
        {
        }

        #endregion

        #region Methods

        /// <summary>
        /// A DSN the caller already set is kept as it is. Only a null DSN is replaced, and base.Add
        /// then validates and stages the entity.
        /// </summary>
        public override void Add(T entity)
        {
            if (entity.DSN == null)
            {
                entity.DSN = GetNextDSN();
            }
            base.Add(entity);
        }

        public override T Update(T entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            // Unlike AddOrUpdate, Update always requires a DSN, even if the row could be found by
            // Id alone.
            if (entity.DSN == null)
            {
                throw new ArgumentException("missing entity.DSN (database key)!");
            }

            try
            {
                entity.Validate();

                // When you are not working on the same instance you need to get it first
                var original = entity.DSN == null ? null : _dbContext.Set<T>().SingleOrDefault(p => p.DSN == entity.DSN.Value);

                // As fallback we search by Id
                if (original == null)
                {
                    // This lookup is reached when no stored row has the entity's DSN.
                    original = Get(entity.Id);
                }

                if (original != null)
                {
                    // SetValues copies the incoming entity's property values onto the tracked row.
                    // The tracked row is returned, not the argument, so later changes should be
                    // made on the returned object.
                    _dbContext.Entry(original).CurrentValues.SetValues(entity);
                    return original;
                }
                else
                {
                    throw new InvalidOperationException("Please use Add or AddOrUpdate");
                }
            }
            catch (Exception exc)
            {
                // Any failure in writing the log is swallowed, so the caller always receives the
                // original exception. The bare throw keeps its stack trace.
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Message, "Could remove entity", exc);
                }
                catch { }
                throw;
            }
        }

        public override T AddOrUpdate(T entity)
        {
            if (entity == null)
                throw new ArgumentNullException("entity");

            T result;

            try
            {
                entity.Validate();

                // When you are not working on the same instance you need to get it first
                var original = entity.DSN == null ? null : _dbContext.Set<T>().SingleOrDefault(p => p.DSN == entity.DSN.Value);

                // As fallback we search by Id
                if (original == null)
                {
                    original = Get(entity.Id);
                }

                if (original != null)
                {
                    // The DSN is only required when an existing row is updated. If the row was
                    // found by DSN, the DSN cannot be null, so this check only fires for a row
                    // matched by Id while the entity has no DSN.
                    if (entity.DSN == null)
                    {
                        throw new ArgumentException("missing entity.DSN (database key)!");
                    }
                    _dbContext.Entry(original).CurrentValues.SetValues(entity);
                    result = original;
                }
                else
                {
                    // This virtual Add assigns a DSN if the entity lacks one, so a new row always
                    // leaves with a DSN.
                    Add(entity);
                    result = entity;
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

            return result;
        }

        #endregion

        #region Properties

        /// <summary>
        /// Could be used to generate new DSN
        /// </summary>
        private int? NextDSN { get; set; }

        #endregion

        #region Methods

        #region Implementation of IAccessDbRepository

        /// <summary>
        /// Example trace on a fresh instance whose table's highest DSN is 7: startDSN becomes 8,
        /// NextDSN becomes 8, and 8 is returned. On the next call NextDSN is no longer null, so the
        /// table is not queried, NextDSN becomes 9, and 9 is returned. With an empty table, Max
        /// yields null and the first number is 1. Numbers are only reserved in this instance's
        /// counter, so two repository instances can hand out the same value.
        /// </summary>
        public int GetNextDSN()
        {
            int res;
            try
            {
                // set start dsn
                int startDSN = 1;

                // find MaxValue
                if (NextDSN == null && GetQueryable().Max(r => r.DSN) != null)
                {
                    // Max is queried a second time here to read the value that was just checked
                    // for null.
                    startDSN = GetQueryable().Max(r => r.DSN).Value + 1;
                }
                // The first call seeds the counter from startDSN. Every later call adds one to the
                // previous value.
                NextDSN = NextDSN == null ? startDSN : NextDSN + 1;

                //ensure that the dsn is never smaller than startDSN (the wanted number) - might be cased by old disconnected lists
                if (NextDSN < startDSN)
                {
                    NextDSN = startDSN;
                }

                res = NextDSN.Value;
            }
            catch (Exception exc)
            {
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Message, "Failed to call AccessDatabaseRepository.GetNextDSN()", exc);
                }
                catch { }
                throw;
            }

            return res;
        }

        /// <summary>
        /// All rows are loaded, and rows without a DSN are left out. If two rows share a DSN, the
        /// later one overwrites the earlier one, because the indexer is used instead of Add.
        /// </summary>
        public Dictionary<int, Guid> GetIdByDsnLookupTable()
        {
            Dictionary<int, Guid> res = new Dictionary<int, Guid>();

            var objects = GetAll();
            if (objects != null && objects.Any())
            {
                foreach (var obj in objects)
                {
                    if (obj != null)
                    {
                        if (obj.DSN != null)
                        {
                            res[obj.DSN.Value] = obj.Id;
                        }
                    }
                }
            }

            return res;
        }

        /// <summary>
        /// This is the same scan keyed the other way. Rows with a null DSN are missing from the
        /// result, so a lookup by their Id throws KeyNotFoundException.
        /// </summary>
        public Dictionary<Guid, int> GetDsnByIdLookupTable()
        {
            Dictionary<Guid, int> res = new Dictionary<Guid, int>();

            var objects = GetAll();
            if (objects != null && objects.Any())
            {
                foreach (var obj in objects)
                {
                    if (obj != null)
                    {
                        if (obj.DSN != null)
                        {
                            res[obj.Id] = obj.DSN.Value;
                        }
                    }
                }
            }

            return res;
        }

        #endregion

        #endregion
    }
}
