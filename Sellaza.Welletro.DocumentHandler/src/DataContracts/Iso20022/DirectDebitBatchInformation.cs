/*
 * Carries the batch-level settings of an ISO 20022 direct debit collection and creates
 * transactions from them. These settings are the method, booking, service level, instrument,
 * sequence, purpose and collection date, plus the creditor's party, account, agent and scheme
 * identification. CreateDirectDebit stamps these values into a new TransactionDirectDebit, so
 * transactions made from one batch start with the same creditor and collection details.
 */
using System;
using System.Collections.Generic;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class DirectDebitBatchInformation : BatchInformation
    {
        #region Batch Details

        public string PaymentMethod { get; set; }
        public bool? BatchBooking { get; set; }
        public CodeProprietary<ServiceLevelCode> ServiceLevel { get; set; }
        public CodeProprietary<LocalInstrumentCode> LocalInstrument { get; set; }
        public SequenceTypeCode? SequenceType { get; set; }
        public CodeProprietary<CategoryPurposeCode> CategoryPurpose { get; set; }

        #endregion

        /// <summary>
        /// Not nullable, so if it is never set it stays DateTime.MinValue, and that value is passed
        /// into every created transaction.
        /// </summary>
        public DateTime RequestedCollectionDate { get; set; }
        public Party Creditor { get; set; }
        public string CreditorAccount { get; set; }
        public string CreditorAccountCurrency { get; set; }
        public Agent CreditorAgent { get; set; }
        public Party UltimateCreditor { get; set; }
        public Identification<string> CreditorSchemeIdentification { get; set; }
        public List<Error> ErrorList { get; set; }

        public DirectDebitBatchInformation()
        {
            // Starts empty rather than null, so entries can be added at once; CreateDirectDebit
            // does not carry it into transactions.
            ErrorList = new List<Error>();
        }

        /// <summary>
        ///     Create direct debit transaction instance from batch instance
        /// </summary>
        /// <returns></returns>
        public TransactionDirectDebit CreateDirectDebit()
        {
            // Object members go through ?.Clone(), so a null stays null and the transaction
            // receives each member's Clone result rather than the batch's own object; strings,
            // dates and nullable values are assigned directly.
            return new TransactionDirectDebit()
            {
                PaymentMethod = PaymentMethod,
                BatchBooking = BatchBooking,
                ServiceLevel = ServiceLevel?.Clone(),
                LocalInstrument = LocalInstrument?.Clone(),
                SequenceType = SequenceType,
                CategoryPurpose = CategoryPurpose?.Clone(),
                RequestedCollectionDate = RequestedCollectionDate,
                Creditor = Creditor?.Clone(),
                CreditorAccount = CreditorAccount,
                CreditorAccountCurrency = CreditorAccountCurrency,
                CreditorAgent = CreditorAgent?.Clone(),
                UltimateCreditor = UltimateCreditor?.Clone(),
                CreditorSchemeIdentification = CreditorSchemeIdentification?.Clone()
            };
        }
    }
}
