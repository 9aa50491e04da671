/*
 * Moves payment records between this client and a remote payments service in parts. Download pages
 * through the service with Skip and Take for the given option and period. It collects payments
 * until a page comes back short or marked last, and only this method records error codes.
 * ConfirmDownload sends the confirmations back part by part, together with the period. Upload
 * sends payments part by part and returns whatever confirmations the service reports. Each method
 * opens its own client in a using block and blocks on each call.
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
using Sellaza.Welletro.MakerConnector.Service.ServiceContracts;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Forms;
using SELLAZA.CoreLib;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    /// <summary>
    /// Has no fields of its own; ServiceLocator and ErrorCodes come from ServiceBase.
    /// </summary>
    internal class CloudPaymentsSynchronizationService : ServiceBase, ICloudPaymentsSynchronizationService
    {
        internal CloudPaymentsSynchronizationService(IServiceLocator serviceLocator) : base(serviceLocator)
        {
        }

        /// <summary>
        /// Downloads payments for syncronization
        /// </summary>
        /// <param name="taskInfo">ITaskInfo for displaying message during download.</param>
        /// <param name="mandatorId">Mandator id for the synchronization.</param>
        /// <param name="option">All or delta download.</param>
        /// <param name="start">Synchronization period start.</param>
        /// <param name="end">Synchronization period end.</param>
        /// <returns>Downloaded payments</returns>
        public List<PaymentDTO> Download(ITaskInfo taskInfo, Guid mandatorId, SynchronizationOptionCode option, DateTime start, DateTime end)
        {
            var result = new List<PaymentDTO>();
            try
            {
                // Unlike a period given by its end alone, both bounds go to the service, and the
                // option is passed through unchanged.
                var requestDto = new DownloadPaymentsRequestDTO
                {
                    MandatorId = mandatorId,
                    Skip = 0,
                    Take = 500,
                    Option = option,
                    ModifiedSinceUtc = start,
                    ModifiedUntilUtc = end,
                    ObjectType = ObjectType.PAYMENTS
                };
                // One client serves every page and is disposed when paging ends or an exception
                // leaves the block.
                using (var serviceClient = ServiceLocator.Resolve<INovaWCFServices>().Resolve<IMakerConnectorPaymentsSynchronizationService>())
                {
                    DownloadPaymentsResultDTO responseDto = null;
                    do
                    {
                        responseDto = serviceClient.Methods.Download(requestDto).Result;
                        // A response passes only when its ReturnCode is NO_DATA_IN_INTERFACE. Any
                        // other code is added to ErrorCodes and thrown, which ends paging. A null
                        // response passes this check and then ends the loop.
                        if (responseDto != null && responseDto.ReturnCode != ReturnCode.NO_DATA_IN_INTERFACE)
                        {
                            ErrorCodes.Add(responseDto.ReturnCode);
                            throw new Exception($"Download payments failed because of return code: {responseDto.ReturnCode}");
                        }
                        if (responseDto != null && responseDto.Payments != null && responseDto.Payments.Count > 0)
                        {
                            result.AddRange(responseDto.Payments);
                            if (taskInfo != null)
                            {
                                // Reports the running total, e.g. 1000 after two full pages.
                                taskInfo.InfoText = string.Format(TextCodes.DownloadingPayments, result.Count());
                            }
                        }
                        // Skip moves in steps of 500. The loop repeats only while the page is not
                        // last and holds exactly Take payments. So for 1200 payments the pages
                        // hold 500, 500 and 200, and the short third page stops the loop.
                        requestDto.Skip = requestDto.Skip + requestDto.Take;
                    } while (responseDto != null &&
                             !responseDto.IsLastResult && responseDto.Payments != null &&
                             responseDto.Payments.Count == requestDto.Take);
                }
            }
            catch (Exception ex)
            {
                // Logged to file only and rethrown, so partial results are discarded and the
                // caller sees the original exception.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.ToFileOnly, $"CloudPaymentsSynchronizationService.Download({mandatorId}, ...) failed", ex);
                throw;
            }
            return result;
        }

        /// <summary>
        /// Confirm successfully downloaded payments.
        /// </summary>
        /// <param name="taskInfo">ITaskInfo for displaying message during confirm.</param>
        /// <param name="mandatorId">Mandator id for the synchronization.</param>
        /// <param name="start">Synchronization period start.</param>
        /// <param name="end">Synchronization period end.</param>
        /// <param name="downloadedIds">Confirmation id result.</param>
        /// <returns>True if confirmation was successful.</returns>
        public bool ConfirmDownload(ITaskInfo taskInfo, Guid mandatorId, DateTime start, DateTime end, List<SynchronizationConfirmationDTO> downloadedIds)
        {
            // A null or empty list returns false without opening a client.
            if (downloadedIds != null && downloadedIds.Any())
            {
                using (var serviceClient = ServiceLocator.Resolve<INovaWCFServices>().Resolve<IMakerConnectorPaymentsSynchronizationService>())
                {
                    int total = downloadedIds.Count();
                    int totalSent = 0;
                    foreach (var part in downloadedIds.Partition(500))
                    {
                        // Each request carries the period and mandator along with a copy of the
                        // part's confirmations.
                        var requestDto = new DownloadConfirmationDTO(ObjectType.PAYMENTS)
                        {
                            ModifiedSinceUtc = start,
                            ModifiedUntilUtc = end,
                            MandatorId = mandatorId,
                            ObjectType = Sellaza.Welletro.MakerConnector.Service.DataContracts.ObjectType.PAYMENTS,
                            Confirmations = new List<SynchronizationConfirmationDTO>(part)
                        };
                        // The count is added before sending, so the progress text shows a part as
                        // confirmed while its call is still running.
                        totalSent += part.Count();
                        if (taskInfo != null)
                        {
                            taskInfo.InfoText = string.Format(TextCodes.ConfirmingPayments, totalSent, total);
                        }
                        // The response is not inspected. Success here only means the task finished
                        // without an exception, and a fault stops the remaining parts.
                        serviceClient.Methods.ConfirmDownload(requestDto).Wait();
                    }
                }
                // Reached only when every part's call completed without throwing.
                return true;
            }
            return false;
        }

        /// <summary>
        /// Uploads payments for syncronization
        /// </summary>
        /// <param name="taskInfo">ITaskInfo for displaying message during upload.</param>
        /// <param name="mandatorId">Mandator id for the synchronization.</param>
        /// <param name="payments">Payments to upload.</param>
        /// <returns>Payments which are successfully uploaded.</returns>
        public List<SynchronizationConfirmationDTO> Upload(ITaskInfo taskInfo, Guid mandatorId, List<PaymentDTO> payments)
        {
            var result = new List<SynchronizationConfirmationDTO>();
            // Null or empty input returns an empty list without opening a client.
            if (payments != null && payments.Any())
            {
                using (var serviceClient = ServiceLocator.Resolve<INovaWCFServices>().Resolve<IMakerConnectorPaymentsSynchronizationService>())
                {
                    int total = payments.Count();
                    int totalSent = 0;
                    foreach (var payment in payments.Partition(500))
                    {
                        totalSent += payment.Count();
                        if (taskInfo != null)
                        {
                            taskInfo.InfoText = string.Format(TextCodes.UploadingPayments, totalSent, total);
                        }
                        // The mandator goes through the constructor, and the part is copied into a
                        // new payment list.
                        var requestDto = new UploadPaymentsRequestDTO(mandatorId)
                        {
                            Payments = new List<PaymentDTO>(payment)
                        };
                        var responseDTO = serviceClient.Methods.Upload(requestDto).Result;
                        // The result is built only from the confirmations the service sends back,
                        // not from the input. No status is checked and no error code is recorded,
                        // so a part that returns no confirmations just adds nothing.
                        if (responseDTO != null && responseDTO.Confirmations != null && responseDTO.Confirmations.Any())
                        {
                            result.AddRange(responseDTO.Confirmations);
                        }
                    }
                }
            }
            // The list may be shorter than the input when the service confirms fewer payments than
            // were sent.
            return result;
        }
    }
}
