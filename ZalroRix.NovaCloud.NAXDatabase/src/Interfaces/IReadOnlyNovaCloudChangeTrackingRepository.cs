using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;
using System.Collections.Generic;

namespace ZalroRix.NovaCloud.NAXDatabase.Interfaces
{
    /// <summary>
    /// Read only repository
    /// </summary>
    public interface IReadOnlyNovaCloudChangeTrackingRepository : IReadOnlyRepository<NovaCloudChangeTracking>
    {
        /// <summary>
        /// Finds all <see cref="NovaCloudChangeTracking"/> items with smaller <see cref="NovaCloudChangeTracking.CreationDateUtc"/>
        /// </summary>
        List<NovaCloudChangeTracking> FindByCreatedBefore(SyncTableNames tableName, DateTime localTime, ServiceType serviceType = ServiceType.None, int mandatorId = -1);

        /// <summary>
        /// Finds all <see cref="NovaCloudChangeTracking"/> items with bigger <see cref="NovaCloudChangeTracking.CreationDateUtc"/>
        /// </summary>
        List<NovaCloudChangeTracking> FindByCreatedAfter(SyncTableNames tableName, DateTime localTime, ServiceType serviceType = ServiceType.None, int mandatorId = -1);

        /// <summary>
        /// mandatorId -1 is the default, the same value the delete methods give to their optional
        /// mandator.
        /// </summary>
        List<NovaCloudChangeTracking> FindByTableName(SyncTableNames tableName, ServiceType serviceType = ServiceType.None, int mandatorId = -1);

        /// <summary>
        /// Returns a local time, although the entries are stored with UTC creation dates.
        /// </summary>
        DateTime GetMaxCreationLocalDate(SyncTableNames tableName, ServiceType serviceType = ServiceType.None, int mandatorId = -1);

        /// <summary>
        /// Helper function to get all <see cref="NovaCloudChangeTracking"/> items by their obejectIds
        /// </summary>
        IEnumerable<NovaCloudChangeTracking> GetByObjectIds(SyncTableNames tableName, DatabaseOperations dbOpeartion, IEnumerable<Guid> objectIds, ServiceType serviceType = ServiceType.None);
    }
}
