/*
 * Parses V11 type 4 statements. The bytes are decoded with FileFormat.DefaultFileEncoding and read
 * as 200-character records, one after another. Credit records are collected into a
 * ListEsrTransactions until a total record closes that group. The groups are then gathered into
 * one ListOfListEsrTransactions tagged EsrV11Type4. Each total is checked against running sums of
 * amount, fees and transaction count, and any mismatch is recorded as a warning. IsEsrFileType4 is
 * the detection test that GetDataFormat uses to choose this parser.
 */
using System.Collections.Generic;
using System.Text;
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;


namespace ZalroRix.Utilities.EsrStatements.Input.V11
{
    class EsrRecordType4 : EsrRecordBase
    {
        /// <summary>
        /// Record length passed to GetFirstEsrRecord for every cut.
        /// </summary>
        protected const int LenEsrRecord = 200;

        /// <summary>
        /// Reads groups until GetListEsrTransactions returns null, and returns null when no group
        /// was found, for example for empty input. The result of CalculateMissingValues replaces
        /// the collected list before it is returned.
        /// </summary>
        public Data.ListOfListEsrTransactions GetListOfListEsrTransactions(byte[] fileContentEsr, List<string> listBesrIds)
        {
            EsrText esrTextAll = new EsrText(FileFormat.DefaultFileEncoding.GetString(fileContentEsr));
            Data.ListOfListEsrTransactions listOfListEsrTransactions = null; 

            // Solange Records verarbeiten, bis kein Record mehr vorhanden ist (list != null)
            Data.ListEsrTransactions listEsrTransactions;
            do
            {
                // Passed by ref so each call starts where the previous group ended.
                listEsrTransactions = GetListEsrTransactions(ref esrTextAll, listBesrIds);

                if (listEsrTransactions != null)
                {
                    if (listOfListEsrTransactions == null)
                        listOfListEsrTransactions = new Data.ListOfListEsrTransactions(Data.ListOfListEsrTransactions.DataFormat.EsrV11Type4);

                    listOfListEsrTransactions.Add(listEsrTransactions);
                }
            }
            while (listEsrTransactions != null);

            if (listOfListEsrTransactions != null)
                listOfListEsrTransactions = listOfListEsrTransactions.CalculateMissingValues();

            return listOfListEsrTransactions;
        }

