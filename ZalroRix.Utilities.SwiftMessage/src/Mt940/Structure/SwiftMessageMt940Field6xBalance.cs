using System;
using System.Collections.Generic;
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;
using ZalroRix.Utilities.SwiftMessage.Common;

namespace ZalroRix.Utilities.SwiftMessage.Mt940.Structure
{
    class SwiftMessageMt940Field6xBalance
    {
        public SubFields subFields;
        public string amount;
        public Balance.BalanceType balanceType;

        private ParseErrors parseErrors;

        public SwiftMessageMt940Field6xBalance(
            SwiftMessageText swiftMessageFieldTag,
            List<SwiftMessageText> listFieldValueLines,
            string valnerelClearingNo)
        {
            this.parseErrors = new ParseErrors();
            this.subFields = new SubFields();

            for (int i = 0; i < listFieldValueLines.Count; i++)
            {
                var fieldValueLine = listFieldValueLines[i];

                // subfield will be handled in first line only
                if (i == 0 && fieldValueLine.text != null && fieldValueLine.text.Length > 0)
                {
                    /*
                    Subfield 1 Debit/Credit Mark (mandatory, 1!a)
                    */
                    /*
                    Subfield 2 Date (mandatory, 6!n)
                    Subfield 3 Currency (mandatory, 3!a)
                    Subfield 4 Amount starting with:
                    - the amount of the debit, if subfield 1 = ‘D’
                    - the amount of the credit, if subfield 1 = ‘C’
                    (mandatory, up to 15d, including all punctuation such as commas)
                    up to 18d are allowed if if it is followed by the code «787» (VALNEREL)
                    */
                    this.HandleSubfields1_to_4(swiftMessageFieldTag, fieldValueLine, valnerelClearingNo);
                }
                else
                {
                    // additional lines are not supported right now
                }
            }
        }

        /// <summary>
        /// Returns all parse errors.
        /// </summary>
        /// <returns>All parse errors.</returns>
        public ParseErrors GetParseErrors()
        {
            return this.parseErrors;
        }

        /// <summary>
        /// Handles subfields 1 to 4 of a balance field.
        /// </summary>
        /// <param name="fieldValueLine"></param>
        /// <returns></returns>
        private void HandleSubfields1_to_4(SwiftMessageText swiftMessageFieldTag, SwiftMessageText fieldValueLine, string valnerelClearingNo)
        {
            // Keeps the untouched first line for error positions, because fieldValueLine is
            // shortened after each subfield and may end as null.
            var FieldValueLineOrigin = fieldValueLine;

            /*
            Subfield 1 Debit/Credit Mark (mandatory, 1!a)
            */
            int subfield1_index = 1; // Show index for test program, do not use it!
            int subfield1_length = 1;   // Substring length
            if (fieldValueLine != null)
            {
                if (fieldValueLine.Length >= subfield1_length)
                {
                    // Substring fix length 1
                    var fieldValueLineSubfield1 = fieldValueLine.Substring(0, subfield1_length);
                    if (fieldValueLineSubfield1.text == "C" || fieldValueLineSubfield1.text == "D")
                    {
                        this.subFields.subfield1_DebitCreditMark = fieldValueLineSubfield1.text;

                        // Substring
                        fieldValueLine = fieldValueLine.Substring(subfield1_length);
                    }
                    else
                    {
                        this.parseErrors.Add(ParseError.ErrorLevel.WARNING, fieldValueLineSubfield1.firstPos_LineNumber, fieldValueLineSubfield1.firstPos_ColumnNumber,
                            ResourceSwiftMessage.SwiftMessageField,
                            string.Format(ResourceSwiftMessage.SwiftMessageFieldError_WrongSubfieldContent,
                                swiftMessageFieldTag,
                                fieldValueLineSubfield1,
                                subfield1_index,
                                fieldValueLine));
                    }
                }
                else
                {
                    this.parseErrors.Add(ParseError.ErrorLevel.WARNING, fieldValueLine.firstPos_LineNumber, fieldValueLine.firstPos_ColumnNumber,
                        ResourceSwiftMessage.SwiftMessageField,
                        string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort,
                            swiftMessageFieldTag,
                            fieldValueLine,
                            subfield1_index,
                            fieldValueLine));
                }
            }
            else
            {
                this.parseErrors.Add(ParseError.ErrorLevel.WARNING, FieldValueLineOrigin.firstPos_LineNumber, FieldValueLineOrigin.firstPos_ColumnNumber,
                    ResourceSwiftMessage.SwiftMessageField,
                    string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort,
                        swiftMessageFieldTag,
                        fieldValueLine,
                        subfield1_index,
                        fieldValueLine));
            }

