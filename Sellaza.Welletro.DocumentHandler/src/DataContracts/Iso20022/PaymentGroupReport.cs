using System;
using System.Collections.Generic;
using Sellaza.Welletro.Common.Constants;
using Enums = Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Container for detailed account balance in the account
    /// </summary>
    [Serializable]
    public class PaymentGroupReport
    {
        /// <summary>
        /// The unique end-to-end point message identification referenceId
        /// </summary>
        public string MessageIdentification { get; set; }

        /// <summary>
        /// The message typekind name identification, for example: "pain.002.001.03.NDLSEBXXXXX.00ICLXS012" or "AcctRptInv"
        /// </summary>
        public string MessageNameIdentification { get; set; }

        /// <summary>
        /// The date and time the message was created
        /// </summary>
        public DateTime? CreatedAt { get; set; }

        /// <summary>
        /// Party that created the instructed message and sent it
        /// </summary>
        public string FileOrginator { get; set; }

        /// <summary>
        /// The number transactions reported respectivly, if 0 or not used then groupStatus is in error state
        /// </summary>
        public int? NumberOfTrx { get; set; }

        /// <summary>
        /// The total amount in this file (sum of all Amount values)
        /// </summary>
        public decimal? TotalAmount { get; set; }

        /// <summary>
        /// Group status information for this payment group of transactions
        /// </summary>
        public Enums.TransactionGroupStatusCode GroupStatus { get; set; }

        /// <summary>
        /// Provides information that explains the status and the underlying reasons given
        /// </summary>
        public List<ReturnInformation> StatusReasonInformations { get; set; }

        /// <summary>
        /// Provides detailed status combined with underlying reasons. Number of transactions for each status combination is provided
        /// </summary>
        public List<NumberOfTransactionsPerStatus> NumberOfTransactionsStates { get; set; }
        
        /// <summary>
        /// Transaction information is not available if FormatStructureErrors exists or if doc is incorrect
        /// </summary>
        public bool HasPaymentInformation { get; set; }

        /// <summary>
        /// Container for errors like FormatStructureErrors and others
        /// </summary>
        public List<Error> ErrorList { get; set; }

        /// <summary>
        /// ErrorList starts as an empty list so callers can add to it without a null check. The
        /// other two lists start as null.
        /// </summary>
        public PaymentGroupReport()
        {
            ErrorList = new List<Error>();
        }

        /// <summary>
        /// Scalars and the status are copied directly. Each list is rebuilt with cloned elements,
        /// so the clone shares no list or element with the source.
        /// </summary>
        public PaymentGroupReport Clone()
        {
            PaymentGroupReport clone = new PaymentGroupReport
            {
                MessageIdentification = MessageIdentification,
                MessageNameIdentification = MessageNameIdentification,
                CreatedAt = CreatedAt,
                FileOrginator = FileOrginator,
                NumberOfTrx = NumberOfTrx,
                TotalAmount = TotalAmount,
                GroupStatus = GroupStatus
            };
            // A null list in the source stays null in the clone; the list is only rebuilt when the
            // source has one.
            if (StatusReasonInformations != null)
            {
                clone.StatusReasonInformations = new List<ReturnInformation>();
                StatusReasonInformations.ForEach(x => { clone.StatusReasonInformations.Add(x.Clone()); });
            }

            if (NumberOfTransactionsStates != null)
            {
                clone.NumberOfTransactionsStates = new List<NumberOfTransactionsPerStatus>();
                NumberOfTransactionsStates.ForEach(x => { clone.NumberOfTransactionsStates.Add(x.Clone()); });
            }

            clone.HasPaymentInformation = HasPaymentInformation;
            // If ErrorList was set to null, the clone keeps the empty list from its constructor
            // instead of null.
            if (ErrorList != null)
            {
                clone.ErrorList = new List<Error>();
                ErrorList.ForEach(x => { clone.ErrorList.Add(x.Clone()); });
            }

            return clone;
        }
    }
}
