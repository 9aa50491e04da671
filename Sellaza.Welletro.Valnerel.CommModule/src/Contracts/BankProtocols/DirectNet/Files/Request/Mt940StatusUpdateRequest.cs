/*
 * Serializes to a DxiRequest XML document that sends the download status of an MT940 file as one
 * MT940File element holding name, status and file ID. The constructor creates Header,
 * RequestContent and the parameter wrapper but leaves Mt940File null. XmlSerializer omits a null
 * element, so if Mt940File is never assigned, the request carries an empty
 * MT940StatusUpdateRequest element.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login;
using System.Xml.Serialization;
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Files.Request
{
    [XmlRoot(ElementName = "DxiRequest")]
    public class Mt940StatusUpdateRequest
    {
        public Mt940StatusUpdateRequest()
        {
            Header = new Header();
            RequestContent = new Mt940StatusUpdateRequestContent();
            RequestContent.Mt940StatusUpdateRequestParams = new Mt940StatusUpdateRequestParams();
        }
        [XmlElement(ElementName = "Header")]
        public Header Header { get; set; }
        [XmlElement(ElementName = "RequestContent")]
        public Mt940StatusUpdateRequestContent RequestContent { get; set; }
    }

    public class Mt940StatusUpdateRequestContent
    {
        [XmlElement(ElementName = "ClientTimestamp")]
        public string ClientTimestamp { get; set; }
        [XmlElement(ElementName = "TransactionID")]
        public string TransactionId { get; set; }
        [XmlElement(ElementName = "Transaction")]
        public string Transaction { get; set; }
        [XmlElement(ElementName = "MT940StatusUpdateRequest")]
        public Mt940StatusUpdateRequestParams Mt940StatusUpdateRequestParams { get; set; }
    }

    public class Mt940StatusUpdateRequestParams
    {
        /// <summary>
        /// The property is a single Mt940File, not a list, so each request carries exactly one
        /// file; several files need several requests.
        /// </summary>
        [XmlElement(ElementName = "MT940File")]
        public Mt940File Mt940File { get; set; }
    }

    public class Mt940File
    {
        [XmlElement(ElementName = "Filename")]
        public string FileName { get; set; }
        [XmlElement(ElementName = "DownloadStatus")]
        public string DownloadStatus { get; set; }
        [XmlElement(ElementName = "FileID")]
        public string FileId { get; set; }
    }
}
