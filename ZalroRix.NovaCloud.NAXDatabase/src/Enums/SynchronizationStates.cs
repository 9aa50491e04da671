namespace ZalroRix.NovaCloud.NAXDatabase.Enums
{
    /// <summary>
    /// Declared in the order a run moves through; reordering alters stored history values.
    /// </summary>
    public enum SynchronizationStates
    {
        Initial,
        DownloadStatistics,
        StatisticsDownloaded,
        Download,
        DownFinished,
        Upload,
        UploadFinished,
        PartiallyFinishedUpload,
        Finished,

        /// <summary>
        /// A partial success (some object types failed) after its history was saved.
        /// </summary>
        PartialSuccessAndStateUpdated,

        // The names NovaCloud (NAXBusinessLogic) uses for these states.
        Undefined = Initial,
        DownloadToBL = Download,
        Downloading = Download,
        DownloadedToBL = DownFinished,
        Downloaded = DownFinished,
        UploadToOnlineDBStarted = Upload,
        UploadInProgress = Upload,
        UploadToOnlineDBDone = UploadFinished,
        UploadCompleted = UploadFinished,
        UploadToOnlineDBError = PartiallyFinishedUpload,
        PartialSuccess = PartiallyFinishedUpload
    }
}
