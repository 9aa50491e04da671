/*
 * Maps the DxiResponse that the DirectNet e-docs service returns for a file download. It holds a
 * TransactionResult, then response content that echoes the timestamp, transaction id and
 * transaction name, then a block with a file count and each file's name and content. Every field
 * is kept as a string, so any parsing is left to the caller.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.EDocs
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "DxiResponse")]
    public class EDocsDownloadFileResponse
    {
        [XmlElement(ElementName = "TransactionResult")]
        public TransactionResultType TransactionResult { get; set; }

        [XmlElement(ElementName = "ResponseContent")]
        public EDocsDownloadFileResponseContentType ResponseContent { get; set; }
    }

    public class EDocsDownloadFileResponseContentType
    {
        [XmlElement(ElementName = "ServerTimestamp")]
        public string ServerTimestamp { get; set; }

        [XmlElement(ElementName = "TransactionID")]
        public string TransactionId { get; set; }

        [XmlElement(ElementName = "Transaction")]
        public string Transaction { get; set; }

        [XmlElement(ElementName = "EDocsDownloadFileResponse")]
        public EDocsDownloadFileResponseParams EDocsDownloadFileResponseParams { get; set; }
    }

    public class EDocsDownloadFileResponseParams
    {
        /// <summary>
        /// The count stays as text, and nothing in these types compares it with the number of
        /// EDocsFile entries.
        /// </summary>
        [XmlElement(ElementName = "NumberOfFiles")]
        public string NumberOfFiles { get; set; }

        [XmlElement(ElementName = "EDocsFile")]
        public System.Collections.Generic.List<EDocsFileType> EDocsFiles { get; set; }
    }

    public class EDocsFileType
    {
        [XmlElement(ElementName = "Filename")]
        public string FileName { get; set; }

        [XmlElement(ElementName = "FileContent")]
        public string FileContent { get; set; }
    }
}
