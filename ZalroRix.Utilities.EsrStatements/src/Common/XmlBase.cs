using System.Collections.Generic;
using System.Xml;
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.EsrStatements.Data;

namespace ZalroRix.Utilities.EsrStatements.Common
{
    /// <summary>
    /// Base of the XML readers of ISR statements: loads the document, selects the statement nodes and lets the
    /// reader turn each of them into accounts with their credit transactions.
    /// </summary>
    internal abstract class XmlBase
    {
        public abstract bool IsEsrStatement(XmlDocument xmlDocument);

        protected abstract XmlNamespaceManager GetXmlNamespaceManager(XmlDocument xmlDocument);

        protected abstract string GetXPathNodeListEsrStatements();

        protected abstract void HandleAllEsrStatements(XmlNode xmlNodeEsrStatements, XmlNamespaceManager xmlNamespaceManager,
            List<string> listBesrIds, ref ListOfListEsrTransactions listOfListEsrTransactions);

        /// <summary>
        /// The statement nodes; null for a null document.
        /// </summary>
        protected XmlNodeList GetNodeListEsrStatements(XmlDocument xmlDocument, XmlNamespaceManager xmlNamespaceManager)
        {
            XmlNodeList xmlNodeList = null;
            if (xmlDocument != null)
            {
                xmlNodeList = xmlDocument.SelectNodes(GetXPathNodeListEsrStatements(), xmlNamespaceManager);
            }
            return xmlNodeList;
        }

        /// <summary>
        /// Null when the data is no XML or holds no transactions; else the list with its missing values calculated.
        /// </summary>
        public ListOfListEsrTransactions GetListOfListEsrTransactions(byte[] data, List<string> listBesrIds)
        {
            ListOfListEsrTransactions listOfListEsrTransactions = null;

            XmlDocument xmlDocument = XmlFunctions.TryLoadXml(data, false);
            if (xmlDocument != null)
            {
                XmlNamespaceManager xmlNamespaceManager = GetXmlNamespaceManager(xmlDocument);
                XmlNodeList xmlNodeList = GetNodeListEsrStatements(xmlDocument, xmlNamespaceManager);
                if (xmlNodeList != null)
                {
                    foreach (XmlNode xmlNodeEsrStatements in xmlNodeList)
                    {
                        HandleAllEsrStatements(xmlNodeEsrStatements, xmlNamespaceManager, listBesrIds, ref listOfListEsrTransactions);
                    }
                }
            }

            if (listOfListEsrTransactions != null)
            {
                listOfListEsrTransactions = listOfListEsrTransactions.CalculateMissingValues();
            }

            return listOfListEsrTransactions;
        }
    }
}
