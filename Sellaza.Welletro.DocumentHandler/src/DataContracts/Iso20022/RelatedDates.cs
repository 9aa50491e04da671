using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Set of elements used to provide details on the significant dates in the lifecycle of
    /// a trade.
    /// </summary>
    [Serializable]
    public class RelatedDates
    {
        /// <summary>
        /// Date and time at which a report is to be publicly disseminated.
        /// </summary>
        public DateTime? AcceptedAt { get; set; }
        /// <summary>
        /// Defines the contractual settlement date of a financial instruments transaction.
        /// </summary>
        public DateTime? ContractualSettledOn { get; set; }
        /// <summary>
        /// Defines the booking date of a financial instruments transaction.
        /// </summary>
        public DateTime? BookedOn { get; set; }
        /// <summary>
        /// Defines the interbank settlement date of a financial instruments transaction.
        /// </summary>
        public DateTime? InterbankSettledOn { get; set; }
        /// <summary>
        /// Date on which a structured financial product begins.
        /// </summary>
        public DateTime? StartedOn { get; set; }
        /// <summary>
        /// Date on which a structured financial product ends.
        /// </summary>
        public DateTime? EndedOn { get; set; }
        /// <summary>
        /// Identifies the date and time when the transaction was executed.
        /// </summary>
        public DateTime? TransactedAt { get; set; }
        /// <summary>
        /// Proprietary dates with a free-text type, in addition to the fixed dates above.
        /// </summary>
        public List<PropDateTime> Proprietary { get; set; }

        public RelatedDates Clone()
        {
            var clone = new RelatedDates();
            // Nullable DateTime values are copied by value, so no state is shared.
            clone.AcceptedAt = AcceptedAt;
            clone.ContractualSettledOn = ContractualSettledOn;
            clone.BookedOn = BookedOn;
            clone.InterbankSettledOn = InterbankSettledOn;
            clone.StartedOn = StartedOn;
            clone.EndedOn = EndedOn;
            clone.TransactedAt = TransactedAt;

            // A null list stays null; each entry is cloned.
            if (Proprietary != null)
            {
                clone.Proprietary = new List<PropDateTime>();
                Proprietary.ForEach(x => clone.Proprietary.Add(x.Clone()));
            }
            return clone;
        }
    }
}
