/*
 * Pairs a result code with a TAN string.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login
{
    public class TanResponse
    {
        public int ResultCode { get; set; }

        public string Tan { get; set; }
    }
}
