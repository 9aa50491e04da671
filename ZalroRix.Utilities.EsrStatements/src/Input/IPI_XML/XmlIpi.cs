/*
 * Reads IPI advice XML, where Document/Advices holds Advice elements, into account data and lists
 * of credit transactions for the ESR statement flow. A namespace manager maps the root's default
 * namespace to the ns prefix and adds xsi, and every XPath here relies on those prefixes. For each
 * Advice, HandleAccountInfo reads the advised account and HandleEsrTransactions turns each Entry
 * into one EsrCreditTransaction through HandleEsrTransaction. Results go into a
 * ListOfListEsrTransactions created on first use, and one ParseErrors instance collects problems
 * for the whole call, with each transaction holding a reference to it.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.EsrStatements.Common;
using ZalroRix.Utilities.EsrStatements.Data;
using ZalroRix.Utilities.SharedUtilities;
using ZalroRix.Utilities.SharedUtilities.Data.AccountInfos;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;
using System;
using System.Collections.Generic;
using System.Xml;

namespace ZalroRix.Utilities.EsrStatements.Input.IPI_XML
{
    internal class XmlIpi : XmlBase
    {
        // Declaration of XML constants.
        private const string TransactionTypeCredit = "Credit";
        private const string TransactionTypeDebit = "Debit";
        private const string NamespacePrefixDefault = "ns";
        private const string NamespacePrefixXsi = "xsi";
        private const string NodeName_Root = "Document";
        private const string XPath_NodeAdvices = "/ns:Document/ns:Advices";
        private const string NodeName_Advice = "Advice";
        private const string XPath_NodeDatwelleTro = "ns:AdviceDate/ns:Date";
        private const string XPath_NodeAdvicedAccount = "ns:AdvicedAccount";
        private const string XPath_NodeEntry = "ns:AdvicedAccount/ns:Entry";
        /// <summary>
        /// Matches only transfer entries whose reason is 11 or 16, so any text read through it is
        /// one of those two codes.
        /// </summary>
        private const string XPath_NodeTransferReason = "ns:NotInterestEntry[@xsi:type='Transfer' and (ns:TransferReason = '11' or ns:TransferReason = '16')]/ns:TransferReason";
        /// <summary>
        /// Uses the same filter as the transfer reason to reach the remittance text that carries
        /// the reference number.
        /// </summary>
        private const string XPath_NodeRemittanceInfo = "ns:NotInterestEntry[@xsi:type='Transfer' and (ns:TransferReason = '11' or ns:TransferReason = '16')]/ns:PaymentInstruction/ns:RemittanceInfo/ns:Max35_Text";
        private const string XPath_NodeClientClearingNumber = "ns:AccountServicer/ns:ClearingSystemNumber_Identifier";
        private const string XPath_NodeClientAccountNumber = "ns:AccountID/ns:Max35_Text";
        private const string XPath_NodeClientAccountIban = "ns:AccountID/ns:IBAN_Identifier";
        private const string XPath_NodeClientAccountCurrency = "ns:Currency";
        private const string XPath_NodeClientAccountName = "ns:AccountName/ns:Max35_Text";
        private const string XPath_NodeClientAccountHolder = "ns:AccountOwner/ns:Name";
        private const string XPath_NodeClientBankSwiftAddress = "ns:AccountServicer/ns:BIC_Identifier";
        private const string XPath_NodeTransactionType = "ns:Indicator";
        /// <summary>
        /// Selects the beneficiary account text only for reason 16 transfers where that text is
        /// exactly nine characters long; other entries match nothing.
        /// </summary>
        private const string XPath_NodeEsrCustomerNo = "ns:NotInterestEntry[@xsi:type='Transfer' and (ns:TransferReason = '16') and ns:PaymentInstruction/ns:TransactionBeneficiaryAccountID/ns:Max35_Text and (string-length(ns:PaymentInstruction/ns:TransactionBeneficiaryAccountID/ns:Max35_Text)=9)]/ns:PaymentInstruction/ns:TransactionBeneficiaryAccountID/ns:Max35_Text";
        private const string XPath_NodeAmount = "ns:EntryAmount";
        private const string XPath_NodeTransactionId = "ns:NotInterestEntry[@xsi:type='Transfer']/ns:TransferID";
        private const string XPath_NodeDateProcessing = "ns:EntryDate/ns:Date";
        private const string XPath_NodeDateCrediting = "ns:ValueDate/ns:Date";
        private const string XPath_NodeFeesInpayment = "ns:NotInterestEntry[@xsi:type='Charge']/ns:ChargeAmount";

        private const string Attribute_CurrencyCode = "currencyCode";

        /// <summary>
        /// True when the Advices XPath finds at least one node; a null list from the base lookup
        /// counts as not an ESR statement.
        /// </summary>
        public override bool IsEsrStatement(XmlDocument xmlDocument)
        {
            var retVal = false;
            var xmlNamespaceManager = GetXmlNamespaceManager(xmlDocument);
            var xmlNodeList = GetNodeListEsrStatements(xmlDocument, xmlNamespaceManager);
            if (xmlNodeList != null)
            {
                retVal = (xmlNodeList.Count > 0);
            }
            return retVal;
        }

        protected override XmlNamespaceManager GetXmlNamespaceManager(XmlDocument xmlDocument)
        {
            XmlNamespaceManager xmlNamespaceManager = null;
            XmlFunctions.AddDefaultNameSpace(NodeName_Root, NamespacePrefixDefault, xmlDocument,
                ref xmlNamespaceManager);
            XmlFunctions.AddNameSpace(NodeName_Root, NamespacePrefixXsi, xmlDocument, ref xmlNamespaceManager);
            return xmlNamespaceManager;
        }

        protected override string GetXPathNodeListEsrStatements()
        {
            return XPath_NodeAdvices;
        }

        protected override void HandleAllEsrStatements(XmlNode xmlNodeAdvices, XmlNamespaceManager xmlNamespaceManager,
            List<string> listBesrIds, ref ListOfListEsrTransactions listOfListEsrTransactions)
        {
            // Created per call rather than taken from the caller, so errors gathered here travel
            // on only through the transactions and the list's Add.
            ParseErrors parseErrors = new ParseErrors();
            foreach (XmlNode xmlNodeAdvice in xmlNodeAdvices.ChildNodes)
            {
                // Child nodes with any other name, such as text or comment nodes, are skipped.
                if (xmlNodeAdvice.Name == NodeName_Advice)
                {
                    var accountInfo = HandleAccountInfo(xmlNodeAdvice, xmlNamespaceManager, ref parseErrors);
                    var esrCreditTransactions = HandleEsrTransactions(xmlNodeAdvice, xmlNamespaceManager, listBesrIds, ref parseErrors);

                    // now finally put the list together

                    if (esrCreditTransactions is object)
                    {
                        // Advices without transactions are dropped even when their account was
                        // read, and a list passed in as null stays null if no Advice yields any
                        // transaction.
                        if (listOfListEsrTransactions is null)
                            listOfListEsrTransactions = new ListOfListEsrTransactions(ListOfListEsrTransactions.DataFormat.IpiXml);
                        // accountInfo can be null here when the Advice lacked an AdvicedAccount;
                        // it is still added with that Advice's transactions.
                        listOfListEsrTransactions.Add(accountInfo, esrCreditTransactions, ref parseErrors);
                    }
                }
            }
        }

        /// <summary>
        /// Returns null when the AdvicedAccount node is missing, after logging an error that quotes
        /// the Advice's XML; a null Advice returns null without an error.
        /// </summary>
        private AccountInfo HandleAccountInfo(XmlNode xmlNodeAdvice, XmlNamespaceManager xmlNamespaceManager,
            ref ParseErrors parseErrors)
        {
            AccountInfo accountInfo = null;
            if (xmlNodeAdvice is object)
            {
                var xmlNodeAdvicedAccount = xmlNodeAdvice.SelectSingleNode(XPath_NodeAdvicedAccount, xmlNamespaceManager);
                if (xmlNodeAdvicedAccount is object)
                {
                    // The clearing number is set first because Iban.Create receives that field by
                    // reference while building the IBAN.
                    accountInfo = new AccountInfo
                    {
                        clientAccountClearingNumber = ClearingNumber.Create(XmlFunctions.GetSingleNodeText(xmlNodeAdvicedAccount,
                        xmlNamespaceManager, XPath_NodeClientClearingNumber, XmlFunctions.NodeType.EsrCustomerNo, ref parseErrors))
                    };
                    accountInfo.clientAccountNumber = XmlFunctions.GetSingleNodeText(xmlNodeAdvicedAccount, xmlNamespaceManager,
                        XPath_NodeClientAccountNumber, XmlFunctions.NodeType.EsrCustomerNo, ref parseErrors);
                    accountInfo.clientAccountIban = Iban.Create(XmlFunctions.GetSingleNodeText(xmlNodeAdvicedAccount, xmlNamespaceManager,
                        XPath_NodeClientAccountIban, XmlFunctions.NodeType.EsrCustomerNo, ref parseErrors), ref accountInfo.clientAccountClearingNumber);
                    accountInfo.clientAccountCurrency = XmlFunctions.GetSingleNodeText(xmlNodeAdvicedAccount, xmlNamespaceManager,
                        XPath_NodeClientAccountCurrency, XmlFunctions.NodeType.CurrencyCode, ref parseErrors);
                    accountInfo.clientAccountName = XmlFunctions.GetSingleNodeText(xmlNodeAdvicedAccount, xmlNamespaceManager,
                        XPath_NodeClientAccountName, XmlFunctions.NodeType.EsrCustomerNo, ref parseErrors);
                    accountInfo.clientAccountHolder = XmlFunctions.GetSingleNodeText(xmlNodeAdvicedAccount, xmlNamespaceManager,
                        XPath_NodeClientAccountHolder, XmlFunctions.NodeType.EsrCustomerNo, ref parseErrors);
                    // No XPath here reads the bank name or address, so both stay null.
                    accountInfo.clientBankName = null;
                    accountInfo.clientBankAddress = null;
                    accountInfo.clientBankSwiftAddress = XmlFunctions.GetSingleNodeText(xmlNodeAdvicedAccount, xmlNamespaceManager,
                        XPath_NodeClientBankSwiftAddress, XmlFunctions.NodeType.EsrCustomerNo, ref parseErrors);
                }
                else
                {
                    parseErrors.Add(ParseError.ErrorLevel.Error, null, null, Resource1.XmlError, string.Format(Resource1.XmlErrorMissingNode, xmlNodeAdvice.Name, xmlNodeAdvice.OuterXml, XPath_NodeAdvicedAccount));
                }
            }
            return accountInfo;
        }

        /// <summary>
        /// The advice date is read once, and the same Date object is shared by every transaction of
        /// this Advice. Returns null rather than an empty list when there are no entries or none
        /// produced a transaction.
        /// </summary>
        private List<EsrCreditTransaction> HandleEsrTransactions(XmlNode xmlNodeAdvice, XmlNamespaceManager xmlNamespaceManager, List<string> listBesrIds, ref ParseErrors parseErrors)
        {
            List<EsrCreditTransaction> esrCreditTransactions = null;
            if (xmlNodeAdvice is object)
            {

                // Common valid for all XmlNodeCheckes:
                var datwelleTro = new Date(XmlFunctions.GetSingleNodeText(xmlNodeAdvice, xmlNamespaceManager,
                    XPath_NodeDatwelleTro, XmlFunctions.NodeType.CurrencyCode, ref parseErrors));

                // Loop through all Entries.
                // <Entry>
                var xmlNodeEntries = xmlNodeAdvice.SelectNodes(XPath_NodeEntry, xmlNamespaceManager);
                if (xmlNodeEntries.Count > 0)
                {
                    foreach (XmlNode xmlNodeEntry in xmlNodeEntries)
                    {
                        var esrCreditTransaction = HandleEsrTransaction(xmlNodeEntry, xmlNamespaceManager, datwelleTro, listBesrIds, ref parseErrors);
                        if (esrCreditTransaction is object)
                        {
                            if (esrCreditTransactions is null)
                                esrCreditTransactions = new List<EsrCreditTransaction>();
                            esrCreditTransactions.Add(esrCreditTransaction);
                        }
                    }
                }
            }

            return esrCreditTransactions;
        }

        /// <summary>
        /// Every non-null Entry produces a transaction, whatever its type; an unknown Indicator
        /// only logs an error and leaves the description null.
        /// </summary>
        private EsrCreditTransaction HandleEsrTransaction(XmlNode xmlNodeEntry, XmlNamespaceManager xmlNamespaceManager, Date datwelleTro, List<string> listBesrIds,
            ref ParseErrors parseErrors)
        {
            EsrCreditTransaction esrCreditTransaction = null;

            if (xmlNodeEntry is object)
            {
                // The transaction keeps the ParseErrors instance passed in, so errors logged later
                // for other entries also show through its GetParseErrors.
                esrCreditTransaction = new EsrCreditTransaction(parseErrors);

                // Declaration
                string referenceNumber = null;

                // Values of the node entry
                var transactionType = XmlFunctions.GetSingleNodeText(xmlNodeEntry, xmlNamespaceManager,
                    XPath_NodeTransactionType, XmlFunctions.NodeType.CurrencyCode, ref parseErrors);
                var transferReason = XmlFunctions.GetSingleNodeText(xmlNodeEntry, xmlNamespaceManager,
                    XPath_NodeTransferReason, XmlFunctions.NodeType.CurrencyCode, ref parseErrors);

                // Only reasons 11 and 16 carry a reference number; for other entries referenceNo
                // stays null.
                if (transferReason == "11" || transferReason == "16")
                {
                    referenceNumber = XmlFunctions.GetSingleNodeText(xmlNodeEntry, xmlNamespaceManager,
                        XPath_NodeRemittanceInfo, XmlFunctions.NodeType.EsrCustomerNo, ref parseErrors);

                    if (!string.IsNullOrEmpty(referenceNumber))
                    {
                        referenceNumber = GetIpiReferenceNumber(referenceNumber);
                    }
                }

                esrCreditTransaction.transactionType = transactionType;
                esrCreditTransaction.transactionDescription = GetTransactionDescription(transactionType, ref parseErrors);
                esrCreditTransaction.esrCustomerNo = XmlFunctions.GetSingleNodeText(xmlNodeEntry, xmlNamespaceManager,
                    XPath_NodeEsrCustomerNo, XmlFunctions.NodeType.EsrCustomerNo, ref parseErrors);
                esrCreditTransaction.referenceNo = referenceNumber;
                // The BESR ID is derived from the normalised reference, so this has to run after
                // GetIpiReferenceNumber.
                esrCreditTransaction.besrId = EsrString.GetBesrId(esrCreditTransaction.referenceNo, listBesrIds);
                // Amount text that double.Parse rejects throws from the Amount constructor instead
                // of adding a parse error.
                esrCreditTransaction.amount = new Amount(XmlFunctions.GetSingleNodeText(xmlNodeEntry, xmlNamespaceManager,
                    XPath_NodeAmount, XmlFunctions.NodeType.CurrencyCode,
                    ref parseErrors));
                esrCreditTransaction.transactionId = XmlFunctions.GetSingleNodeText(xmlNodeEntry, xmlNamespaceManager,
                    XPath_NodeTransactionId, XmlFunctions.NodeType.EsrCustomerNo, ref parseErrors);
                // Shares the Advice-level Date instance rather than creating a new one.
                esrCreditTransaction.datwelleTro = datwelleTro;
                esrCreditTransaction.dateProcessing = new Date(XmlFunctions.GetSingleNodeText(xmlNodeEntry,
                    xmlNamespaceManager, XPath_NodeDateProcessing, XmlFunctions.NodeType.CurrencyCode, ref parseErrors));
                esrCreditTransaction.dateCrediting = new Date(XmlFunctions.GetSingleNodeText(xmlNodeEntry, xmlNamespaceManager, XPath_NodeDateCrediting, XmlFunctions.NodeType.CurrencyCode, ref parseErrors));
                // No XPath here fills the microfilm number, reject code, transaction code, origin,
                // delivery type or institution reference, so they are set to null.
                esrCreditTransaction.microfilmNo = null;
                esrCreditTransaction.rejectCode = null;
                // Fees are read before the debit check so that both the amount and the fee get
                // their sign flipped.
                esrCreditTransaction.feesInpayment = new Amount(XmlFunctions.GetSingleNodeText(xmlNodeEntry,
                    xmlNamespaceManager, XPath_NodeFeesInpayment, XmlFunctions.NodeType.EsrCustomerNo, ref parseErrors));
                // A debit is a reversal: its amount and fees count negative, as the V11 reader's reversals do.
                if (transactionType == TransactionTypeDebit)
                {
                    // Negating a null nullable keeps it null, so a missing amount stays missing
                    // instead of becoming zero.
                    esrCreditTransaction.amount = new Amount(-esrCreditTransaction.amount.value);
                    esrCreditTransaction.feesInpayment = new Amount(-esrCreditTransaction.feesInpayment.value);
                }
                esrCreditTransaction.transactionCode = null;
                esrCreditTransaction.origin = null;
                esrCreditTransaction.deliveryType = null;
                // Both currency fields come from the currencyCode attribute, of EntryAmount for
                // the amount and of ChargeAmount for the fees.
                esrCreditTransaction.currencyAmount = XmlFunctions.GetSingleNodeAttributeText(xmlNodeEntry, xmlNamespaceManager, XPath_NodeAmount, Attribute_CurrencyCode,
                    XmlFunctions.NodeType.CurrencyCode, ref parseErrors);
                esrCreditTransaction.referenceFinancialInstitution = null;
                esrCreditTransaction.currencyFees = XmlFunctions.GetSingleNodeAttributeText(xmlNodeEntry, xmlNamespaceManager, XPath_NodeFeesInpayment,
                    Attribute_CurrencyCode, XmlFunctions.NodeType.EsrCustomerNo, ref parseErrors);
            }

            return esrCreditTransaction;
        }

        /// <summary>
        /// Maps Credit and Debit to their resource texts; any other value logs an error and returns
        /// null.
        /// </summary>
        private string GetTransactionDescription(string transactionType, ref ParseErrors parseErrors)
        {
            string transactionDescription = null;
            if (transactionType == TransactionTypeCredit)
            {
                transactionDescription = Resource1.EsrRecordType_EsrCredit;
            }
            else if (transactionType == TransactionTypeDebit)
            {
                transactionDescription = Resource1.EsrRecordType_EsrStorno;
            }
            else
            {
                parseErrors.Add(ParseError.ErrorLevel.Error, null, null, Resource1.XmlError,
                        string.Format(Resource1.ErrorUnexpectedValue, transactionType, "TransactionType"));
            }
            return transactionDescription;
        }

        /// <summary>
        /// Drops the first two characters, left-pads the rest with zeros to 26, keeps the last 26
        /// if longer, then appends what GetCheckNumber_Modulo10Recursive returns. Example:
        /// "1100012345" becomes "00012345", then 18 zeros plus "00012345", then that plus the check
        /// digit. The input needs at least two characters or Substring throws.
        /// </summary>
        private string GetIpiReferenceNumber(string referenceNumber)
        {
            // Cut off the couple first numbers
            var result = referenceNumber.Substring(2);

            // check up to 26 digits
            result = String.Format("{0,26}", result);
            // Replace turns the padding spaces into zeros, and any spaces inside the text as well.
            result = result.Replace(' ', '0');

            // when result has over 26 digits, take the last 26
            if (result.Length > 26)
            {
                // Keeps the rightmost 26 characters, so extra leading characters are lost.
                result = result.Substring(result.Length - 26);
            }

            // add check digit
            result += EsrString.GetCheckNumber_Modulo10Recursive(result);
            return result;
        }
    }
}
