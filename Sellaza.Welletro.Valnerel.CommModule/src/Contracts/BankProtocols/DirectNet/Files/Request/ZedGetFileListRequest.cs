/*
 * Serializes to a DxiRequest XML document that asks for the list of Zed files, filtered by account
 * number and file status. Its shape matches the MT940 list request apart from the parameter
 * element name. The constructor builds the nested objects, so callers only set strings.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login;
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Files.Request
{
    [XmlRoot(ElementName ="DxiRequest")]
    public class ZedGetFileListRequest
    {
        public ZedGetFileListRequest()
        {
            Header = new Header();
            RequestContent = new ZedGetFileListRequestContent();
            RequestContent.FileListRequestParams = new ZedGetFileListRequestParams();
        }
        [XmlElement(ElementName ="Header")]
        public Header Header { get; set; }
        [XmlElement(ElementName ="RequestContent")]
        public ZedGetFileListRequestContent RequestContent { get; set; }
    }

    public class ZedGetFileListRequestContent
    {
        [XmlElement(ElementName ="ClientTimestamp")]
        public string ClientTimestamp { get; set; }
        [XmlElement(ElementName ="TransactionID")]
        public string TransactionId { get; set; }
        [XmlElement(ElementName ="Transaction")]
        public string Transaction { get; set; }
        /// <summary>
        /// Spelled ZedGetFilelistRequest with a lower-case l. XML matching is case-sensitive, so
        /// changing the spelling changes what is sent.
        /// </summary>
        [XmlElement(ElementName ="ZedGetFilelistRequest")]
        public ZedGetFileListRequestParams FileListRequestParams { get; set; }
    }

    public class ZedGetFileListRequestParams
    {
        [XmlElement(ElementName ="AccountNumber")]
        public string AccountNumber { get; set; }
        [XmlElement(ElementName ="FileStatus")]
        public string FileStatus { get; set; }
    }
}
