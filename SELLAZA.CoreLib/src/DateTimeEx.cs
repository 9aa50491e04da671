using System;

namespace SELLAZA.CoreLib
{
    public static class DateTimeEx
    {
        /// <summary>
        /// A two-digit year as the year of the century that lies nearest to today (within 50 years);
        /// a year with more digits is returned as it is.
        /// </summary>
        public static int ExpandYear(int year)
        {
            if (year < 0 || year >= 100)
                return year;
            int current = DateTime.Today.Year;
            int expanded = current - current % 100 + year;
            if (expanded > current + 50)
                expanded -= 100;
            else if (expanded <= current - 50)
                expanded += 100;
            return expanded;
        }
    }
}
