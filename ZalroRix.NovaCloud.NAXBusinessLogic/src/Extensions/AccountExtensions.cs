/*
 * Builds a one-line display text for an Account from an account number and one holder line, joined
 * by a comma; a null account gives an empty string.
 */
#region Usings

using ZalroRix.Shared.DAL.Database.PmUserData.Entity;
using System.Linq;
using System.Text;

#endregion

namespace ZalroRix.NovaCloud.NAXBusinessLogic.Extensions
{
    public static class AccountExtensions
    {
        public static string ToDisplayText(this Account account)
        {
            if (account == null)
            {
                return string.Empty;
            }
            StringBuilder firstname = new StringBuilder();
            // The account part prefers Number; only when Number is null or empty does PropNumber
            // with BC fill in, as "{PropNumber} BLZ: {BC}".
            if (!string.IsNullOrEmpty(account.Number))
            {
                firstname.Append(account.Number);
            }
            else if (!string.IsNullOrEmpty(account.PropNumber))
            {
                firstname.AppendFormat("{0} BLZ: {1}", account.PropNumber, account.BC);
            }
            if (!string.IsNullOrEmpty(account.HolderAddr1))
            {
                // The separator is written only after an account part, so holder text alone has no
                // leading comma; e.g. Number "12" with HolderAddr1 "A" gives "12, A".
                if (firstname.Length > 0)
                {
                    firstname.Append(", ");
                }
                firstname.Append(account.HolderAddr1);
            }
            else if (!string.IsNullOrEmpty(account.HolderAddr2))
            {
                if (firstname.Length > 0)
                {
                    firstname.Append(", ");
                }
                firstname.Append(account.HolderAddr2);
            }
            return firstname.ToString();
        }
    }
}
