/*
 * Holds an optional calendar date parsed from six-digit YYMMDD statement text, where malformed or
 * impossible text gives a null date instead of an exception. A separate static check accepts
 * four-digit MMDD or six-digit YYMMDD text and tests only the month and day ranges. Output is day,
 * month and four-digit year separated by dots, and equality, hashing and the operators treat two
 * empty dates as equal.
 */
using System;
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SharedUtilities;

namespace ZalroRix.Utilities.EsrStatements.Data
{
    public class Date
    {
        /// <summary>
        /// Null when the text was empty, not six numeric characters, or not a real calendar date.
        /// </summary>
        public readonly DateTime? date;

        private const int LengthYymmdd = 6;

        #region Constructors

        public Date()
        {
            this.date = null;
        }

        public Date(Date date)
        {
            this.date = date.date;
        }

        public Date(DateTime? date)
        {
            this.date = date;
        }


        /// <summary>
        /// An impossible day or month gives a null date, since StringToDate catches the exception
        /// thrown by the DateTime constructor.
        /// </summary>
        public Date(string dateText)
        {
            if (dateText is null || dateText == string.Empty)
            {
                this.date = null;
                return;
            }

            this.date = StringToDate(dateText);
        }
        #endregion // Constructors

        #region Validation

        /// <summary>
        /// Checks ranges only: month 1 to 12 and day 1 to 31, not the month's real length, so text
        /// with month 02 and day 31 passes here while StringToDate turns it into null. Any length
        /// other than 4 or 6 fails.
        /// </summary>
        public static bool ValidateDate(string date)
        {
            var checkResult = false;

            if (date.IsNumeric())
            {
                var day = string.Empty;
                var month = string.Empty;

                //for 4-signs values
                if (date.Length == 4)
                {
                    //numeral month and day
                    month = date.Substring(0, 2);
                    day = date.Substring(2, 2);
                }
                //6-signs values - yymmdd
                else if (date.Length == 6)
                {
                    //extract month and day
                    month = date.Substring(2, 2);
                    day = date.Substring(4, 2);
                }
                else
                {
                    //incorrect length < 4 or > 6
                    return false;
                }

                var dayValue = int.Parse(day);
                var monthValue = int.Parse(month);

                checkResult = ((monthValue >= 1 && monthValue <= 12) && (dayValue >= 1 && dayValue <= 31));
            }
            else
            {
                checkResult = false;
            }

            return checkResult;
        }

        #endregion // Validation

        public override string ToString()
        {
            var text = string.Empty;
            if (date.HasValue)
            {
                // The dots are literal in this custom pattern, so the separator does not follow
                // the current culture.
                text = string.Format("{0:dd.MM.yyyy}", date);
            }

            return text;
        }


        #region Conversion

        /// <summary>
        /// Only exactly six numeric characters are read, as two-digit year, month and day, and the
        /// year goes through DateTimeEx.ExpandYear before use. Four-digit text that ValidateDate
        /// accepts still gives null here.
        /// </summary>
        static private DateTime? StringToDate(string dateText)
        {
            DateTime? returnValue = null;

            if (dateText is object)
            {

                if (dateText.IsNumeric() && dateText.Length == LengthYymmdd)
                {
                    var year = int.Parse(dateText.Substring(0, 2));
                    var month = int.Parse(dateText.Substring(2, 2));
                    var day = int.Parse(dateText.Substring(4, 2));
                    year = DateTimeEx.ExpandYear(year);

                    // The DateTime constructor throws for combinations such as month 13 or day 31
                    // in a 30-day month; the catch turns that into a null date.
                    try
                    {
                        returnValue = new DateTime(year, month, day);
                    }
                    catch (Exception)
                    {
                        returnValue = null;
                    }
                }
                else
                {
                    returnValue = null;
                }
            }
            return returnValue;
        }

        #endregion // Conversion

        #region Comparison and Hash
        public override bool Equals(object obj)
        {
            if (obj is null)
            {
                return false;
            }

            var date = obj as Date;
            if (date is null)
            {
                return false;
            }

            return Equals(date);
        }

        /// <summary>
        /// A null argument is unequal, but two Date objects that both hold no date are equal.
        /// </summary>
        public bool Equals(Date date)
        {
            if (date is null)
            {
                return false;
            }

            if (this.date is null)
            {
                // Compare if both dates are NULL
                return (date.date is null);
            }

            if (date.date is null)
            {
                return false;
            }

            return this.date == date.date;
        }

        public override int GetHashCode()
        {
            // Ticks are cast to int, so different dates can share a hash, but equal dates always
            // give the same one.
            return this.date.HasValue ? (int)this.date.Value.Ticks : 0;
        }

        /// <summary>
        /// The object casts compare references without calling this operator again.
        /// </summary>
        public static bool operator ==(Date date1, Date date2)
        {
            // If both are null, or both are same instance, return true.
            if ((object)date1 == (object)date2)
            {
                return true;
            }

            // Return true if the fields match:
            if ((object)date1 == null || (object)date2 == null)
            {
                return false;
            }

            return date1.Equals(date2);
        }

        public static bool operator !=(Date date1, Date date2)
        {
            return !(date1 == date2);
        }

        #endregion // comparison and hash


    }
}
