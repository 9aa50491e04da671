/*
 * Models one fixed-width payment record. The string constructor slices a line into typed fields,
 * derives a transaction type from the first three characters and picks the currency from the
 * numeric code. GetIsrTransactionType maps a numeric code to a TransactionType through a fixed
 * table. GetTransactionCodeTranslation turns the parsed Code into a localized label from a
 * resource set. The parameterless constructor only prepares an empty error list for callers that
 * fill the properties themselves.
 */
using Sellaza.Welletro.DocumentHandler.Helper;
using Sellaza.Welletro.DocumentHandler.Resources;
using System;
using System.Collections.Generic;
using System.Globalization;

namespace Sellaza.Welletro.DocumentHandler.DataContracts
{
    public class IsrRecord
    {
        /// <summary>
        /// Unknown covers both non-numeric codes and numbers that are missing from the table in
        /// GetIsrTransactionType.
        /// </summary>
        public enum TransactionType { Unknown, Credit, Storno, Correction, Debit, Total, TotalStorno };

        public int Code {get; set;}
        public IsrRecord.TransactionType TxType { get; set;}
        public decimal Amount {get; set;}
        public string Currency {get; set;}
        public string CustomerId { get; set;}
        public string Reference { get; set;}
        public DateTime ValueDate { get; set;}
        public DateTime BookingDate { get; set;}
        public string PostReference { get; set;}
        public DateTime PostDate { get; set;}
        public int MicrofilmNumber { get; set;}
        public int Rejectcode { get; set;}
        public string Reserve {get; set;}
        public decimal PricesForDeposit { get; set;}
        public List<Error> ErrorList { get; set; }

        public IsrRecord()
        {
            ErrorList = new List<Error> ();
        }

        /// <summary>
        /// The record needs at least three characters, or Substring in GetTransactionType throws
        /// ArgumentOutOfRangeException before any field is read. TxType is derived from the raw
        /// text through Int32.TryParse, while Code comes from FlatTextParser, so the two are
        /// computed separately from the same characters.
        /// </summary>
        public IsrRecord(String record)
        {
            // Every token call shares this position by reference and passes only a width, so the
            // call order below is the record layout. The widths 3+9+27+10+10+6+6+6+9+1+9+4 add up
            // to 100 characters.
            int pos = 0;
            TxType = GetTransactionType(record);

            Code = FlatTextParser.Int32Token("Code", record, 3, ref pos);
            CustomerId = FlatTextParser.StrToken(record, 9, ref pos);
            Reference = FlatTextParser.StrToken(record, 27, ref pos);
            Amount = FlatTextParser.DecTokenWithCents("Amount", record, 10, ref pos);
            PostReference = FlatTextParser.StrToken(record, 10, ref pos);
            // The three six-character dates are read in the order post, booking, value, which is
            // not the order in which the properties are declared. Swapping these calls would shift
            // every later field.
            PostDate = FlatTextParser.DateTimeToken("PostDate", record, "yyMMdd", 6, ref pos);
            BookingDate = FlatTextParser.DateTimeToken("BookingDate", record, "yyMMdd", 6, ref pos);
            ValueDate = FlatTextParser.DateTimeToken("ValueDate", record, "yyMMdd", 6, ref pos);
            MicrofilmNumber = FlatTextParser.Int32Token("MicrfilmNumber", record, 9, ref pos);
            Rejectcode = FlatTextParser.Int32Token("Rejectcode", record, 1, ref pos);
            Reserve = FlatTextParser.StrToken(record, 9, ref pos);
            PricesForDeposit = FlatTextParser.DecTokenWithCents("PricesForDeposit", record, 4, ref pos);

            // Codes above 200 get EUR and all others get CHF. For example, 202 or 652 gives EUR,
            // while 200, 132 or 2 gives CHF.
            if (this.Code > 200) 
            { 
                this.Currency = "EUR"; 
            } 
            else 
            { 
                this.Currency = "CHF";
            }


        }

        /// <summary>
        /// Only the first three characters are used, so a record starting "002" yields 2 and
        /// Credit, and a non-integer prefix yields Unknown.
        /// </summary>
        public static IsrRecord.TransactionType GetTransactionType(string record)
        {
            return GetIsrTransactionType(record.Substring(0, 3));
        }

