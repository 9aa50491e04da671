/*
 * Plain holder for password, new password, authentication type, contract id and challenge strings.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet
{
    public class StateTransitionInfo
    {
        public string Password { get; set; }
        public string AuthType { get; set; }
        public string NewPassword { get; set; }
        public string ContractId { get; set; }
        public string Challenge { get; set; }
    }
}
