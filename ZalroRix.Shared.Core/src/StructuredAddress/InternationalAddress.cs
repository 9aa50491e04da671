/*
 * Holds an address whose country is known only by its code and whose remaining text fits in a name
 * and two address lines, and turns it into display text. Fields start empty rather than null, and
 * EnforceFieldLengths cuts them to the 70-character limits. IsValid decides whether ToDisplayText
 * returns anything.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.Shared.Core.StructuredAddress
{
    public class InternationalAddress : AddressBase
    {
        #region Constants ..................................
        public const int MAX_LENGTH_NAME = 70;
        public const int MAX_LENGTH_ADDRESSLINE = 70;
        #endregion ..................................

        #region Constructors ..................................
        public InternationalAddress() : base(AddressType.International)
        {
            // Starting every field at an empty string lets the checks below run without a null
            // case. CountryCode comes from AddressBase.
            Name = string.Empty;
            AddressLine1 = string.Empty;
            AddressLine2 = string.Empty;
            CountryCode = string.Empty; 
        }
        #endregion ..................................

        #region Public Properties ..................................
        public string Name { get; set; }
        public string AddressLine1 { get; set; }
        public string AddressLine2 { get; set; }
        #endregion ..................................

        #region Public Functions ..................................
        public override void EnforceFieldLengths()
        {
            // Truncation keeps the first characters: an 85-character Name becomes its first 70.
            if (!string.IsNullOrEmpty(Name) && Name.Length > MAX_LENGTH_NAME)
            {
                Name = Name.Substring(0, MAX_LENGTH_NAME);
            }

            if (!string.IsNullOrEmpty(AddressLine1) && AddressLine1.Length > MAX_LENGTH_ADDRESSLINE)
            {
                AddressLine1 = AddressLine1.Substring(0, MAX_LENGTH_ADDRESSLINE);
            }

            if (!string.IsNullOrEmpty(AddressLine2) && AddressLine2.Length > MAX_LENGTH_ADDRESSLINE)
            {
                AddressLine2 = AddressLine2.Substring(0, MAX_LENGTH_ADDRESSLINE);
            }
        }
        public override bool IsValid(bool ignoreCountryCode = false)
        {
            // At least one of the three text fields must hold non-whitespace text, and CountryCode
            // must too unless ignoreCountryCode is true. Name alone plus a country code is enough.
            return (!string.IsNullOrWhiteSpace(Name) || 
                    !string.IsNullOrWhiteSpace(AddressLine1) || 
                    !string.IsNullOrWhiteSpace(AddressLine2)) &&
                    (ignoreCountryCode || !string.IsNullOrWhiteSpace(CountryCode));
        }
        public override string ToDisplayText(string separator = ", ")
        {
            // IsValid is called with its default of false. An address with text but no country
            // code therefore displays as an empty string, even though CountryCode never appears in
            // the output.
            if (!IsValid())
            {
                return string.Empty;
            }

            List<string> lines = new List<string>();
            if (!string.IsNullOrWhiteSpace(Name))
            {
                lines.Add(Name);
            }
            if (!string.IsNullOrWhiteSpace(AddressLine1))
            {
                lines.Add(AddressLine1);
            }
            if (!string.IsNullOrWhiteSpace(AddressLine2))
            {
                lines.Add(AddressLine2);
            }
            // Blank fields are skipped rather than left as empty slots: Name "A", a blank
            // AddressLine1 and AddressLine2 "B" give "A, B".
            return String.Join(separator, lines.ToArray());
        }
        public override int LineCount()
        {
            // Counts only the three text fields; CountryCode adds nothing to the count.
            int lineCount = 0;
            if (!string.IsNullOrWhiteSpace(Name))
            {
                lineCount++;
            }
            if (!string.IsNullOrWhiteSpace(AddressLine1))
            {
                lineCount++;
            }
            if (!string.IsNullOrWhiteSpace(AddressLine2))
            {
                lineCount++;
            }
            return lineCount;
        }
        #endregion ..................................
    }
}
