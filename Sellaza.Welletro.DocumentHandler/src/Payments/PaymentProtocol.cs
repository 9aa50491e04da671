/*
 * Pairs one document protocol entry with a transaction list that the constructor creates empty, so
 * callers can add to it at once.
 */
using System.Collections.Generic;

namespace Sellaza.Welletro.DocumentHandler.Payments
{
    [System.Serializable]
    public class PaymentProtocol
    {
        public PaymentProtocolDocument Document { get; set; }

        public List<PaymentProtocolTransaction> Transactions { get; set; }

        public PaymentProtocol()
        {
            this.Transactions = new List<PaymentProtocolTransaction>();
        }
    }
}
