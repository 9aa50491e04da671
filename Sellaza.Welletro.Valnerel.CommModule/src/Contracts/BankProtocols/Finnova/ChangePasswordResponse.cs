/*
 * Holds the result, status text and error and info messages of a Finnova password change.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova
{
    public class ChangePasswordResponse
    {
        public Result Result { get; set; }
        public string Status { get; set; }
        public string ErrMsg { get; set; }
        public string InfoMsg { get; set; }
    }
}
