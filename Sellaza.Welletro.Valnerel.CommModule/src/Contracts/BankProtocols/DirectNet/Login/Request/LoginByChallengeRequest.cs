/*
 * Serializes to a DxiRequest XML document that answers a login challenge with a single Secret
 * value, wrapped in DxiLoginChallengeRequest. The constructor builds Header, RequestContent and
 * the parameter object, so callers only assign strings. Header values stay null until they are
 * set.
 */
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login.Request
{
    [XmlRoot(ElementName = "DxiRequest")]
    public class LoginByChallengeRequest
    {
        public LoginByChallengeRequest()
        {
            Header = new Header();
            RequestContent = new LoginByChallengeRequestContent();
            RequestContent.LoginRequestParams = new LoginByChallengeRequestParams();

        }
        [XmlElement(ElementName = "Header")]
        public Header Header { get; set; }
        [XmlElement(ElementName = "RequestContent")]
        public LoginByChallengeRequestContent RequestContent { get; set; }
    }

    public class LoginByChallengeRequestContent
    {
        [XmlElement(ElementName = "ClientTimestamp")]
        public string ClientTimestamp { get; set; }
        [XmlElement(ElementName = "TransactionID")]
        public string TransactionId { get; set; }
        [XmlElement(ElementName = "Transaction")]
        public string Transaction { get; set; }
        [XmlElement(ElementName = "DxiLoginChallengeRequest")]
        public LoginByChallengeRequestParams LoginRequestParams { get; set; }
    }

    public class LoginByChallengeRequestParams
    {
        /// <summary>
        /// Secret is written as plain element text in the XML; this class does no encoding or
        /// hashing.
        /// </summary>
        [XmlElement(ElementName = "Secret")]
        public string Secret { get; set; }
    }
}
