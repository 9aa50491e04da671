/*
 * Holds text read from a statement together with the line and column of its first character, so
 * slices and trimmed pieces can still report where they came from in the source. Substring, Trim,
 * Trim(char[]) and TrimStart can drop leading characters. Each adds the dropped count to the
 * column and then hands the dropped characters to AdjustFirstPos, which moves to a new line for
 * each line break among them. TrimEnd and both Replace overloads keep the original position.
 * GetFirstEsrRecord builds on TrimStart and Substring to cut the next record off the front of the
 * remaining input. ReferenceNo removes the spaces from a field and checks its last digit as a
 * modulo-10 check digit, adding a positioned parse error on mismatch.
 */
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.EsrStatements.Data;

namespace ZalroRix.Utilities.EsrStatements.Input.V11
{
    /// <summary>
    /// Its fields are readonly, so every method returns a new EsrText instead of changing this one.
    /// Equality compares the text and both position numbers.
    /// </summary>
    public class EsrText
    {
        public readonly string text;
        public readonly int firstPos_LineNumber;
        public readonly int firstPos_ColumnNumber;

        /// <summary>
        /// Character 26 is turned into a space before the whitespace-trimming methods run, so it is
        /// trimmed together with ordinary whitespace.
        /// </summary>
        private const char EndOfFile = (char)26;

        /// <summary>
        /// Text is null here, so Trim, Substring, Replace, IndexOf(char) and GetHashCode throw on
        /// such an instance. StartsWith and EndsWith return false, IndexOf(string) and Length
        /// return -1, and ToString returns an empty string.
        /// </summary>
        public EsrText()
        {
            this.text = null;
            this.firstPos_LineNumber = 0;
            this.firstPos_ColumnNumber = 0;
        }
        public EsrText(EsrText esrText)
        {
            this.text = esrText.text;
            this.firstPos_LineNumber = esrText.firstPos_LineNumber;
            this.firstPos_ColumnNumber = esrText.firstPos_ColumnNumber;
        }
        /// <summary>
        /// A whole text that starts at line 1, column 1.
        /// </summary>
        public EsrText(string esrText) : this(esrText, 1, 1)
        {
        }
        public EsrText(string esrText, int firstPos_LineNumber, int firstPos_ColumnNumber)
        {
            this.text = esrText;
            this.firstPos_LineNumber = firstPos_LineNumber;
            this.firstPos_ColumnNumber = firstPos_ColumnNumber;
        }

        /// <summary>
        /// Takes everything from startIndex to the end; a startIndex equal to Length gives an empty
        /// text positioned just after the last character.
        /// </summary>
        public EsrText Substring(int startIndex)
        {
            int length = this.text.Length - startIndex;
            return this.Substring(startIndex, length);
        }

        public EsrText Substring(int startIndex, int length)
        {
            string newText = this.text.Substring(startIndex, length);

            int newFirstPos_LineNumber = this.firstPos_LineNumber;
            int newFirstPos_ColumnNumber = this.firstPos_ColumnNumber + startIndex;

            string removedText = this.text.Substring(0, startIndex);
            AdjustFirstPos(removedText, ref newFirstPos_LineNumber, ref newFirstPos_ColumnNumber);

            return new EsrText(newText, newFirstPos_LineNumber, newFirstPos_ColumnNumber);
        }

        public bool StartsWith(string value)
        {
            bool res = false;

            if (this.text != null)
            {
                res = this.text.StartsWith(value);
            }

            return res;
        }

        public bool EndsWith(string value)
        {
            bool res = false;

            if (this.text != null)
            {
                res = this.text.EndsWith(value);
            }

            return res;
        }


        /// <summary>
        /// Characters 1 and 26 become spaces before trimming. Replace keeps the length, so n is
        /// exactly the number of leading characters removed. Trailing characters are cut afterwards
        /// and never move the start position.
        /// </summary>
        public EsrText Trim()
        {
            int newFirstPos_LineNumber = this.firstPos_LineNumber;
            int newFirstPos_ColumnNumber = this.firstPos_ColumnNumber;

            string newText = this.text;

            newText = newText.Replace(EndOfFile, ' ');
            newText = newText.Replace((char)1, ' ');

            //Here newText.TrimStart() doesn't work since some of Unicode characters don't consider as Trimmed by the method TrimStart().
            newText = newText.TrimStart();

            int n = this.text.Length - newText.Length;

            if (n > 0) // something was trimmed
            {
                newFirstPos_ColumnNumber += n;

                string removedText = this.text.Substring(0, n);
                AdjustFirstPos(removedText, ref newFirstPos_LineNumber, ref newFirstPos_ColumnNumber);
            }

            newText = newText.TrimEnd();

            return new EsrText(newText, newFirstPos_LineNumber, newFirstPos_ColumnNumber);
        }

