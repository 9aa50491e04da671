/*
 * Upload result with status, counts and total amount as strings, plus an array of warning flag
 * types.
 */
using System;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet
{
    public class UploadResponse
    {
        public String status { get; set; }

        public String paymentCount { get; set; }

        public String paymentErrorCount { get; set; }

        public String totalAmount { get; set; }

        public String[] warningFlagType { get; set; }
    }
}
