/*
 * Outcome of one login step: result code and status, passwords, secure ID, token, contract
 * collections with the chosen index, attempt count, retry flag, message and challenge.
 */
using System.Collections.Generic;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login
{
    public class LoginResult
    {
        public int ResultCode { get; set; }

        public ExeStatus Status { get; set; }

        public string NewPassword { get; set; }

        public string SavedPassword { get; set; }

        public string SecureId { get; set; }

        public Token Token { get; set; }

        public List<ContractCollection> Contracts { get; set; }

        public int SelectedContractCollectionIndex { get; set; }

        public int LoginAttempt { get; set; }

        public bool RetryLogin { get; set; }

        public string Message { get; set; }

        public string Challenge { get; set; }
    }
}
