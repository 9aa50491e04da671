/*
 * Pairs an LSV upload request with its response in one object; the request begins as a new empty
 * bag, and the response stays null until it is set.
 */
using ZalroRix.Shared.FinancialBusinessFunctions;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    internal class LsvUploadThreadBag
    {
        #region Public Properties

        public LsvUploadRequestBag RequestBag
        {
            get { return requestBag; }
            set { requestBag = value; }
        }

        public CommonResponseBag ResponseBag
        {
            get { return responseBag; }
            set { responseBag = value; }
        }

        #endregion

        #region Private Members

        private LsvUploadRequestBag requestBag = new LsvUploadRequestBag();
        private CommonResponseBag responseBag;

        #endregion
    }
}
