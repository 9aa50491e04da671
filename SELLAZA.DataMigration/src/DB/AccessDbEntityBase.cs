/*
 * Base for the migration entities, adding on top of DatabaseObjectBase a pair of helpers that turn
 * stored date strings into DateTime values and back again.
 */
using System;
using System.Collections.Generic;

namespace SELLAZA.DataMigration.DB
{
    public class AccessDbEntityBase<T> : DatabaseObjectBase<T>
    {
        protected AccessDbEntityBase() : base()
        {
        }

        protected DateTime Parse(string dateTimeString)
        {
            // Delegates to the shared parser, passing DateTime.MinValue as its second argument
            // alongside the raw string.
            return ZalroRix.Shared.Core.DateTimeParser.Parse(dateTimeString, DateTime.MinValue);
        }

        public static string ToString(DateTime dateTime, int length = 14)
        {
            // The format is cut to its first length characters: 8 gives yyyyMMdd, 14 gives
            // yyyyMMddHHmmss and 17 adds milliseconds. Lengths outside 6 to 17 throw before any
            // formatting.
            var format = "yyyyMMddHHmmssfff";
            if (length > 17) throw new ArgumentException("max length for date time as string is 17");
            if (length < 6) throw new ArgumentException("min length for date time as string is 6");

            return dateTime.ToString(format.Substring(0, length));
        }

        protected override HashSet<string> GetExcludedProperties(bool excludeProperties)
        {
            return base.GetExcludedProperties(excludeProperties);
        }
    }
}
