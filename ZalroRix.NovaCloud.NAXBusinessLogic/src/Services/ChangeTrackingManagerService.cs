/*
 * Summarises change-tracking rows recorded before a timestamp into per-table sets of object ids
 * that are new, modified, deleted or ignored. GetByObjectType maps an object type to its sync
 * tables, queries each table through one read-only repository and returns one summary per table;
 * GetDirtyAddresses builds at most one summary from customer dirty rows converted to tracking
 * entities. Both feed the same private builder, which groups rows by object id, orders each group
 * by creation date and classifies the object from its first and last operation. The builder also
 * keeps every input row on the result.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.NovaCloud.NAXDatabase.Extensions;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    class ChangeTrackingManagerService : ServiceBase, IChangeTrackingManagerService
    {
        internal ChangeTrackingManagerService(IServiceLocator serviceLocator)
            : base(serviceLocator)
        {
        }

        /// <summary>
        /// Returns an empty list when no dirty row is older than timeStamp; otherwise one
        /// Customer-table summary whose ObjectType is set to AddressData.
        /// </summary>
        public List<ChangeTrackingMetaDto> GetDirtyAddresses(int mandatorId, System.Guid payMakerMandatorId, DateTime timeStamp)
        {
            var answer = new List<ChangeTrackingMetaDto>();

            using (ICustomerCloudDirtyRepository repo = ServiceLocator.Resolve<IPersistenceService>().Resolve<ICustomerCloudDirtyRepository>(string.Empty))
            {
                // All dirty rows are loaded and the timestamp filter runs in memory; rows at or
                // after timeStamp are left out.
                var dirties = repo.GetAll().ToList();
                if (!dirties.Any(d => d.TimeStamp < timeStamp))
                {
                    return answer;
                }

                var fakeDatabaseOperations = dirties
                    .Where(d => d.TimeStamp < timeStamp)
                    .Select(d => d.ToEntity())
                    .ToList();

                var metaData = GetChangeTrackingMetaDto(fakeDatabaseOperations, mandatorId, payMakerMandatorId, SyncTableNames.Customer, timeStamp);
                metaData.ObjectType = ObjectType.AddressData;
                answer.Add(metaData);
            }

            return answer;
        }

        /// <summary>
        /// Returns an empty list when the object type maps to no table; otherwise one summary per
        /// mapped table, each tagged with the requested objectType rather than a per-table type.
        /// </summary>
        public List<ChangeTrackingMetaDto> GetByObjectType(int mandatorId, System.Guid payMakerMandatorId, ObjectType objectType, DateTime timeStamp, ServiceType serviceType = ServiceType.Undefined)
        {
            var answer = new List<ChangeTrackingMetaDto>();

            var tableNames = objectType.ToSyncTableNames();
            if (!tableNames.Any())
            {
                return answer;
            }

            // One read-only repository set serves every table and is disposed after the loop.
            using (var repos = ReadOnlyRepos)
            {
                var repo = repos.ChangeTrackings;
                foreach (SyncTableNames tableName in tableNames)
                {
                    var metaDto = GetChangeTrackingMetaDto(mandatorId, payMakerMandatorId, repo, tableName, timeStamp, serviceType);
                    metaDto.ObjectType = objectType;
                    answer.Add(metaDto);
                }
            }

            return answer;
        }
    
        /// <summary>
        /// The query filters by table, rows created before timeStamp, serviceType and the int
        /// mandatorId; the Guid payMakerMandatorId only ends up as the result's MandatorId.
        /// </summary>
        private ChangeTrackingMetaDto GetChangeTrackingMetaDto(int mandatorId, System.Guid payMakerMandatorId, NAXDatabase.Interfaces.IReadOnlyNovaCloudChangeTrackingRepository repo, SyncTableNames tableName, DateTime timeStamp, ServiceType serviceType = ServiceType.Undefined)
        {
            List<NovaCloudChangeTracking> metaData = repo.FindByCreatedBefore(tableName, timeStamp, serviceType, mandatorId);
            return GetChangeTrackingMetaDto(metaData, mandatorId, payMakerMandatorId, tableName, timeStamp);
        }

        private ChangeTrackingMetaDto GetChangeTrackingMetaDto(List<NovaCloudChangeTracking> metaData, int mandatorId, System.Guid payMakerMandatorId, SyncTableNames tableName, DateTime timeStamp)
        {
            var answer = new ChangeTrackingMetaDto()
            {
                Timestamp = timeStamp,
                TableName = tableName,
                MandatorId = payMakerMandatorId,
            };

            // OrderBy is a stable sort, so rows sharing a CreationDate keep their input order; the
            // checks below settle which of them counts as first or last.
            var groupedData = metaData
                .GroupBy(r => r.ObjectId)
                .Select(g => new
                {
                    ObjectId = g.Key,
                    Items = g.OrderBy(m => m.CreationDate).ToList(),
                })
                .ToList();

            // MetaDataList holds every input row, including rows of objects that end up ignored.
            answer.MetaDataList = metaData;
            foreach (var data in groupedData)
            {
                // A single row maps straight to its set; the continue inside the switch moves on
                // to the next object.
                if (data.Items.Count() == 1)
                {
                    switch (data.Items[0].DatabaseOperation)
                    {
                        case NAXDatabase.Enums.DatabaseOperations.INSERT:
                            answer.NewObjectIds.Add(data.Items[0].ObjectId); continue;
                        case NAXDatabase.Enums.DatabaseOperations.DELETE:
                            answer.DeletedObjectIds.Add(data.Items[0].ObjectId); continue;
                        case NAXDatabase.Enums.DatabaseOperations.UPDATE:
                            answer.ModifiedObjectIds.Add(data.Items[0].ObjectId); continue;
                        default:
                            answer.IgnoredIds.Add(data.Items[0].ObjectId); continue;
                    }
                }

                var firstItem = data.Items.First();
                var lastItem = data.Items.Last();

                // When operations share the last timestamp, a DELETE wins as last: for INSERT t1,
                // DELETE t2, UPDATE t2 the last row is UPDATE but becomes DELETE, so the object is
                // ignored.
                if (lastItem.DatabaseOperation != NAXDatabase.Enums.DatabaseOperations.DELETE)
                {
                    // bei 2 Items wird mitunter sowohl das INSERT als auch das DELETE verwendet, dann ")" Das DELETE hat hier Vorrang!
                    lastItem = data.Items.LastOrDefault(m => m.DatabaseOperation == NAXDatabase.Enums.DatabaseOperations.DELETE && m.CreationDate == lastItem.CreationDate) ?? lastItem;
                }

                // Likewise an INSERT sharing the first timestamp wins as first, so UPDATE t1,
                // INSERT t1, UPDATE t2 is treated as new rather than modified.
                if (firstItem.DatabaseOperation != NAXDatabase.Enums.DatabaseOperations.INSERT)
                {
                    // bei 2 Items wird mitunter sowohl das INSERT als auch das DELETE verwendet, dann ")" Das INSERT hat hier Vorrang!
                    firstItem = data.Items.FirstOrDefault(m => m.DatabaseOperation == NAXDatabase.Enums.DatabaseOperations.INSERT && m.CreationDate == firstItem.CreationDate) ?? firstItem;
                }

                // INSERT then DELETE means the object came and went inside the window, so it is
                // ignored; INSERT followed by anything else is new.
                if (firstItem.DatabaseOperation == NAXDatabase.Enums.DatabaseOperations.INSERT)
                {
                    if (lastItem.DatabaseOperation == NAXDatabase.Enums.DatabaseOperations.DELETE)
                    {
                        answer.IgnoredIds.Add(firstItem.ObjectId);
                    }
                    else
                    {
                        answer.NewObjectIds.Add(firstItem.ObjectId);
                    }
                }
                else if (firstItem.DatabaseOperation == NAXDatabase.Enums.DatabaseOperations.UPDATE)
                {
                    if (lastItem.DatabaseOperation == NAXDatabase.Enums.DatabaseOperations.DELETE)
                    {
                        answer.DeletedObjectIds.Add(firstItem.ObjectId);
                    }
                    else
                    {
                        answer.ModifiedObjectIds.Add(firstItem.ObjectId);
                    }
                }
                else if (firstItem.DatabaseOperation == NAXDatabase.Enums.DatabaseOperations.DELETE)
                {
                    string message = $"Invalid operation on Tabble {tableName}, ObjectId {firstItem.ObjectId}. An operation on an already deleted object is not allowed! Object will not be synchronized!";
                    WriteErrorLogMsg(message, null);
                    answer.IgnoredIds.Add(firstItem.ObjectId);
                }
                else
                {
                    answer.IgnoredIds.Add(firstItem.ObjectId);
                }
            }

            return answer;
        }
    }
}
