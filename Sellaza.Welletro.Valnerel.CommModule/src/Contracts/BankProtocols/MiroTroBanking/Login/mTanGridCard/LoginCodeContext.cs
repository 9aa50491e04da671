/*
 * Carries state between login steps: contract and batch log, status, user id and passwords, the
 * entered code, whether step one passed, the attempt count, a retry flag, the last error message,
 * and the response code and description.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.MiroTroBanking.Login.mTanGridCard
{
    using Sellaza.Welletro.Valnerel.DataContracts;

    public class LoginCodeContext
    {
        public ContractDetailDTO ContractDetail { get; set; }

        public BatchLogDTO BatchLog { get; set; }

        public ExeStatus Status { get; set; }

        public bool RetryLogin { get; set; }

        public string UserId { get; set; }

        public string Password { get; set; }

        public string NewPassword { get; set; }

        public string Code { get; set; }

        public bool IsStep1Passed { get; set; }

        public int LoginAttemptNo { get; set; }

        public string LastLoginErrorMessage { get; set; }

        public int ResponseCode { get; set; }

        public string ResultDescription { get; set; }
    }
}
