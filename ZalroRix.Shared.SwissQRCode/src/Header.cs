using System.Collections.Generic;

namespace ZalroRix.Shared.SwissQRCode
{
    //-----Header
    //
    // This class implements the Header component of a Swiss QR Code
    // (see page 35 of the specification)
    //
    public class Header : GroupBase
    {
        //-----Constants

        public const string CODINGTYPE_LATIN_CHARACTER = "1";
        /// <summary>
        /// QRTYPE must equal this exact value. The regex alone accepts any three alphanumerics.
        /// </summary>
        public const string SWISS_PAYMENTS_CODE = "SPC";

        //Property Name Constants
        public const string QRTYPE = "QRTYPE";
        public const string VERSION = "VERSION";
        /// <summary>
        /// The version rule only checks for four digits, and GetBrokenRules does not compare
        /// against this value.
        /// </summary>
        public const string CURRENT_VERSION = "0200";
        public const string CODING_TYPE = "CODINGTYPE";

        //-----Class Members

        static GroupRule singletonGroupRule;

        //---------------------------------
        #region Properties

        public string QRType
        {
            get { return GetPropertyValue(QRTYPE); }
            set { SetProperty(QRTYPE, value); }
        }

        public string Version
        {
            get { return GetPropertyValue(VERSION); }
            set { SetProperty(VERSION, value); }
        }

        public string CodingType
        {
            get { return GetPropertyValue(CODING_TYPE); }
            set { SetProperty(CODING_TYPE, value); }
        }

        /// <summary>
        /// All Header instances share one static rule set, built on first InitializeRules.
        /// </summary>
        protected override GroupRule Rules => singletonGroupRule;

        #endregion

        //---------------------------------
        #region Methods

        //Name: InitializeRules
        //Description: This method will populate the singletonGroupRule if it is null.
        protected override void InitializeRules()
        {
            // The static field is filled lazily and without a lock, so two threads running this at
            // once could each build a rule set.
            if (singletonGroupRule == null)
            {
                // The group name comes from the runtime type, so a derived class would report its
                // own name.
                singletonGroupRule = new GroupRule(this.GetType().Name, isOptional: false);
                singletonGroupRule.AddPropertyRule(QRTYPE, RegexPatterns.GetAlphaNumeric(3, includeStartAndEnd: true), isOptional: false);
                singletonGroupRule.AddPropertyRule(VERSION, RegexPatterns.GetNumeric(4, includeStartAndEnd: true), isOptional: false);
                singletonGroupRule.AddPropertyRule(CODING_TYPE, RegexPatterns.GetNumeric(1, includeStartAndEnd: true), isOptional: false);
            }
        }

        //Name: GetBrokenRules
        //Description: This method will perform the standard validation on the properties of this group
        //and also perform additional validation to ensure that the QRType and CodingType have been
        //properly populated. 
        protected override List<string> GetBrokenRules()
        {
            // Name checks first, then value checks. Each name is added only once, so a field that
            // fails both the pattern and the value test appears a single time.
            var result = base.GetBrokenRules();

            //Additional Validation
            //1. Validate the QR Type to be populated with the value, "SPC"
            //2. Validate the Coding Type to be populated with the value, "1"

            if (QRType != SWISS_PAYMENTS_CODE)
            {
                if (!result.Contains(QRTYPE))
                {
                    result.Add(QRTYPE);
                }
            }

            // Only the literal "1" passes, although the pattern allows any single digit.
            if (CodingType != CODINGTYPE_LATIN_CHARACTER)
            {
                if (!result.Contains(CODING_TYPE))
                {
                    result.Add(CODING_TYPE);
                }
            }

            return result;
        }


        #endregion
    }
}
