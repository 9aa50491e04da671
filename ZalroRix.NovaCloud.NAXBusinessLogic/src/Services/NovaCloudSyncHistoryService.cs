/*
 * Collects one sync-history record per object type during a synchronization run and writes the
 * worthwhile ones to the database in one unit of work. Get creates a record the first time a type
 * is asked for and returns that same instance afterwards, so callers update counters and states on
 * a shared object. UpdateSynStateAndSave has to run after those updates. It stamps each kept
 * record with one timestamp, saves the records, then prunes older histories for the mandator, and
 * the Saved flag limits this to one run per instance.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using Sellaza.Welletro.SystemAccess.Service.ServiceContracts;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    internal class NovaCloudSyncHistoryService : ServiceBase, INovaCloudSyncHistoryService
    {
        /// <summary>
        /// Passed as the age limit and the minimum count to the repository pruning call in
        /// UpdateSynStateAndSave.
        /// </summary>
        private const int OLD_HISTORY_AGE_IN_DAYS = 60;
        private const int MIN_NR_HISTORIES_TO_KEEP = 120;

        /// <summary>
        /// In-progress records keyed by object type, so one run never holds two records for the
        /// same type.
        /// </summary>
        private Dictionary<Sellaza.Welletro.MakerConnector.Service.DataContracts.ObjectType, NovaCloudSyncHistory> HistoriesByObjectType { get; set; }
        /// <summary>
        /// Set once the new records are saved; after that UpdateSynStateAndSave skips all work and
        /// returns true.
        /// </summary>
        private bool Saved { get; set; }

        internal NovaCloudSyncHistoryService(IServiceLocator serviceLocator) : base(serviceLocator)
        {
            this.HistoriesByObjectType = new Dictionary<Sellaza.Welletro.MakerConnector.Service.DataContracts.ObjectType, NovaCloudSyncHistory>();
            this.Saved = false;
        }

        public NovaCloudSyncHistory Get(Sellaza.Welletro.MakerConnector.Service.DataContracts.ObjectType objectType)
        {
            NovaCloudSyncHistory history = null;
            if (this.HistoriesByObjectType.TryGetValue(objectType, out history))
            {
                return history;
            }

            // The first request for a type builds a record with zero counters and the Undefined
            // state. GetCurrentMandatorId queries the database here, so this path can throw while
            // the cached path cannot. SynchStart is later replaced by the save timestamp.
            history = new NovaCloudSyncHistory()
            {
                Id = Guid.NewGuid(),
                PayMakerOldMandatorId = UserContext.Instance.CurrentMandatorId,
                PayMakerMandatorId = this.GetCurrentMandatorId(UserContext.Instance.CurrentMandatorId),
                ObjectType = objectType,
                SyncState = SynchronizationStates.Undefined,
                TotalNrLocalRowsBeforeSync = 0,
                TotalNrRemoteRowsBeforeSync = 0,
                NrLocalModifiedRows = 0,
                NrRemodeModifiedRows = 0,
                NrAcceptedModificationsLocalDB = 0,
                NrAcceptedModificationsRemoteDB = 0,
                UploadDurationInMs = 0,
                DownloadDurationInMs = 0,
                SynchStart = DateTime.Now,               
                ErrorMsg = string.Empty
            };

            this.HistoriesByObjectType[objectType] = history;

            return history;
        }

       

        /// <summary>
        /// Returns true whenever it does not throw, including when nothing qualified or the records
        /// were already saved.
        /// </summary>
        public bool UpdateSynStateAndSave(DateTime timestamp)
        {
            if (!this.Saved)
            {
                if (this.HistoriesByObjectType.Any())
                {
                    try
                    {
                        // A record is kept if remote rows were modified, or if its state is not
                        // Undefined and local rows were modified; e.g. state Undefined with 5
                        // local and 0 remote modifications is dropped.
                        var historiesToSave = 
                            this.HistoriesByObjectType.Values
                                                      .Where(h => (h.SyncState != SynchronizationStates.Undefined && h.NrLocalModifiedRows > 0) || h.NrRemodeModifiedRows > 0)
                                                      .ToList();

                        if ((historiesToSave != null) && historiesToSave.Any())
                        {
                            using (var uow = UnitOfWork)
                            {
                                foreach (var history in historiesToSave)
                                {
                                    if (history.SyncState == SynchronizationStates.PartialSuccess)
                                    {
                                        //>= 1 object types had errors but others did not...
                                        history.SyncState = SynchronizationStates.PartialSuccessAndStateUpdated;
                                    }

                                    history.SynchStart = timestamp;
                                    uow.NovaCloudSyncHistories.Add(history);
                                }

                                uow.Save();
                                // Set right after the first save, so if pruning below throws, a
                                // later call will not add the same records again.
                                this.Saved = true;
                                //Delete all older than 60 days but keep at least 120 ones...
                                uow.NovaCloudSyncHistories.DeleteHistoriesOlderThanXDaysButKeepAtLeastN(historiesToSave.First().PayMakerMandatorId, Sellaza.Welletro.MakerConnector.Service.DataContracts.ObjectType.None, NovaCloudSyncHistoryService.OLD_HISTORY_AGE_IN_DAYS, NovaCloudSyncHistoryService.MIN_NR_HISTORIES_TO_KEEP);
                                // Commits the pruning, which is scoped to the mandator of the
                                // first saved record.
                                uow.Save();
                            }
                        }
                    }
                    catch (Exception e)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, $"NovaCloudSyncHistoryService.Save({timestamp}) failed", e);
                        throw;
                    }
                }
            }

            return true;
        }

        /// <summary>
        /// Maps the integer mandator number from the user context to that mandator row's Guid; a
        /// missing row raises an exception instead of yielding an empty Guid.
        /// </summary>
        private Guid GetCurrentMandatorId(int mandatorId)
        {
            using (var reader = this.ReadOnlyRepos)
            {
                var mandator = reader.Mandators.FindFirstOrDefault(m => m.MandatorId == mandatorId);
                if (mandator != null)
                {
                    return mandator.Id;
                }
            }

            throw new Exception(string.Format("Invalid database state, could not find a mandator with MandatorId == {0}", mandatorId));
        }
    }
}
