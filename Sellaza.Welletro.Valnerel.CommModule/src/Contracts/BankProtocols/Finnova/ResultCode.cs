namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova
{
    /// <summary>
    /// Download results the Finnova downloader treats as "nothing to fetch here" (code 12): it
    /// goes on with the next account and ends without error.
    /// </summary>
    public enum ResultCode
    {
        DownloadFailedNotExist = 12,
        MT940TryNextAccount = 12
    }
}
