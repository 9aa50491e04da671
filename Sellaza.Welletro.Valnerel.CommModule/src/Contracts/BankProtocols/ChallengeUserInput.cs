/*
 * Couples the outcome of a challenge step, as an ExeResult, with the response code supplied for
 * it.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols
{
    public class ChallengeUserInput
    {
        public ExeResult ExeResult { get; set; }

        public string ResponseCode { get; set; }
    }
}
