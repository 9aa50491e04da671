/*
 * Pairs an e-document download request with its common response in one mutable object, so both can
 * travel together as a single value.
 */
using ZalroRix.Shared.FinancialBusinessFunctions;
namespace ZalroRix.PaymentComponents.PCEDocCenter
{
    internal class EDocsDownloadThreadBag
    {
        private EDocsDownloadRequestBag eDocsDownloadRequestBag;
        public EDocsDownloadRequestBag EDocsDownloadRequestBag 
        {
            get
            {
                return this.eDocsDownloadRequestBag;
            }
            set
            {
                this.eDocsDownloadRequestBag = value;
            }
        }

        /// <summary>
        /// Holds the response paired with the request; like the request, it starts null until a
        /// caller sets it.
        /// </summary>
        private CommonResponseBag responseBag;
        public CommonResponseBag CommonResponseBag
        {
            get
            {
                return this.responseBag;
            }
            set
            {
                this.responseBag = value;
            }
        }
    }
}
