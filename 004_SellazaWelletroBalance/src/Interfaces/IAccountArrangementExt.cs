using System;

namespace Sellaza.Welletro.Balance.Interfaces
{
    /// <summary>
    /// The account whose balance history is computed.
    /// </summary>
    public interface IAccountArrangementExt
    {
        Guid ArrangementId { get; }

        string AccountNumber { get; }

        string BalanceCurrency { get; }

        DateTime BalanceDue { get; }

        Guid? FinancialInstitutionId { get; }
    }
}
