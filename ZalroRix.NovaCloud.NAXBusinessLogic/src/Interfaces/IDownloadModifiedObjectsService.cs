/*
 * Contract for the download side of synchronisation. Downloading and saving modified objects each
 * return a SynchronizationServiceErrorCodes value; merge records are grouped by object type, and
 * the history service is exposed.
 */
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using System.Collections.Generic;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface IDownloadModifiedObjectsService
    {
        Dictionary<ObjectType, List<MergeDto>> MergeDtosByObjectType { get; }

        SynchronizationServiceErrorCodes DownloadModifiedObjects(ITaskInfo taskInfo);
        SynchronizationServiceErrorCodes SaveModifiedObjects(ITaskInfo taskInfo, IList<ObjectType> savedObjectTypes);

        INovaCloudSyncHistoryService HistoryService { get; }
    }
}
