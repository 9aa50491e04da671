/*
 * Defines both sides of the Briritor CAMT exchange. A request nests a message set, then a
 * transaction with TRNUID, then a list or download body that names the account in BANKACCTFROM. A
 * reply has the same shape, with STATUS and either the statement list or the statement text. The
 * constructors with parameters build a whole request tree in one call, and the empty constructors
 * let XmlSerializer create instances while reading.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.Camt
{
    /// <summary>
    /// Holds two alternative transactions. Each constructor with parameters sets exactly one of
    /// them, and XmlSerializer omits the null one, so a message serializes as either a list request
    /// or a download request.
    /// </summary>
    public class BriritorCamtListRequestMessage
    {
        public BriritorCamtListRequestMessage()
        {
        }

        /// <summary>
        /// Seven arguments, two of them bools, select the list branch; transactionId comes last
        /// here but first in the download request constructor.
        /// </summary>
        public BriritorCamtListRequestMessage(string accountId, string bankId, string accountType, string camtOrderType, bool isUnreadIncluded, bool isReadIncluded, string transactionId)
        {
            BriritorCamtListTrnRq = new BriritorCamtListTransactionRequest(accountId, bankId, accountType, camtOrderType, isUnreadIncluded, isReadIncluded, transactionId);
        }

        /// <summary>
        /// Six strings select the download branch; camtId comes before camtOrderType, and
        /// transactionId is moved to the front when it is passed on.
        /// </summary>
        public BriritorCamtListRequestMessage(string accountId, string bankId, string accountType, string camtId, string camtOrderType, string transactionId)
        {
            BriritorCamtDlTrnRq = new BriritorCamtDownloadFileRequest(transactionId, accountId, bankId, accountType, camtId, camtOrderType);
        }

        [XmlElement(ElementName = "BRIRITOR.CAMTLISTTRNRQ")]
        public BriritorCamtListTransactionRequest BriritorCamtListTrnRq { get; set; }

        [XmlElement(ElementName = "BRIRITOR.CAMTDLTRNRQ")]
        public BriritorCamtDownloadFileRequest BriritorCamtDlTrnRq { get; set; }
    }

    public class BriritorCamtListTransactionRequest : AbstractTransactionRequest
    {
        public BriritorCamtListTransactionRequest()
        {
        }

        /// <summary>
        /// transactionId goes to the base as TRNUID, and the other arguments build the nested list
        /// body.
        /// </summary>
        public BriritorCamtListTransactionRequest(string accountId, string bankId, string accountType, string camtOrderType, bool isUnreadIncluded, bool isReadIncluded, string transactionId) : base(transactionId)
        {
            BriritorCamtListRq = new BriritorCamtListRequest(accountId, bankId, accountType, camtOrderType, isUnreadIncluded, isReadIncluded);
        }

        [XmlElement(ElementName = "BRIRITOR.CAMTLISTRQ")]
        public BriritorCamtListRequest BriritorCamtListRq { get; set; }
    }

    public class BriritorCamtListRequest
    {
        public BriritorCamtListRequest()
        {
        }

        /// <summary>
        /// The flags become text: isUnreadIncluded true and isReadIncluded false give INCLUDEUNREAD
        /// "Y" and INCLUDEREAD "N". The parameterless constructor leaves both null, so those
        /// elements are omitted.
        /// </summary>
        public BriritorCamtListRequest(string accountId, string bankId, string accountType, string camtOrderType, bool isUnreadIncluded, bool isReadIncluded)
        {
            BankAcctFrom = new BankAccount(accountId, bankId, accountType);
            CamtOrderType = camtOrderType;
            BriritorIncludeRead = isReadIncluded ? "Y" : "N";
            BriritorIncludeUnread = isUnreadIncluded ? "Y" : "N";
        }

        [XmlElement(ElementName = "BANKACCTFROM")]
        public BankAccount BankAcctFrom { get; set; }

        [XmlElement(ElementName = "BRIRITOR.CAMTORDERTYPE")]
        public string CamtOrderType { get; set; }

        [XmlElement(ElementName = "BRIRITOR.INCLUDEUNREAD")]
        public string BriritorIncludeUnread { get; set; }

        [XmlElement(ElementName = "BRIRITOR.INCLUDEREAD")]
        public string BriritorIncludeRead { get; set; }
    }

    /// <summary>
    /// List reply: the account plus one BRIRITOR.CAMTINFO per statement.
    /// </summary>
    public class BriritorCamtListTransactionResponse : AbstractTransactionResponse
    {
        [XmlElement(ElementName = "BRIRITOR.CAMTLISTRS")]
        public BriritorCamtListResponse BriritorCamtListRs { get; set; }
    }

    public class BriritorCamtListResponse
    {
        [XmlElement(ElementName = "BANKACCTFROM")]
        public BankAccount BankAcctFrom { get; set; }

        /// <summary>
        /// Repeated BRIRITOR.CAMTINFO elements fill the list; with none present it can stay null rather
        /// than empty.
        /// </summary>
        [XmlElement(ElementName = "BRIRITOR.CAMTINFO")]
        public List<BriritorCamtInfo> BriritorCamtInfoList { get; set; }
    }

    /// <summary>
    /// Describes one listed statement; its BRIRITOR.CAMTID holds the same element the download
    /// request sends.
    /// </summary>
    public class BriritorCamtInfo
    {
        [XmlElement(ElementName = "BRIRITOR.CAMTID")]
        public string BriritorCamtId { get; set; }

        [XmlElement(ElementName = "BRIRITOR.FILENAME")]
        public string BriritorFileName { get; set; }

        [XmlElement(ElementName = "BRIRITOR.CAMTORDERTYPE")]
        public string BriritorCamtOrderType { get; set; }

        /// <summary>
        /// The dates and the total amount stay raw strings; nothing here parses them, so format
        /// checks fall to the caller.
        /// </summary>
        [XmlElement(ElementName = "DTSTART")]
        public string DtStart { get; set; }

        [XmlElement(ElementName = "DTEND")]
        public string DtEnd { get; set; }

        [XmlElement(ElementName = "TOTALAMT")]
        public string TotalAmt { get; set; }
    }

    /// <summary>
    /// Download reply: the statement content arrives as text in BRIRITOR.CAMT.
    /// </summary>
    public class BriritorCamtDownloadTransactionResponse : AbstractTransactionResponse
    {
        [XmlElement(ElementName = "BRIRITOR.CAMTDLRS")]
        public BriritorCamtDownloadResponse BriritorCamtDlRs { get; set; }
    }

    public class BriritorCamtDownloadResponse
    {
        [XmlElement(ElementName = "BANKACCTFROM")]
        public BankAccount BankAcctFrom { get; set; }

        [XmlElement(ElementName = "BRIRITOR.CAMTORDERTYPE")]
        public string BriritorCamtOrderType { get; set; }

        [XmlElement(ElementName = "BRIRITOR.CAMTID")]
        public string BriritorCamtId { get; set; }

        [XmlElement(ElementName = "BRIRITOR.CAMT")]
        public string BriritorCamt { get; set; }
    }

    /// <summary>
    /// Reply counterpart of BriritorCamtListRequestMessage: a list reply fills
    /// BriritorCamtListTrnRs and a download reply fills BriritorCamtDlTrnRs. The branch missing
    /// from the XML stays null.
    /// </summary>
    public class BriritorCamtResponseMessage
    {
        [XmlElement(ElementName = "BRIRITOR.CAMTLISTTRNRS")]
        public BriritorCamtListTransactionResponse BriritorCamtListTrnRs { get; set; }

        [XmlElement(ElementName = "BRIRITOR.CAMTDLTRNRS")]
        public BriritorCamtDownloadTransactionResponse BriritorCamtDlTrnRs { get; set; }
    }
}
