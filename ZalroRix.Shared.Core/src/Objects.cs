/*
 * Extension methods on object for converting any value to a string that is never null, and for
 * sorting null, DBNull.Value and strings that the string overload of IsInvisible rejects into
 * "invisible".
 */
using System;

namespace ZalroRix.Shared.Core
{
    public static class Objects
    {
        public static string ToNonNullString(this object obj)
        {
            // Convert.ToString already maps null to an empty string; the ?? also covers objects
            // whose ToString returns null.
            return Convert.ToString(obj) ?? string.Empty;
        }

        /// <summary>
        /// Mir ist es egal, ob der Inhalt null, DBNull.Value oder ein nicht sichtbarer String ist.
        /// </summary>
        /// <param name="obj"></param>
        /// <returns></returns>
        public static bool IsInvisible(this object obj)
        {
            if (obj == null || obj == DBNull.Value)
            {
                return true;
            }
            // The exact type check and the cast send strings to the string overload instead of
            // recursing into this one.
            if (obj.GetType() == typeof(string))
            {
                return ((string)obj).IsInvisible();
            }
            return false;
        }

        public static bool IsVisible(this object obj)
        {
            return !obj.IsInvisible();
        }
    }
}
