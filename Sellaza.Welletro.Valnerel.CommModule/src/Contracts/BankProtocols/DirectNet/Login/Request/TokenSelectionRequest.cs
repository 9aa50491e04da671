/*
 * Serializes to a DxiRequest XML document that picks a token by index during login, under
 * DxiLoginTokenSelectionRequest. The content and params classes are named LoginByToken, not
 * TokenSelection, though they serve this request. The constructor builds every level and leaves
 * Header values null.
 */
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login.Request
{
    [XmlRoot(ElementName = "DxiRequest")]
    public class TokenSelectionRequest
    {
        public TokenSelectionRequest()
        {
            Header = new Header();
            RequestContent = new LoginByTokenRequestContent();
            RequestContent.LoginRequestParams = new LoginByTokenRequestParams();
        }

        [XmlElement(ElementName = "Header")]
        public Header Header { get; set; }

        [XmlElement(ElementName = "RequestContent")]
        public LoginByTokenRequestContent RequestContent { get; set; }
    }

    public class LoginByTokenRequestContent
    {
        [XmlElement(ElementName = "ClientTimestamp")]
        public string ClientTimestamp { get; set; }

        [XmlElement(ElementName = "TransactionID")]
        public string TransactionId { get; set; }

        [XmlElement(ElementName = "Transaction")]
        public string Transaction { get; set; }

        [XmlElement(ElementName = "DxiLoginTokenSelectionRequest")]
        public LoginByTokenRequestParams LoginRequestParams { get; set; }
    }

    public class LoginByTokenRequestParams
    {
        /// <summary>
        /// TokenIndex is text, so an integer Token.Index such as 1 must be converted to "1" first.
        /// </summary>
        [XmlElement(ElementName = "TokenIndex")]
        public string TokenIndex { get; set; }
    }
}
