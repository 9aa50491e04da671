using System.Collections.Generic;

namespace Sellaza.Welletro.Balance.Interfaces
{
    /// <summary>
    /// Balance history of one account.
    /// </summary>
    public interface IBalanceList
    {
        string AccountNumber { get; set; }

        string FinancialInstitutionName { get; set; }

        List<IBalanceListItem> Items { get; }
    }
}
