/*
 * Defines the OFX envelopes for listing BESR files. The request reuses the BESR message set type
 * of the download envelope, and its six-argument constructor fills only the list branch.
 */
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Login;
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.Besr
{
    [XmlRoot(ElementName = "OFX")]
    public class OfxBesrFileListRequest
    {
        public OfxBesrFileListRequest() { }

        /// <summary>
        /// The nine arguments split in two: the first three build the sign-on, and the other six go
        /// unchanged and in the same order to the list constructor of the message set.
        /// </summary>
        public OfxBesrFileListRequest(string contractNumber, BriritorOfxParams briritorOfxParams, bool isLogOut,
            string accountId, string bankId, string accountType, bool isUnreadIncluded, bool isReadIncluded, string transactionId)
        {
            SignOnMsgsRqV1 = new SignonRequestMessageSetV1(contractNumber, briritorOfxParams, isLogOut);
            BriritorBesrMsgsRqV1 = new BriritorBesrRequestMessageSetV1(accountId, bankId,
            accountType, isUnreadIncluded, isReadIncluded, transactionId);
        }

        [XmlElement(ElementName = "SIGNONMSGSRQV1")]
        public SignonRequestMessageSetV1 SignOnMsgsRqV1 { get; set; }

        [XmlElement(ElementName = "BRIRITOR.BESRMSGSRQV1")]
        public BriritorBesrRequestMessageSetV1 BriritorBesrMsgsRqV1 { get; set; }
    }

    [XmlRoot(ElementName = "OFX")]
    public class OfxBesrFileListResponse
    {
        [XmlElement(ElementName = "SIGNONMSGSRSV1")]
        public SignonResponseMessageSetV1 SignOnMsgsRsV1 { get; set; }

        /// <summary>
        /// The download response uses the same type, so both branches can be read, and an element
        /// absent from the reply leaves its property null.
        /// </summary>
        [XmlElement(ElementName = "BRIRITOR.BESRMSGSRSV1")]
        public BriritorBesrResponseMessageSetV1 BriritorBesrMsgsRsV1 { get; set; }
    }
}
