/*
 * Holds a structured postal address made of a name, street, building number, post code and town,
 * plus the inherited country code, and checks and formats it. EnforceFieldLengths must be called
 * explicitly, because the setters accept text of any length. IsValid requires at least one address
 * field with text and, unless told otherwise, a country code. ToDisplayText returns an empty
 * string when IsValid fails; otherwise it joins up to three lines. LineCount counts the same three
 * line groups without building the text.
 */
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.Shared.Core.StructuredAddress
{
    public class StructuredAddress : AddressBase
    {
        public const int MAX_LENGTH_NAME = 70;
        public const int MAX_LENGTH_STREETNAME = 70;
        public const int MAX_LENGTH_TOWNNAME = 35;
        public const int MAX_LENGTH_COUNTRYCODE = 2;
        public const int MAX_LENGTH_BUILDINGNUMBER = 16;
        public const int MAX_LENGTH_POSTCODE = 16;

        /// <summary>
        /// A new address starts with every field empty and the country code "CH", so IsValid stays
        /// false until some field other than the country code is filled.
        /// </summary>
        public StructuredAddress() : base(AddressType.Structured)
        {
            Name = string.Empty;
            CountryCode = "CH";
            StreetName = string.Empty;
            BuildingNumber = string.Empty;
            PostCode = string.Empty;
            TownName = string.Empty;
        }

        public string Name { get; set; }
        public string StreetName { get; set; }
        public string BuildingNumber { get; set; }
        public string PostCode { get; set; }
        public string TownName { get; set; }

        /// <summary>
        /// Cuts each over-long field to its maximum by keeping the leading characters, and leaves
        /// null or shorter values unchanged; for example, a 40-character town name keeps its first
        /// 35.
        /// </summary>
        public override void EnforceFieldLengths()
        {
            if (!string.IsNullOrEmpty(Name) && Name.Length > MAX_LENGTH_NAME)
            {
                Name = Name.Substring(0, MAX_LENGTH_NAME);
            }

            if (!string.IsNullOrEmpty(StreetName) && StreetName.Length > MAX_LENGTH_STREETNAME)
            {
                StreetName = StreetName.Substring(0, MAX_LENGTH_STREETNAME);
            }

            if (!string.IsNullOrEmpty(BuildingNumber) && BuildingNumber.Length > MAX_LENGTH_BUILDINGNUMBER)
            {
                BuildingNumber = BuildingNumber.Substring(0, MAX_LENGTH_BUILDINGNUMBER);
            }
            
            if (!string.IsNullOrEmpty(PostCode) && PostCode.Length > MAX_LENGTH_POSTCODE)
            {
                PostCode = PostCode.Substring(0, MAX_LENGTH_POSTCODE);
            }

            if (!string.IsNullOrEmpty(TownName) && TownName.Length > MAX_LENGTH_TOWNNAME)
            {
                TownName = TownName.Substring(0, MAX_LENGTH_TOWNNAME);
            }

            if (!string.IsNullOrEmpty(CountryCode) && CountryCode.Length > MAX_LENGTH_COUNTRYCODE)
            {
                CountryCode = CountryCode.Substring(0, MAX_LENGTH_COUNTRYCODE);
            }
        }
        
        /// <summary>
        /// The country code alone never makes an address valid, because at least one other field
        /// must hold a non-whitespace character.
        /// </summary>
        public override bool IsValid(bool ignoreCountryCode = false)
        {
            return 
                (
                    !string.IsNullOrWhiteSpace(Name) ||
                    !string.IsNullOrWhiteSpace(StreetName) ||
                    !string.IsNullOrWhiteSpace(BuildingNumber) ||
                    !string.IsNullOrWhiteSpace(PostCode) ||
                    !string.IsNullOrWhiteSpace(TownName)
                ) &&
                (ignoreCountryCode || !string.IsNullOrWhiteSpace(CountryCode));
        }
        
        /// <summary>
        /// True only when all six fields, country code included, hold non-whitespace text.
        /// </summary>
        public bool IsComplete
        {
            get
            {
                return
                    !string.IsNullOrWhiteSpace(Name) &&
                    !string.IsNullOrWhiteSpace(StreetName) &&
                    !string.IsNullOrWhiteSpace(BuildingNumber) &&
                    !string.IsNullOrWhiteSpace(PostCode) &&
                    !string.IsNullOrWhiteSpace(TownName) &&
                    !string.IsNullOrWhiteSpace(CountryCode);
            }
        }

        /// <summary>
        /// The country code never appears in the output. For example, Name "A", StreetName "Main",
        /// BuildingNumber "5", PostCode "8000" and TownName "Bern" give "A, Main 5, 8000 Bern".
        /// </summary>
        public override string ToDisplayText(string separator = ", ")
        {
            if (!IsValid())
            {
                return string.Empty;
            }

            var lines = new List<string>();

            if (!string.IsNullOrWhiteSpace(Name))
            {
                lines.Add(Name);
            }

            if (!string.IsNullOrWhiteSpace(StreetName) && !string.IsNullOrEmpty(BuildingNumber))
            {
                lines.Add(StreetName + " " + BuildingNumber);
            }
            else if (!string.IsNullOrWhiteSpace(StreetName))
            {
                lines.Add(StreetName);
            }
            
            // A post code is shown only together with a town name, so with no town name the post
            // code is dropped.
            if (!string.IsNullOrWhiteSpace(PostCode) && !string.IsNullOrEmpty(TownName))
            {
                lines.Add(PostCode + " " + TownName);
            }
            else if (!string.IsNullOrWhiteSpace(TownName))
            {
                lines.Add(TownName);
            }

            return string.Join(separator, lines.ToArray());
        }

        /// <summary>
        /// A group counts when either of its two fields is set, so a building number or a post code
        /// on its own adds a line here even though ToDisplayText would not print it.
        /// </summary>
        public override int LineCount()
        {
            var lineCount = 0;

            if (!string.IsNullOrWhiteSpace(Name))
            {
                lineCount++;
            }

            if (!string.IsNullOrWhiteSpace(StreetName) || !string.IsNullOrEmpty(BuildingNumber))
            {
                lineCount++;
            }

            if (!string.IsNullOrWhiteSpace(PostCode) || !string.IsNullOrEmpty(TownName))
            {
                lineCount++;
            }

            return lineCount;
        }
    }
}
