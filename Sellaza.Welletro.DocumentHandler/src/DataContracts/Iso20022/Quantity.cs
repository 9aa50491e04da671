using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Every amount is nullable, so a missing value stays null rather than zero.
    /// </summary>
    [Serializable]
    public class Quantity
    {
        /// <summary>
        /// Number of financial instruments.
        /// </summary>
        public decimal? Unit { get; set; }
        /// <summary>
        /// Original value given to an individual security.
        /// </summary>
        public decimal? FaceAmount { get; set; }
        public string FaceCurrency { get; set; }
        /// <summary>
        /// Amount originally eligible for an inflation adjustment.
        /// </summary>
        public decimal? AmortisedAmount { get; set; }
        /// <summary>
        /// Currency in which an amount is issued or held in an account.
        /// </summary>
        public string AmortisedCurency { get; set; }

        public Quantity Clone()
        {
            var t = new Quantity();
            Clone(this, t);
            return t;
        }

        /// <summary>
        /// Null source or target does nothing. Subclasses use it to copy the shared fields.
        /// </summary>
        internal void Clone(Quantity source, Quantity target)
        {
            if (source == null) return;
            if (target == null) return;
            target.Unit = source.Unit;
            target.FaceAmount = source.FaceAmount;
            target.FaceCurrency = source.FaceCurrency;
            target.AmortisedAmount = source.AmortisedAmount;
            target.AmortisedCurency = source.AmortisedCurency;
        }
    }
}
