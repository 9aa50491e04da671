/*
 * Builds an UnstructuredAddress from loose text lines. The params overload first drops blank and
 * repeated lines through ToList. Both overloads then filter out blank lines, let
 * CountryCodeManager take a country-code line out, place up to four remaining lines in order and
 * truncate them to the length limit.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.Shared.Core.StructuredAddress
{
    public class UnstructuredAddressParser
    {
        public static UnstructuredAddress Parse(params string[] unstructuredAddressLines)
        {
            return Parse(ToList(unstructuredAddressLines));
        }

        public static UnstructuredAddress Parse(List<string> unstructuredAddressLines)
        {
            UnstructuredAddress address = new UnstructuredAddress();
            if (unstructuredAddressLines != null)
            {
                if (unstructuredAddressLines.Any(r => !string.IsNullOrWhiteSpace(r)))
                {
                    // Working on a filtered copy means the caller's list is never altered when the
                    // country-code line is removed.
                    List<string> lines = unstructuredAddressLines.Where(r => !string.IsNullOrWhiteSpace(r)).ToList();

                    string countryCode = CountryCodeManager.FindAndRemoveCountryCodeLine(lines, false);
                    if (!string.IsNullOrWhiteSpace(countryCode))
                    {
                        address.CountryCode = countryCode;
                    }

                    // Any lines beyond the fourth that remain after removal are dropped.
                    if (lines.Any())
                    {
                        address.AddressLine1 = lines[0];
                    }
                    if (lines.Count > 1)
                    {
                        address.AddressLine2 = lines[1];
                    }
                    if (lines.Count > 2)
                    {
                        address.AddressLine3 = lines[2];
                    }
                    if (lines.Count > 3)
                    {
                        address.AddressLine4 = lines[3];
                    }
                }
            }
            // This also runs for null or all-blank input, which returns an address with four empty
            // lines.
            address.EnforceFieldLengths();
            return address;
        }

        private static List<string> ToList(params string[] unstructuredAddressLines)
        {
            List<string> result = new List<string>();
            if (unstructuredAddressLines != null && unstructuredAddressLines.Length > 0)
            {
                HashSet<string> lowerResults = new HashSet<string>();
                foreach (string line in unstructuredAddressLines)
                {
                    if (!string.IsNullOrWhiteSpace(line))
                    {
                        // Duplicates are judged on trimmed lower-case text, but the first
                        // occurrence is kept as written: "1 Main St" and " 1 MAIN ST " leave just
                        // "1 Main St".
                        string trimmedLower = line.Trim().ToLower();
                        if (!lowerResults.Contains(trimmedLower))
                        {
                            lowerResults.Add(trimmedLower);
                            result.Add(line);
                        }
                    }
                }
            }
            return result;
        }
    }
}
