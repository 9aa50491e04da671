/*
 * Deletes CustomerCloudDirty rows through the shared Access repository base, either for a set of
 * object ids or for a DATUMZEIT window. Both methods load the matching entities from the context's
 * set, pass each one to base.Remove and return how many were passed. Neither method saves, so the
 * caller's unit of work decides when the removals are written. Any failure is logged and rethrown
 * unchanged.
 */
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.Core.Log;

using SELLAZA.CoreLib;

using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    class CustomerCloudDirtyRepository : AccessDatabaseRepository<CustomerCloudDirty>, ICustomerCloudDirtyRepository
    {
        #region Constructor
        internal CustomerCloudDirtyRepository(IDatabaseContext dbContext) : base(dbContext)
        {
        }

        internal CustomerCloudDirtyRepository(IBaseRepositories baseRepositories) : base(baseRepositories)
        {
        }
        #endregion

        #region ICustomerCloudDirtyRepository members
        public int DeleteByObjectIds(IEnumerable<Guid> objectIds)
        {
            try
            {
                int rsCount = 0;
                // A null or empty id list returns 0 without touching the database.
                if (objectIds != null && objectIds.Any())
                {
                    // Split the query on batches of 200 records.
                    foreach (List<Guid> subObjIds in objectIds.Partition(200))
                    {
                        // Each batch becomes its own Contains query over at most 200 ids, which
                        // keeps the generated id list bounded; for example 450 ids run as three
                        // queries of 200, 200 and 50.
                        var existRecords = _dbContext.Set<CustomerCloudDirty>().Where(
                                                            p => subObjIds.Contains(p.ObjectId)).ToList();
                        if (existRecords.Any())
                        {
                            existRecords.ForEach(r => base.Remove(r));
                            // The count adds up across batches, and an id matched by several rows
                            // adds one for each row.
                            rsCount += existRecords.Count();
                        }
                    }
                }
                return rsCount;
            }
            catch (Exception err)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.DB, "CustomerCloudDirtyRepository.DeleteObjectIds failed", err);
                // The bare throw keeps the original stack trace after logging.
                throw;
            }
        }

        public int DeleteByDATUMZEITRange(DateTime rangeStartLocalTime, DateTime rangeEndLocalTime)
        {
            try
            {
                int rsCount = 0;

                // Get the date/time string.
                string rangeStartDateTimeString = AccessDbEntityBase<CustomerCloudDirty>.ToString(rangeStartLocalTime, 14);
                // Both bounds go through the same ToString helper with the same argument, so
                // DATUMZEIT is filtered by comparing strings rather than dates.
                string rangeEndDateTimeString = AccessDbEntityBase<CustomerCloudDirty>.ToString(rangeEndLocalTime, 14);
                
                // Both bounds are exclusive: with start at 10:00 and end at 11:00, a row stamped
                // exactly 10:00 or 11:00 stays and one at 10:30 is removed.
                var existRecords = _dbContext.Set<CustomerCloudDirty>().Where(p => p.DATUMZEIT.CompareTo(rangeEndDateTimeString) < 0 && p.DATUMZEIT.CompareTo(rangeStartDateTimeString) > 0).ToList();
                // Unlike DeleteByObjectIds, the range is fetched in one query with no batching, so
                // a wide range loads every match at once.
                if (existRecords.Any())
                {
                    existRecords.ForEach(r => base.Remove(r));
                    rsCount += existRecords.Count();
                }

                return rsCount;
            }
            catch (Exception err)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.ERROR, LogManager.LogType.DB, "CustomerCloudDirtyRepository.DeleteByDATUMZEITRange failed", err);
                throw;
            }
        }
        #endregion
    }
}
