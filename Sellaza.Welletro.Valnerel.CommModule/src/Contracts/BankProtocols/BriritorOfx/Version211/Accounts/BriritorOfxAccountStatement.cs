/*
 * Models the bank statement exchange for XmlSerializer. The ten-argument
 * OfxAccountStatementRequest constructor fans out its arguments. Sign-on values go to
 * SignonRequestMessageSetV1. Account, bank, type, transaction id, date range and include flag
 * travel down through BankRequestMessageSetV1, StatementTransactionRequest and StatementRequest
 * into BankAccount and IncTransaction. The response side mirrors this, ending in statement
 * transactions with memo lists and detail lines, plus a ledger balance. Amounts and dates stay
 * strings throughout.
 */
using System.Collections.Generic;
using System.Xml.Serialization;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Login;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts
{
    [XmlRoot(ElementName = "OFX")]
    public class OfxAccountStatementRequest
    {
        public OfxAccountStatementRequest() { }

        /// <summary>
        /// Argument order differs between layers: accountId comes first here and contractNumber
        /// sits in the middle. A swapped string argument still compiles and only shows in the XML.
        /// </summary>
        public OfxAccountStatementRequest(string accountId, string bankId, string accountType, string transactionId,
            string contractNumber, string dtStart, string dtEnd, string include, BriritorOfxParams briritorOfxParams, bool isLogOut)
        {
            SignOnMsgsRqV1 = new SignonRequestMessageSetV1(contractNumber, briritorOfxParams, isLogOut);
            BankMsgsRqV1 = new BankRequestMessageSetV1(accountId, bankId, accountType,
            transactionId, dtStart, dtEnd, include);
        }

        [XmlElement(ElementName = "SIGNONMSGSRQV1")]
        public SignonRequestMessageSetV1 SignOnMsgsRqV1 { get; set; }

        [XmlElement(ElementName = "BANKMSGSRQV1")]
        public BankRequestMessageSetV1 BankMsgsRqV1 { get; set; }
    }

    public class BankRequestMessageSetV1
    {
        public BankRequestMessageSetV1() { }

        public BankRequestMessageSetV1(string accountId, string bankId, string accountType, string transactionId,
            string dtStart, string dtEnd, string include)
        {
            // A fresh list with exactly one statement transaction is built, so a request made
            // through this constructor asks about one account.
            StmtTrnRqList = new List<StatementTransactionRequest>();
            StmtTrnRqList.Add(new StatementTransactionRequest(accountId, bankId,
            accountType, transactionId, dtStart, dtEnd, include));
        }

        /// <summary>
        /// Because the list property carries XmlElement, each entry is written as its own STMTTRNRQ
        /// sibling with no wrapping container element.
        /// </summary>
        [XmlElement(ElementName = "STMTTRNRQ")]
        public List<StatementTransactionRequest> StmtTrnRqList { get; set; }
    }

    public class StatementTransactionRequest : AbstractTransactionRequest
    {
        public StatementTransactionRequest() { }
        /// <summary>
        /// The transaction id goes to the base type, and the other six values are passed on
        /// unchanged and in the same order to StatementRequest.
        /// </summary>
        public StatementTransactionRequest(string accountId, string bankId, string accountType,
            string transactionId, string dtStart, string dtEnd, string include) : base(transactionId)
        {
            StmtRq = new StatementRequest(accountId, bankId, accountType, dtStart, dtEnd, include);
        }

        [XmlElement(ElementName = "STMTRQ")]
        public StatementRequest StmtRq { get; set; }
    }

    public class StatementRequest
    {   
        public StatementRequest()
        {
        }

        /// <summary>
        /// Builds BankAcctFrom and IncTran from the raw strings without checking them; dtStart,
        /// dtEnd and include end up as the INCTRAN children.
        /// </summary>
        public StatementRequest(string accountId, string bankId, string accountType,
            string dtStart, string dtEnd, string include)
        {
            BankAcctFrom = new BankAccount(accountId, bankId, accountType);
            IncTran = new IncTransaction(dtStart, dtEnd, include);
        }

        [XmlElement(ElementName = "BANKACCTFROM")]
        public BankAccount BankAcctFrom { get; set; }

        [XmlElement(ElementName = "INCTRAN")]
        public IncTransaction IncTran { get; set; }
    }

    [XmlRoot(ElementName = "OFX")]
    public class OfxAccountStatementResponse
    {
        [XmlElement(ElementName = "SIGNONMSGSRSV1")]
        public SignonResponseMessageSetV1 SignOnMsgsRsV1 { get; set; }

        [XmlElement(ElementName = "BANKMSGSRSV1")]
        public BankResponseMessageSetV1 BankMsgsRsV1 { get; set; }
    }

    public class BankResponseMessageSetV1
    {
        /// <summary>
        /// Each STMTTRNRS element adds one entry, so a response can hold several even though the
        /// request constructor sends one.
        /// </summary>
        [XmlElement(ElementName = "STMTTRNRS")]
        public List<StatementTransactionResponse> StmtTrnRsList { get; set; }
    }

    public class StatementTransactionResponse : AbstractTransactionResponse
    {
        [XmlElement(ElementName = "STMTRS")]
        public StatementResponse StmtRs { get; set; }
    }

    public class StatementResponse
    {
        [XmlElement(ElementName = "CURDEF")]
        public string CurDef { get; set; }

        [XmlElement(ElementName = "BANKACCTFROM")]
        public BankAccount BankAcctFrom { get; set; }

        [XmlElement(ElementName = "BANKTRANLIST")]
        public BankTransactionList BankTranList { get; set; }

        /// <summary>
        /// Reuses LedgerBalance from the account-information types, so BALAMT and DTASOF arrive as
        /// text.
        /// </summary>
        [XmlElement(ElementName = "LEDGERBAL")]
        public LedgerBalance LedgerBal { get; set; }
    }

    public class BankTransactionList
    {
        [XmlElement(ElementName = "DTSTART")]
        public string DtStart { get; set; }
        [XmlElement(ElementName = "DTEND")]
        public string DtEnd { get; set; }
        [XmlElement(ElementName = "STMTTRN")]
        public List<StatementTransaction> StmtTrn { get; set; }
    }

    public class StatementTransaction
    {
        [XmlElement(ElementName = "TRNTYPE")]
        public string TrnType { get; set; }

        [XmlElement(ElementName = "DTPOSTED")]
        public string DtPosted { get; set; }

        [XmlElement(ElementName = "DTUSER")]
        public string DtUser { get; set; }

        [XmlElement(ElementName = "DTAVAIL")]
        public string DtAvail { get; set; }

        /// <summary>
        /// TRNAMT is kept as text, and BalanceAmount below is the only numeric field in this type.
        /// </summary>
        [XmlElement(ElementName = "TRNAMT")]
        public string TrnAmt { get; set; }

        /// <summary>
        /// XmlIgnore keeps BalanceAmount out of both writing and reading, so it stays zero after
        /// parsing until other code sets it.
        /// </summary>
        [XmlIgnore]
        public decimal BalanceAmount { get; set; }

        [XmlElement(ElementName = "MEMO")]
        public string Memo { get; set; }

        /// <summary>
        /// Null when the transaction has no BRIRITOR.MEMOLIST element.
        /// </summary>
        [XmlElement(ElementName = "BRIRITOR.MEMOLIST")]
        public BriritorMemoList BriritorMemoList { get; set; }

        /// <summary>
        /// Repeated BRIRITOR.STMTTRNDETAIL elements collect into this list.
        /// </summary>
        [XmlElement(ElementName = "BRIRITOR.STMTTRNDETAIL")]
        public List<BriritorStmtTrnDetail> BriritorStmtTrnDetailList { get; set; }
    }

    /// <summary>
    /// One detail line of a statement transaction; type, description, currency and amount are all
    /// kept as unparsed strings.
    /// </summary>
    public class BriritorStmtTrnDetail
    {
        [XmlElement(ElementName = "BRIRITOR.TYPE")]
        public string BriritorType { get; set; }

        [XmlElement(ElementName = "BRIRITOR.DESC")]
        public string BriritorDesc { get; set; }

        [XmlElement(ElementName = "BRIRITOR.CURDEF")]
        public string BriritorCurDef { get; set; }

        [XmlElement(ElementName = "BRIRITOR.AMT")]
        public string BriritorAmt { get; set; }
    }


    /// <summary>
    /// Wrapper element for repeated BRIRITOR.MEMOITEM children, where each item adds one
    /// BriritorMemoItem holding a single memo string.
    /// </summary>
    public class BriritorMemoList
    {
        [XmlElement(ElementName = "BRIRITOR.MEMOITEM")]
        public List<BriritorMemoItem> BriritorMemoItems { get; set; }
    }

    public class BriritorMemoItem
    {
        [XmlElement(ElementName = "BRIRITOR.MEMO")]
        public string BriritorMemo { get; set; }
    }
}
