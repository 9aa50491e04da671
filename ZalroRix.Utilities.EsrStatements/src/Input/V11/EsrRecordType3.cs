using System;
using System.Collections.Generic;
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.EsrStatements.Data;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;

namespace ZalroRix.Utilities.EsrStatements.Input.V11
{
    /// <summary>
    /// ISR V11 file of type 3 ("Privat-/Geschäfts-Layout"): credit records of 100 characters, each block ended
    /// by a total record (transaction type 999 or 995). Amounts and fees are in Rappen, dates YYMMDD, all in CHF.
    /// Records come with CRLF or as fixed size records without line breaks.
    /// </summary>
    class EsrRecordType3 : EsrRecordBase
    {
        protected const int LenEsrRecord = 100;

        /// <summary>
        /// Type 3 files know no other currency.
        /// </summary>
        protected const string CurrencyType3 = "CHF";

        /// <summary>
        /// Reads blocks of credit records, each ended by a total record, until no block is left. Returns null
        /// when the file yields no block at all.
        /// </summary>
        public ListOfListEsrTransactions GetListOfListEsrTransactions(byte[] fileContentEsr, List<string> listBesrIds)
        {
            EsrText esrTextAll = new EsrText(FileFormat.DefaultFileEncoding.GetString(fileContentEsr));
            ListOfListEsrTransactions listOfListEsrTransactions = null;

            ListEsrTransactions listEsrTransactions;
            do
            {
                listEsrTransactions = GetListEsrTransactions(ref esrTextAll, listBesrIds);
                if (listEsrTransactions != null)
                {
                    if (listOfListEsrTransactions == null)
                        listOfListEsrTransactions = new ListOfListEsrTransactions(ListOfListEsrTransactions.DataFormat.EsrV11Type3);

                    listOfListEsrTransactions.Add(listEsrTransactions);
                }
            }
            while (listEsrTransactions != null);

            if (listOfListEsrTransactions != null)
                listOfListEsrTransactions = listOfListEsrTransactions.CalculateMissingValues();

            return listOfListEsrTransactions;
        }

        /// <summary>
        /// Consumes records up to and including the first total record, or to the end of the text, and checks
        /// the sums of the credits against the total record (warnings only). Null when no record was kept.
        /// </summary>
        private ListEsrTransactions GetListEsrTransactions(ref EsrText esrText, List<string> listBesrIds)
        {
            ListEsrTransactions listEsrTransactions = null;
            ParseErrors parseErrors = new ParseErrors();

            EsrText esrRecord;
            bool bTotalFound = false;
            double dAmount = 0.0;
            double dFeesInpayment = 0.0;
            int iNbrTransactions = 0;
            do
            {
                int lenUsed;
                esrRecord = esrText.GetFirstEsrRecord(LenEsrRecord, out lenUsed);

                if ((esrRecord != null) && (!string.IsNullOrEmpty(esrRecord.text)))
                {
                    if (listEsrTransactions == null)
                    {
                        listEsrTransactions = new ListEsrTransactions();
                        listEsrTransactions.listEsrCreditTransaction = new List<EsrCreditTransaction>();
                    }

                    if (EsrRecordType3Credit.IsEsrLsvRecordCredit(esrRecord))
                    {
                        EsrCreditTransaction esrCreditTransaction = new EsrRecordType3Credit(esrRecord).GetCreditTransaction(listBesrIds);
                        dAmount += esrCreditTransaction.amount.ToDouble();
                        dFeesInpayment += esrCreditTransaction.feesInpayment.ToDouble();
                        iNbrTransactions++;
                        listEsrTransactions.listEsrCreditTransaction.Add(esrCreditTransaction);
                    }
                    else if (EsrRecordType3Total.IsEsrRecordTotal(esrRecord))
                    {
                        bTotalFound = true;

                        EsrTotalTransaction esrTotalTransaction = new EsrRecordType3Total(esrRecord).GetTotalTransaction();
                        listEsrTransactions.esrTotalTransaction = esrTotalTransaction;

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

                        if (iNbrTransactions != esrTotalTransaction.numberOfTransactions)
                        {
                            parseErrors.Add(ParseError.ErrorLevel.Warning, esrRecord.firstPos_LineNumber, esrRecord.firstPos_ColumnNumber, ResourceV11.EsrRecord, string.Format(ResourceV11.EsrFieldError_InvalidTotalCountTransactions, esrTotalTransaction.numberOfTransactions, iNbrTransactions));
                        }
                    }
                    else
                    {
                        parseErrors.Add(ParseError.ErrorLevel.Error, esrRecord.firstPos_LineNumber, esrRecord.firstPos_ColumnNumber, ResourceV11.EsrRecord, string.Format(ResourceV11.EsrRecordError_RecordInvalid, esrRecord.text));
                    }

                    esrText = esrText.Substring(lenUsed);
                }
            }
            while ((esrRecord != null) && (!string.IsNullOrEmpty(esrRecord.text)) && (!bTotalFound));

            if (listEsrTransactions != null)
                listEsrTransactions.AddParseErrors(parseErrors);

            return listEsrTransactions;
        }

