/*
 * One tax amount and currency for a period. Clone copies the values and clones Period only when it
 * is set, leaving it null otherwise.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class TaxAmountDetails
    {
        public TaxPeriod Period { get; set; }
        public decimal? Amount { get; set; }
        public string Currency { get; set; }

        public TaxAmountDetails Clone()
        {
            var t = new TaxAmountDetails();
            if (Period != null)
                t.Period = Period.Clone();
            t.Amount = Amount;
            t.Currency = Currency;
            return t;
        }
    }
}
