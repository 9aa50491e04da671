using System;
using System.Collections.Generic;
using Sellaza.Welletro.DocumentHandler.Helper;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Iso20022 Charges Information
    /// </summary>
    [Serializable]
    public class ChargesInformation
    {
        /// <summary>
        /// Sum figure of all charges, all this information given in the prefixed fields will be summed 
        /// up (even with their signs) and given in the TotalAmount field. To make it easier to show 
        /// the total charge we need a sign in the TotalAmount field as well.
        /// </summary>
        public decimal? TotalAmount { get; set; }
        /// <summary>
        /// Currency code affected to the fee(s)/tax(es).
        /// </summary>
        public string TotalCurrency { get; set; }
        /// <summary>
        /// List of Fees and Taxes in the batch section.
        /// </summary>
        public List<ChargesRecord> Records { get; set; }

        /// <summary>
        /// Clone current instance.
        /// </summary>
        /// <returns></returns>
        public ChargesInformation Clone()
        {
            // TotalAmount is copied as stored, not summed again from the records, so it matches
            // the records only if the source already did.
            var result = new ChargesInformation();
            result.TotalAmount = TotalAmount;
            result.TotalCurrency = TotalCurrency;
            // A null list stays null, which differs from an empty list; callers that iterate
            // Records must check for null.
            if (Records != null)
            {
                result.Records = new List<ChargesRecord>();
                // Each record is cloned rather than shared, so changing a copied charge leaves the
                // original batch unchanged.
                Records.ForEach(x => result.Records.Add(x.Clone()));
            }

            return result;
        }
    }
}
