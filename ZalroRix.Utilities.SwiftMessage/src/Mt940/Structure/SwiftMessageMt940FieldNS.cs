/*
 * Parses the lines of an MT940 :86: NS field, where each line begins with a two-digit subfield
 * number followed by its value. The constructor hands every non-empty line to HandleSubfields,
 * which reads the number, trims the rest and stores it in the matching SubFields member. Numbers 1
 * to 14 and 15 to 16 are appended to lists in line order, while each other handled number keeps
 * only the last value seen. Short lines, non-numeric prefixes and unhandled numbers are recorded
 * in parseErrors. GetValnerelClearingNo later turns a stored subfield 30 into a clearing number
 * through the BankClearing lookup.
 */
using System.Collections.Generic;
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SwiftMessage.Common;

namespace ZalroRix.Utilities.SwiftMessage.Mt940.Structure
{
    // :86:NS which contains a structured thematic version of the information.This version of NS can be described as 'client level', as it reveals
    // which client is entitled to the entry. In particular it reveals the clearing number for the client, which may differ from the clearing number
    // for the account holding unit. It also reveals the client number for the client within the client clearing area.
    // It is a multiple subfield and has a maximum of 1 lines with a maximum length of 80 characters per line.

    // /0/	Intended Purpose“                                   1
    // /15/	Client                                              1
    // /17/	Statement Text (1st & 2nd Line)                     1
    // /18/	Primanotennumber                                    1
    // /19/	Entry Time                                          1
    // /20/	Collection statements                               1
    // /22/	Client Account Owner                                1
    // /23/	Client Account Special Designation “Sonderdisp”    1
    // /24/	Tax rate                                            1
    // /25/	Period                                              1
    // /27/	Value DM                                            1
    // /28/	Foreign Exchange Rate                               1
    // /29/	Valuation Rate                                      1
    // /30/	Client Clearing Number                              1
    // /31/	Client Number                                       1
    // /32/	Client Account Type                                 1
    // /33/	Client Bank                                         1
    // /34/	Client Account Number

    internal class SwiftMessageMt940FieldNS
    {
        /// <summary>
        /// Every member stays null until a line with its number and a non-empty value arrives, so
        /// callers must handle null. None of the length limits listed in the header are enforced.
        /// </summary>
        public class SubFields
        {
            /// <summary>
            /// Created on the first line numbered 1 to 14. The numbers themselves are not kept, so
            /// lines "02 Second" then "01 First" give the list "Second", "First": the order follows
            /// the lines, not the numbers.
            /// </summary>
            public List<string> subfield1to14_IntendedPurpose;            // (0)  - Intended Purpose°
            /// <summary>
            /// Same handling as the intended-purpose list, for numbers 15 and 16.
            /// </summary>
            public List<string> subfield15to16_Client;                    // (15) - Client°
            public string subfield17_StatementText;                       // (17) - Statement Text(1st & 2nd Line) °
            public string subfield18_Primanotennumber;                    // (18) - Primanotennumber°
            public string subfield19_EntryTime;                           // (19) - Entry Time
            public string subfield20_CollectionStatements;                // (20) - Collection statements
            public string subfield22_ClientAccountOwner;                  // (22) - Client Account Owner°
            public string subfield23_ClientAccountSpecialDesignation;     // (23) - Client Account Special Designation °Sonderdisp°°
            public string subfield24_TaxRate;                             // (24) - Tax rate
            public string subfield25_Period;                              // (25) - Period
            public string subfield27_ValueDM;                             // (27) - Value DM
            public string subfield28_ForeignExchangeRate;                 // (28) - Foreign Exchange Rate
            public string subfield29_ValuationRate;                       // (29) - Valuation Rate
            public string subfield30_ClientClearingNumber;                // (30) - Client Clearing Number°
            public string subfield31_ClientNumber;                        // (31) - Client Number
            public string subfield32_ClientAccountType;                   // (32) - Client Account Type
            public string subfield33_ClientBank;                          // (33) - Client Bank
            public string subfield34_ClientAccountNumber;                 // (34) - Client Account Number°
        }
        /// <summary>
        /// Created in the constructor and filled only by HandleSubfields.
        /// </summary>
        public SubFields subFields;
        /// <summary>
        /// Receives one entry per rejected line; the next line is still parsed after an error.
        /// </summary>
        private ParseErrors parseErrors;

