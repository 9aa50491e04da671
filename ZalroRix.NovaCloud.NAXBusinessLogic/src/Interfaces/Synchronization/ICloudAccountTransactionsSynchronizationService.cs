/*
 * Synchronizes account transactions with the cloud for one mandator.
 */
using System;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System.Collections.Generic;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.Synchronization
{
    internal interface ICloudAccountTransactionsSynchronizationService 
    {
        /// <summary>
        /// Fetches transaction DTOs for a start to end window under a synchronization option.
        /// </summary>
        List<AccountTransactionDTO> Download(ITaskInfo taskInfo, Guid mandatorId, SynchronizationOptionCode option, DateTime start, DateTime end);

        /// <summary>
        /// Acknowledges a window with a list of confirmation records and returns a success flag.
        /// </summary>
        bool ConfirmDownload(ITaskInfo taskInfo, Guid mandatorId, DateTime start, DateTime end, List<SynchronizationConfirmationDTO> downloadedIds);

        /// <summary>
        /// Sends transactions and returns confirmation records.
        /// </summary>
        List<SynchronizationConfirmationDTO> Upload(ITaskInfo taskInfo, Guid mandatorId, List<AccountTransactionDTO> accountTransactions);
    }
}
