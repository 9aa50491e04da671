/*
 * Builds the OFX root for downloading one CAMT statement: a sign-on block made from the contract
 * number, the connection parameters and the log-out flag, followed by the CAMT message set.
 */
using System.Xml.Serialization;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Login;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.Camt
{
    [XmlRoot(ElementName = "OFX")]
    public class OfxCamtDownloadRequest
    {
        public OfxCamtDownloadRequest()
        {
        }

        public OfxCamtDownloadRequest(string contractNumber, BriritorOfxParams briritorOfxParams, bool isLogOut, string camtId, string camtOrderType, string transactionId, string accountId, string bankId, string accountType)
        {
            SignOnMsgsRqV1 = new SignonRequestMessageSetV1(contractNumber, briritorOfxParams, isLogOut);
            // The six-string constructor fills only the download branch, so the list branch is
            // null and absent from the XML; the arguments are reordered to match that constructor.
            BriritorCamtMsgsRqV1 = new BriritorCamtListRequestMessage(accountId, bankId, accountType, camtId, camtOrderType, transactionId);
        }

        [XmlElement(ElementName = "SIGNONMSGSRQV1")]
        public SignonRequestMessageSetV1 SignOnMsgsRqV1 { get; set; }

        [XmlElement(ElementName = "BRIRITOR.CAMTMSGSRQV1")]
        public BriritorCamtListRequestMessage BriritorCamtMsgsRqV1 { get; set; }
    }
}
