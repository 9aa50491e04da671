/*
 * Holds the settings of an HPB order. Unlike the INI and HIA classes, it turns on the XML-DSig
 * reference and the nonce. It creates the nonce in the constructor, so each instance carries its
 * own nonce from construction on.
 */
namespace NorviVo
{
    /// <summary>
    /// Concrete OrderType-Class HPB (Request the public Authentication and Encryption keys of the bank)
    ///  For V3.0 and V3.1 (?)
    /// </summary>
    internal class ClassOrderTypeHpbData : ClassOrderTypeBaseData
    {
        #region Public Fields

        public ClassOrderTypeHpbData(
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

            orderdetailsOrderType = "HPB";
            useXmldsigReference = true;
            useNonce = true;
            // The nonce is filled once, at construction, through the out field nonce.
            CreateNonce(out nonce);
            sendPubKeys = false;
            useOrderId = false;
            orderdetailsOrderAttribute = "DZHNN";

            rootElementName = "ebicsNoPubKeyDigestsRequest";
            useStandardOrderParams = false;
        }
        #endregion
    }
}
