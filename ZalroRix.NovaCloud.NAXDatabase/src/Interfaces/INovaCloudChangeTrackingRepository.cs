using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;
using System.Collections.Generic;

namespace ZalroRix.NovaCloud.NAXDatabase.Interfaces
{
    /// <summary>
    /// Adds delete operations to the change-tracking queries; every delete is scoped to one sync
    /// table.
    /// </summary>
    public interface INovaCloudChangeTrackingRepository : IRepository<NovaCloudChangeTracking>, IReadOnlyNovaCloudChangeTrackingRepository
    {
        /// <summary>
        /// Delete all <see cref="NovaCloudChangeTracking"/> which <see cref="NovaCloudChangeTracking.CreationDateUtc"/>
        /// in range.
        /// </summary>
        /// <param name="tableName">Name of the table in question, search in it's CreationDate for range</param>
        /// <param name="rangeStartLocalTime">given in Local Time</param>
        /// <param name="rangeEndLocalTime">given in Local Time</param>
        /// <param name="mandatorId">optional</param>
        /// <param name="serviceType">required in case of <see cref="SyncTableNames.NovaUserPermission"/> or <see cref="SyncTableNames.NovaUser"/></param>
        int DeleteByCreationRange(SyncTableNames tableName, DateTime rangeStartLocalTime, DateTime rangeEndLocalTime, int mandatorId = -1, ServiceType serviceType = ServiceType.None);

        /// <summary>
        /// Delete all <see cref="NovaCloudChangeTracking"/> with <see cref="NovaCloudChangeTracking.ObjectId"/>
        /// in array.
        /// </summary>
        /// <param name="tableName">Name of the table in question, search in it's CreationDate for range</param>
        /// <param name="objectIds">to Lookup</param>
        /// <param name="mandatorId">optional</param>
        /// <param name="serviceType">required in case of <see cref="SyncTableNames.NovaUserPermission"/> or <see cref="SyncTableNames.NovaUser"/></param>
        int DeleteByObjectIds(SyncTableNames tableName, IEnumerable<Guid> objectIds, int mandatorId = -1, ServiceType serviceType = ServiceType.None);

        /// <summary>
        /// Removes every entry of the table for this mandator; serviceType narrows it the same way
        /// as in the other deletes.
        /// </summary>
        void DeleteByPayMakerMandatorId(SyncTableNames tableName, int payMakerMandatorId, ServiceType serviceType = ServiceType.None);

        /// <summary>
        /// Only entries whose AdditionalField1 is one of the given values are removed, within that
        /// mandator.
        /// </summary>
        void DeleteByMandatorIdAndAdditionalField1(SyncTableNames tableName, int payMakerMandatorId, IEnumerable<string> additionalField1, ServiceType serviceType = ServiceType.None);
    }
}
