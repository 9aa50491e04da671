/*
 * Builds the OFX root that asks for an account's list of CAMT statements, filtered by order type
 * and by whether read and unread statements are included. It serializes to the same element layout
 * as OfxCamtDownloadRequest and differs only in which branch of the message set is filled.
 */
using System.Xml.Serialization;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Login;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.Camt
{
    [XmlRoot(ElementName = "OFX")]
    public class OfxCamtFileListRequest
    {
        public OfxCamtFileListRequest()
        {
        }

        /// <summary>
        /// The two bool flags become "Y"/"N" further down in BriritorCamtListRequest.
        /// </summary>
        public OfxCamtFileListRequest(string contractNumber, BriritorOfxParams briritorOfxParams, bool isLogOut, string accountId, string bankId, string accountType, string camtOrderType, bool isUnreadIncluded, bool isReadIncluded, string transactionId)
        {
            SignOnMsgsRqV1 = new SignonRequestMessageSetV1(contractNumber, briritorOfxParams, isLogOut);
            // The seven-argument overload sets only the list branch.
            BriritorCamtMsgsRqV1 = new BriritorCamtListRequestMessage(accountId, bankId, accountType, camtOrderType, isUnreadIncluded, isReadIncluded, transactionId);
        }
        [XmlElement(ElementName = "SIGNONMSGSRQV1")]
        public SignonRequestMessageSetV1 SignOnMsgsRqV1 { get; set; }

        [XmlElement(ElementName = "BRIRITOR.CAMTMSGSRQV1")]
        public BriritorCamtListRequestMessage BriritorCamtMsgsRqV1 { get; set; }
    }
}
