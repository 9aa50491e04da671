/*
 * Delegates that build a transaction id string from a counter, optionally with a seed.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols
{
    public delegate string GetTransactionIdDelegate(int transactionIdCounter);

    public delegate string GetTransactionIdWithSeedDelegate(string transactionIdSeed, int transactionIdCounter);
}
