/*
 * Serializes to a DxiRequest XML document that downloads one MT940 file, named by account, file
 * name, file status and a download option, all sent as plain strings. The constructor fills the
 * Header and content chain, so only leaf values need setting.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login;
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Files.Request
{
    [XmlRoot(ElementName ="DxiRequest")]
    public class MT940GetFileRequest
    {
        public MT940GetFileRequest()
        {
            Header = new Header();
            RequestContent = new MT940GetFileRequestContent();
            RequestContent.FileRequestParams = new MT940GetFileRequestParams();
        }
        [XmlElement(ElementName ="Header")]
        public Header Header { get; set; }
        [XmlElement(ElementName ="RequestContent")]
        public MT940GetFileRequestContent RequestContent { get; set; }
    }

    public class MT940GetFileRequestContent
    {
        [XmlElement(ElementName ="ClientTimestamp")]
        public string ClientTimestamp { get; set; }
        [XmlElement(ElementName ="TransactionID")]
        public string TransactionId { get; set; }
        [XmlElement(ElementName ="Transaction")]
        public string Transaction { get; set; }
        [XmlElement(ElementName ="MT940DownloadFileRequest")]
        public MT940GetFileRequestParams FileRequestParams { get; set; }
    }

    public class MT940GetFileRequestParams
    {
        /// <summary>
        /// DownloadOption is free text here; no value is checked before it is serialized.
        /// </summary>
        [XmlElement(ElementName ="DownloadOption")]
        public string DownloadOption { get; set; }
        [XmlElement(ElementName ="AccountNumber")]
        public string AccountNumber { get; set; }
        /// <summary>
        /// The FileName property maps to the element Filename. The attribute fixes the XML spelling
        /// whatever the C# casing.
        /// </summary>
        [XmlElement(ElementName ="Filename")]
        public string FileName { get; set; }
        [XmlElement(ElementName ="FileStatus")]
        public string FileStatus { get; set; }
    }
}
