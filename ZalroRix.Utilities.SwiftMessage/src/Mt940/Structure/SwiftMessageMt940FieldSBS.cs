/*
 * Parses the value lines of one SBS field of an MT940 message into an SbsFields holder. The member
 * to fill is chosen by the digits after the SBSB or SBSK prefix of the tag. The constructor
 * creates the error list and the holder, then runs HandleField, which passes each non-empty line
 * to HandleSbsfields. That method uses GetFieldTagNumber to pick the member and records unknown
 * tags as parse errors instead of throwing. Callers then read the public sbsFields, can turn the
 * stored clearing number into a VALNEREL string with GetValnerelClearingNo, and collect problems
 * with GetParseErrors.
 */
using ZalroRix.Shared.Core;
using System.Collections.Generic;
using ZalroRix.Utilities.SwiftMessage.Common;

namespace ZalroRix.Utilities.SwiftMessage.Mt940.Structure
{
    /// <summary>
    /// DomesticSwiftFields for SBS which are used outside Switzerland
    /// </summary>
    internal class SwiftMessageMt940FieldSBS
    {
        /// <summary>
        /// Plain holder filled by HandleSbsfields; members whose tag never appears stay null.
        /// </summary>
        public class SbsFields
        {
            public string clientBankClearingNumber;
            public string clientBankName;
            public string clientBankPostalCodeCity;
            public string clientAccountDescription;
            public string clientAccountHolderName;
            public string clientAccountHolderAddress;
            public string clientAccountHolderPostalCodeCity;
        }

        /// <summary>
        /// Result of parsing, read directly by callers; repeated HandleField calls on one instance
        /// keep writing into this same object.
        /// </summary>
        public SbsFields sbsFields;

        /// <summary>
        /// Tag prefixes tested with StartsWith; the digits after them select the member, so the
        /// prefix length also sets where GetFieldTagNumber cuts the tag.
        /// </summary>
        const string SbsFieldPrefixSbsb = "SBSB";
        const string SbsFieldPrefixSbsk = "SBSK";

        /// <summary>
        /// Collects problems per instance so parsing carries on past bad tags; callers must fetch
        /// it with GetParseErrors to see them.
        /// </summary>
        ParseErrors parseErrors;

        /// <summary>
        /// Constructor
        /// </summary>
        /// <param name="swiftMessageFieldTag"></param> 
        /// <param name="listFieldValueLines"></param> e.g. 01830035:EURO POLDER BANK:0000 AMSTERDAM
        /// <param name="valnerelClearingNo"></param>
        public SwiftMessageMt940FieldSBS(
            SwiftMessageText swiftMessageFieldTag,
            List<SwiftMessageText> listFieldValueLines,
            ref string valnerelClearingNo)
        {
            // Created before HandleField runs, because HandleSbsfields adds to it on any unknown
            // tag.
            parseErrors = new ParseErrors();

            // On a new instance the field is still null here, so a holder is always created and
            // HandleSbsfields can write into it without null checks.
            if (sbsFields == null)
            {
                sbsFields = new SbsFields();
            }

            // The whole parse happens during construction, so sbsFields and the errors are ready
            // as soon as the constructor returns.
            HandleField(
                swiftMessageFieldTag,
                listFieldValueLines,
                ref valnerelClearingNo);
        }

        /* Samples:
        Sample: SBSB1   : 01830035:EURO POLDER BANK:0000 AMSTERDAM
        Sample: SBSB01  : 01830035:EURO POLDER BANK:0000 AMSTERDAM

        Sample multiple SBS blocks:
        SBSB01  : 01830035:EURO POLDER BANK:0000 AMSTERDAM
        SBSK01  : Account holder name
        SBSB02  : 50006568:Swiss National Bank:8002 Zürich
        SBSK02  : Account holder name

        Character set: requires special character set
        Qualification line 0: ClearingNumber (required)
        Qualification line 1: Bank name of BIC code 12 (optional)
        Qualification line 2: Bank street name (optional)
        Qualification line 3: Bank runtime and town name (optional)
         */

