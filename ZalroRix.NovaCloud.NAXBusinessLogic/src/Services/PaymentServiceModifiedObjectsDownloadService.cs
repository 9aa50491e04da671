/*
 * Runs the download half of a synchronization for users, user permissions, accounts, account
 * transactions and payment files, then applies the downloaded changes to the local database.
 * DownloadModifiedObjects fetches remote statistics once. For each type the statistics show work
 * for, it asks that type's download service for changes and parks the merge lists in
 * MergeDtosByObjectType. SaveModifiedObjects must follow; it applies those lists in the same order
 * and empties the dictionary afterwards. All five per-type services are built with the same
 * timestamp, force flag, service type and history service instance.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.DownloadService;
using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.MakerConnector.Service.ServiceContracts;
using Sellaza.Welletro.Mitabex.Service.ServiceContracts;
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{

    /// <summary>
    /// Downloads and saves all objects modified since the last local update.
    /// </summary>
    internal class PaymentServiceModifiedObjectsDownloadService : ServiceBase, IPaymentServiceModifiedObjectsDownloadService, IDownloadModifiedObjectsService
    {
        /// <summary>
        /// Six matches the progress increments in DownloadModifiedObjects: one after fetching
        /// statistics and one after each of the five object types.
        /// </summary>
        private const int NR_OF_SUB_STEPS = 6; //does the total number of steps, which are all the top level actions executed by each called download service. Please make sure of change this value when changing the downloadModifiedObjects() method

        private DateTime TimeStamp { get; set; }
        /// <summary>
        /// Besides being passed to every per-type service, this lets a type download when it has
        /// rows but none unsynchronized.
        /// </summary>
        private bool ForceSyncAllObjects { get; set; }

        private INovaUserPermissionDownloadService NovaUserPermissionDownloadService { get; set; }
        private INovaUserDownloadService NovaUserDownloadService { get; set; }
        private IAccountDownloadService AccountDownloadService { get; set; }
        private IAccountTransactionDownloadService AccountTransactionDownloadService { get; set; }
        private IPaymentDownloadService PaymentDownloadService { get; set; }


        /// <summary>
        /// Initialize the service.
        /// </summary>
        /// <param name="serviceLocator">Service locator container.</param>
        public PaymentServiceModifiedObjectsDownloadService(IServiceLocator serviceLocator, DateTime timeStamp, bool forceSyncAllObjects, INovaCloudSyncHistoryService historyService, ServiceType serviceType) : base(serviceLocator)
        {
            this.HistoryService = historyService;
            this.TimeStamp = timeStamp;
            this.ForceSyncAllObjects = forceSyncAllObjects;
            // Starts empty and is filled only by DownloadModifiedObjects.
            this.MergeDtosByObjectType = new Dictionary<ObjectType, List<MergeDto>>();

            // The per-type services are resolved through the sync locator, each receiving this
            // run's timestamp, force flag, history service and service type at creation.
            var xSLocator = this.ServiceLocator.Resolve<ISyncServiceLocator>();
            this.NovaUserDownloadService = xSLocator.Resolve<INovaUserDownloadService>(this.TimeStamp, this.ForceSyncAllObjects, this.HistoryService, serviceType);
            this.NovaUserPermissionDownloadService = xSLocator.Resolve<INovaUserPermissionDownloadService>(timeStamp, this.ForceSyncAllObjects, this.HistoryService, serviceType);
            this.AccountDownloadService = xSLocator.Resolve<IAccountDownloadService>(timeStamp, this.ForceSyncAllObjects, this.HistoryService, serviceType);
            this.AccountTransactionDownloadService = xSLocator.Resolve<IAccountTransactionDownloadService>(timeStamp, this.ForceSyncAllObjects, this.HistoryService, serviceType);
            this.PaymentDownloadService = xSLocator.Resolve<IPaymentDownloadService>(timeStamp, this.ForceSyncAllObjects, this.HistoryService, serviceType);

            // Resolved once per instance; its PayMakerMandatorId scopes the statistics request.
            this.NovaMandator = GetNovaMandatorDtoOfCurrentUser();
        }

        protected NovaMandatorDto NovaMandator {get; set;}
        /// <summary>
        /// Only types whose download produced at least one merge entry get a key, so a missing key
        /// means nothing to apply.
        /// </summary>
        public Dictionary<ObjectType, List<MergeDto>> MergeDtosByObjectType { get; private set; }
        public INovaCloudSyncHistoryService HistoryService { get; private set; }

        /// <summary>
        /// Download all record changes from remote (master) server.
        /// </summary>
        public SynchronizationServiceErrorCodes DownloadModifiedObjects(ITaskInfo taskInfo)
        {
            // Error codes from a previous call are cleared before a new run.
            ErrorCodes.Clear();

            // Holds the code of the stage currently running, and the catch block returns it. An
            // exception while fetching statistics therefore yields DownloadStatisticsFailed.
            SynchronizationServiceErrorCodes downloadStatus = SynchronizationServiceErrorCodes.DownloadStatisticsFailed;

            try
            {
                List<MergeDto> mergeDtos = null;

                int progressValue = 0;
                taskInfo.ProgressValue = progressValue;

                taskInfo.InfoText = TextCodes.DownloadingModificationStatistics;
                progressValue += this.StepSize;
                taskInfo.ProgressValue = progressValue;

                // One call fetches statistics for all types. Each block below picks its own entry,
                // and a null result or missing entry skips that type without error.
                var syncStatistics = this.ServiceLocator.Resolve<ICloudSynchronizationStatisticsService>().GetSynchronizationStatistics(this.NovaMandator.PayMakerMandatorId,
                                                                                                                                        ObjectType.User,
                                                                                                                                        ObjectType.UserPermissions,
                                                                                                                                        ObjectType.Account,
                                                                                                                                        ObjectType.File,
                                                                                                                                        ObjectType.AccountTransaction,
                                                                                                                                        ObjectType.FileLine);

                var statistics = syncStatistics?.FirstOrDefault(s => s.ObjectType == ObjectType.User);

                if (statistics != null)
                {
                    // A type downloads when it has unsynchronized rows, or under a forced sync
                    // when it has any rows; e.g. 40 total rows with 0 unsynchronized downloads
                    // only if ForceSyncAllObjects is true.
                    if ((this.ForceSyncAllObjects && statistics.TotalNumberOfRows > 0) || statistics.NumberOfUnsynchronizedRows > 0)
                    {
                        downloadStatus = SynchronizationServiceErrorCodes.DownloadNovaUsersFailed;
                        taskInfo.InfoText = TextCodes.DownloadingModifiedNovaUsers;
                        this.NovaUserDownloadService.RemoteTimeStampUtc = statistics.ServerTimeStampUTC;
                        // A false result ends the run at once with this type's failure code. Later
                        // types are not downloaded, and lists already stored remain in the
                        // dictionary.
                        if (!this.NovaUserDownloadService.Download(taskInfo))
                        {
                            return downloadStatus;
                        }
                        mergeDtos = this.NovaUserDownloadService.GetMergeDtos();
                        // Empty results are not stored, so SaveModifiedObjects only sees non-empty
                        // lists from this method.
                        if (mergeDtos.Any())
                        {
                            this.MergeDtosByObjectType[ObjectType.User] = mergeDtos;
                        }
                    }
                }
                // Progress advances even for skipped types; with StepSize 16 the value reads 16
                // after statistics and then 32, 48, 64, 80 and 96 after the five types.
                progressValue += this.StepSize;
                taskInfo.ProgressValue = progressValue;
                // Cancellation between types returns Ok rather than a failure code, and whatever
                // was downloaded so far stays in MergeDtosByObjectType.
                if (taskInfo.IsCancelled)
                {
                    return SynchronizationServiceErrorCodes.Ok;
                }

                statistics = syncStatistics?.FirstOrDefault(s => s.ObjectType == ObjectType.UserPermissions);
                if (statistics != null)
                {
                    if ((this.ForceSyncAllObjects && statistics.TotalNumberOfRows > 0) || statistics.NumberOfUnsynchronizedRows > 0)
                    {
                        downloadStatus = SynchronizationServiceErrorCodes.DownloadNovaUserPermissionsFailed;
                        taskInfo.InfoText = TextCodes.DownloadingModifiedNovaUserPermissions;
                        this.NovaUserPermissionDownloadService.RemoteTimeStampUtc = statistics.ServerTimeStampUTC;
                        if (!this.NovaUserPermissionDownloadService.Download(taskInfo))
                        {
                            return downloadStatus;
                        }
                        mergeDtos = this.NovaUserPermissionDownloadService.GetMergeDtos();
                        if (mergeDtos.Any())
                        {
                            this.MergeDtosByObjectType[ObjectType.UserPermissions] = mergeDtos;
                        }
                    }
                }
                progressValue += this.StepSize;
                taskInfo.ProgressValue = progressValue;
                if (taskInfo.IsCancelled)
                {
                    return SynchronizationServiceErrorCodes.Ok;
                }

                statistics = syncStatistics?.FirstOrDefault(s => s.ObjectType == ObjectType.Account);
                if (statistics != null)
                {
                    if ((this.ForceSyncAllObjects && statistics.TotalNumberOfRows > 0) || statistics.NumberOfUnsynchronizedRows > 0)
                    {
                        downloadStatus = SynchronizationServiceErrorCodes.DownloadAccountsFailed;
                        taskInfo.InfoText = TextCodes.DownloadingModifiedAccounts;
                        this.AccountDownloadService.RemoteTimeStampUtc = statistics.ServerTimeStampUTC;
                        if (!this.AccountDownloadService.Download(taskInfo))
                        {
                            return downloadStatus;
                        }
                        mergeDtos = this.AccountDownloadService.GetMergeDtos();
                        if (mergeDtos.Any())
                        {
                            this.MergeDtosByObjectType[ObjectType.Account] = mergeDtos;
                        }
                    }
                }
                progressValue += this.StepSize;
                taskInfo.ProgressValue = progressValue;
                if (taskInfo.IsCancelled)
                {
                    return SynchronizationServiceErrorCodes.Ok;
                }

                statistics = syncStatistics?.FirstOrDefault(s => s.ObjectType == ObjectType.AccountTransaction);
                if (statistics != null)
                {
                    if ((this.ForceSyncAllObjects && statistics.TotalNumberOfRows > 0) || statistics.NumberOfUnsynchronizedRows > 0)
                    {
                        downloadStatus = SynchronizationServiceErrorCodes.DownloadAccountTransactionsFailed;
                        taskInfo.InfoText = TextCodes.DownloadingModifiedAccountTransactions;
                        this.AccountTransactionDownloadService.RemoteTimeStampUtc = statistics.ServerTimeStampUTC;
                        if (!this.AccountTransactionDownloadService.Download(taskInfo))
                        {
                            return downloadStatus;
                        }
                        mergeDtos = this.AccountTransactionDownloadService.GetMergeDtos();
                        if (mergeDtos.Any())
                        {
                            this.MergeDtosByObjectType[ObjectType.AccountTransaction] = mergeDtos;
                        }
                    }
                }
                progressValue += this.StepSize;
                taskInfo.ProgressValue = progressValue;
                if (taskInfo.IsCancelled)
                {
                    return SynchronizationServiceErrorCodes.Ok;
                }

                // Payment files are driven by the File statistics entry and stored under
                // ObjectType.File.
                statistics = syncStatistics?.FirstOrDefault(s => s.ObjectType == ObjectType.File);
                if (statistics != null)
                {
                    if ((this.ForceSyncAllObjects && statistics.TotalNumberOfRows > 0) || statistics.NumberOfUnsynchronizedRows > 0)
                    {
                        downloadStatus = SynchronizationServiceErrorCodes.DownloadPaymentsFailed;
                        taskInfo.InfoText = TextCodes.DownloadingModifiedPayments;
                        this.PaymentDownloadService.RemoteTimeStampUtc = statistics.ServerTimeStampUTC;
                        if (!this.PaymentDownloadService.Download(taskInfo))
                        {
                            return downloadStatus;
                        }
                        mergeDtos = this.PaymentDownloadService.GetMergeDtos();
                        if (mergeDtos.Any())
                        {
                            this.MergeDtosByObjectType[ObjectType.File] = mergeDtos;
                        }
                    }
                }
                progressValue += this.StepSize;
                taskInfo.ProgressValue = progressValue;

                // Reaching this line means every type that needed it downloaded without a reported
                // failure.
                return SynchronizationServiceErrorCodes.Ok;
            }
            catch (Exception ex)
            {
                this.WriteErrorLogMsg($"DownloadModifiedObjectsService.DownloadModifiedObjects failed because of {downloadStatus}", ex);
                return downloadStatus;
            }
        }

        /// <summary>
        /// Save all changes to local database.
        /// </summary>
        public SynchronizationServiceErrorCodes SaveModifiedObjects(ITaskInfo taskInfo, IList<ObjectType> savedObjectTypes)
        {
            // The outer finally releases the merge lists whether saving succeeds, fails or throws,
            // so this method consumes the downloaded data. A second call without a new download
            // finds nothing and returns Ok.
            try
            {
                List<MergeDto> mergeDtos = null;
                // Switched to a type's failure code as soon as that type has a stored list, so a
                // false result or an exception is reported against the type being applied.
                SynchronizationServiceErrorCodes saveStatus = SynchronizationServiceErrorCodes.Ok;
                try
                {
                    // Types are applied in the same order they were downloaded: users,
                    // permissions, accounts, transactions, then payments.
                    if (this.MergeDtosByObjectType.TryGetValue(ObjectType.User, out mergeDtos))
                    {
                        saveStatus = SynchronizationServiceErrorCodes.SaveDownloadedNovaUsersFailed;
                        if (mergeDtos.Any())
                        {
                            taskInfo.InfoText = TextCodes.SavingModifiedNovaUsers;
                            if (!this.NovaUserDownloadService.ApplyChangesToLocalDB(taskInfo, mergeDtos))
                            {
                                return saveStatus;
                            }

                            // savedObjectTypes belongs to the caller and is appended in apply
                            // order. If a later type fails, the types already applied remain in
                            // it.
                            savedObjectTypes.Add(ObjectType.User);
                        }
                    }

                    if (this.MergeDtosByObjectType.TryGetValue(ObjectType.UserPermissions, out mergeDtos))
                    {
                        saveStatus = SynchronizationServiceErrorCodes.SaveDownloadedNovaUserPermissionsFailed;
                        if (mergeDtos.Any())
                        {
                            taskInfo.InfoText = TextCodes.SavingModifiedNovaUserPermissions;
                            if (!this.NovaUserPermissionDownloadService.ApplyChangesToLocalDB(taskInfo, mergeDtos))
                            {
                                return saveStatus;
                            }

                            savedObjectTypes.Add(ObjectType.UserPermissions);
                        }
                    }

                    if (this.MergeDtosByObjectType.TryGetValue(ObjectType.Account, out mergeDtos))
                    {
                        saveStatus = SynchronizationServiceErrorCodes.SaveDownloadedAccountsFailed;
                        if (mergeDtos.Any())
                        {
                            taskInfo.InfoText = TextCodes.SavingModifiedAccounts;
                            if (!this.AccountDownloadService.ApplyChangesToLocalDB(taskInfo, mergeDtos))
                            {
                                return saveStatus;
                            }

                            savedObjectTypes.Add(ObjectType.Account);
                        }
                    }

                    if (this.MergeDtosByObjectType.TryGetValue(ObjectType.AccountTransaction, out mergeDtos))
                    {
                        saveStatus = SynchronizationServiceErrorCodes.SaveDownloadedAccountTransactionsFailed;
                        if (mergeDtos.Any())
                        {
                            taskInfo.InfoText = TextCodes.SavingModifiedAccountTransactions;
                            if (!this.AccountTransactionDownloadService.ApplyChangesToLocalDB(taskInfo, mergeDtos))
                            {
                                return saveStatus;
                            }

                            savedObjectTypes.Add(ObjectType.AccountTransaction);
                        }
                    }

                    if (this.MergeDtosByObjectType.TryGetValue(ObjectType.File, out mergeDtos))
                    {
                        saveStatus = SynchronizationServiceErrorCodes.SaveDownloadedPaymentsFailed;
                        if (mergeDtos.Any())
                        {
                            taskInfo.InfoText = TextCodes.SavingModifiedPayments;
                            if (!this.PaymentDownloadService.ApplyChangesToLocalDB(taskInfo, mergeDtos))
                            {
                                return saveStatus;
                            }

                            savedObjectTypes.Add(ObjectType.File);
                        }
                    }


                    // Ok here means every stored list was applied to the local database.
                    return SynchronizationServiceErrorCodes.Ok;
                }
                catch (Exception ex)
                {
                    this.WriteErrorLogMsg($"DownloadModifiedObjectsService.SaveModifiedObjects failed because of {saveStatus}", ex);
                    return saveStatus;
                }
            }
            finally
            {

                // Dropping the merge lists and forcing a collection frees the downloaded objects
                // before control returns to the caller.
                this.MergeDtosByObjectType.Clear();
                GC.Collect();
            }
        }

        /// <summary>
        /// How big one task step is with regard to the total number of steps to execute.
        /// </summary>
        private int StepSize
        {
            // Integer division: 100 / 6 gives 16, so the six increments reach 96 rather than 100.
            get
            {
                return 100 / PaymentServiceModifiedObjectsDownloadService.NR_OF_SUB_STEPS;
            }
        }
    }
}
