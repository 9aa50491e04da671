/*
 * Exchanges one mandator's account transactions with a remote connector service, resolving a fresh
 * service client through the service locator on each call and disposing it afterwards. Download
 * pulls changes for a time window page by page. ConfirmDownload then reports the received items
 * back in batches of 500. Upload pushes local transactions in batches of 500 and gathers the
 * confirmations the service returns. Every remote call blocks on its task, and progress text goes
 * to the optional task info.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.Synchronization;
using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.Common.Communication;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.MakerConnector.Service.ServiceContracts;
using Sellaza.Welletro.SystemAccess.Service.DataContracts;
using SELLAZA.CoreLib;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    internal class CloudAccountTransactionsSynchronizationService : ServiceBase, ICloudAccountTransactionsSynchronizationService
    {
        internal CloudAccountTransactionsSynchronizationService(Shared.Core.IServiceLocator serviceLocator) : base(serviceLocator)
        {
        }

        /// <summary>
        /// Collects every page for the window into one list, so the caller gets either the complete
        /// set or an exception and never a partial list.
        /// </summary>
        public List<AccountTransactionDTO> Download(ITaskInfo taskInfo, Guid mandatorId, SynchronizationOptionCode option, DateTime start, DateTime end)
        {
            var accountTransactions = new List<AccountTransactionDTO>();

            try
            {
                // Paging starts at offset 0 with a page size of 500. The Take value is also the
                // page length that the loop condition below treats as "more may follow".
                var request = new DownloadAccountTransactionsRequestDTO
                {
                    MandatorId = mandatorId,
                    Skip = 0,
                    Take = 500,
                    Option = option,
                    ModifiedSinceUtc = start,
                    ModifiedUntilUtc = end,
                    ObjectType = ObjectType.AccountTransactions
                };

                using (var service = this.ServiceLocator.Resolve<INovaWCFServices>().Resolve<IMakerConnectorAccountTransactionsSynchronizationService>())
                {
                    DownloadAccountTransactionsResultDTO result = null;
                    do
                    {
                        result =
                            service.Methods.Download(request)
                                .Result;

                        // A null result skips both checks and ends the loop. A non-success code is
                        // recorded in ErrorCodes and then thrown, so the catch below logs it and
                        // rethrows, and any pages already merged are dropped.
                        if (result != null
                            && result.ReturnCode != ReturnCode.Success)
                        {
                            ErrorCodes.Add(result.ReturnCode);

                            throw new Exception(string.Format("Download accountTransactions failed because of return code: {0}",
                                result.ReturnCode));
                        }

                        if (result != null
                            && result.AccountTransactions != null
                            && result.AccountTransactions.Count > 0)
                        {
                            // merge all retrieved data
                            accountTransactions.AddRange(result.AccountTransactions);

                            // if successful, update task info
                            if (taskInfo != null)
                            {
                                taskInfo.InfoText = string.Format(TextCodes.DownloadingAccountTransactions,
                                    accountTransactions.Count());
                            }
                        }

                        // The offset advances by one page per request: 0, 500, 1000 and so on.
                        request.Skip = request.Skip + request.Take;
                    }
                    // Paging stops on a null result, on the last-result flag, or on a page shorter
                    // than 500. For 1,200 records the pages hold 500, 500 and 200, and the 200
                    // ends the loop. For exactly 1,000 records without the flag, a third request
                    // returns an empty page and that ends it.
                    while (result != null
                           && !result.IsLastResult
                           && result.AccountTransactions != null
                           && result.AccountTransactions.Count == request.Take);
                }
            }
            catch (Exception e)
            {
                // Logs the failure with the mandator id before rethrowing. The bare throw keeps
                // the original stack trace for the caller.
                Shared.Core.Log.LogManager.Instance.WriteLogMsg(Shared.Core.Log.LogManager.LogLevel.FatalError, Shared.Core.Log.LogManager.LogType.File,
                    string.Format("CloudAccountTransactionsSynchronizationService.Download({0}, ...) failed",
                        mandatorId), e);
                throw;
            }

            return accountTransactions;
        }

        /// <summary>
        /// Returns false without contacting the service when the list is null or empty. Otherwise
        /// it returns true once every batch has been sent, because a failing batch surfaces as an
        /// exception rather than as false.
        /// </summary>
        public bool ConfirmDownload(ITaskInfo taskInfo, Guid mandatorId, DateTime start, DateTime end, List<SynchronizationConfirmationDTO> downloadedIds)
        {
            if (downloadedIds != null
                && downloadedIds.Any())
            {
                using (var service = this.ServiceLocator.Resolve<INovaWCFServices>().Resolve<IMakerConnectorAccountTransactionsSynchronizationService>())
                {
                    var totalCount = downloadedIds.Count();
                    var currentCount = 0;

                    // Confirmations go out in batches of 500. With 1,234 ids the progress reads
                    // 500, 1000 and then 1234 of 1234.
                    foreach (var subIds in downloadedIds.Partition(500))
                    {
                        var confirmation = new DownloadConfirmationDTO(ObjectType.AccountTransactions)
                        {
                            ModifiedSinceUtc = start,
                            ModifiedUntilUtc = end,
                            MandatorId = mandatorId,
                            ObjectType = ObjectType.AccountTransactions,
                            Confirmations = new List<SynchronizationConfirmationDTO>(subIds)
                        };

                        // The counter is raised before the batch is sent, so the progress text
                        // names the batch in flight, not one the service has already accepted.
                        currentCount += subIds.Count();

                        // if successful, update task info
                        if (taskInfo != null)
                        {
                            taskInfo.InfoText = string.Format(TextCodes.ConfirmingAccountTransactions,
                                currentCount,
                                totalCount);
                        }

                        // Wait blocks until this batch completes before the next one is built. The
                        // response itself is not inspected.
                        service.Methods.ConfirmDownload(confirmation)
                            .Wait();
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns an empty list for null or empty input. Otherwise it returns the confirmations of
        /// all batches in the order they were uploaded.
        /// </summary>
        public List<SynchronizationConfirmationDTO> Upload(ITaskInfo taskInfo, Guid mandatorId, List<AccountTransactionDTO> accountTransactions)
        {
            var result = new List<SynchronizationConfirmationDTO>();
            if (accountTransactions != null && accountTransactions.Any())
            {
                using (var service = this.ServiceLocator.Resolve<INovaWCFServices>().Resolve<IMakerConnectorAccountTransactionsSynchronizationService>())
                {
                    var totalAccountTransactions = accountTransactions.Count();
                    var processedAccountTransactions = 0;

                    // Upload account transactions in steps of 500
                    // NOTE that the AccountTransactions must be partitioned in a such way,
                    // that their number does not exceed a certain value (500, for example)
                    foreach (var partition in accountTransactions.Partition(500))
                    {
                        processedAccountTransactions += partition.Count();

                        if (taskInfo != null)
                        {
                            taskInfo.InfoText = string.Format(TextCodes.UploadingAccountTransactions,
                                processedAccountTransactions,
                                totalAccountTransactions);
                        }

                        var accountTransactionsToUpload =
                            new UploadAccountTransactionsRequestDTO(mandatorId)
                            {
                                AccountTransactions
                                    = new List<AccountTransactionDTO>(partition)
                            };

                        // Blocks on each batch in turn. Unlike Download, no return code is checked
                        // here.
                        var confirmation =
                            service.Methods
                                .Upload(
                                    accountTransactionsToUpload)
                                .Result;

                        // Batches that come back with no confirmations add nothing, so the result
                        // can hold fewer entries than were uploaded.
                        if (confirmation != null
                            && confirmation.Confirmations != null
                            && confirmation.Confirmations.Any())
                        {
                            result.AddRange(confirmation.Confirmations);
                        }
                    }
                }
            }
            // The list is never null, even when nothing was sent.
            return result;
        }
    }
}
