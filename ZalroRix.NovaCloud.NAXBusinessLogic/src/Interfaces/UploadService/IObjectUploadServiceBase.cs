/*
 * Adds an Upload step to the shared sync contract.
 */
using System.Collections.Generic;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.UploadService
{
    public interface IObjectUploadServiceBase<T> : IObjectSyncServiceBase<T> where T : class
    {
        /// <summary>
        /// Sends merge records for type T and returns a success flag.
        /// </summary>
        bool Upload(ITaskInfo taskInfo, List<MergeDto> mergeDtos);
    }
}
