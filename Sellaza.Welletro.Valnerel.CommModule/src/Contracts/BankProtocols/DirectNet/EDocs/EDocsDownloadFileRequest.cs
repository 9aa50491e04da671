/*
 * Builds the XML request that asks the DirectNet e-docs service for one document's file,
 * serialized by XmlSerializer under a DxiRequest root. The full constructor passes the vendor and
 * language values into a Header and the rest into the content object. The content object sets
 * Transaction to "edocs" and hands the document fields on to the parameter object. Each level
 * keeps a parameterless constructor because XmlSerializer needs one, and an object made that way
 * has all its properties null until they are set.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.EDocs
{
    using System.Xml.Serialization;

    using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login;

    [XmlRoot(ElementName = "DxiRequest")]
    public class EDocsDownloadFileRequest
    {
        public EDocsDownloadFileRequest()
        {
        }

        public EDocsDownloadFileRequest(string vendorApp, string vendorAppVersion, string languageCode, string clientTimestamp, string transactionId, string documentId, string recipientCif, string docIdChar, string modifyTicket)
        {
            Header = new Header(vendorApp, vendorAppVersion, languageCode);
            RequestContent = new EDocsDownloadFileRequestContent(clientTimestamp, transactionId, documentId, recipientCif, docIdChar, modifyTicket);
        }

        [XmlElement(ElementName = "Header")]
        public Header Header { get; set; }

        [XmlElement(ElementName = "RequestContent")]
        public EDocsDownloadFileRequestContent RequestContent { get; set; }
    }

    public class EDocsDownloadFileRequestContent
    {
        public EDocsDownloadFileRequestContent()
        {
        }

        public EDocsDownloadFileRequestContent(string clientTimestamp, string transactionId, string documentId, string recipientCif, string docIdChar, string modifyTicket)
        {
            ClientTimestamp = clientTimestamp;
            TransactionId = transactionId;
            // Transaction is "edocs" in every e-docs request here, so the nested
            // EDocsDownloadFileRequest element is what marks this one as a download.
            Transaction = "edocs";

            EDocsDownloadFileRequestParams = new EDocsDownloadFileRequestParams(documentId, recipientCif, docIdChar, modifyTicket);
        }

        [XmlElement(ElementName = "ClientTimestamp")]
        public string ClientTimestamp { get; set; }

        [XmlElement(ElementName = "TransactionID")]
        public string TransactionId { get; set; }

        [XmlElement(ElementName = "Transaction")]
        public string Transaction { get; set; }

        [XmlElement(ElementName = "EDocsDownloadFileRequest")]
        public EDocsDownloadFileRequestParams EDocsDownloadFileRequestParams { get; set; }
    }

    public class EDocsDownloadFileRequestParams
    {
        public EDocsDownloadFileRequestParams()
        {
        }

        public EDocsDownloadFileRequestParams(string documentId, string recipientCif, string docIdChar, string modifyTicket)
        {
            // Each non-empty argument becomes a one-item list, while a null or empty one leaves
            // its list null, and XmlSerializer writes no element for a null list. Example:
            // documentId "42" with recipientCif "" yields a single DocumentID element and no
            // DocumentRecipient.
            if (!string.IsNullOrEmpty(documentId))
            {
                DocumentIds = new System.Collections.Generic.List<string>();
                DocumentIds.Add(documentId);
            }

            if (!string.IsNullOrEmpty(recipientCif))
            {
                DocumentRecipients = new System.Collections.Generic.List<string>();
                DocumentRecipients.Add(recipientCif);
            }

            if (!string.IsNullOrEmpty(docIdChar))
            {
                DocIdChars = new System.Collections.Generic.List<string>();
                DocIdChars.Add(docIdChar);
            }

            if (!string.IsNullOrEmpty(modifyTicket))
            {
                ModifyTickets = new System.Collections.Generic.List<string>();
                ModifyTickets.Add(modifyTicket);
            }
        }

        /// <summary>
        /// These lists use XmlElement with no wrapper, so each item is written as its own repeated
        /// element. Elements come out in declaration order, so DocumentRecipient precedes
        /// DocumentID even though the constructor fills DocumentIds first.
        /// </summary>
        [XmlElement(ElementName = "DocumentRecipient")]
        public System.Collections.Generic.List<string> DocumentRecipients { get; set; }

        [XmlElement(ElementName = "DocumentID")]
        public System.Collections.Generic.List<string> DocumentIds { get; set; }

        [XmlElement(ElementName = "DocIdChar")]
        public System.Collections.Generic.List<string> DocIdChars { get; set; }

        [XmlElement(ElementName = "ModifyTicket")]
        public System.Collections.Generic.List<string> ModifyTickets { get; set; }
    }
}
