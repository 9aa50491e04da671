/*
 * Pairs an execution result with a cookie collection; the constructor creates both, plus a
 * BankResponse inside the result, so none starts out null.
 */
using System.Net;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Avaloq
{
    public class AuthenticatedResult
    {
        public ExeResult ExecutionResult { get; set; }
        public CookieCollection SessionCookies { get; set; }

        public AuthenticatedResult()
        {
            SessionCookies = new CookieCollection();
            ExecutionResult = new ExeResult
            {
                BankResponse = new BankResponse()
            };
        }
    }
}
