/*
 * Moves member records between this client and a remote member synchronization service in parts.
 * Download optionally refreshes related tables first. It then pages through the service with Skip
 * and Take, collecting members until a page comes back short or marked last. ConfirmDownload sends
 * the ids of downloaded members back part by part. Upload refreshes related tables, sends members
 * part by part, and returns a confirmation for each member the service did not reject. Non-Ok
 * statuses are added to the inherited ErrorCodes. Download and ConfirmDownload then throw, while
 * Upload carries on with the next part.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroRix.NovaCloud.NAXBusinessLogic.Extensions;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.Synchronization;
using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;
using Sellaza.Welletro.Common.Communication;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Common;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization;
using Sellaza.Welletro.Mitabex.Service.ServiceContracts;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Forms;
using SELLAZA.CoreLib;
using MemberSyncDto = Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization.MemberSyncDto;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    /// <summary>
    /// Holds no state of its own beyond what ServiceBase provides (ServiceLocator and ErrorCodes),
    /// so each method resolves and disposes its own service client.
    /// </summary>
    internal class CloudCustomersSynchronizationService : ServiceBase, ICloudCustomersSynchronizationService
    {
        internal CloudCustomersSynchronizationService(IServiceLocator serviceLocator) : base(serviceLocator)
        {
        }

        /// <summary>
        /// Downloads customers for syncronization
        /// </summary>
        /// <param name="taskInfo">ITaskInfo for displaying message during download.</param>
        /// <param name="mandatorId">Mandator id for the synchronization.</param>
        /// <param name="option">All or delta download.</param>
        /// <param name="start">Synchronization period start.</param>
        /// <param name="end">Synchronization period end.</param>
        /// <returns>Downloaded customers</returns>
        public List<MemberSyncDto> Download(ITaskInfo taskInfo, Guid mandatorId, SynchronizationOptionCode option, DateTime start, DateTime end)
        {
            // Only a full (ALL) download refreshes the related tables first, so a delta run skips
            // this step entirely.
            if (option == SynchronizationOptionCode.ALL)
            {
                var customerRelatedTableService = ServiceLocator.Resolve<ICloudCustomerRelatedTablesSynchronizationService>();
                if (!customerRelatedTableService.Download(taskInfo, mandatorId))
                {
                    // This throw happens before the try block, so the catch below does not log it
                    // and no member page is requested.
                    throw new Exception("Download customer related tables failed!");
                }
            }

            // Accumulates members across every page; it is returned only if all pages succeed,
            // because any failure rethrows.
            var result = new List<MemberSyncDto>();
            try
            {
                // Take is both the page size and the full-page test in the loop condition. Only
                // the end of the period is sent, so start does not affect which members come back.
                var requestDto = new MemberDownloadRequest
                {
                    MandatorId = mandatorId,
                    Skip = 0,
                    Take = 500,
                    IsAll = option == SynchronizationOptionCode.ALL,
                    ModifiedUntilUtc = end
                };
                // One client serves all pages and is disposed once paging ends or an exception
                // leaves the block.
                using (var serviceClient = ServiceLocator.Resolve<INovaWCFServices>().Resolve<INaxMemberSynchronizationService>())
                {
                    MemberDownloadResponse responseDto = null;
                    do
                    {
                        // Blocks on the task; a faulted call surfaces as an AggregateException,
                        // which the catch below logs and rethrows.
                        responseDto = serviceClient.Methods.DownloadMembers(requestDto).Result;
                        // A null response or a null Status is not treated as an error; a null
                        // response simply ends the loop.
                        if (responseDto != null && responseDto.Status != null && responseDto.Status.StatusCode != StatusCode.Ok)
                        {
                            // The code is recorded in ErrorCodes before throwing, so callers can
                            // still read it after the rethrow.
                            var returnCode = responseDto.Status.StatusCode.ToReturnCode();
                            ErrorCodes.Add(returnCode);
                            throw new Exception($"Download customers failed because of return code: {returnCode}, ErrorMsg: {responseDto.Status.Message ?? string.Empty}");
                        }
                        if (responseDto != null && responseDto.Members != null && responseDto.Members.Any())
                        {
                            result.AddRange(responseDto.Members);
                            if (taskInfo != null)
                            {
                                // Shows the running total, e.g. 1000 after two full pages.
                                taskInfo.InfoText = string.Format(TextCodes.DownloadingCustomers, result.Count);
                            }
                        }
                        // Skip runs 0, 500, 1000 and so on. The loop goes on only while the page
                        // is not last and is exactly full. For 1234 members the pages hold 500,
                        // 500 and 234, and the short third page stops the loop even if
                        // IsLastResult is false.
                        requestDto.Skip = requestDto.Skip + requestDto.Take;
                    } while (responseDto != null && !responseDto.IsLastResult && responseDto.Members != null && responseDto.Members.Count() == requestDto.Take);
                }
            }
            catch (Exception ex)
            {
                // Logged to file only, then rethrown with throw; so the original stack trace is
                // kept.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.ToFileOnly, $"CloudCustomersSynchronizationService.Download({mandatorId}, ...) failed", ex);
                throw;
            }
            return result;
        }

        /// <summary>
        /// Confirm successfully downloaded customers.
        /// </summary>
        /// <param name="taskInfo">ITaskInfo for displaying message during confirm.</param>
        /// <param name="mandatorId">Mandator id for the synchronization.</param>
        /// <param name="start">Synchronization period start.</param>
        /// <param name="end">Synchronization period end.</param>
        /// <param name="downloadedIds">Confirmation id result.</param>
        /// <returns>True if confirmation was successful.</returns>
        public bool ConfirmDownload(ITaskInfo taskInfo, Guid mandatorId, DateTime start, DateTime end, List<SynchronizationConfirmationDTO> downloadedIds)
        {
            // A null or empty list returns false without opening a client, so false means nothing
            // to confirm, while failures surface as exceptions.
            if (downloadedIds != null && downloadedIds.Any())
            {
                using (var serviceClient = ServiceLocator.Resolve<INovaWCFServices>().Resolve<INaxMemberSynchronizationService>())
                {
                    int total = downloadedIds.Count;
                    int totalSent = 0;
                    // Each part from Partition(500) becomes one confirmation request on the same
                    // client.
                    foreach (var confirmations in downloadedIds.Partition(500))
                    {
                        // Only each entry's MakerId is sent; start and end are not part of the
                        // request.
                        var requestDto = new MemberDownloadConfirmationRequest
                        {
                            MandatorId = mandatorId,
                            MemberIds = confirmations.Select(s => s.MakerId).ToList()
                        };
                        // The count is advanced before the call, so the progress text counts a
                        // part as confirmed while it is still being sent. For parts of 500, 500
                        // and 200 ids it reads 500, 1000 and then 1200 of 1200.
                        totalSent += confirmations.Count;
                        if (taskInfo != null)
                        {
                            taskInfo.InfoText = string.Format(TextCodes.ConfirmingCustomers, totalSent, total);
                        }
                        var responseDto = serviceClient.Methods.ConfirmDownloadMembers(requestDto).Result;
                        // A non-Ok status throws and stops the remaining parts; earlier parts have
                        // already been sent.
                        if (responseDto != null && responseDto.Status != null && responseDto.Status.StatusCode != StatusCode.Ok)
                        {
                            var returnCode = responseDto.Status.StatusCode.ToReturnCode();
                            ErrorCodes.Add(returnCode);
                            throw new Exception($"Confirm downloaded customers failed because of return code: {returnCode}, ErrorMsg: {responseDto.Status.Message ?? string.Empty}");
                        }
                    }
                }
                // Reached only after every part returned without a non-Ok status.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uploads customers for syncronization
        /// </summary>
        /// <param name="taskInfo">ITaskInfo for displaying message during upload.</param>
        /// <param name="mandatorId">Mandator id for the synchronization.</param>
        /// <param name="customers">Customers to upload.</param>
        /// <returns>Customers which are successfully uploaded.</returns>
        public List<SynchronizationConfirmationDTO> Upload(ITaskInfo taskInfo, Guid mandatorId, List<MemberSyncDto> customers)
        {
            var result = new List<SynchronizationConfirmationDTO>();
            // Null or empty input returns an empty list without touching related tables or opening
            // a client.
            if (customers != null && customers.Any())
            {
                // Related tables are uploaded before any member; a false result throws before any
                // member part is sent.
                var customerRelatedTableService = ServiceLocator.Resolve<ICloudCustomerRelatedTablesSynchronizationService>();
                if (!customerRelatedTableService.Upload(taskInfo, mandatorId))
                {
                    throw new Exception("Upload customer related tables failed!");
                }

                using (var serviceClient = ServiceLocator.Resolve<INovaWCFServices>().Resolve<INaxMemberSynchronizationService>())
                {
                    int total = customers.Count;
                    int totalSent = 0;
                    foreach (var customerPart in customers.Partition(500))
                    {
                        totalSent += customerPart.Count;
                        if (taskInfo != null)
                        {
                            taskInfo.InfoText = string.Format(TextCodes.UploadingCustomers, totalSent, total);
                        }
                        // The part is copied into a new list for the request.
                        var requestDto = new MemberUploadRequest
                        {
                            MandatorId = mandatorId,
                            Members = new List<MemberSyncDto>(customerPart)
                        };
                        // Built before the call and keyed by member id, so error entries can be
                        // removed by id. Each confirmation uses the member's own Id for both
                        // MakerId and NovaId. Duplicate ids within one part collapse to a single
                        // entry, and the last one wins.
                        var customerDictionary = new Dictionary<Guid, SynchronizationConfirmationDTO>();
                        foreach (var member in requestDto.Members)
                        {
                            var confirmation = new SynchronizationConfirmationDTO
                                               {
                                                   MakerId = member.Member.Id,
                                                   NovaId = member.Member.Id
                                               };
                            customerDictionary[member.Member.Id] = confirmation;
                        }
                        var responseDto = serviceClient.Methods.UploadMembers(requestDto).Result;
                        // A batch with a non-Ok status is logged and its return code recorded, not
                        // thrown. Members listed as failed are removed, or the whole batch when none
                        // are listed, and the next batch is still sent.
                        if (responseDto != null && responseDto.Status != null && responseDto.Status.StatusCode != StatusCode.Ok)
                        {
                            ErrorCodes.Add(responseDto.Status.StatusCode.ToReturnCode());
                            LogManager.Instance.WriteLogMsg(
                                LogManager.LogLevel.Warn,
                                LogManager.LogType.FileAndDb,
                                $"Uploading customers failed. ErrorCode: {responseDto.Status.StatusCode}, ErrorMsg: {responseDto.Status.Message ?? string.Empty}");
                            if (responseDto.MemberUploadConfirmationErrors != null && responseDto.MemberUploadConfirmationErrors.Any())
                            {
                                foreach (var errorDto in responseDto.MemberUploadConfirmationErrors)
                                {
                                    if (errorDto.StatusCode != null)
                                    {
                                        LogManager.Instance.WriteLogMsg(
                                            LogManager.LogLevel.Warn,
                                            LogManager.LogType.FileAndDb,
                                            $"Uploading Customer failed! Id: {errorDto.Id}, ErrorCode: {errorDto.StatusCode.StatusCode}, ErrorMsg: {errorDto.StatusCode.Message ?? string.Empty}");
                                    }
                                    // Removing an id that is not in the dictionary has no effect,
                                    // so error entries for unknown ids are ignored.
                                    customerDictionary.Remove(errorDto.Id);
                                }
                            }
                            else
                            {
                                customerDictionary.Clear();
                            }
                        }
                        // A null response adds nothing for this part, so those members are treated
                        // as not uploaded even though no error code was recorded.
                        if (responseDto != null && customerDictionary.Any())
                        {
                            result.AddRange(customerDictionary.Values);
                        }
                    }
                }
            }
            // Contains confirmations from every part that was not wholly rejected; it can be empty
            // when all parts fail.
            return result;
        }
    }
}
