/*
 * Logs one synchronization run for an object type and mandator. It records the run state, row
 * counts before the sync, numbers of modified and accepted rows on each side, upload and download
 * durations in milliseconds, the start time and an error message. The three-argument constructor
 * prepares a fresh run, and the parameterless one leaves every value at its default.
 */
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;

namespace ZalroRix.NovaCloud.NAXDatabase.Entities
{
    public class NovaCloudSyncHistory : EntityBase<NovaCloudSyncHistory>
    {
        /// <summary>
        /// Chains to the parameterless constructor, then assigns a new random Guid as Id. It sets
        /// the state to Initial, all counters and durations to 0, SynchStart to the local time now
        /// and ErrorMsg to an empty string instead of null.
        /// </summary>
        public NovaCloudSyncHistory(ObjectType objectType, Int32 oldMandatorId, Guid payMakermandatorId) : this()
        {
            base.Id = Guid.NewGuid();
            ObjectType = objectType;
            PayMakerOldMandatorId = oldMandatorId;
            PayMakerMandatorId = payMakermandatorId;
            SyncState = SynchronizationStates.Initial;
            TotalNrLocalRowsBeforeSync = 0;
            TotalNrRemoteRowsBeforeSync = 0;
            NrLocalModifiedRows = 0;
            NrRemodeModifiedRows = 0;
            NrAcceptedModificationsLocalDB = 0;
            NrAcceptedModificationsRemoteDB = 0;
            UploadDurationInMs = 0;
            DownloadDurationInMs = 0;
            SynchStart = DateTime.Now;
            ErrorMsg = string.Empty;
        }

        /// <summary>
        /// Assigns nothing. An instance built this way keeps Id as whatever the base class leaves
        /// it, SynchStart as DateTime.MinValue and ErrorMsg as null.
        /// </summary>
        public NovaCloudSyncHistory() { }

        public Guid PayMakerMandatorId { get; set; }

        public int PayMakerOldMandatorId { get; set; }

        public ObjectType ObjectType { get; set; }

        public SynchronizationStates SyncState { get; set; }

        public int TotalNrLocalRowsBeforeSync { get; set; }

        public int TotalNrRemoteRowsBeforeSync { get; set; }

        public int NrLocalModifiedRows { get; set; }

        public int NrRemodeModifiedRows { get; set; }

        public int NrAcceptedModificationsLocalDB { get; set; }

        public int NrAcceptedModificationsRemoteDB { get; set; }

        public int UploadDurationInMs { get; set; }

        public int DownloadDurationInMs { get; set; }

        public DateTime SynchStart { get; set; }

        public string ErrorMsg { get; set; }
    }
}
