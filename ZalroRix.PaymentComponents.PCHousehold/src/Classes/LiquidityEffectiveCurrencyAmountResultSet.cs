/*
 * Settable IEffectiveCurrencyAmountResultSet record; LiquidityDataFacade sets only Amount, so
 * CurrencyCode stays null and EffectiveFromDate stays DateTime.MinValue.
 */
using Sellaza.Welletro.Balance.Interfaces;
using System;

namespace ZalroRix.PaymentComponents.PCHousehold.Classes
{
    class LiquidityEffectiveCurrencyAmountResultSet : IEffectiveCurrencyAmountResultSet
    {
        #region Public Properties
        public decimal Amount { get; set; }

        public string CurrencyCode { get; set; }

        public DateTime EffectiveFromDate { get; set; }

        public DateTime? EffectiveUntilDate { get; set; }
        #endregion
    }
}
