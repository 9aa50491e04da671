using System;
using System.Text.RegularExpressions;

namespace ZalroRix.Shared.SwissQRCode
{
    //-----PropertyRule
    //
    // A PropertyRule encapsulates the metadata (data about data) to define a given QRCode property
    // or attribute. The rules associated with a given property are described using a regular
    // expression.
    //
    internal class PropertyRule
    {
        //---------------------------------
        #region Constructor

        internal PropertyRule(int index, string name, string regexPattern, bool isOptional = false)
        {
            if (string.IsNullOrEmpty(name))
                throw new ArgumentNullException("name");

            if (string.IsNullOrEmpty(regexPattern))
                throw new ArgumentNullException("regexPattern");

            Index = index;
            Name = name;
            // Compiled once per rule. Rules live in static GroupRules, so the compile cost is paid
            // once per group type.
            Rule = new Regex(regexPattern, RegexOptions.Compiled);
            IsOptional = isOptional;
        }

        #endregion
        //---------------------------------
        #region Properties

        // Name
        //
        // A meaningful property name
        //
        internal string Name
        {
            get; private set;
        }

        // Rule
        //
        // The regular expression to describe the property
        internal Regex Rule
        {
            get; private set;
        }

        // Index
        //
        // This is a numeric value meant to order this property in a given sequence of properties that
        // define a QR Code Image. 
        internal int Index
        {
            get; private set;
        }

        // IsOptional
        //
        // This is a Boolean variable used to denote whether this property is optional or not
        // 
        internal bool IsOptional
        {
            get; private set;
        }
        #endregion
    }
}
