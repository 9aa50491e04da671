/*
 * Maps the DxiResponse to an e-docs status update: a TransactionResult and response content that
 * echoes only the server timestamp, transaction id and transaction name, with no block specific to
 * the operation.
 */
namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.DirectNet.EDocs
{
    using System.Xml.Serialization;

    [XmlRoot(ElementName = "DxiResponse")]
    public class EDocsStatusUpdateResponse
    {
        [XmlElement(ElementName = "TransactionResult")]
        public TransactionResultType TransactionResult { get; set; }

        [XmlElement(ElementName = "ResponseContent")]
        public EDocsStatusUpdateResponseContentType ResponseContent { get; set; }
    }

    public class EDocsStatusUpdateResponseContentType
    {
        [XmlElement(ElementName = "ServerTimestamp")]
        public string ServerTimestamp { get; set; }

        [XmlElement(ElementName = "TransactionID")]
        public string TransactionId { get; set; }

        [XmlElement(ElementName = "Transaction")]
        public string Transaction { get; set; }
    }
}
