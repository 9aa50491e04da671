/*
 * Deletes change-tracking rows from the database context in four ways: by a creation-date window,
 * by object ids, by mandator id, or by mandator id plus AdditionalField1 values. Rows are read
 * through the inherited GetQueryable or _dbContext.Set, and each match is handed to the inherited
 * Remove. The table filter compares the enum's string name. A non-None service type also keeps
 * rows whose ServiceType is None. Every method logs any exception at error level and rethrows it
 * unchanged.
 */
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using SELLAZA.CoreLib;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    /// <summary>
    /// Adds delete operations on top of the read-only base repository, sharing its context and
    /// Remove.
    /// </summary>
    internal class NovaCloudChangeTrackingRepository : ReadOnlyNovaCloudChangeTrackingRepository, INovaCloudChangeTrackingRepository
    {
        internal NovaCloudChangeTrackingRepository(IDatabaseContext dbContext) : base(dbContext)
        {
        }

        internal NovaCloudChangeTrackingRepository(IBaseRepositories baseRepositories) : base(baseRepositories)
        {
        }

        /// <summary>
        /// Both range ends are inclusive, and the return value is the number of rows handed to
        /// Remove.
        /// </summary>
        public int DeleteByCreationRange(SyncTableNames tableName, DateTime rangeStartLocalTime, DateTime rangeEndLocalTime, int mandatorId = -1, ServiceType serviceType = ServiceType.None)
        {
            // Unknown is rejected before any query; All skips the table filter further down.
            if (tableName == SyncTableNames.Unknown)
            {
                throw new ArgumentException($"{tableName} is not a valid argument for NovaCloudSyncMetaRepository.DeleteByCreationRange");
            }

            // A reversed window, such as a start one hour after the end, returns 0 without
            // querying.
            if (rangeStartLocalTime > rangeEndLocalTime)
            {
                return 0;
            }

            try
            {
                var list = GetQueryable()
                    .Where(r => r.CreationDate >= rangeStartLocalTime && r.CreationDate <= rangeEndLocalTime);

                if (tableName != SyncTableNames.All)
                {
                    list = list.Where(r => r.TableName == tableName.ToString());
                }

                if (serviceType != ServiceType.None)
                {
                    // With serviceType X, rows of type X and rows of type None both match; None as
                    // the argument applies no service filter.
                    list = list.Where(r => r.ServiceType == serviceType || r.ServiceType == ServiceType.None);
                }

                // Zero, negative values and the default -1 all leave the mandator unfiltered.
                if (mandatorId > 0)
                {
                    list = list.Where(r => r.MandatorId == mandatorId);
                }

                // The query is materialized first so that Remove is not called while the query is
                // still being enumerated.
                var sList = list.ToList();
                if (sList.Any())
                {
                    sList.ForEach(r => Remove(r));
                    return sList.Count;
                }
                return 0;
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.NAXDatabase, $"NovaCloudSyncMetaRepository.DeleteByCreationRange failed {tableName}", ex);
                throw;
            }
        }

        /// <summary>
        /// Returns the total number of rows removed across all groups. Null or empty objectIds
        /// return 0 without querying.
        /// </summary>
        public int DeleteByObjectIds(SyncTableNames tableName, IEnumerable<Guid> objectIds, int mandatorId = -1, ServiceType serviceType = ServiceType.None)
        {
            try
            {
                var count = 0;
                if (objectIds != null && objectIds.Any())
                {
                    var tableNameAsString = tableName.ToString();

                    // Each group from Partition(200) gets its own query, and the counts of the
                    // groups are added together.
                    foreach (var subIds in objectIds.Partition(200))
                    {
                        // Only exactly -1 skips the mandator filter; any other value, including 0,
                        // must equal MandatorId. This differs from DeleteByCreationRange, which
                        // filters only above 0. The serviceType == None test inside the query
                        // makes None match every service type.
                        var toBeRemoved = mandatorId == -1 ?
                         _dbContext.Set<NovaCloudChangeTracking>().Where(p => p.TableName == tableNameAsString && subIds.Contains(p.ObjectId) && (serviceType == ServiceType.None || p.ServiceType == serviceType || p.ServiceType == ServiceType.None)).ToList() :
                         _dbContext.Set<NovaCloudChangeTracking>().Where(p => p.TableName == tableNameAsString && p.MandatorId == mandatorId && subIds.Contains(p.ObjectId) && (serviceType == ServiceType.None || p.ServiceType == serviceType || p.ServiceType == ServiceType.None)).ToList();

                        if (toBeRemoved.Any())
                        {
                            toBeRemoved.ForEach(r => Remove(r));
                            count += toBeRemoved.Count();
                        }
                    }
                }
                return count;
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.NAXDatabase, $"NovaCloudSyncMetaRepository.DeleteObjectIds failed {tableName}", ex);
                throw;
            }
        }

        /// <summary>
        /// Always filters on the given mandator id and returns nothing, so callers get no count of
        /// removed rows.
        /// </summary>
        public void DeleteByPayMakerMandatorId(SyncTableNames tableName, int payMakerMandatorId, ServiceType serviceType = ServiceType.None)
        {
            try
            {
                var tableNameAsString = tableName.ToString();
                var toBeRemoved = _dbContext.Set<NovaCloudChangeTracking>().Where(p => p.TableName == tableNameAsString && p.MandatorId == payMakerMandatorId && (serviceType == ServiceType.None || p.ServiceType == serviceType || p.ServiceType == ServiceType.None)).ToList();
                if (toBeRemoved.Any())
                {
                    toBeRemoved.ForEach(r => Remove(r));
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.NAXDatabase, $"NovaCloudSyncMetaRepository.DeleteByPayMakerMandatorId failed TableName: {tableName} PayMakerOldMandatorId: {payMakerMandatorId}", ex);
                throw;
            }
        }

        /// <summary>
        /// Matches rows whose AdditionalField1 is in the current group of values, within one table
        /// and mandator.
        /// </summary>
        public void DeleteByMandatorIdAndAdditionalField1(SyncTableNames tableName, int payMakerMandatorId, IEnumerable<string> additionalField1, ServiceType serviceType = ServiceType.None)
        {
            try
            {
                var tableNameAsString = tableName.ToString();
                // Each group from Partition(200) is queried and removed separately, so rows
                // matched in earlier groups are already passed to Remove if a later group throws.
                foreach (var subAdditionalFields in additionalField1.Partition(200))
                {
                    var toBeRemoved = _dbContext.Set<NovaCloudChangeTracking>().Where(p => p.TableName == tableNameAsString && p.MandatorId == payMakerMandatorId && subAdditionalFields.Contains(p.AdditionalField1) && (serviceType == ServiceType.None || p.ServiceType == serviceType || p.ServiceType == ServiceType.None)).ToList();
                    if (toBeRemoved.Any())
                    {
                        toBeRemoved.ForEach(r => Remove(r));
                    }
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.NAXDatabase, $"NovaCloudSyncMetaRepository.DeleteByMandatorIdAndAdditionalField1 failed TableName: {tableName} PayMakerOldMandatorId: {payMakerMandatorId}", ex);
                throw;
            }
        }
    }
}
