using System;
using System.Collections.Generic;
using Sellaza.Welletro.Common.Constants;
using Enums = Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class PaymentReport
    {
        /// <summary>
        /// The unique id reference to the this PaymentReport (PmtInfId from original payment request or BkTxCd.DomainCode.Domain.SubFamily from account statement)
        /// </summary>
        public string PaymentInformationId { get; set; }

        /// <summary>
        /// The total number of transactions/entries included in this payment report
        /// </summary>
        public int? NumberOfTrx { get; set; }

        /// <summary>
        /// The total amount in this payment report (sum of all Amount values)
        /// </summary>
        public decimal? TotalAmount { get; set; }

        /// <summary>
        /// The payment status for all the transactions in the report
        /// </summary>
        public Enums.TransactionGroupStatusCode? PaymentStatus { get; set; }

        /// <summary>
        /// Provides information that explains the status and the underlying reasons given
        /// </summary>
        public List<ReturnInformation> StatusReasonInformations { get; set; }

        /// <summary>
        /// Provides detailed status combined with underlying reasons. Number of transactions for each status combination is provided
        /// </summary>
        public List<NumberOfTransactionsPerStatus> NumberOfTransactionsStates { get; set; }

        /// <summary>
        /// A list of individual payment transactions reported in this payment report
        /// </summary>
        public List<PaymentTransactionInformation> TransactionInformations { get; set; }

        /// <summary>
        /// The errors detected in the PaymentReport itself
        /// </summary>
        public List<Error> ErrorList { get; set; }

        /// <summary>
        /// ErrorList starts empty; the other lists start as null until they are filled.
        /// </summary>
        public PaymentReport()
        {
            ErrorList = new List<Error>();
        }

        /// <summary>
        /// Delegates to the source-to-target overload so the same copy steps can fill a target
        /// object that already exists.
        /// </summary>
        public PaymentReport Clone()
        {
            PaymentReport clone = new PaymentReport();
            Clone(this, clone);
            return clone;
        }

        /// <summary>
        /// A null source or target makes this a no-op. Lists are only replaced when the source has
        /// one, so a target list is kept when the source list is null.
        /// </summary>
        internal void Clone(PaymentReport source, PaymentReport target)
        {
            if (source == null)
            {
                return;
            }

            if (target == null)
            {
                return;
            }

            target.PaymentInformationId = source.PaymentInformationId;
            target.NumberOfTrx = source.NumberOfTrx;
            target.TotalAmount = source.TotalAmount;
            target.PaymentStatus = source.PaymentStatus;
            if (source.StatusReasonInformations != null)
            {
                target.StatusReasonInformations = new List<ReturnInformation>();
                source.StatusReasonInformations.ForEach(x => { target.StatusReasonInformations.Add(x.Clone()); });
            }

            if (source.NumberOfTransactionsStates != null)
            {
                target.NumberOfTransactionsStates = new List<NumberOfTransactionsPerStatus>();
                source.NumberOfTransactionsStates.ForEach(x =>
                {
                    target.NumberOfTransactionsStates.Add(x.Clone());
                });
            }

            if (source.TransactionInformations != null)
            {
                target.TransactionInformations = new List<PaymentTransactionInformation>();
                // Each transaction is cloned, so editing the copy's transactions leaves the source
                // report unchanged.
                source.TransactionInformations.ForEach(x => { target.TransactionInformations.Add(x.Clone()); });
            }

            if (source.ErrorList != null)
            {
                target.ErrorList = new List<Error>();
                source.ErrorList.ForEach(x => { target.ErrorList.Add(x.Clone()); });
            }
        }
    }
}
