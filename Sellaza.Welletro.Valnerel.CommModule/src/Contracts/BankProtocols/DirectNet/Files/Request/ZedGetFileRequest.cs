/*
 * Serializes to a DxiRequest XML document that downloads one Zed file. The Header and content
 * layout follow the other file requests, with the parameters placed under ZedDownloadFileRequest.
 * The constructor creates every level, so callers can set values directly.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login;
using System.Xml.Serialization;
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Files.Request
{
    [XmlRoot(ElementName = "DxiRequest")]
    public class ZedGetFileRequest
    {
        public ZedGetFileRequest()
        {
            // A new Header starts with null vendor and language values. A caller must set them, or
            // XmlSerializer leaves those elements out.
            Header = new Header();
            RequestContent = new ZedGetFileRequestContent();
            RequestContent.FileRequestParams = new ZedGetFileRequestParams();
        }
        [XmlElement(ElementName = "Header")]
        public Header Header { get; set; }
        [XmlElement(ElementName = "RequestContent")]
        public ZedGetFileRequestContent RequestContent { get; set; }
    }

    public class ZedGetFileRequestContent
    {
        [XmlElement(ElementName = "ClientTimestamp")]
        public string ClientTimestamp { get; set; }
        [XmlElement(ElementName = "TransactionID")]
        public string TransactionId { get; set; }
        [XmlElement(ElementName = "Transaction")]
        public string Transaction { get; set; }
        [XmlElement(ElementName = "ZedDownloadFileRequest")]
        public ZedGetFileRequestParams FileRequestParams { get; set; }
    }
}
