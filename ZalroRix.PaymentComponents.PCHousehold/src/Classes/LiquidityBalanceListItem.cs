/*
 * Settable IBalanceListItem data holder created by LiquidityDataFacade.CreateBalanceListItem; the
 * public BookingText list is not created and starts as null.
 */
using Sellaza.Welletro.Balance.Interfaces;
using Sellaza.Welletro.Common.Constants;
using System;
using System.Collections.Generic;

namespace ZalroRix.PaymentComponents.PCHousehold.Classes
{
    class LiquidityBalanceListItem: IBalanceListItem
    {
        #region Public Properties
        public decimal BalanceAmount { get; set; }

        public DateTime? BookingDate { get; set; }

        public List<string> BookingText { get; set; }

        public string CurrencyValue { get; set; }

        public bool IsSalaryMovement { get; set; }

        public decimal MovementAmount { get; set; }

        public Guid? MovementId { get; set; }

        public uint Sequence { get; set; }

        public DateTime? ValueDate { get; set; }
        #endregion

        #region Explicit Members
        /// <summary>
        /// The interface's string BookingText is implemented explicitly with its own storage,
        /// separate from the public List&lt;string&gt;. A caller holding the interface sees only
        /// this string.
        /// </summary>
        string IBalanceListItem.BookingText { get; set; }
        #endregion

        public BookingLifecycleStates LifecycleState { get; set; }
    }
}
