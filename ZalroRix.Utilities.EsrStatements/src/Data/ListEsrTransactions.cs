/*
 * Holds one account's parsed ESR credit transactions and an optional total record, and writes them
 * out either as XML elements under a caller-supplied file node or as semicolon-separated CSV text
 * on a TextWriter. CalculateMissingValues fills in a per-booking-date sequence number on
 * transactions that lack one; if it has not run, the XML carries whatever value each transaction
 * already had. Parse errors are kept in three places: this instance, each transaction and the
 * total. GetParseErrors merges them on demand, and AddXmlErrors, GetErrorText and HasErrors all
 * use that merged result. Every CSV value goes through AddCsvField, which writes the separator and
 * quotes and adds the Excel text prefix.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SharedUtilities.Data.AccountInfos;

namespace ZalroRix.Utilities.EsrStatements.Data
{
    /// <summary>
    /// The caller fills the three public fields before calling any export or error method. Only
    /// parseErrors is set up by the constructor.
    /// </summary>
    class ListEsrTransactions
    {
        /// <summary>
        /// Passed as-is to AccountInfo.AddNodeAccountInfo when the XML is built. The CSV output
        /// does not use it.
        /// </summary>
        public AccountInfo accountInfo;
        /// <summary>
        /// Must not be null for AddXmlData, AddCsvData or any error method, since each reads Count
        /// or enumerates it. Null entries are tolerated: the XML gets an empty Transaction element
        /// for each one, while the CSV and the error merge skip them.
        /// </summary>
        public List<EsrCreditTransaction> listEsrCreditTransaction;
        /// <summary>
        /// Optional. When it is null, no Total element and no CSV summary rows are written, and it
        /// adds no errors.
        /// </summary>
        public EsrTotalTransaction esrTotalTransaction;

        /// <summary>
        /// Each CSV row ends with CR LF, regardless of the platform's default newline.
        /// </summary>
        private const string CsvNewLine = "\r\n";
        private const string CsvFieldSeparator = ";";
        private const string CsvFieldDelimiter = "\"";

        /// <summary>
        /// Errors added through AddParseErrors land here. GetParseErrors combines them with the
        /// transaction and total errors in a separate collection.
        /// </summary>
        protected ParseErrors parseErrors;


        /// <summary>
        /// Only the error collection is created here, so that AddParseErrors and GetParseErrors can
        /// use it right away. The other fields stay null until the caller assigns them.
        /// </summary>
        public ListEsrTransactions()
        {
            parseErrors = new ParseErrors();
        }


        /// <summary>
        /// Builds Account, then AccountInfo, then Transactions under the given file node.
        /// Transactions holds CountTransactions, one Transaction per list entry in list order, and
        /// finally Total if there is one. The ref parameters are only used to build and append
        /// nodes; they are never reassigned.
        /// </summary>
        public void AddXmlData(ref XmlDocument xmlDocument, ref XmlElement xmlNodeFile)
        {
            XmlElement xmlNodeAccount = xmlDocument.CreateElement("Account");
            xmlNodeFile.AppendChild(xmlNodeAccount);

            AccountInfo.AddNodeAccountInfo(ref xmlDocument, ref xmlNodeAccount, "AccountInfo", accountInfo);

            XmlElement xmlNodeTransactions = xmlDocument.CreateElement("Transactions");
            xmlNodeAccount.AppendChild(xmlNodeTransactions);

            // Counts every list entry, null ones included. This matches the number of Transaction
            // elements written below, because AddNodeTransaction still emits an empty element for
            // a null entry.
            int countTransactions = listEsrCreditTransaction.Count;
            XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransactions, "CountTransactions", countTransactions);

            // statements
            foreach (EsrCreditTransaction esrCreditTransaction in listEsrCreditTransaction)
            {
                AddNodeTransaction(ref xmlDocument, ref xmlNodeTransactions, "Transaction", esrCreditTransaction);
            }

            // total
            if (esrTotalTransaction != null)
            {
                AddNodeTotal(ref xmlDocument, ref xmlNodeTransactions, "Total", esrTotalTransaction);
            }
        }


        /// <summary>
        /// Writes the merged errors below xmlNodeErrors and returns the number that
        /// ParseErrors.AddErrorsToXml reports. errorDetails is passed through unchanged.
        /// </summary>
        public int AddXmlErrors(ref XmlDocument xmlDocument, ref XmlElement xmlNodeErrors, ParseErrors.ErrorDetails errorDetails)
        {
            ParseErrors resultErrors = GetParseErrors();
            int errorNumber = 0;
            if (resultErrors != null)
            {
                errorNumber = resultErrors.AddErrorsToXml(ref xmlDocument, ref xmlNodeErrors, errorDetails);
            }
            return errorNumber;
        }


        /// <summary>
        /// Returns the merged errors as one text with errorSeparator between entries. How the text
        /// is built is left to ParseErrors.GetErrorText.
        /// </summary>
        public string GetErrorText(string errorSeparator)
        {
            ParseErrors resultErrors = GetParseErrors();
            string errorsText = null;
            if (resultErrors != null)
            {
                errorsText = resultErrors.GetErrorText(errorSeparator);
            }
            return errorsText;
        }


        /// <summary>
        /// Writes one account block: the header, then a row for each non-null transaction, then the
        /// summary rows. firstAccount is false for every later account written to the same stream;
        /// it only adds blank lines so the blocks stay apart.
        /// </summary>
        public void AddCsvData(ref TextWriter streamWriterCsvDocument, bool firstAccount)
        {
            // header
            AddCsvHeader(ref streamWriterCsvDocument, firstAccount);

            // statements
            foreach (EsrCreditTransaction esrCreditTransaction in listEsrCreditTransaction)
            {
                AddCsvStatement(ref streamWriterCsvDocument, esrCreditTransaction);
            }

            // total
            AddCsvTotal(ref streamWriterCsvDocument, esrTotalTransaction);
        }


        /// <summary>
        /// Only entries with ErrorLevel.Error count, so a collection holding nothing but
        /// lower-level entries returns false. The loop stops at the first match.
        /// </summary>
        public bool HasErrors()
        {
            bool errors = false;
            ParseErrors resultErrors = GetParseErrors();
            if (resultErrors != null)
            {
                foreach (ParseError resultError in resultErrors.GetListParseErrors())
                {
                    if (resultError.errorLevel == ParseError.ErrorLevel.Error)
                    {
                        errors = true;
                        break;
                    }
                }
            }
            return errors;
        }


        /// <summary>
        /// Fills values that the ESR XML file does not carry, which for now is only the transaction
        /// id per booking date. It walks the list in order and passes the previous transaction's
        /// booking date and BESR id to the helper. Both branches return this same instance, so
        /// callers can chain the call.
        /// </summary>
        public ListEsrTransactions CalculateMissingValues()
        {
            // calculate infos which are not part of the esr-xml file

            ParseErrors localParseErrors = new ParseErrors();
            ListEsrTransactions listEsrTransactions = this;
            bool success = true;

            // calculate the id per booking date
            if (listEsrTransactions.listEsrCreditTransaction != null)
            {
                // State carried from one iteration to the next. lastTransactionIdPerBookingDate is
                // passed by ref, so the helper's increments survive the iteration.
                DateTime? lastStatementBookingDate = null;
                string lastBesrId = null;
                int lastTransactionIdPerBookingDate = 0;
                for (int i = 0; i < listEsrTransactions.listEsrCreditTransaction.Count; i++)
                {
                    // A null entry is skipped entirely, so the tracked date and BESR id still hold
                    // the values of the last non-null entry. If index 0 is null, no later entry is
                    // treated as the first transaction.
                    EsrCreditTransaction esrCreditTransaction = listEsrTransactions.listEsrCreditTransaction[i];
                    if (esrCreditTransaction != null)
                    {
                        // After the first failure no further transaction is numbered. The date and
                        // BESR id tracking below still runs for the remaining entries.
                        if (success)
                        {
                            // calculate the transaction id per booking date
                            success = CalculateTransactionIdPerBookingDate(ref esrCreditTransaction, (i == 0), lastStatementBookingDate, lastBesrId, ref lastTransactionIdPerBookingDate);
                        }

                        // save the booking date of the last statement
                        if ((esrCreditTransaction.dateProcessing != null) && (esrCreditTransaction.dateProcessing.date.HasValue))
                        {
                            // Recorded for every non-null transaction, including those that
                            // already had an id. The next transaction is therefore always compared
                            // with its direct predecessor.
                            lastStatementBookingDate = esrCreditTransaction.dateProcessing.date;
                        }
                        else
                        {
                            // A missing date clears the tracked value. A following transaction
                            // without an id can then only be numbered if it is at index 0, so in
                            // practice the walk fails at that point.
                            lastStatementBookingDate = null;
                        }

                        // save the besr id of the last statement
                        if (esrCreditTransaction.besrId != null)
                        {
                            lastBesrId = esrCreditTransaction.besrId;
                        }
                        else
                        {
                            lastBesrId = null;
                        }
                    }
                }
            }

            if (success)
            {
                listEsrTransactions.AddParseErrors(localParseErrors);
                return listEsrTransactions;
            }
            else
            {

                AddParseErrors(localParseErrors);
                return this;
            }
        }


        /// <summary>
        /// Numbers a transaction only when transactionIdPerBookingDate is null. The number restarts
        /// at 1 whenever the booking date or BESR id differs from the previous transaction, and
        /// otherwise continues from the last value. Example: A (D1, X), B (D1, X), C (D2, X), D
        /// (D2, Y) get 1, 2, 1, 1. A transaction that already has an id leaves the counter
        /// untouched. A following transaction without an id therefore continues from the last
        /// computed value, not from that existing id.
        /// </summary>
        private static bool CalculateTransactionIdPerBookingDate(ref EsrCreditTransaction esrCreditTransaction, bool firstTransaction, DateTime? lastStatementBookingDate, string lastBesrId, ref int lastTransactionIdPerBookingDate)
        {
            bool success = true;

            if (esrCreditTransaction.transactionIdPerBookingDate == null)
            {
                // the file is not xml or is an old xml file (without transactionIdPerBookingDate )

                if ((lastStatementBookingDate != null)
                    && (esrCreditTransaction.dateProcessing != null) && (esrCreditTransaction.dateProcessing.date.HasValue))
                {
                    // Nullable DateTime equality compares the values, and the string comparison is
                    // by value. Two null BESR ids therefore count as equal.
                    if ((lastStatementBookingDate == esrCreditTransaction.dateProcessing.date)
                        && (lastBesrId == esrCreditTransaction.besrId))
                    {
                        // statement has the same booking date as the one before
                        lastTransactionIdPerBookingDate = lastTransactionIdPerBookingDate + 1;
                    }
                    else
                    {
                        // statement has an other booking date as the one before
                        lastTransactionIdPerBookingDate = 1;
                    }
                }
                else if (firstTransaction)
                {
                    lastTransactionIdPerBookingDate = 1;
                }
                else
                {
                    // When the numbering fails, the transaction keeps a null id and the counter
                    // keeps its old value. The caller then stops numbering the rest of the list.
                    success = false;
                }

                // save the transaction id per booking date
                if (success)
                {
                    esrCreditTransaction.transactionIdPerBookingDate = lastTransactionIdPerBookingDate;
                }
            }

            return success;
        }



        /// <summary>
        /// The element is created and appended even when the transaction is null, which leaves an
        /// empty Transaction element. The child elements appear in the order of the calls below,
        /// and the returned element is not used by AddXmlData.
        /// </summary>
        private static XmlElement AddNodeTransaction(ref XmlDocument xmlDocument, ref XmlElement xmlNodeTransactions, string nodeName, EsrCreditTransaction esrCreditTransaction)
        {
            XmlElement xmlNodeTransaction = xmlDocument.CreateElement(nodeName);

            if (esrCreditTransaction != null)
            {
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "TransactionCode", esrCreditTransaction.transactionCode);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "TransactionType", esrCreditTransaction.transactionType);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "TransactionDescription", esrCreditTransaction.transactionDescription);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "EsrCustomerNo", esrCreditTransaction.esrCustomerNo);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "ReferenceNo", esrCreditTransaction.referenceNo);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "BesrId", esrCreditTransaction.besrId);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "CurrencyAmount", esrCreditTransaction.currencyAmount);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "Amount", esrCreditTransaction.amount);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "TransactionId", esrCreditTransaction.transactionId);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "DatwelleTro", esrCreditTransaction.datwelleTro);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "DateProcessing", esrCreditTransaction.dateProcessing);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "DateCrediting", esrCreditTransaction.dateCrediting);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "MicrofilmNo", esrCreditTransaction.microfilmNo);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "RejectCode", esrCreditTransaction.rejectCode);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "CurrencyFees", esrCreditTransaction.currencyFees);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "FeesInpayment", esrCreditTransaction.feesInpayment);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "Origin", esrCreditTransaction.origin);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "DeliveryType", esrCreditTransaction.deliveryType);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "ReferenceFinancialInstitution", esrCreditTransaction.referenceFinancialInstitution);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "TransactionIdPerBookingDate", esrCreditTransaction.transactionIdPerBookingDate);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTransaction, "OriginalData", esrCreditTransaction.originalData);
            }

            // attach to xmlNodeTransactions
            xmlNodeTransactions.AppendChild(xmlNodeTransaction);

            // return
            return xmlNodeTransaction;
        }


        /// <summary>
        /// Mirrors AddNodeTransaction for the total record. The total has its own field set:
        /// SortingKey, NumberOfTransactions, DateCreation and FeesReprocess replace the
        /// per-transaction fields. AddXmlData only calls it with a non-null total.
        /// </summary>
        private static XmlElement AddNodeTotal(ref XmlDocument xmlDocument, ref XmlElement xmlNodeTransactions, string nodeName, EsrTotalTransaction esrTotalTransaction)
        {
            XmlElement xmlNodeTotal = xmlDocument.CreateElement(nodeName);

            if (esrTotalTransaction != null)
            {
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTotal, "TransactionCode", esrTotalTransaction.transactionCode);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTotal, "TransactionType", esrTotalTransaction.transactionType);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTotal, "TransactionDescription", esrTotalTransaction.transactionDescription);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTotal, "EsrCustomerNo", esrTotalTransaction.esrCustomerNo);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTotal, "SortingKey", esrTotalTransaction.sortingKey);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTotal, "CurrencyAmount", esrTotalTransaction.currencyAmount);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTotal, "Amount", esrTotalTransaction.amount);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTotal, "NumberOfTransactions", esrTotalTransaction.numberOfTransactions);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTotal, "DateCreation", esrTotalTransaction.dateCreation);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTotal, "CurrencyFees", esrTotalTransaction.currencyFees);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTotal, "FeesInpayment", esrTotalTransaction.feesInpayment);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTotal, "FeesReprocess", esrTotalTransaction.feesReprocess);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTotal, "Origin", esrTotalTransaction.origin);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTotal, "DeliveryType", esrTotalTransaction.deliveryType);
                XmlFunctions.AddElement(ref xmlDocument, ref xmlNodeTotal, "OriginalData", esrTotalTransaction.originalData);
            }

            // attach to xmlNodeTransactions
            xmlNodeTransactions.AppendChild(xmlNodeTotal);

            // return
            return xmlNodeTotal;
        }


        /// <summary>
        /// Each value is turned into text by GetString, so a null field becomes an empty CSV cell.
        /// The line break written first leaves an empty line before every statement row, because
        /// the header row and each previous row already end with their own line break.
        /// </summary>
        private void AddCsvStatement(ref TextWriter streamWriterCsvDocument, EsrCreditTransaction esrCreditTransaction)
        {
            if (esrCreditTransaction != null)
            {
                string transactionType = GetString(esrCreditTransaction.transactionType);
                string transactionDescription = GetString(esrCreditTransaction.transactionDescription);
                string currencyAmount = GetString(esrCreditTransaction.currencyAmount);
                string amount = GetString(esrCreditTransaction.amount);
                string currencyFees = GetString(esrCreditTransaction.currencyFees);
                string feesInpayment = GetString(esrCreditTransaction.feesInpayment);
                string referenceNo = GetString(esrCreditTransaction.referenceNo);
                string dateCrediting = GetString(esrCreditTransaction.dateCrediting);
                string dateProcessing = GetString(esrCreditTransaction.dateProcessing);
                string rejectCode = GetString(esrCreditTransaction.rejectCode);

                AddCsvNewline(ref streamWriterCsvDocument);
                AddCsvStatementLine(ref streamWriterCsvDocument, transactionType, transactionDescription, currencyAmount, amount, currencyFees, feesInpayment, referenceNo, dateCrediting, dateProcessing, rejectCode);
            }
        }


        /// <summary>
        /// Writes four label rows. Each has the label in the first column, an empty second column,
        /// and its values in the third and fourth columns under the header's currency and amount
        /// columns. The leading line break leaves one empty line after the last statement row; each
        /// later line break ends the row before it.
        /// </summary>
        private void AddCsvTotal(ref TextWriter streamWriterCsvDocument, EsrTotalTransaction esrTotalTransaction)
        {
            if (esrTotalTransaction != null)
            {
                AddCsvNewline(ref streamWriterCsvDocument);
                string numberOfTransactions = GetString(esrTotalTransaction.numberOfTransactions);
                AddCsvField(ref streamWriterCsvDocument, "Anz. Transaktionen", FieldType.FirstField, ValueType.NoExcelHandling);
                AddCsvField(ref streamWriterCsvDocument, "", FieldType.NextField, ValueType.ExcelHandling);
                // The count is the only total value with the Excel prefix, so a non-empty count
                // appears as apostrophe, two spaces and the number.
                AddCsvField(ref streamWriterCsvDocument, numberOfTransactions, FieldType.NextField, ValueType.ExcelHandling);

                AddCsvNewline(ref streamWriterCsvDocument);
                string amount = GetString(esrTotalTransaction.amount);
                string currencyAmount = GetString(esrTotalTransaction.currencyAmount);
                AddCsvField(ref streamWriterCsvDocument, "Totalbetrag", FieldType.FirstField, ValueType.NoExcelHandling);
                AddCsvField(ref streamWriterCsvDocument, "", FieldType.NextField, ValueType.ExcelHandling);
                AddCsvField(ref streamWriterCsvDocument, currencyAmount, FieldType.NextField, ValueType.NoExcelHandling);
                AddCsvField(ref streamWriterCsvDocument, amount, FieldType.NextField, ValueType.NoExcelHandling);

                AddCsvNewline(ref streamWriterCsvDocument);
                string feesInpayment = GetString(esrTotalTransaction.feesInpayment);
                string currencyFees = GetString(esrTotalTransaction.currencyFees);
                AddCsvField(ref streamWriterCsvDocument, "Spesen für Einzahlungen", FieldType.FirstField, ValueType.NoExcelHandling);
                AddCsvField(ref streamWriterCsvDocument, "", FieldType.NextField, ValueType.ExcelHandling);
                AddCsvField(ref streamWriterCsvDocument, currencyFees, FieldType.NextField, ValueType.NoExcelHandling);
                AddCsvField(ref streamWriterCsvDocument, feesInpayment, FieldType.NextField, ValueType.NoExcelHandling);

                AddCsvNewline(ref streamWriterCsvDocument);
                string feesReprocess = GetString(esrTotalTransaction.feesReprocess);
                AddCsvField(ref streamWriterCsvDocument, "Spesen für Nachbearbeitung ESR+", FieldType.FirstField, ValueType.NoExcelHandling);
                AddCsvField(ref streamWriterCsvDocument, "", FieldType.NextField, ValueType.ExcelHandling);
                // The reprocessing fee row has no currency of its own and reuses the currency of
                // the inpayment fees.
                AddCsvField(ref streamWriterCsvDocument, currencyFees, FieldType.NextField, ValueType.NoExcelHandling);
                AddCsvField(ref streamWriterCsvDocument, feesReprocess, FieldType.NextField, ValueType.NoExcelHandling);

                AddCsvNewline(ref streamWriterCsvDocument);
            }
        }


        /// <summary>
        /// Returns an empty string for null and the object's ToString text otherwise. The CSV
        /// format of dates and amounts therefore depends entirely on how those types implement
        /// ToString.
        /// </summary>
        private string GetString(Object objectValue)
        {
            string value = string.Empty;
            if (objectValue != null)
            {
                if (objectValue.ToString() == "string")
                {
                    value = (string)objectValue;
                }
                else
                {
                    value = objectValue.ToString();
                }
            }
            return value;
        }


        /// <summary>
        /// Writes the ten values in the same column order as the header from AddCsvHeader.
        /// Transaction type, reference number and reject code get the Excel prefix, so these
        /// code-like values stay text when the file is opened.
        /// </summary>
        private void AddCsvStatementLine(ref TextWriter streamWriterCsvDocument, string transactionType, string transactionDescription, string currencyAmount, string amount, string currencyFees, string feesInpayment, string referenceNo, string dateCrediting, string dateProcessing, string rejectCode)
        {
            AddCsvField(ref streamWriterCsvDocument, transactionType, FieldType.FirstField, ValueType.ExcelHandling);
            AddCsvField(ref streamWriterCsvDocument, transactionDescription, FieldType.NextField, ValueType.NoExcelHandling);
            AddCsvField(ref streamWriterCsvDocument, currencyAmount, FieldType.NextField, ValueType.NoExcelHandling);
            AddCsvField(ref streamWriterCsvDocument, amount, FieldType.NextField, ValueType.NoExcelHandling);
            AddCsvField(ref streamWriterCsvDocument, currencyFees, FieldType.NextField, ValueType.NoExcelHandling);
            AddCsvField(ref streamWriterCsvDocument, feesInpayment, FieldType.NextField, ValueType.NoExcelHandling);
            AddCsvField(ref streamWriterCsvDocument, referenceNo, FieldType.NextField, ValueType.ExcelHandling);
            AddCsvField(ref streamWriterCsvDocument, dateCrediting, FieldType.NextField, ValueType.NoExcelHandling);
            AddCsvField(ref streamWriterCsvDocument, dateProcessing, FieldType.NextField, ValueType.NoExcelHandling);
            AddCsvField(ref streamWriterCsvDocument, rejectCode, FieldType.NextField, ValueType.ExcelHandling);
            AddCsvNewline(ref streamWriterCsvDocument);
        }


        /// <summary>
        /// The first account starts with two empty lines before its header row. Every later account
        /// gets four extra line breaks, six in all, after the previous block's final line break.
        /// Header labels are fixed text and never get the Excel prefix.
        /// </summary>
        private void AddCsvHeader(ref TextWriter streamWriterCsvDocument, bool firstAccount)
        {
            if (!firstAccount)
            {
                AddCsvNewline(ref streamWriterCsvDocument);
                AddCsvNewline(ref streamWriterCsvDocument);
                AddCsvNewline(ref streamWriterCsvDocument);
                AddCsvNewline(ref streamWriterCsvDocument);
            }

            AddCsvNewline(ref streamWriterCsvDocument);
            AddCsvNewline(ref streamWriterCsvDocument);
            AddCsvField(ref streamWriterCsvDocument, "Transaktions-Art", FieldType.FirstField, ValueType.NoExcelHandling);
            AddCsvField(ref streamWriterCsvDocument, "Transaktions-Beschreibung", FieldType.NextField, ValueType.NoExcelHandling);
            AddCsvField(ref streamWriterCsvDocument, "Währung Betrag", FieldType.NextField, ValueType.NoExcelHandling);
            AddCsvField(ref streamWriterCsvDocument, "Betrag", FieldType.NextField, ValueType.NoExcelHandling);
            AddCsvField(ref streamWriterCsvDocument, "Währung Gebühren", FieldType.NextField, ValueType.NoExcelHandling);
            AddCsvField(ref streamWriterCsvDocument, "Gebühren", FieldType.NextField, ValueType.NoExcelHandling);
            AddCsvField(ref streamWriterCsvDocument, "Referenz-Nummer", FieldType.NextField, ValueType.NoExcelHandling);
            AddCsvField(ref streamWriterCsvDocument, "Valuta", FieldType.NextField, ValueType.NoExcelHandling);
            AddCsvField(ref streamWriterCsvDocument, "Buchung", FieldType.NextField, ValueType.NoExcelHandling);
            AddCsvField(ref streamWriterCsvDocument, "Rejectcode", FieldType.NextField, ValueType.NoExcelHandling);
            AddCsvNewline(ref streamWriterCsvDocument);
        }


        /// <summary>
        /// Writes one quoted cell. The separator goes before every field except the first of a row,
        /// so no row ends with a trailing separator. Example: "12345" with ExcelHandling as a
        /// NextField is written as ;"'  12345", while an empty value is written as ;"" with no
        /// prefix. A null value is treated as empty.
        /// </summary>
        private void AddCsvField(ref TextWriter streamWriterCsvDocument, string fieldValue, FieldType fieldType, ValueType valueType)
        {
            if (fieldType != FieldType.FirstField)
            {
                streamWriterCsvDocument.Write(CsvFieldSeparator);
            }

            if (fieldValue == null)
            {
                fieldValue = string.Empty;
            }

            if ((valueType == ValueType.ExcelHandling) && (fieldValue.Length > 0))
            {
                fieldValue = "'  " + fieldValue;   // otherwise excel interprets the value as number/date and convert it
            }

            streamWriterCsvDocument.Write(CsvFieldDelimiter + fieldValue + CsvFieldDelimiter);
        }


        /// <summary>
        /// Every line break in the CSV goes through here, so all rows share the CsvNewLine ending.
        /// </summary>
        private void AddCsvNewline(ref TextWriter streamWriterCsvDocument)
        {
            streamWriterCsvDocument.Write(CsvNewLine);
        }


        /// <summary>
        /// Appends to this instance's own collection, which GetParseErrors later merges with the
        /// transaction and total errors. The parameter hides the field of the same name, so the
        /// field must be reached through this.
        /// </summary>
        public void AddParseErrors(ParseErrors parseErrors)
        {
            this.parseErrors.AddRange(parseErrors);
        }


        /// <summary>
        /// Adds into a new collection rather than this instance's own one and returns it.
        /// listEsrCreditTransaction must not be null, or the foreach throws.
        /// </summary>
        private ParseErrors GetParseErrors()
        {
            ParseErrors resultErrors = new ParseErrors();
            // Merge order: this instance's own errors, then each non-null transaction's errors in
            // list order, then the total's errors. Consumers such as GetErrorText list them in
            // that order.
            resultErrors.AddRange(parseErrors);
            foreach (EsrCreditTransaction esrCreditTransaction in listEsrCreditTransaction)
            {
                if (esrCreditTransaction != null)
                {
                    resultErrors.AddRange(esrCreditTransaction.GetParseErrors());
                }
            }
            if (esrTotalTransaction != null)
            {
                resultErrors.AddRange(esrTotalTransaction.GetParseErrors());
            }
            return resultErrors;
        }

        /// <summary>
        /// Only FirstField suppresses the separator in AddCsvField. Every other field of a row is
        /// written as NextField.
        /// </summary>
        private enum FieldType
        {
            FirstField = 1,
            NextField = 2
        }

        /// <summary>
        /// ExcelHandling adds the apostrophe and two-space prefix to non-empty values;
        /// NoExcelHandling writes the value unchanged.
        /// </summary>
        private enum ValueType
        {
            NoExcelHandling = 1,
            ExcelHandling = 2
        }

    }
}
