/*
 * Collects an execution result plus challenge, link, timeout and attempt values, all as strings.
 * The constructor only creates ExeResult and sets no BankResponse itself.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet
{
    public class EvvizaLoginResult
    {
        public EvvizaLoginResult()
        {
            ExeResult = new ExeResult();
        }

        public ExeResult ExeResult { get; set; }

        public string ChallengeId { get; set; }

        public string AuthenticationType { get; set; }

        public string UploadUri { get; set; }
        public string NextStepLink { get; set; }
        public string CancelLink { get; set; }
        public string ChallengeTimeout { get; set; }
        public string RemainingAttempts { get; set; }
    }
}
