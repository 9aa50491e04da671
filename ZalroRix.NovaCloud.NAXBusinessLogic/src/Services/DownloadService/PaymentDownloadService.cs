/*
 * Downloads the payments of one mandator from the cloud, compares them with locally changed
 * payments, and writes the chosen results to the local database. DownloadImplementation stores the
 * downloaded DTOs, and CreateMergeDtos turns them into MergeDto entries with a change type and a
 * default merge operation. ApplyChangesToLocalDBImplementation applies the entries marked
 * KeepLocalDB or TakeFromRemoteDB in one transaction and records their ids.
 * ComfirmDownloadsImplementation then sends those ids back with the same time range.
 * ServiceLocator, NovaMandator, the time range, ErrorCodes, History and ProcessedIds come from the
 * base class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services.DownloadService
{
    /// <summary>
    /// Implements the synchronization service of payments
    /// </summary>
    internal class PaymentDownloadService : ObjectDownloadServiceBase<Payment>, IPaymentDownloadService
    {
        /// <summary>
        /// ObjectType.Payment goes to the base, and CreateMergeDtos later stamps it on every
        /// MergeDto.
        /// </summary>
        internal PaymentDownloadService(IServiceLocator serviceLocator, DateTime timeStamp, bool forceSyncAllObjects, INovaCloudSyncHistoryService historyService, ServiceType serviceType) :
            base(serviceLocator, ObjectType.Payment, timeStamp, forceSyncAllObjects, historyService, serviceType) { }

        /// <summary>
        /// Entries marked KeepLocalDB and TakeFromRemoteDB are both confirmed, with the payment id
        /// used as both ids. Only TakeFromRemoteDB changes data, and other operations are neither
        /// applied nor confirmed.
        /// </summary>
        protected override bool ApplyChangesToLocalDBImplementation(List<MergeDto> mergeDtos)
        {
            var conflictedObjectIds = new List<Guid>();
            var deletedObjectIds = new List<Guid>();
            var processedIds = new List<SynchronizationConfirmationDTO>();
            // All changes share one transaction that is committed after Save. If an exception
            // escapes first, the unit of work is disposed without a commit, and ProcessedIds stays
            // unchanged because it is only extended after this block.
            using (var unitOfWork = UnitOfWork)
            {
                unitOfWork.BeginTransaction();
                var paymentRepository = unitOfWork.Payments;
                if (mergeDtos.Any(d => d.MergeOperation == MergeOperations.TakeFromRemoteDB))
                {
                    //touch all downloadable entities to put them together in the cache before updating.
                    List<Guid> idsForEagerFetch = mergeDtos.Where(d => d.MergeOperation == MergeOperations.TakeFromRemoteDB).Select(m => m.Id).ToList();
                    paymentRepository.Get(idsForEagerFetch);
                }

                foreach (var mergeDto in mergeDtos.Where(d => d.MergeOperation == MergeOperations.KeepLocalDB || d.MergeOperation == MergeOperations.TakeFromRemoteDB))
                {
                    var cloudObject = mergeDto.CloudObject as Payment;
                    var localObject = mergeDto.LocalObject as Payment;
                    // An entry with neither object has no id, so it is neither applied nor
                    // confirmed.
                    if (cloudObject == null && localObject == null) continue;
                    var paymentId = localObject != null ? localObject.Id : cloudObject.Id;
                    processedIds.Add(new SynchronizationConfirmationDTO() { MakerId = paymentId, NovaId = paymentId });

                    if (mergeDto.MergeOperation == MergeOperations.KeepLocalDB) continue;

                    if (mergeDto.MergeOperation == MergeOperations.TakeFromRemoteDB)
                    {
                        // When both sides deleted the payment, nothing is removed from the
                        // repository; only the metadata for mergeDto.Id is cleared.
                        if (mergeDto.ChangeType == ChangeTypes.DeletedInLocalAndRemoteDB)
                        {
                            deletedObjectIds.Add(mergeDto.Id);
                        }
                        else if (mergeDto.ChangeType == ChangeTypes.DeletedRemoteDB || mergeDto.ChangeType == ChangeTypes.ConflictDeletedInRemoteDB)
                        {
                            // Remote deletions, including ones that conflict with a local edit,
                            // delete the local row and clear its metadata.
                            if (paymentId != Guid.Empty)
                            {
                                paymentRepository.Delete(paymentId);
                                deletedObjectIds.Add(paymentId);
                            }
                        }
                        else if (localObject != null && cloudObject != null)
                        {
                            // Both versions exist, so the cloud values are copied onto the loaded
                            // local entity and saved. The id also goes into deletedObjectIds, so
                            // the payment's change-tracking metadata is removed below.
                            deletedObjectIds.Add(localObject.Id);
                            cloudObject.CopyPropertiesTo(localObject, true);
                            paymentRepository.Update(localObject);
                        }
                        else if (cloudObject != null)
                        {
                            // Only the cloud version exists, and AddOrUpdate writes it locally. A
                            // payment that was deleted locally is restored and its id collected so
                            // its metadata is cleared; other cloud-only payments leave the
                            // metadata alone.
                            if (mergeDto.ChangeType == ChangeTypes.ConflictDeletedInLocalDB)
                            {
                                conflictedObjectIds.Add(cloudObject.Id);
                            }
                            paymentRepository.AddOrUpdate(cloudObject);
                        }
                    }
                }

                if (conflictedObjectIds.Any() || deletedObjectIds.Any())
                {
                    // The two lists are merged so that one DeleteByObjectIds call removes the
                    // Payment metadata for all conflicted and deleted ids.
                    conflictedObjectIds.AddRange(deletedObjectIds);
                    unitOfWork.NovaCloudSynMetas.DeleteByObjectIds(SyncTableNames.Payment, conflictedObjectIds);
                }
                unitOfWork.Save();
                unitOfWork.CommitTransaction();
            }

            ProcessedIds.AddRange(processedIds);
            return true;
        }

        protected override bool ComfirmDownloadsImplementation(ITaskInfo taskInfo)
        {
            // The error count is remembered so that only an error code added during this call is
            // copied into History.ErrorMsg.
            int errorCountBefore = ErrorCodes.Count;
            try
            {
                ICloudPaymentsSynchronizationService cloudPaymentsSynchronizationService = ServiceLocator.Resolve<ICloudPaymentsSynchronizationService>();
                // Sends the ProcessedIds gathered while applying, with the same mandator and time
                // range used for the download, and passes the service's result through.
                return cloudPaymentsSynchronizationService.ConfirmDownload(taskInfo, NovaMandator.PayMakerMandatorId, RangeStartUtc, RemoteTimeStampUtc, ProcessedIds);
            }
            catch (Exception exception)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, exception);
                if (ErrorCodes.Count > errorCountBefore)
                {
                    History.ErrorMsg = ErrorCodes[ErrorCodes.Count - 1].ToString();
                }
                // Any exception is logged and turned into false; History.ErrorMsg takes the newest
                // code only if ErrorCodes grew meanwhile.
                return false;
            }
        }

        /// <summary>
        /// Set by DownloadImplementation and read by CreateMergeDtos, so the download must run
        /// first; null or empty yields no merge entries.
        /// </summary>
        private List<PaymentDTO> DownloadedObjects { get; set; }

        protected override bool DownloadImplementation(ITaskInfo taskInfo)
        {
            // Failures are handled as in the confirm step. When an exception occurs, the
            // assignment below never runs, so DownloadedObjects keeps its earlier value.
            int errorCountBefore = ErrorCodes.Count;
            try
            {
                ICloudPaymentsSynchronizationService cloudPaymentsSynchronizationService = ServiceLocator.Resolve<ICloudPaymentsSynchronizationService>();
                DownloadedObjects = cloudPaymentsSynchronizationService.Download(taskInfo, NovaMandator.PayMakerMandatorId, ForceSyncAllObjects ? SynchronizationOptionCode.ResyncObjects : SynchronizationOptionCode.NoOptions, RangeStartUtc, RemoteTimeStampUtc);
                return true;
            }
            catch (Exception exception)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, exception);
                if (ErrorCodes.Count > errorCountBefore)
                {
                    History.ErrorMsg = ErrorCodes[ErrorCodes.Count - 1].ToString();
                }
                return false;
            }
        }

        protected override List<MergeDto> CreateMergeDtos()
        {
            var mergeDtos = new List<MergeDto>();
            if (DownloadedObjects != null && DownloadedObjects.Any())
            {
                var mandatorTextIdLookupTable = MandatorIdLookupTable;
                // Filled by the next call with the ids of the payments deleted locally. Deletions
                // are detected from this set.
                var paymentIdsInLocalDB = new HashSet<Guid>();
                // Locally new or modified payments are indexed by id, so
                // TryGetLocallyModifiedObject can match each downloaded PaymentId in one lookup.
                var modifiedObjectsInLocalDB = ToDictionary(GetModifiedOrNewPaymentsFromLocalDB(ForceSyncAllObjects, paymentIdsInLocalDB));//if force sync is enabled it should include all PAYMAKER payments 
                foreach (var downloadedDto in DownloadedObjects)
                {
                    var objectInLocalDb = TryGetLocallyModifiedObject(downloadedDto, modifiedObjectsInLocalDB);
                    var cloudObject = downloadedDto.ToPayment(mandatorTextIdLookupTable);
                    // A download that ToPayment cannot convert is dropped and gets no entry.
                    if (cloudObject == null) continue;
                    var displayText = cloudObject.ToDisplayText();
                    // The display text falls back to the local object's text, then to empty.
                    if (string.IsNullOrWhiteSpace(displayText)) displayText = objectInLocalDb != null ? objectInLocalDb.ToDisplayText() : string.Empty;
                    var changeType = downloadedDto.Operation.ToChangeTypes();
                    if (objectInLocalDb != null)
                    {
                        // A local edit against a remote delete becomes ConflictDeletedInRemoteDB.
                        if (changeType == ChangeTypes.DeletedRemoteDB)
                        {
                            changeType = ChangeTypes.ConflictDeletedInRemoteDB;
                        }
                        else
                        {
                            // Differing properties, or a Delete operation reaching this branch,
                            // give Conflict. Equal properties give EqualConflict under forced
                            // sync; otherwise the downloaded change type is kept, so a remote
                            // update identical to the local edit is applied as downloaded.
                            bool objectsHaveSameProperties = downloadedDto.Operation != DatabaseOperationType.Delete && cloudObject.HaveSameProperties(objectInLocalDb);
                            changeType = !objectsHaveSameProperties ? ChangeTypes.Conflict : objectsHaveSameProperties && ForceSyncAllObjects ? ChangeTypes.EqualConflict : changeType;
                        }
                    }
                    else if (paymentIdsInLocalDB.Contains(cloudObject.Id))
                    {
                        // The payment is absent from the modified set but was deleted locally. A
                        // remote delete then needs no entry, and any other change becomes
                        // ConflictDeletedInLocalDB.
                        if (changeType == ChangeTypes.DeletedRemoteDB)
                        {
                            continue;
                        }
                        changeType = ChangeTypes.ConflictDeletedInLocalDB;
                    }

                    // The default merge operation is derived from the final change type.
                    // Differences are computed only for a Conflict that has a local object, and
                    // the cast yields null if GetDifferences returns another type.
                    var mergeDto = new MergeDto
                    {
                        CloudObject = cloudObject,
                        LocalObject = objectInLocalDb,
                        Id = downloadedDto.PaymentId,
                        NovaId = downloadedDto.PaymentId,
                        DisplayText = !string.IsNullOrEmpty(displayText) ? displayText : string.Empty,
                        ObjectType = ObjectType,
                        ChangeType = changeType,
                        MergeOperation = changeType.ToDownloadMergeOperation(),
                        Differences = changeType == ChangeTypes.Conflict && objectInLocalDb != null ? objectInLocalDb.GetDifferences(cloudObject) as Dictionary<string, Tuple<object, object>> : null
                    };
                    mergeDtos.Add(mergeDto);
                }
            }
            return mergeDtos;
        }

        /// <summary>
        /// Returns the locally modified payment whose id equals the DTO's PaymentId, or null when
        /// the dictionary holds none.
        /// </summary>
        private Payment TryGetLocallyModifiedObject(PaymentDTO paymentDto, Dictionary<Guid, Payment> locallyModifiedObjectsByIds)
        {
            Payment payment;
            if (locallyModifiedObjectsByIds.TryGetValue(paymentDto.PaymentId, out payment)) return payment;
            return null;
        }
    }
}
