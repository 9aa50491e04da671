/*
 * Holds the first Finnova login step's reply: result, challenge, challenge id, token type and
 * StrlDate.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova
{
    public class LoginStep1Response
    {
        public Result Result { get; set; }
        public string ChallengeId { get; set; }
        public string Challenge { get; set; }
        public bool IsNewChallenge { get; set; }
        public string StrlDate { get; set; }
        public string TokenType { get; set; }
    }
}
