/*
 * Synchronizes customers with the cloud for one mandator.
 */
using System;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using Sellaza.Welletro.Mitabex.Service.DataContracts.Synchronization;
using System.Collections.Generic;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.Synchronization
{
    internal interface ICloudCustomersSynchronizationService
    {
        /// <summary>
        /// Customers travel as MemberSyncDto records, fetched for a start to end window under an
        /// option code.
        /// </summary>
        List<MemberSyncDto> Download(ITaskInfo taskInfo, Guid mandatorId, SynchronizationOptionCode option, DateTime start, DateTime end);

        /// <summary>
        /// Acknowledges a downloaded window by passing a list of confirmation records.
        /// </summary>
        bool ConfirmDownload(ITaskInfo taskInfo, Guid mandatorId, DateTime start, DateTime end, List<SynchronizationConfirmationDTO> downloadedIds);

        /// <summary>
        /// Uploads customers and returns one confirmation list.
        /// </summary>
        List<SynchronizationConfirmationDTO> Upload(ITaskInfo taskInfo, Guid mandatorId, List<MemberSyncDto> customers);
    }
}
