/*
 * Maps a country code, and for some countries the length of a clearing number, to an external
 * clearing system identification code held in a fixed in-memory table. The table is built on first
 * access through the ExtList property, which calls LoadItems whenever the backing list is null or
 * empty. GetCode filters the table by country and picks one entry by how many entries match and
 * which one carries a clearing number length. GetSupportedCountries reads the same table to list
 * the countries it covers.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sellaza.Welletro.DocumentHandler.Resources
{
    public static class ExternalClearingSystemIdentification
    {
        /// <summary>
        /// Lazy accessor that every public method goes through, so callers never see the table
        /// before LoadItems has filled it.
        /// </summary>
        private static List<ExternalClearingSystemIdentificationItem> ExtList
        {
            get
            {
                if (extList == null || !extList.Any())
                {
                    LoadItems();
                }
                return extList;
            }
            set => extList = value;
        }

        static List<ExternalClearingSystemIdentificationItem> extList;

        private class ExternalClearingSystemIdentificationItem
        {
            public string Code { get; set; }
            public string CountryCode { get; set; }
            /// <summary>
            /// Set only on the entry that should win when a country has two codes; GetCode compares
            /// it with the length of the given clearing number.
            /// </summary>
            public int? ClearingNumberLength { get; set; }
            /// <summary>
            /// Holds the format text of the country's clearing number; GetCode does not read it.
            /// </summary>
            public string BankIdentifier { get; set; }

            public ExternalClearingSystemIdentificationItem(string code, string countryCode, int? clearingNumberLength, string bankIdentifier)
            {
                Code = code;
                CountryCode = countryCode;
                ClearingNumberLength = clearingNumberLength;
                BankIdentifier = bankIdentifier;
            }
        }

        public static List<string> GetSupportedCountries()
        {
            // Country codes come out once each, in table order, so CH and LI appear once despite
            // having two entries each.
            return ExtList.Select(x => x.CountryCode).Distinct().ToList();
        }

        public static string GetCode(string countryCode, string clearningNumber, string defaultValue = null)
        {
            // The table holds upper-case codes, so "us" still matches; a null countryCode throws
            // here.
            countryCode = countryCode.ToUpper();

            // With int? keys, null sorts lowest, so in descending order the entry that has a
            // length comes first, e.g. USABA (9) before USPID (null).
            var codes = ExtList.Where(x => x.CountryCode == countryCode).OrderByDescending(x => x.ClearingNumberLength).ToList();

            var code = new ExternalClearingSystemIdentificationItem(null, null, null, null);

            // ToList never yields null, so code becomes the first match, or null when the country
            // has no entries.
            if (codes != null)
            {
                code = codes.FirstOrDefault();
            }
            
            if (code == null)
            {
                return defaultValue;
            }
            else if (codes.Count == 1)
            {
                return code.Code;
            }
            else if (codes.Count == 2 && code.ClearingNumberLength == clearningNumber.Length)
            {
                return code.Code;
            }
            else if (codes.Count == 2)
            {
                return codes.Last().Code;
            }
            else
            {
                return defaultValue;
            }

        }


        private static void LoadItems()
        {
            //Update if the list in https://www.iso20022.org/sites/default/files/documents/MA/DV_ISO_DECO-17.1.0.pdf is modified
            extList = new List<ExternalClearingSystemIdentificationItem>
            {
                new ExternalClearingSystemIdentificationItem("ATBLZ", "AT", null, "[0-9]{5,5}"),
                new ExternalClearingSystemIdentificationItem("AUBSB", "AU", null, "[0-9]{6,6}"),
                new ExternalClearingSystemIdentificationItem("CACPA", "CA", null, "[0-9]{9,9}"),
                new ExternalClearingSystemIdentificationItem("CHBCC", "CH", null, "[0-9]{3,5}"),
                new ExternalClearingSystemIdentificationItem("CHSIC", "CH", 6, "[0-9]{6,6}"),
                new ExternalClearingSystemIdentificationItem("CNAPS", "CN", null, "[0-9]{12,12}"),
                new ExternalClearingSystemIdentificationItem("DEBLZ", "DE", null, "[0-9]{8,8}"),
                new ExternalClearingSystemIdentificationItem("ESNCC", "ES", null, "[0-9]{8,9}"),
                new ExternalClearingSystemIdentificationItem("GBDSC", "GB", null, "[0-9]{6,6}"),
                new ExternalClearingSystemIdentificationItem("GRBIC", "GR", null, "[0-9]{7,7}"),
                new ExternalClearingSystemIdentificationItem("HKNCC", "HK", null, "[0-9]{3,3}"),
                new ExternalClearingSystemIdentificationItem("IENCC", "IE", null, "[0-9]{6,6}"),
                new ExternalClearingSystemIdentificationItem("INFSC", "IN", null, "[a-zA-Z0-9]{11,11}"),
                new ExternalClearingSystemIdentificationItem("ITNCC", "IT", null, "[0-9]{10,10}"),
                new ExternalClearingSystemIdentificationItem("JPZGN", "JP", null, "[0-9]{7,7}"),
                new ExternalClearingSystemIdentificationItem("NZNCC", "NZ", null, "[0-9]{6,6}"),
                new ExternalClearingSystemIdentificationItem("PLKNR", "PL", null, "[0-9]{8,8}"),
                new ExternalClearingSystemIdentificationItem("PTNCC", "PT", null, "[0-9]{8,8}"),
                new ExternalClearingSystemIdentificationItem("RUCBC", "RU", null, "[0-9]{9,9}"),
                new ExternalClearingSystemIdentificationItem("SESBA", "SE", null, "[0-9]{4,4}"),
                new ExternalClearingSystemIdentificationItem("SGIBG", "SG", null, "[0-9]{7,7} or [0-9]{3,4}"),
                new ExternalClearingSystemIdentificationItem("THCBC", "TH", null, "[0-9]{3,3}"),
                new ExternalClearingSystemIdentificationItem("TWNCC", "TW", null, "[0-9]{7,7}"),
                new ExternalClearingSystemIdentificationItem("USABA", "US", 9, "[0-9]{9,9}"),
                new ExternalClearingSystemIdentificationItem("USPID", "US", null, "[0-9]{4,4}"),
                new ExternalClearingSystemIdentificationItem("ZANCC", "ZA", null, "[0-9]{6,6}"),
                new ExternalClearingSystemIdentificationItem("CHBCC", "LI", null, "[0-9]{3,5}"),
                new ExternalClearingSystemIdentificationItem("CHSIC", "LI", 6, "[0-9]{6,6}")
            };
        }
    }
}
