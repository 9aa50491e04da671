/*
 * Holds a free-form address of up to four lines plus a country code, as produced by
 * UnstructuredAddressParser. AddressLines returns a new list of the trimmed non-blank lines with
 * the country code appended, and InternationalAddressParser reads and edits that list.
 * ToDisplayText joins the same list, while LineCount counts the raw lines.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.Shared.Core.StructuredAddress
{
    public class UnstructuredAddress : AddressBase
    {
        #region Constants ..................................
        /// <summary>
        /// EnforceFieldLengths cuts any line longer than 50 characters to its first 50; for
        /// example, a 63-character line keeps characters 1 to 50.
        /// </summary>
        public const int MAX_LENGTH_ADDRESS_LINE = 50;
        #endregion ..................................

        #region Constructors ..................................
        public UnstructuredAddress() : base(AddressType.Unstructured)
        {
            // The empty strings matter because the AddressLines getter calls Trim on each line
            // before its blank check. Every line must therefore be non-null whenever that getter
            // runs.
            AddressLine1 = string.Empty;
            AddressLine2 = string.Empty;
            AddressLine3 = string.Empty;
            AddressLine4 = string.Empty;
        }
        #endregion ..................................

        #region Public Properties ..................................
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        public string AddressLine3 { get; set; }
        public string AddressLine4 { get; set; }
        public List<string> AddressLines
        {
            get
            {
                // A new list is built on every read. Callers such as InternationalAddressParser,
                // which removes the country-code line from it, change only their copy and not this
                // address.
                List<String> lines = new List<string>();

                if (!string.IsNullOrWhiteSpace(AddressLine1.Trim()))
                {
                    lines.Add(AddressLine1.Trim());
                }

                if (!string.IsNullOrWhiteSpace(AddressLine2.Trim()))
                {
                    lines.Add(AddressLine2.Trim());
                }

                if (!string.IsNullOrWhiteSpace(AddressLine3.Trim()))
                {
                    lines.Add(AddressLine3.Trim());
                }

                if (!string.IsNullOrWhiteSpace(AddressLine4.Trim()))
                {
                    lines.Add(AddressLine4.Trim());
                }

                if (!string.IsNullOrWhiteSpace(CountryCode) && !lines.Contains(CountryCode))
                {
                    lines.Add(CountryCode);
                }
                return lines;
            }
        }
        #endregion ..................................

        #region Public Functions ..................................
        public override void EnforceFieldLengths()
        {
            if (!string.IsNullOrEmpty(AddressLine1) && AddressLine1.Length > MAX_LENGTH_ADDRESS_LINE)
            {
                AddressLine1 = AddressLine1.Substring(0, MAX_LENGTH_ADDRESS_LINE);
            }

            if (!string.IsNullOrEmpty(AddressLine2) && AddressLine2.Length > MAX_LENGTH_ADDRESS_LINE)
            {
                AddressLine2 = AddressLine2.Substring(0, MAX_LENGTH_ADDRESS_LINE);
            }

            if (!string.IsNullOrEmpty(AddressLine3) && AddressLine3.Length > MAX_LENGTH_ADDRESS_LINE)
            {
                AddressLine3 = AddressLine3.Substring(0, MAX_LENGTH_ADDRESS_LINE);
            }

            if (!string.IsNullOrEmpty(AddressLine4) && AddressLine4.Length > MAX_LENGTH_ADDRESS_LINE)
            {
                AddressLine4 = AddressLine4.Substring(0, MAX_LENGTH_ADDRESS_LINE);
            }
        }
        public override bool IsValid(bool ignoreCountryCode = false)
        {
            return !string.IsNullOrWhiteSpace(AddressLine1) ||
                    !string.IsNullOrWhiteSpace(AddressLine2) ||
                    !string.IsNullOrWhiteSpace(AddressLine3) ||
                    !string.IsNullOrWhiteSpace(AddressLine4) &&
                    (ignoreCountryCode || !string.IsNullOrWhiteSpace(CountryCode));
        }
        public override string ToDisplayText(string separator = ", ")
        {
            // When IsValid(false) holds, the output is AddressLines joined, so it is trimmed and
            // includes the country code.
            if (!IsValid(false))
            {
                return string.Empty;
            }
            return String.Join(separator, this.AddressLines.ToArray());
        }
        public override int LineCount()
        {
            // Lines are counted untrimmed, but IsNullOrWhiteSpace gives the same result as the
            // trimmed check. The country code is not counted, so this can be one less than
            // AddressLines.Count.
            int lineCount = 0;
            if (!string.IsNullOrWhiteSpace(AddressLine1))
            {
                lineCount++;
            }
            if (!string.IsNullOrWhiteSpace(AddressLine2))
            {
                lineCount++;
            }
            if (!string.IsNullOrWhiteSpace(AddressLine3))
            {
                lineCount++;
            }
            if (!string.IsNullOrWhiteSpace(AddressLine4))
            {
                lineCount++;
            }
            return lineCount;
        }
        #endregion ..................................
    }
}
