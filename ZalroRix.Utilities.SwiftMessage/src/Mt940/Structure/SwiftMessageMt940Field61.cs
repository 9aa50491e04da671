/*
 * Parses the body of an MT940 :61: statement line into its subfields and derives a signed amount
 * from them. The constructor parses the line at index 0 through HandleSubfields1_to_8. That method
 * cuts subfields 1 to 8 off the front of the line one after another, and each step passes the
 * unconsumed rest to the next. Every later non-empty line is joined into subfield 9 and matched
 * against the archive files carried on it; a match fills pictureName and pictureImage. Problems
 * are recorded in parseErrors instead of stopping the parse, so callers read GetParseErrors after
 * construction.
 */
using System.Collections.Generic;
using System.IO;
using static ZalroRix.Shared.Compression.Targz;
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;
using ZalroRix.Utilities.SwiftMessage.Common;

namespace ZalroRix.Utilities.SwiftMessage.Mt940.Structure
{
    // See SWIFT Document FIN - User Handbook 940 - Statement Message
    // (ab Maerz 2017)

    // Element	Status    size	Description
    // Subfield 1	M       6		Value date YYMMDD
    // Subfield 2	O       4		Entry date MMDD
    // Subfield 3	M       1-2		Debit/Credit Mark C/D/RC/RD
    // Subfield 4	M       1		Funds Code
    // Subfield 5	M       1-15	Amount
    // Subfield 6	M       4		Transaction Type Identification Code
    // Subfield 7	M       0-16	Reference for the Account Owner
    // Subfield 8	O       0-16	Reference of the Account Servicing Institution
    // Subfield 9	O       0-34	Supplementary Details

    public class SwiftMessageMt940Field61
    {
        /// <summary>
        /// Holds raw text slices exactly as cut from the line. Nothing is converted to dates or
        /// numbers, and a member stays null when its subfield was absent or rejected.
        /// </summary>
        public class SubFields
        {
            public string subfield1_ValueDate;                          // (1) Date in the form YYMMDD
            public string subfield2_BookingDate;                        // (2) Booking date of the entry in form MMDD
            public string subfield3_DebitCreditMark;                    // (3) Debit or Credit Indicator C or D, RC or RD *see remark
            public string subfield4_FundsCode;                          // (4) Funds code for the entry that will appear in movement °see remark
            public string subfield5_Amount;                             // (5) Amount in local currency of the account
            public string subfield6_TransactionTypeIdentificationCode;  // (6) TRANSACTION TYPE IDENTIFICATION CODES see Annex C in SWIFT Document FIN - User Handbook 940 - Statement Message
            public string subfield7_ReferenceAccountOwner;              // (7) COMPULSORY REFERENCE TO THE ACCOUNT OWNER
            public string subfield8_AccountServicingInstitutionsReference; // (8) REFERENCE ACCOUNT SERVICING INSTITUTION
            public string subfield9_SupplementaryDetails;               // (9) SUPPLEMENTARY DETAILS
        }

        /// <summary>
        /// Created once in the constructor and then filled in place, so it is not null after
        /// construction even when every subfield failed.
        /// </summary>
        public SubFields subFields;
        /// <summary>
        /// Signed amount text built at the end of HandleSubfields1_to_8 from subfields 3 and 5; it
        /// stays null unless both were stored. The decimal separator is kept as found, so mark "D"
        /// with amount "1234,56" gives "-1234,56".
        /// </summary>
        public string amount;

        // PDF Picture Scanning
        public string pictureName;
        /// <summary>
        /// Both stay null until a supplementary line names an entry in its attached archive list.
        /// pictureName then holds the entry's own archived name, including any folder part, and
        /// pictureImage holds its bytes. Every supplementary line is checked, so a match on a later
        /// line replaces one found on an earlier line.
        /// </summary>
        public byte[] pictureImage;

        /// <summary>
        /// Filled only by HandleSubfields1_to_8; each entry carries the line and column of the
        /// offending text, taken from the SwiftMessageText position data.
        /// </summary>
        private ParseErrors parseErrors;

