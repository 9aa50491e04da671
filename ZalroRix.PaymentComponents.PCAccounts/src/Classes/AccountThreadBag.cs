using System;
using System.Data;
using ZalroRix.Shared.FinancialBusinessFunctions;

namespace ZalroRix.PaymentComponents.PCAccounts.Classes
{
    /// <summary>
    ///  Represents data going to the background thread executing the bank interface and coming back
    /// </summary>
    public class AccountThreadBag
    {
        /// <summary>
        /// Request bags start out non-null, so callers can fill them without creating them first.
        /// </summary>
        private AccountRequestBag transferBag = new AccountRequestBag();
        private EsrRequestBag transferEsrBag = new EsrRequestBag();
        /// <summary>
        /// Stays null until the interface call fills it in.
        /// </summary>
        private CommonResponseBag responseBag;
        private bool saveContract = false;
        /// <summary>
        /// The protocol is shown unless a caller turns it off.
        /// </summary>
        private bool printProtocol = true;
        /// <summary>
        /// Guid.Empty means no account has been chosen yet.
        /// </summary>
        private Guid accountId = Guid.Empty;
        private DataTable accountTable = new DataTable();


        public DataTable AccountTable
        {
            get { return accountTable; }
            set { accountTable = value; }
        }
        /// <summary>
        /// Represents the bag going to the interface as input
        /// </summary>
        public AccountRequestBag TransferBag
        {
            get { return transferBag; }
            set { transferBag = value; }
        }

        /// <summary>
        /// Represents the bag going to the interface as input for ESR initiation
        /// </summary>
        public EsrRequestBag TransferEsrBag
        {
            get { return transferEsrBag; }
            set { transferEsrBag = value; }
        }

        /// <summary>
        /// Container for the transfer response
        /// </summary>
        public CommonResponseBag ResponseBag
        {
            get { return responseBag; }
            set { responseBag = value; }
        }

        /// <summary>
        /// Indicates that the contract is to be electronically saved for the export
        /// </summary>
        public bool SaveContract
        {
            get { return saveContract; }
            set { saveContract = value; }
        }

        /// <summary>
        /// Sets the display options of the interface protocol message.
        /// True if displayed.
        /// </summary>
        public bool PrintProtocol
        {
            get { return printProtocol; }
            set { printProtocol = value; }
        }

        /// <summary>
        /// Stores the account id.
        /// </summary>
        public Guid AccountId
        {
            get { return accountId; }
            set { accountId = value; }
        }
    }
}
