/*
 * Reads and writes two online-update settings through GlobalSettings profile storage. One is an
 * ApplicationInfo.InfoType value stored as an int, with fallbacks for a missing value or a value
 * with no known bits. The other is the last update time, stored as a string in a separate section.
 */
namespace ZalroRix.Shared.DAL.DalUserData
{
    using System;
    using System.Globalization;
    using WelleTro.SELLAZAUpdate.Shared;

    public sealed class CommonAppPropertiesLoader
    {
        private const string CommonAppPropertiesSection = "CommonApplicationProperties";
        private const string OnlineUpdateSection = "OnlineUpdate";
        private const string OnlineUpdateValue = "OnlineUpdate";
        private const string LastUpdateValue = "LastUpdate";

        /// <summary>
        /// Returned when the setting is missing or none of its bits match any InfoType member.
        /// </summary>
        public const ApplicationInfo.InfoType DefaultOnlineUpdate = (ApplicationInfo.InfoType)48;

        public static ApplicationInfo.InfoType OnlineUpdateType
        {
            get
            {
                // The -1 default marks a missing key, so it can be told apart from a stored 0.
                int applicationInfoValue = GlobalSettings.GetProfileInt(
                     CommonAppPropertiesSection,
                     OnlineUpdateValue,
                     -1);
                
                // backward compatibility: a stored value of 0 is mapped to 32
                if (applicationInfoValue == 0)
                    applicationInfoValue = 32;
                else if (applicationInfoValue == -1) return DefaultOnlineUpdate;

                ApplicationInfo.InfoType retVal = DefaultOnlineUpdate;

                // Tests each defined InfoType member for a shared bit with the stored value; the
                // first overlap is enough to accept the stored value.
                Array infoTypes = Enum.GetValues(typeof(ApplicationInfo.InfoType));
                bool newFlags = false;

                foreach (ApplicationInfo.InfoType et in infoTypes)
                {
                    if ((((int)et) & applicationInfoValue) > 0)
                    {
                        newFlags = true;
                        break;
                    }
                }

                // The whole stored int is cast, not only its matching bits. For example, a value
                // sharing one bit with a member keeps its other bits too.
                if(newFlags) retVal = (ApplicationInfo.InfoType)applicationInfoValue;

                return retVal;
            }
            set
            {
                GlobalSettings.WriteProfileInt(CommonAppPropertiesSection, OnlineUpdateValue, (int)value);
            }
        }

        public static DateTime? LastOnlineUpdate
        {
            get
            {
                // Returns null for a missing or empty string, or for text that does not match the
                // invariant full date-time pattern exactly.
                string lastUpdate = GlobalSettings.GetProfileString(OnlineUpdateSection,
                    LastUpdateValue, null);
                DateTime lastUpdateDate;
                return string.IsNullOrEmpty(lastUpdate)
                       || !DateTime.TryParseExact(lastUpdate,
                                                  CultureInfo.InvariantCulture.DateTimeFormat.FullDateTimePattern,
                                                  null, DateTimeStyles.None, out lastUpdateDate)
                           ? (DateTime?)null
                           : lastUpdateDate;
            }
            set
            {

                // The invariant full pattern has no fractional seconds, so sub-second precision is
                // lost on a round trip.
                string dateString = value.HasValue
                                        ? value.Value.ToString(
                                              CultureInfo.InvariantCulture.DateTimeFormat.FullDateTimePattern)
                                        : null;
                GlobalSettings.WriteProfileString(OnlineUpdateSection,
                    LastUpdateValue, dateString);
            }
        }
    }
}
