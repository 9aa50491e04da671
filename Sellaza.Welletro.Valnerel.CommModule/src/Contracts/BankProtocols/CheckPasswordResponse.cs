/*
 * Holds a password-check reply as an array of LinkResponse links and a challenge string.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols
{
    public class CheckPasswordResponse
    {
        public LinkResponse[] link { get; set; }
        public string challenge { get; set; }
    }
}
