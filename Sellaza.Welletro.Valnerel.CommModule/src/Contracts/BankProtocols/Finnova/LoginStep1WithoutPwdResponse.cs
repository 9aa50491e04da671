/*
 * Holds the first Finnova login step's reply in its variant without a password. Unlike the
 * password variant, it carries a ChallengeId instead of a Challenge; all fields are strings.
 */
using System.ServiceModel;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova
{
    public class LoginStep1WithoutPwdResponse
    {
        public Result Result { get; set; }
        public string Status { get; set; }
        public string ErrMsg { get; set; }
        public string PwdNeeded { get; set; }
        public string ContractInhaber { get; set; }
        public string ContractId { get; set; }
        public string DateLastLogin { get; set; }
        public string TokenType { get; set; }
        public string ChallengeId { get; set; }
        public string StrlPosLastLogin { get; set; }
        public string StrlDate { get; set; }
    }

}