        /// <summary>
        /// Unlike Trim(), this overload does not replace characters 1 and 26; it strips only the
        /// given characters from both ends. With trimmedChars null, String.TrimStart and TrimEnd
        /// trim whitespace instead.
        /// </summary>
        public EsrText Trim(char[] trimmedChars)
        {
            int newFirstPos_LineNumber = this.firstPos_LineNumber;
            int newFirstPos_ColumnNumber = this.firstPos_ColumnNumber;

            string newText = this.text;

            newText = newText.TrimStart(trimmedChars);
            int n = this.text.Length - newText.Length;

            if (n > 0) // something was trimmed
            {
                newFirstPos_ColumnNumber += n;

                string removedText = this.text.Substring(0, n);
                AdjustFirstPos(removedText, ref newFirstPos_LineNumber, ref newFirstPos_ColumnNumber);
            }

            newText = newText.TrimEnd(trimmedChars);

            return new EsrText(newText, newFirstPos_LineNumber, newFirstPos_ColumnNumber);
        }

        /// <summary>
        /// Handles the leading side like Trim() and leaves trailing characters in place. The result
        /// still has characters 1 and 26 replaced by spaces throughout, not only at the start.
        /// </summary>
        public EsrText TrimStart()
        {
            int newFirstPos_LineNumber = this.firstPos_LineNumber;
            int newFirstPos_ColumnNumber = this.firstPos_ColumnNumber;

            string newText = this.text;

            newText = newText.Replace(EndOfFile, ' ');
            newText = newText.Replace((char)1, ' ');

            //Here newText.TrimStart() doesn't work since some of Unicode characters don't consider as Trimmed by the method TrimStart().
            newText = newText.TrimStart();

            int n = this.text.Length - newText.Length;

            if (n > 0) // something was trimmed
            {
                newFirstPos_ColumnNumber += n;

                string removedText = this.text.Substring(0, n);
                AdjustFirstPos(removedText, ref newFirstPos_LineNumber, ref newFirstPos_ColumnNumber);
            }

            return new EsrText(newText, newFirstPos_LineNumber, newFirstPos_ColumnNumber);
        }

        /// <summary>
        /// Leading characters are untouched, so the start position is copied unchanged, while
        /// characters 1 and 26 anywhere in the text still become spaces.
        /// </summary>
        public EsrText TrimEnd()
        {
            string newText = null;

            newText = this.text.Replace(EndOfFile, ' ');
            newText = newText.Replace((char)1, ' ');

            //Here newText.TrimEnd() doesn't work since some of Unicode characters don't consider as Trimmed by the method TrimEnd().
            newText = newText.TrimEnd();

            return new EsrText(newText, this.firstPos_LineNumber, this.firstPos_ColumnNumber);
        }

        public int IndexOf(char value)
        {
            return this.text.IndexOf(value);
        }

        public int IndexOf(string value)
        {
            int index = -1;

            if (!string.IsNullOrEmpty(this.text))
            {
                index = this.text.IndexOf(value);
            }

            return index;
        }

        public int IndexOf(string value, int startIndex)
        {
            return this.text.IndexOf(value, startIndex);
        }

        /// <summary>
        /// -1 stands for null text, as distinct from 0 for an empty string.
        /// </summary>
        public int Length
        {
            get 
            {
                int res = -1;

                if (this.text != null)
                {
                    res = this.text.Length;
                }

                return res;
            }
        }

        /// <summary>
        /// Replacement never moves the start position, even when it changes how many characters
        /// come before a later one.
        /// </summary>
        public EsrText Replace(char oldChar, char newChar)
        {
            string newText = this.text.Replace(oldChar, newChar);

            return new EsrText(newText, this.firstPos_LineNumber, this.firstPos_ColumnNumber);
        }

