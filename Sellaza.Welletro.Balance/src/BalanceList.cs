/*
 * Builds a balance history for one account, either as one running-balance entry per booking or as
 * one entry per calendar day. The public GetBalanceList overloads gather bookings in several
 * lifecycle states from the data facade and derive the balance before the range. They then pass
 * the bookings, sorted by value date, to CalcBalanceList. That method walks the bookings in order,
 * adding each amount to the running balance and converting results into the requested currency.
 */
using Sellaza.Welletro.Balance.Interfaces;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DotNetExtensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sellaza.Welletro.Balance
{
    public static class BalanceList
    {
        /// <summary>
        /// Get the balance for an account specified by id, converted to desired currency
        /// </summary>
        /// <param name="accountArrangementId">Id of account</param>
        /// <param name="toCurrency">Currency to convert result to</param>
        public static IBalanceList GetBalanceList(
            IDataFacade facade,
            Guid accountArrangementId,
            string toCurrency,
            DateTime dateFrom,
            DateTime dateTo,
            bool isDispo,
            bool isPerDay)
        {
            // Resolves the arrangement by id and delegates, so both overloads produce the same
            // result for the same account.
            IAccountArrangementExt accountArrangement = facade.GetAccountArrangement(accountArrangementId);
            return GetBalanceList(
                facade,
                accountArrangement,
                toCurrency,
                dateFrom,
                dateTo,
                isDispo,
                isPerDay);
        }
        

        public static IBalanceList GetBalanceList(
            IDataFacade dataFacade,
            IAccountArrangementExt account,
            string toCurrency,
            DateTime dateFrom,
            DateTime dateTo,
            bool isDispo,
            bool isPerDay)
        {

            // Non-archived bookings are read from the later of the account's BalanceDue and one
            // second before midnight starting dateFrom's day. For example, a dateFrom at noon with
            // an earlier BalanceDue gives 23:59:59 of the previous day.
            DateTime dateFromAdj = account.BalanceDue > dateFrom ? account.BalanceDue : dateFrom.Date.AddSeconds(-1);
            decimal endSaldo = dataFacade.GetEndBalance(account, dateFrom, dateTo);

            // Archived bookings use the unadjusted range, and this list is reused as the
            // accumulator for the other states.
            List<IBalanceResultset> all = dataFacade.GetBalanceResultList(account, BookingLifecycleStates.Archived, dateFrom, dateTo);

            // The starting balance is the end balance minus every archived amount in the range.
            // For example, an end balance of 1000 with archived bookings summing to +200 starts
            // the walk at 800.
            decimal saldo = endSaldo;
            if (all.Any())
            {
                saldo -= all.Sum((amt) => amt.Amount);
            }

            // Planned and pending-transfer bookings are appended after the opening balance is
            // computed, so they affect only the running balance and not the starting value.
            List<IBalanceResultset> ext = dataFacade.GetBalanceResultList(account, BookingLifecycleStates.Planed, dateFromAdj, dateTo);
            all.AddRange(ext);

            ext = dataFacade.GetBalanceResultList(account, BookingLifecycleStates.PendingTransferFiDere, dateFromAdj, dateTo);
            all.AddRange(ext);

            // Bookings pending at the customer count only in the dispo view.
            if (isDispo)
            {
                ext = dataFacade.GetBalanceResultList(account, BookingLifecycleStates.PendingCustomer, dateFromAdj, dateTo);
                all.AddRange(ext);
            }

            // The query sorts all collected bookings by ValueDate, which CalcBalanceList relies on
            // for its single forward pass.
            IBalanceList list = CalcBalanceList(
                dataFacade,
                account,
                toCurrency,
                dateFrom,
                dateTo,
                saldo,
                from amt in all
                orderby amt.ValueDate
                select amt,
                isDispo,
                isPerDay);

            list.AccountNumber = account.AccountNumber;
            // The institution name is looked up only when an institution id is present; otherwise
            // it stays as the created list left it.
            if(account.FinancialInstitutionId != null)
            {
                list.FinancialInstitutionName = dataFacade.GetFinancialInstitutionName(account.FinancialInstitutionId.Value);
            }

            return list;
        }

        private static IBalanceList CalcBalanceList(
            IDataFacade dataFacade,
            IAccountArrangementExt account,
            String toCurrency,
            DateTime dateFrom,
            DateTime dateTo,
            decimal saldo,
            IEnumerable<IBalanceResultset> amtList,
            bool dispo,
            bool isPerDay)
        {

            IBalanceList list = dataFacade.CreateBalanceList();

            // One rate, fetched as the current rate, is applied to every item regardless of its
            // date. It stays 1 when IsVisible does not hold for the balance currency or when the
            // currency already matches.
            decimal exchangeRate = 1.0M;
            if (account.BalanceCurrency.IsVisible() && account.BalanceCurrency != toCurrency)
            {
                exchangeRate = dataFacade.GetCurrentExchangeRate(account.BalanceCurrency, toCurrency, null);
            }

            // Per-day mode emits one item per day from dateFrom to dateTo inclusive, instead of
            // one per booking.
            if (isPerDay)
            {
                List<IEffectiveCurrencyAmountResultSet> creditLineAmountList = null;
                List<IEffectiveCurrencyAmountResultSet> blockedAmountList = null;

                // Credit lines and blocked amounts are loaded only in dispo mode; otherwise both
                // lists stay null and are skipped below.
                if (dispo)
                {
                    creditLineAmountList = dataFacade.GetCreditLineAmountList(account.ArrangementId, toCurrency, dateFrom, dateTo);
                    blockedAmountList = dataFacade.GetBlockedAmountList(account.ArrangementId, toCurrency, dateFrom, dateTo);
                }

                // The sorted bookings are consumed with a single enumerator, so each booking is
                // added exactly once across all days. With no bookings, amt stays null and every
                // day shows the starting balance.
                var amtEnum = amtList.AsEnumerable().GetEnumerator();
                IBalanceResultset amt = null;
                if (amtEnum.MoveNext())
                {
                    amt = amtEnum.Current;
                }

                // currentDate keeps dateFrom's time of day, and each step adds one day.
                for (DateTime currentDate = dateFrom; currentDate <= dateTo; currentDate = currentDate.AddDays(1))
                {
                    if (amt != null)
                    {
                        // Adds every booking whose ValueDate is at or before currentDate, so
                        // bookings dated before dateFrom are all added on the first day. For
                        // example, with dateFrom at midnight, a booking on the second day at
                        // midnight is added for the second day, not the first.
                        while (!(amt.ValueDate > currentDate))
                        {
                            saldo += amtEnum.Current.Amount;
                            if (!amtEnum.MoveNext())
                            {
                                amt = null;
                                break;
                            }

                            amt = amtEnum.Current;
                        }
                    }

                    // dispoAdd is rebuilt for each day from the entries in effect on that date, so
                    // it never carries over between days.
                    decimal dispoAdd = 0;

                    if (dispo)
                    {
                        if (creditLineAmountList != null && creditLineAmountList.Any())
                        {
                            // A credit line counts when it has started by currentDate and either
                            // has no end date or ends on or after currentDate.
                            dispoAdd += creditLineAmountList.Where(c => c.EffectiveFromDate <= currentDate &&
                                                                    (c.EffectiveUntilDate == null || c.EffectiveUntilDate >= currentDate)).Sum(c => c.Amount);
                        }

                        if (blockedAmountList != null && blockedAmountList.Any())
                        {
                            // Blocked amounts use the same effective-date rule but reduce the
                            // available amount.
                            dispoAdd -= blockedAmountList.Where(c => c.EffectiveFromDate <= currentDate &&
                                                        (c.EffectiveUntilDate == null || c.EffectiveUntilDate >= currentDate)).Sum(c => c.Amount);
                        }
                    }

                    IBalanceListItem item = dataFacade.CreateBalanceListItem();
                    item.ValueDate = currentDate;
                    item.CurrencyValue = toCurrency;
                    // The daily balance adds the dispo adjustment before conversion.
                    item.BalanceAmount = (saldo + dispoAdd) * exchangeRate;
                    list.Items.Add(item);
                }
            }
            else
            {

                // Per-booking mode copies each booking's details and records the running balance
                // after that booking.
                foreach (IBalanceResultset amt in amtList)
                {
                    saldo += amt.Amount;

                    IBalanceListItem item = dataFacade.CreateBalanceListItem();
                    item.ValueDate = amt.ValueDate;
                    item.BookingDate = amt.BookingDate;
                    item.LifecycleState = amt.LifecycleState;
                    item.BookingText = amt.BookingText;
                    item.CurrencyValue = toCurrency;
                    // MovementAmount is the booking amount as stored, while BalanceAmount below is
                    // multiplied by the exchange rate.
                    item.MovementAmount = amt.Amount;
                    item.MovementId = amt.MovementId;
                    item.BalanceAmount = saldo * exchangeRate;
                    list.Items.Add(item);
                }
            }

            return list;
        }

        /// <summary>
        /// Returns lifecycle state names as strings: four states in the dispo view, otherwise only
        /// Archived and Planed.
        /// </summary>
        private static string[] GetLifecycleCodes(bool isDispo = false)
        {
            String[] lifecycleCodes;
            if (isDispo)
            {
                lifecycleCodes = new string[] {
                    BookingLifecycleStates.PendingCustomer.ToString(),
                    BookingLifecycleStates.PendingTransferFiDere.ToString(),
                    BookingLifecycleStates.Planed.ToString(),
                    BookingLifecycleStates.Archived.ToString()
                };
            }
            else
            {
                lifecycleCodes = new string[] {
                    BookingLifecycleStates.Archived.ToString(),
                    BookingLifecycleStates.Planed.ToString()
                };
            }
            return lifecycleCodes;
        }
    }
}
