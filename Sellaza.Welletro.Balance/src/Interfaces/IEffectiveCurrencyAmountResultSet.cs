using System;

namespace Sellaza.Welletro.Balance.Interfaces
{
    /// <summary>
    /// An amount in effect from a date until an optional end date (credit line, blocked amount).
    /// </summary>
    public interface IEffectiveCurrencyAmountResultSet
    {
        decimal Amount { get; }

        DateTime EffectiveFromDate { get; }

        DateTime? EffectiveUntilDate { get; }
    }
}
