/*
 * Models a single payment transaction: identifiers, dates, debitor and creditor parties with their
 * accounts and agents, amounts, currencies, purpose codes, instructions and errors. Clone builds a
 * new transaction member by member. It copies strings, numbers and value-type codes directly and
 * calls Clone on each non-null nested object and on each error. CloneSerialized instead copies the
 * whole object graph by serialising it to memory and reading it back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Runtime.Serialization.Formatters.Binary;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;
using Sellaza.Welletro.DotNetExtensions;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{

    #region Transaction

    [Serializable]
    public class Transaction
    {
        public string Identifier { get; set; }

        /// <summary>
        /// Proprietary Payment method
        /// </summary>
        public string PaymentMethod { get; set; }

        public bool? BatchBooking { get; set; }

        /// <summary>
        /// If the parent is a batch, SequenceNumber is the individual transaction's index number in the batch. Otherwise it is null.
        /// </summary>
        public int? SequenceNumber { get; set; }

        /// <summary>
        /// Payment Transaction Priority
        /// </summary>
        public PaymentPriority? Priority { get; set; }

        /// <summary>
        /// Purpose code
        /// </summary>
        public PurposeCode? Purpose { get; set; }

        /// <summary>
        /// Execution date
        /// </summary>
        public DateTime? ExecutionDate { get; set; }

        /// <summary>
        /// Value date
        /// </summary>
        public DateTime ValueDate { get; set; }

        public Party Debitor { get; set; }

        public string DebitorAccount { get; set; }

        /// <summary>
        /// Type of account (can be proprietary)
        /// </summary>
        public CodeProprietary<CashAccountTypeCode> DebitorAccountType { get; set; }

        public string DebitorAccountCurrency { get; set; }

        public Agent DebitorAgent { get; set; }

        public string ChargesAccount { get; set; }

        public string ChargesAccountCurrency { get; set; }

        public Party Creditor { get; set; }

        public string CreditorAccount { get; set; }

        public Agent CreditorAgent { get; set; }

        public Party UltimateDebitor { get; set; }

        public Party UltimateCreditor { get; set; }

        public string EndToEndId { get; set; }

        public string Currency { get; set; }

        public string TransferCurrency { get; set; }

        public decimal Amount { get; set; }

        public decimal ExchangeRate { get; set; }

        public string ServiceLevel { get; set; }

        public CategoryPurposeCode? CategoryPurpose { get; set; }

        /// <summary>
        /// Local payment instrument code
        /// Can be a (ISO-) code or proprietary
        /// </summary>
        public CodeProprietary<LocalInstrumentCode> LocalInstrument { get; set; }

        public Expenses ChargeBearer { get; set; }

        /// <summary>
        /// Remittance information
        /// </summary>
        public PaymentInformation PaymentReason { get; set; }

        public PaymentInstruction DebitorPaymentInstruction { get; set; }

        public PaymentInstruction CreditorPaymentInstruction { get; set; }

        public ChequeInstructions ChequeInstructions { get; set; }

        public List<Error> ErrorList { get; set; }

        /// <summary>
        /// The constructor gives ErrorList an empty list and sets BatchBooking to false. All other
        /// references, including every party, agent and instruction, start null.
        /// </summary>
        public Transaction()
        {
            ErrorList = new List<Error>();
            BatchBooking = false;
        }

        /// <summary>
        /// Object initializer assignments run after the constructor. A source whose BatchBooking is
        /// null therefore yields a clone whose BatchBooking is null, not the constructor's false.
        /// </summary>
        public Transaction Clone()
        {
            var result = new Transaction
                             {
                                 Identifier = Identifier, 
                                 PaymentMethod = PaymentMethod, 
                                 BatchBooking = BatchBooking, 
                                 SequenceNumber = SequenceNumber, 
                                 Priority = Priority, 
                                 Purpose = Purpose, 
                                 ExecutionDate = ExecutionDate, 
                                 ValueDate = ValueDate
                             };
            // Each nested reference is cloned only when set. A null member stays null in the copy
            // because the constructor leaves it null.
            if (Debitor != null)
                result.Debitor = Debitor.Clone();
            result.DebitorAccount = DebitorAccount;
            if (this.DebitorAccountType != null)
                result.DebitorAccountType = this.DebitorAccountType.Clone();
            result.DebitorAccountCurrency = DebitorAccountCurrency;
            if (DebitorAgent != null)
                result.DebitorAgent = DebitorAgent.Clone();

            result.ChargesAccount = ChargesAccount;
            result.ChargesAccountCurrency = ChargesAccountCurrency;

            if (Creditor != null)
                result.Creditor = Creditor.Clone();
            result.CreditorAccount = CreditorAccount;
            if (CreditorAgent != null)
                result.CreditorAgent = CreditorAgent.Clone();

            if (UltimateDebitor != null)
                result.UltimateDebitor = UltimateDebitor.Clone();
            if (UltimateCreditor != null)
                result.UltimateCreditor = UltimateCreditor.Clone();

            result.EndToEndId = EndToEndId;
            result.Currency = Currency;
            result.TransferCurrency = TransferCurrency;
            // Amount, ExchangeRate and ValueDate are non-nullable. An unset source value copies as
            // 0 or DateTime.MinValue rather than null.
            result.Amount = Amount;
            result.ExchangeRate = ExchangeRate;
            result.ServiceLevel = ServiceLevel;
            result.CategoryPurpose = CategoryPurpose;
            if (LocalInstrument != null)
                result.LocalInstrument = LocalInstrument.Clone();
            // CategoryPurpose is a nullable value and is copied by assignment. ChargeBearer is
            // likewise assigned directly rather than cloned.
            result.ChargeBearer = ChargeBearer;

            if (PaymentReason != null)
                result.PaymentReason = PaymentReason.Clone();
            if (DebitorPaymentInstruction != null)
                result.DebitorPaymentInstruction = DebitorPaymentInstruction.Clone();
            if (CreditorPaymentInstruction != null)
                result.CreditorPaymentInstruction = CreditorPaymentInstruction.Clone();

            if (ChequeInstructions != null)
                result.ChequeInstructions = ChequeInstructions.Clone();

            // When ErrorList is null the copy keeps its constructor's empty list, so Clone never
            // returns a null ErrorList. Otherwise each error is cloned, in order, into a fresh
            // list.
            if (ErrorList != null)
            {
                result.ErrorList = new List<Error>();
                ErrorList.ForEach(x => result.ErrorList.Add(x.Clone()));
            }
            return result;
        }

        /// <summary>
        /// Produces a deep copy through BinaryFormatter. Every object reachable from this
        /// transaction, including nested parties and errors, must be marked [Serializable] or
        /// Serialize throws a SerializationException. Unlike Clone it needs no hand-written member
        /// list, and an object referenced twice in the graph stays shared within the copy.
        /// </summary>
        public Transaction CloneSerialized()
        {
            if (this == null)
            {
                return null;
            }

            var formatter = new BinaryFormatter();
            using (Stream stream = new MemoryStream())
            {
                formatter.Serialize(stream, this);
                // After writing, the stream position is at the end. Without rewinding to the
                // start, Deserialize would find no data to read.
                stream.Seek(0, SeekOrigin.Begin);
                return (Transaction)formatter.Deserialize(stream);
            }
        }
    }


    #endregion
}
