/*
 * Settable IBalanceList container returned by LiquidityDataFacade.CreateBalanceList; the
 * constructor starts Items as an empty list, so callers can add entries without a null check.
 */
using Sellaza.Welletro.Balance.Interfaces;
using System.Collections.Generic;

namespace ZalroRix.PaymentComponents.PCHousehold.Classes
{
    class LiquidityBalanceList: IBalanceList
    {
        public LiquidityBalanceList()
        {
            Items = new List<IBalanceListItem>();
        }

        #region Public Properties
        public string AccountNumber { get; set; }

        public string FinancialInstitutionName { get; set; }

        public List<IBalanceListItem> Items { get; set; }
        #endregion
    }
}
