/*
 * Configures an H3K order. The constructor copies the host, partner and user ids, the client
 * configuration, the public-key certificate and the private key file path and password into
 * inherited fields, then sets the per-order flags. No request is built and no key file is read
 * here.
 */
namespace NorviVo
{
    /// <summary>
    /// Concrete OrderType-Class H3k (Certificate PUT (Directorymanagement))
    /// For V3.0 and V3.1 (?), 3.2
    /// </summary>
    internal class ClassOrderTypeH3kData : ClassOrderTypeBaseData
    {
        #region Public Fields

        public ClassOrderTypeH3kData(
                    string hostId,
                    string partnerId,
                    string userid,
                    ClassClientConfiguration config,
                    string ebicsVersion,
                    ClassCertificate1 publicKeyCertificate,
                    string privateKeyFile,
                    string privateKeyFilePwd) : base(ebicsVersion, string.Empty)
        {
            this.hostId = hostId;
            this.partnerId = partnerId;
            userId = userid;
            this.config = config;
            certificate = publicKeyCertificate;
            this.privateKeyFile = privateKeyFile;
            this.privateKeyFilePwd = privateKeyFilePwd;

            orderdetailsOrderType = "H3K";
            useXmldsigReference = false;
            useNonce = false;

            sendPubKeys = true;
            useOrderId = false;
            // This differs from the INI constructors, which use DZNNN and set useOrderId to true.
            orderdetailsOrderAttribute = "OZNNN";

            rootElementName = "ebicsUnsignedRequest";
        }
        #endregion
    }
}
