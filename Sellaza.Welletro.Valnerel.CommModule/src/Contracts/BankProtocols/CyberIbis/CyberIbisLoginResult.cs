/*
 * Holds the outcome of a CyberIbis login: the base login result plus an OTP position, a list id
 * and a security token.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.CyberIbis
{
    public class CyberIbisLoginResult : BaseLoginResult
    {
        public int OtpPosition { get; set; }

        public int ListId { get; set; }

        public string SecurityToken { get; set; }
    }
}
