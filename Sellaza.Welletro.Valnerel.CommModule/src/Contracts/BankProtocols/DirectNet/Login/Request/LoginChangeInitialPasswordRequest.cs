/*
 * Serializes to a DxiRequest XML document that replaces an initial password. It sends the current
 * password and the new one twice under DxiLoginChangeInitialPasswordRequest. The constructor
 * builds each nested level, so a caller only assigns strings.
 */
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login.Request
{
    [XmlRoot(ElementName = "DxiRequest")]
    public class LoginChangeInitialPasswordRequest
    {
        public LoginChangeInitialPasswordRequest()
        {
            Header = new Header();
            RequestContent = new LoginChangeInitialPasswordRequestContent();
            RequestContent.LoginRequestParams = new DxiLoginChangeInitialPasswordRequestParams();

        }
        [XmlElement(ElementName = "Header")]
        public Header Header { get; set; }
        [XmlElement(ElementName = "RequestContent")]
        public LoginChangeInitialPasswordRequestContent RequestContent { get; set; }
    }

    public class LoginChangeInitialPasswordRequestContent
    {
        [XmlElement(ElementName = "ClientTimestamp")]
        public string ClientTimestamp { get; set; }
        [XmlElement(ElementName = "TransactionID")]
        public string TransactionId { get; set; }
        [XmlElement(ElementName = "Transaction")]
        public string Transaction { get; set; }
        [XmlElement(ElementName = "DxiLoginChangeInitialPasswordRequest")]
        public DxiLoginChangeInitialPasswordRequestParams LoginRequestParams { get; set; }
    }

    /// <summary>
    /// This params class carries a Dxi prefix that its siblings lack, so code that references it
    /// must use this exact name.
    /// </summary>
    public class DxiLoginChangeInitialPasswordRequestParams
    {
        [XmlElement(ElementName = "Password")]
        public string Password { get; set; }
        /// <summary>
        /// NewPassword1 and NewPassword2 are separate fields. Nothing in this class checks that
        /// they match or are non-empty.
        /// </summary>
        [XmlElement(ElementName = "NewPassword1")]
        public string NewPassword1 { get; set; }
        [XmlElement(ElementName = "NewPassword2")]
        public string NewPassword2 { get; set; }
    }
}
