/*
 * Downloads permission records for Nova users from the cloud and pairs each one with any locally
 * modified permission. It then writes the chosen outcome back to the local database.
 * DownloadImplementation fills DownloadedObjects, and CreateMergeDtos turns those records plus the
 * local changes into MergeDtos carrying a change type and merge operation.
 * ApplyChangesToLocalDBImplementation applies the entries in one transaction and collects
 * confirmations in ProcessedIds, which ComfirmDownloadsImplementation sends back. CreateMergeDtos
 * returns an empty list until a download has succeeded.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.DownloadService;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.NovaCloud.NAXDatabase.Extensions;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Implementation;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services.DownloadService
{
    class NovaUserPermissionDownloadService : ObjectDownloadServiceBase<NovaUserPermission>, INovaUserPermissionDownloadService
    {
        internal NovaUserPermissionDownloadService(IServiceLocator serviceLocator, DateTime timeStamp, bool forceSyncAllObjects, INovaCloudSyncHistoryService historyService, ServiceType serviceType)
            : base(serviceLocator, ObjectType.PermissionDTO, timeStamp, forceSyncAllObjects, historyService, serviceType)
        {

        }

        protected override List<ChangeTrackingMetaDto> GetSyncMetaDtos(ServiceType serviceType = default(ServiceType))
        {
            return base.GetSyncMetaDtos(ServiceType);
        }

        /// <summary>
        /// Collects the distinct non-empty Nova user ids from the downloaded records and the local
        /// changes, so user names can be fetched in one call. A null source is skipped, and the set
        /// drops duplicates.
        /// </summary>
        private List<Guid> GetNovaUserIds(Dictionary<Guid, NovaUserPermission> locallyModifiedObjectsByIds)
        {
            HashSet<Guid> novaUserIds = new HashSet<Guid>();

            if (DownloadedObjects != null)
            {
                if (DownloadedObjects.Any(r => r.NovaUserId != Guid.Empty))
                {
                    DownloadedObjects.Where(r => r.NovaUserId != Guid.Empty).Select(p => p.NovaUserId).ForEach(id => novaUserIds.Add((Guid)id));
                }
            }
            if (locallyModifiedObjectsByIds != null)
            {
                if (locallyModifiedObjectsByIds.Any(kvp => kvp.Value.NovaUserId != Guid.Empty))
                {
                    locallyModifiedObjectsByIds.Where(kvp => kvp.Value.NovaUserId != Guid.Empty).Select(kvp => kvp.Value.NovaUserId).ForEach(id => novaUserIds.Add((Guid)id));
                }
            }

            return novaUserIds.ToList();
        }

        /// <summary>
        /// Looks up the local counterpart by MakerId first, then by NovaUserId if that misses and
        /// the record has a user id. A null result means there is no local change to merge against.
        /// </summary>
        private NovaUserPermission TryGetLocallyModifiedObject(PermissionDTO permission, Dictionary<Guid, NovaUserPermission> locallyModifiedObjectsByIds, Dictionary<Guid, NovaUserPermission> locallyModifiedObjectsByNovaUserIds)
        {
            NovaUserPermission locallyModifiedObject = null;

            if (!locallyModifiedObjectsByIds.TryGetValue(permission.MakerId, out locallyModifiedObject))
            {
                if (permission.NovaUserId != Guid.Empty)
                {
                    locallyModifiedObjectsByNovaUserIds.TryGetValue(permission.NovaUserId, out locallyModifiedObject);
                }
            }

            return locallyModifiedObject;
        }

        /// <summary>
        /// Null until DownloadImplementation succeeds; read by GetNovaUserIds and CreateMergeDtos.
        /// </summary>
        private List<PermissionDTO> DownloadedObjects { get; set; }

        /// <summary>
        /// Re-keys the local changes by NovaUserId for the fallback lookup. ToDictionary throws if
        /// two local permissions share a NovaUserId, including two with an empty id. Null or empty
        /// input gives an empty dictionary.
        /// </summary>
        private Dictionary<Guid, NovaUserPermission> ToObjectsByNovaUserId(Dictionary<Guid, NovaUserPermission> dic)
        {
            if ((dic != null) && dic.Any())
            {
                return dic.Values.ToList().ToDictionary(k => k.NovaUserId, k => k);
            }

            return new Dictionary<Guid, NovaUserPermission>();
        }

        /// <summary>
        /// Each entry with a non-empty id gets a confirmation whose MakerId and NovaId are both
        /// that id. The cloud object's id is preferred and the local one used otherwise. Only
        /// TakeFromRemoteDB entries change data, and the sync meta rows of ids in deletedIds are
        /// removed before the single Save and commit.
        /// </summary>
        protected override bool ApplyChangesToLocalDBImplementation(List<MergeDto> mergeDtos)
        {
            List<Guid> deletedIds = new List<Guid>();
            List<SynchronizationConfirmationDTO> processedIds = new List<SynchronizationConfirmationDTO>();

            using (INaxUnitOfWork unitOfWork = UnitOfWork)
            {
                unitOfWork.BeginTransaction();

                INovaUserPermissionRepository repository = unitOfWork.NovaUserPermissions;

                if (mergeDtos.Any(d => d.MergeOperation == MergeOperations.TakeFromRemoteDB))
                {
                    List<Guid> ids = mergeDtos.Where(d => d.MergeOperation == MergeOperations.TakeFromRemoteDB).Select(m => m.Id).ToList();
                    repository.Get(ids);
                }

                foreach (MergeDto mergeDto in mergeDtos.Where(d => (d.MergeOperation == MergeOperations.KeepLocalDB) || (d.MergeOperation == MergeOperations.TakeFromRemoteDB)))
                {
                    NovaUserPermission cloudObject = mergeDto.CloudObject as NovaUserPermission;
                    NovaUserPermission localObject = mergeDto.LocalObject as NovaUserPermission;
                    if ((cloudObject != null) || (localObject != null))
                    {
                        Guid resultId = ((cloudObject != null) && (cloudObject.Id != Guid.Empty))
                                            ? cloudObject.Id
                                            : localObject != null ? localObject.Id : Guid.Empty;
                        if (resultId != Guid.Empty)
                        {
                            processedIds.Add(new SynchronizationConfirmationDTO()
                            {
                                MakerId = resultId,
                                NovaId = resultId,
                            });
                            // KeepLocalDB entries are only confirmed; everything below handles
                            // TakeFromRemoteDB.
                            if ((mergeDto.MergeOperation == MergeOperations.KeepLocalDB) || (mergeDto.MergeOperation != MergeOperations.TakeFromRemoteDB))
                            {
                                continue;
                            }
                            // Already gone on both sides, so only the sync meta row for the merge
                            // id is removed, with no repository delete.
                            if (mergeDto.ChangeType == ChangeTypes.DeletedInLocalAndRemoteDB)
                            {
                                deletedIds.Add(mergeDto.Id);
                                continue;
                            }
                            if ((mergeDto.ChangeType == ChangeTypes.DeletedRemoteDB) || (mergeDto.ChangeType == ChangeTypes.ConflictDeletedInRemoteDB))
                            {
                                repository.Delete(resultId);
                                deletedIds.Add(resultId);
                                continue;
                            }
                            // Both versions exist: cloud values are copied onto the local entity,
                            // which is updated, and its sync meta row is dropped.
                            if ((localObject != null) && (cloudObject != null))
                            {
                                deletedIds.Add(localObject.Id);
                                cloudObject.CopyPropertiesTo(localObject);
                                repository.Update(localObject);
                                continue;
                            }
                            if (cloudObject != null)
                            {
                                // A record deleted locally but changed in the cloud is added back,
                                // and its sync meta row is cleared.
                                if (mergeDto.ChangeType == ChangeTypes.ConflictDeletedInLocalDB)
                                {
                                    deletedIds.Add(cloudObject.Id);
                                }
                                repository.AddOrUpdate(cloudObject);
                            }
                        }
                    }
                }
                if (deletedIds.Any())
                {
                    unitOfWork.NovaCloudSynMetas.DeleteByObjectIds(SyncTableNames.NovaUserPermission, deletedIds);
                }

                unitOfWork.Save();
                unitOfWork.CommitTransaction();
            }

            // Confirmations are published only after the commit, so an exception in the
            // transaction leaves ProcessedIds without them.
            ProcessedIds.AddRange(processedIds);

            return true;
        }

        /// <summary>
        /// The error count is captured first, so only an error code added during this call is
        /// copied into the history message. Any exception is logged as a warning and reported as
        /// false.
        /// </summary>
        protected override bool ComfirmDownloadsImplementation(ITaskInfo taskInfo)
        {
            Int32 errorCount = ErrorCodes.Count;
            try
            {
                return ServiceLocator.Resolve<ICloudPermissionsSynchronizationService>().ConfirmDownload(taskInfo, NovaMandator.PayMakerMandatorId, RangeStartUtc,
                                    RemoteTimeStampUtc, ProcessedIds);
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File, ex);
                if (ErrorCodes.Count > errorCount)
                {
                    History.ErrorMsg = ErrorCodes[ErrorCodes.Count - 1].ToString();
                }
                return false;
            }
        }

  
        /// <summary>
        /// Asks for all objects when ForceSyncAllObjects is set, otherwise a regular sync, passing
        /// RangeStartUtc and RemoteTimeStampUtc. Errors are handled the same way as in the
        /// confirmation step.
        /// </summary>
        protected override bool DownloadImplementation(ITaskInfo taskInfo)
        {
            Int32 errorCount = ErrorCodes.Count;
            try
            {
                ICloudPermissionsSynchronizationService downloadService = ServiceLocator.Resolve<ICloudPermissionsSynchronizationService>();
                DownloadedObjects = downloadService.Download(taskInfo, NovaMandator.PayMakerMandatorId, ServiceType, ForceSyncAllObjects ? SynchronizationOptionCode.ForceSync : SynchronizationOptionCode.Regular, RangeStartUtc, RemoteTimeStampUtc);
                return true;
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Warning, LogManager.LogType.File, ex);
                if (ErrorCodes.Count > errorCount)
                {
                    History.ErrorMsg = ErrorCodes[ErrorCodes.Count - 1].ToString();
                }
                return false;
            }
        }

        /// <summary>
        /// One MergeDto is built per downloaded record that converts to a local permission. No
        /// download or an empty one gives an empty list.
        /// </summary>
        protected override List<MergeDto> CreateMergeDtos()
        {
            List<MergeDto> mergeDtos = new List<MergeDto>();

            if ((DownloadedObjects != null) && DownloadedObjects.Any())
            {
                // The local query adds locally deleted ids here; they mark downloaded records that
                // no longer exist locally.
                HashSet<Guid> deletedIdsFromNovaDB = new HashSet<Guid>();
                Dictionary<Guid, NovaUserPermission> dicPermission = ToDictionary(GetModifiedOrNewNovaUserPermissionsFromLocalDB(ForceSyncAllObjects, ServiceType, deletedIdsFromNovaDB));
                Dictionary<Guid, NovaUserPermission> dicPermissionByUserId = ToObjectsByNovaUserId(dicPermission);
                var novaUserNames = GetNovaUserNames(GetNovaUserIds(dicPermission));
                
                foreach (PermissionDTO permission in DownloadedObjects)
                {
                    NovaUserPermission localModifiedObject = TryGetLocallyModifiedObject(permission, dicPermission, dicPermissionByUserId);
                    NovaUserPermission cloudModifiedObject = permission.ToNovaUserPermission();
                    if (cloudModifiedObject != null)
                    {
                        // The user name is used only when the record has an operation and a user
                        // id. Otherwise the text stays empty and may be filled from the local
                        // object below.
                        var displayName = permission.Operation != DatabaseOperationType.NONE
                                              ? (cloudModifiedObject.NovaUserId != Guid.Empty ? cloudModifiedObject.ToDisplayText(novaUserNames[cloudModifiedObject.NovaUserId]) : string.Empty)
                                              : string.Empty;
                        Guid novaId = permission.NovaUserId;
                        ChangeTypes changeType = permission.Operation.ToChangeTypes();
                        if (localModifiedObject != null)
                        {
                            // A cloud delete against a local change gives
                            // ConflictDeletedInRemoteDB. A cloud change with the same properties
                            // as the local one keeps its mapped type, or becomes Unchanged when
                            // forcing a full sync. Differing properties, or operation NONE, give
                            // Conflict.
                            changeType = changeType == ChangeTypes.DeletedRemoteDB ? ChangeTypes.ConflictDeletedInRemoteDB : (
                                    ((permission.Operation != DatabaseOperationType.NONE) && (cloudModifiedObject.HaveSameProperties(localModifiedObject))) 
                                    ? (ForceSyncAllObjects ? ChangeTypes.Unchanged : changeType) 
                                    : ChangeTypes.Conflict);
                            if (String.IsNullOrEmpty(displayName) && (localModifiedObject.NovaUserId != Guid.Empty))
                            {
                                displayName = localModifiedObject.ToDisplayText(novaUserNames[localModifiedObject.NovaUserId]);
                            }
                            // Falls back to the local user id so the entry still names a user.
                            if (novaId == Guid.Empty)
                            {
                                novaId = localModifiedObject.NovaUserId;
                            }
                        }
                        else if (deletedIdsFromNovaDB.Contains(cloudModifiedObject.Id))
                        {
                            // Deleted on both sides gives no entry. Any other cloud change to a
                            // locally deleted record becomes ConflictDeletedInLocalDB.
                            if (changeType == ChangeTypes.DeletedRemoteDB)
                                continue;
                            changeType = ChangeTypes.ConflictDeletedInLocalDB;
                        }
                        // Differences are computed only for plain conflicts that have a local
                        // object; the merge operation follows from the final change type.
                        MergeDto mergeDto = new MergeDto()
                        {
                            CloudObject = cloudModifiedObject,
                            LocalObject = localModifiedObject,
                            Id = cloudModifiedObject.Id,
                            NovaId = novaId,
                            DisplayText = !String.IsNullOrEmpty(displayName) ? displayName : string.Empty,
                            ObjectType = ObjectType,
                            ChangeType = changeType,
                            MergeOperation = changeType.ToDownloadMergeOperation(),
                            Differences = ((changeType == ChangeTypes.Conflict) && (localModifiedObject != null)) ? localModifiedObject.GetDifferences(cloudModifiedObject) : null,
                        };
                        mergeDtos.Add(mergeDto);
                    }
                }
            }

            return mergeDtos;
        }
    }
}
