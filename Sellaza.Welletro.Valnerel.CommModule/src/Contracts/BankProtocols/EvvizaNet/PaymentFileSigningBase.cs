/*
 * Base reply that carries only an array of links.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet
{
    public class PaymentFileSigningBase
    {
        public LinkResponse[] link { get; set; }
    }
}
