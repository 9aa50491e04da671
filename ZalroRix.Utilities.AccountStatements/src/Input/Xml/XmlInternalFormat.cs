/*
 * Reads an unnamespaced XML account-statement layout into account info and transaction objects for
 * XmlBase. The expected shape is Data/TransactionType with Type="AccountStatements", holding
 * Account elements that each carry one AccountInfo and a Transactions list.
 * HandleAllAccountStatements walks each Account and hands it to HandleAccountInfo and
 * HandleAccountTransactions. HandleAccountTransactions builds one AccountTransaction per
 * Transaction, with GetListStatementDescriptionDetails reading its Details. Problems with missing
 * or malformed nodes go into a ParseErrors object passed by ref down the chain, so one object
 * gathers the problems for a whole account, and parsing carries on past them.
 */
namespace ZalroRix.Utilities.AccountStatements.Input.Xml
{
    using ZalroRix.Shared.Core;
    using ZalroRix.Utilities.SharedUtilities.Data.AccountInfos;
    using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;
    using System;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Xml;

    internal class XmlInternalFormat : XmlBase
    {
        /// <summary>
        /// Used twice: as the detection path in IsAccountStatement, and as the list path returned
        /// to XmlBase through GetXPathNodeListAccountStatements.
        /// </summary>
        private const string XPath_Node_ListAccountStatements = "Data/TransactionType";
        /// <summary>
        /// Compared by exact Name against direct children of the TransactionType node, not through
        /// XPath, so a prefixed or differently cased element is skipped silently.
        /// </summary>
        private const string Node_Account = "Account";
        private const string XPath_Node_AccountInfo = "AccountInfo";
        private const string XPath_Node_Transactions = "Transactions";
        private const string XPath_Node_Transaction = "Transactions/Transaction";

        private const string XPath_NodeClientClearingNumber = "ClientClearingNumber";
        private const string XPath_NodeClientAccountNumber = "ClientAccountNumber";
        private const string XPath_NodeClientAccountIban = "ClientAccountIBAN";
        private const string XPath_NodeClientAccountCurrency = "ClientAccountCurrency";
        private const string XPath_NodeClientAccountName = "ClientAccountName";
        private const string XPath_NodeClientAccountHolder = "ClientAccountHolder";
        private const string XPath_NodeClientBankName = "ClientBankName";
        private const string XPath_NodeClientBankAddress = "ClientBankAddress";
        private const string XPath_NodeClientBankSwiftAddress = "ClientBankSwiftAddress";

        private const string XPath_NodeValutaDate = "ValutaDate";

        private const string XPath_NodeBookingDate = "BookingDate/Date";
        private const string XPath_NodeBookingDateSource = "BookingDate/DateSource";

        private const string XPath_NodeDescription = "StatementDescriptions/Description";

        private const string XPath_NodeDetail = "Details/Detail";
        private const string XPath_NodeDetail_Amount = "Amount";
        private const string XPath_NodeDetail_Currency = "Currency";
        private const string XPath_NodeDetail_Description = "Description";

        /// <summary>
        /// Relative to a Transaction node in HandleAccountTransaction, and also reused relative to
        /// each Detail node in GetListStatementDescriptionDetails.
        /// </summary>
        private const string XPath_NodeAmount = "Amount";
        private const string XPath_NodeCurrency = "Currency";

        private const string XPath_NodeOpeningBalance = "OpeningBalance/Balance";
        private const string XPath_NodeOpeningBalanceType = "OpeningBalance/BalanceType";
        private const string XPath_NodeOpeningBalanceSource = "OpeningBalance/BalanceSource";

        private const string XPath_NodeClosingBalance = "ClosingBalance/Balance";
        private const string XPath_NodeClosingBalanceType = "ClosingBalance/BalanceType";
        private const string XPath_NodeClosingBalanceSource = "ClosingBalance/BalanceSource";

        private const string XPath_NodeTransactionIdBank = "TransactionIdBank";
        private const string XPath_NodeTransactionIdPerBookingDate = "TransactionIdPerBookingDate";


        /// <summary>
        /// Read from the TransactionType node to detect the format, from each Transaction for its
        /// enum type, and from each Detail for its detail type.
        /// </summary>
        private const string Attribute_Type = "Type";

