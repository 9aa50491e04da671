/*
 * Maps public holidays to replacement working days. Holidays are collected with AddPublicHoliday.
 * PrepareList then computes one replacement per holiday relative to the current date. GetNewDate
 * finds a yyMMdd date's position among the sorted holidays and returns the replacement at that
 * position, so all holidays must be added before a single PrepareList run. A past holiday maps to
 * today, or to the next working day if today is a holiday; a holiday today maps to the next
 * working day; a later one moves back to the latest earlier working day not before today, else
 * forward.
 */
#nullable enable

using System;
using System.Collections.Generic;
using System.Globalization;
using Sellaza.Welletro.Valnerel.CommModule.Contracts.Common.IO;
using static System.FormattableString;

namespace Sellaza.Welletro.Valnerel.CommModule.Jobs.MiroTroBanking.SessionTypes
{
	public class HolidayCalendar
	{
		#region Fields

		/// <summary>
		/// _workingDays[i] holds the replacement for the i-th holiday in sorted order.
		/// </summary>
		private readonly List<DateTime> _workingDays;
		private readonly List<DateTime> _publicHolidays;
		private readonly IValnerelLogManager _valnerelLogger;
		private readonly LogType _logType;

		private static readonly TimeSpan _DAY_SPAN = new TimeSpan(1, 0, 0, 0);

		#endregion

		#region Initialization

		public HolidayCalendar(IValnerelLogManager valnerelLogger, LogType logType)
		{
			_workingDays = new List<DateTime>();
			_publicHolidays = new List<DateTime>();
			_valnerelLogger = valnerelLogger;
			_logType = logType;
		}

		#endregion

		#region Methods

		public int AddPublicHoliday(DateTime date)
		{
			// Duplicates are skipped; both paths return 0.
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

			// SaveWorkingDay re-sorts on each call, so index i is always the i-th earliest
			// holiday.
			for (var i = 0; i < _publicHolidays.Count; i++)
			{
				SaveWorkingDay(i, DateTime.Now.Date);
			}

			return 0;
		}

		public int SaveWorkingDay(int index, DateTime today)
		{
			_publicHolidays.Sort();
			DateTime workingDay;

			if (_publicHolidays[index] < today)
			{
				if (_publicHolidays.FindIndex(d => d == today) == -1)
				{
					_workingDays.Add(today);
				}
				else
				{
					workingDay = GetNextWorkingDay(today);
					_workingDays.Add(workingDay);
				}

				return 0;
			}

			if (_publicHolidays[index] == today)
			{
				workingDay = GetNextWorkingDay(today);
				_workingDays.Add(workingDay);

				return 0;
			}

			// E.g. today Wed 12th, holiday Fri 14th: Thu 13th is stored unless it is a holiday; if
			// stepping back would pass today, the next working day after the holiday is used
			// instead.
			var previousWorkingDay = GetPreviousWorkingDay(_publicHolidays[index], today);
			if (previousWorkingDay == null)
			{
				previousWorkingDay = GetNextWorkingDay(_publicHolidays[index]);
			}

			workingDay = previousWorkingDay.Value;
			_workingDays.Add(workingDay);

			return 0;
		}

		/// <summary>
		/// Return a new working day in <yyMMdd>-format or the original date if no working day could be found
		/// </summary>
		/// <param name="oldDate"></param>
		/// <returns></returns>
		public string GetNewDate(string oldDate)
		{
			var dtOld = DateTime.ParseExact(oldDate, "yyMMdd", CultureInfo.InvariantCulture);			
			_publicHolidays.Sort();

			var index = _publicHolidays.FindIndex(d => d == dtOld);
			// A date that is no holiday (index -1) or has no prepared replacement comes back
			// unchanged; ParseExact throws on input not in yyMMdd form.
			if (index >= _workingDays.Count || index < 0)
			{
				return oldDate;
			}

			return _workingDays[index].ToString("yyMMdd");
		}

		public DateTime GetNextWorkingDay(DateTime currentDate)
		{
			var dtSpan = new TimeSpan(1, 0, 0, 0);
			var nextDate = currentDate + dtSpan;
			while (nextDate.DayOfWeek == DayOfWeek.Saturday || nextDate.DayOfWeek == DayOfWeek.Sunday)
			{
				nextDate += dtSpan;
			}

			// A holiday hit recurses from there, so runs of holidays and weekends are skipped
			// together.
			if (_publicHolidays.Exists(d => d == nextDate))
			{
				return GetNextWorkingDay(nextDate);
			}

			return nextDate;
		}

		public DateTime? GetPreviousWorkingDay(DateTime startDate, DateTime today)
		{
			var dtSpan = new TimeSpan(1, 0, 0, 0);
			var previousDate = startDate - dtSpan;
			while (previousDate.DayOfWeek == DayOfWeek.Saturday || previousDate.DayOfWeek == DayOfWeek.Sunday)
			{
				previousDate -= dtSpan;
			}

			// Stepping back below today ends the search with null rather than picking a past day.
			if (previousDate < today)
			{
				return null;
			}

			_publicHolidays.Sort();
			if (_publicHolidays.FindIndex(d => d == previousDate) >= 0)
			{
				return GetPreviousWorkingDay(previousDate, today);
			}

			return previousDate;
		}

		#endregion
	}
}
