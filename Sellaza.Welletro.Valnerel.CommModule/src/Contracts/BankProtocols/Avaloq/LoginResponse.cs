/*
 * Adds a data object to the shared meta and errors fields.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.Avaloq
{
    public class LoginResponse : Response
    {
        public Data data { get; set; }
    }
}