        /// <summary>
        /// Only the line at index 0 is parsed as subfields 1 to 8. If that line is null or empty,
        /// subfields 1 to 8 stay null and the following lines are all treated as supplementary
        /// detail. valnerelClearingNo is used only to choose the amount length limit.
        /// </summary>
        public SwiftMessageMt940Field61(SwiftMessageText swiftMessageFieldTag, List<SwiftMessageText> listFieldValueLines, string valnerelClearingNo)
        {
            parseErrors = new ParseErrors();
            subFields = new SubFields();

            for (int idx = 0; idx < listFieldValueLines.Count; idx++)
            {
                SwiftMessageText fieldValueLine = listFieldValueLines[idx];
                if (fieldValueLine != null && fieldValueLine.text != null && fieldValueLine.text.Length > 0)
                {
                    if (idx == 0)
                    {
                        HandleSubfields1_to_8(swiftMessageFieldTag, fieldValueLine, valnerelClearingNo);
                    }
                    else
                    {
                        // Field Tag :61:
                        // Subfield 9 Supplementary Details
                        // This subfield contains information relevant to the entry, for example, the description of charges.
                        // The first word of new types of supplementary detail must be an approved code chosen from the list in Annex B(Code list subfield 9),
                        // or double substandard characters (//) for which the first word is not included in the list.
                        // The new supplementary detail lines (starting with // or preceded by line feed)  are not counted for the 34x limitation.
                        // For example, this subfield may contain the breakdown of the total amounts in message type 942 the value date and the original amount for
                        // entries debited/credited in the same?transaction in a currency other than the balance of the account.
                        // The information contained in subfield 9 may be passed to the account owner as advice of charges and interest.
                        if (fieldValueLine.Length > 0)
                        {
                            // (9) SUPPLEMENTARY DETAILS
                            if (subFields.subfield9_SupplementaryDetails == null)
                            {
                                // The first supplementary line is stored as is, so no leading
                                // space appears; each further line is appended after a single
                                // space.
                                subFields.subfield9_SupplementaryDetails = fieldValueLine.text;
                            }
                            else
                            {
                                subFields.subfield9_SupplementaryDetails += " " + fieldValueLine;
                            }
                            // Runs for every supplementary line, each time using that line's own
                            // text as the file reference, so a reference may sit on any of the
                            // lines after the first.
                            CheckPictureReference(fieldValueLine);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Returns false without searching when the line carries no archive files; otherwise the
        /// whole line text is the reference.
        /// </summary>
        private bool CheckPictureReference(SwiftMessageText subfield9)
        {
            bool found = false;
            if (subfield9 != null && subfield9.listTargzFile != null && subfield9.listTargzFile.Count > 0)
            {
                found = CheckPictureReference(subfield9.listTargzFile, subfield9.text);
            }
            return found;
        }

        /// <summary>
        /// Each archive entry is tried in list order with up to three comparisons before the next
        /// entry is tried. These are the exact file name, then the name without extension, then,
        /// for references longer than 23 characters, the first 23 characters without extension. The
        /// first success ends the search, so an earlier entry that matches loosely wins over a
        /// later entry that would match exactly. For example, reference "scan_0001.pdf" fails the
        /// first test against entry "scan_0001.tif" but passes the second.
        /// </summary>
        private bool CheckPictureReference(List<TargzFile> listTargzFile, string pictureReference)
        {
            bool found = false;
            if (!string.IsNullOrEmpty(pictureReference))
            {
                foreach (var targzFile in listTargzFile)
                {
                    string fileName = pictureReference;
                    found = CheckPictureReference(targzFile, fileName, checkExtension: true);
                    if (found)
                        break;

                    found = CheckPictureReference(targzFile, fileName, checkExtension: false);
                    if (found)
                        break;

                    // Example: a reference made of the 26 letters A to Z is cut to the 23 letters
                    // A to W, which must then equal the entry name without its extension.
                    if (pictureReference.Length > 23)
                    {
                        // Falls der Dateiname in Des abgeschnitten oder unvollstaendig erfasst worden ist
                        fileName = pictureReference.Substring(0, 23);
                        found = CheckPictureReference(targzFile, fileName, checkExtension: false);
                        if (found)
                            break;
                    }
                }
            }
            return found;
        }

        /// <summary>
        /// Path.GetFileName drops any folder part on both sides, so "scan.pdf" matches an archived
        /// "images/scan.pdf". The string comparison is ordinal and case-sensitive, so "SCAN.pdf"
        /// does not match it. With checkExtension false, the extension is removed from both names
        /// before comparing. A match also stores the entry in pictureName and pictureImage, so this
        /// method is not a pure test.
        /// </summary>
        private bool CheckPictureReference(TargzFile targzFile, string fileName, bool checkExtension)
        {
            bool found = false;
            if (checkExtension)
            {
                found = Path.GetFileName(fileName) == Path.GetFileName(targzFile.targzFileInfo.fileName);
            }
            else
            {
                found = Path.GetFileNameWithoutExtension(fileName) == Path.GetFileNameWithoutExtension(targzFile.targzFileInfo.fileName);
            }
            if (found)
            {
                pictureName = targzFile.targzFileInfo.fileName;
                pictureImage = targzFile.memoryStreamFile.ToArray();
            }
            return found;
        }

        public ParseErrors GetParseErrors()
        {
            return parseErrors;
        }

        /// <summary>
        /// Returns the leading run, starting at startPos, of digits with at most one decimal
        /// separator, either ',' or '.'. maxLen only stops the scan when it is zero or less and
        /// does not cap the result, so callers compare the returned length with their own limit, as
        /// subfield 5 does. Example: "1234,56NTRF" gives "1234,56". "12,3,4" gives "12,3", because
        /// at index 4 the prefix already holds a comma at index 2, so only digits are accepted.
        /// </summary>
        public static SwiftMessageText GetAmountSubstring(SwiftMessageText text, int startPos, int maxLen)
        {
            SwiftMessageText subtext = text.Substring(startPos);

            int pos = 0;
            for (; maxLen > 0 && pos < subtext.Length; pos++)
            {
                char c = subtext.text[pos];
                bool isValidChar;
                // A separator counts only when IndexOf finds it above index 0. A separator in the
                // first position therefore does not switch the scan to digits only.
                if (subtext.Substring(0, pos).IndexOf(",") > 0 || subtext.Substring(0, pos).IndexOf(".") > 0)
                {
                    isValidChar = c >= 48 && c <= 57; // c = '0' to '9'
                }
                else
                {
                    isValidChar = c >= 48 && c <= 57 || c == 44 || c == 46; // c = '0' ... '9' , .
                }
                if (!isValidChar)
                    break;
            }
            // pos is the index of the first rejected character, or the text length if none was
            // rejected, so the cut keeps exactly the accepted characters. An empty result means
            // the text did not start with a digit or separator.
            subtext = subtext.Substring(0, pos);

            return subtext;
        }

        /// <summary>
        /// fieldValueLine is rebound after each subfield to the unconsumed rest, so the sections
        /// must run in this order. A rejected subfield logs an error and usually consumes nothing,
        /// leaving the same text for the next section. Once fieldValueLine becomes null, subfield 6
        /// logs a too-short error at swiftMessageFieldValueLine_Repeat, which keeps the original
        /// line for error positions, while subfields 7 and 8 stay null without an error.
        /// </summary>
        private void HandleSubfields1_to_8(SwiftMessageText swiftMessageFieldTag, SwiftMessageText fieldValueLine, string valnerelClearingNo)
        {
            // Example: after the two dates, a rest of "D1234,56NTRFREF123//BANKREF" gives mark "D"
            // and no funds code, because '1' is a digit. It then gives amount "1234,56", type code
            // "NTRF", owner reference "REF123" and servicing reference "BANKREF", and amount
            // becomes "-1234,56".
            SwiftMessageText swiftMessageFieldValueLine_Repeat = fieldValueLine;
            //-------------------------------------------------------------
            // Subfield 1 - ValueDate - Format: YYMMDD - M - Length = 6
            //-------------------------------------------------------------
            int subField = 1;
            int subFieldLen = 6;
            if (fieldValueLine != null)
            {
                if (fieldValueLine.Length >= subFieldLen)
                {
                    SwiftMessageText swiftMessageSubField1 = fieldValueLine.Substring(0, subFieldLen);
                    // The six characters are removed before validation, so even a rejected date
                    // leaves the rest aligned for subfield 2.
                    fieldValueLine = fieldValueLine.Substring(subFieldLen);
                    if (Date.ValidateDate(swiftMessageSubField1.text))
                    {
                        subFields.subfield1_ValueDate = swiftMessageSubField1.text;
                    }
                    else
                    {
                        parseErrors.Add(ParseError.ErrorLevel.Error, swiftMessageSubField1.firstPos_LineNumber, swiftMessageSubField1.firstPos_ColumnNumber,
                            ResourceSwiftMessage.SwiftMessageField,
                            string.Format(ResourceSwiftMessage.SwiftMessageFieldError_WrongSubfieldContent_Date, swiftMessageFieldTag, swiftMessageSubField1, subField, fieldValueLine)
                            );
                    }
                }
                else
                {
                    // A line shorter than six characters is reported and left whole, so subfield 2
                    // and the later sections still try to parse it.
                    parseErrors.Add(ParseError.ErrorLevel.Error, fieldValueLine.firstPos_LineNumber, fieldValueLine.firstPos_ColumnNumber,
                        ResourceSwiftMessage.SwiftMessageField,
                        string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort, swiftMessageFieldTag, fieldValueLine, subField, fieldValueLine)
                        );
                }
            }
            else
            {
                parseErrors.Add(ParseError.ErrorLevel.Error, swiftMessageFieldValueLine_Repeat.firstPos_LineNumber, swiftMessageFieldValueLine_Repeat.firstPos_ColumnNumber,
                    ResourceSwiftMessage.SwiftMessageField,
                    string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort, swiftMessageFieldTag, fieldValueLine, subField, fieldValueLine)
                    );
            }
            //-------------------------------------------------------------
            // Subfield 2 - BookingDate - Format: 	MMDD - O - Length = 4
            //-------------------------------------------------------------
            subField = 2;
            subFieldLen = 4;
            // The entry date is optional and is recognised only by a leading digit, because the
            // mark after it starts with a letter. When present, four characters are consumed
            // whether or not the date validates. A rest of 1 to 3 characters starting with a digit
            // is reported as too short and left in place.
            if (fieldValueLine != null && fieldValueLine.Length >= 1 && fieldValueLine.Substring(0, 1).IsNumeric())
            {
                if (fieldValueLine.Length >= subFieldLen)
                {
                    SwiftMessageText swiftMessageSubField2 = fieldValueLine.Substring(0, subFieldLen);
                    fieldValueLine = fieldValueLine.Substring(subFieldLen);
                    if (Date.ValidateDate(swiftMessageSubField2.text))
                    {
                        subFields.subfield2_BookingDate = swiftMessageSubField2.text;
                    }
                    else
                    {
                        parseErrors.Add(ParseError.ErrorLevel.Error, swiftMessageSubField2.firstPos_LineNumber, swiftMessageSubField2.firstPos_ColumnNumber,
                            ResourceSwiftMessage.SwiftMessageField,
                            string.Format(ResourceSwiftMessage.SwiftMessageFieldError_WrongSubfieldContent_Date, swiftMessageFieldTag, swiftMessageSubField2, subField, fieldValueLine)
                            );
                    }
                }
                else
                {
                    parseErrors.Add(ParseError.ErrorLevel.Error, fieldValueLine.firstPos_LineNumber, fieldValueLine.firstPos_ColumnNumber,
                        ResourceSwiftMessage.SwiftMessageField,
                        string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort, swiftMessageFieldTag, fieldValueLine, subField, fieldValueLine)
                        );
                }
            }
            //-------------------------------------------------------------------------
            // Subfield 3 - Debit/Credit Indicator - Format: C or D, RC or RD - M- Length= 1
            //-------------------------------------------------------------------------
            subField = 3;
            subFieldLen = 1;

            if (fieldValueLine != null)
            {
                //Debit/Credit Indicator und FundsCode geholt
                if (fieldValueLine.Length >= subFieldLen)
                {
                    SwiftMessageText swiftMessageSubField3 = fieldValueLine.Substring(0, subFieldLen);
                    // Only the first character is tested here; R widens the subfield to two
                    // characters. An R pair other than RC or RD is reported but still stored and
                    // consumed, so the amount scan starts after it. Any other first character logs
                    // an error, leaves the mark null and consumes nothing.
                    if (swiftMessageSubField3.text == "C" || swiftMessageSubField3.text == "D" || swiftMessageSubField3.text == "R")
                    {
                        if (swiftMessageSubField3.text == "R")
                        {
                            subFieldLen = 2; // fuer RC oder RD
                            if (fieldValueLine.Length >= subFieldLen)
                            {
                                swiftMessageSubField3 = fieldValueLine.Substring(0, subFieldLen);
                                if (swiftMessageSubField3.text != "RC" && swiftMessageSubField3.text != "RD")
                                {
                                    parseErrors.Add(ParseError.ErrorLevel.Error, swiftMessageSubField3.firstPos_LineNumber, swiftMessageSubField3.firstPos_ColumnNumber,
                                        ResourceSwiftMessage.SwiftMessageField,
                                        string.Format(ResourceSwiftMessage.SwiftMessageFieldError_WrongSubfieldContent, swiftMessageFieldTag, swiftMessageSubField3, subField, fieldValueLine)
                                    );
                                }
                            }
                            else
                            {
                                parseErrors.Add(ParseError.ErrorLevel.Error, swiftMessageSubField3.firstPos_LineNumber, swiftMessageSubField3.firstPos_ColumnNumber,
                                    ResourceSwiftMessage.SwiftMessageField,
                                    string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort, swiftMessageFieldTag, swiftMessageSubField3, subField, fieldValueLine)
                                );
                            }
                        }

                        subFields.subfield3_DebitCreditMark = swiftMessageSubField3.text;
                        // subFieldLen is 2 after an R, so RC or RD is removed in one step, and C
                        // or D in one character.
                        fieldValueLine = fieldValueLine.Substring(subFieldLen);
                    }
                    else
                    {
                        parseErrors.Add(ParseError.ErrorLevel.Error, swiftMessageSubField3.firstPos_LineNumber, swiftMessageSubField3.firstPos_ColumnNumber,
                            ResourceSwiftMessage.SwiftMessageField,
                            string.Format(ResourceSwiftMessage.SwiftMessageFieldError_WrongSubfieldContent, swiftMessageFieldTag, swiftMessageSubField3, subField, fieldValueLine)
                        );
                    }
                }
                else
                {
                    parseErrors.Add(ParseError.ErrorLevel.Error, fieldValueLine.firstPos_LineNumber, fieldValueLine.firstPos_ColumnNumber,
                        ResourceSwiftMessage.SwiftMessageField,
                        string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort, swiftMessageFieldTag, fieldValueLine, subField, fieldValueLine)
                        );
                }
            }
            else
            {
                parseErrors.Add(ParseError.ErrorLevel.Error, swiftMessageFieldValueLine_Repeat.firstPos_LineNumber, swiftMessageFieldValueLine_Repeat.firstPos_ColumnNumber,
                    ResourceSwiftMessage.SwiftMessageField,
                    string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort, swiftMessageFieldTag, fieldValueLine, subField, fieldValueLine)
                    );
            }
            //--------------------------------------
            // Subfield 4 - FundsCode - O - Length= 1
            //--------------------------------------
            subField = 4;
            subFieldLen = 1;
            // A funds code is taken only when the next character is not a digit, since the amount
            // is expected to begin with a digit. Any single non-digit is accepted without
            // checking. If the mark was rejected above, its unconsumed first character is picked
            // up here as the funds code.
            if (fieldValueLine != null && fieldValueLine.Length >= 1 && fieldValueLine.Substring(0, 1).IsNumeric() == false)
            {
                //Debit/Credit Indicator und FundsCode geholt
                if (fieldValueLine.Length >= subFieldLen)
                {
                    SwiftMessageText swiftMessageSubField4 = fieldValueLine.Substring(0, subFieldLen);
                    // Kein Fehler wenn Funds Code Feld falsch gegf, da andere Bankimplementierungen M heissen koennen
                    subFields.subfield4_FundsCode = swiftMessageSubField4.text;
                    fieldValueLine = fieldValueLine.Substring(subFieldLen);
                }
                else
                {
                    parseErrors.Add(ParseError.ErrorLevel.Error, fieldValueLine.firstPos_LineNumber, fieldValueLine.firstPos_ColumnNumber,
                        ResourceSwiftMessage.SwiftMessageField,
                        string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort, swiftMessageFieldTag, fieldValueLine, subField, fieldValueLine)
                    );
                }
            }