        /// <summary>
        /// Checks only whether the start of the text looks like a type 3 credit or total record; text that
        /// cannot be decoded returns false.
        /// </summary>
        public static bool IsEsrFileType3(byte[] data)
        {
            string text = FileFormat.TryGetString(FileFormat.DefaultFileEncoding, data);
            bool isEsrFileType3 = false;

            if (text != null)
            {
                int lenUsed;
                EsrText esrRecord = new EsrText(text).GetFirstEsrRecord(LenEsrRecord, out lenUsed);
                isEsrFileType3 = (esrRecord != null) && (EsrRecordType3Credit.IsEsrLsvRecordCredit(esrRecord) || EsrRecordType3Total.IsEsrRecordTotal(esrRecord));
            }

            return isEsrFileType3;
        }

        protected static EsrRecordDescription Field(string fieldName, int startPos, int lenField, EsrField.EsrFieldType esrFieldType, char[] trimmedChars = null)
        {
            return new EsrRecordDescription() { fieldName = fieldName, startPos = startPos, lenField = lenField, esrFieldType = esrFieldType, trimmedChars = trimmedChars };
        }

        /// <summary>
        /// The record's transaction type, looked up in the type 3 table.
        /// </summary>
        protected static TransactionType GetTransactionTypeStatic(EsrText esrRecord, EsrRecordDescription esrRecordDescriptionTransactionType)
        {
            return new TransactionType(GetFieldStatic(esrRecord, esrRecordDescriptionTransactionType), TransactionType.EsrV11DataFormat.Type3);
        }

        /// <summary>
        /// The amount field holds digits only (a record of another layout has letters there).
        /// </summary>
        protected static bool HasAmount(EsrText esrRecord, EsrRecordDescription esrRecordDescriptionAmount)
        {
            string amount = GetFieldStatic(esrRecord, esrRecordDescriptionAmount).ToString();
            return !string.IsNullOrEmpty(amount) && amount.IsNumeric();
        }
    }

    //----------------------------------------------

    class EsrRecordType3Credit : EsrRecordType3
    {
        static EsrRecordDescription EsrRecordDescription_TransactionType = Field(ResourceV11.EsrFieldName_TransactionType, 1, 3, EsrField.EsrFieldType.Numeric);
        static EsrRecordDescription EsrRecordDescription_EsrCustomerNo = Field(ResourceV11.EsrFieldName_EsrCustomerNo, 4, 9, EsrField.EsrFieldType.Numeric);
        static EsrRecordDescription EsrRecordDescription_ReferenceNo = Field(ResourceV11.EsrFieldName_ReferenceNo, 13, 27, EsrField.EsrFieldType.Numeric);
        static EsrRecordDescription EsrRecordDescription_Amount = Field(ResourceV11.EsrFieldName_Amount, 40, 10, EsrField.EsrFieldType.Numeric);
        static EsrRecordDescription EsrRecordDescription_ReferenceFinancialInstitution = Field(ResourceV11.EsrFieldName_ReferenceFinancialInstitution, 50, 10, EsrField.EsrFieldType.AlphaNumeric, new char[] { ' ' });
        static EsrRecordDescription EsrRecordDescription_DatwelleTro = Field(ResourceV11.EsrFieldName_DatwelleTro, 60, 6, EsrField.EsrFieldType.Numeric);
        static EsrRecordDescription EsrRecordDescription_DateProcessing = Field(ResourceV11.EsrFieldName_DateProcessing, 66, 6, EsrField.EsrFieldType.Numeric);
        static EsrRecordDescription EsrRecordDescription_DateCrediting = Field(ResourceV11.EsrFieldName_DateCrediting, 72, 6, EsrField.EsrFieldType.Numeric);
        static EsrRecordDescription EsrRecordDescription_MicrofilmNo = Field(ResourceV11.EsrFieldName_MicrofilmNo, 78, 9, EsrField.EsrFieldType.AlphaNumeric, new char[] { ' ' });
        static EsrRecordDescription EsrRecordDescription_RejectCode = Field(ResourceV11.EsrFieldName_RejectCode, 87, 1, EsrField.EsrFieldType.Numeric);
        static EsrRecordDescription EsrRecordDescription_Fees = Field(ResourceV11.EsrFieldName_FeesInpayment, 97, 4, EsrField.EsrFieldType.Numeric, new char[] { ' ' });

