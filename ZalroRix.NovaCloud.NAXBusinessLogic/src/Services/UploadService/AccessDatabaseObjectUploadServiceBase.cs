/*
 * Provides upload logic for locally modified database objects: an abstract base that loads changed
 * rows at construction and wraps each upload in history bookkeeping, and an account transaction
 * service. In the base, Upload checks that some DTO is marked TakeFromLocalDB, calls the
 * subclass's UploadImplementation and, on success, calls DeleteMetaDataOfUploadedObjects and
 * records counts, state and elapsed time in History. DeleteMetaDataOfUploadedObjects works from
 * UploadedObjectIds, which UpdateUploadedObjectIds fills from the server's confirmations. The
 * account transaction service builds merge DTOs from modified rows and from deleted-object
 * metadata, sends them through the cloud account transaction sync service and reports success only
 * when every sent item is confirmed.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.UploadService;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services.UploadService
{
    /// <summary>
    /// Generic over the entity type T. Subclasses supply loading, the actual transfer and metadata
    /// cleanup through the three abstract members.
    /// </summary>
    internal abstract class AccessDatabaseObjectUploadServiceBase<T> : AccessDatabaseObjectServiceBase<T>, IObjectUploadServiceBase<T> where T : class
    {
        /// <summary>
        /// Called from the base constructor, so an override runs before any derived constructor
        /// body and cannot rely on fields set there.
        /// </summary>
        protected abstract List<T> GetModifiedOrNewObjectsFromDB();

        protected AccessDatabaseObjectUploadServiceBase(IServiceLocator serviceLocator, ObjectType objectType, DateTime timeStamp, bool forceSyncAllObjects, INovaCloudSyncHistoryService historyService, ServiceType serviceType)
            : base(serviceLocator, objectType, timeStamp, forceSyncAllObjects, historyService, serviceType)
        {
            UploadedObjectIds = new List<Guid>();
            ModifiedOrNewObjects = GetModifiedOrNewObjectsFromDB();
        }

        protected List<T> ModifiedOrNewObjects { get; set; }

        protected List<Guid> UploadedObjectIds { get; set; }

        /// <summary>
        /// Returns false for a null or empty list, or when no DTO is TakeFromLocalDB.
        /// NrLocalModifiedRows counts all DTOs, while NrAcceptedModificationsRemoteDB counts only
        /// TakeFromLocalDB ones. For example, 5 DTOs with 3 marked TakeFromLocalDB give 5 and 3.
        /// </summary>
        public bool Upload(ITaskInfo taskInfo, List<MergeDto> mergeDtos)
        {
            if (mergeDtos != null && mergeDtos.Any())
            {
                History.NrLocalModifiedRows = mergeDtos.Count;
                if (mergeDtos.Any(m => m.MergeOperation == MergeOperations.TakeFromLocalDB))
                {
                    var stopWatch = Stopwatch.StartNew();
                    try
                    {
                        // Only the success path changes this state, so after a failed upload
                        // History stays at UploadInProgress.
                        History.SyncState = SynchronizationStates.UploadInProgress;
                        if (UploadImplementation(taskInfo, mergeDtos))
                        {
                            DeleteMetaDataOfUploadedObjects();
                            History.NrAcceptedModificationsRemoteDB = mergeDtos.Count(m => m.MergeOperation == MergeOperations.TakeFromLocalDB);
                            History.SyncState = SynchronizationStates.UploadCompleted;
                            return true;
                        }
                        // Keeps any message already written during the attempt and otherwise adds
                        // a generic one.
                        if (string.IsNullOrEmpty(History.ErrorMsg))
                        {
                            History.ErrorMsg = "Upload failed";
                        }
                    }
                    finally
                    {
                        // Runs in finally, so time is added even when UploadImplementation throws.
                        // It accumulates across repeated calls with +=.
                        stopWatch.Stop();
                        History.UploadDurationInMs += (int)stopWatch.ElapsedMilliseconds;
                    }
                }
            }
            return false;
        }

        protected abstract bool UploadImplementation(ITaskInfo taskInfo, List<MergeDto> mergeDtos);

        /// <summary>
        /// Skips confirmations with an empty MakerId and removes duplicates within the batch. For
        /// example, MakerIds {A, A, empty, B} add A and B. Ids already in the list from earlier
        /// calls can be added again.
        /// </summary>
        protected void UpdateUploadedObjectIds(List<SynchronizationConfirmationDTO> confirmationDtos)
        {
            if (confirmationDtos != null)
            {
                if (confirmationDtos.Any(c => c.MakerId != Guid.Empty))
                {
                    UploadedObjectIds.AddRange(confirmationDtos.Where(c => c.MakerId != Guid.Empty).Select(c => c.MakerId).Distinct().ToList());
                }
            }
        }

        protected abstract void DeleteMetaDataOfUploadedObjects();
    }
    /// <summary>
    /// Uploads local account transactions under the PayMaker mandator and removes their sync
    /// metadata once they are confirmed.
    /// </summary>
    internal class AccountTransactionUploadService : ObjectUploadServiceBase<ZalroRix.Shared.DAL.Database.PmUserData.Entity.AccountTransaction>, IAccountTransactionUploadService
    {
        internal AccountTransactionUploadService(IServiceLocator serviceLocator, DateTime timeStamp, bool forceSyncAllObjects, INovaCloudSyncHistoryService historyService, ServiceType serviceType)
            : base(serviceLocator, ObjectType.Transaction, timeStamp, forceSyncAllObjects, historyService, serviceType)
        {
        }

        /// <summary>
        /// A null list, or one with no TakeFromLocalDB entry, counts as success with nothing sent.
        /// Success needs one confirmation per sent DTO. For example, with 4 sent and 3 confirmed it
        /// returns false, yet the 3 confirmed ids are already recorded for cleanup.
        /// </summary>
        protected override bool UploadImplementation(ITaskInfo taskInfo, List<MergeDto> mergeDtos)
        {
            if (mergeDtos != null)
            {
                if (mergeDtos.Any(m => m.MergeOperation == MergeOperations.TakeFromLocalDB))
                {
                    var dtos = new List<AccountTransactionDTO>();
                    foreach (var mergeDto in mergeDtos.Where(m => m.MergeOperation == MergeOperations.TakeFromLocalDB))
                    {
                        // The as-cast yields null when there is no local object, as for DTOs built
                        // from deleted ids, or when the object has another type. Both cases are
                        // sent as a Delete carrying only the id.
                        var accountTransaction = mergeDto.LocalObject as ZalroRix.Shared.DAL.Database.PmUserData.Entity.AccountTransaction;
                        AccountTransactionDTO dto = null;
                        if (accountTransaction != null)
                        {
                            dto = accountTransaction.ToAccountTransactionDto();
                            dto.Operation = mergeDto.ChangeType.ToDatabaseOperationType();
                        }
                        else
                        {
                            dto = new AccountTransactionDTO
                            {
                                Operation = DatabaseOperationType.Delete,
                                AccountTransactionId = mergeDto.Id
                            };
                        }

                        dtos.Add(dto);
                    }

                    // Sends all DTOs in one call, under NovaMandator.PayMakerMandatorId.
                    var confirmationDtos = ServiceLocator.Resolve<Interfaces.Synchronization.ICloudAccountTransactionsSynchronizationService>().Upload(taskInfo, NovaMandator.PayMakerMandatorId, dtos);
                    if (confirmationDtos != null && confirmationDtos.Any())
                    {
                        UpdateUploadedObjectIds(confirmationDtos);
                        return confirmationDtos.Count == mergeDtos.Count(m => m.MergeOperation == MergeOperations.TakeFromLocalDB);
                    }
                    return false;
                }

                return true;
            }
            return true;
        }

        /// <summary>
        /// Does nothing when no ids were confirmed. Otherwise it deletes the AccountTransaction
        /// metadata rows for those ids, scoped to the current mandator and the PayMaker service
        /// type, then saves through the user-data unit of work.
        /// </summary>
        protected override void DeleteMetaDataOfUploadedObjects()
        {
            if (UploadedObjectIds.Any())
            {
                using (var unitOfWork = UnitOfWork)
                {
                    unitOfWork.NovaCloudSynMetas.DeleteByObjectIds(SyncTableNames.AccountTransaction, UploadedObjectIds, UserContext.Instance.CurrentMandatorId, ServiceType.PayMaker);
                    ((ZalroRix.Shared.DAL.Database.PmUserData.Interface.IUserDataUnitOfWork)unitOfWork).Save();
                }
            }
        }

        /// <summary>
        /// Draws merge DTOs from two sources: the modified rows, and the deleted ids in the
        /// metadata. All of them are marked TakeFromLocalDB.
        /// </summary>
        protected override List<MergeDto> CreateMergeDtos()
        {
            var result = new List<MergeDto>();
            // Takes the first metadata entry that needs a database load, whatever its table.
            var metaData = SyncMetaDtos.FirstOrDefault(m => m.NeedsDatabaseLoad);

            if (ModifiedOrNewObjects != null && ModifiedOrNewObjects.Any())
            {
                // In force mode every row becomes AddedOrModifiedLocalDB and NewObjectIds is
                // ignored.
                if (ForceSyncAllObjects)
                {
                    foreach (var accountTransaction in ModifiedOrNewObjects)
                    {
                        var mergeDto = new MergeDto
                        {
                            LocalObject = accountTransaction,
                            Id = accountTransaction.Id,
                            NovaId = accountTransaction.Id,
                            DisplayText = accountTransaction.ToDisplayText(),
                            ObjectType = ObjectType,
                            ChangeType = Enums.ChangeTypes.AddedOrModifiedLocalDB,
                            MergeOperation = MergeOperations.TakeFromLocalDB
                        };
                        result.Add(mergeDto);
                    }
                }
                else if (metaData != null)
                {
                    foreach (var accountTransaction in ModifiedOrNewObjects)
                    {
                        // A row whose id is in NewObjectIds becomes NewCreatedLocalDB, and any
                        // other row becomes AddedOrModifiedLocalDB.
                        var changeType = metaData.NewObjectIds.Contains(accountTransaction.Id) ? Enums.ChangeTypes.NewCreatedLocalDB : Enums.ChangeTypes.AddedOrModifiedLocalDB;
                        var mergeDto = new MergeDto
                        {
                            LocalObject = accountTransaction,
                            Id = accountTransaction.Id,
                            NovaId = accountTransaction.Id,
                            DisplayText = accountTransaction.ToDisplayText(),
                            ObjectType = ObjectType,
                            ChangeType = changeType,
                            MergeOperation = MergeOperations.TakeFromLocalDB
                        };
                        result.Add(mergeDto);
                    }
                }
            }
            // Without a load-flagged entry, deletions are still taken from the AccountTransaction
            // table's metadata entry.
            if (metaData == null)
            {
                if (SyncMetaDtos.Any(r => r.TableName == SyncTableNames.AccountTransaction))
                {
                    metaData = SyncMetaDtos.First(r => r.TableName == SyncTableNames.AccountTransaction);
                }
            }
            if (metaData != null && metaData.DeletedObjectIds.Any())
            {
                foreach (var deletedId in metaData.DeletedObjectIds)
                {
                    // The matching Delete record supplies the display text. The DTO has no
                    // LocalObject, so UploadImplementation sends it as a delete.
                    var record = metaData.MetaDataList.FirstOrDefault(m => m.ObjectId == deletedId && m.DatabaseOperation == DatabaseOperations.Delete);

                    var mergeDto = new MergeDto
                    {
                        Id = deletedId,
                        NovaId = Guid.Empty,
                        DisplayText = record.ToDisplayTextAccountTransaction(),
                        ObjectType = ObjectType,
                        ChangeType = Enums.ChangeTypes.DeletedLocalDB,
                        MergeOperation = MergeOperations.TakeFromLocalDB
                    };
                    result.Add(mergeDto);
                }
            }

            return result;
        }

        protected override List<ZalroRix.Shared.DAL.Database.PmUserData.Entity.AccountTransaction> GetModifiedOrNewObjectsFromDB(ServiceType serviceType)
        {
            // Passes the force flag and null to the shared loader; the serviceType argument is not
            // used here.
            return GetModifiedOrNewAccountTransactionsFromLocalDB(ForceSyncAllObjects, null);
        }
    }
}
