/*
 * Tracks one payment document in three forms: Added starts as a new empty document, while NotUsed
 * and Original each come from a separate Clone call on the given document.
 */
using Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022;

namespace Sellaza.Welletro.DocumentHandler.Payments
{
    [System.Serializable]
    public class PaymentProtocolDocument
    {
        public PaymentDocument Added { get; set; }

        public PaymentDocument NotUsed { get; set; }

        public PaymentDocument Original { get; set; }

        public PaymentProtocolDocument()
        {
        }

        /// <summary>
        /// A null original throws when Clone is called; the parameterless constructor instead
        /// leaves all three properties null.
        /// </summary>
        public PaymentProtocolDocument(PaymentDocument original)
        {
            Added = new PaymentDocument();
            NotUsed = original.Clone();
            Original = original.Clone();
        }
    }
}
