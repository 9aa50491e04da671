/*
 * Holds the settings of a receipt-phase request for an existing transaction. Only the host id,
 * transaction id and configuration come from the caller. Partner, user, order type and attribute
 * are blanked, and the transfer receipt is switched on with code 0.
 */
namespace NorviVo
{
    /// <summary>
    /// Request data for the receipt phase (transfer receipt) of a transaction
    /// </summary>
    internal class ClassReqConfirmationData : ClassOrderTypeBaseData
    {
        #region Public Fields

        public ClassReqConfirmationData(string hostId, string transactionId, ClassClientConfiguration config, string ebicsVersion)
            : base(ebicsVersion, string.Empty)
        {
            // The transaction id is stored unchanged; useTransactionId is set further down.
            this.ebicsTransactionId = transactionId;
            this.hostId = hostId;
            this.config = config;

            partnerId = string.Empty;

            userId = string.Empty;

            orderdetailsOrderType = string.Empty;
            orderdetailsOrderAttribute = string.Empty;

            useXmldsigReference = true;
            useNonce = false;
            nonce = string.Empty;

            sendPubKeys = false;

            useOrderId = false;

            useStandardOrderParams = true;

            transactionPhase = "Receipt";
            useTransactionId = true;
            rootElementName = "ebicsRequest";

            useTransferReceipt = true;
            transferReceiptCode = "0";
        }
        #endregion
    }
}
