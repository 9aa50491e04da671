using System.Collections.Generic;
using System.Xml;
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SharedUtilities.Data.AccountInfos;

namespace ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions
{
    /// <summary>
    /// The transactions of all accounts read from one or more statement files, one entry per account.
    /// </summary>
    public class ListTransactionsAllAccounts : List<ListTransactionsOneAccount>
    {
        /// <summary>
        /// Adds the transactions of an account. They join the last entry when it is the same account,
        /// else they start a new entry. The parse errors go to that entry and the caller's reference gets an
        /// empty list, so they are never attached twice.
        /// </summary>
        public void Add(AccountInfo accountInfo, List<AccountTransaction> listAccountTransactions, ref ParseErrors parseErrors)
        {
            ListTransactionsOneAccount listTransactionsOneAccount = null;
            if (this.Count > 0)
            {
                ListTransactionsOneAccount last = this[this.Count - 1];
                if ((last.accountInfo != null) && last.accountInfo.Equals(accountInfo))
                {
                    listTransactionsOneAccount = last;
                }
            }

            if (listTransactionsOneAccount == null)
            {
                listTransactionsOneAccount = new ListTransactionsOneAccount();
                listTransactionsOneAccount.accountInfo = accountInfo;
                base.Add(listTransactionsOneAccount);
            }

            if (listAccountTransactions != null)
            {
                if (listTransactionsOneAccount.listAccountTransactions == null)
                {
                    listTransactionsOneAccount.listAccountTransactions = new List<AccountTransaction>();
                }
                listTransactionsOneAccount.listAccountTransactions.AddRange(listAccountTransactions);
            }

            listTransactionsOneAccount.AddParseErrors(parseErrors);
            parseErrors = new ParseErrors();
        }

        /// <summary>
        /// True when any account holds a parse error of level Error.
        /// </summary>
        public bool HasErrors()
        {
            foreach (ListTransactionsOneAccount listTransactionsOneAccount in this)
            {
                if (listTransactionsOneAccount.HasErrors())
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Writes the accounts into the data document /Data/TransactionType (Type "AccountStatements");
        /// a null document is created.
        /// </summary>
        public void DataToXml(ref XmlDocument xmlDocument)
        {
            XmlElement xmlNodeTransactionType = null;
            if (xmlDocument == null)
            {
                xmlDocument = CreateXmlDocument();
                XmlElement xmlNodeData = xmlDocument.CreateElement("Data");
                xmlDocument.AppendChild(xmlNodeData);

                xmlNodeTransactionType = XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeData, "TransactionType", null);
                XmlFunctions.AddAttribute(ref xmlDocument, ref xmlNodeTransactionType, "Origin", "Melbetra");
                XmlFunctions.AddAttribute(ref xmlDocument, ref xmlNodeTransactionType, "Type", "AccountStatements");
                XmlFunctions.AddAttribute(ref xmlDocument, ref xmlNodeTransactionType, "SchemaVersion", "1.0");
            }
            else
            {
                xmlNodeTransactionType = (XmlElement)xmlDocument.SelectSingleNode("/Data/TransactionType");
            }

            foreach (ListTransactionsOneAccount listTransactionsOneAccount in this)
            {
                listTransactionsOneAccount.AddXmlData(ref xmlDocument, ref xmlNodeTransactionType);
            }
        }

        /// <summary>
        /// Adds the parse errors of the accounts to the error document, under /Errors/ListEntry[@Index]/File[@Index].
        /// A null document is created only when there are errors; nothing is added when there are none.
        /// </summary>
        public void ErrorsToXml(ref XmlDocument xmlDocument, int indexListEntry, int indexFile, ParseErrors.ErrorDetails errorDetails)
        {
            XmlDocument xmlDocumentErrors = xmlDocument ?? CreateXmlDocument();
            XmlElement xmlNodeErrors = (XmlElement)xmlDocumentErrors.SelectSingleNode("/Errors");
            if (xmlNodeErrors == null)
            {
                xmlNodeErrors = xmlDocumentErrors.CreateElement("Errors");
                XmlFunctions.AddAttribute(ref xmlDocumentErrors, ref xmlNodeErrors, "SchemaVersion", "1.0");
                xmlDocumentErrors.AppendChild(xmlNodeErrors);
            }

            XmlElement xmlNodeListEntry = (XmlElement)xmlNodeErrors.SelectSingleNode(string.Format("ListEntry[@Index='{0}']", indexListEntry));
            bool newListEntry = xmlNodeListEntry == null;
            if (newListEntry)
            {
                xmlNodeListEntry = xmlDocumentErrors.CreateElement("ListEntry");
                XmlFunctions.AddAttribute(ref xmlDocumentErrors, ref xmlNodeListEntry, "Index", indexListEntry.ToString());
            }

            XmlElement xmlNodeFile = xmlDocumentErrors.CreateElement("File");
            XmlFunctions.AddAttribute(ref xmlDocumentErrors, ref xmlNodeFile, "Index", indexFile.ToString());

            int errorsCounter = 0;
            foreach (ListTransactionsOneAccount listTransactionsOneAccount in this)
            {
                errorsCounter += listTransactionsOneAccount.AddXmlErrors(ref xmlDocumentErrors, ref xmlNodeFile, errorDetails);
            }

            if (errorsCounter > 0)
            {
                xmlNodeListEntry.AppendChild(xmlNodeFile);
                if (newListEntry)
                {
                    xmlNodeErrors.AppendChild(xmlNodeListEntry);
                }
                xmlDocument = xmlDocumentErrors;
            }
        }

        private static XmlDocument CreateXmlDocument()
        {
            XmlDocument xmlDocument = new XmlDocument();
            xmlDocument.AppendChild(xmlDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null));
            return xmlDocument;
        }
    }
}