        /// <summary>
        /// Consumes records from esrText until a total record is read or no non-empty record
        /// remains, and adds every record it reads to the running sums and error list. It returns
        /// null when neither a valid credit nor a valid total was found; that also ends the outer
        /// loop, and any text left over is not read. Parse errors are attached only when a list was
        /// created.
        /// </summary>
        private Data.ListEsrTransactions GetListEsrTransactions(ref EsrText esrText, List<string> listBesrIds)
        {
            Data.ListEsrTransactions listEsrTransactions = null;

            ParseErrors parseErrors = new ParseErrors();

            EsrText esrRecord;
            // These running values cover only the current group, which is why they start fresh on
            // every call.
            bool bTotalFound = false;
            double dAmount = 0.0;
            double dFeesInpayment = 0.0;
            int iNbrTransactions = 0;
            do
            {
                int lenUsed;
                // lenUsed is the number of characters this record took and is used below to cut
                // the text.
                esrRecord = esrText.GetFirstEsrRecord(LenEsrRecord, out lenUsed);

                if ((esrRecord != null) && (!string.IsNullOrEmpty(esrRecord.text)))
                {
                    if (EsrRecordType4Credit.IsEsrLsvRecordCredit(esrRecord))
                    {
                        EsrRecordType4Credit credit = new EsrRecordType4Credit(esrRecord);
                        if (credit != null)
                        {
                            // A null result is recorded as an invalid record and adds nothing to
                            // the sums or the count.
                            Data.EsrCreditTransaction esrCreditTransaction = credit.GetCreditTransaction(listBesrIds);
                            if (esrCreditTransaction != null)
                            {
                                dAmount += esrCreditTransaction.amount.ToDouble();
                                dFeesInpayment += esrCreditTransaction.feesInpayment.ToDouble();
                                iNbrTransactions++;

                                if (listEsrTransactions == null)
                                    listEsrTransactions = new Data.ListEsrTransactions();

                                if (listEsrTransactions.listEsrCreditTransaction == null)
                                    listEsrTransactions.listEsrCreditTransaction = new List<Data.EsrCreditTransaction>();

                                listEsrTransactions.listEsrCreditTransaction.Add(esrCreditTransaction);
                            }
                            else
                            {
                                parseErrors.Add(ParseError.ErrorLevel.Error, esrRecord.firstPos_LineNumber, esrRecord.firstPos_ColumnNumber, ResourceV11.EsrRecord, string.Format(ResourceV11.EsrRecordError_RecordInvalid, esrRecord.text));
                            }
                        }
                        else
                        {
                            parseErrors.Add(ParseError.ErrorLevel.Error, esrRecord.firstPos_LineNumber, esrRecord.firstPos_ColumnNumber, ResourceV11.EsrRecord, string.Format(ResourceV11.EsrRecordError_RecordInvalid, esrRecord.text));
                        }
                    }
                    else if (EsrRecordType4Total.IsEsrRecordTotal(esrRecord))
                    {
                        // Set before the total is parsed, so even an invalid total record ends the
                        // current group.
                        bTotalFound = true;

                        EsrRecordType4Total esrRecordType4Total = new EsrRecordType4Total(esrRecord);
                        if (esrRecordType4Total != null)
                        {
                            Data.EsrTotalTransaction esrTotalTransaction = esrRecordType4Total.GetTotalTransaction();
                            if (esrTotalTransaction != null)
                            {
                                if (listEsrTransactions == null)
                                    listEsrTransactions = new Data.ListEsrTransactions();

                                // Ensures that a group holding only a total still has a non-null,
                                // empty credit list.
                                if (listEsrTransactions.listEsrCreditTransaction == null)
                                    listEsrTransactions.listEsrCreditTransaction = new List<Data.EsrCreditTransaction>();

                                listEsrTransactions.esrTotalTransaction = esrTotalTransaction;

                                // A double sum of many amounts can carry binary fraction error, so
                                // it is compared through Amount.GetRoundedValue rather than as the
                                // raw sum.
                                Amount amountRounded = new Amount(dAmount);
                                if (amountRounded.GetRoundedValue() != esrTotalTransaction.amount.ToDouble())
                                {
                                    parseErrors.Add(ParseError.ErrorLevel.Warning, esrRecord.firstPos_LineNumber, esrRecord.firstPos_ColumnNumber, ResourceV11.EsrRecord, string.Format(ResourceV11.EsrFieldError_InvalidTotalAmount, esrTotalTransaction.amount.ToString(), amountRounded.ToString()));
                                }

                                Amount feesInpaymentRounded = new Amount(dFeesInpayment);
                                if (feesInpaymentRounded.GetRoundedValue() != esrTotalTransaction.feesInpayment.ToDouble())
                                {
                                    parseErrors.Add(ParseError.ErrorLevel.Warning, esrRecord.firstPos_LineNumber, esrRecord.firstPos_ColumnNumber, ResourceV11.EsrRecord, string.Format(ResourceV11.EsrFieldError_InvalidTotalFees, esrTotalTransaction.feesInpayment.ToString(), feesInpaymentRounded.ToString()));
                                }

                                // Compares the count of accepted credits with the count stated in
                                // the total record; credits that were rejected above are not
                                // counted.
                                if (iNbrTransactions != esrTotalTransaction.numberOfTransactions)
                                {
                                    parseErrors.Add(ParseError.ErrorLevel.Warning, esrRecord.firstPos_LineNumber, esrRecord.firstPos_ColumnNumber, ResourceV11.EsrRecord, string.Format(ResourceV11.EsrFieldError_InvalidTotalCountTransactions, esrTotalTransaction.numberOfTransactions, iNbrTransactions));
                                }
                            }
                            else
                            {
                                parseErrors.Add(ParseError.ErrorLevel.Error, esrRecord.firstPos_LineNumber, esrRecord.firstPos_ColumnNumber, ResourceV11.EsrRecord, string.Format(ResourceV11.EsrRecordError_RecordInvalid, esrRecord.text));
                            }
                        }
                        else
                        {
                            parseErrors.Add(ParseError.ErrorLevel.Error, esrRecord.firstPos_LineNumber, esrRecord.firstPos_ColumnNumber, ResourceV11.EsrRecord, string.Format(ResourceV11.EsrRecordError_RecordInvalid, esrRecord.text));
                        }
                    }
                    else
                    {
                        // Any record that is neither a credit nor a total is logged as an error,
                        // and parsing continues with the next record.
                        parseErrors.Add(ParseError.ErrorLevel.Error, esrRecord.firstPos_LineNumber, esrRecord.firstPos_ColumnNumber, ResourceV11.EsrRecord, string.Format(ResourceV11.EsrFieldError_UnknownTransactionType, esrRecord));
                    }

                    // Datei abschneiden.
                    esrText = esrText.Substring(lenUsed);
                }
            }
            while ((esrRecord != null) && (!(string.IsNullOrEmpty(esrRecord.text))) && (!bTotalFound));

            if (listEsrTransactions != null)
                listEsrTransactions.AddParseErrors(parseErrors);

            return listEsrTransactions;
        }

        /// <summary>
        /// Returns false when the bytes cannot be decoded. Otherwise it passes the whole decoded
        /// text to the same credit and total tests used during parsing and returns true if either
        /// one accepts it.
        /// </summary>
        public static bool IsEsrFileType4(byte[] data)
        {
            string text = FileFormat.TryGetString(FileFormat.DefaultFileEncoding, data);
            bool isEsrFileType4 = false;

            if (text != null)
            {
                EsrText esrText = new EsrText(text);
                isEsrFileType4 = (EsrRecordType4Credit.IsEsrLsvRecordCredit(esrText) || EsrRecordType4Total.IsEsrRecordTotal(esrText));
            }

            return isEsrFileType4;
        }

        public override ParseErrors GetParseErrors()
        {
            return base.GetParseErrors();
        }
    }
}
