using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class AmountAndCurrencyXchangeDetails
    {
        /// <summary>
        /// The specific amount in a currency. 
        /// </summary>
        public decimal Amount { get; set; }

        /// <summary>
        /// The specific currency of the amount. 
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// The specific details of the currency exchange correspondence to this Amount. 
        /// </summary>
        public CurrencyExchange Xchange { get; set; }

        public AmountAndCurrencyXchangeDetails Clone()
        {
            AmountAndCurrencyXchangeDetails clone = new AmountAndCurrencyXchangeDetails();
            Clone(this, clone);
            return clone;
        }

        /// <summary>
        /// A null source or target makes this a no-op. Xchange is cloned only when present, so a
        /// target that already has one keeps it when the source has none.
        /// </summary>
        internal void Clone(AmountAndCurrencyXchangeDetails source, AmountAndCurrencyXchangeDetails target)
        {
            if (source == null)
            {
                return;
            }

            if (target == null)
            {
                return;
            }

            target.Amount = source.Amount;
            target.Currency = source.Currency;
            if (source.Xchange != null)
            {
                target.Xchange = source.Xchange.Clone();
            }
        }
    }
}
