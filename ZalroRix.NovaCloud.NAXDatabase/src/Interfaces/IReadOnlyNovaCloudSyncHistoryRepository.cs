using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;

namespace ZalroRix.NovaCloud.NAXDatabase.Interfaces
{
    /// <summary>
    /// Read only repository
    /// </summary>
    public interface IReadOnlyNovaCloudSyncHistoryRepository : IReadOnlyRepository<NovaCloudSyncHistory>
    {
        /// <summary>
        /// Queries the latest history item for given object and state by CompletedAt time
        /// </summary>
        /// <returns>Null if none exists</returns>
        NovaCloudSyncHistory FindTheMostRecentHistory(Guid payMakermandatorId, ObjectType objectType, SynchronizationStates syncState);

        /// <summary>
        /// Queries for last downloadtimestamp of user- and groups of NAXUser objects
        /// </summary>
        DateTime? FindTheLastCompleteAcceptedRemoteChanges(Guid payMakermandatorId, ObjectType objectType, SynchronizationStates syncState = SynchronizationStates.DownFinished);
    }
}
