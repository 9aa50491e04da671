/*
 * Extends the shared parameters with request settings. Their defaults are JSON content, any
 * accepted type, UTF-8, and one extra header.
 */
using System.Collections.Generic;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Avaloq
{
    public class AvaloqParams : SellazaParams
    {
        public AvaloqParams()
        {
            ContentType = "application/json";
            Accept = "*/*";
            Encoding = "UTF-8";
            Headers = new Dictionary<string, string>();
            // Dictionary.Add throws on a repeated key, so a later change to X-Same-Domain must go
            // through the indexer.
            Headers.Add("X-Same-Domain", "1");
        }

        public string ContentType { get; set; }
        public string Accept { get; set; }
        public string Encoding { get; set; }
        public Dictionary<string, string> Headers { get; set; }
    }
}
