/*
 * Defines the OFX envelopes for a BESR file download. The request pairs a sign-on set with a BESR
 * message set holding one download transaction. The response reads the sign-on result and the BESR
 * response set.
 */
using System.Xml.Serialization;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Login;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.Besr
{
    [XmlRoot(ElementName = "OFX")]
    public class OfxBesrDownloadRequest
    {
        public OfxBesrDownloadRequest() { }

        /// <summary>
        /// besrId comes before transactionId here and is passed in that order to the two-string
        /// BriritorBesrRequestMessageSetV1 constructor, which fills only the download branch and
        /// leaves the list transaction null.
        /// </summary>
        public OfxBesrDownloadRequest(string contractNumber, BriritorOfxParams briritorOfxParams, bool isLogOut,
            string besrId, string transactionId)
        {
            SignOnMsgsRqV1 = new SignonRequestMessageSetV1(contractNumber, briritorOfxParams, isLogOut);
            BriritorBesrMsgsRqV1 = new BriritorBesrRequestMessageSetV1(besrId, transactionId);
        }

        [XmlElement(ElementName = "SIGNONMSGSRQV1")]
        public SignonRequestMessageSetV1 SignOnMsgsRqV1 { get; set; }

        [XmlElement(ElementName = "BRIRITOR.BESRMSGSRQV1")]
        public BriritorBesrRequestMessageSetV1 BriritorBesrMsgsRqV1 { get; set; }
    }

    [XmlRoot(ElementName = "OFX")]
    public class OfxBesrFileDownloadResponse
    {
        [XmlElement(ElementName = "SIGNONMSGSRSV1")]
        public SignonResponseMessageSetV1 SignOnMsgsRsV1 { get; set; }

        [XmlElement(ElementName = "BRIRITOR.BESRMSGSRSV1")]
        public BriritorBesrResponseMessageSetV1 BriritorBesrMsgsRsV1 { get; set; }
    }
}
