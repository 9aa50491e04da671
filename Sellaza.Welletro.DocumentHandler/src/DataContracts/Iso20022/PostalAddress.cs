using Sellaza.Welletro.DocumentHandler.Helper;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// An address can be structured, with separate fields, or free, with AddressLines. Both can be
    /// filled at once.
    /// </summary>
    [Serializable]
    public class PostalAddress
    {
        /// <summary>
        /// Identifies the nature of the postal address.
        /// </summary>
        public Enums.AddressType Type { get; set; }
        /// <summary>
        /// Identification of a division of a large organisation or building.
        /// </summary>
        public string Department { get; set; }
        /// <summary>
        /// Identification of a sub-division of a large organisation or building.
        /// </summary>
        public string SubDepartment { get; set; }
        /// <summary>
        /// Name of a street or thoroughfare.
        /// </summary>
        public string Street { get; set; }
        /// <summary>
        /// Number that identifies the position of a building on a street.
        /// </summary>
        public string BuildingNumber { get; set; }
        /// <summary>
        /// Numbered box in a post office, assigned to a person or organisation, where letters are kept until called for.
        /// </summary>
        public string PostOfficeBox { get; set; }
        /// <summary>
        /// Number assigned to the Post Office Box by the Post Office.
        /// </summary>
        public string PostOfficeBoxNumber { get; set; }
        /// <summary>
        /// Identifier consisting of a group of letters and/or numbers that is added to a postal address to assist the sorting of mail.
        /// </summary>
        public string Zip { get; set; }
        /// <summary>
        /// Name of a built-up area, with defined boundaries, and a local government.
        /// </summary>
        public string City { get; set; }
        /// <summary>
        /// Nation with its own government.
        /// </summary>
        public string Country { get; set; }
        /// <summary>
        /// Identifies a subdivision of a country such as state, region, county.
        /// </summary>
        public string CountrySubDivision { get; set; }
        /// <summary>
        /// Information that locates and identifies a specific address, as defined by postal services, presented in free format text.
        /// </summary>
        public List<string> AddressLines { get; set; }
        /// <summary>
        /// AddressLines is never null for a newly built instance.
        /// </summary>
        public PostalAddress()
        {
            AddressLines = new List<string>();
        }

        /// <summary>
        /// True as soon as any checked field holds text other than whitespace. SubDepartment,
        /// CountrySubDivision and AddressLines are not checked, so an address with only those is
        /// not structured.
        /// </summary>
        public bool IsStructured()
        {
            if (!Street.IsNullOrWhiteSpace())
                return true;
            if (!BuildingNumber.IsNullOrWhiteSpace())
                return true;
            if (!PostOfficeBox.IsNullOrWhiteSpace())
                return true;
            if (!PostOfficeBoxNumber.IsNullOrWhiteSpace())
                return true;
            if (!Zip.IsNullOrWhiteSpace())
                return true;
            if (!City.IsNullOrWhiteSpace())
                return true;
            if (!Country.IsNullOrWhiteSpace())
                return true;
            if (!Department.IsNullOrWhiteSpace())
                return true;

            return false;
        }

        /// <summary>
        /// Builds one display string in this order: street and number, free lines, post office box,
        /// zip and city, then the country in brackets. Blank parts are skipped. Example: Street
        /// "Main St", BuildingNumber "5", Zip "1000", City "Town", Country "BE" with separator ", "
        /// gives "Main St 5, 1000 Town (BE)".
        /// </summary>
        public string ToString(string separator)
        {
            string line;
            var output = new System.Text.StringBuilder();
            // The outer Trim drops the joining space when only one of the two parts is present.
            line = string.Format("{0} {1}", (Street.IsNullOrWhiteSpace() ? "" : Street.Trim()), (BuildingNumber.IsNullOrWhiteSpace() ? "" : BuildingNumber.Trim())).Trim();
            if (!line.IsNullOrWhiteSpace())
                output.AppendFormat("{0}{1}", line, separator);
            if (AddressLines != null && AddressLines.Any())
            {
                foreach (var addrLine in AddressLines)
                {
                    // Free lines are appended without trimming, unlike the structured parts.
                    if (!addrLine.IsNullOrWhiteSpace())
                        output.AppendFormat("{0}{1}", addrLine, separator);
                }
            }
            line = string.Format("{0} {1}", (PostOfficeBox.IsNullOrWhiteSpace() ? "" : PostOfficeBox.Trim()), (PostOfficeBoxNumber.IsNullOrWhiteSpace() ? "" : PostOfficeBoxNumber.Trim())).Trim();
            if (!line.IsNullOrWhiteSpace())
                output.AppendFormat("{0}{1}", line, separator);
            line = string.Format("{0} {1}", (Zip.IsNullOrWhiteSpace() ? "" : Zip.Trim()), (City.IsNullOrWhiteSpace() ? "" : City.Trim())).Trim();
            if (!line.IsNullOrWhiteSpace())
                output.AppendFormat("{0}{1}", line, separator);

            // Remove stray line feeds at end of message...
            line = output.ToString();
            // A whitespace separator such as a newline is skipped here. The Trim below removes it
            // from the end instead.
            if (!separator.IsNullOrWhiteSpace())
            {
                // Repeated so that several trailing separators are all removed.
                while (line.EndsWith(separator))
                    line = line.Substring(0, line.Length - separator.Length);
            }

            line = line.Trim();
            // With no other parts, the country alone is returned without brackets.
            if (!Country.IsNullOrWhiteSpace())
            {
                if (!line.IsNullOrWhiteSpace())
                    line = string.Format("{0} ({1})", line, Country.Trim());
                else
                    line = Country.Trim();
            }

            return line;
        }

        /// <summary>
        /// Strings are immutable, so copying them is enough. AddressLines gets a new list, so
        /// changes to one address's lines do not show in the other.
        /// </summary>
        public PostalAddress Clone()
        {
            var clone = new PostalAddress();
            clone.Type = Type;
            clone.Department = Department;
            clone.SubDepartment = SubDepartment;
            clone.Street = Street;
            clone.BuildingNumber = BuildingNumber;
            clone.PostOfficeBox = PostOfficeBox;
            clone.PostOfficeBoxNumber = PostOfficeBoxNumber;
            clone.Zip = Zip;
            clone.City = City;
            clone.Country = Country;
            clone.CountrySubDivision = CountrySubDivision;
            if (AddressLines != null)
                clone.AddressLines = new List<string>(AddressLines);

            return clone;
        }
    }
}
