/*
 * Works out default values for a new payment item from profile settings in the IxsaTro section:
 * the debit account id and the due date. The two methods read their settings independently and
 * share no state. The due date comes from a configured rule and is then handed to BankHolidays for
 * that date's year, which moves it onto a work day before it is returned.
 */
using System;

using ZalroRix.Shared.Core;
using ZalroRix.Shared.Core.BankHolidays;
using ZalroRix.Shared.DAL.DalUserData;
using ZalroRix.Shared.DAL.DalUserData.Extensions;

namespace ZalroRix.PaymentComponents.PCPayments.Classes
{
    public class DefaultItemFunctions
    {
        public static Guid GetDefaultDebitAccount()
        {
            // A setting of 1 reads a stored account id, 2 gives an empty string, and any other
            // value, including the default 0, reads the last account used. The chosen text is then
            // parsed by Utilities.GuidTryParse, and its out value is returned.
            int debitAccount = Settings.GetProfileInt("IxsaTro", "DefaultAccount", 0);
            string value;
            switch (debitAccount)
            {
                case 1:
                    value = Settings.GetProfileString("IxsaTro", "DefaultAccountId", string.Empty);
                    break;
                case 2:
                    value = string.Empty;
                    break;
                default:
                    value = Settings.GetProfileString("IxsaTro", "LastAccountUsed", Guid.Empty.ToString());
                    break;
            }

            Guid result = Guid.Empty;

            Utilities.GuidTryParse(value, out result);

            return result;
        }

        public static DateTime GetDefaultDueDate()
        {
            DateTime dueDate = DateTime.Today;

            // When nothing is stored, the rule defaults to Tomorrow.
            int defaultDueDate = Settings.GetProfileInt("IxsaTro", "DefaultDueDate", (int)DefaultDueDateType.Tomorrow, null);
            switch ((DefaultDueDateType)defaultDueDate)
            {
                case DefaultDueDateType.TodayPlusDays:
                    {
                        int days = Settings.GetProfileInt("IxsaTro", "TodayPlusDays", 30, null);
                        dueDate = dueDate.AddDays(days);
                        break;
                    }
                case DefaultDueDateType.EndOfMonth:
                    {
                        DateTime firstDateInMonth = new DateTime(dueDate.Year, dueDate.Month, 1);
                        // The month end is found by taking the first of the month, adding a month
                        // and stepping back one day. For a day in February of a leap year, that is
                        // 1 March minus one day, which gives 29 February.
                        DateTime lastDateInMonth = firstDateInMonth.AddMonths(1).AddDays(-1);
                        dueDate = lastDateInMonth;

                        string lastDueDateUsed = Settings.GetProfileString("IxsaTro", "LastDueDateUsed", string.Empty);
                        DateTime lastDueDate;
                        // A stored last-used due date that parses replaces the month end, with no
                        // check against today.
                        if (DateTime.TryParse(lastDueDateUsed, out lastDueDate))
                        {
                            dueDate = lastDueDate;
                        }
                        break;
                    }
                case DefaultDueDateType.DayOfMonth:
                    {
                        DateTime firstDateInMonth = new DateTime(dueDate.Year, dueDate.Month, 1);
                        DateTime lastDateInMonth = firstDateInMonth.AddMonths(1).AddDays(-1);

                        dueDate = lastDateInMonth;

                        int setDay = Settings.GetProfileInt("IxsaTro", "DayOfMonth", 30, null);
                        firstDateInMonth = new DateTime(dueDate.Year, dueDate.Month, 1);
                        // setDay counts from the first of the month. With setDay 30 in February,
                        // AddDays(29) lands in March, so the month check below rejects it and the
                        // month end is kept.
                        DateTime setDayInMonth = firstDateInMonth.AddDays(setDay - 1);

                        // only use set day if not passed month's last day
                        if (setDayInMonth.Month == dueDate.Month)
                        {
                            dueDate = setDayInMonth;
                        }
                        break;
                    }
                case DefaultDueDateType.Tomorrow:
                    dueDate = dueDate.AddDays(1);
                    break;
                // Any stored value that matches no known rule falls back to the month end.
                default:
                    {
                        DateTime firstDateInMonth = new DateTime(dueDate.Year, dueDate.Month, 1);
                        DateTime lastDateInMonth = firstDateInMonth.AddMonths(1).AddDays(-1);

                        dueDate = lastDateInMonth;
                        break;
                    }
            }

            // The date is changed in place through ref, using the holidays of the due date's year.
            new BankHolidays(dueDate.Year).AdjustToWorkDay(IntPtr.Zero, ref dueDate);

            return dueDate;
        }
    }
}
