namespace ZalroRix.Shared.FinancialBusinessFunctions
{
    /// <summary>
    /// The bank functions a caller uses without knowing which bank gateway serves them
    /// (ValnerelFinancialBusinessFunctions is the one the program has).
    /// </summary>
    public abstract class AbstractFinancialBusinessFunctions
    {
        /// <summary>
        /// Downloads the e-bills of the contract in the request; the result is in the response bag.
        /// </summary>
        public abstract void EBillDownload(EBillDownloadRequestBag eBillDownloadRequestBag, CommonResponseBag commonResponseBag);
    }
}
