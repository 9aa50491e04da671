using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;

namespace ZalroRix.Utilities.EsrStatements.Data
{
    /// <summary>
    /// One incoming-payment record. Fields the IPI format lacks are left null by the parser.
    /// </summary>
    public class EsrCreditTransaction
    {
        public string originalData;
        public int? transactionIdPerBookingDate; // fields from EsrRecord

        public string transactionType;
        public string transactionDescription;
        public string esrCustomerNo; // esr Customer Member Number

        // Mandatory data for the Esr Credit Transactoin
        public string referenceNo; // <ts:ReferenzNummer>
        public string besrId;
        public Amount amount; // <ts:Belastungsbetrag>
        public string transactionId; // ts:TransaktionsIdentifikation-Text
        public Date datwelleTro; // ts:EntgegennahmeDatum 
        public Date dateProcessing; // ts:Verarbeitungs Datum
        public Date dateCrediting; // <ts:Valutadatum>
        public string microfilmNo; // <ts:Microfilmnummer>

        // Optional data for the Esr Transaction
        public string rejectCode; // <ts:NichtimKorrektenFormat>
        public Amount feesInpayment; // <ts:Einzahlungsgabühr>
        public string transactionCode; // <ts:transactionsSchlüssel> only for ESR
        public string origin; // <ts:Herkunft>
        public string deliveryType; // ts:Zustellungsart
        public string currencyAmount;// <ts:Belastungsbetrag currencyCode=>
        public string referenceFinancialInstitution; //<ts:SteIdentifikation>
        public string currencyFees;// <ts:Einzahlungsgabühr currencyCode=>

        // transaction errors
        protected ParseErrors parseErrors;

        #region Constructors

        /// <summary>
        /// Stores the caller's error collection by reference, not a copy, so errors the parser adds
        /// later show up through GetParseErrors.
        /// </summary>
        public EsrCreditTransaction(ParseErrors parseErrors)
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
