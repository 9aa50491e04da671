/*
 * Extends Document with an initiating party and an optional direct debit schema, and deep-copies
 * both together with the inherited Document data.
 */
using System;
using Sellaza.Welletro.Common.Constants;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class DirectDebitDocument : Document
    {
        public InitiatingParty Initiator { get; set; }
        
        public SchemaDirectDebit? Schema { get; set; }

        public DirectDebitDocument Clone()
        {
            DirectDebitDocument clone = new DirectDebitDocument();
            Clone(this, clone);

            return clone;
        }

        /// <summary>
        /// Clones Direct Debit Document.
        /// </summary>
        /// <param name="source">Source Instance object.</param>
        /// <param name="target">Target Instance object.</param>
        internal void Clone(DirectDebitDocument source, DirectDebitDocument target)
        {
            if (source == null)
            {
                return;
            }

            if (target == null)
            {
                return;
            }

            // The inherited Document fields are copied first through the base clone step, and then
            // the direct debit fields are set. A null Initiator stays null, and the nullable
            // Schema is copied by value.
            base.Clone(source, target);
            target.Initiator = source.Initiator?.Clone();
            target.Schema = source.Schema;
        }
    }
}
