using System;
using System.Collections.Generic;
using static Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022.Enums;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    [Serializable]
    public class PaymentBatchInformation : BatchInformation
    {
        #region Batch Details

        public string PaymentMethod { get; set; }
        public bool? BatchBooking { get; set; }
        public PaymentPriority? Priority { get; set; }
        public CategoryPurposeCode? CategoryPurpose { get; set; }

        #endregion

        public DateTime ExecutionDate { get; set; }

        /// <summary>
        /// Debitor
        /// </summary>
        public Party Debitor { get; set; }

        /// <summary>
        /// Debitor Account IBAN, Konto-, Kreditkartennummer
        /// </summary>
        public string DebitorAccount { get; set; }

        /// <summary>
        /// Debitor Account Type
        /// Privat-, Vereinigungs-, Geschäftskonto
        /// </summary>
        public CodeProprietary<CashAccountTypeCode> DebitorAccountType { get; set; }

        /// <summary>
        /// Debitor Account Currency
        /// </summary>
        public string DebitorAccountCurrency { get; set; }

        /// <summary>
        /// Debitor Agent
        /// </summary>
        public Agent DebitorAgent { get; set; }

        /// <summary>
        /// Ultimate Debitor
        /// </summary>
        public Party UltimateDebitor { get; set; }

        /// <summary>
        /// Account to be charges in favor of 
        /// </summary>
        public string ChargesAccount { get; set; }

        /// <summary>
        /// Defines how the charges should be dealt with 
        /// </summary>
        public Expenses ChargeBearer { get; set; }

        public CodeProprietary<LocalInstrumentCode> LocalInstrument { get; set; }

        /// <summary>
        /// Service level agreed between originator and bank
        /// </summary>
        public string ServiceLevel { get; set; }

        public List<Error> ErrorList { get; set; }

        public PaymentBatchInformation()
        {
            ErrorList = new List<Error>();
        }

        /// <summary>
        /// Builds a transaction from batch-level data. ValueDate is initialised to ExecutionDate.
        /// LocalInstrument and ErrorList are not copied to the transaction.
        /// </summary>
        public Transaction CreateTrx()
        {
            return new Transaction
            {
                PaymentMethod = PaymentMethod,
                BatchBooking = BatchBooking,
                Priority = Priority,
                CategoryPurpose = CategoryPurpose,
                ExecutionDate = ExecutionDate,
                ValueDate = ExecutionDate,
                Debitor = Debitor?.Clone(),
                UltimateDebitor = UltimateDebitor?.Clone(),
                DebitorAccount = DebitorAccount,
                DebitorAccountType = DebitorAccountType?.Clone(),
                DebitorAccountCurrency = DebitorAccountCurrency,
                DebitorAgent = DebitorAgent?.Clone(),
                ChargesAccount = ChargesAccount,
                ChargeBearer = ChargeBearer,
                ServiceLevel = ServiceLevel
            };
        }
    }
}
