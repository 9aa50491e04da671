/*
 * One holiday entry: the name and date are fixed at construction, DayOff can still be changed, and
 * only code in this assembly can create one.
 */
using System;

namespace ZalroRix.Shared.Core.BankHolidays
{
	public class BankHoliday
	{
		private string name;

		private DateTime date;

		private bool dayOff;

		public string Name => name;

		public DateTime Date => date;

		public bool DayOff
		{
			get
			{
				return dayOff;
			}
			set
			{
				dayOff = value;
			}
		}

		internal BankHoliday(string name, DateTime date, bool dayOff)
		{
			this.name = name;
			this.date = date;
			this.dayOff = dayOff;
		}
	}
}
