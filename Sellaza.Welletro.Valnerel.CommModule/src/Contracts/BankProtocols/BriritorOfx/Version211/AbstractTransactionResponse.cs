/*
 * Base class for OFX transaction replies; XmlSerializer fills TRNUID, STATUS and CLTCOOKIE in
 * every derived response.
 */
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211
{
    public abstract class AbstractTransactionResponse
    {
        [XmlElement(ElementName = "TRNUID")]
        public string TransactionId { get; set; }

        [XmlElement(ElementName = "STATUS")]
        public Status Status { get; set; }

        [XmlElement(ElementName = "CLTCOOKIE")]
        public string CltCookie { get; set; }
    }

    /// <summary>
    /// CODE, SEVERITY and MESSAGE stay unparsed strings, so callers compare the code text
    /// themselves.
    /// </summary>
    public class Status
    {
        [XmlElement(ElementName = "CODE")]
        public string Code { get; set; }

        [XmlElement(ElementName = "SEVERITY")]
        public string Severity { get; set; }

        [XmlElement(ElementName = "MESSAGE")]
        public string Message { get; set; }
    }
}
