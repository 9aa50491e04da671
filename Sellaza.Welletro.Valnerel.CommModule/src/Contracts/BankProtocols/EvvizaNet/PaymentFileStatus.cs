/*
 * Outcome of a payment file; OK is 0 and therefore the default value.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.EvvizaNet
{
    public enum PaymentFileStatus
    {
        OK, 
        PARTIAL_OK, 
        REJECTED, 
        TRANSFER, 
        CANCELLED, 
        BLOCKED, 
        UNDEFINED
    };
}
