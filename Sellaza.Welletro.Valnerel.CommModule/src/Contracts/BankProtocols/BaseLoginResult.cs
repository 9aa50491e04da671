/*
 * Collects what a login step returns: a status, a Result, a new password, a session id, data and a
 * challenge id.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols
{
    public class BaseLoginResult
    {
        public ExeStatus Status { get; set; }

        public Result Result { get; set; }

        public string NewPassword { get; set; }

        public string SessionId { get; set; }

        public string Data { get; set; }

        public string ChellangeId { get; set; }

        public override string ToString()
        {
            // Prints only the status and a password mask: "****" when a new password is set,
            // otherwise empty.
            return $"Status = \"{Status}\" NewPassword = \"{(string.IsNullOrEmpty(NewPassword) ? string.Empty : "****")}\"";
        }
    }
}
