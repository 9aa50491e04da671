/*
 * Holds the settings of an INI order. The two constructors set identical flags and the same root
 * element. The second also stores a public-key certificate plus the path and password of a private
 * key file, which the first leaves untouched. Neither constructor reads the key file or checks its
 * password.
 */
namespace NorviVo
{
    /// <summary>
    /// Concrete OrderType-Class INI (Send public Authentication key to the bank)
    /// For V3.0 and V3.1 (?)
    /// </summary>
    internal class ClassOrderTypeIniData : ClassOrderTypeBaseData
    {
        #region Public Fields

        public ClassOrderTypeIniData(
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

            orderdetailsOrderType = "INI";
            useXmldsigReference = false;
            useNonce = false;

            // sendPubKeys is true for INI, HIA and H3K, and false for HPB and the receipt request.
            sendPubKeys = true;
            useOrderId = true;
            // This is the same attribute value as HIA; H3K uses OZNNN instead.
            orderdetailsOrderAttribute = "DZNNN";

            rootElementName = "ebicsUnsecuredRequest";
        }

        public ClassOrderTypeIniData(
                    string hostId,
                    string partnerId,
                    string userId,
                    ClassClientConfiguration config,
                    string ebicsVersion,
                    ClassCertificate1 publicKeyCertificate, 
                    string privateKeyFile,
                    string privateKeyFilePwd) : base(ebicsVersion, string.Empty)
        {
            this.hostId = hostId;
            this.partnerId = partnerId;
            this.userId = userId;
            this.config = config;
            // Only this overload fills the certificate and key file fields, so callers that need
            // them must use it rather than the five-argument form.
            certificate = publicKeyCertificate;
            this.privateKeyFile = privateKeyFile;
            this.privateKeyFilePwd = privateKeyFilePwd;

            orderdetailsOrderType = "INI";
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
