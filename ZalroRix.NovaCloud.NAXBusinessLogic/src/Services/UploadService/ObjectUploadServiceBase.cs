/*
 * Provides the shared upload flow for one object type and records its outcome in the sync history.
 * The constructor loads the locally changed objects through an abstract method. Upload calls the
 * subclass's UploadImplementation, deletes sync metadata for confirmed objects and updates the
 * history counts and state. After a partial upload it retries once for entries added locally.
 * Subclasses report confirmed ids through UpdateUploadedObjectIds, and UploadedObjectIds is the
 * state that the upload, the retry and the metadata deletion share.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.UploadService;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services.UploadService
{
    internal abstract class ObjectUploadServiceBase<T> : ObjectSyncServiceBase<T>, IObjectUploadServiceBase<T> where T:class
    {
        #region Abstract Methods

        /// <summary>
        /// This is called from this class's constructor, so an override runs before the subclass
        /// constructor body and can rely only on state set by the base constructors.
        /// </summary>
        protected abstract List<T> GetModifiedOrNewObjectsFromDB(ServiceType serviceType);

        /// <summary>
        /// Called after each full or partial success. The shown override deletes metadata only for
        /// ids in UploadedObjectIds.
        /// </summary>
        protected abstract void DeleteMetaDataOfUploadedObjects();

        /// <summary>
        /// Upload treats true as every given entry being confirmed. When it gets false, it uses
        /// UploadedObjectIds to find partial results, so implementations add confirmed ids there.
        /// </summary>
        protected abstract bool UploadImplementation(ITaskInfo taskInfo, List<MergeDto> mergeDtos);

        #endregion

        #region Constructor

        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectUploadServiceBase{T}"/> class.
        /// </summary>
        /// <param name="serviceLocator">The service locator.</param>
        /// <param name="objectType">Type of the object.</param>
        /// <param name="timeStamp">The time stamp.</param>
        /// <param name="forceSyncAllObjects">if set to <c>true</c> [force sync all objects].</param>
        /// <param name="historyService">The history service.</param>
        /// <param name="serviceType">Type of the service.</param>
        protected ObjectUploadServiceBase(IServiceLocator serviceLocator, ObjectType objectType, DateTime timeStamp, bool forceSyncAllObjects, INovaCloudSyncHistoryService historyService, ServiceType serviceType) 
            : base(serviceLocator, objectType, timeStamp, forceSyncAllObjects, historyService, serviceType)
        {
            // Created before the virtual load below so the list exists before any subclass code
            // runs.
            UploadedObjectIds = new List<Guid>();
            ModifiedOrNewObjects = GetModifiedOrNewObjectsFromDB(serviceType);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Gets or sets the modified or new objects.
        /// </summary>
        protected List<T> ModifiedOrNewObjects { get; set; }
        /// <summary>
        /// Holds the ids the cloud confirmed in the current pass. It is cleared before a retry so
        /// it then holds only the retry's confirmations.
        /// </summary>
        protected List<Guid> UploadedObjectIds { get; set; }

        #endregion
        #region IObjectUploadServiceBase<T> Members

        /// <summary>
        /// Uploads the specified task information.
        /// </summary>
        /// <param name="taskInfo">The task information.</param>
        public bool Upload(ITaskInfo taskInfo, List<MergeDto> mergeDtos)
        {
            // Null or empty input returns false without touching the history. NrLocalModifiedRows
            // counts every entry, but only TakeFromLocalDB entries are uploaded, and with none of
            // those the result is also false.
            if (mergeDtos != null && mergeDtos.Any())
            {
                History.NrLocalModifiedRows = mergeDtos.Count;

                if (mergeDtos.Any(m => m.MergeOperation == MergeOperations.TakeFromLocalDB))
                {
                    Stopwatch stopWatch = Stopwatch.StartNew();
                    // The finally block adds the elapsed time to UploadDurationInMs on every exit
                    // from this block, including the retry path and exceptions.
                    try
                    {
                        History.SyncState = SynchronizationStates.UploadToOnlineDBStarted;

                        if (UploadImplementation(taskInfo, mergeDtos))
                        {
                            DeleteMetaDataOfUploadedObjects();
                            History.NrAcceptedModificationsRemoteDB = mergeDtos.Count(m => m.MergeOperation == MergeOperations.TakeFromLocalDB);
                            History.SyncState = SynchronizationStates.UploadToOnlineDBDone;
                            return true;
                        }

                        // Partial success: metadata is deleted for the confirmed ids, the history
                        // is set to an error and the shortfall goes to the retry. For example, 10
                        // entries with 7 confirmed ids gives 3 not uploaded and 7 accepted.
                        if (UploadedObjectIds.Any())
                        {
                            int nrOfObjectsNotUploaded = mergeDtos.Count(m => m.MergeOperation == MergeOperations.TakeFromLocalDB) - UploadedObjectIds.Count();
                            DeleteMetaDataOfUploadedObjects();
                            History.NrAcceptedModificationsRemoteDB = UploadedObjectIds.Count();
                            History.SyncState = SynchronizationStates.UploadToOnlineDBError;
                            History.ErrorMsg = $"{nrOfObjectsNotUploaded} objects could not be uploaded!";
                            return RetryFailedUpload(taskInfo, mergeDtos, nrOfObjectsNotUploaded);
                        }

                        // When nothing was confirmed, no metadata is deleted and SyncState stays
                        // at UploadToOnlineDBStarted. A message that was already set is kept.
                        if (string.IsNullOrEmpty(History.ErrorMsg))
                        {
                            History.ErrorMsg = "Upload failed";
                        }
                    }
                    finally
                    {
                        stopWatch.Stop();

                        History.UploadDurationInMs += (int)stopWatch.ElapsedMilliseconds;
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Retries only unconfirmed TakeFromLocalDB entries whose ChangeType is AddedLocalDB, and
        /// changes them in place to AddedOrModifiedLocalDB. Other unconfirmed entries are not
        /// retried. If none qualify, the result is false and the error state set by Upload remains.
        /// </summary>
        private bool RetryFailedUpload(ITaskInfo taskInfo, List<MergeDto> mergeDtos, int nrOfExpectedUploadedObjects)
        {
            var failedMergeDtos = new List<MergeDto>();
            var uploadedIds = new HashSet<Guid>(UploadedObjectIds);

            foreach (MergeDto mergeDto in mergeDtos)
            {
                if (!uploadedIds.Contains(mergeDto.Id) && mergeDto.MergeOperation == MergeOperations.TakeFromLocalDB &&
                    mergeDto.ChangeType == ChangeTypes.AddedLocalDB)
                {
                    mergeDto.ChangeType = ChangeTypes.AddedOrModifiedLocalDB;
                    failedMergeDtos.Add(mergeDto);
                }
            }

            if (failedMergeDtos.Any())
            {
                // Cleared so the counts below reflect only the retry's confirmations.
                UploadedObjectIds.Clear();

                if (UploadImplementation(taskInfo, failedMergeDtos))
                {
                    // nrOfExpectedUploadedObjects can exceed the number of retried entries when
                    // some failures were not AddedLocalDB, so a successful retry can still leave
                    // objects missing. For example, 3 expected with 2 retried and confirmed gives
                    // 1 not uploaded, an error state and false.
                    int nrOfObjectsNotUploaded = nrOfExpectedUploadedObjects - UploadedObjectIds.Count();
                    DeleteMetaDataOfUploadedObjects();
                    History.NrAcceptedModificationsRemoteDB += UploadedObjectIds.Count();
                    History.SyncState = (nrOfObjectsNotUploaded == 0) ? SynchronizationStates.UploadToOnlineDBDone : SynchronizationStates.UploadToOnlineDBError;
                    if (nrOfObjectsNotUploaded > 0)
                    {
                        History.ErrorMsg = $"{nrOfObjectsNotUploaded} objects could not be uploaded!";
                    }
                    else
                    {
                        History.ErrorMsg = string.Empty;
                    }

                    return nrOfObjectsNotUploaded == 0;
                }

                // A retry that fails in part still deletes metadata for its confirmed ids and adds
                // their count. SyncState stays at UploadToOnlineDBError as set by Upload, and the
                // result is false.
                if (UploadedObjectIds.Any())
                {
                    DeleteMetaDataOfUploadedObjects();
                    History.NrAcceptedModificationsRemoteDB += UploadedObjectIds.Count();
                    int nrOfObjectsNotUploaded = nrOfExpectedUploadedObjects - UploadedObjectIds.Count();
                    if (nrOfObjectsNotUploaded > 0)
                    {
                        History.ErrorMsg = $"{nrOfObjectsNotUploaded} objects could not be uploaded!";
                    }
                }

            }

            return false;
        }
        #endregion

        /// <summary>
        /// Appends the non-empty MakerId values of the confirmations. Distinct removes duplicates
        /// only within this batch, not against ids already in the list.
        /// </summary>
        protected void UpdateUploadedObjectIds(List<SynchronizationConfirmationDTO> confirmationDtos)
        {
            if (confirmationDtos != null && confirmationDtos.Any(c => c.MakerId != Guid.Empty))
            {
                UploadedObjectIds.AddRange(confirmationDtos.Where(c => c.MakerId != Guid.Empty).Select(c => c.MakerId).Distinct().ToList());
            }
        }
    }
}
