namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet
{
    /// <summary>
    /// Result codes of the EVVIZA login steps: 0 for success, -99 for a failed exchange with the
    /// bank, as the other jobs report communication errors.
    /// </summary>
    public static class ResultCode
    {
        public const int Ok = 0;
        public const int ErrorCommunication = -99;
    }
}
