/*
 * Downloads user records from a cloud synchronization service, matches them against locally
 * modified users, and applies the chosen merge results to the local database.
 * DownloadImplementation stores the fetched UserDTO list in DownloadedObjects. CreateMergeDtos
 * pairs each entry with a local user, looked up by maker id and then by Nova id, and picks a
 * change type and merge operation. ApplyChangesToLocalDBImplementation writes the changes in one
 * transaction and adds maker/Nova id pairs to ProcessedIds. ComfirmDownloadsImplementation sends
 * those pairs back, so it only has something to confirm once the apply step has run.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.DownloadService;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services.DownloadService
{
    internal class NovaUserDownloadService : ObjectDownloadServiceBase<NovaUser>, INovaUserDownloadService
    {
        internal NovaUserDownloadService(ZalroRix.Shared.Core.IServiceLocator serviceLocator, DateTime timeStamp, bool forceSyncAllObjects, INovaCloudSyncHistoryService historyService, ServiceType serviceType) : base(serviceLocator, ObjectType.NovaUser, timeStamp, forceSyncAllObjects, historyService, serviceType) { }

        /// <summary>
        /// Builds two lists while walking the merge entries: ids whose sync metadata rows are
        /// deleted at the end, and confirmation pairs. It returns true whenever no exception
        /// escapes.
        /// </summary>
        protected override bool ApplyChangesToLocalDBImplementation(List<MergeDto> mergeDtos)
        {
            List<Guid> deletedIds = new List<Guid>();
            List<SynchronizationConfirmationDTO> confirmedIds = new List<SynchronizationConfirmationDTO>();
            using (INaxUnitOfWork unitOfWork = UnitOfWork)
            {
                unitOfWork.BeginTransaction();
                INovaUserRepository repository = unitOfWork.NovaUsers;
                // The list built here holds every TakeFromRemoteDB id, not only those of
                // deletions.
                if (mergeDtos.Any(d => d.MergeOperation == MergeOperations.TakeFromRemoteDB))
                {
                    List<Guid> deletedIdList = mergeDtos.Where(d => d.MergeOperation == MergeOperations.TakeFromRemoteDB).Select(m => m.Id).ToList();
                    repository.Get(deletedIdList); // to load in cache
                }
                // Only KeepLocalDB and TakeFromRemoteDB entries are visited, so entries with any
                // other operation are neither changed nor confirmed.
                foreach (MergeDto mergeDto in mergeDtos.Where(d => d.MergeOperation == MergeOperations.KeepLocalDB || d.MergeOperation == MergeOperations.TakeFromRemoteDB))
                {
                    NovaUser cloudObject = mergeDto.CloudObject as NovaUser;
                    NovaUser localObject = mergeDto.LocalObject as NovaUser;
                    if (cloudObject == null && localObject == null)
                    {
                        continue;
                    }
                    // The Nova id comes from the cloud copy when it is set and from the local copy
                    // otherwise. For example, if the cloud NovaUserId is empty and the local one
                    // is X, X is used. Entries with no Nova id on either side are skipped and are
                    // not confirmed.
                    Guid objId = (cloudObject != null && cloudObject.NovaUserId != Guid.Empty) ? cloudObject.NovaUserId : localObject != null ? localObject.NovaUserId : Guid.Empty;
                    if (objId == Guid.Empty)
                    {
                        continue;
                    }
                    // The confirmation pair is added before the operation is examined, so locally
                    // kept entries are confirmed too.
                    Guid localObjId = localObject != null ? localObject.Id : cloudObject != null ? cloudObject.Id : Guid.Empty;
                    confirmedIds.Add(new SynchronizationConfirmationDTO { MakerId = localObjId, NovaId = objId });
                    if (mergeDto.MergeOperation == MergeOperations.KeepLocalDB) // Keep locally modified object.
                    {
                        continue;
                    }
                    if (mergeDto.MergeOperation == MergeOperations.TakeFromRemoteDB)
                    {
                        // When the record is gone on both sides there is no row to delete, so only
                        // its metadata is cleared, by the merge entry's maker id.
                        if (mergeDto.ChangeType == ChangeTypes.DeletedInLocalAndRemoteDB)
                        {
                            deletedIds.Add(mergeDto.Id);
                            continue;
                        }
                        if (mergeDto.ChangeType == ChangeTypes.DeletedRemoteDB || mergeDto.ChangeType == ChangeTypes.ConflictDeletedInRemoteDB)
                        {
                            // A remote deletion removes the local row only when a local id is
                            // known. Its metadata goes with it.
                            if (localObjId != Guid.Empty)
                            {
                                repository.Delete(localObjId);
                                deletedIds.Add(localObjId);
                            }
                            continue;
                        }
                        if (localObject != null && cloudObject != null)
                        {
                            // When both copies exist, the cloud values are copied onto the tracked
                            // local entity, and that entity is updated in place. Its sync metadata
                            // is cleared as well.
                            deletedIds.Add(localObject.Id);
                            cloudObject.CopyPropertiesTo(localObject, true);
                            repository.Update(localObject);
                            continue;
                        }
                        if (cloudObject != null)
                        {
                            if (mergeDto.ChangeType == ChangeTypes.ConflictDeletedInLocalDB)  //deleted locally and created in Cloud
                            {
                                deletedIds.Add(cloudObject.Id);
                            }
                            // With no local copy, the mapped cloud object is written through
                            // AddOrUpdate.
                            repository.AddOrUpdate(cloudObject);
                            continue;
                        }
                    }
                }
                // The metadata deletion runs in the same transaction as the repository changes,
                // and before Save and commit.
                if (deletedIds.Any())
                {
                    unitOfWork.NovaCloudSynMetas.DeleteByObjectIds(SyncTableNames.NovaUser, deletedIds);
                }
                unitOfWork.Save();
                unitOfWork.CommitTransaction();
            }
            // ProcessedIds grows only after the commit, so an exception inside the transaction
            // leaves it unchanged.
            ProcessedIds.AddRange(confirmedIds);
            return true;
        }

        /// <summary>
        /// The error-code count is taken before the call, so a failure writes to History.ErrorMsg
        /// only when the call added a new code, and then it uses the latest one. Otherwise it
        /// returns the confirmation service's own result.
        /// </summary>
        protected override bool ComfirmDownloadsImplementation(Shared.GUI.Forms.ITaskInfo taskInfo)
        {
            int numBeforeCalling = ErrorCodes.Count;
            try
            {
                var cloudUsersSynchronizationService = ServiceLocator.Resolve<ICloudUsersSynchronizationService>();
                return cloudUsersSynchronizationService.ConfirmDownload(taskInfo, NovaMandator.PayMakerMandatorId, RangeStartUtc, RemoteTimeStampUtc, ProcessedIds);
            }
            catch (Exception e)
            {
                Shared.Core.Log.LogManager.Instance.WriteLogMsg(Shared.Core.Log.LogManager.LogLevel.Error, Shared.Core.Log.LogManager.LogType.Trace, e);
                if (ErrorCodes.Count > numBeforeCalling)
                {
                    History.ErrorMsg = ErrorCodes[ErrorCodes.Count - 1].ToString();
                }
                return false;
            }
        }

        /// <summary>
        /// ForceSyncAllObjects switches the request to DownloadUnconditionally. On an exception,
        /// DownloadedObjects keeps its earlier value, which starts as null, and false is returned.
        /// </summary>
        protected override bool DownloadImplementation(Shared.GUI.Forms.ITaskInfo taskInfo)
        {
            int numBeforeCalling = ErrorCodes.Count;
            try
            {
                var cloudUsersSynchronizationService = ServiceLocator.Resolve<ICloudUsersSynchronizationService>();
                DownloadedObjects = cloudUsersSynchronizationService.Download(taskInfo, NovaMandator.PayMakerMandatorId,
                    ForceSyncAllObjects ? SynchronizationOptionCode.DownloadUnconditionally : SynchronizationOptionCode.Default, RangeStartUtc, RemoteTimeStampUtc);
                return true;
            }
            catch (Exception e)
            {
                Shared.Core.Log.LogManager.Instance.WriteLogMsg(Shared.Core.Log.LogManager.LogLevel.Error, Shared.Core.Log.LogManager.LogType.Trace, e);
                if (ErrorCodes.Count > numBeforeCalling)
                {
                    History.ErrorMsg = ErrorCodes[ErrorCodes.Count - 1].ToString();
                }
                return false;
            }
        }

        /// <summary>
        /// Holds the result of the last successful download. CreateMergeDtos turns it into merge
        /// entries.
        /// </summary>
        private List<UserDTO> DownloadedObjects { get; set; }

        /// <summary>
        /// Returns an empty list when nothing was downloaded. Otherwise it yields one entry per
        /// downloaded user that maps to a NovaUser and is not dropped as a double deletion.
        /// </summary>
        protected override List<MergeDto> CreateMergeDtos()
        {
            List<MergeDto> retObjects = new List<MergeDto>();
            if (DownloadedObjects != null && DownloadedObjects.Any())
            {
                HashSet<Guid> conflictDeletedInLocalRepositoryIds = new HashSet<Guid>();
                // The set is passed in empty and read later to recognise users deleted locally
                // that the cloud still reports.
                var locallyModifiedObjectsByIds = ToDictionary(GetModifiedOrNewNovaUsersFromLocalDB(ForceSyncAllObjects, conflictDeletedInLocalRepositoryIds));
                var locallyModifiedObjectsByNovaUserIds = ToObjectsByNovaUserId(locallyModifiedObjectsByIds);
                foreach (UserDTO cloudObject in DownloadedObjects)
                {
                    NovaUser localObject = TryGetLocallyModifiedObject(cloudObject, locallyModifiedObjectsByIds, locallyModifiedObjectsByNovaUserIds);
                    NovaUser cloudObj = ObjectMapper.ToNovaUser(cloudObject);
                    // Entries that ObjectMapper cannot turn into a NovaUser are left out entirely.
                    if (cloudObj != null)
                    {
                        string displayText = cloudObject.NovaUserName;
                        Guid novaId = cloudObject.NovaId;
                        ChangeTypes changeType = cloudObject.Operation.ToChangeTypes();
                        if (localObject != null)
                        {
                            // With a local match, a remote delete becomes
                            // ConflictDeletedInRemoteDB. A real operation with equal properties
                            // becomes Identical when forced and otherwise keeps the remote change
                            // type. Anything else, including Operation None, is a Conflict. For
                            // example, Operation None with identical data still yields Conflict.
                            changeType = changeType == ChangeTypes.DeletedRemoteDB ? ChangeTypes.ConflictDeletedInRemoteDB :
                                ((cloudObject.Operation != DatabaseOperationType.None && cloudObj.HaveSameProperties(localObject)) ? (ForceSyncAllObjects ? ChangeTypes.Identical : changeType) : ChangeTypes.Conflict);
                            // Missing name or Nova id on the cloud side is filled in from the
                            // local copy for display and for the entry.
                            if (string.IsNullOrEmpty(displayText))
                            {
                                displayText = localObject.NovaUserName;
                            }
                            if (novaId == Guid.Empty)
                            {
                                novaId = localObject.NovaUserId;
                            }
                        }
                        else if (conflictDeletedInLocalRepositoryIds.Contains(cloudObj.Id))
                        {
                            // A user deleted locally whose cloud record is also deleted is dropped
                            // without an entry. Any other cloud change becomes
                            // ConflictDeletedInLocalDB.
                            if (changeType == ChangeTypes.DeletedRemoteDB)
                            {
                                continue;
                            }
                            changeType = ChangeTypes.ConflictDeletedInLocalDB;
                        }
                        // Id is the DTO's maker id, which the apply step uses for preloading and
                        // for double-deletion metadata. Differences are computed only for a
                        // Conflict that has a local copy.
                        MergeDto dto = new MergeDto
                        {
                            CloudObject = cloudObj,
                            LocalObject = localObject,
                            Id = cloudObject.MakerId,
                            NovaId = novaId,
                            DisplayText = !string.IsNullOrEmpty(displayText) ? displayText : string.Empty,
                            ObjectType = ObjectType,
                            ChangeType = changeType,
                            MergeOperation = changeType.ToDownloadMergeOperation(),
                            Differences = changeType == ChangeTypes.Conflict && localObject != null ? localObject.GetDifferences(cloudObj) : null
                        };
                        retObjects.Add(dto);
                    }
                }
            }
            return retObjects;
        }

        /// <summary>
        /// Looks up by maker id first and falls back to the Nova id only when the DTO carries a
        /// non-empty one. It returns null when neither lookup matches.
        /// </summary>
        private NovaUser TryGetLocallyModifiedObject(UserDTO user, Dictionary<Guid, NovaUser> locallyModifiedObjectsByIds, Dictionary<Guid, NovaUser> locallyModifiedObjectsByNovaUserIds)
        {
            NovaUser localObject = null;
            if (!locallyModifiedObjectsByIds.TryGetValue(user.MakerId, out localObject))
            {
                if (user.NovaId != Guid.Empty)
                {
                    locallyModifiedObjectsByNovaUserIds.TryGetValue(user.NovaId, out localObject);
                }
            }
            return localObject;
        }

        /// <summary>
        /// Re-keys the local users by NovaUserId. Users without a Nova id are left out, so the
        /// fallback lookup can never match them. ToDictionary throws if two remaining users share a
        /// NovaUserId.
        /// </summary>
        private Dictionary<Guid, NovaUser> ToObjectsByNovaUserId(Dictionary<Guid, NovaUser> dic)
        {
            if (dic != null && dic.Any())
            {
                var nonNullNovaUsers = dic.Values.ToList().Where(nu => nu.NovaUserId != Guid.Empty).ToList();
                return nonNullNovaUsers.ToDictionary(k => k.NovaUserId, k => k);
            }
            return new Dictionary<Guid, NovaUser>();
        }
    }
}
