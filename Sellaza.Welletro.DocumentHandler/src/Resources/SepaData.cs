/*
 * Holds a lazily built list of two-letter country codes and answers whether a given code is in it.
 * The list is built on first access and rebuilt whenever it is found null or empty.
 * GetSepaCountryCodes hands out that same list object, so any changes a caller makes are seen by
 * IsSepaCountry.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sellaza.Welletro.DocumentHandler.Resources
{
    public static class SepaData
    {
        private static List<string> listSepaCountries;

        private static List<string> ListSepaCountries
        {
            get
            {
                if (listSepaCountries == null || !listSepaCountries.Any())
                {
                    LoadItems();
                }

                return listSepaCountries;
            }
            set { listSepaCountries = value; }
        }

        public static bool IsSepaCountry(string countryCode)
        {
            // Matching ignores case only because the input is upper-cased and the list holds
            // upper-case codes; a null code throws here.
            countryCode = countryCode.ToUpper();
            return ListSepaCountries.IndexOf(countryCode) != (-1);
        }

        public static List<string> GetSepaCountryCodes()
        {
            return ListSepaCountries;
        }

        private static void LoadItems()
        {
            listSepaCountries = new List<string>
            {
                "AT",
                "BE",
                "BG",
                "HR",
                "CY",
                "CZ",
                "DK",
                "EE",
                "FI",
                "FR",
                "GF",
                "PF",
                "GP",
                "MQ",
                "YT",
                "NC",
                "RE",
                "PM",
                "BL",
                "MF",
                "DE",
                "GR",
                "HU",
                "IS",
                "IE",
                "IT",
                "JE",
                "LV",
                "LI",
                "LT",
                "LU",
                "MT",
                "MC",
                "NL",
                "NO",
                "PL",
                "PT",
                "RO",
                "SM",
                "SK",
                "SI",
                "ES",
                "SE",
                "CH",
                "GB",
                "GI"
            };

            // The clock is read only when the list is built, so whether the two extra codes are
            // present depends on the time of that load.
            if (DateTime.Now >= new DateTime(2019, 3, 1))
            {
                listSepaCountries.Add("AD");
                listSepaCountries.Add("VA");
            }
        }
    }
}
