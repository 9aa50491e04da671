using System;

namespace Sellaza.Welletro.DocumentHandler.DataContracts.Iso20022
{
    /// <summary>
    /// Extension form of Enums.GetEnumDescription and Enums.TryParseByDescription, so a member is
    /// turned into its message code with value.GetEnumDescription().
    /// </summary>
    public static class EnumsExtensions
    {
        public static string GetEnumDescription(this Enum value, string defaultValue = null)
        {
            return Enums.GetEnumDescription(value, defaultValue);
        }

        public static bool TryParseByDescription<TEnum>(string description, out TEnum result)
        {
            return Enums.TryParseByDescription(description, out result);
        }
    }
}
