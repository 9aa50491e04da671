/*
 * Builds one year's holidays in the constructor and stores them as BankHoliday items in this
 * ArrayList, so callers must cast each item. The entries are fixed dates, offsets from the
 * computed Easter Sunday, Sundays derived from the weekday of 1 May and 1 September, and four
 * Sundays counted from the church-year start. They are added in a fixed order that is not date
 * order. Names are read from BankHolidayText when the list is built.
 */
using System;
using System.Collections;

namespace ZalroRix.Shared.Core.BankHolidays
{
	public class BankHolidays : ArrayList
	{
		public enum WorkDayAdjustment
		{
			Add1Day,
			Subtract1Day
		}

		public int Year { get; }

		/// <summary>
		/// A year outside 1..9999 makes a DateTime constructor throw. Entries that fall on the same
		/// date stay separate: with Easter on 23 March, the +39 entry lands on 1 May.
		/// </summary>
		public BankHolidays(int jahr)
		{
			Year = jahr;
			DateTime easterSunday = this.Osterdatum(jahr);
			DateTime churchYearBegin = this.BeginnKirchenjahr(jahr);
			Add(new BankHoliday(BankHolidayText.String1, new DateTime(jahr, 1, 1), dayOff: true));
			Add(new BankHoliday(BankHolidayText.String2, new DateTime(jahr, 1, 2), dayOff: true));
			Add(new BankHoliday(BankHolidayText.String3, new DateTime(jahr, 1, 6), dayOff: false));
			Add(new BankHoliday(BankHolidayText.String4, new DateTime(jahr, 2, 14), dayOff: false));
			// Movable entries shift with Easter. For 2024 (Easter on 31 March), -48 gives 12
			// February and +39 gives 9 May.
			Add(new BankHoliday(BankHolidayText.String5, easterSunday.AddDays(-48.0), dayOff: false));
			Add(new BankHoliday(BankHolidayText.String6, easterSunday.AddDays(-46.0), dayOff: false));
			Add(new BankHoliday(BankHolidayText.String7, easterSunday.AddDays(-41.0), dayOff: false));
			Add(new BankHoliday(BankHolidayText.String8, easterSunday.AddDays(-2.0), dayOff: true));
			Add(new BankHoliday(BankHolidayText.String9, easterSunday, dayOff: true));
			Add(new BankHoliday(BankHolidayText.String10, easterSunday.AddDays(1.0), dayOff: true));
			Add(new BankHoliday(BankHolidayText.String11, new DateTime(jahr, 5, 1), dayOff: true));
			Add(new BankHoliday(BankHolidayText.String12, easterSunday.AddDays(39.0), dayOff: false));
			DateTime firstOfMonth = new DateTime(jahr, 5, 1);
			// The weekday of 1 May is mapped to Monday=0 … Sunday=6, so the result always falls
			// between 8 and 14. If 1 May is a Monday, the offset is 0 and the date is 14 May. If 1
			// May is a Sunday, the offset is 6 and the date is 8 May.
			DateTime secondSundayOfMay = new DateTime(jahr, 5, 14 - ((int)(firstOfMonth.DayOfWeek + 6) % 7));
			Add(new BankHoliday(BankHolidayText.String13, secondSundayOfMay, dayOff: true));
			Add(new BankHoliday(BankHolidayText.String14, easterSunday.AddDays(49.0), dayOff: true));
			Add(new BankHoliday(BankHolidayText.String15, easterSunday.AddDays(50.0), dayOff: true));
			Add(new BankHoliday(BankHolidayText.String16, easterSunday.AddDays(60.0), dayOff: false));
			Add(new BankHoliday(BankHolidayText.String17, new DateTime(jahr, 8, 1), dayOff: true));
			Add(new BankHoliday(BankHolidayText.String18, new DateTime(jahr, 8, 15), dayOff: false));
			Add(new BankHoliday(BankHolidayText.String19, new DateTime(jahr, 11, 1), dayOff: false));
			firstOfMonth = new DateTime(jahr, 9, 1);
			// The same mapping with 21 gives a date between 15 and 21. In 2024, 1 September is a
			// Sunday, so the offset is 6 and the date is the 15th.
			DateTime thirdSundayOfSeptember = new DateTime(jahr, 9, 21 - ((int)(firstOfMonth.DayOfWeek + 6) % 7));
			Add(new BankHoliday(BankHolidayText.String20, thirdSundayOfSeptember, dayOff: true));
			// These are four Sundays a week apart, and the last one is always the Sunday before 25
			// December.
			Add(new BankHoliday(BankHolidayText.String21, churchYearBegin, dayOff: true));
			Add(new BankHoliday(BankHolidayText.String22, churchYearBegin.AddDays(7.0), dayOff: true));
			Add(new BankHoliday(BankHolidayText.String23, churchYearBegin.AddDays(14.0), dayOff: true));
			Add(new BankHoliday(BankHolidayText.String24, churchYearBegin.AddDays(21.0), dayOff: true));
			Add(new BankHoliday(BankHolidayText.String25, new DateTime(jahr, 12, 24), dayOff: false));
			Add(new BankHoliday(BankHolidayText.String26, new DateTime(jahr, 12, 25), dayOff: true));
			Add(new BankHoliday(BankHolidayText.String27, new DateTime(jahr, 12, 26), dayOff: true));
			Add(new BankHoliday(BankHolidayText.String28, new DateTime(jahr, 12, 31), dayOff: false));
		}

