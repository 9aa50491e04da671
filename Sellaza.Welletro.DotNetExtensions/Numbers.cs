using System;
using System.Globalization;

namespace Sellaza.Welletro.DotNetExtensions
{
    public static class Ints
    {
        /// <summary>
        /// Parses text into value; on failure value keeps what it had.
        /// </summary>
        public static bool TryParse(string text, ref int value)
        {
            int result;
            if (!int.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out result)) return false;
            value = result;
            return true;
        }

        /// <summary>
        /// Blank text gives null and counts as parsed.
        /// </summary>
        public static bool TryParseNullable(string text, out int? value)
        {
            value = null;
            if (text.IsInvisible()) return true;
            int result;
            if (!int.TryParse(text.Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out result)) return false;
            value = result;
            return true;
        }
    }

    public static class Decimals
    {
        /// <summary>
        /// Blank text gives null and counts as parsed; the decimal point is '.'.
        /// </summary>
        public static bool TryParseNullable(string text, out decimal? value)
        {
            value = null;
            if (text.IsInvisible()) return true;
            decimal result;
            if (!decimal.TryParse(text.Trim(), NumberStyles.Number, CultureInfo.InvariantCulture, out result)) return false;
            value = result;
            return true;
        }

        /// <summary>
        /// The amount with the given number of decimals and '.' as decimal point, grouped by thousands with "'" if groupDigits.
        /// Example: 1234.5 gives "1'234.50" (grouped) or "1234.50".
        /// </summary>
        public static string FormatAsCurrency(decimal value, bool groupDigits, int decimals)
        {
            var format = new NumberFormatInfo { NumberDecimalSeparator = ".", NumberGroupSeparator = "'", NumberDecimalDigits = decimals };
            return value.ToString((groupDigits ? "N" : "F") + decimals, format);
        }
    }

    public static class Bools
    {
        /// <summary>
        /// Parses "true"/"false" (any case) into value; on failure value keeps what it had.
        /// </summary>
        public static bool TryParse(string text, ref bool value)
        {
            bool result;
            if (!bool.TryParse(text?.Trim(), out result)) return false;
            value = result;
            return true;
        }
    }

    public static class Guids
    {
        public static bool IsNullOrEmpty(Guid? value)
        {
            return !value.HasValue || value.Value == Guid.Empty;
        }
    }

    public static class CSV
    {
        /// <summary>
        /// One CSV field: quoted (inner quotes doubled) when it holds a separator, a quote or a line break.
        /// </summary>
        public static string ToString(string value)
        {
            if (value == null) return string.Empty;
            if (value.IndexOfAny(new[] { ';', ',', '"', '\r', '\n' }) == -1) return value;
            return value.Quote();
        }
    }
}
