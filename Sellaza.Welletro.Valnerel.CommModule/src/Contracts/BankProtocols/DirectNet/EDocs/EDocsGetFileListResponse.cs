/*
 * Maps the DxiResponse to the DirectNet e-docs file-list request. It holds the TransactionResult,
 * response content that echoes the timestamp, transaction id and transaction name, and a wrapper
 * with one entry per listed document. Each entry carries ids, owner and recipient, account,
 * importance, type, file name, issue date, status, currency, amount, DocIdChar and ModifyTicket,
 * all as strings.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.EDocs
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "DxiResponse")]
    public class EDocsGetFileListResponse
    {
        [XmlElement(ElementName = "TransactionResult")]
        public TransactionResultType TransactionResult { get; set; }

        [XmlElement(ElementName = "ResponseContent")]
        public EDocsGetFileListResponseContentType ResponseContent { get; set; }
    }

    public class EDocsGetFileListResponseContentType
    {
        [XmlElement(ElementName = "ServerTimestamp")]
        public string ServerTimestamp { get; set; }

        [XmlElement(ElementName = "TransactionID")]
        public string TransactionId { get; set; }

        [XmlElement(ElementName = "Transaction")]
        public string Transaction { get; set; }

        /// <summary>
        /// The element name has a lowercase "list", the same as on the request side, and it must
        /// equal the server's tag exactly or the entries stay unread.
        /// </summary>
        [XmlElement(ElementName = "EDocsGetFilelistResponse")]
        public EDocsGetFilelistResponseEntries EDocsGetFilelistResponseEntries { get; set; }
    }

    public class EDocsGetFilelistResponseEntries
    {
        [XmlElement(ElementName = "EDocsFileListEntry")]
        public System.Collections.Generic.List<EDocsFileListEntryType> EDocsFileListEntries { get; set; }
    }

    public class EDocsFileListEntryType
    {
        [XmlElement(ElementName = "DocumentID")]
        public string DocumentId { get; set; }

        [XmlElement(ElementName = "OwnerCif")]
        public string OwnerCif { get; set; }

        [XmlElement(ElementName = "AccountNumber")]
        public string AccountNumber { get; set; }

        [XmlElement(ElementName = "RecipientCif")]
        public string RecipientCif { get; set; }

        [XmlElement(ElementName = "Importance")]
        public string Importance { get; set; }

        [XmlElement(ElementName = "DocumentType")]
        public string DocumentType { get; set; }

        [XmlElement(ElementName = "Filename")]
        public string Filename { get; set; }

        [XmlElement(ElementName = "DateofIssue")]
        public string DateofIssue { get; set; }

        [XmlElement(ElementName = "DocumentStatus")]
        public string DocumentStatus { get; set; }

        [XmlElement(ElementName = "Currency")]
        public string Currency { get; set; }

        [XmlElement(ElementName = "Amount")]
        public string Amount { get; set; }

        /// <summary>
        /// DocumentId, RecipientCif, DocIdChar and ModifyTicket match by name the arguments taken
        /// by the download and status-update request constructors.
        /// </summary>
        [XmlElement(ElementName = "DocIdChar")]
        public string DocIdChar { get; set; }

        [XmlElement(ElementName = "ModifyTicket")]
        public string ModifyTicket { get; set; }
    }
}
