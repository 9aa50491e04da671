/*
 * Identifies one transaction by its sequence number, transaction number and transaction type, all
 * held as strings.
 */
using Sellaza.Welletro.DocumentHandler.Interfaces;

namespace Sellaza.Welletro.DocumentHandler.Payments
{
    public class IdentifierDtaTransaction : IIdentifier
    {
        public string SequenceNumber { get; set; }

        public string TransactionNumber { get; set; }
        public string TransactionType { get; set; }
    }
}
