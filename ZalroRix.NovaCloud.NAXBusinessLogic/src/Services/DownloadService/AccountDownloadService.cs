/*
 * Downloads accounts from the cloud accounts synchronization service, pairs each one with any
 * locally modified account into merge records, applies the chosen merge operations to the local
 * database in one transaction, and reports the handled ids back to the cloud.
 * DownloadImplementation fills DownloadedObjects, which CreateMergeDtos then reads, so the
 * download has to run first. ApplyChangesToLocalDBImplementation appends to the inherited
 * ProcessedIds list, and ComfirmDownloadsImplementation sends that list. Account-to-mandator links
 * (AccountPerMandator rows) are kept in step with each account.
 */
using AutoMapper;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.DownloadService;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.Synchronization;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using ZalroRix.Shared.DAL.Database.PmUserData.Interface;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services.DownloadService
{
    /// <summary>
    /// Account-specific download step built on ObjectDownloadServiceBase, working with cloud
    /// AccountDTO objects and local Account entities.
    /// </summary>
    class AccountDownloadService : ObjectDownloadServiceBase<Account>, IAccountDownloadService
    {
        /// <summary>
        /// Passes ObjectType.Account to the base, which is also the value written into every merge
        /// record's ObjectType.
        /// </summary>
        internal AccountDownloadService(IServiceLocator serviceLocator, DateTime timeStamp, bool forceSyncAllObjects, INovaCloudSyncHistoryService historyService, ServiceType serviceType) :
            base(serviceLocator, ObjectType.Account, timeStamp, forceSyncAllObjects, historyService, serviceType)
        {

        }

        /// <summary>
        /// Writes the merge decisions to the local database and always returns true. If an
        /// exception escapes before the commit, it skips the final AddRange, so ProcessedIds gets
        /// none of this batch's ids.
        /// </summary>
        protected override bool ApplyChangesToLocalDBImplementation(List<MergeDto> mergeDtos)
        {
            // Collects account ids whose sync meta rows are removed for SyncTableNames.Account
            // after the loop.
            var deletedMandatorsIds = new List<Guid>();
            var processedMandators = new List<SynchronizationConfirmationDTO>();
            // Read once before the loop and used only to check that a mandator id is known before
            // a new link row is created.
            var mandatorGuidIDLookupTable = MandatorGuidIDLookupTable;

            using (INaxUnitOfWork unitOfWork = UnitOfWork)
            {
                // Every delete, update and link change below is saved and committed together after
                // the loop.
                unitOfWork.BeginTransaction();
                IAccountRepository accountRepository = unitOfWork.Accounts;
                IAccountPerMandatorRepository accPerMandatorRepository = unitOfWork.AccountPerMandators;

                if (mergeDtos.Any(d => d.MergeOperation == MergeOperations.TakeFromRemoteDB))
                {
                    List<Guid> ids = mergeDtos.Where(d => d.MergeOperation == MergeOperations.TakeFromRemoteDB).Select(m => m.Id).ToList();
                    accountRepository.Get(ids);
                }

                // Only KeepLocalDB and TakeFromRemoteDB records are handled, so records with any
                // other operation are never confirmed to the cloud.
                foreach (MergeDto mergeDto in mergeDtos.Where(d => d.MergeOperation == MergeOperations.KeepLocalDB || d.MergeOperation == MergeOperations.TakeFromRemoteDB))
                {
                    Account accountFromNaxServer = mergeDto.CloudObject as Account;
                    Account localAccount = mergeDto.LocalObject as Account;
                    // A record with neither object is skipped and is never confirmed.
                    if (accountFromNaxServer == null && localAccount == null) continue;
                    // Uses the local id when a local account exists and the cloud id otherwise.
                    Guid mandatorGuidId = localAccount != null ? localAccount.Id : accountFromNaxServer.Id;
                    // Pairs of (mandator id, active flag) that ToAccount produced in
                    // CreateMergeDtos. This is null when that call gave none.
                    List<Tuple<int, bool>> mandatorsToAdd = mergeDto.AdditionalObject as List<Tuple<int, bool>>;
                    // Confirmation is queued for KeepLocalDB records too, with the same Guid used
                    // as both MakerId and NovaId.
                    processedMandators.Add(new SynchronizationConfirmationDTO() { MakerId = mandatorGuidId, NovaId = mandatorGuidId });

                    if (mergeDto.MergeOperation == MergeOperations.KeepLocalDB)
                    {
                        // Do nothing
                    }
                    else if (mergeDto.MergeOperation == MergeOperations.TakeFromRemoteDB)
                    {
                        // When both sides deleted the account, nothing is deleted locally and only
                        // its sync meta row is cleared.
                        if (mergeDto.ChangeType == ChangeTypes.DeletedInLocalAndRemoteDB)
                        {
                            deletedMandatorsIds.Add(mergeDto.Id);
                        }
                        else if (mergeDto.ChangeType == ChangeTypes.DeletedRemoteDB ||
                                 mergeDto.ChangeType == ChangeTypes.ConflictDeletedInRemoteDB)
                        {
                            // Guarding against Guid.Empty keeps a record with an empty id from
                            // triggering a delete or link cleanup.
                            if (mandatorGuidId != Guid.Empty)
                            {
                                accountRepository.Delete(mandatorGuidId);
                                deletedMandatorsIds.Add(mandatorGuidId);
                                // The account's mandator link rows are deleted with it, so no
                                // links remain that point to the removed account.
                                IEnumerable<AccountPerMandator> accPerMandatorToRemove = accPerMandatorRepository.GetByAccountId(mandatorGuidId);
                                if (accPerMandatorToRemove.Any())
                                {
                                    foreach (AccountPerMandator apm in accPerMandatorToRemove)
                                    {
                                        accPerMandatorRepository.Delete(apm.Id);
                                    }
                                }
                            }
                        }
                        else
                        {
                            // When both objects exist, the cloud values are copied onto the
                            // tracked local entity and that entity is updated. The id is also
                            // queued so its sync meta row is cleared.
                            if (localAccount != null && accountFromNaxServer != null)
                            {
                                deletedMandatorsIds.Add(localAccount.Id);
                                accountFromNaxServer.CopyPropertiesTo(localAccount, true);
                                accountRepository.Update(localAccount);
                            }
                            else if (accountFromNaxServer != null)
                            {
                                // An account deleted locally but changed in the cloud is added
                                // back from the cloud copy, and its sync meta row is cleared.
                                if (mergeDto.ChangeType == ChangeTypes.ConflictDeletedInLocalDB)
                                {
                                    deletedMandatorsIds.Add(accountFromNaxServer.Id);
                                }
                                accountRepository.AddOrUpdate(accountFromNaxServer);
                            }
                            // Example: pairs [(3,true),(7,false)] with an existing link to
                            // mandator 3 set that link Active=true. Mandator 7 then gets a new
                            // link with Active=false, but only if 7 is in the lookup table;
                            // otherwise it is ignored. Links to mandators missing from the list
                            // are kept.
                            if (mandatorsToAdd != null && mandatorsToAdd.Any())
                            {
                                IEnumerable<AccountPerMandator> newMandatorForAccPerMandator = accPerMandatorRepository.GetByAccountId(mandatorGuidId);
                                foreach (var mandatorToAdd in mandatorsToAdd)
                                {
                                    var accPerMandator = newMandatorForAccPerMandator.FirstOrDefault(eM => eM.MandatorId == mandatorToAdd.Item1);
                                    if (accPerMandator != null)
                                    {
                                        accPerMandator.Active = mandatorToAdd.Item2;
                                    }
                                    else if (mandatorGuidIDLookupTable.ContainsKey(mandatorToAdd.Item1))
                                    {
                                        AccountPerMandator newAccountPerMandator = new AccountPerMandator()
                                        {
                                            AccountId = mandatorGuidId,
                                            MandatorId = mandatorToAdd.Item1,
                                            Active = mandatorToAdd.Item2
                                        };
                                        accPerMandatorRepository.Add(newAccountPerMandator);
                                    }
                                }
                            }
                            else
                            {
                                // With no pairs, every link row of the account is deleted.
                                IEnumerable<AccountPerMandator> accPerMandatorToRemove = accPerMandatorRepository.GetByAccountId(mandatorGuidId);
                                if (accPerMandatorToRemove != null && accPerMandatorToRemove.Any())
                                {
                                    foreach (AccountPerMandator apm in accPerMandatorToRemove)
                                    {
                                        accPerMandatorRepository.Delete(apm.Id);
                                    }
                                }
                            }
                        }
                    }
                }

                if (deletedMandatorsIds.Any())
                {
                    // Clears the sync meta rows of all queued ids in one call.
                    var didSynMetas = unitOfWork.NovaCloudSynMetas.DeleteByObjectIds(SyncTableNames.Account, deletedMandatorsIds);
                }

                unitOfWork.Save();
                unitOfWork.CommitTransaction();
            }
            // Ids are recorded only after the commit has returned.
            ProcessedIds.AddRange(processedMandators);
            return true;
        }

        /// <summary>
        /// Sends ProcessedIds with the sync range to the cloud. It returns the service result, or
        /// false after logging an exception.
        /// </summary>
        protected override bool ComfirmDownloadsImplementation(ITaskInfo taskInfo)
        {
            // The error count is taken beforehand so that only an error code added during this
            // call is copied into the history message.
            var errorCode = ErrorCodes.Count;
            try
            {
                var cloudService = ServiceLocator.Resolve<ICloudAccountsSynchronizationService>();

                return cloudService.ConfirmDownload(taskInfo, NovaMandator.PayMakerMandatorId, RangeStartUtc, RemoteTimeStampUtc, ProcessedIds);
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, ex);
                if (ErrorCodes.Count > errorCode)
                    History.ErrorMsg = ErrorCodes[ErrorCodes.Count - 1].ToString();
                return false;
            }
        }

        /// <summary>
        /// Fetches changed accounts for the mandator within the sync range. It requests a full
        /// resynchronize when ForceSyncAllObjects is set.
        /// </summary>
        protected override bool DownloadImplementation(ITaskInfo taskInfo)
        {
            var errorCode = ErrorCodes.Count;
            try
            {
                var cloudService = ServiceLocator.Resolve<ICloudAccountsSynchronizationService>();
                DownloadedObjects = cloudService.Download(taskInfo, NovaMandator.PayMakerMandatorId, ForceSyncAllObjects ? SynchronizationOptionCode.resynchronize : SynchronizationOptionCode.synchronize,
                    RangeStartUtc, RemoteTimeStampUtc);

                return true;
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, ex);
                // Same pattern as the confirmation: the newest error code is copied into the
                // history only if the failed call added one.
                if (ErrorCodes.Count > errorCode)
                    History.ErrorMsg = ErrorCodes[ErrorCodes.Count - 1].ToString();

                return false;
            }
        }

        /// <summary>
        /// Holds the downloaded DTOs until CreateMergeDtos reads them. It stays null if no download
        /// has succeeded.
        /// </summary>
        private List<AccountDTO> DownloadedObjects { get; set; }

        /// <summary>
        /// Builds one merge record per convertible downloaded account and returns an empty list
        /// when nothing was downloaded.
        /// </summary>
        protected override List<MergeDto> CreateMergeDtos()
        {
            var mergeDtos = new List<MergeDto>();

            if (DownloadedObjects != null && DownloadedObjects.Any())
            {
                // Passed in empty to GetModifiedOrNewAccountsFromLocalDB and only read afterwards,
                // so any ids it holds come from that call.
                var existedObjectIds = new HashSet<Guid>();
                var mandatorIdLookupTable = MandatorIdLookupTable;
                var locallyModifedObjectsByIds = ToDictionary(GetModifiedOrNewAccountsFromLocalDB(ForceSyncAllObjects, existedObjectIds));

                foreach (var downloadedDto in DownloadedObjects)
                {
                    List<Tuple<int, bool>> mandatorsToAdd;
                    var localObject = TryGetLocallyModifiedObject(downloadedDto, locallyModifedObjectsByIds);

                    // ToAccount also fills the mandator pairs that later drive link updates in
                    // ApplyChangesToLocalDBImplementation.
                    var cloudObject = downloadedDto.ToAccount(mandatorIdLookupTable, out mandatorsToAdd);

                    // DTOs that ToAccount cannot convert produce no merge record.
                    if (cloudObject == null) { continue; }
                    // The display text uses Number and falls back to PropNumber, then to the local
                    // account's values if both are blank.
                    var displayText = !string.IsNullOrWhiteSpace(cloudObject.Number) ? cloudObject.Number : cloudObject.PropNumber;

                    var changeType = downloadedDto.Operation.ToChangeTypes();
                    if (localObject != null)
                    {
                        // For a locally modified account, a remote delete becomes
                        // DeletedInLocalAndRemoteDB. A non-delete with identical properties keeps
                        // its change type, or becomes ForcedSync when forcing. Anything else
                        // becomes Conflict.
                        changeType = changeType == ChangeTypes.DeletedRemoteDB ? ChangeTypes.DeletedInLocalAndRemoteDB :
                            downloadedDto.Operation != DatabaseOperationType.Delete && cloudObject.HaveSameProperties(localObject) ?
                            ForceSyncAllObjects ? ChangeTypes.ForcedSync : changeType : ChangeTypes.Conflict;
                        if (string.IsNullOrEmpty(displayText))
                        {
                            displayText = !string.IsNullOrWhiteSpace(localObject.Number) ? localObject.Number : localObject.PropNumber;
                        }
                    }
                    else if (existedObjectIds.Contains(cloudObject.Id))
                    {
                        if (changeType == ChangeTypes.DeletedRemoteDB)
                        {
                            continue;
                        }
                        changeType = ChangeTypes.ConflictDeletedInLocalDB;
                    }

                    var mergeDto = new MergeDto()
                    {
                        CloudObject = cloudObject,
                        LocalObject = localObject,
                        Id = downloadedDto.AccountId,
                        NovaId = downloadedDto.AccountId,
                        DisplayText = !string.IsNullOrEmpty(displayText) ? displayText : string.Empty,
                        ObjectType = ObjectType,
                        ChangeType = changeType,
                        MergeOperation = changeType.ToDownloadMergeOperation(),
                        Differences = changeType == ChangeTypes.Conflict && localObject != null ? localObject.GetDifferences(cloudObject) : null,
                        AdditionalObject = mandatorsToAdd,
                    };

                    mergeDtos.Add(mergeDto);
                }
            }

            return mergeDtos;
        }

        /// <summary>
        /// Looks up the locally modified account by the DTO's AccountId and returns null when it
        /// has none.
        /// </summary>
        private Account TryGetLocallyModifiedObject(AccountDTO accountDto, Dictionary<Guid, Account> locallyModifiedObjectsByIds)
        {
            Account validationDto = null;

            if (locallyModifiedObjectsByIds.TryGetValue(accountDto.AccountId, out validationDto))
            {
                return validationDto;
            }

            return null;
        }
    }
}
