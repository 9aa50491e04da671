/*
 * Adapts the user-data database to the balance library's IDataFacade. It creates the Liquidity*
 * data objects, wraps an account id in LiquidityAccountArrangementExt, and turns account
 * transactions into balance result rows. The credit line comes from AccountParameters and the
 * blocked amount is zero. The end balance is the account's stored balance whatever the dates, and
 * exchange rates come from the shared Currency table. Logger is null and the institution name is
 * empty.
 */
using System;
using Sellaza.Welletro.Balance.Interfaces;
using Sellaza.Welletro.Common.Constants;
using ZalroRix.Shared.DAL.DalUserData;
using System.Data;
using System.Collections.Generic;
using Sellaza.Welletro.DotNetExtensions.Interfaces;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.DAL.DalShared;
using ZalroRix.Shared.Core.Log;

namespace ZalroRix.PaymentComponents.PCHousehold.Classes
{
    class LiquidityDataFacade: IDataFacade
    {
        public ILogger Logger
        {
            get { return null; }
        }

        public IBalanceList CreateBalanceList()
        {
            return new LiquidityBalanceList();
        }

        public IBalanceListItem CreateBalanceListItem()
        {
            return new LiquidityBalanceListItem();
        }

        public IAccountArrangementExt GetAccountArrangement(Guid guid)
        {
            return new LiquidityAccountArrangementExt(guid);
        }

        public List<IBalanceResultset> GetBalanceResultList(IAccountArrangementExt account, BookingLifecycleStates lifecycleState, DateTime fromDate, DateTime toDate)
        {
            List<IBalanceResultset> result = new List<IBalanceResultset>();

            DataTable dataTable;
            // Loads the account's transactions between fromDate and toDate into a table.
            AccountTransaction.GetTransactionTableForAccount(account.AccountId, fromDate, toDate, out dataTable);

            foreach (DataRow dr in dataTable.Rows)
            {
                LiquidityBalanceResultset resultset = new LiquidityBalanceResultset();
                // Unboxing expects Amount as decimal and BookingDate as a non-null DateTime;
                // DBNull or another type throws InvalidCastException.
                resultset.Amount = (decimal)dr["Amount"];
                resultset.BookingDate = (DateTime)dr["BookingDate"];
                resultset.ValueDate = resultset.BookingDate;
                // Every row takes the account's balance currency, since the table rows supply no
                // currency here.
                resultset.Currency = account.BalanceCurrency;
                resultset.MovementId = null;

                result.Add(resultset);
            }

            return result;
        }

        public List<IEffectiveCurrencyAmountResultSet> GetCreditLineAmountList(Guid accountArrangementId, string currencyCode, DateTime fromDate, DateTime toDate)
        {
            List<IEffectiveCurrencyAmountResultSet> result = new List<IEffectiveCurrencyAmountResultSet>();

            LiquidityEffectiveCurrencyAmountResultSet resultSet = new LiquidityEffectiveCurrencyAmountResultSet();
            LiquidityAccountArrangementExt account = new LiquidityAccountArrangementExt(accountArrangementId);


            // Without parameters the single result set keeps Amount 0. TryParse also leaves 0 when
            // CreditLimit is empty or not a number.
            AccountParameterItem accountParameter = AccountParameters.GetItem(account.AccountId);
            if (accountParameter != null)
            {
                decimal limit;
                limit = 0;
                decimal.TryParse(accountParameter.CreditLimit, out limit);
                resultSet.Amount = limit;
            }
            result.Add(resultSet);
            return result;
        }

        public List<IEffectiveCurrencyAmountResultSet> GetBlockedAmountList(Guid accountArrangementId, string currencyCode, DateTime fromDate, DateTime toDate)
        {
            List<IEffectiveCurrencyAmountResultSet> result = new List<IEffectiveCurrencyAmountResultSet>();

            LiquidityEffectiveCurrencyAmountResultSet resultSet = new LiquidityEffectiveCurrencyAmountResultSet();
            // Exactly one result set, always with amount zero.
            resultSet.Amount = 0;
            result.Add(resultSet);
            return result;
        }

        public decimal GetCurrentExchangeRate(string fromCurrency, string toCurrency, ILogger logger)
        {
            decimal rateResult = 1;
            try
            {
                Currency rateFrom = new Currency(KindOfDB.Shared);
                rateFrom.Query.Where(rateFrom.Query.IsoCode == fromCurrency);

                Currency rateTo = new Currency(KindOfDB.Shared);
                rateTo.Query.Where(rateTo.Query.IsoCode == toCurrency);

                // If either ISO code is not found, the rate stays 1, as for equal currencies.
                if (rateFrom.Query.Load() && rateTo.Query.Load())
                {
                    // Example: a from rate of 1.2 and a to rate of 0.8 give 1.5. A null Rate or a
                    // zero divisor throws, which is logged below, and 1 is returned.
                    rateResult = rateFrom.Rate.Value / rateTo.Rate.Value;
                }
            }
            catch (Exception exc)
            {
                LogManager.Instance.WriteLogMsg(LogManager.LogLevel.Error, LogManager.LogType.DB, exc);
            }
            return rateResult;
        }

        public decimal GetEndBalance(IAccountArrangementExt account, DateTime fromDate, DateTime toDate)
        {
            // Dates are ignored; this is the account's current Balance, or 0 when it has none.
            return account.BalanceAmount;
        }

        public string GetFinancialInstitutionName(Guid id)
        {
            return string.Empty;
        }
    }
}
