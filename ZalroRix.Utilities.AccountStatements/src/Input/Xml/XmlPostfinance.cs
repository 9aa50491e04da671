/*
 * Turns one kind of XML bank document, rooted at an IC element, into account details and
 * transactions, and attaches images found in a list of tar.gz archive entries supplied at
 * construction. HandleAllAccountStatements receives one KONAUS node and walks its children in
 * document order. SG2 and SG3 fill a shared AccountInfo. An SG4 group either sets the opening
 * balance (type LST) or yields transactions (types LNE or LNS) through HandleAccountStatements.
 * Because the opening balance is carried by reference and cleared after the first transaction, an
 * LST group must come before the LNE/LNS group it belongs to. The GetXmlInfos methods separately
 * load raw XML text and read only header dates and an account number.
 */
using static ZalroRix.Shared.Compression.Targz;
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SharedUtilities.Data.AccountInfos;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace ZalroRix.Utilities.AccountStatements.Input.Xml
{
    /// <summary>
    /// The XPath constants fall into two groups: absolute paths from the document root and paths
    /// relative to an SG2 to SG6 node. Any step with the PF prefix only resolves through the
    /// namespace manager built by GetXmlNamespaceManager.
    /// </summary>
    internal class XmlPostfinance : XmlBase
    {
        /// <summary>
        /// Archive entries searched by FindPicture. When this is null or empty, no picture is ever
        /// found.
        /// </summary>
        private List<TargzFile> listTargzFile = null;

        /// <summary>
        /// Prefix that GetXmlNamespaceManager binds for the document and that the PF: steps in the
        /// paths below rely on.
        /// </summary>
        const string NamespacePrefixPf = "PF";

        const string Node_Root = "IC";

        const string XPath_Node_Root = "/" + Node_Root;

        /// <summary>
        /// The three KONAUS date paths differ only in the D_2005 Value qualifier. Each selects the
        /// D_2380 text of the matching C507 element.
        /// </summary>
        const string XPath_NodeStartDate = XPath_Node_Root + "/KONAUS/DTM/C507[D_2005/@Value='194']/D_2380";
        const string XPath_NodeEndDate = XPath_Node_Root + "/KONAUS/DTM/C507[D_2005/@Value='206']/D_2380";
        const string XPath_NodeAccountStatementsCreationDate = XPath_Node_Root + "/KONAUS/DTM/C507[D_2005/@Value='202']/D_2380";

        /// <summary>
        /// Same pattern as the KONAUS dates, applied under the AVIS element instead.
        /// </summary>
        const string XPath_NodeConfirmationCreationDate = XPath_Node_Root + "/AVIS/DTM/C507[D_2005/@Value='202']/D_2380";
        const string XPath_NodeConfirmationDueDate = XPath_Node_Root + "/AVIS/DTM/C507[D_2005/@Value='193']/D_2380";
        /// <summary>
        /// Selects the D_1154 text of the C506 element whose D_1153 Value attribute is 'ADE'.
        /// </summary>
        const string XPath_NodeConfirmationAccountNumber = XPath_Node_Root + "/AVIS/SG1/RFF/C506[D_1153/@Value='ADE']/D_1154";

        const string XPath_Node_Konaus = XPath_Node_Root + "/KONAUS";

        const string Node_AccountInfoSg2 = "SG2";
        const string XPath_NodeAccountInfoSg2_AccountIban = "FII/C078/D_3192";
        const string XPath_NodeAccountInfoSg2_AccountNumber = "FII/C078/D_3194";
        /// <summary>
        /// The currency is taken from the Value attribute of D_6345 rather than from its inner
        /// text, as HandleAccountInfoSg2 shows.
        /// </summary>
        const string XPath_NodeAccountInfoSg2_AccountCurrency = "FII/C078/D_6345";
        const string XPath_NodeAccountInfoSg2_AccountName = "FII/" + NamespacePrefixPf + ":D_5388";
        const string XPath_NodeAccountInfoSg2_BankSwiftAddress = "FII/C078/D_3193";

        const string Node_AccountInfoSg3 = "SG3";
        /// <summary>
        /// Only the Value attribute is read, and HandleAccountInfoSg3 compares it to "HQ".
        /// </summary>
        const string XPath_NodeAccountInfoSg3_AddressType = "NAD/D_3035";
        const string XPath_NodeAccountInfoSg3_AccountHolder = "NAD/C058/D_3124";

        const string Node_AccountStatementsSg4 = "SG4";
        /// <summary>
        /// The Value attribute found here decides how HandleAccountStatementsSg4 treats the group:
        /// LNE and LNS give transactions, LST gives the opening balance, and any other value is
        /// skipped silently.
        /// </summary>
        const string XPath_NodeAccountStatementsSg4_StatementType = "LIN/" + NamespacePrefixPf + ":D_0805";
        const string XPath_NodeAccountStatementsSg4_GroupDescription = "VALNEREL/C108/D_4440";

        const string XPath_NodeAccountStatementsSg5 = "SG5";
        const string XPath_NodeAccountStatementsSg6 = "SG6";

        /// <summary>
        /// These paths are evaluated against both SG5 and SG6 nodes. The type and the value are
        /// read in separate queries against the same parent.
        /// </summary>
        const string XPath_NodeAccountStatementsSg5_6_DateType = "DTM/C507/D_2005";
        const string XPath_NodeAccountStatementsSg5_6_Date = "DTM/C507/D_2380";

        const string XPath_NodeAccountStatementsSg5_6_AmountType = "MOA/C516/D_5025";
        const string XPath_NodeAccountStatementsSg5_6_Amount = "MOA/C516/D_5004";
        /// <summary>
        /// The explicit sign is used only for amount types other than 210 and 211, as GetAmount
        /// shows.
        /// </summary>
        const string XPath_NodeAccountStatementsSg5_6_AmountSign = "MOA/" + NamespacePrefixPf + ":D_5003";

        const string XPath_NodeAccountStatementsSg6_StatementDescription = "VALNEREL/C108/D_4440";
        /// <summary>
        /// Selects the reference text whose D_1153 qualifier has the Value 'ZZZ'. FindPicture then
        /// looks this text up among the archive entries.
        /// </summary>
        const string XPath_NodeAccountStatementsSg6_ImageReference = "RFF/C506[D_1153/@Value='ZZZ']/D_1154";

        /// <summary>
        /// This path is relative to a KONAUS node and compares Value with an unquoted number. XPath
        /// 1.0 converts the attribute to a number for that comparison, so '194' matches.
        /// </summary>
        const string XPath_StatementDate = "DTM/C507[D_2005/@Value=194]/D_2380";

        /// <summary>
        /// Name of the attribute that holds coded values such as currencies, types and signs.
        /// </summary>
        const string Attribute_Value = "Value";

        /// <summary>
        /// Only the reference to the list is stored, so later changes to the caller's list are seen
        /// by FindPicture.
        /// </summary>
        internal XmlPostfinance(List<TargzFile> listTargzFile)
        {
            this.listTargzFile = listTargzFile;
        }

        /// <summary>
        /// Returns false for a null document or when the base lookup returns null. Otherwise it
        /// returns true only if at least one node matched.
        /// </summary>
        public override bool IsAccountStatement(XmlDocument xmlDocument)
        {
            bool result = false;
            if (xmlDocument != null)
            {
                XmlNamespaceManager xmlNamespaceManager = this.GetXmlNamespaceManager(xmlDocument);
                XmlNodeList xmlNodeListAccountStatements = this.GetNodeListAccountStatements(xmlDocument, xmlNamespaceManager);
                if (xmlNodeListAccountStatements != null)
                {
                    result = xmlNodeListAccountStatements.Count > 0;
                }
            }
            return result;
        }

        /// <summary>
        /// Each out value stays null when TryLoadXml yields null, when its node is missing, or when
        /// the node's text is not exactly eight characters long.
        /// </summary>
        public void GetXmlInfosAccountStatements(string xmlFileContent, out DateTime? startDate, out DateTime? endDate, out DateTime? creationDate)
        {
            startDate = null;
            endDate = null;
            creationDate = null;
            XmlDocument xmlDocument = XmlFunctions.TryLoadXml(xmlFileContent);
            if (xmlDocument != null)
            {
                XmlNamespaceManager xmlNamespaceManager = this.GetXmlNamespaceManager(xmlDocument);
                startDate = this.GetDateTime(xmlDocument, xmlNamespaceManager, XPath_NodeStartDate);
                endDate = this.GetDateTime(xmlDocument, xmlNamespaceManager, XPath_NodeEndDate);
                creationDate = this.GetDateTime(xmlDocument, xmlNamespaceManager, XPath_NodeAccountStatementsCreationDate);
            }
            return;
        }

        /// <summary>
        /// The dates follow the same rules as in GetXmlInfosAccountStatements. The account number
        /// is the raw inner text of the first match and stays null only when no node matches.
        /// </summary>
        public void GetXmlInfosConfirmation(string xmlFileContent, out DateTime? creationDate, out DateTime? dueDate, out string accountNumber)
        {
            creationDate = null;
            dueDate = null;
            accountNumber = null;
            XmlDocument xmlDocument = XmlFunctions.TryLoadXml(xmlFileContent);
            if (xmlDocument != null)
            {
                XmlNamespaceManager xmlNamespaceManager = this.GetXmlNamespaceManager(xmlDocument);
                creationDate = this.GetDateTime(xmlDocument, xmlNamespaceManager, XPath_NodeConfirmationCreationDate);
                dueDate = this.GetDateTime(xmlDocument, xmlNamespaceManager, XPath_NodeConfirmationDueDate);
                XmlNode xmlNodeAccountNumber = xmlDocument.SelectSingleNode(XPath_NodeConfirmationAccountNumber, xmlNamespaceManager);
                if (xmlNodeAccountNumber != null)
                {
                    accountNumber = xmlNodeAccountNumber.InnerText;
                }
            }
            return;
        }

        /// <summary>
        /// Only the first matching node counts. Text of any length other than 8 gives null; for
        /// example, "2401" is never passed to Date.
        /// </summary>
        private DateTime? GetDateTime(XmlDocument xmlDocument, XmlNamespaceManager xmlNamespaceManager, string xPath)
        {
            DateTime? result = null;
            XmlNode xmlNodeDate = xmlDocument.SelectSingleNode(xPath, xmlNamespaceManager);
            if (xmlNodeDate != null)
            {
                string dateString = xmlNodeDate.InnerText;
                if (!string.IsNullOrEmpty(dateString) && dateString.Length == 8)
                {
                    result = new Date(dateString).date;
                }
            }
            return result;
        }

        /// <summary>
        /// The manager starts as null and is passed by ref to XmlFunctions.AddNameSpace, together
        /// with the root name and the PF prefix.
        /// </summary>
        protected override XmlNamespaceManager GetXmlNamespaceManager(XmlDocument xmlDocument)
        {
            XmlNamespaceManager xmlNamespaceManager = null;
            XmlFunctions.AddNameSpace(Node_Root, NamespacePrefixPf, xmlDocument, ref xmlNamespaceManager);
            return xmlNamespaceManager;
        }

        /// <summary>
        /// Supplies the absolute KONAUS path to the base class as the path for account-statement
        /// nodes.
        /// </summary>
        protected override string GetXPathNodeListAccountStatements()
        {
            return XPath_Node_Konaus;
        }

        /// <summary>
        /// A fresh ParseErrors per call keeps the errors of each KONAUS node with that account's
        /// entry in listTransactionsAllAccounts.
        /// </summary>
        protected override void HandleAllAccountStatements(ref XmlDocument xmlDocument, XmlNode xmlNodeKonaus, XmlNamespaceManager xmlNamespaceManager, ref ListTransactionsAllAccounts listTransactionsAllAccounts)
        {
            ParseErrors parseErrors = new ParseErrors();
            AccountInfo accountInfo = null;
            List<AccountTransaction> listAccountTransactions = null;
            Balance openingBalance = null;

            // Read once, so every transaction of this KONAUS gets the same statement date.
            string statementDate = this.GetStatementDate(xmlNodeKonaus, xmlNamespaceManager);

            // Children with names other than SG2, SG3 or SG4 are ignored. openingBalance and
            // listAccountTransactions persist across iterations, so several SG4 groups add to one
            // list.
            foreach (XmlNode xmlNodeItem in xmlNodeKonaus.ChildNodes)
            {
                if (xmlNodeItem.Name == Node_AccountInfoSg2)
                {
                    this.HandleAccountInfoSg2(xmlNodeItem, xmlNamespaceManager, ref accountInfo, ref parseErrors);
                }
                else if (xmlNodeItem.Name == Node_AccountInfoSg3)
                {
                    this.HandleAccountInfoSg3(xmlNodeItem, xmlNamespaceManager, ref accountInfo, ref parseErrors);
                }
                else if (xmlNodeItem.Name == Node_AccountStatementsSg4)
                {
                    this.HandleAccountStatementsSg4(xmlNodeItem, xmlNamespaceManager, ref listAccountTransactions, ref openingBalance, statementDate, ref parseErrors);
                }
            }

            // The result list is created lazily. accountInfo or listAccountTransactions are passed
            // as null when the matching groups were absent.
            if (listTransactionsAllAccounts == null)
            {
                listTransactionsAllAccounts = new ListTransactionsAllAccounts();
            }
            listTransactionsAllAccounts.Add(accountInfo, listAccountTransactions, ref parseErrors);
        }

        /// <summary>
        /// Returns null unless exactly one node matches. With zero or two matches, no transaction
        /// gets a statement date.
        /// </summary>
        private string GetStatementDate(XmlNode xmlNodeKonaus, XmlNamespaceManager xmlNamespaceManager)
        {
            string statementDate = null;
            XmlNodeList xmlNodeListDate = xmlNodeKonaus.SelectNodes(XPath_StatementDate, xmlNamespaceManager);
            if (xmlNodeListDate.Count == 1)
            {
                statementDate = xmlNodeListDate[0].InnerText;
            }
            return statementDate;
        }

        /// <summary>
        /// A later SG2 overwrites the fields set by an earlier one. Each read is flagged Mandatory
        /// and reports into parseErrors.
        /// </summary>
        private void HandleAccountInfoSg2(XmlNode xmlNodeSg2, XmlNamespaceManager xmlNamespaceManager, ref AccountInfo accountInfo, ref ParseErrors parseErrors)
        {
            if (accountInfo == null)
            {
                accountInfo = new AccountInfo();
            }

            string accountIban = XmlFunctions.GetSingleNodeText(xmlNodeSg2, xmlNamespaceManager, XPath_NodeAccountInfoSg2_AccountIban, XmlFunctions.NodeType.Mandatory, ref parseErrors);
            // Iban.Create also fills clientAccountClearingNumber through the ref argument.
            accountInfo.clientAccountIban = Iban.Create(accountIban, ref accountInfo.clientAccountClearingNumber);
            accountInfo.clientAccountNumber = XmlFunctions.GetSingleNodeText(xmlNodeSg2, xmlNamespaceManager, XPath_NodeAccountInfoSg2_AccountNumber, XmlFunctions.NodeType.Mandatory, ref parseErrors);
            accountInfo.clientAccountCurrency = XmlFunctions.GetSingleNodeAttributeText(xmlNodeSg2, xmlNamespaceManager, XPath_NodeAccountInfoSg2_AccountCurrency, Attribute_Value, XmlFunctions.NodeType.Mandatory, ref parseErrors);
            accountInfo.clientAccountName = XmlFunctions.GetSingleNodeText(xmlNodeSg2, xmlNamespaceManager, XPath_NodeAccountInfoSg2_AccountName, XmlFunctions.NodeType.Mandatory, ref parseErrors);
            accountInfo.clientBankSwiftAddress = XmlFunctions.GetSingleNodeText(xmlNodeSg2, xmlNamespaceManager, XPath_NodeAccountInfoSg2_BankSwiftAddress, XmlFunctions.NodeType.Mandatory, ref parseErrors);
        }

        /// <summary>
        /// Even an SG3 group without the HQ address type creates an AccountInfo. However, only HQ
        /// groups set the holder, and a later HQ group overwrites an earlier one.
        /// </summary>
        private void HandleAccountInfoSg3(XmlNode xmlNodeSg3, XmlNamespaceManager xmlNamespaceManager, ref AccountInfo accountInfo, ref ParseErrors parseErrors)
        {
            if (accountInfo == null)
            {
                accountInfo = new AccountInfo();
            }

            bool processingByBank = (XmlFunctions.GetSingleNodeAttributeText(xmlNodeSg3, xmlNamespaceManager, XPath_NodeAccountInfoSg3_AddressType, Attribute_Value, XmlFunctions.NodeType.Optional, ref parseErrors) == "HQ");
            if (processingByBank)
            {
                accountInfo.clientAccountHolder = XmlFunctions.GetSingleNodeText(xmlNodeSg3, xmlNamespaceManager, XPath_NodeAccountInfoSg3_AccountHolder, XmlFunctions.NodeType.Optional, ref parseErrors);
            }
        }

        /// <summary>
        /// Missing SG5 or SG6 children are recorded as errors naming the missing path, and no
        /// transaction is produced for that group.
        /// </summary>
        private void HandleAccountStatementsSg4(XmlNode xmlNodeSg4, XmlNamespaceManager xmlNamespaceManager, ref List<AccountTransaction> listAccountTransactions, ref Balance openingBalance, string statementDate, ref ParseErrors parseErrors)
        {
            string statementType = XmlFunctions.GetSingleNodeAttributeText(xmlNodeSg4, xmlNamespaceManager, XPath_NodeAccountStatementsSg4_StatementType, Attribute_Value, XmlFunctions.NodeType.Optional, ref parseErrors);
            // LNE and LNS groups need one SG5 node, for the booking date and closing balance, and
            // at least one SG6 node, one per transaction.
            if ((statementType == "LNE") || (statementType == "LNS"))
            {
                XmlNode xmlNodeSg5 = xmlNodeSg4.SelectSingleNode(XPath_NodeAccountStatementsSg5, xmlNamespaceManager);
                if (xmlNodeSg5 != null)
                {
                    XmlNodeList xmlNodeListSg6 = xmlNodeSg4.SelectNodes(XPath_NodeAccountStatementsSg6, xmlNamespaceManager);
                    if (xmlNodeListSg6 != null && xmlNodeListSg6.Count > 0)
                    {
                        this.HandleAccountStatements(xmlNodeSg4, xmlNodeSg5, xmlNodeListSg6, xmlNamespaceManager, ref listAccountTransactions, ref openingBalance, statementDate, ref parseErrors);
                    }
                    else
                    {
                        parseErrors.Add(ParseError.ErrorLevel.Error, null, null, Resource1.XmlError, string.Format(Resource1.XmlErrorMissingAttribute, xmlNodeSg4.Name, xmlNodeSg4.OuterXml, XPath_NodeAccountStatementsSg6));
                    }
                }
                else
                {
                    parseErrors.Add(ParseError.ErrorLevel.Error, null, null, Resource1.XmlError, string.Format(Resource1.XmlErrorMissingAttribute, xmlNodeSg4.Name, xmlNodeSg4.OuterXml, XPath_NodeAccountStatementsSg5));
                }
            }
            else if (statementType == "LST")
            {
                // An LST group replaces any previous opening balance with the SG5 amount, but only
                // if that amount's type is 315.
                XmlNode xmlNodeSg5 = xmlNodeSg4.SelectSingleNode(XPath_NodeAccountStatementsSg5, xmlNamespaceManager);
                if (xmlNodeSg5 != null)
                {
                    List<string> listExpectedAmountTypes = new List<string>();
                    listExpectedAmountTypes.Add("315");     // 315 = Opening Balance
                    openingBalance = this.GetBalance(xmlNodeSg5, listExpectedAmountTypes, xmlNamespaceManager, ref parseErrors);
                    // GetAmount also returns null when the amount text or type is empty, so this
                    // records an error in that case too.
                    if (openingBalance == null)
                    {
                        parseErrors.Add(ParseError.ErrorLevel.Error, null, null, Resource1.XmlError, string.Format(Resource1.XmlErrorMissingAttribute, xmlNodeSg4.Name, xmlNodeSg4.OuterXml, XPath_NodeAccountStatementsSg5_6_Amount));
                    }
                }
                else
                {
                    parseErrors.Add(ParseError.ErrorLevel.Error, null, null, Resource1.XmlError, string.Format(Resource1.XmlErrorMissingAttribute, xmlNodeSg4.Name, xmlNodeSg4.OuterXml, XPath_NodeAccountStatementsSg5));
                }
            }
        }

        /// <summary>
        /// Each SG6 node becomes one transaction. The booking date and closing balance from SG5 are
        /// shared by all of them, and only the first transaction receives the opening balance.
        /// </summary>
        private void HandleAccountStatements(XmlNode xmlNodeSg4, XmlNode xmlNodeSg5, XmlNodeList xmlNodeListSg6, XmlNamespaceManager xmlNamespaceManager, ref List<AccountTransaction> listAccountTransactions, ref Balance openingBalance, string statementDate, ref ParseErrors parseErrors)
        {
            Date bookingDate = null;
            // The booking date is taken only when SG5's date type is 202. Any other type leaves it
            // null.
            string date = XmlFunctions.GetSingleNodeText(xmlNodeSg5, xmlNamespaceManager, XPath_NodeAccountStatementsSg5_6_Date, XmlFunctions.NodeType.Optional, ref parseErrors);
            if (!string.IsNullOrEmpty(date))
            {
                string dateType = XmlFunctions.GetSingleNodeAttributeText(xmlNodeSg5, xmlNamespaceManager, XPath_NodeAccountStatementsSg5_6_DateType, Attribute_Value, XmlFunctions.NodeType.Optional, ref parseErrors);
                if (dateType == "202")      // 202 = Run Date
                {
                    bookingDate = new Date(date, AccountTransaction.ValueSource.ValueEstablished);
                }
            }

            // The closing balance is null when the SG5 amount type is neither 15 nor 343. In that
            // case GetAmount records an error and every transaction of the group has no closing
            // balance.
            List<string> listExpectedAmountTypes = new List<string>();
            listExpectedAmountTypes.Add("15");      // 15 = Credit balance
            listExpectedAmountTypes.Add("343");     // 343 = Closing Balance
            Balance closingBalance = this.GetBalance(xmlNodeSg5, listExpectedAmountTypes, xmlNamespaceManager, ref parseErrors);

            // After each transaction the ref openingBalance is set to null. This also clears the
            // caller's variable, so later LNE/LNS groups get no opening balance unless another LST
            // group comes first.
            foreach (XmlNode xmlNodeItem in xmlNodeListSg6)
            {
                AccountTransaction accountTransaction = new AccountTransaction();

                accountTransaction.bookingDate = bookingDate;
                accountTransaction.openingBalance = openingBalance;
                accountTransaction.closingBalance = closingBalance;

                // A new Date is built for each transaction instead of sharing one instance.
                if (!string.IsNullOrEmpty(statementDate))
                {
                    accountTransaction.statementDate = new Date(statementDate, AccountTransaction.ValueSource.ValueEstablished);
                }

                // If the SG6 date exists but its type is not 209, valutaDate stays null. Only an
                // empty or missing date falls back to the booking date.
                date = XmlFunctions.GetSingleNodeText(xmlNodeItem, xmlNamespaceManager, XPath_NodeAccountStatementsSg5_6_Date, XmlFunctions.NodeType.Mandatory, ref parseErrors);
                if (!string.IsNullOrEmpty(date))
                {
                    string dateType = XmlFunctions.GetSingleNodeAttributeText(xmlNodeItem, xmlNamespaceManager, XPath_NodeAccountStatementsSg5_6_DateType, Attribute_Value, XmlFunctions.NodeType.Optional, ref parseErrors);
                    if (dateType == "209")  // 209 = Valuta Date
                    {
                        accountTransaction.valutaDate = new Date(date, AccountTransaction.ValueSource.ValueEstablished);
                    }
                }
                else if (bookingDate != null)
                {
                    // The fallback rebuilds the date from bookingDate's text and marks it as
                    // ValueInsteadOf rather than established.
                    accountTransaction.valutaDate = new Date(bookingDate.ToString(), AccountTransaction.ValueSource.ValueInsteadOf);
                }

                // Only credit (210) and debit (211) types are accepted here, and GetAmount negates
                // debits.
                listExpectedAmountTypes = new List<string>();
                listExpectedAmountTypes.Add("210");     // 210 = Credit amount
                listExpectedAmountTypes.Add("211");     // 211 = Debit amount
                accountTransaction.amount = this.GetAmount(xmlNodeItem, listExpectedAmountTypes, xmlNamespaceManager, ref parseErrors);
                // Group descriptions go before the item's own descriptions, but only when the item
                // has some. For example, group ["A"] with item ["B","C"] gives ["A","B","C"],
                // while an item with none keeps a null list.
                accountTransaction.listStatementDescriptions = XmlFunctions.GetNodesText(xmlNodeItem, xmlNamespaceManager, XPath_NodeAccountStatementsSg6_StatementDescription, XmlFunctions.NodeType.Optional, ref parseErrors);
                if (accountTransaction.listStatementDescriptions != null)
                {
                    List<string> listStatementGroupDescriptions = XmlFunctions.GetNodesText(xmlNodeSg4, xmlNamespaceManager, XPath_NodeAccountStatementsSg4_GroupDescription, XmlFunctions.NodeType.Mandatory, ref parseErrors);
                    if (listStatementGroupDescriptions != null)
                    {
                        listStatementGroupDescriptions.AddRange(accountTransaction.listStatementDescriptions);
                        accountTransaction.listStatementDescriptions = listStatementGroupDescriptions;
                    }
                }
                // A missing archive entry records an error, but the transaction is still added
                // without a picture.
                string pictureReference = XmlFunctions.GetSingleNodeText(xmlNodeItem, xmlNamespaceManager, XPath_NodeAccountStatementsSg6_ImageReference, XmlFunctions.NodeType.Mandatory, ref parseErrors);
                if (!string.IsNullOrEmpty(pictureReference))
                {
                    accountTransaction.picture = this.FindPicture(pictureReference);
                    if (accountTransaction.picture == null)
                    {
                        parseErrors.Add(ParseError.ErrorLevel.Error, null, null, Resource1.XmlError, string.Format("Referenced picture \"{0}\" not found.", pictureReference));
                    }
                }

                if (accountTransaction != null)
                {
                    if (listAccountTransactions == null)
                    {
                        listAccountTransactions = new List<AccountTransaction>();
                    }
                    listAccountTransactions.Add(accountTransaction);
                }

                // Only store the opening balance in the first transaction and not in the others
                openingBalance = null;
            }
        }

        /// <summary>
        /// Compares names in lower case. The first pass matches full archive names, and a second
        /// pass compares against archive names stripped of their extension. For example, reference
        /// "Img1" misses "img1.tif" in the first pass but matches it in the second.
        /// </summary>
        private Picture FindPicture(string pictureReference, bool ignoreFileExtension = false)
        {
            Picture picture = null;
            string pictureReferenceLower = pictureReference.ToLower();
            if (listTargzFile != null && listTargzFile.Count > 0)
            {
                foreach (TargzFile targzFile in listTargzFile)
                {
                    string imageName = targzFile.targzFileInfo.fileName;
                    if (ignoreFileExtension)
                    {
                        // Only the archive name loses its extension, not the reference. So a
                        // reference "img1.tif" matches only in the first pass.
                        imageName = Path.GetFileNameWithoutExtension(imageName);
                    }
                    imageName = imageName.ToLower();
                    if (pictureReferenceLower == imageName)
                    {
                        // MemoryStream.ToArray copies the whole stream content regardless of its
                        // current position. The picture keeps the entry's original, not
                        // lowercased, file name.
                        byte[] pictureByte = targzFile.memoryStreamFile.ToArray();
                        picture = new Picture(targzFile.targzFileInfo.fileName, null, pictureByte);
                        break;
                    }
                }
                // The recursive call passes true, so there is at most one retry. It runs only when
                // the list is non-empty.
                if (picture == null && !ignoreFileExtension)
                {
                    // Try again now ignoring the file extension because the name in the XML often has no file extension and the name in the actualy targz archive has a file extension
                    picture = this.FindPicture(pictureReference, true);
                }
            }
            return picture;
        }

        /// <summary>
        /// Any amount found becomes an established ForwardBalance. A null amount gives a null
        /// balance.
        /// </summary>
        private Balance GetBalance(XmlNode xmlNodeParent, List<string> listExpectedAmountTypes, XmlNamespaceManager xmlNamespaceManager, ref ParseErrors parseErrors)
        {
            Balance balance = null;
            Amount amount = this.GetAmount(xmlNodeParent, listExpectedAmountTypes, xmlNamespaceManager, ref parseErrors);
            if (amount != null)
            {
                balance = new Balance();
                balance.balance = amount;
                balance.balanceType = Balance.BalanceType.ForwardBalance;
                balance.balanceSource = AccountTransaction.ValueSource.ValueEstablished;
            }
            return balance;
        }

        /// <summary>
        /// Returns null silently when the amount text or type is empty. It records an error and
        /// returns null when the type is not expected or the sign is invalid.
        /// </summary>
        private Amount GetAmount(XmlNode xmlNodeParent, List<string> listExpectedAmountTypes, XmlNamespaceManager xmlNamespaceManager, ref ParseErrors parseErrors)
        {
            Amount amount = null;
            string amountText = XmlFunctions.GetSingleNodeText(xmlNodeParent, xmlNamespaceManager, XPath_NodeAccountStatementsSg5_6_Amount, XmlFunctions.NodeType.Optional, ref parseErrors);
            if (!string.IsNullOrEmpty(amountText))
            {
                string amountType = XmlFunctions.GetSingleNodeAttributeText(xmlNodeParent, xmlNamespaceManager, XPath_NodeAccountStatementsSg5_6_AmountType, Attribute_Value, XmlFunctions.NodeType.Optional, ref parseErrors);
                if (!string.IsNullOrEmpty(amountType))
                {
                    if (listExpectedAmountTypes.Contains(amountType))
                    {
                        string amountSign = XmlFunctions.GetSingleNodeText(xmlNodeParent, xmlNamespaceManager, XPath_NodeAccountStatementsSg5_6_AmountSign, XmlFunctions.NodeType.Mandatory, ref parseErrors);

                        amount = new Amount();
                        // For 210 or 211 the sign node is ignored and 211 is negated; for example,
                        // type 211 with "12.50" gives "-12.50". Other types with no sign keep the
                        // text unsigned. Otherwise the sign is prefixed, so "-" and "100.00" give
                        // "-100.00".
                        if (amountType == "210" || amountType == "211" || string.IsNullOrEmpty(amountSign))     // Type: 210 = Credit amount, 211 = Debit amount
                        {
                            amount = new Amount(amountText);
                            if (amountType == "211")     // Type: 211 = Debit amount
                            {
                                amount = new Amount("-" + amountText);
                            }
                        }
                        else if (amountSign == "+" || amountSign == "-")
                        {
                            amount = new Amount(amountSign + amountText);
                        }
                        else
                        {
                            amount = null;
                            // Any sign other than "+" or "-", such as "x", discards the amount.
                            parseErrors.Add(ParseError.ErrorLevel.Error, null, null, Resource1.XmlError, string.Format(Resource1.XmlErrorUnexpectedNodeValue, xmlNodeParent.Name, xmlNodeParent.OuterXml, XPath_NodeAccountStatementsSg5_6_AmountSign));
                        }
                    }
                    else
                    {
                        parseErrors.Add(ParseError.ErrorLevel.Error, null, null, Resource1.XmlError, string.Format(Resource1.XmlErrorUnexpectedNodeValue, xmlNodeParent.Name, xmlNodeParent.OuterXml, XPath_NodeAccountStatementsSg5_6_AmountType));
                    }
                }
            }
            return amount;
        }
    }
}