        public EsrText Replace(string oldText, string newText)
        {
            newText = this.text.Replace(oldText, newText);

            return new EsrText(newText, this.firstPos_LineNumber, this.firstPos_ColumnNumber);
        }

        public override string ToString()
        {
            string res = string.Empty;

            if (this.text != null)
            {
                res = this.text;
            }

            return res;
        }

        /// <summary>
        /// Cuts the next record off the front. Leading whitespace, characters 1 and 26 included, is
        /// skipped, and at most lenEsrRecord characters are taken. If a line break falls inside
        /// them, the record ends after the whole run of CR and LF characters that begins at the
        /// first break. lenUntrimmedEsrRecord reports the characters consumed, skipped part plus
        /// record, so the caller can advance by it. When only skippable characters remain, the
        /// result is null and the out value is the full length.
        /// </summary>
        public EsrText GetFirstEsrRecord(int lenEsrRecord, out int lenUntrimmedEsrRecord)
        {
            EsrText firstEsrRecord = null;
            EsrText trimmedEsrText = this.TrimStart();

            lenUntrimmedEsrRecord = this.Length - trimmedEsrText.Length;

            if (!string.IsNullOrEmpty(trimmedEsrText.text))
            {
                int newLenEsrRecord = lenEsrRecord;
                // A shorter remainder, such as the last record in the input, is taken whole.
                if (trimmedEsrText.Length < newLenEsrRecord)
                {
                    newLenEsrRecord = trimmedEsrText.Length;
                }

                firstEsrRecord = trimmedEsrText.Substring(0, newLenEsrRecord);

                int i_R = firstEsrRecord.IndexOf('\r');
                int i_N = firstEsrRecord.IndexOf('\n');
                int i = -1;

                if (i_R >= 0 && i_N >= 0)
                {
                    if (i_R < i_N)
                    {
                        i = i_R;
                    }
                    else
                    {
                        i = i_N;
                    }
                }
                else if (i_R >= 0)
                {
                    i = i_R;
                }
                else if (i_N >= 0)
                {
                    i = i_N;
                }

                if (i >= 0)
                {
                    int j = i;
                    // Extends over every consecutive CR or LF, so CR LF pairs and blank lines
                    // after a record are consumed with it instead of starting the next one.
                    while (j + 1 <= firstEsrRecord.Length - 1 && (firstEsrRecord.text[j + 1] == '\r' || firstEsrRecord.text[j + 1] == '\n'))
                    {
                        j++;
                    }

                    // Example: two spaces, then ABC, CR, LF, DEF with lenEsrRecord 10. The trimmed
                    // text has 8 characters, and the first break is the CR at index 3. j advances
                    // to the LF at index 4, so the record is ABC plus CR LF (5 characters), and
                    // the out value is 2 + 5 = 7.
                    newLenEsrRecord = j + 1;
                    firstEsrRecord = trimmedEsrText.Substring(0, newLenEsrRecord);
                }

                lenUntrimmedEsrRecord += firstEsrRecord.Length;
            }

            return firstEsrRecord;
        }

        public bool IsNumeric()
        {
            return this.text.IsNumeric();
        }

        public bool IsAlphaNumeric()
        {
            return this.text.IsAlphaNumeric();
        }

        /// <summary>
        /// CR LF and LF CR each count as one break, and a lone CR counts as one. Pairs are replaced
        /// before lone CRs, so a CR LF never turns into two breaks.
        /// </summary>
        private static void NormalizeLineBreaks(ref string text)
        {
            // First, normalize \r\n to \n
            text = text.Replace("\r\n", "\n");

            // Second, normalize \n\r to \n
            text = text.Replace("\n\r", "\n");

            // Then, normalize \r to \n
            text = text.Replace('\r', '\n');
        }

        /// <summary>
        /// Walks the skipped text break by break. Each break adds one line and sets the column to
        /// one more than the number of skipped characters after it, so after the last break the
        /// column points just past them. Without any break, the column the caller already advanced
        /// by the skipped count stays as it is.
        /// </summary>
        private void AdjustFirstPos(string removedText, ref int firstPos_LineNumber, ref int firstPos_ColumnNumber)
        {
            NormalizeLineBreaks(ref removedText);

            int len = 1;
            int i = 0;

            while ( (i = removedText.IndexOf("\n", 0)) >= 0 )
            {
                if (i + len < removedText.Length)
                {
                    removedText = removedText.Substring(i + len);
                }
                else
                {
                    removedText = string.Empty;
                }

                firstPos_LineNumber = firstPos_LineNumber + 1;
                firstPos_ColumnNumber = removedText.Length + 1;
            }
        }

