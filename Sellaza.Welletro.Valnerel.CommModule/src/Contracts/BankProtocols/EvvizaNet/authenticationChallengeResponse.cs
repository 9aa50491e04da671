/*
 * Body with one challenge_response value, serialised under that exact key.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet
{
    public class authenticationChallengeResponse
    {
        public string challenge_response { get; set; }
    }
}
