using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.Shared.Core.StructuredAddress
{
    public class InternationalAddressParser
    {
        public static InternationalAddress Parse(UnstructuredAddress unstructuredAddress, string countryCodeHint)
        {
            InternationalAddress address = new InternationalAddress();

            if (unstructuredAddress != null)
            {
                // AddressLines builds a new list on each read, so removing the country line below
                // leaves the input address unchanged. A null input gives an empty address with no
                // country code.
                List<string> lines = unstructuredAddress.AddressLines;

                // check for valid country code and remove from the list
                string countryCode = CountryCodeManager.FindAndRemoveCountryCodeLine(lines, true);
                if (!string.IsNullOrWhiteSpace(countryCode))
                {
                    address.CountryCode = countryCode;
                }
                else if (!string.IsNullOrEmpty(countryCodeHint) && CountryCodeManager.IsAValidCountryCode(countryCodeHint))
                {
                    // Reached only when no country line was found, and only for a hint that passes
                    // the validity check.
                    address.CountryCode = countryCodeHint;
                }

                // set name and address lines
                if (lines.Any())
                {
                    // The first remaining line becomes the name. Any lines after the third are
                    // dropped.
                    address.Name = lines[0];

                    if (lines.Count() > 1)
                    {
                        address.AddressLine1 = lines[1];
                    }

                    if (lines.Count() > 2)
                    {
                        address.AddressLine2 = lines[2];
                    }
                }

                // Make sure we have a COUNTRY.
                // If we haven't yet found the country, we want to check every line of the address for a possible
                // country name. This address may just have the country as the last (or maybe second to last) bit of it.
                if (string.IsNullOrWhiteSpace(address.CountryCode))
                {
                    // Runs only when neither the lines nor the hint gave a country. It searches
                    // the list after the country line was removed.
                    countryCode = CountryCodeManager.FindCountryNameByAddressLineSubstring(lines);
                    if (!string.IsNullOrWhiteSpace(countryCode))
                    {
                        address.CountryCode = countryCode;
                    }
                }
            }

            address.EnforceFieldLengths();
            return address;
        }

    }
}
