using System;
using System.Collections.Generic;
using System.Linq;
using Sellaza.Welletro.Balance.Interfaces;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DotNetExtensions.Interfaces;
using Xunit;

namespace Sellaza.Welletro.Balance.Tests
{
    public class BalanceListTests
    {
        private class Item : IBalanceListItem
        {
            public decimal BalanceAmount { get; set; }
            public DateTime? BookingDate { get; set; }
            public string BookingText { get; set; }
            public string CurrencyValue { get; set; }
            public decimal MovementAmount { get; set; }
            public Guid? MovementId { get; set; }
            public DateTime? ValueDate { get; set; }
            public BookingLifecycleStates LifecycleState { get; set; }
        }

        /// <summary>
        /// Inside this test class a bare List names this type, while List&lt;IBalanceListItem&gt;
        /// with a type argument is still the generic collection.
        /// </summary>
        private class List : IBalanceList
        {
            public string AccountNumber { get; set; }
            public string FinancialInstitutionName { get; set; }
            public List<IBalanceListItem> Items { get; } = new List<IBalanceListItem>();
        }

        private class Movement : IBalanceResultset
        {
            public decimal Amount { get; set; }
            public DateTime? BookingDate { get; set; }
            public string BookingText { get; set; }
            public Guid? MovementId { get; set; }
            public DateTime? ValueDate { get; set; }
            public BookingLifecycleStates LifecycleState { get; set; }
        }

        private class Account : IAccountArrangementExt
        {
            public Guid ArrangementId { get; set; }
            public Guid AccountId => ArrangementId;
            public decimal BalanceAmount => 500m;
            public string AccountNumber { get; set; } = "CH9300762011623852957";
            public string BalanceCurrency { get; set; } = "EUR";
            public DateTime BalanceDue { get; set; }
            public Guid? FinancialInstitutionId { get; set; }
        }

        /// <summary>
        /// Account with an end balance of 500, archived +200 and -50, one planned -100 and one pending customer order -30.
        /// </summary>
        private class Facade : IDataFacade
        {
            /// <summary>
            /// Every state needs an entry, even an empty one, because GetBalanceResultList indexes
            /// the dictionary and a missing key throws KeyNotFoundException.
            /// </summary>
            public Dictionary<BookingLifecycleStates, List<IBalanceResultset>> Movements = new Dictionary<BookingLifecycleStates, List<IBalanceResultset>>
            {
                [BookingLifecycleStates.Archived] = new List<IBalanceResultset> { Day(2, 200), Day(4, -50) },
                [BookingLifecycleStates.Planed] = new List<IBalanceResultset> { Day(5, -100) },
                [BookingLifecycleStates.PendingTransferFiDere] = new List<IBalanceResultset>(),
                [BookingLifecycleStates.PendingCustomer] = new List<IBalanceResultset> { Day(3, -30) },
            };

            private static Movement Day(int day, decimal amount) => new Movement { Amount = amount, ValueDate = new DateTime(2026, 3, day) };

            public IBalanceList CreateBalanceList() => new List();
            public IBalanceListItem CreateBalanceListItem() => new Item();
            public IAccountArrangementExt GetAccountArrangement(Guid id) => new Account { ArrangementId = id };
            /// <summary>
            /// Returns a copy, so a caller that sorts or changes the list leaves the fixture
            /// unchanged.
            /// </summary>
            public List<IBalanceResultset> GetBalanceResultList(IAccountArrangementExt account, BookingLifecycleStates state, DateTime from, DateTime to) => new List<IBalanceResultset>(Movements[state]);
            public List<IEffectiveCurrencyAmountResultSet> GetCreditLineAmountList(Guid id, string currency, DateTime from, DateTime to) => new List<IEffectiveCurrencyAmountResultSet>();
            public List<IEffectiveCurrencyAmountResultSet> GetBlockedAmountList(Guid id, string currency, DateTime from, DateTime to) => new List<IEffectiveCurrencyAmountResultSet>();
            /// <summary>
            /// Rate 2 for every pair, so each balance of the EUR account viewed in CHF doubles.
            /// </summary>
            public decimal GetCurrentExchangeRate(string from, string to, ILogger logger) => 2m;
            public decimal GetEndBalance(IAccountArrangementExt account, DateTime from, DateTime to) => 500m;
            public string GetFinancialInstitutionName(Guid id) => "Bank";
        }

        [Fact]
        public void PerBookingTheRunningBalanceStartsFromTheOpeningBalanceAndIsConverted()
        {
            // Per booking and without dispo, so the pending customer order of -30 is left out.
            IBalanceList list = BalanceList.GetBalanceList(new Facade(), Guid.NewGuid(), "CHF", new DateTime(2026, 3, 1), new DateTime(2026, 3, 6), false, false);

            // Opening 500 - 200 + 50 = 350; then +200, -50, planned -100, each times the rate 2.
            Assert.Equal(new[] { 1100m, 1000m, 800m }, list.Items.Select(i => i.BalanceAmount));
            Assert.Equal("CH9300762011623852957", list.AccountNumber);
            // FinancialInstitutionId stays null, and the name is expected to be null although
            // GetFinancialInstitutionName would return "Bank".
            Assert.Null(list.FinancialInstitutionName);
        }

        [Fact]
        public void PerDayWithDispoOneItemADayIncludesPendingCustomerOrders()
        {
            // EUR is the account currency, so nothing is converted; one item for each day from the
            // 1st to the 5th.
            IBalanceList list = BalanceList.GetBalanceList(new Facade(), Guid.NewGuid(), "EUR", new DateTime(2026, 3, 1), new DateTime(2026, 3, 5), true, true);

            // Day 1 opens at 350; day 2 adds 200 for 550; day 3 takes the pending 30 for 520; day
            // 4 takes 50 for 470; day 5 takes the planned 100 for 370.
            Assert.Equal(new[] { 350m, 550m, 520m, 470m, 370m }, list.Items.Select(i => i.BalanceAmount));
        }
    }
}
