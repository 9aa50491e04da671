/*
 * Sets up the receipt request that ends an existing transaction. The static header holds HostID
 * and TransactionID only, and the mutable header holds TransactionPhase "Receipt". The body is an
 * authenticated TransferReceipt with ReceiptCode "0". Because useTransactionId is set, the empty
 * partner, user and order details are never written.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using XHelper.ServiceContracts;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Ebics.Order
{
    internal class ReqConfirmationData : OrderTypeBaseData
    {
        public ReqConfirmationData(IValnerelLogManager logger, LogType logType, IHelperManager specificPlatform, string hostId, string transactionId, ClientConfiguration config, string ebicsVersion)
            : base(logger, logType, specificPlatform, ebicsVersion)
        {
            this.ebicsTransactionId = transactionId;
            this.hostId = hostId;
            this.Config = config;

            this.PartnerId = string.Empty;
            this.UserId = string.Empty;
            this.orderdetailsOrderType = string.Empty;
            this.orderdetailsOrderAttribute = string.Empty;

            this.useXmldsigReference = true;
            this.useNonce = false;
            this.nonce = string.Empty;
            this.sendPubKeys = false;
            this.useOrderId = false;
            this.useStandardOrderParams = true;

            this.transactionPhase = "Receipt";

            this.useTransactionId = true;

            this.rootElementName = "ebicsRequest";

            this.useTransferReceipt = true;
            this.transferReceiptCode = "0";
        }

    }

}
