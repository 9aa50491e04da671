/*
 * Wraps a piece of message text together with the line and column where it starts in the source,
 * so parse errors can point at the original position. The string-like methods return new
 * instances. Substring recomputes the start position by counting line breaks before the cut, and
 * the trim and line helpers build on it. Static helpers validate bank addresses, expand short
 * booking dates against a value date, and decide whether leftover text should be reported as a
 * warning.
 */
namespace ZalroRix.Utilities.SwiftMessage.Common
{
    using global::ZalroRix.Shared.Core;
    using static global::ZalroRix.Shared.Compression.Targz;
    using global::SELLAZA.CoreLib;
    using global::ZalroRix.Utilities.SharedUtilities;
    using global::ZalroRix.Utilities.SharedUtilities.Data.AccountTransactions;

    using System;
    using System.Collections.Generic;
    
    public partial class SwiftMessageText
    {
        /// <summary>
        /// May be null; Length, StartsWith, EndsWith, TrimStart, IndexOf(string), LastIndexOf and
        /// ToString allow for that, while members such as Substring, Replace and GetFirstLine read
        /// it directly.
        /// </summary>
        public readonly string text;

        /// <summary>
        /// After a line break, Substring numbers columns from 1.
        /// </summary>
        public readonly int firstPos_LineNumber;

        public readonly int firstPos_ColumnNumber;

        /// <summary>
        /// Handed by reference to every instance derived from this one; Equals and GetHashCode
        /// ignore it.
        /// </summary>
        public readonly List<TargzFile> listTargzFile;

        public const string BlockSeparatorStart = "{";
        public const string BlockSeparatorEnd = "}";

        public const string SubblockSeparatorStart = "{";
        public const string SubblockSeparatorEnd = "}";

        public const string SeparatorBlockType = ":";
        public const string FieldSeparatorStart = ":";
        public const string FieldSeparatorEnd = ":";
        public const string LastFieldTrailer = "\u002D";

        /// <summary>
        /// Char 26; TrimEnd turns it into a space so it is trimmed away, and IsWhiteSpace counts it
        /// as whitespace.
        /// </summary>
        private const char EndOfFile = (char)26;

        /// <summary>
        /// Null text at position 0, 0; Length then reports -1.
        /// </summary>
        public SwiftMessageText()
        {
            this.text = null;
            this.firstPos_LineNumber = 0;
            this.firstPos_ColumnNumber = 0;
            this.listTargzFile = null;
        }

        public SwiftMessageText(SwiftMessageText swiftMessageText)
        {
            this.text = swiftMessageText.text;
            this.firstPos_LineNumber = swiftMessageText.firstPos_LineNumber;
            this.firstPos_ColumnNumber = swiftMessageText.firstPos_ColumnNumber;
            this.listTargzFile = swiftMessageText.listTargzFile;
        }

        public SwiftMessageText(string swiftMessageText, int firstPos_LineNumber, int firstPos_ColumnNumber, List<TargzFile> listTargzFile)
        {
            this.text = swiftMessageText;
            this.firstPos_LineNumber = firstPos_LineNumber;
            this.firstPos_ColumnNumber = firstPos_ColumnNumber;
            this.listTargzFile = listTargzFile;
        }

        /// <summary>
        /// Takes the rest from startIndex; startIndex equal to Length gives an empty text placed at
        /// the end.
        /// </summary>
        public SwiftMessageText Substring(int startIndex)
        {
            int length = this.text.Length - startIndex;
            
            return Substring(startIndex, length);
        }

