/*
 * Moves permission records between the local database and a remote synchronization service,
 * reaching it through the service locator's WCF client wrapper. Download pages through remote
 * permissions 500 at a time, then rewrites each record's NovaUserId to the matching database key.
 * Upload does the reverse rewrite in place on the caller's list, sends the list in chunks and
 * collects the returned confirmations. ConfirmDownload sends confirmations back in chunks for the
 * same time window, and GetSynchronizationStatistics forwards a statistics query. Each remote call
 * blocks on its task inside a using block that disposes the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.MakerConnector.Service.ServiceContracts;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.DAL.Database;
using ZalroRix.Shared.GUI.Forms;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXDatabase.Entities;
using ZalroRix.NovaCloud.NAXDatabase.Interfaces;
using SELLAZA.CoreLib;
using PermissionDTO = Sellaza.Welletro.MakerConnector.Service.DataContracts.PermissionDTO;
using SynchronizationConfirmationDTO = Sellaza.Welletro.MakerConnector.Service.DataContracts.SynchronizationConfirmationDTO;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    /// <summary>
    /// Declares no fields of its own; ServiceLocator, ReadOnlyRepos and ErrorCodes come from
    /// outside this class.
    /// </summary>
    internal class CloudPermissionsSynchronizationService : ServiceBase, ICloudPermissionsSynchronizationService
    {
        // construction
        internal CloudPermissionsSynchronizationService(IServiceLocator serviceLocator) 
            : base(serviceLocator)
        {}

        // ICloudPermissionsSynchronizationService implementation
        public List<SynchronizationStatisticsDTO> GetSynchronizationStatistics(Guid novaMandatorId, params ObjectType[] objectTypes)
        {
            // A null or empty array is rejected up front, which also guarantees that
            // objectTypes[0] exists when the catch block builds its log message.
            if (objectTypes == null || objectTypes.Length == 0)
                throw new ArgumentNullException("objectTypes");

            try
            {
                // Result blocks until the remote call finishes; a faulted task surfaces as an
                // AggregateException, which the catch logs and rethrows.
                using (var ser = ServiceLocator.Resolve<INovaWCFServices>().Resolve<IMakerConnectorPermissionsSynchronizationService>())
                    return ser.Methods.GetSynchronizationStatistics(novaMandatorId, objectTypes).Result;
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.CommunicationWCF,
                    $"{nameof(CloudPermissionsSynchronizationService)}.{nameof(GetSynchronizationStatistics)}({novaMandatorId}, {objectTypes[0]}, ...) failed", ex);
                throw;
            }
        }

        public List<PermissionDTO> Download(ITaskInfo taskInfo, Guid mandatorId, ServiceType serviceType, SynchronizationOptionCode option, DateTime start, DateTime end)
        {
            var result = new List<PermissionDTO>();

            try
            {
                // Paging starts at Skip 0 with pages of 500, the object type is fixed to
                // Permission, and start and end bound the modification window.
                var request = new DownloadPermissionsRequestDTO
                    { MandatorId = mandatorId, Skip = 0, Take = 500, Option = option,
                        ModifiedSinceUtc = start, ModifiedUntilUtc = end,
                        ObjectType = ObjectType.Permission, ServiceType = serviceType };

                using (var ser = ServiceLocator.Resolve<INovaWCFServices>().Resolve<IMakerConnectorPermissionsSynchronizationService>())
                {
                    DownloadPermissionsResultDTO downloadPermissionsResult = null;
                    // The loop stops after a null result, a page flagged IsLastResult, or a short
                    // page. For 1200 records the pages are 500, 500 and 200, and the 200 ends the
                    // loop without a fourth call.
                    do
                    {
                        downloadPermissionsResult = ser.Methods.Download(request).Result;

                        // Any non-null result whose ReturnCode is not NoData is recorded in
                        // ErrorCodes and aborts the whole download, so pages already collected are
                        // lost with the exception.
                        if (downloadPermissionsResult != null && downloadPermissionsResult.ReturnCode != ReturnCode.NoData)
                        {
                            ErrorCodes.Add(downloadPermissionsResult.ReturnCode);
                            throw new Exception($"Download permissions failed because of return code: {downloadPermissionsResult.ReturnCode}");
                        }

                        // The progress text shows the running total across pages, not the size of
                        // this page.
                        if (downloadPermissionsResult != null && downloadPermissionsResult.Permissions != null && downloadPermissionsResult.Permissions.Count > 0)
                        {
                            result.AddRange(downloadPermissionsResult.Permissions);
                            if (taskInfo != null)
                                taskInfo.InfoText = string.Format(Languages.TextCodes.DownloadingNovaUserPermissions, result.Count);
                        }

                        // Advances the window by one page, so Skip goes 0, 500, 1000; Take never
                        // changes, so the loop condition still compares against 500.
                        request.Skip += request.Take;

                    } while (downloadPermissionsResult != null && (downloadPermissionsResult.IsLastResult == false && (downloadPermissionsResult.Permissions != null && downloadPermissionsResult.Permissions.Count == request.Take)));
                }
            }
            catch (Exception ex)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.CommunicationWCF,
                    $"{nameof(CloudPermissionsSynchronizationService)}.{nameof(Download)}({mandatorId}, ...) failed", ex);
                throw;
            }

            // Replace NovaUserId by PayMaker database Key
            ReplaceNovaUserIdByPayMakerDatabaseKey(result);
            // The key rewrite runs outside the try, so a repository failure there escapes without
            // the WCF log entry. On success, the returned DTOs carry database keys wherever a
            // matching user was found.
            return result;
        }

        /// <summary>
        /// Returns false without any remote call when there is nothing to confirm, and true after
        /// every chunk has been sent. A failing chunk throws out of the loop, and the chunks before
        /// it are already confirmed.
        /// </summary>
        public bool ConfirmDownload(ITaskInfo taskInfo, Guid mandatorId, DateTime start, DateTime end, List<SynchronizationConfirmationDTO> downloadedIds)
        {
            if (downloadedIds != null && downloadedIds.Any())
            {
                using (var ser = ServiceLocator.Resolve<INovaWCFServices>().Resolve<IMakerConnectorPermissionsSynchronizationService>())
                {
                    int count = downloadedIds.Count;
                    int index = 0;

                    // If Partition yields chunks of 500, then 1200 confirmations go out as three
                    // requests and the progress reads 500/1200, 1000/1200 and 1200/1200.
                    foreach (var partition in downloadedIds.Partition(500))
                    {
                        var request = new DownloadConfirmationDTO(ObjectType.Permission)
                        {
                            ModifiedSinceUtc = start,
                            ModifiedUntilUtc = end,
                            MandatorId = mandatorId,
                            ObjectType = ObjectType.Permission,
                            Confirmations = new List<SynchronizationConfirmationDTO>(partition)
                        };

                        index += partition.Count;

                        if (taskInfo != null)
                            taskInfo.InfoText = string.Format(Languages.TextCodes.ConfirmingNovaUserPermissions, index, count);

                        // Wait blocks until this chunk's call completes before the next request is
                        // built, so the chunks are sent strictly in order.
                        ser.Methods.ConfirmDownload(request).Wait();
                    }
                }
                return true;
            }
            return false;
        }

        /// <summary>
        /// Changes the caller's PermissionDTO objects: their NovaUserId values are rewritten before
        /// the upload and stay rewritten afterwards. Null or empty input returns an empty list
        /// without contacting the service.
        /// </summary>
        public List<SynchronizationConfirmationDTO> Upload(ITaskInfo taskInfo, Guid mandatorId, ServiceType serviceType, List<PermissionDTO> permissions)
        {
            var result = new List<SynchronizationConfirmationDTO>();

            if (permissions != null && permissions.Any())
            {
                // Replace NovaUserId by Nova database Key
                ReplaceNovaUserIdByNovaDatabaseKey(permissions);
                using (var ser = ServiceLocator.Resolve<INovaWCFServices>().Resolve<IMakerConnectorPermissionsSynchronizationService>())
                {
                    int count = permissions.Count();
                    int index = 0;

                    // Progress is updated before the chunk is sent, so the count shown already
                    // includes the chunk in flight.
                    foreach (var partition in permissions.Partition(500))
                    {
                        index += partition.Count();
                        if (taskInfo != null)
                            taskInfo.InfoText = string.Format(Languages.TextCodes.UploadingNovaUserPermissions, index, count);

                        var request = new UploadPermissionsRequestDTO(mandatorId)
                        {
                            ServiceType = serviceType,
                            Permissions = new List<PermissionDTO>(partition)
                        };

                        // Confirmations from all chunks are concatenated in chunk order; a null
                        // result or null confirmations add nothing.
                        UploadConfirmationDTO uploadResult = ser.Methods.Upload(request).Result;

                        if (uploadResult != null && uploadResult.Confirmations != null && uploadResult.Confirmations.Any())
                            result.AddRange(uploadResult.Confirmations);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Maps each distinct NovaUserId to the matching user's Id and writes that Id back into
        /// NovaUserId. Permissions whose user is not found keep their original value. ToDictionary
        /// throws if the repository returns two users with the same NovaUserId.
        /// </summary>
        private void ReplaceNovaUserIdByPayMakerDatabaseKey(List<PermissionDTO> permissions)
        {
            // An empty list returns before the repositories are opened.
            if (permissions.Any())
            {
                var novaUserIds = permissions.Select(p => p.NovaUserId).Distinct().ToList();

                using (INaxReadOnlyRepositories repos = this.ReadOnlyRepos)
                {
                    var novaUsers = repos.NovaUsers.FindByNovaUserIds(novaUserIds);

                    if (novaUsers.Any())
                    {
                        // For example, a permission with NovaUserId A and a user row {NovaUserId
                        // A, Id B} ends up with NovaUserId B.
                        Dictionary<Guid, Guid> idByNovaUserId = novaUsers.ToDictionary(u => u.NovaUserId, u => u.Id);
                        permissions.ForEach(p =>
                        {
                            if (idByNovaUserId.ContainsKey(p.NovaUserId))
                                p.NovaUserId = idByNovaUserId[p.NovaUserId];
                        });
                    }
                }
            }
        }

        /// <summary>
        /// Inverse of the method above: the NovaUserId field is read as a user's Id, looked up with
        /// Get and replaced by that user's NovaUserId, so B becomes A again. Values with no
        /// matching user are left as they are.
        /// </summary>
        private void ReplaceNovaUserIdByNovaDatabaseKey(List<PermissionDTO> permissions)
        {
            if (permissions.Any())
            {
                var ids = permissions.Select(p => p.NovaUserId).Distinct().ToList();

                using (INaxReadOnlyRepositories repos = this.ReadOnlyRepos)
                {
                    var novaUsers = repos.NovaUsers.Get(ids);

                    if (novaUsers.Any())
                    {
                        Dictionary<Guid, Guid> novaUserIdById = novaUsers.ToDictionary(u => u.Id, u => u.NovaUserId);
                        permissions.ForEach(p =>
                            {
                                if (novaUserIdById.ContainsKey(p.NovaUserId))
                                    p.NovaUserId = novaUserIdById[p.NovaUserId];
                            });
                    }
                }
            }
        }
    }
}
