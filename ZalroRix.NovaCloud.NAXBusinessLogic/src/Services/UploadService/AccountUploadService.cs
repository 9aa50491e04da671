/*
 * Sends locally added, changed and deleted accounts to the cloud accounts synchronization service.
 * CreateMergeDtos builds merge entries from the modified or new accounts and from the deleted IDs
 * in change-tracking metadata, and it marks each entry TakeFromLocalDB. UploadImplementation turns
 * those entries into AccountDTOs and sends them in a single batch, attaching to each account its
 * per-mandator rows, restricted to mandators that appear in service registrations.
 * UpdateUploadedObjectIds records the confirmed results, and DeleteMetaDataOfUploadedObjects then
 * clears the sync metadata for exactly those IDs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

using ZalroRix.NovaCloud.NAXBusinessLogic.Model;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services.UploadService
{
    #region Using Directives

    using Enums;
    using Extensions;
    using Interfaces;
    using Interfaces.Synchronization;
    using Interfaces.UploadService;
    using NAXDatabase.Entities;
    using NAXDatabase.Enums;
    using NAXDatabase.Interfaces;

    #endregion

    internal class AccountUploadService : ObjectUploadServiceBase<Account>, IAccountUploadService
    {
        #region Constructors

        internal AccountUploadService(IServiceLocator serviceLocator
            , DateTime timeStamp
            , bool forceSyncAllObjects
            , INovaCloudSyncHistoryService historyService
            , ServiceType serviceType)
            : base(serviceLocator
                , ObjectType.Account
                , timeStamp
                , forceSyncAllObjects, historyService, serviceType)
        {
        }

        #endregion

        #region Overrides of ObjectUploadServiceBase<Account>

        protected override bool UploadImplementation(ITaskInfo taskInfo, List<MergeDto> mergeDtos)
        {
            // A null list means there is nothing to send, so it counts as success.
            if (mergeDtos == null) return true;

            // When no entry is marked TakeFromLocalDB, the service is never called and the result
            // is true.
            if (mergeDtos.Any(m => m.MergeOperation == MergeOperations.TakeFromLocalDB))
            {
                var uploadData = new List<AccountDTO>();

                var mandatorLookupTable = this.MandatorGuidIDLookupTable;
                // The per-mandator lookup is built once for the whole batch rather than queried
                // once per account.
                var accountPerMandatorsByAccountId = this.GetAccountPerMandatorsByAccountId();

                foreach (var mergeDto in mergeDtos.Where(m => m.MergeOperation == MergeOperations.TakeFromLocalDB))
                {
                    var account = mergeDto.LocalObject as Account;
                    AccountDTO dto = null;
                    // Deletion entries from CreateMergeDtos carry no LocalObject. They become
                    // delete DTOs that carry only the account ID.
                    if (account != null)
                    { 
                        dto = account.ToAccountDto(mandatorLookupTable, GetAccountPerMandators(accountPerMandatorsByAccountId, account.Id));
                        dto.Operation = mergeDto.ChangeType.ToDatabaseOperationType();
                    }
                    else
                    {
                        dto = new AccountDTO()
                        {
                            Operation = DatabaseOperationType.Delete,
                            AccountId = mergeDto.Id
                        };
                        
                    }
                    uploadData.Add(dto);
                }

                // Every DTO goes in one call under the PayMaker mandator ID, whatever the current
                // user's mandator is.
                var confirmedDtos = this.ServiceLocator.Resolve<ICloudAccountsSynchronizationService>().Upload(taskInfo, NovaMandator.PayMakerMandatorId, uploadData);

                if (confirmedDtos != null && confirmedDtos.Any())
                {
                    this.UpdateUploadedObjectIds(confirmedDtos);
                    // Success requires every sent entry to be confirmed. For example, with 5 sent
                    // and 4 confirmed this returns false, but the 4 IDs are still recorded so that
                    // their metadata gets cleared.
                    return confirmedDtos.Count == mergeDtos.Count(m => m.MergeOperation == MergeOperations.TakeFromLocalDB);
                }

                // A null or empty confirmation records no IDs, so no metadata is deleted for this
                // batch.
                return false;
            }
            return true;
        }

        protected override void DeleteMetaDataOfUploadedObjects()
        {
            if (UploadedObjectIds.Any())
            {
                // The unit of work is disposed after Save. Both deletions below are committed by
                // that single Save.
                using (var unitOfWork = UnitOfWork)
                {
                    unitOfWork.NovaCloudSynMetas.DeleteByObjectIds(SyncTableNames.Account, this.UploadedObjectIds, UserContext.Instance.CurrentMandatorId);
                    // Per-mandator metadata is matched by AdditionalField1, which holds the
                    // account GUID as a string. That is why the IDs are converted with ToString.
                    unitOfWork.NovaCloudSynMetas.DeleteByMandatorIdAndAdditionalField1(SyncTableNames.AccountPerMandator, UserContext.Instance.CurrentMandatorId, this.UploadedObjectIds.Select(g => g.ToString()).ToList());

                    unitOfWork.Save();
                }
            }
        }

        protected override List<MergeDto> CreateMergeDtos()
        {
            var mergeDtos = new List<MergeDto>();

            // This takes the first metadata entry that needs a database load, whatever its table.
            // Both the change-type choice and the deletion list depend on it.
            var metaDataDto = this.SyncMetaDtos.FirstOrDefault(m => m.NeedsDatabaseLoad);

            //Create merge dtos for objects that are new or modified in AppDB.
            if (ModifiedOrNewObjects != null && ModifiedOrNewObjects.Any())
            {
                // A forced sync sends every loaded account as AddedOrModifiedLocalDB and does not
                // consult metadata.
                if (this.ForceSyncAllObjects)
                {
                    foreach (var account in this.ModifiedOrNewObjects)
                    {
                        var mergeDto = new MergeDto()
                        {
                            LocalObject = account,
                            Id = account.Id,
                            NovaId = account.Id,
                            DisplayText = account.ToDisplayText(),
                            ObjectType = this.ObjectType,
                            ChangeType = ChangeTypes.AddedOrModifiedLocalDB,
                            MergeOperation = MergeOperations.TakeFromLocalDB
                        };
                        mergeDtos.Add(mergeDto);
                    }
                }
                else
                {
                    // Without a forced sync, modified accounts produce entries only when a
                    // metadata entry needing a load exists. Otherwise they are skipped.
                    if (metaDataDto != null)
                    {
                        foreach (var account in this.ModifiedOrNewObjects)
                        {
                            // An ID listed in NewObjectIds is reported as added, and any other
                            // loaded account as modified.
                            var changeType = metaDataDto.NewObjectIds.Contains(account.Id) ? ChangeTypes.AddedLocalDB : ChangeTypes.ModifiedLocalDB;
                            var mergeDto = new MergeDto()
                            {
                                LocalObject = account,
                                Id = account.Id,
                                NovaId = account.Id,
                                DisplayText = account.ToDisplayText(),
                                ObjectType = this.ObjectType,
                                ChangeType = changeType,
                                MergeOperation = MergeOperations.TakeFromLocalDB
                            };
                            mergeDtos.Add(mergeDto);
                        }
                    }
                }
            }
            // Create merge dtos for objects that were deleted in AppDB.
            if (metaDataDto == null)
            {
                // When no entry needs a load, the Account table's metadata is used so that
                // deletions can still be found.
                if (this.SyncMetaDtos.Any(r => r.TableName == SyncTableNames.Account))
                {
                    metaDataDto = this.SyncMetaDtos.First(r => r.TableName == SyncTableNames.Account);
                }
            }

            if (metaDataDto != null && metaDataDto.DeletedObjectIds.Any())
            {
                // This lookup is narrower than metaDataDto: it must be the Account table and must
                // need a load. It may be null, in which case GetDeletedAccountNumber falls back to
                // the account list.
                var accountMetaData = this.SyncMetaDtos.FirstOrDefault(m => m.TableName == SyncTableNames.Account && m.NeedsDatabaseLoad);

                // All accounts are loaded once and shared by every display-text lookup in the
                // loop.
                var accounts = this.GetAllAccounts();

                foreach (var id in metaDataDto.DeletedObjectIds)
                {
                    // Deleted entries have no local object and an empty NovaId. Their display text
                    // is the last known account number, or an empty string.
                    var mergeDto = new MergeDto()
                    {
                        Id = id,
                        NovaId = Guid.Empty,
                        DisplayText = this.GetDeletedAccountNumber(id, accountMetaData, accounts),
                        ObjectType = this.ObjectType,
                        ChangeType = ChangeTypes.DeletedLocalDB,
                        MergeOperation = MergeOperations.TakeFromLocalDB
                    };
                    mergeDtos.Add(mergeDto);
                }
            }
            return mergeDtos;
        }

        protected override List<Account> GetModifiedOrNewObjectsFromDB(ServiceType serviceType)
        {
            // The serviceType parameter is not passed on. Only ForceSyncAllObjects affects which
            // accounts are loaded.
            return this.GetModifiedOrNewAccountsFromLocalDB(this.ForceSyncAllObjects);
        }

        #endregion

        #region Account-PER-Mandator-Look-up-table

        private Dictionary<Guid, List<AccountPerMandator>> GetAccountPerMandatorsByAccountId()
        {
            var accountPerMandatorsByAccountId = new Dictionary<Guid, List<AccountPerMandator>>();

            using (var readOnlyRepos = this.ReadOnlyRepos)
            {
                // The mandator IDs come from the service registrations' PayMakerOldMandatorId
                // values. The HashSet makes each per-row membership check constant time.
                var payMakerIds = new HashSet<int>(readOnlyRepos.ServiceRegistrations.GetAll().Select(r => r.PayMakerOldMandatorId).Distinct());

                foreach (var accountPerMandator in readOnlyRepos.AccountPerMandators.GetAll())
                {
                    // Per-mandator rows belonging to mandators that are not registered are left
                    // out of the upload.
                    if (payMakerIds.Contains(accountPerMandator.MandatorId))
                    {
                        List<AccountPerMandator> accountPerMandators;

                        // Rows are grouped by account, and a list is created the first time an
                        // account ID is seen.
                        if (!accountPerMandatorsByAccountId.TryGetValue(accountPerMandator.AccountId, out accountPerMandators))
                        {
                            accountPerMandators = new List<AccountPerMandator>();
                            accountPerMandatorsByAccountId[accountPerMandator.AccountId] = accountPerMandators;
                        }
                        accountPerMandators.Add(accountPerMandator);
                    }
                }
            }
           
            return accountPerMandatorsByAccountId;
        }

        private List<AccountPerMandator> GetAccountPerMandators(Dictionary<Guid, List<AccountPerMandator>> accoutPerMandatorsByAccountId, Guid accountId)
        {
            // An account with no rows gets a fresh empty list, which is not stored back into the
            // dictionary. ToAccountDto therefore always receives a non-null list.
            if (!accoutPerMandatorsByAccountId.TryGetValue(accountId, out var accountPerMandatorsList))
            {
                accountPerMandatorsList = new List<AccountPerMandator>();
            }

            return accountPerMandatorsList;
        }

        #endregion
        
        #region helper methods 

        /// <summary>
        /// The account's own record is already gone by now. The number is recovered first from the
        /// delete record in change tracking, then from the loaded accounts.
        /// </summary>
        private string GetDeletedAccountNumber(Guid deletedAccountId,
            ChangeTrackingMetaDto accountMetaData,
            IEnumerable<Account> accounts)
        {
            // First try to find in nova change tracking records
            if (accountMetaData != null)
            {
                // Only a Delete operation for this ID counts. AdditionalField1 on that record is
                // expected to carry the account number.
                var navChangeTrackingRecord = accountMetaData.MetaDataList.FirstOrDefault(m => m.ObjectId == deletedAccountId && m.DatabaseOperation == DatabaseOperations.Delete);
                if (navChangeTrackingRecord != null && !string.IsNullOrEmpty(navChangeTrackingRecord.AdditionalField1))
                {
                    return navChangeTrackingRecord.AdditionalField1;
                }
            }

            // If not found in change tracking records, try to find in accounts collection
            if (accounts != null)
            {
                // This fallback finds a match only if the account is still present among the
                // accounts loaded by GetAllAccounts.
                var account = accounts.FirstOrDefault(a => a.Id == deletedAccountId);
                if (account != null)
                {
                    return account.Number;
                }
            }

            // if still not found, return empty string
            return string.Empty;
        }
        

        #endregion
    }
}
