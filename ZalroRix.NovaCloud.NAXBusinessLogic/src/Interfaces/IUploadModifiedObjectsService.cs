/*
 * Uploads modified objects in two calls. LoadModifiedObjects gathers them and
 * UploadModifiedObjects sends them, and each call returns an error code.
 */
using Sellaza.Welletro.MakerConnector.Service.DataContracts;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using System.Collections.Generic;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces
{
    public interface IUploadModifiedObjectsService
    {
        SynchronizationServiceErrorCodes LoadModifiedObjects(ITaskInfo taskInfo);

        SynchronizationServiceErrorCodes UploadModifiedObjects(ITaskInfo taskInfo);

        /// <summary>
        /// Holds the merge records grouped into one list for each ObjectType key.
        /// </summary>
        Dictionary<ObjectType, List<MergeDto>> MergeDtosByObjectType { get; }
        /// <summary>
        /// Exposes the history service that records sync runs.
        /// </summary>
        INovaCloudSyncHistoryService HistoryService { get; }
    }
}
