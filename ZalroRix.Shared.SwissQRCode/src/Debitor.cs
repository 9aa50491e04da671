/*
 * Holds the debtor's name and address under Debitor-prefixed keys in the base group, using the
 * same storage, once-built shared rule set and display logic as the creditor group. The
 * address-type pattern also accepts an empty value. FormattedStringValue adds address lines only
 * when the type resolves to structured or combined. GetBrokenRules adds nothing to the base
 * result, so this group gets no type-dependent checks on postcode, town or country.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace ZalroRix.Shared.SwissQRCode
{
    /// <summary>
    /// Optional debtor group (the rule set is built with true). The address type may be empty.
    /// </summary>
    public class Debitor : GroupBase
    {
        /// <summary>
        /// Each key differs from its creditor counterpart, so broken-rule entries from the two
        /// groups can be told apart by key.
        /// </summary>
        public const string ADDRESSTYPE = "DebitorAddressType";
        public const string NAME = "DebitorName";
        public const string STREET = "DebitorStreet";
        public const string HOUSENUMBER = "DebitorHouseNumber";
        public const string POSTALCODE = "DebitorPostalCode";
        public const string TOWN = "DebitorTown";
        public const string COUNTRYCODE = "DebitorCountryCode";

        /// <summary>
        /// This static field is separate from the creditor's. It is built by the first
        /// InitializeRules call and shared by every Debitor instance.
        /// </summary>
        private static GroupRule singletonGroupRule;

        /// <summary>
        /// The value goes through the string property, so it is stored as the S or K code.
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

        /// <summary>
        /// May hold an empty value, which the address-type pattern accepts.
        /// </summary>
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
        /// Null until InitializeRules has run.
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
            // Only the first instance that reaches this check builds the rules, and later
            // instances reuse them.
            if (singletonGroupRule == null)
            {
                singletonGroupRule = new GroupRule(this.GetType().Name, true);
                // Allows S, K or an empty value.
                singletonGroupRule.AddPropertyRule(ADDRESSTYPE, @"^(S|K)?$", false);
                // The name may be empty here, unlike the creditor name.
                singletonGroupRule.AddPropertyRule(NAME, RegexPatterns.GetLatin(1, 70, true), true);
                singletonGroupRule.AddPropertyRule(STREET, RegexPatterns.GetLatin(0, 70, true), true);
                singletonGroupRule.AddPropertyRule(HOUSENUMBER, RegexPatterns.GetLatin(0, 70, true), true);
                // The postal code and town rules match the creditor's, so the two groups differ in
                // the rule set's second constructor argument, the address-type and name rules, and
                // GetBrokenRules.
                singletonGroupRule.AddPropertyRule(POSTALCODE, RegexPatterns.GetLatin(1, 16, true), true);
                singletonGroupRule.AddPropertyRule(TOWN, RegexPatterns.GetLatin(1, 35, true), true);
                // Same pattern as the creditor: exactly two uppercase letters A to Z.
                singletonGroupRule.AddPropertyRule(COUNTRYCODE, "^[A-Z]{2}$", false);
            }
        }

        /// <summary>
        /// Same layout as the creditor, but an address type that is neither structured nor combined
        /// shows only the name.
        /// </summary>
        public override String FormattedStringValue
        {
            get
            {
                StringBuilder retVal = new StringBuilder();
                retVal.Append(this.Name);

                if (this.AddressTypeAsEnum == SwissQRCodeAddressType.Structured)
                {
                    // For example, street Main with no house number puts Main alone on the second
                    // line.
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
                    // For example, CH, 3000 and Bern add the line CH-3000 Bern. With no country,
                    // 3000 Bern is appended to the previous line with no break.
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
                        retVal.Append(this.PostalCode);
                        retVal.Append(" ");
                        retVal.Append(this.Town);
                    }
                }
                else if (this.AddressTypeAsEnum == SwissQRCodeAddressType.Combined)
                {
                    // Lines are added only when non-empty, so a lone second line directly follows
                    // the name.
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
        /// Only the per-field regex checks apply. Unlike the creditor, there are no cross-field
        /// address rules.
        /// </summary>
        protected override List<String> GetBrokenRules()
        {
            // Because nothing is added here, a structured debtor with an empty postcode, town or
            // country gets no extra entries from this method.
            return base.GetBrokenRules();
        }

    }

}
