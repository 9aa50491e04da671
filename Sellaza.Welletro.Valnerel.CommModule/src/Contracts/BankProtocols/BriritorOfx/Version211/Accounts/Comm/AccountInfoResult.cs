/*
 * Pairs a Result with the AccountInfo list taken from an account-information response.
 */
using System.Collections.Generic;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts.Comm
{
    public class AccountInfoResult
    {
        public Result Result { get; set; }

        public List<AccountInfo> Accounts { get; set; }
    }
}