    public static IsrRecord.TransactionType GetIsrTransactionType(string transactionCode)
    {
        int code;

        // TryParse with the default integer style allows surrounding whitespace and a leading
        // sign. "  2" therefore maps to Credit, while "-02" parses to -2 and falls through to
        // Unknown.
        if (!Int32.TryParse(transactionCode, out code))
            return IsrRecord.TransactionType.Unknown;

        // Among the listed codes, the last digit picks the type. A 1 or 2 gives Credit below 500
        // and Debit in the 5xx and 6xx rows, a 4 or 5 gives Storno, and a 7 or 8 gives Correction.
        // The exceptions are 995 and 999. Unlisted numbers such as 122 or 551 return Unknown.
        switch (code)
        {
            case 2:
            case 12:
            case 22:
            case 32:
            case 102:
            case 112:
            case 132:
                return IsrRecord.TransactionType.Credit;
            case 5:
            case 15:
            case 25:
            case 35:
            case 105:
            case 115:
            case 135:
                return IsrRecord.TransactionType.Storno;
            case 8:
            case 18:
            case 28:
            case 38:
            case 108:
            case 118:
            case 138:
                return IsrRecord.TransactionType.Correction;
            case 1:
            case 11:
            case 21:
            case 31:
            case 101:
            case 111:
            case 131:
                return IsrRecord.TransactionType.Credit;
            case 4:
            case 14:
            case 24:
            case 34:
            case 104:
            case 114:
            case 134:
                return IsrRecord.TransactionType.Storno;
            case 7:
            case 17:
            case 27:
            case 37:
            case 107:
            case 117:
            case 137:
                return IsrRecord.TransactionType.Correction;
            case 552:
            case 562:
            case 572:
            case 582:
            case 652:
            case 662:
            case 672:
            case 682:
                return IsrRecord.TransactionType.Debit;
            case 555:
            case 565:
            case 575:
            case 585:
            case 655:
            case 665:
            case 675:
            case 685:
                return IsrRecord.TransactionType.Storno;
            case 558:
            case 568:
            case 578:
            case 588:
            case 658:
            case 668:
            case 678:
            case 688:
                return IsrRecord.TransactionType.Correction;
            case 651:
            case 661:
            case 671:
            case 681:
                return IsrRecord.TransactionType.Debit;
            case 654:
            case 664:
            case 674:
            case 684:
                return IsrRecord.TransactionType.Storno;
            case 657:
            case 667:
            case 677:
            case 687:
                return IsrRecord.TransactionType.Correction;
            case 202:
                return IsrRecord.TransactionType.Credit;
            case 205:
                return IsrRecord.TransactionType.Storno;
            case 208:
                return IsrRecord.TransactionType.Correction;
            case 999:
                return IsrRecord.TransactionType.Total;
            case 995:
                return IsrRecord.TransactionType.TotalStorno;
            default:
                return IsrRecord.TransactionType.Unknown;
        }
    }

        /// <summary>
        /// The label is chosen from Code, not TxType, and only for the listed codes ending in 2, 5
        /// or 8. Codes such as 1, 7 or 202 return the number as text, for example "202". An unknown
        /// culture name makes the CultureInfo constructor throw CultureNotFoundException.
        /// </summary>
        public string GetTransactionCodeTranslation(string cultureString)
        {
            var culture = new CultureInfo(cultureString);
            switch (Code)
            {
                case 2:
                case 5:
                case 8:
                    return IsrTransactionCodes.ResourceManager.GetString("EsrBeleglos", culture);
                case 12:
                case 15:
                case 18:
                    return IsrTransactionCodes.ResourceManager.GetString("EsrPostschalter", culture);
                case 22:
                case 25:
                case 28:
                    return IsrTransactionCodes.ResourceManager.GetString("EsrNachnahme", culture);
                case 32:
                case 35:
                case 38:
                    return IsrTransactionCodes.ResourceManager.GetString("EsrEigKonto", culture);
                case 102:
                case 105:
                case 108:
                    return IsrTransactionCodes.ResourceManager.GetString("EsrPlusBeleglos", culture);
                case 112:
                case 115:
                case 118:
                    return IsrTransactionCodes.ResourceManager.GetString("EsrPlusPostschalter", culture);
                case 132:
                case 135:
                case 138:
                    return IsrTransactionCodes.ResourceManager.GetString("EsrPlusEigKonto", culture);
                case 652:
                case 655:
                case 658:
                    return IsrTransactionCodes.ResourceManager.GetString("AsrSchalter", culture);
                case 552:
                case 555:
                case 558:
                    return IsrTransactionCodes.ResourceManager.GetString("AsrPlusSchalter", culture);
                default:
                    return Code.ToString();
            }
        }

    }
}
