/*
 * Holds the settings of an HIA order. Both constructors fill the same inherited fields with the
 * same fixed values. They differ only in frenchWay, which the first sets to false and the second
 * takes from the caller. Nothing is sent or built here.
 */
namespace NorviVo
{
    /// <summary>
    /// Concrete OrderType-Class HIA (Send public Authentication key and Encryption key to the bank)
    /// For V3.0 and V3.1 (?)
    /// </summary>
    internal class ClassOrderTypeHiaData : ClassOrderTypeBaseData
    {
        #region Public Fields

        public ClassOrderTypeHiaData(
                    string hostId,
                    string partnerId,
                    string userId,
                    ClassClientConfiguration config,
                    string ebicsVersion) : base(ebicsVersion, string.Empty)
        {
            this.hostId = hostId;
            this.partnerId = partnerId;
            this.userId = userId;
            this.config = config;

            // Set explicitly so that this constructor matches the frenchWay overload called with
            // false.
            frenchWay = false;
            orderdetailsOrderType = "HIA";
            useXmldsigReference = false;
            useNonce = false;

            sendPubKeys = true;
            useOrderId = true;
            orderdetailsOrderAttribute = "DZNNN";

            rootElementName = "ebicsUnsecuredRequest";
        }

        /// <summary>
        /// Change the fixed values in both constructors together, or the two ways of creating an
        /// HIA order will carry different settings.
        /// </summary>
        public ClassOrderTypeHiaData(
                    string hostId,
                    string partnerId,
                    string userId,
                    ClassClientConfiguration config,
                    string ebicsVersion,
                    bool frenchWay) : base(ebicsVersion, string.Empty)
        {
            this.hostId = hostId;
            this.partnerId = partnerId;
            this.userId = userId;
            this.config = config;

            this.frenchWay = frenchWay;
            orderdetailsOrderType = "HIA";
            useXmldsigReference = false;
            useNonce = false;

            sendPubKeys = true;
            useOrderId = true;
            orderdetailsOrderAttribute = "DZNNN";

            rootElementName = "ebicsUnsecuredRequest";
        }

        #endregion
    }
}
