/*
 * Holds the first Finnova login step's reply in its password variant. All fields are strings,
 * including PwdNeeded and the dates, so callers parse them.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova
{
    public class LoginStep1WithPwdResponse
    {
        public Result Result { get; set; }
        public string Status { get; set; }
        public string ErrMsg { get; set; }
        public string Challenge { get; set; }
        public string ContractInhaber { get; set; }
        public string ContractId { get; set; }
        public string DateLastLogin { get; set; }
        public string TokenType { get; set; }
        public string PwdNeeded { get; set; }
        public string StrlPosLastLogin { get; set; }
        public string StrlDate { get; set; }
    }
}
