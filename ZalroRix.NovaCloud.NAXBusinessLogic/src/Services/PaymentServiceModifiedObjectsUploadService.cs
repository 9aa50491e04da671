/*
 * Gathers changed records of five kinds (users, user permissions, accounts, account transactions
 * and payments) and sends them in two phases. The constructor resolves one per-type upload service
 * for each kind, all sharing the same timestamp, force flag, history service and service type.
 * LoadModifiedObjects first deletes sync metadata created after the timestamp. It then asks each
 * per-type service for its MergeDto list and keeps the non-empty lists in MergeDtosByObjectType.
 * UploadModifiedObjects must run afterwards: it reads that dictionary and hands each list back to
 * the service that produced it. Both phases walk the kinds in the same fixed order, add StepSize
 * to the progress after each kind, and on failure return the error code of the step that was
 * running.
 */
#region

using System;
using System.Collections.Generic;
using System.Linq;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.UploadService;
using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using ObjectType = Sellaza.Welletro.MakerConnector.Service.DataContracts.ObjectType;

#endregion

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    /// <summary>
    /// This class retrieves modified objects from application and uploads them in the <see cref="PaymentGateway"/>
    /// </summary>
    internal class PaymentServiceModifiedObjectsUploadService : ServiceBase, IPaymentServiceModifiedObjectsUploadService, IUploadModifiedObjectsService
    {
        /// <summary>
        /// Equals the five object kinds handled below; with StepSize at 20 that gives 5 × 20 = 100
        /// progress.
        /// </summary>
        private const int NR_OF_SUB_STEPS = 5;

        /// <summary>
        /// Start time of this synchronization; it bounds the metadata cleanup in
        /// LoadModifiedObjects and is passed to every per-type service.
        /// </summary>
        private DateTime TimeStamp { get; set; }
        /// <summary>
        /// Only forwarded to the per-type services; this class makes no decision on it itself.
        /// </summary>
        private bool ForceSyncAllObjects { get; set; }
        /// <summary>
        /// Forwarded to the per-type services and also limits the metadata cleanup to this service
        /// type.
        /// </summary>
        private ServiceType ServiceType { get; set; }
        /// <summary>
        /// Each per-type service below is resolved once in the constructor and serves both phases:
        /// GetMergeDtos during loading and Upload with that same list during uploading.
        /// </summary>
        private INovaUserPermissionUploadService NovaUserPermissionUploadService { get; set; }
        private INovaUserUploadService NovaUserUploadService { get; set; }
        private IAccountUploadService AccountUploadService { get; set; }
        private IAccountTransactionUploadService AccountTransactionUploadService { get; set; }
        private IPaymentUploadService PaymentUploadService { get; set; }

        /// <summary>
        /// The constructor sets HistoryService before resolving the per-type services, because each
        /// Resolve call reads that property.
        /// </summary>
        public PaymentServiceModifiedObjectsUploadService(IServiceLocator serviceLocator, DateTime timeStamp, bool forceSyncAllObjects, INovaCloudSyncHistoryService historyService, ServiceType serviceType)
                                                                                                                                    : base(serviceLocator)
        {
            this.HistoryService = historyService;
            TimeStamp = timeStamp;
            ForceSyncAllObjects = forceSyncAllObjects;
            ServiceType = serviceType;
            // Starts empty, so an upload without a prior load finds no keys and only advances the
            // progress.
            MergeDtosByObjectType = new Dictionary<ObjectType, List<MergeDto>>();
            // This sub-locator creates the per-type services from the sync parameters.
            ISyncServiceLocator uploadServiceFactory = ServiceLocator.Resolve<ISyncServiceLocator>();
            NovaUserUploadService = uploadServiceFactory.Resolve<INovaUserUploadService>(TimeStamp, ForceSyncAllObjects, HistoryService, serviceType);
            NovaUserPermissionUploadService = uploadServiceFactory.Resolve<INovaUserPermissionUploadService>(timeStamp, ForceSyncAllObjects, HistoryService, serviceType);
            AccountUploadService = uploadServiceFactory.Resolve<IAccountUploadService>(timeStamp, ForceSyncAllObjects, HistoryService, serviceType);
            AccountTransactionUploadService = uploadServiceFactory.Resolve<IAccountTransactionUploadService>(timeStamp, ForceSyncAllObjects, HistoryService, serviceType);
            PaymentUploadService = uploadServiceFactory.Resolve<IPaymentUploadService>(timeStamp, ForceSyncAllObjects, HistoryService, serviceType);
        }

        /// <summary>
        /// Holds a key only for kinds whose loaded list was non-empty. A later load replaces keys
        /// that get new non-empty lists, but it does not remove keys for kinds that are now empty.
        /// </summary>
        public Dictionary<ObjectType, List<MergeDto>> MergeDtosByObjectType { get; private set; }
        public INovaCloudSyncHistoryService HistoryService { get; private set; }

        /// <summary>
        /// Progress added per object kind; five kinds move the progress 0, 20, 40, 60, 80, 100.
        /// </summary>
        private int StepSize
        {
            get
            {
                return 20;
            }
        }

        /// <summary>
        /// Runs the cleanup and then the five loads in order, publishing InfoText and ProgressValue
        /// on taskInfo as it goes. It returns Ok, or the code of the first step that threw.
        /// </summary>
        public SynchronizationServiceErrorCodes LoadModifiedObjects(ITaskInfo taskInfo)
        {
            // Preset so that an exception in the cleanup reports the cleanup failure. Each later
            // step overwrites errorCode before its own call, so the catch always names the step
            // that threw.
            SynchronizationServiceErrorCodes errorCode = SynchronizationServiceErrorCodes.CleanupSyncMetaDataFailed;
            try
            {
                //remove all sync metas from this sync
                using (INaxUnitOfWork unitOfWork = UnitOfWork)
                {
                    // Deletes rows in all sync tables created from one second after TimeStamp up
                    // to one second after now, limited to this ServiceType. For example, a
                    // timestamp of 10:00:00 gives the range 10:00:01 to now+1s.
                    unitOfWork.NovaCloudSynMetas.DeleteByCreationRange(SyncTableNames.All, TimeStamp.AddSeconds(1), DateTime.Now.AddSeconds(1), -1, ServiceType);
                    // Save commits the deletion before the unit of work is disposed at the end of
                    // the using block.
                    unitOfWork.Save();
                }

                int progress = 0;
                taskInfo.ProgressValue = progress;
                
                errorCode = SynchronizationServiceErrorCodes.LoadModifiedNovaUsersFailed;
                taskInfo.InfoText = TextCodes.LoadingModifiedNovaUsers;
                var mergeDtos = NovaUserUploadService.GetMergeDtos();
                // Empty lists are not stored, so the upload phase finds no key for that kind and
                // skips it.
                if (mergeDtos.Any())
                {
                    MergeDtosByObjectType[ObjectType.NovaUser] = mergeDtos;
                }
                progress += StepSize;
                taskInfo.ProgressValue = progress;

                errorCode = SynchronizationServiceErrorCodes.LoadModifiedNovaUserPermissionsFailed;
                taskInfo.InfoText = TextCodes.LoadingModifiedNovaUserPermissions;
                mergeDtos = NovaUserPermissionUploadService.GetMergeDtos();
                if (mergeDtos.Any())
                {
                    MergeDtosByObjectType[ObjectType.NovaPermission] = mergeDtos;
                }
                progress += StepSize;
                taskInfo.ProgressValue = progress;

                errorCode = SynchronizationServiceErrorCodes.LoadModifiedAccountsFailed;
                taskInfo.InfoText = TextCodes.LoadingModifiedAccounts;
                mergeDtos = AccountUploadService.GetMergeDtos();
                if (mergeDtos.Any())
                {
                    MergeDtosByObjectType[ObjectType.Account] = mergeDtos;
                }
                progress += StepSize;
                taskInfo.ProgressValue = progress;

                errorCode = SynchronizationServiceErrorCodes.LoadModifiedAccountTransactionsFailed;
                taskInfo.InfoText = TextCodes.LoadingModifiedAccountTransactions;
                mergeDtos = AccountTransactionUploadService.GetMergeDtos();
                if (mergeDtos.Any())
                {
                    MergeDtosByObjectType[ObjectType.AccountTransaction] = mergeDtos;
                }
                progress += StepSize;
                taskInfo.ProgressValue = progress;
                
                errorCode = SynchronizationServiceErrorCodes.LoadModifiedPaymentsFailed;
                taskInfo.InfoText = TextCodes.LoadingModifiedPayments;
                mergeDtos = PaymentUploadService.GetMergeDtos();
                if (mergeDtos.Any())
                {
                    MergeDtosByObjectType[ObjectType.Payment] = mergeDtos;
                }
                progress += StepSize;
                taskInfo.ProgressValue = progress;
            }
            catch (Exception ex)
            {
                // After a failure, the progress stays at its last value, and the lists loaded
                // before the failing step remain in MergeDtosByObjectType.
                WriteErrorLogMsg("LoadModifiedObjectsService.Load failed because of " + errorCode, ex);
                return errorCode;
            }
            return SynchronizationServiceErrorCodes.Ok;
        }

        /// <summary>
        /// Uploads the lists loaded earlier, in the same order as LoadModifiedObjects. It stops at
        /// the first per-type Upload that returns false, and the kinds after it are not uploaded.
        /// </summary>
        public SynchronizationServiceErrorCodes UploadModifiedObjects(ITaskInfo taskInfo)
        {
            List<MergeDto> mergeDtos = null;

            // errorCode changes only when a kind's key is found. The catch therefore reports the
            // most recent kind present in the dictionary, not necessarily the one that threw.
            SynchronizationServiceErrorCodes errorCode = SynchronizationServiceErrorCodes.Ok;
            try
            {
                int progress = 0;
                taskInfo.ProgressValue = progress;
                // A missing key means nothing was loaded for this kind; the kind is skipped, but
                // the progress still advances below.
                if (MergeDtosByObjectType.TryGetValue(ObjectType.NovaUser, out mergeDtos))
                {
                    errorCode = SynchronizationServiceErrorCodes.UploadModifiedNovaUsersFailed;
                    if (mergeDtos.Any())
                    {
                        taskInfo.InfoText = Languages.TextCodes.UploadingModifiedNovaUsers;
                        // A false result ends the whole upload with this kind's error code, and
                        // the progress is not advanced.
                        if (!NovaUserUploadService.Upload(taskInfo, mergeDtos))
                        {
                            return errorCode;
                        }
                    }
                }

                // The progress advances whether or not this kind had anything to upload.
                progress += StepSize;
                taskInfo.ProgressValue = progress;

                if (MergeDtosByObjectType.TryGetValue(ObjectType.NovaPermission, out mergeDtos))
                {
                    errorCode = SynchronizationServiceErrorCodes.UploadModifiedNovaUserPermissionsFailed;
                    if (mergeDtos.Any())
                    {
                        taskInfo.InfoText = Languages.TextCodes.UploadingModifiedNovaUserPermissions;
                        if (!NovaUserPermissionUploadService.Upload(taskInfo, mergeDtos))
                        {
                            return errorCode;
                        }
                    }
                }

                progress += StepSize;
                taskInfo.ProgressValue = progress;

                if (MergeDtosByObjectType.TryGetValue(ObjectType.Account, out mergeDtos))
                {
                    errorCode = SynchronizationServiceErrorCodes.UploadModifiedAccountsFailed;
                    if (mergeDtos.Any())
                    {
                        taskInfo.InfoText = Languages.TextCodes.UploadingModifiedAccounts;
                        if (!AccountUploadService.Upload(taskInfo, mergeDtos))
                        {
                            return errorCode;
                        }
                    }
                }

                progress += StepSize;
                taskInfo.ProgressValue = progress;

                if (MergeDtosByObjectType.TryGetValue(ObjectType.AccountTransaction, out mergeDtos))
                {
                    errorCode = SynchronizationServiceErrorCodes.UploadModifiedAccountTransactionsFailed;
                    if (mergeDtos.Any())
                    {
                        taskInfo.InfoText = Languages.TextCodes.UploadingModifiedAccountTransactions;
                        if (!AccountTransactionUploadService.Upload(taskInfo, mergeDtos))
                        {
                            return errorCode;
                        }
                    }
                }

                progress += StepSize;
                taskInfo.ProgressValue = progress;

                if (MergeDtosByObjectType.TryGetValue(ObjectType.Payment, out mergeDtos))
                {
                    errorCode = SynchronizationServiceErrorCodes.UploadModifiedPaymentsFailed;
                    if (mergeDtos.Any())
                    {
                        taskInfo.InfoText = Languages.TextCodes.UploadingModifiedPayments;
                        if (!PaymentUploadService.Upload(taskInfo, mergeDtos))
                        {
                            return errorCode;
                        }
                    }
                }

                progress += StepSize;
                taskInfo.ProgressValue = progress;
            }
            catch (Exception ex)
            {
                WriteErrorLogMsg("UploadLoadModifiedObjectsService.UploadModifiedObjects failed because of " + errorCode, ex);
                return errorCode;
            }
            return SynchronizationServiceErrorCodes.Ok;
        }
    }
}
