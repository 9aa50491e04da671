/*
 * Serializes to a DxiRequest XML document for the user ID and password login step, sent under
 * DxiLoginRequest. The constructor creates the Header, RequestContent and parameter objects, so
 * callers set leaf values directly.
 */
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login.Request
{
    [XmlRoot(ElementName = "DxiRequest")]
    public class LoginByUserIdAndPwdRequest
    {
        public LoginByUserIdAndPwdRequest()
        {
            Header = new Header();
            RequestContent = new LoginRequestContent();
            RequestContent.LoginRequestParams = new LoginRequestParams();
        }

        [XmlElement(ElementName = "Header")]
        public Header Header { get; set; }

        [XmlElement(ElementName = "RequestContent")]
        public LoginRequestContent RequestContent { get; set; }
    }

    public class LoginRequestContent
    {
        [XmlElement(ElementName = "ClientTimestamp")]
        public string ClientTimestamp { get; set; }

        [XmlElement(ElementName = "TransactionID")]
        public string TransactionId { get; set; }

        [XmlElement(ElementName = "Transaction")]
        public string Transaction { get; set; }

        [XmlElement(ElementName = "DxiLoginRequest")]
        public LoginRequestParams LoginRequestParams { get; set; }
    }

    public class LoginRequestParams
    {
        /// <summary>
        /// The element is IdentID with a capital D, while the property is IdentId. Only the
        /// attribute decides the XML name.
        /// </summary>
        [XmlElement(ElementName = "IdentID")]
        public string IdentId { get; set; }

        [XmlElement(ElementName = "Password")]
        public string Password { get; set; }
    }
}
