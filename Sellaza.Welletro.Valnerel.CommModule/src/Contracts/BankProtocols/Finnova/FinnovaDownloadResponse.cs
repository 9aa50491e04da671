/*
 * Holds the result, status text and error message of a Finnova download call.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova
{
    public class FinnovaDownloadResponse
    {
        public Result Result { get; set; }
        public string Status { get; set; }
        public string ErrMsg { get; set; }
    }
}