        /// <summary>
        /// Detects this layout by requiring the Type attribute of Data/TransactionType to equal
        /// "AccountStatements" exactly. The comparison is case-sensitive, so "accountstatements"
        /// returns false. A null document returns false.
        /// </summary>
        public override bool IsAccountStatement(XmlDocument xmlDocument)
        {
            bool ret = false;

            if (xmlDocument != null)
            {
                // Check so that the xmlDocument has a child node with the type AccountStatements
                ParseErrors parseErrors = new ParseErrors();
                ret = XmlFunctions.GetSingleNodeAttributeText(
                        xmlDocument, null, XPath_Node_ListAccountStatements, Attribute_Type, XmlFunctions.NodeType.Required, ref parseErrors) == "AccountStatements";


                System.Diagnostics.Trace.Write("IsAccountStatement returnerar: " + ret + "\n");
            }

            return ret;
        }

        /// <summary>
        /// Returns no namespace manager, so every XPath in this class uses plain unprefixed element
        /// names; a document whose elements are in a default namespace would not match them.
        /// </summary>
        protected override XmlNamespaceManager GetXmlNamespaceManager(XmlDocument xmlDocument)
        {
            return null;
        }

        protected override string GetXPathNodeListAccountStatements()
        {
            return XPath_Node_ListAccountStatements;
        }

        /// <summary>
        /// Only direct children named Account are processed; text, comments and other elements are
        /// ignored. Each Account is read for its info first, then its transactions, and the pair is
        /// added as one entry. If there is no Account child, listTransactionsAllAccounts is left as
        /// the caller passed it, which may be null.
        /// </summary>
        protected override void HandleAllAccountStatements(
            ref XmlDocument xmlDocument, XmlNode xmlNodeTransactionType, XmlNamespaceManager xmlNamespaceManager, ref ListTransactionsAllAccounts listTransactionsAllAccounts)
        {
            // A single ParseErrors instance is shared by all accounts under this TransactionType
            // node, so errors from earlier accounts are still in it when later ones are added.
            ParseErrors parseErrors = new ParseErrors();
            foreach (XmlNode node in xmlNodeTransactionType.ChildNodes)
            {
                if (node.Name == Node_Account)
                {
                    AccountInfo accountInfo = HandleAccountInfo(node, xmlNamespaceManager, ref parseErrors);
                    List<AccountTransaction> listAccountTransactions = HandleAccountTransactions(node, xmlNamespaceManager, ref parseErrors);
                    // The list is created lazily on the first Account, so a caller may pass null
                    // and receive a filled list back through the ref parameter.
                    if (listTransactionsAllAccounts == null)
                    {
                        listTransactionsAllAccounts = new ListTransactionsAllAccounts();
                    }
                    // accountInfo may be null (wrong AccountInfo count), and
                    // listAccountTransactions may be null (no transactions); both are passed on
                    // unchanged.
                    listTransactionsAllAccounts.Add(accountInfo, listAccountTransactions, ref parseErrors);
                }
            }
        }

