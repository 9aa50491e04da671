/*
 * Builds the XML request that reports a document's download status back to the DirectNet e-docs
 * service, under a DxiRequest root. The full constructor builds the Header from the vendor and
 * language values and builds a content object. That content object sets Transaction to "edocs" and
 * wraps a single file update in a list. The parameterless constructors are there for XmlSerializer
 * and leave everything null.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.EDocs
{
    using System.Xml.Serialization;

    using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login;

    [XmlRoot(ElementName = "DxiRequest")]
    public class EDocsStatusUpdateRequest
    {
        public EDocsStatusUpdateRequest()
        {
        }

        public EDocsStatusUpdateRequest(string vendorApp, string vendorAppVersion, string languageCode, string clientTimestamp, string transactionId, string documentRecipient, string documentId, string downloadStatus, string modifyTicket)
        {
            Header = new Header(vendorApp, vendorAppVersion, languageCode);
            RequestContent = new EDocsStatusUpdateRequestContent(clientTimestamp, transactionId, documentRecipient, documentId, downloadStatus, modifyTicket);
        }

        [XmlElement(ElementName = "Header")]
        public Header Header { get; set; }

        [XmlElement(ElementName = "RequestContent")]
        public EDocsStatusUpdateRequestContent RequestContent { get; set; }
    }

    public class EDocsStatusUpdateRequestContent
    {
        public EDocsStatusUpdateRequestContent()
        {
        }

        public EDocsStatusUpdateRequestContent(string clientTimestamp, string transactionId, string documentRecipient, string documentId, string downloadStatus, string modifyTicket)
        {
            ClientTimestamp = clientTimestamp;
            TransactionId = transactionId;
            Transaction = "edocs";

            EDocsStatusUpdateRequestParams = new EDocsStatusUpdateRequestParams(documentRecipient, documentId, downloadStatus, modifyTicket);
        }

        [XmlElement(ElementName = "ClientTimestamp")]
        public string ClientTimestamp { get; set; }

        [XmlElement(ElementName = "TransactionID")]
        public string TransactionId { get; set; }

        [XmlElement(ElementName = "Transaction")]
        public string Transaction { get; set; }

        [XmlElement(ElementName = "EDocsStatusUpdateRequest")]
        public EDocsStatusUpdateRequestParams EDocsStatusUpdateRequestParams { get; set; }
    }

    public class EDocsStatusUpdateRequestParams
    {
        public EDocsStatusUpdateRequestParams()
        {
        }

        /// <summary>
        /// The constructor always starts a new list holding exactly one EDocsFileTypeUpdate.
        /// Entries added to EDocsFiles afterwards are each written as their own EDocsFile element.
        /// </summary>
        public EDocsStatusUpdateRequestParams(string documentRecipient, string documentId, string downloadStatus, string modifyTicket)
        {
            EDocsFiles = new System.Collections.Generic.List<EDocsFileTypeUpdate>();
            EDocsFiles.Add(new EDocsFileTypeUpdate(documentRecipient, documentId, downloadStatus, modifyTicket));
        }

        [XmlElement(ElementName = "EDocsFile")]
        public System.Collections.Generic.List<EDocsFileTypeUpdate> EDocsFiles { get; set; }
    }

    public class EDocsFileTypeUpdate
    {
        public EDocsFileTypeUpdate()
        {
        }

        /// <summary>
        /// Unlike the download request, values are copied as given with no empty check. A null
        /// value makes XmlSerializer leave that element out, while an empty string is written as an
        /// empty element.
        /// </summary>
        public EDocsFileTypeUpdate(string documentRecipient, string documentId, string downloadStatus, string modifyTicket)
        {
            DocumentRecipient = documentRecipient;
            DocumentId = documentId;
            DownloadStatus = downloadStatus;
            ModifyTicket = modifyTicket;
        }

        /// <summary>
        /// Elements are written in declaration order, DocumentRecipient, DocumentID,
        /// DownloadStatus, ModifyTicket, which is also the constructor's argument order.
        /// </summary>
        [XmlElement(ElementName = "DocumentRecipient")]
        public string DocumentRecipient { get; set; }

        [XmlElement(ElementName = "DocumentID")]
        public string DocumentId { get; set; }

        [XmlElement(ElementName = "DownloadStatus")]
        public string DownloadStatus { get; set; }

        [XmlElement(ElementName = "ModifyTicket")]
        public string ModifyTicket { get; set; }
    }
}
