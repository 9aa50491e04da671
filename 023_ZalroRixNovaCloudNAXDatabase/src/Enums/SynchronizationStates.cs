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
        Finished
    }
}
