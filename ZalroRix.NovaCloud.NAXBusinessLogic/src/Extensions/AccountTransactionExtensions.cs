/*
 * Formats an AccountTransaction as its booking date, one booking text and its amount, separated by
 * commas; a null transaction yields an empty string.
 */
#region Usings

using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using System.Linq;
using System.Text;

#endregion

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Extensions
{
    public static class AccountTransactionExtensions
    {
        public static string ToDisplayText(this AccountTransaction accountTransaction)
        {
            if (accountTransaction == null)
            {
                return string.Empty;
            }
            StringBuilder firstname = new StringBuilder();
            // The date comes first in yyyy-MM-dd form, so the later Length checks find text
            // already written and each following part gets a separator.
            firstname.Append(accountTransaction.BookingDate.ToString("yyyy-MM-dd"));
            // BookingText2 is used only when BookingText1 is null or empty, so at most one booking
            // text appears.
            if (!string.IsNullOrEmpty(accountTransaction.BookingText1))
            {
                if (firstname.Length > 0)
                {
                    firstname.Append(", ");
                }
                firstname.Append(accountTransaction.BookingText1);
            }
            else if (!string.IsNullOrEmpty(accountTransaction.BookingText2))
            {
                if (firstname.Length > 0)
                {
                    firstname.Append(", ");
                }
                firstname.Append(accountTransaction.BookingText2);
            }
            if (firstname.Length > 0)
            {
                firstname.Append(", ");
            }
            // Amount gets two decimals in the current culture; e.g. -3 gives "-3.00" where the
            // culture uses a point as decimal separator.
            firstname.AppendFormat("{0:0.00}", accountTransaction.Amount);
            return firstname.ToString();
        }
    }
}
