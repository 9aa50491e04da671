using System;

namespace Sellaza.Welletro.Balance.Interfaces
{
    /// <summary>
    /// The account whose balance history is computed.
    /// </summary>
    public interface IAccountArrangementExt
    {
        Guid ArrangementId { get; }

        Guid AccountId { get; }

        decimal BalanceAmount { get; }

        string AccountNumber { get; }

        string BalanceCurrency { get; }

        DateTime BalanceDue { get; }

        Guid? FinancialInstitutionId { get; }
    }
}
