/*
 * Read-only queries over sync history. Each filters by mandator, object type and sync state and
 * resolves to the single row with the latest SynchStart. One method returns that row itself. The
 * other also requires the remote modified row count to equal the accepted count and returns only
 * the start time.
 */
using System;
using System.Linq;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    internal class ReadOnlyNovaCloudSyncHistoryRepository : Repository<NovaCloudSyncHistory>, IReadOnlyNovaCloudSyncHistoryRepository
    {
        internal ReadOnlyNovaCloudSyncHistoryRepository(IDatabaseContext dbContext) : base(dbContext, true)
        {
        }

        internal ReadOnlyNovaCloudSyncHistoryRepository(IBaseRepositories readOnly) : base(readOnly)
        {
        }

        /// <summary>
        /// Returns null when no run matches, for example when every matching run accepted fewer
        /// rows than were modified remotely.
        /// </summary>
        public DateTime? FindTheLastCompleteAcceptedRemoteChanges(Guid payMakermandatorId, ObjectType objectType, SynchronizationStates syncState = SynchronizationStates.DownFinished)
        {
            var history = GetQueryable()
                .Where(h => h.PayMakerMandatorId == payMakermandatorId && h.ObjectType == objectType && h.SyncState == syncState && h.NrRemodeModifiedRows == h.NrAcceptedModificationsRemoteDB)
                .OrderByDescending(r => r.SynchStart)
                .FirstOrDefault();
            return history?.SynchStart;
        }

        public NovaCloudSyncHistory FindTheMostRecentHistory(Guid payMakermandatorId, ObjectType objectType, SynchronizationStates syncState)
        {
            // Returns null when nothing matches. Unlike the method above, it does not compare the
            // row counts.
            return GetQueryable()
                .Where(h => h.PayMakerMandatorId == payMakermandatorId && h.ObjectType == objectType && h.SyncState == syncState)
                .OrderByDescending(r => r.SynchStart)
                .FirstOrDefault();
        }
    }
}
