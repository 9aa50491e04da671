using Sellaza.Welletro.Common.Constants;
using System;

namespace Sellaza.Welletro.Balance.Interfaces
{
    /// <summary>
    /// One booked, planned or pending movement of an account.
    /// </summary>
    public interface IBalanceResultset
    {
        decimal Amount { get; }

        DateTime? BookingDate { get; }

        string BookingText { get; }

        Guid? MovementId { get; }

        DateTime? ValueDate { get; }

        BookingLifecycleStates LifecycleState { get; }
    }
}
