using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DotNetExtensions.Interfaces;
using System;
using System.Collections.Generic;

namespace Sellaza.Welletro.Balance.Interfaces
{
    /// <summary>
    /// Data source of the balance computation (<see cref="BalanceList"/>); implemented by the caller.
    /// </summary>
    public interface IDataFacade
    {
        IBalanceList CreateBalanceList();

        IBalanceListItem CreateBalanceListItem();

        IAccountArrangementExt GetAccountArrangement(Guid accountArrangementId);

        List<IBalanceResultset> GetBalanceResultList(IAccountArrangementExt account, BookingLifecycleStates lifecycleState, DateTime fromDate, DateTime toDate);

        List<IEffectiveCurrencyAmountResultSet> GetCreditLineAmountList(Guid accountArrangementId, string currencyCode, DateTime fromDate, DateTime toDate);

        List<IEffectiveCurrencyAmountResultSet> GetBlockedAmountList(Guid accountArrangementId, string currencyCode, DateTime fromDate, DateTime toDate);

        decimal GetCurrentExchangeRate(string fromCurrency, string toCurrency, ILogger logger);

        decimal GetEndBalance(IAccountArrangementExt account, DateTime fromDate, DateTime toDate);

        string GetFinancialInstitutionName(Guid id);
    }
}
