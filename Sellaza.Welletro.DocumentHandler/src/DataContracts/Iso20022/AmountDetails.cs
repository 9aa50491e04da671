using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Container for all amount information related to a payment transaction
    /// </summary>
    [Serializable]
    public class AmountDetails
    {
        /// <summary>
        /// The original amount (as instructed from payer) in a currency
        /// </summary>
        public AmountAndCurrencyXchangeDetails InstructedAmount { get; set; }

        /// <summary>
        /// The "booked" payment amount from the statement
        /// </summary>
        public AmountAndCurrencyXchangeDetails TransactionAmount { get; set; }

        /// <summary>
        /// The "booked" payment amount expressed in the currency of the account the account statement is issued for (the instructed payment amount could be in a different currency).
        /// </summary>
        public AmountAndCurrencyXchangeDetails CounterValueAmount { get; set; }

        /// <summary>
        /// Pre-booked amount (expected amount to be "booked" in the future, for example hold amount could be expressed here). If AnnouncedPostingAmount is used then this contains preview settlement posting information
        /// </summary>
        public AmountAndCurrencyXchangeDetails AnnouncedPostingAmount { get; set; }

        /// <summary>
        /// Other (proprietary) amounts expressed in different currencies
        /// </summary>
        public List<PropAmountAndCurrencyXchangeDetails> ProprietaryAmounts { get; set; }

        /// <summary>
        /// Each amount is cloned only when present; the proprietary list is rebuilt with a clone of
        /// every element.
        /// </summary>
        public AmountDetails Clone()
        {
            AmountDetails clone = new AmountDetails();

            if (InstructedAmount != null)
            {
                clone.InstructedAmount = InstructedAmount.Clone();
            }

            if (TransactionAmount != null)
            {
                clone.TransactionAmount = TransactionAmount.Clone();
            }

            if (CounterValueAmount != null)
            {
                clone.CounterValueAmount = CounterValueAmount.Clone();
            }

            if (AnnouncedPostingAmount != null)
            {
                clone.AnnouncedPostingAmount = AnnouncedPostingAmount.Clone();
            }

            if (ProprietaryAmounts != null)
            {
                clone.ProprietaryAmounts = new List<PropAmountAndCurrencyXchangeDetails>();
                ProprietaryAmounts.ForEach(x => { clone.ProprietaryAmounts.Add(x.Clone()); });
            }

            return clone;
        }
    }
}
