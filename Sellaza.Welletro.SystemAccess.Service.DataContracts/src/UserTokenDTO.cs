using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Text;
using Sellaza.Welletro.Common.Constants;
using Sellaza.Welletro.DotNetExtensions.Exceptions;
using Sellaza.Welletro.DotNetExtensions.Interfaces;

namespace Sellaza.Welletro.SystemAccess.Service.DataContracts
{
    /// <summary>
    /// Session token of a signed-in user; also serves as the logging context through
    /// ILoggerContext.
    /// </summary>
    [DataContract]
    public class UserTokenDTO : ILoggerContext
    {
        /// <summary>
        /// Ids default to Guid.Empty, so a token without them still yields a value rather than
        /// failing.
        /// </summary>
        private Guid userId = Guid.Empty;
        private Guid loginDomainId = Guid.Empty;

        [DataMember(IsRequired = false)]
        public Guid UserId
        {
            get { return this.userId; }
            set { this.userId = value; }
        }

        [DataMember(IsRequired = false)]
        public Guid LoginDomainId
        {
            get { return this.loginDomainId; }
            set { this.loginDomainId = value; }
        }

        [DataMember(IsRequired = false)]
        public string Token { get; set; }

        [DataMember(IsRequired = false)]
        public string Hash { get; set; }

        [DataMember(IsRequired = false)]
        public DateTime TimeStamp { get; set; }

        [DataMember(IsRequired = false)]
        public int ExpirationWait { get; set; }

        /// <summary>
        /// Stored as given; only the getter applies the fallback.
        /// </summary>
        private string culture;
        [DataMember(IsRequired = true)]
        public string Culture { 
            // Null, empty or whitespace reads as "de-CH", so serialization and logging always see
            // a culture.
            get
            {
                if (!string.IsNullOrWhiteSpace(this.culture))
                {
                    return this.culture;
                }

                return "de-CH";
            }     
            set
            {
                this.culture = value;
            }
        }
        
        /// <summary>
        ///  Dictionary of service urls by module name.
        /// </summary>
        [DataMember(IsRequired = true)]
        public Dictionary<string, string> ServiceUrls { get; set; }

        /// <summary>
        /// A list of the available features.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<string> Features { get; set; }

        /// <summary>
        /// A list of the granted security rights.
        /// </summary>
        [DataMember(IsRequired = true)]
        public List<DefinedSecurityRight> SecurityRights { get; set; }

        [DataMember(IsRequired = false)]
        public string CommunityId { get; set; }

        [DataMember(IsRequired = false)]
        public string UniqueDeviceId { get; set; }

        [DataMember(IsRequired = false)]
        public bool DeviceIsTrusted { get; set; }

        [DataMember(IsRequired = false)]
        public bool MustChangePasswordAtNextLogon { get; set; }

        [DataMember(IsRequired = false)]
        public Guid CurrentMandatorId { get; set; }

        [DataMember(IsRequired = false)]
        public bool IsSystemAdmin { get; set; }

        /// <summary>
        /// Composed from two Guids, e.g. "{userId}@{loginDomainId}"; an unset id shows as all
        /// zeros.
        /// </summary>
        public string IdentityName
        {
            get
            {
                return this.UserId + "@" + this.LoginDomainId;
            }
        }

        string ILoggerContext.Token => this.Token;
        /// <summary>
        /// Always passes a value here, never null, so Guid.Empty reaches the logger as a real id.
        /// </summary>
        Guid? ILoggerContext.UserId => this.UserId;
        Guid? ILoggerContext.MandatorId => this.CurrentMandatorId;
        Guid? ILoggerContext.LoginDomainId => this.LoginDomainId;
        string ILoggerContext.Culture => this.Culture;
        /// <summary>
        /// Public field rather than property, still serialized; ToString logs it as SignalrId.
        /// </summary>
        [DataMember(IsRequired = false)]
        public string NotificationToken;

