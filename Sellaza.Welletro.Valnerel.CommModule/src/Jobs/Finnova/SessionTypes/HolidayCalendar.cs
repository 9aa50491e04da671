using System;
using System.Collections.Generic;
using System.Globalization;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.Finnova.SessionTypes
{
    /// <summary>
    /// Maps each public holiday to a replacement date. _workingDays is filled in the same order as
    /// the sorted _publicHolidays, so index i of one list pairs with index i of the other.
    /// </summary>
    public class HolidayCalendar
    {
        //1 call AddPublicHoliday() to add PublicHoliday.
        //2 then call PrepareList(), the public holiday will be changed to working day if need.
        //3 call GetWorkingDay() to get the real working day after change, if the date is not a working day.

        readonly List<DateTime> _workingDays = new List<DateTime>();
        readonly List<DateTime> _publicHolidays = new List<DateTime>();
        readonly IValnerelLogManager _valnerelLogger;
        readonly LogType _logType;
        static readonly TimeSpan _DAY_SPAN = new TimeSpan(1, 0, 0, 0);

        public HolidayCalendar(IValnerelLogManager valnerelLogger, LogType logType)
        {
            _valnerelLogger = valnerelLogger;
            _logType = logType;
        }

        public int AddPublicHoliday(DateTime date)
        {
            // A duplicate date is ignored so that one holiday never takes two slots in the index
            // pairing. Both paths return 0.
            if (_publicHolidays.Exists(d => d == date))
            {
                return 0;
            }
            _publicHolidays.Add(date);
            return 0;
        }

        public int PrepareList()
        {
            if (_publicHolidays.Count == 0)
            {
                return 0;
            }
            for (int i = 0; i < _publicHolidays.Count; i++)
            {
                // Holidays are handled in ascending order because SaveWorkingDay sorts the list,
                // and today's date is taken once per holiday.
                SaveWorkingDay(i, DateTime.Now.Date);
            }
            return 0;
        }

        public int SaveWorkingDay(int index, DateTime today)
        {
            // Sorting on every call keeps the index meaning the same as GetNewDate, which also
            // sorts before it looks up an index.
            _publicHolidays.Sort();
            // A holiday already in the past maps to today, or to the next working day if today is
            // itself a holiday.
            if (_publicHolidays[index] < today)
            {
                //if today is not a public holday, save the first following working day. 
                if (_publicHolidays.FindIndex(d => d == today) == -1)
                {
                    _workingDays.Add(today);
                }
                else //if the date is a public holiday, save the second day.
                {
                    DateTime? secondDay = GetNextWorkingDay(today);
                    _workingDays.Add(secondDay.Value);
                }
                return 0;
            }

            if (_publicHolidays[index] == today)
            {
                //if the date is a public holiday, save the first according working day.
                DateTime? nextWorkingDay = GetNextWorkingDay(today);
                _workingDays.Add(nextWorkingDay.Value);
            }
            else
            {
                //find the previous working day. if not, take the next working day.
                DateTime? previousWorkingDay = GetPreviousWorkingDay(_publicHolidays[index], today);
                if (!previousWorkingDay.HasValue)
                {
                    previousWorkingDay = GetNextWorkingDay(_publicHolidays[index]);
                }
                _workingDays.Add(previousWorkingDay.Value);
            }
            return 0;
        }

        public string GetNewDate(string oldDate)
        {
            DateTime dtOld = DateTime.ParseExact(oldDate, "yyMMdd", CultureInfo.InvariantCulture);
            _publicHolidays.Sort();
            // The date must match exactly, time of day included, so holidays should be added as
            // dates with no time part.
            int index = _publicHolidays.FindIndex(d => d == dtOld);
            // A date that is not a holiday, or any call made before PrepareList, returns the input
            // unchanged.
            if (index >= _workingDays.Count || index < 0)
            {
                return oldDate; // if the date is not a HolidayList, return the default parameter.
            }
            return _workingDays[index].ToString("yyMMdd");
        }

        /// <summary>
        /// This skips weekends and then recurses while the candidate is a holiday. The result is
        /// always later than currentDate.
        /// </summary>
        public DateTime GetNextWorkingDay(DateTime currentDate)
        {
            //the next working day is an day that is not a holdiay or weekend.
            TimeSpan dyaSpan = new TimeSpan(1, 0, 0, 0);
            DateTime nextDate = currentDate + dyaSpan;
            while (nextDate.DayOfWeek == DayOfWeek.Saturday || nextDate.DayOfWeek == DayOfWeek.Sunday)
            {
                nextDate += dyaSpan;
            }
            if (_publicHolidays.Exists(d => d == nextDate))
            {
                return GetNextWorkingDay(nextDate);
            }
            return nextDate;
        }

        public DateTime? GetPreviousWorkingDay(DateTime startDate, DateTime today)
        {
            DateTime previousDate = startDate - _DAY_SPAN;
            //date in weekends wiil be changed to previous friday.
            while (previousDate.DayOfWeek == DayOfWeek.Saturday ||
                previousDate.DayOfWeek == DayOfWeek.Sunday)
            {
                previousDate -= _DAY_SPAN;
            }
            // Returning null tells the caller to move forward instead, so a moved date never falls
            // before today.
            if (previousDate < today)
            {
                return null;
            }

            _publicHolidays.Sort();
            //date in publicHolidayList will be changed to previous day.
            if (_publicHolidays.FindIndex(d => d == previousDate) >= 0)
            {
                return GetPreviousWorkingDay(previousDate, today);
            }

            return previousDate;
        }
    }
}
