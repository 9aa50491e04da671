/*
 * Downloads changed users, user permissions and customers from the cloud for the current user's
 * mandator. It holds them in memory and then writes them into the local database.
 * DownloadModifiedObjects must run first: it reads cloud statistics, calls each per-type download
 * service only when there is something to fetch, and stores the non-empty merge lists in
 * MergeDtosByObjectType. SaveModifiedObjects then applies those lists in the same order, reports
 * which types it saved, and always empties the dictionary, so each download can be saved only
 * once. Both methods return a step-specific error code instead of throwing.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.MakerConnector.Service.ServiceContracts;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.DownloadService;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.Common.Communication;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Common;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization;
using Sellaza.Welletro.Mitabex.Service.ServiceContracts;
using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    internal class AddressServiceModifiedObjectsDownloadService : ServiceBase, IAddressServiceModifiedObjectsDownloadService, IDownloadModifiedObjectsService
    {
        #region Fields

        /// <summary>
        /// The download runs in four progress steps of StepSize each, 4 × 25 = 100.
        /// </summary>
        private const int NR_OF_SUB_STEPS = 4;

        #endregion


        #region Properties

        private DateTime TimeStamp { get; set; }
        /// <summary>
        /// When true, users and permissions are downloaded whenever any rows exist, and customers
        /// are downloaded without first asking for member statistics.
        /// </summary>
        private Boolean ForceSyncAllObjects { get; set; }

        /// <summary>
        /// The three per-type services do the actual download and local save; this class only
        /// decides when to call them and in what order.
        /// </summary>
        private ICustomerDownloadService CustomerDownloadService { get; set; }
        private INovaUserPermissionDownloadService NovaUserPermissionDownloadService { get; set; }
        private INovaUserDownloadService NovaUserDownloadService { get; set; }
        #endregion


        #region Construction
        public AddressServiceModifiedObjectsDownloadService(IServiceLocator serviceLocator, DateTime timeStamp, Boolean forceSyncAllObjects,
            INovaCloudSyncHistoryService historyService, ServiceType serviceType) : base(serviceLocator)
        {
            HistoryService = historyService;
            TimeStamp = timeStamp;
            ForceSyncAllObjects = forceSyncAllObjects;
            // Created empty here and filled only by DownloadModifiedObjects.
            MergeDtosByObjectType = new Dictionary<ObjectType, List<MergeDto>>();    
            // Each per-type service is built from the sync locator with the same time stamp, force
            // flag, history service and service type, so all three runs share one sync window.
            var serviceLocatorSync = ServiceLocator.Resolve<ISyncServiceLocator>();
            CustomerDownloadService = serviceLocatorSync.Resolve<ICustomerDownloadService>( TimeStamp, ForceSyncAllObjects, HistoryService, serviceType );
            NovaUserDownloadService = serviceLocatorSync.Resolve<INovaUserDownloadService>( TimeStamp, ForceSyncAllObjects, HistoryService, serviceType );
            NovaUserPermissionDownloadService = serviceLocatorSync.Resolve<INovaUserPermissionDownloadService>( timeStamp, ForceSyncAllObjects, HistoryService, serviceType );
            // Resolved once at construction. Its PayMakerMandatorId selects whose statistics are
            // read, so the instance stays bound to the user who was current when it was built.
            NovaMandator = GetNovaMandatorDtoOfCurrentUser();
        }

        #endregion


        #region IDownloadModifiedObjectsService Members      

        /// <summary>
        /// Keyed by object type; a key is present only when that type's download returned at least
        /// one merge item.
        /// </summary>
        public Dictionary<ObjectType, List<MergeDto>> MergeDtosByObjectType { get; private set; }

        public INovaCloudSyncHistoryService HistoryService { get; private set; }

        #endregion
        protected NovaMandatorDto NovaMandator { get; set; }


        #region Methods

        /// <summary>
        /// Download the modified objects from the cloud
        /// </summary>
        /// <param name="taskInfo">Progress form</param>          
        /// <returns>Service error code</returns>
        // ReSharper disable once UnusedMember.Local
        public SynchronizationServiceErrorCodes DownloadModifiedObjects(ITaskInfo taskInfo)
        {
            // result always holds the code of the step in progress, so an early return or the
            // catch reports where the run stopped; it starts at the statistics step.
            SynchronizationServiceErrorCodes result = SynchronizationServiceErrorCodes.DownloadStatisticsFailed;

            try
            {
                List<MergeDto> mergeDtos = null;

                int progressValue = 0;

                taskInfo.ProgressValue = progressValue;
                taskInfo.InfoText = TextCodes.DownloadingModificationStatistics;
                // The first StepSize (25) is shown before the statistics call; the later steps
                // raise it to 50, 75 and 100.
                progressValue += StepSize;
                taskInfo.ProgressValue = progressValue;
                // One statistics call covers users, permissions and customers, but only the user
                // and permission entries are read below; customers use the separate member
                // statistics.
                var cloudStatisticsService = ServiceLocator.Resolve<ICloudSynchronizationStatisticsService>();

                //Nutzer
                var users = cloudStatisticsService.GetSynchronizationStatistics(NovaMandator.PayMakerMandatorId, ObjectType.User, ObjectType.UserPermission, ObjectType.Customer);

                SynchronizationStatisticsDTO stat;
                stat = users?.FirstOrDefault(s => s.ObjectType == ObjectType.User);
                // A null list or a missing entry skips the type. Because && binds tighter than ||,
                // the test is (ForceSyncAllObjects && TotalNumberOfRows > 0) ||
                // NumberOfUnsynchronizedRows > 0. Any unsynchronized row triggers a download, and
                // a forced sync also triggers on any existing row; for example, a normal sync with
                // 12 total and 0 unsynchronized rows is skipped.
                if (stat != null &&
                    (ForceSyncAllObjects && stat.TotalNumberOfRows > 0 || stat.NumberOfUnsynchronizedRows > 0))
                {
                    result = SynchronizationServiceErrorCodes.DownloadNovaUsersFailed;
                    taskInfo.InfoText = TextCodes.DownloadingModifiedNovaUsers;
                    // The server time stamp from the statistics is handed to the service before
                    // its Download runs.
                    NovaUserDownloadService.RemoteTimeStampUtc = stat.ServerTimeStampUTC;
                    // A false result returns DownloadNovaUsersFailed and leaves no user entry in
                    // the dictionary.
                    if (!NovaUserDownloadService.Download(taskInfo))
                        return result;
                    mergeDtos = NovaUserDownloadService.GetMergeDtos();
                    // Empty lists are not stored, so SaveModifiedObjects finds no key for that
                    // type.
                    if (mergeDtos.Any())
                    {
                        MergeDtosByObjectType[ObjectType.User] = mergeDtos;
                    }
                }

                progressValue += StepSize;
                taskInfo.ProgressValue = progressValue;
                // Cancellation is checked only here, after the user step, and it is reported as Ok
                // with whatever users were already collected.
                if (taskInfo.IsCancelled)
                    return SynchronizationServiceErrorCodes.Ok;

                //Nutzerberechtigung
                stat = users?.FirstOrDefault(s => s.ObjectType == ObjectType.UserPermission);
                // Same rule as for users, applied to the permission entry.
                if (stat != null &&
                    (ForceSyncAllObjects && stat.TotalNumberOfRows > 0 || stat.NumberOfUnsynchronizedRows > 0))
                {
                    result = SynchronizationServiceErrorCodes.DownloadNovaUserPermissionsFailed;
                    taskInfo.InfoText = TextCodes.DownloadingModifiedNovaUserPermissions;
                    NovaUserPermissionDownloadService.RemoteTimeStampUtc = stat.ServerTimeStampUTC;
                    if (!NovaUserPermissionDownloadService.Download(taskInfo))
                        return result;
                    mergeDtos = NovaUserPermissionDownloadService.GetMergeDtos();
                    if (mergeDtos.Any())
                    {
                        MergeDtosByObjectType[ObjectType.UserPermission] = mergeDtos;
                    }
                }

                progressValue += StepSize;
                taskInfo.ProgressValue = progressValue;

                //Einzahler
                MemberStatisticsResponse statisticsResponse = null;
                // Member statistics are requested only in a normal sync. A forced sync leaves
                // statisticsResponse null and goes straight to the customer download.
                if (!ForceSyncAllObjects && cloudStatisticsService != null)
                {
                    result = SynchronizationServiceErrorCodes.DownloadNaxStatisticsFailed;
                    taskInfo.InfoText = TextCodes.DownloadingModificationStatistics;
                    statisticsResponse =
                        cloudStatisticsService.GetSynchronizationMemberStatistics(NovaMandator.PayMakerMandatorId);
                }

                // Customers are downloaded when the sync is forced, or when the member statistics
                // answered NoError with at least one unsynchronized row; any null part or any
                // other status skips them.
                if (ForceSyncAllObjects ||
                    statisticsResponse != null && statisticsResponse.Status != null &&
                    statisticsResponse.Status.StatusCode == StatusCode.NoError &&
                    statisticsResponse.StatisticsDto != null && statisticsResponse.StatisticsDto.NumberOfUnsynchronizedRows > 0)
                {
                    result = SynchronizationServiceErrorCodes.DownloadCustomersFailed;
                    taskInfo.InfoText = TextCodes.DownloadingModifiedCustomers;
                    // Unlike the other two types, no remote time stamp is set before this
                    // download.
                    if (!CustomerDownloadService.Download(taskInfo))
                        return result;
                    mergeDtos = CustomerDownloadService.GetMergeDtos();
                    if (mergeDtos.Any())
                    {
                        MergeDtosByObjectType[ObjectType.Customer] = mergeDtos;
                    }
                }

                progressValue += StepSize;
                taskInfo.ProgressValue = progressValue;

                // Reached only when every triggered download succeeded.
                return SynchronizationServiceErrorCodes.Ok;
            }
            catch (Exception ex)
            {
                // Any exception is logged with the code of the step that was running and is
                // returned as that code.
                WriteErrorLogMsg($"DownloadAccessDatabaseModifiedObjectsServicecs.DownloadModifiedObjects failed because of {result}", ex);
                return result;
            }
        }

        /// <summary>
        /// Saves the modified objects that are inside the memory into the operator's database
        /// </summary>
        /// <param name="taskInfo">Progress form</param>    
        /// <returns>Service error code</returns>
        // ReSharper disable once UnusedMember.Local
        // ReSharper disable once CognitiveComplexity
        public SynchronizationServiceErrorCodes SaveModifiedObjects(ITaskInfo taskInfo, IList<ObjectType> savedObjectTypes)
        {
            // The outer try exists for the finally, which runs on every return path, including
            // early failures.
            try
            {
                List<MergeDto> mergeDtos;
                // With an empty dictionary none of the blocks run, and Ok is returned.
                SynchronizationServiceErrorCodes result = SynchronizationServiceErrorCodes.Ok;

                try
                {
                    // Types are saved in the order users, permissions, customers. A failed
                    // ApplyChangesToLocalDB returns that type's code, and the later types are not
                    // saved.
                    if (MergeDtosByObjectType.TryGetValue(ObjectType.User, out mergeDtos))
                    {
                        result = SynchronizationServiceErrorCodes.SaveDownloadedNovaUsersFailed;
                        if (mergeDtos.Any())
                        {
                            taskInfo.InfoText = TextCodes.SavingModifiedNovaUsers;
                            if (!NovaUserDownloadService.ApplyChangesToLocalDB(taskInfo, mergeDtos))
                                return result;
                            // savedObjectTypes is the caller's list; a type is added only after
                            // its save succeeded.
                            savedObjectTypes.Add(ObjectType.User);
                        }
                    }

                    if (MergeDtosByObjectType.TryGetValue(ObjectType.UserPermission, out mergeDtos))
                    {
                        result = SynchronizationServiceErrorCodes.SaveDownloadedNovaUserPermissionsFailed;
                        if (mergeDtos.Any())
                        {
                            taskInfo.InfoText = TextCodes.SavingModifiedNovaUserPermissions;
                            if (!NovaUserPermissionDownloadService.ApplyChangesToLocalDB(taskInfo, mergeDtos))
                                return result;
                            savedObjectTypes.Add(ObjectType.UserPermission);
                        }
                    }

                    if (MergeDtosByObjectType.TryGetValue(ObjectType.Customer, out mergeDtos))
                    {
                        result = SynchronizationServiceErrorCodes.SaveDownloadedCustomersFailed;
                        if (mergeDtos.Any())
                        {
                            taskInfo.InfoText = TextCodes.SavingModifiedCustomers;
                            if (!CustomerDownloadService.ApplyChangesToLocalDB(taskInfo, mergeDtos))
                                return result;
                            savedObjectTypes.Add(ObjectType.Customer);
                        }
                    }

                    return SynchronizationServiceErrorCodes.Ok;
                }
                catch (Exception ex)
                {
                    WriteErrorLogMsg($"DownloadAccessDatabaseModifiedObjectsServicecs.SaveModifiedObjects failed because of {result}", ex);
                    return result;
                }
            }
            finally
            {
                // Clearing here discards the downloaded data even after a failed save, so a retry
                // needs a new DownloadModifiedObjects call; GC.Collect then forces a full
                // collection.
                MergeDtosByObjectType.Clear();
                GC.Collect();
            }
        }
        #endregion

        // ReSharper disable once StyleCop.SA1202
        private int StepSize
        {
            // Fixed at 25, so the four increments in DownloadModifiedObjects reach 100.
            get { return 25; }
        }
    }
}
