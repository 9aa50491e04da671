/*
 * Provides the transaction layer of the account-information exchange. The request wraps an
 * ACCTINFORQ carrying a DTACCTUP value and passes its transaction id to
 * AbstractTransactionRequest. The response adds the returned ACCTINFO entries to
 * AbstractTransactionResponse.
 */
using System.Collections.Generic;
using System.Xml.Serialization;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts
{
    public class AccountInfoTransactionRequest : AbstractTransactionRequest
    {
        public AccountInfoTransactionRequest()
        {
        }

        public AccountInfoTransactionRequest(string transactionId, string dtAcctUp)
        : base(transactionId)
        {     
            this.AccountInfoRequest = new AccountInfoRequest(dtAcctUp);
        }
   
        [XmlElement(ElementName = "ACCTINFORQ")]
        public AccountInfoRequest AccountInfoRequest { get; set; }
    }

    public class AccountInfoRequest
    {
        public AccountInfoRequest()
        {
        }

        public AccountInfoRequest(string dtAcctUp)
        {
            // The string is stored as given, and no date formatting or checking happens here.
            DtAcctUp = dtAcctUp;
        }

        [XmlElement(ElementName = "DTACCTUP")]
        public string DtAcctUp { get; set; }
    }

    public class AccountInfoTransactionResponse : AbstractTransactionResponse
    {
        [XmlElement(ElementName = "ACCTINFORS")]
        public AccountInfoResponse AcctInfoRs { get; set; }
    }

    public class AccountInfoResponse
    {
        [XmlElement(ElementName = "DTACCTUP")]
        public string DtAcctUp { get; set; }

        /// <summary>
        /// Each ACCTINFO element adds one AccountInfo, so allow for a null list as well as an empty
        /// one when no entry is returned.
        /// </summary>
        [XmlElement(ElementName = "ACCTINFO")]
        public List<AccountInfo> Accounts { get; set; }
    }
}
