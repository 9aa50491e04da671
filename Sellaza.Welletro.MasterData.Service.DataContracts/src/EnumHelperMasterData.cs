using System;
using Sellaza.Welletro.Common.Constants;

namespace Sellaza.Welletro.MasterData.Service.DataContracts
{
    ///<summary>
    /// Helper methods for translating enumerations in to and out of strings
    ///</summary>
    public class EnumHelperMasterData : EnumerationHelper<Enum>
    {

        /// <summary>
        /// Cached once so each conversion does not evaluate typeof again.
        /// </summary>
        private static Type SystemDomainsType = typeof(SystemDomains);

        ///<summary>
        /// Translate a string value to an enumeration state
        ///</summary>
        ///<param name="val">The query string to translate</param>
        ///<param name="defVal">The default value to return</param>
        ///<param name="safe">A flag to indicate if it is safe to translate the value unsafe</param>
        ///<returns>An enumberation state value that maps to the string provided, else the default</returns>
        public static SystemDomains ToSystemDomains(string val, SystemDomains? defVal, bool safe)
        {
            // The cached Type is passed alongside the generic argument because the base helper
            // takes both.
            return ToEnum<SystemDomains>(val, SystemDomainsType, defVal, safe);
        }

        ///<summary>
        /// Translate a string value to a nullable enumeration state
        ///</summary>
        ///<param name="val">The string to translate</param>
        ///<param name="safe">A flag to indicate if it is safe to translate the value unsafe</param>
        ///<returns>An enumeration state value that maps to the string provided, or null</returns>
        public static SystemDomains? ToNullableSystemDomains(string val, bool safe)
        {
            return ToNullableEnum<SystemDomains>(val, SystemDomainsType, safe);
        }
    }
}
