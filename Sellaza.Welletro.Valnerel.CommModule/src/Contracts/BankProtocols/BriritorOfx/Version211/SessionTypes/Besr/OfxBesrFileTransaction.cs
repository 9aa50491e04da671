/*
 * Holds the BESR request and response message sets used by both the list and the download
 * envelopes. Each set has one slot for a list transaction and one for a download transaction.
 */
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.Besr
{
    public class BriritorBesrRequestMessageSetV1
    {
        public BriritorBesrRequestMessageSetV1() { }

        /// <summary>
        /// Fills only the list transaction, so BriritorBesrDlTrnRq stays null and is left out of
        /// the XML.
        /// </summary>
        public BriritorBesrRequestMessageSetV1(string accountId, string bankId, string accountType,
            bool isUnreadIncluded, bool isReadIncluded, string transactionId)
        {
            BriritorBesrListTrnRq = new BriritorBesrListTransactionRequest(accountId, bankId,
                accountType, isUnreadIncluded, isReadIncluded, transactionId);
        }

        /// <summary>
        /// Fills only the download transaction; it takes besrId first but passes transactionId
        /// first to the download constructor.
        /// </summary>
        public BriritorBesrRequestMessageSetV1(string besrId, string transactionId)
        {
            BriritorBesrDlTrnRq = new BriritorBesrDownloadTransactionRequest(transactionId, besrId);
        }

        [XmlElement(ElementName = "BRIRITOR.BESRLISTTRNRQ")]
        public BriritorBesrListTransactionRequest BriritorBesrListTrnRq { get; set; }

        [XmlElement(ElementName = "BRIRITOR.BESRDLTRNRQ")]
        public BriritorBesrDownloadTransactionRequest BriritorBesrDlTrnRq { get; set; }
    }

    public class BriritorBesrResponseMessageSetV1
    {
        /// <summary>
        /// Whichever transaction response elements the reply contains are set, and the other
        /// property stays null.
        /// </summary>
        [XmlElement(ElementName = "BRIRITOR.BESRLISTTRNRS")]
        public BriritorBesrListTransactionResponse BriritorBesrListTrnRs { get; set; }
        [XmlElement(ElementName = "BRIRITOR.BESRDLTRNRS")]
        public BriritorBesrDownloadTransactionResponse BriritorBesrDlTrnRs { get; set; }
    }
}