        /// <summary>
        /// Log-friendly dump of the token; null collections print as empty brackets instead of
        /// throwing.
        /// </summary>
        public override string ToString()
        {
            var strBuilder = new StringBuilder();
            strBuilder.AppendFormat("UserId[{0}]", this.UserId);
            strBuilder.AppendFormat(", LoginDomainId[{0}]", this.LoginDomainId);
            strBuilder.AppendFormat(", Token[{0}]", this.Token);
            // do not log Hash.
            strBuilder.AppendFormat(", TimeStamp[{0:s}]", this.TimeStamp);
            strBuilder.AppendFormat(", ExpirationWait[{0}]", this.ExpirationWait);
            strBuilder.AppendFormat(", Culture[{0}]", this.Culture);
            strBuilder.AppendFormat(", CommunityId[{0}]", this.CommunityId);
            strBuilder.AppendFormat(", UniqueDeviceId[{0}]", this.UniqueDeviceId);
            strBuilder.AppendFormat(", DeviceIsTrusted[{0}]", this.DeviceIsTrusted);
            strBuilder.AppendFormat(", MustChangePasswordAtNextLogon[{0}]", this.MustChangePasswordAtNextLogon);
            strBuilder.AppendFormat(", CurrentMandatorId[{0}]", this.CurrentMandatorId);
            strBuilder.AppendFormat(", SignalrId[{0}]", this.NotificationToken);
            strBuilder.AppendFormat(", IsSystemAdmin[{0}]", this.IsSystemAdmin);
            
            strBuilder.Append(", ServiceUrls[");
            if (this.ServiceUrls != null)
            {
                foreach (var kvp in this.ServiceUrls)
                {
                    strBuilder.AppendFormat("({0},{1})", kvp.Key, kvp.Value);
                }
            }

            strBuilder.Append("]");

            strBuilder.Append(", Features[");
            if (this.Features != null)
            {
                foreach (var feature in this.Features)
                {
                    strBuilder.AppendFormat("({0})", feature);
                }
            }

            strBuilder.Append("]");
            
            strBuilder.Append(", SecurityRights[");
            if (this.SecurityRights != null)
            {
                foreach (var securityRight in this.SecurityRights)
                {
                    strBuilder.AppendFormat("({0})", securityRight);
                }
            }

            strBuilder.Append("]");
            return strBuilder.ToString();
        }


        /// <summary>
        /// a particular right is required; otherwise, throw a <see cref="RightException"/>.
        /// </summary>
        /// <param name="right">The definedSecurityRight to use.</param>
        /// <param name="noExceptionIfRightMissing">specifies if an exception should be raised if the right is missing. Default is <c>false</c> , i.e. do raise an exception.</param>
        public bool HasRight(DefinedSecurityRight right, bool noExceptionIfRightMissing = false)
        {
            // A null rights list counts as no rights, so the check fails instead of throwing a
            // null reference.
            var hasRight = ((this.SecurityRights != null) && this.SecurityRights.Contains(right));
            // The flag is inverted compared to HasFeature: by default a missing right throws,
            // while a missing feature does not.
            if (!hasRight && !noExceptionIfRightMissing)
            {
                throw new RightException(right.ToString());
            }

            return hasRight;
        }

        /// <summary>
        /// checks if the feature is available; otherwise, optionally throw a <see cref="FeatureException"/>.
        /// </summary>
        /// <param name="feature">The feature to use.</param>
        /// <param name="throwExceptionIfNot">throw exception if the <paramref name="feature"/> is not defined.</param>
        public bool HasFeature(DefinedFeature feature, bool throwExceptionIfNot = false)
        {
            // Compares by enum name, so a renamed enum member no longer matches the stored feature
            // string.
            return HasFeature(feature.ToString(), throwExceptionIfNot);
        }

        /// <summary>
        /// checks if the feature is available; otherwise, optionally throw a <see cref="FeatureException"/>.
        /// </summary>
        /// <param name="securityFeature">The security feature to use.</param>
        /// <param name="throwExceptionIfNot">throw exception if the <paramref name="securityFeature"/> is not defined.</param>
        public bool HasFeature(string securityFeature, bool throwExceptionIfNot = false)
        {
            // Matching is exact and case-sensitive; a null list means no feature.
            var hasFeature = ((this.Features != null) && this.Features.Contains(securityFeature));
            if (!hasFeature && throwExceptionIfNot)
            {
                throw new FeatureException(securityFeature);
            }
            return hasFeature;
        }

        /// <summary>
        /// Returns the url for a specific module and throws an exception if nothing exists for the given module name.
        /// </summary>
        /// <param name="moduleName">The module name for which the url should be returned.</param>
        public string GetUrl(string moduleName)
        {
            // Throws KeyNotFoundException for an unknown module and a null reference when
            // ServiceUrls is null; use FindUrl to get null instead.
            return this.ServiceUrls[moduleName];
        }

        /// <summary>
        /// Non-throwing lookup: returns null when the dictionary is missing or the module has no
        /// url.
        /// </summary>
        public string FindUrl(string moduleName)
        {
            if (this.ServiceUrls == null) return null;

            string url;
            if (this.ServiceUrls.TryGetValue(moduleName, out url))
            {
                return url;
            }

            return null;
        }
    }

    
}
