using System;

namespace Sellaza.Welletro.DotNetExtensions.Exceptions
{
    /// <summary>
    /// The user lacks the named security right.
    /// </summary>
    [Serializable]
    public class RightException : Exception
    {
        public RightException(string right)
            : base(string.Format("Missing security right '{0}'", right))
        {
        }
    }

    /// <summary>
    /// The named feature is not available to the login domain.
    /// </summary>
    [Serializable]
    public class FeatureException : Exception
    {
        public FeatureException(string feature)
            : base(string.Format("Feature '{0}' not licensed", feature))
        {
        }
    }

    /// <summary>
    /// The login domain holds no licence with the named key.
    /// </summary>
    [Serializable]
    public class LicenseException : Exception
    {
        public LicenseException(string licenseKey)
            : base(string.Format("No license '{0}'", licenseKey))
        {
        }
    }
}
