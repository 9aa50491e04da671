using Sellaza.Welletro.Common.Constants;
using System;

namespace Sellaza.Welletro.Balance.Interfaces
{
    /// <summary>
    /// One line of a balance history: a day or a movement with the balance after it.
    /// </summary>
    public interface IBalanceListItem
    {
        decimal BalanceAmount { get; set; }

        DateTime? BookingDate { get; set; }

        string BookingText { get; set; }

        string CurrencyValue { get; set; }

        decimal MovementAmount { get; set; }

        Guid? MovementId { get; set; }

        DateTime? ValueDate { get; set; }

        BookingLifecycleStates LifecycleState { get; set; }
    }
}