            /*
            Subfield 2 Date (mandatory, 6!n)
            */
            int subfield2_index = 2; // Show index for test program, do not use it!
            int subfield2_length = 6;   // Substring length
            if (fieldValueLine != null)
            {
                if (fieldValueLine.Length >= subfield2_length)
                {
                    // Substring fix length 6
                    var fieldValueLineSubfield2 = fieldValueLine.Substring(0, subfield2_length);

                    // Substring
                    fieldValueLine = fieldValueLine.Substring(subfield2_length);             

                    if (Date.ValidateDate(fieldValueLineSubfield2.text) == true)
                    {
                        this.subFields.subfield2_BookingDate = fieldValueLineSubfield2.text;
                    }
                    else
                    {
                        this.parseErrors.Add(ParseError.ErrorLevel.WARNING, fieldValueLineSubfield2.firstPos_LineNumber, fieldValueLineSubfield2.firstPos_ColumnNumber,
                            ResourceSwiftMessage.SwiftMessageField,
                            string.Format(ResourceSwiftMessage.SwiftMessageFieldError_WrongSubfieldContent_Date,
                                swiftMessageFieldTag,
                                fieldValueLineSubfield2,
                                subfield2_index,
                                fieldValueLine));
                    }
                }
                else
                {
                    this.parseErrors.Add(ParseError.ErrorLevel.WARNING, fieldValueLine.firstPos_LineNumber, fieldValueLine.firstPos_ColumnNumber,
                        ResourceSwiftMessage.SwiftMessageField,
                        string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort,
                            swiftMessageFieldTag,
                            fieldValueLine,
                            subfield2_index,
                            fieldValueLine));
                }
            }
            else
            {
                this.parseErrors.Add(ParseError.ErrorLevel.WARNING, FieldValueLineOrigin.firstPos_LineNumber, FieldValueLineOrigin.firstPos_ColumnNumber,
                    ResourceSwiftMessage.SwiftMessageField,
                    string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort,
                        swiftMessageFieldTag,
                        fieldValueLine,
                        subfield2_index,
                        fieldValueLine));
            }

            /*
            Subfield 3 Currency (mandatory, 3!a)
            */
            int subfield3_index = 3; // Show index for test program, do not use it!
            int subfield3_length = 3;   // Substring length
            if (fieldValueLine != null)
            {
                // An empty remainder gives no warning here; the missing currency is then reported
                // by the amount step.
                if (fieldValueLine.Length >= 1)
                {
                    if (fieldValueLine.Length >= subfield3_length)
                    {
                        // Substring fix length 3
                        var fieldValueLineSubfield3 = fieldValueLine.Substring(0, subfield3_length);

                        // The currency is not checked for letters; any three characters are
                        // accepted.
                        this.subFields.subfield3_Currency = fieldValueLineSubfield3.text;

                        // Substring
                        fieldValueLine = fieldValueLine.Substring(subfield3_length);
                    }
                    else
                    {
                        this.parseErrors.Add(ParseError.ErrorLevel.WARNING, fieldValueLine.firstPos_LineNumber, fieldValueLine.firstPos_ColumnNumber,
                            ResourceSwiftMessage.SwiftMessageField,
                            string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort,
                                swiftMessageFieldTag,
                                fieldValueLine,
                                subfield3_index,
                                fieldValueLine));
                    }
                }
            }
            else
            {
                this.parseErrors.Add(ParseError.ErrorLevel.WARNING, FieldValueLineOrigin.firstPos_LineNumber, FieldValueLineOrigin.firstPos_ColumnNumber,
                    ResourceSwiftMessage.SwiftMessageField,
                    string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort,
                        swiftMessageFieldTag,
                        fieldValueLine,
                        subfield3_index,
                        fieldValueLine));
            }

            /*
            Subfield 4 Amount (mandatory, up to 15d, up 18d for for code "787" VALNEREL)
            Amount of the debit, if subfield 1 = ‘D’ or the amount of the credit, if subfield 1 = ‘C’ (mandatory, up to 15d, including all punctuation such as commas)
            */
            int subfield4_index = 4; // Show index for test program, do not use it!
            int subfield4_length = 15;   // Substring length
            if (fieldValueLine != null)
            {
                // The length is never negative, so this branch always runs and the else branch is
                // never reached.
                if (fieldValueLine.Length >= 0)
                {
                    var maxSubfieldLength = 15;
                    // The amount may be up to 18 characters only when the derived VALNEREL clearing
                    // number is "787"; otherwise the limit is 15.
                    if (valnerelClearingNo == "787")
                        maxSubfieldLength = 18;

                    var fieldValueLineSubfield4 = SwiftMessageMt940Field61.GetAmountSubstring(fieldValueLine, 0, maxSubfieldLength);
                    // The substring returned is capped at maxSubfieldLength, so the too-long
                    // branch below depends on GetAmountSubstring returning more than the limit.
                    subfield4_length = fieldValueLineSubfield4.Length;
                    if (subfield4_length > 0 && subfield4_length <= maxSubfieldLength)
                    {
                        this.subFields.subfield4_Amount = fieldValueLineSubfield4.text;

                        // When the amount uses up the whole rest of the line, the line is set to
                        // null instead of to an empty substring.
                        if (subfield4_length == fieldValueLine.Length)
                        {
                            fieldValueLine = null;
                        }
                        else
                        {
                            // Substring
                            fieldValueLine = fieldValueLine.Substring(subfield4_length);
                        }
                    }
                    else if (subfield4_length > maxSubfieldLength)
                    {
                        this.parseErrors.Add(ParseError.ErrorLevel.WARNING, fieldValueLineSubfield4.firstPos_LineNumber, fieldValueLineSubfield4.firstPos_ColumnNumber,
                            ResourceSwiftMessage.SwiftMessageField,
                            string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooLong,
                                swiftMessageFieldTag,
                                fieldValueLineSubfield4,
                                subfield4_index,
                                fieldValueLine));
                    }
                    else
                    {
                        this.parseErrors.Add(ParseError.ErrorLevel.WARNING, fieldValueLineSubfield4.firstPos_LineNumber, fieldValueLineSubfield4.firstPos_ColumnNumber,
                            ResourceSwiftMessage.SwiftMessageField,
                            string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort,
                                swiftMessageFieldTag,
                                fieldValueLineSubfield4,
                                subfield4_index,
                                fieldValueLine));
                    }
                }
                else
                {
                    this.parseErrors.Add(ParseError.ErrorLevel.WARNING, fieldValueLine.firstPos_LineNumber, fieldValueLine.firstPos_ColumnNumber,
                        ResourceSwiftMessage.SwiftMessageField,
                        string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort,
                            swiftMessageFieldTag,
                            fieldValueLine,
                            subfield4_index,
                            fieldValueLine));
                }
            }
            else
            {
                this.parseErrors.Add(ParseError.ErrorLevel.WARNING, FieldValueLineOrigin.firstPos_LineNumber, FieldValueLineOrigin.firstPos_ColumnNumber,
                    ResourceSwiftMessage.SwiftMessageField,
                    string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort,
                        swiftMessageFieldTag,
                        fieldValueLine,
                        subfield4_index,
                        fieldValueLine));
            }

            // combine subfields 1..4
            if (this.subFields.subfield1_DebitCreditMark != null && 
                this.subFields.subfield4_Amount != null)
            {
                if (this.subFields.subfield1_DebitCreditMark == "D")
                {
                    // A debit adds a leading '-', for example D with "1234,50" gives "-1234,50";
                    // the decimal comma is kept.
                    this.amount = "-" + this.subFields.subfield4_Amount;
                }
                else
                {
                    this.amount = this.subFields.subfield4_Amount;
                }
            }

            // combine balance type
            if (swiftMessageFieldTag.text == "60F" ||
                swiftMessageFieldTag.text == "62F")
            {
                this.balanceType = Balance.BalanceType.FinalBalance;
            }
            else
            {
                this.balanceType = Balance.BalanceType.IntermediateBalance;
            }
        }

        public class SubFields
        {
            // Swiss MT940 Format (http://www.sic.ch/mysic/de/sites/default/files/documents/Swiss%20MT940%20Format%20v2.x_EN_0.pdf)
            /*
            Subfield 1 Debit/Credit Mark (mandatory, 1!a)
            */
            /*
            Subfield 2 Date (mandatory, 6!n)
            Subfield 3 Currency (mandatory, 3!a)
            Subfield 4 Amount starting with:
            - the amount of the debit, if subfield 1 = ‘D’
            - the amount of the credit, if subfield 1 = ‘C’
            (mandatory, up to 15d, including all punctuation such as commas)
            up to 18d are allowed if if it is followed by the code «787» (VALNEREL)
            */
            public String subfield1_DebitCreditMark;
            public String subfield2_BookingDate;
            public String subfield3_Currency;
            public String subfield4_Amount;
        }
    }
}
