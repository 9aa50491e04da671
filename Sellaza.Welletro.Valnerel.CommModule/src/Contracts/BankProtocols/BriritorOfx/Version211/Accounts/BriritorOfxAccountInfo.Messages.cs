/*
 * Defines the XML shapes of the account-information exchange. The request wraps a sign-on message
 * set and a signup set that holds one ACCTINFOTRNRQ, and the response mirrors both under the OFX
 * root. The full constructor builds the whole request tree in one step from the contract number,
 * parameters, logout flag, transaction id and DTACCTUP value. The parameterless constructors let
 * XmlSerializer create the types when reading.
 */
using System.Xml.Serialization;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Login;

namespace Sellaza.Welletro.Valnerel.CommModule.Contracts.BankProtocols.BriritorOfx.Version211.Accounts
{
    [XmlRoot(ElementName = "OFX")]
    public class OfxAccountInfoRequest
    {
        public OfxAccountInfoRequest() { }

        /// <summary>
        /// Both child sets are built here, so a request made this way always has its sign-on and
        /// signup parts set.
        /// </summary>
        public OfxAccountInfoRequest(string contractNumber, BriritorOfxParams briritorOfxParams, bool isLogOut,
            string transactionId, string dtAcctUp)
        {
            SignOnMsgsRqV1 = new SignonRequestMessageSetV1(contractNumber, briritorOfxParams, isLogOut);
            AcctInfoTrRq = new SignupRequestMessageSetV1(transactionId, dtAcctUp);
        }

        [XmlElement(ElementName = "SIGNONMSGSRQV1")]
        public SignonRequestMessageSetV1 SignOnMsgsRqV1 { get; set; }

        /// <summary>
        /// Element names come from the XmlElement attributes, so AcctInfoTrRq is written as
        /// SIGNUPMSGSRQV1 whatever the property is called.
        /// </summary>
        [XmlElement(ElementName = "SIGNUPMSGSRQV1")]
        public SignupRequestMessageSetV1 AcctInfoTrRq { get; set; }
    }

    public class SignupRequestMessageSetV1
    {
        public SignupRequestMessageSetV1() { }

        public SignupRequestMessageSetV1(string transactionId, string dtAcctUp)
        {
            AcctInfoTrnRq = new AccountInfoTransactionRequest(transactionId, dtAcctUp);
        }

        [XmlElement(ElementName = "ACCTINFOTRNRQ")]
        public AccountInfoTransactionRequest AcctInfoTrnRq { get; set; }
    }

    [XmlRoot(ElementName = "OFX")]
    public class OfxAccountInfoResponse
    {
        [XmlElement(ElementName = "SIGNONMSGSRSV1")]
        public SignonResponseMessageSetV1 SignOnMsgsRsqV1 { get; set; }

        [XmlElement(ElementName = "SIGNUPMSGSRSV1")]
        public SignupResponseMessageSetV1 SignUpMsgRsV1 { get; set; }

    }

    public class SignupResponseMessageSetV1
    {
        [XmlElement(ElementName = "ACCTINFOTRNRS")]
        public AccountInfoTransactionResponse AcctInfoTrnRs { get; set; }
    }
}
