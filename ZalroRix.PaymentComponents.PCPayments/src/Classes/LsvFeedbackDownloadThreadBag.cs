/*
 * Pairs an LSV feedback download request with its response in one object; the request starts as a
 * new empty bag, while the response stays null until a caller assigns it.
 */
using ZalroRix.Shared.FinancialBusinessFunctions;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    internal class LsvFeedbackDownloadThreadBag
    {
        #region Public Properties

        public LsvFeedbackDownloadRequestBag RequestBag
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

        private LsvFeedbackDownloadRequestBag requestBag = new LsvFeedbackDownloadRequestBag();
        private CommonResponseBag responseBag;

        #endregion
    }
}
