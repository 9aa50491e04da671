/*
 * Pairs a Result with the whole deserialized OfxAccountStatementResponse, including its sign-on
 * part.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts.Comm
{
    public class AccountStatementResult
    {
        public Result Result { get; set; }

        public OfxAccountStatementResponse OfxAccountStatementResponse { get; set; }
    }
}
