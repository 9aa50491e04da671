/*
 * Defines the request that downloads one CAMT statement: a transaction with TRNUID wraps
 * BRIRITOR.CAMTDLRQ, which names the account through BANKACCTFROM and adds the statement id and
 * order type. BankAccount is also used by the CAMT list request and by the replies.
 */
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.Camt
{
    public class BriritorCamtDownloadFileRequest : AbstractTransactionRequest
    {
        public BriritorCamtDownloadFileRequest()
        {
        }

        /// <summary>
        /// transactionId goes to the base as TRNUID; the other five strings are passed on in the
        /// same order to build the nested body.
        /// </summary>
        public BriritorCamtDownloadFileRequest(string transactionId, string accountId, string bankId, string accountType, string camtId, string camtOrderType) : base(transactionId)
        {
            BriritorCamtDlRq = new BriritorCamtDownloadRequest(accountId, bankId, accountType, camtId, camtOrderType);
        }

        [XmlElement(ElementName = "BRIRITOR.CAMTDLRQ")]
        public BriritorCamtDownloadRequest BriritorCamtDlRq { get; set; }
    }

    public class BriritorCamtDownloadRequest
    {
        public BriritorCamtDownloadRequest()
        {
        }

        public BriritorCamtDownloadRequest(string accountId, string bankId, string accountType, string camtId, string camtOrderType)
        {
            BankAcctFrom = new BankAccount(accountId, bankId, accountType);
            BriritorCamtOrderType = camtOrderType;
            BriritorCamtId = camtId;
        }

        [XmlElement(ElementName = "BANKACCTFROM")]
        public BankAccount BankAcctFrom { get; set; }

        [XmlElement(ElementName = "BRIRITOR.CAMTORDERTYPE")]
        public string BriritorCamtOrderType { get; set; }

        [XmlElement(ElementName = "BRIRITOR.CAMTID")]
        public string BriritorCamtId { get; set; }
    }

    public class BankAccount
    {
        public BankAccount()
        {
        }

        /// <summary>
        /// All three parameters are strings in the order account, bank, type, so a call that swaps
        /// them still compiles and sends the wrong ids. They are written as ACCTID, BANKID and
        /// ACCTTYPE.
        /// </summary>
        public BankAccount(string accountId, string bankId, string accountType)
        {
            BankId = bankId;
            AcctId = accountId;
            AcctType = accountType;
        }

        [XmlElement(ElementName = "BANKID")]
        public string BankId { get; set; }

        [XmlElement(ElementName = "ACCTID")]
        public string AcctId { get; set; }

        [XmlElement(ElementName = "ACCTTYPE")]
        public string AcctType { get; set; }
    }
}
