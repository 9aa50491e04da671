/*
 * Holds the creditor's name and address as string properties stored under key constants in the
 * base group, checks them against a rule set, and renders them as display text. Every property
 * reads and writes through GetPropertyValue and SetProperty with one of the constants, and the
 * same constants name entries in the broken-rule list. InitializeRules builds the rule set once
 * into a static field shared by all instances, and Rules returns it. GetBrokenRules extends the
 * base results with checks that depend on the address type, and FormattedStringValue picks its
 * layout from the same type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZalroRix.Shared.SwissQRCode
{
    /// <summary>
    /// Mandatory creditor address group, either structured (S) or combined (K).
    /// </summary>
    public class Creditor : GroupBase
    {
        /// <summary>
        /// These are the keys under which the base group stores each value. GetBrokenRules also
        /// reports failures by these strings and checks for them with Contains to avoid duplicates.
        /// </summary>
        public const string ADDRESSTYPE = "CreditorAddressType";
        public const string NAME = "CreditorName";
        public const string STREET = "CreditorStreet";
        public const string HOUSENUMBER = "CreditorHouseNumber";
        public const string POSTALCODE = "CreditorPostalCode";
        public const string TOWN = "CreditorTown";
        public const string COUNTRYCODE = "CreditorCountryCode";

        /// <summary>
        /// Because this field is static, one rule set serves every Creditor instance. It stays null
        /// until the first InitializeRules call builds it.
        /// </summary>
        private static GroupRule singletonGroupRule;

        /// <summary>
        /// Converts between the stored string and the enum with AsEnum and AsString. Both
        /// properties read and write the same ADDRESSTYPE key, so they cannot disagree.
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

        /// <summary>
        /// Holds the street for a structured address or the first address line for a combined one.
        /// FormattedStringValue reads it according to AddressTypeAsEnum.
        /// </summary>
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

        /// <summary>
        /// Returns the shared static rule set, which is null until InitializeRules has run at least
        /// once.
        /// </summary>
        protected override GroupRule Rules
        {
            get
            {
                return singletonGroupRule;
            }
        }

        protected override void InitializeRules()
        {
            // The null check means the rules are built once for this class, and later instances
            // reuse them.
            if (singletonGroupRule == null)
            {
                singletonGroupRule = new GroupRule(this.GetType().Name, false);
                // The parentheses make both anchors apply to each alternative, so only "S" or "K" match.
                singletonGroupRule.AddPropertyRule(ADDRESSTYPE, "^(S|K)$", false);
                singletonGroupRule.AddPropertyRule(NAME, RegexPatterns.GetLatin(1, 70, true), false);
                // Street and house number accept empty values, so 0 is the minimum length.
                singletonGroupRule.AddPropertyRule(STREET, RegexPatterns.GetLatin(0, 70, true), true);
                singletonGroupRule.AddPropertyRule(HOUSENUMBER, RegexPatterns.GetLatin(0, 70, true), true);
                // Postal code and town carry no address-type condition here. The requirement that
                // they stay empty for combined addresses is enforced in GetBrokenRules.
                singletonGroupRule.AddPropertyRule(POSTALCODE, RegexPatterns.GetLatin(1, 16, true), true);
                singletonGroupRule.AddPropertyRule(TOWN, RegexPatterns.GetLatin(1, 35, true), true);
                // Only two uppercase letters A to Z pass, so a lowercase code such as ch is
                // rejected.
                singletonGroupRule.AddPropertyRule(COUNTRYCODE, "^[A-Z]{2}$", false);
            }
        }

        /// <summary>
        /// Display form. Structured: name, then street and house number joined on one line, then
        /// country-postcode-town. Combined: name plus up to two address lines.
        /// </summary>
        public override String FormattedStringValue
        {
            get
            {
                StringBuilder retVal = new StringBuilder();
                retVal.Append(this.Name);
                // Every other address type, including combined, goes to the else branch below.
                if (this.AddressTypeAsEnum == SwissQRCodeAddressType.Structured)
                {
                    // When both street and house number are present they share one line, separated
                    // by a space. When only one is present it stands alone on its line.
                    if (!string.IsNullOrEmpty(this.StreetOrAddressLine1) && !string.IsNullOrEmpty(this.HouseNumberOrAddressLine2))
                    {
                        retVal.Append("\r\n");
                        retVal.Append(this.StreetOrAddressLine1);
                        retVal.Append(" ");
                        retVal.Append(this.HouseNumberOrAddressLine2);
                    }
                    else if (!string.IsNullOrEmpty(this.StreetOrAddressLine1))
                    {
                        retVal.Append("\r\n");
                        retVal.Append(this.StreetOrAddressLine1);
                    }
                    else if (!string.IsNullOrEmpty(this.HouseNumberOrAddressLine2))
                    {
                        retVal.Append("\r\n");
                        retVal.Append(this.HouseNumberOrAddressLine2);
                    }
                    // For example, name A, street Main, number 5, country CH, postcode 8000 and
                    // town Zurich give A, Main 5 and CH-8000 Zurich on three lines.
                    if (!string.IsNullOrEmpty(this.CountryCode))
                    {
                        retVal.Append("\r\n");
                        retVal.Append(this.CountryCode);
                        retVal.Append("-");
                        retVal.Append(this.PostalCode);
                        retVal.Append(" ");
                        retVal.Append(this.Town);
                    }
                    else
                    {
                        // With no country this text is appended directly to the previous line
                        // without a line break.
                        retVal.Append(this.PostalCode);
                        // With the example above but no country, the second line reads Main 58000
                        // Zurich.
                        retVal.Append(" ");
                        retVal.Append(this.Town);
                    }
                }
                else
                {
                    // Each combined line is added only when it is non-empty, so an empty first
                    // line leaves no blank line before the second.
                    if (!string.IsNullOrEmpty(this.StreetOrAddressLine1))
                    {
                        retVal.Append("\r\n");
                        retVal.Append(this.StreetOrAddressLine1);
                    }
                    if (!string.IsNullOrEmpty(this.HouseNumberOrAddressLine2))
                    {
                        retVal.Append("\r\n");
                        retVal.Append(this.HouseNumberOrAddressLine2);
                    }
                }
                return retVal.ToString();
            }
        }

        /// <summary>
        /// Adds the cross-field rules the regexes cannot express. Structured addresses limit the
        /// house number to 16 characters and require postcode, town and country. Combined addresses
        /// must leave postcode and town empty.
        /// </summary>
        protected override List<String> GetBrokenRules() 
        {
            // Starts from the base group's list, and each check below adds a key only if that key
            // is not already present.
            List<String> retVal = base.GetBrokenRules();
            if (this.AddressTypeAsEnum == SwissQRCodeAddressType.Structured)
            {
                // The regex allows up to 70 characters for the house number, and this check caps a
                // structured house number at 16. For example, Building 12, entrance B has 23
                // characters and is reported.
                if (!string.IsNullOrEmpty(this.HouseNumberOrAddressLine2) && this.HouseNumberOrAddressLine2.Length > 16 && !retVal.Contains(HOUSENUMBER))
                {
                    retVal.Add(HOUSENUMBER);
                }
                // IsNullOrWhiteSpace treats a value made only of spaces as missing, so it is
                // reported as well.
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
            else
            {
                // This branch runs for every address type that is not structured, and it reports
                // any non-blank postcode or town.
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
