/*
 * Declares TORLEVEX request bodies for Newtonsoft.Json: a date-range file request, an MT940
 * variant that adds a default file name, an e-documents request, a wrapper for one encoded
 * document, and a portfolio request.
 */
using Newtonsoft.Json;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX
{
    public class DownloadFileRequest
    {
        #region Json Properties

        public string moneyAccountIban { get; set; }

        /// <summary>
        /// dateFrom and dateTo are written as fromDate and toDate in JSON; the other properties
        /// keep their own names.
        /// </summary>
        [JsonProperty("fromDate")]
        public string dateFrom { get; set; }

        [JsonProperty("toDate")]
        public string dateTo { get; set; }

        public string documentFetchedQueryType { get; set; }

        #endregion
    }

    public class Mt940Request : DownloadFileRequest
    {
        public string defaultFileName { get; set; }
    }

    public class EDocumentsRequest
    {
        public string documentFetchedQueryType { get; set; }

        /// <summary>
        /// Uses the same fromDate and toDate renaming as DownloadFileRequest, although the class
        /// does not inherit from it.
        /// </summary>
        [JsonProperty("fromDate")]
        public string dateFrom { get; set; }

        [JsonProperty("toDate")]
        public string dateTo { get; set; }

        public string documentIndexType { get; set; }

        public string zipFileName { get; set; }

    }

    public class EncodedDocument
    {
        public string document { get; set; }
    }

    public class Mt571Request
    {
        public string PortfolioNumber { get; set; }
    }
}