        /// <summary>
        /// Handle the swiftMessageFieldTag and fieldValueLins for field SBS
        /// </summary>
        /// <param name="swiftMessageFieldTag"></param> e.g. SBSB01
        /// <param name="listFieldValueLines"></param> e.g. 01830035:EURO POLDER BANK:0000 AMSTERDAM
        /// <param name="valnerelClearingNo"></param>
        public void HandleField(SwiftMessageText swiftMessageFieldTag, List<SwiftMessageText> listFieldValueLines, ref string valnerelClearingNo)
        {
            for (int i = 0; i < listFieldValueLines.Count; i++)
            {
                SwiftMessageText fieldValueLine = listFieldValueLines[i];

                // Null or empty lines are skipped without an error, so a blank continuation line
                // neither overwrites a stored value nor adds to parseErrors.
                if (fieldValueLine != null && fieldValueLine.text != null && fieldValueLine.text.Length > 0)
                {
                    // Every line of one tag goes to the same member, so with several non-empty
                    // lines the last one wins.
                    HandleSbsfields(swiftMessageFieldTag, fieldValueLine);
                }
            }
        }

        /// <summary>
        /// Return VALNEREL data string such as "USABA:021000021" from sbsFields
        /// </summary>
        public string GetValnerelClearingNo()
        {
            // Only the SBSB00 clearing number is passed on, with null for the second argument; if
            // no SBSB00 line was parsed, that value is still null.
            return SwiftMessageMt940Field25.GetValnerelClearingNo(sbsFields.clientBankClearingNumber, null);
        }

        /// <summary>
        /// Returns the ParseErrors
        /// </summary>
        public ParseErrors GetParseErrors()
        {
            return parseErrors;
        }

        /// <summary>
        /// Handle one value line
        /// </summary>
        /// <param name="swiftMessageFieldTag"></param> e.g. SBSB01, SBSB02, SBSK01, SBSK02 
        /// <param name="fieldValueLine"></param> e.g. EURO POLDER BANK
        void HandleSbsfields(SwiftMessageText swiftMessageFieldTag, SwiftMessageText fieldValueLine)
        {
            // The SBSB branch holds bank data; e.g. tag "SBSB01" with line "01830035:EURO POLDER
            // BANK:0000 AMSTERDAM" gives number 1 and stores the whole line, not split at the
            // colons, in clientBankName.
            if (swiftMessageFieldTag.StartsWith(SbsFieldPrefixSbsb))
            {
                int? fieldTagNumber = GetFieldTagNumber(swiftMessageFieldTag, SbsFieldPrefixSbsb);

                if (fieldTagNumber.HasValue)
                {
                    switch (fieldTagNumber)
                    {
                        // Number 0 is the clearing number that GetValnerelClearingNo later reads.
                        case 0:
                            sbsFields.clientBankClearingNumber = fieldValueLine.text;
                            break;
                        case 1:
                            sbsFields.clientBankName = fieldValueLine.text;
                            break;
                        // Number 2 is accepted without an error, but its text is not stored
                        // anywhere.
                        case 2:
                            break;
                        case 3:
                            sbsFields.clientBankPostalCodeCity = fieldValueLine.text;
                            break;
                        case 4:
                            sbsFields.clientAccountDescription = fieldValueLine.text;
                            break;
                        default:
                            // Reached for numbers above 4 and also for the -1 that
                            // GetFieldTagNumber returns when the digits cannot be read, e.g.
                            // "SBSB" alone or "SBSBX1".
                            parseErrors.Add(ParseError.ErrorLevel.ERROR,
                                fieldValueLine.firstPos_LineNumber,
                                fieldValueLine.firstPos_ColumnNumber,
                                ResourceSwiftMessage.SwiftMessageField,
                                string.Format(ResourceSwiftMessage.SwiftMessageFieldError_IgnoringUnknownField,
                                    swiftMessageFieldTag + ":" + fieldValueLine));
                            break;
                    }
                }
                else {
                    parseErrors.Add(ParseError.ErrorLevel.ERROR,
                        fieldValueLine.firstPos_LineNumber,
                        fieldValueLine.firstPos_ColumnNumber,
                        ResourceSwiftMessage.SwiftMessageField,
                        string.Format(ResourceSwiftMessage.SwiftMessageFieldError_IgnoringUnknownField,
                            swiftMessageFieldTag + ":" + fieldValueLine ));
                }
            }
            else {
                // The SBSK branch holds account holder data with its own numbering: 1 name, 2
                // address, 3 postal code and city.
                if (swiftMessageFieldTag.StartsWith(SbsFieldPrefixSbsk))
                {
                    int? fieldTagNumber = GetFieldTagNumber(swiftMessageFieldTag, SbsFieldPrefixSbsk);
                    if (fieldTagNumber.HasValue)
                    {
                        switch (fieldTagNumber)
                        {
                            // SBSK00 is accepted and dropped, like SBSB02.
                            case 0:
                                break;
                            case 1:
                                sbsFields.clientAccountHolderName = fieldValueLine.text;
                                break;
                            case 2:
                                sbsFields.clientAccountHolderAddress = fieldValueLine.text;
                                break;
                            case 3:
                                sbsFields.clientAccountHolderPostalCodeCity = fieldValueLine.text;
                                break;
                            default:
                                // SBSK04 and higher, and unreadable numbers (-1), end here; SBSK
                                // has no member for 4, unlike SBSB.
                                parseErrors.Add(ParseError.ErrorLevel.ERROR,
                                    fieldValueLine.firstPos_LineNumber,
                                    fieldValueLine.firstPos_ColumnNumber,
                                    ResourceSwiftMessage.SwiftMessageField,
                                    string.Format(ResourceSwiftMessage.SwiftMessageFieldError_IgnoringUnknownField,
                                        swiftMessageFieldTag + ":" + fieldValueLine));
                                break;
                        }
                    }
                    else
                    {
                        parseErrors.Add(ParseError.ErrorLevel.ERROR,
                            fieldValueLine.firstPos_LineNumber,
                            fieldValueLine.firstPos_ColumnNumber,
                            ResourceSwiftMessage.SwiftMessageField,
                            string.Format(ResourceSwiftMessage.SwiftMessageFieldError_IgnoringUnknownField,
                                swiftMessageFieldTag + ":" + fieldValueLine));
                    }
                }
                else {
                    // A tag with neither prefix is logged for each of its non-empty lines, so one
                    // bad tag with three lines adds three errors.
                    parseErrors.Add(ParseError.ErrorLevel.ERROR,
                            fieldValueLine.firstPos_LineNumber,
                            fieldValueLine.firstPos_ColumnNumber,
                            ResourceSwiftMessage.SwiftMessageField,
                            string.Format(ResourceSwiftMessage.SwiftMessageFieldError_IgnoringUnknownField,
                                swiftMessageFieldTag + ":" + fieldValueLine));
                }
            }
        }

