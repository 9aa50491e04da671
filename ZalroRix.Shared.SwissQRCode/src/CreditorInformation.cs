/*
 * Holds the creditor account IBAN of a payment payload. The value is checked first against a
 * 21-character alphanumeric pattern and then by IBANFunc.IsSwissIBAN, and the class offers a
 * space-separated display form.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SELLAZA.CoreLib;

namespace ZalroRix.Shared.SwissQRCode
{
    public class CreditorInformation : GroupBase
    {
        public const string IBAN = "IBAN";

        public const string IBAN_PREFIX_SWISS = "CH";
        public const string IBAN_PREFIX_LICHTENSTEIN = "LI";

        private static GroupRule singletonGroupRule;

        public string Iban
        {
            get
            {
                return this.GetPropertyValue(IBAN);
            }
            set
            {
                this.SetProperty(IBAN, value);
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
                singletonGroupRule = new GroupRule(this.GetType().Name, false);
                singletonGroupRule.AddPropertyRule(IBAN, RegexPatterns.GetAlphaNumeric(21, true), false);
            }
        }

        protected override List<String> GetBrokenRules()
        {
            List<String> retVal = base.GetBrokenRules();

            // The extra check runs only after the pattern has passed, so IBAN is listed at most
            // once.
            if (!retVal.Contains(IBAN))
            {
                if (!IBANFunc.IsSwissIBAN(this.Iban))
                {
                    retVal.Add(IBAN);
                }
            }
            return retVal;
        }

        public override String FormattedStringValue
        {
            get
            {
                // Builds the display form by joining, with single spaces, the character runs that
                // Partition(4) yields from the IBAN. The stored value itself stays without spaces.
                return String.Join(" ", this.Iban.ToList().Partition(4).Select(r => new String(r.ToArray())));
            }
        }

    }
}
