/*
 * Builds the XML request that reports a DirectNet file's download status, under a DxiRequest root
 * with a Header and request content holding one ZedFile entry. Unlike the e-docs requests, no
 * constructor fills in any values, so callers set the timestamp, transaction id, transaction name
 * and the file's fields themselves.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Files.Request
{
    using System.Xml.Serialization;

    using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login;

    [XmlRoot(ElementName = "DxiRequest")]
    public class ZedStatusUpdateRequest
    {
        /// <summary>
        /// The constructor creates the Header, content and parameter objects so callers can assign
        /// nested properties at once without null checks. ZedFile itself is left null and must be
        /// set before a file element is written.
        /// </summary>
        public ZedStatusUpdateRequest()
        {
            Header = new Header();
            RequestContent = new ZedStatusUpdateRequestContent();
            RequestContent.ZedStatusUpdateRequestParams = new ZedStatusUpdateRequestParams();
        }

        [XmlElement(ElementName = "Header")]
        public Header Header { get; set; }

        [XmlElement(ElementName = "RequestContent")]
        public ZedStatusUpdateRequestContent RequestContent { get; set; }
    }

    public class ZedStatusUpdateRequestContent
    {
        [XmlElement(ElementName = "ClientTimestamp")]
        public string ClientTimestamp { get; set; }

        [XmlElement(ElementName = "TransactionID")]
        public string TransactionId { get; set; }

        [XmlElement(ElementName = "Transaction")]
        public string Transaction { get; set; }

        [XmlElement(ElementName = "ZedStatusUpdateRequest")]
        public ZedStatusUpdateRequestParams ZedStatusUpdateRequestParams { get; set; }
    }

    public class ZedStatusUpdateRequestParams
    {
        [XmlElement(ElementName = "ZedFile")]
        public ZedFile ZedFile { get; set; }
    }

    public class ZedFile
    {
        [XmlElement(ElementName = "Filename")]
        public string FileName { get; set; }

        [XmlElement(ElementName = "DownloadStatus")]
        public string DownloadStatus { get; set; }

        [XmlElement(ElementName = "FileID")]
        public string FileId { get; set; }
    }
}
