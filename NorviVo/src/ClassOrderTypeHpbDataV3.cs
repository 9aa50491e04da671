/*
 * Holds HPB order settings for the variant that also takes a ClassEbicsOrderParams object. As in
 * ClassOrderTypeHpbData, the nonce is created during construction. orderdetailsOrderAttribute is
 * not assigned, so it keeps the value the base constructor leaves.
 */
namespace NorviVo
{
    /// <summary>
    /// Concrete OrderType-Class HPB (Request the public Authentication and Encryption keys of the bank)
    ///  For V3.0 and V3.1 (?)
    /// </summary>
    internal class ClassOrderTypeHpbDataV3 : ClassOrderTypeBaseData
    {
        #region Public Fields

        public ClassOrderTypeHpbDataV3(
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

            this.ebicsOrderParams = ebicsOrderParams;
            orderdetailsOrderType = "HPB";
            useXmldsigReference = true;
            useNonce = true;
            CreateNonce(out nonce);
            sendPubKeys = false;
            useOrderId = false;

            rootElementName = "ebicsNoPubKeyDigestsRequest";
            // Both HPB variants turn standard order params off, while the receipt request turns
            // them on.
            useStandardOrderParams = false;
        }
        #endregion
    }
}
