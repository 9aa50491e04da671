/*
 * Extends the shared sync contract for class type T with a download step, a step that applies
 * merge records to the local database, and a settable remote UTC timestamp.
 */
using System;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using System.Collections.Generic;
using ZalroRix.Shared.GUI.Forms;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.DownloadService
{
    public interface IObjectDownloadServiceBase<T> : IObjectSyncServiceBase<T> where T : class
    {
        bool Download(ITaskInfo taskInfo);

        bool ApplyChangesToLocalDB(ITaskInfo taskInfo, List<MergeDto> mergeDtos);

        DateTime RemoteTimeStampUtc { get; set; }
    }
}
