/*
 * Holds up to two alternative-procedure lines of a payment payload. Each line is checked as two
 * letters or digits followed by 1 to 98 characters without line breaks, so 3 to 100 characters in
 * all. The rules live in a static GroupRule shared by every instance, and the group's regex allows
 * zero lines.
 */
using System;
using System.Text.RegularExpressions;

namespace ZalroRix.Shared.SwissQRCode
{
    public class AlternativwelleTroMethods : GroupBase
    {
        public const string METHOD1 = "Method1";
        public const string METHOD2 = "Method2";

        private static GroupRule singletonGroupRule;

        public string Method1
        {
            get
            {
                return this.GetPropertyValue(METHOD1);
            }
            set
            {
                this.SetProperty(METHOD1, value);
            }
        }

        public string Method2
        {
            get
            {
                return this.GetPropertyValue(METHOD2);
            }
            set
            {
                this.SetProperty(METHOD2, value);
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
                singletonGroupRule.AddPropertyRule(METHOD1, @"^[a-zA-Z0-9]{2}[^\r\n]{1,98}$", true);
                singletonGroupRule.AddPropertyRule(METHOD2, @"^[a-zA-Z0-9]{2}[^\r\n]{1,98}$", true);
            }
        }

        internal override string GroupRegexPattern
        {
            get
            {
                // The {0,N} quantifier lets this group match nothing at all, where additional
                // information needs at least two lines.
                return  RegexPatterns.MakeNamedGroup(this.GroupName , String.Format("(([^{0}]*({0})?){{0,{1}}})",  RegexPatterns.CR_LF_REGEX,  this.Rules.NumberOfRules));
            }
        }

        protected override String GetInputString(Match m) 
        {
            String str = base.GetInputString(m);
            // A leading line break would make Parse's split yield an empty first element that
            // lands in Method1. Stripping it moves the real values into place. A bare CRLF becomes
            // empty, which Parse treats as no input.
            if (!string.IsNullOrEmpty(str) && str.StartsWith("\r\n"))
            {
                if (str.Length > 2) return str.Substring(2);
                else return String.Empty;
            }
            else return str;
        }
    }
}
