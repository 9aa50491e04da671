using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;

using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;
using ZalroRix.Utilities.SharedUtilities.Data.AccountInfos;


namespace ZalroRix.Utilities.EsrStatements.Data
{
    /// <summary>
    /// Represents a list of <see cref="ListEsrTransactions"/>.
    /// </summary>
    internal class ListOfListEsrTransactions : List<ListEsrTransactions>
    {
        /// <summary>Nested enumeration represents the data formats</summary>
        public enum DataFormat
        {
            Unknown = 1,
            EsrV11Type3,
            EsrV11Type4,
            IpiXml,
        }

        /// <summary>The data format of the data file.</summary>
        private DataFormat dataFormat = DataFormat.Unknown;


        /// <summary>
        /// Initializes a new instance of the <see cref="ListOfListEsrTransactions"/> class.
        /// </summary>
        /// <param name="dataFormat">The data format of the data file.</param>
        public ListOfListEsrTransactions(DataFormat dataFormat)
        {
            this.dataFormat = dataFormat;
        }


        /// <summary>
        /// Adds the specified account infos, list of <paramref name="listEsrCreditTransaction"/>
        /// and parses the errors to the current list of list of ESR transactions.
        /// </summary>
        /// <param name="accountInfo">The account infos.</param>
        /// <param name="listEsrCreditTransaction">The list of ESR credit transactions.</param>
        /// <param name="parseErrors">The parse errors.</param>
        public void Add(AccountInfo accountInfo,
            List<EsrCreditTransaction> listEsrCreditTransaction, ref ParseErrors parseErrors)
        {
            bool isNew = false;

            // A null or empty batch is ignored completely: no entry is created, no totals change
            // and the parse errors stay with the caller.
            if ((listEsrCreditTransaction != null)
                && (listEsrCreditTransaction.Count > 0))
            {
                if (this.Count == 0)
                {
                    isNew = true;
                }
                else
                {
                    AccountInfo lastListEsrAccountInfo = this[this.Count - 1].accountInfo;
                    // Only the last entry is compared, so a batch joins an existing entry only
                    // when it directly follows one for the same account; an account seen earlier
                    // after another account starts a new entry.
                    isNew = (accountInfo != lastListEsrAccountInfo);
                }
                if (isNew)
                {
                    ListEsrTransactions listEsrTransactions = new ListEsrTransactions();

                    listEsrTransactions.accountInfo = accountInfo;

                    listEsrTransactions.listEsrCreditTransaction = new List<EsrCreditTransaction>();
                    listEsrTransactions.listEsrCreditTransaction.AddRange(listEsrCreditTransaction);

                    base.Add(listEsrTransactions);
                }
                else
                {
                    this[this.Count - 1].listEsrCreditTransaction.AddRange(listEsrCreditTransaction);
                }

                // This is always true here, because the branches above either added an entry or
                // extended an existing one.
                if (this.Count > 0)
                {
                    // Parse errors are attached to the last entry, whether it was just created or
                    // extended, and the caller's reference is then replaced with an empty instance
                    // so the same errors are never attached twice on the next call.
                    this[this.Count - 1].AddParseErrors(parseErrors);
                    parseErrors = new ParseErrors();

                    // The total is carried across calls for the same account, so amounts, fees and
                    // counts keep accumulating over every batch appended to that entry.
                    EsrTotalTransaction esrTotalTransaction = this[this.Count - 1].esrTotalTransaction;
                    if (esrTotalTransaction == null)
                    {
                        // The fresh, empty parse error object created just above is handed to the
                        // new total, not the errors that were attached to the entry.
                        esrTotalTransaction = new EsrTotalTransaction(parseErrors);
                        esrTotalTransaction.amount = new Amount(0.0);
                        esrTotalTransaction.feesInpayment = new Amount(0.0);
                        esrTotalTransaction.numberOfTransactions = 0;
                    }

                    string currencyAmount = null;
                    string currencyFees = null;

                    foreach (EsrCreditTransaction esrCreditTransaction in listEsrCreditTransaction)
                    {
                        // Each step builds a new Amount from the summed values, e.g. a total of
                        // 10.50 plus a transaction of 2.25 gives a new Amount of 12.75.
                        esrTotalTransaction.amount = new Amount(esrTotalTransaction.amount.value
                            + esrCreditTransaction.amount.value);

                        esrTotalTransaction.feesInpayment = new Amount(esrTotalTransaction.feesInpayment.value
                            + esrCreditTransaction.feesInpayment.value);

                        // Only the currencies of the last transaction in the batch are kept;
                        // earlier values in the loop are overwritten.
                        currencyAmount = esrCreditTransaction.currencyAmount;
                        currencyFees = esrCreditTransaction.currencyFees;

                        esrTotalTransaction.numberOfTransactions++;
                    }
                    esrTotalTransaction.currencyAmount = currencyAmount;
                    esrTotalTransaction.currencyFees = currencyFees;

                    // A total of exactly zero counts as positive.
                    if (esrTotalTransaction.amount.value >= 0.0)
                    {
                        esrTotalTransaction.transactionDescription
                            = Resource1.EsrRecordType_TotalAmountPositive;
                    }
                    else
                    {
                        esrTotalTransaction.transactionDescription
                            = Resource1.EsrRecordType_TotalAmountNegative;
                    }

                    this[this.Count - 1].esrTotalTransaction = esrTotalTransaction;
                }
            }
        }