            //-------------------------------------------------------
            // Subfield 5 - Amount - Format overall M - Length = 1-15
            //-------------------------------------------------------
            subField = 5;
            subFieldLen = 15;
            if (fieldValueLine != null)
            {
                if (fieldValueLine.Length >= 0)
                {
                    // The limit is 15 characters, raised to 18 only when valnerelClearingNo is
                    // exactly the string "787"; there is no numeric comparison, so "0787" keeps
                    // 15.
                    int field5_MaxLen = 15; // Max.Len 15

                    if (valnerelClearingNo == "787")
                    {
                        field5_MaxLen = 18;
                    }
                    // GetAmountSubstring does not stop at the limit, so an overlong amount comes
                    // back in full and is caught by the length test that follows.
                    SwiftMessageText subfield = SwiftMessageMt940Field61.GetAmountSubstring(fieldValueLine, 0, field5_MaxLen);
                    subFieldLen = subfield.Length;
                    // An empty run, such as when the rest starts with a letter, is logged as too
                    // short, and a run over the limit is logged as too long. In both cases nothing
                    // is consumed and subfield5_Amount stays null, so amount is not set.
                    if (subFieldLen > 0 && subFieldLen <= field5_MaxLen)
                    {
                        subFields.subfield5_Amount = subfield.text;
                        // Consuming the whole rest sets fieldValueLine to null rather than to an
                        // empty slice, which makes subfield 6 report a missing code.
                        if (subFieldLen == fieldValueLine.Length)
                        {
                            fieldValueLine = null;
                        }
                        else
                        {
                            fieldValueLine = fieldValueLine.Substring(subFieldLen);
                        }
                    }
                    else
                    {
                        if (subFieldLen > field5_MaxLen)
                        {
                            parseErrors.Add(ParseError.ErrorLevel.Error, subfield.firstPos_LineNumber, subfield.firstPos_ColumnNumber,
                                ResourceSwiftMessage.SwiftMessageField,
                                string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooLong, swiftMessageFieldTag, subfield, subField, fieldValueLine)
                            );
                        }
                        else
                        {
                            parseErrors.Add(ParseError.ErrorLevel.Error, subfield.firstPos_LineNumber, subfield.firstPos_ColumnNumber,
                                ResourceSwiftMessage.SwiftMessageField,
                                string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort, swiftMessageFieldTag, subfield, subField, fieldValueLine)
                            );
                        }
                    }
                }
                else
                {
                    parseErrors.Add(ParseError.ErrorLevel.Error, fieldValueLine.firstPos_LineNumber, fieldValueLine.firstPos_ColumnNumber,
                        ResourceSwiftMessage.SwiftMessageField,
                        string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort, swiftMessageFieldTag, fieldValueLine, subField, fieldValueLine)
                        );
                }
            }
            else
            {
                parseErrors.Add(ParseError.ErrorLevel.Error, swiftMessageFieldValueLine_Repeat.firstPos_LineNumber, swiftMessageFieldValueLine_Repeat.firstPos_ColumnNumber,
                    ResourceSwiftMessage.SwiftMessageField,
                    string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort, swiftMessageFieldTag, fieldValueLine, subField, fieldValueLine)
                    );
            }

            //-------------------------------------------------------------------------
            // Subfield 6 - Transaction Type Identification Code - Format: 	BBBD - M- Length= 4
            //-------------------------------------------------------------------------
            subField = 6;
            subFieldLen = 4;
            // The four characters are stored without checking their content. Exactly four
            // remaining characters set fieldValueLine to null, so subfields 7 and 8 stay null.
            // Fewer than four is logged and left in place, where subfield 7 then takes it as the
            // owner reference.
            if (fieldValueLine != null)
            {
                if (fieldValueLine.Length >= subFieldLen)
                {
                    SwiftMessageText swiftMessageSubField6 = fieldValueLine.Substring(0, subFieldLen);
                    subFields.subfield6_TransactionTypeIdentificationCode = swiftMessageSubField6.text;

                    if (swiftMessageSubField6.Length == fieldValueLine.Length)
                    {
                        fieldValueLine = null;
                    }
                    else
                    {
                        fieldValueLine = fieldValueLine.Substring(subFieldLen);
                    }
                }
                else
                {
                    parseErrors.Add(ParseError.ErrorLevel.Error, fieldValueLine.firstPos_LineNumber, fieldValueLine.firstPos_ColumnNumber,
                        ResourceSwiftMessage.SwiftMessageField,
                        string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort, swiftMessageFieldTag, fieldValueLine, subField, fieldValueLine)
                        );
                }
            }
            else
            {
                parseErrors.Add(ParseError.ErrorLevel.Error, swiftMessageFieldValueLine_Repeat.firstPos_LineNumber, swiftMessageFieldValueLine_Repeat.firstPos_ColumnNumber,
                    ResourceSwiftMessage.SwiftMessageField,
                    string.Format(ResourceSwiftMessage.SwiftMessageFieldError_SubfieldLengthTooShort, swiftMessageFieldTag, fieldValueLine, subField, fieldValueLine)
                    );
            }

            //-------------------------------------------------------------------------
            // Subfield 7 - CustomerReference - Format: 	16x - M- Length= 16
            //-------------------------------------------------------------------------
            subField = 7;
            subFieldLen = 16;
            if (fieldValueLine != null)
            {
                // The reference ends at the first "//" found after index 0; the two slashes are
                // dropped and everything after them goes to subfield 8. With no separator, or one
                // at index 0, the whole rest, slashes included, becomes the owner reference and
                // subfield 8 stays null. No length limit is applied, so longer references are kept
                // whole.
                int idx = fieldValueLine.IndexOf("//");

                if (idx > 0)
                {
                    SwiftMessageText swiftMessageSubField7 = fieldValueLine.Substring(0, idx);
                    subFields.subfield7_ReferenceAccountOwner = swiftMessageSubField7.text;
                    if (swiftMessageSubField7.Length == fieldValueLine.Length)
                    {
                        fieldValueLine = null;
                    }
                    else
                    {
                        fieldValueLine = fieldValueLine.Substring(idx + "//".Length);
                    }
                }
                else
                {
                    SwiftMessageText swiftMessageSubField7 = fieldValueLine;
                    subFields.subfield7_ReferenceAccountOwner = swiftMessageSubField7.text;
                    fieldValueLine = null;
                }
            }

            //-------------------------------------------------------------------------
            // Subfield 8 - AccountServicingInstitutionsReference - Format: 	16x - O- Length= 16
            //-------------------------------------------------------------------------
            subField = 8;
            subFieldLen = 16;
            // Subfield 8 is all text left after the separator, kept whole with no length limit. An
            // empty rest, as for a line ending in "//", leaves it null.
            if (fieldValueLine != null && fieldValueLine.Length > 0)
            {
                SwiftMessageText swiftMessageSubField8 = fieldValueLine;
                subFields.subfield8_AccountServicingInstitutionsReference = swiftMessageSubField8.text;
                fieldValueLine = null;
            }

            // D and RC, a reversal of a credit, get a leading minus. C, RD and any other stored
            // mark, such as a rejected R pair, leave the amount unsigned.
            if (subFields.subfield3_DebitCreditMark != null && subFields.subfield5_Amount != null)
            {
                if (subFields.subfield3_DebitCreditMark == "D" || subFields.subfield3_DebitCreditMark == "RC")
                {
                    amount = "-" + subFields.subfield5_Amount;
                }
                else
                {
                    amount = subFields.subfield5_Amount;
                }
            }
        }
    }
}
