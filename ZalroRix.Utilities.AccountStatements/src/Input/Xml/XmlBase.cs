using System.Xml;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;

namespace ZalroRix.Utilities.AccountStatements.Input.Xml
{
    /// <summary>
    /// Base of the XML statement readers: selects the statement nodes of a document and lets the reader turn
    /// each of them into accounts with their transactions.
    /// </summary>
    internal abstract class XmlBase
    {
        public abstract bool IsAccountStatement(XmlDocument xmlDocument);

        protected abstract XmlNamespaceManager GetXmlNamespaceManager(XmlDocument xmlDocument);

        protected abstract string GetXPathNodeListAccountStatements();

        protected abstract void HandleAllAccountStatements(ref XmlDocument xmlDocument, XmlNode xmlNodeAccountStatements,
            XmlNamespaceManager xmlNamespaceManager, ref ListTransactionsAllAccounts listTransactionsAllAccounts);

        /// <summary>
        /// The statement nodes; null for a null document.
        /// </summary>
        protected XmlNodeList GetNodeListAccountStatements(XmlDocument xmlDocument, XmlNamespaceManager xmlNamespaceManager)
        {
            XmlNodeList xmlNodeList = null;
            if (xmlDocument != null)
            {
                xmlNodeList = xmlDocument.SelectNodes(GetXPathNodeListAccountStatements(), xmlNamespaceManager);
            }
            return xmlNodeList;
        }

        /// <summary>
        /// The accounts and transactions of all statements of the document, with their missing balances and
        /// dates calculated; null when it holds none.
        /// </summary>
        public ListTransactionsAllAccounts GetListAllAccountsTransactions(XmlDocument xmlDocument)
        {
            ListTransactionsAllAccounts listTransactionsAllAccounts = null;
            if (xmlDocument != null)
            {
                XmlNamespaceManager xmlNamespaceManager = GetXmlNamespaceManager(xmlDocument);
                XmlNodeList xmlNodeList = GetNodeListAccountStatements(xmlDocument, xmlNamespaceManager);
                if (xmlNodeList != null)
                {
                    foreach (XmlNode xmlNodeAccountStatements in xmlNodeList)
                    {
                        HandleAllAccountStatements(ref xmlDocument, xmlNodeAccountStatements, xmlNamespaceManager, ref listTransactionsAllAccounts);
                    }
                }
            }
            if (listTransactionsAllAccounts != null)
            {
                foreach (ListTransactionsOneAccount listTransactionsOneAccount in listTransactionsAllAccounts)
                {
                    listTransactionsOneAccount.CalculateMissingValues();
                }
            }
            return listTransactionsAllAccounts;
        }
    }
}
