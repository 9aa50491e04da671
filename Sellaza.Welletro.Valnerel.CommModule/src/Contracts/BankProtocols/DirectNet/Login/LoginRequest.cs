/*
 * Mutable login state: the credentials plus what the last step returned.
 */
using System.Collections.Generic;
using Sellaza.Welletro.Valnerel.DataContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login
{
    public class LoginRequest
    {
        public BatchLogItemDTO BatchLogItem { get; set; }

        public string UserId { get; set; }

        public string Password { get; set; }

        public string NewPassword { get; set; }

        public int RequestCode { get; set; }

        public int LoginAttempt { get; set; }

        public string Message { get; set; }

        public Token Token { get; set; }

        public string SecureId { get; set; }

        public List<ContractCollection> Contracts { get; set; }

        public int SelectedContractCollectionIndex { get; set; }

        /// <summary>
        /// Copies message, code, secure ID, selected index, contract list and new password from the
        /// result. The attempt count comes from the argument, not from result.LoginAttempt. UserId,
        /// Password, Token and BatchLogItem are untouched, and the Contracts list is shared by
        /// reference.
        /// </summary>
        public void Update(LoginResult result, int loginAttempt)
        {
            LoginAttempt = loginAttempt;
            Message = result.Message;
            RequestCode = result.ResultCode;
            SecureId = result.SecureId;
            SelectedContractCollectionIndex = result.SelectedContractCollectionIndex;
            Contracts = result.Contracts;
            NewPassword = result.NewPassword;
        }
    }
}