        public SwiftMessageText Substring(int startIndex, int length)
        {
            string text = this.text.Substring(startIndex, length);
            int firstPos_LineNumber = this.firstPos_LineNumber;
            int firstPos_ColumnNumber = this.firstPos_ColumnNumber + startIndex;

            string textStart = this.text.Substring(0, startIndex);
            
            int indexLineBreak = textStart.IndexOf("\n", 0);
            while (indexLineBreak >= 0)
            {
                if (indexLineBreak+1 < textStart.Length)
                {
                    textStart = textStart.Substring(indexLineBreak+1);
                }
                else 
                {
                    // A break as the last character before the cut leaves nothing on the new line,
                    // so the column becomes 1.
                    textStart = string.Empty;
                }
                firstPos_LineNumber++;
                firstPos_ColumnNumber = textStart.Length+1;
                
                indexLineBreak = textStart.IndexOf("\n", 0);
            }

            return new SwiftMessageText(text, firstPos_LineNumber, firstPos_ColumnNumber, this.listTargzFile);
        }

        public bool StartsWith(string value)
        {
            bool result = false;

            if (this.text != null)
            {
                result = this.text.StartsWith(value);
            }

            return result;
        }
        
        public bool EndsWith(string value)
        {
            bool result = false;

            if (this.text != null)
            {
                result = this.text.EndsWith(value);
            }

            return result;
        }

