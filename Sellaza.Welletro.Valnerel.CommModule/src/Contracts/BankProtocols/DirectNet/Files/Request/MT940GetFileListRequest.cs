/*
 * Serializes to a DxiRequest XML document that asks for the list of MT940 files, filtered by
 * account number and file status. The constructor pre-creates Header, RequestContent and the
 * parameter object, so a caller only fills in strings.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login;
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Files.Request
{
    [XmlRoot(ElementName ="DxiRequest")]
    public class MT940GetFileListRequest
    {
        public MT940GetFileListRequest()
        {
            Header = new Header();
            RequestContent = new MT940GetFileListRequestContent();
            RequestContent.FileListRequestParams = new MT940GetFileListRequestParams();
        }
        [XmlElement(ElementName ="Header")]
        public Header Header { get; set; }
        [XmlElement(ElementName ="RequestContent")]
        public MT940GetFileListRequestContent RequestContent { get; set; }
    }

    public class MT940GetFileListRequestContent
    {
        [XmlElement(ElementName ="ClientTimestamp")]
        public string ClientTimestamp { get; set; }
        [XmlElement(ElementName ="TransactionID")]
        public string TransactionId { get; set; }
        [XmlElement(ElementName ="Transaction")]
        public string Transaction { get; set; }
        /// <summary>
        /// The element is spelled MT940GetFilelistRequest with a lower-case l. XML names are
        /// case-sensitive, so this exact spelling, not the class name, is what goes on the wire.
        /// </summary>
        [XmlElement(ElementName ="MT940GetFilelistRequest")]
        public MT940GetFileListRequestParams FileListRequestParams { get; set; }
    }

    public class MT940GetFileListRequestParams
    {
        [XmlElement(ElementName ="AccountNumber")]
        public string AccountNumber { get; set; }
        [XmlElement(ElementName ="FileStatus")]
        public string FileStatus { get; set; }
    }
}
