/*
 * Drives the download side of an object sync. Download wraps the subclass fetch with sync state
 * and timing kept in History. ApplyChangesToLocalDB resets ProcessedIds, hands the non-ignored
 * merge entries to the subclass, and confirms them only if the apply succeeded and produced at
 * least one processed id. Null input, or input that is all Ignore, counts as success without
 * calling the subclass.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.DownloadService;
using ZalroRix.NovaCloud.NAXBusinessLogic.Model;
using ZalroRix.NovaCloud.NAXDatabase.Enums;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services.DownloadService
{
    abstract class ObjectDownloadServiceBase<T> : ObjectSyncServiceBase<T>, IObjectDownloadServiceBase<T> where T : class
    {
        /// <summary>
        /// DateTime.MaxValue marks the remote time stamp as unset, so RemoteTimeStampUtc falls back
        /// to the local time stamp in UTC.
        /// </summary>
        private DateTime _remoteTimeStampUtc = DateTime.MaxValue;

        protected ObjectDownloadServiceBase(IServiceLocator serviceLocator, ObjectType objectType, DateTime timeStamp, bool forceSyncAllObjects, INovaCloudSyncHistoryService historyService, ServiceType serviceType)
            : base(serviceLocator, objectType, timeStamp, forceSyncAllObjects, historyService, serviceType)
        {
            // Default start of the download range, converted from local time to UTC and passed to
            // the remote download and confirm calls.
            RangeStartUtc = new DateTime(2012, 1, 1).ToUniversalTime();
        }

        protected abstract bool DownloadImplementation(ITaskInfo taskInfo);
        protected abstract bool ApplyChangesToLocalDBImplementation(List<MergeDto> mergeDtos);
        protected abstract bool ComfirmDownloadsImplementation(ITaskInfo task);

        /// <summary>
        /// Returns false only when the apply or confirm step reports failure. Exceptions from
        /// either step are logged with the object type and rethrown. A successful apply that
        /// processed nothing returns true without confirming.
        /// </summary>
        public bool ApplyChangesToLocalDB(ITaskInfo taskInfo, List<MergeDto> mergeDtos)
        {
            if (mergeDtos != null)
            {
                if (mergeDtos.Any(r => r.MergeOperation != MergeOperations.Ignore))
                {
                    ProcessedIds = new List<SynchronizationConfirmationDTO>();
                    
                    bool success;
                    try
                    {
                        success = ApplyChangesToLocalDBImplementation(mergeDtos.Where(r => r.MergeOperation != MergeOperations.Ignore).ToList());
                    }
                    catch (Exception ex)
                    {
                        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File,
                                                        String.Format("Apply {0} changes to local DB failed", ObjectType), ex);
                        throw;
                    }

                    if (success)
                    {
                        if (ProcessedIds.Any())
                        {
                            try
                            {
                                success = ComfirmDownloadsImplementation(taskInfo);
                            }
                            catch (Exception ex)
                            {
                                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.File,
                                                                String.Format("Confirming downloads of  {0} failed", ObjectType), ex);
                                throw;
                            }

                            return success;
                        }
                    }
                    else
                    {
                        return false;
                    }
                }
            }

            return true;
        }

        public bool Download(ITaskInfo taskInfo)
        {
            var sw = Stopwatch.StartNew();
            try
            {
                History.SyncState = SynchronizationStates.DownloadToBL;
                if (DownloadImplementation(taskInfo))
                {
                    History.SyncState = SynchronizationStates.DownloadedToBL;
                    return true;
                }

                // A message set by the implementation is kept; the generic text is only a
                // fallback.
                if (String.IsNullOrEmpty(History.ErrorMsg))
                {
                    History.ErrorMsg = "Download failed";
                }

                return false;
            }
            finally
            {
                sw.Stop();
                // Runs even when the implementation throws, and adds to the total across repeated
                // calls.
                History.DownloadDurationInMs += (int)sw.ElapsedMilliseconds;
            }
        }

        public DateTime RemoteTimeStampUtc
        {
            get { return _remoteTimeStampUtc == DateTime.MaxValue ? LocalTimeStamp.ToUniversalTime() : _remoteTimeStampUtc; }
            set { _remoteTimeStampUtc = value; }
        }

        protected DateTime RangeStartUtc { get; set; }

        protected List<SynchronizationConfirmationDTO> ProcessedIds { get; set; }
    }
}
