/*
 * Tracks one transaction in three forms: Added starts as a new empty transaction, while NotUsed
 * and Original each come from a separate Clone call on the given transaction.
 */
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;

namespace Sellaza.Welletro.DocumentHandler.Payments
{
    [System.Serializable]
    public class PaymentProtocolTransaction
    {
        public Transaction Added { get; set; }

        public Transaction NotUsed { get; set; }

        public Transaction Original { get; set; }

        public PaymentProtocolTransaction()
        {
        }

        /// <summary>
        /// A null original throws when Clone is called; the parameterless constructor instead
        /// leaves all three properties null.
        /// </summary>
        public PaymentProtocolTransaction(Transaction original)
        {
            Added = new Transaction();
            NotUsed = original.Clone();
            Original = original.Clone();
        }
    }
}
