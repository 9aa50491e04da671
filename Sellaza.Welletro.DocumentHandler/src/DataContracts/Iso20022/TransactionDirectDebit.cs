/*
 * Carries one direct debit transaction: the collection date, the creditor and debtor parties with
 * their agents and accounts, the amount and currency, mandate data, the payment reason and
 * remittance text, and the errors found while parsing or validating it. The constructor makes
 * ErrorList an empty list, so errors can be added at once. Clone builds a deep copy: value fields,
 * nullable enums and strings are copied directly, while each reference member is cloned through
 * its own Clone when present and left null otherwise.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Sellaza.Welletro.Common.Constants;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class TransactionDirectDebit
    {
        /// <summary>
        /// The identifier for the transaction, From CstmrDrctDbtInit
        /// </summary>
        public string Identifier { get; set; }

        /// <summary>
        /// From CstmrDrctDbtInit.Grpg.PmtInf.PmtMtd
        /// </summary>
        public string PaymentMethod { get; set; }

        /// <summary>
        /// From CstmrDrctDbtInit.Grpg.PmtInf.BtchBookg
        /// </summary>
        public bool? BatchBooking { get; set; }

        /// <summary>
        /// Service level, local instrument and category purpose are CodeProprietary pairs, holding
        /// either a code or a proprietary value, and each is deep-copied in Clone. SequenceType is
        /// a nullable enum and is copied by value.
        /// </summary>
        public CodeProprietary<Enums.ServiceLevelCode> ServiceLevel { get; set; }
        public CodeProprietary<Enums.LocalInstrumentCode> LocalInstrument { get; set; }
        public Enums.SequenceTypeCode? SequenceType { get; set; }
        public CodeProprietary<Enums.CategoryPurposeCode> CategoryPurpose { get; set; }

        /// <summary>
        /// From CstmrDrctDbtInit.Grpg.PmtInf.ReqdColltnDt
        /// </summary>
        public DateTime RequestedCollectionDate { get; set; }
        
        public Party Creditor { get; set; }

        /// <summary>
        /// CreditorAccount and DebitorAccount are plain strings here rather than Account objects,
        /// so Clone copies them directly.
        /// </summary>
        public string CreditorAccount { get; set; }

        /// <summary>
        /// From CstmrDrctDbtInit.Grpg.PmtInf.CdtrAcctCcy
        /// </summary>
        public string CreditorAccountCurrency { get; set; }

        public Agent CreditorAgent { get; set; }

        public Party UltimateCreditor { get; set; }

        public Identification<string> CreditorSchemeIdentification { get; set; }

        /// <summary>
        /// From CstmrDrctDbtInit.Grpg.PmtInf.DrctDbtTxInf.PmtId.EndToEndId
        /// </summary>
        public string EndToEndId { get; set; }

        /// <summary>
        /// From CstmrDrctDbtInit.Grpg.PmtInf.DrctDbtTxInf.InstdAmt.Ccy
        /// </summary>
        public string Currency { get; set; }

        /// <summary>
        /// From CstmrDrctDbtInit.Grpg.PmtInf.DrctDbtTxInf.InstdAmt
        /// </summary>
        public decimal Amount { get; set; }

        public MandateReleatedInformation MandateReleatedInformation { get; set; }

        public Agent DebitorAgent { get; set; }

        public Party Debitor { get; set; }

        public string DebitorAccount { get; set; }

        public Party UltimateDebitor { get; set; }

        /// <summary>
        /// From CstmrDrctDbtInit.Grpg.PmtInf.DrctDbtTxInf.Purp.Cd (I.e CSDB or CHAR or GOVT)
        /// </summary>
        public Enums.PaymentPurpose? Purpose { get; set; }

        /// <summary>
        /// Unique reference to whatever payment is being made. Can be structured, but unstructured is most common
        /// </summary>
        public PaymentInformation PaymentReason { get; set; }

        /// <summary>
        /// PaymentInstruction keeps a single Value string with an IsStructured flag, rather than
        /// the separate structured and unstructured objects that RemittanceInformation holds.
        /// </summary>
        public PaymentInstruction DebitorInformation { get; set; }

        public RemittanceInformation RemittanceInformation { get; set; }

        /// <summary>
        /// Erros persisted from parsing / validating to present in Acknowledgement or components of it.
        /// </summary>
        public List<Error> ErrorList { get; set; }

        /// <summary>
        /// ErrorList starts non-null so that callers can add errors without a null check.
        /// </summary>
        public TransactionDirectDebit()
        {
            ErrorList = new List<Error>();
        }

        public TransactionDirectDebit Clone()
        {
            // The new instance already has an empty ErrorList from its constructor. That list is
            // replaced below only when the source list is not null.
            TransactionDirectDebit clone = new TransactionDirectDebit();

            clone.Identifier = Identifier;
            clone.PaymentMethod = PaymentMethod;
            clone.BatchBooking = BatchBooking;

            // Each reference member goes through the same null check, so a missing part stays null
            // in the copy instead of throwing.
            if (ServiceLevel != null)
            {
                clone.ServiceLevel = ServiceLevel.Clone();
            }

            if (LocalInstrument != null)
            {
                clone.LocalInstrument = LocalInstrument.Clone();
            }

            clone.SequenceType = SequenceType;
            if (CategoryPurpose != null)
            {
                clone.CategoryPurpose = CategoryPurpose.Clone();
            }

            // RequestedCollectionDate is a non-nullable DateTime, so an unset date is copied as
            // DateTime.MinValue.
            clone.RequestedCollectionDate = RequestedCollectionDate;
            if (Creditor != null)
            {
                clone.Creditor = Creditor.Clone();
            }

            clone.CreditorAccount = CreditorAccount;
            clone.CreditorAccountCurrency = CreditorAccountCurrency;
            if (CreditorAgent != null)
            {
                clone.CreditorAgent = CreditorAgent.Clone();
            }

            if (UltimateCreditor != null)
            {
                clone.UltimateCreditor = UltimateCreditor.Clone();
            }

            if (CreditorSchemeIdentification != null)
            {
                clone.CreditorSchemeIdentification = CreditorSchemeIdentification.Clone();
            }

            clone.EndToEndId = EndToEndId;
            clone.Currency = Currency;
            clone.Amount = Amount;
            if (MandateReleatedInformation != null)
            {
                clone.MandateReleatedInformation = MandateReleatedInformation.Clone();
            }

            if (DebitorAgent != null)
            {
                clone.DebitorAgent = DebitorAgent.Clone();
            }

            if (Debitor != null)
            {
                clone.Debitor = Debitor.Clone();
            }

            clone.DebitorAccount = DebitorAccount;
            if (UltimateDebitor != null)
            {
                clone.UltimateDebitor = UltimateDebitor.Clone();
            }

            clone.Purpose = Purpose;
            // PaymentReason is declared as the PaymentInformation base type. Its virtual Clone is
            // used, and the overrides shown return the same derived type, structured or
            // unstructured.
            if (PaymentReason != null)
            {
                clone.PaymentReason = PaymentReason.Clone();
            }

            if (DebitorInformation != null)
            {
                clone.DebitorInformation = DebitorInformation.Clone();
            }

            if (RemittanceInformation != null)
            {
                clone.RemittanceInformation = RemittanceInformation.Clone();
            }

            // A source ErrorList set to null leaves the clone with the empty list from its
            // constructor, so the copy's ErrorList is never null. Otherwise each Error is cloned
            // into a new list.
            if (ErrorList != null)
            {
                clone.ErrorList = new List<Error>();
                ErrorList.ForEach(x => { clone.ErrorList.Add(x.Clone()); });
            }

            return clone;
        }
    }
}
