/*
 * Prunes sync history for one mandator. Rows are ordered newest first by SynchStart, the newest
 * minToKeep rows are kept whatever their age, and of the rest only those that started more than
 * olderThan days before now are removed. For example, with 100 rows and both defaults at 60, the
 * 40 oldest rows become candidates, and only those among them with SynchStart earlier than now
 * minus 60 days are deleted.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.DAL.Database;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;

namespace ZalroRix.NovaCloud.NAXDatabase.Persistence
{
    internal class NovaCloudSyncHistoryRepository : ReadOnlyNovaCloudSyncHistoryRepository, INovaCloudSyncHistoryRepository
    {
        internal NovaCloudSyncHistoryRepository(IDatabaseContext dbContext) : base(dbContext)
        {
        }

        internal NovaCloudSyncHistoryRepository(IBaseRepositories baseRepositories) : base(baseRepositories)
        {
        }

        public void DeleteHistoriesOlderThanXDaysButKeepAtLeastN(Guid payMakermandatorId, ObjectType objectType, int olderThan = 60, int minToKeep = 60)
        {
            List<NovaCloudSyncHistory> syncHistories;
            // ObjectType.Unknown means every object type of the mandator is included. Newest
            // runs come first, so the skip below keeps the most recent ones.
            syncHistories = objectType == ObjectType.Unknown
                ? GetQueryable().Where(h => h.PayMakerMandatorId == payMakermandatorId).OrderByDescending(r => r.SynchStart)
                    .ToList()
                : GetQueryable().Where(h => h.PayMakerMandatorId == payMakermandatorId && h.ObjectType == objectType).OrderByDescending(r => r.SynchStart)
                    .ToList();

            // There is nothing to prune when the list has no more rows than minToKeep, for example
            // 60 rows with minToKeep at 60.
            if (!syncHistories.Any() || syncHistories.Count <= minToKeep)
            {
                return;
            }

            syncHistories = syncHistories.Skip(minToKeep).ToList();

            if (!syncHistories.Any())
            {
                return;
            }

            // The cutoff uses local time, and the comparison is strict, so a row that started
            // exactly at the cutoff stays.
            var earlierstSynchStartToKeep = DateTime.Now.AddDays(-1 * olderThan);
            syncHistories = syncHistories.Where(h => h.SynchStart < earlierstSynchStartToKeep).ToList();

            foreach (var h in syncHistories)
            {
                Remove(h);
            }
        }
    }
}
