using System;
using System.Collections.Generic;
using System.Globalization;

namespace ZalroRix.Shared.SwissQRCode
{
    //-----PaymentInformation
    //
    // This class implements the Payment Information component of a Swiss QR Code
    // (see page 45 of the specification)
    //
    public class PaymentInformation : GroupBase
    {
        //Property Constants 
        public const string AMOUNT = "Amount";
        public const string CURRENCY_CODE = "CurrencyCode";

        /// <summary>
        /// Only these two currencies pass. CURRENCY_CODE's pattern alone accepts any three
        /// capitals.
        /// </summary>
        public const string CURRENCY_CHF = "CHF";
        public const string CURRENCY_EUR = "EUR";

        //-----Class Members
        static GroupRule singletonGroupRule;

        //---------------------------------
        #region Properties

        public string Amount
        {
            get { return GetPropertyValue(AMOUNT); }
            set { SetProperty(AMOUNT, value); }
        }

        public string CurrencyCode
        {
            get { return GetPropertyValue(CURRENCY_CODE); }
            set { SetProperty(CURRENCY_CODE, value); }
        }

        protected override GroupRule Rules => singletonGroupRule;

        #endregion

        //---------------------------------
        #region Methods

        //Name: InitializeRules
        //Description: This method will populate the singletonGroupRule if it is null.
        protected override void InitializeRules()
        {
            if (singletonGroupRule == null)
            {
                singletonGroupRule = new GroupRule(this.GetType().Name, isOptional: false);
                // Amount is optional, but when present it must be one to nine digits, a dot and
                // exactly two decimals, for example "1250.00".
                singletonGroupRule.AddPropertyRule(AMOUNT, RegexPatterns.DECIMAL, isOptional: true);
                singletonGroupRule.AddPropertyRule(CURRENCY_CODE, RegexPatterns.CURRENCY_CODE, isOptional: false);
            }
        }

        //Name: GetBrokenRules
        //Description: This method will perform the standard validation on the properties of this group
        //and also perform additional validation to validate the currency code to be one of the
        //valid values; CHF, EUR
        protected override List<string> GetBrokenRules()
        {
            var result = base.GetBrokenRules();

            //Additional Validation for Currency Code
            if (CurrencyCode != CURRENCY_CHF && CurrencyCode != CURRENCY_EUR)
            {
                if (!result.Contains(CURRENCY_CODE))
                {
                    result.Add(CURRENCY_CODE);
                }
            }

            // cDecimal stays 0 when Amount is empty or already broken, so the else branch cannot
            // fire in those cases.
            var cDecimal = 0.0m;
            // The parse uses the invariant culture so the dot is the separator whatever the
            // machine locale.
            if (!string.IsNullOrEmpty(Amount) && !result.Contains(AMOUNT)
                && (!decimal.TryParse(Amount, NumberStyles.Number, CultureInfo.InvariantCulture, out cDecimal)
                  || cDecimal < 0.0m))
            {
                result.Add(AMOUNT);
            }
            else if (cDecimal >= 1.0m && Amount.StartsWith("0"))
            {
                result.Add(AMOUNT);
            }

            return result;
        }

        #endregion
    }
}
