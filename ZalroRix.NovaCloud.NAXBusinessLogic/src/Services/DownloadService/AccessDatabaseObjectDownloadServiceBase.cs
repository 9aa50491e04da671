/*
 * Base for services that download one object type and write it into the local database; derived
 * classes supply the actual download, apply and confirm steps. Download wraps
 * DownloadImplementation, moving History from Downloading to Downloaded on success and adding the
 * elapsed time to the download duration. ApplyChangesToLocalDB passes only non-Ignore merge
 * entries to ApplyChangesToLocalDBImplementation. If that implementation added entries to
 * ProcessedIds, ComfirmDownloadsImplementation then runs, so an implementation that records
 * nothing gets no confirmation.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;

using ZalroRix.NovaCloud.NAXDatabase.Enums;

using ZalroRix.NovaCloud.NAXBusinessLogic.Enums;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces;
using ZalroRix.NovaCloud.NAXBusinessLogic.Interfaces.DownloadService;

using ZalroRix.NovaCloud.NAXBusinessLogic.Model;

using ZalroRix.Shared.Core.Log;
using ZalroRix.Shared.GUI.Forms;
using Sellaza.Welletro.MakerConnector.Service.DataContracts;


namespace ZalroRix.NovaCloud.NAXBusinessLogic.Services.DownloadService
{
  internal abstract class AccessDatabaseObjectDownloadServiceBase<T> : AccessDatabaseObjectServiceBase<T>,
          IObjectDownloadServiceBase<T> where T : class
  {
    #region constructor and private vars

    /// <summary>
    /// Constructor
    /// </summary>
    protected AccessDatabaseObjectDownloadServiceBase(Shared.Core.IServiceLocator serviceLocator,
        ObjectType objectType, DateTime timeStamp, Boolean forceSyncAllObjects, INovaCloudSyncHistoryService historyService, ServiceType serviceType)
        : base(serviceLocator, objectType, timeStamp, forceSyncAllObjects, historyService, serviceType)
    {
      // A DateTime built this way has Kind Unspecified, so ToUniversalTime treats it as local time
      // and the resulting UTC instant depends on the machine's time zone.
      RangeStartUtc = new DateTime(2012, 1, 1).ToUniversalTime();
      ProcessedIds = new List<SynchronizationConfirmationDTO>();
    }

    #endregion

    #region public methods and properties to be overridden

    public abstract bool ApplyChangesToLocalDBImplementation(List<MergeDto> mergeDtos);

    /// <summary>
    /// Apply changes to database
    /// </summary>
    /// <param name="taskInfo"></param>
    /// <param name="mergeDtos"></param>
    /// <returns></returns>
    public bool ApplyChangesToLocalDB(ITaskInfo taskInfo, List<MergeDto> mergeDtos)
    {
      // no  mergeDtos on this side at all
      if (mergeDtos == null)
        return true;

      // No MergeOperations relevant for this side, this means that there are no records to import
      if (!mergeDtos.Any(r => r.MergeOperation != MergeOperations.Ignore))
        return true;

      // Reset before each apply so a confirmation only covers records processed by this call, not
      // ones left from an earlier run.
      ProcessedIds = new List<SynchronizationConfirmationDTO>();

      bool isSuccessful = false;
      // Use implementation the import changes
      try
      {
        // The implementation only sees entries that need work, and it is expected to add what it
        // handled to ProcessedIds.
        isSuccessful = ApplyChangesToLocalDBImplementation(mergeDtos.Where(r => r.MergeOperation != MergeOperations.Ignore).ToList());
      }
      catch (Exception ex)
      {
        LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Synchronisation, String.Format("Apply {0} changes to local DB failed", this.ObjectType), ex);
        // The exception is logged and rethrown, so the caller sees the failure and no confirmation
        // is attempted.
        throw;
      }

      // A failed apply skips confirmation, so nothing is confirmed for a partial import.
      if (!isSuccessful)
        return false;

      // Confirm downloads, if any IDs have been processed
      if (ProcessedIds.Any())
      {
        try
        {
          // The confirmation result becomes the method's result, so a failed confirmation reports
          // the whole apply as failed.
          isSuccessful = ComfirmDownloadsImplementation(taskInfo);
        }
        catch (Exception ex)
        {
          LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.Synchronisation, String.Format("Confirming downloads of  {0} failed", this.ObjectType), ex);
          throw;
        }
        return isSuccessful;
      }

      // The changes applied but nothing was recorded as processed, so there is nothing to confirm.
      return true;
    }

    /// <summary>
    /// Download data from Nova
    /// </summary>
    /// <param name="taskInfo"></param>
    /// <returns></returns>
    public bool Download(ITaskInfo taskInfo)
    {
      Stopwatch downloadStopWatch = Stopwatch.StartNew();

      try
      {
        History.SyncState = SynchronizationStates.Downloading;

        if (DownloadImplementation(taskInfo))
        {
          History.SyncState = SynchronizationStates.Downloaded;
          return true;
        }

        // A more specific message already set by the implementation is kept; the generic text only
        // fills an empty one.
        if (String.IsNullOrEmpty(History.ErrorMsg))
        {
          History.ErrorMsg = "Download failed";
        }
        return false;
      }
      finally
      {
        downloadStopWatch.Stop();
        // This runs in finally, so time is counted on success, on failure and on exceptions. It
        // adds to any earlier total rather than replacing it.
        History.DownloadDurationInMs += (Int32)downloadStopWatch.ElapsedMilliseconds;
      }
    }

    protected abstract bool DownloadImplementation(ITaskInfo taskInfo);

    protected abstract bool ComfirmDownloadsImplementation(ITaskInfo taskInfo);

    /// <summary>
    /// DateTime.MaxValue marks "not set". Assigning MaxValue therefore restores the fallback to the
    /// local timestamp.
    /// </summary>
    private DateTime _remoteTimeStampUtc = DateTime.MaxValue;
    public DateTime RemoteTimeStampUtc
    {
      get
      {
        if (this._remoteTimeStampUtc == DateTime.MaxValue)
        {
          return LocalTimeStamp.ToUniversalTime();
        }
        else
        {
          return _remoteTimeStampUtc;
        }
      }
      set
      {
        _remoteTimeStampUtc = value;
      }
    }

    protected DateTime RangeStartUtc { get; set; }

    protected List<SynchronizationConfirmationDTO> ProcessedIds { get; set; }
    #endregion
  }
}
