using System;
using System.Collections.Generic;
using System.Linq;

namespace ZalroRix.Shared.SwissQRCode
{
    //-----GroupRule
    //
    // The Swiss QR Code standard defines rules for validating each component of the QR Code. 
    // This container is designed to hold the rules for a given component (e.g. Debtor)
    // 
    // Each component of a Swiss QR Code is composed of a number of properties. Each one of 
    // these properties may be optional or mandatory. A derivation of the GroupRule clas provides
    // a collection of PropertyRules that describes the rules associated with each propery in the 
    // group.
    // 
    // Several methods are provided to add and validate property rules.
    //
    public class GroupRule
    {
        //-----Constructor
        //
        // Initializes a new instance of the GroupRule class with the given name. The constructor
        // is declared, internal meaning it may only be initialized within this assembly.
        //
        internal GroupRule(string groupName, bool isOptional)
        {
            // An empty name is rejected as well as null, and both raise ArgumentNullException.
            if (string.IsNullOrEmpty(groupName))
                throw new ArgumentNullException("groupName");

            Name = groupName;
            IsOptional = isOptional;
            // The dictionary starts empty, so PropertyNames and NumberOfRules are valid before any
            // rule is added.
            PropertyRules = new Dictionary<string, PropertyRule>();
        }
        //---------------------------------
        #region Properties

        // Name (string)
        //
        // This is a meaningful name given to the GroupRule instance
        //
        internal string Name
        {
            get; private set;
        }

        // Index (int)
        //
        // This is a zero based index indicating the order within the Swiss QR Code
        //
        internal int Index
        {
            get; private set;
        }

        // IsOptional (bool)
        //
        // When a value false is given to this property, this indicates that the group is mandatory.
        // Otherwise the group is considered optional
        //
        internal bool IsOptional
        {
            get; set;
        }

        // NumberOfRules (int)
        //
        // Gets the number of rules associated with this instance of a GroupRule
        //
        internal int NumberOfRules
        {
            // Counts every entry, which is the same as PropertyRules.Count.
            get { return PropertyRules.Count((_) => true); }
        }

        // PropertyRules (Dictionary<string, PropertyRule>)
        //
        // These are the rules that are part of this instance
        //
        internal Dictionary<string, PropertyRule> PropertyRules
        {
            get; private set;
        }

        // PropertyNames (List<string>)
        //
        // This is a list of all of the property names contained in this instance
        //
        internal List<string> PropertyNames
        {
            get
            {
                if (!PropertyRules.Any((_) => true))
                    return new List<string>();

                // Names come back in Index order, which is insertion order, not the dictionary's
                // own enumeration order.
                return PropertyRules.Values.OrderBy((r) => r.Index).Select((r) => r.Name).ToList();
            }
        }
        #endregion
        //---------------------------------
        #region Methods

        // AddPropertyRule
        //
        // This method will add a new PropertyRule to this instance using a given name, regular expression 
        // pattern, and isOptional flag
        // 
        internal void AddPropertyRule(string propertyName, string regexPattern, bool isOptional = false)
        {
            if (string.IsNullOrEmpty(propertyName))
                throw new ArgumentNullException("propertyName");

            if (string.IsNullOrEmpty(regexPattern))
                throw new ArgumentNullException("regexPattern");

            // The new rule's Index is the number of rules already present, so the first rule gets
            // 0, the second 1, and so on.
            var index = PropertyNames.Count();

            // The indexer overwrites an existing name rather than throwing. A re-added name keeps
            // its old slot in the dictionary but takes a new Index equal to the current count,
            // which can leave a gap or a duplicate in the order.
            PropertyRules[propertyName] = new PropertyRule(index, propertyName, regexPattern, isOptional);
        }

        // HasRule
        //
        // This method will identify whether a given property has been registered
        //
        internal bool HasRule(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
                throw new ArgumentNullException("propertyName");

            return PropertyRules.ContainsKey(propertyName);
        }

        // GetRule
        //
        // This method will attempt to retrieve the property rule with the given name
        //
        internal PropertyRule GetRule(string propertyName)
        {
            if (string.IsNullOrEmpty(propertyName))
                throw new ArgumentNullException("propertyName");

            PropertyRule result;
            // An unknown name yields null instead of throwing, so callers must check the result.
            if (PropertyRules.TryGetValue(propertyName, out result))
            {
                return result;
            }

            return null;
        }
        #endregion
    }
}
