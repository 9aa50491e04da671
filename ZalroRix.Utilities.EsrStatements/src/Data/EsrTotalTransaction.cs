using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;

namespace ZalroRix.Utilities.EsrStatements.Data
{
    /// <summary>
    /// Summary record for a batch: the total amount, the transaction count and fees, including
    /// reprocessing fees.
    /// </summary>
    class EsrTotalTransaction
    {
        // Original control-postings
        public string originalData;

        // Posting-text information
        public string transactionType;
        public string transactionDescription;
        public string esrCustomerNo;

        // Mandatory data for the Esr Credit Transactoin
        public string sortingKey; // ts:Sortierschlüssel
        public Amount amount; // <ts:Belastungsbetrag>
        public int? numberOfTransactions; // ts:eingelesene Transaktionen-Anzahl
        public Date dateCreation; // ts:Datum
        public Amount feesInpayment; // <ts:Einzahlungsgabühr>
        public Amount feesReprocess; // <ts:Nachbearbeitungsgebühr>
        public string transactionCode; // <ts:transactionsSchlüssel> only for ESR
        public string origin; // <ts:Herkunft>
        public string deliveryType; // ts:Zustellungsart
        public string currencyAmount;// <ts:Belastungsbetrag currencyCode=>
        public string currencyFees;// <ts:Einzahlungsgabühr currencyCode=>

        // transaction errors
        protected ParseErrors parseErrors;
        #region Constructors

        /// <summary>
        /// Stores the caller's error collection by reference, so errors collected elsewhere are
        /// visible here.
        /// </summary>
        public EsrTotalTransaction(ParseErrors parseErrors)
        {
            this.parseErrors = parseErrors;
        }
        #endregion // Constructors

        #region get-programs

        public ParseErrors GetParseErrors()
        {
            return this.parseErrors;
        }

        #endregion
    }
}