        public override bool Equals(System.Object obj)
        {
            // If parameter is null return false.
            if (obj == null)
            {
                return false;
            }

            // If parameter cannot be cast to EsrText return false.
            EsrText esrText = obj as EsrText;
            if ((object)esrText == null)
            {
                return false;
            }

            // Return true if the fields match:
            return Equals(esrText);
        }

        public bool Equals(EsrText esrText)
        {
            // If parameter is null return false:
            if ((object)esrText == null)
            {
                return false;
            }

            // Return true if the fields match:
            return (this.text == esrText.text) && (this.firstPos_LineNumber == esrText.firstPos_LineNumber) && (this.firstPos_ColumnNumber == esrText.firstPos_ColumnNumber);
        }

        public override int GetHashCode()
        {
            return text.GetHashCode() ^ firstPos_LineNumber ^ firstPos_ColumnNumber;
        }

        /// <summary>
        /// Compares by value, not by reference: two separate instances with the same text and
        /// position are equal, and null equals only null.
        /// </summary>
        public static bool operator ==(EsrText esrText1, EsrText esrText2)
        {
            // If both are null, or both are same instance, return true.
            if (System.Object.ReferenceEquals(esrText1, esrText2))
            {
                return true;
            }

            // If one is null, but not both, return false.
            if (((object)esrText1 == null) || ((object)esrText2 == null))
            {
                return false;
            }

            // Return true if the fields match:
            return esrText1.Equals(esrText2);
        }

        public static bool operator !=(EsrText esrText1, EsrText esrText2)
        {
            return !(esrText1 == esrText2);
        }
    }

    //----------------------------------------------

    public class ReferenceNo : EsrField
    {
        /// <summary>
        /// Validation runs inside the constructor, so any check-digit or length error is already in
        /// this field's parseErrors when construction finishes.
        /// </summary>
        public ReferenceNo(EsrField esrField) : base(esrField)
        {
            ValidateReferenceNo();
        }

        /// <summary>
        /// Returns true only when the value, with its spaces removed, has at least two characters
        /// and its last character equals the modulo-10 check digit computed from all the earlier
        /// ones. A null value gets no check and no error and gives false. A value of zero or one
        /// character gets the too-short error.
        /// </summary>
        private bool ValidateReferenceNo()
        {
            bool res = false;

            //Here we ignore parseErrors_Internal generated over calling EsrString.GetCheckNumber_Modulo10Recursive() method.
            if (this.esrFieldValue != null)
            {
                // Spaces are removed from the stored value itself, so later readers of
                // esrFieldValue see the reference without spaces; its start position stays that of
                // the original value.
                this.esrFieldValue = this.esrFieldValue.Replace(" ", "");
                res = (this.esrFieldValue.Length > 1);
                if (res)
                {
                    char checkNumber_assigned = this.esrFieldValue.text[this.esrFieldValue.Length - 1];
                    char checkNumber_calculated = Common.EsrString.GetCheckNumber_Modulo10Recursive(this.esrFieldValue.Substring(0, this.esrFieldValue.Length - 1).text);

                    res = (checkNumber_assigned == checkNumber_calculated);
                    if ( ! res)
                    {
                        // The error is placed at the value's first position, and its message
                        // receives the digit found, the digit computed and the whole value.
                        parseErrors.Add(ParseError.ErrorLevel.Error, this.esrFieldValue.firstPos_LineNumber, this.esrFieldValue.firstPos_ColumnNumber, esrFieldName, string.Format(ResourceV11.EsrFieldError_WrongCheckDigit2, checkNumber_assigned, checkNumber_calculated, this.esrFieldValue.text));
                    }
                }
                else
                {
                    parseErrors.Add(ParseError.ErrorLevel.Error, this.esrFieldValue.firstPos_LineNumber, this.esrFieldValue.firstPos_ColumnNumber, esrFieldName, string.Format(ResourceV11.EsrFieldError_FieldTooShort2, 1));
                }
            }

            return res;
        }
    }
}
