/*
 * Writable sync-history repository that inherits the read-only lookups and adds one pruning
 * delete.
 */
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using System;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXDatabase.Interfaces
{
    public interface INovaCloudSyncHistoryRepository : IRepository<NovaCloudSyncHistory>, IReadOnlyNovaCloudSyncHistoryRepository
    {
        /// <summary>
        /// Both olderThan and minToKeep default to 60, and the mandator id here is a Guid rather
        /// than an int.
        /// </summary>
        void DeleteHistoriesOlderThanXDaysButKeepAtLeastN(Guid payMakermandatorId, ObjectType objectType, int olderThan = 60, int minToKeep = 60);
    }
}