        /// <summary>
        /// Lines are handled independently and in list order, so order matters only for the two
        /// lists and for which value wins when a number repeats. Null or empty lines are skipped
        /// without an error.
        /// </summary>
        public SwiftMessageMt940FieldNS(SwiftMessageText swiftMessageFieldTag, List<SwiftMessageText> listFieldValueLines)
        {
            parseErrors = new ParseErrors();
            subFields = new SubFields();

            for (int idx = 0; idx < listFieldValueLines.Count; idx++)
            {
                SwiftMessageText fieldValueLine = listFieldValueLines[idx];
                if (fieldValueLine != null && fieldValueLine.text != null && fieldValueLine.text.Length > 0)
                {
                    HandleSubfields(swiftMessageFieldTag, fieldValueLine);
                }
            }
        }

        /// <summary>
        /// Returns null when no subfield 30 was stored. Leading zeros are removed before the
        /// lookup, so a stored "00123" is looked up as "123", and BankClearing decides the result
        /// for that number. It reads only subFields, so it gives a result only for lines the
        /// constructor has already parsed.
        /// </summary>
        public string GetValnerelClearingNo()
        {
            string valnerelClearingNo = null;
            if (subFields.subfield30_ClientClearingNumber != null)
            {
                string clearingNoWithoutLeadingZero = subFields.subfield30_ClientClearingNumber.TrimStart('0');
                valnerelClearingNo = BankClearing.Instance.GetValnerelClearingNo(clearingNoWithoutLeadingZero, false);
            }
            return valnerelClearingNo;
        }
        public ParseErrors GetParseErrors()
        {
            return parseErrors;
        }