        /// <summary>
        /// Exports the XML data to xml document and skips the empty failed files.
        /// </summary>
        /// <param name="xmlDocument">The xml document.</param>
        /// <param name="skipFailedFile">If <b>true</b>, skips the empty failed files.</param>
        public void DataToXml(ref XmlDocument xmlDocument, bool skipFailedFile)
        {
            XmlElement xmlNodeTransactionType = null;

            if (xmlDocument == null)
            {
                xmlDocument = CreateXmlDocument();
                xmlNodeTransactionType = CreateNode_Data_TransactionType(ref xmlDocument);
            }
            else
            {
                // An existing document must already hold /Data/TransactionType; if it does not,
                // the selected node is null and appending the File element fails.
                xmlNodeTransactionType = (XmlElement)xmlDocument.SelectSingleNode("/Data/TransactionType");
            }

            XmlElement xmlNodeFile = xmlDocument.CreateElement("File");
            XmlFunctions.AddAttribute(ref xmlDocument, ref xmlNodeFile, "Type", dataFormat.ToString());
            xmlNodeTransactionType.AppendChild(xmlNodeFile);

            // The File element is still added when failed files are skipped, so each call leaves
            // one File node, with its format type, even without transaction data.
            if (!skipFailedFile)
            {
                foreach (ListEsrTransactions listEsrTransactions in this)
                {
                    listEsrTransactions.AddXmlData(ref xmlDocument, ref xmlNodeFile);
                }
            }
        }

        /// <summary>
        /// Converts the specified data file to XML.
        /// </summary>
        /// <param name="xmlDocument">The xml document.</param>
        /// <param name="inputData">The input data (the content of the file itself).</param>
        public static void FileToXml(ref XmlDocument xmlDocument, EsrStatements.InputData inputData)
        {
            XmlElement xmlNodeFile = null;

            if (xmlDocument == null)
            {
                xmlDocument = CreateXmlDocument();
                // On a new document the data goes straight under TransactionType, because no File
                // node exists yet.
                xmlNodeFile = CreateNode_Data_TransactionType(ref xmlDocument);
            }
            else
            {
                // The original file data goes into the most recently added File node, so this
                // should run after the matching data export call.
                XmlNodeList nodesFile = xmlDocument.SelectNodes("/Data/TransactionType/File");
                // If the document has no File node, the node stays null and is passed on as null.
                if (nodesFile.Count > 0)
                {
                    xmlNodeFile = (XmlElement)nodesFile[nodesFile.Count - 1];
                }
            }

            AddXmlFile(ref xmlDocument, ref xmlNodeFile, inputData);
        }


        /// <summary>
        /// Exports parsing error to an xml file.
        /// </summary>
        /// <param name="xmlDocument">The xml document.</param>
        /// <param name="indexListEntry">List entry index.</param>
        /// <param name="errorDetails">The error details.</param>
        public void ErrorsToXml(out XmlDocument xmlDocument, int indexListEntry,
            ParseErrors.ErrorDetails errorDetails)
        {
            // The document is always built fresh; any earlier content is not merged in.
            xmlDocument = CreateXmlDocument();

            XmlElement xmlNodeErrors = xmlDocument.CreateElement("Errors");
            XmlFunctions.AddAttribute(ref xmlDocument, ref xmlNodeErrors, "SchemaVersion", "1.0");
            xmlDocument.AppendChild(xmlNodeErrors);

            XmlElement xmlNodeListEntry = xmlDocument.CreateElement("ListEntry");
            XmlFunctions.AddAttribute(ref xmlDocument, ref xmlNodeListEntry, "Index", indexListEntry.ToString());
            xmlNodeErrors.AppendChild(xmlNodeListEntry);

            int errorsCounter = 0;

            foreach (ListEsrTransactions ept in this)
            {
                errorsCounter += ept.AddXmlErrors(ref xmlDocument ,ref xmlNodeListEntry, errorDetails);
            }

            // A document with no errors is returned as null, so callers can treat null as "nothing
            // to report".
            if (errorsCounter == 0)
            {
                xmlDocument = null;
            }
        }

