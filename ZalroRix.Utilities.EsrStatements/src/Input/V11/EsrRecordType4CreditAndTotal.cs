/*
 * Parses fixed-width type-4 statement lines into credit records or total records and turns each
 * into an EsrCreditTransaction or EsrTotalTransaction. Each class keeps a static layout table with
 * each field's name, start, length, type and the characters to trim. Its constructor reads that
 * table through the inherited GetField, and its static classifier reads it through GetFieldStatic.
 * The constructor parses every field into a typed wrapper and negates amounts when the transaction
 * type carries a negative sign. The getter copies the parsed values out as strings, numbers and
 * dates, together with the base record's parse errors. The classifiers need no instance, so a raw
 * line can be tested before a record object is built from it.
 */
using System;
using System.Collections.Generic;
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.EsrStatements.Data;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;

namespace ZalroRix.Utilities.EsrStatements.Input.V11
{
    /// <summary>
    /// One credit line, parsed completely in the constructor; after that the wrapped fields are
    /// only read, by GetCreditTransaction.
    /// </summary>
    class EsrRecordType4Credit : EsrRecordType4
    {
        /// <summary>
        /// Layout of a credit line: each startPos equals the previous startPos plus its lenField,
        /// so the fields sit back to back from position 1 through 126 (fees start at 121 and run
        /// 6). Changing one length means shifting every later start. IsEsrLsvRecordCredit reads the
        /// same descriptions, so the classifier and the constructor always agree on the columns.
        /// </summary>
        static EsrRecordDescription EsrRecordDescription_TransactionCode = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_TransactionCode,
            startPos = 1,
            lenField = 2,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = null
        };
        static EsrRecordDescription EsrRecordDescription_TransactionType = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_TransactionType,
            startPos = 3,
            lenField = 1,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = null
        };
        static EsrRecordDescription EsrRecordDescription_Origin = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_Origin,
            startPos = 4,
            lenField = 2,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = null
        };
        static EsrRecordDescription EsrRecordDescription_DeliveryType = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_DeliveryType,
            startPos = 6,
            lenField = 1,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = null
        };
        static EsrRecordDescription EsrRecordDescription_EsrCustomerNo = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_EsrCustomerNo,
            startPos = 7,
            lenField = 9,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = null
        };
        /// <summary>
        /// Positions 16 to 42 become a ReferenceNo, whose constructor removes spaces and checks the
        /// last digit against a modulo-10 check digit computed from the digits before it.
        /// </summary>
        static EsrRecordDescription EsrRecordDescription_ReferenceNo = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_ReferenceNo,
            startPos = 16,
            lenField = 27,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = null
        };
        static EsrRecordDescription EsrRecordDescription_CurrencyAmount = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_CurrencyAmount,
            startPos = 43,
            lenField = 3,
            esrFieldType = EsrField.EsrFieldType.AlphaNumeric,
            trimmedChars = null
        };
        /// <summary>
        /// Positions 46 to 57 are the amount; both the constructor and IsEsrLsvRecordCredit parse
        /// them, and the classifier rejects a line whose amount yields parse errors.
        /// </summary>
        static EsrRecordDescription EsrRecordDescription_Amount = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_Amount,
            startPos = 46,
            lenField = 12,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = null
        };
        static EsrRecordDescription EsrRecordDescription_ReferenceFinancialInstitution = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_ReferenceFinancialInstitution,
            startPos = 58,
            lenField = 35,
            esrFieldType = EsrField.EsrFieldType.AlphaNumeric,
            trimmedChars = null
        };
        static EsrRecordDescription EsrRecordDescription_DatwelleTro = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_DatwelleTro,
            startPos = 93,
            lenField = 8,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = null
        };
        static EsrRecordDescription EsrRecordDescription_DateProcessing = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_DateProcessing,
            startPos = 101,
            lenField = 8,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = null
        };
        static EsrRecordDescription EsrRecordDescription_DateCrediting = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_DateCrediting,
            startPos = 109,
            lenField = 8,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = null
        };
        static EsrRecordDescription EsrRecordDescription_RejectCode = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_RejectCode,
            startPos = 117,
            lenField = 1,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = null
        };
        static EsrRecordDescription EsrRecordDescription_CurrencyFees = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_CurrencyFees,
            startPos = 118,
            lenField = 3,
            esrFieldType = EsrField.EsrFieldType.AlphaNumeric,
            trimmedChars = null
        };
        /// <summary>
        /// Fees are the only field that trims spaces, and the only one wrapped with EsrAmount(...,
        /// true); every other field has trimmedChars set to null.
        /// </summary>
        static EsrRecordDescription EsrRecordDescription_Fees = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_Fees,
            startPos = 121,
            lenField = 6,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = new char[] { ' ' }
        };

        /// <summary>
        /// Parsed values of one line, set once by the constructor; originalEsrRecord keeps the raw
        /// text so the transaction can carry it unchanged in originalData.
        /// </summary>
        EsrText originalEsrRecord;
        EsrField transactionCode;
        TransactionType transactionType;
        EsrField origin;
        EsrField deliveryType;
        EsrCustomerNo esrCustomerNo;
        ReferenceNo referenceNo;
        EsrField currencyAmount;
        EsrAmount amount;
        EsrField referenceFinancialInstitution;
        EsrDate datwelleTro;
        EsrDate dateProcessing;
        EsrDate dateCrediting;
        EsrField rejectCode;
        EsrField currencyFees;
        EsrAmount fees;

        /// <summary>
        /// Parses every field in layout order from the given line text.
        /// </summary>
        public EsrRecordType4Credit(EsrText esrRecordType4Credit)
        {
            this.originalEsrRecord = esrRecordType4Credit;

            this.transactionCode = GetField(esrRecordType4Credit, EsrRecordDescription_TransactionCode);
            // The type is interpreted together with the transaction code parsed on the line
            // before, so transactionCode must already be set. The same TransactionType later
            // decides the amount sign and supplies the transaction description.
            this.transactionType = new TransactionType(GetField(esrRecordType4Credit, EsrRecordDescription_TransactionType), transactionCode, TransactionType.EsrV11DataFormat.Type4);
            this.origin = GetField(esrRecordType4Credit, EsrRecordDescription_Origin);
            this.deliveryType = GetField(esrRecordType4Credit, EsrRecordDescription_DeliveryType);
            this.esrCustomerNo = new EsrCustomerNo(GetField(esrRecordType4Credit, EsrRecordDescription_EsrCustomerNo));
            // Building the ReferenceNo runs its check-digit validation immediately, so a wrong
            // check digit is recorded while the record is still being constructed.
            this.referenceNo = new ReferenceNo(GetField(esrRecordType4Credit, EsrRecordDescription_ReferenceNo));
            this.currencyAmount = GetField(esrRecordType4Credit, EsrRecordDescription_CurrencyAmount);
            this.amount = new EsrAmount(GetField(esrRecordType4Credit, EsrRecordDescription_Amount), false);
            this.referenceFinancialInstitution = GetField(esrRecordType4Credit, EsrRecordDescription_ReferenceFinancialInstitution);
            this.datwelleTro = new EsrDate(GetField(esrRecordType4Credit, EsrRecordDescription_DatwelleTro));
            this.dateProcessing = new EsrDate(GetField(esrRecordType4Credit, EsrRecordDescription_DateProcessing));
            this.dateCrediting = new EsrDate(GetField(esrRecordType4Credit, EsrRecordDescription_DateCrediting));
            this.rejectCode = GetField(esrRecordType4Credit, EsrRecordDescription_RejectCode);
            this.currencyFees = GetField(esrRecordType4Credit, EsrRecordDescription_CurrencyFees);
            this.fees = new EsrAmount(GetField(esrRecordType4Credit, EsrRecordDescription_Fees), true);

            // Signs are flipped after all fields are parsed: for a type with a negative sign, an
            // amount parsed as 150.00 and fees parsed as 1.20 end up as -150.00 and -1.20 in the
            // transaction.
            if (transactionType.GetAmountSign() == TransactionType.AmountSign.AmountNegative)
            {
                amount.ChangeSign();
                fees.ChangeSign();
            }
        }

        /// <summary>
        /// Builds the outgoing credit transaction from the values parsed in the constructor.
        /// listBesrIds is used only to derive besrId from the reference number. The transaction
        /// starts with the base record's parse errors, so a line with bad fields still yields a
        /// transaction whose errors the caller can inspect.
        /// </summary>
        public EsrCreditTransaction GetCreditTransaction(List<string> listBesrIds)
        {
            EsrCreditTransaction esrCreditTransaction = new EsrCreditTransaction(base.GetParseErrors());

            if (esrCreditTransaction != null)
            {
                esrCreditTransaction.originalData = this.originalEsrRecord.text;
                esrCreditTransaction.transactionCode = this.transactionCode.ToString();
                esrCreditTransaction.transactionType = this.transactionType.ToString();
                esrCreditTransaction.transactionDescription = this.transactionType.GetTransactionDescription();
                esrCreditTransaction.origin = this.origin.ToString();
                esrCreditTransaction.deliveryType = this.deliveryType.ToString();
                esrCreditTransaction.esrCustomerNo = this.esrCustomerNo.ToString();
                esrCreditTransaction.referenceNo = this.referenceNo.ToString();

                // Reads the referenceNo already copied into the transaction, so this call has to
                // stay after that assignment.
                esrCreditTransaction.besrId = Common.EsrString.GetBesrId(esrCreditTransaction.referenceNo, listBesrIds);

                esrCreditTransaction.currencyAmount = this.currencyAmount.ToString();
                esrCreditTransaction.amount = new Amount(this.amount.ToDouble());
                esrCreditTransaction.referenceFinancialInstitution = this.referenceFinancialInstitution.ToString();
                esrCreditTransaction.datwelleTro = new Date(this.datwelleTro.ToDate());
                esrCreditTransaction.dateProcessing = new Date(this.dateProcessing.ToDate());
                esrCreditTransaction.dateCrediting = new Date(this.dateCrediting.ToDate());
                esrCreditTransaction.rejectCode = this.rejectCode.ToString();
                esrCreditTransaction.currencyFees = this.currencyFees.ToString();
                esrCreditTransaction.feesInpayment = new Amount(this.fees.ToDouble());
            }

            return esrCreditTransaction;
        }

        /// <summary>
        /// Classifies a raw line without building a record object. It reads only the transaction
        /// code and type columns and accepts the line when the type is an ESR credit or an LSV
        /// credit.
        /// </summary>
        public static bool IsEsrLsvRecordCredit(EsrText esrRecordType4)
        {
            EsrField esrField_TransactionCode = (EsrField)EsrRecordBase.GetFieldStatic(esrRecordType4, EsrRecordDescription_TransactionCode);
            TransactionType transactionType = new TransactionType((EsrField)EsrRecordBase.GetFieldStatic(esrRecordType4, EsrRecordDescription_TransactionType), esrField_TransactionCode, TransactionType.EsrV11DataFormat.Type4);

            // A credit type alone is not enough: the amount check below can still turn a true
            // result into false.
            bool isEsrLsvRecordCredit = (transactionType.IsEsrRecordCredit() || transactionType.IsLsvRecordCredit());

            if (isEsrLsvRecordCredit)
            {
                // The amount is parsed here only to see whether it yields errors; its value and
                // sign are not used.
                EsrAmount esrAmount = new EsrAmount(EsrRecordBase.GetFieldStatic(esrRecordType4, EsrRecordDescription_Amount), false);

                // Any parse error in the amount rejects the line; for example, letters in
                // positions 46 to 57 make this method return false even when the type is a credit.
                if (esrAmount.GetParseErrors().GetListParseErrors().Count > 0)
                {
                    isEsrLsvRecordCredit = false;
                }
            }

            return isEsrLsvRecordCredit;
        }
    }

    //----------------------------------------------

    class EsrRecordType4Total : EsrRecordType4
    {
        /// <summary>
        /// Layout of a total line: fields run back to back from position 1 to 91 (fees start at 81
        /// and run 11). Positions 1 to 15 and 43 to 57 match the credit layout. Positions 16 to 42
        /// hold a sorting key instead of a reference number, and positions 58 to 69 hold a
        /// transaction count.
        /// </summary>
        static EsrRecordDescription EsrRecordDescription_TransactionCode = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_TransactionCode,
            startPos = 1,
            lenField = 2,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = null
        };
        static EsrRecordDescription EsrRecordDescription_TransactionType = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_TransactionType,
            startPos = 3,
            lenField = 1,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = null
        };
        static EsrRecordDescription EsrRecordDescription_Origin = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_Origin,
            startPos = 4,
            lenField = 2,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = null
        };
        static EsrRecordDescription EsrRecordDescription_DeliveryType = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_DeliveryType,
            startPos = 6,
            lenField = 1,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = null
        };
        static EsrRecordDescription EsrRecordDescription_EsrCustomerNo = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_EsrCustomerNo,
            startPos = 7,
            lenField = 9,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = null
        };
        /// <summary>
        /// The sorting key stays a plain EsrField, so, unlike a credit line's reference number, no
        /// check digit is verified.
        /// </summary>
        static EsrRecordDescription EsrRecordDescription_SortingKey = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_SortingKey,
            startPos = 16,
            lenField = 27,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = null
        };
        static EsrRecordDescription EsrRecordDescription_CurrencyAmount = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_CurrencyAmount,
            startPos = 43,
            lenField = 3,
            esrFieldType = EsrField.EsrFieldType.AlphaNumeric,
            trimmedChars = null
        };
        static EsrRecordDescription EsrRecordDescription_Amount = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_Amount,
            startPos = 46,
            lenField = 12,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = null
        };
        /// <summary>
        /// Twelve numeric positions, later converted with Int32.Parse in GetTotalTransaction.
        /// </summary>
        static EsrRecordDescription EsrRecordDescription_NumberOfTransactions = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_NumberOfTransactions,
            startPos = 58,
            lenField = 12,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = null
        };
        static EsrRecordDescription EsrRecordDescription_DateCreation = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_DateCreation,
            startPos = 70,
            lenField = 8,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = null
        };
        static EsrRecordDescription EsrRecordDescription_CurrencyFees = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_CurrencyFees,
            startPos = 78,
            lenField = 3,
            esrFieldType = EsrField.EsrFieldType.AlphaNumeric,
            trimmedChars = null
        };
        static EsrRecordDescription EsrRecordDescription_Fees = new EsrRecordDescription()
        {
            fieldName = ResourceV11.EsrFieldName_Fees,
            startPos = 81,
            lenField = 11,
            esrFieldType = EsrField.EsrFieldType.Numeric,
            trimmedChars = new char[] { ' ' }
        };

        /// <summary>
        /// Parsed values of one total line, set once by the constructor and read only by
        /// GetTotalTransaction.
        /// </summary>
        EsrText originalEsrRecord;
        EsrField transactionCode;
        TransactionType transactionType;
        EsrField origin;
        EsrField deliveryType;
        EsrCustomerNo esrCustomerNo;
        EsrField sortingKey;
        EsrField currencyAmount;
        EsrAmount amount;
        EsrField numberOfTransactions;
        EsrDate dateCreation;
        EsrField currencyFees;
        EsrAmount fees;

        /// <summary>
        /// Parses the fields in layout order, building the transaction type from the type and code
        /// columns just as the credit record does.
        /// </summary>
        public EsrRecordType4Total(EsrText esrRecordType4Total)
        {
            this.originalEsrRecord = esrRecordType4Total;
            this.transactionCode = GetField(esrRecordType4Total, EsrRecordDescription_TransactionCode);
            this.transactionType = new TransactionType(GetField(esrRecordType4Total, EsrRecordDescription_TransactionType), transactionCode, TransactionType.EsrV11DataFormat.Type4);
            this.origin = GetField(esrRecordType4Total, EsrRecordDescription_Origin);
            this.deliveryType = GetField(esrRecordType4Total, EsrRecordDescription_DeliveryType);
            this.esrCustomerNo = new EsrCustomerNo(GetField(esrRecordType4Total, EsrRecordDescription_EsrCustomerNo));
            this.sortingKey = GetField(esrRecordType4Total, EsrRecordDescription_SortingKey);
            this.currencyAmount = GetField(esrRecordType4Total, EsrRecordDescription_CurrencyAmount);
            this.amount = new EsrAmount(GetField(esrRecordType4Total, EsrRecordDescription_Amount), false);
            this.numberOfTransactions = GetField(esrRecordType4Total, EsrRecordDescription_NumberOfTransactions);
            this.dateCreation = new EsrDate(GetField(esrRecordType4Total, EsrRecordDescription_DateCreation));
            this.currencyFees = GetField(esrRecordType4Total, EsrRecordDescription_CurrencyFees);
            this.fees = new EsrAmount(GetField(esrRecordType4Total, EsrRecordDescription_Fees), true);

            // Only the amount is negated for a negative transaction type; the fees keep the sign
            // they were parsed with.
            if (transactionType.GetAmountSign() == TransactionType.AmountSign.AmountNegative)
            {
                amount.ChangeSign();
            }
        }

        /// <summary>
        /// Builds the outgoing total transaction, seeded with the base record's parse errors, and
        /// copies each parsed field into it. No BESR id is derived for a total line.
        /// </summary>
        public EsrTotalTransaction GetTotalTransaction()
        {
            EsrTotalTransaction esrTotalTransaction = new EsrTotalTransaction(base.GetParseErrors());

            if (esrTotalTransaction != null)
            {
                esrTotalTransaction.originalData = this.originalEsrRecord.text;
                esrTotalTransaction.transactionCode = this.transactionCode.ToString();
                esrTotalTransaction.transactionType = this.transactionType.ToString();
                esrTotalTransaction.transactionDescription = this.transactionType.GetTransactionDescription();
                esrTotalTransaction.origin = this.origin.ToString();
                esrTotalTransaction.deliveryType = this.deliveryType.ToString();
                esrTotalTransaction.esrCustomerNo = this.esrCustomerNo.ToString();
                esrTotalTransaction.sortingKey = this.sortingKey.ToString();
                esrTotalTransaction.currencyAmount = this.currencyAmount.ToString();
                esrTotalTransaction.amount = new Amount(this.amount.ToDouble());
                // Int32.Parse throws a FormatException when the field text is not an integer, and
                // an OverflowException above 2147483647, a value a 12-digit field can hold. In
                // both cases the caller gets an exception, not a parse error.
                esrTotalTransaction.numberOfTransactions = Int32.Parse(this.numberOfTransactions.ToString());
                esrTotalTransaction.dateCreation = new Date(this.dateCreation.ToDate());
                esrTotalTransaction.currencyFees = this.currencyFees.ToString();
                esrTotalTransaction.feesInpayment = new Amount(this.fees.ToDouble());
            }

            return esrTotalTransaction;
        }

        /// <summary>
        /// Classifies a raw line as a total when its transaction type says so and its amount column
        /// parses without errors, reading the columns through this class's own layout table.
        /// </summary>
        public static bool IsEsrRecordTotal(EsrText esrRecordType4)
        {
            EsrField esrField_TransactionCode = (EsrField)EsrRecordBase.GetFieldStatic(esrRecordType4, EsrRecordDescription_TransactionCode);
            TransactionType transactionType = new TransactionType((EsrField)EsrRecordBase.GetFieldStatic(esrRecordType4, EsrRecordDescription_TransactionType), esrField_TransactionCode, TransactionType.EsrV11DataFormat.Type4);

            bool isEsrRecordTotal = transactionType.IsEsrRecordTotal();

            if (isEsrRecordTotal)
            {
                // As in the credit classifier, the amount serves only as a validity check, and any
                // error makes the result false.
                EsrAmount esrAmount = new EsrAmount(EsrRecordBase.GetFieldStatic(esrRecordType4, EsrRecordDescription_Amount), false);

                if (esrAmount.GetParseErrors().GetListParseErrors().Count > 0)
                {
                    isEsrRecordTotal = false;
                }
            }

            return isEsrRecordTotal;
        }
    }
}
