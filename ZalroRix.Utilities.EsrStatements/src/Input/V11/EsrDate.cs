/*
 * Turns a numeric YYMMDD field into a nullable DateTime, leaving it null when the field is
 * missing, empty or not a valid date.
 */
using System;
using ZalroRix.Shared.Core;
using ZalroRix.Utilities.SharedUtilities;
using SELLAZA.CoreLib;
using ZalroRix.Utilities.EsrStatements.Common;

namespace ZalroRix.Utilities.EsrStatements.Input.V11
{
    public class EsrDate : EsrField
    {
        private DateTime? date = null;

        public EsrDate(EsrField esrField) : base(esrField)
        {
            if ((esrFieldValue != null) && (!string.IsNullOrEmpty(esrFieldValue.text)))
            {
                Int32 dateInt = Convert.ToInt32(esrFieldValue.text);
                SetDate(dateInt);
            }
        }

        public DateTime? ToDate()
        {
            return this.date;
        }

        /// <summary>
        /// The day comes from value % 100, the month from the next two digits, and the two-digit
        /// year is passed to DateTimeEx.ExpandYear. Zero maps to DateTime(1,1,1). Example: 1 gives
        /// month 0, so the constructor throws and date becomes null.
        /// </summary>
        private void SetDate(Int32 dateInt)
        {
            if (dateInt == 0)
            {
                this.date = new DateTime(1, 1, 1);
                return;
            }

            // dateInt: Format YYMMDD                
            int iDay = dateInt % 100;
            dateInt /= 100;

            int iMonth = dateInt % 100;
            dateInt /= 100;
            
            int iYear = dateInt%100;
            if (iYear< 100) {
                iYear= DateTimeEx.ExpandYear(iYear);
            }          
            try {
                this.date = new DateTime(iYear, iMonth, iDay);
            }
            catch (Exception) {
                this.date = null;
            }
        }
    }
}