		/// <summary>
		/// Years after 1582 use the Gregorian computus in integer arithmetic. For 2024:
		/// goldenNumber is 10, epact 4, weekdayOffset 5 and correction 0, so the sum is 123.
		/// Dividing 123 by 31 gives month 3, and the remainder 30 plus 1 gives day 31.
		/// </summary>
		private DateTime Osterdatum(int jahr)
		{
			if (jahr > 1582)
			{
				int goldenNumber = jahr % 19;
				int century = jahr / 100;
				int yearOfCentury = jahr % 100;
				int centuryQuarter = century / 4;
				int centuryRemainder = century % 4;
				int lunarCorrection = (century + 8) / 25;
				int lunarShift = (century - lunarCorrection + 1) / 3;
				int epact = (19 * goldenNumber + century - centuryQuarter - lunarShift + 15) % 30;
				int yearQuarter = yearOfCentury / 4;
				int yearRemainder = yearOfCentury % 4;
				int weekdayOffset = (32 + 2 * centuryRemainder + 2 * yearQuarter - epact - yearRemainder) % 7;
				int correction = (goldenNumber + 11 * epact + 22 * weekdayOffset) / 451;
				int month = (epact + weekdayOffset - 7 * correction + 114) / 31;
				int day = (epact + weekdayOffset - 7 * correction + 114) % 31;
				return new DateTime(jahr, month, day + 1);
			}
			// Earlier years use the shorter Julian formula, which has no century corrections but
			// splits month and day the same way.
			int leapCycle = jahr % 4;
			int weekCycle = jahr % 7;
			int lunarCycle = jahr % 19;
			int julianEpact = (19 * lunarCycle + 15) % 30;
			int julianWeekdayOffset = (2 * leapCycle + 4 * weekCycle - julianEpact + 34) % 7;
			int julianMonth = (julianEpact + julianWeekdayOffset + 114) / 31;
			int julianDay = (julianEpact + julianWeekdayOffset + 114) % 31;
			return new DateTime(jahr, julianMonth, julianDay + 1);
		}

		/// <summary>
		/// Steps back to the Sunday strictly before Christmas and then 21 more days. Christmas 2024
		/// is a Wednesday, so daysBack is -3, which gives 22 December; 21 days earlier is 1
		/// December.
		/// </summary>
		private DateTime BeginnKirchenjahr(int jahr)
		{
			DateTime christmas = new DateTime(jahr, 12, 25);
			int daysBack = -(((int)(christmas.DayOfWeek + 6) % 7) + 1);
			return christmas.AddDays(daysBack - 21);
		}

		/// <summary>
		/// Each access reads the resource again, so the text follows the culture current at that
		/// moment.
		/// </summary>
		public string TranslatedText_DateIsAWeekend => BankHolidayText.String37;

		public string TranslatedText_DateIsABankHoliday => BankHolidayText.String40;

		public string TranslatedText_ProposedNewProcessingDate => BankHolidayText.String38;

		public string TranslatedText_BankHoliday => BankHolidayText.String39;
	}
}
