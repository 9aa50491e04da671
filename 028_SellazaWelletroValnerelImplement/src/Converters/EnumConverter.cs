using System;

namespace Sellaza.Welletro.Valnerel.Implementation.Converters
{
    /// <summary>
    /// Entity and data-contract enums name the same states; a value is carried over by its
    /// name, and by its number where the other enum has no member of that name.
    /// </summary>
    internal static class EnumConverter
    {
        public static T To<T>(this Enum value) where T : struct
        {
            T result;
            if (Enum.TryParse(value.ToString(), out result) && Enum.IsDefined(typeof(T), result))
                return result;
            return (T)Enum.ToObject(typeof(T), Convert.ToInt32(value));
        }
    }
}
