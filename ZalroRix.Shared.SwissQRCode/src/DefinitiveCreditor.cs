/*
 * Holds the final-creditor address group: address type, name, two address lines, postal code, town
 * and country code. Each field is checked by its own pattern in a static GroupRule shared by every
 * instance. GetBrokenRules then adds rules that depend on the address type. Structured addresses
 * need a postal code, a town, a country and a house number of at most 16 characters. Combined
 * addresses must leave postal code and town blank. The group adds nothing to the formatted output.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.Shared.SwissQRCode
{
    public class DefinitiveCreditor : GroupBase
    {
        public const string ADDRESSTYPE = "FinalCreditorAddressType";
        public const string NAME = "FinalCreditorName";
        public const string STREET = "FinalCreditorStreet";
        public const string HOUSENUMBER = "FinalCreditorHouseNumber";
        public const string POSTALCODE = "FinalCreditorPostalCode";
        public const string TOWN = "FinalCreditorTown";
        public const string COUNTRYCODE = "FinalCreditorCountryCode";

        private static GroupRule singletonGroupRule;

        /// <summary>
        /// Converts through AsEnum and AsString, so the enum property and the string property read
        /// and write the same stored value.
        /// </summary>
        public SwissQRCodeAddressType AddressTypeAsEnum
        {
            get
            {
                return  this.AddressType.AsEnum();
            }
            set
            {
                this.AddressType = value.AsString();
            }
        }

        public string AddressType
        {
            get
            {
                return this.GetPropertyValue(ADDRESSTYPE);
            }
            set
            {
                this.SetProperty(ADDRESSTYPE, value);
            }
        }

        public string Name
        {
            get
            {
                return this.GetPropertyValue(NAME);
            }
            set
            {
                this.SetProperty(NAME, value);
            }
        }

        public string StreetOrAddressLine1
        {
            get
            {
                return this.GetPropertyValue(STREET);
            }
            set
            {
                this.SetProperty(STREET, value);
            }
        }

        /// <summary>
        /// For structured addresses this holds the house number, and for combined ones the second
        /// address line. That is why its pattern allows 70 characters, and GetBrokenRules narrows
        /// it to 16 only for structured addresses.
        /// </summary>
        public string HouseNumberOrAddressLine2
        {
            get
            {
                return this.GetPropertyValue(HOUSENUMBER);
            }
            set
            {
                this.SetProperty(HOUSENUMBER, value);
            }
        }

        public string PostalCode
        {
            get
            {
                return this.GetPropertyValue(POSTALCODE);
            }
            set
            {
                this.SetProperty(POSTALCODE, value);
            }
        }

        public string Town
        {
            get
            {
                return this.GetPropertyValue(TOWN);
            }
            set
            {
                this.SetProperty(TOWN, value);
            }
        }

        public string CountryCode
        {
            get
            {
                return this.GetPropertyValue(COUNTRYCODE);
            }
            set
            {
                this.SetProperty(COUNTRYCODE, value);
            }
        }

        protected override GroupRule Rules
        {
            get
            {
                return singletonGroupRule;
            }
        }

        protected override void InitializeRules()
        {
            if (singletonGroupRule == null)
            {
                singletonGroupRule = new GroupRule(this.GetType().Name, true);
                // The address type may be S, K or empty; nothing else matches.
                singletonGroupRule.AddPropertyRule(ADDRESSTYPE, @"^(S|K)?$", true);
                singletonGroupRule.AddPropertyRule(NAME, RegexPatterns.GetLatin(1, 70, true), false);
                singletonGroupRule.AddPropertyRule(STREET, RegexPatterns.GetLatin(0, 70, true), true);
                singletonGroupRule.AddPropertyRule(HOUSENUMBER, RegexPatterns.GetLatin(0, 70, true), true);
                singletonGroupRule.AddPropertyRule(POSTALCODE, RegexPatterns.GetLatin(1, 16, true), true);
                singletonGroupRule.AddPropertyRule(TOWN, RegexPatterns.GetLatin(1, 35, true), true);
                singletonGroupRule.AddPropertyRule(COUNTRYCODE, "^[A-Z]{2}$", true);
            }
        }

        /// <summary>
        /// Returns an empty string, so this group adds no text to formatted output whatever its
        /// fields hold.
        /// </summary>
        public override String FormattedStringValue
        {
            get
            {
                return String.Empty;
            }
        }

        protected override List<String> GetBrokenRules()
        {
            List<String> retVal = base.GetBrokenRules();
            // Base rules run first, and the checks below add only names not yet listed, so each
            // property appears once. Example: a structured address with an 18-character house
            // number passes the 70-character pattern but is then added as HOUSENUMBER.
            if (this.AddressTypeAsEnum == SwissQRCodeAddressType.Structured)
            {
                if (!string.IsNullOrEmpty(this.HouseNumberOrAddressLine2) && this.HouseNumberOrAddressLine2.Length > 16 && !retVal.Contains(HOUSENUMBER))
                {
                    retVal.Add(HOUSENUMBER);
                }
                // Whitespace-only values count as missing here, whatever the field's own pattern
                // accepts.
                if (string.IsNullOrWhiteSpace(this.PostalCode) && !retVal.Contains(POSTALCODE))
                {
                    retVal.Add(POSTALCODE);
                }
                if (string.IsNullOrWhiteSpace(this.Town) && !retVal.Contains(TOWN))
                {
                    retVal.Add(TOWN);
                }
                if (string.IsNullOrWhiteSpace(this.CountryCode) && !retVal.Contains(COUNTRYCODE))
                {
                    retVal.Add(COUNTRYCODE);
                }
            }
            else if (this.AddressTypeAsEnum == SwissQRCodeAddressType.Combined)
            {
                // In combined mode any non-blank postal code or town is reported as broken, so
                // both must stay empty or whitespace.
                if (!string.IsNullOrWhiteSpace(this.PostalCode) && !retVal.Contains(POSTALCODE))
                {
                    retVal.Add(POSTALCODE);
                }
                if (!string.IsNullOrWhiteSpace(this.Town) && !retVal.Contains(TOWN))
                {
                    retVal.Add(TOWN);
                }
            }
            return retVal;
        }
    }
}
