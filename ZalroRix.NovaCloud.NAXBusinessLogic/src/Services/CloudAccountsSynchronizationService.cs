/*
 * Moves account DTOs between the local side and the remote accounts synchronization service,
 * opening a new service client for each call. Download pages through modified accounts 500 at a
 * time. ConfirmDownload sends the downloaded ids back in batches of 500. Upload sends accounts in
 * batches of 500 and collects the returned confirmations. When a task info is given, each method
 * writes its progress to InfoText.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.Synchronization;
using ZalroRix.NovaCloud.NAXBusinessLogic.Languages;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.Common.Communication;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.MakerConnector.Service.ServiceContracts;
using SELLAZA.CoreLib;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services
{
    internal class CloudAccountsSynchronizationService : ServiceBase, ICloudAccountsSynchronizationService
    {
        internal CloudAccountsSynchronizationService(IServiceLocator serviceLocator) : base(serviceLocator)
        {
        }

        /// <summary>
        /// Pages by advancing Skip by Take. The loop stops when a result is null, is flagged as the
        /// last result, has no account list, or holds fewer than Take accounts. Example: 1,200
        /// modified accounts are fetched at Skip 0, 500 and 1000; the third page returns 200, so
        /// the method returns all 1,200.
        /// </summary>
        public List<AccountDTO> Download(ITaskInfo taskInfo, Guid mandatorId, SynchronizationOptionCode option, DateTime start,
            DateTime end)
        {
            List<AccountDTO> accounts = new List<AccountDTO>();

            try
            {
                DownloadAccountsRequestDTO request = new DownloadAccountsRequestDTO
                {
                    MandatorId = mandatorId,
                    Skip = 0,
                    Take = 500,
                    Option = option,
                    ModifiedSinceUtc = start,
                    ModifiedUntilUtc = end,
                    ObjectType = ObjectType.Account
                };

                using (ServiceClient<IMakerConnectorAccountsSynchronizationService> client = ServiceLocator.Resolve<INovaWCFServices>().Resolve<IMakerConnectorAccountsSynchronizationService>())
                {
                    DownloadAccountsResultDTO result = null;

                    do
                    {
                        // Get accounts.
                        result = client.Methods.Download(request).Result;

                        // A null result is not treated as an error and simply ends the loop. A
                        // non-success code is added to ErrorCodes and then thrown as an exception.
                        if (result != null && result.ReturnCode != ReturnCode.Success)
                        {
                            ErrorCodes.Add(result.ReturnCode);
                            throw new Exception(string.Format("Download accounts failed because of return code: {0}", result.ReturnCode));
                        }

                        // Update status or info text.
                        if (result != null && result.Accounts != null && result.Accounts.Count > 0)
                        {
                            accounts.AddRange(result.Accounts);

                            if (taskInfo != null)
                            {
                                // Set header
                                taskInfo.InfoText = string.Format(TextCodes.DownloadingAccounts, accounts.Count());
                            }
                        }

                        // Skip grows even after the final page; only the loop condition decides
                        // whether it is used again.
                        request.Skip += request.Take;
                    } while (result != null &&
                        result.IsLastResult == false &&
                        result.Accounts != null &&
                        result.Accounts.Count == request.Take);
                }
            }
            catch (Exception ex)
            {
                // Every failure is logged with the mandator id and then rethrown unchanged. This
                // includes the return-code exception and any exception raised through .Result.
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File, string.Format("CloudAccountsSynchronizationService.Download({0}, ...) failed", mandatorId), ex);
                throw;
            }

            return accounts;
        }

        /// <summary>
        /// Returns false without opening a client when there is nothing to confirm, and true once
        /// every batch has been sent. The start and end times go out with each confirmation batch.
        /// </summary>
        public bool ConfirmDownload(ITaskInfo taskInfo, Guid mandatorId, DateTime start, DateTime end, List<SynchronizationConfirmationDTO> downloadedIds)
        {
            if (downloadedIds != null && downloadedIds.Any())
            {
                // Send download confirmation.
                using (ServiceClient<IMakerConnectorAccountsSynchronizationService> client = ServiceLocator.Resolve<INovaWCFServices>().Resolve<IMakerConnectorAccountsSynchronizationService>())
                {
                    int total = downloadedIds.Count();
                    int done = 0;

                    foreach (List<SynchronizationConfirmationDTO> partition in downloadedIds.Partition(500))
                    {
                        // Send confirmation.
                        DownloadConfirmationDTO request = new DownloadConfirmationDTO(ObjectType.Account)
                        {
                            ModifiedSinceUtc = start,
                            ModifiedUntilUtc = end,
                            MandatorId = mandatorId,
                            ObjectType = ObjectType.Account,
                            Confirmations = new List<SynchronizationConfirmationDTO>(partition)
                        };

                        // Each batch is counted before it is sent. With 1,200 ids the first
                        // message therefore reads 500 of 1,200 while that batch is still in
                        // flight.
                        done += partition.Count();

                        if (taskInfo != null)
                        {
                            // Set header
                            taskInfo.InfoText = string.Format(TextCodes.ConfirmingAccounts, done, total);
                        }

                        // Wait() blocks until the batch is confirmed before the next one is sent.
                        // A failing call throws out of the loop, and no later batches are sent.
                        client.Methods.ConfirmDownload(request).Wait();
                    }
                }

                return true;
            }

            return false;
        }

        /// <summary>
        /// Returns an empty list for null or empty input. Confirmations are appended in batch
        /// order, and a batch whose result is null or has no confirmations adds nothing.
        /// </summary>
        public List<SynchronizationConfirmationDTO> Upload(ITaskInfo taskInfo, Guid mandatorId,
            List<AccountDTO> accounts)
        {
            List<SynchronizationConfirmationDTO> res = new List<SynchronizationConfirmationDTO>();

            if (accounts != null && accounts.Any())
            {
                using (ServiceClient<IMakerConnectorAccountsSynchronizationService> client = ServiceLocator.Resolve<INovaWCFServices>().Resolve<IMakerConnectorAccountsSynchronizationService>())
                {
                    int total = accounts.Count();
                    int done = 0;

                    foreach (List<AccountDTO> partition in accounts.Partition(500))
                    {
                        // Progress is updated before the batch is uploaded, so the count includes
                        // the batch being sent.
                        done += partition.Count();

                        if (taskInfo != null)
                        {
                            // Set header
                            taskInfo.InfoText = string.Format(TextCodes.UploadingAccounts, done, total);
                        }

                        UploadAccountsRequestDTO request = new UploadAccountsRequestDTO(mandatorId)
                        {
                            Accounts = new List<AccountDTO>(partition)
                        };

                        UploadConfirmationDTO result = client.Methods.Upload(request).Result;

                        if (result != null && result.Confirmations != null && result.Confirmations.Any())
                        {
                            res.AddRange(result.Confirmations);
                        }
                    }
                }
            }

            return res;
        }
    }
}
