/*
 * Translates recurrence periods between four forms: PeriodEnum values, lowercase string codes,
 * localized display texts from Strings, and integer indices equal to the enum ordinals. It also
 * turns a code into a calendar-based TimeSpan from a given start date, or into a fixed minimum
 * number of days. Every lookup switches on the exact code string. An unknown or differently cased
 * code therefore gets a neutral result: an empty string, -1, a zero TimeSpan or 0 days.
 */
namespace ZalroRix.Shared.DAL.DalUserData {
    using System;
    using System.Collections.Generic;

    public static class Period {

        /// <summary>
        /// Declaration order sets the ordinals 0 to 7. GetIndex returns these ordinals, and
        /// GetAllDisplayTexts lists texts in this order.
        /// </summary>
        public enum PeriodEnum {
            Daily,
            Weekly,
            Biweekly,
            Monthly,
            Bimonthly,
            Quarterly,
            Semiannually,
            Annually,
        }

        /// <summary>
        /// Length of the shortest month. It is the first term in the month-based sums in
        /// GetMinimumNumberOfDays.
        /// </summary>
        public static readonly int MINIMUM_NUMBER_DAYS_OF_A_MONTH = 28;

        public const String DAILY = "daily";
        public const String WEEKLY = "weekly";
        public const String BIWEEKLY = "biweekly";
        public const String MONTHLY = "monthly";
        public const String BIMONTHLY = "bimonthly";
        public const String QUARTERLY = "quarterly";
        public const String SEMIANNUAL = "semiannual";
        public const String ANNUAL = "annual";


        /// <summary>
        /// Goes from enum to code to display text for each value, so the list order matches the
        /// enum ordinals.
        /// </summary>
        public static List<string> GetAllDisplayTexts() {
            var list = new List<string>();
            foreach (PeriodEnum v in Enum.GetValues(typeof(PeriodEnum))) {
                list.Add(Period.GetDispayText(Period.GetPeriodCode(v)));
            }

            return list;
        }

        /// <summary>
        /// Matching is exact and case-sensitive. Any other string, including null, yields an empty
        /// text.
        /// </summary>
        public static string GetDispayText(string period) {
            switch (period) {
                case Period.DAILY:
                    return Strings.Daily;

                case Period.WEEKLY:
                    return Strings.Weekly;

                case Period.BIWEEKLY:
                    return Strings.Biweekly;

                case Period.MONTHLY:
                    return Strings.Monthly;

                case Period.BIMONTHLY:
                    return Strings.Bimonthly;

                case Period.QUARTERLY:
                    return Strings.Quarterly;

                case Period.SEMIANNUAL:
                    return Strings.Semiannual;

                case Period.ANNUAL:
                    return Strings.Annual;

                default:
                    return string.Empty;
            }
        }

        public static string GetPeriodCode(PeriodEnum periodEnum) {
            switch (periodEnum) {
                case PeriodEnum.Daily:
                    return DAILY;

                case PeriodEnum.Weekly:
                    return WEEKLY;

                case PeriodEnum.Biweekly:
                    return BIWEEKLY;

                case PeriodEnum.Monthly:
                    return MONTHLY;

                case PeriodEnum.Bimonthly:
                    return BIMONTHLY;

                case PeriodEnum.Quarterly:
                    return QUARTERLY;

                case PeriodEnum.Semiannually:
                    return SEMIANNUAL;

                case PeriodEnum.Annually:
                    return ANNUAL;

                default:
                    return string.Empty;
            }
        }

        /// <summary>
        /// Returns the ordinal of the matching enum value; for example, quarterly gives 5. An
        /// unknown code gives -1.
        /// </summary>
        public static int GetIndex(string period) {
            switch (period) {
                case Period.DAILY:
                    return Convert.ToInt32(PeriodEnum.Daily);

                case Period.WEEKLY:
                    return Convert.ToInt32(PeriodEnum.Weekly);

                case Period.BIWEEKLY:
                    return Convert.ToInt32(PeriodEnum.Biweekly);

                case Period.MONTHLY:
                    return Convert.ToInt32(PeriodEnum.Monthly);

                case Period.BIMONTHLY:
                    return Convert.ToInt32(PeriodEnum.Bimonthly);

                case Period.QUARTERLY:
                    return Convert.ToInt32(PeriodEnum.Quarterly);

                case Period.SEMIANNUAL:
                    return Convert.ToInt32(PeriodEnum.Semiannually);

                case Period.ANNUAL:
                    return Convert.ToInt32(PeriodEnum.Annually);

                default:
                    return -1;
            }
        }

        /// <summary>
        /// Measures the real calendar length of one period starting at dateTime, so month-based
        /// periods vary in length. AddMonths clamps to the last day of a shorter month: a monthly
        /// period starting on the 31st before a 30-day month spans 30 days. Unknown codes give
        /// TimeSpan.Zero.
        /// </summary>
        public static TimeSpan GetTimeSpan(DateTime dateTime, string period) {
            switch (period) {
                case Period.DAILY:
                    return dateTime.AddDays(1) - dateTime;

                case Period.WEEKLY:
                    return dateTime.AddDays(7) - dateTime;

                case Period.BIWEEKLY:
                    return dateTime.AddDays(14) - dateTime;

                case Period.MONTHLY:
                    return dateTime.AddMonths(1) - dateTime;

                case Period.BIMONTHLY:
                    return dateTime.AddMonths(2) - dateTime;

                case Period.QUARTERLY:
                    return dateTime.AddMonths(3) - dateTime;

                case Period.SEMIANNUAL:
                    return dateTime.AddMonths(6) - dateTime;

                case Period.ANNUAL:
                    return dateTime.AddYears(1) - dateTime;

                default:
                    return new TimeSpan();
            }
        }

        /// <summary>
        /// Gives a lower bound in days by assuming the shortest months: monthly 28, bimonthly 28 +
        /// 30 = 58, quarterly 28 + 30 + 31 = 89, semiannual twice quarterly = 178, and annual 365.
        /// Unknown codes give 0.
        /// </summary>
        public static int GetMinimumNumberOfDays(string period) {
            switch (period) {
                case Period.DAILY:
                    return 1;

                case Period.WEEKLY:
                    return 7;

                case Period.BIWEEKLY:
                    return 14;

                case Period.MONTHLY:
                    return MINIMUM_NUMBER_DAYS_OF_A_MONTH;

                case Period.BIMONTHLY:
                    return MINIMUM_NUMBER_DAYS_OF_A_MONTH + 30;

                case Period.QUARTERLY:
                    return MINIMUM_NUMBER_DAYS_OF_A_MONTH + 30 + 31;

                case Period.SEMIANNUAL:
                    return GetMinimumNumberOfDays(Period.QUARTERLY) * 2;

                case Period.ANNUAL:
                    return 365;

                default:
                    return 0;
            }
        }
    }
}
