// Stand-in for EntitySpaces (EntitySpaces.Interfaces), written from its callers in this tree:
// lenient conversion of what SQLite returns (Int64 for integers, Guid as blob or text, decimal, ...) to the column types.
using System;
using System.Globalization;

namespace EntitySpaces.Interfaces
{
    internal static class esValueConverter
    {
        /// <summary>The value as the given type; null for null and DBNull.</summary>
        public static object ToType(object value, Type type)
        {
            if (value == null || value == DBNull.Value)
                return null;
            type = Nullable.GetUnderlyingType(type) ?? type;
            if (type == typeof(object) || type.IsInstanceOfType(value))
                return value;

            var text = value as string;
            var bytes = value as byte[];
            if (type == typeof(Guid))
            {
                if (text != null)
                    return new Guid(text);
                if (bytes != null && bytes.Length == 16)
                    return new Guid(bytes);
            }
            else if (type == typeof(bool))
            {
                if (text != null)
                {
                    long number;
                    if (long.TryParse(text, NumberStyles.Integer, CultureInfo.InvariantCulture, out number))
                        return number != 0;
                    return bool.Parse(text);
                }
                return Convert.ToInt64(value, CultureInfo.InvariantCulture) != 0;
            }
            else if (type == typeof(DateTime))
            {
                if (text != null)
                    return DateTime.Parse(text, CultureInfo.InvariantCulture, DateTimeStyles.None);
                if (value is double)
                    return DateTime.FromOADate((double)value - 2415018.5);
                if (value is long)
                    return new DateTime((long)value);
            }
            else if (type == typeof(string))
            {
                return value is IFormattable ? ((IFormattable)value).ToString(null, CultureInfo.InvariantCulture) : value.ToString();
            }
            else if (type == typeof(byte[]))
            {
                if (value is Guid)
                    return ((Guid)value).ToByteArray();
            }
            return Convert.ChangeType(value, type, CultureInfo.InvariantCulture);
        }

        /// <summary>A value as it goes into a SQL parameter: enums as their number, null as DBNull.</summary>
        public static object ToParameter(object value)
        {
            if (value == null)
                return DBNull.Value;
            if (value is Enum)
                return Convert.ChangeType(value, Enum.GetUnderlyingType(value.GetType()), CultureInfo.InvariantCulture);
            if (value is char)
                return value.ToString();
            return value;
        }
    }
}
