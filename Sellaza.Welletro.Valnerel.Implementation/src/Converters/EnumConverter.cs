using System;
using System.Reflection;

namespace Sellaza.Welletro.Valnerel.Implementation.Converters
{
    /// <summary>
    /// Entity and data-contract enums name the same states; a value is carried over by its
    /// name (the declared member first, then its other spellings), and by its number where the
    /// other enum has none of these names.
    /// </summary>
    internal static class EnumConverter
    {
        public static T To<T>(this Enum value) where T : struct
        {
            T result;
            foreach (var field in value.GetType().GetFields(BindingFlags.Public | BindingFlags.Static))
            {
                if (Equals(field.GetValue(null), value) && Enum.TryParse(field.Name, out result) && Enum.IsDefined(typeof(T), result))
                    return result;
            }
            return (T)Enum.ToObject(typeof(T), Convert.ToInt32(value));
        }
    }
}
