/*
 * Models one BESR file download transaction. The request passes its transaction id to
 * AbstractTransactionRequest and puts a BESR id into BRIRITOR.BESRDLRQ. The response returns that
 * id together with the file content.
 */
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.Besr
{
    public class BriritorBesrDownloadTransactionRequest : AbstractTransactionRequest
    {
        public BriritorBesrDownloadTransactionRequest() { }

        /// <summary>
        /// Parameters run transactionId then besrId, the reverse of the two-string
        /// BriritorBesrRequestMessageSetV1 overload that calls this constructor.
        /// </summary>
        public BriritorBesrDownloadTransactionRequest(string transactionId, string besrId) : base(transactionId)
        {
            BriritorBesrDlRq = new BriritorBesrDownloadRequest(besrId);
        }

        [XmlElement(ElementName = "BRIRITOR.BESRDLRQ")]
        public BriritorBesrDownloadRequest BriritorBesrDlRq { get; set; }
    }

    public class BriritorBesrDownloadRequest
    {
        public BriritorBesrDownloadRequest()
        { }

        public BriritorBesrDownloadRequest(string besrId)
        {
            BriritorBesrId = besrId;
        }

        [XmlElement(ElementName = "BRIRITOR.BESRID")]
        public string BriritorBesrId { get; set; }
    }

    public class BriritorBesrDownloadTransactionResponse : AbstractTransactionResponse
    {
        [XmlElement(ElementName = "BRIRITOR.BESRDLRS")]
        public BriritorBesrDownloadResponse BriritorBesrDlRs { get; set; }
    }

    /// <summary>
    /// BriritorBesr holds the file content as a plain string; it is not decoded here.
    /// </summary>
    public class BriritorBesrDownloadResponse
    {
        /// <summary>
        /// The id comes back beside the content, so a response can be matched against the
        /// BRIRITOR.BESRID sent in the request.
        /// </summary>
        [XmlElement(ElementName = "BRIRITOR.BESRID")]
        public string BriritorBesrId { get; set; }
        [XmlElement(ElementName = "BRIRITOR.BESR")]
        public string BriritorBesr { get; set; }
    }
}