        /// <summary>
        /// Exports the CSV data to csv document.
        /// </summary>
        /// <param name="csvDocument">The csv document.</param>
        /// <param name="encoding">The encoding.</param>
        public void DataToCsv(ref string csvDocument, Encoding encoding)
        {
            if (csvDocument == null)
            {
                csvDocument = string.Empty;
            }

            MemoryStream stream = new MemoryStream(10000);
            TextWriter tw = new StreamWriter(stream, encoding);

            // Only the first entry writes the header row, so the CSV holds one header however many
            // accounts it has.
            bool doAddHeaderrow = true;
            foreach (ListEsrTransactions elt in this)
            {
                elt.AddCsvData(ref tw, doAddHeaderrow);
                doAddHeaderrow = false;
            }
            tw.Flush();
            // The writer must be flushed and the stream rewound before reading, or buffered text
            // would be missing from the result.
            stream.Seek(0, SeekOrigin.Begin);

            TextReader tr = new StreamReader(stream, encoding);
            // New text is appended to any existing CSV content, so several calls can build up one
            // document.
            csvDocument += tr.ReadToEnd();
        }

        /// <summary>
        /// Determines whether any <see cref="ListEsrTransactions"/> list contains errors.
        /// </summary>
        /// <returns>
        /// <c>true</c> if any <see cref="ListEsrTransactions"/> list contains errors, <c>false</c> if not.
        /// </returns>
        public bool HasErrors()
        {
            bool hasError = false;

            foreach (ListEsrTransactions listEsrTransactions in this)
            {
                if (listEsrTransactions.HasErrors())
                {
                    hasError = true;
                    break;
                }
            }

            return hasError;
        }

        /// <summary>
        /// Calculates the missing values.
        /// </summary>
        /// <returns>The current list with the calculated values.</returns>
        public ListOfListEsrTransactions CalculateMissingValues()
        {
            // This is the same instance, not a copy, so entries are changed in place and the
            // returned list is this list.
            ListOfListEsrTransactions newList = this;

            for (int entryIndex = 0; entryIndex < newList.Count; entryIndex++)
            {
                ListEsrTransactions listEsrTransactions = newList[entryIndex];
                listEsrTransactions = listEsrTransactions.CalculateMissingValues();
                newList[entryIndex] = listEsrTransactions;
            }

            return newList;
        }


        /// <summary>
        /// Creates the XML document.
        /// </summary>
        /// <returns>The created XML document.</returns>
        private static XmlDocument CreateXmlDocument()
        {
            XmlDocument xmlDocument = new XmlDocument();

            // The declaration names ISO-8859-1 as the encoding of the document when it is written.
            XmlDeclaration xmlDeclaration = xmlDocument.CreateXmlDeclaration("1.0", "ISO-8859-1", null);
            xmlDocument.AppendChild(xmlDeclaration);

            return xmlDocument;
        }

        /// <summary>
        /// Creates the XML node data transaction type.
        /// </summary>
        /// <param name="xmlDocument">The xml document.</param>
        /// <returns>The created XML node data transaction type.</returns>
        private static XmlElement CreateNode_Data_TransactionType(ref XmlDocument xmlDocument)
        {
            XmlElement xmlNodeTransactionType = null;

            // With a null document nothing is built and null is returned.
            if (xmlDocument != null)
            {
                XmlElement xmlNode = xmlDocument.CreateElement("Data");
                xmlDocument.AppendChild(xmlNode);

                xmlNodeTransactionType = XmlFunctions.AddElement(ref xmlDocument, ref xmlNode, "TransactionType", null);
                XmlFunctions.AddAttribute(ref xmlDocument, ref xmlNodeTransactionType, "Origin", "MELBETRA");
                XmlFunctions.AddAttribute(ref xmlDocument, ref xmlNodeTransactionType, "Type", "EsrStatements");
                XmlFunctions.AddAttribute(ref xmlDocument, ref xmlNodeTransactionType, "SchemaVersion", "1.0");
            }

            return xmlNodeTransactionType;
        }

        /// <summary>
        /// Adds the XML file.
        /// </summary>
        /// <param name="xmlDocument">The xml document.</param>
        /// <param name="xmlNodeFile">The xml node file.</param>
        /// <param name="inputData">The input data (the content of the file itself).</param>
        public static void AddXmlFile(ref XmlDocument xmlDocument, ref XmlElement xmlNodeFile,
            EsrStatements.InputData inputData)
        {
            // With null input data nothing is added; otherwise a BESRIDs element is always
            // written, empty when there are no IDs.
            if (inputData != null)
            {
                XmlElement xmlNode = xmlDocument.CreateElement("BESRIDs");
                xmlNodeFile.AppendChild(xmlNode);

                if (inputData.ListBesrIds != null)
                {
                    foreach (string besrId in inputData.ListBesrIds)
                    {
                        XmlFunctions.AddElement(ref xmlDocument, ref xmlNode, "BESRID", besrId);
                    }
                }

                // The raw file bytes are stored as Base64 so binary content fits in the XML text.
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeFile, "OriginalData", Convert.ToBase64String(inputData.Data));
            }
        }
    }
}
