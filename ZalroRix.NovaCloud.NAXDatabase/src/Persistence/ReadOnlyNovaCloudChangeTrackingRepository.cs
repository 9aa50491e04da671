/*
 * Reads NovaCloudChangeTracking rows in a read-only way, filtering them by table name, creation
 * time, service type, mandator or object ids, and finding the latest creation date for a filter.
 * Each public query method rejects SyncTableNames.Unknown (except GetByObjectIds), then adds one
 * Where clause per filter to GetQueryable() and runs the query with ToList or Max.
 * SyncTableNames.All, ServiceType.None and a mandatorId of zero or less each turn their filter
 * off. Errors are logged through LogManager and rethrown.
 */
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using SELLAZA.CoreLib;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;
using System.Collections.Generic;
using System.Linq;
namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    internal class ReadOnlyNovaCloudChangeTrackingRepository : Repository<NovaCloudChangeTracking>, IReadOnlyNovaCloudChangeTrackingRepository
    {
        /// <summary>
        /// The base constructor is given the context and a true flag; the second constructor passes
        /// a shared IBaseRepositories instead.
        /// </summary>
        internal ReadOnlyNovaCloudChangeTrackingRepository(IDatabaseContext dbContext)
            : base(dbContext, true) { }
        
        internal ReadOnlyNovaCloudChangeTrackingRepository(IBaseRepositories baseRepositories) : base(baseRepositories) { }

        /// <summary>
        /// Returns rows created strictly after localTime. For example, with localTime 10:00 a row
        /// created at 10:00:00 is left out, and one created at 10:00:01 is returned.
        /// </summary>
        public List<NovaCloudChangeTracking> FindByCreatedAfter(SyncTableNames tableName, DateTime localTime, ServiceType serviceType = ServiceType.None, int mandatorId = -1)
        {
            // Unknown is rejected before any query runs, while All later skips the table filter so
            // every table is read.
            if (tableName == SyncTableNames.Unknown)
            {
                throw new ArgumentException(string.Format("{0} is not a valid argument for NovaCloudSyncMetaRepository.FindByCreatedAfter", tableName));
            }

            try
            {
                // Each filter is added to a composed query, and the database is queried only once,
                // at ToList.
                var query = GetQueryable()
                    .Where(r => r.CreationDate > localTime);

                if (tableName != SyncTableNames.All)
                {
                    // Compares the stored string column with the enum member's name, so the stored
                    // text must match that name exactly.
                    query = query.Where(r => r.TableName == tableName.ToString());
                }

                if (serviceType != ServiceType.None)
                {
                    // When a specific service type is asked for, rows stored with ServiceType.None
                    // are returned too. Both sides are compared as their int values.
                    query = query.Where(r => (int)r.ServiceType == (int)serviceType || (int)r.ServiceType == (int)ServiceType.None);
                }

                // The default of -1 and any value of zero or less apply no mandator filter, so
                // rows of every mandator come back.
                if (mandatorId > 0)
                {
                    query = query.Where(r => r.MandatorId == mandatorId);
                }

                return query.ToList();
            }
            catch (Exception ex)
            {
                // The failure is logged with the table name, and the bare throw rethrows the
                // original exception with its stack trace.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Database, string.Format("NovaCloudSyncMetaRepository.FindByCreatedAfter failed {0}", tableName), ex);
                throw;
            }
        }

        /// <summary>
        /// Rows created strictly before localTime. A row stamped exactly at localTime is returned
        /// neither here nor by FindByCreatedAfter.
        /// </summary>
        public List<NovaCloudChangeTracking> FindByCreatedBefore(SyncTableNames tableName, DateTime localTime, ServiceType serviceType = ServiceType.None, int mandatorId = -1)
        {
            if (tableName == SyncTableNames.Unknown)
            {
                throw new ArgumentException(string.Format("{0} is not a valid argument for NovaCloudSyncMetaRepository.FindByCreatedBefore", tableName));
            }

            try
            {
                var query = GetQueryable().Where(r => r.CreationDate < localTime);
                if (tableName != SyncTableNames.All)
                {
                    query = query.Where(r => r.TableName == tableName.ToString());
                }

                if (serviceType != ServiceType.None)
                {
                    query = query.Where(r => (int)r.ServiceType == (int)serviceType || (int)r.ServiceType == (int)ServiceType.None);
                }

                if (mandatorId > 0)
                {
                    query = query.Where(r => r.MandatorId == mandatorId);
                }

                return query.ToList();
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Database, string.Format("NovaCloudSyncMetaRepository.FindByCreatedBefore failed {0}", tableName), ex);
                throw;
            }
        }

        /// <summary>
        /// Same filters as the two date queries, without any time condition.
        /// </summary>
        public List<NovaCloudChangeTracking> FindByTableName(SyncTableNames tableName, ServiceType serviceType = ServiceType.None, int mandatorId = -1)
        {
            if (tableName == SyncTableNames.Unknown)
            {
                throw new ArgumentException(string.Format("{0} is not a valid argument for NovaCloudSyncMetaRepository.FindByTableName", tableName));
            }

            try
            {
                var query = GetQueryable();

                if (tableName != SyncTableNames.All)
                {
                    query = query.Where(r => r.TableName == tableName.ToString());
                }

                if (serviceType != ServiceType.None)
                {
                    query = query.Where(r => (int)r.ServiceType == (int)serviceType || (int)r.ServiceType == (int)ServiceType.None);
                }

                if (mandatorId > 0)
                {
                    query = query.Where(r => r.MandatorId == mandatorId);
                }

                return query.ToList();
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Database, string.Format("NovaCloudSyncMetaRepository.FindByTableName failed {0}", tableName), ex);
                throw;
            }
        }

        /// <summary>
        /// Unlike the other queries, this one has no Unknown check, has no mandator filter and
        /// reads _dbContext.Set directly instead of GetQueryable. A null or empty objectIds gives
        /// an empty list without touching the database.
        /// </summary>
        public IEnumerable<NovaCloudChangeTracking> GetByObjectIds(SyncTableNames tableName, DatabaseOperations dbOpeartion, IEnumerable<Guid> objectIds, ServiceType serviceType = ServiceType.None)
        {
            try
            {
                var res = new List<NovaCloudChangeTracking>();
                if (objectIds != null && objectIds.Any())
                {
                    var tableNameAsString = tableName.ToString();
                    // Ids are queried in the groups produced by Partition(200), with one database
                    // round trip per group, and each group's results are appended to res.
                    foreach (var subIds in objectIds.Partition(200))
                    {
                        // The ServiceType.None test sits inside the expression, so with no service
                        // type every service matches. Otherwise the requested service and
                        // None-tagged rows both match.
                        var tmp = _dbContext.Set<NovaCloudChangeTracking>()
                            .Where(p => p.TableName == tableNameAsString
                            && p.DatabaseOperation == dbOpeartion
                            && (serviceType == ServiceType.None || p.ServiceType == serviceType || p.ServiceType == ServiceType.None)
                            && subIds.Contains(p.ObjectId)
                        ).ToList();

                        if (tmp != null && tmp.Any())
                        {
                            res.AddRange(tmp);
                        }
                    }
                }

                return res;
            }
            catch (Exception ex)
            {
                // Logging is wrapped so that a failure while building or writing the message
                // cannot replace the original exception, which is rethrown below.
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Database,
                        string.Format("Failed to call ReadOnlyNovaCloudSyncMetaRepository.GetByObjectIds({0},{1}, {2})", tableName,
                        string.Join(",", objectIds.Select(r => r.ToString())), dbOpeartion), ex); 
                }
                catch
                {

                }

                throw;
            }
        }

        /// <summary>
        /// Returns the newest CreationDate for the filter, or DateTime.MinValue when HasAnyData or
        /// the existence check finds nothing.
        /// </summary>
        public DateTime GetMaxCreationLocalDate(SyncTableNames tableName, ServiceType serviceType = ServiceType.None, int mandatorId = -1)
        {
            if (tableName == SyncTableNames.Unknown)
            {
                throw new ArgumentException(string.Format("{0} is not a valid argument for NovaCloudSyncMetaRepository.FindByTableName", tableName));
            }

            try
            {
                // A cheap first-row probe, scoped to the mandator when one is given, so an empty
                // store returns MinValue at once.
                if (HasAnyData(mandatorId))
                {
                    // All skips the check. Otherwise a matching row for the table must exist, with
                    // the mandator condition used only when mandatorId is above zero. Here the
                    // service filter also accepts None-tagged rows.
                    if (tableName == SyncTableNames.All ||
                        (mandatorId <=0 && GetQueryable().FirstOrDefault(r=>r.TableName == tableName.ToString() 
                             && (serviceType == ServiceType.None || r.ServiceType == serviceType || r.ServiceType == ServiceType.None)) != null ||
                             (mandatorId > 0 && GetQueryable().FirstOrDefault(r=>r.MandatorId == mandatorId && r.TableName == tableName.ToString()
                             && (serviceType == ServiceType.None || r.ServiceType == serviceType || r.ServiceType == ServiceType.None)) != null )
                        ))
                   {
                        var query = GetQueryable();

                        if (tableName != SyncTableNames.All)
                        {
                            query = query.Where(r => r.TableName == tableName.ToString());
                        }

                        if (serviceType != ServiceType.None)
                        {
                            // This filter matches only the exact service type. If a table holds
                            // only None-tagged rows and a specific type is passed, the check above
                            // passes, this query is empty, and MinValue is returned.
                            query = query.Where(r => (int)r.ServiceType == (int)serviceType);
                        }

                        if (mandatorId > 0)
                        {
                            query = query.Where(r => r.MandatorId == mandatorId);
                        }
                        // The cast to DateTime? makes Max over an empty result yield null instead
                        // of throwing, and ?? turns that null into MinValue.
                        return query.Max(r => (DateTime?)r.CreationDate) ?? DateTime.MinValue;
                    }
                }

                return DateTime.MinValue;
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Database, string.Format("NovaCloudSyncMetaRepository.GetMaxCreationDate failed {0}", tableName), ex);
                throw;
            }
        }

        /// <summary>
        /// Reports whether any row exists, across all mandators when mandatorId is zero or less.
        /// </summary>
        private bool HasAnyData(int mandatorId)
        {
            try
            {
                if (mandatorId <= 0)
                {
                    return GetQueryable().FirstOrDefault() != null;
                }
                else
                {
                    return GetQueryable().FirstOrDefault(r => r.MandatorId == mandatorId) != null;
                }
            }
            catch (Exception ex)
            {

                // A logging failure is swallowed so that the rethrow below still raises the
                // original query exception.
                try
                {
                    LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Database, "Failed to call not HasData", ex);
                }
                catch
                {

                } 
				
                throw;
            }
        }
    }
}
