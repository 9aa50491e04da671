/*
 * Holds a transaction id counter and two delegate slots, GetTransactionId and
 * GetTransactionIdWithSeed, for producing transaction ids.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols
{
    public class SessionSharedData
    {
        public int TransactionIdCounter { get; set; }
        public GetTransactionIdDelegate GetTransactionId { get; set; }
        public GetTransactionIdWithSeedDelegate GetTransactionIdWithSeed { get; set; }
    }
}
