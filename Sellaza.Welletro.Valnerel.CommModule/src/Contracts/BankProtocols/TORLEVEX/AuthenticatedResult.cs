/*
 * Bundles an ExeResult with session cookies. The constructor creates an empty CookieCollection and
 * an ExeResult whose BankResponse is already set, so none of these start null.
 */
using System.Net;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.TORLEVEX
{
    public class AuthenticatedResult
    {
        public ExeResult ExecutionResult { get; set; }

        public CookieCollection SessionCookies { get; set; }

        public AuthenticatedResult()
        {
            SessionCookies = new CookieCollection();
            ExecutionResult = new ExeResult { BankResponse = new BankResponse()};
        }
    }
}
