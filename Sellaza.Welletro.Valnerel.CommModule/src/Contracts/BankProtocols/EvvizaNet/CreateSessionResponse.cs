/*
 * Reply holding links, token type, challenge and login id; the timeout in seconds arrives as a
 * string.
 */
using System;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet
{
    public class CreateSessionResponse
    {
        public LinkResponse[] link { get; set; }

        public String tokenType { get; set; }

        public String challenge { get; set; }

        public String loginId { get; set; }

        public String loginTimeoutInSec { get; set; }
    }
}
