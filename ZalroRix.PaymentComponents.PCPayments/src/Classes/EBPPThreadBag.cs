/*
 * Holds the data for one e-bill download in one object: the request bag, the response bag, whether
 * to save the contract, and the bank connection name.
 */
using System.Diagnostics;

using ZalroRix.Shared.FinancialBusinessFunctions;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    internal class EBPPThreadBag
    {
        /// <summary>
        /// A request bag is created when the object is built, so TransferBag is not null unless it
        /// is replaced. ResponseBag stays null until it is assigned.
        /// </summary>
        private EBillDownloadRequestBag transferBag = new EBillDownloadRequestBag();
        private CommonResponseBag responseBag;
        private bool saveContract;
        private string bankConnectionName = string.Empty;

        public EBillDownloadRequestBag TransferBag
        {
            [DebuggerStepThrough]
            get { return transferBag; }
            [DebuggerStepThrough]
            set { transferBag = value; }
        }

        public CommonResponseBag ResponseBag
        {
            [DebuggerStepThrough]
            get { return responseBag; }
            [DebuggerStepThrough]
            set { responseBag = value; }
        }

        public bool SaveContract
        {
            [DebuggerStepThrough]
            get { return saveContract; }
            [DebuggerStepThrough]
            set { saveContract = value; }
        }

        public string BankConnectionName
        {
            [DebuggerStepThrough]
            get { return bankConnectionName; }
            [DebuggerStepThrough]
            set { bankConnectionName = value; }
        }
    }
}
