/*
 * Builds the XML request that lists documents from the DirectNet e-docs service, under a
 * DxiRequest root like the other e-docs requests. The full constructor builds the Header from the
 * vendor and language values and builds a content object. That content object sets Transaction to
 * "edocs" and sets only the document status filter, leaving the other ten filters null. A caller
 * narrows the list by setting those filters on FileListRequestParams after construction and before
 * serializing. ToString prints all eleven filters for logging.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.EDocs
{
    using System.Xml.Serialization;

    using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.Login;

    [XmlRoot(ElementName = "DxiRequest")]
    public class EDocsGetFileListRequest
    {
        public EDocsGetFileListRequest()
        {
        }

        public EDocsGetFileListRequest(string vendorApp, string vendorAppVersion, string languageCode, string clientTimestamp, string transactionId, string documentStatus)
        {
            Header = new Header(vendorApp, vendorAppVersion, languageCode);
            RequestContent = new EDocsGetFileListRequestContent(clientTimestamp, transactionId, documentStatus);
        }

        [XmlElement(ElementName = "Header")]
        public Header Header { get; set; }

        [XmlElement(ElementName = "RequestContent")]
        public EDocsGetFileListRequestContent RequestContent { get; set; }
    }

    public class EDocsGetFileListRequestContent
    {
        public EDocsGetFileListRequestContent()
        {
        }

        public EDocsGetFileListRequestContent(string clientTimestamp, string transactionId, string documentStatus)
        {
            ClientTimestamp = clientTimestamp;
            TransactionId = transactionId;
            Transaction = "edocs";

            FileListRequestParams = new EDocsGetFileListRequestParams(documentStatus);
        }

        [XmlElement(ElementName = "ClientTimestamp")]
        public string ClientTimestamp { get; set; }

        [XmlElement(ElementName = "TransactionID")]
        public string TransactionId { get; set; }

        [XmlElement(ElementName = "Transaction")]
        public string Transaction { get; set; }

        /// <summary>
        /// The element name has a lowercase "list" and must match the service's tag exactly, since
        /// XML names are case-sensitive, so renaming it to match the class would change the
        /// request.
        /// </summary>
        [XmlElement(ElementName = "EDocsGetFilelistRequest")]
        public EDocsGetFileListRequestParams FileListRequestParams { get; set; }
    }

    public class EDocsGetFileListRequestParams
    {
        public EDocsGetFileListRequestParams()
        {
        }

        /// <summary>
        /// Only DocumentStatus is set here, and XmlSerializer skips null string properties, so each
        /// unset filter is left out of the XML rather than sent empty.
        /// </summary>
        public EDocsGetFileListRequestParams(string documentStatus)
        {
            DocumentStatus = documentStatus;
        }

        [XmlElement(ElementName = "AccountNumber")]
        public string AccountNumber { get; set; }

        [XmlElement(ElementName = "DocumentRecipient")]
        public string DocumentRecipient { get; set; }

        [XmlElement(ElementName = "DocumentGroup")]
        public string DocumentGroup { get; set; }

        [XmlElement(ElementName = "DocumentType")]
        public string DocumentType { get; set; }

        [XmlElement(ElementName = "DocumentStatus")]
        public string DocumentStatus { get; set; }

        [XmlElement(ElementName = "DocumentOwner")]
        public string DocumentOwner { get; set; }

        [XmlElement(ElementName = "DateOfIssueFrom")]
        public string DateOfIssueFrom { get; set; }

        [XmlElement(ElementName = "DateOfIssueTo")]
        public string DateOfIssueTo { get; set; }

        [XmlElement(ElementName = "AmountFrom")]
        public string AmountFrom { get; set; }

        [XmlElement(ElementName = "AmountTo")]
        public string AmountTo { get; set; }

        [XmlElement(ElementName = "Currency")]
        public string Currency { get; set; }

        /// <summary>
        /// Every filter is printed in quotes, and a null value shows as an empty pair. Example:
        /// with only DocumentStatus set to "X", the text starts AccountNumber = ""
        /// DocumentRecipient = "" and later shows DocumentStatus = "X".
        /// </summary>
        public override string ToString()
        {
            return string.Format(
                "AccountNumber = \"{0}\" DocumentRecipient = \"{1}\" DocumentGroup = \"{2}\" DocumentType = \"{3}\" DocumentStatus = \"{4}\" DocumentOwner = \"{5}\"  DateOfIssueFrom = \"{6}\" DateOfIssueTo = \"{7}\" AmountFrom = \"{8}\" AmountTo = \"{9}\" Currency = \"{10}\"",
                AccountNumber,
                DocumentRecipient,
                DocumentGroup,
                DocumentType,
                DocumentStatus,
                DocumentOwner,
                DateOfIssueFrom,
                DateOfIssueTo,
                AmountFrom,
                AmountTo,
                Currency);
        }
    }
}