        /// <summary>
        /// Return the number of a SwiftMessageFieldTag, e.g. "SBSB01" returns 1
        /// </summary>
        /// <param name="swiftMessageFieldTag"></param> e.g. "SBSB00", "SBSB01", "SBSK00"..."SBSK04" 
        /// <param name="SbsFieldPrefix"></param> "SBSB" or "SBSK"
        int? GetFieldTagNumber(SwiftMessageText swiftMessageFieldTag, string SbsFieldPrefix)
        {
            // Sentinel for "no number"; it is never a valid case label, so callers' switch
            // statements send it to their default error branch.
            const int tagNumberParseError = -1;
            int tagNumber = tagNumberParseError;

            // The tag must be longer than the prefix so at least one character follows it; "SBSB"
            // (4 characters) against the 4-character prefix fails and yields -1. The prefix itself
            // is not checked here, so callers test StartsWith first.
            if (swiftMessageFieldTag != null && swiftMessageFieldTag.text != null && swiftMessageFieldTag.text.Length > SbsFieldPrefix.Length)
            {
                // Cuts off the prefix; e.g. "SBSK02" with "SBSK" leaves "02".
                SwiftMessageText swiftMessageTextNumber = swiftMessageFieldTag.Substring(SbsFieldPrefix.Length);
                if (swiftMessageTextNumber.IsNumeric())
                {
                    // Leading zeros are dropped by the parse, so "02" and "2" both give 2.
                    tagNumber = int.Parse(swiftMessageTextNumber.text);
                }
            }
            // The int is always wrapped in a non-null int?, so failure shows up as -1, not as a
            // missing value.
            return tagNumber;
        }
    }
}
