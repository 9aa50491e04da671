/*
 * Maps the OFX root of a CAMT download reply: the sign-on reply plus the CAMT message set, whose
 * download branch carries the statement text in BRIRITOR.CAMT.
 */
using System.Xml.Serialization;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Login;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.Camt
{
    [XmlRoot(ElementName = "OFX")]
    public class OfxCamtFileDownloadResponse
    {
        [XmlElement(ElementName = "SIGNONMSGSRSV1")]
        public SignonResponseMessageSetV1 SignOnMsgsRsV1 { get; set; }

        [XmlElement(ElementName = "BRIRITOR.CAMTMSGSRSV1")]
        public BriritorCamtResponseMessage BriritorCamtMsgsRsV1 { get; set; }
    }
}
