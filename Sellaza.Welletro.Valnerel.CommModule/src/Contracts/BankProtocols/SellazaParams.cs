/*
 * Holds an HTTP proxy address and credentials, plus a user agent that starts as
 * Constants.UserAgent until it is overwritten.
 */
using Sellaza.Welletro.Valnerel.CommModule.Common;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols
{
    public class SellazaParams
    {
        public string HttpProxy { get; set; }

        public string HttpProxyUser { get; set; }

        public string HttpProxyPassword { get; set; }

        public string UserAgent { get; set; } = Constants.UserAgent;
    }
}
