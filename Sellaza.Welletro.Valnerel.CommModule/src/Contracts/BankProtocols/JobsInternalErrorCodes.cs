namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols
{
    /// <summary>
    /// Errors of the module itself rather than of the bank (9 is the general error the jobs use).
    /// </summary>
    public enum JobsInternalErrorCodes
    {
        GeneralError = 9,
        OpenTargetFileForWriteFailed = 98
    }

    public enum DownloadResult
    {
        RESULT_OK = 0
    }

    /// <summary>
    /// Item results of the e-banking jobs: Successful lets the session be marked inactive.
    /// </summary>
    public enum CommonResultCode
    {
        Successful = 0,
        Terminate = 1,
        ErrorCallContact = 9
    }

    public enum RetrieveAccountsErrors
    {
        OK = 0
    }
}
