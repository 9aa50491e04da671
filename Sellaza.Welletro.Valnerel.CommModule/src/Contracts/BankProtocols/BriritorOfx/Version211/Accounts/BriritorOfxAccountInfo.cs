/*
 * Describes one account entry of the account-information response for XmlSerializer. An
 * AccountInfo carries description and BRIRITOR extension strings and, depending on the account, a
 * BankAccountInfo or an InvestmentAccountInfo. Both of these read their balance through a
 * LedgerBalance under BRIRITOR.BANKACCTINFO. All values, amounts and dates included, stay strings,
 * so no parsing happens here.
 */
using System.Xml.Serialization;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Login;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts
{
    public class AccountInfo
    {
        [XmlElement(ElementName = "DESC")]
        public string Desc { get; set; }
       
        [XmlElement(ElementName = "BRIRITOR.IBAN")]
        public string BriritorIBAN { get; set; }

        [XmlElement(ElementName = "BRIRITOR.LABEL")]
        public string BriritorLabel { get; set; }

        [XmlElement(ElementName = "BRIRITOR.HOLDER")]
        public string BriritorHolder { get; set; }

        [XmlElement(ElementName = "BRIRITOR.CURRENCY")]
        public string BriritorCurrency { get; set; }

        /// <summary>
        /// An absent element leaves its property null, and an entry may carry either BANKACCTINFO
        /// or INVACCTINFO, so test each for null before use.
        /// </summary>
        [XmlElement(ElementName = "BANKACCTINFO")]
        public BankAccountInfo BankAcctInfo { get; set; }

        [XmlElement(ElementName = "INVACCTINFO")]
        public InvestmentAccountInfo InvAcctInfo { get; set; }
    }

    public class BankAccountInfo
    {
        [XmlElement(ElementName = "BANKACCTFROM")]
        public BankAccount BankAcctFrom { get; set; }

        /// <summary>
        /// Bank and investment variants both read balance from BRIRITOR.BANKACCTINFO as a LedgerBalance.
        /// </summary>
        [XmlElement(ElementName = "BRIRITOR.BANKACCTINFO")]
        public LedgerBalance BriritorBankAcctInfo { get; set; }
    }

    public class InvestmentAccountInfo
    {
        [XmlElement(ElementName = "INVACCTFROM")]
        public InvestmentAccount InvAcctFrom { get; set; }

        [XmlElement(ElementName = "BRIRITOR.BANKACCTINFO")]
        public LedgerBalance BriritorBankAcctInfo { get; set; }
    }

    public class InvestmentAccount
    {
        [XmlElement(ElementName = "BROKERID")]
        public string BrokerId { get; set; }

        [XmlElement(ElementName = "ACCTID")]
        public string AcctId { get; set; }
    }

    /// <summary>
    /// LedgerBalance is also used for LEDGERBAL in the statement response, and BalAmt and DtAsof
    /// are kept as raw text.
    /// </summary>
    public class LedgerBalance
    {
        [XmlElement(ElementName = "BALAMT")]
        public string BalAmt { get; set; }

        [XmlElement(ElementName = "DTASOF")]
        public string DtAsof { get; set; }
    }
}
