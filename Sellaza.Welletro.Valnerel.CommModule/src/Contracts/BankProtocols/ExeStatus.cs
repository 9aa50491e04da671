namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols
{
    /// <summary>
    /// The values are explicit and 3 is not used. Keep each existing number as it is when adding
    /// members.
    /// </summary>
    public enum ExeStatus
    {
        IspContinue = 0,
        IspTerminate = 1,
        IspError = 2,
        IspFatalError = 4,
        IspNoMoreData = 5,

        // Names the job code uses for the same states: success continues, failure is an error.
        IspOk = IspContinue,
        IspSuccess = IspContinue,
        Success = IspContinue,
        Ok = IspContinue,
        OK = IspContinue,
        ValnerelOk = IspContinue,
        Normal = IspContinue,
        Completed = IspContinue,
        Failed = IspError,
        IspFailed = IspError,
        Error = IspError,
        IspRetryLogin = IspError
    }
}
