/*
 * Settable IBalanceResultset record. LiquidityDataFacade.GetBalanceResultList fills Amount,
 * BookingDate, ValueDate, Currency and MovementId, and leaves BookingText and LifecycleState at
 * their defaults.
 */
using Sellaza.Welletro.Balance.Interfaces;
using Sellaza.Welletro.Common.Constants;
using System;

namespace ZalroRix.PaymentComponents.PCHousehold.Classes
{
    class LiquidityBalanceResultset : IBalanceResultset
    {
        #region Public Properties
        public decimal Amount { get; set; }

        public DateTime? BookingDate { get; set; }

        public string Currency { get; set; }

        public Guid? MovementId { get; set; }

        public DateTime? ValueDate { get; set; }

        public string BookingText { get; set; }
        #endregion

        public BookingLifecycleStates LifecycleState { get; set; }
    }
}
