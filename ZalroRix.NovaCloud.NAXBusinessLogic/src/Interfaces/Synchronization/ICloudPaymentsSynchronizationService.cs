/*
 * Synchronizes payments with the cloud for one mandator.
 */
using System;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System.Collections.Generic;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.Synchronization
{
    internal interface ICloudPaymentsSynchronizationService
    {
        /// <summary>
        /// Downloads PaymentDTO records for a start to end window under a synchronization option.
        /// </summary>
        List<PaymentDTO> Download(ITaskInfo taskInfo, Guid mandatorId, SynchronizationOptionCode option, DateTime start, DateTime end);

        /// <summary>
        /// Confirms a window with confirmation records and returns a success flag.
        /// </summary>
        bool ConfirmDownload(ITaskInfo taskInfo, Guid mandatorId, DateTime start, DateTime end, List<SynchronizationConfirmationDTO> downloadedIds);
        
        /// <summary>
        /// Uploads payments and returns confirmations.
        /// </summary>
        List<SynchronizationConfirmationDTO> Upload(ITaskInfo taskInfo, Guid mandatorId, List<PaymentDTO> payments);
    }
}
