/*
 * Holds the account identification and transaction-inclusion blocks used by the statement and BESR
 * list messages.
 */
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts
{
    public class BankAccount
    {
        public BankAccount() { }

        /// <summary>
        /// The parameters run accountId, bankId, accountType, while the properties declare BankId
        /// first, so callers pass accountId first.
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

    public class IncTransaction
    {
        public IncTransaction() { }

        /// <summary>
        /// Values are stored as given, and a null argument leaves that element out of the
        /// serialized INCTRAN.
        /// </summary>
        public IncTransaction(string dtStart, string dtEnd, string include)
        {
            DtStart = dtStart;
            DtEnd = dtEnd;
            Include = include;
        }

        [XmlElement(ElementName = "DTSTART")]
        public string DtStart { get; set; }

        [XmlElement(ElementName = "DTEND")]
        public string DtEnd { get; set; }

        [XmlElement(ElementName = "INCLUDE")]
        public string Include { get; set; }
    }
}
