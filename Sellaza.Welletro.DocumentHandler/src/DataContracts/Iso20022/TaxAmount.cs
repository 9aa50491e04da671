/*
 * Tax amount with a rate, a taxable base and a total, each amount paired with a currency string,
 * plus per-period details.
 */
using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class TaxAmount
    {
        public decimal? Rate { get; set; }
        public decimal? TaxableBaseAmount { get; set; }
        public string TaxableBaseCurrency { get; set; }
        public decimal? TotalAmount { get; set; }
        public string TotalCurrency { get; set; }
        public List<TaxAmountDetails> Details { get; set; }

        public TaxAmount Clone()
        {
            var clone = new TaxAmount();
            clone.Rate = Rate;
            clone.TaxableBaseAmount = TaxableBaseAmount;
            clone.TaxableBaseCurrency = TaxableBaseCurrency;
            clone.TotalAmount = TotalAmount;
            clone.TotalCurrency = TotalCurrency;
            // A null Details list stays null. Otherwise each entry is cloned, which in turn clones
            // its Period, so the copy's list can be edited independently.
            if (Details != null)
            {
                clone.Details = new List<TaxAmountDetails>();
                Details.ForEach(x => clone.Details.Add(x.Clone()));
            }
            return clone;
        }
    }
}