        /// <summary>
        /// Requires exactly one AccountInfo child. With zero or two or more it records an Error and
        /// returns null instead of picking one, so a duplicated AccountInfo gives no account info
        /// at all. Every field inside is Required, so each missing child gets its own error, but
        /// the object is still returned with whatever was found.
        /// </summary>
        private AccountInfo HandleAccountInfo(XmlNode xmlNodeAccount, XmlNamespaceManager xmlNamespaceManager, ref ParseErrors parseErrors)
        {
            AccountInfo accountInfo = null;

            XmlNodeList nodeListOfAccountInfo = xmlNodeAccount.SelectNodes(XPath_Node_AccountInfo, xmlNamespaceManager);
            if (1 == nodeListOfAccountInfo.Count)
            {
                XmlNode node = nodeListOfAccountInfo[0];
                if (node != null)
                {
                    accountInfo = new AccountInfo();

                    // The clearing number must be set before the IBAN, because Iban.Create
                    // receives this field by ref on the next step; reordering these two statements
                    // would hand it an unset value.
                    accountInfo.clientAccountClearingNumber = ClearingNumber.Create(XmlFunctions.GetSingleNodeText(
                        node, xmlNamespaceManager, XPath_NodeClientClearingNumber, XmlFunctions.NodeType.Required, ref parseErrors));
                    accountInfo.clientAccountNumber = XmlFunctions.GetSingleNodeText(
                        node, xmlNamespaceManager, XPath_NodeClientAccountNumber, XmlFunctions.NodeType.Required, ref parseErrors);
                    
                    accountInfo.clientAccountIban = Iban.Create(XmlFunctions.GetSingleNodeText(
                        node, xmlNamespaceManager, XPath_NodeClientAccountIban, XmlFunctions.NodeType.Required, ref parseErrors), ref accountInfo.clientAccountClearingNumber);
                    
                    accountInfo.clientAccountCurrency = XmlFunctions.GetSingleNodeText(
                        node, xmlNamespaceManager, XPath_NodeClientAccountCurrency, XmlFunctions.NodeType.Required, ref parseErrors);
                    accountInfo.clientAccountName = XmlFunctions.GetSingleNodeText(
                        node, xmlNamespaceManager, XPath_NodeClientAccountName, XmlFunctions.NodeType.Required, ref parseErrors);
                    accountInfo.clientAccountHolder = XmlFunctions.GetSingleNodeText(
                        node, xmlNamespaceManager, XPath_NodeClientAccountHolder, XmlFunctions.NodeType.Required, ref parseErrors);
                    accountInfo.clientBankName = XmlFunctions.GetSingleNodeText(
                        node, xmlNamespaceManager, XPath_NodeClientBankName, XmlFunctions.NodeType.Required, ref parseErrors);
                    accountInfo.clientBankAddress = XmlFunctions.GetSingleNodeText(
                        node, xmlNamespaceManager, XPath_NodeClientBankAddress, XmlFunctions.NodeType.Required, ref parseErrors);
                    accountInfo.clientBankSwiftAddress = XmlFunctions.GetSingleNodeText(
                        node, xmlNamespaceManager, XPath_NodeClientBankSwiftAddress, XmlFunctions.NodeType.Required, ref parseErrors);
                }
            }
            else
            {
                // The message arguments are the account node's name and XML, the searched path,
                // the actual count and the expected count of 1, e.g. count 2 for a duplicated
                // AccountInfo.
                parseErrors.Add(ParseError.ErrorLevel.Error, null, null, Resource1.XmlError,
                    String.Format(Resource1.XmlErrorUnexpectedNodeCount, xmlNodeAccount.Name, xmlNodeAccount.OuterXml,
                    XPath_Node_AccountInfo, nodeListOfAccountInfo.Count, 1));
            }
            return accountInfo;
        }

        /// <summary>
        /// Returns null, not an empty list, when nothing is read, so callers must handle null.
        /// Transactions that come back null are skipped, so the list holds only real objects and
        /// keeps their document order.
        /// </summary>
        private List<AccountTransaction> HandleAccountTransactions(XmlNode xmlNodeAccount, XmlNamespaceManager xmlNamespaceManager, ref ParseErrors parseErrors)
        {
            List<AccountTransaction> listAccountTransactions = null;

            XmlNodeList nodeListOfTransactions = xmlNodeAccount.SelectNodes(XPath_Node_Transaction, xmlNamespaceManager);
            if (nodeListOfTransactions.Count > 0)
            {
                // Foreach transaction
                foreach (XmlNode node in nodeListOfTransactions)
                {
                    AccountTransaction accountTransaction = HandleAccountTransaction(node, xmlNamespaceManager, ref parseErrors);
                    if (accountTransaction != null)
                    {
                        if (listAccountTransactions == null)
                        {
                            listAccountTransactions = new List<AccountTransaction>();
                        }
                        listAccountTransactions.Add(accountTransaction);
                    }
                }
            }
            else
            {
                // A missing Transactions element is only a Warning. An empty <Transactions/>
                // element with no Transaction children yields no message at all, and the method
                // returns null.
                if (xmlNodeAccount.SelectSingleNode(XPath_Node_Transactions, xmlNamespaceManager) == null)
                {
                    // Missing node <Transactions>
                    parseErrors.Add(ParseError.ErrorLevel.Warning, null, null, Resource1.XmlError,
                          String.Format(Resource1.XmlErrorMissingNode, xmlNodeAccount.Name, xmlNodeAccount.OuterXml, XPath_Node_Transaction));
                }
            }

            return listAccountTransactions;
        }

