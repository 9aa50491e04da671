/*
 * Document subtype for payment reports that carries an initiator, an optional schema and five
 * agent roles. Clone deep-copies each agent when it is present.
 */
using Sellaza.Welletro.Common.Constants;
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class PaymentReportDocument : Document
    {
        public InitiatingParty Initiator { get; set; }
        public SchemaPaymentReport? Schema { get; set; }
        public Agent ForwardingAgent { get; set; }
        public Agent DebtorAgent { get; set; }
        public Agent CreditorAgent { get; set; }
        public Agent InstructingAgent { get; set; }
        public Agent InstructedAgent { get; set; }

        public PaymentReportDocument Clone()
        {
            var t = new PaymentReportDocument();
            // This call resolves to the inherited two-argument Clone, since this class declares
            // none; the members below are then set on the copy.
            Clone(this, t);
            t.Initiator = Initiator?.Clone();
            // A null Schema stays null; otherwise its value is copied.
            t.Schema = Schema.HasValue ? (SchemaPaymentReport?)Schema.Value : null;
            t.ForwardingAgent = ForwardingAgent?.Clone();
            t.DebtorAgent = DebtorAgent?.Clone();
            t.CreditorAgent = CreditorAgent?.Clone();
            t.InstructingAgent = InstructingAgent?.Clone();
            t.InstructedAgent = InstructedAgent?.Clone();

            return t;
        }
    }
}
