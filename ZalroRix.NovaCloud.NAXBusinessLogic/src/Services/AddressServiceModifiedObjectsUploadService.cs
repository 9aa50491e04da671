/*
 * Collects local changes for three object kinds (Nova users, Nova user permissions and customers)
 * and pushes them to the cloud in two phases. The constructor resolves one upload service per kind
 * from the sync service locator and gives each the same timestamp, force flag, history service and
 * service type. LoadModifiedObjects must run first: it deletes dirty records, asks each service
 * for its merge DTOs and stores non-empty lists in MergeDtosByObjectType. UploadModifiedObjects
 * then reads that dictionary and hands each list back to the service that built it, stopping at
 * the first failed upload. Both phases report progress in three equal steps and turn an exception
 * into the error code of the step that was running.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.UploadService;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    internal class AddressServiceModifiedObjectsUploadService : ServiceBase, IAddressServiceModifiedObjectsUploadService
    {
        /// <summary>
        /// One sub-step per object kind; StepSize divides the 0–100 progress range by this count.
        /// </summary>
        private const int NR_OF_SUB_STEPS = 3;

        /// <summary>
        /// Passed to every sub-service, and used by LoadModifiedObjects as the lower bound of the
        /// dirty-record range it deletes.
        /// </summary>
        private DateTime TimeStamp { get; set; }

        private bool ForceSyncAllObjects { get; set; }

        private ICustomerUploadService CustomerUploadService { get; set; }

        private INovaUserPermissionUploadService NovaUserPermissionUploadService { get; set; }

        private INovaUserUploadService NovaUserUploadService { get; set; }

        public AddressServiceModifiedObjectsUploadService(IServiceLocator serviceLocator, DateTime timeStamp, bool forceSyncAllObjects, INovaCloudSyncHistoryService historyService, ServiceType serviceType)
            : base(serviceLocator)
        {
            HistoryService = historyService;
            TimeStamp = timeStamp;
            ForceSyncAllObjects = forceSyncAllObjects;

            // Created empty here so that UploadModifiedObjects can probe it with TryGetValue even
            // if no load has added entries.
            MergeDtosByObjectType = new Dictionary<ObjectType, List<MergeDto>>();

            // All three sub-services get the same timestamp, force flag, history service and
            // service type, so they work against one shared sync history.
            var syncServiceLocator = ServiceLocator.Resolve<ISyncServiceLocator>();
            NovaUserUploadService = syncServiceLocator.Resolve<INovaUserUploadService>(TimeStamp, ForceSyncAllObjects, HistoryService, serviceType);
            NovaUserPermissionUploadService = syncServiceLocator.Resolve<INovaUserPermissionUploadService>(timeStamp, ForceSyncAllObjects, HistoryService, serviceType);
            CustomerUploadService = syncServiceLocator.Resolve<ICustomerUploadService>(TimeStamp, ForceSyncAllObjects, HistoryService, serviceType);
        }

        /// <summary>
        /// A kind has a key only when its service returned at least one merge DTO, so a missing key
        /// means there is nothing to upload for it.
        /// </summary>
        public Dictionary<ObjectType, List<MergeDto>> MergeDtosByObjectType { get; private set; }

        public INovaCloudSyncHistoryService HistoryService { get; private set; }

        private int StepSize
        {
            get
            {
                // Integer division: 100 / 3 gives 33, so the three steps move progress to 33, 66
                // and 99.
                return 100 / NR_OF_SUB_STEPS;
            }
        }

        /// <summary>
        /// Before each step, result is set to that step's failure code, so the catch block returns
        /// the code of whichever step threw. The starting value covers the dirty-record cleanup.
        /// </summary>
        public SynchronizationServiceErrorCodes LoadModifiedObjects(ITaskInfo taskInfo)
        {
            var result = SynchronizationServiceErrorCodes.CleanupSyncMetaDataFailed;
            try
            {
                using (var accessDBUoW = AccessDBUnitOfWork)
                {
                    // Deletes CustomerCloudDirties rows dated from TimeStamp up to now and commits
                    // before any merge DTOs are gathered.
                    accessDBUoW.CustomerCloudDirties.DeleteByDATUMZEITRange(TimeStamp, DateTime.Now);
                    accessDBUoW.Save();
                }

                var currentProgress = 0;
                result = SynchronizationServiceErrorCodes.LoadModifiedNovaUsersFailed;

                taskInfo.InfoText = Languages.TextCodes.LoadingModifiedNovaUsers;
                var mergeDtos = NovaUserUploadService.GetMergeDtos();
                // Empty lists are not stored. Indexer assignment replaces any list left from an
                // earlier call.
                if (mergeDtos.Any())
                {
                    MergeDtosByObjectType[ObjectType.NovaUser] = mergeDtos;
                }

                currentProgress += StepSize;
                taskInfo.ProgressValue = currentProgress;

                result = SynchronizationServiceErrorCodes.LoadModifiedNovaUserPermissionsFailed;
                taskInfo.InfoText = Languages.TextCodes.LoadingModifiedNovaUserPermissions;
                mergeDtos = NovaUserPermissionUploadService.GetMergeDtos();
                if (mergeDtos.Any())
                {
                    MergeDtosByObjectType[ObjectType.NovaUserPermission] = mergeDtos;
                }

                currentProgress += StepSize;
                taskInfo.ProgressValue = currentProgress;

                taskInfo.ProgressValue = currentProgress;

                result = SynchronizationServiceErrorCodes.LoadModifiedCustomersFailed;
                taskInfo.InfoText = Languages.TextCodes.LoadingModifiedCustomers;
                mergeDtos = CustomerUploadService.GetMergeDtos();
                if (mergeDtos.Any())
                {
                    MergeDtosByObjectType[ObjectType.Customer] = mergeDtos;
                }

                currentProgress += StepSize;
                taskInfo.ProgressValue = currentProgress;

                return SynchronizationServiceErrorCodes.Ok;
            }
            catch (Exception exc)
            {
                // Logs the exception together with the failure code of the step that threw, and
                // returns that code to the caller.
                WriteErrorLogMsg(string.Format("UploadAccessDatabaseModifiedObjectsService.LoadModifiedObjects failed because of {0}", result), exc);
                return result;
            }
        }

        /// <summary>
        /// Uploads in the order Nova users, permissions, customers. A false from any Upload returns
        /// at once with that kind's code, so later kinds are not sent.
        /// </summary>
        public SynchronizationServiceErrorCodes UploadModifiedObjects(ITaskInfo taskInfo)
        {
            List<MergeDto> mergeDtos = null;
            SynchronizationServiceErrorCodes result = SynchronizationServiceErrorCodes.Ok;
            try
            {
                var currentProgress = 0;
                taskInfo.ProgressValue = currentProgress;

                if (MergeDtosByObjectType.TryGetValue(ObjectType.NovaUser, out mergeDtos))
                {
                    // The failure code is set only when this kind has an entry, so the catch block
                    // reports the last kind actually attempted.
                    result = SynchronizationServiceErrorCodes.UploadModifiedNovaUsersFailed;
                    if (mergeDtos.Any())
                    {
                        taskInfo.InfoText = Languages.TextCodes.UploadingModifiedNovaUsers;
                        if (!NovaUserUploadService.Upload(taskInfo, mergeDtos))
                        {
                            return result;
                        }
                    }
                }

                // Progress advances even when a kind had no entry, so a run with nothing to upload
                // still ends at 99.
                currentProgress += StepSize;
                taskInfo.ProgressValue = currentProgress;

                if (MergeDtosByObjectType.TryGetValue(ObjectType.NovaUserPermission, out mergeDtos))
                {
                    result = SynchronizationServiceErrorCodes.UploadModifiedNovaUserPermissionsFailed;
                    if (mergeDtos.Any())
                    {
                        taskInfo.InfoText = Languages.TextCodes.UploadingModifiedNovaUserPermissions;
                        if (!NovaUserPermissionUploadService.Upload(taskInfo, mergeDtos))
                        {
                            return result;
                        }
                    }
                }

                currentProgress += StepSize;
                taskInfo.ProgressValue = currentProgress;

                taskInfo.ProgressValue = currentProgress;

                if (MergeDtosByObjectType.TryGetValue(ObjectType.Customer, out mergeDtos))
                {
                    result = SynchronizationServiceErrorCodes.UploadModifiedCustomersFailed;
                    if (mergeDtos.Any())
                    {
                        taskInfo.InfoText = Languages.TextCodes.UploadingModifiedCustomers;
                        if (!CustomerUploadService.Upload(taskInfo, mergeDtos))
                        {
                            return result;
                        }
                    }
                }

                currentProgress += StepSize;
                taskInfo.ProgressValue = currentProgress;

                return SynchronizationServiceErrorCodes.Ok;
            }
            catch (Exception exc)
            {
                WriteErrorLogMsg(string.Format("UploadAccessDatabaseModifiedObjectsService.UploadModifiedObjects failed because of {0}", result), exc);
                return result;
            }
        }
    }
}
