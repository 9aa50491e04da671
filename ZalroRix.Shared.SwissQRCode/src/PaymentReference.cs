/*
 * Holds a payment's reference type and reference, checks both against a regex rule set built once
 * and shared by all instances, then cross-checks the pair: SCOR needs 1 to 25 characters, QRR
 * exactly 27 characters passing ESRFunc.Modulo10, and NON an empty reference. FormattedReference
 * gives the reference split into space-separated groups of five for display.
 */
using ZalroRix.Shared.SwissQRCode;
using System.Collections.Generic;
using System.Linq;
using SELLAZA.CoreLib;

namespace ZalroRix.Shared.SwissQRCode
{
    //-----PaymentReference
    //
    // This class implements the Payment Reference component of a Swiss QR Code
    // (see page 46 of the specification)
    //
    public class PaymentReference : GroupBase
    {
        //Property Constants

        public const string REFERENCE_TYPE = "ReferenceType";
        public const string REFERENCE = "Reference";

        public const string CREDITOR_REFERENCE_TYP = "SCOR";
        public const string QR_REFERENCE_TYPE = "QRR";
        public const string NO_REFERENCE_TYPE = "NON";
        /// <summary>
        /// These lengths feed both the Reference regex in InitializeRules and the per-type length
        /// checks in GetBrokenRules, so changing one changes both.
        /// </summary>
        public const int CREDITOR_REFERENCE_MAX_LENGTH = 25;
        public const int QR_REFERENCE_LENGTH = 27;
        public const int MAX_UNSTRUCTURED_MSG_LINE_LENGTH = 60;

        //-----Class Members

        static GroupRule singletonGroupRule;

        //---------------------------------
        #region Properties

        public string ReferenceType
        {
            get { return GetPropertyValue(REFERENCE_TYPE); }
            set { SetProperty(REFERENCE_TYPE, value); }
        }

        public string Reference
        {
            get { return GetPropertyValue(REFERENCE); }
            set { SetProperty(REFERENCE, value); }
        }

        public string FormattedReference
        {
            get
            {
                if (!string.IsNullOrEmpty(Reference))
                {
                    // Reversing the characters before Partition(5) and the groups after it makes
                    // the grouping count from the last character, so a short group, if any, falls
                    // at the front.
                    return string.Join(" ", Reference.ToArray().Reverse().Partition(5).Reverse().Select((r) =>
                    {
                        r.Reverse();
                        return new string(r.ToArray());
                    }));
                }

                // A null or empty reference yields an empty string rather than null.
                return string.Empty;
            }
        }

        /// <summary>
        /// Static rule set shared by every PaymentReference; it stays null until InitializeRules
        /// has run once.
        /// </summary>
        protected override GroupRule Rules => singletonGroupRule;

        #endregion

        //---------------------------------
        #region Methods

        //Name: InitializeRules
        //Description: This method will populate the singleton group rule if it is null.
        protected override void InitializeRules()
        {
            if (singletonGroupRule == null)
            {
                singletonGroupRule = new GroupRule(this.GetType().Name, isOptional: false);
                singletonGroupRule.AddPropertyRule(REFERENCE_TYPE, RegexPatterns.REFERENCE_TYPE, isOptional: false);
                // The anchors wrap the whole alternation: the value is either exactly 27 digits or
                // 0 to 25 letters and digits, so an empty reference passes here and the per-type
                // checks decide.
                singletonGroupRule.AddPropertyRule(REFERENCE, $"^({RegexPatterns.GetNumeric(QR_REFERENCE_LENGTH, includeStartAndEnd: false)}|{RegexPatterns.GetAlphaNumeric(0, CREDITOR_REFERENCE_MAX_LENGTH, includeStartAndEnd: false)})$", isOptional: true);
            }
        }

        //Name: GetBrokenRules
        //Description: This method will perform the standard validation on the properties of this group
        //and also perform additional validation to ensure that the reference type, reference length
        //and references structure are all consistent.
        protected override List<string> GetBrokenRules()
        {
            // Extra checks run only when the regex pass flagged neither property, so REFERENCE is
            // added at most once.
            var result = base.GetBrokenRules();

            //Additional Validation

            if (!result.Contains(REFERENCE_TYPE) && !result.Contains(REFERENCE))
            { 
                if (ReferenceType == PaymentReference.CREDITOR_REFERENCE_TYP)
                {
                    if (Reference.Length == 0 || Reference.Length > PaymentReference.CREDITOR_REFERENCE_MAX_LENGTH)
                    {
                        result.Add(REFERENCE);
                    }
                }
                else if (ReferenceType == QR_REFERENCE_TYPE)
                {
                    // A 25-character alphanumeric value also passes the regex, so the exact length
                    // of 27, which leaves only the all-digit form, and the check digit are tested
                    // here.
                    if (Reference.Length != QR_REFERENCE_LENGTH || !ESRFunc.Modulo10(Reference))
                    {
                        result.Add(REFERENCE);
                    }
                }
                else if (ReferenceType == NO_REFERENCE_TYPE)
                {
                    // NON means no reference, so any text at all is a broken rule.
                    if (Reference.Length > 0)
                    {
                        result.Add(REFERENCE);
                    }
                }
            }
            return result;
        }
        #endregion
    }
}
