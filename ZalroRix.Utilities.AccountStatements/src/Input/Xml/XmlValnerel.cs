/*
 * Turns one XML account-statement export into account information plus transaction lists and hands
 * them to a ListTransactionsAllAccounts collection. The export node is read once for the account
 * data and the data type, and each of its direct ArrayOfStmtRecord or ArrayOfTransaction children
 * is then parsed into AccountTransaction objects. Statement records pass their opening balance,
 * date and number down to the transactions, and each record's closing balance is put on the last
 * transaction afterwards. A ParseErrors collector is created per export node and passed by ref
 * through every read, so parse problems from all levels end up in one place.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SharedUtilities.Data.AccountInfos;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;
using System;
using System.Collections.Generic;
using System.Xml;

namespace ZalroRix.Utilities.AccountStatements.Input.Xml
{
    /// <summary>
    /// Base-class overrides supply the root XPath and a namespace manager, and
    /// HandleAllAccountStatements is the entry point for each matching export node; the private
    /// helpers below are called only from that path.
    /// </summary>
    internal class XmlValnerel : XmlBase
    {
        /// <summary>
        /// Unprefixed root element name; no namespace manager is supplied, so this and every other
        /// XPath here only matches elements that have no namespace.
        /// </summary>
        private const string XPath_Node_ListAccountStatements = "AccStmtExport";

        private const string Node_ArrayOfStmtRecord = "ArrayOfStmtRecord";
        private const string XPath_Node_StmtRecord = "StmtRecord";

        private const string Node_ArrayOfTransaction = "ArrayOfTransaction";
        private const string XPath_Node_Transaction = "Transaction";

        /// <summary>
        /// Relative to an ArrayOfStmtRecord node; any match means at least one transaction amount
        /// exists somewhere below it, which decides whether the array is parsed at all.
        /// </summary>
        private const string XPath_Node_AmountCheck = "StmtRecord/ArrayOfTransaction/Transaction/Amount";
        /// <summary>
        /// Absolute, document-wide path filled in with a transaction's AddFile value, for example
        /// "img1" gives "/AccStmtExport/SellazaPicture/Picture[Name='img1']".
        /// </summary>
        private const string XPath_Node_Picture = "/AccStmtExport/SellazaPicture/Picture[Name='{0}']";

        private const string XPath_NodeOpenBalance = "OpenBalance";
        private const string XPath_NodeCloseBalance = "CloseBalance";
        private const string XPath_NodeStmtData = "StmtDate";
        private const string XPath_NodeStmtNumber = "StmtNumber";
        private const string XPath_NodeBcNo = "BcNo";
        private const string XPath_NodeBranchBcNo = "BranchBcNo";
        private const string XPath_NodeAccNo = "AccNo";
        private const string XPath_NodeAccCurrency = "AccCurrency";
        private const string XPath_NodeValueDate = "ValueDate";
        private const string XPath_NodeTransDate = "TransDate";
        private const string XPath_NodeTransNumber = "TransNumber";
        private const string XPath_NodeAmount = "Amount";
        private const string XPath_NodeSign = "Sign";
        private const string XPath_NodeTransText = "TransText";
        private const string XPath_NodeAddText = "AddText";
        private const string XPath_NodeAddFile = "AddFile";
        private const string XPath_NodeName = "Name";
        private const string XPath_NodeImage = "Image";

        /// <summary>
        /// Number of trailing account-number characters inspected by SetCurrencyCHW.
        /// </summary>
        private const int LenRelevantPartAccountNumberWirBank = 4;

        /// <summary>
        /// Returns true only when the document is not null and the base lookup of export nodes
        /// gives a non-null list with at least one node; nothing is parsed here.
        /// </summary>
        public override bool IsAccountStatement(XmlDocument xmlDocument)
        {
            bool result = false;

            if (xmlDocument != null)
            {
                // Always null for this format, so the lookup runs with plain, unprefixed XPath.
                XmlNamespaceManager xmlNamespaceManager = GetXmlNamespaceManager(xmlDocument);
                XmlNodeList xmlNodeListAccountStatements = GetNodeListAccountStatements(xmlDocument, xmlNamespaceManager);
                if (xmlNodeListAccountStatements != null)
                {
                    // A list with zero nodes means the root element was not found, so the document
                    // is not of this format.
                    result = xmlNodeListAccountStatements.Count > 0;
                }
            }

            return result;
        }

        /// <summary>
        /// A null manager is accepted by SelectNodes as long as the XPath uses no prefixes, which
        /// holds for every path in this class.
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
        /// Parses one export node. A list is created only when something is added, and entries are
        /// appended if the caller passes an existing one. The single account info read up front is
        /// shared by every transaction list found under this node.
        /// </summary>
        protected override void HandleAllAccountStatements(
            ref XmlDocument xmlDocument,
            XmlNode xmlNodeAccStmtExport,
            XmlNamespaceManager xmlNamespaceManager,
            ref ListTransactionsAllAccounts listTransactionsAllAccounts)
        {
            // Fresh collector for this export node; all reads below, and each Add call, share it
            // by reference.
            ParseErrors parseErrors = new ParseErrors();

            string transactionType;
            // Reads account data and the SellazaDataType value; accountInfo is null only if the
            // export node itself is null.
            AccountInfo accountInfo = HandleAccountInfo(xmlNodeAccStmtExport, xmlNamespaceManager, out transactionType, ref parseErrors);

            // Only direct children are examined, in document order; children with other names are
            // ignored.
            foreach (XmlNode childeNode in xmlNodeAccStmtExport.ChildNodes)
            {
                if (childeNode.Name == Node_ArrayOfStmtRecord)
                {
                    List<AccountTransaction> listAccountTransactions = HandleAccountTransactions(
                        xmlDocument,
                        childeNode,
                        xmlNamespaceManager,
                        transactionType,
                        ref parseErrors);

                    // Unlike the direct ArrayOfTransaction branch, this Add also runs when
                    // HandleAccountTransactions returned null, for example when the array holds no
                    // Amount elements.
                    if (listTransactionsAllAccounts == null)
                    {
                        listTransactionsAllAccounts = new ListTransactionsAllAccounts();
                    }
                    listTransactionsAllAccounts.Add(accountInfo, listAccountTransactions, ref parseErrors);
                }
                else if (childeNode.Name == Node_ArrayOfTransaction)
                {
                    // Transactions placed directly under the export node have no statement record,
                    // so date, number and opening balance all start as null.
                    string statementDate = null;
                    string statementNumber = null;

                    string nextOpeningBalance = null;
                    List<AccountTransaction> listAccountTransactions = null;
                    HandleArrayOfTransaction(
                        xmlDocument,
                        childeNode,
                        xmlNamespaceManager,
                        ref listAccountTransactions,
                        ref nextOpeningBalance,
                        transactionType,
                        statementDate,
                        statementNumber,
                        ref parseErrors);

                    // Empty or missing transaction lists from this branch are not added, so they
                    // do not create an account entry.
                    if ((listAccountTransactions != null) && (listAccountTransactions.Count > 0))
                    {
                        if (listTransactionsAllAccounts == null)
                        {
                            listTransactionsAllAccounts = new ListTransactionsAllAccounts();
                        }
                        listTransactionsAllAccounts.Add(accountInfo, listAccountTransactions, ref parseErrors);
                    }
                }
            }

            // Runs only if nothing was added and the caller did not pass a list in, so the account
            // still shows up, with a null transaction list.
            if ((listTransactionsAllAccounts == null) && (accountInfo != null))
            {
                // empty report (only list of final booking accounts)
                listTransactionsAllAccounts = new ListTransactionsAllAccounts();
                listTransactionsAllAccounts.Add(accountInfo, null, ref parseErrors);
            }
        }

        /// <summary>
        /// Builds AccountInfo from the export node's child elements: clearing number, account
        /// number and currency. All other account and bank fields are set to null explicitly. The
        /// SellazaDataType text is returned through transactionType and stays null when the export
        /// node is null.
        /// </summary>
        private AccountInfo HandleAccountInfo(
            XmlNode xmlNodeAccStmtExport,
            XmlNamespaceManager xmlNamespaceManager,
            out string transactionType,
            ref ParseErrors parseErrors)
        {
            transactionType = null;

            AccountInfo accountInfo = null;

            if (xmlNodeAccStmtExport != null)
            {
                accountInfo = new AccountInfo();

                // some banks seem to provide reduced bank account numbers: take reduced bank account number
                string branchBcNo = XmlFunctions.GetSingleNodeText(xmlNodeAccStmtExport,
                    xmlNamespaceManager, XPath_NodeBranchBcNo, XmlFunctions.NodeType.Optional, ref parseErrors);
                // An empty or missing BranchBcNo falls back to BcNo; if both are empty,
                // ClearingNumber.Create receives that empty or null value.
                if (string.IsNullOrEmpty(branchBcNo))
                {
                    branchBcNo = XmlFunctions.GetSingleNodeText(xmlNodeAccStmtExport,
                        xmlNamespaceManager, XPath_NodeBcNo, XmlFunctions.NodeType.Optional, ref parseErrors);
                }
                string accountNumber = XmlFunctions.GetSingleNodeText(xmlNodeAccStmtExport,
                    xmlNamespaceManager, XPath_NodeAccNo, XmlFunctions.NodeType.Optional, ref parseErrors);
                string currency = XmlFunctions.GetSingleNodeText(xmlNodeAccStmtExport,
                    xmlNamespaceManager, XPath_NodeAccCurrency, XmlFunctions.NodeType.Optional, ref parseErrors);

                // The currency is changed only for this exact clearing-number string, and only
                // after the BranchBcNo/BcNo choice above.
                if (branchBcNo == "8391")
                {
                    // special handling for account with CHW-Bank
                    SetCurrencyCHW(ref currency, accountNumber);
                }

                // The clearing number and currency are taken from the value after the fallback and
                // the currency adjustment.
                accountInfo.clientAccountClearingNumber = ClearingNumber.Create(branchBcNo);
                accountInfo.clientAccountNumber = accountNumber;
                accountInfo.clientAccountIban = null;
                accountInfo.clientAccountCurrency = currency;
                accountInfo.clientAccountName = null;
                accountInfo.clientAccountHolder = null;
                accountInfo.clientBankName = null;
                accountInfo.clientBankAddress = null;
                accountInfo.clientBankSwiftAddress = null;

                // optional
                transactionType = XmlFunctions.GetSingleNodeText(xmlNodeAccStmtExport,
                    xmlNamespaceManager, "SellazaDataType", XmlFunctions.NodeType.Optional, ref parseErrors);
            }

            return accountInfo;
        }

        /// <summary>
        /// Changes currency from "CHF" to "CHW" when the account number ends in four digits whose
        /// value is 0, 3000–3199 or 5000–5199. For example, "12-3050" ends in "3050", which lies in
        /// the 3000–3199 range and gives "CHW". "00000" ends in "0000", which is 0 and also gives
        /// "CHW". "12-5200" and any other currency stay unchanged.
        /// </summary>
        private void SetCurrencyCHW(ref string currency, string accountNumber)
        {
            if (currency == "CHF")
            {
                // special handling for account with CHW-Bank

                string accountNumberReduced = null;
                // Account numbers shorter than four characters leave the currency unchanged.
                if ((accountNumber != null) && (accountNumber.Length >= LenRelevantPartAccountNumberWirBank))
                {
                    accountNumberReduced = accountNumber.Substring(accountNumber.Length - LenRelevantPartAccountNumberWirBank);
                }

                if ((accountNumberReduced != null)
                    && (accountNumberReduced.Length == LenRelevantPartAccountNumberWirBank)
                    && StringEx.IsNumeric(accountNumberReduced))
                {
                    int numberReduced = int.Parse(accountNumberReduced);
                    // Leading zeros are dropped by int.Parse, so "0000" and "0000"-style endings
                    // compare as 0.
                    if (numberReduced == 0 || ((numberReduced >= 3000) && (numberReduced <= 3199)) || ((numberReduced >= 5000) && (numberReduced <= 5199)))
                    {
                        //  bank statement for CHW bank account (only CHF can contain CHW)
                        currency = "CHW";
                    }
                }
            }
        }

        /// <summary>
        /// Parses every StmtRecord of one ArrayOfStmtRecord into a single list shared by all
        /// records, in document order. Returns null when there is no transaction amount at all or
        /// no record produced a transaction.
        /// </summary>
        private List<AccountTransaction> HandleAccountTransactions(
            XmlDocument xmlDocument,
            XmlNode xmlNodeArrayOfStmtRecord,
            XmlNamespaceManager xmlNamespaceManager,
            string transactionType,
            ref ParseErrors parseErrors)
        {
            List<AccountTransaction> listAccountTransactions = null;

            // If no Amount is found, the whole array is skipped, including the balances of records
            // that have no transactions.
            XmlNodeList xmlNodeListAmountCheck = xmlNodeArrayOfStmtRecord.SelectNodes(XPath_Node_AmountCheck, xmlNamespaceManager);
            if (xmlNodeListAmountCheck.Count > 0)
            {
                XmlNodeList xmlNodeListStmtRecord = xmlNodeArrayOfStmtRecord.SelectNodes(XPath_Node_StmtRecord, xmlNamespaceManager);
                if (xmlNodeListStmtRecord.Count > 0)
                {
                    // The opening and closing balances are trimmed before use; an empty closing
                    // balance is ignored below.
                    foreach (XmlNode xmlNodeStmtRecord in xmlNodeListStmtRecord)
                    {
                        // statement (contains transactions)
                        string openingBalance = XmlFunctions.GetSingleNodeText(xmlNodeStmtRecord,
                            xmlNamespaceManager, XPath_NodeOpenBalance, XmlFunctions.NodeType.MandatoryWith0, ref parseErrors);
                        string closingBalance = XmlFunctions.GetSingleNodeText(xmlNodeStmtRecord,
                            xmlNamespaceManager, XPath_NodeCloseBalance, XmlFunctions.NodeType.Optional, ref parseErrors);
                        string statementDate = XmlFunctions.GetSingleNodeText(xmlNodeStmtRecord,
                            xmlNamespaceManager, XPath_NodeStmtData, XmlFunctions.NodeType.Optional, ref parseErrors);
                        string statementNumber = XmlFunctions.GetSingleNodeText(xmlNodeStmtRecord,
                            xmlNamespaceManager, XPath_NodeStmtNumber, XmlFunctions.NodeType.Optional, ref parseErrors);
                        if (openingBalance != null)
                        {
                            openingBalance = openingBalance.Trim();
                        }
                        if (closingBalance != null)
                        {
                            closingBalance = closingBalance.Trim();
                        }

                        // Every ArrayOfTransaction child of the record adds to the same list.
                        // openingBalance is passed by ref and cleared after the first transaction,
                        // so only the record's first transaction gets it, even when it spans
                        // several arrays.
                        foreach (XmlNode xmlNodeArrayOfTransaction in xmlNodeStmtRecord.ChildNodes)
                        {
                            if (xmlNodeArrayOfTransaction.Name == Node_ArrayOfTransaction)
                            {
                                HandleArrayOfTransaction(
                                    xmlDocument,
                                    xmlNodeArrayOfTransaction,
                                    xmlNamespaceManager,
                                    ref listAccountTransactions,
                                    ref openingBalance,
                                    transactionType,
                                    statementDate,
                                    statementNumber,
                                    ref parseErrors);
                            }
                        }

                        // The list spans all records, so a record without transactions puts its
                        // closing balance on the last transaction of an earlier record.
                        if ((listAccountTransactions != null) && (listAccountTransactions.Count > 0))
                        {
                            if (!string.IsNullOrEmpty(closingBalance))
                            {
                                // transactions exist: add closing balance to last transaction
                                AccountTransaction accountTransaction = listAccountTransactions[listAccountTransactions.Count - 1];
                                // Assigned after HandleAccountTransaction has set closingBalance
                                // to null, so this value is kept.
                                Amount amount = new Amount(closingBalance);
                                accountTransaction.closingBalance = new Balance(amount, Balance.BalanceType.Closing, AccountTransaction.ValueSource.FromBank);
                            }
                        }
                    }
                }
            }

            return listAccountTransactions;
        }

        /// <summary>
        /// Appends one AccountTransaction per Transaction element, creating the list on first use.
        /// nextOpeningBalance is cleared as soon as one transaction is added, so an array with no
        /// transactions passes the balance on to the next array unchanged.
        /// </summary>
        private void HandleArrayOfTransaction(
            XmlDocument xmlDocument,
            XmlNode xmlNodeArrayOfTransaction,
            XmlNamespaceManager xmlNamespaceManager,
            ref List<AccountTransaction> listAccountTransactions,
            ref string nextOpeningBalance,
            string transactionType,
            string statementDate,
            string statementNumber,
            ref ParseErrors parseErrors)
        {
            // Relative path, so only direct Transaction children of this array are read.
            XmlNodeList xmlNodeListTransaction = xmlNodeArrayOfTransaction.SelectNodes(XPath_Node_Transaction, xmlNamespaceManager);
            foreach (XmlNode xmlNodeTransaction in xmlNodeListTransaction)
            {
                AccountTransaction accountTransaction = HandleAccountTransaction(
                    xmlDocument,
                    xmlNodeTransaction,
                    xmlNamespaceManager,
                    nextOpeningBalance,
                    transactionType,
                    statementDate,
                    statementNumber,
                    ref parseErrors);
                // HandleAccountTransaction returns null only for a null node, so in practice each
                // selected element adds one entry.
                if (accountTransaction != null)
                {
                    if (listAccountTransactions == null)
                    {
                        listAccountTransactions = new List<AccountTransaction>();
                    }
                    listAccountTransactions.Add(accountTransaction);

                    // opening balance only for first transaction
                    nextOpeningBalance = null;
                }
            }
        }

        /// <summary>
        /// Maps one Transaction element to an AccountTransaction. The transaction type comes from
        /// the export-level data type, and the opening balance is set only when the caller passes
        /// one. An AddFile reference is resolved against the whole document and loaded as a Base64
        /// picture.
        /// </summary>
        private AccountTransaction HandleAccountTransaction(
            XmlDocument xmlDocument,
            XmlNode xmlNodeTransaction,
            XmlNamespaceManager xmlNamespaceManager,
            string openingBalance,
            string transactionType,
            string statementDate,
            string statementNumber,
            ref ParseErrors parseErrors)
        {
            AccountTransaction accountTransaction = null;

            if (xmlNodeTransaction != null)
            {
                string valutaDate = XmlFunctions.GetSingleNodeText(xmlNodeTransaction,
                    xmlNamespaceManager, XPath_NodeValueDate, XmlFunctions.NodeType.MandatoryWith0, ref parseErrors);
                string bookingDate = XmlFunctions.GetSingleNodeText(xmlNodeTransaction,
                    xmlNamespaceManager, XPath_NodeTransDate, XmlFunctions.NodeType.Optional, ref parseErrors);
                string contentText = XmlFunctions.GetSingleNodeText(xmlNodeTransaction,
                    xmlNamespaceManager, XPath_NodeTransText, XmlFunctions.NodeType.Optional, ref parseErrors);
                string additionalText = XmlFunctions.GetSingleNodeText(xmlNodeTransaction,
                    xmlNamespaceManager, XPath_NodeAddText, XmlFunctions.NodeType.Optional, ref parseErrors);
                string addFile = XmlFunctions.GetSingleNodeText(xmlNodeTransaction,
                    xmlNamespaceManager, XPath_NodeAddFile, XmlFunctions.NodeType.Optional, ref parseErrors);
                string amount = XmlFunctions.GetSingleNodeText(xmlNodeTransaction,
                    xmlNamespaceManager, XPath_NodeAmount, XmlFunctions.NodeType.MandatoryWith0, ref parseErrors);
                string sign = XmlFunctions.GetSingleNodeText(xmlNodeTransaction,
                    xmlNamespaceManager, XPath_NodeSign, XmlFunctions.NodeType.MandatoryWith0, ref parseErrors);
                // Any other sign value keeps the amount as read. For example, amount "125.50" with
                // sign "D" becomes "-125.50".
                if (sign == "D")
                {
                    amount = "-" + amount;
                }
                string transactionNumber = XmlFunctions.GetSingleNodeText(xmlNodeTransaction,
                    xmlNamespaceManager, XPath_NodeTransNumber, XmlFunctions.NodeType.Optional, ref parseErrors);


                accountTransaction = new AccountTransaction();

                // A "SellazaDataType" other than "Booked" or "IntraDay", or a missing one, leaves the
                // transaction type at its default.
                if (transactionType == "Booked")
                {
                    accountTransaction.transactionType = AccountTransaction.TransactionType.Booked;
                }
                else if (transactionType == "IntraDay")
                {
                    if (string.IsNullOrEmpty(bookingDate))
                    {
                        // entry with value date but no booking date [MT-940 = subtype STS]
                        accountTransaction.transactionType = AccountTransaction.TransactionType.PreBooking;
                    }
                    else
                    {
                        // entry with value date and with booking date [MT-940 = subtype BTS]
                        accountTransaction.transactionType = AccountTransaction.TransactionType.IntraDay;
                    }
                }

                // The value date is always set, even when it was missing, while the booking and
                // statement dates are set only when their text is not empty.
                accountTransaction.valutaDate = new Date(valutaDate, AccountTransaction.ValueSource.FromBank);
                if (!string.IsNullOrEmpty(bookingDate))
                {
                    accountTransaction.bookingDate = new Date(bookingDate, AccountTransaction.ValueSource.FromBank);
                }
                accountTransaction.listStatementDescriptions = GetListStatementDescriptions(contentText, additionalText);
                accountTransaction.listStatementDescriptionDetails = null;
                accountTransaction.amount = new Amount(amount);
                accountTransaction.currency = null;
                // Filled only for the first transaction of a statement record, because the callers
                // clear the value after that one.
                if (!string.IsNullOrEmpty(openingBalance))
                {
                    Amount openingBalanceAmount = new Amount(openingBalance);
                    accountTransaction.openingBalance = new Balance(openingBalanceAmount, Balance.BalanceType.Closing, AccountTransaction.ValueSource.FromBank);
                }
                // The closing balance stays null here; HandleAccountTransactions sets it later on
                // the last transaction of the list.
                accountTransaction.closingBalance = null;
                if (!string.IsNullOrEmpty(statementDate))
                {
                    accountTransaction.statementDate = new Date(statementDate, AccountTransaction.ValueSource.FromBank);
                }
                // The statement number and bank transaction number are stored as raw text,
                // possibly null.
                accountTransaction.statementNumber = statementNumber;
                accountTransaction.transactionIdBank = transactionNumber;
                accountTransaction.transactionIdPerBookingDate = null;

                if (!string.IsNullOrEmpty(addFile))
                {
                    // optional picture
                    string xPathNodePicture = string.Format(XPath_Node_Picture, addFile);
                    // Searched with no namespace manager across the whole document, not just below
                    // the transaction.
                    XmlNodeList xmlNodeListPicture = xmlDocument.SelectNodes(xPathNodePicture);
                    // Exactly one matching Picture is required; zero or several matches both lead
                    // to the error branch and leave picture unset.
                    if ((xmlNodeListPicture != null) && (xmlNodeListPicture.Count == 1))
                    {
                        XmlNode xmlNodePicture = xmlNodeListPicture[0];
                        string pictureName = XmlFunctions.GetSingleNodeText(xmlNodePicture,
                            xmlNamespaceManager, XPath_NodeName, XmlFunctions.NodeType.MandatoryWith0, ref parseErrors);

                        string pictureBase64 = XmlFunctions.GetSingleNodeText(xmlNodePicture,
                            xmlNamespaceManager, XPath_NodeImage, XmlFunctions.NodeType.MandatoryWith0, ref parseErrors);
                        // Image text that is not valid Base64 makes Convert.FromBase64String throw
                        // a FormatException, which is not caught here.
                        byte[] pictureBytes = Convert.FromBase64String(pictureBase64);

                        // currently no information available about pictureType (0,1,G)
                        accountTransaction.picture = new Picture(pictureName, null, pictureBytes);
                    }
                    else
                    {
                        // recommended is to avoid missing pictures: therefore increased from warning to error
                        parseErrors.Add(ParseError.ErrorLevel.Error, null, null, Resource1.XmlError,
                            string.Format("File \"{0}\" does not exist.", addFile));
                    }
                }
            }

            return accountTransaction;
        }

        /// <summary>
        /// Joins the transaction text lines and then the additional text lines into one list. For
        /// example, "Payment\nRef 1" and "Note" give ["Payment", "Ref 1", "Note"]. Returns null
        /// when both are empty.
        /// </summary>
        private List<string> GetListStatementDescriptions(string transactionText, string additionalText)
        {
            List<string> listLinesTransactionText = GetListText(transactionText);
            List<string> listLinesAdditionalText = GetListText(additionalText);

            // When the transaction text has no lines, the additional-text list itself is returned
            // instead of being copied.
            if ((listLinesAdditionalText != null) && (listLinesAdditionalText.Count > 0))
            {
                if ((listLinesTransactionText != null) && (listLinesTransactionText.Count > 0))
                {
                    listLinesTransactionText.AddRange(listLinesAdditionalText);
                }
                else
                {
                    listLinesTransactionText = listLinesAdditionalText;
                }
            }

            return listLinesTransactionText;
        }

        /// <summary>
        /// Splits text into its non-empty lines and returns null for null input or text that is
        /// empty after trimming.
        /// </summary>
        private List<string> GetListText(string textLines)
        {
            List<string> listLinesText = null;

            if (textLines != null)
            {
                // Trimming first removes leading and trailing blank lines before the text is
                // split.
                textLines = textLines.Trim();
                StringEx.NormalizeLineBreaks(ref textLines);
                // RemoveEmptyEntries drops blank lines, so "A\n\nB" gives ["A", "B"]; lines
                // holding only spaces are kept, because lines are not trimmed individually.
                string[] listLines = textLines.Split(new char[] { '\n' }, StringSplitOptions.RemoveEmptyEntries);
                if ((listLines != null) && (listLines.Length > 0))
                {
                    listLinesText = new List<string>();
                    foreach (string line in listLines)
                    {
                        if (!string.IsNullOrEmpty(line))
                        {
                            listLinesText.Add(line);
                        }
                    }
                }
            }

            return listLinesText;
        }
    }
}
