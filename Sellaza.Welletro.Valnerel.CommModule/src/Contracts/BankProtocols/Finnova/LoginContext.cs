/*
 * Acts as a mutable state holder passed through a Finnova login. It carries contract and batch log
 * records, certificate data, credentials and a possible new password, challenge data, progress
 * flags such as IsStep1Passed and LoginAttemptNo, and the last error, dialog message and response
 * code. ExeStatus and Status are two independent properties of the same type. Every value is set
 * and read by callers, since the class has no logic of its own.
 */
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova
{
    public class LoginContext
    {
        public ExeStatus ExeStatus { get; set; }
        public ContractDetailDTO ContractDetail { get; set; }
        public BatchLogDTO BatchLog { get; set; }
        public BatchLogItemDTO BatchLogItem { get; set; }
        public FileInfoDTO Cert { get; set; }
        public string FinnovaIniPath { get; set; }
        public bool IsFinnovaCert { get; set; }
        public ExeStatus Status { get; set; }
        public bool RetryLogin { get; set; }
        public string ContractNumber { get; set; }
        public string Password { get; set; }
        public string NewPassword { get; set; }
        public bool IsNewPasswordSet { get; set; }
        public string TokenType { get; set; }
        public bool IsNewChallenge { get; set; }
        public string Challenge { get; set; }
        public string StrlDate { get; set; }
        public string Base64ChallengeResponse { get; set; }
        public string Code { get; set; }
        public bool IsStep1Passed { get; set; }
        public int LoginAttemptNo { get; set; }
        public string LastLoginErrorMessage { get; set; }
        public string DialogMessage { get; set; }
        public int ResponseCode { get; set; }
        public string ResultDescription { get; set; }

    }
}
