using System;
using Sellaza.Welletro.Common.Constants;
using Enums = Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class TransactionReferenceReport
    {
        /// <summary>
        /// The requested amount to be transferred expressed in the currency requested from the sender
        /// </summary>
        public AmountAndCurrencyXchangeDetails InstructedAmount { get; set; }

        /// <summary>
        /// The value of the amount in an equivalent amount
        /// </summary>
        public AmountAndCurrencyXchangeDetails EquivalentAmount { get; set; }
        
        /// <summary>
        /// The desired settlement clearing date for both DirectDebit and CreditTransfer
        /// </summary>
        public DateTime? InterbankSettlementDate { get; set; }

        /// <summary>
        /// Due date specification published by service level if used, for direct debit date is included when needed
        /// </summary>
        public DateTime? RequestedCollectionDate { get; set; }

        /// <summary>
        /// The payers requested execution date
        /// </summary>
        public DateTime? RequestedExecutionDate { get; set; }

        /// <summary>
        /// Conatains the creditor party detailed information (Creditor party must have created the payment requests)
        /// </summary>
        public Party CreditorSchemeIdentification { get; set; }

        /// <summary>
        /// Used for cdt and drct with pain messages
        /// </summary>
        public PaymentTypeInformation PaymentTypeInformation { get; set; }

        /// <summary>
        /// Used for cdt and drct with pain messages
        /// </summary>
        public Enums.PaymentMethodCode? PaymentMethod { get; set; }

        /// <summary>
        /// Used for cdt and drct with pain messages
        /// </summary>
        public MandateReleatedInformation MandateRelatedInformation { get; set; }

        /// <summary>
        /// Message, recommendations, reference that goes beyond the PaymentReason
        /// </summary>
        public PaymentInformation RemittanceInformation { get; set; }

        /// <summary>
        /// Debtor information
        /// </summary>
        public Party UltimateDebtor { get; set; }

        /// <summary>
        /// Debtor information
        /// </summary>
        public Party Debtor { get; set; }

        /// <summary>
        /// Debtor account information
        /// </summary>
        public Account DebtorAccount { get; set; }

        /// <summary>
        /// Debtor agent information
        /// </summary>
        public Agent DebtorAgent { get; set; }

        /// <summary>
        /// Creditor agent information
        /// </summary>
        public Agent CreditorAgent { get; set; }

        /// <summary>
        /// Creditor information
        /// </summary>
        public Party Creditor { get; set; }

        /// <summary>
        /// Creditor account information
        /// </summary>
        public Account CreditorAccount { get; set; }

        /// <summary>
        /// Ultimate creditor information
        /// </summary>
        public Party UltimateCreditor { get; set; }

        /// <summary>
        /// Dates and PaymentMethod are nullable values and are copied directly. Every reference
        /// member is cloned only when it is present, so a null member stays null in the clone.
        /// </summary>
        public TransactionReferenceReport Clone()
        {
            TransactionReferenceReport clone = new TransactionReferenceReport();

            if (InstructedAmount != null)
            {
                clone.InstructedAmount = InstructedAmount.Clone();
            }

            if (EquivalentAmount != null)
            {
                clone.EquivalentAmount = EquivalentAmount.Clone();
            }

            clone.InterbankSettlementDate = InterbankSettlementDate;
            clone.RequestedCollectionDate = RequestedCollectionDate;
            clone.RequestedExecutionDate = RequestedExecutionDate;
            if (CreditorSchemeIdentification != null)
            {
                clone.CreditorSchemeIdentification = CreditorSchemeIdentification.Clone();
            }

            if (PaymentTypeInformation != null)
            {
                clone.PaymentTypeInformation = PaymentTypeInformation.Clone();
            }

            clone.PaymentMethod = PaymentMethod;
            if (MandateRelatedInformation != null)
            {
                clone.MandateRelatedInformation = MandateRelatedInformation.Clone();
            }

            // RemittanceInformation is declared as the base PaymentInformation type; its virtual
            // Clone keeps the concrete subtype.
            if (RemittanceInformation != null)
            {
                clone.RemittanceInformation = RemittanceInformation.Clone();
            }

            if (UltimateDebtor != null)
            {
                clone.UltimateDebtor = UltimateDebtor.Clone();
            }

            if (Debtor != null)
            {
                clone.Debtor = Debtor.Clone();
            }

            if (DebtorAccount != null)
            {
                clone.DebtorAccount = DebtorAccount.Clone();
            }

            if (DebtorAgent != null)
            {
                clone.DebtorAgent = DebtorAgent.Clone();
            }

            if (CreditorAgent != null)
            {
                clone.CreditorAgent = CreditorAgent.Clone();
            }

            if (Creditor != null)
            {
                clone.Creditor = Creditor.Clone();
            }

            if (CreditorAccount != null)
            {
                clone.CreditorAccount = CreditorAccount.Clone();
            }

            if (UltimateCreditor != null)
            {
                clone.UltimateCreditor = UltimateCreditor.Clone();
            }

            return clone;
        }
    }
}
