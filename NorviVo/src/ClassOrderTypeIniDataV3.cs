/*
 * Holds INI order settings for the variant that takes a ClassEbicsOrderParams object. It matches
 * the first ClassOrderTypeIniData constructor, except that it stores those params and leaves
 * orderdetailsOrderAttribute at the value the base constructor gives it.
 */
namespace NorviVo
{
    /// <summary>
    /// Concrete OrderType-Class INI (Send public Authentication key to the bank)
    /// For V3.0 and V3.1 (?)
    /// </summary>
    internal class ClassOrderTypeIniDataV3 : ClassOrderTypeBaseData
    {
        #region Public Fields

        public ClassOrderTypeIniDataV3(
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
            // This variant accepts no certificate or private key file.
            this.ebicsOrderParams = ebicsOrderParams;

            orderdetailsOrderType = "INI";
            useXmldsigReference = false;
            useNonce = false;

            sendPubKeys = true;
            useOrderId = true;

            rootElementName = "ebicsUnsecuredRequest";
        }

        #endregion
    }
}
