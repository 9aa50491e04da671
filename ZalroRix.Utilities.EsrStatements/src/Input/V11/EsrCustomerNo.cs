/*
 * Wraps an ESR field holding a customer number and checks it on construction. It strips spaces and
 * verifies the trailing check digit with the modulo 10 recursive method. A parse error is recorded
 * when the value is too short or the digit does not match.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SharedUtilities;
using ZalroRix.Utilities.EsrStatements.Common;
using System;

namespace ZalroRix.Utilities.EsrStatements.Input.V11
{
    public class EsrCustomerNo : EsrField
    {
        public EsrCustomerNo(EsrField esrField)
            : base(esrField)
        {
            // The returned flag is not stored, so failures show up only as entries in parseErrors,
            // and the value keeps its spaces removed.
            ValidateEsrCustomerNo();
        }

        private bool ValidateEsrCustomerNo()
        {
            bool success = false;
            // A null value returns false without recording any error.
            if (esrFieldValue != null)
            {
                // Spaces are removed before the length and check-digit tests, so "12 3" is checked
                // as "123".
                esrFieldValue = esrFieldValue.Replace(" ", "");
                // At least two characters are needed: the digits plus a trailing check digit.
                success = (esrFieldValue.Length > 1);
                if(success)
                {
                    // The last character is the check digit, compared with the modulo 10 recursive
                    // result over all preceding characters.
                    char checkSumExpected = esrFieldValue.text[esrFieldValue.Length-1];
                    char checkSum = EsrString.GetCheckNumber_Modulo10Recursive(esrFieldValue.Substring(0, esrFieldValue.Length - 1).text);
                    success = (checkSumExpected == checkSum);
                    if(!success)
                    {
                        parseErrors.Add(ParseError.ErrorLevel.Error, esrFieldValue.firstPos_LineNumber, esrFieldValue.firstPos_ColumnNumber, esrFieldName, string.Format(ResourceV11.EsrFieldError_WrongCheckDigit2, checkSumExpected, checkSum, esrFieldValue.text));
                    }
                }
                else
                {
                    parseErrors.Add(ParseError.ErrorLevel.Error, esrFieldValue.firstPos_LineNumber, esrFieldValue.firstPos_ColumnNumber, esrFieldName, string.Format(ResourceV11.EsrFieldError_FieldTooShort2, 1));
                }
            }

            return success;
        }
    }
}
