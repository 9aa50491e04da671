using System;
using Sellaza.Welletro.Common.Constants;
using Enums = Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>Detailed information from each bank transaction status</summary>
    [Serializable]
    public class NumberOfTransactionsPerStatus
    {
        /// <summary>
        /// The number of transactions for each detail status code
        /// </summary>
        public int NumberOfTrx { get; set; }

        /// <summary>
        /// Provides detailed status combined with underlying reasons
        /// </summary>
        public Enums.DetailedStatusCode? DetailedStatus { get; set; }

        /// <summary>
        /// The summarized amount for all transactions (payments) that has the detailed status code for this status information
        /// </summary>
        public decimal? TotalAmount { get; set; }
        
        /// <summary>
        /// All three members are value types or nullable value types, so a member-wise copy is
        /// already independent of the source.
        /// </summary>
        public NumberOfTransactionsPerStatus Clone()
        {
            return new NumberOfTransactionsPerStatus
            {
                NumberOfTrx = NumberOfTrx,
                DetailedStatus = DetailedStatus,
                TotalAmount = TotalAmount
            };
        }
    }
}
