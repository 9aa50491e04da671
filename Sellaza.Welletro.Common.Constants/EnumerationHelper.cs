using System;
using System.Globalization;

namespace Sellaza.Welletro.Common.Constants
{
    /// <summary>
    /// Base of the EnumHelper classes of the data contracts: converts strings to enumeration values.
    /// Text is matched against the member names ignoring case; a comma separated list gives the
    /// combination of a flags enumeration. Numeric text is accepted only where it names a member.
    /// </summary>
    /// <typeparam name="TBase">The kind of type converted (System.Enum).</typeparam>
    public abstract class EnumerationHelper<TBase>
    {
        /// <summary>
        /// Converts text to an enumeration value.
        /// </summary>
        /// <param name="val">The text to convert.</param>
        /// <param name="enumType">The enumeration type.</param>
        /// <param name="defVal">Returned for empty text, and for text that cannot be parsed when safe is set.</param>
        /// <param name="safe">true: text that cannot be parsed gives the default; false: it throws a FormatException.</param>
        /// <returns>The value the text names, else the default.</returns>
        public static T ToEnum<T>(string val, Type enumType, T? defVal, bool safe) where T : struct
        {
            if (string.IsNullOrWhiteSpace(val) && defVal.HasValue)
            {
                return defVal.Value;
            }

            if (TryParse(val, enumType ?? typeof(T), out T result))
            {
                return result;
            }

            if (safe)
            {
                return defVal ?? default(T);
            }

            throw new FormatException(string.Format(CultureInfo.InvariantCulture,
                "The value '{0}' cannot be converted to {1}.", val, (enumType ?? typeof(T)).Name));
        }

        /// <summary>
        /// Converts text to a nullable enumeration value; empty text gives null.
        /// </summary>
        /// <param name="val">The text to convert.</param>
        /// <param name="enumType">The enumeration type.</param>
        /// <param name="safe">true: text that cannot be parsed gives null; false: it throws a FormatException.</param>
        /// <returns>The value the text names, or null.</returns>
        public static T? ToNullableEnum<T>(string val, Type enumType, bool safe) where T : struct
        {
            if (string.IsNullOrWhiteSpace(val))
            {
                return null;
            }

            if (TryParse(val, enumType ?? typeof(T), out T result))
            {
                return result;
            }

            if (safe)
            {
                return null;
            }

            throw new FormatException(string.Format(CultureInfo.InvariantCulture,
                "The value '{0}' cannot be converted to {1}.", val, (enumType ?? typeof(T)).Name));
        }

        private static bool TryParse<T>(string val, Type enumType, out T result) where T : struct
        {
            result = default(T);
            if (string.IsNullOrWhiteSpace(val))
            {
                return false;
            }

            var text = val.Trim();
            object parsed;
            try
            {
                parsed = Enum.Parse(enumType, text, true);
            }
            catch (ArgumentException)
            {
                return false;
            }
            catch (OverflowException)
            {
                return false;
            }

            // Enum.Parse takes any number; a number counts only where it names a member.
            var first = text[0];
            if ((char.IsDigit(first) || first == '-' || first == '+') && !Enum.IsDefined(enumType, parsed))
            {
                return false;
            }

            result = (T)parsed;
            return true;
        }
    }
}
