using System.Collections.Generic;

namespace ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions
{
    /// <summary>
    /// One booking of an account statement as the statement readers fill it. A null field means the
    /// file gave no value; ListTransactionsOneAccount.CalculateMissingValues fills in what it can.
    /// </summary>
    public class AccountTransaction
    {
        /// <summary>
        /// Where a value comes from, written as BalanceSource and DateSource into the data XML. Only balances
        /// FromBank are checked against the transactions.
        /// </summary>
        public enum ValueSource
        {
            Calculated = 0,
            FromBank = 1,
            /// <summary>A value the bank gives for a whole group of transactions (PostFinance day balances and dates).</summary>
            ValueEstablished = 2,
            /// <summary>A value taken in place of a missing one (the booking date as valuta date).</summary>
            ValueInsteadOf = 3,
            /// <summary>The valuta date as the data XML gives it.</summary>
            ValutaSource = 4
        }

        /// <summary>
        /// The kind of booking, written as the Type attribute of a Transaction.
        /// </summary>
        public enum TransactionType
        {
            Booked = 1,
            IntraDay = 2,
            PreBooking = 3
        }

        public TransactionType? transactionType = null;
        public Date valutaDate = null;
        public Date bookingDate = null;
        public List<string> listStatementDescriptions = null;
        public List<StatementDescriptionDetail> listStatementDescriptionDetails = null;
        public Amount amount = null;
        public Currency currency = null;
        public Balance openingBalance = null;
        public Balance closingBalance = null;
        public Date statementDate = null;
        public string statementNumber = null;
        public string transactionIdBank = null;
        public int? transactionIdPerBookingDate = null;
        public Picture picture = null;

        /// <summary>
        /// Position of the transaction in the input file, for the parse errors about it.
        /// </summary>
        public int? startAccountTransaction_FirstPos_LineNumber = null;
        public int? startAccountTransaction_FirstPos_ColumnNumber = null;
    }
}
