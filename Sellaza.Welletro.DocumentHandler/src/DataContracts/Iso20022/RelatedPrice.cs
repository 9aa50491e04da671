using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Set of elements used to provide details on the trade price.
    /// </summary>
    [Serializable]
    public class RelatedPrice
    {
        /// <summary>
        /// Price of the individual financial instrument excluding accrued interest.
        /// </summary>
        public decimal? DealPrice { get; set; }
        /// <summary>
        /// Currency in which the price or prices is expressed.
        /// </summary>
        public string DealCurrency { get; set; }
        /// <summary>
        /// Proprietary prices with their type and currency.
        /// </summary>
        public List<PropAmount> Proprietary { get; set; }

        public RelatedPrice Clone()
        {
            // A null DealPrice stays null and is not turned into zero.
            var clone = new RelatedPrice();
            clone.DealPrice = DealPrice;
            clone.DealCurrency = DealCurrency;
            if (Proprietary != null)
            {
                clone.Proprietary = new List<PropAmount>();
                Proprietary.ForEach(x => clone.Proprietary.Add(x.Clone()));
            }
            return clone;
        }
    }
}
