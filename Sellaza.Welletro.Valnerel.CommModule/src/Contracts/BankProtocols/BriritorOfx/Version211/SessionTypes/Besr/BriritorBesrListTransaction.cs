/*
 * Models the BESR file-list transaction. The request carries the account in BANKACCTFROM plus two
 * optional read-state flags, and its transaction id goes to AbstractTransactionRequest. The
 * response returns the account and one BriritorBesrInfo for each listed file. All values in
 * BriritorBesrInfo, counts and amounts included, are strings.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.SessionTypes.Besr
{
    public class BriritorBesrListTransactionRequest : AbstractTransactionRequest
    {
        public BriritorBesrListTransactionRequest() { }

        /// <summary>
        /// Flag order is isUnreadIncluded then isReadIncluded, after accountType and before
        /// transactionId, and the two booleans are easy to swap at a call site.
        /// </summary>
        public BriritorBesrListTransactionRequest(string accountId, string bankId, string accountType,
            bool isUnreadIncluded, bool isReadIncluded, string transactionId)
             : base(transactionId)
        {
            BriritorBesrListRq = new BriritorBesrListRequest(accountId, bankId,
                accountType, isUnreadIncluded, isReadIncluded);
        }

        /// <summary>
        /// Serialized as BRIRITOR.BESRLISTRQ inside BRIRITOR.BESRLISTTRNRQ, whose transaction
        /// envelope comes from the base type.
        /// </summary>
        [XmlElement(ElementName = "BRIRITOR.BESRLISTRQ")]
        public BriritorBesrListRequest BriritorBesrListRq { get; set; }
    }

    public class BriritorBesrListRequest
    {
        public BriritorBesrListRequest() { }

        /// <summary>
        /// Worked cases: unread true and read false sends neither flag element; both true sends
        /// only INCLUDEREAD=Y; unread false and read true sends INCLUDEUNREAD=N and INCLUDEREAD=Y.
        /// </summary>
        public BriritorBesrListRequest(string accountId, string bankId, string accountType,
            bool isUnreadIncluded, bool isReadIncluded)
        {
            BankAcctFrom = new BankAccount(accountId, bankId, accountType);
            // Null properties are not serialized, so BRIRITOR.INCLUDEREAD appears only as Y.
            if (isReadIncluded)
            {
                BriritorIncludeRead = "Y";
            }
            // Likewise BRIRITOR.INCLUDEUNREAD appears only as N; both flags false gives INCLUDEUNREAD=N
            // and no INCLUDEREAD.
            if (!isUnreadIncluded)
            {
                BriritorIncludeUnread = "N";
            }
        }

        [XmlElement(ElementName = "BANKACCTFROM")]
        public BankAccount BankAcctFrom { get; set; }

        [XmlElement(ElementName = "BRIRITOR.INCLUDEUNREAD")]
        public string BriritorIncludeUnread { get; set; }

        [XmlElement(ElementName = "BRIRITOR.INCLUDEREAD")]
        public string BriritorIncludeRead { get; set; }
    }

    public class BriritorBesrListTransactionResponse : AbstractTransactionResponse
    {
        [XmlElement(ElementName = "BRIRITOR.BESRLISTRS")]
        public BriritorBesrListResponse BriritorBesrListRs { get; set; }
    }

    public class BriritorBesrListResponse
    {
        /// <summary>
        /// The account block is read back with the same BankAccount type that the request uses.
        /// </summary>
        [XmlElement(ElementName = "BANKACCTFROM")]
        public BankAccount BankAcctFrom { get; set; }

        /// <summary>
        /// Each BRIRITOR.BESRINFO element adds one entry; with none present the list may be null rather
        /// than empty.
        /// </summary>
        [XmlElement(ElementName = "BRIRITOR.BESRINFO")]
        public List<BriritorBesrInfo> BriritorBesrInfoList { get; set; }
    }

    /// <summary>
    /// DTSTART, DTEND, TOTALAMT and BRIRITOR.NINSTS are kept as raw text, and no numeric or date
    /// parsing happens here.
    /// </summary>
    public class BriritorBesrInfo
    {
        [XmlElement(ElementName = "BRIRITOR.BESRID")]
        public string BriritorBesrId { get; set; }

        [XmlElement(ElementName = "BRIRITOR.FILENAME")]
        public string BriritorFileName { get; set; }

        [XmlElement(ElementName = "DTSTART")]
        public string DtStart { get; set; }

        [XmlElement(ElementName = "DTEND")]
        public string DtEnd { get; set; }

        [XmlElement(ElementName = "BRIRITOR.NINSTS")]
        public string BriritorNinsts { get; set; }

        [XmlElement(ElementName = "TOTALAMT")]
        public string TotalAmt { get; set; }

        [XmlElement(ElementName = "CURDEF")]
        public string CurDef { get; set; }
    }
}
