/*
 * Holds HIA order settings for the variant that also takes a ClassEbicsOrderParams object. Unlike
 * ClassOrderTypeHiaData, it stores those params and does not assign orderdetailsOrderAttribute,
 * which keeps whatever value the base constructor leaves. frenchWay is always false.
 */
namespace NorviVo
{
    /// <summary>
    /// Concrete OrderType-Class HIA (Send public Authentication key and Encryption key to the bank)
    /// For V3.0 and V3.1 (?)
    /// </summary>
    internal class ClassOrderTypeHiaDataV3 : ClassOrderTypeBaseData
    {
        #region Public Fields

        public ClassOrderTypeHiaDataV3(
                    string hostId,
                    string partnerId,
                    string userId,
                    ClassEbicsOrderParams ebicsOrderParams,
                    ClassClientConfiguration config,
                    string ebicsVersion) : base(ebicsVersion, string.Empty)
        {
            this.hostId = hostId;
            this.partnerId = partnerId;
            this.userId = userId;
            this.config = config;

            frenchWay = false;
            this.ebicsOrderParams = ebicsOrderParams;
            orderdetailsOrderType = "HIA";
            useXmldsigReference = false;
            useNonce = false;

            sendPubKeys = true;
            useOrderId = true;

            // The root element name is the same as in the non-V3 HIA class.
            rootElementName = "ebicsUnsecuredRequest";
        }

        #endregion
    }
}