        /// <summary>
        /// All node texts are read before the object is built, so a missing-node error is recorded
        /// for each Required field even when another field fails later. ValutaDate and Amount are
        /// Optional, so their absence adds no error and passes null on to Date and Amount.
        /// </summary>
        private AccountTransaction HandleAccountTransaction(
            XmlNode xmlNodeTransaction, XmlNamespaceManager xmlNamespaceManager, ref ParseErrors parseErrors)
        {
            AccountTransaction accountTransaction = null;
            if (xmlNodeTransaction != null)
            {
                // get text for all nodes in Transaction
                string transactionType = XmlFunctions.GetSingleNodeAttributeText(
                    xmlNodeTransaction, xmlNamespaceManager, null, Attribute_Type, XmlFunctions.NodeType.Required, ref parseErrors);
                string valutaDate = XmlFunctions.GetSingleNodeText(
                    xmlNodeTransaction, xmlNamespaceManager, XPath_NodeValutaDate, XmlFunctions.NodeType.Optional, ref parseErrors);
                string bookingDate = XmlFunctions.GetSingleNodeText(
                    xmlNodeTransaction, xmlNamespaceManager, XPath_NodeBookingDate, XmlFunctions.NodeType.Required, ref parseErrors);
                string bookingDateSource = XmlFunctions.GetSingleNodeText(
                    xmlNodeTransaction, xmlNamespaceManager, XPath_NodeBookingDateSource, XmlFunctions.NodeType.Required, ref parseErrors);
                List<string> listStatementDescriptions = XmlFunctions.GetNodesText(
                    xmlNodeTransaction, xmlNamespaceManager, XPath_NodeDescription, XmlFunctions.NodeType.Required, ref parseErrors);
                List<StatementDescriptionDetail> listStatementDescriptionDetails =
                    GetListStatementDescriptionDetails(xmlNodeTransaction, xmlNamespaceManager, ref parseErrors);
                string amount = XmlFunctions.GetSingleNodeText(
                    xmlNodeTransaction, xmlNamespaceManager, XPath_NodeAmount, XmlFunctions.NodeType.Optional, ref parseErrors);
                string currency = XmlFunctions.GetSingleNodeText(
                    xmlNodeTransaction, xmlNamespaceManager, XPath_NodeCurrency, XmlFunctions.NodeType.Required, ref parseErrors);
                string openingBalance = XmlFunctions.GetSingleNodeText(
                    xmlNodeTransaction, xmlNamespaceManager, XPath_NodeOpeningBalance, XmlFunctions.NodeType.Required, ref parseErrors);
                string openingBalanceType = XmlFunctions.GetSingleNodeText(
                    xmlNodeTransaction, xmlNamespaceManager, XPath_NodeOpeningBalanceType, XmlFunctions.NodeType.Required, ref parseErrors);
                string openingBalanceSource = XmlFunctions.GetSingleNodeText(
                    xmlNodeTransaction, xmlNamespaceManager, XPath_NodeOpeningBalanceSource, XmlFunctions.NodeType.Required, ref parseErrors);
                string closingBalance = XmlFunctions.GetSingleNodeText(
                    xmlNodeTransaction, xmlNamespaceManager, XPath_NodeClosingBalance, XmlFunctions.NodeType.Required, ref parseErrors);
                string closingBalanceType = XmlFunctions.GetSingleNodeText(
                    xmlNodeTransaction, xmlNamespaceManager, XPath_NodeClosingBalanceType, XmlFunctions.NodeType.Required, ref parseErrors);
                string closingBalanceSource = XmlFunctions.GetSingleNodeText(
                    xmlNodeTransaction, xmlNamespaceManager, XPath_NodeClosingBalanceSource, XmlFunctions.NodeType.Required, ref parseErrors);
                string transactionIdBank = XmlFunctions.GetSingleNodeText(
                    xmlNodeTransaction, xmlNamespaceManager, XPath_NodeTransactionIdBank, XmlFunctions.NodeType.Required, ref parseErrors);
                string transactionIdPerBookingDate = XmlFunctions.GetSingleNodeText(
                    xmlNodeTransaction, xmlNamespaceManager, XPath_NodeTransactionIdPerBookingDate, XmlFunctions.NodeType.Required, ref parseErrors);


                // The object is created even when Required fields were missing, so a partly filled
                // transaction is still returned and added to the list.
                accountTransaction = new AccountTransaction();
                
                // An absent or empty Type leaves transactionType at its initial value and adds
                // nothing here beyond any missing-attribute error already recorded above.
                if (!String.IsNullOrEmpty(transactionType))
                {
                    try
                    {
                        // Enum.Parse is case-sensitive here and also accepts numeric strings, so
                        // "3" parses even if no member has that value, while a differently cased
                        // name throws and lands in the catch.
                        accountTransaction.transactionType = (AccountTransaction.TransactionType)Enum.Parse(typeof(AccountTransaction.TransactionType), transactionType);
                    }
                    catch (Exception e)
                    {
                        accountTransaction.transactionType = null;
                        // Records an Error with the transaction's name and XML and an empty value
                        // argument; the bad text itself appears only in the trace output below.
                        parseErrors.Add(ParseError.ErrorLevel.Error, null, null, Resource1.XmlError, String.Format(Resource1.XmlErrorUnexpectedAttributeValue,
                            xmlNodeTransaction.Name, xmlNodeTransaction.OuterXml, "", Attribute_Type));
                        Trace.Write(e.Message + "\n", String.Format("Error trying to convert \"{0}\" to enum TransactionType", transactionType));
                    }
                }
                // The valuta date always gets the fixed ValutaSource, whereas the booking date
                // below takes its source text from the XML.
                accountTransaction.valutaDate = new Date(valutaDate, AccountTransaction.ValueSource.ValutaSource);
                accountTransaction.bookingDate = new Date(bookingDate, bookingDateSource);
                accountTransaction.listStatementDescriptions = listStatementDescriptions;
                accountTransaction.listStatementDescriptionDetails = listStatementDescriptionDetails;
                accountTransaction.amount = new Amount(amount);
                accountTransaction.currency = new Currency(currency);
                accountTransaction.openingBalance = new Balance(openingBalance, openingBalanceType, openingBalanceSource);
                accountTransaction.closingBalance = new Balance(closingBalance, closingBalanceType, closingBalanceSource);
                accountTransaction.transactionIdBank = transactionIdBank;
                try
                {
                    // int.Parse accepts surrounding whitespace and a sign, so " 007 " gives 7;
                    // text such as "7.0", a value above int.MaxValue or a missing node (null)
                    // throws.
                    accountTransaction.transactionIdPerBookingDate = int.Parse(transactionIdPerBookingDate);
                }
                catch (Exception e)
                {
                    // A bad or missing per-day id becomes null and is only traced, not added to
                    // parseErrors, even though the node is read as Required.
                    accountTransaction.transactionIdPerBookingDate = null;
                    Trace.Write(e.Message + "\n", String.Format("Error trying to convert \"{0}\" to int", transactionIdPerBookingDate));
                }
            }
            return accountTransaction;
        }


