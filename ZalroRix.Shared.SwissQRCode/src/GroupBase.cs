/*
 * Base for each group of a Swiss QR payment payload. It keeps the group's values in a
 * name-to-string table and takes property names, order, patterns and optionality from a GroupRule
 * that the subclass supplies. Parse fills the table by splitting a named regex group on CRLF.
 * StringValue writes every property back as CRLF-separated lines, and FormattedStringValue writes
 * only the non-empty ones. Validate reports the names of broken properties. Subclasses build their
 * rules in InitializeRules, which the constructor calls while Rules is null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;

namespace ZalroRix.Shared.SwissQRCode
{
    public abstract class GroupBase
    {
        private static string[] SEPARATOR = new string[] { "\r\n" };
        protected abstract GroupRule Rules { get; }
        protected abstract void InitializeRules();

        internal GroupBase()
        {
            // Builds the rules before the table exists; Initialize only reads Rules, so the table
            // is not needed yet.
            this.Initialize();
            this.Properties = new Dictionary<string, string>();
        }

        public bool IsEmpty {
            get
            {
                // Also true when no property has ever been set, because All over an empty
                // collection is true.
                return this.Properties.Values.All(r => string.IsNullOrEmpty(r));
            }
        }

        public bool IsOptional {
            get
            {
                return this.Rules.IsOptional;
            }
        }

        internal int Index {
            get
            {
                return this.Rules.Index;
            }
        }

        internal string GroupName {
            get
            {
                return this.Rules.Name;
            }
        }

        internal virtual string GroupRegexPattern {
            get
            {
                // The default pattern comes from GetCRLF, sized by the rule count. It is wrapped
                // as a named group so GetInputString can find it by GroupName.
                return  RegexPatterns.MakeNamedGroup(this.GroupName , RegexPatterns.GetCRLF(this.Rules.NumberOfRules));
            }
        }

        public string StringValue {
            get
            {
                StringBuilder retVal = new StringBuilder();
                // After the first property a CRLF goes before every later value, even after empty
                // ones, so the line count always equals the rule count. Example: values a, empty,
                // c give a, CRLF, CRLF, c.
                bool appendNewLine = false;
                foreach (string propertyName in this.Rules.PropertyNames)
                {
                    if (appendNewLine || retVal.Length > 0) retVal.Append("\r\n");
                    retVal.Append(this.GetPropertyValue(propertyName));
                    appendNewLine = true;
                }
                return retVal.ToString();
            }
        }

        public virtual String FormattedStringValue
        {
            get
            {
                StringBuilder retVal = new StringBuilder();
                foreach (string propertyName in this.Rules.PropertyNames)
                {
                    String stringValue = this.GetPropertyValue(propertyName);
                    if (!String.IsNullOrEmpty(stringValue))
                    {
                        if (retVal.Length > 0) retVal.Append("\r\n");
                        retVal.Append(stringValue);
                    }
                }
                return retVal.ToString();
            }
        }

        protected virtual String GetInputString(Match m) 
        {
            // A name missing from the pattern gives an unsuccessful Group from the indexer rather
            // than null, so that case returns an empty string below.
            if (m == null || m.Groups[this.GroupName] == null) throw new ArgumentException("");

            Group g = m.Groups[this.GroupName];
            if (g != null && g.Success)
            {
                return g.Value;
            }
            else return string.Empty;
        }


        internal void Parse(Match m)
        {
            string val = this.GetInputString(m);
            if (!string.IsNullOrEmpty(val))
            {
                string[] props = val.Split(SEPARATOR, StringSplitOptions.None);
                if (props == null || props.Length == 0) throw new ArgumentException(String.Format("\"{0}\" does not contain {1} properties", m.Groups[this.GroupName].Value, this.Rules.NumberOfRules));
                List<String> propertyNames = this.Rules.PropertyNames;
                // Line i goes to the i-th name in PropertyNames. Lines beyond the rule count are
                // ignored, and missing trailing lines leave those properties unchanged.
                int len = Math.Min(props.Length, this.Rules.NumberOfRules);
                for (int i = 0; i < len; i++)
                {
                    this.SetProperty(propertyNames[i], props[i]);
                }
            }
            else if (!this.Rules.IsOptional)
            {
                throw new ArgumentException(String.Format("Empty string does not contain {0} properties", this.Rules.NumberOfRules));
            }
        }

        public bool Validate(List<String> brokenRules = null)
        {
            // Broken names are appended to the caller's list, so one list can collect the results
            // from several groups.
            List<String> brokenProps = this.GetBrokenRules();
            if (brokenProps.Any())
            {
                if (brokenRules != null)
                {
                    brokenRules.AddRange(brokenProps);
                }
                return false;
            }
            else return true;
        }

        protected void SetProperty(string propertyName, string propertyValue)
        {
            if (!this.Rules.HasRule(propertyName)) throw new ArgumentException("Invalid propertyName");
            // Null and empty are both stored as empty, so GetPropertyValue never returns null.
            this.Properties[propertyName] = !string.IsNullOrEmpty(propertyValue) ? propertyValue : string.Empty;
        }

        protected string GetPropertyValue(string propertyName)
        {
            string retVal = null;
            if (this.Properties.TryGetValue(propertyName, out retVal))
            {
                return retVal;
            }
            return string.Empty;
        }

        protected virtual List<String> GetBrokenRules()
        {
            List<String> retVal = new List<String>();
            // An optional group whose values are all empty passes as a whole, even if some of its
            // properties are required.
            if (this.IsOptionalAndEmpty) return retVal;
            else
            {
                foreach (string propertyName in this.Rules.PropertyNames)
                {
                    PropertyRule rule = this.Rules.GetRule(propertyName);
                    string stringValue = this.GetPropertyValue(propertyName);
                    // Empty optional properties are skipped. Any other value, empty ones included,
                    // must match its regex.
                    if (rule.IsOptional && string.IsNullOrEmpty(stringValue))
                    {
                    }
                    else if (!rule.Rule.IsMatch(stringValue))
                    {
                        retVal.Add(propertyName);
                    }
                }
                return retVal;
            }
        }

        private void Initialize()
        {
            if (this.Rules == null)
            {
                this.InitializeRules();
            }
        }

        protected bool IsOptionalAndEmpty
        {
            get
            {
                return this.IsOptional && this.IsEmpty;
            }
        }

        private Dictionary<string, string> Properties {
            get;
            set;
        }
    }
}
