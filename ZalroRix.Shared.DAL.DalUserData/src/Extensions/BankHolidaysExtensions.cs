/*
 * Moves dates onto working days and can ask the user to accept a moved due date. A working day
 * here is neither Saturday, Sunday, nor the date of a bank holiday whose DayOff flag is set.
 * GetThisOrNewWorkingDay steps one day at a time in either direction. It gets its holiday set from
 * GetBankHolidayDates, which can first override DayOff flags from the "Holidays" global settings.
 * AdjustToWorkDay picks the direction from the "ShiftDate" profile setting, keeps the result no
 * earlier than today, and shows a dialog only when a parent window handle is given.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.BankHolidays;
using Sellaza.Welletro.DotNetExtensions;

namespace ZalroRix.Shared.DAL.DalUserData.Extensions
{
    public static class BankHolidaysExtensions
    {
        public static DateTime NextWorkingDay
        {
            get
            {
                DateTime nextWorkingDay = DateTime.Now;
                nextWorkingDay = nextWorkingDay.Date;
                // The search starts tomorrow at midnight, so today never counts even when it is a
                // working day.
                return nextWorkingDay.AddDays(1.0).GetThisOrNextWorkingDay(true);
            }
        }

        public static DateTime GetThisOrNextWorkingDay(this DateTime date, bool updateDayOffFromGlobalSettings)
        {
            return date.GetThisOrNewWorkingDay(false, updateDayOffFromGlobalSettings);
        }

        public static DateTime GetThisOrPreviousWorkingDay(this DateTime date, bool updateDayOffFromGlobalSettings)
        {
            return date.GetThisOrNewWorkingDay(true, updateDayOffFromGlobalSettings);
        }

        public static DialogResult AdjustToWorkDay(this BankHolidays bankHolidays, IntPtr parent, ref DateTime dueDate)
        {
            DateTime today = DateTime.Now.Date;
            DateTime dueDateIn = dueDate.Date;
            // A setting of 0, which is also the default, means shift forward; any other value
            // means shift backward.
            bool goToNextWorkingDay = Settings.GetProfileInt("IxsaTro", "ShiftDate", 0, null, false) == 0;
            if (goToNextWorkingDay)
            {
                // Due dates of today or earlier always shift backward; the clamp below then
                // handles results that fall before today.
                if (dueDateIn <= DateTime.Now.Date)
                {
                    goToNextWorkingDay = false;
                }
            }
            dueDate = goToNextWorkingDay ? dueDate.GetThisOrNextWorkingDay(true) : dueDate.GetThisOrPreviousWorkingDay(true);
            // Example: a due date on a past Sunday moves back to Friday, which is before today, so
            // it becomes today or the next working day after it.
            if (dueDate < today)
            {
                dueDate = today;
                dueDate = dueDate.GetThisOrNextWorkingDay(true);
            }

            DialogResult dialogResult = DialogResult.OK;
            // Without a parent handle, or when the date did not move, no dialog appears and the
            // result is OK. The moved date has still been written to the ref parameter.
            if ((dueDateIn != dueDate) && (parent != IntPtr.Zero))
            {
                // The name is looked up for the original date; an empty name means the date was
                // moved for a weekend.
                string holidayName = bankHolidays.GetHolidayName(dueDateIn);
                string text = string.IsNullOrWhiteSpace(holidayName) ? bankHolidays.TranslatedText_DateIsAWeekend : string.Format(bankHolidays.TranslatedText_DateIsABankHoliday, holidayName);
                text += bankHolidays.TranslatedText_ProposedNewProcessingDate;
                text += " ";
                text += dueDate.ToShortDateString();
                dialogResult = MessageBox.Show(new WindowWrapper(parent), text, bankHolidays.TranslatedText_BankHoliday, MessageBoxButtons.OKCancel, MessageBoxIcon.Exclamation);
            }
            return dialogResult;
        }

        public static void UpdateDayOffFromGlobalSettings(this BankHolidays bankHolidays)
        {
            if (bankHolidays != null && bankHolidays.Count > 0)
            {
                // Settings with empty keys are skipped, and a repeated key keeps its last value.
                var dbSettins = GlobalSettings.GetCollection("Holidays");
                if (dbSettins != null && dbSettins.Any())
                {
                    var settings = new Dictionary<string, string>();
                    foreach (var setting in dbSettins)
                    {
                        if (!string.IsNullOrEmpty(setting.Key))
                        {
                            settings[setting.Key] = setting.Value;
                        }
                    }

                    for (int i = 0; i < bankHolidays.Count; i++)
                    {
                        // Holiday positions are 1-based with two digits: index 0 reads "Holiday01"
                        // and index 9 reads "Holiday10".
                        var key = string.Format("Holiday{0:00}", i + 1);
                        if (settings.TryGetValue(key, out var value))
                        {
                            (bankHolidays[i] as BankHoliday).DayOff = value == "True" ? true : false;
                        }
                    }
                }
            }
        }

        private static string GetHolidayName(this BankHolidays bankHolidays, DateTime dateTime)
        {
            if (bankHolidays != null)
            {
                foreach (BankHoliday bankHoliday in bankHolidays)
                {
                    if (bankHoliday.Date.Date == dateTime.Date)
                    {
                        return bankHoliday.Name;
                    }
                }
            }
            return string.Empty;
        }

        private static DateTime GetThisOrNewWorkingDay(this DateTime date, bool previous, bool updateDayOffFromGlobalSettings)
        {
            int year = date.Year;
            HashSet<DateTime> bankHolidaysDates = BankHolidaysExtensions.GetBankHolidayDates(date.Year, updateDayOffFromGlobalSettings);
            // Holidays are matched by date part, so a time of day on the input does not stop a
            // match; the returned date keeps its time.
            while (date.DayOfWeek == DayOfWeek.Saturday || date.DayOfWeek == DayOfWeek.Sunday || bankHolidaysDates.Contains(date.Date))
            {
                date = previous ? date.AddDays(-1.0) : date.AddDays(1.0);
                // When stepping crosses a year boundary, for example from the last day of December
                // into January, the holiday set is rebuilt for the new year.
                if (date.Year != year)
                {
                    year = date.Year;
                    bankHolidaysDates = BankHolidaysExtensions.GetBankHolidayDates(year, updateDayOffFromGlobalSettings);
                }
            }
            return date;
        }

        private static HashSet<DateTime> GetBankHolidayDates(int year, bool updateDayOffFromGlobalSettings)
        {
            var bankHolidaysDates = new HashSet<DateTime>();
            // A fresh BankHolidays is built on each call, with no caching between calls.
            BankHolidays bankHolidays = new BankHolidays(year);
            if (updateDayOffFromGlobalSettings)
            {
                BankHolidaysExtensions.UpdateDayOffFromGlobalSettings(bankHolidays);
            }
            foreach (BankHoliday current in bankHolidays)
            {
                // Holidays with DayOff cleared count as working days.
                if (current.DayOff)
                {
                    bankHolidaysDates.Add(current.Date.Date);
                }
            }
            return bankHolidaysDates;
        }
    }
}
