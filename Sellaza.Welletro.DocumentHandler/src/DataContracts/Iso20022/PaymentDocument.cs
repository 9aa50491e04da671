/*
 * Document subtype for payments with an initiator and an optional schema, copied through a
 * two-step Clone.
 */
using Sellaza.Welletro.Common.Constants;
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class PaymentDocument : Document
    {
        public InitiatingParty Initiator { get; set; }

        public SchemaPayment? Schema { get; set; }

        public PaymentDocument Clone()
        {
            var t = new PaymentDocument();
            Clone(this, t);
            return t;
        }

        internal void Clone(PaymentDocument source, PaymentDocument target)
        {
            if (source == null) return;
            if (target == null) return;
            // Document's Clone gets source and target first; then the initiator is deep-copied and
            // the nullable schema is copied as is.
            base.Clone(source, target);
            target.Initiator = source.Initiator?.Clone();
            target.Schema = source.Schema;
        }
    }
}
