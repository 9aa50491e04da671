/*
 * Tax charge with an identifier, an optional rate and amount, and a currency. Every member is a
 * string or a nullable decimal, so Clone's member-by-member copy shares no mutable state.
 */
using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class TaxCharges
    {
        public string Id { get; set; }
        public decimal? Rate { get; set; }
        public decimal? Amount { get; set; }
        public string Currency { get; set; }
        public TaxCharges Clone()
        {
            return new TaxCharges
            {
                Id = Id,
                Rate = Rate,
                Amount = Amount,
                Currency = Currency
            };
        }
    }
}