        /// <summary>
        /// Each Details/Detail becomes one StatementDescriptionDetail built from its Type attribute
        /// and its Amount, Currency and Description children, all Required. Missing parts add
        /// errors but still produce an entry. With no Detail nodes the method returns null rather
        /// than an empty list, matching HandleAccountTransactions.
        /// </summary>
        private List<StatementDescriptionDetail> GetListStatementDescriptionDetails(XmlNode xmlNodeTransaction, XmlNamespaceManager xmlNamespaceManager, ref ParseErrors parseErrors)
        {
            List<StatementDescriptionDetail> listStatementDescriptionDetails = null;
            // The path is relative to the Transaction node, so only Detail elements under that
            // transaction's own Details child are found.
            XmlNodeList nodeListOfDetaill = xmlNodeTransaction.SelectNodes(XPath_NodeDetail, xmlNamespaceManager);
            foreach (XmlNode node in nodeListOfDetaill)
            {
                if (node != null)
                {
                    string detailType = XmlFunctions.GetSingleNodeAttributeText(
                        node, xmlNamespaceManager, null, Attribute_Type, XmlFunctions.NodeType.Required, ref parseErrors);
                    string amount = XmlFunctions.GetSingleNodeText(
                        node, xmlNamespaceManager, XPath_NodeAmount, XmlFunctions.NodeType.Required, ref parseErrors);
                    string currency = XmlFunctions.GetSingleNodeText(
                        node, xmlNamespaceManager, XPath_NodeCurrency, XmlFunctions.NodeType.Required, ref parseErrors);
                    string description = XmlFunctions.GetSingleNodeText(
                        node, xmlNamespaceManager, XPath_NodeDetail_Description, XmlFunctions.NodeType.Required, ref parseErrors);
                    StatementDescriptionDetail statementDescriptionDetail =
                        new StatementDescriptionDetail(detailType, amount, currency, description);

                    if (statementDescriptionDetail != null)
                    {
                        if (listStatementDescriptionDetails == null)
                        {
                            listStatementDescriptionDetails = new List<StatementDescriptionDetail>();
                        }
                        listStatementDescriptionDetails.Add(statementDescriptionDetail);
                    }

                }
            }

            return listStatementDescriptionDetails;
        }
    }
}
