/*
 * Holds the outcome of a Finnova login: status, result and any new password.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova
{
    public class LoginResult
    {
        public ExeStatus Status { get; set; }
        public Result Result { get; set; }
        public string NewPassword { get; set; }

        /// <summary>
        /// A set NewPassword is printed as "****" and an unset one as empty. Result is not printed.
        /// </summary>
        public override string ToString()
        {
            return $"Status = \"{Status}\" NewPassword = \"" +
                   $"{(string.IsNullOrEmpty(NewPassword) ? string.Empty : "****")}\"";
        }
    }
}
