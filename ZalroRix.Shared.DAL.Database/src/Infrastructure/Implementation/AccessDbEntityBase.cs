using System;
using System.ComponentModel.DataAnnotations;
using ZalroRix.Shared.DAL.Database.Infrastructure.Interface;
using ZalroRix.Shared.Core;
using System.Collections.Generic;

namespace ZalroRix.Shared.DAL.Database.Infrastructure.Implementation
{
    /// <summary>
    /// Base class for all objects contained in databases.
    /// All objects derived from this class will have:
    /// - an alphanumeric unique Id
    /// - a DSN
    /// </summary>
    /// <typeparam name="T"></typeparam>
    public class AccessDbEntityBase<T> : DatabaseObjectBase<T>, IAccessDbEntity, IEntity
    {
        /// <summary>
        /// EF calls this constructor too, so every new entity gets a non-empty Guid.
        /// </summary>
        protected AccessDbEntityBase()
        {
            //ctor for EF! Otherwise the Id of new entities is alwasy System.Guid.Empty
            this.Id = System.Guid.NewGuid();
        }

        /// <summary>
        /// Data source name
        /// </summary>
        public int? DSN { get; set; }

        /// <summary>
        /// (Alpha-numeric) Unique identification
        /// </summary>
        public Guid Id
        {
            get;
            set;
        }

        /// <summary>
        /// helper function to parse a date-time-string which may be in a slightly invalid format as 100% valid .NET Framework datetime strings
        /// </summary>
        /// <param name="dateTimeString"></param>
        /// <returns></returns>
        protected DateTime Parse(string dateTimeString)
        {
            // DateTime.MinValue is returned when the string cannot be parsed.
            return DateTimeParser.Parse(dateTimeString, DateTime.MinValue);
        }

        /// <summary>
        /// helper function to produce a dateTime string (just date or date and time without seperators)
        /// </summary>
        /// <param name="dateTime"></param>
        /// <param name="length">6:yyyyMM, 8:yyyyMMdd, 12:yyyyMMddHHmm, 14:yyyyMMddHHmmss, 15:yyyyMMddHHmmssf, 17:yyyyMMddHHmmssfff</param>
        /// <returns></returns>
        public static string ToString(DateTime dateTime, int length = 14)
        {
            // The format is cut to length characters, e.g. length 8 gives "yyyyMMdd" and 12 gives
            // "yyyyMMddHHmm".
            string dateFormat = "yyyyMMddHHmmssfff";
            // Lengths 6 to 17 are allowed; a length that cuts a field, such as 7, gives a partial
            // pattern.
            if (length > 17)
            {
                throw new ArgumentException("max length for date time as string is 17");
            }
            if (length < 6)
            {
                throw new ArgumentException("min length for date time as string is 6");
            }
            return dateTime.ToString(dateFormat.Substring(0, length));
        }

        /// <summary>
        /// Returns the excluded properties of the base class, extended by DSN if properties are to be excluded
        /// </summary>
        /// <param name="excludeProperties">whether DSN is added to the excluded properties</param>
        /// <returns>Hashset of excluded property names</returns>
        protected override HashSet<string> GetExcludedProperties(bool excludeProperties)
        {
            var res =  base.GetExcludedProperties(excludeProperties);
            // DSN is excluded only on request, unlike Payment's Account, which is always excluded.
            if (excludeProperties)
                res.Add("DSN");

            return res;
        }
    }
}
