/*
 * Maps the OFX root of a CAMT list reply. Its members match OfxCamtFileDownloadResponse exactly,
 * so this class does not limit which branch gets filled; only the branch present in the XML is
 * non-null.
 */
using System.Xml.Serialization;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Login;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.Camt
{
    /// <summary>
    /// The list branch of BriritorCamtMsgsRsV1 holds the available statements.
    /// </summary>
    [XmlRoot(ElementName = "OFX")]
    public class OfxCamtFileListResponse
    {
        [XmlElement(ElementName = "SIGNONMSGSRSV1")]
        public SignonResponseMessageSetV1 SignOnMsgsRsV1 { get; set; }

        [XmlElement(ElementName = "BRIRITOR.CAMTMSGSRSV1")]
        public BriritorCamtResponseMessage BriritorCamtMsgsRsV1 { get; set; }
    }
}