        EsrText originalEsrRecord;
        TransactionType transactionType;
        EsrCustomerNo esrCustomerNo;
        ReferenceNo referenceNo;
        EsrAmount amount;
        EsrField referenceFinancialInstitution;
        EsrDate datwelleTro;
        EsrDate dateProcessing;
        EsrDate dateCrediting;
        EsrField microfilmNo;
        EsrField rejectCode;
        EsrAmount fees;

        /// <summary>
        /// Parses all fields; their errors travel with the transaction. Reversals make amount and fees negative.
        /// </summary>
        public EsrRecordType3Credit(EsrText esrRecordType3Credit)
        {
            this.originalEsrRecord = esrRecordType3Credit;
            this.transactionType = new TransactionType(GetField(esrRecordType3Credit, EsrRecordDescription_TransactionType), TransactionType.EsrV11DataFormat.Type3);
            this.esrCustomerNo = new EsrCustomerNo(GetField(esrRecordType3Credit, EsrRecordDescription_EsrCustomerNo));
            this.referenceNo = new ReferenceNo(GetField(esrRecordType3Credit, EsrRecordDescription_ReferenceNo));
            this.amount = new EsrAmount(GetField(esrRecordType3Credit, EsrRecordDescription_Amount), false);
            this.referenceFinancialInstitution = GetField(esrRecordType3Credit, EsrRecordDescription_ReferenceFinancialInstitution);
            this.datwelleTro = new EsrDate(GetField(esrRecordType3Credit, EsrRecordDescription_DatwelleTro));
            this.dateProcessing = new EsrDate(GetField(esrRecordType3Credit, EsrRecordDescription_DateProcessing));
            this.dateCrediting = new EsrDate(GetField(esrRecordType3Credit, EsrRecordDescription_DateCrediting));
            this.microfilmNo = GetField(esrRecordType3Credit, EsrRecordDescription_MicrofilmNo);
            this.rejectCode = GetField(esrRecordType3Credit, EsrRecordDescription_RejectCode);
            this.fees = new EsrAmount(GetField(esrRecordType3Credit, EsrRecordDescription_Fees), true);

            if (transactionType.GetAmountSign() == TransactionType.AmountSign.AmountNegative)
            {
                amount.ChangeSign();
                fees.ChangeSign();
            }
        }

        public EsrCreditTransaction GetCreditTransaction(List<string> listBesrIds)
        {
            EsrCreditTransaction esrCreditTransaction = new EsrCreditTransaction(base.GetParseErrors());

            esrCreditTransaction.originalData = this.originalEsrRecord.text;
            esrCreditTransaction.transactionType = this.transactionType.ToString();
            esrCreditTransaction.transactionDescription = this.transactionType.GetTransactionDescription();
            esrCreditTransaction.esrCustomerNo = this.esrCustomerNo.ToString();
            esrCreditTransaction.referenceNo = this.referenceNo.ToString();
            esrCreditTransaction.besrId = Common.EsrString.GetBesrId(esrCreditTransaction.referenceNo, listBesrIds);
            esrCreditTransaction.currencyAmount = CurrencyType3;
            esrCreditTransaction.amount = new Amount(this.amount.ToDouble());
            esrCreditTransaction.referenceFinancialInstitution = this.referenceFinancialInstitution.ToString();
            esrCreditTransaction.datwelleTro = new Date(this.datwelleTro.ToDate());
            esrCreditTransaction.dateProcessing = new Date(this.dateProcessing.ToDate());
            esrCreditTransaction.dateCrediting = new Date(this.dateCrediting.ToDate());
            esrCreditTransaction.microfilmNo = this.microfilmNo.ToString();
            esrCreditTransaction.rejectCode = this.rejectCode.ToString();
            esrCreditTransaction.currencyFees = CurrencyType3;
            esrCreditTransaction.feesInpayment = new Amount(this.fees.ToDouble());

            return esrCreditTransaction;
        }

        /// <summary>
        /// An ISR or LSV credit, reversal or correction whose amount parses.
        /// </summary>
        public static bool IsEsrLsvRecordCredit(EsrText esrRecordType3)
        {
            TransactionType transactionType = GetTransactionTypeStatic(esrRecordType3, EsrRecordDescription_TransactionType);
            return (transactionType.IsEsrRecordCredit() || transactionType.IsLsvRecordCredit()) && HasAmount(esrRecordType3, EsrRecordDescription_Amount);
        }
    }

    //----------------------------------------------

