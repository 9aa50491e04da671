/*
 * Uploads locally changed and deleted customer records to a cloud synchronization service as
 * member records. GetModifiedOrNewObjectsFromDB gathers changed customers, adding any whose ids
 * sit in the shared DirtyObjectManager.IdsOfDirtyCustomers set. CreateMergeDtos turns these, plus
 * deleted ids taken from inherited sync metadata, into merge entries. UploadImplementation
 * converts the TakeFromLocalDB entries into MemberSyncDto objects, sends them in one call and
 * records the returned results. DeleteMetaDataOfUploadedObjects removes change-tracking rows for
 * the inherited UploadedObjectIds, and the dirty id set is the state shared across these methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using AutoMapper;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.Synchronization;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.UploadService;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization;
using Sellaza.Welletro.SystemAccess.Service.DataContracts;
using CustomerFunction = ZalroRix.NovaCloud.NAXDatabase.Entities.CustomerFunction;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services.UploadService
{
    /// <summary>
    /// Binds the generic upload base to the local Customer entity, so ModifiedOrNewObjects and
    /// LocalObject hold Customer instances.
    /// </summary>
    internal class CustomerUploadService : AccessDatabaseObjectUploadServiceBase<Customer>, ICustomerUploadService
    {
        /// <summary>
        /// The object type is fixed to Customer here rather than taken from the caller; every other
        /// argument is handed to the base unchanged.
        /// </summary>
        internal CustomerUploadService(IServiceLocator serviceLocator, DateTime timeStamp, bool forceSyncAllObjects, INovaCloudSyncHistoryService historyService, ServiceType serviceType)
            : base(serviceLocator, Sellaza.Welletro.MakerConnector.Service.DataContracts.ObjectType.Customer, timeStamp, forceSyncAllObjects, historyService, serviceType)
        {
        }

        #region [Abstract Implementation]

        /// <summary>
        /// Returns true when there is nothing to send, meaning a null list or no TakeFromLocalDB
        /// entries. Returns false when the service gives back null or nothing. Otherwise the result
        /// reports whether every entry was confirmed: with 5 entries, 3 of them TakeFromLocalDB, a
        /// reply of 3 yields true, while a reply of 2 yields false.
        /// </summary>
        protected override bool UploadImplementation(ITaskInfo taskInfo, List<MergeDto> mergeDtos)
        {
            // The dirty id set is cleared only after the service confirmed every entry sent.
            // Otherwise its ids stay in it when CreateMergeDtos or GetModifiedOrNewObjectsFromDB
            // next reads it.
            if (mergeDtos != null)
            { 
                if (mergeDtos.Any(m => m.MergeOperation == MergeOperations.TakeFromLocalDB))
                {
                    // The four lookup tables are loaded once for the whole batch rather than once
                    // for each customer.
                    var lookupTables = GetCustomerReleatedLookupTables();
                    var members = new List<MemberSyncDto>();
                    foreach (var mergeDto in mergeDtos.Where(m => m.MergeOperation == MergeOperations.TakeFromLocalDB))
                    {
                        // Entries that CreateMergeDtos builds from deleted ids set no LocalObject,
                        // so they take the else branch.
                        var customer = mergeDto.LocalObject as Customer;
                        MemberSyncDto memberSyncDto = null;

                        if (customer != null)
                        {
                            memberSyncDto = customer.ToMemberDto(lookupTables.MemberTypeIdLookup, lookupTables.SalutationIdLookup, lookupTables.FeeIdLookup, lookupTables.FunctionIdLookup);
                            memberSyncDto.MemberSyncOperation = mergeDto.ChangeType.ToMemberSyncOperation();
                        }
                        else
                        {
                            // A delete needs only the id, so the member carries no other data.
                            memberSyncDto = new MemberSyncDto
                            {
                                Member = new Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization.MemberDto { Id = mergeDto.Id },
                                MemberSyncOperation = Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization.MemberSyncOperation.Delete
                            };
                        }

                        members.Add(memberSyncDto);
                    }

                    // All members go in a single call, scoped to the current mandator's
                    // PayMakerMandatorId.
                    var syncService = this.ServiceLocator.Resolve<ICloudCustomersSynchronizationService>().Upload(taskInfo, this.NovaMandator.PayMakerMandatorId, members);
                    if (syncService != null && syncService.Any())
                    {
                        // Results are recorded before the completeness check, so a partial upload
                        // still gets its confirmed ids recorded.
                        this.UpdateUploadedObjectIds(syncService);
                        // Only TakeFromLocalDB entries are counted, matching the members that were
                        // built above.
                        var allUploaded = syncService.Count == mergeDtos.Count(m => m.MergeOperation == MergeOperations.TakeFromLocalDB);
                        if (allUploaded)
                        {
                            DirtyObjectManager.IdsOfDirtyCustomers.Clear();
                        }
                        return allUploaded;
                    }
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Fills all four id lookup tables inside a single unit of work, which is disposed before
        /// the tables are returned and used.
        /// </summary>
        private CustomerRelatedLookupTables GetCustomerReleatedLookupTables()
        {
            var lookupTables = new CustomerRelatedLookupTables();
            using (var uow = this.AccessDBUnitOfWork)
            {
                lookupTables.FeeIdLookup = uow.Fees.GetIdByDsnLookupTable();
                lookupTables.FunctionIdLookup = uow.Functions.GetIdByDsnLookupTable();
                lookupTables.MemberTypeIdLookup = uow.Types.GetIdByDsnLookupTable();
                lookupTables.SalutationIdLookup = uow.Salutations.GetIdByDsnLookupTable();
            }
            return lookupTables;
        }

        /// <summary>
        /// Deletes the change tracking entries of the uploaded objects from the local database
        /// </summary>
        protected override void DeleteMetaDataOfUploadedObjects()
        {
            // Skips opening the database when nothing was uploaded.
            if (this.UploadedObjectIds.Any())
            {
                using (var uow = this.AccessDBUnitOfWork)
                {
                    uow.CustomerCloudDirties.DeleteByObjectIds(this.UploadedObjectIds);
                    // Without Save the deletes would not be persisted, and the same rows would be
                    // found again as changes.
                    uow.Save();
                }
            }
        }

        /// <summary>
        /// Chooses one of three mutually exclusive ways to turn changed customers into entries: a
        /// forced full sync, a metadata tracker, or the dirty id set. Deletions are appended
        /// afterwards whichever way was taken.
        /// </summary>
        protected override List<MergeDto> CreateMergeDtos()
        {
            var mergeDtos = new List<MergeDto>();
            // Only the first metadata entry flagged NeedsDatabaseLoad is used; any others are
            // ignored.
            var dirtyDeletedTracker = this.SyncMetaDtos.FirstOrDefault(m => m.NeedsDatabaseLoad);

            if (this.ModifiedOrNewObjects != null && this.ModifiedOrNewObjects.Any())
            {
                // In a forced sync every loaded customer is sent without telling new records apart
                // from modified ones.
                if (this.ForceSyncAllObjects)
                {
                    foreach (var customer in this.ModifiedOrNewObjects)
                    {
                        var mergeDto = new MergeDto
                        {
                            LocalObject = customer,
                            Id = customer.Id,
                            NovaId = customer.Id,
                            DisplayText = customer.ToDisplayText(),
                            ObjectType = this.ObjectType,
                            ChangeType = ChangeTypes.AddedOrModifiedLocalDB,
                            MergeOperation = MergeOperations.TakeFromLocalDB
                        };
                        mergeDtos.Add(mergeDto);
                    }
                }
                else if (dirtyDeletedTracker != null)
                {
                    foreach (var customer in this.ModifiedOrNewObjects)
                    {
                        // For example, a customer whose id appears in NewObjectIds is marked New;
                        // any other customer is marked ModifiedLocalDB.
                        var changeType = dirtyDeletedTracker.NewObjectIds.Contains(customer.Id) ? ChangeTypes.New : ChangeTypes.ModifiedLocalDB;
                        var mergeDto = new MergeDto
                        {
                            LocalObject = customer,
                            Id = customer.Id,
                            NovaId = customer.Id,
                            DisplayText = customer.ToDisplayText(),
                            ObjectType = this.ObjectType,
                            ChangeType = changeType,
                            MergeOperation = MergeOperations.TakeFromLocalDB
                        };
                        mergeDtos.Add(mergeDto);
                    }
                }
                else if (DirtyObjectManager.IdsOfDirtyCustomers.Any() && this.ModifiedOrNewObjects.Any())
                {
                    foreach (var customer in this.ModifiedOrNewObjects)
                    {
                        if (DirtyObjectManager.IdsOfDirtyCustomers.Contains(customer.Id))
                        {
                            var changeType = ChangeTypes.ModifiedLocalDB;
                            var mergeDto = new MergeDto
                            {
                                LocalObject = customer,
                                Id = customer.Id,
                                NovaId = customer.Id,
                                DisplayText = customer.ToDisplayText(),
                                ObjectType = this.ObjectType,
                                ChangeType = changeType,
                                MergeOperation = MergeOperations.TakeFromLocalDB
                            };
                            mergeDtos.Add(mergeDto);
                        }
                    }
                }
            }

            // When no entry needs a database load, the first metadata entry for the Customer table
            // is used instead, so that deletions are still found.
            if (dirtyDeletedTracker == null)
            {
                if (this.SyncMetaDtos.Any(r => r.TableName == SyncTableNames.Customer))
                {
                    dirtyDeletedTracker = this.SyncMetaDtos.First(r => r.TableName == SyncTableNames.Customer);
                }
            }

            if (dirtyDeletedTracker != null && dirtyDeletedTracker.DeletedObjectIds.Any())
            {
                foreach (var deletedId in dirtyDeletedTracker.DeletedObjectIds)
                {
                    // The display text comes from the delete record's AdditionalField1. When no
                    // matching delete record has one, the text is empty.
                    var changeTrack = dirtyDeletedTracker.MetaDataList.FirstOrDefault(m => m.ObjectId == deletedId && m.DatabaseOperation == DatabaseOperations.Delete && !string.IsNullOrEmpty(m.AdditionalField1));
                    var displayText = changeTrack?.AdditionalField1 ?? string.Empty;

                    var mergeDto = new MergeDto
                    {
                        Id = deletedId,
                        NovaId = Guid.Empty,
                        DisplayText = displayText,
                        ObjectType = this.ObjectType,
                        ChangeType = ChangeTypes.DeletedLocalDB,
                        MergeOperation = MergeOperations.TakeFromLocalDB
                    };
                    mergeDtos.Add(mergeDto);
                }
            }

            return mergeDtos;
        }

        /// <summary>
        /// Loads changed customers, then adds dirty ones that were missing from that result. For
        /// example, with dirty ids {A, B, C} and a loaded list [A, D], B and C are fetched and
        /// appended, giving [A, D, B, C].
        /// </summary>
        protected override List<Customer> GetModifiedOrNewObjectsFromDB()
        {
            var customers = GetModifiedOrNewCustomersFromLocalDB(this.ForceSyncAllObjects, null);
            if (!ForceSyncAllObjects && DirtyObjectManager.IdsOfDirtyCustomers.Any())
            {
                // Works on a copy so the shared dirty set is left untouched, since
                // UploadImplementation clears it only after a complete upload.
                var dirtyIds = new HashSet<Guid>(DirtyObjectManager.IdsOfDirtyCustomers);
                foreach (var customer in customers)
                {
                    if (dirtyIds.Contains(customer.Id))
                    {
                        dirtyIds.Remove(customer.Id);
                    }
                }
                if (dirtyIds.Any())
                {
                    using (var uow = this.AccessDBUnitOfWork)
                    {
                        var dirtyCustomers = uow.Customers.Get(dirtyIds.ToList());
                        // Dirty ids that no longer exist in the database return nothing and are
                        // simply left out.
                        if (dirtyCustomers != null && dirtyCustomers.Any())
                        {
                            customers.AddRange(dirtyCustomers);
                        }
                    }
                }
            }
            return customers;
        }
        #endregion
    }
}
