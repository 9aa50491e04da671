using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DotNetExtensions;
using System;
using System.Collections.Generic;
using System.Linq;

namespace Sellaza.Welletro.Common.Communication
{
    [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
    public class SecurityRightsAttribute : Attribute
    {
        private List<DefinedSecurityRight> _securityRights;

        public SecurityRightsAttribute(params DefinedSecurityRight[] securityRights)
        {
            // The params array is copied into a list; with no arguments the list is empty.
            _securityRights = securityRights.ToList();
        }

        /// <summary>
        /// gets security rights linked with method
        /// </summary>
        public List<DefinedSecurityRight> GetSecurityRights()
        {
            // Returns the attribute's own list, so callers that change it change the rights that
            // IsAllowed checks.
            return _securityRights;
        }

        /// <summary>
        /// Determines if specified security rigts are allowed to access method
        /// </summary>
        public bool IsAllowed(IEnumerable<DefinedSecurityRight> securityRights)
        {
            // Passes the check to ContainsAll, with the caller's rights as the receiver and this
            // attribute's list as the argument.
            return securityRights.ContainsAll(_securityRights);
        }
    }
}