    class EsrRecordType3Total : EsrRecordType3
    {
        static EsrRecordDescription EsrRecordDescription_TransactionType = Field(ResourceV11.EsrFieldName_TransactionType, 1, 3, EsrField.EsrFieldType.Numeric);
        static EsrRecordDescription EsrRecordDescription_EsrCustomerNo = Field(ResourceV11.EsrFieldName_EsrCustomerNo, 4, 9, EsrField.EsrFieldType.Numeric);
        static EsrRecordDescription EsrRecordDescription_SortingKey = Field(ResourceV11.EsrFieldName_SortingKey, 13, 27, EsrField.EsrFieldType.AlphaNumeric, new char[] { ' ' });
        static EsrRecordDescription EsrRecordDescription_Amount = Field(ResourceV11.EsrFieldName_Amount, 40, 12, EsrField.EsrFieldType.Numeric);
        static EsrRecordDescription EsrRecordDescription_NumberOfTransactions = Field(ResourceV11.EsrFieldName_NumberOfTransactions, 52, 12, EsrField.EsrFieldType.Numeric);
        static EsrRecordDescription EsrRecordDescription_DateCreation = Field(ResourceV11.EsrFieldName_DateCreation, 64, 6, EsrField.EsrFieldType.Numeric);
        static EsrRecordDescription EsrRecordDescription_FeesInpayment = Field(ResourceV11.EsrFieldName_FeesInpayment, 70, 9, EsrField.EsrFieldType.Numeric, new char[] { ' ' });
        static EsrRecordDescription EsrRecordDescription_FeesReprocess = Field(ResourceV11.EsrFieldName_FeesReprocess, 79, 9, EsrField.EsrFieldType.Numeric, new char[] { ' ' });

        EsrText originalEsrRecord;
        TransactionType transactionType;
        EsrCustomerNo esrCustomerNo;
        EsrField sortingKey;
        EsrAmount amount;
        EsrField numberOfTransactions;
        EsrDate dateCreation;
        EsrAmount feesInpayment;
        EsrAmount feesReprocess;

        public EsrRecordType3Total(EsrText esrRecordType3Total)
        {
            this.originalEsrRecord = esrRecordType3Total;
            this.transactionType = new TransactionType(GetField(esrRecordType3Total, EsrRecordDescription_TransactionType), TransactionType.EsrV11DataFormat.Type3);
            this.esrCustomerNo = new EsrCustomerNo(GetField(esrRecordType3Total, EsrRecordDescription_EsrCustomerNo));
            this.sortingKey = GetField(esrRecordType3Total, EsrRecordDescription_SortingKey);
            this.amount = new EsrAmount(GetField(esrRecordType3Total, EsrRecordDescription_Amount), false);
            this.numberOfTransactions = GetField(esrRecordType3Total, EsrRecordDescription_NumberOfTransactions);
            this.dateCreation = new EsrDate(GetField(esrRecordType3Total, EsrRecordDescription_DateCreation));
            this.feesInpayment = new EsrAmount(GetField(esrRecordType3Total, EsrRecordDescription_FeesInpayment), true);
            this.feesReprocess = new EsrAmount(GetField(esrRecordType3Total, EsrRecordDescription_FeesReprocess), true);

            // A 995 total sums reversals: its amount is negative, its fees keep their sign.
            if (transactionType.GetAmountSign() == TransactionType.AmountSign.AmountNegative)
            {
                amount.ChangeSign();
            }
        }

        public EsrTotalTransaction GetTotalTransaction()
        {
            EsrTotalTransaction esrTotalTransaction = new EsrTotalTransaction(base.GetParseErrors());

            int numberOfTransactions;
            esrTotalTransaction.originalData = this.originalEsrRecord.text;
            esrTotalTransaction.transactionType = this.transactionType.ToString();
            esrTotalTransaction.transactionDescription = this.transactionType.GetTransactionDescription();
            esrTotalTransaction.esrCustomerNo = this.esrCustomerNo.ToString();
            esrTotalTransaction.sortingKey = this.sortingKey.ToString();
            esrTotalTransaction.currencyAmount = CurrencyType3;
            esrTotalTransaction.amount = new Amount(this.amount.ToDouble());
            esrTotalTransaction.numberOfTransactions = Int32.TryParse(this.numberOfTransactions.ToString(), out numberOfTransactions) ? numberOfTransactions : (int?)null;
            esrTotalTransaction.dateCreation = new Date(this.dateCreation.ToDate());
            esrTotalTransaction.currencyFees = CurrencyType3;
            esrTotalTransaction.feesInpayment = new Amount(this.feesInpayment.ToDouble());
            esrTotalTransaction.feesReprocess = new Amount(this.feesReprocess.ToDouble());

            return esrTotalTransaction;
        }

        /// <summary>
        /// A total record (999 or 995) whose amount parses.
        /// </summary>
        public static bool IsEsrRecordTotal(EsrText esrRecordType3)
        {
            return GetTransactionTypeStatic(esrRecordType3, EsrRecordDescription_TransactionType).IsEsrRecordTotal() && HasAmount(esrRecordType3, EsrRecordDescription_Amount);
        }
    }
}
