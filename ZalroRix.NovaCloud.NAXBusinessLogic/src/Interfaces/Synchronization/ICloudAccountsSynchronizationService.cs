/*
 * Synchronizes accounts with the cloud for one mandator.
 */
using System;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System.Collections.Generic;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.Synchronization
{
    internal interface ICloudAccountsSynchronizationService
    {
        /// <summary>
        /// Downloads AccountDTO records within a start to end window, filtered by a synchronization
        /// option code.
        /// </summary>
        List<AccountDTO> Download(ITaskInfo taskInfo, Guid mandatorId, SynchronizationOptionCode option, DateTime start, DateTime end);

        /// <summary>
        /// Confirms a window with confirmation records.
        /// </summary>
        bool ConfirmDownload(ITaskInfo taskInfo, Guid mandatorId, DateTime start, DateTime end, List<SynchronizationConfirmationDTO> downloadedIds);

        /// <summary>
        /// Uploads accounts and returns confirmations.
        /// </summary>
        List<SynchronizationConfirmationDTO> Upload(ITaskInfo taskInfo, Guid mandatorId, List<AccountDTO> accounts);
    }
}
