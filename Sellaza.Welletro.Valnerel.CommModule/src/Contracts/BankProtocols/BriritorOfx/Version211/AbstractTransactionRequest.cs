/*
 * Base class for OFX transaction requests; XmlSerializer writes TransactionId as TRNUID and
 * CltCookie as CLTCOOKIE inside every derived request element.
 */
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211
{
    public abstract class AbstractTransactionRequest
    {
        protected AbstractTransactionRequest()
        {
        }

        /// <summary>
        /// The id given here becomes TRNUID; CltCookie stays null, so XmlSerializer leaves it out.
        /// </summary>
        protected AbstractTransactionRequest(string transactionId)
        {
            TransactionId = transactionId;
        }

        [XmlElement(ElementName = "TRNUID")]
        public string TransactionId { get; set; }

        [XmlElement(ElementName = "CLTCOOKIE")]
        public string CltCookie { get; set; }
    }
}
