/*
 * Contract for moving permissions between the local database and the cloud for one mandator.
 * Download takes a service type, sync option and time window. ConfirmDownload takes confirmations
 * for the same window, and Upload sends permissions and returns a list of confirmations.
 */
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface ICloudPermissionsSynchronizationService
    {
        List<PermissionDTO> Download(ITaskInfo taskInfo, Guid mandatorId, ServiceType serviceType, SynchronizationOptionCode option, DateTime start, DateTime end);
        bool ConfirmDownload(ITaskInfo taskInfo, Guid mandatorId, DateTime start, DateTime end, List<SynchronizationConfirmationDTO> downloadedIds);
        List<SynchronizationConfirmationDTO> Upload(ITaskInfo taskInfo, Guid mandatorId, ServiceType serviceType, List<PermissionDTO> permissions);
    }
}
