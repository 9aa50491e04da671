/*
 * Holds the reply to a Finnova SMS resend: result, status text and error message.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Finnova
{
    public class ResendSmsResponse
    {
        public Result Result { get; set; }
        public string Status { get; set; }
        public string ErrMsg { get; set; }

    }
}
