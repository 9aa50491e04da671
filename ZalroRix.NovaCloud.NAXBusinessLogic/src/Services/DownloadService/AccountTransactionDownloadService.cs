/*
 * Downloads account transactions from a cloud synchronization service. It matches them against
 * locally modified or new records to choose a change type and merge operation for each record,
 * then applies the chosen changes to the local database and confirms the processed ids back to the
 * service. DownloadImplementation stores the fetched DTOs in DownloadedObjects. CreateMergeDtos
 * reads them, and returns an empty list if they were never set or the download failed.
 * ApplyChangesToLocalDBImplementation appends confirmation entries to the shared ProcessedIds
 * list, which ComfirmDownloadsImplementation later sends with the same range start and remote
 * timestamp that were used for the download.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.DownloadService;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.Synchronization;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using ZalroRix.Shared.DAL.Database.PmUserData.Interface;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services.DownloadService
{
    /// <summary>
    /// Fills in the download, merge-building, apply and confirm steps that the base class defines,
    /// for AccountTransaction objects.
    /// </summary>
    internal class AccountTransactionDownloadService : ObjectDownloadServiceBase<AccountTransaction>, IAccountTransactionDownloadService
    {
        #region constructor

        /// <summary>
        /// Fixes the object type passed to the base as ObjectType.AccountTransaction; the other
        /// arguments are passed through unchanged.
        /// </summary>
        internal AccountTransactionDownloadService(IServiceLocator serviceLocator, DateTime timeStamp, bool forceSyncAllObjects,
            INovaCloudSyncHistoryService historyService, ServiceType serviceType)
            : base(serviceLocator, ObjectType.AccountTransaction, timeStamp, forceSyncAllObjects, historyService, serviceType)
        { }

        #endregion constructor

        #region abstract methods from base class

        /// <summary>
        /// Records a confirmation entry for every KeepLocalDB or TakeFromRemoteDB DTO that carries
        /// at least one object, but changes the database only for TakeFromRemoteDB. Returns true
        /// once the commit completes; exceptions from the repositories are not caught here.
        /// </summary>
        protected override bool ApplyChangesToLocalDBImplementation(List<MergeDto> mergeDtos)
        {
            List<Guid> idsToDeleteFromCloudSyncMeta = new List<Guid>();
            List<SynchronizationConfirmationDTO> downloadProcessedIds = new List<SynchronizationConfirmationDTO>();

            // Deletes, updates and the sync-meta cleanup all share this unit of work and one
            // transaction, which is committed only after every step has run.
            using (INaxUnitOfWork unitOfWork = UnitOfWork)
            {
                unitOfWork.BeginTransaction();

                IAccountTransactionRepository accountTransactionsRepository = unitOfWork.AccountTransactions;

                // Fetches all ids that will be taken from the remote side in a single call before
                // the loop; the return value is not kept.
                if (mergeDtos.Any(d => d.MergeOperation == MergeOperations.TakeFromRemoteDB))
                {
                    List<Guid> accountTransactionsIdsThatWillBeTakenFromRemoteDB = mergeDtos
                        .Where(d => d.MergeOperation == MergeOperations.TakeFromRemoteDB).Select(m => m.Id).ToList();
                    accountTransactionsRepository.Get(accountTransactionsIdsThatWillBeTakenFromRemoteDB);
                }

                foreach (MergeDto mergeDto in mergeDtos.Where(d => d.MergeOperation == MergeOperations.KeepLocalDB ||
                                                                    d.MergeOperation == MergeOperations.TakeFromRemoteDB))
                {
                    var accountTransaction = mergeDto.CloudObject as AccountTransaction;
                    AccountTransaction localAccountTransaction = mergeDto.LocalObject as AccountTransaction;
                    // DTOs with neither a cloud nor a local object are skipped entirely and are
                    // not confirmed.
                    if (accountTransaction != null || localAccountTransaction != null)
                    {
                        // Prefers the local id and falls back to the cloud id; the same value is
                        // used for both MakerId and NovaId in the confirmation.
                        Guid localTransactionId = localAccountTransaction != null ? localAccountTransaction.Id : accountTransaction.Id;
                        downloadProcessedIds.Add(new SynchronizationConfirmationDTO
                        { MakerId = localTransactionId, NovaId = localTransactionId });
                        

                        if (mergeDto.MergeOperation == MergeOperations.TakeFromRemoteDB)
                        {
                            // The record is already gone on both sides, so only its sync-meta
                            // entry is removed, keyed by the DTO id.
                            if (mergeDto.ChangeType == ChangeTypes.DeletedInLocalAndRemoteDB)
                            {
                                idsToDeleteFromCloudSyncMeta.Add(mergeDto.Id);
                            }
                            else if (mergeDto.ChangeType == ChangeTypes.DeletedRemoteDB ||
                                        mergeDto.ChangeType == ChangeTypes.ConflictDeletedInRemoteDB)
                            {
                                // Guards against an empty id before issuing a local delete and
                                // clearing its meta entry.
                                if (localTransactionId != Guid.Empty)
                                {
                                    accountTransactionsRepository.Delete(localTransactionId);
                                    idsToDeleteFromCloudSyncMeta.Add(localTransactionId);
                                }
                            }
                            else if (localAccountTransaction != null && accountTransaction != null)
                            {
                                // Both versions exist, so the cloud values are copied onto the
                                // local instance, which is then updated; its meta entry is cleared
                                // by the local id.
                                idsToDeleteFromCloudSyncMeta.Add(localAccountTransaction.Id);
                                accountTransaction.CopyPropertiesTo(localAccountTransaction, true);
                                accountTransactionsRepository.Update(localAccountTransaction);
                            }
                            else if (accountTransaction != null)
                            {
                                // Only the cloud version exists, so it is added or updated
                                // locally; the meta entry is cleared only when the local copy had
                                // been deleted in conflict.
                                if (mergeDto.ChangeType == ChangeTypes.ConflictDeletedInLocalDB)
                                {
                                    idsToDeleteFromCloudSyncMeta.Add(accountTransaction.Id);
                                }
                                accountTransactionsRepository.AddOrUpdate(accountTransaction);
                            }
                        }
                    }
                }

                if (idsToDeleteFromCloudSyncMeta.Any())
                {
                    // All collected meta entries are removed in one call, scoped to the
                    // AccountTransaction sync table.
                    unitOfWork.NovaCloudSynMetas.DeleteByObjectIds(SyncTableNames.AccountTransaction, idsToDeleteFromCloudSyncMeta);
                }

                // Saves pending changes before committing the transaction.
                unitOfWork.Save();
                unitOfWork.CommitTransaction();
            }

            // Appends rather than replaces, and only after the commit, so an exception above
            // leaves ProcessedIds unchanged.
            ProcessedIds.AddRange(downloadProcessedIds);
            return true;
        }

        protected override bool ComfirmDownloadsImplementation(ITaskInfo taskInfo)
        {
            // Captures the error count so that only codes added during this call set
            // History.ErrorMsg. For example, if the count is 2 before and 3 after, ErrorCodes[2]
            // is used.
            int curErrorCount = ErrorCodes.Count;
            try
            {
                // Sends the accumulated ProcessedIds with the same range start and remote
                // timestamp that the download used.
                return ServiceLocator.Resolve<ICloudAccountTransactionsSynchronizationService>()
                    .ConfirmDownload(taskInfo, NovaMandator.PayMakerMandatorId, RangeStartUtc, RemoteTimeStampUtc, ProcessedIds);
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Log, ex);
                if (ErrorCodes.Count > curErrorCount)
                {
                    History.ErrorMsg = ErrorCodes[ErrorCodes.Count - 1].ToString();
                }
                return false;
            }
        }

        /// <summary>
        /// Set by DownloadImplementation and read by CreateMergeDtos; it stays null if the download
        /// threw or never ran.
        /// </summary>
        private List<AccountTransactionDTO> DownloadedObjects { get; set; }

        protected override bool DownloadImplementation(ITaskInfo taskInfo)
        {
            int curErrorCount = ErrorCodes.Count;
            try
            {
                ICloudAccountTransactionsSynchronizationService cloudAccountTransanctionSynchronizationService = ServiceLocator.Resolve<ICloudAccountTransactionsSynchronizationService>();
                // A forced sync requests SynchronizationOptionCode.Force from the service;
                // otherwise Normal is requested.
                DownloadedObjects = cloudAccountTransanctionSynchronizationService.Download(taskInfo, NovaMandator.PayMakerMandatorId,
                    ForceSyncAllObjects ? SynchronizationOptionCode.Force : SynchronizationOptionCode.Normal, RangeStartUtc, RemoteTimeStampUtc);
                return true;
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Log, ex);
                if (ErrorCodes.Count > curErrorCount)
                {
                    History.ErrorMsg = ErrorCodes[ErrorCodes.Count - 1].ToString();
                }
                return false;
            }
        }

        protected override List<MergeDto> CreateMergeDtos()
        {
            var mergeDtos = new List<MergeDto>();
            // A null or empty download yields an empty merge list without querying local data.
            if (DownloadedObjects != null && DownloadedObjects.Any())
            {
                var newModifiedWithNoChangesInDBCollectionIds = new HashSet<Guid>();

                // Reads MandatorIdLookupTable and discards the value, so its getter runs before
                // the local query below.
                _ = MandatorIdLookupTable;
                // The set starts empty and is passed into the local query; ids present in it
                // afterward are checked once no locally modified match is found.
                var locallyModifiedObjectsByIds = ToDictionary(GetModifiedOrNewAccountTransactionsFromLocalDB(ForceSyncAllObjects, newModifiedWithNoChangesInDBCollectionIds));

                foreach (var accountTransactionDto in DownloadedObjects)
                {
                    AccountTransaction localAccountTransaction = TryGetLocallyModifiedObject(accountTransactionDto, locallyModifiedObjectsByIds);
                    // Each DTO whose conversion returns null is skipped and produces no merge
                    // entry.
                    var cloudAccountTransaction = accountTransactionDto.ToAccountTransaction();
                    if (cloudAccountTransaction != null)
                    {
                        // Falls back to the local record's display text when the cloud text is
                        // blank, and to an empty string when there is no local record.
                        string displayText = cloudAccountTransaction.ToDisplayText();
                        if (string.IsNullOrWhiteSpace(displayText))
                        {
                            displayText = localAccountTransaction != null ? localAccountTransaction.ToDisplayText() : string.Empty;
                        }
                        // Starts from the change type implied by the remote operation; the
                        // branches below may override it.
                        ChangeTypes changeType = accountTransactionDto.Operation.ToChangeTypes();
                        if (localAccountTransaction != null)
                        {
                            // A remote delete of a locally changed record becomes ConflictDeletedInRemoteDB. A
                            // non-delete with identical properties keeps the remote change type,
                            // or becomes NoChange under a forced sync. Any
                            // property difference becomes
                            // ModifiedWithNoNovaPayLinkInTheTransactionDetails.
                            changeType = changeType == ChangeTypes.DeletedRemoteDB ? ChangeTypes.ConflictDeletedInRemoteDB :
                                (accountTransactionDto.Operation != DatabaseOperationType.Delete &&
                                    cloudAccountTransaction.HaveSameProperties(localAccountTransaction)) ?
                                        (ForceSyncAllObjects ? ChangeTypes.NoChange : changeType) : ChangeTypes.ModifiedWithNoNovaPayLinkInTheTransactionDetails;
                        }
                        else if (newModifiedWithNoChangesInDBCollectionIds.Contains(cloudAccountTransaction.Id))
                        {
                            // The record is in the set and was deleted remotely, so it is dropped
                            // without creating a merge entry.
                            if (changeType == ChangeTypes.DeletedRemoteDB)
                            {

                                continue;
                            }
                            else
                            {
                                // Any other remote operation on a record in the set is treated as
                                // a conflict in which the record was deleted locally.
                                changeType = ChangeTypes.ConflictDeletedInLocalDB;
                            }
                        }
                        // Id and NovaId both come from the DTO's AccountTransactionId, and the
                        // merge operation is derived from the final change type. Differences are
                        // computed only for a Conflict change type with a local object present.
                        var mergeDto = new MergeDto
                        {
                            CloudObject = cloudAccountTransaction,
                            LocalObject = localAccountTransaction,
                            Id = accountTransactionDto.AccountTransactionId,
                            NovaId = accountTransactionDto.AccountTransactionId,
                            DisplayText = !string.IsNullOrEmpty(displayText) ? displayText : string.Empty,
                            ObjectType = ObjectType,
                            ChangeType = changeType,
                            MergeOperation = changeType.ToDownloadMergeOperation(),
                            Differences = changeType == ChangeTypes.Conflict && localAccountTransaction != null ?
                                localAccountTransaction.GetDifferences(cloudAccountTransaction) : null
                        };
                        mergeDtos.Add(mergeDto);
                    }
                }
            }
            return mergeDtos;
        }

        /// <summary>
        /// Returns the locally modified record that has the DTO's id, or null when no such record
        /// exists.
        /// </summary>
        private AccountTransaction TryGetLocallyModifiedObject(AccountTransactionDTO accountTransactionDto,
            Dictionary<Guid, AccountTransaction> locallyModifiedObjectsByIds)
        {
            AccountTransaction localAccountTransaction = null;
            if (locallyModifiedObjectsByIds.TryGetValue(accountTransactionDto.AccountTransactionId, out localAccountTransaction))
            {
                return localAccountTransaction;
            }
            return null;
        }

        #endregion abstract methods from base class
    }
}
