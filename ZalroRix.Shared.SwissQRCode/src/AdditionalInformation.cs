/*
 * Holds the additional-information group of a Swiss QR payment payload: a free-text message, a
 * fixed trailer and invoice information, each kept as a string under the keys below. The three
 * property rules are built once into a static GroupRule that every instance shares. The base class
 * uses them to parse, write and validate the group.
 */
using System;

namespace ZalroRix.Shared.SwissQRCode
{
    public class AdditionalInformation : GroupBase
    {
        /// <summary>
        /// The trailer rule accepts only this exact text, because the pattern built from it is
        /// anchored at both ends.
        /// </summary>
        public const string TRAILER_CODE = "EPD";

        public const string TRAILER = "AdditionalInfo.Trailer";
        public const string UNSTRUCTURED_MSG = "AdditionalInfo.UnstructuredMsg";
        public const string INVOICE_INFORMATION = "AdditionalInfo.InvoiceInfo";

        private static GroupRule singletonGroupRule;

        public string UnstructuredMsg
        {
            get
            {
                return this.GetPropertyValue(AdditionalInformation.UNSTRUCTURED_MSG);
            }
            set
            {
                this.SetProperty(AdditionalInformation.UNSTRUCTURED_MSG, value);
            }
        }

        public string Trailer
        {
            get
            {
                return this.GetPropertyValue(AdditionalInformation.TRAILER);
            }
            set
            {
                this.SetProperty(AdditionalInformation.TRAILER, value);
            }
        }

        public string InvoiceInformation
        {
            get
            {
                return this.GetPropertyValue(AdditionalInformation.INVOICE_INFORMATION);
            }
            set
            {
                this.SetProperty(AdditionalInformation.INVOICE_INFORMATION, value);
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
                // The static field is filled by the first instance only, and later instances reuse
                // it, so rule changes here affect every instance of this type.
                singletonGroupRule = new GroupRule(this.GetType().Name, false);
                singletonGroupRule.AddPropertyRule(AdditionalInformation.UNSTRUCTURED_MSG, RegexPatterns.GetLatin(1, 140, true), true);
                singletonGroupRule.AddPropertyRule(AdditionalInformation.TRAILER, String.Format("^{0}$", AdditionalInformation.TRAILER_CODE), false);
                singletonGroupRule.AddPropertyRule(AdditionalInformation.INVOICE_INFORMATION, RegexPatterns.GetLatin(1, 140, true), true);
            }
        }

        internal override string GroupRegexPattern
        {
            get
            {
                // Matches between 2 and NumberOfRules lines, with three rules here {2,3}. Each
                // line is a run of characters outside CR_LF_REGEX followed by an optional line
                // break. The doubled braces survive String.Format as a literal quantifier, and
                // MakeNamedGroup names the result so GetInputString can find it.
                return  RegexPatterns.MakeNamedGroup(this.GroupName , String.Format("(([^{0}]*({0})?){{2,{1}}})",  RegexPatterns.CR_LF_REGEX,  this.Rules.NumberOfRules));;
            }
        }

    }
}
