/*
 * Adds transaction id, timeout, title, text and challenge to the inherited link array, each kept
 * as a string.
 */
using System;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet
{
    public class PaymentFileSigning : PaymentFileSigningBase
    {
        public String transactionId { get; set; }

        public String transactionTimeoutInSec { get; set; }

        public String title { get; set; }

        public String text { get; set; }

        public String challenge { get; set; }
    }
}