        /// <summary>
        /// The first two characters must pass the numeric check, and the value is everything after
        /// them with the ends trimmed. For example, "17  Transfer text" stores "Transfer text" as
        /// subfield 17. A line is never split further, so one line fills at most one member.
        /// </summary>
        private void HandleSubfields(SwiftMessageText swiftMessageFieldTag, SwiftMessageText fieldValueLine)
        {
            //-------------------------------------------------------------------------
            // Subfield Element- 	Status	 size	Description
            //-------------------------------------------------------------------------
            int subFieldLen = 2;

            //  Field Identifier
            if (fieldValueLine.Length >= subFieldLen)
            {
                SwiftMessageText swiftMessageSubFieldElement = fieldValueLine.Substring(0, subFieldLen);
                //  Sub field len Field Identifier
                if (swiftMessageSubFieldElement.IsNumeric())
                {
                    int subfieldId = int.Parse(swiftMessageSubFieldElement.text);
                    SwiftMessageText swiftMessageSubFieldValue = fieldValueLine.Substring(subFieldLen);
                    swiftMessageSubFieldValue = swiftMessageSubFieldValue.Trim();

                    // An empty value ends handling before the number is examined. A line holding
                    // only a number, even one with no branch below, is therefore ignored without
                    // an error.
                    if (swiftMessageSubFieldValue.Length <= 0)
                    {
                        return;
                    }
                        
                    //-------------------------------------------------------------------------
                    // Subfield 1-14 - “Intended Purpose“ – O - Length=Max. 80   - einmalig repräsentiert
                    //-------------------------------------------------------------------------
                    if (subfieldId >= 1 && subfieldId <= 14)
                    {
                        // The list is created lazily, so it remains null, not empty, when no line
                        // numbered 1 to 14 appears.
                        if (subFields.subfield1to14_IntendedPurpose == null)
                        {
                            subFields.subfield1to14_IntendedPurpose = new List<string>();
                        }
                        subFields.subfield1to14_IntendedPurpose.Add(swiftMessageSubFieldValue.text);
                    }
                    //-------------------------------------------------------------------------
                    // Subfield 15-16 - Client  - O - Length=Max. 80    - einmalig repräsentiert
                    //-------------------------------------------------------------------------
                    else if (subfieldId >= 15 && subfieldId <= 16)
                    {
                        // Created on the first line numbered 15 or 16; repeated lines with either
                        // number are appended, never replaced.
                        if (subFields.subfield15to16_Client == null)
                        {
                            subFields.subfield15to16_Client = new List<string>();
                        }
                        subFields.subfield15to16_Client.Add(swiftMessageSubFieldValue.text);
                    }
                    //-------------------------------------------------------------------------
                    // Subfield 17 - Statement Text - O - Length=Max. 80
                    //-------------------------------------------------------------------------
                    else if (subfieldId == 17)
                    {
                        // A repeated 17 line replaces the previous text instead of being joined to
                        // it. The same last-value rule holds for every single-value number handled
                        // below.
                        subFields.subfield17_StatementText = swiftMessageSubFieldValue.text;
                    }
                    //-------------------------------------------------------------------------
                    // Subfield 18-  - O - Length=Max. 80
                    //-------------------------------------------------------------------------
                    else if (subfieldId == 18)
                    {
                        subFields.subfield18_Primanotennumber = swiftMessageSubFieldValue.text;
                    }
                    //-------------------------------------------------------------------------
                    // Subfield 19Entry Time- O - Length=1000
                    //-------------------------------------------------------------------------
                    else if (subfieldId == 19)
                    {
                        // Stored as raw text; no time format is checked, and the same holds for
                        // the collection statements in subfield 20.
                        subFields.subfield19_EntryTime = swiftMessageSubFieldValue.text;
                    }
                    //-------------------------------------------------------------------------
                    // Subfield 20 - Collection statements – O - Length=1000
                    //-------------------------------------------------------------------------
                    else if (subfieldId == 20)
                    {
                        subFields.subfield20_CollectionStatements = swiftMessageSubFieldValue.text;
                    }
                    //-------------------------------------------------------------------------
                    // Subfield 22 - Client Account Owner – O - Length=Max. 35 ° – einmalig repräsentiert
                    //-------------------------------------------------------------------------
                    else if (subfieldId == 22)
                    {
                        subFields.subfield22_ClientAccountOwner = swiftMessageSubFieldValue.text;
                    }
                    //-------------------------------------------------------------------------
                    // Subfield 23 - Client Account Special Designation °Sonderdisp°° – O - Length=Max. 25
                    //-------------------------------------------------------------------------
                    else if (subfieldId == 23)
                    {
                        subFields.subfield23_ClientAccountSpecialDesignation = swiftMessageSubFieldValue.text;
                    }
                    //-------------------------------------------------------------------------
                    // Subfield 24 - Tax rate – O - Length=Max. 35
                    //-------------------------------------------------------------------------
                    else if (subfieldId == 24)
                    {
                        subFields.subfield24_TaxRate = swiftMessageSubFieldValue.text;
                    }
                    //-------------------------------------------------------------------------
                    // Subfield 25 - Period – O - Length=Max. 15
                    //-------------------------------------------------------------------------
                    else if (subfieldId == 25)
                    {
                        subFields.subfield25_Period = swiftMessageSubFieldValue.text;
                    }
                    //-------------------------------------------------------------------------
                    // Subfield 27 - Value DM – O - Length=Max. 34
                    //-------------------------------------------------------------------------
                    else if (subfieldId == 27)
                    {
                        // Values 27 to 29 are kept as the text received, so any separator or sign
                        // in the file is preserved and no number parsing can fail here.
                        subFields.subfield27_ValueDM = swiftMessageSubFieldValue.text;
                    }
                    //-------------------------------------------------------------------------
                    // Subfield 28 - Foreign Exchange Rate – O - Length=Max. 14
                    //-------------------------------------------------------------------------
                    else if (subfieldId == 28)
                    {
                        subFields.subfield28_ForeignExchangeRate = swiftMessageSubFieldValue.text;
                    }
                    //-------------------------------------------------------------------------
                    // Subfield 29 - Valuation Rate – O - Length=Max. 16
                    //-------------------------------------------------------------------------
                    else if (subfieldId == 29)
                    {
                        subFields.subfield29_ValuationRate = swiftMessageSubFieldValue.text;
                    }
                    //-------------------------------------------------------------------------
                    // Subfield 30 - Client Clearing Number – O - Length=Max. 9
                    //-------------------------------------------------------------------------
                    else if (subfieldId == 30)
                    {
                        // Kept with any leading zeros; GetValnerelClearingNo strips them only for
                        // the lookup.
                        subFields.subfield30_ClientClearingNumber = swiftMessageSubFieldValue.text;
                    }
                    //-------------------------------------------------------------------------
                    // Subfield 31 - Client Number – O - Length=Max. 50
                    //-------------------------------------------------------------------------
                    else if (subfieldId == 31)
                    {
                        subFields.subfield31_ClientNumber = swiftMessageSubFieldValue.text;
                    }
                    //-------------------------------------------------------------------------
                    // Subfield 32 - Client Account Type – O - Length=Max. 3
                    //-------------------------------------------------------------------------
                    else if (subfieldId == 32)
                    {
                        subFields.subfield32_ClientAccountType = swiftMessageSubFieldValue.text;
                    }
                    //-------------------------------------------------------------------------
                    // Subfield 33 - Client Bank – O - Length=Max. 12
                    //-------------------------------------------------------------------------
                    else if (subfieldId == 33)
                    {
                        subFields.subfield33_ClientBank = swiftMessageSubFieldValue.text;
                    }
                    //-------------------------------------------------------------------------
                    // Subfield 34 - Client Account Number° – O - Length=Max. 34
                    //-------------------------------------------------------------------------
                    else if (subfieldId == 34)
                    {
                        // Stored as the trimmed text after the number, without a check against the
                        // 34-character limit in the header.
                        subFields.subfield34_ClientAccountNumber = swiftMessageSubFieldValue.text;
                    }
                    //-------------------------------------------------------------------------
                    // Subfields are unstructured subfield length = fieldValueLine.Length
                    //-------------------------------------------------------------------------
                    else
                    {
                        // Two-digit numbers outside 1 to 20, 22 to 25 and 27 to 34, that is 00,
                        // 21, 26 and 35 to 99, end here. The error points at the number itself and
                        // the line's value is discarded.
                        parseErrors.Add(ParseError.ErrorLevel.Error, swiftMessageSubFieldElement.firstPos_LineNumber, swiftMessageSubFieldElement.firstPos_ColumnNumber,
                            ResourceSwiftMessage.SwiftMessageField,
                            string.Format(ResourceSwiftMessage.SwiftMessageFieldError_WrongSubfieldNS1, swiftMessageFieldTag, swiftMessageSubFieldElement, fieldValueLine)
                        );
                    }
                }
                else
                {
                    // A prefix that fails the numeric check, such as "A1", rejects the whole line.
                    // The error position is the start of that prefix.
                    parseErrors.Add(ParseError.ErrorLevel.Error, swiftMessageSubFieldElement.firstPos_LineNumber, swiftMessageSubFieldElement.firstPos_ColumnNumber,
                        ResourceSwiftMessage.SwiftMessageField,
                        string.Format(ResourceSwiftMessage.SwiftMessageFieldError_WrongSubfieldContentNS, swiftMessageFieldTag, fieldValueLine)
                        );
                }
            }
            else
            {
                // A line of a single character cannot hold a two-digit number and is reported at
                // its own position.
                parseErrors.Add(ParseError.ErrorLevel.Error, fieldValueLine.firstPos_LineNumber, fieldValueLine.firstPos_ColumnNumber,
                    ResourceSwiftMessage.SwiftMessageField,
                    string.Format(ResourceSwiftMessage.SwiftMessageFieldError_WrongSubfieldContentNS, swiftMessageFieldTag, fieldValueLine)
                    );
            }
        }
    }
}
