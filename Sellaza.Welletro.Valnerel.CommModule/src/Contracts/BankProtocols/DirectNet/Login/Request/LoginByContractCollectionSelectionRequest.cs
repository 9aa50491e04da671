/*
 * Serializes to a DxiRequest XML document that picks one of the offered contract collections
 * during login, sending only its index under DxiLoginContractCollectionSelectionRequest. The
 * constructor pre-creates the Header and nested content, so only string fields need filling.
 */
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login.Request
{
    [XmlRoot(ElementName = "DxiRequest")]
    public class LoginByContractCollectionSelectionRequest
    {
        public LoginByContractCollectionSelectionRequest()
        {
            Header = new Header();
            RequestContent = new LoginByContractCollectionSelectionRequestContent();
            RequestContent.LoginRequestParams = new LoginByContractCollectionSelectionRequestParams();

        }
        [XmlElement(ElementName = "Header")]
        public Header Header { get; set; }
        [XmlElement(ElementName = "RequestContent")]
        public LoginByContractCollectionSelectionRequestContent RequestContent { get; set; }
    }

    public class LoginByContractCollectionSelectionRequestContent
    {
        [XmlElement(ElementName = "ClientTimestamp")]
        public string ClientTimestamp { get; set; }
        [XmlElement(ElementName = "TransactionID")]
        public string TransactionId { get; set; }
        [XmlElement(ElementName = "Transaction")]
        public string Transaction { get; set; }
        [XmlElement(ElementName = "DxiLoginContractCollectionSelectionRequest")]
        public LoginByContractCollectionSelectionRequestParams LoginRequestParams { get; set; }
    }

    public class LoginByContractCollectionSelectionRequestParams
    {
        /// <summary>
        /// The index is a string, so a numeric index such as 2 must be turned into "2" before it is
        /// set. No range check happens here.
        /// </summary>
        [XmlElement(ElementName = "ContractCollectionIndex")]
        public string ContractCollectionIndex { get; set; }
    }
}