        /// <summary>
        /// Skips leading characters accepted by IsWhiteSpace, chars 26 and 1 included, and goes
        /// through Substring so the start position follows any skipped line breaks. With null,
        /// empty or unindented text it returns a new instance equal to this one.
        /// </summary>
        public SwiftMessageText TrimStart()
        {
            SwiftMessageText result = new SwiftMessageText(this.text, firstPos_LineNumber, this.firstPos_ColumnNumber, this.listTargzFile);

            if (result != null)
            {
                if (!string.IsNullOrEmpty(this.text))
                {
                    int index = 0;
                    for (int i = 0; i < this.text.Length; i++)
                    {
                        if (!IsWhiteSpace(this.text[i]))
                        {
                            break;
                        }

                        index++;
                    }

                    if (index > 0)
                    {
                        result = result.Substring(index);
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Only leading '\n' and '\r' are skipped; trimChars decides just whether trimming happens,
        /// by being non-null and non-empty, and its characters are not compared.
        /// </summary>
        public SwiftMessageText TrimStart(params char[] trimChars)
        {
            SwiftMessageText result = new SwiftMessageText(this.text, firstPos_LineNumber, this.firstPos_ColumnNumber, this.listTargzFile);

            if (trimChars != null && trimChars.Length > 0)
            {
                if (result != null)
                {
                    if (!string.IsNullOrEmpty(this.text))
                    {
                        int index = 0;
                        for (int i = 0; i < this.text.Length; i++)
                        {
                            if (this.text[i] != '\n' && this.text[i] != '\r')
                            {
                                break;
                            }

                            index++;
                        }

                        if (index > 0)
                        {
                            result = result.Substring(index);
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Chars 26 and 1 become spaces so string.TrimEnd removes them with the trailing
        /// whitespace; those characters inside the text also become spaces. Cutting only at the end
        /// leaves the start position unchanged.
        /// </summary>
        public SwiftMessageText TrimEnd()
        {
            string textTrimmed = this.text.Replace((char)SwiftMessageText.EndOfFile, (char)32).Replace((char)1, (char)32).TrimEnd();
            SwiftMessageText result = new SwiftMessageText(textTrimmed, firstPos_LineNumber, this.firstPos_ColumnNumber, this.listTargzFile);

            return result;
        }

        /// <summary>
        /// The leading trim runs first so Substring adjusts the position before the end is cut.
        /// </summary>
        public SwiftMessageText Trim()
        {
            SwiftMessageText result = this.TrimStart().TrimEnd();

            return result;
        }

        public int IndexOf(string value)
        {
            int result = -1;

            if (!string.IsNullOrEmpty(this.text))
            {
                result = this.text.IndexOf(value);
            }

            return result;
        }

        /// <summary>
        /// Needs non-null text; the overload above checks for it.
        /// </summary>
        public int IndexOf(string value, int startIndex)
        {
            int result = -1;

            result = this.text.IndexOf(value, startIndex);

            return result;
        }

        public int LastIndexOf(string value)
        {
            int result = -1;

            if (!string.IsNullOrEmpty(this.text))
            {
                result = this.text.LastIndexOf(value);
            }

            return result;
        }

        /// <summary>
        /// Reports -1 for null text, so length checks such as Length &gt;= 15 fail on null.
        /// </summary>
        public int Length
        {
            get
            {
                int result = -1;

                if (this.text != null)
                {
                    result = this.text.Length;
                }

                return result;
            }
        }

        /// <summary>
        /// Keeps the original start position even when the replacement changes the text's length.
        /// </summary>
        public SwiftMessageText Replace(char oldChar, char newChar)
        {
            SwiftMessageText swiftMessageText = new SwiftMessageText(this.text.Replace(oldChar, newChar), firstPos_LineNumber, this.firstPos_ColumnNumber, this.listTargzFile);

            return swiftMessageText;
        }

        public SwiftMessageText Replace(string oldText, string newText)
        {
            SwiftMessageText swiftMessageText = new SwiftMessageText(this.text.Replace(oldText, newText), firstPos_LineNumber, this.firstPos_ColumnNumber, this.listTargzFile);

            return swiftMessageText;
        }

        /// <summary>
        /// Returns the empty string for null text, which is what string.Format prints for a block's
        /// text in parse errors.
        /// </summary>
        public override string ToString()
        {
            string result = string.Empty;

            if (this.text != null)
            {
                result = this.text;
            }

            return result;
        }

        /// <summary>
        /// Accepts 8 or more characters: 4 letters, 2 letters, 2 letters or digits, then an
        /// optional alphanumeric rest, so "ABCDXYZZ" splits into ABCD, XY and ZZ. Null or shorter
        /// text is rejected before any indexing.
        /// </summary>
        public static bool IsValidSwiftAddress(string swiftAddress)
        {
            bool result = true;

            if (swiftAddress == null)
            {
                result = false;
            }

            if (result)
            {
                if (swiftAddress.Length < 8)
                {
                    result = false;
                }
            }

            if (result)
            {
                // Trimming away the first character, and then the last, must leave at least 2
                // characters, so "AAAAAAAB" fails because only "B" remains, and one repeated
                // character fails outright.
                if (swiftAddress.Trim(swiftAddress[0]).Length <= 1)
                {
                    result = false;
                }
                else
                {
                    if (swiftAddress.Trim(swiftAddress[swiftAddress.Length-1]).Length <= 1)
                    {
                        result = false;
                    }
                }
            }
            
            if (result)
            {
                string bankCode = swiftAddress.Substring(0, 4);
                string countryCode = swiftAddress.Substring(4, 2);
                string locationCode = swiftAddress.Substring(6, 2);

                result = bankCode.IsAlpha() && countryCode.IsAlpha() && locationCode.IsAlphaNumeric();

                if (result)
                {
                    if (swiftAddress.Length > 8)
                    {
                        // Everything after the location code, such as a 4-character branch from a
                        // 12-character header address, must pass IsAlphaNumeric.
                        string branchDepartmentCode = swiftAddress.Substring(8);

                        result = branchDepartmentCode.IsAlphaNumeric();
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Expands a 4-digit booking date (MMdd) to yyMMdd, taking the year from the 6-digit value
        /// date (yyMMdd). Returns null when either input is empty, has the wrong length, or no date
        /// can be built.
        /// </summary>
        public static string ExpandBookingDate(string bookingDate, string valutaDate)
        {
            string result = null;

            if (!string.IsNullOrEmpty(bookingDate) && !string.IsNullOrEmpty(valutaDate))
            {
                if (bookingDate.Length == 4 && valutaDate.Length == 6)
                {
                    if (Date.ValidateDate(bookingDate) && Date.ValidateDate(valutaDate))
                    {
                        try
                        {
                            int year = int.Parse(valutaDate.Substring(0, 2));
                            year = DateTimeEx.ExpandYear(year);

                            int month = int.Parse(valutaDate.Substring(2, 2));
                            int day = int.Parse(valutaDate.Substring(4, 2));
                            DateTime utaDateTime = new DateTime(year, month, day);

                            month = int.Parse(bookingDate.Substring(0, 2));
                            day = int.Parse(bookingDate.Substring(2, 2));

                            DateTime? bookingDateTime = null;

                            // Tries the booking day in the year before, the same year and the year
                            // after, and keeps the one nearest the value date. If the value date
                            // is Dec 30 of year Y and the booking date is 0102, Jan 2 of Y+1 is 3
                            // days away and beats Jan 2 of Y, about a year away.
                            GetNearestBookingDate(year - 1, month, day, utaDateTime, ref bookingDateTime);
                            GetNearestBookingDate(year, month, day, utaDateTime, ref bookingDateTime);
                            GetNearestBookingDate(year + 1, month, day, utaDateTime, ref bookingDateTime);

                            if (bookingDateTime != null)
                            {
                                result = bookingDateTime.Value.ToString("yyMMdd");
                            }
                        }
                        catch (Exception)
                        {
                            result = null;
                        }
                    }

                    // Fallback that puts the booking month and day into the value date's year
                    // without the nearest-year search; it is reached when validation failed or
                    // every candidate date threw.
                    if (string.IsNullOrEmpty(result))
                    {
                        // This runs even when ValidateDate failed, so text that is not a number
                        // throws inside the try and leaves the result null.
                        try
                        {
                            int year = int.Parse(valutaDate.Substring(0, 2));
                            year = DateTimeEx.ExpandYear(year);

                            int month = int.Parse(bookingDate.Substring(0, 2));
                            int day = int.Parse(bookingDate.Substring(2, 2));
                            DateTime time = new DateTime(year, month, day);
                            result = time.ToString("yyMMdd");
                        }
                        catch (Exception)
                        {
                            result = null;
                        }
                    }
                }
            }

            return result;
        }

        /// <summary>
        /// Sets bookingDateTime to the given day when none is set yet or when this day is strictly
        /// nearer the value date, so on a tie the earlier candidate stays. A day that does not
        /// exist, such as Feb 29 in a non-leap year, throws in the DateTime constructor and is
        /// skipped by the empty catch.
        /// </summary>
        private static void GetNearestBookingDate(int year, int month, int day, DateTime valutaDateTime, ref DateTime? bookingDateTime)
        {
            try
            {
                double? diffBookingMs = null;
                double? diffMs = null;

                if (bookingDateTime != null)
                {
                    diffBookingMs = Math.Abs((bookingDateTime.Value - valutaDateTime).TotalMilliseconds);
                }

                DateTime time = new DateTime(year, month, day);
                diffMs = Math.Abs((time - valutaDateTime).TotalMilliseconds);

                if (diffBookingMs != null && diffMs != null)
                {
                    if (diffMs < diffBookingMs)
                    {
                        bookingDateTime = time;
                    }
                }
                else 
                {
                    if (diffMs != null)
                    {
                        bookingDateTime = time;
                    }
                }
            }
            catch (Exception)
            {}
        }
        /// <summary>
        /// Returns false without a warning for null, empty or LastFieldTrailer-valued text, for the
        /// fixed marker line also skipped in GetNoneSwiftMessageBlock, and for texts with two fixed
        /// prefixes. Any other text returns true and adds a WARNING when parseErrors is not null.
        /// </summary>
        public static bool IsUnexpectedText(SwiftMessageText unexpectedText, ParseErrors parseErrors)
        {
            bool result = true;

            if (unexpectedText != null)
            {
                if (unexpectedText.Length <= 0)
                {
                    result = false;
                }
                else if (unexpectedText.text == "\u002D")
                {
                    result = false;
                }
                else if (unexpectedText.text == "940 02")
                {
                    result = false;
                }
                else if (unexpectedText.StartsWith("FINNOVA/") || unexpectedText.StartsWith("MAMMUTERP/"))
                {
                    result = false;
                }

                if (result)
                {
                    if (parseErrors != null)
                    {
                        parseErrors.Add(ParseError.ErrorLevel.WARNING, unexpectedText.firstPos_LineNumber, unexpectedText.firstPos_ColumnNumber, ResourceSwiftMessage.SwiftMessageField, string.Format(ResourceSwiftMessage.SwiftMessageFieldError_IgnoringUnknownFormat, unexpectedText));
                    }
                }
            }
            else 
            {
                result = false;
            }

            return result;
        }

        /// <summary>
        /// Returns the text up to, not including, the first "\n", positioned by Substring; a
        /// preceding "\r" stays in the line. With no line break it returns this same instance.
        /// </summary>
        public SwiftMessageText GetFirstLine()
        {
            SwiftMessageText result = null;

            int indexEndOfline = this.text.IndexOf("\n", 0);
            if (indexEndOfline >= 0)
            {
                result = this.Substring(0, indexEndOfline);
            }
            else 
            {
                result = this;
            }

            return result;
        }

        /// <summary>
        /// Returns the text after the first "\n"; with no line break, Substring(Length) gives an
        /// empty text positioned at the end.
        /// </summary>
        public SwiftMessageText RemoveFirstLine()
        {
            SwiftMessageText result = null;

            const int lineBreakLength = 1;

            int indexEndOfline = this.text.IndexOf("\n", 0);
            if (indexEndOfline >= 0)
            {
                int finalIndex = indexEndOfline+lineBreakLength;

                result = this.Substring(finalIndex);
            }
            else 
            {
                int finalIndex = this.Length;

                result = this.Substring(finalIndex);
            }

            return result;
        }

        /// <summary>
        /// Beyond what char.IsWhiteSpace accepts, char 26 (EndOfFile) and char 1 also count as
        /// whitespace.
        /// </summary>
        public static bool IsWhiteSpace(char ch)
        {
            return char.IsWhiteSpace(ch) ||
                    ch == (char)32 ||
                    ch == (char)12 ||
                    ch == (char)10 ||
                    ch == (char)13 ||
                    ch == (char)9 ||
                    ch == (char)11 ||
                    ch == (char)26 ||
                    ch == (char)1;
        }

        public bool IsNumeric()
        {
            return this.text.IsNumeric();
        }

        public bool IsAlphaNumeric()
        {
            return this.text.IsAlphaNumeric();
        }

        public override bool Equals(object obj)
        {
            if (obj == null)
            {
                return false;
            };

            SwiftMessageText swiftMessageText = obj as SwiftMessageText;
            if ((object)swiftMessageText == null)
            {
                return false;
            }

            return Equals(swiftMessageText);
        }
        /// <summary>
        /// Equal when the text and the start line and column match; listTargzFile is not compared.
        /// </summary>
        public bool Equals(SwiftMessageText swiftMessageText)
        {
            if ((object)swiftMessageText == null)
            {
                return false;
            }

            return (this.text == swiftMessageText.text) && (this.firstPos_LineNumber == swiftMessageText.firstPos_LineNumber) && (this.firstPos_ColumnNumber == swiftMessageText.firstPos_ColumnNumber);
        }

        public override int GetHashCode()
        {
            return this.text.GetHashCode() ^ this.firstPos_LineNumber ^ this.firstPos_ColumnNumber;
        }

        public static bool operator == (SwiftMessageText swiftMessageText1, SwiftMessageText swiftMessageText2)
        {
            if (object.ReferenceEquals(swiftMessageText1, swiftMessageText2))
            {
                return true;
            }

            // Casting to object makes these reference checks; comparing the operands directly
            // would call this operator again.
            if (((object)swiftMessageText1 == null) || ((object)swiftMessageText2 == null))
            {
                return false;
            }

            return swiftMessageText1.Equals(swiftMessageText2);
        }

        public static bool operator != (SwiftMessageText swiftMessageText1, SwiftMessageText swiftMessageText2)
        {
            return !(swiftMessageText1 == swiftMessageText2);
        }
    }
}
